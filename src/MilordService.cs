/*
 * Drives the milord character from story flags in Pass4Data. Init shows the mandarin and sets the
 * hand objects. A click acts on the first unmet step: a static think image before writing, a
 * dynamic think tied to unityEvent2 before _is_think2over, nothing before _is_chat1over, then
 * taking the item deadPaperId, and a think tied to unityEvent once _is_chat2over is set. Once the
 * mandarin order is solved, clicks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MilordService : MonoBehaviour
{
    public GameObject mainObj;
    public GameObject hand_normalObj;
    public GameObject hand_takeObj;
    public GameObject mandarinObj;
    /// <summary>
    /// Inventory id of the item the milord accepts.
    /// </summary>
    public int deadPaperId=405;

    public NGUIAtlas atlas;
    public string spriteName;
    public TishiAnimation_Think tishiAnimation_Milord;
    public string[] milordThinkStr;

    /// <summary>
    /// Passed to the think animation for index 0; unityEvent2 is used for index 1.
    /// </summary>
    public UnityEngine.Events.UnityEvent unityEvent;
    public UnityEngine.Events.UnityEvent unityEvent2;

    public void Init()
    {
        ShowMandarin();
        ChangeHandState();
    }

    public void ClickMilord()
    {
        if(Pass4Service.instance.data.isOrderMandarin)
        {
            return;
        }

        if(!Pass4Service.instance.data.isWritten)
        {
            TishiThink_Milord(false,0,atlas,spriteName);
        }
        else if(!Pass4Service.instance.data._is_think2over)
        {
            TishiThink_Milord(true,1);
        }
        else if(!Pass4Service.instance.data._is_chat1over)
        {
            
        }
        else if(!Pass4Service.instance.data.isMilordGetDeadPaper)
        {
            InventoryItem inventoryItem = InventoryManager.instance.curChooseItem;
            // The null test comes first, so a missing selection never reaches the id comparison.
            if (inventoryItem == null || InventoryManager.instance.inventoryItemList.Count == 0 || inventoryItem.Inventory.Id != deadPaperId)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError,true,1);
            }
            else
            {
                if (inventoryItem.Inventory.Id == deadPaperId)
                {
                    Pass4Service.instance.data.isMilordGetDeadPaper = true;
                    // The hand switches to the holding state before the item leaves the inventory
                    // and the saved propList.
                    ChangeHandState();
                    InventoryManager.instance.RemoveInventoryItem(inventoryItem);
                    Pass4Service.instance.data.propList.Remove(inventoryItem.Inventory.Id);
                    GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError,true,1);
                }
            }
        }
        else if(Pass4Service.instance.data._is_chat2over)
        {
            TishiThink_Milord(true,0);
        }
    }

    public void TishiThink_Milord(bool isDynamic,int index,NGUIAtlas _atlas=null, string _spriteName = null)
    {
        if(!isDynamic)
        {
            tishiAnimation_Milord.init(_atlas,_spriteName);
        }
        else
        {
            // Index values other than 0 and 1 show nothing.
            if (index == 0)
            {
                tishiAnimation_Milord.init(true,unityEvent);
            }

            if (index == 1)
            {
                tishiAnimation_Milord.init(true,unityEvent2);
            }
        }
    }

    public void ClickThink()
    {
        Pass4Service.instance.GetMilordThinkPanel().OpenShow();
    }

    public  void ClickThinl2()
    {
        Pass4Service.instance._Think2Service.OpenShow();
    }
    public void ShowMandarin()
    {
        mandarinObj.SetActive(Pass4Service.instance.data.isOrderMandarin);
        if(Pass4Service.instance.data.isOrderMandarin)
        {
            // Once the order is solved, the mandarin slides to local y 150 over 1 s. Otherwise it
            // is parked at y 350 with z set to 0.
            mandarinObj.transform.DOLocalMoveY(150,1);
        }
        else
        {
            mandarinObj.transform.localPosition=new Vector3(mandarinObj.transform.localPosition.x,350,0);
        }
        if(tishiAnimation_Milord!=null)
        {
            tishiAnimation_Milord.closeTishi();
        }
        // These hand states follow _is_think2over, while ChangeHandState follows
        // isMilordGetDeadPaper. Init calls ChangeHandState last, so its state is the one left
        // showing.
        hand_normalObj.SetActive(Pass4Service.instance.data._is_think2over);
        hand_takeObj.SetActive(!Pass4Service.instance.data._is_think2over);
    }

    private void ChangeHandState()
    {
        // The holding hand shows only after the dead paper has been handed over.
        hand_normalObj.SetActive(!Pass4Service.instance.data.isMilordGetDeadPaper);
        hand_takeObj.SetActive(Pass4Service.instance.data.isMilordGetDeadPaper);
    }
}
