/*
 * Handles a bed window with two pillow buttons that rotate. Each click is allowed only after
 * use704 is set, and it cycles that pillow's index 1→2→3→4→1 in the shared PassSevenData.ztIndex.
 * The puzzle is solved when the indices read 4 and 2: isBed is set, both buttons are disabled, a
 * success sound plays, and the first pillow slides left through the service's zCService. OpenInit
 * fetches the service and data once, and init redraws either from isBed or from the stored
 * indices.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

/******床/******/
public class Pass7Bed : ViewWindowService
{
    PassSevenService service;
    PassSevenData data;
    /// <summary>
    /// Neither z_index0 nor z_index1 is read by the code here.
    /// </summary>
    public int z_index0;

    /// <summary>
    /// 两个正头
    /// </summary>
    public UIButton[] zhengtou = new UIButton[2];

    /// <summary>
    /// 两个正头的图片索引
    /// </summary>
    public int z_index1 = 1;


    protected override void OpenInit()
    {
        base.OpenInit();
        if (service == null)
        {
            service = PassSevenService.instance;
            data = service.data;
        }

        init();
    }


    private void init()
    {
        // The solved layout is fixed: sprites 4 and 2, with the first pillow at x -237.8, where
        // the solve animation leaves it.
        if (data.isBed)
        {
            zhengtou[0].enabled = false;
            zhengtou[1].enabled = false;

            zhengtou[0].normalSprite = "zhentou_4";
            zhengtou[1].normalSprite = "zhentou_2";

            zhengtou[0].transform.localPosition = new Vector3(-237.8f, -56.6f, 0f);
        }
        else
        {
            zhengtou[0].enabled = true;
            zhengtou[1].enabled = true;

            // resetData fills ztIndex with zeros, so before any click the sprite name is
            // "zhentou_0".
            zhengtou[0].normalSprite = "zhentou_" + data.ztIndex[0].ToString();
            zhengtou[1].normalSprite = "zhentou_" + data.ztIndex[1].ToString();

            zhengtou[0].transform.localPosition = new Vector3(-147f, -56.6f, 0f);
        }
        }

    #region 正头转动
    public void Click_zt(int i)
    {
        if (data.use704)
        {
            // Wraps after 4; for example, 4 becomes 5 and is reset to 1.
            data.ztIndex[i]++;
            if (data.ztIndex[i] > 4)
            {
                data.ztIndex[i] = 1;
            }

            zhengtou[i].normalSprite = "zhentou_" + data.ztIndex[i].ToString();

            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_chantu, false, 1f);

            CheckOver();
        }
    }

    private void CheckOver()
    {
        // Checked after every click. For example, indices 4 and 2 solve the puzzle; any other pair
        // does nothing.
        if (data.ztIndex[0] == 4 && data.ztIndex[1] == 2)
        {
            zhengtou[0].enabled = false;
            zhengtou[1].enabled = false;

            data.isBed = true;

            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess, false, 1f);

            // The slide is the second callback passed to PlayShow, so it runs only when PlayShow
            // invokes it.
            service.zCService.PlayShow(null, () =>
            {
                zhengtou[0].transform.DOLocalMoveX(-237.8f, 1f);
            });
        }
    }
    #endregion

    public override void ChangeView_close()
    {
        // init_bed on the service runs before the base close.
        if (service != null)
        {
            service.init_bed();
        }

        base.ChangeView_close();
    }

}
