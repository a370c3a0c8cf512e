/*
 * Runs the data download screen against a local server process. StartServer writes the server
 * files into a temporary folder and points ServerPathDat at it. The tests drive frmMenu and
 * frmDownload through Application.Idle handlers, AssertDownloaded compares each copy byte for
 * byte, and StopServer restores the setting and removes the files. Settings live under the
 * system.ini [User] keys in KEYS, which the start with -S also reads. The last two tests call
 * BinaryOperation directly to join, compress, expand and split a pack, and check that splitting
 * refuses a name leading out of the output folder.
 */
extern alias KabuChart;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using KabuChart::KabuBrowser;
using KabuChart::KabuBrowser.Popup;
using API = KabuChart::Common.API;
using BinaryOperation = KabuChart::Common.BinaryOperation;
using Const = KabuChart::Common.Const;

/// <summary>
/// データ取得と設定と、それが頼る部品 (BinaryOperation の結合・分解、圧縮・展開)
/// </summary>
public class DownloadTest
{
	/// <summary>
	/// Code page 932 is used for every served text file and for the pack test contents.
	/// </summary>
	private static readonly Encoding SJIS = Encoding.GetEncoding(932);

	/// <summary>次に出る画面 T (表示中) で act を動かす。まだ出ていなければ返す物を Application.Idle から外す</summary>
	private static EventHandler OnShown<T>(Action<T> act) where T : Form
	{
		// The handler removes itself only once a visible T exists, so it survives the idle passes
		// before the form appears; the returned handler lets the caller remove it when the form
		// may never show.
		EventHandler idle = null;
		idle = delegate {
			T frm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			if (frm == null) return;
			Application.Idle -= idle;
			act(frm);
		};
		Application.Idle += idle;
		return idle;
	}

	private static T Find<T>(Control parent, string sName) where T : Control
	{
		// Nested controls are searched too; a missing name throws at the [0] index.
		return (T)parent.Controls.Find(sName, true)[0];
	}

	private static void ClickMenu(Form menu, string sText)
	{
		// Callers register their OnShown handlers before this click and assert right after it,
		// relying on the opened dialog being closed by then.
		menu.Controls.OfType<Button>().First(b => b.Text == sText).PerformClick();
	}

	/// <summary>サーバに置くファイルと、データ取得でそれが入る所</summary>
	private static readonly string[,] SERVER = {
		{ "stkday0/1301.gif", "dat/StockDay/1301.gif" }, { "stkweek0/1301.gif", "dat/StockWeek/1301.gif" },
		{ "deki0/1301.gif", "dat/Dekidaka/1301.gif" }, { "shikiho/1301.txt", "dat/Shikiho/1301.txt" },
		{ "business/credit.csv", "dat/credit.csv" }, { "business/business.csv", "dat/business.csv" },
		{ "business/financial.csv", "dat/financial.csv" } };
	/// <summary>SERVER のファイルの中身 (null は GIF)</summary>
	private static readonly string[] TEXT = { null, null, null, "極洋 水産\r\n",
		"Code,Date,Sale,Buy,Rate,Rateing\r\n1301,2026/12/04,1000,3000,3.00,買い長\r\n",
		"Code,Date,Sales,Business_sales,Profit_sales,Present_sales,Ebitda\r\n1301,26/03,200000,5000,3000,2000,4800\r\n",
		"Code,Date,Property,Capital,EPS,PER,DPS,PBR,BPS,ROE,ROA\r\n1301,26/03,150000,40000,120.5,15.2,40,1.1,2500,8.1,2.0\r\n" };
	/// <summary>印を付ける箱と、それを覚える system.ini の [User] のキー</summary>
	private static readonly string[] BOXES = { "chkChartDay0", "chkChartWeek0", "chkDekidaka", "chkCompanyInfo", "chkBusiness" };
	/// <summary>
	/// KEYS[i] is the ini key for BOXES[i]; the two chart boxes are saved under keys with other
	/// names.
	/// </summary>
	private static readonly string[] KEYS = { "chkChart00", "chkChart10", "chkDekidaka", "chkCompanyInfo", "chkBusiness" };
	/// <summary>
	/// This holds ServerPathDat as it was before StartServer, and StopServer writes it back; there
	/// is one static slot, so these tests must not overlap.
	/// </summary>
	private static string m_sOldServer;

