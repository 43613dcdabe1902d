/*
 * Decides at startup whether the game may go ahead or must ask the player to update. CheckVersion
 * stores a start callback. Unless local runs are allowed, it checks connectivity and then runs a
 * coroutine that downloads a JSON manifest. The coroutine picks the debug or release section and
 * the android or ios entry, then compares that version with GameConfig.instance.version. Depending
 * on the result it either hides the prompt window and runs the callback, or shows a message
 * through ShowTishi, sometimes with an update button. That button sends the stored download url to
 * a Java AppManager object, which is looked up once through the current Unity activity and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckApp : MonoBehaviour
{
    /// <summary>
    /// Selects which top-level manifest section, debug or release, is read, and whether showing the
    /// update button also depends on isAllowDebugUpdate.
    /// </summary>
    public VersionType type;
    public bool isAllowDebugUpdate;  //是否允许debug的更新
    public bool isAllowLocalRun;     //是否允许游戏运行时版本> 线上版本
    private bool isGetVersionInfoSuc = false;
    private bool isPass = false;
    public GameObject mainObj;
    public GameObject updateBtObj;
    public UILabel tishiLabel;
    /// <summary>
    /// Saved by CheckVersion and run only when the check lets the game start.
    /// </summary>
    private Action startAction;

    private AndroidJavaObject appManager;
    private AndroidJavaObject activity;
    public string CheckUrl= "https://updates.example/game/update.json";
    /// <summary>
    /// Filled from the manifest by CheckVersionOnLine; stays empty until a manifest with a download
    /// entry has been read, and is what the update button sends.
    /// </summary>
    private string downUrl = "";

    public enum VersionType
    {
        Debug,
        Release,
    }
    public void Awake()
    {
        // Done in Awake so the Java manager is set up before any update request can be made.
        InitAPPManager();
    }
    public void CheckVersion(Action _startAction)
    {
        startAction = _startAction;
        // With local runs allowed the callback runs at once and no network check or download
        // happens; if the callback is null here, nothing further runs at all.
        if (isAllowLocalRun)
        {
            if (startAction != null)
            {
                startAction();
                return;
            }
        }
        else
        {
            CheckNetState();
        }
    }
    private void OnConnectedToServer()
    {
        Debug.Log("链接到服务器");
    }
    IEnumerator CheckVersionOnLine()
    {
        isGetVersionInfoSuc = false;
        WWW www = new WWW(CheckUrl);
        yield return www;
        // An empty or whitespace-only response counts as no update info and ends the check here.
        if (www.text == "" || www.text.Trim() == "")
        {
            isGetVersionInfoSuc = false;
            ShowTishi("未获取到更新信息");
        }
        else
        {
            isGetVersionInfoSuc = true;
            // Manifest shape read below: top-level keys debug and release, each holding android
            // and ios objects with version and downUrl strings.
            IDictionary map = MiniJSON.Json.Deserialize(www.text) as IDictionary;
            IDictionary _govInfo;
            if (type == VersionType.Debug)
            {
                _govInfo = WYDataConversion.dictionaryTodictionary(map, "debug");
            }
            else
            {
                _govInfo = WYDataConversion.dictionaryTodictionary(map, "release");
            }
            string _version = "";
            IDictionary _typeDic;
            // On a platform that is neither Android nor iOS, _version stays empty, so the check
            // ends with the no-version message.
            if (MyUtils.IsAndroid)
            {
                _typeDic = WYDataConversion.dictionaryTodictionary(_govInfo, "android");
                _version = WYDataConversion.dictionaryToString(_typeDic, "version");
                downUrl = WYDataConversion.dictionaryToString(_typeDic, "downUrl");
            }
            else if (MyUtils.IsiOS)
            {
                _typeDic = WYDataConversion.dictionaryTodictionary(_govInfo, "ios");
                _version = WYDataConversion.dictionaryToString(_typeDic, "version");
                downUrl = WYDataConversion.dictionaryToString(_typeDic, "downUrl");
            }

            if (_version == "")
            {
                ShowTishi("未获取到版本信息");
            }
            else
            {
                int compareRes = CompareVersion(GameConfig.instance.version, _version);
                switch (compareRes)
                {
                    // A result of 0 hides the window and hands control to the callback stored by
                    // CheckVersion.
                    case 0:
                        //本地版本相同则继续
                        mainObj.SetActive(false);
                        if (startAction != null)
                        {
                            startAction();
                        }
                        break;
                    case 1:
                        //本地版本大与线上版本
                        ShowTishi("与线上版本不符");
                        break;
                    case -1:
                        //本地版本小于线上版本
                        mainObj.SetActive(true);
                        // Debug builds show the update button only when isAllowDebugUpdate is set;
                        // otherwise only a message appears. Release builds always offer the
                        // button.
                        if (type == VersionType.Debug)
                        {
                            if (isAllowDebugUpdate)
                            {
                                // ShowTishi hides the update button, so the button is switched on
                                // only after it; swapping these two calls would leave it hidden.
                                ShowTishi("有新版本，请更新");
                                updateBtObj.SetActive(true);
                            }
                            else
                            {
                                ShowTishi("新版本体验已结束");
                            }
                        }
                        else
                        {
                            ShowTishi("船新版本，请更新");
                            updateBtObj.SetActive(true);
                        }
                        break;
                }
            }
        }
    }
    public void ButtonClick_UpdataVersion()
    {
        // Sends whatever downUrl the last manifest read left, which is empty if none was read.
        UpdateApp(downUrl);
    }

    public void Btn_CLoseWindow()
    {
        mainObj.SetActive(false);
    }
    void ShowTishi(string _info)
    {
        tishiLabel.text = _info;
        mainObj.SetActive(true);
        updateBtObj.SetActive(false);
    }
    /// <summary>
    /// 比对版本
    /// </summary>
    /// <param name="now"></param>
    /// <param name="taget"></param>
    /// <returns>0相等，1：now大于taget， -1：now小于taget</returns>
    int CompareVersion(string now, string taget)
    {
        int _now = 0;
        int _taget = 0;
        int[] _nowNums = WYDataConversion.stringToIntArr(now, '.');
        int[] _targetNums = WYDataConversion.stringToIntArr(taget, '.');
        // Each dot-separated part is folded in base 10 before comparing, so "1.0.1" becomes
        // ((1*10)+0)*10+1 = 101 and "1.0.2" becomes 102.
        for (int i = 0; i < _nowNums.Length; i++)
        {
            _now *= 10;
            _now += _nowNums[i];
        }
        for (int i = 0; i < _targetNums.Length; i++)
        {
            _taget *= 10;
            _taget += _targetNums[i];
        }
        if (_now > _taget)
        {
            return 0;
        }
        if(_now == _taget)
        {
            return 0;
        }
        else if(_now > _taget)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    #region Android更新App

    void InitAPPManager()
    {
        // The editor skips the Java bridge setup entirely.
        if (MyUtils.IsEditor)
            return;
        if (appManager == null)
        {
            appManager = GetAppManager();
        }
        // activity is filled by GetAppManager on its first run, so it is read here only after that
        // call.
        appManager.Call("InitAppManager", activity);
    }
    public void UpdateApp(string url)
    {
        if (appManager == null)
        {
            appManager = GetAppManager();
        }
        // updateApplicationResult is named only by this string, so renaming that method must be
        // matched here.
        appManager.Call("updateApplication", gameObject.name, "updateApplicationResult", url);
    }

    AndroidJavaObject GetAppManager()
    {
        // Both the activity and the manager are looked up once and then reused from the fields.
        if (appManager != null) return appManager;
        if (activity == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        AndroidJavaClass jp = new AndroidJavaClass("com.tornelor.updategame.AppManager");
        appManager = jp.CallStatic<AndroidJavaObject>("getAppManager");
        return appManager;
    }

    private void updateApplicationResult(string content)
    {
        Debug.Log("下载失败回调提示");
    }

    private void CheckNetState()
    {
        switch (Application.internetReachability)
        {
            // Carrier data and local-network connections both start the manifest download; with no
            // connection only a message is shown and the callback never runs.
            case NetworkReachability.NotReachable:
                Debug.Log("aaa");
                ShowTishi("无网络，请开启网络后重新启动游戏。");
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:

                StartCoroutine(CheckVersionOnLine());
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                StartCoroutine(CheckVersionOnLine());
                break;
        }
    }
    #endregion
}
