/*
 * Runs one puzzle level. It loads or resets saved progress, rebuilds each scene object from that
 * state, and on first entry plays a timed intro before handing control to the player. Click
 * handlers check flags on the shared data object and consume the currently selected inventory
 * item, removing it from both InventoryManager and data.propList. Each then sets a flag that later
 * handlers and the init methods read. Close-ups open and close through setNextView with one of the
 * ChangeView codes, which changeView_now maps to a show or hide of the matching big object.
 * Leaving the email close-up finishes the level through Over.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class PassOneService : PassManageService
{
    /// <summary>
    /// Holds every saved flag, counter and list for this level; handlers read and write it
    /// directly, and Over and saveRecordData persist it.
    /// </summary>
    public PassOneData data;
    #region 视角参数

    //正常  达少爷
    public const int ChangeView_NormalToDashaoye = 2;
    public const int ChangeView_DashaoyeToNormal = 3;
    //正常  火炉子
    public const int ChangeView_NormalToHuolu = 4;
    public const int ChangeView_HuoluToNormal = 5;
    //正常  邮件
    public const int ChangeView_NormalToEmail = 6;
    public const int ChangeView_EmailToNormal = 7;
    //正常  藤条
    public const int ChangeView_NormalToTengtiao = 8;
    public const int ChangeView_TengtiaoToNormal = 9;

    #endregion
    #region Base
    /// <summary>
    /// True while the player is outside the Huolu close-up. Together with data.isFired it makes a
    /// second leave call return early, e.g. the delayed Invoke after lighting when the player has
    /// already left by hand.
    /// </summary>
    private bool isLeaveHuoLuView = true;
    public static PassOneService instance;
    /// <summary>
    /// Killed before being rebuilt in init so two intro timelines never run at once.
    /// </summary>
    private DG.Tweening.Sequence startSeq;
    PassCommonService commonService;
    public GameObject taoshuObj;
    public UISprite balckBG;
    public UILabel label;
    public TweenAlpha tweenAlpha;
    public Pass1XinshouYD XinshouYD;
    /// <summary>
    /// Killed before each new label so a new line restarts its motion from the start position
    /// instead of overlapping the old tween.
    /// </summary>
    private DG.Tweening.Sequence labelSeq;
    private void Awake()
    {
        instance = this;
        PassManageService.instance_base = this;
    }

    /// <summary>
    /// Settings and path are assigned first because ES3.FileExists needs both; when no save file
    /// exists, defaults are reset and the early return skips readRecordData.
    /// </summary>
    protected override void setData()
    {
        base.setData();
        data.settings = DataService.instance.GetES3Settings();
        data.path = DataService.instance.GetFillPath(level);
        Debug.Log(data.path);
        if (!ES3.FileExists(data.path, data.settings))
        {
            Debug.Log("重置数据");
            data.resetData();
            return;
        }
        Debug.Log("读取数据");
        data.readRecordData();
    }

    /// <summary>
    /// Order matters: inventory is rebuilt from data.propList, then each area restores its objects
    /// from data. Only after that do the intro or the game-over state run on top of the restored
    /// scene.
    /// </summary>
    public override void init()
    {
        base.init();
        InventoryManager.instance.ReadOwnInventoryInData(data.propList);
        taoshuObj.SetActive(false);
        init_PropButton();
        init_Dashaoye();
        init_Erxiaojie();
        init_Huolu();
        init_Desk();
        init_Tengtiao();
        XinshouYD.Init();
        // Hides the top bar and inventory UI while the intro plays; they are reopened only by the
        // last callback of the sequence.
        if (data.isFirtInPass)
        {
            SceneService.instance.getTopService().closShow();
            InventoyUIManager.instance.CloseShow();
            commonService = SceneService.instance.getPassCommonService();
            taoshuObj.SetActive(true);
            if (startSeq != null)
            {
                startSeq.Kill();
            }
            startSeq = DOTween.Sequence();

            // Callbacks fire at cumulative times 0.5s (story panel), 6.5s, 10.5s and 14.5s
            // (labels), 17.5s (6s fade starts), 23.5s (label), 27.5s (flag cleared, view reset)
            // and 27.7s (UI restored).
            startSeq.AppendInterval(0.5f).AppendCallback( () =>
            {
                commonService.openShow(true, juqingStr);
            })
            .AppendInterval(6f).AppendCallback(() =>
            {
                PlayLabel("我是谁？");
            })
            .AppendInterval(4f).AppendCallback(() =>
            {
                PlayLabel("我在哪？");
            })
            .AppendInterval(4f).AppendCallback(() =>
            {
                PlayLabel("旁边怎么有声音？");
            })
            .AppendInterval(3f).AppendCallback(() =>
            {
                // Fades the black cover's alpha to 0 over 6 seconds, matching the following 6s
                // interval so the next label appears just as the fade ends.
                DOTween.To(() => balckBG.alpha, (x) =>
                {
                    balckBG.alpha = x;
                }, 0, 6);
            })
            .AppendInterval(6f).AppendCallback(() =>
            {
                PlayLabel("我先四处走走吧！");
            })
            .AppendInterval(4f).AppendCallback(() =>
            {
                // The first-entry flag is cleared only when the timeline reaches this point, not
                // when it starts.
                data.isFirtInPass = false;
                YMMgr.instance.UMEvent("WOpenPass1");
                setNextView(-1);
            })
            .AppendInterval(0.2f).AppendCallback(() =>
            {
                taoshuObj.SetActive(false);
                XinshouYD.OpenShow();
                YMMgr.instance.UMEvent("WEnterTheNewPlayerGuide");
                SceneService.instance.getTopService().openShow(1);
                InventoyUIManager.instance.OpenShow();
            });
            
        }
        // A save that already reached the end state is shown as finished right after restoring,
        // without replaying anything.
        if (data.isGameOver)
        {

            Over();
        }
    }
    /// <summary>
    /// Shows one line of text for about 3.5 seconds: fade in while rising from y -200 to -180 over
    /// 1s, hold 1.5s, fade out while rising to -160 over 1s, then hide. That fits inside the 3–4
    /// second gaps of the intro.
    /// </summary>
    void PlayLabel(string str)
    {
        // Sets the world position, not the local one, each time so every line starts from the same
        // height.
        label.transform.position = new Vector3(0, -200f, 0);
        label.gameObject.SetActive(true);
        label.text = str;
        if (labelSeq != null)
        {
            labelSeq.Kill();
        }
        labelSeq= DOTween.Sequence();
        labelSeq.AppendCallback(() =>
        {
            tweenAlpha.PlayForward();
        })
            .Append(label.transform.DOMove(new Vector3(0, -180f, 0), 1))
            .AppendInterval(1.5f)
        .AppendCallback(() =>
        {
            tweenAlpha.PlayReverse();
        })
            .Append(label.transform.DOMove(new Vector3(0, -160f, 0), 1))
        .AppendCallback(() =>
        {
            label.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Runs the base step first, then shows or hides the close-up that matches changeViewType.
    /// </summary>
    public override void changeView_now()
    {
        base.changeView_now();
        switch (changeViewType)
        {
            case ChangeView_NormalToDashaoye:
                setView_NormalToDashaoye();
                break;
            case ChangeView_DashaoyeToNormal:
                setView_DashaoyeToNormal();
                break;
            case ChangeView_NormalToHuolu:
                setView_NormalToHuolu();
                break;
            case ChangeView_HuoluToNormal:
                setView_HuoluToNormal();
                break;
            case ChangeView_NormalToEmail:
                setView_NormalToEmail();
                break;
            case ChangeView_EmailToNormal:
                setView_EmailToNormal();
                break;
            case ChangeView_NormalToTengtiao:
                setView_NormalToTengtiao();
                break;
            case ChangeView_TengtiaoToNormal:
                setView_TengtiaoToNormal();
                break;
            default:
                break;
        }
    }

    void setView_NormalToDashaoye()
    {
        dashaoyeBigObj.SetActive(true);
    }
    void setView_DashaoyeToNormal()
    {
        dashaoyeBigObj.SetActive(false);
    }
    
    void setView_NormalToHuolu()
    {
        huoluBig_Obj.SetActive(true);
    }
    void setView_HuoluToNormal()
    {
        huoluBig_Obj.SetActive(false);
    }
    
    void setView_NormalToEmail()
    {
        emailBigObj.SetActive(true);
    }
    /// <summary>
    /// Closing the email ends the level: the guidance note is closed, isGameOver is set so a later
    /// init replays Over, and the state is saved through Over.
    /// </summary>
    void setView_EmailToNormal()
    {
        GuidanceNotesService.instance.closeShow();
        emailBigObj.SetActive(false);
        data.isGameOver = true;
        Over();
    }

    void setView_NormalToTengtiao()
    {
        tengtiaoBigObj.SetActive(true);
    }
    void setView_TengtiaoToNormal()
    {
        tengtiaoBigObj.SetActive(false);
    }
    #endregion

    #region 数据执行负责
    public override void saveRecordData()
    {
        base.saveRecordData();

        data.saveRecordData();
    }
    #endregion
    #region 功能通用
    /// <summary>
    /// Each prop button is told whether its own propId was already picked up, so collected props
    /// stay hidden after a reload.
    /// </summary>
    void init_PropButton()//道具（集体actor）
    {
        for (int i = 0; i < propButtonServices.Length; i++)
        {
            propButtonServices[i].init(data.propHadPickupDic[propButtonServices[i].propId]);
        }
    }

    /// <summary>
    /// Marks the prop as picked up even when it does not go to the item column; the Contains check
    /// keeps propList free of duplicates.
    /// </summary>
    public override void pickupProp(int _propId, bool _isAddToPropColmn)
    {
        base.pickupProp(_propId, _isAddToPropColmn);
        data.propHadPickupDic[_propId] = true;
        if (_isAddToPropColmn && !data.propList.Contains(_propId))
        {
            data.propList.Add(_propId);
        }
    }
    #endregion
    #region 流程专属
    /// <summary>
    /// Hides all wood pieces, then shows the first added_MutouCount of them; e.g. a count of 2
    /// shows mucaiObjs[0] and [1].
    /// </summary>
    public void init_Huolu()//火炉
    {
        normalHuoluObj.SetActive(!data.isFired);
        fireHuoluObj.SetActive(data.isFired);
        huoluBig_Obj.SetActive(false);

        for (int i = 0; i < mucaiObjs.Length; i++)
        {
            mucaiObjs[i].SetActive(false);
        }
        for (int i = 0; i < data.added_MutouCount; i++)
        {
            mucaiObjs[i].SetActive(true);
        }
        fireObj.SetActive(data.isFired);
    }
    [Space]
    [Header("Huolu")]
    public UIButton enterHuoluViewBtn;
    public GameObject normalHuoluObj;
    public GameObject fireHuoluObj;
    public GameObject huoluBig_Obj;
    public GameObject[] mucaiObjs;
    public GameObject fireObj;
    public TweenScale[] fireTweenS;
    /// <summary>
    /// Does nothing once the kettle step is done. Before the fire is lit it opens the close-up;
    /// after that the close-up stays shut and a click only tries to place item 107 on the fire.
    /// </summary>
    public void buttonClick_enterHuoluView()//进入火炉视野
    {
        if (data.isPutChahuFinish)
        {
            return;
        }
        isLeaveHuoLuView = false;
        if (data.isFired)
        {
            InventoryItem curItem = InventoryManager.instance.curChooseItem;
            // Without a selected item or with an empty inventory, only the error sound plays.
            if (curItem==null||InventoryManager.instance.inventoryItemList.Count==0)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
                Debug.Log("请放置水壶");
                return;
            }
            if (curItem.Inventory.Id == 107)
            {
                chahuService.PutChahuOnFire() ;
                InventoryManager.instance.RemoveInventoryItem(curItem);
                data.propList.Remove(curItem.Inventory.Id);
            }
        }
        else
        {
            setNextView(ChangeView_NormalToHuolu);
        }

    }
    public void buttonClick_leaveHuoluView()//退出火炉视野
    {
        if (isLeaveHuoLuView && data.isFired)
        {
            return;
        }
        isLeaveHuoLuView = true;
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_yx_flame.name);

        setNextView(ChangeView_HuoluToNormal);
    }
    /// <summary>
    /// Works in two phases. While fewer wood pieces than mucaiObjs.Length are placed, only items
    /// 102, 104, 105 or 106 are accepted, and item 100 is refused. Once every slot is filled, only
    /// item 100 lights the fire; e.g. with four slots, four accepted items must come first.
    /// </summary>
    public void buttonClick_bigHuoLu()//火炉视野内
    {
        InventoryItem curItem = InventoryManager.instance.curChooseItem;
        if (data.added_MutouCount != mucaiObjs.Length)
        { 
            if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1f);
                return;
            }
            else if (curItem.Inventory.Id == 100)//打火石
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1f);
                return;
            }
            else  if (curItem.Inventory.Id == 102 || curItem.Inventory.Id == 104 || curItem.Inventory.Id == 105 || curItem.Inventory.Id == 106)
            {
                if (data.added_MutouCount> mucaiObjs.Length)
                {
                    return;
                }
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putFireWoood, true, 1f);
                // The object is shown before the count rises, so the index used is the old count,
                // the next empty slot.
                mucaiObjs[data.added_MutouCount].SetActive(true);
                data.added_MutouCount++;
                InventoryManager.instance.RemoveInventoryItem(curItem);
                data.propList.Remove(curItem.Inventory.Id);
            }
        }
        else
        {
            // After lighting, clicks in the close-up are ignored.
            if (data.isFired)
            {
                return;
            }
            if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1f);
                return;
            }
            else if(curItem.Inventory.Id != 100)//打火石
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1f);
                return;
            }
            fireObj.SetActive(true);
            data.isFired = true;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_fireUp, true, 1f);
            // Each fire scale tween is reset before playing so the grow-in starts from its first
            // frame.
            for (int i = 0; i < fireTweenS.Length; i++)
            {
                fireTweenS[i].ResetToBeginning();
                fireTweenS[i].PlayForward();
            }
            // The looping flame sound keeps playing until buttonClick_leaveHuoluView stops it by
            // clip name.
            GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_flame, true, 1f);
            InventoryManager.instance.RemoveInventoryItem(curItem);
            data.propList.Remove(curItem.Inventory.Id);
            normalHuoluObj.SetActive(false);
            fireHuoluObj.SetActive(true);
            // Leaves the close-up automatically after 3 seconds; Invoke finds the method by this
            // string, so renaming the method breaks the call.
            Invoke("buttonClick_leaveHuoluView", 3);
        }
    }
    
    /// <summary>
    /// First sets the untouched state, with the email at zero scale so DuanjianAnim can grow it. If
    /// the email was already earned, it jumps straight to the end pose, using the same position
    /// DuanjianAnim tweens to.
    /// </summary>
    public void init_Dashaoye()//大少爷
    {
        dashaoyeBigObj.SetActive(false);
        shou_dashaoye[0].SetActive(true);
        shou_dashaoye[1].SetActive(false);
        shou_dashaoye[2].SetActive(false);
        duanJianObj.SetActive(false);
        duanjianDropObj.SetActive(false);
        emailObj.transform.localScale = Vector3.zero;
        emailObj.SetActive(false);
        emailBigObj.SetActive(false);
        if (data.isGetEmail)
        {
            shou_dashaoye[0].SetActive(false);
            shou_dashaoye[1].SetActive(false);
            shou_dashaoye[2].SetActive(true);
            duanjianDropObj.SetActive(true);
            duanJianObj.SetActive(false);
            emailObj.transform.localPosition = new Vector3(80, -150f,0);
            emailObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            emailObj.transform.localScale = Vector3.one;
            emailObj.SetActive(true);
        }
    }

    [Space]
    [Header("Dashaoye")]
    public UIButton dashaoyeHeadBtn;
    public GameObject dashaoyeBigObj;//大宽广
    public GameObject[] head_dashaoye;
    public GameObject[] shou_dashaoye;

    public GameObject duanJianObj;
    public GameObject duanjianDropObj;
    public GameObject emailObj;
    public GameObject emailBigObj;//邮件宽广

    public Transform tishiThinkTransform_Dashaoye;
    private TishiAnimation_Think tishiAnimation_Dashaoye;
    public string[] dashaoyeThinkStr;
    /// <summary>
    /// Acts only after prop 100 has been picked up and never opens the close-up; the View1 variant
    /// below opens it in the other case.
    /// </summary>
    public void buttonClick_enterDashaoyeView()//点击大少爷头
    {
        if (data.propHadPickupDic[100])
        {
            Drink_Dashaoye();
            return;
        }
    }
    public void buttonClick_enterDashaoyeView1()//点击大少爷头
    {
        if (data.propHadPickupDic[100])
        {
            Drink_Dashaoye();
            return;
        }
        setNextView(ChangeView_NormalToDashaoye);
    }

    public void buttonClick_leaveDashaoyeView()//退出大少爷视野
    {
        setNextView(ChangeView_DashaoyeToNormal);
    }
    /// <summary>
    /// Swaps between the two head objects: index 1 when isDrink is true, index 0 otherwise.
    /// </summary>
    public void ChangeDashaoyeHead(bool isDrink)
    {
        if (isDrink)
        {
            head_dashaoye[0].SetActive(false);
            head_dashaoye[1].SetActive(true);
        }
        else
        {
            head_dashaoye[0].SetActive(true);
            head_dashaoye[1].SetActive(false);
        }
    }
    /// <summary>
    /// Ignored once isDrunk is set. Only item 108 is accepted; anything else plays the error sound
    /// and shows a random thought line.
    /// </summary>
    public void Drink_Dashaoye()
    {
        if (data.isDrunk)
        {
            return;
        }
        InventoryItem curItem = InventoryManager.instance.curChooseItem;
        if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0 ||
            curItem.Inventory.Id != 108)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            Debug.Log("想喝水");
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Length-2 and the last entry is never chosen here; buttonClick_Dunpai shows that
            // one.
            string str = dashaoyeThinkStr[Random.Range(0, dashaoyeThinkStr.Length - 1)];
            tishiThink_Dashaoye(str);
            return;
        }
        if (curItem.Inventory.Id == 108)
        {
            cupService.DrinkTea();
            InventoryManager.instance.RemoveInventoryItem(curItem);
            data.propList.Remove(curItem.Inventory.Id);
            data.isDrunk = true;
        }
    }
    public void buttonClick_enterEmailView()//进入书本视野
    {
        setNextView(ChangeView_NormalToEmail);
    }
    public void buttonClick_leaveEmailView()//退出书本视野
    {
        setNextView(ChangeView_EmailToNormal);
    }
    /// <summary>
    /// On first use one thought bubble is taken from the pool and placed under the anchor with zero
    /// offset and unit scale; later calls reuse that same instance and only change its text.
    /// </summary>
    void tishiThink_Dashaoye(string _content)
    {
        if (tishiAnimation_Dashaoye == null)
        {
            tishiAnimation_Dashaoye = ObjPoolService.instance.tishiThinkPool.wInstantiate() as TishiAnimation_Think;
            tishiAnimation_Dashaoye.transform.parent = tishiThinkTransform_Dashaoye;
            tishiAnimation_Dashaoye.transform.localPosition = new Vector3(0, 0, 0);
            tishiAnimation_Dashaoye.transform.localScale = new Vector3(1, 1, 1);
        }

        tishiAnimation_Dashaoye.init(_content,TishiAnimation_Think.ShowType.Dubai);
    }

    /// <summary>
    /// The hand always starts in its first pose; the Dunpai objects follow the saved isGetDunpai
    /// flag.
    /// </summary>
    public void init_Erxiaojie()//二小姐
    {
        //手
        shou_erxiaojie[0].SetActive(true);
        shou_erxiaojie[1].SetActive(false);
        dunpaiObjOnHand.SetActive(data.isGetDunpai);
        dunpaiObjOnHandInView.SetActive(data.isGetDunpai);
    }

    [Space]
    [Header("Erxiaojie")]
    public GameObject erxiaojieObj;
    public GameObject[] shou_erxiaojie;
    public GameObject dunpaiObjOnHand;
    public GameObject dunpaiObjOnHandInView;
    public Transform tishiThinkTransform_Erxiaojie;
    private TishiAnimation_Think tishiAnimation_Erxiaojie;
    public string[] erxiaojieThinkStr;



    /// <summary>
    /// Once the Dunpai is held, clicks go to buttonClick_Dunpai. Before that, only item 101 is
    /// accepted and any other choice shows a random thought line from the full array.
    /// </summary>
    public void buttonClick_Erxiaojie()//点击二小姐手（未拿盾牌）
    {
        if (data.isGetDunpai)
        {
            buttonClick_Dunpai();
            return;
        }
        InventoryItem curItem = InventoryManager.instance.curChooseItem;
        if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0 || 
            curItem.Inventory.Id!=101)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            string str = erxiaojieThinkStr[Random.Range(0, erxiaojieThinkStr.Length)];
            tishiThink_Erxiaojie(str);
            return;
        }
        if (curItem.Inventory.Id == 101)
        {
            InventoryManager.instance.RemoveInventoryItem(curItem);
            data.propList.Remove(curItem.Inventory.Id);
            data.isGetDunpai = true;
            dunpaiObjOnHand.SetActive(true);
            dunpaiObjOnHandInView.SetActive(true);
        }
    }
    /// <summary>
    /// Requires isDrunk, else shows the last Dashaoye line; does nothing after the email is earned.
    /// Otherwise it poses both characters and moves the Erxiaojie object to x -100 in 0.5s,
    /// chaining into FightFinish.
    /// </summary>
    public void buttonClick_Dunpai()//点击二小姐手(已拿盾牌）
    {
        if (!data.isDrunk)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            Debug.Log("大少爷想喝水");
            tishiThink_Dashaoye(dashaoyeThinkStr[dashaoyeThinkStr.Length - 1]);
            return;
        }
        if (data.isGetEmail)
        {
            return;
        }
        shou_erxiaojie[0].SetActive(false);
        shou_erxiaojie[1].SetActive(true);
        shou_dashaoye[0].SetActive(false);
        shou_dashaoye[1].SetActive(true);
        shou_dashaoye[2].SetActive(false);
        erxiaojieObj.transform.DOLocalMoveX(-100, 0.5F).OnComplete(FightFinish);
    }
    void FightFinish()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_brokenSword, true, 1f);
        // Moves back to x -58; OnPlay starts DuanjianAnim at the start of this return move, not at
        // its end.
        erxiaojieObj.transform.DOLocalMoveX(-58f, 0.5F).OnPlay(DuanjianAnim);
    }
    void DuanjianAnim()
    {
        // Setting isGetEmail first makes later clicks stop at the isGetEmail check in
        // buttonClick_Dunpai.
        data.isGetEmail = true;
        shou_erxiaojie[0].SetActive(true);
        shou_erxiaojie[1].SetActive(false);
        shou_dashaoye[0].SetActive(false);
        shou_dashaoye[1].SetActive(false);
        shou_dashaoye[2].SetActive(true);
        duanJianObj.SetActive(true);
        Vector3 toPos = new Vector3(138, -114f, 0);
        float duration = 0.5f;
        // The sword bounces down to (138, -114) over 0.5s while rotating back to zero; on
        // completion it is swapped for the static dropped object.
        duanJianObj.transform.DOLocalMove(toPos, duration).SetEase(Ease.OutBounce).OnComplete(() =>
        {

            duanjianDropObj.SetActive(true);
            duanJianObj.SetActive(false);
        }).OnPlay(() =>
        {
            duanJianObj.transform.DORotate(Vector3.zero, 0.35f);
        });
        // The email lands over 0.65s at (80, -150), the same pose init_Dashaoye restores, and it
        // is shown, scaled up from zero and straightened as it starts.
        emailObj.transform.DOLocalMove(new Vector3(80, -150f, 0), 0.65f).SetEase(Ease.OutBounce).OnPlay(() =>
        {
            emailObj.SetActive(true);
            emailObj.transform.DOScale(Vector3.one, 0.4f);
            emailObj.transform.DORotate(Vector3.zero, 0.5f);
        });
    }
    private void tishiThink_Erxiaojie(string _content)
    {
        if (tishiAnimation_Erxiaojie == null)
        {
            tishiAnimation_Erxiaojie = ObjPoolService.instance.tishiThinkPool.wInstantiate() as TishiAnimation_Think;
            tishiAnimation_Erxiaojie.transform.parent = tishiThinkTransform_Erxiaojie;
            tishiAnimation_Erxiaojie.transform.localPosition = new Vector3(0, 0, 0);
            tishiAnimation_Erxiaojie.transform.localScale = new Vector3(1, 1, 1);
        }

        tishiAnimation_Erxiaojie.init(_content, TishiAnimation_Think.ShowType.Dubai);
    }

    [Space]
    [Header("Jifuren")]
    public Transform tishiThinkTransform_Jifuren;
    private TishiAnimation_Think tishiAnimation_Jifuren;
    public string[] jifurenThinkStr;
    /// <summary>
    /// Only shows a random line from the full array; no saved state changes.
    /// </summary>
    public void buttonClick_Jifuren()
    {
        string str= jifurenThinkStr[Random.Range(0, jifurenThinkStr.Length)];
        tishiThink_Jifuren(str);
    }
    private void tishiThink_Jifuren(string _content)
    {
        if (tishiAnimation_Jifuren == null)
        {
            tishiAnimation_Jifuren = ObjPoolService.instance.tishiThinkPool.wInstantiate() as TishiAnimation_Think;
            tishiAnimation_Jifuren.transform.parent = tishiThinkTransform_Jifuren;
            tishiAnimation_Jifuren.transform.localPosition = new Vector3(0, 0, 0);
            tishiAnimation_Jifuren.transform.localScale = new Vector3(1, 1, 1);
        }

        tishiAnimation_Jifuren.init(_content, TishiAnimation_Think.ShowType.Dubai);
    }

    //木板制作
    [Space]
    [Header("Desk")]
    public ChahuService chahuService;
    public CupService cupService;
    public GameObject cupObj;
    public GameObject tuoPanObj;
    public GameObject makingObj;
    public WYUvPlay makeUvPlay;
    public GameObject dunpaiObjOnDesk;
    /// <summary>
    /// Until the Dunpai is made the tray shows; after that the Dunpai on the desk shows instead.
    /// </summary>
    public void init_Desk()
    {
        chahuService.Init();
        cupService.Init();
        makingObj.SetActive(false);
        tuoPanObj.SetActive(!data.isMadeDunpai);
        dunpaiObjOnDesk.SetActive(data.isMadeDunpai);
    }
    /// <summary>
    /// Needs prop 108 already picked up, else a note is shown; then only item 103 is accepted.
    /// isMadeDunpai is set at once, but the tray-to-Dunpai swap waits 0.5s for the making
    /// animation.
    /// </summary>
    public void buttonClick_tuoPan()
    {
        if (!data.propHadPickupDic[108])
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            GuidanceNotesService.instance.play("木板被压住了！", true);
            return;
        }
        InventoryItem curItem = InventoryManager.instance.curChooseItem;
        if (curItem == null || InventoryManager.instance.inventoryItemList.Count == 0 ||
            curItem.Inventory.Id != 103)
        {
            GuidanceNotesService.instance.play("还缺点什么", true);
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1);
            return;
        }
        if (curItem.Inventory.Id == 103)//藤条
        {
            InventoryManager.instance.RemoveInventoryItem(curItem);
            data.propList.Remove(curItem.Inventory.Id);
            data.isMadeDunpai = true;
            makingObj.SetActive(true);
            makeUvPlay.playRun();
            Invoke("ShowDunpaiOnDesk", 0.5f);
        }
        
    }
    void ShowDunpaiOnDesk()
    {
        tuoPanObj.SetActive(false);
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_banmuban, true, 1f);
        dunpaiObjOnDesk.SetActive(true);
    }
    //藤条
    public GameObject tengtiaoBigObj;
    public GameObject tengtiaoSmallObj;
    /// <summary>
    /// The close-up always starts hidden; the small object stays visible until prop 103 is picked
    /// up.
    /// </summary>
    public void init_Tengtiao()
    {
        tengtiaoBigObj.SetActive(false);
        tengtiaoSmallObj.SetActive(!data.propHadPickupDic[103]);
    }
    public void buttonClick_eneterTengtiaoView()
    {
        setNextView(ChangeView_NormalToTengtiao);
    }
    /// <summary>
    /// On leaving, the small object is hidden if prop 103 was picked up inside the close-up.
    /// </summary>
    public void buttonClick_leaveTengtiaoView()
    {
        setNextView(ChangeView_TengtiaoToNormal);
        if (data.propHadPickupDic[103])
        {
            tengtiaoSmallObj.SetActive(false);
        }
    }
    /// <summary>
    /// Saves first so the finished state is stored, then shows the end state and updates click
    /// handling through the base methods.
    /// </summary>
    void Over()
    {
        data.saveRecordData();
        showOverState();
        setCanClick();

    }

    #endregion
}
