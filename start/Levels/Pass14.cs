// Level 14's prefab: the shield that breaks the sword (exj), the spell button that opens the arrow
// puzzle of the flowers (JM1), the clothes flying into the tree and the climb after them (JM2), the
// sickle (1400) that cuts the bamboo pole (1401) by the lake (HB2), the stick (1402) lit at the fire
// (HL, → 1403), the web burnt with it (JS) that frees the rope (1404), and the barber (HB1) who takes
// the pole and the rope; then the painting (HB3).
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire14(PassJD1_Service_New pass)
    {
        pass.data._propBeginValue = 1400;
        pass.data._propEndValue = 1404;
        Transform scene = pass.mainObj.transform;
        Kit.Eyes(pass._zc, 1, 1, 0.1f, hidden: true);

        // The talk: the three NPCs' bubbles; a tap on the young lady or the master talks.
        TishiAnimation_Think dsy = Host.Build<TishiAnimation_Think>("think_dsy", scene);
        TishiAnimation_Think exj = Host.Build<TishiAnimation_Think>("think_exj", scene);
        TishiAnimation_Think jfr = Host.Build<TishiAnimation_Think>("think_jfr", scene);
        TishiAnimation_Think[] says = { exj, exj, dsy, dsy, jfr, jfr };
        PassJD1_Chatservice chat = pass._JD1_chatService;
        chat._chat1.Clear();
        foreach (TishiAnimation_Think think in new[] { dsy, exj, jfr })
            Kit.Bubble(think);
        for (int i = 0; i < says.Length; i++)
            chat._chat1.Add(new ChatModule_pass11_1 { _Think = says[i], _chatcontent = "line " + i, _spriitename = "think" + i });
        JD1_exjService exjs = pass._JD1_exjService;
        Wire(exjs._ChatBox.gameObject, chat, "PlayChat");
        Wire(exjs._list_dunpais[0], exjs, "Btn_Click_Dunpai");
        JD1_dsyService dsys = pass._JD1_dsyService;
        foreach (GameObject state in dsys._list_States)
            Wire(state, chat, "PlayChat");

        // The spell button that opens the flowers, and the clothes in the tree that open the climb.
        ShifaService shifa = pass._Shifa;
        Kit.SpellButton(shifa);
        dsys._yishu.AddComponent<UISprite>();
        dsys._yishucurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        dsys._endPos = new Vector3(420, 160, 0);
        Wire(dsys._yishu, pass, "Btn_EnterJM2");

        // JM1: the flowers go in the order of their arrows (0 left, 1 right).
        PassJD1_FengService feng = pass._JD1_fengService;
        Kit.Window(feng, nest: true);
        feng._jump = Kit.Skip(feng.mainObj.transform, feng, "JumpGmme");
        GameControl_JD1_Fneg flowers = feng._game;
        flowers._list_smallFlowers.Add(Kit.Child(flowers.transform, "flower3"));
        flowers._curstrngs.AddRange(new[] { 0, 1, 1, 0 });
        Wire(flowers._Btns[0].gameObject, flowers, "Btn_Left");
        Wire(flowers._Btns[1].gameObject, flowers, "Btn_Right");

        // JM2: four rows of four places; the foot climbs a row each time it stands under the heart.
        PassJD1_JM2_Service jm2 = pass._JD1_jm2Service;
        Kit.Window(jm2, nest: true);
        jm2._jump = Kit.Skip(jm2.mainObj.transform, jm2, "JumpGame");
        GameControl_JD1_Jm2 climb = jm2._game;
        var rows = new[] { climb._group0, climb._group1, climb._group2, climb._group3 };
        for (int row = 0; row < 4; row++)
        {
            rows[row].Clear();
            for (int col = 0; col < 4; col++)
            {
                Transform place = Kit.Child(climb.transform, "place" + row + col).transform;
                place.localPosition = new Vector3(col * 100, 300 - row * 100, 0);
                rows[row].Add(place);
            }
        }
        Wire(Kit.Child(jm2.mainObj.transform, "left"), climb, "Btn_Left");
        Wire(Kit.Child(jm2.mainObj.transform, "right"), climb, "Btn_Right");

        // The props lying in the scene and in the popups, and the places they are used on.
        PassJD1_HB2_Service hb2 = pass._JD1_hb2Service;
        Kit.Window(hb2, nest: true);
        hb2._ZhuziProp = Kit.PropWithButtonInMain(hb2.mainObj.transform, 1401);
        hb2.propUseButton = Kit.Use<PassJD1_Service_New>(hb2.mainObj.transform, p => p._JD1_hb2Service.Btn_UseItem_1400_End(), 1400);
        Kit.On<PassJD1_Service_New>(hb2.propUseButton.failureEvent, p => p._JD1_hb2Service.Btn_UseItem_1400_Fial());
        PassJD1_HL_Service hl = pass._JD1_hlService;
        Kit.Window(hl, nest: true);
        hl._propbutoon = Kit.PropWithButtonInMain(hl.mainObj.transform, 1403);
        hl._propuse = Kit.Use<PassJD1_Service_New>(hl.mainObj.transform, p => p._JD1_hlService.Btn_UseItem_1402_End(), 1402);
        Kit.On<PassJD1_Service_New>(hl._propuse.failureEvent, p => p._JD1_hlService.Btn_UseItem_1402_Fail());
        PassJD1_JS_Service js = pass._JD1_jsService;
        Kit.Window(js, nest: true);
        js.propButton = Kit.PropWithButtonInMain(js.mainObj.transform, 1404);
        Wire(js._ZZ, js, "Btn_ClickMesh");
        pass.propButtonServices = new[] { Kit.PropWithButtonInMain(scene, 1400), hb2._ZhuziProp, Kit.PropWithButtonInMain(scene, 1402), hl._propbutoon, js.propButton };

        // The barber takes the pole, then the rope.
        PassJD1_HB1_Service hb1 = pass._JD1_hb1Service;
        Kit.Window(hb1, nest: true);
        Wire(Kit.Child(hb1.mainObj.transform, "jfr"), hb1, "Btn_ClickJFR");

        // The places in the scene that open the popups.
        Wire(Kit.Child(scene, "jfr"), pass, "Btn_EnterHB1");
        Wire(Kit.Child(scene, "hubian"), pass, "Btn_EnterHB2");
        Wire(Kit.Child(scene, "huolu"), pass, "Btn_EnterHL");
        Wire(Kit.Child(scene, "zhizhu"), pass, "Btn_EnterJS");

        // The painting.
        pass._JD1_hb3Service.returnObj = null;
        Kit.Painting(pass._JD1_hb3Service._hua).SetActive(false);
    }
}
