/*
 * Drives the candlestick chart form and the helpers its drawing relies on. The stock chart test
 * writes the sys CSV files and chart images beside the program, then answers the portfolio dialog
 * from an Application.Idle handler, which runs while that dialog waits for input. The chosen
 * portfolio decides which frames get a chart, and the favourites menu writes group links. The
 * volume chart, number rounding, list sorting and page count are called directly. Private members
 * are reached by name through Priv, so renaming a field or handler in the forms breaks these
 * tests.
 */
extern alias KabuChart;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using KabuChart::KabuBrowser;
using KabuChart::KabuBrowser.BusinessEntities;
using KabuChart::KabuBrowser.Popup;
using CreateChart = KabuChart::Common.CreateChart;
using Function = KabuChart::Common.Function;
using ListViewItemComparer = KabuChart::Common.ListViewItemComparer;
using MEIGARA = KabuChart::Common.MEIGARA;

/// <summary>
/// ローソク足、出来高チャートと、それが頼る部品
/// </summary>
public class ChartTest
{
	[Fact]
	public void PortfolioChartsAndFavouriteAddedOnce()
	{
		PortfolioTest.WriteSys();
		// Portfolio 101 links 7203 and 6758 in that order, so exactly two chart frames get a
		// picture.
		Priv.Write("sys/tGroupLink.csv", "group_code,market_code,meigara_code,sort_no\n\"101\",1,7203,0\n\"101\",1,6758,1\n");
		Directory.CreateDirectory(Path.Combine(Application.StartupPath, "dat", "StockDay"));
		// A blank image at chart size is saved as the daily chart file of each linked code, for
		// the form to load.
		foreach (string sCode in new[] { "7203", "6758" })
		{
			using (Bitmap bmp = new Bitmap(506, 178))
			{
				bmp.Save(Path.Combine(Application.StartupPath, "dat", "StockDay", sCode + ".gif"), ImageFormat.Gif);
			}
		}

		// ポートフォリオの選択で ポートフォリオ１ を選び、閉じる
		EventHandler idle = null;
		idle = delegate {
			frmSamplingGroupLinkEntry dlg = Application.OpenForms.OfType<frmSamplingGroupLinkEntry>().FirstOrDefault();
			// The combo box is filled after the dialog appears; returning early keeps the handler
			// registered for a later idle pass.
			if (dlg == null || Priv.Get<ComboBox>(dlg, "cmbSamplingGroup").Items.Count == 0) return;
			Application.Idle -= idle;
			// Index 1 is the entry the title check below expects.
			Priv.Get<ComboBox>(dlg, "cmbSamplingGroup").SelectedIndex = 1;
			Priv.Get<Button>(dlg, "btnCancel").PerformClick();
		};
		Application.Idle += idle;
		frmMenu menu = frmMenu.GetInstance();
		// The chart form takes credit, business and financial data from the menu singleton, so
		// fresh data sets are set; the credit row for 7203 feeds the credit graph painted later.
		menu.m_dsCredit = new CreditDataSet();
		menu.m_dsBusiness = new BusinessDataSet();
		menu.m_dsFinancial = new FinancialDataSet();
		menu.m_dsCredit.Credit.Rows.Add("7203", "26/12/04", "1000", "2000", "1.5", "買い長");
		frmStockGraph0 frm = new frmStockGraph0();
		frm.Show();
		frm.PostShow();

		Assert.Equal("ローソク足 : ポートフォリオ１", frm.Text);
		// Frames fill in link order; the third has no stock and stays without an image.
		PictureBox[] views = Priv.Get<PictureBox[]>(frm, "m_picViews");
		Assert.NotNull(views[0].Image);
		Assert.NotNull(views[1].Image);
		Assert.Null(views[2].Image);

		ToolStripMenuItem add = Priv.Get<ToolStripMenuItem>(frm, "MenuItemAddOkiniiri");
		// Two clicks on the same stock must still leave one link in the favourites group 002 from
		// mGroupSys.
		add.PerformClick();
		add.PerformClick();
		// 空の枠の上から選んでも何も足さない
		Priv.Call(frm, "picView_MouseMove", views[2], new MouseEventArgs(MouseButtons.None, 0, 300, 100, 0));
		add.PerformClick();
		// After three clicks, the last one made after hovering over an empty frame, only one line
		// for group 002 may exist.
		Assert.Single(Priv.Read("sys/tGroupLink.csv").Split('\n'), s => s.StartsWith("\"002\","));

		// 信用売買残のグラフは日付の無い日も描く
		Priv.Call(frm, "picView_MouseMove", views[0], new MouseEventArgs(MouseButtons.None, 0, 50, 10, 0));
		PictureBox picTrade = Priv.Get<PictureBox>(frm, "picTrade");
		using (Bitmap bmp = new Bitmap(picTrade.Width, picTrade.Height))
		using (Graphics g = Graphics.FromImage(bmp))
		{
			// Painting into an off-screen bitmap runs the credit graph drawing; the test passes if
			// nothing is thrown.
			Priv.Call(frm, "picTrade_Paint", picTrade, new PaintEventArgs(g, picTrade.ClientRectangle));
		}
		frm.Dispose();
	}

