/*
 * Sets this character's scene objects from Pass4Data. Init shows mainObj according to
 * _is_think2over and activates exactly one of standObj or converselyObj, chosen by
 * isOrderMandarin. A click opens TheLadyPanel only while prop 405 has not been picked up.
 */
using DG.Tweening;
using Excel;
using UnityEngine;
using UnityEngine.UI;

// 大女孩
public class TheLadyService : MonoBehaviour
{
    public GameObject mainObj;
    public GameObject standObj;
    public GameObject converselyObj;
    #region song
    public void Init(){
        ShowObj(Pass4Service.instance.data._is_think2over);
        ShowBodyState();
    }
    
    
    public void ClickTheLady(){
        if(Pass4Service.instance.data.propHadPickupDic[405] == false){
            Pass4Service.instance.GetTheLadyPanel().OpenShow();
        }
        else
        {
            if(Pass4Service.instance.data._is_chat2over == false && Pass4Service.instance.data.isMilordGetDeadPaper == true){
            }
        }

    }
    public void ShowBodyState(){
        standObj.SetActive(Pass4Service.instance.data.isOrderMandarin == false);
        converselyObj.SetActive(Pass4Service.instance.data.isOrderMandarin == true);
    }
    public void ShowObj(bool isShow){
        mainObj.SetActive(isShow);
    }
    #endregion




}
