/*
 * Sets the target frame rate on startup: frame by default, or frame_iphoneXR on an iPhone XR
 * outside the editor.
 */
using UnityEngine;

public class FrameMgr : MonoBehaviour
{
    public int frame = 40;
    public int frame_iphoneXR = 55;
    void Awake()
    {
        if (MyUtils.IsiOS && !MyUtils.IsEditor)
        {
            if (DeviceInfo.IS_iphoneXR())
            {
                frame = frame_iphoneXR;
            }
        }
        Application.targetFrameRate = frame;
    }
}
