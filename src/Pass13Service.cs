/*
 * Drives level 13 as a singleton. It loads or resets Pass13Data from an ES3 file, rebuilds the
 * inventory, prop buttons and scene on init, and opens the level's pop-up windows, some only until
 * their prop is picked up. The dialogue runs in steps indexed by duihuaID: each step pans the main
 * panel to that entry's position and then starts its text. After the opening dialogue the table
 * scene appears. When the table window finds every item placed, Over plays the closing dialogue
 * and then the ending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class Pass13Service : PassManageService
{
    public PropUseButtonService[] useService;

    public static Pass13Service instance;

    public Pass13Data data;

    [Header("弹窗")]
    public Pass13shizhuo szService;
    public Pass13zhuling zlService;
    public Pass13guoshu gsService;
    public Pass13taoshu tsService;
    public Pass13shitou stService;

    public GameObject over;
    
    public EndingWindow ending;

    [Header("NPC")]
    public TishiAnimation_Think think_Dsy;
    public TishiAnimation_Think think_Fr;
    public TishiAnimation_Think think_Yh;

    [Header("对话")]
    public DuihuaData[] duihuaArr;
    public GameObject[] duihuaBT;

    Sequence moveSeq;

    /// <summary>
    /// Index into duihuaArr: 0 to 2 form the opening dialogue, 3 and 4 the closing one, and 5
    /// triggers the ending.
    /// </summary>
    int duihuaID;

    Sequence overSeq;

    public ZCService zCService;

    #region 桌子
    public GameObject desk, tuL, tuR, tu1302, tu1303, tu1304;
    #endregion

    public void init_UseProp()
    {
        for (int i = 0; i < useService.Length; i++)
        {
            useService[i].init(0);
        }
    }

    public void init_PropButton()
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            // Every prop button's propId must be a key in propHadPickupDic, because the dictionary
            // indexer throws on a missing key.
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }

    public override void pickupProp(int _propId, bool _isAddToPropColumn)
    {
        base.pickupProp(_propId, _isAddToPropColumn);
        // Only props sent to the prop column go into propList, once each; the picked-up flag is
        // set either way.
        if (_isAddToPropColumn && !data.propList.Contains(_propId))
            data.propList.Add(_propId);
        data.propHadPickupDic[_propId] = true;
    }

    public override void useProp(int _propId)
    {
        base.useProp(_propId);
        data.propList.Remove(_propId);
    }

    private void Awake()
    {
        instance = this;
        instance_base = this;
    }

    protected override void setData()
    {
        base.setData();

        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);

        // A missing save file means a fresh start, so resetData builds the defaults; otherwise the
        // stored record is read.
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            data.resetData();
        }
        else
        {
            Debug.Log("读取数据");
            data.readRecordData();
        }
    }

    public override void saveRecordData()
    {
        base.saveRecordData();
        data.saveRecordData();
    }

    public override void init()
    {
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        CameraManagerService.instance.initState();

        init_seq();
        init_PropButton();
        init_UseProp();
        init_Scene();
        init_Service();

        if (data.isFirstInPass)
        {
            // The flag is cleared before the intro opens, so later inits skip it.
            data.isFirstInPass = false;
            SceneService.instance.getPassCommonService().openShow(true, juqingStr);
            YMMgr.instance.UMEvent("WOpenPass13");
        }

        // A finished level goes straight to the closing dialogue on every later init.
        if (data.isGameOver)
        {
            Over();
        }
    }

    void init_Service()
    {
        szService.CloseShow(true);
        zlService.CloseShow(true);
        gsService.CloseShow(true);
        tsService.CloseShow(true);
        stService.CloseShow(true);
    }

    public void Enter_shizhuo()
    {
        szService.OpenShow(null, false, true);
    }

    public void Eneter_zhulin()
    {
        // The window stops opening once props 1300 and 1301 are both picked up.
        if (data.propHadPickupDic[1300] && data.propHadPickupDic[1301])
            return;

        zlService.OpenShow(null, false, true);
    }

    public void Eneter_guoshu()
    {
        if (!data.propHadPickupDic[1302])
        {
            gsService.OpenShow(null, false, true);
        }
    }

    public void Eneter_taoshu()
    {
        if (!data.propHadPickupDic[1303])
        {
            tsService.OpenShow(null, false, true);
        }
    }

    public void Eneter_shitou()
    {
        stService.OpenShow(null, false, true);
    }

    void init_Scene()
    {
        ending.Close();
        init_shizhuo();
        over.SetActive(false);

    }

    public void init_duihua()
    {
        SetDuihuaBT(false);
        // Copying the id keeps the callback on the entry that was current when the pan started,
        // even if duihuaID changes during the tween.
        int _id = duihuaID;
        movePos(duihuaArr[_id].endPos, () =>
          {
              duihuaArr[_id].think.initDuihua(duihuaArr[_id].str);
          });
    }

    void movePos(float _pos, System.Action call = null)
    {
        float _posX = mainPanel.transform.localPosition.x;
        // The pan speed is fixed at 200 units per second, so moving from x 0 to x -400 takes 2
        // seconds.
        float time = Mathf.Abs(_pos - _posX) / 200.0f;

        mainScrollView.enabled = false;
        if (moveSeq != null)
        {
            // A killed sequence skips its final callback, so the new sequence is what turns
            // scrolling back on.
            moveSeq.Kill();
        }

        moveSeq = DOTween.Sequence();
        moveSeq.Append(
            DOTween.To(() => _posX, (float x) => _posX = x, _pos, time).OnUpdate(() =>
            {
                mainPanel.transform.localPosition = new Vector3(_posX, 0, 0);
                mainPanel.clipOffset = new Vector2(-_posX, 0);
            }).SetEase(Ease.InOutCubic)
            );
        moveSeq.AppendCallback(() =>
        {
            mainScrollView.enabled = true;
            if(call != null)
            {
                call();
            }
        });
    }

    public void Click_duihua()
    {
        // Trace: from 0, clicks move to 1 and 2 and show those entries, and 3 ends the opening
        // dialogue. Over starts at 3, so its clicks show 4 and then 5 plays the ending.
        duihuaID++;

        if (duihuaID < 3)
        {
            init_duihua();

            if (data.duihuaOver)
            {
                SetDuihuaBT(true);
            }
            else
            {
                SetDuihuaBT(false);
            }
        }
        else if (duihuaID == 3)
        {
            SetDuihuaBT(true);
            if (data.duihuaOver)
            {
                duihuaID = 0;
            }
            else
            {
                data.duihuaOver = true;
                duihuaID = 0;
                zCService.PlayShow(init_shizhuo);
            }
        }
        else if (duihuaID < 5)
        {
            init_duihua();
        }
        else
        {
            // Any step past 4 hides the over object and plays ending 3 behind a transition.
            zCService.PlayShow(() =>
            {
                over.SetActive(false);
                ending.Play(3);
            });
        }
    }

    public void init_shizhuo()
    {
        think_Dsy.closeTishi(false);
        think_Fr.closeTishi(false);
        think_Yh.closeTishi(false);
        duihuaID = 0;

        // Once the opening dialogue is done, the table and every placed item show; before that,
        // the dialogue restarts and the table stays hidden.
        if (data.duihuaOver)
        {
            desk.SetActive(true);
            tuL.SetActive(data.useLZL);
            tuR.SetActive(data.useLZR);
            tu1302.SetActive(data.use1302);
            tu1303.SetActive(data.use1303);
            tu1304.SetActive(data.use1304);
            SetDuihuaBT(true);
        }
        else
        {
            SetDuihuaBT(false);
            init_duihua();
            desk.SetActive(false);
        }
    }

    void init_seq()
    {
        // Kills running tweens, so no pan or closing callback fires after a re-init or after the
        // level closes.
        if(moveSeq != null)
        {
            moveSeq.Kill();
        }
        if(overSeq != null)
        {
            overSeq.Kill();
        }
    }

    public void Over()
    {
        SetDuihuaBT(false);
        over.SetActive(true);
        // Starts at the first closing entry, so Click_duihua goes on to 4 and then the ending.
        duihuaID = 3;
        init_duihua();
    }

    public override void closePass()
    {
        init_seq();
        base.closePass();
    }

    void SetDuihuaBT(bool _setActive)
    {
        for (int i = 0; i < duihuaBT.Length; i++)
        {
            duihuaBT[i].SetActive(_setActive);
        }
    }
}
