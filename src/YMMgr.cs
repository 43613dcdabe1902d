/*
 * Wrapper around the Umeng analytics and game-analytics calls, reached through the static
 * instance. Start registers the app with appKey and the channel at nowChannelIndex, then opens the
 * "MainView" level. The other methods pass events, levels, payments, bonuses, sign-ins and item
 * use straight to the SDK.
 */
using System.Collections.Generic;
using UnityEngine;

public class YMMgr : MonoBehaviour
{
    public static YMMgr instance;
    public string appKey = "YOUR_UMENG_APP_KEY";
    public string appKey_iphone = "YOUR_UMENG_IOS_APP_KEY"; //iphone上新建的应用key
    public string[] channelId = { "umeng" };
    /// <summary>
    /// Index into channelId; it must lie within the array, or the lookup in Start throws.
    /// </summary>
    public int nowChannelIndex;

    public void Awake()
    {
        // The first instance becomes the shared one; later copies leave instance unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Start()
    {
        // Every Awake in a scene runs before any Start, so instance is already set when other
        // scripts use it from their Start.
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKey, channelId[nowChannelIndex]);
        UMStartLevel("MainView");
    }

    public void UMStartLevel(string levelName)
    {
        Umeng.GA.StartLevel(levelName);
    }

    public void UMFinishLevel(string levelName)
    {
        Umeng.GA.FinishLevel(levelName);
    }

    public void UMPay(int cash, int coin)
    {
        // Every payment and bonus is recorded against the fixed Source10.
        Umeng.GA.Pay(cash, Umeng.GA.PaySource.Source10, coin);
    }

    public void UMBonus(int coin)
    {
        Umeng.GA.Bonus(coin, Umeng.GA.BonusSource.Source10);
    }

    public void UMEvent(string eventId)
    {
        Umeng.Analytics.Event(eventId);
    }

    public void UMEvent(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }

    public void UMEvent(string eventId, Dictionary<string, string> dic)
    {
        Umeng.Analytics.Event(eventId, dic);
    }

    public void Login(string userId)
    {
        Umeng.GA.ProfileSignIn(userId);
    }

    public void Use(string item, int amount, double price)
    {
        Umeng.GA.Use(item, amount, price);
    }

    /// <summary>
    /// 应用退出的时候，开启日志上传
    /// </summary>
    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
