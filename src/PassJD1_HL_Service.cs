/*
 * Runs a fire window. Opening switches the looped sound from boiling water to burning fire, and
 * closing switches it back. Using item 1402 sets the shared flag and plays a stick animation that
 * ends by clicking the 1403 prop button. TwoInit, PropInit and CloseShow all decide that click
 * with the same gate: 1402 used, and 1403 neither in _propList nor marked in _propHandPicDic.
 */
using UnityEngine;
using DG.Tweening;
public class PassJD1_HL_Service : ViewWindowService ,IInit{

    [Space(10)]
    public GameObject _mugunnofire;
    public GameObject _mugunfire;
    public Vector3 _mugunStartPos;
    public Vector3 _mugunEndPos;
    public Vector3 _mugunfirestartPos;
    public UITexture _mugunfireSp;

    public PropUseButtonService _propuse;
    public PropButtonService _propbutoon;
    [Space(10)]
    private PassJD1_Data_New data_New;
    private Sequence _seq;
    protected override void OpenInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_fireBurning, true, 1);
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_yx_boilWater.name) ;
        First_GameInit();
        TwoInit();
    }

    /// <summary>
    /// Kill skips the sequence's remaining steps, so closing mid-animation never runs its final
    /// click. The check below still clicks the prop when the gate holds.
    /// </summary>
    public override void CloseShow(bool isReturnRoLastView = true) {
        data_New = PassJD1_Service_New.instance.data;
        GameSoundManager.instance.stopAudio(GameSoundManager.instance.audioDic.audioClip_yx_fireBurning.name);
        GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_boilWater, true, 1);

        base.CloseShow(isReturnRoLastView);
        if (_seq!=null)
            _seq.Kill(); 
        if (data_New ._is_useitem1402) {
            if (!data_New._propList.Contains(1403)&&!data_New._propHandPicDic[1403]) {
                _propbutoon.buttonClick_click();
            }
        }
    }

    public void First_GameInit()
    {
        _propuse.init(0);
        _propbutoon.init(data_New._propHandPicDic[_propbutoon.propId]);

        _mugunnofire.transform.localPosition = _mugunStartPos;
        _mugunfire.transform.localPosition = _mugunfirestartPos;
       _mugunfireSp.alpha = 1;
        _mugunnofire.SetActive(false);
        _mugunfire.SetActive(false);
        _propuse.init(0);
    }
    public void TwoInit()
    {
        if (data_New ._is_useitem1402)
        {
            _propuse.init(1);
            if (!data_New._propList.Contains(1403)&&!data_New._propHandPicDic[1403]) { 
            _propbutoon.buttonClick_click();
            }
        }

    }


    public void PropInit()
    {
        data_New = PassJD1_Service_New.instance.data;

           if (data_New._is_useitem1402)
        {
            if (!data_New._propList.Contains(1403)&&!data_New._propHandPicDic[1403])
            { //放到面前
                _propbutoon.buttonClick_click();
            }
        }

    }






    /// <summary>
    ///1402     .#################################################1402
    /// </summary>
    public void Btn_UseItem_1402_Fail() {
    }
    public void Btn_UseItem_1402_End() {
        data_New._is_useitem1402 = true;
        MugunAni();
    }



    /// <summary>
    /// Steps run in order, about 2.2 s in all: a 0.4 s move, the swap to the burning stick, a 1 s
    /// wait, a 0.4 s rise, a 0.4 s fade, then the click. The rise target is read when the sequence
    /// is built, from the position First_GameInit set, so a y of 10 gives 60.
    /// </summary>
    public void MugunAni()
    {
         _seq = DOTween.Sequence();
        _seq.AppendCallback(()=> {
            _propuse.init(1);
            _mugunnofire.SetActive(true);
        });
        _seq.Append(
        _mugunnofire.transform.DOLocalMove(_mugunEndPos,.4f)
        );
        _seq.AppendCallback(() =>
        {
            _mugunnofire.SetActive(false);
            _mugunfire.SetActive(true);
        });
        _seq.AppendInterval(1f);
        _seq.Append(
            _mugunfire.transform.DOLocalMoveY(_mugunfire.transform.localPosition.y+50, .4f)
            ).Append(
            DOTween.To(()=>_mugunfireSp.alpha,xx=>_mugunfireSp.alpha=xx,0,.4f)
            );

        _seq.AppendCallback(() =>
        {
            _propbutoon.buttonClick_click();//   放到面前
        });
    }
}
