/*
 * Drives a two-stage tile puzzle window: stage 1 uses 16 tiles, stage 2 uses 25, and a tile counts
 * as solved when its value is 0. The stage is chosen from the length of the saved value array,
 * which OpenInit shares with PassThreeService.instance.data, so every tile change through
 * setCurRotationID is stored at once. Solving a stage reveals its finish label and buttons, and
 * isCanBeginNext holds the next button until the label animation ends. Moving on from stage 1
 * slides in a freshly randomised 25-tile board. Finishing stage 2 sets the level's chat state to
 * 2, which CloseShow uses to restart the bed game's chat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 六数拼图
/// </summary>
public class SixuPintuGameService : ViewWindowService
{
    [Header("private")]
    public UISprite heidiSprite;
    public GameObject[] gameObj;
    public GameObject[] qipanObjs;
    public SplitTpModel[] secondSplitTpModels;
    public SplitTpModel[] thirdSplitTpModels;

    [SerializeField] private TypewriterEffect dubaiTypewriterEffect;

    [SerializeField] private string[] dubaiStrs;
    /// <summary>
    /// Gates buttonCLick_gotoNextHua. It becomes true only when a stage's finish label has played
    /// or finishTypewriterEffect is called.
    /// </summary>
    private bool isCanBeginNext;


    private PassThreeData data;
    /// <summary>
    /// 1 for the 16-tile stage and 2 for the 25-tile stage, the same values as Gezi_16 and Gezi_25.
    /// </summary>
    private int curPlayGameId;
    /// <summary>
    /// The same array as data.sixuDataValues, so writes to it are saved directly until
    /// changeGameState replaces it.
    /// </summary>
    private int[] curValue;
    private Sequence seq;



    [Space(20f)]
    public ItemsAni[] _Btns;
    public pass3thinlGameLableAni[] _lables;
    public GameObject _Boder;
    public List<GameObject> _overBtns = new List<GameObject>();

    public const int Gezi_16 = 1;
    public const int Gezi_25 = 2;



    protected override void OpenInit()
    {
        base.OpenInit();

        foreach (var item in _overBtns)
        {
            item.SetActive(false);
        }
        _lables[0].Bron();
        _lables[1].Bron();
        _Boder.SetActive(false);
        data = PassThreeService.instance.data;
        // Shares the saved array rather than copying it.
        curValue = data.sixuDataValues;
        for (int i = 0; i < qipanObjs.Length; i++)
        {
            qipanObjs[i].SetActive(true);
        }
        isCanBeginNext = false;
        stopDubaiEffect();
        setAlpha_dubai(1f);

        setHeidiAlpha(0.5f);

        // Any length other than 16 is treated as the 25-tile stage.
        if (curValue.Length==16)
        {                   
            //第二关开启
            curPlayGameId = 1;




            gameObj[0].SetActive(true);
            gameObj[1].SetActive(false);
            // The active stage's board sits at y 0 and the other is parked 800 units away,
            // matching the slide in setShowNextGame.
            gameObj[0].transform.localPosition = new Vector3(0, 0);
            gameObj[1].transform.localPosition = new Vector3(0, 800);
            for (int i = 0; i < secondSplitTpModels.Length; i++)
            {
                secondSplitTpModels[i].init(curValue[i],this);
            }

            // A stage solved on an earlier visit reopens directly in its finished state.
            if (checkResult())
            {
                qipanObjs[0].SetActive(false); 
                _Boder.SetActive(true);
                _overBtns[0].SetActive(true);
                _lables[0].PlayShow(() => {

                isCanBeginNext = true;
                });            
            }
        }
        else 
        {
            //第三关开启
            curPlayGameId = 2;

            gameObj[0].SetActive(false);
            gameObj[1].SetActive(true);
            gameObj[0].transform.localPosition = new Vector3(0, -800);
            gameObj[1].transform.localPosition = new Vector3(0, 0);
            for (int i = 0; i < thirdSplitTpModels.Length; i++)
            {
                thirdSplitTpModels[i].init(curValue[i], this);
            }
            if (checkResult())
            {
                qipanObjs[1].SetActive(false);
                _overBtns[1].SetActive(true);
                _Boder.SetActive(true);
              
                _lables[1].PlayShow(() => {

                    isCanBeginNext = true;
                });

            }
        }

        JumBtnBool();
    }


    void JumBtnBool()
    {
        for (int i = 0; i < _Btns.Length; i++)
        {
            _Btns[i].LivingBreak();
            _Btns[i].Bron();
        }

        // Skip button 1 is revealed only after button 0 has been revealed. Each flag is saved when
        // its show animation finishes.
        if (!data._JumpBtnIsShow[0])
        {
            _Btns[0].PlayShow(()=> { data._JumpBtnIsShow[0] = true; });
        }
        if (data._JumpBtnIsShow[0]&& !data._JumpBtnIsShow[1])
        {
            _Btns[1].PlayShow(() => { data._JumpBtnIsShow[1] = true; });
        }
        // BreakGet receives true only while the button has been revealed and its stage is not yet
        // finished.
        _Btns[0].BreakGet(data._JumpBtnIsShow[0] && !data._is_sixujmOver[0], () => { _Btns[0].PlayShow(); });
        _Btns[1].BreakGet(data._JumpBtnIsShow[1] && !data._is_sixujmOver[1], () => { _Btns[1].PlayShow(); });
    }

    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);

        for (int i = 0; i < _Btns.Length; i++)
        {
            _Btns[i].LivingBreak();
            _Btns[i].Bron();
        }
        // _ChatState becomes 2 when stage 2 is completed through overChangeAnimation.
        if (data._ChatState==2)
        {
            PassThreeService.instance.getBigBedGameService()._chatservice.Init();
        }
    }

    public void setCurRotationID(int _curModelID, int _value)
    {
        // Tile models report their new value here, and the board is checked after every change.
        curValue[_curModelID] = _value;

        recordValue();

        if (checkResult())
        {
            //小游戏即将完成后续逻辑
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, true, 1f);
            // Blocks the next button until the finish label animation calls back.
            isCanBeginNext = false;



            if (curPlayGameId==1)
            {
                _Btns[0].OverPlayshow();
                data._is_sixujmOver[0] = true;

                // The stage's finish UI appears only after the _zc animation completes.
                PassThreeService.instance._zc.PlayShow(() => {
                    _lables[0].PlayShow(() => {
                        isCanBeginNext = true;
                    });
                    _Boder.SetActive(true);
                    _overBtns[0].SetActive(true);
                    qipanObjs[0].SetActive(false);
                });
            }
            else if (curPlayGameId == 2)
            {
                qipanObjs[1].SetActive(false);
                data._is_sixujmOver[1] = true;

                _Btns[1].OverPlayshow();
                _overBtns[1].SetActive(true);

                PassThreeService.instance._zc.PlayShow(() => {
                    _lables[1].PlayShow(() => {
                        isCanBeginNext = true;
                    });
                    _Boder.SetActive(true);
                    qipanObjs[1].SetActive(false);
                });
             
            }
        }
    }


    private void playDubaiEffect(int id)
    {
        dubaiTypewriterEffect.enabled = true;
        dubaiTypewriterEffect.Play();
    }
    private void stopDubaiEffect()
    {
    }

    /// <summary>
    /// 结束打字效果，可继续进行后续逻辑
    /// </summary>
    public void finishTypewriterEffect()
    {
        isCanBeginNext = true;
    }

    public void buttonCLick_gotoNextHua()
    {
        // Clicks are ignored until the current stage's finish animation has ended.
        if (!isCanBeginNext)
        {
            return;
        }

        if (curPlayGameId==1)
        {
            setShowNextGame();
            
        }
        else
        {
            overChangeAnimation();

        }
    
    }

    /// <summary>
    /// 第一二关切换
    /// </summary>
    private void setShowNextGame()
    {
     

        foreach (var item in _overBtns)
        {
            item.SetActive(false);
        }
        _Boder.SetActive(false);
        // Kills an earlier transition so that it stops moving the boards.
        if (seq != null)
        {
            seq.Kill();
        }
        seq = DOTween.Sequence();
        // changeGameState runs as the sequence's first step. The stage 1 board then slides to y
        // -800 while stage 2 moves up to 0, both over 0.3 s. The OnComplete belongs to the whole
        // sequence and hides the stage 1 board at the end.
        seq.AppendCallback(changeGameState);
        seq.Append(gameObj[0].transform.DOLocalMoveY(-800, 0.3f)).OnComplete(()=>
        {

            gameObj[0].SetActive(false);
        });
        seq.Join(gameObj[1].transform.DOLocalMoveY(0, 0.3f));

        _lables[0].OverPlayshow();

        JumBtnBool();
    }

    private void setAlpha_dubai(float alpha)
    {
    }


    private void overShowDubai()
    {
        setAlpha_dubai(1f);
        stopDubaiEffect();
    }

    private void changeGameState()
    {
        gameObj[1].SetActive(true);
        // A new array replaces the 16-entry one, so after recordValue the saved length of 25 makes
        // later opens start at stage 2. This needs at least 25 entries in thirdSplitTpModels.
        curValue = new int[25];
        for (int i = 0; i < curValue.Length; i++)
        {
            // With int bounds, Random.Range excludes 4, so each tile starts at 0, 1, 2 or 3.
            curValue[i] = UnityEngine.Random.Range(0, 4);
            thirdSplitTpModels[i].init(curValue[i], this);
        }                            
        curPlayGameId = 2;
        
        recordValue();
    }

    /// <summary>
    /// 二三关切换动画
    /// </summary>
    private void overChangeAnimation()
    {
        // Only stage 2 completes the whole puzzle: it flags it over and sets _ChatState to 2 for
        // CloseShow.
        if (curPlayGameId==2)
        {

       
        data.isGameOver_sxjm = true;
        data._ChatState = 2;

        _lables[1].OverPlayshow();
        SetPress();
        }
    }

    private void recordValue()
    {
        // Points the saved data at curValue. This is needed after changeGameState creates a new
        // array.
        data.sixuDataValues = curValue;
    }

    private bool checkResult()
    {
        // The board is solved only when every value is 0. For example, {0, 0, 1, ...} fails at
        // index 2.
        for (int i = 0; i < curValue.Length; i++)
        {
            if (curValue[i] != 0)
            {
                return false;
            }
        }
        return true;
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    /// <summary>
    /// Skip: sets every tile to 0, the last through setCurRotationID, so the completion logic runs
    /// once, as if solved by hand.
    /// </summary>
    public void Btn_JumpGame1()
    {
        _Btns[0].OverPlayshow();
        for (int i = 0; i < secondSplitTpModels.Length; i++)
        {
            secondSplitTpModels[i].init(0, this);

            if (i < secondSplitTpModels.Length - 1)
            {
                // Values are written by each model's own index, not by the loop position.
                curValue[secondSplitTpModels[i].index] = 0;
            }
            else
            {
                setCurRotationID(secondSplitTpModels[i].index, 0);
            }
        }
    }


    /// <summary>
    /// Same skip for the 25-tile stage, using thirdSplitTpModels and skip button 1.
    /// </summary>
    public void Btn_JumpGame2()
    {
        _Btns[1].OverPlayshow();
        for (int i = 0; i < thirdSplitTpModels.Length; i++)
        {
            thirdSplitTpModels[i].init(0, this);

            if (i < thirdSplitTpModels.Length - 1)
            {
                curValue[thirdSplitTpModels[i].index] = 0;
            }
            else
            {
                setCurRotationID(thirdSplitTpModels[i].index, 0);
            }
        }
    }
}
