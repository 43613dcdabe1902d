// Level 16's prefab: the three beans 1600-1602 (1602 in the flower that opens at the third tap), the
// piece 1603, the symbol lock (left/right presses in order) whose board takes the beans and the piece
// and gives the charm 1604, the master (npc) who takes the charm, the spell button that opens the card
// pairs (three rounds), the signal match, and the painting.
using UnityEngine;

public static partial class GameWorld
{
    /// <summary>The symbol lock's order: 1 the left button, 0 the right.</summary>
    public static readonly int[] Pass16LockOrder = { 1, 0, 0, 1, 0, 1 };

    static partial void Wire16(Pass16Service pass)
    {
        pass.data.propIdBeginValue = 1600;
        pass.data.propIdEndValue = 1605;
        Transform scene = pass.mainObj.transform;
        LvZc(pass.zCService);
        LvHua(pass.hua);
        LvThink(pass.think_dsy);
        pass.npcBT.transform.SetParent(scene, false);
        Wire(pass.npcBT, pass, "Enter_npc");
        foreach (string m in new[] { "Enter_hua", "Enter_qipan", "Enter_ssh", "Enter_tishi" })
            Wire(LvChild(scene, m), pass, m);
        Lv1619Window<Pass16Service>(pass.huaService, p => p.huaService);
        Lv1619Window<Pass16Service>(pass.npcService, p => p.npcService);
        Lv1619Window<Pass16Service>(pass.qipanService, p => p.qipanService);
        Lv1619Window<Pass16Service>(pass.sshService, p => p.sshService);
        LvLayout(pass.tishiService);

        // The flower opens a step a tap; the bean 1602 lies in the open one.
        Pass16hua hua = pass.huaService;
        foreach (GameObject step in hua.hua)
            Wire(step, hua, "Click_hua");
        PropButtonService bean = LvProp(hua.hua[2].transform, 1602);

        // The symbol lock, then its board: three beans and the piece, then the charm 1604.
        Pass16ssh ssh = pass.sshService;
        ssh.correctArr = Pass16LockOrder;
        ssh.tuBT = new[] { ssh.buttonR.transform, ssh.buttonL.transform };
        ssh.buttonL.transform.SetParent(ssh.jiemiObj.transform, false);
        ssh.buttonR.transform.SetParent(ssh.jiemiObj.transform, false);
        ssh.tu.transform.SetParent(ssh.openObj.transform, false);
        ssh.prop1604.transform.SetParent(ssh.openObj.transform, false);
        foreach (GameObject dou in ssh.tuDou)
            dou.transform.SetParent(ssh.tu.transform, false);
        ssh.tu1603.transform.SetParent(ssh.tu.transform, false);
        ssh.useprop = LvUse<Pass16Service>(ssh.tu.transform, p => p.sshService.UseProp(), 1600, 1601, 1602, 1603);
        PropButtonService charm = LvProp(ssh.prop1604.transform, 1604);

        // The master: four looks (3 after the signal), the young lady's three; the charm's place, the
        // spell, the signal (ten wave points, then its two lines and the end picture).
        Pass16NPC npc = pass.npcService;
        npc.dsyState = LvChildren(npc.mainObj.transform, "dsy", 4);
        npc.ynState = LvChildren(npc.mainObj.transform, "yn", 3);
        npc.use1604 = LvUse<Pass16Service>(npc.mainObj.transform, p => p.npcService.Use1604(), 1604).gameObject;
        ShifaService shifa = npc.shifaBT;
        Wire(LvChild(shifa.transform, "bt"), shifa, "ClickBT");
        LvChild(shifa.transform, "partc");
        npc.jiemi.transform.SetParent(npc.mainObj.transform, false);
        npc.shixianBT.transform.SetParent(npc.jiemi.transform, false);
        Transform line = npc.lineService.transform;
        line.SetParent(npc.jiemi.transform, false);
        for (int i = 0; i < 10; i++)
            LvChild(line, "point" + i).transform.SetSiblingIndex(i);

        // The card pairs: four cards a round, their frames under kuang.
        Pass16jiao jiao = pass.jiaoService;
        LvLayout(jiao);
        Transform cards = jiao.mainObj.transform;
        jiao.item = new Pass16JiaoItem[4];
        jiao.sprites = new UISprite[4];
        jiao.xieStr = new[] { "xie0", "xie1", "xie2", "xie3" };
        for (int i = 0; i < 4; i++)
        {
            jiao.item[i] = Host.Build<Pass16JiaoItem>("card" + i, cards);
            jiao.sprites[i] = jiao.item[i].button.gameObject.AddComponent<UISprite>();
            LvChild(jiao.kuang, "frame" + i);
        }

        pass.propButtonServices = new[] { LvProp(scene, 1600), LvProp(scene, 1601), bean, LvProp(scene, 1603), charm };
        pass.useService = new[] { ssh.useprop, npc.use1604.GetComponent<PropUseButtonService>() };
    }

    /// <summary>A popup, closed: its parts inside its main object, its fade events and close button.</summary>
    static void Lv1619Window<P>(ViewWindowService w, System.Func<P, ViewWindowService> live) where P : PassManageService
    {
        foreach (Transform part in w.transform)
            if (part != w.mainObj.transform && part != w.returnObj.transform) part.SetParent(w.mainObj.transform, false);
        LvWindow(w, live);
        w.mainObj.SetActive(false);
        w.returnObj.SetActive(false);
    }
}
