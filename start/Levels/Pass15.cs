// Level 15's prefab: the drawer with the fan (1500) that the feverish master (dsy) takes, the spell
// that opens the tap game (fei), the herb cabinet of sixteen drawers (herbs 1501-1516, four at a time),
// the furnace that brews the right four (1501-1504), the bowl (1517) that takes the brew, the medicine
// (1518) for the master, the talk, his thoughts (three scenes, hint pages) with the pin game of three
// boards, and the painting.
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire15(Pass15Service pass)
    {
        pass.data.propIdBeginValue = 1500;
        pass.data.propIdEndValue = 1518;
        Transform scene = pass.mainObj.transform;
        Kit.Eyes(pass.zCService, 1, 1, 0.1f, hidden: true);
        Kit.Painting(pass.huaService).SetActive(false);
        Kit.SpellButton(pass.shifa);

        // The master's states 0-5 and the furnace's 0 idle, 1 wrong brew, 2 boiling, 3 pouring, 4 done.
        pass.dsyState = Kit.Objects(scene, "dsy", 6);
        pass.yaolu = Kit.Objects(scene, "yaolu", 5);
        Wire(pass.dsyState[0], pass, "Click_Dsy");
        Wire(Kit.Child(scene, "yn"), pass, "Click_yn");
        Wire(Kit.Child(scene, "chouti"), pass, "Enter_chouti");
        Wire(Kit.Child(scene, "yaogui"), pass, "Enter_yaogui");
        Wire(pass.yaolu[0], pass, "Enter_yaolu");

        // The talk and the thought bubble that leads into the master's thoughts.
        pass.think_dsy = Host.Build<TishiAnimation_Think>("think_dsy", scene);
        pass.think_yn = Host.Build<TishiAnimation_Think>("think_yn", scene);
        foreach (TishiAnimation_Think npc in new[] { pass.think_dsy, pass.think_yn })
        {
            Kit.Bubble(npc);
            Kit.On<Pass15Service>(npc.nextEvent, p => p.Click_duihua());
        }
        Wire(pass.think_dsy.enterSixuObj, pass.think_dsy, "buttonClick_press");
        Kit.On<Pass15Service>(pass.think_dsy.pressEvent, p => p.Enter_sixu());
        pass.duihuaArr = new DuihuaData[4];
        for (int i = 0; i < 4; i++)
            pass.duihuaArr[i] = new DuihuaData { endPos = -300 * (i % 2), str = "line " + i, think = i % 2 == 0 ? pass.think_dsy : pass.think_yn };

        // The props and where they are used.
        foreach (ViewWindowService w in new ViewWindowService[] { pass.choutiService, pass.feiService, pass.yaoguiService, pass.yaoluService,
            pass.scene1Service, pass.scene2Service, pass.scene3Service, pass.tishiService, pass.gameService })
            Kit.WindowByChildOrder(w, nest: true);
        Pass15chouti chouti = pass.choutiService;
        Wire(chouti.close, chouti, "Click_open");
        Wire(chouti.open, chouti, "Click_close");
        pass.propButtonServices = new[]
        {
            Kit.PropWithButtonInMain(chouti.open.transform, 1500),
            Kit.PropWithButtonInMain(scene, 1517),
            Kit.PropWithButtonInMain(pass.yaolu[4].transform, 1518),
        };
        pass.useService = new[]
        {
            Kit.Use<Pass15Service>(pass.dsyState[0].transform, p => p.Use1500(), 1500),
            Kit.Use<Pass15Service>(pass.yaolu[2].transform, p => p.Use1517true(), 1517),
            Kit.Use<Pass15Service>(pass.dsyState[2].transform, p => p.Use1518(), 1518),
        };

        // The tap game: four places, one pops up at a time; a tap beside it starts over.
        Pass15fei fei = pass.feiService;
        fei.feiBT = new UIButton[4];
        for (int i = 0; i < 4; i++)
            fei.feiBT[i] = Wire(Kit.Child(fei.mainObj.transform, "fei" + i), fei, "Click_true");
        Wire(Kit.Child(fei.mainObj.transform, "beside"), fei, "Click_false");

        // The herb cabinet: drawer i holds herb 1501+i, taken again and again, four at a time.
        Pass15yaogui yaogui = pass.yaoguiService;
        yaogui.drawerModels = new DrawerModel[16];
        yaogui.propBtServices = new PropButtonService[16];
        for (int i = 0; i < 16; i++)
        {
            DrawerModel drawer = Kit.Drawer(yaogui.mainObj.transform, i);
            int id = i;
            Kit.On<Pass15Service>(drawer.overEvent, p => p.yaoguiService.Z_finishEvent_openDrawer(id));
            yaogui.drawerModels[i] = drawer;
            PropButtonService herb = Kit.PropWithButtonInMain(drawer.drawer_OpenObj.transform, 1501 + i);
            Kit.On<Pass15Service>(herb.overEvent, p => p.yaoguiService.Z_check_prop_event(id));
            yaogui.propBtServices[i] = herb;
        }
        Wire(yaogui.zhedang, yaogui, "Click_zhedang");

        // The furnace takes herbs one by one.
        Pass15yaolu yaolu = pass.yaoluService;
        yaolu.trans = new Transform[5];
        for (int i = 0; i < 5; i++)
            yaolu.trans[i] = Kit.Child(yaolu.mainObj.transform, "path" + i).transform;
        yaolu.use = Kit.Use<Pass15Service>(yaolu.mainObj.transform, p => p.yaoluService.Use_YaoTrue(),
            1501, 1502, 1503, 1504, 1505, 1506, 1507, 1508, 1509, 1510, 1511, 1512, 1513, 1514, 1515, 1516);

        // The thoughts: scene 1 → 2 → 3 → the pins; each scene opens two hint pages.
        Pass15Scene3 scene3 = pass.scene3Service;
        Kit.Bubble(scene3.think);
        scene3.npc = Kit.Objects(scene3.mainObj.transform, "npc", 4);
        pass.tishiService.btObj = Kit.Objects(pass.tishiService.mainObj.transform, "page", 4);
        LvNext(pass.scene1Service, p => p.scene2Service.OpenShow());
        LvNext(pass.scene2Service, p => p.scene3Service.OpenShow());
        LvNext(scene3, p => p.gameService.OpenShow());
        Wire(Kit.Child(pass.scene1Service.mainObj.transform, "hint0"), pass.scene1Service, "Enter0");
        Wire(Kit.Child(pass.scene1Service.mainObj.transform, "hint2"), pass.scene1Service, "Enter2");
        Wire(Kit.Child(pass.scene2Service.mainObj.transform, "hint1"), pass.scene2Service, "Enter1");
        Wire(Kit.Child(pass.scene2Service.mainObj.transform, "hint3"), pass.scene2Service, "Enter3");

        // The pins: twelve buttons and the pins they raise, one board a round.
        Pass15game game = pass.gameService;
        game.buttons = new UIButton[12];
        for (int i = 0; i < 12; i++)
        {
            game.buttons[i] = Kit.Child(game.mainObj.transform, "pin" + i).AddComponent<UIButton>();
            game.buttons[i].gameObject.AddComponent<Pass15GameItem>().id = i;
        }
        game.zhen = Kit.Objects(game.mainObj.transform, "zhen", 12);
        game.ban = Kit.Objects(game.mainObj.transform, "ban", 3);
    }

    /// <summary>A button in a thought scene that opens the next one.</summary>
    static void LvNext(ViewWindowService w, System.Action<Pass15Service> open)
    {
        UIButton next = Kit.Child(w.mainObj.transform, "next").AddComponent<UIButton>();
        EventDelegate.Add(next.onClick, () => open(Pass15Service.instance));
    }
}
