/*
 * Lets the user read and edit the diary entry for one day: the title, the body text and a list of
 * attached files, with up to two attached images shown as previews. The day's record is read from
 * the data file by its yyyyMMdd key. Saving writes it back and copies newly dropped files into a
 * per-day folder beside the program. The date, the name-to-path map hashTempu, the preview array
 * and the change flag are shared by the handlers. Every reload goes through Initialize, which
 * clears the change flag last. Window position and size are kept in the user's registry between
 * runs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace MyDiary
	{
	/// <summary>
	/// 日記入力フォーム
	/// </summary>
	public class frmInputDiary : System.Windows.Forms.Form
		{
		/*-------------------------------------
		 * 変数
		 *-----------------------------------*/
		public DateTime m_dtNow = new DateTime();
		/// <summary>
		/// Opened in Constractor on the data file under the startup folder. LoadDiaryData reads one
		/// record from it and btnSave_Click writes one.
		/// </summary>
		private Common.DBText m_db;
		/// <summary>
		/// Maps an attachment's display name to a full path. That is the dropped source path for
		/// new files and the copy beside the program for loaded ones.
		/// </summary>
		private Hashtable hashTempu = new Hashtable();
		/// <summary>
		/// Gives index access to the two preview boxes. It is filled in Constractor.
		/// </summary>
		private PictureBox[] pictureBoxs = new PictureBox[2];
		/// <summary>
		/// Set by edits and by dropping or deleting attachments. Cleared only by Initialize and by
		/// a successful save. While it is true, the day buttons ask before discarding.
		/// </summary>
		private bool m_bModify;


		/*-------------------------------------
		 * コントロール
		 *-----------------------------------*/
		private System.Windows.Forms.Label lblTitol;
		private System.Windows.Forms.TextBox txtDiary;
		/// <summary>
		/// Holds attachment display names. The same strings are the keys of hashTempu and the
		/// values of the preview Tags, so all three must stay in step.
		/// </summary>
		private System.Windows.Forms.ListBox lstTenpu;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.PictureBox pictureBox0;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Its TextChanged shares the body's handler, so picking or typing a title also marks the
		/// entry changed.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbTitol;
		private System.Windows.Forms.Button btnLeft;
		private System.Windows.Forms.Button btnRight;
		private System.Windows.Forms.Button btnPictureLeft;
		private System.Windows.Forms.Button btnPictureRight;
		private System.Windows.Forms.ContextMenuStrip contextMenu1;
		private System.Windows.Forms.ToolStripMenuItem MenuItemEditTitol;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run before Constractor, which uses the controls, and m_dtNow
		/// must be set before Initialize loads that day's record.
		/// </summary>
		public frmInputDiary(DateTime dt)
			{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_dtNow = dt;
			Constractor();
			Initialize();
			}

		/// <summary>
		/// Opens today's entry, with the same call order as the dated constructor.
		/// </summary>
		public frmInputDiary()
			{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			m_dtNow = DateTime.Now;
			Constractor();
			Initialize();
			}

		/// <summary>
		/// Restores the geometry that Disposeing stored. The values were saved as ints, so the
		/// casts match them.
		/// </summary>
		private void frmInputDiary_Load(object sender, System.EventArgs e)
			{
			Microsoft.Win32.RegistryKey regkey = Application.UserAppDataRegistry;
			try
				{
				// A missing or non-int registry value throws, and the designer position and size
				// are kept.
				int iX = (int)regkey.GetValue(@"X");
				int iY = (int)regkey.GetValue(@"Y");
				this.Location = new Point(iX,iY);
				int iHeight  = (int)regkey.GetValue(@"Height");
				int iWidth  = (int)regkey.GetValue(@"Width");
				this.Size = new Size(iWidth,iHeight);
				}
			catch {}
			}
	

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			// The window position is saved on every Dispose call, whatever the value of disposing.
			Disposeing();
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInputDiary));
			this.lblTitol = new System.Windows.Forms.Label();
			this.txtDiary = new System.Windows.Forms.TextBox();
			this.lstTenpu = new System.Windows.Forms.ListBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.pictureBox0 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnLeft = new System.Windows.Forms.Button();
			this.btnRight = new System.Windows.Forms.Button();
			this.btnPictureLeft = new System.Windows.Forms.Button();
			this.btnPictureRight = new System.Windows.Forms.Button();
			this.cmbTitol = new System.Windows.Forms.ComboBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MenuItemEditTitol = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.contextMenu1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitol
			// 
			this.lblTitol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTitol.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTitol.Location = new System.Drawing.Point(8, 8);
			this.lblTitol.Name = "lblTitol";
			this.lblTitol.Size = new System.Drawing.Size(352, 24);
			this.lblTitol.TabIndex = 0;
			this.lblTitol.Text = "2006/01/01";
			this.lblTitol.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtDiary
			// 
			this.txtDiary.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtDiary.Location = new System.Drawing.Point(8, 56);
			this.txtDiary.Multiline = true;
			this.txtDiary.Name = "txtDiary";
			this.txtDiary.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDiary.Size = new System.Drawing.Size(352, 240);
			this.txtDiary.TabIndex = 4;
			this.toolTip1.SetToolTip(this.txtDiary, "日記を記載してください");
			this.txtDiary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDiary_KeyDown);
			this.txtDiary.TextChanged += new System.EventHandler(this.txtDiary_TextChanged);
			// 
			// lstTenpu
			// 
			this.lstTenpu.AllowDrop = true;
			this.lstTenpu.Location = new System.Drawing.Point(8, 304);
			this.lstTenpu.Name = "lstTenpu";
			this.lstTenpu.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstTenpu.Size = new System.Drawing.Size(232, 69);
			this.lstTenpu.TabIndex = 5;
			this.toolTip1.SetToolTip(this.lstTenpu, "添付ファイルをDrag&Dropしてください");
			this.lstTenpu.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstTenpu_DragEnter);
			this.lstTenpu.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstTenpu_DragDrop);
			this.lstTenpu.DoubleClick += new System.EventHandler(this.lstTenpu_DoubleClick);
			this.lstTenpu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstTenpu_KeyDown);
			// 
			// btnSave
			// 
			this.btnSave.ForeColor = System.Drawing.Color.Red;
			this.btnSave.Location = new System.Drawing.Point(328, 32);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(32, 24);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "●";
			this.toolTip1.SetToolTip(this.btnSave, "保存");
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// pictureBox0
			// 
			this.pictureBox0.BackColor = System.Drawing.Color.White;
			this.pictureBox0.Location = new System.Drawing.Point(248, 304);
			this.pictureBox0.Name = "pictureBox0";
			this.pictureBox0.Size = new System.Drawing.Size(56, 56);
			this.pictureBox0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox0.TabIndex = 4;
			this.pictureBox0.TabStop = false;
			this.pictureBox0.Click += new System.EventHandler(this.pictureBox_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Location = new System.Drawing.Point(305, 304);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(56, 56);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox_Click);
			// 
			// btnLeft
			// 
			this.btnLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnLeft.Image")));
			this.btnLeft.Location = new System.Drawing.Point(280, 32);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new System.Drawing.Size(24, 24);
			this.btnLeft.TabIndex = 1;
			this.toolTip1.SetToolTip(this.btnLeft, "日付を１日戻す");
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// btnRight
			// 
			this.btnRight.Image = ((System.Drawing.Image)(resources.GetObject("btnRight.Image")));
			this.btnRight.Location = new System.Drawing.Point(304, 32);
			this.btnRight.Name = "btnRight";
			this.btnRight.Size = new System.Drawing.Size(24, 24);
			this.btnRight.TabIndex = 2;
			this.toolTip1.SetToolTip(this.btnRight, "日付を１日進める");
			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			// 
			// btnPictureLeft
			// 
			this.btnPictureLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnPictureLeft.Image")));
			this.btnPictureLeft.Location = new System.Drawing.Point(280, 360);
			this.btnPictureLeft.Name = "btnPictureLeft";
			this.btnPictureLeft.Size = new System.Drawing.Size(24, 16);
			this.btnPictureLeft.TabIndex = 6;
			this.toolTip1.SetToolTip(this.btnPictureLeft, "添付ファイルを１つ戻る");
			this.btnPictureLeft.Click += new System.EventHandler(this.btnPictureLeft_Click);
			// 
			// btnPictureRight
			// 
			this.btnPictureRight.Image = ((System.Drawing.Image)(resources.GetObject("btnPictureRight.Image")));
			this.btnPictureRight.Location = new System.Drawing.Point(305, 360);
			this.btnPictureRight.Name = "btnPictureRight";
			this.btnPictureRight.Size = new System.Drawing.Size(23, 16);
			this.btnPictureRight.TabIndex = 7;
			this.toolTip1.SetToolTip(this.btnPictureRight, "添付ファイルを１つ進める");
			this.btnPictureRight.Click += new System.EventHandler(this.btnPictureRight_Click);
			// 
			// cmbTitol
			// 
			this.cmbTitol.Location = new System.Drawing.Point(8, 34);
			this.cmbTitol.Name = "cmbTitol";
			this.cmbTitol.Size = new System.Drawing.Size(264, 21);
			this.cmbTitol.TabIndex = 0;
			this.cmbTitol.Text = "タイトル等のフリーエリアです。右クリックで編集できます。";
			this.cmbTitol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbTitol_MouseDown);
			this.cmbTitol.TextChanged += new System.EventHandler(this.txtDiary_TextChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemEditTitol});
			this.contextMenu1.Name = "contextMenu1";
			this.contextMenu1.Size = new System.Drawing.Size(140, 26);
			// 
			// MenuItemEditTitol
			// 
			this.MenuItemEditTitol.Name = "MenuItemEditTitol";
			this.MenuItemEditTitol.Size = new System.Drawing.Size(152, 22);
			this.MenuItemEditTitol.Text = "タイトルの編集";
			this.MenuItemEditTitol.Click += new System.EventHandler(this.MenuItemEditTitol_Click);
			// 
			// frmInputDiary
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 13);
			this.ClientSize = new System.Drawing.Size(368, 382);
			this.Controls.Add(this.btnPictureLeft);
			this.Controls.Add(this.btnPictureRight);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.cmbTitol);
			this.Controls.Add(this.pictureBox0);
			this.Controls.Add(this.lstTenpu);
			this.Controls.Add(this.txtDiary);
			this.Controls.Add(this.lblTitol);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.pictureBox1);
			this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInputDiary";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "日記";
			this.Load += new System.EventHandler(this.frmInputDiary_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.contextMenu1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs once per form from the constructors. It builds the preview array used by index
		/// everywhere else and opens the data file. It creates the table when the file does not
		/// exist yet, and fills the title list from the INI file.
		/// </summary>
		private void Constractor()
			{
			pictureBoxs[0] = this.pictureBox0;
			pictureBoxs[1] = this.pictureBox1;

			// A fixed border stops resizing by dragging, but Load can still apply a saved size.
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			//--------------------------------------
			// データベースのオープン
			//--------------------------------------
			string sFileName = string.Format(Common.Const.FILENAME_DATA, Application.StartupPath);
			m_db = new Common.DBText(sFileName);
			// Existence is checked after DBText is built, and the table is created only for a new
			// file.
			if (!System.IO.File.Exists(sFileName))
				{
				// File存在しない場合は作成
				m_db.CreataTable(Common.Const.TABLE_ITEMS);
				}
			//--------------------------------------
			// INI読込
			//--------------------------------------
			System.Text.StringBuilder sb = new StringBuilder(2048);
			// Titles are one INI value split on ';'. The buffer caps it at 2048 characters. An
			// empty value still yields one empty item, so SelectedIndex 0 is valid.
			Common.API.GetPrivateProfileString("Main", "cmbTitol", "", sb, (uint)sb.Capacity, Common.Const.INI_FILENAME);

			string[] sParams;
			string sParam = sb.ToString();
			// For example, a stored value of Work;Trip gives the two entries Work and Trip.
			sParams = sParam.Split(';');
			for (int i = 0; i < sParams.Length; i++)
				{
				cmbTitol.Items.Add(sParams[i]);
				}
			// Selecting an entry changes the text and sets the change flag. Initialize, which runs
			// next, clears it again.
			cmbTitol.SelectedIndex = 0;

			}

		/// <summary>
		/// Stores the current bounds as ints under the same four names that frmInputDiary_Load
		/// reads.
		/// </summary>
		private void Disposeing()
			{
			Microsoft.Win32.RegistryKey regkey = Application.UserAppDataRegistry;
			regkey.SetValue("X", this.Location.X);
			regkey.SetValue("Y", this.Location.Y);
			regkey.SetValue("Height", this.Height);
			regkey.SetValue("Width", this.Width);
			}
		/// <summary>
		/// 一連の処理
		/// </summary>
		private void Initialize()
			{
			//--------------------------------------
			// エラー吸収
			//--------------------------------------
			try
				{
				//--------------------------------------
				// 変数の初期化
				//--------------------------------------
				lblTitol.Text = this.m_dtNow.ToString("yyyy年 M月 d日");
				// The tooltip is set here with a line break, replacing the single-line designer
				// text.
				toolTip1.SetToolTip(cmbTitol, "タイトル等のフリーエリアです。\r\n右クリックで編集できます。");
				// 内容の読込
				LoadDiaryData();

				// 変更フラグ
				this.m_bModify = false;
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}
			}

		/// <summary>
		/// Resets every field and both previews, then fills them from the record for m_dtNow. If no
		/// record exists, the form stays blank for a new entry.
		/// </summary>
		private void LoadDiaryData()
			{
			//--------------------------------------
			// 要素の初期化
			//--------------------------------------
			cmbTitol.Text = "";
			txtDiary.Text = "";
			lstTenpu.Items.Clear();
			hashTempu.Clear();
			pictureBoxs[0].Image = null;
			pictureBoxs[1].Image = null;
			// An empty Tag marks an empty preview. The picture-shift buttons check for both null
			// and "".
			pictureBox0.Tag = "";
			pictureBox1.Tag = "";

			//--------------------------------------
			// ファイルからの読込
			//--------------------------------------
			try
				{
				// The key is the date as yyyyMMdd. Fields are 0 key, 1 attachment names as one
				// CSV line, 2 title, 3 text.
				string[] sItems = m_db.SelectAll(this.m_dtNow.ToString("yyyyMMdd"));
				// A null result means the day has no record, so the cleared fields stay as they
				// are.
				if (sItems != null)
					{
					//--------------------------------------
					cmbTitol.Text = sItems[2];
					//--------------------------------------
					txtDiary.Text = sItems[3];
					//--------------------------------------
					string[] sTenpu = Common.CSVAnalysis.RestoreCSVLine(sItems[1]);

					// Counts filled previews. The first two attachments in list order that load as
					// images take slots 0 and 1.
					int iPict = 0;						// カウント用

					for (int i = 0; i < sTenpu.Length; i++)
						{
						// An empty attachment field gives one empty name from RestoreCSVLine, and
						// this check keeps it out of the list.
						if (sTenpu[i] != "")
							{
							// 添付ファイル一覧代入
							lstTenpu.Items.Add(sTenpu[i]);
							//
							// ファイル添付時の当日のアプリケーションパス
							//
							string sFileName = string.Format(Common.Const.FILENAME_IMAGE
									, System.Windows.Forms.Application.StartupPath
									, this.m_dtNow.ToString("yyyyMMdd")
									, lstTenpu.Items[i]);

							// Hashtable.Add throws on a repeated name. The catch below shows the
							// message and stops loading the rest.
							hashTempu.Add(sTenpu[i], sFileName);

							// 添付ファイルのイメージを読込
							if (iPict < 2 && IsImageFile(sFileName))
								{
								// IsImageFile loaded and disposed a copy just to test the file.
								// This second load keeps the image for display.
								Image img = Common.Function.GetTenpuImage(sFileName);
								if (img != null)
									{
									pictureBoxs[iPict].Image = img;
									pictureBoxs[iPict].Tag = sTenpu[i];
									iPict++;
									}
								img = null;
								}
							}
						}
					}
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}
			}

		private void txtDiary_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			// Any key, including navigation keys, marks the entry as changed.
			this.m_bModify = true;
			}

		/// <summary>
		/// Loading a record also sets text here, which is why Initialize clears the flag only after
		/// LoadDiaryData.
		/// </summary>
		private void txtDiary_TextChanged(object sender, System.EventArgs e)
			{
			// 本文・題の変更（貼り付け、一覧からの選択を含む）
			this.m_bModify = true;
			}

		/// <summary>
		/// Only file drops from the shell are accepted. Other data shows the no-drop cursor.
		/// </summary>
		private void lstTenpu_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
			{
			// コピー可能なデータ形式か調べる
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
				// ドラッグ中のファイルやディレクトリの取得
				e.Effect = DragDropEffects.All;
				}
			else
				{
				e.Effect = DragDropEffects.None;
				}
			}

		/// <summary>
		/// Adds each dropped file under its bare name and maps that name to the source path. The
		/// file itself is copied only when the entry is saved.
		/// </summary>
		private void lstTenpu_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
			{
			//ドロップされたすべてのファイル名を取得する
			string[] fileNames =
				(string[])e.Data.GetData(DataFormats.FileDrop, false);

			//すべてのファイル名を処理する
			for (int i = 0; i < fileNames.Length; i++)
				{

				string path = fileNames[i];
				System.IO.FileInfo fInfo = new System.IO.FileInfo(path);
				int j = 0;
				//重複チェック
				for (j = 0; j < lstTenpu.Items.Count; j++)
					{
					// Duplicates are detected by file name only. A same-named file from another
					// folder is not added.
					if (fInfo.Name == lstTenpu.Items[j].ToString())
						{
						break;
						}
					}
				// j reaches the item count only when no listed name matched, so only new names are
				// added.
				if (j >= lstTenpu.Items.Count)
					{
					lstTenpu.Items.Add(fInfo.Name);
					// The source path is stored, so btnSave_Click sees a path outside the startup
					// folder and copies it.
					hashTempu.Add(fInfo.Name, fileNames[i]);
					}
				fInfo = null;
				}

			// Set even when every dropped file was a duplicate.
			this.m_bModify = true;
			}

		/// <summary>
		/// Deletes every selected attachment from both the list and the map. Files already copied
		/// to disk are left in place.
		/// </summary>
		private void lstTenpu_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
			//--------------------------------------
			// 削除キー押下でリストボックスの添付ファイル削除
			//--------------------------------------
			if (e.KeyCode == Keys.Delete)
				{
				// 後ろから削除
				for (int i = lstTenpu.SelectedItems.Count - 1; i >= 0; i--)
					{
					// The map entry is removed first, while the item is still in SelectedItems.
					hashTempu.Remove(lstTenpu.SelectedItems[i]);
					lstTenpu.Items.Remove(lstTenpu.SelectedItems[i]);
					}

				this.m_bModify = true;
				}

			}

		/// <summary>
		/// Moves to the previous day, asking first if there are unsaved changes.
		/// </summary>
		private void btnLeft_Click(object sender, System.EventArgs e)
			{
			//--------------------------------------
			// 変更判定
			//--------------------------------------
			if (this.m_bModify)
				{
				DialogResult r = MessageBox.Show("変更内容は登録されません。よろしいですか", "問い合わせ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (r != DialogResult.OK)
					return;
				}
			// After OK, unsaved edits are dropped. Initialize reloads the day and clears the flag.
			this.m_dtNow = this.m_dtNow.AddDays(-1);

			Initialize();
			}

		/// <summary>
		/// Moves to the next day with the same confirmation as btnLeft_Click.
		/// </summary>
		private void btnRight_Click(object sender, System.EventArgs e)
			{
			//--------------------------------------
			// 変更判定
			//--------------------------------------
			if (this.m_bModify)
				{
				DialogResult r = MessageBox.Show("変更内容は登録されません。よろしいですか", "問い合わせ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (r != DialogResult.OK)
					return;
				}
			this.m_dtNow = this.m_dtNow.AddDays(1);

			Initialize();
			}

		/// <summary>
		/// Builds the four-field record: key, attachment names, title and text. Names are joined
		/// with CreateCSVItem, so a.jpg and b.txt become "a.jpg","b.txt", which LoadDiaryData
		/// splits back with RestoreCSVLine.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
			{
			try
				{
				string[] sItems = new string[4];
				sItems[0] = this.m_dtNow.ToString("yyyyMMdd");
				string sTempu = "";
				// With no attachments the field stays an empty string.
				if (lstTenpu.Items.Count > 0)
					{
					sTempu += Common.CSVAnalysis.CreateCSVItem(lstTenpu.Items[0].ToString());
					for (int i = 1; i < lstTenpu.Items.Count; i++)
						{
						sTempu += "," + Common.CSVAnalysis.CreateCSVItem(lstTenpu.Items[i].ToString());
						}
					}
				sItems[1] = sTempu;
				sItems[2] = cmbTitol.Text;
				sItems[3] = txtDiary.Text;

				//
				// データベースに登録
				//
				if (!m_db.Update(sItems, sItems[0]))
					{
					// When Update returns false, the record is inserted instead.
					m_db.Insert(sItems);
					}
				//
				// 添付ファイルをアプリケーションのフォルダに保存
				//
				for (int i = 0; i < lstTenpu.Items.Count; i++)
					{
					// Same path formula as LoadDiaryData, so a saved attachment is found again
					// there when the day is reopened.
					string sFileName = string.Format(Common.Const.FILENAME_IMAGE
							, System.Windows.Forms.Application.StartupPath
							, this.m_dtNow.ToString("yyyyMMdd")
							, lstTenpu.Items[i]);
					// Looks up where the file currently is: the dropped source, or the copy under
					// the startup folder for attachments that were loaded.
					string sFile = (string)hashTempu[lstTenpu.Items[i].ToString()];
					// Paths under the startup folder are taken as copies already made. Other files
					// are copied, overwriting, to the per-day yyyyMMdd path.
					if( ! sFile.StartsWith( System.Windows.Forms.Application.StartupPath ) )
						{
						Common.Function.createDirectory(sFileName);
						// The overwrite flag lets a re-dropped file with the same name replace the
						// earlier copy.
						System.IO.File.Copy((string)hashTempu[lstTenpu.Items[i].ToString()], sFileName, true);
						}
					}

				//--------------------------------------
				// 処理完了メッセージ
				//--------------------------------------
				MessageBox.Show("登録しました。");

				//--------------------------------------
				// 変更フラグ
				//--------------------------------------
				this.m_bModify = false;
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}
			}

		/// <summary>
		/// Opens the selected attachment with the program the shell associates with it.
		/// </summary>
		private void lstTenpu_DoubleClick(object sender, System.EventArgs e)
			{
			try
				{
				// lstTenpu.Text is the text of the current selection. With no selection the lookup
				// yields null, and the exception is shown as a message.
				string sFile = (string)hashTempu[lstTenpu.Text];
				System.Diagnostics.Process.Start(sFile);
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}
			}

		/// <summary>
		/// Both preview boxes share this handler. The Tag name finds the attachment path, and an
		/// empty preview does nothing.
		/// </summary>
		private void pictureBox_Click(object sender, System.EventArgs e)
			{
			try
				{
				if (((PictureBox)sender).Tag == null || (string)((PictureBox)sender).Tag == "")
					return;
				string sFile = (string)hashTempu[(string)((PictureBox)sender).Tag];
				System.Diagnostics.Process.Start(sFile);
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}
			}

		/// <summary>
		/// Shows earlier images. Example: image attachments A, B, C, D with C and D shown. Then i
		/// is 2, B fills slot 1, A fills slot 0, and the result is A, B. If only B came before C,
		/// the result is B, C.
		/// </summary>
		private void btnPictureLeft_Click(object sender, System.EventArgs e)
			{
			try
				{
				// Shifting needs both previews filled.
				if (pictureBoxs[1].Tag == null || (string)pictureBoxs[1].Tag == "")
					return;

				//--------------------------------------
				// 添付ファイルの序列を調べる
				//--------------------------------------
				int i = 0;
				// Finds the list position of the left preview. If it is not found, i ends at the
				// item count.
				for (i = 0; i < lstTenpu.Items.Count; i++)
					{
					if (lstTenpu.Items[i].ToString() == (string)pictureBoxs[0].Tag)
						{
						break;
						}
					}

				//--------------------------------------
				// 即時作業
				//--------------------------------------
				//
				// メモリ上のもったいないだろ
				//
				Bitmap imgW0 = new Bitmap(pictureBoxs[0].Image);
				// Copies are taken before the originals are disposed, because one or both may be
				// put back below.
				Bitmap imgW1 = new Bitmap(pictureBoxs[1].Image);
				string t0 = (string)pictureBoxs[0].Tag;
				string t1 = (string)pictureBoxs[1].Tag;

				// Frees the displayed images so that each preview can be reloaded.
				pictureBoxs[0].Image.Dispose();
				pictureBoxs[1].Image.Dispose();
				pictureBoxs[0].Image = null;
				pictureBoxs[1].Image = null;
				//--------------------------------------
				// 添付ファイルのイメージを左シフトする
				//--------------------------------------
				int iPict = 1;
				// Walks back from the item before the left preview, filling slot 1 and then slot
				// 0.
				for (int j = i - 1; j >= 0; j--)
					{
					// ファイル添付時の当日のアプリケーションパス
					string sFileName = (string)hashTempu[lstTenpu.Items[j]];

					// 添付ファイルのイメージを読込
					if (iPict < 2 && IsImageFile(sFileName))
						{
						Image img = Common.Function.GetTenpuImage(sFileName);
						if (img != null)
							{
							pictureBoxs[iPict].Image = img;
							pictureBoxs[iPict].Tag = lstTenpu.Items[j];
							iPict--;
							}
						// iPict drops below 0 once both slots are filled, which ends the walk.
						if (iPict < 0)
							break;
						}
					}

				//--------------------------------------
				// 左シフト後、余白ができたら左シフト前データを設定
				//--------------------------------------
				if (iPict == 0)
					{
					// Only slot 1 was filled. That image moves left, and the old left image, from
					// its copy, becomes the right one.
					pictureBoxs[0].Image = pictureBoxs[1].Image;
					pictureBoxs[0].Tag = pictureBoxs[1].Tag;
					pictureBoxs[1].Image = imgW0;
					pictureBoxs[1].Tag = t0;
					}
				//--------------------------------------
				// 添付ファイルがない場合は左シフト前データを設定
				//--------------------------------------
				if (iPict == 1)
					{
					// No earlier image was found, so the previous pair is put back.
					pictureBoxs[0].Image = imgW0;
					pictureBoxs[0].Tag = t0;
					pictureBoxs[1].Image = imgW1;
					pictureBoxs[1].Tag = t1;
					}
				// 使わなかった控えを捨てる
				if (pictureBoxs[0].Image != imgW0 && pictureBoxs[1].Image != imgW0) imgW0.Dispose();
				// A copy still shown in either box must stay alive. Only unused copies are
				// disposed.
				if (pictureBoxs[0].Image != imgW1 && pictureBoxs[1].Image != imgW1) imgW1.Dispose();
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}

			}

		/// <summary>
		/// Shows later images. Example: image attachments A, B, C, D with A and B shown. Then i is
		/// 1, C fills slot 0, D fills slot 1, and the result is C, D. If only C came after B, the
		/// result is B, C.
		/// </summary>
		private void btnPictureRight_Click(object sender, System.EventArgs e)
			{
			try
				{
				// Like the left shift, this needs the right preview filled, so a single image
				// never shifts.
				if (pictureBoxs[1].Tag == null || (string)pictureBoxs[1].Tag == "")
					return;

				//--------------------------------------
				// 添付ファイルの序列を調べる
				//--------------------------------------
				int i = 0;
				// Finds the list position of the right preview. The search starts after it.
				for (i = 0; i < lstTenpu.Items.Count; i++)
					{
					if (lstTenpu.Items[i].ToString() == (string)pictureBoxs[1].Tag)
						{
						break;
						}
					}

				//--------------------------------------
				// 即時作業
				//--------------------------------------
				//
				// メモリ上のもったいないだろ
				//
				Bitmap imgW0 = new Bitmap(pictureBoxs[0].Image);
				Bitmap imgW1 = new Bitmap(pictureBoxs[1].Image);
				string t0 = (string)pictureBoxs[0].Tag;
				string t1 = (string)pictureBoxs[1].Tag;

				pictureBoxs[0].Image.Dispose();
				pictureBoxs[1].Image.Dispose();
				pictureBoxs[0].Image = null;
				pictureBoxs[1].Image = null;
				//--------------------------------------
				// 添付ファイルのイメージを右シフトする
				//--------------------------------------
				int iPict = 0;
				// Walks forward from the item after the right preview, filling slot 0 and then
				// slot 1.
				for (int j = i + 1; j < lstTenpu.Items.Count; j++)
					{
					// ファイル添付時の当日のアプリケーションパス
					string sFileName = (string)hashTempu[lstTenpu.Items[j]];

					// 添付ファイルのイメージを読込
					if (iPict < 2 && IsImageFile(sFileName))
						{
						Image img = Common.Function.GetTenpuImage(sFileName);
						if (img != null)
							{
							pictureBoxs[iPict].Image = img;
							pictureBoxs[iPict].Tag = lstTenpu.Items[j];
							iPict++;
							}
						// Two later images fill both slots, which ends the walk.
						if (iPict >= 2)
							break;
						}
					}

				//--------------------------------------
				// 添付ファイルがない場合は右シフト前のデータを設定
				//--------------------------------------
				if (iPict == 0)
					{
					// No later image was found, so the previous pair is put back.
					pictureBoxs[0].Image = imgW0;
					pictureBoxs[0].Tag = t0;
					pictureBoxs[1].Image = imgW1;
					pictureBoxs[1].Tag = t1;
					}

				//--------------------------------------
				// 添付ファイルが１つのみだったら右シフト
				//--------------------------------------
				if (iPict == 1)
					{
					// Exactly one later image was found in slot 0. It moves to slot 1 and the old
					// right image goes to slot 0.
					pictureBoxs[1].Image = pictureBoxs[0].Image;
					pictureBoxs[1].Tag = pictureBoxs[0].Tag;
					pictureBoxs[0].Image = imgW1;
					pictureBoxs[0].Tag = t1;
					}
				// 使わなかった控えを捨てる
				if (pictureBoxs[0].Image != imgW0 && pictureBoxs[1].Image != imgW0) imgW0.Dispose();
				// Unused copies are disposed the same way as in the left shift.
				if (pictureBoxs[0].Image != imgW1 && pictureBoxs[1].Image != imgW1) imgW1.Dispose();
				}
			catch (Exception ex)
				{
				MessageBox.Show(ex.Message);
				}
			}

		/// <summary>
		/// The title combo box has no context menu of its own, so it is shown here on a right
		/// click, just below the cursor.
		/// </summary>
		private void cmbTitol_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
			{
			if (e.Button == MouseButtons.Right)
				{
				// e holds combo-box coordinates, so the menu is shown relative to the combo box.
				this.contextMenu1.Show(cmbTitol, new Point(e.X, e.Y + 20));
				}
			}

		/// <summary>
		/// Opens the title editor. Only when it returns OK is the list rebuilt from the same INI
		/// key that Constractor reads.
		/// </summary>
		private void MenuItemEditTitol_Click(object sender, System.EventArgs e)
			{
			frmEditTitol f = new frmEditTitol();
			if (f.ShowDialog() != DialogResult.OK)
				{
				return;
				}

			//--------------------------------------
			// INI読込
			//--------------------------------------
			this.cmbTitol.Items.Clear();
			System.Text.StringBuilder sb = new StringBuilder(2048);
			Common.API.GetPrivateProfileString("Main", "cmbTitol", "", sb, (uint)sb.Capacity, Common.Const.INI_FILENAME);

			string[] sParams;
			string sParam = sb.ToString();
			sParams = sParam.Split(';');
			for (int i = 0; i < sParams.Length; i++)
				{
				cmbTitol.Items.Add(sParams[i]);
				}
			// Selecting the first entry replaces the current title text and marks the entry
			// changed.
			cmbTitol.SelectedIndex = 0;
			}

		/// <summary>
		/// Loads the whole image just to test it, and disposes it.
		/// </summary>
		private bool IsImageFile(string sFileName)
			{
			//--------------------------------------
			// ファイルが画像じゃない場合は終了
			//--------------------------------------
			Image img = Common.Function.GetTenpuImage(sFileName);
			// A null result is taken to mean the file cannot be shown as an image.
			if (img == null)
				{
				return false;
				}
			img.Dispose();
			return true;
			}
		}
	}
