// Level 13's prefab: the opening dialogue of three NPCs, then the table (shizhuo) that takes five items:
// the two candles lit at the stone (1300 → 1305 left, 1301 → 1306 right, both from the grove), the
// fruit of the fruit tree (1302), the peach of the peach tree (1303) and 1304, lying in the scene.
// The closing dialogue and the ending credits follow.
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire13(Pass13Service pass)
    {
        pass.data.propIdBeginValue = 1300;
        pass.data.propIdEndValue = 1306;
        Transform scene = pass.mainObj.transform;

        // The NPCs: a tap on a dialogue bubble goes to the next line.
        pass.think_Fr = Host.Build<TishiAnimation_Think>("think_Fr", scene);
        pass.think_Yh = Host.Build<TishiAnimation_Think>("think_Yh", scene);
        TishiAnimation_Think[] npcs = { pass.think_Dsy, pass.think_Fr, pass.think_Yh };
        foreach (TishiAnimation_Think npc in npcs)
        {
            Kit.Bubble(npc);
            Kit.On<Pass13Service>(npc.nextEvent, p => p.Click_duihua());
        }
        float[] pos = { 0, -400, -200, -200, 0 };
        int[] who = { 0, 1, 2, 1, 0 };
        pass.duihuaArr = new DuihuaData[5];
        for (int i = 0; i < 5; i++)
            pass.duihuaArr[i] = new DuihuaData { endPos = pos[i], str = "line " + i, think = npcs[who[i]] };
        // The NPC buttons replay the talk once it is over.
        foreach (GameObject bt in pass.duihuaBT)
            Wire(bt, pass, "init_duihua");
        Kit.Eyes(pass.zCService, 1, 1, 0.1f, hidden: true);

        // The places in the scene that open the popups.
        Wire(pass.desk, pass, "Enter_shizhuo");
        Wire(Kit.Child(scene, "zhulin"), pass, "Eneter_zhulin");
        Wire(Kit.Child(scene, "guoshu"), pass, "Eneter_guoshu");
        Wire(Kit.Child(scene, "taoshu"), pass, "Eneter_taoshu");
        Wire(Kit.Child(scene, "shitou"), pass, "Eneter_shitou");
        Kit.Window(pass.szService, nest: true);
        Kit.Window(pass.zlService, nest: true);
        Kit.Window(pass.gsService, nest: true);
        Kit.Window(pass.tsService, nest: true);
        Kit.Window(pass.stService, nest: true);

        // The props: two candles in the grove, the fruit, the peach, 1304 in the scene, the lit candles.
        Pass13guoshu gs = pass.gsService;
        Wire(gs.bT, gs, "Click_shu");
        gs.moveAnimationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        gs.prop1302 = Kit.PropWithButtonInMain(gs.mainObj.transform, 1302);
        Pass13shitou st = pass.stService;
        st.prop1305 = Kit.PropWithButtonInMain(st.mainObj.transform, 1305);
        st.prop1306 = Kit.PropWithButtonInMain(st.mainObj.transform, 1306);
        pass.propButtonServices = new[]
        {
            Kit.PropWithButtonInMain(pass.zlService.mainObj.transform, 1300), Kit.PropWithButtonInMain(pass.zlService.mainObj.transform, 1301),
            gs.prop1302, Kit.PropWithButtonInMain(pass.tsService.mainObj.transform, 1303), Kit.PropWithButtonInMain(scene, 1304),
            st.prop1305, st.prop1306,
        };

        // The uses: the lamps at the stone, the five places of the table.
        Pass13shizhuo sz = pass.szService;
        st.useLazhu = Kit.Use<Pass13Service>(st.mainObj.transform, p => p.stService.Use_lazhu(), 1300, 1301);
        PropUseButtonService useL = Kit.Use<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_lzL(), 1305);
        PropUseButtonService useR = Kit.Use<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_lzR(), 1306);
        sz.useL = useL.gameObject;
        sz.useR = useR.gameObject;
        pass.useService = new[]
        {
            useL, useR,
            Kit.Use<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_1302(), 1302),
            Kit.Use<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_1303(), 1303),
            Kit.Use<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_1304(), 1304),
            st.useLazhu,
        };

        Kit.Credits(pass.ending);
    }
}