	[Fact]
	public void VolumeChartIsDrawnOnARoundedAxis()
	{
		// 新しい日から古い日へ 3 か月: 出来高は 1000 で、最も新しい日だけ 1234
		DealingsDataSet ds = new DealingsDataSet();
		// Rows are added newest first, so Rows.Count is 0 only for the newest day, which gets
		// 1234.
		for (DateTime d = new DateTime(2024, 4, 30); d >= new DateTime(2024, 2, 1); d = d.AddDays(-1))
		{
			ds.Dealings.Rows.Add("1", "7203", d, ds.Dealings.Rows.Count == 0 ? 1234L : 1000L);
		}
		PictureBox pic = new PictureBox();
		pic.Size = new Size(506, 160);
		new CreateChart().DispDekidaka(pic, new MEIGARA(), ds);

		// 軸は 0 から 2000 (1234 → 1300 → 4 等分を 10 の倍数で 1320 → 2000): 1000 は高さの半分
		Bitmap bmp = (Bitmap)pic.Image;
		// With a 0 to 2000 axis over 160 pixels, 1000 reaches row 80; column 402 must be blue
		// there, inside a bar, and white at row 70 just above it.
		Assert.Equal(pic.Size, bmp.Size);
		Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(402, 80).ToArgb());
		Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(402, 70).ToArgb());
	}

	[Fact]
	public void NumberRoundingAtEdges()
	{
		// The expected rows show NumberMarume keeping one leading digit, down with 0 and up with 1
		// (3001 gives 3000 or 4000), and NumberMarume2 keeping two (345 gives 340 or 350, 3001
		// gives 3000 or 3100).
		long[] values = { 0, 5, 10, 340, 345, 3000, 3001 };
		Assert.Equal(new long[] { 0, 5, 10, 300, 300, 3000, 3000 }, values.Select(v => Function.NumberMarume(v, 0)));
		Assert.Equal(new long[] { 0, 5, 10, 400, 400, 3000, 4000 }, values.Select(v => Function.NumberMarume(v, 1)));
		Assert.Equal(new long[] { 0, 0, 10, 340, 340, 3000, 3000 }, values.Select(v => Function.NumberMarume2(v, 0)));
		Assert.Equal(new long[] { 0, 10, 10, 340, 350, 3000, 3100 }, values.Select(v => Function.NumberMarume2(v, 1)));
		// NumberMultiple10 and NumberMultiple5 move up to the next multiple and leave 0 and exact
		// multiples alone: 3001 gives 3010 or 3005, and 3 gives 5.
		Assert.Equal(new long[] { 0, 10, 10, 340, 350, 3000, 3010 }, values.Select(v => Function.NumberMultiple10(v)));
		Assert.Equal(new long[] { 0, 5, 10, 340, 345, 3000, 3005 }, values.Select(v => Function.NumberMultiple5(v)));
		Assert.Equal(5, Function.NumberMultiple5(3));
		Assert.Equal(10, Function.NumberMultiple5(7));
	}

	[Fact]
	public void IntegerColumnSortsByValueWithEmptyCellsLast()
	{
		ListViewItemComparer comparer = new ListViewItemComparer();
		// Only column 0 has a mode, and it compares as integers.
		comparer.ColumnModes = new[] { ListViewItemComparer.ComparerMode.Integer };
		ListViewItem[] items = { new ListViewItem(""), new ListViewItem("10"), new ListViewItem(" 9"), new ListViewItem("") };
		Array.Sort(items, comparer);
		Assert.Equal(new[] { " 9", "10", "", "" }, items.Select(item => item.Text));
		// Two empty cells compare equal, so the comparer does not fix their order between each
		// other.
		Assert.Equal(0, comparer.Compare(items[2], items[3]));

		comparer.Order = SortOrder.Descending;
		// Descending reverses the whole ascending order, which puts the empty cells first.
		Array.Sort(items, comparer);
		Assert.Equal(new[] { "", "", "10", " 9" }, items.Select(item => item.Text));
	}

	[Fact]
	public void PageCountOfFourChartsAPage()
	{
		frmStockGraph0 frm = new frmStockGraph0();
		System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		// Only the length 4 matters here, as the charts per page; the elements stay null.
		typeof(frmStockGraph0).GetField("m_picViews", flags).SetValue(frm, new PictureBox[4]);
		// Each pair is a chart count and the expected zero-based last page: 0 and 4 stay on page
		// 0, 5 reaches page 1, and 9 reaches page 2.
		foreach (int[] c in new[] { new[] { 0, 0 }, new[] { 4, 0 }, new[] { 5, 1 }, new[] { 9, 2 } })
		{
			typeof(frmStockGraph0).GetField("m_Meigaras", flags).SetValue(frm, new MEIGARA[c[0]]);
			Assert.Equal(c[1], Priv.Call(frm, "GetPageNoMax"));
		}
		frm.Dispose();
	}
}
