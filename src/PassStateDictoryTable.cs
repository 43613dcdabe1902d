/*
 * State codes stored as values in MainData.passStateDic: 0 locked, 1 unlocked, 2 finished.
 */
using UnityEngine;

//游戏关卡状态通关表
public class PassStateDictoryTable{
    public const int locking = 0;
    public const int unLock = 1;
    public const int finish = 2;
}
