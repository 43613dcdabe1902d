/*
 * Plays a sprite-sheet animation on a UITexture by moving its uvRect over a grid of lie columns
 * and hang rows. playRun resets the state from a WYUvModel. Update then dispatches to a routine
 * per PlayType, which advances frame once every runModel.speed seconds through
 * setAnimationgUvRect. Expand options add a start delay, gaps between cycles, rest frames, and
 * callbacks: countEvent per cycle, and allEvent at the end, which can chain another model. rect's
 * size is set only in Start or setStop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WYUvPlay : MonoBehaviour
{
    #region 单帧动画

    /// <summary>
    /// Frame f maps to column f % lie and to row f / lie, counted from the top.
    /// </summary>
    [HideInInspector]
    public int lie;
    [HideInInspector]
    public int hang;

    [HideInInspector]
    public UITexture rawImage;
    [HideInInspector]
    public bool isAwake = true;
    [HideInInspector]
    public WYUvModel runModel;
    [HideInInspector]
    public List<WYUvModel> uvModel = new List<WYUvModel>();

    Rect rect;

    /// <summary>
    /// Time of the last step; delays and gaps are added to it to postpone the next step.
    /// </summary>
    float lastTime;
    bool isStop;//是否暂停run
    bool isPlay;//是否允许播放

    int frame;
    int inc = 1;

    /// <summary>
    /// Cycles remaining in the count modes.
    /// </summary>
    int nowCount;
    /// <summary>
    /// 0 while moving forward, 0.5 after endFrame while moving back; together with beginFrame it
    /// marks a completed round trip.
    /// </summary>
    float pingpangFlage;
    void Start()
    {
        if (rawImage == null)
        {
            return;
        }
        // For example, lie 4 and hang 2 give cells 0.25 wide and 0.5 high.
        rect.width = 1f / lie;
        rect.height = 1f / hang;
        if (isAwake)
        {
            playRun(runModel);
        }
    }

    /// <summary>
    /// 将行走序列停止并且设置某一帧动作
    /// </summary>
    public void setStop(int i)
    {
        isPlay = false;
        rect.width = 1f / lie;
        rect.height = 1f / hang;
        setAnimationgUvRect(i);
    }
    public void playRun()
    {
        playRun(runModel);
    }

    public void playRun(WYUvModel fRunModel)
    {
        if (rawImage == null)
        {
            return;
        }
        if (fRunModel == null)
        {
            return;
        }
        runModel = fRunModel;
        isPlay = false;
        isStop = false;
        inc = 1;
        lastTime = Time.time;
        frame = runModel.beginFrame;
        pingpangFlage = 0;
        if (runModel.playType == PlayType.Counts)
        {
            if (runModel.counts_playerState == PlayState.Fixed)
            {
                nowCount = runModel.playeCount;
            }
            else
            {
                // Integer Random.Range excludes the maximum, so 2 and 5 give 2 to 4 cycles.
                nowCount = UnityEngine.Random.Range(runModel.minPlayeCount, runModel.maxPlayeCount);
            }
        }
        else if (runModel.playType == PlayType.PingpangCounts)
        {
            if (runModel.counts_playerState_pingpang == PlayState.Fixed)
            {
                nowCount = runModel.playeCount_pingpang;
            }
            else
            {
                nowCount = UnityEngine.Random.Range(runModel.minPlayeCount_pingpang, runModel.maxPlayeCount_pingpang);
            }
        }
        if (runModel.isExpand)
        {
            if (runModel.isAwakeRunShow)
            {
                setAnimationgUvRect(runModel.beginShowFrame);
            }
            else
            {
                // Index lie*hang maps to column 0 and row -1, giving y = -1/hang, a cell just
                // below the sheet.
                setAnimationgUvRect(lie * hang);
            }
            if (runModel.isDealy)
            {
                // Added after lastTime is set to now, so the first step waits speed plus the
                // delay.
                lastTime += getDealyTime();
            }
        }
        isPlay = true;
    }

    void Update()
    {
        if (isPlay == false)
        {
            return;
        }
        if (runModel.playType == PlayType.Once)
        {
            runOnce();
        }
        else if (runModel.playType == PlayType.Loop)
        {
            runLoop();
        }
        else if (runModel.playType == PlayType.Pingpang)
        {
            runPingpang();
        }
        else if (runModel.playType == PlayType.Counts)
        {
            runCounts();
        }
        else if (runModel.playType == PlayType.PingpangCounts)
        {
            runPingpangCounts();
        }
    }
    void runPingpangCounts()
    {
        // isStop blocks the count modes until playRun is called again.
        if (isStop == false && Time.time > lastTime + runModel.speed)
        {
            lastTime = Time.time;
            // With begin 0 and end 3, the frames shown are 0,1,2,3,2,1. On the next tick frame is
            // 0 with the flag at 0.5, which ends one cycle.
            if (frame == runModel.beginFrame && pingpangFlage == 0.5f)
            {
                pingpangFlage = 0;
                inc = 1;
                nowCount--;
                if (nowCount == 0)
                {
                    isStop = true;
                }
                else
                {
                    countEvent();
                }
                if (runModel.isExpand && runModel.isStopRunShow)
                {
                    setAnimationgUvRect(runModel.endShowFrame);
                }
                else
                {
                    setAnimationgUvRect(lie * hang);
                }
                if (runModel.isExpand && runModel.isJiangePlay)
                {
                    // Added after lastTime was set this tick, so the next step waits speed plus
                    // the gap.
                    lastTime += getJiangeTime();
                }
                if (isStop)
                {
                    allEvent();
                    // allEvent may call playRun and replace runModel, so returning keeps the old
                    // cycle from continuing.
                    return;
                }
                if (runModel.isExpand && runModel.isStopRunShow)
                {
                    // With a rest frame, beginFrame is shown on the next tick instead of
                    // overwriting the rest frame now.
                    return;
                }
            }
            if (frame == runModel.endFrame)
            {
                pingpangFlage = 0.5f;
                inc = -1;
            }
            setAnimationgUvRect(frame);
            frame += inc;
        }
    }
    void runCounts()
    {
        if (isStop == false && Time.time > lastTime + runModel.speed)
        {
            lastTime = Time.time;
            // frame passes endFrame only after endFrame has been shown, so the end is detected one
            // tick later.
            if (frame > runModel.endFrame)
            {
                nowCount--;
                if (nowCount == 0)
                {
                    isStop = true;
                    if (runModel.isExpand && runModel.isStopRunShow)
                    {
                        setAnimationgUvRect(runModel.endShowFrame);
                    }
                    else
                    {
                        setAnimationgUvRect(lie * hang);
                    }
                    allEvent();
                }
                else
                {
                    if (runModel.isExpand && runModel.isStopRunShow)
                    {
                        setAnimationgUvRect(runModel.endShowFrame);
                    }
                    else
                    {
                        setAnimationgUvRect(lie * hang);
                    }
                    if (runModel.isExpand && runModel.isJiangePlay)
                    {
                        lastTime += getJiangeTime();
                    }
                    frame = runModel.beginFrame;
                    // Without a rest frame, beginFrame is shown on this same tick, replacing the
                    // cell set above.
                    if (!(runModel.isExpand && runModel.isStopRunShow))
                    {
                        setAnimationgUvRect(frame);
                        frame += inc;
                    }
                    countEvent();
                }
            }
            else
            {
                setAnimationgUvRect(frame);
                frame += inc;
            }
        }
    }
    void runPingpang()
    {
        if (Time.time > lastTime + runModel.speed)
        {
            lastTime = Time.time;
            if (frame == runModel.beginFrame && pingpangFlage == 0.5f)
            {
                pingpangFlage = 0;
                inc = 1;
                if (runModel.isExpand && runModel.isStopRunShow)
                {
                    setAnimationgUvRect(runModel.endShowFrame);
                }
                else
                {
                    setAnimationgUvRect(lie * hang);
                }
                if (runModel.isExpand && runModel.isJiangePlay)
                {
                    lastTime += getJiangeTime();
                }
                countEvent();
                if (runModel.isExpand && runModel.isStopRunShow)
                {
                    return;
                }
            }

            if (frame == runModel.endFrame)
            {
                pingpangFlage = 0.5f;
                inc = -1;
            }
            setAnimationgUvRect(frame);
            frame += inc;
        }
    }

    void runLoop()
    {
        if (Time.time > lastTime + runModel.speed)
        {
            lastTime = Time.time;
            if (frame > runModel.endFrame)
            {
                if (runModel.isExpand && runModel.isJiangePlay)
                {
                    lastTime += getJiangeTime();
                }
                countEvent();
                frame = runModel.beginFrame;
                if (runModel.isExpand && runModel.isStopRunShow)
                {
                    setAnimationgUvRect(runModel.endShowFrame);
                    return;
                }
                else
                {
                    setAnimationgUvRect(lie * hang);
                }
            }
            setAnimationgUvRect(frame);
            frame += inc;
        }
    }

    void runOnce()
    {
        if (isStop == false && Time.time > lastTime + runModel.speed)
        {
            lastTime = Time.time;
            if (frame > runModel.endFrame)
            {
                isStop = true;
                if (runModel.isExpand && runModel.isStopRunShow)
                {
                    setAnimationgUvRect(runModel.endShowFrame);
                }
                else
                {
                    setAnimationgUvRect(lie * hang);
                }
                // A single play counts as both one cycle and the whole run, so both events fire.
                countEvent();
                allEvent();
            }
            else
            {
                setAnimationgUvRect(frame);
                frame += inc;
            }
        }
    }

    void setAnimationgUvRect(int fame)
    {
        // Setting pattern looks up settingFrame by the frame number itself, so it needs entries up
        // to endFrame. Frames outside begin..end, such as rest frames and lie*hang, skip the
        // lookup. Example: lie 4, hang 2, frame 5 gives x = 0.25 and y = 0.
        if (runModel.playPatter == PlayPattern.Order || fame < runModel.beginFrame || fame > runModel.endFrame)
        {
            rect.x = (fame % lie) * 1f / lie;
            rect.y = (hang - 1 - fame / lie) * 1f / hang;
        }
        else
        {
            rect.x = (runModel.settingFrame[(fame)] % (lie)) * 1f / lie;
            rect.y = (hang - 1 - runModel.settingFrame[fame] / lie) * 1f / hang;
        }
        rawImage.uvRect = rect;
    }

    float getDealyTime()
    {
        if (runModel.dealy_playerState == PlayState.Fixed)//固定延迟时间
        {
            return runModel.dealyTime;
        }
        // Float Random.Range includes both ends.
        return UnityEngine.Random.Range(runModel.minDealyTime, runModel.maxDealyTime);
    }
    float getJiangeTime()
    {
        if (runModel.jiange_playerState == PlayState.Fixed)//固定延迟时间
        {
            return runModel.jiangeTime;
        }
        return UnityEngine.Random.Range(runModel.minJiangeTime, runModel.maxJiangeTime);
    }

    void allEvent()
    {
        // Callbacks fire only when both isExpand and isEvent are set. The handler runs before any
        // chained animation starts.
        if (runModel.isExpand && runModel.isEvent)
        {
            if (runModel.allEndHander != null)
            {
                runModel.allEndHander.Invoke();
            }
            if (runModel.allEndPlayNextAnimation != null)
            {
                playRun(runModel.allEndPlayNextAnimation);
            }
        }
    }
    void countEvent()
    {
        if (runModel.isExpand && runModel.isEvent)
        {
            if (runModel.countEndHander != null)
            {
                runModel.countEndHander.Invoke();
            }
        }
    }

    [HideInInspector]
    public enum PlayType
    {
        Once,//单次播放
        Loop,//值循环
        Pingpang,//来回播放
        Counts,//定次数
        PingpangCounts,//来回计次
    }
    [HideInInspector]
    public enum PlayPattern
    {
        Order,//按顺序播放
        Setting,//按指定顺序播放,可播乱序
    }
    [HideInInspector]
    public enum PlayState
    {
        Fixed,//固定
        Random,//随机
    }
    #endregion
}
