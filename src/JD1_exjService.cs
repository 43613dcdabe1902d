/*
 * Drives one scene character in the JD1 level. Init takes the shared save data from
 * PassJD1_Service_New.instance. First_GameInit then sets the default visuals and TwoInit overrides
 * them from the saved flags, so that call order matters. Clicking the shield plays a one-time
 * strike animation that breaks a sword held by the level's JD1_dsyService and drops the pieces
 * into place. It also marks the play as done and opens the _Shifa view, whose callback enters the
 * first puzzle.
 */
using DG.Tweening;
using UnityEngine;
public class JD1_exjService : MonoBehaviour,IInit
{
    private PassJD1_Data_New data_New;
    public System.Collections.Generic.List<GameObject> _list_States;
    public System.Collections.Generic.List<GameObject> _list_dunpais;
    public BoxCollider _ChatBox;

    public void Init()
    {
        data_New = PassJD1_Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }
    public void First_GameInit()
    {
        transform.localPosition = UnityEngine.Vector3.zero;
        ChooseState(new int[] { 0 });
        _ChatBox.enabled = true;
    }
    public void TwoInit()
    {
        // Once the strike has been saved as done, the collider stays off so a reloaded scene
        // cannot replay it.
        if (data_New._is_PlayOver)
        {
            this.transform.localPosition = new Vector3(0,0);
            _ChatBox.enabled = false;
        }
        if (data_New._is_JM2_Over)
        {
            ChooseState(new int[] { 1 });
        }
    }
    /// <summary>
    /// Hides every state object, then shows only the listed indices; an index past the end of the
    /// list throws.
    /// </summary>
    public void ChooseState(params int[] _states)
    {
        for (int i = 0; i < _list_States.Count; i++)
        {
            _list_States[i].SetActive(false);
        }
        for (int i = 0; i < _states.Length; i++)
        {
            _list_States[_states[i]].SetActive(true);
        }
    }
    public void Btn_Click_Dunpai()
    {
        // The flag is set before any animation starts, so repeated clicks during the tween return
        // here.
        if (data_New._is_PlayOver) return;
        data_New._is_PlayOver = true;
        _ChatBox.enabled = false;
        _list_dunpais[0].SetActive(false);
        _list_dunpais[1].SetActive(true);
        var jianobj = PassJD1_Service_New.instance._JD1_dsyService._jianObjs;
        jianobj[0].SetActive(false);
        jianobj[1].SetActive(true);
        jianobj[2].SetActive(false);
        // The character lunges 70 units left in half a second; the sound and the return move start
        // only when the lunge ends.
        this.transform.DOLocalMoveX(-70f,0.5f).OnComplete(() =>
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_brokenSword, true);
            // OnPlay fires as the return tween starts, so the broken-sword swap happens at the
            // moment of impact rather than after the return.
            this.transform.DOLocalMoveX(0,0.5f).OnPlay (()=> {
                OverThings();
                _list_dunpais[0].SetActive(true);
                _list_dunpais[1].SetActive(false);
                jianobj[0].SetActive(false);
                jianobj[1].SetActive(false);
                jianobj[2].SetActive(true);
                var _y = PassJD1_Service_New.instance._JD1_dsyService._yishu;
                var _duanjian = PassJD1_Service_New.instance._JD1_dsyService._duanjianObj;
                _duanjian.SetActive(true);
                // The broken blade bounces down to its resting spot while rotating upright; once
                // it lands it is replaced by its draggable copy.
                _duanjian.transform.DOLocalMove(new Vector3(138,-114,0),0.5f).SetEase(Ease.OutBounce).OnComplete (()=> { 
                    PassJD1_Service_New.instance._JD1_dsyService._duanjianDragObj.SetActive(true);
                    PassJD1_Service_New.instance._JD1_dsyService._duanjianObj.SetActive (false);
                }).OnPlay (()=> {
                    _duanjian.transform.DORotate(Vector3.zero,0.35f);
                });
                _y.transform.DOLocalMove(new Vector3(80, -150, 0),0.65f).SetEase(Ease.OutBounce).OnPlay (()=> { 
                    _y.SetActive(true);
                    _y.transform.DOScale(Vector3.one, 0.4f);
                    _y.transform.DORotate(Vector3.zero, 0.5f);
                });
            });
        });
    }
    private void OverThings()
    {
        data_New._is_PlayOver = true;
        // Chat state 1 makes the next PlayChat call show the dialog for that stage and advance the
        // state.
        data_New._ChatStates = 1;

        PassJD1_Service_New.instance._Shifa.OpenShow(()=> {
            PassJD1_Service_New.instance.Btn_EnterJM1();
        });
    }
}
