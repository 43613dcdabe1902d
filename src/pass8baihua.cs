/*
 * A flower-rotation puzzle window with a separate jump control. Two flowers turn in steps of 60
 * and 45 degrees, and their angles are kept in data.huaRotate within 0–359. Each tap is blocked
 * until its 0.5 s rotation ends, and the puzzle is solved when both angles are 0. Solving it, or
 * calling Click_Jump, sets data.isHua; init then swaps the puzzle view for the finished view and
 * drops the prop. initBT drives the jump control from the saved flags.
 */
using UnityEngine;
using DG.Tweening;

public class pass8baihua:ViewWindowService
{
    PassEightData data;
    PassEightService service;
    public GameObject jiemi;
    public GameObject over;
    public Transform prop;
    public JumpGameDely jump;
    bool canClick;
    Tweener tweener;
    public override void ChangeView_close()
    {
        if (service!=null)
        {
            service.inithua();
        }
        base.ChangeView_close();
    }
    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
        init();
        initBT();
    }
    void initBT()
    {
        jump.LivingBreak();
        jump.Bron();
        // On the first visit the jump show plays, and its callback records isJumpHua.
        if (!data.isJumpHua)
        {
            jump.PlayShow(delegate {
                data.isJumpHua = true;
            });
        }
        else
        {
            // Later visits replay the jump show only while the puzzle is unsolved; once solved,
            // the control is only reset.
            if (!data.isHua)
            {
                jump.PlayShow();
            }
            else
            {
                jump.LivingBreak();
                jump.Bron();
            }
        }
    }
    public void Click_Jump()
    {
        jump.OverPlayshow();
        data.isHua = true;
        init();
    }
    void init()
    {
        if (data.isHua)
        {
            jiemi.SetActive(false);
            over.SetActive(true);
            // The prop is set to local (1,1,1) and then tweened down to y -100 over 0.5 s.
            prop.transform.localPosition = Vector3.one;
            prop.DOLocalMoveY(-100,0.5f);
        }
        else
        {
            jiemi.SetActive(true);
            over.SetActive(false);
            // Only the unsolved branch re-enables tapping through inithua. After a solve, canClick
            // stays false.
            inithua();
        }
    }
    public Transform[] hua;
    void inithua()
    {
        if (tweener!=null)
        {
            tweener.Kill();
        }
        canClick = true;
        // Only two flowers are restored, so hua and huaRotate need at least two entries.
        for (int i = 0; i < 2; i++)
        {
            hua[i].eulerAngles = new Vector3(0,0,data.huaRotate[i]);
        }
    }
    public void Click_hua0()
    {
        if (canClick)
        {
            canClick = false;
            // Example: 300 + 60 = 360 wraps to 0, so flower 0 has six positions and flower 1 has
            // eight (8 × 45 = 360).
            data.huaRotate[0] += 60;
            if (data.huaRotate[0]>=360)
            {
                data.huaRotate[0] -= 360;
            }
            // Both flowers share one tweener, and canClick already blocks a second tap
            // mid-rotation.
            if (tweener!=null)
            {
                tweener.Kill();
            }
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu,false);
            tweener = hua[0].DORotate(new Vector3(0,0,data.huaRotate[0]),0.5f).OnComplete(delegate {
                canClick = true;
                CheckOver();
            });
        }
    }
    public void Click_hua1()
    {
        if (canClick)
        {
            canClick = false;
            data.huaRotate[1] += 45;
            if (data.huaRotate[1] >= 360)
            {
                data.huaRotate[1] -= 360;
            }
            if (tweener != null)
            {
                tweener.Kill();
            }
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu,false);
            tweener = hua[1].DORotate(new Vector3(0, 0, data.huaRotate[1]), 0.5f).OnComplete(delegate {
                canClick = true;
                CheckOver();
            });
        }
    }
    void CheckOver()
    {
        // Runs only after a rotation finishes. Both angles must be exactly 0 at the same time.
        if (data.huaRotate[0]==0&&data.huaRotate[1] == 0)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
            data.isHua = true;
            canClick = false;
            service. zCService.PlayShow(null, delegate
            {
                init();
            },false);
        }
    }
}