	/// <summary>SERVER のファイルを置いたサーバのスタンドインを起こし、ServerPathDat をそこに向ける</summary>
	private static Process StartServer(out string sData)
	{
		// A GUID in the folder name keeps separate runs from sharing server files.
		sData = Path.Combine(Path.GetTempPath(), "kabu_k7_" + Guid.NewGuid().ToString("N"));
		// Each null entry of TEXT is served as these bytes; AssertDownloaded compares them
		// exactly, so bracket, zero and 255 bytes must survive the download.
		byte[] gif = { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, (byte)'[', (byte)']', 0, 255 };
		for (int i = 0; i < TEXT.Length; i++) {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(sData, SERVER[i, 0])));
			File.WriteAllBytes(Path.Combine(sData, SERVER[i, 0]), TEXT[i] == null ? gif : SJIS.GetBytes(TEXT[i]));
			// Destination folders under the program are made beforehand, so only the files have to
			// come from the download.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Application.StartupPath, SERVER[i, 1])));
		}
		// PATH_TEMP is written with backslashes, which are turned into slashes here and in
		// AssertDownloaded.
		Directory.CreateDirectory(Const.PATH_TEMP.Replace('\\', '/'));

		string sUrl;
		Process proc = StartTest.StartServer(sData, out sUrl);
		// The old value is read before the write so that StopServer can put it back.
		m_sOldServer = API.GetPrivateProfileString("Data", "ServerPathDat", "");
		API.WritePrivateProfileString("Data", "ServerPathDat", sUrl);
		// A new Const is made after ServerPathDat changes, as StopServer also does after restoring
		// it.
		new Const();
		return proc;
	}

	/// <summary>サーバのファイルがすべて dat に入り、.bin と business* が残っていない</summary>
	private static void AssertDownloaded(string sData)
	{
		for (int i = 0; i < TEXT.Length; i++) {
			Assert.Equal(File.ReadAllBytes(Path.Combine(sData, SERVER[i, 0])),
				File.ReadAllBytes(Path.Combine(Application.StartupPath, SERVER[i, 1])));
		}
		Assert.Empty(Directory.GetFiles(Path.Combine(Application.StartupPath, "dat"), "*.bin", SearchOption.AllDirectories));
		Assert.Empty(Directory.GetFiles(Const.PATH_TEMP.Replace('\\', '/'), "business*"));
	}

	/// <summary>サーバを止め、設定と dat に入ったファイルを戻す</summary>
	private static void StopServer(Process proc, string sData)
	{
		proc.Kill();
		API.WritePrivateProfileString("Data", "ServerPathDat", m_sOldServer);
		new Const();
		// Each [User] key in KEYS is reset to 0, not to its earlier value.
		foreach (string sKey in KEYS) API.WritePrivateProfileString("User", sKey, "0");
		// Only the downloaded copies are removed; the destination folders stay.
		for (int i = 0; i < TEXT.Length; i++) File.Delete(Path.Combine(Application.StartupPath, SERVER[i, 1]));
		Directory.Delete(sData, true);
	}

	[Fact]
	public void SavesSettingsAndDownloadsPacks()
	{
		string sData;
		Process proc = StartServer(out sData);
		frmMenu menu = new frmMenu();
		try {
			menu.Show();
			// From here on, message boxes are answered OK and their texts are collected in
			// MsgBox.Shown.
			MsgBox.Close(DialogResult.OK);

			// データ取得: 箱に印を付けて保存し、閉じる
			OnShown<frmDownload>(frm => {
				foreach (string sBox in BOXES) Find<CheckBox>(frm, sBox).Checked = true;
				Find<Button>(frm, "btnSave").PerformClick();
				Find<Button>(frm, "btnCancel").PerformClick();
			});
			ClickMenu(menu, "データ取得");
			// The save must raise exactly one message box.
			Assert.Equal(new[] { "保存しました" }, MsgBox.Shown);

			// 開き直すと印が戻り、銘柄マスタが開き、データ取得でサーバのファイルが dat に入る
			bool[] bChecked = null;
			bool bMaster = false;
			string sError = null;
			// Any error form is recorded and closed; its handler is removed after the click
			// because no error form is expected.
			EventHandler error = OnShown<frmErrorMsg>(e => { sError = e.Controls[0].Text; e.Close(); });
			OnShown<frmDownload>(frm => {
				// chkChartDay1 was never checked, so it must read false while the five saved boxes
				// read true.
				bChecked = BOXES.Concat(new[] { "chkChartDay1" }).Select(s => Find<CheckBox>(frm, s).Checked).ToArray();
				Find<Button>(frm, "btnDownload").PerformClick();
				Find<TabControl>(frm, "tabControl1").SelectedIndex = 2;
				// This is registered before the master button is clicked, so the master form
				// closes as soon as it shows.
				OnShown<frmMeigaraMaster>(master => { bMaster = true; master.Close(); });
				Find<Button>(frm, "btnMeigaraMasterMod").PerformClick();
				Find<Button>(frm, "btnCancel").PerformClick();
			});
			ClickMenu(menu, "データ取得");
			Application.Idle -= error;
			Assert.Null(sError);
			Assert.Equal(new[] { true, true, true, true, true, false }, bChecked);
			Assert.True(bMaster);
			AssertDownloaded(sData);

			// 次の開始でメニューがデータを読む
			using (frmMenu next = new frmMenu()) {
				// A new menu is expected to hold the first row of each downloaded business file as
				// soon as it is constructed.
				Assert.Equal("買い長", next.m_dsCredit.Credit[0].Rateing);
				Assert.Equal("1301", next.m_dsBusiness.Business[0].Code);
				Assert.Equal("1301", next.m_dsFinancial.Financial[0].Code);
			}
		} finally {
			// This runs whether or not an assertion failed, so the server and the settings are
			// always restored.
			menu.Dispose();
			StopServer(proc, sData);
		}
	}

	[Fact]
	public void StartWithSDownloadsBeforeTheMenu()
	{
		string sData;
		Process proc = StartServer(out sData);
		// m_this is cleared before Main and again in finally, so neither Main nor later tests meet
		// a menu from another run.
		FieldInfo menu = typeof(frmMenu).GetField("m_this", BindingFlags.NonPublic | BindingFlags.Static);
		try {
			// With every [User] key set to 1, the -S start fetches each kind of data.
			foreach (string sKey in KEYS) API.WritePrivateProfileString("User", sKey, "1");
			string sError = null;
			string sRateing = null;
			EventHandler error = OnShown<frmErrorMsg>(e => { sError = e.Controls[0].Text; e.Close(); });
			// The handler reads the credit data and closes the menu, which ends Main.
			OnShown<frmMenu>(m => { sRateing = m.m_dsCredit.Credit[0].Rateing; m.Close(); });
			menu.SetValue(null, null);
			// The menu handler sees the credit row only if -S has finished the download before the
			// menu shows.
			AppStart.Main(new[] { "-S" });
			Application.Idle -= error;
			Assert.Null(sError);
			Assert.Equal("買い長", sRateing);
			AssertDownloaded(sData);
		} finally {
			menu.SetValue(null, null);
			StopServer(proc, sData);
		}
	}

	[Fact]
	public void CombinedCompressedPackSplitsBack()
	{
		string sDir = Path.Combine(Path.GetTempPath(), "kabu_k7_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(sDir, "src"));
		Directory.CreateDirectory(Path.Combine(sDir, "out"));
		string[] sFiles = { Path.Combine(sDir, "src", "1301.gif"), Path.Combine(sDir, "src", "ゾーン.txt") };
		// The contents hold [ and ], the characters that pack headers are built from.
		File.WriteAllBytes(sFiles[0], new byte[] { 0x47, (byte)'[', (byte)']', 0, 255 });
		File.WriteAllBytes(sFiles[1], SJIS.GetBytes("極洋 [水産]\r\n"));
		try {
			// 書き込みの時と同じく、Windows の形の区切りで渡す。拡張子の 2 つある書庫、] を 2 バイト目に持つ字の名前
			string sPack = sDir + "\\out\\pack.gz";
			BinaryOperation.FileCombine(sPack, sFiles);
			// CreateCompress writes pack.gz.gz beside pack.gz; the plain pack is then deleted, so
			// the expansion must recreate it.
			Assert.True(BinaryOperation.CreateCompress(sPack));
			File.Delete(sPack);
			Assert.True(BinaryOperation.CreateUnCompress(sPack + ".gz"));
			// The parts are expected in out, the pack's own folder, under their original file
			// names.
			BinaryOperation.FileDecomposition(sPack, false);
			foreach (string sFile in sFiles) {
				Assert.Equal(File.ReadAllBytes(sFile), File.ReadAllBytes(Path.Combine(sDir, "out", Path.GetFileName(sFile))));
			}
			// A missing archive gives false rather than an exception.
			Assert.False(BinaryOperation.CreateUnCompress(sDir + "\\out\\none.bin.gz"));
		} finally {
			Directory.Delete(sDir, true);
		}
	}

	[Fact]
	public void SplitRefusesNameOutsideFolder()
	{
		string sDir = Path.Combine(Path.GetTempPath(), "kabu_k7_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(sDir, "out"));
		// The header names ..\evil.txt, one folder above out.
		File.WriteAllBytes(Path.Combine(sDir, "out", "pack.bin"), SJIS.GetBytes("[file_cut.file_period.filename=..\\evil.txt]x"));
		try {
			// Splitting must throw IOException and create nothing in sDir, the folder that name
			// points to.
			Assert.Throws<IOException>(() => BinaryOperation.FileDecomposition(sDir + "\\out\\pack.bin", false));
			Assert.False(File.Exists(Path.Combine(sDir, "evil.txt")));
		} finally {
			Directory.Delete(sDir, true);
		}
	}
}
