/*
 * Drives a three-step interaction tracked in Pass6_NewData._jixueshiState. Using prop 601 or 602
 * drops _wan_null into place (state 0), and prop 609 shows _jixuetai_jixueshi (state 1). Once both
 * are set, a click on _chuizi plays a hit sequence that reveals _jkixuetai_jixueyeti, drains
 * _blood and sets state 2. OpenInit first resets every object, then TwoInit reapplies whichever
 * saved states are true. ChuiziBoxBool gives _chuiziBox a size only when exactly two states are
 * set, and the hit sequence is killed on close or disable.
 */
using UnityEngine;
using DG.Tweening;
public class JiXueTaiService : ViewWindowService, IInit
{
    [Space(20)]
    public Vector3 _wan_null_startPos;
    public Vector3 _wan_null_endtPos;
    public GameObject _wan_null;
    public GameObject _jixuetai_jixueshi;
    public GameObject _jkixuetai_jixueyeti;
    public GameObject _chuizi;
    public GameObject _blood;
    private Pass6_NewData data;
    public TeshuUseBtn _teshuuse;
    public PropButtonService[] propButtons;
    /// <summary>
    /// Holds the hit sequence so that SeqKill can stop it when the window closes or is disabled.
    /// </summary>
    private Sequence _seq;
    /// <summary>
    /// Set true by the first click even when the states do not allow a hit, and cleared only in
    /// First_GameInit, so at most one hit sequence starts per window open.
    /// </summary>
    private bool _iscanClickchuizi;
    [Space(10)]
    public BoxCollider _chuiziBox;
    /// <summary>
    /// Collider size used when a hit is allowed; otherwise ChuiziBoxBool sets the size to zero.
    /// </summary>
    public Vector3 _chuiziBoxSize;
    protected override void OpenInit()
    { 
        data = Pass6_NewService.instance.data;
        First_GameInit();
        TwoInit();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        SeqKill();
    }
    private void OnDisable()
    {
        SeqKill();
    }
    public void First_GameInit()
    {
        for (int i = 0; i < propButtons.Length; i++)
        {
            propButtons[i].init(data._propHandPicDic[propButtons[i].propId]);
        }
        this._wan_null.SetActive(false);
        this._wan_null.transform.localPosition = this._wan_null_startPos;
        this._jixuetai_jixueshi.SetActive(false);
        this._jkixuetai_jixueyeti.SetActive(false);
        this._blood.SetActive(false);
        this._blood.GetComponent<UISprite>().fillAmount = 1;
        // The first prop button's nested sprite starts invisible and its collider disabled; both
        // are switched on once state 2 is reached.
        this.propButtons[0].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = 0;
        this.propButtons[0].transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().enabled = false;
        this._teshuuse.OpenInit();
        this._teshuuse.init(0);
        this._iscanClickchuizi = false;
    }
    public void TwoInit()
    {
        // Reapplies saved progress in state order; state 2 then hides the objects that states 0
        // and 1 showed.
        if (data._jixueshiState[0])
        {
            Wanani();
            this._teshuuse.OverInit(0);
        }
        if (data._jixueshiState[1])
        {
            this._jixuetai_jixueshi.SetActive(true);
            this._teshuuse.OverInit(1);
        }
        if (data._jixueshiState[2])
        {
            this._jixuetai_jixueshi.SetActive(false); this._wan_null.SetActive(false);
            this._jkixuetai_jixueyeti.SetActive(true);
            this.propButtons[0].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = 1;
            this.propButtons[0].transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().enabled = true;
        }
        ChuiziBoxBool();
    }
    public void Btn_useitem_601602609_Fail()
    {
        // The note plays only when state 1 is set but state 0 is not.
        if (this.data._jixueshiState[1] && !data._jixueshiState[0])
        {
            GuidanceNotesService.instance.play("得拿个东西接住");
        }
    }
    public void Btn_useitem_601602609_End()
    {
        // Props 601 and 602 both complete state 0.
        if (this._teshuuse.curUsePropId == 601 || this._teshuuse.curUsePropId == 602)
        {
            Wanani();
            data._jixueshiState[0] = true;
            ChuiziBoxBool();
        }
        if (this._teshuuse.curUsePropId == 609)
        {
            this._jixuetai_jixueshi.SetActive(true);
            data._jixueshiState[1] = true;
            ChuiziBoxBool();
        }
    }
    public void Btn_Click_Chuizi()
    {
        if (_iscanClickchuizi == false)
        {
            _iscanClickchuizi = true;
            // Local tween values captured by the DOTween getter and setter lambdas; the OnUpdate
            // callbacks copy them onto the sprites each frame.
            float _bloodFillAmount = 1;
            float _bloodAlpha = 0;
            _seq = DOTween.Sequence();
            // The hit plays only when states 0 and 1 are set and state 2 is not yet set.
            if (data._jixueshiState[0] && data._jixueshiState[1] && !data._jixueshiState[2])
            {
                // Swings to -35 degrees in 0.3s, plays a sound on arrival, then swings back to
                // zero in 0.15s.
                _seq.Append(_chuizi.transform.DORotate(new Vector3(0, 0, -35), 0.3f).SetEase(Ease.InCubic).OnComplete(delegate {
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_zajixueshi);
                }));
                _seq.Append(_chuizi.transform.DORotate(Vector3.zero, 0.15f).SetEase(Ease.InCubic));
                _seq.AppendCallback(delegate
                {
                    this._jixuetai_jixueshi.SetActive(false);
                    this._jkixuetai_jixueyeti.SetActive(true);
                    this._blood.SetActive(true);
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_pourWater);
                });
                // Fades the nested sprite from 0 to 1 over 0.6s, then drains the blood fill from 1
                // to 0 over another 0.6s.
                _seq.Append(DOTween.To(() => { return _bloodAlpha; }, xx => _bloodAlpha = xx, 1, 0.6f).OnUpdate(delegate { this.propButtons[0].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().alpha = _bloodAlpha; }));
                _seq.Append(DOTween.To(() => { return _bloodFillAmount; }, xx => _bloodFillAmount = xx, 0, 0.6f).OnUpdate(delegate { this._blood.GetComponent<UISprite>().fillAmount = _bloodFillAmount; }));
                _seq.AppendCallback(delegate
                {
                    // State 2 is saved only at the very end, so killing the sequence earlier
                    // leaves it unset.
                    data._jixueshiState[2] = true;
                    this._wan_null.SetActive(false);
                    this.propButtons[0].transform.GetChild(0).GetChild(0).GetComponent<BoxCollider>().enabled = true;
                });
            }

        }
    }
    private void SeqKill()
    {
        // _seq stays null until the first click, so the check avoids calling Kill on nothing.
        if (_seq != null)
        {
            _seq.Kill();
        }
    }

    private void Wanani()
    {
        this._wan_null.SetActive(true);
        this._wan_null.transform.localPosition = this._wan_null_startPos;
        // Always restarts from _wan_null_startPos, so every call replays the same 0.3s bounce.
        this._wan_null.transform.DOLocalMove(_wan_null_endtPos, 0.3f).SetEase(Ease.OutBounce);
    }

    private void ChuiziBoxBool()
    {
        // Counts the true states; for example, {true, true, false} gives 2 and sizes the box,
        // while {true, true, true} gives 3 and zeroes it.
        int i=0;
        for(int j = 0; j < data._jixueshiState.Length; j++)
        {
          if(data._jixueshiState[j ])
            {
                i++;
            }
        }
        if (i == 2)
        {
            _chuiziBox.size = _chuiziBoxSize;
        }
        else
        {
            _chuiziBox.size = Vector3.zero;
        }
    }
}
