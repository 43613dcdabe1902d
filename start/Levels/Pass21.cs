// Level 21 (PassTL4_Service_New): the prefab wiring its jobs read. The opening line when the thief (exj) is
// tapped, the chase through the bamboo grove, the peach tree and the back mountain, the talks of the people
// found (a tap on a line or on JFR goes on), then the pillar and finger views and the table. The props: the
// shovel 2101 in the room, the axe 2100 and the cup 2104 at the peach tree, 2102 in the mound the shovel
// digs, 2103 in the finger view, 2105 from the pillar the axe cuts. The table takes the four containers
// 2102-2105; then a hand hides the board under one of the three on the table and shuffles them; a tap on
// one ends the run with the credits.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The containers the table takes, in the order of its places (place 0 stays out of the shuffle).</summary>
    public static readonly int[] Pass21Containers = { 2102, 2103, 2104, 2105 };

    static partial void Wire21(PassTL4_Service_New pass)
    {
        Kit.FillDeep(pass);
        pass.data._propBeginValue = 2100;
        pass.data._propEndValue = 2105;
        Transform scene = pass.mainObj.transform;
        Kit.Drop(pass.propButtonServices);
        pass.propButtonServices = new PropButtonService[] { Kit.PropWithButtonInMain(scene, 2101) };
        Kit.MethodButtons(scene, pass, "Btn_EnterZL", "Btn_EnterTS", "Btn_EnterHS", "Btn_EnterKZZ", "Btn_EnterFinger", "Btn_EnterZZ");
        Kit.Eyes(pass._zc, 4, 4, 0.03f);
        pass._Shifa.gameObject.AddComponent<UIButton>();

        // the people: 0 the grandma, 1 and 2 JFR (a tap on JFR goes on with the talk), 3 the grove's grandma
        PassTL4_NpcControl npcs = pass._PassTL4_NpcControl;
        while (npcs._list_npcs.Count < 4)
            npcs._list_npcs.Add(Kit.Child(scene, "npc" + npcs._list_npcs.Count));
        Wire(npcs._list_npcs[1], pass._PassTL4_JFRService, "Btn_ShowChat");
        Wire(npcs._list_npcs[2], pass._PassTL4_JFRService, "Btn_ShowChat");

        // the talk: line 0 ends by itself, the lines of the two talks (2-9) go on with a tap
        PassTL4_ChatService chat = pass._PassTL4_ChatService;
        chat.data_New = pass.data;
        chat._chat1 = new List<ChatModule_pass11_1>();
        for (int i = 0; i < 10; i++)
        {
            ChatModule_pass11_1 line = Kit2021.Chat(chat.transform, "chat" + i, i > 0);
            if (i >= 2)
                Kit.On<PassTL4_Service_New>(line._Think.nextEvent, p => p._PassTL4_ChatService.PlayChat());
            chat._chat1.Add(line);
        }
        // the thief: a tap starts the opening line; gone while she is chased
        chat._Btn_llr = Kit.Child(scene, "exj");
        Wire(chat._Btn_llr, chat._Btn_llr.AddComponent<PassTL4_ExjService>(), "Btn_ClickExj");

        // the chase: the thief in each of the three places
        Pass21Chase(pass._PassTL4_ZhuLinService);
        Pass21Chase(pass._PassTL4_TaoshuService);
        Pass21Chase(pass._PassTL4_HouShanService);
        PassTL4_TaoshuService tree = pass._PassTL4_TaoshuService;
        Kit.Drop(tree.propButtons);
        tree.propButtons = new PropButtonService[] { Kit.PropWithButtonInMain(tree.mainObj.transform, 2100), Kit.PropWithButtonInMain(tree.mainObj.transform, 2104) };
        PassTL4_HoushanService hill = pass._PassTL4_HouShanService;
        Kit.Drop(hill.propButtons);
        hill.propButtons = new PropButtonService[] { Kit.PropWithButtonInMain(hill._tudui2.transform, 2102) };
        hill.propUseButton = Kit.Use<PassTL4_Service_New>(hill.mainObj.transform, p => p._PassTL4_HouShanService.Btn_UseItem_2101_End(), 2101);

        // the pillar the axe cuts, the finger view
        PassTL4_KanzhuziService pillar = pass._PassTL4_kanzhuziService;
        Kit.Window(pillar, nest: true);
        pillar.propButton = Kit.PropWithButtonInMain(pillar.mainObj.transform, 2105);
        pillar.propUseButton = Kit.Use<PassTL4_Service_New>(pillar.mainObj.transform, p => p._PassTL4_kanzhuziService.Btn_Use_Dao_End(), 2100);
        PassTL4_FingerService finger = pass._PassTL4_FingerService;
        Kit.Window(finger, nest: true);
        finger.propButton = Kit.PropWithButtonInMain(finger.mainObj.transform, 2103);

        // the table: four places, the board on its holder, the three containers the hand shuffles
        PassTL4_ZhuoZiService table = pass._PassTL4_zhuoziService;
        Kit.Window(table, nest: true);
        table.propUseButton = Kit.Use<PassTL4_Service_New>(table.mainObj.transform, p => p._PassTL4_zhuoziService.Btn_UseItemRongqi_End(), Pass21Containers);
        table._banzhi.transform.SetParent(table._banzhiTrna, false);
        table._banzhiTrna.localPosition = new Vector3(0, 150, 0);
        table._handStartPos = new Vector3(-900, 0, 0);
        table._cureUp = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        table._curedown = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, -1), new Keyframe(1, 0));
        Kit.Drop(table._list_rongqi.ConvertAll(go => go.transform));
        table._list_rongqi = new List<GameObject>();
        table._rongqi_StartPos = new List<Vector3>();
        Transform row = Kit.Child(table.mainObj.transform, "containers").transform;
        for (int i = 0; i < 4; i++)
        {
            GameObject container = Kit.Child(row, "rongqi" + i);
            Kit.Child(container.transform, "cup").AddComponent<UISprite>().depth = 10 + i;
            if (i > 0)
            {
                container.AddComponent<UIButton>();
                container.AddComponent<TL4_RongqiClick>();
            }
            table._list_rongqi.Add(container);
            table._rongqi_StartPos.Add(i == 0 ? Vector3.zero : new Vector3(-400 + 200 * i, 0, 0));
        }

        // the credits that end the run: one list per ending, the back button's label
        Kit.Credits(pass._window);
    }

    /// <summary>A place of the chase: a window with the thief's line of its own; a tap on her goes on (the next one lights the place).</summary>
    static void Pass21Chase(ViewWindowService view)
    {
        Kit.Window(view, nest: true);
        ChatModule_pass11_1 line = Kit2021.Chat(view.mainObj.transform, "think_dxj");
        GameObject thief;
        if (view is PassTL4_ZhuLinService a) { a._chat = line; thief = a._DXJ; }
        else if (view is PassTL4_TaoshuService b) { b._chat = line; thief = b._DXJ; }
        else { PassTL4_HoushanService c = (PassTL4_HoushanService)view; c._chat = line; thief = c._DXJ; }
        Wire(thief, view, "Btn_Click");
    }
}
