/*
 * Shows a registration dialog asking for an ID and email address once a trial or usage period has
 * ended. The constructor reads security info from a file whose path comes from replacing a
 * [System32] placeholder, and that info, kept in m_securityinfo, drives both the message shown and
 * the OK check. On OK, the ID is checked, added to the file text, written back to the same file
 * and sent to a server with the email, and then the form closes.
 */
using System;
using System.Windows.Forms;

namespace KabuBrowser.Popup
{
    public class frmInputID : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtAppliID;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.LinkLabel lklblMsg;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Loaded once in the constructor; btnOK_Click relies on its AppliIDCount, IDs and Source.
        /// </summary>
        Common.SecurityInfo m_securityinfo;
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAppliID = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.lklblMsg = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtAppliID
            // 
            this.txtAppliID.Location = new System.Drawing.Point(60, 47);
            this.txtAppliID.Name = "txtAppliID";
            this.txtAppliID.Size = new System.Drawing.Size(127, 20);
            this.txtAppliID.TabIndex = 0;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(12, 9);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(177, 13);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Text = "ユーザIDを入力して下さい。";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(64, 99);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lklblMsg
            // 
            this.lklblMsg.AutoSize = true;
            this.lklblMsg.Location = new System.Drawing.Point(12, 142);
            this.lklblMsg.Name = "lklblMsg";
            this.lklblMsg.Size = new System.Drawing.Size(77, 13);
            this.lklblMsg.TabIndex = 4;
            this.lklblMsg.TabStop = true;
            this.lklblMsg.Text = "linkLabel1";
            this.lklblMsg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMsg_LinkClicked);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(160, 99);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 30);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new System.Drawing.Point(60, 73);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(353, 20);
            this.txtEMail.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "ID";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "EMail";
            // 
            // frmInputID
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 161);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lklblMsg);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.txtEMail);
            this.Controls.Add(this.txtAppliID);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputID";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ユーザID入力";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public frmInputID()
        {
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.FixedSingle;

            m_securityinfo = Common.Security.GetUnSecret(Common.FileOperation.loadText(Common.Const.INI_SECURITY.Replace("[System32]", Environment.SystemDirectory)));

            // A count of "0" (a string compare) picks the trial-ended wording; any other value
            // picks the usage-ended wording.
            if (m_securityinfo.AppliIDCount == "0")
            {
                lblMsg.Text = "試用期間が終了しました。\r\nユーザ登録してください。";
            }
            else
            {
                lblMsg.Text = "使用期間が終了しました。\r\nユーザ登録してください。";
            }
            lklblMsg.Text = "登録方法はこちら";

            // The link spans the whole link text, so a click anywhere on it yields this one link,
            // read back as Links[0] in lklblMsg_LinkClicked.
            lklblMsg.Links.Add(0, lklblMsg.Text.Length, Common.API.GetPrivateProfileString("System", "DocMemberEntry", "").Replace("[MY_PATH]", Application.StartupPath));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the length is checked here; a 7-character entry, for example, is rejected
            // before the email or the stored IDs are looked at.
            if (txtAppliID.Text.Length != 8)
            {
                System.Windows.Forms.MessageBox.Show("ＩＤに誤りがあります。");
                return;
            }
            if (txtEMail.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("メールアドレスを入力してください。");
                return;
            }

            // The expected ID is the IDs entry at index AppliIDCount, so with a count of "1" the
            // input must equal IDs[1].
            if (txtAppliID.Text != m_securityinfo.IDs[int.Parse(m_securityinfo.AppliIDCount)])
            {
                System.Windows.Forms.MessageBox.Show("ＩＤに誤りがあります。");
                return;
            }
            string filename_ = Common.Const.INI_SECURITY.Replace("[System32]", Environment.SystemDirectory);

            string text_ = Common.Security.AddAppliID(m_securityinfo.Source, txtAppliID.Text);

            Common.FileOperation.saveText(text_, filename_);

            string url_ = Common.Const.URL_SERVER + Common.Const.URI_REV_DAT + string.Format("?ip={0}&appid={1}&email={2}&cnt={3}", Uri.EscapeDataString(Common.Function.GetIPAddress().Replace(".","")), Uri.EscapeDataString(txtAppliID.Text), Uri.EscapeDataString(txtEMail.Text), Uri.EscapeDataString(m_securityinfo.AppliIDCount));

            Common.WebAccess.GetContents(url_, null);

            Close();
            System.Threading.Thread.Sleep(2000);

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lklblMsg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData holds the path set in the constructor, with [MY_PATH] already replaced by
            // the startup folder.
            System.Diagnostics.Process.Start(lklblMsg.Links[0].LinkData.ToString());

        }
    }
}
