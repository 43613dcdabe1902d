/*
 * Loads a prefab from an asset bundle in StreamingAssets, places it under the scene object named
 * Pass and keeps it in StaticObj. Before that it loads every bundle the prefab's bundle depends
 * on, as listed in the root manifest. LoadAssetBuild is a coroutine and must be run with
 * StartCoroutine. Instance is only set once Awake has run.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Networking;
public class AssetBundleManager : MonoBehaviour
{

    public static AssetBundleManager Instance;
    public static GameObject StaticObj;

    private AssetBundleManager()
    {

    }

    void Awake()
    {
        Instance = this;
    }

    public IEnumerator LoadAssetBuild(ScenceInfo scenceInfo, Action CallBack = null)
    {

        // The root bundle, named after the build folder, holds the manifest that lists each
        // bundle's dependencies.
        AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/StreamingAssets");
        AssetBundleManifest abmanifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        string[] dps = abmanifest.GetAllDependencies(scenceInfo.groundName);

        for (int i = 0; i < dps.Length; i++)
        {
            // Dependencies are loaded one at a time, with a frame between each.
            AssetBundleCreateRequest AByinai = AssetBundle.LoadFromFileAsync(Application.streamingAssetsPath + "/" + dps[i]);
            yield return AByinai;
            AssetBundle bundle = AByinai.assetBundle;
            yield return new WaitForEndOfFrame();
        }

        // The main bundle is read as bytes through a web request and then loaded from memory.
        UnityWebRequest request = UnityWebRequest.Get(Application.streamingAssetsPath + "/" + scenceInfo.groundName);
        yield return request.SendWebRequest();
        AssetBundle asset = AssetBundle.LoadFromMemory(request.downloadHandler.data);
        GameObject asyn = asset.LoadAsset<GameObject>(scenceInfo.objName);
        StaticObj = (GameObject)GameObject.Instantiate(asyn);
        // Find needs an active object named Pass in the scene.
        StaticObj.transform.SetParent(GameObject.Find("Pass").transform);
        // Renaming drops the "(Clone)" suffix that Instantiate adds.
        StaticObj.name = scenceInfo.objName;
        // SetParent keeps the world scale by changing the local scale, so the scale is reset to
        // one afterwards.
        StaticObj.transform.localScale = Vector3.one;
        // The callback runs after the object exists and before the bundles are unloaded.
        if (CallBack != null)
            CallBack();

        // Unload(false) frees the bundle data but keeps the objects already loaded from it.
        asset.Unload(false);
        assetBundle.Unload(false);
    }
}
