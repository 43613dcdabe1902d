/*
 * Holds global settings (version, level-test and Taptap flags) on one persistent object reached
 * through the static instance.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour
{
    public static GameConfig instance;
    public string version = "1.0.0";
    [Header("本地测试指定关卡用的")]
    public bool isLocalLevelTest;///标记是否运行时不用等级解锁条件
    [Header("是否是Taptap上的版本")]
    public bool isTaptapTest;
    public int maxLevel_InTaptap = 5;
    private void Awake()
    {
        // The first instance becomes the shared one; later copies still survive scene loads but
        // are not reachable through instance.
        if (instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(this);
        // Unity logging is on only if isLocalLevelTest is already set when Awake runs.
        Debug.unityLogger.logEnabled = isLocalLevelTest;
    }
}
