/*
 * Drives the second box view. On open it restores prop buttons from the shared data and resets the
 * box to its locked look, then applies saved progress: an unlocked lid, a taken item or a finished
 * silk task. Using prop 1009 opens the lock and plays the lid animation. Taking item 1010 sets the
 * chat state, floats the item up and fades it, then clicks every prop button. Closing the view
 * after 1010 is taken pans the camera and resets the chat.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Pass10Heizi2Service : ViewWindowService, IInit
{
    [Space(20)]
    Pass10Data_New data_New;

    [Space(10)]
    public GameObject _open;
    public GameObject _close;
    public GameObject _yaox5;

    public Vector3 _yanx5StatrtPos;

    [Space(10)]
    public Pass11Hezi2GaiZiAni _hezi2gaiziani;

    [Space(10)]
    public PropButtonService[] propButton;
    public PropUseButtonService propUseButton;

    public GameObject _zhezhao;

    /// <summary>
    /// First_GameInit must run before TwoInit, because TwoInit only overrides parts of the default
    /// locked state.
    /// </summary>
    protected override void OpenInit()
    {
        data_New = Pass10Service_New.instance.data;
        this.First_GameInit();
        this.TwoInit();
    }

    /// <summary>
    /// The data is fetched again so this method works even when OpenInit never ran and the field is
    /// still null.
    /// </summary>
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        this.data_New = Pass10Service_New.instance.data;
        if(this.data_New._is_getfive_1010)
        {
            Pass10Service_New.instance.MoveCamrea(-190f, false);
            Pass10Service_New.instance._ChatService.Init();
        }
    }

    /// <summary>
    /// After item 1010 is taken, clicks each prop button whose id is neither marked as picked up in
    /// the dictionary nor present in the held list. Before that, it does nothing.
    /// </summary>
    public void PropInit()
    {
        data_New = Pass10Service_New.instance.data;
        for (int i = 0; i < this.propButton.Length; i++)
        {
            if (data_New._is_getfive_1010)
            {
                if (!data_New._propHandPicDic[propButton[i].propId]
                    && !data_New._propList.Contains(propButton[i].propId))
                {
                    propButton[i].buttonClick_click();
                }
            }
        }

       
    }
    public void First_GameInit()
    {
        for (int i = 0; i < this.propButton.Length; i++)
        {
            propButton[i].init(data_New._propHandPicDic[propButton[i].propId]);
        }
        propUseButton.init();


        _open.SetActive(false);
        _close.SetActive(true);
        _yaox5.SetActive(true);
        _yaox5.transform.localPosition = _yanx5StatrtPos;
        // The alpha goes back to 1 because Btn_GetItem_1010 fades this texture to 0.
        _yaox5.transform.GetChild(0).GetComponent<UITexture>().alpha= 1;
        _hezi2gaiziani.Bron();
        _zhezhao.SetActive(true);
    }

    public void TwoInit()
    {

        if (data_New._is_useitem_1009)
        {
            _close.SetActive(false);
            _open.SetActive(true);
            _hezi2gaiziani.MovetoEnd();
            propUseButton.init(1);
        }


        if(data_New._is_getfive_1010)
        {
            _yaox5.SetActive(false);

        }

        // Both silk counts must be exactly 3 to remove the mask. A count of 3 on only one side
        // keeps the mask.
        if(data_New._sichoucount_fr == 3 && data_New._sichoucount_yn == 3)
        {
            _zhezhao.SetActive(false);
        }
    }

    public void Btn_UseItem_1009_Fail()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_putFireWoood);
        GuidanceNotesService.instance.play("被锁住了", true);
    }

    public void Btn_UseItem_1009_End()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openLock);
        _close.SetActive(false);
        _open.SetActive(true);
        propUseButton.init(1);
        data_New._is_useitem_1009 = true;
        _hezi2gaiziani.PlayShow(()=> {

        });
    }

    /// <summary>
    /// The flag guard turns repeated taps into no-ops. Both flags are set before the tween starts,
    /// so a tap during the animation is ignored as well.
    /// </summary>
    public void Btn_GetItem_1010()
    {
        if (data_New._is_getfive_1010)
        {
            return;
        }
        data_New._is_getfive_1010 = true;
        data_New._chatState = 3;
        // Example: with a start y of 200, the item rises to 300 over 0.35 seconds. Its alpha then
        // fades to 0 over 0.4 seconds, and only then is each prop button clicked.
        _yaox5.transform.DOLocalMoveY(_yanx5StatrtPos.y + 100, 0.35f).OnComplete(()=> 
        {
            // Both the getter and the setter look up child 0's UITexture on every tween step.
            // Child 0 must keep that component for the whole fade.
            DOTween.To(() => _yaox5.transform.GetChild(0).GetComponent<UITexture>().alpha, xx => _yaox5.transform.GetChild(0).GetComponent<UITexture>().alpha = xx, 0, 0.4f).OnComplete(() =>
            {
                foreach(PropButtonService service in propButton)
                {
                    service.buttonClick_click();
                }
                
            });
        });
    }
}
