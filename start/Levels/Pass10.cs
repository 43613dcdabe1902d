// Level 10 (Pass10Service_New): the prefab wiring its jobs read. The props: 1000 (for LFR) and 1001 (for
// ZYN) in the room, the keys 1002 and 1009 that LLY shows, six silks 1003-1008 in box 1, five cakes
// 1010-1014 in box 2, 1015 from the butler's table, 1016/1017 in the safe (box 3). The safe's tile
// game answer and the pillar links are the level's puzzle data.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The tile order that opens the safe (tile ids 1-9).</summary>
    public static readonly int[] Pass10SafeAnswer = { 2, 7, 6, 9, 5, 1, 4, 3, 8 };
    /// <summary>The two rings of the pillar game: each pillar links only to the next one of its ring.</summary>
    public static readonly int[][] Pass10PillarRings = { new[] { 1, 4, 2, 6, 3, 5 }, new[] { 7, 10, 12, 8, 11, 9 } };

    static partial void Wire10(Pass10Service_New pass)
    {
        Kit.FillDeep(pass);
        pass.data._propBeginValue = 1000;
        pass.data._propEndValue = 1017;
        pass.propButtonServices = Kit1012.Props(pass.propButtonServices, pass.mainObj.transform, 1000, 1001);
        Kit.MethodButtons(pass.mainObj.transform, pass, "Btn_EnterHezi1", "Btn_EnterHezi2", "Btn_EnterGJ", "Btn_EnterHezi3");
        Kit.Painting(pass._Hua);
        Kit.Eyes(pass._zc, 4, 4, 0.03f);
        Kit.SpellButton(pass._btn_shifa);
        Kit1012.Chats(pass._ChatService._chat1, pass._ChatService.transform, 9);

        // the three people: a tap with or without a chosen item
        NPC_LFRService lfr = pass._NPC_LFRService;
        Wire(lfr.gameObject, lfr, "Btn_Click_LFR");
        Kit.Drop(lfr.propButtonServices);
        lfr.propButtonServices = new PropButtonService[0];
        lfr._cahanani = Kit1012.Ani<Pass11CahanAni>(lfr.transform, "cahan");
        NPC_ZYNService_pass10 zyn = pass._NPC_ZYNService_pass10;
        Wire(zyn.gameObject, zyn, "Btn_ClickZYN");
        zyn._shanshanani = Kit1012.Ani<Pass11ShanShanAni>(zyn.transform, "shanshan");
        NPC_LLYService_pass10 lly = pass._NPC_LLYService_pass10;
        Wire(lly.gameObject, lly, "Btn_ClickLLy");
        lly.propButtons = new[] { Kit.Prop(lly._llystate[1].transform, 1002), Kit.Prop(lly._llystate[2].transform, 1009) };

        // the silk tables: three places on each
        Pass10ZhuoziService tables = pass._Pass10ZhuoziService;
        for (int i = 0; i < 3; i++)
        {
            tables._yn.Add(new Vector3(-100 + 100 * i, 0, 0));
            tables._fr.Add(new Vector3(-100 + 100 * i, -200, 0));
        }

        // the sweat window: the first tap wipes LFR, the second fans ZYN (their animations' events)
        Pass10LLYChanService chan = pass._Pass10LLYCahanService;
        Kit.Window(chan, nest: true);
        Wire(chan.boxCollider.gameObject, chan, "Btn_Click");
        chan._ani_fr = chan._cahan.gameObject.AddComponent<Animator>();
        chan._ani_yn = chan._shanshan.gameObject.AddComponent<Animator>();
        Kit.Clip(chan._ani_fr, "iscanch", 2.2f, (0.1f, "ChageData"), (0.2f, "HideHanshui"), (2f, "OpenBox"));
        Kit.Clip(chan._ani_yn, "iscanss", 2.2f, (0.1f, "ChageData"), (0.2f, "HideHanshui"), (2f, "OpenBox"));
        Kit1012.Sprites(chan._cahan._hanshuicahan, chan._cahan.transform, 5);
        Kit1012.Sprites(chan._shanshan._hanshuishanshan, chan._shanshan.transform, 6);

        // box 1: key 1002 opens it, the six silks lie inside
        Pass10Hezi1Service box1 = pass._Pass10Hezi1Service;
        Kit.Window(box1, nest: true);
        box1.propUseButton = Kit.Use(box1.mainObj.transform, Kit.Live<Pass10Service_New>(p => p._Pass10Hezi1Service.Btn_UseItem_1102_End()),
            Kit.Live<Pass10Service_New>(p => p._Pass10Hezi1Service.Btn_UseItem_1102_Fail()), 1002);
        box1.propButtons = Kit1012.Props(box1.propButtons, box1._open.transform, 1003, 1004, 1005, 1006, 1007, 1008);

        // box 2: key 1009 opens it, a tap on the cake box gives the five cakes
        Pass10Heizi2Service box2 = pass._Pass10Hezi2Service;
        Kit.Window(box2, nest: true);
        box2.propUseButton = Kit.Use(box2.mainObj.transform, Kit.Live<Pass10Service_New>(p => p._Pass10Hezi2Service.Btn_UseItem_1009_End()),
            Kit.Live<Pass10Service_New>(p => p._Pass10Hezi2Service.Btn_UseItem_1009_Fail()), 1009);
        box2._hezi2gaiziani.gameObject.AddComponent<UITexture>();
        Kit.Child(box2._yaox5.transform, "tex").AddComponent<UITexture>();
        Wire(box2._yaox5, box2, "Btn_GetItem_1010");
        box2.propButton = Kit1012.Props(box2.propButton, box2._open.transform, 1010, 1011, 1012, 1013, 1014);

        // the butler's table: its cake (1015) once the two plates are right
        Pass10GuanJiaService butler = pass._PassGuanjiaService;
        Kit.Window(butler, nest: true);
        butler.propButton = Kit.Prop(butler.mainObj.transform, 1015);
        Kit.Child(butler._sb.transform, "tex").AddComponent<UITexture>();
        Wire(butler._sb, butler, "Btn_GetItem_1015");

        // box 3, the safe: a tap on it starts the tile game; 1016 and 1017 inside
        Pass10Hezi3Service safe = pass._Pass10Hezi3Service;
        Kit.Window(safe, nest: true);
        Wire(safe._close, safe, "Enter_minigame");
        safe.propButtons = Kit1012.Props(safe.propButtons, safe._open.transform, 1016, 1017);
        GameControl_pass10_1 tiles = safe._gamecontrol;
        tiles._jump = Kit.Skip(tiles.transform, tiles, "JumpGame");
        tiles._curstring = new List<int>(Pass10SafeAnswer);
        Kit.Drop(tiles._list_items);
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
        Kit.Window(xl, nest: true);
        GameControl_pass10xlgame pillars = xl._gamecontrol;
        pillars._jump = Kit.Skip(pillars.transform, pillars, "JumpGame");
        RopeBridge line = Host.Prefab<RopeBridge>("line");
        line.gameObject.AddComponent<LineRenderer>();
        pillars._lineObj = line.gameObject;
        Kit.Drop(pillars._list_zhuzi);
        Kit.Drop(new[] { pillars._zhongzhuanzhuzi });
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
                    result[i] = Kit.Prop(parent, ids[i]);
            }
            for (int i = ids.Length; i < have.Length; i++)
                UnityEngine.Object.DestroyImmediate(have[i].gameObject);
            return result;
        }

        /// <summary>An item animation (the filled field is its abstract base, left empty) on a sprite.</summary>
        public static T Ani<T>(Transform parent, string name) where T : ItemsAni
        {
            T a = Host.Build<T>(name, parent);
            a.gameObject.AddComponent<UISprite>();
            return a;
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
                list.Add(Kit.Child(parent, "sprite" + list.Count).AddComponent<UISprite>());
        }
    }
}
