/*
 * Holds inspector-set build and server settings and exposes them through a static instance that
 * Awake assigns, so it stays null until this component has awakened.
 */
using UnityEngine;

public class WConfig : MonoBehaviour
{
    //---热更后台设置---
    public static WConfig instance;
    //是否热更
    public bool isAssetBundle_hall = true;
    public bool isAssetBundle_game = true;
    /// <summary>
    /// 根包名
    /// </summary>
    public string backName;
    public string version;
    public string platformId;
    public string channel;
    public string dataServiceUrl;
    public void Awake()
    {
        instance = this;
    }
}
