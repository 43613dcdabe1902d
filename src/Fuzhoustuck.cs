/*
 * One slot with a background, an empty image and a full image. When propUseButton reports a
 * successful use, the slot shows the full image, plays a scale pulse, marks _fuzhoustate[id] in
 * the pass data and calls UseBtnBool on _TongjingService.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fuzhoustuck : MonoBehaviour {
    public GameObject _bg;
    public GameObject _fuzhou_null;
    public GameObject _fuzhou_full;
    public PropUseButtonService propUseButton;
    public int id;
    
    void Start(){
        propUseButton.successEvent.AddListener(Btn_UseFuzhou);
    }

    public void FuzhouInit(){
        _bg.SetActive(true);
        _fuzhou_full.SetActive(false);
        _fuzhou_null.SetActive(false);
    }

    public void ShowfuzhouFull(){
        _fuzhou_full.SetActive(true);
    }
    public void ShowfuzhouNull(){
        _fuzhou_full.SetActive(false);
        _fuzhou_null.SetActive(true);
    }
    public void CloseAll(){
        _bg.SetActive(false);
        _fuzhou_full.SetActive(false);
        _fuzhou_null.SetActive(false);
    }

    void Btn_UseFuzhou(){
        ShowfuzhouFull();
        ItemsAni.SmallAni_Scale(transform,0.3f);
        // id must be below the length of _fuzhoustate, which ResetData creates with 3 entries.
        Pass6_NewService.instance.data._fuzhoustate[id] = true;
        
        Pass6_NewService.instance._TongjingService.UseBtnBool();
        
    }
}
