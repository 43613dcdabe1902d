/*
 * Keeps its GameObject across scene loads and forwards application pause, resume and quit to the
 * Umeng analytics SDK, so session timing follows the app's lifecycle.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }
    void OnApplicationPause(bool isPause)
    {
        // A true isPause reports a pause; false, sent when the app returns, reports a resume.
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
