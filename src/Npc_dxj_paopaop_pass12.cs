/*
 * Runs a single clickable bubble. Init places it at `_startpos`, scales it up and starts an
 * endless bob. A click stops the bob, disables the collider, flies the bubble to `_menkou`,
 * shrinks it, and then reports the pop to the parent round. `_seq` holds the bob loop and `_seq2`
 * the click flight, and ClosePao kills both.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Npc_dxj_paopaop_pass12 : MonoBehaviour
{
    Sequence _seq;
    Sequence _seq2;
    public Vector3 _startpos;


    UIButton button;

    public BoxCollider _box;
    public Vector3 _menkou;
    public void Init()
    {
        gameObject.SetActive(true);
        transform.localPosition = _startpos;
        transform.localScale = Vector3.zero;
        _box.enabled = true;
        ShakePaopaop();
        // Killseq only kills the click flight, so the bob started on the line above keeps running.
        Killseq();
    }

    /// <summary>
    /// Disabling the bubble stops any flight in progress, so a round closed mid-flight never
    /// reports that pop.
    /// </summary>
    private void OnDisable()
    {
        Killseq();
    }

    private void OnEnable()
    {
        Killseq();
    }
    private void Awake()
    {
        button = GetComponent<UIButton>();
    }
    private void Start()
    {
        
        // Uses the UIButton fetched in Awake, and registers the click handler once per component.
        button.onClick.Add(new EventDelegate(()=>
        {
            Btn_Click();
        }));
    }
    void ShakePaopaop()
    {
        ShortcutExtensions.DOScale(transform,1,0.3f);
        _seq = DOTween.Sequence();
        // The bubble rises 10 units over 3 s and returns over 3 s. OnComplete restarts the
        // sequence, so the bob loops until it is killed.
        _seq.Append(ShortcutExtensions.DOLocalMoveY(transform,_startpos.y + 10,3));
        _seq.Append(ShortcutExtensions.DOLocalMoveY(transform,_startpos.y,3));

        _seq.OnComplete(delegate {

            TweenExtensions.Restart(_seq,true,-1);

        }); 

    }
    
    void Btn_Click()
    {
        if( _seq != null)
        {
            TweenExtensions.Kill(_seq);
        }
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_paopaobutton,false);
        _seq2 = DOTween.Sequence();
        _seq2.AppendCallback(delegate {
            _box.enabled = false;
        });
        // The flight takes 3 s and the shrink 0.3 s, so the pop is reported about 3.3 s after the
        // click.
        _seq2.Append(ShortcutExtensions.DOLocalMove(transform,_menkou,3));
        _seq2.Append(ShortcutExtensions.DOScale(transform,0,0.3f));
        _seq2.OnComplete(delegate {
            ClosePao();
            // The parent must carry Npc_dxj_paopao_lunshu. Its `_index` is incremented before
            // Isover compares it to the round's target.
            transform.parent.GetComponent<Npc_dxj_paopao_lunshu>()._index++;
            transform.parent.GetComponent<Npc_dxj_paopao_lunshu>().Isover();


        });

       
        
    }
    public void Killseq()
    {
        if(_seq2 != null)
        {
            TweenExtensions.Kill(_seq2);
        }
    }
    public void ClosePao()
    {
        gameObject.SetActive(false);
        if (_seq != null)
        {
            TweenExtensions.Kill(_seq);
        }
        if (_seq2 != null)
        {
            TweenExtensions.Kill(_seq2);
        }

    }

}
