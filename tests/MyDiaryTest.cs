/*
 * Drives the diary form through MyDiary's own entry point and checks attachments, the title list
 * and the CSV store beneath them. RunMain starts Main and lets an Application.Idle handler run the
 * test body on the first diary form and close it. Any failure is rethrown once Main returns. The
 * DBText tests write files under the temp folder and read rows back by their date key.
 */
extern alias MyDiary;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using MyDiary::MyDiary;
using Const = MyDiary::Common.Const;
using DBText = MyDiary::Common.DBText;

/// <summary>
/// MyDiary の日記、タイトル一覧と、それが頼る DBText・CSVAnalysis
/// </summary>
public class MyDiaryTest
{
	/// <summary>Program.Main で日記を開き、job を済ませて閉じる</summary>
	private static void RunMain(Action<frmInputDiary> job)
	{
		Exception error = null;
		EventHandler idle = null;
		idle = delegate {
			Application.Idle -= idle;
			// The handler is removed first so it runs once; the form is closed even when job
			// throws, otherwise Main would not return.
			frmInputDiary f = Application.OpenForms.OfType<frmInputDiary>().First();
			try { job(f); } catch (Exception ex) { error = ex; }
			f.Close();
		};
		Application.Idle += idle;
		// The entry point is invoked with no arguments, so Main must take no parameters.
		typeof(Const).Assembly.EntryPoint.Invoke(null, null);
		if (error != null) throw error;
	}

