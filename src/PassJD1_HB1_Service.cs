/*
 * Pop-up with a figure that takes two props in order. Opening refreshes the chat, hides both
 * result images, stops pending coroutines, and shows _zhugan again if prop 1401 was already used.
 * A click with no prop, a wrong prop, or 1404 before 1401 only plays the chat, and only while the
 * level isn't over. Prop 1401 is consumed and shows _zhugan. Prop 1404 after it is consumed, ends
 * the level, swaps _zhugan for _shengzi and, after one second, runs the closing transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PassJD1_Data_New data_New
/// 紫穗槐服务脚本
/// </summary>
public class PassJD1_HB1_Service : ViewWindowService, IInit
{
    PassJD1_Data_New data_New;

    [Space(20)]
    public GameObject _zhugan, _shengzi;        //竹竿子上成果的图

    /// <summary>
    /// 开启数据初始化
    /// </summary>
    protected override void OpenInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        PassJD1_Service_New.instance._JD1_chatService.Init();

        First_GameInit();
        TwoInit();
    }

    /// <summary>
    /// 关闭预加载
    /// </summary>
    /// <param name="isReturnRoLastView"></param>
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        PassJD1_Service_New.instance._JD1_jfrService.FlashZhuGangan();
    }

    /// <summary>
    /// 一开始沟通
    /// </summary>
    public void First_GameInit()
    {
        _zhugan.SetActive(false);
        _shengzi.SetActive(false);

        // Also cancels a pending Yanshi, so reopening the window within its one-second delay drops
        // the closing transition.
        StopAllCoroutines();
    }

    /// <summary>
    /// 获取竹竿子后进行沟通
    /// </summary>
    public void TwoInit()
    {
        if (data_New._is_useitem1401)
        {
            _zhugan.SetActive(true);
        }
    }

    /// <summary>
    /// 点击剪发人进行沟通
    /// </summary>
    public void Btn_ClickJFR()
    {
        InventoryItem _curInvenIten = InventoryManager.instance.curChooseItem;
        if (_curInvenIten == null)
        {
            if (!data_New._isGameOver)
            {
                PassJD1_Service_New.instance._JD1_chatService.PlayChatForJFR();
            }
        }
        else
        {

            if (_curInvenIten.Inventory.Id == 1401)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1f);
                // A used prop leaves both the inventory and the saved _propList.
                InventoryManager.instance.RemoveInventoryItem(_curInvenIten);
                data_New._propList.Remove(_curInvenIten.Inventory.Id);

                data_New._is_useitem1401 = true;
                _zhugan.SetActive(true);
                PassJD1_Service_New.instance._JD1_chatService.PlayChatForJFR();
            }
            else if (_curInvenIten.Inventory.Id == 1404 && data_New._is_useitem1401)
            {
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_usePropError, true, 1f);
                InventoryManager.instance.RemoveInventoryItem(_curInvenIten);
                data_New._propList.Remove(_curInvenIten.Inventory.Id);

                data_New._isGameOver = true;
                _shengzi.SetActive(true);
                _zhugan.SetActive(false);
                StartCoroutine(Yanshi(1f));
            }
            else
            {
                if (!data_New._isGameOver)
                {
                    PassJD1_Service_New.instance._JD1_chatService.PlayChatForJFR();
                }
            }
        }
    }

    IEnumerator Yanshi(float _time)
    {
        yield return new WaitForSeconds(_time);
        // The first callback closes this window and plays the over animation; the second calls
        // OpenFLower on the hb3 service.
        PassJD1_Service_New.instance._zc.PlayShow(() =>
        {
            CloseShow();
            PassJD1_Service_New.instance.PlayoverAni();
        }, ()=> 
        {
            PassJD1_Service_New.instance._JD1_hb3Service.OpenFLower();
        }
        );
    }
}
