/*
 * Controls the pass 6 view that hosts the symbol-wheel puzzle and the back-mountain scene.
 * OpenInit resets props and effects, TwoInit replays whatever the saved flags say has happened,
 * and then the puzzle controller starts. Using items 600 and 603 in either order lights the altar
 * through Isend. Solving the puzzle calls Isend2, whose PlayHuan crossfades to _houshan and starts
 * its controller. The looping sequences are killed in SeqKill when the view closes or is disabled.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TongjingService : ViewWindowService, IInit
{
    //简单道具
    [Header("简单道具")]
    [Space(20)]
    public GameObject _nitus;
    public GameObject _shuis;
    public GameObject _taiji;
    public GameObject _bagua;
    public List<GameObject> _texiaos;
    public GameObject _houshan;
    public GameObject _tongjingjiemi;

    Sequence qq1;
    Sequence qq2;
    public Sequence _overseq;
    Sequence r1;
    Sequence r2;


    [Header("数据")]
    Pass6_NewData data;
    [Header("道具")]
    public PropUseButtonService[] propUseButtonServices;
    public GameControl_Pass6tongjing _gamecontol;
    public GameControl_Pass6tjhoushan _gamecontrol2;
    public PropUseButtonService[] _fanxiangpropuse;


    Shader shaderlight;
    Shader shaderhuan;
    Shader shaderzhuanchang;
    public Pass6_bloodEffect _fuzhouEff;

    [Header("跳过")]
    [Space(20)]
    public ItemsAni _jump;
    private void Awake()
    {
        // Shaders are loaded from Resources once, and Start assigns them, so it relies on Awake
        // having run before it.
        shaderlight = Resources.Load(@"Shader/Alpha_distortion_blend", typeof(Shader)) as Shader;
        shaderhuan = Resources.Load(@"Shader/Effect_distortion_add", typeof(Shader)) as Shader;
        shaderzhuanchang = Resources.Load(@"Shader/Effect_distortion_blend", typeof(Shader)) as Shader;
    }
    private void Start()
    {
        // Every child of _texiaos[0] gets the light shader, and [2] and [3] get their own. Queue
        // 5000 draws [3] after the queue-4000 effects, so _texiaos needs at least four entries.
        for (int i = 0; i < _texiaos[0].transform.childCount; i++)
        {
            _texiaos[0].transform.GetChild(i).GetComponent<MeshRenderer>().material.shader = shaderlight;
            _texiaos[0].transform.GetChild(i).GetComponent<MeshRenderer>().material.renderQueue = 4000;

        }
        _texiaos[2].transform.GetComponent<MeshRenderer>().material.shader = shaderhuan;
        _texiaos[2].transform.GetComponent<MeshRenderer>().material.renderQueue = 4000;

        _texiaos[3].transform.GetComponent<MeshRenderer>().material.shader = shaderzhuanchang;
        _texiaos[3].transform.GetComponent<MeshRenderer>().material.renderQueue = 5000;

    }

    protected override void OpenInit()
    {
        data = Pass6_NewService.instance.data;

        // Order matters: First_GameInit hides everything, TwoInit then re-enables only what the
        // flags allow, and the puzzle starts last.
        First_GameInit();
        TwoInit();
        _gamecontol.StartGame();
    }

    public void First_GameInit()
    {
        _nitus.SetActive(false);
        _shuis.SetActive(false);
        _houshan.SetActive(false);
        _tongjingjiemi.SetActive(true);
        for (int i = 0; i < propUseButtonServices.Length; i++)
        {
            // All main prop buttons go to state 0 and the _fanxiangpropuse buttons to 1; TwoInit
            // and UseBtnBool then change single entries.
            propUseButtonServices[i].init(0);
        }
        for (int i = 0; i < _fanxiangpropuse.Length; i++)
        {
            _fanxiangpropuse[i].init(1);
        }
        for (int i = 0; i < _texiaos.Count; i++)
        {
            _texiaos[i].SetActive(false);
        }

        _fuzhouEff.StopPlay();
    }

    public void TwoInit()
    {

        if (data._is_useitem600)
        {
            _nitus.SetActive(true);
            propUseButtonServices[1].init(1);

        }
        if (data._is_useitem603)
        {
            _shuis.SetActive(true);
            propUseButtonServices[0].init(1);
        }
        // Both items used means the altar is lit, so the lighting loop and the skip button are
        // restored here once, without the use handlers' Isend and its sound.
        if (data._is_useitem600 && data._is_useitem603)
        {
            
            BaguaRoate();
            PlayLighting();
            JumpBool();
        }
        if (data._is_tongjingjiemiOver)
        {
            // Restoring a finished puzzle replays the whole PlayHuan transition, which also starts
            // the back-mountain controller.
            TaijiRoate();
            PlayHuan();
        }
        UseBtnBool();
    }


    public override void ChangeView_open()
    {
        base.ChangeView_open();
        _gamecontol.StartGame();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        SeqKill();
        

    }
    private void OnDisable()
    {
        SeqKill();
    }

    void JumpBool()
    {

        // The skip control is reset. On the first run it is shown with a callback that marks
        // _IsJump[0]; later it is shown again only while the puzzle is unsolved, and otherwise it
        // is left after Bron.
        _jump.LivingBreak();
        _jump.Bron();
        if (!data._IsJump[0])
        {
            _jump.PlayShow(() =>
            {
                data._IsJump[0] = true;
            });
            return;
        }

        else
        {
            if (!data._is_tongjingjiemiOver)
            {

                _jump.PlayShow();
                return;
            }
        }
    }


    //女拨
    public void Btn_Useitem_600_fail()
    {
    }

    public void Btn_Useitem_600_end()
    {
        _nitus.SetActive(true);
        data._is_useitem600 = true;
        Isend();
    }

    public void Btn_Useitem_603_fail()
    {
    }

    public void Btn_Useitem_603_end()
    {

        _shuis.SetActive(true);
        data._is_useitem603 = true;
        Isend();
    }


    //所有序列帧Kill方法
    void SeqKill()
    {
        // Each field is null until its builder has run, hence the checks.
        if (qq1 != null)
        {
            qq1.Kill();
        }
        if (qq2 != null)
        {
            qq2.Kill();
        }

        if (r1 != null)
        {
            r1.Kill();
        }
        if (r2 != null)
        {
            r2.Kill();
        }

        _gamecontrol2._tonglingani.LivingBreak();
    }

    //八卦旋转
    void BaguaRoate()
    {
        // Spins _bagua: a local float goes from 0 to 360 in 4 s linearly and is written to the z
        // angle. AutoKill is off so the finished sequence still exists and OnComplete can restart
        // it, looping until SeqKill.
        r1 = DOTween.Sequence();
        float r1A = 0;
        r1.SetAutoKill(false);
        r1.Append(DOTween.To(() => r1A, x => r1A = x, 360, 4).SetEase(Ease.Linear).OnUpdate(() =>
        {
            _bagua.transform.localEulerAngles = new Vector3(0, 0, r1A);
        }
        ));
        r1.OnComplete(() =>
        {
            r1.Restart(true);
        });
    }

    //太极旋转
    void TaijiRoate()
    {
        // Same loop as BaguaRoate but to -360, so _taiji turns the other way.
        r2 = DOTween.Sequence();
        r2.SetAutoKill(false);
        float r1A = 0;
        r2.Append(DOTween.To(() => r1A, x => r1A = x, -360, 4).SetEase(Ease.Linear).OnUpdate(() =>
        {
            _taiji.transform.localEulerAngles = new Vector3(0, 0, r1A);
        }
        ));
        r2.OnComplete(() =>
        {
            r2.Restart(true);
        });
    }

    //电池发光
    void PlayLighting()
    {
        _texiaos[0].SetActive(true);
        _texiaos[1].SetActive(true);
        // The particles are stopped so the InsertCallback can start them 0.5 s into each pass.
        _texiaos[1].GetComponent<ParticleSystem>().Stop();
        qq1 = DOTween.Sequence();
        // Each pass sweeps the material float _xxx from -1.75 to 1.75 over 2 s on every child,
        // then pauses 0.5 s, so one loop lasts 2.5 s.
        float q1 = -1.75f;
        qq1.Append(DOTween.To(() => q1, x => q1 = x, 1.75f, 2).SetEase(Ease.InOutQuad).OnUpdate(() =>
        {
            for (int i = 0; i < _texiaos[0].transform.childCount; i++)
            {
                _texiaos[0].transform.GetChild(i).GetComponent<MeshRenderer>().material.SetFloat("_xxx", q1);
            }
        }));
        qq1.InsertCallback(0.5f, () =>
        {
            _texiaos[1].GetComponent<ParticleSystem>().Play();
        });

        qq1.AppendInterval(0.5f);
        qq1.OnComplete(() =>
        {
            qq1.Restart(true);
        });
    }

    //幻境
    void PlayHuan()
    {
        // Transition timeline: show [2], wait 2 s, swap to the [3] effect, fade its alpha in over
        // 2 s, swap the scene objects, then fade out over 2 s.
        qq2 = DOTween.Sequence();
        float q2 = 0;
        float q3 = 1;
        qq2.AppendCallback(() => {
            _texiaos[2].SetActive(true);
        });
        qq2.AppendInterval(2);




        ///////闪电
        qq2.AppendCallback(() => {
            // Hides every effect but the last, so with four entries [0] to [2] go off, and kills
            // the lighting loop that drove [0].
            for (int i = 0; i < _texiaos.Count - 1; i++)
            {
                _texiaos[i].SetActive(false);
            }

            qq1.Kill();
            _texiaos[3].SetActive(true);


        });

    

        //进
        qq2.Append(DOTween.To(() => q2, x => q2 = x, 1, 2).OnUpdate(() =>
        {
            _texiaos[3].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color(1, 1, 1, q2));
        }));

        qq2.AppendCallback(() =>
        {
            _houshan.SetActive(true);

            _tongjingjiemi.SetActive(false);
        });

        //出
        qq2.Append(DOTween.To(() => q3, x => q3 = x, 0, 2).OnUpdate(() =>
        {
            _texiaos[3].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color(1, 1, 1, q3));
        }));


        // The duration is 6 s, so this fires at 4 s, as the fade-out begins and _houshan is
        // already active.
        qq2.InsertCallback(qq2.Duration(true) - 2, () => {

            _gamecontrol2.StartGame();
        });

        qq2.OnComplete(() =>
        {
            
        });
    }

    void Isend()
    {
        // Runs only once both items are used, whichever handler finishes second.
        if (data._is_useitem600 && data._is_useitem603)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zhanfakaiqi);

            PlayLighting();
            BaguaRoate();
            JumpBool();
        }
    }
    public void Isend2()
    {
        // Needs the flag set by the puzzle's GameOver; it also calls _ZhizhuService.ZhizhuAni.
        if (data._is_tongjingjiemiOver)
        {
            PlayHuan();
            TaijiRoate();

            Pass6_NewService.instance._ZhizhuService.ZhizhuAni();
        }
    }


    //使用按钮布-修改按钮状态
    public void UseBtnBool()
    {
        // With item 610 used, _fanxiangpropuse[1] goes to state 0; otherwise _fanxiangpropuse[0]
        // goes to 0 once talismans 0, 1 and 2 are all set.
        if (data._is_useitem610)
        {
            _fanxiangpropuse[1].init(0);
        }
        else
        {
            if (data._fuzhoustate[0] && data._fuzhoustate[1] && data._fuzhoustate[2])
            {
                _fanxiangpropuse[0].init(0);
            }
        }
    }

    public void A_JumpGame()
    {
        // Solves the puzzle through the controller, then plays the skip control's closing.
        _gamecontol.JumpGame();
        _jump.OverPlayshow();
    }
}