	[Fact]
	public void DiaryWithAttachments()
	{
		// Removing the data file and the img folder starts each run with no saved diary and no
		// attachments.
		File.Delete(string.Format(Const.FILENAME_DATA, Application.StartupPath));
		if (Directory.Exists(Application.StartupPath + "/img")) Directory.Delete(Application.StartupPath + "/img", true);
		string sDir = Path.Combine(Path.GetTempPath(), "mydiary");
		Directory.CreateDirectory(sDir);
		// c,d.png carries a comma that the attachment list must keep through the CSV store, and
		// note.txt is an attachment that is not an image.
		string[] sFiles = { sDir + "/a.png", sDir + "/b.png", sDir + "/note.txt", sDir + "/c,d.png" };
		new Bitmap(4, 4).Save(sFiles[0]);
		new Bitmap(5, 5).Save(sFiles[1]);
		File.WriteAllText(sFiles[2], "memo");
		new Bitmap(6, 6).Save(sFiles[3]);

		RunMain(f => {
			ListBox lst = Priv.Get<ListBox>(f, "lstTenpu");
			Priv.Call(f, "lstTenpu_DragDrop", lst, new DragEventArgs(new DataObject(DataFormats.FileDrop, sFiles), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
			Priv.Get<ComboBox>(f, "cmbTitol").Text = "旅行, \"初日\"";
			Priv.Get<TextBox>(f, "txtDiary").Text = "晴れ, \"暑い\"\n二行目";
			MsgBox.Close(DialogResult.OK);
			Priv.Call(f, "btnSave_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "登録しました。" }, MsgBox.Shown);

			// 未保存の変更 (題だけでも) があれば問い合わせ、Cancel なら日付はそのまま
			Priv.Get<ComboBox>(f, "cmbTitol").Text = "旅行";
			MsgBox.Close(DialogResult.Cancel);
			Priv.Call(f, "btnLeft_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "変更内容は登録されません。よろしいですか" }, MsgBox.Shown);
			Assert.Equal(DateTime.Now.Date, f.m_dtNow.Date);
			MsgBox.Close(DialogResult.OK);
			Priv.Call(f, "btnLeft_Click", null, EventArgs.Empty);
			// OK moves to the previous day, which has no attachments.
			Assert.Equal(0, lst.Items.Count);
			Priv.Call(f, "btnRight_Click", null, EventArgs.Empty);

			// Back on today, the saved title, text and four attachments return with their commas
			// and quotes, and the unsaved title change is gone.
			Assert.Equal("旅行, \"初日\"", Priv.Get<ComboBox>(f, "cmbTitol").Text);
			Assert.Equal(new[] { "晴れ, \"暑い\"", "二行目" }, Priv.Get<TextBox>(f, "txtDiary").Lines);
			Assert.Equal(new object[] { "a.png", "b.png", "note.txt", "c,d.png" }, lst.Items.Cast<object>());
			PictureBox pic0 = Priv.Get<PictureBox>(f, "pictureBox0"), pic1 = Priv.Get<PictureBox>(f, "pictureBox1");
			// The two picture boxes show the first two images with their file names in Tag; widths
			// 4 and 5 come from the bitmap sizes.
			Assert.Equal(new object[] { "a.png", "b.png", 4, 5 }, new object[] { pic0.Tag, pic1.Tag, pic0.Image.Width, pic1.Image.Width });
			// The text file is copied into the dated image folder as well, though it is not shown.
			Assert.True(File.Exists(string.Format(Const.FILENAME_IMAGE, Application.StartupPath, DateTime.Now.ToString("yyyyMMdd"), "note.txt")));

			Priv.Call(f, "btnPictureRight_Click", null, EventArgs.Empty);
			// Pictures move by one among images only, skipping note.txt, so a.png and b.png become
			// b.png and c,d.png.
			Assert.Equal(new object[] { "b.png", "c,d.png" }, new[] { pic0.Tag, pic1.Tag });
			Priv.Call(f, "btnPictureLeft_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { "a.png", "b.png" }, new[] { pic0.Tag, pic1.Tag });

			lst.SetSelected(2, true);
			// Delete removes the selected note.txt; after saving and reloading the day, three
			// images remain.
			Priv.Call(f, "lstTenpu_KeyDown", null, new KeyEventArgs(Keys.Delete));
			MsgBox.Close(DialogResult.OK);
			Priv.Call(f, "btnSave_Click", null, EventArgs.Empty);
			Priv.Call(f, "btnRight_Click", null, EventArgs.Empty);
			Priv.Call(f, "btnLeft_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { "a.png", "b.png", "c,d.png" }, lst.Items.Cast<object>());
		});
	}

	/// <summary>開いた frmEditTitol に sTitles を書き、保存するか閉じる</summary>
	private static void EditTitles(frmInputDiary f, string[] sTitles, bool bSave)
	{
		// MenuItemEditTitol_Click does not return while the title form is open, so a timer finds
		// that form from inside its message loop.
		Timer t = new Timer();
		t.Interval = 100;
		t.Tick += delegate {
			foreach (Form o in Application.OpenForms) {
				if (!(o is frmEditTitol)) continue;
				// The timer stops first so the form is handled only once.
				t.Stop();
				Priv.Get<TextBox>(o, "txtTitol").Lines = sTitles;
				if (bSave) Priv.Call(o, "btnSave_Click", null, EventArgs.Empty);
				else o.Close();
				return;
			}
		};
		t.Start();
		Priv.Call(f, "MenuItemEditTitol_Click", null, EventArgs.Empty);
	}

	[Fact]
	public void TitleList()
	{
		// Deleting the ini file starts the title list empty.
		File.Delete(string.Format(Const.FILENAME_INI, Application.StartupPath));
		object[] titles = { "仕事", "休日, 旅行" };
		RunMain(f => {
			// A title containing a comma stays one item after saving.
			EditTitles(f, new[] { "仕事", "休日, 旅行" }, true);
			Assert.Equal(titles, Priv.Get<ComboBox>(f, "cmbTitol").Items.Cast<object>());
			EditTitles(f, new[] { "保存しない" }, false);
			Assert.Equal(titles, Priv.Get<ComboBox>(f, "cmbTitol").Items.Cast<object>());
		});
		// A second start reads the saved titles back from the ini file.
		RunMain(f => Assert.Equal(titles, Priv.Get<ComboBox>(f, "cmbTitol").Items.Cast<object>()));
	}

	[Fact]
	public void DBTextUpdatesTheSameDayElseInserts()
	{
		string sFile = Path.Combine(Path.GetTempPath(), "mydiary/db/data.csv");
		File.Delete(sFile);
		DBText db = new DBText(sFile);
		db.CreataTable(Const.TABLE_ITEMS);
		// With no row for the date, Update returns false and inserts nothing.
		Assert.False(db.Update(new[] { "20060101", "", "t1", "x" }, "20060101"));
		db.Insert(new[] { "20060101", "", "t1", "x" });
		db.Insert(new[] { "20060102", "", "t2", "y" });
		// Update replaces the row whose first item equals the date key.
		Assert.True(db.Update(new[] { "20060101", "a.png", "t3", "z" }, "20060101"));
		Assert.Equal(new[] { "20060101", "a.png", "t3", "z" }, db.SelectAll("20060101"));
		Assert.Equal(new[] { "20060102", "", "t2", "y" }, db.SelectAll("20060102"));
		// The file has three lines after two inserts and one update, so the update added no line.
		Assert.Equal(3, File.ReadAllLines(sFile).Length);
	}

	[Fact]
	public void CsvKeepsCommasQuotesAndLineBreaks()
	{
		string sFile = Path.Combine(Path.GetTempPath(), "mydiary/csv/data.csv");
		File.Delete(sFile);
		DBText db = new DBText(sFile);
		db.CreataTable(Const.TABLE_ITEMS);
		string[] sItems = { "20060101", "a.png,b.png", "題, \"名\" C:\\note\\", "\"一行目\", 続き\r\n二行目\n\"三行目\"" };
		db.Insert(sItems);
		// The field's line breaks are kept inside one stored line, so the file holds two lines,
		// one more than the single row.
		Assert.Equal(2, File.ReadAllLines(sFile).Length);
		// A bare \n comes back as \r\n, so the expected value is changed to match before
		// comparing.
		sItems[3] = sItems[3].Replace("二行目\n", "二行目\r\n");
		Assert.Equal(sItems, db.SelectAll("20060101"));
	}
}
