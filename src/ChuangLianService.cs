/*
 * Handles one curtain in the curtain puzzle. Each click plays a sound and, unless the curtain is
 * already up, counts the click: the first click jiggles the curtain and the second raises it,
 * storing the raised state in the shared Pass4Data array at _LianziId. After every counted click
 * it asks the curtain controller to check for game over. ChuanglianInit resets the position and
 * click count, and DownTheDraw and UpTheDraw slide the picture between its two Y positions.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Video;

public class ChuangLianService : MonoBehaviour
{
    public int _LianziId;
    public GameObject _PersonPicture;
    public float _startYforPicture;
    public float _endYforPicture;
    int _ClickCount;
    public float _moveOffice;
    public Vector3 _startPos;
    public ClickWay _clickway;
    public enum ClickWay
    {
        DoubleClick,
        Count2,
    }
    public void Btn_DoubleClick()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_denglong);
        // The sound plays before this guard, so clicks on a raised curtain still make a sound. The
        // stored flag blocks further clicks even after the scene is rebuilt.
        if(_ClickCount>=3||Pass4Service.instance.data._is_chaunglianUp[_LianziId])
            return;
        _ClickCount++;
        if (_ClickCount == 2 )
        {
            UpLinazi();
            Pass4Service.instance.data._is_chaunglianUp[_LianziId] = true;
        }
        else
        {
            LianziAni();
        }
        // The controller's IsGameOver needs all three raised flags, so this only ends the game on
        // the last curtain.
        Pass4Service.instance._gamecontrol_lianzi.OverGame();
    }

    private void LianziAni()
    {
        Sequence s = DOTween.Sequence();
        // Quick 20-unit bounce: up in 0.05 s, then back to the rest height in 0.2 s.
        s.Append(transform.DOLocalMoveY(_startPos.y+20, 0.05f));
        s.Append(transform.DOLocalMoveY(_startPos.y, 0.2f));
    }
    public void ChuanglianInit()
    {
        _ClickCount = 0;
        transform.localPosition = _startPos;
        // The picture starts at the curtain's start X and _startYforPicture, with Z set to 0.
        _PersonPicture.transform.localPosition = new Vector3(_startPos.x, _startYforPicture);
    }
    public void UpLinazi()
    {
        // _moveOffice is an absolute local Y target, not an offset from _startPos.
        transform.DOLocalMoveY(_moveOffice, 0.6f);
    }
    public void DownTheDraw()
    {
        _PersonPicture.transform.DOLocalMoveY(_endYforPicture, 0.8f).SetEase(Ease.OutBack);
    }
    public void UpTheDraw()
    {
        _PersonPicture.transform.DOLocalMoveY(_startYforPicture, 0.8f).SetEase(Ease.InBack);
    }
}
