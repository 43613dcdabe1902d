/*
 * Restores drawer models from level data on each open, copies a drawer's state back after it
 * changes, and opens the copybook view with itself passed before closing.
 */
using UnityEngine;
/// <summary>
/// 神台
/// <para>按门口电视机、抽屉状态</para>
/// </summary>
public class SztService : ViewWindowService
{
    public DrawerModel[] drawerModels;
    private PassThreeData data;
    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassThreeService.instance.data;
        for (int i = 0; i < drawerModels.Length; i++)
        {
            drawerModels[i].init(data.isOpen_drawers[i]);
        }
    }

    /// <summary>
    /// 记录抽屉开启状态
    /// </summary>
    /// <param name="_drawerId"></param>
    public void finishEvent_openDrawer(int _drawerId)
    {
        // Reads the model's current state, so the drawer must toggle first.
        data.isOpen_drawers[_drawerId] = drawerModels[_drawerId].isOpen;
    }


    /// <summary>
    /// 点击进入字帖状态
    /// </summary>
    public void buttonClick_enterZitieView()
    {
        PassThreeService.instance.getZitieGameService().OpenShow(this);
        CloseShowReturnBt();
    }
}
