/*
 * Runs a mini-view where two character animations, gated by flags in the level data, must play in
 * order. Opening shows _hanl and _hanr, enables the collider, resets positions and child parts,
 * then hides _hanl once the _zyn flag is set and _hanr once the _lfr flag is set. When both flags
 * are set and prop 1009's picked-up flag is false, closing starts the chat and FlashDing plays a
 * success cue.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Pass10LLYChanService : ViewWindowService,IInit
{
    
	[Space(50)]
	public BoxCollider boxCollider;
	public GameObject _hanl;
	public GameObject _hanr;  //汗
	public Animator _ani_yn;
	public Animator _ani_fr;
    public Vector3 _ani_fr_startpos;
    public Vector3 _ani_yn_startpos;

    private Pass10Data_New data_New;

    [Space(20)]
    public pass10cahan _cahan;
    public pass10shanshan _shanshan;

	protected override void OpenInit () {
        data_New = Pass10Service_New.instance.data;
        // First_GameInit must run before TwoInit, because it shows both objects and TwoInit then
        // hides only the finished ones.
        First_GameInit();
        TwoInit();
	}
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        data_New = Pass10Service_New.instance.data;       
        // The chat and LLY state change need both animations finished and prop 1009 not yet picked
        // up. The three NPC refreshes run on every close.
        if (data_New._is_lfr_cahan_ani && data_New._is_zyn_shanshan_ani && !data_New._propHandPicDic[1009])
        {
            Pass10Service_New.instance._ChatService.Init();
            Pass10Service_New.instance._NPC_LLYService_pass10.ChooseState(new int[] { 1, 0 });
        }
        Pass10Service_New.instance._NPC_LLYService_pass10.FlashHan(data_New);
        Pass10Service_New.instance._NPC_LFRService.FlashFirstUseAni();
        Pass10Service_New.instance._NPC_ZYNService_pass10.FlashFirstUseAni();
       
    }

    public void First_GameInit()
    {
        _hanl.SetActive(true);
        _hanr.SetActive(true);
        ChangeBoxState(true);
        _ani_fr.transform.localPosition = _ani_fr_startpos;
        _ani_yn.transform.localPosition = _ani_yn_startpos;
        _cahan.Init();
        _shanshan.Init();

    }
    public void TwoInit()
    {
        if (data_New._is_zyn_shanshan_ani) {
            _hanl.SetActive(false);
        }
        if (data_New._is_lfr_cahan_ani)
        {
            _hanr.SetActive(false);
        }
    }

 
    public void ChangeBoxState(bool _b)
    {
        boxCollider.enabled = _b;
    }

    public void Btn_Click()
    {
        // The _ani_yn animation can only start after the _lfr flag is set. Once both flags are
        // set, a click does nothing.
        if (!data_New._is_lfr_cahan_ani && !data_New._is_zyn_shanshan_ani)
        {
            _ani_fr.SetBool("iscanch",true);
        }
        else if (data_New._is_lfr_cahan_ani && !data_New._is_zyn_shanshan_ani)
        {
            _ani_yn.SetBool("iscanss", true);
        }
    }

   

    public void FlashState()
    {
        // This uses the same condition as CloseShow, but here it only sets chat state 1.
        if (data_New._is_lfr_cahan_ani && data_New._is_zyn_shanshan_ani && !data_New._propHandPicDic[1009]) {
            data_New._chatState = 1;
        }
    }

    public void FlashDing()
    {
        if (data_New._is_lfr_cahan_ani && data_New._is_zyn_shanshan_ani && !data_New._propHandPicDic[1009])
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
            Pass10Service_New.instance._zc.PlayShow(delegate { });
        }
    }
}
