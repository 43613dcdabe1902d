/*
 * Calls showopen on the _Jinhe2Service view and hides its controller's _fumo object.
 */
using UnityEngine;

public class FumoaniService : MonoBehaviour
{
    public void OpenJinhe2()
    {
        Pass6_NewService.instance._Jinhe2Service.showopen();
        Pass6_NewService.instance._Jinhe2Service._ganmecontrol._fumo.SetActive(false);
    }

}
