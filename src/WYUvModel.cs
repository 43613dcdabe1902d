using System;
using UnityEngine.Events;

/// <summary>
/// One frame-sheet animation of WYUvPlay: frames beginFrame..endFrame every speed seconds, played
/// as playType says. The isExpand part adds a start/stop frame, a delay before the first run, a
/// pause between runs and the end events; a value is fixed or random between min and max as its
/// PlayState says.
/// </summary>
[Serializable]
public class WYUvModel
{
    public int beginFrame;
    public int endFrame;
    public float speed;
    public WYUvPlay.PlayType playType;
    public WYUvPlay.PlayPattern playPatter;
    public int[] settingFrame;

    public WYUvPlay.PlayState counts_playerState;
    public int playeCount, minPlayeCount, maxPlayeCount;
    public WYUvPlay.PlayState counts_playerState_pingpang;
    public int playeCount_pingpang, minPlayeCount_pingpang, maxPlayeCount_pingpang;

    public bool isExpand;
    public bool isAwakeRunShow;
    public int beginShowFrame;
    public bool isStopRunShow;
    public int endShowFrame;

    public bool isDealy;
    public WYUvPlay.PlayState dealy_playerState;
    public float dealyTime, minDealyTime, maxDealyTime;

    public bool isJiangePlay;
    public WYUvPlay.PlayState jiange_playerState;
    public float jiangeTime, minJiangeTime, maxJiangeTime;

    public bool isEvent;
    public UnityEvent allEndHander = new UnityEvent();
    public UnityEvent countEndHander = new UnityEvent();
    public WYUvModel allEndPlayNextAnimation;
}
