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
        Kit.Eyes(pass.zCService, 1, 1, 0.1f, hidden: true);
        Kit.Painting(pass.hua).SetActive(false);
        Kit.Bubble(pass.think_dsy);
        pass.npcBT.transform.SetParent(scene, false);
        Wire(pass.npcBT, pass, "Enter_npc");
        Kit.MethodButtons(scene, pass, "Enter_hua", "Enter_qipan", "Enter_ssh", "Enter_tishi");
        Kit.Window(pass.huaService, nest: true, closed: true);
        Kit.Window(pass.npcService, nest: true, closed: true);
        Kit.Window(pass.qipanService, nest: true, closed: true);
        Kit.Window(pass.sshService, nest: true, closed: true);
        Kit.WindowByChildOrder(pass.tishiService, nest: true);

        // The flower opens a step a tap; the bean 1602 lies in the open one.
        Pass16hua hua = pass.huaService;
        foreach (GameObject step in hua.hua)
            Wire(step, hua, "Click_hua");
        PropButtonService bean = Kit.PropWithButtonInMain(hua.hua[2].transform, 1602);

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
        ssh.useprop = Kit.Use<Pass16Service>(ssh.tu.transform, p => p.sshService.UseProp(), 1600, 1601, 1602, 1603);
        PropButtonService charm = Kit.PropWithButtonInMain(ssh.prop1604.transform, 1604);

        // The master: four looks (3 after the signal), the young lady's three; the charm's place, the
        // spell, the signal (ten wave points, then its two lines and the end picture).
        Pass16NPC npc = pass.npcService;
        npc.dsyState = Kit.Objects(npc.mainObj.transform, "dsy", 4);
        npc.ynState = Kit.Objects(npc.mainObj.transform, "yn", 3);
        npc.use1604 = Kit.Use<Pass16Service>(npc.mainObj.transform, p => p.npcService.Use1604(), 1604).gameObject;
        ShifaService shifa = npc.shifaBT;
        Kit.SpellButton(shifa);
        npc.jiemi.transform.SetParent(npc.mainObj.transform, false);
        npc.shixianBT.transform.SetParent(npc.jiemi.transform, false);
        Transform line = npc.lineService.transform;
        line.SetParent(npc.jiemi.transform, false);
        for (int i = 0; i < 10; i++)
            Kit.Child(line, "point" + i).transform.SetSiblingIndex(i);

        // The card pairs: four cards a round, their frames under kuang.
        Pass16jiao jiao = pass.jiaoService;
        Kit.WindowByChildOrder(jiao, nest: true);
        Transform cards = jiao.mainObj.transform;
        jiao.item = new Pass16JiaoItem[4];
        jiao.sprites = new UISprite[4];
        jiao.xieStr = new[] { "xie0", "xie1", "xie2", "xie3" };
        for (int i = 0; i < 4; i++)
        {
            jiao.item[i] = Host.Build<Pass16JiaoItem>("card" + i, cards);
            jiao.sprites[i] = jiao.item[i].button.gameObject.AddComponent<UISprite>();
            Kit.Child(jiao.kuang, "frame" + i);
        }

        pass.propButtonServices = new[]
        {
            Kit.PropWithButtonInMain(scene, 1600),
            Kit.PropWithButtonInMain(scene, 1601),
            bean,
            Kit.PropWithButtonInMain(scene, 1603),
            charm,
        };
        pass.useService = new[] { ssh.useprop, npc.use1604.GetComponent<PropUseButtonService>() };
    }
}
