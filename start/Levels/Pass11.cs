// Level 11 (Pass11Service_New): the prefab wiring its jobs read. The props: the red thread 1100 by the
// window (curtain view), the blue thread 1101 in a drawer of the chest, the green thread 1102 in the
// box view, the jewellery 1103 LFR shows after the dialogue, and 1104/1105 that ZYN hands over with the
// book. The thread game's colour order and the stool game's right picks are the level's puzzle data.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The colour (thread id 0 red, 1 green, 2 blue) each of the ten holes of the thread game takes.</summary>
    public static readonly int[] Pass11ThreadAnswer = { 0, 0, 1, 2, 1, 0, 2, 2, 1, 0 };
    /// <summary>The right pick of each of the stool game's five pairs (items i and i+5).</summary>
    public static readonly int[] Pass11StoolAnswer = { 0, 6, 2, 8, 4 };

    static partial void Wire11(Pass11Service_New pass)
    {
        Kit.FillDeep(pass);
        pass.data._propBeginValue = 1100;
        pass.data._propEndValue = 1105;
        Kit.Drop(pass.propButtonServices);
        pass.propButtonServices = new PropButtonService[0];
        Kit.MethodButtons(pass.mainObj.transform, pass, "Btn_EnterSZT", "Btn_EnterPZ", "Btn_EnterCXgame", "Btn_EnterCL", "Btn_EnterATS", "BTn_EnterSSH");
        Kit.Painting(pass._Hua);
        Kit.Eyes(pass._zc, 4, 4, 0.03f);
        Kit.SpellButton(pass._sf);

        // the dialogue: a tap on a bubble of the long talk (2-5) and of the last line (6) goes on
        Pass11_ChatService chat = pass._Pass11ChatService;
        Kit1012.Chats(chat._chat1, chat.transform, 7);
        for (int i = 0; i < chat._chat1.Count; i++)
        {
            TishiAnimation_Think think = chat._chat1[i]._Think;
            Wire(think.mainObj, think, "Click_duihua");
            if (i >= 2)
                Kit.On<Pass11Service_New>(think.nextEvent, p => p._Pass11ChatService.PlayChat());
        }

        // ZYN: a tap on her standing starts the opening talk, on her fallen asks her to lie down;
        // lying, she takes the jewellery; the book brings 1104 and 1105
        Npc_ZYNService zyn = pass._NPC_ZYNService;
        while (zyn._list_states.Count < 4)
            zyn._list_states.Add(Kit.Child(zyn.transform, "state" + zyn._list_states.Count));
        Wire(zyn._list_states[0], zyn, "Btn_Click_s1");
        Wire(zyn._list_states[2], zyn, "Btn_Click_s3");
        zyn.propUseButton = Kit.Use<Pass11Service_New>(zyn._list_states[3].transform, p => p._NPC_ZYNService.Btn_Useitem_1103_End(), 1103);
        zyn.propButtons = Kit1012.Props(zyn.propButtons, zyn._antaibook.transform, 1104, 1105);

        Npc_LFRService lfr = pass._NPC_LFRService;
        lfr.propButton = Kit.Prop(lfr.transform, 1103);
        lfr._tishi_think = Host.Build<TishiAnimation_Think>("think", lfr.transform);

        // the three views with a thread each
        Pass11CLService curtain = pass._Pass11CLService;
        Kit.Window(curtain, nest: true);
        curtain.propButton = Kit.Prop(curtain.mainObj.transform, 1100);
        Pass11PzService box = pass._Pass11PZService;
        Kit.Window(box, nest: true);
        box.propButton = Kit.Prop(box.mainObj.transform, 1102);
        Pass11SztService chest = pass._Pass11SZTService;
        Kit.Window(chest, nest: true);
        foreach (choutiservcie drawer in chest._list_chouti)
            Wire(drawer.gameObject, drawer, "Btn_Click");
        chest._propbutton1101 = Kit.Prop(chest._list_chouti[1]._open.transform, 1101);
        Kit.Window(pass._Pass11ATSService, nest: true);

        // the thread game: three threads set by their items, ten holes to colour
        Pass11CxService cx = pass._Pass11CXService;
        Kit.Window(cx, nest: true);
        Kit.Drop(cx.propusebuttons);
        cx.propusebuttons = new[]
        {
            Kit.Use(cx.mainObj.transform, Kit.Live<Pass11Service_New>(p => p._Pass11CXService.Btn_Useitem1100_End()),
                Kit.Live<Pass11Service_New>(p => p._Pass11CXService.Btn_Useitem1100_Fail()), 1100),
            Kit.Use(cx.mainObj.transform, Kit.Live<Pass11Service_New>(p => p._Pass11CXService.Btn_Useitem1102_End()),
                Kit.Live<Pass11Service_New>(p => p._Pass11CXService.Btn_Useitem1102_Fail()), 1102),
            Kit.Use(cx.mainObj.transform, Kit.Live<Pass11Service_New>(p => p._Pass11CXService.Btn_Useitem1101_End()),
                Kit.Live<Pass11Service_New>(p => p._Pass11CXService.Btn_Useitem1101_Fail()), 1101),
        };
        GameControl_Pass11CX threads = cx.gameControl_Pass11CX;
        threads._curstring = new List<int>(Pass11ThreadAnswer);
        Kit.Drop(threads._list_lines);
        Kit.Drop(threads._list_bus);
        Kit.Drop(new[] { threads._line });
        threads._list_lines = new List<pass11line>();
        for (int id = 0; id < 3; id++)
        {
            pass11line line = Host.Build<pass11line>("line" + id, threads.transform);
            line.gameObject.AddComponent<UIButton>();
            line.Id = id;
            threads._list_lines.Add(line);
        }
        threads._list_bus = new List<pass11bu>();
        for (int id = 0; id < 10; id++)
        {
            pass11bu hole = Host.Build<pass11bu>("hole" + id, threads.transform);
            hole.gameObject.AddComponent<UIButton>();
            hole.Id = id;
            threads._list_bus.Add(hole);
        }

        // the stool game: five pairs, one right pick each
        Pass11DZService stools = pass._Pass11DZService;
        Kit.Window(stools, nest: true);
        GameControl_Pa11DZ dz = stools.gameControl_Pa11DZ;
        Kit.Drop(dz._list_lws);
        Kit.Drop(new[] { dz._zhongzhuanDZ });
        dz._list_lws = new List<pass11_dz_lw>();
        for (int id = 0; id < 10; id++)
        {
            pass11_dz_lw stool = Host.Build<pass11_dz_lw>("stool" + id, dz.transform);
            stool.gameObject.AddComponent<UIButton>();
            stool.Id = id;
            stool._is_cur = System.Array.IndexOf(Pass11StoolAnswer, id) >= 0;
            dz._list_lws.Add(stool);
        }

        // the jewellery box: 1104 and 1105 put away in its two places
        Pass11SSHService jewels = pass._Pass11SSHService;
        Kit.Window(jewels, nest: true);
        jewels.propUseButton = Kit.Use(jewels.mainObj.transform, Kit.Live<Pass11Service_New>(p => p._Pass11SSHService.Btn_Useitem_End()),
            Kit.Live<Pass11Service_New>(p => p._Pass11SSHService.Btn_Useitem_Fail()), 1104, 1105);
        jewels._ls.RemoveAt(2);
    }
}
