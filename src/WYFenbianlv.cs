/*
 * Fits orthographic cameras to the screen's aspect ratio against a design resolution. It
 * publishes, through the static instance, the scale factor and edge offsets that WYFenbianlvObj
 * uses to re-anchor objects. A wider screen keeps the design width and crops height; a narrower
 * one keeps the height and exposes less width. Awake must run before any object reads instance.
 */
using UnityEngine;

public class WYFenbianlv : MonoBehaviour
{
    public Camera[] cameras;

    public float defaultWidth = 1024;
    public float defaultHeight = 540;
    [HideInInspector]
    public bool isdefaultSceen;

    [HideInInspector]
    public float defaultBizhi = 1f;
    /// <summary>
    /// Half the design height; Awake overwrites the Inspector value.
    /// </summary>
    [HideInInspector]
    public float cameraSize = 270;
    [HideInInspector]
    public float scaleBili = 1f;//屏幕缩放比例
    [HideInInspector]
    public float screenBili = 1; //屏幕分辨率

    [HideInInspector]
    public float topCenter = 1f;//偏离中心距离
    [HideInInspector]
    public float bottomCenter = 1f;
    [HideInInspector]
    public float leftCenter = 1f;
    [HideInInspector]
    public float rightCenter = 1f;

    public static WYFenbianlv instance;


    void Awake()
    {
        Localization.language = "English";
        instance = this;
        bool isNeedAdjustScaled = false;
        defaultBizhi = defaultWidth / defaultHeight;
        cameraSize = defaultHeight / 2;
        screenBili = Screen.width * 1.0f / Screen.height;
        float co = Screen.height * defaultWidth;
        float con = Screen.width * defaultHeight;

        // Aspects within 0.001 count as the design aspect, and WYFenbianlvObjCustom and
        // WYFenbianlvObjThreeSet then do nothing.
        if (Mathf.Abs(defaultBizhi - screenBili) < 0.001f)
        {
            isdefaultSceen = true;
        }
        else
        {
            isdefaultSceen = false;
        }
        scaleBili = 1;


        float cameraSize_;

        if (screenBili > defaultBizhi + 0.001f)
        {
            isNeedAdjustScaled = false;
            // co/con equals design aspect over screen aspect. With 1024×540 on a 2400×1080 screen,
            // that is 0.853, so the camera size drops from 270 to about 230.4 and the design width
            // fills the screen.
            cameraSize_ = cameraSize * co / con;
            scaleBili = co / con;
        }
        else
        {
            isNeedAdjustScaled = true;
            cameraSize_ = cameraSize;
            // With 1024×540 on a 1024×768 screen, con/co is 0.703. The camera height is kept, so
            // the visible width shrinks instead.
            scaleBili = con / co;
        }
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].orthographicSize = cameraSize_;
        }
        if (isNeedAdjustScaled)
        {
            topCenter = 0f;
            bottomCenter = 0f;
            // Edge shift for the narrower case: (0.703-1)×270×1.896 ≈ -152, the difference between
            // the design half-width of 512 and the visible half-width of 360.
            rightCenter = (scaleBili - 1f) * cameraSize * defaultBizhi;
            leftCenter = (1f - scaleBili) * cameraSize * defaultBizhi;
        }
        else
        {
            // In the wider case the top and bottom edges move inward by the change in camera size,
            // for example 270 - 230.4 = 39.6.
            topCenter = cameraSize - cameraSize_;
            bottomCenter = cameraSize_ - cameraSize;
            rightCenter = 0;
            leftCenter = 0;
        }
    }

}
