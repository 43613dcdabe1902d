/*
 * Drives the herb-brewing window, keeping its state in the shared Pass19Service data. On open it
 * restores the lid, fire, bowl and smoke visuals from that data. Each herb used through
 * propUseBtService is recorded, and once four are recorded the batch is judged. Judging waits
 * until both the fire and a new bowl are in place, so BtnClick_UseFire and BtnClick_UseWan run it
 * again. A correct set plays Ani_Suc with smoke index 0 and swaps in the filled bowl; any other
 * set plays Ani_Fail with smoke index 5.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AoYaoTCService : ViewWindowService
{
    public GameObject lugaiObj;                     //炉盖
    public GameObject lugaiBtObj;                   //炉盖按钮

    /// <summary>
    /// Shown while the lid is moving, during brew animations, after a success, or while four
    /// recorded herbs wait for judging; switched only through setUseYaoBtZhezhao.
    /// </summary>
    public GameObject useYaoBtZhezhao;

    public UISprite[] yanwuSprites;                 //烟雾
    public PropUseButtonService propUseBtService;   //使用物品按钮

    /// <summary>
    /// Taken from Pass19Service in OpenInit; every handler reads and writes progress through it, so
    /// OpenInit must run before any button handler is used.
    /// </summary>
    private PassTenNineDataInfo data;

    /// <summary>
    /// Current smoke animation; it is killed before a herb drop or a new smoke run, so two
    /// sequences never drive the same sprite.
    /// </summary>
    private Sequence seq_yan;
    private Sequence seq_yao;

    public UISprite YaochaiSprit;

    public GameObject shuiSprit;

    [Header("火")]
    public GameObject fire;

    [Header("碗")]
    public GameObject wanHao;  //好的
    public GameObject wanHuai; //坏的
    public GameObject wanWithYao; //带药的

    protected override void OpenInit()
    {
        base.OpenInit();

        data = Pass19Service.instance.data.dataInfo;        //数据
        // The lid button is hidden and the lid is placed at huGaiEndPos when the lid was already
        // opened, so reopening the window shows the saved state.
        lugaiBtObj.SetActive(!data.isOpenLugai);
        lugaiObj.transform.localPosition = data.isOpenLugai ? huGaiEndPos : huGaiStartPos;

        fire.SetActive(data.isUseFire);

        propUseBtService.init(1000);

        //关闭开药按钮遮罩
        setUseYaoBtZhezhao(false);
        // The mask stays on after a successful brew, or when four herbs are recorded but not yet
        // judged, so no fifth herb can be used.
        if (data.isAoyaoChengGong || data.useSuccessYaoList.Count >= 4)
        {
            setUseYaoBtZhezhao(true);
        }
        InitWan();
        // The smoke sprites and the herb sprite start invisible at the positions their animations
        // start from.
        for (int i = 0; i < yanwuSprites.Length; i++)
        {
            yanwuSprites[i].alpha = 0;
            yanwuSprites[i].transform.localPosition = Vector3.zero;
        }
        YaochaiSprit.alpha = 0;
        YaochaiSprit.transform.localPosition = new Vector3(-15, 125, 0);


    }

    /// <summary>
    /// 打开炉盖
    /// </summary>
    public void ButtonClick_OpenGai()
    {
        data.isOpenLugai = true;
        lugaiBtObj.SetActive(false);
        setUseYaoBtZhezhao(true);
        // The mask covers the button for the 0.15 s delay plus the 0.5 s move, then lifts once the
        // lid reaches huGaiEndPos.
        lugaiObj.transform.DOLocalMove(huGaiEndPos, 0.5f).SetDelay(0.15f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            setUseYaoBtZhezhao(false);
        });
    }

    /// <summary>
    /// 成功使用药材的回调事件
    /// </summary>
    public void FinishEvent_SuccessUseYao()
    {
        AddData();
    }

    /// <summary>
    /// 添加数据
    /// </summary>
    private void AddData()
    {
        // Each successful use spends one herb and records its prop id; JudgeData checks this list.
        data.yaoCount--;
        data.useSuccessYaoList.Add(propUseBtService.curUsePropId);

        if (seq_yan != null)
            seq_yan.Kill();

        seq_yao = DOTween.Sequence();

        YaochaiSprit.transform.localPosition = new Vector3(-15,125,0);
        // The sprite name comes from the prop id: id 1908 gives "prop_1509".
        YaochaiSprit.spriteName = "prop_" + (propUseBtService.curUsePropId - 399);
        YaochaiSprit.alpha = 1;
        // The herb sprite drops from y 125 to 0 over 0.7 s and hides when the sequence completes.
        seq_yao.Append(YaochaiSprit.transform.DOLocalMoveY(0, 0.7f)).OnComplete(() =>
        {
            YaochaiSprit.alpha = 0;
        });

        // The fourth recorded herb locks the button and tries to judge. If the fire or the new
        // bowl is missing, the list is kept and judged later by BtnClick_UseFire or
        // BtnClick_UseWan.
        if (data.useSuccessYaoList.Count >= 4)
        {
           
            setUseYaoBtZhezhao(true);
            JudgeData();
            
        }
    }

    /// <summary>
    /// Closes the lid visually first. It returns silently when there is no fire, or with the
    /// new-bowl hint when there is no new bowl. Otherwise it marks the lid closed in data, locks
    /// the mask, picks success or failure, and clears the list.
    /// </summary>
    private void JudgeData()
    {
            
        if (data.useSuccessYaoList.Count >= 4)
        {
            lugaiObj.transform.localPosition = huGaiStartPos;
        }
        

        //得到火和碗才能异步进行
        if (!data.isUseFire)
        {
            return;
        }
        if (!data.isGetNewWan)
        {
            GuidanceNotesService.instance.play("换一个新碗");
            return;
        }
       
        

        if (data.useSuccessYaoList.Count >= 4)
        {
                
                lugaiObj.transform.localPosition = huGaiStartPos;
            data.isOpenLugai =false;
            setUseYaoBtZhezhao(true);
                // The check is on membership, so duplicates fail. For example, [1908, 1908, 1911,
                // 1913] lacks 1915 and plays the failure animation.
                if (data.useSuccessYaoList.Contains(1908) && data.useSuccessYaoList.Contains(1911) && data.useSuccessYaoList.Contains(1913) && data.useSuccessYaoList.Contains(1915))
                {
                    data.isAoyaoChengGong = true;

                    int _yanId = 0;
                    // The smoke sprite is reset to its origin because PlayShowYanAnimation raises
                    // it from there.
                    yanwuSprites[_yanId].transform.localPosition = Vector3.zero;
                   

                    // The smoke starts 0.2 s into the pot shake; after success the mask is kept
                    // on.
                    Ani_Suc(() =>
                    {
                        PlayShowYanAnimation(_yanId, null);
                    }, () =>
                    {
                        overAnimationYan(true);
                    });
                }
                else
                {
                    int _yanId = 5;
                    // Failure uses smoke index 5, so yanwuSprites needs at least six entries. The
                    // mask then lifts so another four herbs can be tried.
                    yanwuSprites[_yanId].transform.localPosition = Vector3.zero;

                    Ani_Fail(() =>
                    {
                        PlayShowYanAnimation(_yanId, null);
                    }, () =>
                    {
                        overAnimationYan();
                    });
                }

                // The list is cleared at once while the animation runs, so the next batch starts
                // empty.
                data.useSuccessYaoList.Clear();
            
        }
    }

    /// <summary>
    /// 获得带有药的碗
    /// </summary>
    public void GetYao()
    {
        // Marks the filled bowl as taken. After this, the local InitWan hides all three bowls on
        // the next open.
        data.isGetWithYaoWan = true;

        //初始化碗
        Pass19Service.instance.InitWan();
    }

    /// <summary>
    /// Plays the new-bowl hint only when the fire is lit but no new bowl has been taken; every
    /// other case returns with no effect.
    /// </summary>
    public void ButtonClick_TipUseYao()
    {
        if (!data.isUseFire)
        {
            return;
        }
        if (!data.isGetNewWan)
        {
            GuidanceNotesService.instance.play("换一个新碗");
            return;
        }
        //中草药成功熬制，点击炉子提示
        if (data.isAoyaoChengGong)
        {
            return;
        }
    }

    /// <summary>
    /// 播放使用药材的动画
    /// </summary>
    private void PlayShowYanAnimation(int _yanId, System.Action _action = null)
    {
        if (seq_yan != null)
            seq_yan.Kill();

        seq_yan = DOTween.Sequence();

        float alphaV = 0;

        seq_yan.Append(yanwuSprites[_yanId].transform.DOLocalMoveY(100, 0.7f).SetEase(Ease.OutCubic));//上升
        seq_yan.Join(DOTween.To(() => alphaV, (x) => alphaV = x, 1, 0.7f).OnUpdate(() => { updataYanAlpha(_yanId, alphaV); }));//显色
        seq_yan.Append(yanwuSprites[_yanId].transform.DOLocalMoveY(180, 1.4f).SetEase(Ease.OutCubic));//上升
        seq_yan.Join(DOTween.To(() => alphaV, (x) => alphaV = x, 0, 0.7f).SetDelay(0.5f).OnUpdate(() => { updataYanAlpha(_yanId, alphaV); }));//消失
        seq_yan.OnComplete(() =>
        {
            if (_action != null)
                _action();
        });
    }

    private void updataYanAlpha(int _yanId, float _alphaV)
    {
        yanwuSprites[_yanId].alpha = _alphaV;
    }

    /// <summary>
    /// Passing true keeps the mask on after a success; the default false lifts it after a failure.
    /// </summary>
    private void overAnimationYan(bool isShow = false)
    {
        setUseYaoBtZhezhao(isShow);
        //动画结束
    }

    private void setUseYaoBtZhezhao(bool _isOpen)
    {
        useYaoBtZhezhao.SetActive(_isOpen);
    }

    public override void ChangeView_close()
    {
        base.ChangeView_close();
    }

    /// <summary>
    /// 使用火折子的回调事件
    /// </summary>
    public void BtnClick_UseFire()
    {
        // Lighting the fire is saved and judging runs again in case four herbs were waiting.
        data.isUseFire = true;

        fire.SetActive(true);
        JudgeData();
    }

    /// <summary>
    /// 点击破碗
    /// </summary>
    public void Btnclick_ClickWan()
    {
        GuidanceNotesService.instance.play("换一个新碗");
    }

    /// <summary>
    /// 使用碗的回调事件
    /// </summary>
    public void BtnClick_UseWan()
    {
        // Taking a new bowl swaps the broken bowl for the good one, refreshes Pass19Service's
        // bowls, and judges any waiting herbs.
        data.isGetNewWan = true;

        wanHuai.SetActive(!data.isGetNewWan);
        wanHao.SetActive(data.isGetNewWan);

        Pass19Service.instance.InitWan();

        JudgeData();
    }

    /// <summary>
    /// There are three states. If the filled bowl was already taken, all bowls are hidden. If the
    /// brew succeeded but the bowl was not taken, the filled bowl shows. Otherwise the good or
    /// broken bowl shows according to isGetNewWan.
    /// </summary>
    private void InitWan()
    {
        //碗的种类切换
        if (data.isGetWithYaoWan)
        {
            wanHao.SetActive(false);
            wanHuai.SetActive(false);
            wanWithYao.SetActive(false);

           

        }
        else
        {
            if (data.isAoyaoChengGong)
            {
                wanHao.SetActive(false);
                wanWithYao.SetActive(true);
            }
            else
            {
                wanHuai.SetActive(!data.isGetNewWan);
                wanHao.SetActive(data.isGetNewWan);
            }

        }

       
    }

    #region 动画
    public GameObject obj_hu;

    public UISprite sprite_Yao;

    /// <summary>
    /// The lid's closed and open local positions; OpenInit, JudgeData and the ends of the
    /// animations choose between them with data.isOpenLugai.
    /// </summary>
    public Vector3 huGaiStartPos = new Vector3(-12f, 95f, 0f);

    public Vector3 huGaiEndPos = new Vector3(-12f, 200f, 0f);



    Sequence huSeq;

    /// <summary>
    /// Puts the pot at its origin, empties the pour sprite with invert on, and closes the lid
    /// before a brew animation.
    /// </summary>
    private void InitState()
    {
        obj_hu.transform.localPosition = Vector3.zero;
        sprite_Yao.invert = true;
        sprite_Yao.fillAmount = 0;

        lugaiObj.transform.localPosition = huGaiStartPos;
    }

    /// <summary>
    /// 熬药成功动画
    /// </summary>
    private void Ani_Suc(System.Action _insertAction, System.Action _finishAc)
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_shuishaokai);

        InitState();

        huSeq= DOTween.Sequence();
        huSeq.Insert(0, obj_hu.transform.DOShakeRotation(1.5f, new Vector3(0, 0, 10)));
        huSeq.InsertCallback(0.2f, () =>
        {
            _insertAction();
        });

        //拿起壶
        huSeq.Insert(1.5f, obj_hu.transform.DOLocalMove(new Vector3(-123f, 123f, 0f), 1f));

        //伸展到左边
        huSeq.Insert(2.5f, obj_hu.transform.DOLocalMove(new Vector3(-240f, 14f, 0f), 1f));
        //向碗靠近
        huSeq.Insert(3.3f, obj_hu.transform.DOLocalRotate(new Vector3(0, 0, 45f), 0.5f)).OnComplete(() =>
        {
            shuiSprit.SetActive(true);
        }); ;

        //倒药
        huSeq.Insert(3.7f, DOTween.To(() => sprite_Yao.fillAmount, (x) => sprite_Yao.fillAmount = x, 1, 0.4f));
        huSeq.InsertCallback(4.1f, () =>
        {
            wanWithYao.SetActive(true);
            wanHao.SetActive(false);
            wanHuai.SetActive(false);

            sprite_Yao.invert = false;
        });
        huSeq.Insert(4.1f, DOTween.To(() => sprite_Yao.fillAmount, (x) => sprite_Yao.fillAmount = x, 0, 0.4f)).OnComplete(() =>
          {
              shuiSprit.SetActive(false);
              
          });

        //移回原位
        huSeq.Insert(4.5f, obj_hu.transform.DOLocalRotate(Vector3.zero, 0.5f));
        huSeq.Insert(4.5f, obj_hu.transform.DOLocalMove(new Vector3(-123f, 123f, 0f), 0.5f));
        huSeq.Insert(5.0f, obj_hu.transform.DOLocalMove(Vector3.zero, 0.5f));
        
        huSeq.OnComplete(() =>
        {
            _finishAc();
            lugaiBtObj.SetActive(!data.isOpenLugai);
            lugaiObj.transform.localPosition = data.isOpenLugai ? huGaiEndPos : huGaiStartPos;
            
        });
    }

    /// <summary>
    /// 熬药失败动画
    /// </summary>
    private void Ani_Fail(System.Action _insertAction, System.Action _finishAc)
    {
        InitState();

        huSeq = DOTween.Sequence();
        huSeq.Insert(0, obj_hu.transform.DOShakeRotation(1.5f, new Vector3(0, 0, 10)));
        huSeq.InsertCallback(0.2f, () =>
        {
            _insertAction();
        });

        //拿起壶
        huSeq.Insert(1.5f, obj_hu.transform.DOLocalMove(new Vector3(200f, 130f, 0f), 1f));

        //伸展到右边
        huSeq.Insert(2.5f, obj_hu.transform.DOLocalMove(new Vector3(461f, 80f, 0f), 1f));
        //向碗靠近
        huSeq.Insert(3.3f, obj_hu.transform.DOLocalRotate(new Vector3(0, 0, 45f), 0.5f));

        //倒药
        huSeq.Insert(3.7f, DOTween.To(() => sprite_Yao.fillAmount, (x) => sprite_Yao.fillAmount = x, 1, 0.4f));
        huSeq.InsertCallback(4.1f, () =>
        {
            sprite_Yao.invert = false;
        });
        huSeq.Insert(4.1f, DOTween.To(() => sprite_Yao.fillAmount, (x) => sprite_Yao.fillAmount = x, 0, 0.4f));

        //移回原位
        huSeq.Insert(4.5f, obj_hu.transform.DOLocalRotate(Vector3.zero, 0.5f));
        huSeq.Insert(4.5f, obj_hu.transform.DOLocalMove(new Vector3(200f, 130f, 0f), 0.5f));
        huSeq.Insert(5.0f, obj_hu.transform.DOLocalMove(Vector3.zero, 0.5f));

        huSeq.OnComplete(() =>
        {
            _finishAc();
            lugaiBtObj.SetActive(!data.isOpenLugai);
            lugaiObj.transform.localPosition = data.isOpenLugai ? huGaiEndPos : huGaiStartPos;
        });

     
    }
    #endregion
}
