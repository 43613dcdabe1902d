/*
 * Drives a horizontal slider puzzle. The ray-button model forwards press, drag and release to this
 * service, which moves the model along x between two frame markers. On release it stores the
 * model's position as a 0-to-1 ratio in the shared pass data. A ratio near the solved value is
 * snapped onto it, which shuts off the model's input, and every release also asks the pass service
 * to refresh the scene. Reopening the view restores the model from the stored ratio.
 */
using UnityEngine;
using UnityEngine.UI;

//大少爷的字画相关
public class BighuaService_Bigboy : ViewWindowService
{
    public RayBtModel_BigboyMujia rayBtModel;//射线碰撞的model
    public Transform kuangTrans_left;//框的左边
    public Transform kuangTrans_right;//框的右边

    private PassFiveData data;//数据中心
    private bool isMoveEnd;//是否结束移动
    private Vector3 curPos;//当前的位置
    private Vector3 dragBeginPos;//开始拖动的位置
    private Vector3 dragChangePos;//拖动过程中的变化位置


    /// <summary>
    /// Order matters here: data must be fetched before checkMoveEnd reads it, and isMoveEnd must be
    /// set before the model decides whether to accept input. A puzzle that is already solved
    /// replays the success sound on every open.
    /// </summary>
    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassFiveService.instance.data;
        checkMoveEnd();
        setPos_kuang(true);
        rayBtModel.init(isMoveEnd,this);
    }


    public void clickBeginPos(Vector3 _touchPos)
    {
        dragBeginPos = _touchPos;
        curPos = rayBtModel.transform.localPosition;
    }

    /// <summary>
    /// Only the x part of the drag offset from the press point is applied, and then the result is
    /// clamped to the markers. A clamped position also resets y and z to 0.
    /// </summary>
    public void clickNowMovePos(Vector3 _touchPos)
    {
        dragChangePos = _touchPos - dragBeginPos;
        rayBtModel.transform.localPosition = curPos + new Vector3(dragChangePos.x, 0, 0);

        if (rayBtModel.transform.localPosition.x < kuangTrans_left.transform.localPosition.x)
        {
            rayBtModel.transform.localPosition = new Vector3(kuangTrans_left.transform.localPosition.x, 0, 0);
        }
        else if(rayBtModel.transform.localPosition.x > kuangTrans_right.transform.localPosition.x)
        {
            rayBtModel.transform.localPosition = new Vector3(kuangTrans_right.transform.localPosition.x, 0, 0);
        }
    }

    //点击结束
    public void exitClick()
    {
        // The ratio must be stored before checkMoveEnd compares it, and isMoveEnd must be set
        // before setRayModelState reads it.
        workoutHkPosBi();//计算比例
        checkMoveEnd();//移动结束

        setRayModelState();//设置射线碰撞状态
        updateChangjing();//更新场景
    }

    //移动过程中记录当前的比值
    private void workoutHkPosBi()
    {
        // Example: with the left marker at -200, the right at 200 and the model at 46, the ratio
        // is 246/400 = 0.615. That is inside the band, so the stored value becomes exactly the
        // solved constant, which lets checkMoveEnd use a plain equality test.
        float hkPosBi = (rayBtModel.transform.localPosition.x - kuangTrans_left.localPosition.x)/(kuangTrans_right.localPosition.x - kuangTrans_left.localPosition.x);
        if(hkPosBi >= 0.600f && hkPosBi <= 0.628f)
        {
            data.hkPosBi = 0.614f;
        }
        else
        {
            data.hkPosBi = hkPosBi;
        }
    }

    private void checkMoveEnd()
    {
        if(data.hkPosBi == PassFiveDictoryTable.EndValue_hkPosBi)
        {
            isMoveEnd = true;
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        }
        else
        {
            isMoveEnd = false;
        }
    }

    //移动结束或打开界面的时候，设置木框的位置
    private void setPos_kuang(bool _isInit = false)
    {
        if(data.hkPosBi == PassFiveDictoryTable.EndValue_hkPosBi)
        {
            rayBtModel.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (_isInit)
        {
            float posX = (kuangTrans_right.localPosition.x - kuangTrans_left.localPosition.x) * data.hkPosBi + kuangTrans_left.localPosition.x;
            rayBtModel.transform.localPosition = new Vector3(posX, 0, 0);

        }
    }

    //设置射线碰撞是否开启
    private void setRayModelState()
    {
        if (isMoveEnd)
        {
            rayBtModel.closeRayButton();
        }
    }

    //更新木架的场景表现
    private void updateChangjing()
    {
        PassFiveService.instance.setNewPos_guahua();
    }
}
