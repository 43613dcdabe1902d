/*
 * Two public methods set the shared GameConfig.instance.isLocalLevelTest flag to true and to
 * false.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Excel;

public class Test : MonoBehaviour
{
    public void ceshiOpen()
    { 
        GameConfig.instance.isLocalLevelTest = true;
    }

    public void ceshiClose()
    {
        GameConfig.instance.isLocalLevelTest = false;
    }
}
