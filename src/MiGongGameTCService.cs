/*
 * Maze minigame window. Four UIButtons each push the player's Rigidbody2D with a single force, at
 * most once per MoveInterval. The body stays frozen except while a move's timer tween runs. When
 * the goal trigger calls Sucesee_Game, it saves completion, updates the sword, and closes this
 * window and the jianjia window after a show animation.
 */
using DG.Tweening;
using UnityEngine;

public class MiGongGameTCService : ViewWindowService
{
    /// <summary>
    /// Applied in one AddForce call per accepted move; larger values carry the player further
    /// before it is frozen again.
    /// </summary>
    public float speed = 8000;
    /// <summary>
    /// Cooldown in seconds between accepted moves; the freeze timer runs 0.02 s shorter.
    /// </summary>
    private float MoveInterval = 0.25f;

    public UIButton[] btns;
    public GameObject player;
    private Rigidbody2D r2d;
    /// <summary>
    /// Seconds since the last accepted move, increased in Update. It starts at 0, so no move is
    /// accepted until 0.25 s of updates have passed.
    /// </summary>
    private float time = 0;

    public JianJiaTCService jianjiaService;

   

    private void Awake()
    {
        r2d = player.GetComponent<Rigidbody2D>();

        // The player cannot move until a button handler unfreezes it.
        r2d.constraints = RigidbodyConstraints2D.FreezeAll;

        // Button order is 0 up, 1 down, 2 left, 3 right.
        btns[0].onClick.Add(new EventDelegate(MoveTop));
        btns[1].onClick.Add(new EventDelegate(MoveButtom));
        btns[2].onClick.Add(new EventDelegate(MoveLeft));
        btns[3].onClick.Add(new EventDelegate(MoveRight));
    }

    protected override void OpenInit()
    {
        base.OpenInit();

        Pass19Service.instance.ZCServices.Init();

        
    }

    private void Init()
    {
    }

    /// <summary>
    /// The sound plays on every press, even a rejected one. With presses at 0.3 s and 0.4 s, the
    /// first is accepted and resets time, and the second sees 0.1 and returns. An accepted press is
    /// frozen again 0.23 s later, wherever the body is.
    /// </summary>
    private void MoveTop()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_mutoubutton);
        if (time >= MoveInterval)
        {
            time = 0;
            TimeTween(MoveInterval-0.02f, null, () =>
            {
                r2d.constraints = RigidbodyConstraints2D.FreezeAll;
            });
        }
        else
        {
            return;
            
        }

        // Only rotation stays frozen, so the force can move the body.
        r2d.constraints = RigidbodyConstraints2D.FreezeRotation;
        
        r2d.AddForce(new Vector2(0f, speed));
    }
    /// <summary>
    /// Same cooldown and freeze timer as MoveTop, pushing downward.
    /// </summary>
    private void MoveButtom()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_mutoubutton);
        if (time >= MoveInterval)
        {
            time = 0;
            TimeTween(MoveInterval - 0.02f, null, () =>
            {
                r2d.constraints = RigidbodyConstraints2D.FreezeAll;
            });
        }
        else
        {
            return;

        }
        r2d.constraints = RigidbodyConstraints2D.FreezeRotation;

        r2d.AddForce(new Vector2(0f, -speed));
    }
    /// <summary>
    /// Same cooldown and freeze timer as MoveTop, pushing left.
    /// </summary>
    private void MoveLeft()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_mutoubutton);
        if (time >= MoveInterval)
        {
            time = 0;
            TimeTween(MoveInterval - 0.02f, null, () =>
            {
                r2d.constraints = RigidbodyConstraints2D.FreezeAll;
            });
        }
        else
        {
            return;

        }

        r2d.constraints = RigidbodyConstraints2D.FreezeRotation;

        r2d.AddForce(new Vector2(-speed, 0f));
    }
    /// <summary>
    /// Same cooldown and freeze timer as MoveTop, pushing right.
    /// </summary>
    private void MoveRight()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_mutoubutton);

        if (time >= MoveInterval)
        {
            time = 0;
            TimeTween(MoveInterval - 0.02f, null, () =>
            {
                r2d.constraints = RigidbodyConstraints2D.FreezeAll;
            });
        }
        else
        {
            return;

        }
        r2d.constraints = RigidbodyConstraints2D.FreezeRotation;

        r2d.AddForce(new Vector2(speed, 0f));
    }

    private void Update()
    {
        time += Time.deltaTime;
       
    }

    public void Sucesee_Game()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        

        // The flag is set before ButtonClick_Close runs, so that override skips ShowShiFaBtn. Both
        // windows close only when ZCServices.PlayShow completes.
        Pass19Service.instance.data.dataInfo.isFinishSwordGame = true;

        Pass19Service.instance.InitSword(true);

        Pass19Service.instance.ZCServices.PlayShow(null,()=> 
        {
            jianjiaService.ButtonClick_Close();
            ButtonClick_Close();
        });
    }

    #region 工具方法
    /// <summary>
    /// Timer built from a throwaway float tween from 0 to 1. Durations at or below 0.01 s are
    /// raised to 0.01 s, and either callback may be null.
    /// </summary>
    public Tweener TimeTween(float duration = 0, TweenCallback onStart = null, TweenCallback onComplete = null)
    {
        float timeValue = 0;
        if (duration <= 0.01f)
        {
            duration = 0.01f;
        }
        Tweener tweener = DOTween.To(() => timeValue, (x) => timeValue = x, 1, duration);
        if (onStart != null)
        {
            tweener.OnStart(onStart);
        }
        if (onComplete != null)
        {
            tweener.OnComplete(onComplete);
        }

        return tweener;
    }
    #endregion
    public override void ButtonClick_Close()
    {
        // Closing before the maze is finished calls ShowShiFaBtn; after success this is skipped.
        if (!Pass19Service.instance.data.dataInfo.isFinishSwordGame)
        {
            Pass19Service.instance.ShowShiFaBtn();
        }
        base.ButtonClick_Close();
    }
    
}
