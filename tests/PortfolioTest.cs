/*
 * Checks the portfolio, portfolio name, trade history and stock master forms against small sys CSV
 * files written fresh for each test. WriteSys writes markets, industries, three stocks, the
 * favourites group 002, portfolio 101, an empty link table and one sell trade; ChartTest calls it
 * too. Type edits a grid cell the way a user does, and Search fills the word box, clicks search
 * and returns the codes found.
 */
extern alias KabuChart;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using KabuChart::KabuBrowser;
using KabuChart::KabuBrowser.Popup;

/// <summary>
/// ポートフォリオ、ポートフォリオ名、売買履歴、銘柄マスタ
/// </summary>
public class PortfolioTest
{
	public PortfolioTest()
	{
		// xUnit builds a new instance for each test, so every test starts from these files.
		WriteSys();
	}

	/// <summary>市場・業種・銘柄・ポートフォリオ・売買履歴の sys\*.csv を書く</summary>
	internal static void WriteSys()
	{
		Priv.Write("sys/mMarket.csv", "market_code,market_name\n1,東証１部\n2,東証２部\n");
		Priv.Write("sys/mIndustry.csv", "industry_code,industry_name\n4,電気機器\n5,輸送用機器\n");
		Priv.Write("sys/mMeigara.csv", "market_code,meigara_code,meigara_name,industry_code,unit\n1,6758,\"ソニーグループ\",4,100\n1,7203,\"トヨタ自動車\",5,100\n2,7267,\"本田技研工業\",5,100\n");
		Priv.Write("sys/mGroupSys.csv", "group_code,group_name,sort_no\n\"002\",\"お気に入り\",1\n");
		Priv.Write("sys/mGroup.csv", "group_code,group_name,sort_no\n\"101\",\"ポートフォリオ１\",2\n");
		Priv.Write("sys/tGroupLink.csv", "group_code,market_code,meigara_code,sort_no\n");
		// The sell trade is 100 shares at 1,500 with a commission of 500.
		Priv.Write("sys/tHistory.csv", "日付,ｺｰﾄﾞ,銘柄,業種,売買,株数,株価,手数料,金額\n\"2024/01/05\",\"6758\",\"ソニーグループ\",\"電気機器\",\"売\",\"100\",\"1,500\",\"500\",\"\"\n");
	}

