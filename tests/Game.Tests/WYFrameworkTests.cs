/*
 * Exercises the WY framework's static helpers (filtering, conversion, checks, formatting, time,
 * encryption) and its scene components (object pools, list views, the screen adapter, UV sheet
 * animation, the ZCService transition and TTime timers) through the calls their callers make.
 * Component tests start with Host.Reset and build their objects through Scene, which keeps each
 * component asleep until the test has set its scene values. Time-driven behaviour is checked by
 * advancing Host's clock with Host.Step and Host.Run and reading state between steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using V3.Tween;
using Xunit;

// The WY framework's helpers, pools, list views, screen adapter, UV animation and timers, as
// their callers use them.
[Collection("engine")]
public class WYFrameworkTests
{
	// builds T the way a scene holds it: fields filled, then `set` gives the scene's values, then it wakes
	static T Scene<T>(Action<T> set) where T : Component
	{
		// The holder starts inactive so the component's Awake and OnEnable wait until set has run;
		// activating the holder then wakes it with the test's values, as a scene load would.
		var holder = new GameObject("scene");
		holder.SetActive(false);
		T c = Host.Build<T>(null, holder.transform);
		set(c); holder.SetActive(true);
		return c;
	}

	// ---- data helpers ----
	[Fact]
	public void StringFilter_KeepsLettersDigitsDashAndWideCharacters_DropsSymbols()
	{
		// stringFilter drops the apostrophe, semicolon, space, full-width comma and percent sign
		// but keeps the Chinese characters; stringFilterForNumber keeps digits only, so the dash
		// in "v20-2x4" goes too and "2024" is left.
		Assert.Equal("ab-12关卡", WYDataFilter.stringFilter("a'b-1;2 关，卡%"));
		Assert.Equal("2024", WYDataFilter.stringFilterForNumber("v20-2x4"));
		Assert.Equal("ab", WYDataFilter.stringFilterForDataBase("a'%\";@*,&#b"));
		// A leading minus and a decimal point pass the number-and-symbol check, while the exponent
		// letter in "1e5" fails it.
		Assert.True(WYDataFilter.stringFilterForNumberAndSymbol("-1.5"));
		Assert.False(WYDataFilter.stringFilterForNumberAndSymbol("1e5"));
	}

	[Fact]
	public void DataConversion_DictionaryReaders_GiveValueOrDefault()
	{
		// d holds one value of each kind a reader must cope with: an int, numeric and boolean
		// strings, a null, a number past int range, a nested dictionary and a list.
		var d = new Hashtable { { "n", 12 }, { "f", "2.5" }, { "b", "True" }, { "x", null }, { "big", "9000000000" },
			{ "sub", new Dictionary<string, object> { { "k", "v" } } }, { "list", new List<object> { 1, 2 } } };
		// Missing keys and null values give the supplied default 7, but the present string "2.5",
		// which does not parse as an int, gives 0 rather than the default.
		Assert.Equal((12, 7, 7, 0), (WYDataConversion.dictionaryToInt(d, "n"), WYDataConversion.dictionaryToInt(d, "none", 7),
			WYDataConversion.dictionaryToInt(d, "x", 7), WYDataConversion.dictionaryToInt(d, "f", 7)));
		Assert.Equal(2.5f, WYDataConversion.dictionaryToFloat(d, "f"));
		// 9000000000 is past int range, so the long reader must parse the string without passing
		// through int.
		Assert.Equal(9000000000L, WYDataConversion.dictionaryToLong(d, "big"));
		Assert.True(WYDataConversion.dictionaryToBool(d, "b"));
		Assert.Equal("v", WYDataConversion.dictionaryToString(WYDataConversion.dictionaryTodictionary(d, "sub"), "k"));
		// A key whose value is not a dictionary yields null rather than throwing.
		Assert.Null(WYDataConversion.dictionaryTodictionary(d, "n"));
		Assert.Equal(2, WYDataConversion.dictionaryTodictionaryList(d, "list").Count);
		// A null dictionary gives the supplied default.
		Assert.Equal("m", WYDataConversion.dictionaryToString(null, "k", "m"));
		Assert.Equal((12, 2.5f, 9000000000L, true, "12"), (WYDataConversion.hashtableToInt(d, "n"), WYDataConversion.hashtableToFloat(d, "f"),
			WYDataConversion.hashtableToLong(d, "big"), WYDataConversion.hashtableToBool(d, "b"), WYDataConversion.hashtableToString(d, "n")));
	}

	[Fact]
	public void DataConversion_StringsArraysAndChineseNumbers()
	{
		// The trailing separator's empty piece is dropped rather than read as 0; in the long array
		// below, an unparsable "x" does become 0.
		Assert.Equal(new[] { 1, 2, 3 }, WYDataConversion.stringToIntArr("1,2,3,", ','));
		Assert.Equal(new[] { 1.5f, 2f }, WYDataConversion.stringToFloatArr("1.5;2", ';'));
		Assert.Equal(new[] { 5L, 0L }, WYDataConversion.stringToLongArr("5|x", '|'));
		// null becomes an empty piece, so the three elements join as "a" "," "1" "," "".
		Assert.Equal("a,1,", WYDataConversion.arrToString(new object[] { "a", 1, null }, ","));
		Assert.Equal("a-b", WYDataConversion.listToString(new List<object> { "a", "b" }, "-"));
		Assert.Equal((true, false, false), (WYDataConversion.stringToBool("1"), WYDataConversion.stringToBool("yes"), WYDataConversion.stringToBool(null)));
		// Only 1 counts as true; 2 gives false.
		Assert.Equal((true, false, 1, 0), (WYDataConversion.intToBool(1), WYDataConversion.intToBool(2), WYDataConversion.boolToInt(true), WYDataConversion.boolToInt(false)));
		Assert.Equal((0, 0L, 3.5, 65), (WYDataConversion.StringToInt("z"), WYDataConversion.StringToLong(""), WYDataConversion.stringToDouble("3.5"), WYDataConversion.stringToAscII("A")));
		// The upper-case X splits as well as the lower-case x, so the split ignores case.
		Assert.Equal(new[] { "a", "b", "c" }, WYDataConversion.splitByString("aXbxc", "x"));
		// Each pair maps a digit string to its expected Chinese numeral wording, covering inner
		// zeros (1010, 10012, 100000001), a dropped trailing unit (3500, 15000) and a
		// thirteen-digit input, which gives "--".
		foreach (var (n, text) in new[] { ("12", "十二"), ("1010", "一千零一十"), ("3500", "三千五"), ("10012", "一万零一十二"),
			("15000", "一万五"), ("100000001", "一亿零一"), ("1234567890123", "--") })
			Assert.Equal(text, WYDataConversion.chineseCapital(n));
	}

	[Fact]
	public void DataCheck_Validators()
	{
		// A phone number must be eleven digits starting with 1: the leading 2 and the ten-digit
		// string both fail.
		Assert.Equal((true, false, false), (WYDataCheck.checkPhone("13812345678"), WYDataCheck.checkPhone("23812345678"), WYDataCheck.checkPhone("1381234567")));
		Assert.Equal((true, false), (WYDataCheck.checkNumberOrAlphabet("ab12Z"), WYDataCheck.checkNumberOrAlphabet("a b")));
		Assert.Equal((true, false), (WYDataCheck.checkNumberAndSymbol("-1.5"), WYDataCheck.checkNumber("1.5")));
		Assert.Equal((true, false), (WYDataCheck.checkForDataBase("name"), WYDataCheck.checkForDataBase("a'b")));
		// Wide characters count as two, so "ab中" is 1 + 1 + 2 = 4.
		Assert.Equal(4, WYDataCheck.getStringLength("ab中"));
		Assert.Equal((true, false, false), (WYDataCheck.checkFoIp("127.0.0.1"), WYDataCheck.checkFoIp("1.2.3"), WYDataCheck.checkFoIp("a.b.c.d")));
		// The first number passes; the next three each change one part (the check digit, the
		// province code, the month) and must fail, as must a ten-character input.
		Assert.True(WYDataCheck.CheckIDCard("11010519491231002X"));
		Assert.False(WYDataCheck.CheckIDCard("110105194912310021")); // check digit
		Assert.False(WYDataCheck.CheckIDCard("99010519491231002X")); // province
		Assert.False(WYDataCheck.CheckIDCard("11010519491331002X")); // month 13
		Assert.False(WYDataCheck.CheckIDCard("1101051949"));
		// Runs of rising, falling or repeated characters are flagged ("a1234", "dcba", "x7777"),
		// while the stepped "1357" is not.
		Assert.Equal((true, true, true, false), (WYDataCheck.checkSeriesNumber("a1234"), WYDataCheck.checkSeriesNumber("dcba"),
			WYDataCheck.checkSeriesNumber("x7777"), WYDataCheck.checkSeriesNumber("1357")));
		Assert.Equal((true, false), (WYDataCheck.checkVcode("012345"), WYDataCheck.checkVcode("01234a")));
		Assert.Equal(0L, WYDataCheck.StringToLong("x"));
	}

	[Fact]
	public void DataFormat_CutsGroupsAndUnits()
	{
		// cutString counts wide characters as two: "ab中" is width 4, and adding "文" would reach 6,
		// past the limit 5.
		Assert.Equal(("ab中", "中文中文..."), (WYDataFormat.cutString("ab中文", 5), WYDataFormat.shengluehaoString("中文中文中文", 10)));
		// Thousands groups keep the sign, and a value under 1000 gets no separator.
		Assert.Equal(("-1,234,567", "123", "123,456"), (WYDataFormat.returnNumerical("-1234567"), WYDataFormat.returnNumerical("123"), WYDataFormat.returnNumerical("123456")));
		Assert.Equal(("+5", "-5", "0"), (WYDataFormat.addMinusSign("5"), WYDataFormat.addMinusSign("-5"), WYDataFormat.addMinusSign("0")));
		// Decimals are cut, not rounded: with 0 places "3.7" gives "3"; the true flag pads with
		// zeros to the requested places.
		Assert.Equal(("3.14", "3.10", "3.00", "3"), (WYDataFormat.saveDecimal(2, "3.14159"), WYDataFormat.saveDecimal(2, "3.1", true),
			WYDataFormat.saveDecimal(2, "3", true), WYDataFormat.saveDecimal(0, "3.7")));
		Assert.Equal("12.34%", WYDataFormat.returnScoreForPercentage(0.1234f));
		Assert.Equal("0.5", WYDataFormat.scientificNotationToDecimal("5E-1"));
		// Below the unit the number stays plain (999 under 1000); 15000 over 10000 is 1.5, shown
		// as "1万" with no decimals and "1.5万" with one; the float overload with no unit name gives
		// "2.50".
		Assert.Equal(("999", "1万", "1.5万", "2.50"), (WYDataFormat.returnNumericalForNewUnit(999, 1000, "千"), WYDataFormat.returnNumericalForNewUnit(15000L, 10000, "万"),
			WYDataFormat.returnNumericalForNewUnit(15000, 10000, "万", 1), WYDataFormat.returnNumericalForNewUnit(25000f, 10000L, 2)));
		// 25000000 is 2.5 of the 千万 unit and shows as "2千万", with the fraction cut; the WBWQWY
		// variant leaves 3000 plain while the QWBWQWY variant shows 3500 as "3千".
		Assert.Equal(("2千万", "3千", "3000", "12万", "1亿"), (WYDataFormat.returnNumericalForUnitAsQWBWQWY(25000000), WYDataFormat.returnNumericalForUnitAsQWBWQWY(3500),
			WYDataFormat.returnNumericalForUnitAsWBWQWY(3000), WYDataFormat.returnNumericalForUnitAsWY(120000), WYDataFormat.returnNumericalForUnitAsWY(100000000)));
		// A digit maps to its Chinese numeral; 12, past a single digit, gives the zero character.
		Assert.Equal(("七", "零"), (WYDataFormat.getChineseNumerical(7), WYDataFormat.getChineseNumerical(12)));
		// Both take the two-character text backslash-n, not a newline: filterXN removes it, and
		// labelChange splits on it and prefixes each piece.
		Assert.Equal(("ab", "-a\n-b"), (WYDataFormat.filterXN("a\\nb"), WYDataFormat.labelChange("a\\nb", "-")));
	}

	[Fact]
	public void TimeChange_NowInMillisecondsAndFormats()
	{
		// The millisecond clock is compared with UTC Unix time, with two seconds of slack for a
		// slow step.
		Assert.InRange(WYTimeChange.getNowTimeMilliseconds() - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -2000, 2000);
		Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), WYTimeChange.getNowTimeDate(WYTimeChange.timeType_YYMMDD));
		// The time-of-day format separates its fields with full-width colons.
		Assert.Matches("^\\d\\d：\\d\\d：\\d\\d$", WYTimeChange.getNowTimeDate(WYTimeChange.timeType_HHMMSS));
		// Format 9 gives the date, the time and a four-digit field after the seconds.
		Assert.Matches("^\\d{4}-\\d\\d-\\d\\d \\d\\d：\\d\\d：\\d\\d：\\d{4}$", WYTimeChange.getNowTimeDate(9));
		Assert.Equal(DateTime.Now.Year.ToString(), WYTimeChange.getNowTimeDate("yyyy"));
	}

	[Fact]
	public void Encrypt_HashesCiphersAndCodes()
	{
		// The MD5 of "abc" is the well-known test vector, as lowercase hex.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Encrypt.GetMD5("abc"));
		// DESEncrypt output must open with DataDecrypt, including non-ASCII text and separators.
		string sealedText = Encrypt.DESEncrypt("关卡 9;state=1");
		Assert.Equal("关卡 9;state=1", Encrypt.DataDecrypt(sealedText));
		string priv = null, pub = null;
		// The keys come back through the ref parameters, and a round trip through them must give
		// back the plaintext.
		Encrypt.RSAGenerateKey(ref priv, ref pub);
		Assert.Equal("ok", Encoding.UTF8.GetString(Encrypt.RSADecrypt(Encrypt.RSAEncrypt(Encoding.UTF8.GetBytes("ok"), pub), priv)));
		// Random strings draw only from the given characters; check codes use digits and
		// upper-case letters.
		Assert.Matches("^[ab]{8}$", Encrypt.GetRandomString(8, "ab"));
		Assert.Matches("^[0-9A-Z]{6}$", Encrypt.GenerateCheckCode(6));
		// GetTimeStamp is in milliseconds, like getNowTimeMilliseconds.
		Assert.InRange(Encrypt.GetTimeStamp() - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -2000, 2000);
	}

	// ---- object pools ----
	[Fact]
	public void ObjPoolService_TouchEffectComesFromThePoolAndGoesBackAfterItsAnimation()
	{
		// Host.Reset clears the engine so that the service's static instance is this test's.
		Host.Reset();
		TouchEffectModel ring = Host.Build<TouchEffectModel>("ring", Host.Assets);
		ObjPoolService svc = Host.Build<ObjPoolService>();
		Assert.Same(svc, ObjPoolService.instance);
		WYPoolModelForComponent pool = svc.touchEffectModelPool;
		// The pool gets its prefab and component name before the first wInstantiate, which clones
		// the prefab and returns that component.
		pool.prefab = ring.gameObject; pool.componentName = "TouchEffectModel"; pool.poolMaxCount = 3;
		var fx = ObjPoolService.instance.touchEffectModelPool.wInstantiate(null) as TouchEffectModel;
		Assert.True(fx.gameObject.activeInHierarchy);
		// init starts the touch effect's animation; the effect is still on at 0.2 s and has gone
		// back to the pool by 0.5 s.
		fx.init();
		Host.Run(0.2f);
		Assert.True(fx.gameObject.activeSelf);
		Host.Run(0.3f);
		Assert.False(fx.gameObject.activeSelf);
		// A returned object is inactive and sits in the pool list; the next wInstantiate reuses it
		// and empties the list.
		Assert.Equal(new MonoBehaviour[] { fx }, pool.getPoolList());
		Assert.Same(fx, pool.wInstantiate(null));
		Assert.Empty(pool.getPoolList());
	}

	[Fact]
	public void PoolForComponent_ResourcesSource_PlacesUnderParent_CapsThePool_DelayedReturn()
	{
		Host.Reset();
		Host.RegisterResource("fx/ring", Host.Build<TouchEffectModel>("ring").gameObject);
		WYPoolModelForComponent pool = Scene<WYPoolModelForComponent>(p =>
		{
			// Resources mode loads the prefab by prefName from the registered resource instead of
			// a direct reference; poolMaxCount 1 lets only one returned object be kept.
			p.fromClone = WYPoolModelForComponent.FromClone.Resources; p.prefName = "fx/ring"; p.componentName = "TouchEffectModel"; p.poolMaxCount = 1;
		});
		Transform parent = new GameObject("parent").transform;
		parent.position = new Vector3(10, 0, 0);
		// By default the position is local to parent: the parent sits at x 10, so adding 1 puts a
		// at world x 11; passing false for b treats the position as world, so its local x is 1 -
		// 10 = -9.
		MonoBehaviour a = pool.wInstantiate(new Vector3(1, 2, 0), new Vector3(0, 0, 90), parent);
		MonoBehaviour b = pool.wInstantiate(new Vector3(1, 2, 0), Vector3.zero, parent, false);
		Assert.IsType<TouchEffectModel>(a);
		Assert.NotSame(a, b);
		Assert.Same(parent, a.transform.parent);
		Assert.Equal(11f, a.transform.position.x, 3);
		Assert.Equal(90f, a.transform.localEulerAngles.z, 2);
		Assert.Equal(-9f, b.transform.localPosition.x, 3);
		pool.wDestroy(a); pool.wDestroy(a); // a second return is ignored
		pool.wDestroy(b); // the pool is full: destroyed
		// The engine destroys objects at the end of the frame, so one step is needed before b
		// compares equal to null.
		Host.Step();
		Assert.Single(pool.getPoolList());
		Assert.True(b == null);
		// The one kept object, a, is handed out again.
		MonoBehaviour c = pool.wInstantiate();
		Assert.Same(a, c);
		// A delayed return keeps c active until the delay passes: it is still on at 0.4 s and back
		// in the pool at 0.6 s.
		pool.wDestroy(c, 0.5f);
		Host.Run(0.4f);
		Assert.True(c.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(c.gameObject.activeSelf);
		Assert.Single(pool.getPoolList());
	}

	[Fact]
	public void PoolForGameObject_ReusesTheOldestReturnedObject()
	{
		Host.Reset();
		GameObject prefab = Host.Build<UISprite>("dot", Host.Assets).gameObject;
		WYPoolModelForGameObject pool = Scene<WYPoolModelForGameObject>(p => { p.prefab = prefab; p.poolMaxCount = 2; });
		Transform parent = new GameObject("parent").transform;
		parent.position = new Vector3(10, 0, 0);
		GameObject a = pool.wInstantiate(new Vector3(1, 0, 0), Vector3.zero, parent), b = pool.wInstantiate(parent);
		Assert.NotNull(a.GetComponent<UISprite>());
		Assert.Equal(11f, a.transform.position.x, 3);
		// Returned objects are deactivated and queue in the order they came back.
		pool.wDestroy(a); pool.wDestroy(b);
		Assert.Equal(new[] { a, b }, pool.getPoolList());
		Assert.False(a.activeSelf);
		// The next wInstantiate hands out a, the first one returned, and reactivates it.
		Assert.Same(a, pool.wInstantiate());
		Assert.True(a.activeSelf);
	}

	// ---- list views ----
	static T ListView<T>(float viewHeight, WYDefaultList.DataFormat format) where T : WYDefaultList
	{
		GameObject item = Host.Build<WYItem>("item", Host.Assets).gameObject; // three cells (WYModel) a row
		return Scene<T>(l =>
		{
			// The list reads its view size from the panel's clip range: 300 wide and viewHeight
			// high, with rows 100 high and three data a row.
			l.parents_panel = l.parents_scrollView.panel;
			l.parents_panel.clipRange = new Vector4(0, 0, 300, viewHeight);
			l.itemHeight = 100; l.oneItemHaveDate = 3; l.itemPref = item; l.dataFormat = format;
		});
	}

	[Fact]
	public void DefaultList_FillsRowsFromJson_AndRecyclesThemForNewData()
	{
		Host.Reset();
		WYDefaultList list = ListView<WYDefaultList>(300, WYDefaultList.DataFormat.json);
		// Four JSON objects at three a row make two rows, so dataCount counts rows, not data.
		list.initData("[{\"n\":1},{\"n\":2},{\"n\":3},{\"n\":4}]");
		Assert.Equal((2, 2), (list.dataCount, list.items.Count));
		WYItem row = list.items[1];
		Assert.Same(list.parents_panel.transform, row.transform.parent);
		// The view is 300 high, so its top is at 150: row 0 centres at 150 - 50 = 100, and row 1
		// one row lower, at 0.
		Assert.Equal((100f, 0f), (list.items[0].transform.localPosition.y, row.transform.localPosition.y));
		// Row 1, cell 0 holds the fourth datum; JSON numbers are read as long.
		Assert.Equal((1, 0, 4L), (row.models[0].hangIndex, row.models[0].lieIndex, (long)row.models[0].data.dictionarysData["n"]));
		// The second row has only one datum, so its other cells are hidden.
		Assert.False(row.models[1].mainObj.activeSelf);
		Assert.Same(row, list.datas[1].item);
		// New data reuses the two row objects: the one hashtable fills row 0, and the spare row is
		// hidden, not destroyed.
		list.initData(new ArrayList { new Hashtable { { "n", 9 } } });
		Assert.Equal(2, list.items.Count);
		Assert.False(list.items[1].gameObject.activeSelf);
		Assert.Equal(9, list.items[0].models[0].data.dictionarysData["n"]);
	}

	[Fact]
	public void FixeList_MakesOnlyTheRowsThatFitTheView()
	{
		Host.Reset();
		WYFixeList list = ListView<WYFixeList>(250, WYDefaultList.DataFormat.str);
		// Nine strings make three rows, but a 250 view fits only two, so only two row objects are
		// made.
		list.initData("a;b;c;d;e;f;g;h;i");
		Assert.Equal((3, 2, 2), (list.dataCount, list.listView_FitCount, list.items.Count));
		Assert.Equal("d", list.items[1].models[0].data.stringData);
		// The top of the 250 view is at 125, so row 0 centres at 75 and row 1 at -25.
		Assert.Equal(-25f, list.items[1].transform.localPosition.y);
	}

	[Fact]
	public void RepeatUseList_PinsFirstAndLastRows_CyclesMiddleViewsWhenScrolled()
	{
		Host.Reset();
		WYRepeatUseList list = ListView<WYRepeatUseList>(200, WYDefaultList.DataFormat.str);
		list.gameObject.AddComponent<WYRepeatUseMove>().wList = list;
		list.initData(string.Join(";", Enumerable.Range(0, 60))); // 20 rows
		Assert.Equal(7, list.items.Count); // rows that fit (2) + 5
		// The first and last rows are pinned at their own places: row 19 centres at 100 - 50 - 19
		// × 100 = -1850, which keeps the content at its full height.
		Assert.Equal((0, 19, -1850f), (list.firstItem.dataIndex, list.lastItem.dataIndex, list.lastItem.transform.localPosition.y));
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.variable_items.Select(i => i.dataIndex));
		list.parents_scrollView.MoveRelative(new Vector3(0, 350, 0)); // row 1 leaves the top of the view
		Host.Step(2);
		// The view that held row 1 is reused for row 6 in the same slot: y = 100 - 50 - 6 × 100 =
		// -550, and its first cell shows value 6 × 3 = 18.
		Assert.Equal(new[] { 6, 2, 3, 4, 5 }, list.variable_items.Select(i => i.dataIndex));
		Assert.Equal(-550f, list.variable_items[0].transform.localPosition.y);
		Assert.Equal("18", list.variable_items[0].models[0].data.stringData);
		list.parents_scrollView.MoveRelative(new Vector3(0, -350, 0));
		Host.Step(2);
		// Scrolling back gives that view back to row 1.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.variable_items.Select(i => i.dataIndex));
		list.initData("x;y;z"); // one row: the rest are hidden
		Assert.Equal(1, list.items.Count(i => i.gameObject.activeSelf));
	}

	// ---- screen adapter ----
	[Fact]
	public void Fenbianlv_WideScreen_SetsCamerasAndMovesATopObjectToTheNewTop()
	{
		Host.Reset();
		// 2400 × 1080 is wider than 1024 × 540, so the adapter scales by k =
		// (1080/2400)/(540/1024) ≈ 0.853.
		Screen.width = 2400; Screen.height = 1080;
		WYFenbianlv fbl = Host.Build<WYFenbianlv>();
		Assert.Same(fbl, WYFenbianlv.instance);
		float k = 1080f * 1024 / (2400f * 540);
		// The first camera's size is 270 × k ≈ 230.4, and topCenter is the gap left at the top,
		// 270 - 230.4 = 39.6.
		Assert.Equal(270 * k, fbl.cameras[0].orthographicSize, 3);
		Assert.False(fbl.isdefaultSceen);
		Assert.Equal(k, fbl.scaleBili, 4);
		Assert.Equal(270 - 270 * k, fbl.topCenter, 3);
		// A top-anchored, scaled object at y 270 is scaled by k and moved to the new top, 230.4.
		WYFenbianlvObjSimple top = Scene<WYFenbianlvObjSimple>(o => { o.fenbianlvModel.isScale = o.fenbianlvModel.isTop = true; o.transform.position = new Vector3(0, 270, 0); });
		Assert.Equal(k, top.transform.localScale.x, 4);
		Assert.Equal(270 * k, top.transform.position.y, 2);
	}

	[Fact]
	public void Fenbianlv_ObjectsPickTheModelForTheScreenRatio_DefaultRatioLeavesThemAlone()
	{
		Host.Reset();
		// 1600 × 1200 is narrower than 1024 × 540, so k = (1600/1200)/(1024/540) = 0.703125 and
		// the sides take the gap: leftCenter = (1 - k) × 512 = 152, rightCenter = -152, topCenter
		// 0.
		Screen.width = 1600; Screen.height = 1200;
		WYFenbianlv fbl = Host.Build<WYFenbianlv>();
		float k = 1600f * 540 / (1200f * 1024);
		Assert.Equal(k, fbl.scaleBili, 4);
		Assert.Equal((1 - k) * 512, fbl.leftCenter, 2);
		Assert.Equal((0f, 0f), (fbl.topCenter, fbl.rightCenter + fbl.leftCenter));
		WYFenbianlvObjThreeSet three = Scene<WYFenbianlvObjThreeSet>(o => o.fenbianlvModel_Square.isScale = true);
		WYFenbianlvObjCustom custom = Scene<WYFenbianlvObjCustom>(o =>
		{
			// Of the two ratio ranges only the second, 5:4 to 16:10, holds this screen's 4:3, and
			// the object ends up scaled by k.
			o.fenbianlvModels.Add(new WYFenbianlvModelCustom { minW = 16, minH = 9, maxW = 3, maxH = 1, isScale = true, isC_s = true, x_s = 2 });
			o.fenbianlvModels.Add(new WYFenbianlvModelCustom { minW = 5, minH = 4, maxW = 16, maxH = 10, isScale = true });
		});
		Host.Step();
		Assert.Equal(k, three.transform.localScale.x, 4);
		Assert.Equal(k, custom.transform.localScale.y, 4);
		Host.Reset();
		// 2048 × 1080 has the same ratio as 1024 × 540, so it counts as the default screen, and
		// even a scaling model leaves the scale at 1.
		Screen.width = 2048; Screen.height = 1080;
		Assert.True(Host.Build<WYFenbianlv>().isdefaultSceen);
		three = Scene<WYFenbianlvObjThreeSet>(o => o.fenbianlvModel_Long.isScale = true);
		Host.Step();
		Assert.Equal(1f, three.transform.localScale.x);
	}

	// ---- UV animation and transition ----
	static WYUvPlay UvPlay(WYUvPlay.PlayType type, bool awake = true)
	{
		return Scene<WYUvPlay>(u =>
		{
			// The sheet is 4 columns by 2 rows, and frames 0-3 play at 0.05 s each; awake false
			// keeps the player's own object inactive after the holder wakes.
			u.lie = 4; u.hang = 2; u.gameObject.SetActive(awake);
			u.runModel = new WYUvModel { beginFrame = 0, endFrame = 3, speed = 0.05f, playType = type, isExpand = true, isEvent = true };
		});
	}

	static List<(float, float)> Frames(WYUvPlay u, float seconds)
	{
		// Only changes of the uv offset are recorded, so each frame appears once however many
		// steps it stays on screen.
		var seen = new List<(float, float)>();
		for (float t = 0; t < seconds; t += Host.FrameTime)
		{
			Host.Step();
			if (seen.Count == 0 || seen[^1] != (u.rawImage.uvRect.x, u.rawImage.uvRect.y)) seen.Add((u.rawImage.uvRect.x, u.rawImage.uvRect.y));
		}
		return seen;
	}

	[Fact]
	public void UvPlay_Once_ShowsEachFrameOfTheSheetThenABlankAndRaisesTheEnd()
	{
		Host.Reset();
		WYUvPlay uv = UvPlay(WYUvPlay.PlayType.Once);
		int ends = 0;
		uv.runModel.allEndHander.AddListener(() => ends++);
		// Before and after playing, the offset points off the sheet at y -0.5, so nothing shows.
		var blank = (0f, -0.5f);
		// Frame n of the top row sits at x = n/4, y = 0.5.
		Assert.Equal(new[] { blank, (0f, 0.5f), (0.25f, 0.5f), (0.5f, 0.5f), (0.75f, 0.5f), blank }, Frames(uv, 1.5f));
		Assert.Equal(1, ends);
	}

	[Fact]
	public void UvPlay_CountsInSettingOrder_CountEventPerRun_EndAfterLast_SetStopHoldsAFrame()
	{
		Host.Reset();
		WYUvPlay uv = UvPlay(WYUvPlay.PlayType.Counts);
		// Setting order plays the sheet cells listed in settingFrame, here backwards, and Counts
		// plays them twice.
		uv.runModel.playeCount = 2; uv.runModel.playPatter = WYUvPlay.PlayPattern.Setting; uv.runModel.settingFrame = new[] { 3, 2, 1, 0 };
		int counts = 0, ends = 0;
		uv.runModel.countEndHander.AddListener(() => counts++);
		uv.runModel.allEndHander.AddListener(() => ends++);
		List<(float, float)> seen = Frames(uv, 2f);
		// The first frame shown is cell 3 (x 0.75) and the fourth is cell 0.
		Assert.Equal(((0.75f, 0.5f), (0f, 0.5f)), (seen[1], seen[4]));
		// Over the two runs the count event fires once and the end event once.
		Assert.Equal((1, 1), (counts, ends));
		uv.playRun();
		Host.Run(0.2f);
		// Cell 5 is column 5 mod 4 = 1 of row 1, which gives x 0.25 and y 0.
		uv.setStop(5); // sheet cell 5 (second row), held while time runs
		Assert.Equal((0.25f, 0f), (uv.rawImage.uvRect.x, uv.rawImage.uvRect.y));
		Host.Run(0.5f);
		Assert.Equal((0.25f, 0f), (uv.rawImage.uvRect.x, uv.rawImage.uvRect.y));
	}

	static ZCService Transition()
	{
		WYUvPlay end = UvPlay(WYUvPlay.PlayType.Once, false), start = UvPlay(WYUvPlay.PlayType.Once, false);
		// Both players and the white layer start hidden, so nothing plays until PlayShow.
		return Scene<ZCService>(z => { z._playend = end; z._playstart = start; z._baiguang.SetActive(false); });
	}

	[Fact]
	public void ZCService_EyeTransition_ClosesRunsTheFirstCallOpensRunsTheSecondAndHides()
	{
		Host.Reset();
		ZCService zc = Transition();
		var calls = new List<string>();
		// The first callback records whether the opening player is already on when it runs.
		zc.PlayShow(() => calls.Add("closed:" + zc._playstart.gameObject.activeSelf), () => calls.Add("opened"));
		Assert.True(zc._playend.gameObject.activeSelf);
		// Half a second in, the closing sheet has ended: the first callback has run with the
		// opening player active, and the closing player is hidden.
		Host.Run(0.5f);
		Assert.Equal(new[] { "closed:True" }, calls);
		Assert.False(zc._playend.gameObject.activeSelf);
		Host.Run(0.5f);
		Assert.Equal(new[] { "closed:True", "opened" }, calls);
		Assert.False(zc._playstart.gameObject.activeSelf);
		zc.PlayShow(null); // listeners of the earlier call are gone
		Host.Run(1f);
		Assert.Equal(2, calls.Count);
	}

	[Fact]
	public void ZCService_WhiteFade_FirstCallAtHalfTime_SecondAtTheEnd_ANewCallCancelsTheOld()
	{
		Host.Reset();
		ZCService zc = Transition();
		var calls = new List<string>();
		// The second call replaces the first, so "old" and "old2" must never appear.
		zc.PlayShow(() => calls.Add("old"), () => calls.Add("old2"), false);
		zc.PlayShow(() => calls.Add("a"), () => calls.Add("b"), false);
		Assert.True(zc._baiguang.activeSelf);
		// The first callback waits until past 0.4 s and has run by 0.6 s with the white layer
		// still up; the second has run by 1.1 s, and the layer is hidden.
		Host.Run(0.4f);
		Assert.Empty(calls);
		Host.Run(0.2f);
		Assert.Equal(new[] { "a" }, calls);
		Assert.True(zc._baiguang.activeSelf);
		Host.Run(0.5f);
		Assert.Equal(new[] { "a", "b" }, calls);
		Assert.False(zc._baiguang.activeSelf);
	}

	// ---- timers ----
	[Fact]
	public void TTime_DoWaitFiresOnceAfterTheWait_KillAllCancelsWhatIsPending()
	{
		Host.Reset();
		int fired = 0, killed = 0;
		// The callback fires once after 1 s: it has not fired at 0.9 s and has fired once by 1.1
		// s.
		TTime.Do(delegate { fired++; }).Wait(1);
		Host.Run(0.9f);
		Assert.Equal(0, fired);
		Host.Run(0.2f);
		Assert.Equal(1, fired);
		TTime.Do(delegate { killed++; }).Wait(0.5f);
		// KillAll drops the pending half-second wait, so killed stays 0 even after two seconds.
		TTime.KillAll();
		Host.Run(2f);
		Assert.Equal((1, 0), (fired, killed));
	}
}
