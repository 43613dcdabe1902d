/*
 * Holds the save data for pass progress and saves or loads it with ES3 at path using settings,
 * which must both be set first. resetData unlocks the first 8 passes, locks the rest and writes
 * the reset state to disk straight away.
 */
using UnityEngine;
using System.Collections.Generic;
public class MainData : MonoBehaviour
{
    public string fillName = "MainData.es3";

    public int beginPass = 2;
    /// <summary>
    /// Maps a pass number to a PassStateDictoryTable value.
    /// </summary>
    public Dictionary<int, int> passStateDic = new Dictionary<int, int>();

    /// <summary>
    /// 通关情况 0x00x01x02         0未通关1通过路1通过路2
    /// </summary>
    public int curLeave = 0;

    /// <summary>
    /// emotionID is stored on disk under the key curLeave_Twoweeks.
    /// </summary>
    public int emotionID = -1;

    /// <summary>
    /// 记录上次进入记录房间的id，-1为未进入过记录房间
    /// </summary>
    public int curRoomId = -1;

    public bool oneWeekOver = false;

    [HideInInspector]
    public ES3Settings settings; //设置本地存储保存的位置

    [HideInInspector]
    public string path;

    public void resetData()
    {
        for (int i = 1; i <= DataService.instance.passCount; i++)
        {
            if (passStateDic.ContainsKey(i))
            {
                // For example, with passCount 12, passes 1 to 8 become unlocked and 9 to 12
                // locked. Keys above passCount are left unchanged.
                if (i < 9)
                    passStateDic[i] = PassStateDictoryTable.unLock;
                else
                    passStateDic[i] = PassStateDictoryTable.locking;
            }
            else
            {
                if (i < 9)
                    passStateDic.Add(i, PassStateDictoryTable.unLock);
                else
                    passStateDic.Add(i, PassStateDictoryTable.locking);
            }
        }

        curLeave = 0;
        emotionID = -1;
        curRoomId = -1;
        oneWeekOver = false;
        // Saving here makes the reset permanent at once.
        saveRecordData();
    }

    /// <summary>
    /// 保存进度数据本地化
    /// </summary>
    public void saveRecordData()
    {
        //保存关卡进度
        ES3.Save("passStateDic", passStateDic, path, settings);

        //保存通关情况
        ES3.Save("curLeave", curLeave, path, settings);

        //保存二周目通关情况
        ES3.Save("curLeave_Twoweeks", emotionID, path, settings);

        //保存记录房间进度
        ES3.Save("curRoomId", curRoomId, path, settings);

        //保存是否已打开过二周目
        ES3.Save("oneWeekOver", oneWeekOver, path, settings);
    }

    /// <summary>
    /// 从本地读取存档
    /// </summary>
    public void readRecordData()
    {
        //读取关卡
        passStateDic = ES3.Load<Dictionary<int, int>>("passStateDic", path, settings);

        //读取通关情况
        curLeave = ES3.Load<int>("curLeave", path, settings);

        //读取二周目通关情况
        emotionID = ES3.Load("curLeave_Twoweeks", path, emotionID, settings);

        //读取记录房间进度
        curRoomId = ES3.Load("curRoomId", path, curRoomId, settings);
        // Like the two loads before it, this passes the current value as the default, so a missing
        // key leaves the field unchanged. passStateDic and curLeave are loaded without a default.
        oneWeekOver = ES3.Load("oneWeekOver", path, oneWeekOver, settings);
    }
}
