/*
 * Drives the separate clickable and draggable pieces of one level's puzzles. Each component is set
 * up through an init method that hands it a service or the shared PassThreeData, then reports its
 * clicks, drags and bead moves back to that service using its own index. GuahuaModel and
 * YiGuiModel_Pass3 read and write level state directly, the latter through
 * PassThreeService.instance. The chess, rotation and abacus pieces keep only local display state
 * and report each change. Init must run before any click handler, because the handlers use the
 * service or data reference that init stores.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a picture's cover and pick-up marker from the level data; the marker follows whether the
/// prop with id propId has been picked up.
/// </summary>
public class GuahuaModel : MonoBehaviour
{
    public GameObject zhedangObj;
    public UISprite lvdiSprite;
    public PropButtonService propButtonService;

    public int index;
    public int propId;

    private PassThreeData data;

    /// <summary>
    /// Keeps the data reference for checkPickUpProp. index selects this picture in isLockGuahuaZi,
    /// which resetData sizes to 4, so index must be 0 to 3. propId must be a key of
    /// propHadPickupDic, or the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public void init(PassThreeData _data)
    {
        data = _data;
        zhedangObj.SetActive(data.isLockGuahuaZi[index]);
        if (data.propHadPickupDic[propId])
        {
            propButtonService.init(true);
            lvdiSprite.gameObject.SetActive(true);
        }
        else
        {
            propButtonService.init(false);
            lvdiSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rechecks the same dictionary entry after a pick-up. Unlike init, it calls
    /// PassThreeService.instance.setZikeng with this index when the prop is held, and it leaves the
    /// prop button and the cover alone. It works only after init has stored data.
    /// </summary>
    public void checkPickUpProp()
    {
        if (data.propHadPickupDic[propId])
        {
            lvdiSprite.gameObject.SetActive(true);
            PassThreeService.instance.setZikeng(index);
        }
        else
        {
            lvdiSprite.gameObject.SetActive(false);
        }
    }
}
/// <summary>
/// One board square: a click sends its index to the service that set it up.
/// </summary>
public class MaqiGeziModel : MonoBehaviour
{
    public UIButton button;

    private int index;

    private TiaoMaqiGameService tiaomaqiService;
    /// <summary>
    /// The button is enabled again on every Init, so calling Init again undoes CloseButton.
    /// </summary>
    public void Init(int _index, TiaoMaqiGameService _tmqService)
    {
        index = _index;
        tiaomaqiService = _tmqService;
        button.enabled = true;
    }

    /// <summary>
    /// Before Init, tiaomaqiService is null and this call throws.
    /// </summary>
    public void ButtonClick_press()
    {
        tiaomaqiService.setChoseGezi(index);
    }

    public void CloseButton()
    {
        button.enabled = false;
    }
}
/// <summary>
/// A selectable piece: each click toggles its selection, reports it to the service and scales it to
/// 1.1 while chosen.
/// </summary>
public class MaqiModel : MonoBehaviour
{
    public GameObject mainObj;
    public GameObject scaleObj;
    public TweenScale qiziTwS;
    public UIButton button;

    public int index;

    private TiaoMaqiGameService tiaomaqiGameService;

    private bool isShansuo;
    private bool isChose;


    /// <summary>
    /// Resets to unselected, normal size and hidden, and enables the button again, so a reused
    /// piece starts each round in the same state.
    /// </summary>
    public void init(TiaoMaqiGameService _tiaomaqiGameService)
    {
        tiaomaqiGameService = _tiaomaqiGameService;
        button.enabled = true;
        isChose = false;
        scaleObj.transform.localScale = Vector3.one;
        hide();
    }

    public void show()
    {
        mainObj.SetActive(true);
    }

    public void hide()
    {
        mainObj.SetActive(false);
    }

    public void PlayShanshuo()
    {
    }

    public void StopShanshuo()
    {
        UnChose();
    }

    void PauseShanshuo()
    {
    }

    /// <summary>
    /// The new state is reported before the scale changes; the service receives true on the first
    /// click and false on the second.
    /// </summary>
    public void ButtonClick_clcik()
    {
        isChose = !isChose;
        tiaomaqiGameService.setChoseQizi(index, isChose);
        if (isChose)
        {
            scaleObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            scaleObj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Clears the selection locally without telling the service; the next click then toggles from
    /// false and reports true again.
    /// </summary>
    public void UnChose()
    {
        isChose = false;
        scaleObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }


    public void CloseButton()
    {
        button.enabled = false;
    }

    void CheckShanshuo()
    {
        if (isShansuo)
        {
            PlayShanshuo();
        }
    }
}

/// <summary>
/// A draggable piece moved by ray hits from RayButtonService. A press records the start point, and
/// dragging follows the touch delta inside a clamped box. Releasing within maxDis of endLPos snaps
/// the piece there and closes its input.
/// </summary>
public class MoveLockModel : RayButtonService
{
    public int index;
    /// <summary>
    /// Largest local distance from endLPos that still counts as placed; see getMoveEnd.
    /// </summary>
    public float maxDis = 20f;
    public PolygonCollider2D polygonCollider2D;


    public string nameStr;
    public GameObject moveObj;

    public Vector3 endLPos;
    /// <summary>
    /// Lower corner of the drag box, whose x and y are the minima; rightLimLPos holds the maxima.
    /// </summary>
    public Vector3 leftLimLPos;
    public Vector3 rightLimLPos;

    [SerializeField]
    float initMinPosX;
    [SerializeField]
    float initMaxPosX;

    private Vector3 moveBeginPos;
    private Vector3 curLPos;
    private Vector3 dragBeginV;


    private MoveLockGameService moveLockGameService;

    /// <summary>
    /// Starts at a random x between initMinPosX and initMaxPosX, with y and z at 0, normal scale
    /// and input open. Random.Range with floats can return either bound.
    /// </summary>
    public void init(MoveLockGameService _moveLockGameService)
    {
        this.moveLockGameService = _moveLockGameService;
        Vector3 curPos = new Vector3(UnityEngine.Random.Range(initMinPosX, initMaxPosX), 0, 0);
        setLocalPos(curPos);
        setScale(Vector3.one);
        openRayButton();
    }

    /// <summary>
    /// Disables the collider together with the ray button, so a placed piece can no longer be hit.
    /// </summary>
    public override void closeRayButton()
    {
        base.closeRayButton();
        polygonCollider2D.enabled = false;
    }

    public override void openRayButton()
    {
        base.openRayButton();
        polygonCollider2D.enabled = true;
    }

    protected override void pressBeginEvent()
    {
        base.pressBeginEvent();
        // The hit is handled only when its object name contains nameStr, so other pieces sharing
        // the ray input do not move this one.
        if (buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            // Drag offsets are measured from these two stored points, so the piece keeps its grab
            // offset instead of jumping to the touch.
            moveBeginPos = moveObj.transform.localPosition;
            dragBeginV = touchPosition;
            setScale(new Vector3(1.05f, 1.05f, 1.05f));
        }
    }

    protected override void pressDownEvent()
    {
        base.pressDownEvent();
        if (buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            // Example: a start at (0,0,0) with touch (100,50,0), and the touch now at (130,40,0),
            // gives (30,-10,0) before clamping.
            curLPos = moveBeginPos + (touchPosition - dragBeginV);
            setShowLPos(curLPos);
        }
    }

    protected override void releaseEvent()
    {
        base.releaseEvent();
        if (buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr))
        {
            // The service is told the result whether or not the piece reached the end.
            bool isGetEnd = getMoveEnd();
            moveLockGameService.setMoveEnd(index, isGetEnd);
            if (isGetEnd)
            {
                // On success the piece is snapped exactly to endLPos and its input closed, so it
                // cannot be dragged again until init opens it.
                closeRayButton();
                setLocalPos(endLPos);
                setScale(Vector3.one);
            }
        }
    }

    /// <summary>
    /// Measures straight-line local distance to endLPos. Example: position (12,16,0) and end
    /// (0,0,0) give 20, which with maxDis 20 still counts as placed.
    /// </summary>
    public bool getMoveEnd()
    {
        if (Vector3.Distance(moveObj.transform.localPosition, endLPos) <= maxDis)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Clamps x between leftLimLPos.x and rightLimLPos.x, and y between leftLimLPos.y and
    /// rightLimLPos.y. Example: with limits (-40,-10) and (40,20), input (-50,30,0) becomes
    /// (-40,20,0). Any clamp also sets z to 0; an unclamped point keeps its z.
    /// </summary>
    void setShowLPos(Vector3 _curLPos)
    {
        if (_curLPos.x < leftLimLPos.x)
        {
            _curLPos = new Vector3(leftLimLPos.x, _curLPos.y, 0);
        }
        else if (_curLPos.x > rightLimLPos.x)
        {
            _curLPos = new Vector3(rightLimLPos.x, _curLPos.y, 0);
        }
        if (_curLPos.y < leftLimLPos.y)
        {
            _curLPos = new Vector3(_curLPos.x, leftLimLPos.y, 0);
        }
        else if (_curLPos.y > rightLimLPos.y)
        {
            _curLPos = new Vector3(_curLPos.x, rightLimLPos.y, 0);
        }

        setLocalPos(_curLPos);
    }

    void setLocalPos(Vector3 _curLPos)
    {
        moveObj.transform.localPosition = _curLPos;
    }

    void setScale(Vector3 _curScale)
    {
        moveObj.transform.localScale = _curScale;
    }

    public bool GetGetMoveEnd()
    {


        return getMoveEnd();
    }
}

/// <summary>
/// A tile rotated by clicks through the rotationEulerAngles list; after every click its position in
/// the list is reported to the service.
/// </summary>
public class SplitTpModel : MonoBehaviour
{
    public GameObject rotationObj;
    public UIButton button;
    public Vector3[] rotationEulerAngles;
    public int index;

    int curEulerID;

    SixuPintuGameService sixuPtGameService;

    /// <summary>
    /// _curE must be a valid index into rotationEulerAngles, because setRotation reads it straight
    /// away.
    /// </summary>
    public void init(int _curE, SixuPintuGameService _sixuGameService)
    {
        curEulerID = _curE;
        sixuPtGameService = _sixuGameService;
        button.enabled = true;
        setRotation();
    }


    public void closeButton()
    {
        button.enabled = false;
    }

    public void buttonClick_press()
    {
        // Wraps around: with 4 angles, id 3 advances to 0. An empty array makes the modulo divide
        // by zero and throw.
        curEulerID++;
        curEulerID %= rotationEulerAngles.Length;
        setRotation();
        // The service receives the id after the new rotation is already shown.
        sixuPtGameService.setCurRotationID(index, curEulerID);
    }

    void setRotation()
    {
        rotationObj.transform.localEulerAngles = rotationEulerAngles[curEulerID];
    }
}
/// <summary>
/// One abacus column. The upper track cycles upId through 0 to 3 and the lower track cycles downId
/// through 0 to 9, each click animating a single bead. After each animation, the column value is
/// looked up in the service's config tables and reported with both ids.
/// </summary>
public class SuanZhouModel : MonoBehaviour
{
    public int index;
    public GameObject[] upSuanzhuObjs;
    public GameObject[] downSuanzhuObj;
    public Vector3[] upPoss_begin;
    public Vector3[] upPoss_end;
    public Vector3[] downPoss_begin;
    public Vector3[] downPoss_end;
    public UIButton upButton;
    public UIButton downButton;
    public UILabel tipLabel;

    private AbacusGameService abacusGameService;


    private int upId;
    private int downId;
    private bool isClickUp;

    public int GetupId
    {
        get { return upId; }
    }

    public int GetDownId
    {
        get { return downId; }
    }

    public bool GetIsClickUp
    {
        get { return isClickUp; }
    }


    public void init(int _upId, int _downId, AbacusGameService _abacusGameService)
    {
        abacusGameService = _abacusGameService;
        upId = _upId;
        downId = _downId;
        isClickUp = false;
        setSuanzhuPos();
    }

    public void buttonClick_up()
    {
        // Stored so overMove can tell the service which track changed.
        isClickUp = true;
        upId++;
        upId %= 4;
        // Each step moves one bead: step 1 moves bead 1 to its end, 2 moves bead 0 to its end, 3
        // returns bead 0 and 0 returns bead 1. The positions for steps 1 and 3 therefore match, as
        // setSuanzhuPos also shows.
        switch (upId)
        {
            case 0:
                move(upSuanzhuObjs[1], upPoss_begin[1]);
                break;
            case 1:
                move(upSuanzhuObjs[1], upPoss_end[1]);
                break;
            case 2:
                move(upSuanzhuObjs[0], upPoss_end[0]);
                break;
            case 3:
                move(upSuanzhuObjs[0], upPoss_begin[0]);
                break;
            default:
                break;
        }
    }

    public void buttonClick_down()
    {
        isClickUp = false;
        downId++;
        downId %= 10;
        // Beads go out from index 4 down to 0 on steps 1 to 5 and come back from 0 to 3 on steps 6
        // to 9, with step 0 returning bead 4. So step 6 looks like step 4, step 7 like step 3, and
        // so on.
        switch (downId)
        {
            case 0:
                move(downSuanzhuObj[4], downPoss_begin[4]);
                break;
            case 1:
                move(downSuanzhuObj[4], downPoss_end[4]);
                break;
            case 2:
                move(downSuanzhuObj[3], downPoss_end[3]);
                break;
            case 3:
                move(downSuanzhuObj[2], downPoss_end[2]);
                break;
            case 4:
                move(downSuanzhuObj[1], downPoss_end[1]);
                break;
            case 5:
                move(downSuanzhuObj[0], downPoss_end[0]);
                break;
            case 6:
                move(downSuanzhuObj[0], downPoss_begin[0]);
                break;
            case 7:
                move(downSuanzhuObj[1], downPoss_begin[1]);
                break;
            case 8:
                move(downSuanzhuObj[2], downPoss_begin[2]);
                break;
            case 9:
                move(downSuanzhuObj[3], downPoss_begin[3]);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Animates over 0.2 seconds; the value is reported only when the tween completes, not at the
    /// click.
    /// </summary>
    void move(GameObject _obj, Vector3 _targetPos)
    {
        _obj.transform.DOLocalMove(_targetPos, 0.2f).SetEase(Ease.OutCubic).OnComplete(overMove);
    }

    void overMove()
    {
        // Reads upId and downId at completion time, so when several clicks land within 0.2 seconds
        // every completion reports the latest ids. Example: if configValue_up[1] were 5 and
        // configValue_down[3] were 3, the column would report 8.
        int value = abacusGameService.configValue_up[upId] + abacusGameService.configValue_down[downId];
        abacusGameService.setNewValue(index, value, upId, downId, isClickUp);
        showTip(value);
    }

    public void openButton()
    {
        upButton.enabled = true;
        downButton.enabled = true;
    }

    /// <summary>
    /// Enables only one track's button; closeButton disables both.
    /// </summary>
    public void openButton_single(bool _isUp)
    {
        if (_isUp)
        {
            upButton.enabled = true;
        }
        else
        {
            downButton.enabled = true;
        }
    }

    public void closeButton()
    {
        upButton.enabled = false;
        downButton.enabled = false;
    }

    /// <summary>
    /// Places beads instantly for the stored ids without tweens, so init neither reports a value
    /// nor updates tipLabel.
    /// </summary>
    void setSuanzhuPos()
    {
        #region upId
        if (upId == 0)
        {
            upSuanzhuObjs[0].transform.localPosition = upPoss_begin[0];
            upSuanzhuObjs[1].transform.localPosition = upPoss_begin[1];
        }
        else if (upId == 1 || upId == 3)
        {
            upSuanzhuObjs[0].transform.localPosition = upPoss_begin[0];
            upSuanzhuObjs[1].transform.localPosition = upPoss_end[1];
        }
        else if (upId == 2)
        {
            upSuanzhuObjs[0].transform.localPosition = upPoss_end[0];
            upSuanzhuObjs[1].transform.localPosition = upPoss_end[1];
        }

        #endregion

        #region downId
        if (downId == 0)
        {
            downSuanzhuObj[0].transform.localPosition = downPoss_begin[0];
            downSuanzhuObj[1].transform.localPosition = downPoss_begin[1];
            downSuanzhuObj[2].transform.localPosition = downPoss_begin[2];
            downSuanzhuObj[3].transform.localPosition = downPoss_begin[3];
            downSuanzhuObj[4].transform.localPosition = downPoss_begin[4];
        }
        else if (downId == 1 || downId == 9)
        {
            downSuanzhuObj[0].transform.localPosition = downPoss_begin[0];
            downSuanzhuObj[1].transform.localPosition = downPoss_begin[1];
            downSuanzhuObj[2].transform.localPosition = downPoss_begin[2];
            downSuanzhuObj[3].transform.localPosition = downPoss_begin[3];
            downSuanzhuObj[4].transform.localPosition = downPoss_end[4];
        }
        else if (downId == 2 || downId == 8)
        {
            downSuanzhuObj[0].transform.localPosition = downPoss_begin[0];
            downSuanzhuObj[1].transform.localPosition = downPoss_begin[1];
            downSuanzhuObj[2].transform.localPosition = downPoss_begin[2];
            downSuanzhuObj[3].transform.localPosition = downPoss_end[3];
            downSuanzhuObj[4].transform.localPosition = downPoss_end[4];
        }
        else if (downId == 3 || downId == 7)
        {
            downSuanzhuObj[0].transform.localPosition = downPoss_begin[0];
            downSuanzhuObj[1].transform.localPosition = downPoss_begin[1];
            downSuanzhuObj[2].transform.localPosition = downPoss_end[2];
            downSuanzhuObj[3].transform.localPosition = downPoss_end[3];
            downSuanzhuObj[4].transform.localPosition = downPoss_end[4];
        }
        else if (downId == 4 || downId == 6)
        {
            downSuanzhuObj[0].transform.localPosition = downPoss_begin[0];
            downSuanzhuObj[1].transform.localPosition = downPoss_end[1];
            downSuanzhuObj[2].transform.localPosition = downPoss_end[2];
            downSuanzhuObj[3].transform.localPosition = downPoss_end[3];
            downSuanzhuObj[4].transform.localPosition = downPoss_end[4];
        }
        else
        {
            downSuanzhuObj[0].transform.localPosition = downPoss_end[0];
            downSuanzhuObj[1].transform.localPosition = downPoss_end[1];
            downSuanzhuObj[2].transform.localPosition = downPoss_end[2];
            downSuanzhuObj[3].transform.localPosition = downPoss_end[3];
            downSuanzhuObj[4].transform.localPosition = downPoss_end[4];
        }

        #endregion
    }

    void showTip(int value)
    {
        tipLabel.text = getHanzi(value);
    }

    /// <summary>
    /// Values above 10 become the numeral for 10 followed by the numeral for value % 10; for
    /// example, 13 gives getChineseNumberical(10) then getChineseNumberical(3). Values of 10 and
    /// below map directly.
    /// </summary>
    string getHanzi(int value)
    {
        string returnStr = "";
        if (value > 10)
        {
            returnStr = MyUtils.getChineseNumberical(10) + MyUtils.getChineseNumberical(value % 10);
        }
        else if (value == 10)
        {
            returnStr = MyUtils.getChineseNumberical(10);
        }
        else
        {
            returnStr = MyUtils.getChineseNumberical(value);
        }
        return returnStr;
    }

    public void Move1()
    {
        
    }
}
/// <summary>
/// A cabinet whose open state lives in PassThreeService.instance.data.isOpen_yigui; its entry
/// button is shown while the matching isGameOver_Yigijiemis flag is false.
/// </summary>
public class YiGuiModel_Pass3 : MonoBehaviour
{
    public GameObject openObj;
    public UIButton enterJiemiTCBt;

    public int index;

    /// <summary>
    /// Shows the open state passed in and sets the entry button from the shared data at that
    /// moment; within this class only init updates that button.
    /// </summary>
    public void init(bool _isOpen)
    {
        openObj.SetActive(_isOpen);
        checkStateForEnterJiemiTC();
    }

    public void buttonClick_enterjiemiTC()
    {
        PassThreeService.instance.enterYiguiJiemiTC(index);
    }

    void checkStateForEnterJiemiTC()
    {
        enterJiemiTCBt.gameObject.SetActive(!PassThreeService.instance.data.isGameOver_Yigijiemis[index]);
    }

    /// <summary>
    /// 打开储物柜
    /// </summary>
    public void buttonClick_open()
    {
        // Writes the shared flag before asking the service to check this cabinet, so
        // checkYiguiState sees it open.
        PassThreeService.instance.data.isOpen_yigui[index] = true;
        openObj.SetActive(true);
        PassThreeService.instance.checkYiguiState(index);
    }
    /// <summary>
    /// 关闭储物柜
    /// </summary>
    public void buttonClick_close()
    {
        // Closing writes the flag and hides the object without any service check.
        PassThreeService.instance.data.isOpen_yigui[index] = false;
        openObj.SetActive(false);
    }
}
