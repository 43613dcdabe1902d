// Level 12 (Pass12Service_New): the prefab wiring its jobs read. DXJ's bubbles come in three rounds;
// her four toys: the drum 1200 in the room, 1201 in the bookshelf's first box, 1202 in its second box
// (a three-wheel roller lock), 1203 on the shelf; LFR's talisman 1204 after the bolt game. The roller
// code and the bolt rows are the level's puzzle data.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>How many bubbles each of the three rounds holds.</summary>
    public static readonly int[] Pass12BubbleRounds = { 2, 3, 4 };
    /// <summary>The bookshelf lock: where its three wheels start and the code that opens it.</summary>
    public static readonly int[] Pass12LockStart = { 0, 0, 0 }, Pass12LockCode = { 3, 1, 8 };

    static partial void Wire12(Pass12Service_New pass)
    {
        Kit.FillDeep(pass);
        pass.data._propBeginValue = 1200;
        pass.data._propEndValue = 1204;
        pass.propButtonServices = Kit1012.Props(pass.propButtonServices, pass.mainObj.transform, 1200);
        Kit.MethodButtons(pass.mainObj.transform, pass, "Btn_EnterShujia");
        Kit.Painting(pass._Hua);
        Kit.Eyes(pass._zc, 4, 4, 0.03f);
        Kit.SpellButton(pass._shifa_12);
        Pass12ChatService chat = pass._chatservice;
        Kit1012.Chats(chat._LFR, chat.transform, 6);

        // DXJ: her bubbles, then the four toys in order
        Npc_dxj_Service dxj = pass._Npc_dxj_Service;
        Wire(dxj.gameObject, dxj, "Btn_ClickDXJ");
        for (int i = 0; i < 4; i++)
        {
            if (i >= dxj._items.Count)
            {
                dxj._items.Add(Kit.Child(dxj.transform, "_items" + i));
                dxj._itemani.Add(Kit.Child(dxj.transform, "_itemani" + i).AddComponent<Animator>());
                dxj._useanis.Add(Host.Build<UseItemAni>("_useanis" + i, dxj.transform));
            }
            dxj._item_end_pos.Add(new Vector3(-150 + 100 * i, 50, 0));
        }
        GameControl_qipao_pass12 bubbles = dxj._game;
        Kit.Drop(bubbles._listlanshu);
        bubbles._listlanshu = new List<Npc_dxj_paopao_lunshu>();
        for (int r = 0; r < Pass12BubbleRounds.Length; r++)
        {
            Npc_dxj_paopao_lunshu round = Host.Build<Npc_dxj_paopao_lunshu>("round" + r, bubbles.transform);
            Kit.Drop(round._listpaopao);
            round._listpaopao = new List<Npc_dxj_paopaop_pass12>();
            round._curstring = Pass12BubbleRounds[r];
            for (int b = 0; b < round._curstring; b++)
            {
                Npc_dxj_paopaop_pass12 bubble = Host.Build<Npc_dxj_paopaop_pass12>("bubble" + b, round.transform);
                UnityEngine.Object.DestroyImmediate(bubble._box.gameObject);
                bubble._box = bubble.gameObject.AddComponent<BoxCollider>();
                bubble.gameObject.AddComponent<UIButton>();
                bubble._startpos = new Vector3(-200 + 100 * b, 100 * r, 0);
                bubble._menkou = new Vector3(600, 0, 0);
                round._listpaopao.Add(bubble);
            }
            bubbles._listlanshu.Add(round);
        }

        // LFR: a tap is her talk; the talisman shows after the bolt game and is put on her
        Npc_lfr_Service lfr = pass._Npc_llr_Service;
        Wire(lfr.gameObject, chat, "Btn_Click_LFR");
        lfr.prop = Kit.Prop(lfr.transform, 1204);
        lfr.propUse = Kit.Use(lfr._llrstate[1].transform, Kit.Live<Pass12Service_New>(p => p._Npc_llr_Service.Btn_UseItem_1204_End()),
            Kit.Live<Pass12Service_New>(p => p._Npc_llr_Service.Btn_UseItem_1204_Fail()), 1204);

        // the bookshelf: box 1 opens with a tap, box 2 by its roller lock
        Pass12ShujiaService shelf = pass._Pass12ShujiaService;
        Kit.Window(shelf, nest: true);
        Wire(shelf._close1, shelf, "OpenBox1");
        Wire(shelf._close2, shelf, "Enter_Box2Game");
        Kit.Drop(shelf.propButtons);
        shelf.propButtons = new[] { Kit.Prop(shelf._open1.transform, 1201), Kit.Prop(shelf._open2.transform, 1202), Kit.Prop(shelf.mainObj.transform, 1203) };
        GameControl_Pass12_Shujia wheels = shelf._game;
        wheels._startString = new List<int>(Pass12LockStart);
        wheels._curstring = new List<int>(Pass12LockCode);
        for (int i = 0; i < wheels._list_moulde.Count; i++)
        {
            int index = i;
            Kit.Wheel(wheels._list_moulde[i], i, Kit.Live<Pass12Service_New>(p => p._Pass12ShujiaService._game.GameOver_Interface(index)));
        }

        // the bolt game the spell button opens: two rows of three bolts, three levers
        Pass12MenshuanService bolts = pass._Pass12MenshuanService;
        Kit.Window(bolts, nest: true);
        GameControl_Pass12menshuan game = bolts._game;
        Kit.MethodButtons(game.transform, game, "Btn_addnull", "Changenull", "Backnull");
        foreach (pass12_mushuan_service bolt in game._l1.Concat(game._l2))
        {
            Kit.Child(bolt.transform, "have");
            Kit.Child(bolt.transform, "null");
        }
    }
}
