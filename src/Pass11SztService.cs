/*
 * choutiservcie toggles its _open object on each click with a sound and hides it on Init.
 * Pass11SztService, on open, restores its prop button from the picked-up dictionary and resets
 * every choutiservcie in its list; TwoInit is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class choutiservcie : MonoBehaviour
{
    public GameObject _open;
    public void Btn_Click() {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_chouti);
       _open.SetActive(!_open.activeSelf);
    }
    public void Init() {
        _open.SetActive(false);
    }
}
public class Pass11SztService : ViewWindowService,IInit {
    [Space(20)]
    public PropButtonService _propbutton1101;
    public List<choutiservcie> _list_chouti;
    protected override void OpenInit() {
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit() {
        // The button's propId must be a key in the data dictionary.
        _propbutton1101.init(Pass11Service_New.instance.data._propHandPicDic[_propbutton1101.propId]);
        for (int i = 0; i < _list_chouti.Count; i++)
        {
            _list_chouti[i].Init();
        }
    }
    public void TwoInit() {
        
    }
}
