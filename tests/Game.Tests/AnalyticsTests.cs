using System.Collections.Generic;
using UnityEngine;
using Xunit;

// YMMgr and SLYmPoint events reach the Umeng stand-in (Umeng.Analytics.Events).
[Collection("engine")]
public class AnalyticsTests
{
	/// <summary>
	/// Clearing Events after Host.Reset gives each test an empty log, so the tests do not depend on
	/// what ran before.
	/// </summary>
	static YMMgr Mgr()
	{
		Host.Reset();
		Umeng.Analytics.Events.Clear();
		return Host.Build<YMMgr>();
	}

	[Fact]
	public void YMMgr_StartsTheSessionWithItsKeyAndChannel_ThenPassesEachCallOn()
	{
		YMMgr mgr = Mgr();
		mgr.appKey = "key1"; mgr.channelId = new[] { "umeng", "taptap" }; mgr.nowChannelIndex = 1;
		// The session starts on this frame. In the expected list it uses channelId[1] ("taptap")
		// because nowChannelIndex is 1, and "StartLevel:MainView" follows it before any of the
		// calls below.
		Host.Step();
		Assert.Same(mgr, YMMgr.instance);
		YMMgr.instance.UMEvent(SLYmPoint.EnterPass4);
		YMMgr.instance.UMEvent("WClickCopyGroupNumber", "menu");
		YMMgr.instance.UMEvent("WPassReset", new Dictionary<string, string> { { "pass", "3" } });
		mgr.UMFinishLevel("pass3"); mgr.UMPay(6, 60); mgr.UMBonus(5); mgr.Login("u1"); mgr.Use("hint", 2, 1.5);
		Assert.Equal(new[] { "Start:key1:taptap", "StartLevel:MainView", "Event:WOpenPass4", "Event:WClickCopyGroupNumber:menu",
			"Event:WPassReset:pass=3", "FinishLevel:pass3", "Pay:6:Source10:60", "Bonus:5:Source10", "SignIn:u1", "Use:hint:2:1.5" }, Umeng.Analytics.Events);
	}

	[Fact]
	public void HowManyEnterTwoWeek_NamesTheFirstSecondAndLaterRuns_NothingForZero_FirstYMMgrStays()
	{
		YMMgr mgr = Mgr();
		Host.Build<YMMgr>("second");
		Assert.Same(mgr, YMMgr.instance);
		// Cleared again so that only the counts below are compared.
		Umeng.Analytics.Events.Clear();
		// Five counts give four events: 0 logs nothing, 1 and 2 get their own names, and both 3
		// and 7 log the third name, spelled as the code has it.
		foreach (int n in new[] { 0, 1, 2, 3, 7 }) SLYmPoint.HowManyEnterTwoWeek(n);
		Assert.Equal(new[] { "Event:WFirstEnterTwoWeek", "Event:WSecondEnterTwoWeek", "Event:WThridEnterTwoWeek", "Event:WThridEnterTwoWeek" }, Umeng.Analytics.Events);
	}
}
