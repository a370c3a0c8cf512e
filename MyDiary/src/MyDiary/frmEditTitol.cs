/*
 * Edits the title list held in INI_FILENAME under section Main, key cmbTitol. The constructor
 * reads the value into a 2048-character buffer and splits it on ';' into textbox lines. Save joins
 * the lines with ';', writes them back and returns OK. Cancel, also reached by Esc through
 * CancelButton, closes without writing.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace MyDiary
	{
	/// <summary>
	/// タイトル一覧の編集フォーム (MyDiary.ini の [Main] cmbTitol、1 行に 1 タイトル)
	/// </summary>
	public class frmEditTitol : System.Windows.Forms.Form
		{
		private System.Windows.Forms.TextBox txtTitol;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;

		public frmEditTitol()
			{
			InitializeComponent();

			//--------------------------------------
			// INI読込
			//--------------------------------------
			StringBuilder sb = new StringBuilder(2048);
			// A value longer than the buffer comes back cut short.
			Common.API.GetPrivateProfileString("Main", "cmbTitol", "", sb, (uint)sb.Capacity, Common.Const.INI_FILENAME);
			// A missing or empty value gives one empty line, since "".Split(';') returns [""].
			txtTitol.Lines = sb.ToString().Split(';');
			}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtTitol = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtTitol
			// 
			this.txtTitol.Location = new System.Drawing.Point(8, 8);
			this.txtTitol.Multiline = true;
			this.txtTitol.Name = "txtTitol";
			this.txtTitol.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtTitol.Size = new System.Drawing.Size(352, 240);
			this.txtTitol.TabIndex = 0;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(200, 256);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 24);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "保存";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(285, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// frmEditTitol
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 288);
			this.Controls.Add(this.txtTitol);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditTitol";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "タイトルの編集";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void btnSave_Click(object sender, System.EventArgs e)
			{
			//--------------------------------------
			// INI書込 (1 行を 1 タイトルとして ';' で繋ぐ)
			//--------------------------------------
			Common.API.WritePrivateProfileString("Main", "cmbTitol", string.Join(";", txtTitol.Lines), Common.Const.INI_FILENAME);
			// Setting DialogResult on a dialog shown modally closes it.
			this.DialogResult = DialogResult.OK;
			}
		}
	}
