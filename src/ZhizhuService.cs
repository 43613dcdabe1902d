/*
 * Drops this object to _endY with a bounce while the camera shakes, then reveals the _mayi objects
 * one by one; separately, it animates a crowbar prying a hole open. First_GameInit resets to
 * defaults and fetches Pass6_NewData, then TwoInit replays state from the flags, which is why
 * ZhizhuInit calls them in that order. _is_mayi_out controls the hole mask and becomes true only
 * when the drop sequence completes, while _is_useitem_605 records the crowbar use. Sequences and
 * coroutines are stopped on reset and when the object is disabled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
/// <summary>
/// 843使用插针跳转的脚本
/// </summary>
public class ZhizhuService : MonoBehaviour, IInit
{
    /// <summary>
    /// 主角的位置信息,需要重置主角位置
    /// </summary>
    public Vector3 _startPos;

    public List<GameObject> _mayi;

    /// <summary>
    /// 插针结束回到Y轴
    /// </summary>
    public float _endY;

    /// <summary>
    /// Fetched in First_GameInit; TwoInit relies on that having run first.
    /// </summary>
    private Pass6_NewData data;

    private Sequence _seq;

    [Space(20)]
    public GameObject _dongclose;

    public GameObject _dongopen;

    public GameObject _dongzhezhao;

    /// <summary>
    /// 当前场景的铁撬
    /// </summary>
    public GameObject _tieqiao;

    private Sequence _tqseq;

    public Vector3 _startPostieqiao;

    /// <summary>
    /// 铁撬的终点占位物
    /// </summary>
    public GameObject _zhanwei;

    [Space(20)]
    /// <summary>
    /// 道具使用按钮脚本
    /// </summary>
    public PropUseButtonService propUseButton;

    public PropButtonService propButton;

    /// <summary>
    /// 首次进入游戏的界面调用
    /// </summary>
    public void First_GameInit()
    {
        data = Pass6_NewService.instance.data;
        transform.localPosition = _startPos;
        for (int i = 0; i < _mayi.Count; i++)
        {
            _mayi[i].SetActive(false);
        }
        _dongclose.SetActive(true);
        _dongopen.SetActive(false);
        _tieqiao.SetActive(false);
        propUseButton.init(0);
        // Stops any sequence or coroutine still running, so it cannot overwrite the state just
        // reset.
        SeqKill();
    }

    //在这个页面中被结束
    private void SeqKill()
    {
        if (_seq!=null)
        {
            _seq.Kill();
        }
        if (_tqseq!=null)
        {
            _tqseq.Kill();
        }
        StopAllCoroutines();
    }



    /// <summary>
    /// 返回首页的时候被调用
    /// </summary>
    private void OnDisable()
    {
        SeqKill();
    }

    /// <summary>
    /// 全部进入时
    /// </summary>
    public void TwoInit()
    {

        // Once that puzzle is over, the whole drop animation replays on every entry instead of
        // jumping to its end.
        if (data._is_tongjingjiemiOver)
        {
            ZhizhuAni();

        }

        // Runs before the sequence completes, so the mask follows the saved flag until then.
        FlashDongZhezhao();

        if (data._is_useitem_605)
        {
            propUseButton.init(1);
            _dongopen.SetActive(true);
            _dongclose.SetActive(false);
        }
        //针特效结束之后,才能开始移动钢钉
        if (!data._is_useitem_605)
        {
            data._is_mayi_out = false;
        }

    }

    #region 针管项目

    public void ZhizhuInit()
    {
        First_GameInit();
        TwoInit();
        // Coroutines started later by the sequence callback are not affected by this call.
        StopAllCoroutines();
    }


    /// <summary>
    /// 针管通质结动画
    /// </summary>
    public void ZhizhuAni()
    {
        // The shake is joined to the drop, so both start at 0 s and the first step lasts 3 s. The
        // 4 s wait brings the reveal coroutine to 7 s, and the next 4 s ends the sequence at 11 s.
        _seq = DOTween.Sequence();
        _seq.Append(transform.DOLocalMoveY(_endY, 2f).SetEase(Ease.OutBounce));
        _seq.Join(Camera.main.transform.DOShakePosition(3, new Vector3(0, 2, 0), 20).OnComplete(() => {
            // Only y is reset to 0 after the shake; x and z are kept.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 0, Camera.main.transform.localPosition.z);
        }));
        _seq.AppendInterval(4);
        _seq.AppendCallback(() =>
        {
            StartCoroutine(mayiyanshi());
        });
        _seq.AppendInterval(4);
        _seq.OnComplete(() =>
        {
            data._is_mayi_out = true;
            FlashDongZhezhao();
        });
    }

    /// <summary>
    /// Waits 0.1 s before each object; for example, five objects are all shown after 0.5 s.
    /// </summary>
    IEnumerator mayiyanshi()
    {
        for (int i = 0; i < _mayi.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);
            _mayi[i].SetActive(true);
        }
    }

    /// <summary>
    /// 更改东西的遮罩
    /// </summary>
    void FlashDongZhezhao()
    {
        // The mask is shown while the reveal has not finished.
        _dongzhezhao.SetActive(!data._is_mayi_out);
    }

    /// <summary>
    /// The flag is set in the first callback, so it becomes true as soon as the sequence starts.
    /// The sound plays right away when TieqiaoAni is called.
    /// </summary>
    void TieqiaoAni()
    {
        _tqseq = DOTween.Sequence();
         _tqseq .AppendCallback(()=> 
         {
             data._is_useitem_605 = true;
             _tieqiao.SetActive(true);
             _tieqiao.transform.localPosition = _startPostieqiao;
             _tieqiao.GetComponent<UISprite>().alpha = 1;
         });
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu, false, 1f);
        // Moves in world space to the placeholder in 0.3 s, rotates 20 degrees lower in z over
        // 0.15 s, then lifts 20 units while fading to alpha 0 over 0.3 s.
        _tqseq.Append(_tieqiao.transform.DOMove(_zhanwei.transform.position, 0.3f));
        // The target angle here, and the lift height below, are computed when the sequence is
        // built, before the callback resets the crowbar's position.
        _tqseq.Append(_tieqiao.transform.DORotate(new Vector3(0, 0, _tieqiao.transform.localEulerAngles.z - 20), 0.15f).OnComplete(()=> 
        {

        }));
         _tqseq .Append(_tieqiao.transform.DOLocalMoveY(_tieqiao.transform.localPosition.y+20, 0.3f));
         _tqseq .Join(DOTween.To(()=>_tieqiao.GetComponent<UISprite>().alpha ,x=> _tieqiao.GetComponent<UISprite>().alpha = x ,0,0.3f));
         // The hole switches to open only after the whole animation finishes.
         _tqseq .OnComplete(()=> 
         {
             _dongclose.SetActive(false);
             _dongopen.SetActive(true);
         });
    }


    /// <summary>
    /// 测试使用！
    /// </summary>
    public void Btn_UseItem_605_Fail()
    {
    }

    public void Btn_UseItem_605_End()
    {
        TieqiaoAni();
    }

    #endregion
}
