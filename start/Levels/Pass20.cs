// Level 20 (PassTL3_Service_New): the prefab wiring its jobs read. The opening talk; the box's three-wheel
// lock; the spell button to the hairpin game (three buttons, each moving two pins); the bird that eats the
// worms found under two stones and three grass clumps (the bag holds one item 2000-2004 for 1-5 worms) and
// drops as many times, from its branch and from its second perch right above the butler; the butler's
// talk; the thought bubble to the colour-dot game; the painting. The lock code, the pins' stops, the
// bird's perches and the dot paths are the level's puzzle data.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The box lock: where its three wheels start and the code that opens it.</summary>
    public static readonly int[] Pass20BoxStart = { 0, 0, 0 }, Pass20BoxCode = { 2, 6, 3 };
    /// <summary>The bird's branch, its second perch (over the butler) and the butler's place.</summary>
    public static readonly Vector3 Pass20Branch = new Vector3(-300, 200, 0), Pass20Perch = new Vector3(300, 200, 0), Pass20Butler = new Vector3(300, 0, 0);
    /// <summary>The dot game: points "rc" (row, column) of a 3x4 grid; colour c (0 yellow, 1 blue, 2 green)
    /// starts at "c0" and must pass every point of its path; "12" is on both the blue and the green path.</summary>
    public static readonly string[][] Pass20DotPaths = { new[] { "01", "02", "03" }, new[] { "11", "12", "13", "23" }, new[] { "21", "22", "12" } };

    static partial void Wire20(PassTL3_Service_New pass)
    {
        Kit.FillDeep(pass);
        pass.data._propBeginValue = 2000;
        pass.data._propEndValue = 2004;
        Kit.Drop(pass.propButtonServices);
        pass.propButtonServices = new PropButtonService[0];
        Transform scene = pass.mainObj.transform;
        Kit.MethodButtons(scene, pass, "Btn_EnterHZ");
        Kit.Eyes(pass._zc, 4, 4, 0.03f);
        Kit.Painting(pass._Hua);
        Kit.SpellButton(pass._Shifa);

        // the talk: ten lines (8 the thought that opens the dot game, 9 the last words); a tap on a line or
        // on the girl goes on
        PassTL3_ChatService chat = pass._ChatService;
        chat.data_New = pass.data;
        chat._chat1 = new List<ChatModule_pass11_1>();
        for (int i = 0; i < 10; i++)
        {
            ChatModule_pass11_1 line = Kit2021.Chat(chat.transform, "chat" + i);
            Kit.On<PassTL3_Service_New>(line._Think.nextEvent, p => p._ChatService.ShowChat());
            chat._chat1.Add(line);
        }
        Wire(chat._chat1[8]._Think.enterSixuObj, pass, "Btn_EnterThink");
        Wire(Kit.Child(scene, "girl"), chat, "ShowChat");

        // the box and its lock
        PassTL3_hezi1Service box = pass._PassTL3_HeziService;
        Kit.Window(box, nest: true);
        Wire(box._close, box, "Btn_EnterGame");
        GameControl_PassTL3_Hezi wheels = box._game;
        wheels._startString = new List<int>(Pass20BoxStart);
        wheels._curstring = new List<int>(Pass20BoxCode);
        for (int i = 0; i < wheels._list_moulde.Count; i++)
        {
            int index = i;
            Kit.Wheel(wheels._list_moulde[i], i, Kit.Live<PassTL3_Service_New>(p => p._PassTL3_HeziService._game.GameOver_Interface(index)));
        }

        // the hairpins: three pins of five stops, three buttons
        PassTL3_ZhuChaiService hair = pass._PassTL3_ZhuchuaiService;
        Kit.Window(hair, nest: true);
        GameControl_PassTL3_zhuchai pins = hair._game;
        pins._chazi1 = pins._chazi1 ?? Host.Build<passTl3_zhuchai>("chazi1", pins.transform);
        pins._chazi2 = Host.Build<passTl3_zhuchai>("chazi2", pins.transform);
        pins._chazi3 = Host.Build<passTl3_zhuchai>("chazi3", pins.transform);
        foreach (passTl3_zhuchai pin in new[] { pins._chazi1, pins._chazi2, pins._chazi3 })
            pin._list_pos = new List<float> { -100, -50, 0, 50, 100 };
        for (int k = 1; k <= 3; k++)
            Wire(Kit.Child(pins.transform, "Btn_Chazi" + k), pins, "Btn_Chazi" + k);

        // the heart (letter) shown after the hairpins
        Wire(pass._PassTl3_dxj_Service._xin, pass, "Btn_EnterXIn");
        Kit.Window(pass._PassTL3_xinService, nest: true);

        // the worms: under two stones and three grass clumps
        PassTL3_propadd worms = pass._PassTL3_AddpropService;
        worms.data_New = pass.data;
        Kit.Drop(worms.propButtons);
        Kit.Drop(pass._list_shitou);
        Kit.Drop(pass._list_caocong);
        pass._list_shitou = new List<PassTL3_Shitou>();
        pass._list_caocong = new List<PassTL3_caocong>();
        worms.propButtons = new PropButtonService[5];
        for (int i = 0; i < 5; i++)
        {
            Transform spot = Kit.Child(scene, "spot" + i).transform;
            spot.localPosition = new Vector3(-600 + 150 * i, -200, 0);
            Transform under = spot;
            if (i < 2)
            {
                PassTL3_Shitou stone = Host.Build<PassTL3_Shitou>("shitou" + i, spot);
                stone.gameObject.AddComponent<UIButton>();
                stone._xoffice = 80;
                pass._list_shitou.Add(stone);
            }
            else
            {
                PassTL3_caocong grass = Host.Build<PassTL3_caocong>("caocong" + i, spot);
                grass.gameObject.AddComponent<UIButton>();
                UnityEngine.Object.DestroyImmediate(grass._daoju);
                grass._daoju = Kit.Child(spot, "daoju");
                grass._yoffice = 60;
                under = grass._daoju.transform;
                pass._list_caocong.Add(grass);
            }
            PassTL3_propbutton worm = Kit.PropWithButtonInMain<PassTL3_propbutton>(under, 2000 + i);
            int index = i;
            Kit.On<PassTL3_Service_New>(worm.overEvent, p => p._PassTL3_AddpropService.AddProp(index));
            worms.propButtons[i] = worm;
        }

        // the bird: a tap (with the worms chosen) feeds it; its flights are its animation clips
        PassTL3_xn_Service bird = pass._PassTL3_xn_Service;
        bird._stsartPos = Pass20Branch;
        bird._chat_xn = Kit2021.Chat(bird.transform, "think_xn");
        UnityEngine.Object.DestroyImmediate(bird._Xn_Ani.gameObject);
        bird._Xn_Ani = bird.gameObject.AddComponent<Animator>();
        Pass20Wings wings = bird.gameObject.AddComponent<Pass20Wings>();
        wings.branch = Pass20Branch;
        wings.perch = Pass20Perch;
        Kit.Clip(bird._Xn_Ani, "isfly1", 1f, (0.5f, "ToPerch"), (1f, "BridEn2"));
        Kit.Clip(bird._Xn_Ani, "isfly2", 1.5f, (0.5f, "ToBranch"), (1.5f, "BridEn3"));
        bird._n.localPosition = new Vector3(0, -30, 0);
        Wire(bird.gameObject, bird, "BridJump");
        PassTL3_xn_shiService drop = Host.Prefab<PassTL3_xn_shiService>("shi");
        drop._speed = 300;
        drop.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
        drop.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        bird._shiObj = drop.gameObject;
        bird._shiTran = Kit.Child(scene, "drops").transform;

        // the butler (a drop on him starts his line, the end of it the next talk) and the ground
        PassTL3_gj_Service butler = pass._PassTL3_gj_Service;
        butler._shi_trna = bird._shiTran;
        butler._chat1 = Kit2021.Chat(butler.transform, "think_gj");
        Kit.On<PassTL3_Service_New>(butler._chat1._Think.nextEvent, p => p._PassTL3_gj_Service.ChangeState());
        Kit.On<PassTL3_Service_New>(butler._chat1._Think.overEvent, p => p._PassTL3_gj_Service.ChangeState());
        GameObject hit = Kit.Child(scene, "gj_box");
        hit.transform.localPosition = Pass20Butler;
        hit.AddComponent<BoxCollider>().isTrigger = true;
        hit.AddComponent<PassTL3_gj_box>();
        GameObject ground = Kit.Child(scene, "gj_box2");
        ground.transform.localPosition = new Vector3(0, -300, 0);
        ground.AddComponent<BoxCollider>().isTrigger = true;
        ground.AddComponent<PassTL3_gj_box2>();

        // the dot game: the grid, the colours, the line piece
        PassTL3_think_Service thought = pass._PssTL3_think_Service;
        Kit.Window(thought, nest: true);
        Gamecontrol_PassTL3_think dots = thought._game;
        Kit.Drop(dots._list_points);
        Kit.Drop(dots._list_PointS);
        Kit.Drop(dots._list_PointSource);
        Kit.Drop(dots._pointcookies);
        Kit.Drop(new[] { dots._PointTo });
        dots._PointTo = null;
        dots._list_points = new List<Tl3_point>();
        dots._list_PointS = new List<Tl3_point>();
        dots._list_PointSource = new List<Tl3_point>();
        dots._pointcookies = new List<Tl3_point>();
        dots._list_color = new List<Color> { Color.yellow, Color.blue, Color.green };
        GameObject piece = new GameObject("line");
        piece.transform.SetParent(Host.Assets, false);
        Kit.Child(piece.transform, "sprite").AddComponent<UISprite>();
        dots._line = piece;
        for (int r = 0; r < 3; r++)
            for (int c = 0; c < 4; c++)
            {
                Tl3_point point = Host.Build<Tl3_point>("" + r + c, dots.transform);
                point.gameObject.AddComponent<UIButton>();
                point._game = dots;
                point._Hang = r;
                point._Kuan = c;
                point.transform.localPosition = new Vector3(c * 100, -r * 100, 0);
                point._houxuantype = new List<int>();
                for (int colour = 0; colour < 3; colour++)
                    if (Array.IndexOf(Pass20DotPaths[colour], point.name) >= 0)
                        point._houxuantype.Add(colour);
                dots._list_points.Add(point);
                if (c == 0)
                    dots._list_PointS.Add(point);
            }
    }

    /// <summary>The bird's flights as its animation moves it: to the perch over the butler and home.</summary>
    public class Pass20Wings : MonoBehaviour
    {
        public Vector3 branch, perch;
        void ToPerch() { transform.localPosition = perch; }
        void ToBranch() { transform.localPosition = branch; }
    }

    /// <summary>Prefab parts of levels 20 and 21.</summary>
    static class Kit2021
    {
        /// <summary>A line of talk with its own bubble; a tap on the bubble (if tap) closes it and goes on.</summary>
        public static ChatModule_pass11_1 Chat(Transform parent, string name, bool tap = true)
        {
            TishiAnimation_Think think = Host.Build<TishiAnimation_Think>(name, parent);
            Kit.Bubble(think, tap);
            return new ChatModule_pass11_1 { _Think = think, _chatcontent = name };
        }
    }
}
