// Level 10 (Pass10Service_New): the prefab wiring its jobs read. The props: 1000 (for LFR) and 1001 (for
// ZYN) in the room, the keys 1002 and 1009 that LLY shows, six silks 1003-1008 in box 1, five cakes
// 1010-1014 in box 2, 1015 from the butler's table, 1016/1017 in the safe (box 3). The safe's tile
// game answer and the pillar links are the level's puzzle data.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static partial class GameWorld
{
    /// <summary>The tile order that opens the safe (tile ids 1-9).</summary>
    public static readonly int[] Pass10SafeAnswer = { 2, 7, 6, 9, 5, 1, 4, 3, 8 };
    /// <summary>The two rings of the pillar game: each pillar links only to the next one of its ring.</summary>
    public static readonly int[][] Pass10PillarRings = { new[] { 1, 4, 2, 6, 3, 5 }, new[] { 7, 10, 12, 8, 11, 9 } };

    static partial void Wire10(Pass10Service_New pass)
    {
        Kit1012.FillDeep(pass);
        pass.data._propBeginValue = 1000;
        pass.data._propEndValue = 1017;
        pass.propButtonServices = Kit1012.Props(pass.propButtonServices, pass.mainObj.transform, 1000, 1001);
        foreach (string m in new[] { "Btn_EnterHezi1", "Btn_EnterHezi2", "Btn_EnterGJ", "Btn_EnterHezi3" })
            Wire(Kit1012.Child(pass.mainObj.transform, m), pass, m);
        Kit1012.Hua(pass._Hua);
        Kit1012.Zc(pass._zc);
        Kit1012.Shifa(pass._btn_shifa);
        Kit1012.Chats(pass._ChatService._chat1, pass._ChatService.transform, 9);

        // the three people: a tap with or without a chosen item
        NPC_LFRService lfr = pass._NPC_LFRService;
        Wire(lfr.gameObject, lfr, "Btn_Click_LFR");
        Kit1012.Drop(lfr.propButtonServices);
        lfr.propButtonServices = new PropButtonService[0];
        lfr._cahanani = Kit1012.Ani<Pass11CahanAni>(lfr.transform, "cahan");
        NPC_ZYNService_pass10 zyn = pass._NPC_ZYNService_pass10;
        Wire(zyn.gameObject, zyn, "Btn_ClickZYN");
        zyn._shanshanani = Kit1012.Ani<Pass11ShanShanAni>(zyn.transform, "shanshan");
        NPC_LLYService_pass10 lly = pass._NPC_LLYService_pass10;
        Wire(lly.gameObject, lly, "Btn_ClickLLy");
        lly.propButtons = new[] { Kit1012.Prop(lly._llystate[1].transform, 1002), Kit1012.Prop(lly._llystate[2].transform, 1009) };

        // the silk tables: three places on each
        Pass10ZhuoziService tables = pass._Pass10ZhuoziService;
        for (int i = 0; i < 3; i++)
        {
            tables._yn.Add(new Vector3(-100 + 100 * i, 0, 0));
            tables._fr.Add(new Vector3(-100 + 100 * i, -200, 0));
        }

        // the sweat window: the first tap wipes LFR, the second fans ZYN (their animations' events)
        Pass10LLYChanService chan = pass._Pass10LLYCahanService;
        Kit1012.View(chan);
        Wire(chan.boxCollider.gameObject, chan, "Btn_Click");
        chan._ani_fr = chan._cahan.gameObject.AddComponent<Animator>();
        chan._ani_yn = chan._shanshan.gameObject.AddComponent<Animator>();
        Kit1012.Clip(chan._ani_fr, "iscanch", 2.2f, (0.1f, "ChageData"), (0.2f, "HideHanshui"), (2f, "OpenBox"));
        Kit1012.Clip(chan._ani_yn, "iscanss", 2.2f, (0.1f, "ChageData"), (0.2f, "HideHanshui"), (2f, "OpenBox"));
        Kit1012.Sprites(chan._cahan._hanshuicahan, chan._cahan.transform, 5);
        Kit1012.Sprites(chan._shanshan._hanshuishanshan, chan._shanshan.transform, 6);

        // box 1: key 1002 opens it, the six silks lie inside
        Pass10Hezi1Service box1 = pass._Pass10Hezi1Service;
        Kit1012.View(box1);
        box1.propUseButton = Kit1012.Use(box1.mainObj.transform, Kit1012.Live(box1, b => b.Btn_UseItem_1102_End()), Kit1012.Live(box1, b => b.Btn_UseItem_1102_Fail()), 1002);
        box1.propButtons = Kit1012.Props(box1.propButtons, box1._open.transform, 1003, 1004, 1005, 1006, 1007, 1008);

        // box 2: key 1009 opens it, a tap on the cake box gives the five cakes
        Pass10Heizi2Service box2 = pass._Pass10Hezi2Service;
        Kit1012.View(box2);
        box2.propUseButton = Kit1012.Use(box2.mainObj.transform, Kit1012.Live(box2, b => b.Btn_UseItem_1009_End()), Kit1012.Live(box2, b => b.Btn_UseItem_1009_Fail()), 1009);
        box2._hezi2gaiziani.gameObject.AddComponent<UITexture>();
        Kit1012.Child(box2._yaox5.transform, "tex").AddComponent<UITexture>();
        Wire(box2._yaox5, box2, "Btn_GetItem_1010");
        box2.propButton = Kit1012.Props(box2.propButton, box2._open.transform, 1010, 1011, 1012, 1013, 1014);

        // the butler's table: its cake (1015) once the two plates are right
        Pass10GuanJiaService butler = pass._PassGuanjiaService;
        Kit1012.View(butler);
        butler.propButton = Kit1012.Prop(butler.mainObj.transform, 1015);
        Kit1012.Child(butler._sb.transform, "tex").AddComponent<UITexture>();
        Wire(butler._sb, butler, "Btn_GetItem_1015");

        // box 3, the safe: a tap on it starts the tile game; 1016 and 1017 inside
        Pass10Hezi3Service safe = pass._Pass10Hezi3Service;
        Kit1012.View(safe);
        Wire(safe._close, safe, "Enter_minigame");
        safe.propButtons = Kit1012.Props(safe.propButtons, safe._open.transform, 1016, 1017);
        GameControl_pass10_1 tiles = safe._gamecontrol;
        tiles._jump = Kit1012.Ani<JumpGameDely>(tiles.transform, "jump");
        tiles._curstring = new List<int>(Pass10SafeAnswer);
        Kit1012.Drop(tiles._list_items);
        tiles._list_items = new List<Pass10Hezi3_Item>();
        for (int id = 1; id <= 9; id++)
        {
            Pass10Hezi3_Item tile = Host.Build<Pass10Hezi3_Item>("tile" + id, tiles.transform);
            tile.gameObject.AddComponent<UIButton>();
            tile._Id = id;
            tiles._list_items.Add(tile);
        }

        // the pillar game the spell button opens
        Pass10XLgameService xl = pass._Pass10XLgameService;
        Kit1012.View(xl);
        GameControl_pass10xlgame pillars = xl._gamecontrol;
        pillars._jump = Kit1012.Ani<JumpGameDely>(pillars.transform, "jump");
        RopeBridge line = Host.Prefab<RopeBridge>("line");
        line.gameObject.AddComponent<LineRenderer>();
        pillars._lineObj = line.gameObject;
        Kit1012.Drop(pillars._list_zhuzi);
        Kit1012.Drop(new[] { pillars._zhongzhuanzhuzi });
        pillars._list_zhuzi = new List<pass10zhuziservice>();
        var byId = new Dictionary<int, pass10zhuziservice>();
        for (int id = 1; id <= 12; id++)
        {
            pass10zhuziservice p = Host.Build<pass10zhuziservice>("pillar" + id, pillars.transform);
            p.gameObject.AddComponent<UIButton>();
            p.Id = id;
            p.transform.localPosition = new Vector3(Mathf.Cos(id * 0.5236f) * 300, Mathf.Sin(id * 0.5236f) * 300, 0);
            pillars._list_zhuzi.Add(p);
            byId[id] = p;
        }
        foreach (int[] ring in Pass10PillarRings)
            for (int i = 0; i < ring.Length; i++)
                byId[ring[i]]._nexid = ring[(i + 1) % ring.Length];
        pillars._cicle1 = byId[Pass10PillarRings[0][0]];
        pillars._cicle2 = byId[Pass10PillarRings[1][0]];
    }

    /// <summary>Wiring helpers shared by the prefabs of levels 10-12.</summary>
    static class Kit1012
    {
        /// <summary>Fills the null serialized fields of every game script in the prefab (the first fill stops at a depth).</summary>
        public static void FillDeep(Component root)
        {
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
                Host.Fill(c);
        }

        /// <summary>A listener for a prefab's UnityEvent: it calls c's counterpart in the live level.</summary>
        public static UnityAction Live<T>(T c, Action<T> call) where T : Component
        {
            string path = "";
            for (Transform t = c.transform; t.parent != null; t = t.parent)
                path = path == "" ? t.name : t.name + "/" + path;
            return () =>
            {
                Transform root = PassManageService.instance_base.transform;
                call((path == "" ? root : root.Find(path)).GetComponent<T>());
            };
        }

        public static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A window: its content under mainObj, its open/close fades wired, its return button closing it.</summary>
        public static void View(ViewWindowService v)
        {
            foreach (Transform ch in new List<Transform>(ChildrenOf(v.transform)))
                if (ch != v.mainObj.transform)
                    ch.SetParent(v.mainObj.transform, false);
            // its own fade events (a filled single field would share one with every window)
            v.overEvent_open = Host.Build<OverEventService>("overEvent_open", v.transform);
            v.overEvent_close = Host.Build<OverEventService>("overEvent_close", v.transform);
            v.overEvent_open.overEvent.AddListener(Live(v, x => x.ChangeView_open()));
            v.overEvent_close.overEvent.AddListener(Live(v, x => x.ChangeView_close()));
            Wire(v.returnObj, v, "ButtonClick_Close");
        }

        static IEnumerable<Transform> ChildrenOf(Transform t)
        {
            for (int i = 0; i < t.childCount; i++)
                yield return t.GetChild(i);
        }

        /// <summary>Removes filled blanks that the wiring replaces.</summary>
        public static void Drop<T>(IEnumerable<T> items) where T : Component
        {
            foreach (T c in items)
                if (c != null)
                    UnityEngine.Object.DestroyImmediate(c.gameObject);
        }

        public static PropButtonService Prop(Transform parent, int id)
        {
            PropButtonService p = Host.Build<PropButtonService>("prop" + id, parent);
            p.propId = id;
            return p;
        }

        /// <summary>The prop buttons of the given ids: the filled ones reused (moved under parent), more made as needed.</summary>
        public static PropButtonService[] Props(PropButtonService[] have, Transform parent, params int[] ids)
        {
            var result = new PropButtonService[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                if (i < have.Length)
                {
                    result[i] = have[i];
                    have[i].propId = ids[i];
                    have[i].name = "prop" + ids[i];
                    have[i].transform.SetParent(parent, false);
                }
                else
                    result[i] = Prop(parent, ids[i]);
            }
            for (int i = ids.Length; i < have.Length; i++)
                UnityEngine.Object.DestroyImmediate(have[i].gameObject);
            return result;
        }

        /// <summary>A use target of its own (a filled single field is shared): the items it takes, its success and
        /// failure handlers; it hides itself when done.</summary>
        public static PropUseButtonService Use(Transform parent, UnityAction success, UnityAction failure, params int[] ids)
        {
            PropUseButtonService use = Host.Build<PropUseButtonService>("propUse" + ids[0], parent);
            use.mainObj = use.gameObject;
            use.needPropList = new List<int>(ids);
            use.successEvent.AddListener(success);
            if (failure != null)
                use.failureEvent.AddListener(failure);
            return use;
        }

        /// <summary>An item animation (the filled field is its abstract base, left empty) on a sprite.</summary>
        public static T Ani<T>(Transform parent, string name) where T : ItemsAni
        {
            T a = Host.Build<T>(name, parent);
            a.gameObject.AddComponent<UISprite>();
            return a;
        }

        /// <summary>The painting: child 0 holds the painting button (child 0) and the mask (child 1).</summary>
        public static void Hua(HuaService hua)
        {
            GameObject main = Child(hua.transform, "main");
            Wire(Child(main.transform, "hua"), hua, "Click_BT");
            Child(main.transform, "zhezhao");
        }

        /// <summary>The eye-blink transition: two 4x4 frame sheets played once, their end events on.</summary>
        public static void Zc(ZCService zc)
        {
            foreach (WYUvPlay play in new[] { zc._playstart, zc._playend })
            {
                play.lie = 4;
                play.hang = 4;
                play.isAwake = false;
                play.runModel = new WYUvModel { endFrame = 15, speed = 0.03f, isExpand = true, isEvent = true };
            }
        }

        /// <summary>The spell button: child 0 the button, child 1 its particles.</summary>
        public static void Shifa(ShifaService shifa)
        {
            Wire(Child(shifa.transform, "bt"), shifa, "ClickBT");
            Child(shifa.transform, "partc");
        }

        /// <summary>n chat bubbles, each with its own think bubble (filled ones would share one).</summary>
        public static void Chats(List<ChatModule_pass11_1> chats, Transform parent, int n)
        {
            chats.Clear();
            while (chats.Count < n)
                chats.Add(new ChatModule_pass11_1 { _Think = Host.Build<TishiAnimation_Think>("think" + chats.Count, parent), _chatcontent = "chat " + chats.Count });
        }

        public static void Sprites(List<UISprite> list, Transform parent, int n)
        {
            while (list.Count < n)
                list.Add(Child(parent, "sprite" + list.Count).AddComponent<UISprite>());
        }

        /// <summary>The clip an animator parameter starts, with its animation events (time, method).</summary>
        public static void Clip(Animator a, string name, float length, params (float time, string method)[] events)
        {
            var clip = new AnimationClip { length = length };
            foreach ((float time, string method) in events)
                clip.AddEvent(new AnimationEvent { time = time, functionName = method });
            a.AddClip(name, clip);
        }
    }
}
