/*
 * Starts KabuChart through AppStart.Main and checks the menu buttons. It checks that
 * Security.AddAppliID writes an application ID into a trial-format secret, which GetUnSecret reads
 * back. It also checks that PageControl keeps its page between 1 and PageMax and reports the graph
 * type chosen.
 */
extern alias KabuChart;
using System;
using System.Windows.Forms;
using Xunit;
using KabuChart::KabuBrowser;
using KabuChart::OCX.PageControl;
using Security = KabuChart::Common.Security;

/// <summary>
/// KabuChart の開始と、それが頼る部品
/// </summary>
public class KabuChartTest
{
	[Fact]
	public void StartsToMenu()
	{
		string[] sButtons = null;
		EventHandler idle = null;
		idle = delegate {
			// The handler removes itself first so it runs once; closing the menu ends Main, which
			// then returns to the assert.
			Application.Idle -= idle;
			frmMenu menu = frmMenu.GetInstance();
			sButtons = Array.ConvertAll(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Control>(menu.Controls)), c => c.Text);
			menu.Close();
		};
		Application.Idle += idle;
		AppStart.Main(new string[0]);
		// The captions are expected in the order of menu.Controls.
		Assert.Equal(new[] { "ローソク足", "ポートフォリオ登録", "売買履歴", "データ取得", "ユーザ登録" }, sButtons);
	}

	/// <summary>回数の形式 (試用中) の情報を作る: 0行目に5つのID、10-17行目に日付、100行目から回数</summary>
	private static string TrialSecret()
	{
		// The first text line holds five 8-character IDs at offsets 10, 20, 30, 40 and 50, with x
		// as filler.
		string[] lines = new string[130];
		for (int i = 0; i < lines.Length; i++) lines[i] = "0512345678901234567890";
		lines[0] = "xxxxxxxxxxAAAAAAAAxxBBBBBBBBxxCCCCCCCCxxDDDDDDDDxxEEEEEEEExx";
		lines[100] = "1x" + new string('y', 8) + "3x";
		lines[101] = "0abcdefghij6776";
		for (int i = 102; i < 106; i++) lines[i] = "0123456789012345";
		return string.Join("\r\n", lines);
	}

	[Fact]
	public void AddAppliIDIsReadBack()
	{
		string sFirst = Security.AddAppliID(TrialSecret(), "AAAAAAAA");
		var info = Security.GetUnSecret(sFirst);
		Assert.Equal("AAAAAAAA", info.AppliID);
		Assert.Equal("1", info.AppliIDCount);
		// The count starts at 1, and the date is today's in yyyyMMdd form.
		Assert.Equal(DateTime.Today.ToString("yyyyMMdd"), info.AppliIDDate);
		Assert.Equal("BBBBBBBB", info.IDs[1]);

		// 2回目は形式を保ったまま回数が増える
		var second = Security.GetUnSecret(Security.AddAppliID(sFirst, "BBBBBBBB"));
		Assert.Equal("BBBBBBBB", second.AppliID);
		Assert.Equal("2", second.AppliIDCount);
		// The first text line, holding the ID list, is the same before and after the second call.
		Assert.Equal(sFirst.Split('\n')[0], Security.AddAppliID(sFirst, "BBBBBBBB").Split('\n')[0]);
	}

	[Fact]
	public void PageControlKeepsPageInRangeAndReportsType()
	{
		PageControl pc = new PageControl();
		pc.PageMax = 3;
		pc.PageValue = 1;
		int iPage = 0;
		GraphType type = GraphType.daily;
		pc.ChangePageClickEvent += (s, e) => iPage = e.Value;
		pc.GraphTypeClickEvent += (s, e) => type = e.Graphtype;
		// Buttons are taken in pc.Controls order, so moving a button in the control changes which
		// one each index hits.
		Button[] buttons = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<Button>(pc.Controls));

		buttons[0].PerformClick();
		// The first button leaves page 1 at 1, and three presses of the second stop at PageMax 3
		// instead of going on to 4.
		Assert.Equal(1, iPage);
		buttons[1].PerformClick(); buttons[1].PerformClick(); buttons[1].PerformClick();
		Assert.Equal(3, iPage);
		Assert.Equal(3, pc.PageValue);
		buttons[3].PerformClick();
		Assert.Equal(GraphType.weekly, type);
		Assert.Equal(GraphType.weekly, pc.Graphtype);
	}
}
