/*
 * Runs a window where using item 1400 plays a sickle animation and then clicks the _ZhuziProp prop
 * button. OpenInit resets the sickle and the prop to their start poses. TwoInit then marks the use
 * button as used if the shared data says 1400 was already used. Btn_UseItem_1400_End sets the
 * _is_useItem1400 flag that both TwoInit and PropInit read.
 */
using UnityEngine;
using DG.Tweening;

public class PassJD1_HB2_Service : ViewWindowService ,IInit{

    public GameObject _Liandao;
    public Vector3 _LiandaoStartPos;
    public UITexture _liandaSp;
 
    private Sequence _seq;
    private PassJD1_Data_New data_New;
    [Space(20)]
    public PropButtonService _ZhuziProp;
    public Vector3 _zhuziStartPos;
    
    public PropUseButtonService  propUseButton;
    
    
    
    protected override void OpenInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }


    public void First_GameInit()
    {
      
        _Liandao.SetActive(false);
        _Liandao.transform.localEulerAngles = new Vector3(0,0,40);
        _liandaSp.alpha = 1 ;
        _Liandao.transform.localPosition = _LiandaoStartPos;
        _ZhuziProp.transform.localPosition = _zhuziStartPos;
     
        _ZhuziProp.init(data_New._propHandPicDic[_ZhuziProp.propId]);
        propUseButton.init(0);
    }
   
   
    
    public void TwoInit()
    {
        if(data_New._is_useItem1400)
        {
            propUseButton.init(1);
           
        }

    }


    public void PropInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        // Clicks the prop only when 1400 has been used, 1401's hand-pic flag is false, and 1401 is
        // not in _propList.
        if (!data_New._propHandPicDic[1401] &&data_New. _is_useItem1400 && !data_New._propList.Contains(1401))
        {
            //放到面前
            _ZhuziProp.buttonClick_click();
        }
    }






    public void Btn_UseItem_1400_Fial()
    {
    }
    

    public void Btn_UseItem_1400_End()
    {
        data_New._is_useItem1400 = true;
        propUseButton.init(1);

        LDAni();
    }
    private void LDAni()
    {
        _seq = DOTween.Sequence();
        _seq.AppendCallback(() =>
        {
            _Liandao.SetActive(true);
        });

        _seq.Append(
                _Liandao.transform.DOLocalRotate(new Vector3(0, 0, 90), .3f).OnComplete(() =>
                {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_kanfa);
                }));

            // The rise, the fade and the prop's 20-unit drop start together. The rise target is
            // read when the sequence is built, so a world y of 200 gives 300.
            _seq.Append(
               _Liandao.transform.DOMoveY(_Liandao.transform.position.y+100, .6f)
           ) .Join(DOTween.To(() => _liandaSp.alpha, fl => _liandaSp.alpha = fl, 0, .6f)).Join(_ZhuziProp.transform.DOLocalMoveY(_ZhuziProp.transform.localPosition.y-20, .3f));
        _seq.AppendCallback(() =>
        {
            _ZhuziProp.buttonClick_click();
        });

    }
}
