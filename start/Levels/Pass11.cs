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
        Kit1012.FillDeep(pass);
        pass.data._propBeginValue = 1100;
        pass.data._propEndValue = 1105;
        Kit1012.Drop(pass.propButtonServices);
        pass.propButtonServices = new PropButtonService[0];
        foreach (string m in new[] { "Btn_EnterSZT", "Btn_EnterPZ", "Btn_EnterCXgame", "Btn_EnterCL", "Btn_EnterATS", "BTn_EnterSSH" })
            Wire(Kit1012.Child(pass.mainObj.transform, m), pass, m);
        Kit1012.Hua(pass._Hua);
        Kit1012.Zc(pass._zc);
        Kit1012.Shifa(pass._sf);

        // the dialogue: a tap on a bubble of the long talk (2-5) and of the last line (6) goes on
        Pass11_ChatService chat = pass._Pass11ChatService;
        Kit1012.Chats(chat._chat1, chat.transform, 7);
        for (int i = 0; i < chat._chat1.Count; i++)
        {
            TishiAnimation_Think think = chat._chat1[i]._Think;
            Wire(think.mainObj, think, "Click_duihua");
            if (i >= 2)
                think.nextEvent.AddListener(Kit1012.Live(chat, c => c.PlayChat()));
        }

        // ZYN: a tap on her standing starts the opening talk, on her fallen asks her to lie down;
        // lying, she takes the jewellery; the book brings 1104 and 1105
        Npc_ZYNService zyn = pass._NPC_ZYNService;
        while (zyn._list_states.Count < 4)
            zyn._list_states.Add(Kit1012.Child(zyn.transform, "state" + zyn._list_states.Count));
        Wire(zyn._list_states[0], zyn, "Btn_Click_s1");
        Wire(zyn._list_states[2], zyn, "Btn_Click_s3");
        zyn.propUseButton = Kit1012.Use(zyn._list_states[3].transform, Kit1012.Live(zyn, z => z.Btn_Useitem_1103_End()), null, 1103);
        zyn.propButtons = Kit1012.Props(zyn.propButtons, zyn._antaibook.transform, 1104, 1105);

        Npc_LFRService lfr = pass._NPC_LFRService;
        lfr.propButton = Kit1012.Prop(lfr.transform, 1103);
        lfr._tishi_think = Host.Build<TishiAnimation_Think>("think", lfr.transform);

        // the three views with a thread each
        Pass11CLService curtain = pass._Pass11CLService;
        Kit1012.View(curtain);
        curtain.propButton = Kit1012.Prop(curtain.mainObj.transform, 1100);
        Pass11PzService box = pass._Pass11PZService;
        Kit1012.View(box);
        box.propButton = Kit1012.Prop(box.mainObj.transform, 1102);
        Pass11SztService chest = pass._Pass11SZTService;
        Kit1012.View(chest);
        foreach (choutiservcie drawer in chest._list_chouti)
            Wire(drawer.gameObject, drawer, "Btn_Click");
        chest._propbutton1101 = Kit1012.Prop(chest._list_chouti[1]._open.transform, 1101);
        Kit1012.View(pass._Pass11ATSService);

        // the thread game: three threads set by their items, ten holes to colour
        Pass11CxService cx = pass._Pass11CXService;
        Kit1012.View(cx);
        Kit1012.Drop(cx.propusebuttons);
        cx.propusebuttons = new[]
        {
            Kit1012.Use(cx.mainObj.transform, Kit1012.Live(cx, c => c.Btn_Useitem1100_End()), Kit1012.Live(cx, c => c.Btn_Useitem1100_Fail()), 1100),
            Kit1012.Use(cx.mainObj.transform, Kit1012.Live(cx, c => c.Btn_Useitem1102_End()), Kit1012.Live(cx, c => c.Btn_Useitem1102_Fail()), 1102),
            Kit1012.Use(cx.mainObj.transform, Kit1012.Live(cx, c => c.Btn_Useitem1101_End()), Kit1012.Live(cx, c => c.Btn_Useitem1101_Fail()), 1101),
        };
        GameControl_Pass11CX threads = cx.gameControl_Pass11CX;
        threads._curstring = new List<int>(Pass11ThreadAnswer);
        Kit1012.Drop(threads._list_lines);
        Kit1012.Drop(threads._list_bus);
        Kit1012.Drop(new[] { threads._line });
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
        Kit1012.View(stools);
        GameControl_Pa11DZ dz = stools.gameControl_Pa11DZ;
        Kit1012.Drop(dz._list_lws);
        Kit1012.Drop(new[] { dz._zhongzhuanDZ });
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
        Kit1012.View(jewels);
        jewels.propUseButton = Kit1012.Use(jewels.mainObj.transform, Kit1012.Live(jewels, j => j.Btn_Useitem_End()), Kit1012.Live(jewels, j => j.Btn_Useitem_Fail()), 1104, 1105);
        jewels._ls.RemoveAt(2);
    }
}
