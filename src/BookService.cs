/*
 * Shows one page of _contens at a time with two flip buttons, playing a page sound on each flip.
 * _index is the shared cursor: the flip methods change it, FlashBtns picks the visible arrows from
 * it and FlashBookState activates the matching page. The Teshu flips first run a short
 * move-out-and-back tween and only swap the page when that tween ends.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BookService : MonoBehaviour {
    public List<GameObject> _contens;
    int _index;
    public GameObject _btn_L;
    public GameObject _btn_R;
    public Vector3 _startPos;
    public Vector3 _endPos;
    /// <summary>
    /// True from when a Teshu tween starts playing until its return tween completes; while true,
    /// both Teshu buttons ignore clicks.
    /// </summary>
    private bool _is_can_click;
    public GameObject _di;

    /// <summary>
    /// Leaves the object inactive; OpenBook activates it right after, so the book always reopens on
    /// page 0.
    /// </summary>
    private void BookInit(){
        _index = 0;
        FlashBtns();
        FlashBookState(_index);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The left button moves forward and the right one back. At index 0 only left shows, and at the
    /// last index only right shows. With one page or none, both are hidden. Example: with 3 pages,
    /// index 1 shows both.
    /// </summary>
    private void FlashBtns(){
        if (_contens.Count > 1)
        {
            if (_index == 0)
            {
                _btn_L.SetActive(true);
                _btn_R.SetActive(false);
            }
            else if (_index == _contens.Count - 1)
            {
                _btn_R.SetActive(true);
                _btn_L.SetActive(false);
            }
            else
            {
                _btn_L.SetActive(true);
                _btn_R.SetActive(true);
            }
        }
        else
        {
            _btn_L.SetActive(false);
            _btn_R.SetActive(false);

        }
    }
    /// <summary>
    /// _dex must be a valid index into _contens; an empty list throws here.
    /// </summary>
    private void FlashBookState(int _dex){
        for (int i = 0; i < _contens.Count; i++)
        {
            _contens[i].SetActive(false);
        }
        _contens[_dex].SetActive(true);
    }


    public void OpenBook(){
        BookInit();
        gameObject.SetActive(true);
        ItemsAni.SmallAni_Scale(transform,0.3f);
    }
    public void CloseBook(){
        gameObject.SetActive(false);
    }

    public void Btn_L(){
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu);
        _index++;
        FlashBookState(_index);
        FlashBtns();
    }
    public void Btn_R()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu);
        _index--;
        FlashBookState(_index);
        FlashBtns();
    }

    public void Btn_TeshuL(){
        if (!_is_can_click)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu);
            _index++;
            FlashBtns();
            // The page just left (_index - 1) slides 70 units right of _startPos and back before
            // the new page is shown.
            _contens[_index - 1].transform.DOLocalMoveX(_startPos.x+70,0.35f)
            .OnPlay(()=>{_is_can_click = true;})
            .OnComplete(()=>{
                _contens[_index - 1].transform.DOLocalMoveX(_startPos.x,0.35f)
                .OnComplete(()=>{
                    _is_can_click = false;
                    FlashBookState(_index);
                });
            });
        }
    }

    public void Btn_TeshuR(){
        if (!_is_can_click)
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu);
            _index--;
            FlashBtns();
            // Here _di slides to _endPos and back to the origin, instead of a page moving.
            _di.transform.DOLocalMove(_endPos,0.35f)
            .OnPlay(()=>{_is_can_click = true;})
            .OnComplete(()=>{
                _di.transform.DOLocalMove(Vector3.zero,0.35f)
                .OnComplete(()=>{
                    _is_can_click = false;
                    FlashBookState(_index);
                });
            });
        }
    }
}
