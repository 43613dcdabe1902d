/*
 * Loads a named scene in the background and shows a smoothed progress bar for it, holding the
 * scene back until SetTrue is called. OpenShow starts a coroutine that begins the load with
 * activation disabled. Update then moves the slider each frame toward the load progress, and on to
 * full once loading has reached its hold point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProgressService : MonoBehaviour
{
    public GameObject mainObj;
    public UISlider progressSlider;
    AsyncOperation async;
    /// <summary>
    /// Displayed progress, which trails the real load progress and rises by at most 0.5 per second.
    /// </summary>
    float value = 0;
    private bool isStartLoad;

    public void OpenShow(string sceneName)
    {
        progressSlider.value = 0;
        StartCoroutine(LoadAsyneScene(sceneName));
    }
    /// <summary>
    /// 异步场景加载
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadAsyneScene(string sceneName)
    {
        Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();
        async = SceneManager.LoadSceneAsync(sceneName);
        // Set only after async is assigned, so Update never reads a null operation.
        isStartLoad = true;
        //禁止当前场景加载完自动跳转场景。
        async.allowSceneActivation = false;
        // While activation is held, Unity stops progress at 0.9, so this wait lasts until SetTrue.
        yield return async;
    }

    void Update()
    {
        if (isStartLoad)
        {
            if (value < async.progress)
            {
                // At deltaTime*0.5 per frame the bar needs at least 1.8 s to reach 0.9 and 2 s to
                // reach 1.
                value += Time.deltaTime * 0.5f;
            }
            else if (async.isDone || async.progress >= 0.9f)
            {
                // Once the load reaches its 0.9 hold point, the bar keeps climbing toward 1 even
                // though the scene is still waiting.
                if(value < 1f){
                    value += Time.deltaTime * 0.5f;
                }
            }
            progressSlider.value = value;
        }
    }

    public void SetTrue()
    {
        // Uses async, so it may only be called after OpenShow's coroutine has started the load.
        async.allowSceneActivation = true;
    }
}
