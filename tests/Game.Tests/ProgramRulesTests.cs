using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class ProgramRulesTests
{
    [Fact]
    public void Debug1()
    {
        var sb = new System.Text.StringBuilder();
        TestGame.Boot();
        MainViewService menu = TestGame.ToMenu();
        TopService top = SceneService.instance.getTopService();
        TestGame.Click(menu.state1.transform);
        Host.RunUntil(() => top.mainObj.activeSelf, 40);
        sb.AppendLine("errors0 " + Host.Errors.Count);
        TestGame.Click(top.itemInfoBT);
        var info = SceneService.instance.GetItemInfoCallOtherService();
        sb.AppendLine("album " + info._IteminfoMainPal.gameObject.activeSelf + " modules " + TestGame.Level()._ItemInfoModules.Count);
        sb.AppendLine("errors1 " + string.Join("\n", Host.Errors.Select(e => e.Split('\n').Take(4).Aggregate((a,b)=>a+b))));
        Host.Errors.Clear();
        TestGame.Click(top.guideBT);
        sb.AppendLine("guide " + SceneService.instance.getGuideNav().mainObj.activeSelf);
        sb.AppendLine("errors2 " + string.Join("\n", Host.Errors.Select(e => e.Split('\n').Take(4).Aggregate((a,b)=>a+b))));
        Host.Errors.Clear();
        // skip mini game
        var jump = Host.Build<JumpGameDely>("jump", TestGame.Level().mainObj.transform);
        bool skipped = false;
        jump.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => skipped = true));
        Host.Step(2);
        TestGame.Click(jump.transform);
        var skip = SceneService.instance.getSkipMiniGameService();
        sb.AppendLine("skip open " + skip.mainObj.activeSelf + " " + skip.contentLabel.text + " skipped " + skipped);
        TestGame.Click(skip.sureBT);
        sb.AppendLine("skipped " + skipped + " errors3 " + string.Join("\n", Host.Errors.Select(e => e.Split('\n').Take(4).Aggregate((a,b)=>a+b))));
        Host.Errors.Clear();
        // finish level 1
        TestGame.Level().gameOver();
        Host.Run(3);
        var common = SceneService.instance.getPassCommonService();
        sb.AppendLine("result " + common.mainObj.activeSelf + " " + common.resultObj.activeSelf + " view " + DeskService.instance.desk.curViewType);
        TestGame.Click(common.nextBT, 2);
        sb.AppendLine("next level " + TestGame.Level().level + " cur " + DeskService.instance.mainData.curLeave + " common " + common.mainObj.activeSelf);
        sb.AppendLine("errors4 " + string.Join("\n", Host.Errors.Select(e => e.Split('\n').Take(4).Aggregate((a,b)=>a+b))));
        System.IO.File.WriteAllText("/tmp/jobs_scratch/probe.txt", sb.ToString());
    }
}
