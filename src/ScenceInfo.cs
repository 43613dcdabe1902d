/*
 * Names a bundle file (groundName) and a prefab inside it (objName) for
 * AssetBundleManager.LoadAssetBuild, plus an IsDestory flag.
 */
using UnityEngine;

public class ScenceInfo
{
    public string groundName;
    public string objName;
    public bool IsDestory;

    public ScenceInfo(string groundName, string objName, bool isDestory)
    {
        this.groundName = groundName;
        this.objName = objName;
        this.IsDestory = isDestory;
    }
}

public class ScenceDataPath
{
    /// <summary>
    /// All four presets share one bundle path and differ only in the prefab name.
    /// </summary>
    public static ScenceInfo pass001 = new ScenceInfo("assetbundle/example.ogg", "pass001", true);
    public static ScenceInfo pass002 = new ScenceInfo("assetbundle/example.ogg", "pass002", true);
    public static ScenceInfo pass003 = new ScenceInfo("assetbundle/example.ogg", "pass003", true);
    public static ScenceInfo pass004 = new ScenceInfo("assetbundle/example.ogg", "pass004", true);
}
