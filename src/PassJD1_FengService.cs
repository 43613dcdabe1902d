/*
 * Window for puzzle one. Opening caches the data, starts the puzzle and replays the skip prompt,
 * and closing hands back to the service's ShifaInit. The skip button stops the prompt and ends the
 * puzzle directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// PassJD1_Data_New data_New;
/// 解密一弹窗控制
/// </summary>
public class PassJD1_FengService : ViewWindowService
{
    PassJD1_Data_New data_New;
    public GameControl_JD1_Fneg _game;
    public ItemsAni _jump;      //跳过ani

    /// <summary>
    /// 数据初始化
    /// </summary>
    protected override void OpenInit()
    {
        data_New = PassJD1_Service_New.instance.data;
        _game.StartGame();

        JumpBool();
    }

    /// <summary>
    /// 关闭预加载
    /// </summary>
    /// <param name="isReturnRoLastView"></param>
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        PassJD1_Service_New.instance.ShifaInit();
    }

    /// <summary>
    /// 跳过ani观察
    /// </summary>
    void JumpBool()
    {
        _jump.LivingBreak();
        _jump.Bron();
        // Only the first show records that the prompt was seen; later shows pass no callback.
        if (!data_New._is_JumpJM1)
        {
            _jump.PlayShow(() =>
            {
                data_New._is_JumpJM1 = true;
            });
        }
        else
        {
            _jump.PlayShow();
        }
    }

    /// <summary>
    /// 跳过功能
    /// </summary>
    public void JumpGmme()
    {
        _jump.OverPlayshow();
        // JumpGame hides every flower and runs the puzzle's GameOver.
        _game.JumpGame();
    }
}