	private static string[] Codes(ListView lv)
	{
		// Column 1 holds the code, padded with spaces, so it is trimmed.
		return lv.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text.Trim()).ToArray();
	}

	/// <summary>セルに打ち込む (現在のセルにして編集し、編集を終える)</summary>
	private static void Type(DataGridView grid, int iColumn, int iRow, string sText)
	{
		grid.CurrentCell = grid[iColumn, iRow];
		// BeginEdit(true) selects all, so setting Text replaces the cell value, and EndEdit
		// commits it.
		grid.BeginEdit(true);
		grid.EditingControl.Text = sText;
		grid.EndEdit();
	}

	private static string[] Search(frmSamplingGroupLinkEntry frm, string sWords)
	{
		Priv.Get<TextBox>(frm, "txtMeigara").Text = sWords;
		Priv.Get<Button>(frm, "btnMeigaraSearch").PerformClick();
		return Codes(Priv.Get<ListView>(frm, "lvMeigara"));
	}

	[Fact]
	public void PortfolioIsSavedInItsOrder()
	{
		frmSamplingGroupLinkEntry frm = new frmSamplingGroupLinkEntry();
		frm.Show();
		Priv.Get<ComboBox>(frm, "cmbSamplingGroup").SelectedIndex = 1;
		// Words split on a full-width space each match a name or a code, and the hits come back in
		// code order.
		Assert.Equal(new[] { "6758", "7203" }, Search(frm, "トヨタ　6758"));
		ListView lvMeigara = Priv.Get<ListView>(frm, "lvMeigara");
		ListView lvGroup = Priv.Get<ListView>(frm, "lvSamplingGroupMeigara");
		foreach (ListViewItem item in lvMeigara.Items) item.Selected = true;
		Priv.Get<Button>(frm, "btnArrowRight").PerformClick();
		// Adding the same stocks a second time adds nothing.
		Priv.Get<Button>(frm, "btnArrowRight").PerformClick();
		Assert.Equal(new[] { "6758", "7203" }, Codes(lvGroup));
		lvGroup.Items[1].Selected = true;
		// Moving the second item up swaps the two, and the save keeps the list order.
		Priv.Call(frm, "btnArrowUp_Click", null, null);
		Assert.Equal(new[] { "7203", "6758" }, Codes(lvGroup));
		MsgBox.Close(DialogResult.OK);
		Priv.Get<Button>(frm, "btnSave").PerformClick();
		Assert.Equal(new[] { "保存しました。" }, MsgBox.Shown);
		frm.Dispose();

		frm = new frmSamplingGroupLinkEntry();
		frm.Show();
		Priv.Get<ComboBox>(frm, "cmbSamplingGroup").SelectedIndex = 1;
		lvGroup = Priv.Get<ListView>(frm, "lvSamplingGroupMeigara");
		Assert.Equal(new[] { "7203", "6758" }, Codes(lvGroup));
		lvGroup.Items[0].Selected = true;
		// The Delete key removes the selected link from the list.
		Priv.Call(frm, "lvSamplingGroupMeigara_KeyDown", lvGroup, new KeyEventArgs(Keys.Delete));
		Assert.Equal(new[] { "6758" }, Codes(lvGroup));
		frm.Dispose();
	}

	[Fact]
	public void SearchByMarketIndustryCodeAndWords()
	{
		frmSamplingGroupLinkEntry frm = new frmSamplingGroupLinkEntry();
		frm.Show();
		// No words lists every stock, two words match either one, trailing spaces are ignored, and
		// a code matches its own stock.
		Assert.Equal(new[] { "6758", "7203", "7267" }, Search(frm, ""));
		Assert.Equal(new[] { "6758", "7267" }, Search(frm, "ソニー 本田"));
		Assert.Equal(new[] { "6758" }, Search(frm, "ソニー  "));
		Assert.Equal(new[] { "7203" }, Search(frm, "7203"));
		// Industry and market filters stack with the words: the industry leaves 7203 and 7267, and
		// the market then leaves only 7267.
		Priv.Get<ComboBox>(frm, "cmbIndustry").SelectedIndex = 2;
		Assert.Equal(new[] { "7203", "7267" }, Search(frm, ""));
		Priv.Get<ComboBox>(frm, "cmbMarket").SelectedIndex = 1;
		Assert.Equal(new[] { "7267" }, Search(frm, ""));
		frm.Dispose();
	}

	[Fact]
	public void PortfolioNamesAreSavedAndAnEmptyNameIsRefused()
	{
		frmSamplingGroupEntry frm = new frmSamplingGroupEntry();
		frm.Show();
		DataGridView grid = Priv.Get<DataGridView>(frm, "dataGrid1");
		// Column 1 is the name and column 2 the sort number; the grid has three rows, the two
		// entered plus the new row.
		Type(grid, 1, 0, "配当株");
		Type(grid, 1, 1, "成長株");
		Type(grid, 2, 1, "3");
		Assert.Equal(3, grid.RowCount);
		MsgBox.Close(DialogResult.OK);
		Priv.Call(frm, "btnSave_Click", null, null);
		Assert.Equal(new[] { "保存しました。" }, MsgBox.Shown);
		// Codes are numbered 101 and 102 in row order; the first row keeps sort 2, and the second
		// takes the 3 that was typed.
		Assert.Equal("group_code,group_name,sort_no\n\"101\",\"配当株\",2\n\"102\",\"成長株\",3\n", Priv.Read("sys/mGroup.csv").Replace("\r", ""));

		Type(grid, 1, 1, "");
		MsgBox.Close(DialogResult.OK);
		Priv.Call(frm, "btnSave_Click", null, null);
		// An empty name on the second row is refused with a message, and mGroup.csv keeps the
		// earlier save.
		Assert.Equal(new[] { "2行目 入力漏れです" }, MsgBox.Shown);
		Assert.Contains("成長株", Priv.Read("sys/mGroup.csv"));
		frm.Dispose();
	}

	[Fact]
	public void HistoryAmountsTotalAndSave()
	{
		// Clearing the single-instance slot makes GetInstance load the freshly written
		// tHistory.csv.
		frmHistory.m_this = null;
		frmHistory frm = frmHistory.GetInstance();
		frm.Show();
		DataGridView grid = Priv.Get<DataGridView>(frm, "dataGrid1");
		// 100 × 1,500 − 500 commission gives 149,500 for the sell row.
		Assert.Equal("149,500", grid[8, 0].Value);
		Assert.Null(((DataTable)grid.DataSource).GetChanges());

		// null skips the name and industry columns, which fill from the stock master once the code
		// is typed; the amount in column 8 is computed.
		string[] sTrade = { "2024/01/10", "7203", null, null, "買", "200", "1000", "1000" };
		for (int i = 0; i < sTrade.Length; i++) {
			if (sTrade[i] != null) Type(grid, i, 1, sTrade[i]);
		}
		Assert.Equal(3, grid.RowCount);
		// A buy of 200 at 1000 with a commission of 1000 costs 200,000 + 1,000, shown as -201,000.
		Assert.Equal(new object[] { "トヨタ自動車", "輸送用機器", "-201,000" }, new[] { grid[2, 1].Value, grid[3, 1].Value, grid[8, 1].Value });

		MsgBox.Close(DialogResult.OK);
		Priv.Call(frm, "MenuItemTotal_Click", null, null);
		Priv.Call(frm, "MenuItemSave_Click", null, null);
		// The total is 149,500 − 201,000 = −51,500, and the messages come in the order of the
		// calls.
		Assert.Equal(new[] { "収益 -51,500円", "保存しました" }, MsgBox.Shown);
		Assert.Contains("\"2024/01/10\",\"7203\",\"トヨタ自動車\",\"輸送用機器\",\"買\",\"200\",\"1,000\",\"1,000\",\"-201,000\"", Priv.Read("sys/tHistory.csv"));
		// Saving accepts the changes, so the table has none pending.
		Assert.Null(((DataTable)grid.DataSource).GetChanges());

		// 買を売に変えると手数料を引き直す
		grid.CurrentCell = grid[4, 1];
		// Choosing the second trade kind in column 4 makes the row a sell: 200,000 − 1,000 =
		// 199,000.
		grid.BeginEdit(true);
		((ComboBox)grid.EditingControl).SelectedIndex = 1;
		Assert.Equal("199,000", grid[8, 1].Value);

		grid.ClearSelection();
		grid.Rows[0].Selected = true;
		// Deleting the first row moves the entered trade to row 0, and the new row remains.
		Priv.Call(frm, "MenuItemDeleteRow_Click", null, null);
		Assert.Equal(2, grid.RowCount);
		Assert.Equal("2024/01/10", grid[0, 0].Value);
		frm.Dispose();
	}

	[Fact]
	public void StockAddedToMasterIsFoundByHistoryAndPortfolio()
	{
		frmHistory.m_this = null;
		frmHistory frm = frmHistory.GetInstance();
		frm.Show();
		EventHandler idle = null;
		// The stock master is open while the menu click runs, so its grid is filled from an idle
		// handler.
		idle = delegate {
			frmMeigaraMaster master = Application.OpenForms.OfType<frmMeigaraMaster>().FirstOrDefault();
			if (master == null) return;
			Application.Idle -= idle;
			DataGridView masterGrid = Priv.Get<DataGridView>(master, "dataGrid1");
			string[] sStock = { "1", "9984", "ソフトバンクグループ", "4", "100" };
			// Typing into the first cell of the new row creates a row, so the other columns go to
			// NewRowIndex - 1, the row just made.
			for (int i = 0; i < sStock.Length; i++) Type(masterGrid, i, masterGrid.NewRowIndex - (i == 0 ? 0 : 1), sStock[i]);
			Priv.Call(master, "btnSave_Click", null, null);
			Priv.Call(master, "btnCancel_Click", null, null);
		};
		Application.Idle += idle;
		MsgBox.Close(DialogResult.OK);
		Priv.Call(frm, "MenuItemMeigaraMaster_Click", null, null);
		Assert.Equal(new[] { "保存しました。" }, MsgBox.Shown);

		DataGridView grid = Priv.Get<DataGridView>(frm, "dataGrid1");
		Type(grid, 1, 1, "9984");
		// The history takes the name from the master saved a moment before.
		Assert.Equal("ソフトバンクグループ", grid[2, 1].Value);
		frm.Dispose();

		frmSamplingGroupLinkEntry link = new frmSamplingGroupLinkEntry();
		link.Show();
		// The portfolio search finds the new stock too.
		Assert.Equal(new[] { "9984" }, Search(link, "ソフトバンク"));
		link.Dispose();
	}
}
