// Level 19's prefab: the old man (his first words bring out the licorice 1915; the sword 1903 used on
// him starts the closing talk, his monologue and the black peach painting), the three hint windows
// (the first one's drawer holds the fire starter 1900), the new bowl 1901 in the scene, the herb
// cabinet (herbs 1908-1914, four in the pouch at most), the stove (lid, fire, new bowl, four herbs:
// 1908, 1911, 1913 and 1915 brew the medicine 1902), the master (dsy) who drinks it, the spell button
// that opens the sword rack and the maze (a body pushed by four buttons between walls to the exit),
// and the sword that falls when the maze is solved.
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The maze buttons in order (0 up, 1 down, 2 left, 3 right) that lead the body to the exit.</summary>
    public static readonly int[] Pass19MazePath = { 3, 0, 0, 3 };

    static partial void Wire19(Pass19Service pass)
    {
        PassTenNineDataInfo info = pass.data.dataInfo;
        info.propIdBeginValue = 1900;
        info.propIdEndValue = 1915;
        Transform scene = pass.mainObj.transform;
        Kit.Eyes(pass.ZCServices, 1, 1, 0.1f, hidden: true);
        Kit.Painting(pass.blackTaohua).SetActive(false);
        Kit.Window(pass.yaocai1Service, nest: true, closed: true);
        Kit.Window(pass.yaocai1Service2, nest: true, closed: true);
        Kit.Window(pass.yaocai1Service3, nest: true, closed: true);
        Kit.Window(pass.yaogui, nest: true, closed: true);
        Kit.Window(pass.aoYao, nest: true, closed: true);
        Kit.Window(pass.jianjiaService, nest: true, closed: true);
        Kit.Window(pass.miGongGameService, nest: true, closed: true);
        Kit.MethodButtons(scene, pass, "ButtonClick_enterYaoCai1", "ButtonClick_enterYaoCai2", "ButtonClick_enterYaoCai3", "BtnClick_YaoGui", "BtnClick_AoYao");
        foreach (GameObject go in new[] { pass.jianjiaBtn, pass.gancaoControl.gameObject, pass.wanHao, pass.wanHuai, pass.yao, pass.LyTexture.gameObject })
            go.transform.SetParent(scene, false);
        Wire(pass.jianjiaBtn, pass, "ButtonClick_OpenJianjia");
        pass.yao.AddComponent<UISprite>();
        pass.yao.SetActive(false);

        // The talk: the old man, his second bubble, the master; a tap on a line of the closing talk goes on.
        pass.think_O2dmansay = Host.Build<TishiAnimation_Think>("think_O2dmansay", scene);
        pass.think_dsy = Host.Build<TishiAnimation_Think>("think_dsy", scene);
        foreach (TishiAnimation_Think think in new[] { pass.think_Oldmansay, pass.think_O2dmansay, pass.think_dsy })
            Kit.Bubble(think);
        Kit.On<Pass19Service>(pass.think_Oldmansay.nextEvent, p => p.BtnClick_ClickOldManDuiHua());
        Kit.On<Pass19Service>(pass.think_dsy.nextEvent, p => p.BtnClick_ClickOldManDuiHua());
        pass.duihuaArr = new DuihuaData[4];
        for (int i = 0; i < 4; i++)
            pass.duihuaArr[i] = new DuihuaData { endPos = 500 - 100 * i, str = "line " + i, think = i % 2 == 0 ? pass.think_Oldmansay : pass.think_dsy };

        // The old man: a tap talks; the sword used on him ends his story.
        PropUseButtonService oldman = Kit.Use<Pass19Service>(scene, p => p.Userdbj(), 1903);
        oldman.name = "oldman";
        oldman.mainObj = Kit.Child(oldman.transform, "mark");
        Kit.On<Pass19Service>(oldman.failureEvent, p => p.BtnClick_ClickOldManDuiHua());
        PropButtonService19_NotDes_GanCao gancao = pass.gancaoControl;
        gancao.propId = 1915;
        gancao.button.transform.SetParent(gancao.mainObj.transform, false);
        pass.gancao = gancao.gameObject;

        // The first hint's drawer.
        FindYCTishi1Service hint = pass.yaocai1Service;
        Wire(Kit.Child(hint.mainObj.transform, "drawer"), hint, "BtnCLick_OpenChouti");
        hint.chouti.transform.SetParent(hint.mainObj.transform, false);

        // The herb cabinet: drawer i holds herb 1908+i, taken again and again.
        YaoGuiTCService yaogui = pass.yaogui;
        Wire(yaogui.zhedang, yaogui, "Click_zhedang");
        yaogui.drawerModels = new DrawerModel[7];
        yaogui.propBtServices = new PropButtonService[7];
        for (int i = 0; i < 7; i++)
        {
            DrawerModel drawer = Kit.Drawer(yaogui.mainObj.transform, i);
            int id = i;
            Kit.On<Pass19Service>(drawer.overEvent, p => p.yaogui.FinishEvent_openDrawer(id));
            yaogui.drawerModels[i] = drawer;
            yaogui.propBtServices[i] = Kit.PropWithButtonInMain(drawer.drawer_OpenObj.transform, 1908 + i);
            Kit.On<Pass19Service>(yaogui.propBtServices[i].overEvent, p => p.yaogui.Check_Prop_Event(id));
        }

        // The stove: the lid, the herbs, the fire, the bowls; six smokes.
        AoYaoTCService stove = pass.aoYao;
        Transform inside = stove.mainObj.transform;
        Wire(stove.lugaiBtObj, stove, "ButtonClick_OpenGai");
        stove.propUseBtService = Kit.Use<Pass19Service>(inside, p => p.aoYao.FinishEvent_SuccessUseYao(), 1908, 1909, 1910, 1911, 1912, 1913, 1914, 1915);
        PropUseButtonService fire = Kit.Use<Pass19Service>(inside, p => p.aoYao.BtnClick_UseFire(), 1900);
        PropUseButtonService bowl = Kit.Use<Pass19Service>(stove.wanHuai.transform, p => p.aoYao.BtnClick_UseWan(), 1901);
        Kit.On<Pass19Service>(bowl.failureEvent, p => p.aoYao.Btnclick_ClickWan());
        stove.yanwuSprites = new UISprite[6];
        for (int i = 0; i < 6; i++)
            stove.yanwuSprites[i] = Kit.Child(inside, "yanwu" + i).AddComponent<UISprite>();
        stove.wanWithYao.SetActive(false);
        stove.shuiSprit.SetActive(false);
        PropButtonService medicine = Kit.PropWithButtonInMain(stove.wanWithYao.transform, 1902);
        Kit.On<Pass19Service>(medicine.overEvent, p => p.aoYao.GetYao());

        // The master drinks the medicine; the spell button then opens the rack and the maze.
        PropUseButtonService dsy = Kit.Use<Pass19Service>(scene, p => p.HeYao(), 1902);
        ShifaService shifa = pass.shifaBtn;
        Kit.SpellButton(shifa);
        Wire(pass.jianjiaService.migongEnter, pass, "ButtonClick_MiGongGame");

        // The maze: a box body without gravity, a wall above its start, the exit up and to the right.
        MiGongGameTCService maze = pass.miGongGameService;
        Transform board = maze.mainObj.transform;
        maze.btns = new UIButton[4];
        for (int i = 0; i < 4; i++)
            maze.btns[i] = Kit.Child(board, new[] { "up", "down", "left", "right" }[i]).AddComponent<UIButton>();
        maze.player.transform.SetParent(board, false);
        maze.player.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
        maze.player.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider2D wall = Kit.Child(board, "wall").AddComponent<BoxCollider2D>();
        wall.transform.localPosition = new Vector3(0, 30, 0);
        wall.size = new Vector2(40, 10);
        MiGongSucSer exit = Host.Build<MiGongSucSer>("exit", board);
        exit.transform.localPosition = new Vector3(80, 80, 0);
        BoxCollider2D door = exit.gameObject.AddComponent<BoxCollider2D>();
        door.size = new Vector2(30, 30);
        door.isTrigger = true;

        // The sword falls into reach once the maze is solved.
        PropButtonService sword = Kit.PropWithButtonInMain(scene, 1903);
        pass.sword = sword.gameObject;

        pass.useService = new[] { oldman, fire, bowl, dsy };
        pass.propButtonServices = new[] { Kit.PropWithButtonInMain(hint.chouti.transform, 1900), Kit.PropWithButtonInMain(scene, 1901), medicine, sword };
    }
}
