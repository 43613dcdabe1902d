// Level 17's prefab: the bush of two flowers (a tap on one cuts it and gives the flower 1701), the
// second miss (exj) who then plays her petal game and gives 1702, 1700 in the scene, 1703 and 1704 in
// the bamboo grove (zhuling), the five places the items are laid in, the closing talk of the second
// miss and the credits that end the run.
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire17(Pass17Service pass)
    {
        pass.data.propIdBeginValue = 1700;
        pass.data.propIdEndValue = 1704;
        Transform scene = pass.mainObj.transform;
        Kit.Eyes(pass.zCService, 1, 1, 0.1f, hidden: true);
        Kit.Credits(pass.ending);
        Kit.WindowByChildOrder(pass.huaService, nest: true);
        Kit.WindowByChildOrder(pass.sihuaService, nest: true);
        Kit.WindowByChildOrder(pass.zlService, nest: true);
        pass.huaBT.transform.SetParent(scene, false);
        pass.exjBT.transform.SetParent(scene, false);
        Wire(pass.huaBT, pass, "Enter_hua");
        Wire(pass.exjBT, pass, "Enter_sihua");
        Wire(Kit.Child(scene, "zhuling"), pass, "Enter_zhuling");

        // The bush: a tap on a flower cuts it; the flower is taken by the cut, not by a tap.
        Pass17hua hua = pass.huaService;
        Wire(hua.useL, hua, "UseL");
        Wire(hua.useR, hua, "UseR");
        hua.propL = Kit.PropWithButtonInMain(hua.huaL[1].transform, 1701);
        hua.propR = Kit.PropWithButtonInMain(hua.huaR[1].transform, 1701);
        hua.propL.button.gameObject.SetActive(false);
        hua.propR.button.gameObject.SetActive(false);

        // The petal game ends in 1702.
        Pass17sihua sihua = pass.sihuaService;
        sihua.prop1702 = Kit.PropWithButtonInMain(sihua.mainObj.transform, 1702);
        sihua.prop1702.button.gameObject.SetActive(false);

        // The five places, each showing its item once laid.
        GameObject[] laid = { pass.tu1700, pass.tu1701, pass.tu1702, pass.tu1703, pass.tu1704 };
        System.Action<Pass17Service>[] uses = { p => p.Use1700(), p => p.Use1701(), p => p.Use1702(), p => p.Use1703(), p => p.Use1704() };
        pass.useService = new PropUseButtonService[5];
        for (int i = 0; i < 5; i++)
        {
            laid[i].transform.SetParent(scene, false);
            pass.useService[i] = Kit.Use(scene, uses[i], 1700 + i);
        }
        pass.propButtonServices = new[]
        {
            Kit.PropWithButtonInMain(scene, 1700),
            Kit.PropWithButtonInMain(pass.zlService.mainObj.transform, 1703),
            Kit.PropWithButtonInMain(pass.zlService.mainObj.transform, 1704),
        };

        // The closing talk: the second miss's lines; a tap anywhere goes on.
        pass.over.transform.SetParent(scene, false);
        TishiAnimation_Think exj = pass.think_exj;
        exj.transform.SetParent(pass.over.transform, false);
        Kit.Bubble(exj);
        Kit.On<Pass17Service>(exj.nextEvent, p => p.Click_duihua());
        float[] pos = { 0, -300, -600 };
        pass.duihuaArr = new DuihuaData[3];
        for (int i = 0; i < 3; i++)
            pass.duihuaArr[i] = new DuihuaData { endPos = pos[i], str = "line " + i, think = exj };
        foreach (GameObject bt in pass.duihuaBT)
            Wire(bt, exj, "Click_duihua");
    }
}
