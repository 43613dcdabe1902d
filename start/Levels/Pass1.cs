// Level 1's prefab wiring: the room with the stove, the tea desk, the two quarrelling children and the
// letter. Props 100-108: flint 100 in the elder son's close-up, wood 102/104/105/106 about the room,
// kettle 107 and cup 108 on the desk, vine 103 in the vine close-up, shield 101 on the desk once made.
using UnityEngine;

public static partial class GameWorld
{
    static partial void Wire1(PassOneService pass)
    {
        Transform root = pass.transform;
        pass.data.propIdBeginValue = 100;
        pass.data.propIdEndValue = 108;
        pass.juqingStr = "醒来时，身边一片漆黑……";
        pass.clickEvent_changeView.overEvent.AddListener(pass.changeView_now);

        // the stove: four log slots, then the flint
        pass.mucaiObjs = new[] { pass.mucaiObjs[0], pass.mucaiObjs[1], pass.mucaiObjs[2], Kit.Child(root, "mucaiObjs3") };
        Wire(pass.enterHuoluViewBtn.gameObject, pass, "buttonClick_enterHuoluView");
        Kit.Button(pass.huoluBig_Obj.transform, "stove", pass, "buttonClick_bigHuoLu");
        Kit.Button(pass.huoluBig_Obj.transform, "leave", pass, "buttonClick_leaveHuoluView");

        // the elder son, thirsty; the younger daughter, wanting a shield; the lady
        Wire(pass.dashaoyeHeadBtn.gameObject, pass, "buttonClick_enterDashaoyeView1");
        Kit.Button(pass.dashaoyeBigObj.transform, "leave", pass, "buttonClick_leaveDashaoyeView");
        Wire(pass.shou_erxiaojie[0], pass, "buttonClick_Erxiaojie");
        Kit.Button(root, "jifuren", pass, "buttonClick_Jifuren");
        pass.dashaoyeThinkStr = new[] { "好渴啊……", "有热茶就好了", "先给我倒杯茶，再陪你玩！" };
        pass.erxiaojieThinkStr = new[] { "哥哥老欺负我！", "我要一面盾牌！" };
        pass.jifurenThinkStr = new[] { "这两个孩子，整天打闹。" };

        // the letter
        Wire(pass.emailObj, pass, "buttonClick_enterEmailView");
        Kit.Button(pass.emailBigObj.transform, "leave", pass, "buttonClick_leaveEmailView");

        // the desk: the tray under the cup takes the vine, the kettle pours when hot
        Wire(pass.tuoPanObj, pass, "buttonClick_tuoPan");
        pass.chahuService.propId = 107;
        pass.chahuService.@event.AddListener(pass.chahuService.DaoCha);
        pass.cupService.propId = 108;

        // the vine close-up
        Wire(pass.tengtiaoSmallObj, pass, "buttonClick_eneterTengtiaoView");
        Kit.Button(pass.tengtiaoBigObj.transform, "leave", pass, "buttonClick_leaveTengtiaoView");

        pass.propButtonServices = new[]
        {
            Kit.Prop(pass.dashaoyeBigObj.transform, 100, "flint"),
            Kit.Prop(pass.dunpaiObjOnDesk.transform, 101, "shield"),
            Kit.Prop(root, 102, "wood102"),
            Kit.Prop(pass.tengtiaoBigObj.transform, 103, "vine"),
            Kit.Prop(root, 104, "wood104"),
            Kit.Prop(root, 105, "wood105"),
            Kit.Prop(root, 106, "wood106"),
            pass.chahuService,
            pass.cupService,
        };

        // the new-player guide: a confirm plane, three pages and the arrows
        Pass1XinshouYD guide = pass.XinshouYD;
        Kit.Button(guide.YinDaoPlane.transform, "ok", guide, "OkBtn");
        Kit.Button(guide.YinDaoPlane.transform, "no", guide, "NoBtn");
        Kit.Button(guide.BtnObj.transform, "left", guide, "LeftBtn");
        Kit.Button(guide.BtnObj.transform, "right", guide, "RightBtn");
        Kit.Button(guide.BtnObj.transform, "quit", guide, "QuietBtn");
        for (int i = 0; i < 3; i++)
            Kit.Child(guide.BgObj.transform, "page" + i).AddComponent<UITexture>();
    }
}
