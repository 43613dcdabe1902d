/*
 * Drives the three-curtain puzzle from the shared Pass4Data flags that each ChuangLianService sets
 * when it is raised. GameInit resets every curtain. DataInit replays saved progress: it raises
 * stored curtains, lowers the picture when all three are up and raises it again once the Think2
 * puzzle is done. IsGameOver is true when exactly three flags are set, and GameOver then lowers
 * every picture.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameControl_Pass4Lianzi : GameControl_
{
    public List<ChuangLianService> _list_Chuanglian;
    public Pass4Data data;
    protected override void GameInit()
    {
        data = Pass4Service.instance.data;
        for (int i = 0; i < _list_Chuanglian.Count; i++)
        {
            _list_Chuanglian[i].ChuanglianInit();
        }
    }

    protected override void DataInit()
    {
        for (int i = 0; i < _list_Chuanglian.Count; i++)
        {
            // Flags are indexed by list position, so the list order must match each curtain's
            // _LianziId for restored state to land on the right curtain.
            if (data._is_chaunglianUp[i])
            {
                _list_Chuanglian[i].UpLinazi();
            }
        }
        if (GetCountTrue() == 3)
        {
            for (int i = 0; i < _list_Chuanglian.Count; i++)
            {
                _list_Chuanglian[i].DownTheDraw();
            }
        }
        if (data._is_think2over)
        {
            for (int i = 0; i < _list_Chuanglian.Count; i++)
            {
                _list_Chuanglian[i].UpTheDraw();
            }
        }
    }

    protected override void GameOver()
    {
        for (int i = 0; i < _list_Chuanglian.Count; i++)
        {
            _list_Chuanglian[i].DownTheDraw();
        }
    }

    protected override bool IsGameOver()
    {
        if (GetCountTrue() == 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private int GetCountTrue()
    {
        int countTrue = 0;
        // Counts over the whole flag array, not the list, and reads the service instance directly
        // rather than the cached data field.
        for (int i = 0; i < Pass4Service.instance.data._is_chaunglianUp.Length; i++)
        {
            if (Pass4Service.instance.data._is_chaunglianUp[i])
            {
                countTrue++;
            }
        }
        return countTrue;
    }
}
