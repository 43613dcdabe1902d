// Level 13's prefab: the opening dialogue of three NPCs, then the table (shizhuo) that takes five items:
// the two candles lit at the stone (1300 → 1305 left, 1301 → 1306 right, both from the grove), the
// fruit of the fruit tree (1302), the peach of the peach tree (1303) and 1304, lying in the scene.
// The closing dialogue and the ending credits follow.
using System;
using UnityEngine;
using UnityEngine.Events;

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
            LvThink(npc);
            LvOn<Pass13Service>(npc.nextEvent, p => p.Click_duihua());
        }
        float[] pos = { 0, -400, -200, -200, 0 };
        int[] who = { 0, 1, 2, 1, 0 };
        pass.duihuaArr = new DuihuaData[5];
        for (int i = 0; i < 5; i++)
            pass.duihuaArr[i] = new DuihuaData { endPos = pos[i], str = "line " + i, think = npcs[who[i]] };
        // The NPC buttons replay the talk once it is over.
        foreach (GameObject bt in pass.duihuaBT)
            Wire(bt, pass, "init_duihua");
        LvZc(pass.zCService);

        // The places in the scene that open the popups.
        Wire(pass.desk, pass, "Enter_shizhuo");
        Wire(LvChild(scene, "zhulin"), pass, "Eneter_zhulin");
        Wire(LvChild(scene, "guoshu"), pass, "Eneter_guoshu");
        Wire(LvChild(scene, "taoshu"), pass, "Eneter_taoshu");
        Wire(LvChild(scene, "shitou"), pass, "Eneter_shitou");
        LvWindow<Pass13Service>(pass.szService, p => p.szService);
        LvWindow<Pass13Service>(pass.zlService, p => p.zlService);
        LvWindow<Pass13Service>(pass.gsService, p => p.gsService);
        LvWindow<Pass13Service>(pass.tsService, p => p.tsService);
        LvWindow<Pass13Service>(pass.stService, p => p.stService);

        // The props: two candles in the grove, the fruit, the peach, 1304 in the scene, the lit candles.
        Pass13guoshu gs = pass.gsService;
        Wire(gs.bT, gs, "Click_shu");
        gs.moveAnimationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        gs.prop1302 = LvProp(gs.mainObj.transform, 1302);
        Pass13shitou st = pass.stService;
        st.prop1305 = LvProp(st.mainObj.transform, 1305);
        st.prop1306 = LvProp(st.mainObj.transform, 1306);
        pass.propButtonServices = new[]
        {
            LvProp(pass.zlService.mainObj.transform, 1300), LvProp(pass.zlService.mainObj.transform, 1301),
            gs.prop1302, LvProp(pass.tsService.mainObj.transform, 1303), LvProp(scene, 1304), st.prop1305, st.prop1306,
        };

        // The uses: the lamps at the stone, the five places of the table.
        Pass13shizhuo sz = pass.szService;
        st.useLazhu = LvUse<Pass13Service>(st.mainObj.transform, p => p.stService.Use_lazhu(), 1300, 1301);
        PropUseButtonService useL = LvUse<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_lzL(), 1305);
        PropUseButtonService useR = LvUse<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_lzR(), 1306);
        sz.useL = useL.gameObject;
        sz.useR = useR.gameObject;
        pass.useService = new[]
        {
            useL, useR,
            LvUse<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_1302(), 1302),
            LvUse<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_1303(), 1303),
            LvUse<Pass13Service>(sz.mainObj.transform, p => p.szService.Use_1304(), 1304),
            st.useLazhu,
        };

        LvEnding(pass.ending);
    }

    // ---- prefab helpers of levels 13-15 ----

    /// <summary>A scene event calls into the live level (the prefab's listeners would point at the asset).</summary>
    static void LvOn<P>(UnityEvent e, Action<P> call) where P : PassManageService
    {
        e.AddListener(() => call((P)PassManageService.instance_base));
    }

    /// <summary>A speech bubble: its parts inside its hidden main object; a tap on a dialogue line goes on.</summary>
    static void LvThink(TishiAnimation_Think think)
    {
        foreach (Transform part in think.transform)
            if (part != think.mainObj.transform) part.SetParent(think.mainObj.transform, false);
        think.mainObj.SetActive(false);
        Wire(think.DuihuaSprite.gameObject, think, "Click_duihua");
    }

    static GameObject LvChild(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A popup's parts sit in its main object, shown and hidden with it.</summary>
    static void LvContent(ViewWindowService w)
    {
        foreach (Transform part in w.transform)
            if (part.gameObject != w.mainObj && part.gameObject != w.returnObj) part.SetParent(w.mainObj.transform, false);
    }

    /// <summary>A popup: its own open and close fade events and its close button.</summary>
    static void LvWindow<P>(ViewWindowService w, Func<P, ViewWindowService> live) where P : PassManageService
    {
        LvContent(w);
        w.overEvent_open = Host.Build<OverEventService>("overEvent_open", w.transform);
        w.overEvent_close = Host.Build<OverEventService>("overEvent_close", w.transform);
        LvOn<P>(w.overEvent_open.overEvent, p => live(p).ChangeView_open());
        LvOn<P>(w.overEvent_close.overEvent, p => live(p).ChangeView_close());
        Wire(w.returnObj, w, "ButtonClick_Close");
    }

    /// <summary>A prop to pick up: its button is the prop itself.</summary>
    static PropButtonService LvProp(Transform parent, int id)
    {
        PropButtonService prop = Host.Build<PropButtonService>("prop" + id, parent);
        prop.propId = id;
        prop.button.transform.SetParent(prop.mainObj.transform, false);
        return prop;
    }

    /// <summary>A place to use items on: hidden once every needed item is used.</summary>
    static PropUseButtonService LvUse<P>(Transform parent, Action<P> success, params int[] need) where P : PassManageService
    {
        PropUseButtonService use = Host.Build<PropUseButtonService>("use" + string.Join("_", need), parent);
        use.mainObj = use.gameObject;
        use.needPropList.AddRange(need);
        LvOn<P>(use.successEvent, success);
        return use;
    }

    /// <summary>The eye-closing transition: two one-frame sheet animations that end with their events.</summary>
    static void LvZc(ZCService zc)
    {
        foreach (WYUvPlay play in new[] { zc._playend, zc._playstart })
        {
            play.isAwake = false;
            play.lie = play.hang = 1;
            play.runModel = new WYUvModel { speed = 0.1f, isExpand = true, isEvent = true };
            play.gameObject.SetActive(false);
        }
    }

    /// <summary>The credits: one list per ending in the grid, the back button's label.</summary>
    static void LvEnding(EndingWindow ending)
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject list = LvChild(ending.iGrid.transform, "ending" + i);
            list.AddComponent<UIGrid>();
            list.AddComponent<UIDragScrollView>();
        }
        LvChild(ending.QNBtn.transform, "label").AddComponent<UILabel>();
    }
}
