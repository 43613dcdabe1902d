/*
 * Runs a drag-and-place puzzle with four pieces, ids 0–3. zitieDic, shared with PassThreeData,
 * maps each placed piece to its state: depth, position and whether it has reached its end.
 * OpenInit shows only pieces in that dictionary. Using a prop adds a piece through setUseZi, while
 * the models report drag begin and end through the ClickResidualPage methods. When all four pieces
 * are at their ends, the strip prop is shown and picked up, then the window closes with an
 * animation. Skipping forces every piece to its end position.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 字帖小游戏服务
/// </summary>
public class ZitieService : ViewWindowService
{
    [Header("private")]
    public GameObject showObj;

    public UISprite heidiSprite;
    public PropUseButtonService useProp_Zi;
    public PropButtonService propZitiaoBtService;
    public GameObject showPropZitiaoObj;

    public GameObject ziModelObj;

    public ZitieModel[] zitieModels;

    public Transform[] edgePosTransforms;
    private PassThreeData data;

    //使用字帖id列表
    private List<int> useZiList = new List<int>();

    private Dictionary<int, ZitieziType> zitieDic = new Dictionary<int, ZitieziType>();



    /// <summary>
    /// Sprite depths: a dragged piece draws above idle pieces, and finished pieces draw below them.
    /// </summary>
    public int choseDepth = 25;
    public int normalDepth = 24;
    public int finishDepth = 23;

    private Sequence seq_over;

    public ItemsAni _jump;

    void JumpBool()
    {
        _jump.Bron();
        _jump.LivingBreak();
        if (!data._JumpBtn_ZT)
        {

            _jump.PlayShow(() => { data._JumpBtn_ZT = true; });
        }
        else
        {
            _jump.PlayShow();
        }


    }

    protected override void OpenInit()
    {
        base.OpenInit();
        _jump.Bron();
        _jump.LivingBreak();
        data = PassThreeService.instance.data;
        // Shares the saved dictionary object, so edits persist immediately.
        zitieDic = data.zitieTypeDic;
        showObj.transform.localScale = new Vector3(1, 1, 1);
        setHeidiAlpha(0.5f);
        useZiList.Clear();

        // Only ids 0–3 are considered.
        for (int i = 0; i < 4; i++)
        {
            if (zitieDic.ContainsKey(i))
            {
                useZiList.Add(i);
            }
        }
        useProp_Zi.init(useZiList.Count);
        propZitiaoBtService.init(data.propHadPickupDic[propZitiaoBtService.propId]);

        for (int i = 0; i < zitieModels.Length; i++)
        {



            if (useZiList.Contains(i))
            {
                zitieModels[i].gameObject.SetActive(true);

                zitieModels[i].init(zitieDic[i], this);

            }
            else
            {
                zitieModels[i].gameObject.SetActive(false);
            }
        }

        // When the puzzle is already solved, the strip is shown in place of the pieces area.
        if (checkResult())
        {
            showPropZitiaoObj.SetActive(true);
            ziModelObj.SetActive(false);
        }
        else
        {
            showPropZitiaoObj.SetActive(false);
            ziModelObj.SetActive(true);
        }
        setStateForIsSkip();
    }

    public void setAddNewModel(int _id, ZitieziType _curZiType)
    {
        // A duplicate id makes Dictionary.Add throw, so each piece must be added only once.
        zitieDic.Add(_id, _curZiType);
    }

    public void finishEvent_failureUseZi()
    {
        GuidanceNotesService.instance.play("这像是一个凹槽", true);
    }

    public void finishEvent_successUseZi()
    {
        // Prop ids 305–308 map in order to pieces 0–3; any other id adds nothing.
        switch (useProp_Zi.curUsePropId)
        {
            case 305:
                setUseZi(0); break;
            case 306:
                setUseZi(1); break;
            case 307:
                setUseZi(2); break;
            case 308:
                setUseZi(3); break;
        }

        if (useZiList.Count == 4)
        {
            JumpBool();
        }
    }
    private void setUseZi(int _id)
    {
        useZiList.Add(_id);
        zitieModels[_id].gameObject.SetActive(true);
        // A new piece starts at the drag depth, placed using the two edge transforms' positions.
        zitieModels[_id].setFirstShowPos(choseDepth, edgePosTransforms[0].localPosition, edgePosTransforms[1].localPosition, this);

        setStateForIsSkip();
    }



    private void setStateForIsSkip()
    {
        if (useZiList.Count == 4 && !checkResult())
        {
            AddSkipAction();
        }
    }

    private void SkipMiniGame()
    {

        // Replaces each entry with a finished state at the model's endLPos. Keys are read as
        // 0..Count−1, so ids must be contiguous from 0.
        for (int i = 0; i < zitieDic.Count; i++)
        {
            ZitieziType _ziType = new ZitieziType();
            _ziType.depth = finishDepth;
            _ziType.isEndMove = true;
            _ziType.pos = zitieModels[i].endLPos;
            zitieDic[i] = _ziType;
            zitieModels[i].setEndShow(finishDepth);
        }

        recodeValue();
        workoutResult();

    }



    public void beginClickResidualPage(int _curId)
    {
        // The dragged piece is raised to choseDepth and other unfinished pieces are set to
        // normalDepth. Finished pieces keep finishDepth. Every used piece's sprite is then
        // updated.
        zitieDic[_curId].depth = choseDepth;
        for (int i = 0; i < useZiList.Count; i++)
        {
            if (useZiList[i] != _curId && !zitieDic[useZiList[i]].isEndMove)
            {
                zitieDic[useZiList[i]].depth = normalDepth;
            }
            zitieModels[useZiList[i]].setSpriteDepth(zitieDic[useZiList[i]].depth);
        }
    }

    public void exitClickResidualPage(int _curId, Vector3 _curPos, bool _isMoveEnd)
    {
        // Unfinished other pieces get normalDepth and have their ray buttons opened.
        for (int i = 0; i < useZiList.Count; i++)
        {
            if (useZiList[i] != _curId && !zitieDic[useZiList[i]].isEndMove)
            {
                zitieDic[useZiList[i]].depth = normalDepth;
                zitieModels[useZiList[i]].openRayButton();
            }
        }
        zitieDic[_curId].isEndMove = _isMoveEnd;
        zitieDic[_curId].pos = _curPos;
        // A piece that reached its end sinks to finishDepth; otherwise it returns to normalDepth.
        zitieDic[_curId].depth = _isMoveEnd ? finishDepth : normalDepth;
        zitieModels[_curId].setSpriteDepth(zitieDic[_curId].depth);

        recodeValue();

        // The result is checked only when the drag ended at the end position.
        if (_isMoveEnd)
        {
            workoutResult();
        }

    }


    private void workoutResult()
    {

        if (checkResult())
        {
            // The pickup flag is saved before the animation. The sound, strip display and pickup
            // happen in the callback.
            data._is_pick_zitiao = true;
            PassThreeService.instance._zc.PlayShow(() =>
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);

                showPropZitiaoObj.SetActive(true);
                ziModelObj.SetActive(false);
                pickUpZitiao();
            });
        }
    }


    private void pickUpZitiao()
    {
        // The pickup goes through the prop button. finishEvent_pickupZitiao then closes the window
        // after 1 s.
        propZitiaoBtService.buttonClick_click();
        ReduceSkipAction();

    }



    private void recodeValue()
    {
        data.zitieTypeDic = zitieDic;
    }




    /// <summary>
    /// 完成拾取字帖条
    /// </summary>
    public void finishEvent_pickupZitiao()
    {
        closeShowAnimation(1);
    }

    protected override void SetPress()
    {
        // Pressing closes the window with the same animation, delayed only 0.1 s.
        closeShowAnimation(0.1f);
        ReduceSkipAction();
    }


    private void closeShowAnimation(float _delayTime)
    {
        float alphaValue = 0.5f;
        // The backdrop alpha falls from 0.5 to 0 while the content scales to zero, both over 0.5 s
        // with the same delay. CloseShow runs when the scaling completes.
        DOTween.To(() => alphaValue, (x) => alphaValue = x, 0, 0.5f).OnUpdate(() => setHeidiAlpha(alphaValue)).SetDelay(_delayTime).SetEase(Ease.OutCubic);
        showObj.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() => CloseShow(true)).SetDelay(_delayTime).SetEase(Ease.OutCubic);
    }

    private void setHeidiAlpha(float _value)
    {
        heidiSprite.alpha = _value;
    }

    private bool checkResult()
    {
        // Solved only when four pieces are used and each of ids 0–3 has isEndMove; in that case
        // the jump button is also finished.
        if (useZiList.Count == 4)
        {
            for (int i = 0; i < 4; i++)
            {
                if (!zitieDic[i].isEndMove)
                {
                    return false;

                }
            }
            _jump.OverPlayshow();


            return true;
        }
        return false;

    }


    private void AddSkipAction()
    {
    }

    private void ReduceSkipAction()
    {
    }

    public void JumpGame()
    {
        SkipMiniGame();
        _jump.OverPlayshow();
    }

}
