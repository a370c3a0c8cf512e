namespace KabuBrowser.Popup
{
    partial class frmDownload
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.chkChartWeek2 = new System.Windows.Forms.CheckBox();
            this.chkChartWeek1 = new System.Windows.Forms.CheckBox();
            this.chkChartDay2 = new System.Windows.Forms.CheckBox();
            this.chkChartWeek0 = new System.Windows.Forms.CheckBox();
            this.chkChartDay1 = new System.Windows.Forms.CheckBox();
            this.chkCompanyInfo = new System.Windows.Forms.CheckBox();
            this.chkDekidaka = new System.Windows.Forms.CheckBox();
            this.chkBusiness = new System.Windows.Forms.CheckBox();
            this.chkChartDay0 = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtCompanyInfoPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkProxy = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnMeigaraMasterMod = new System.Windows.Forms.Button();
            this.txtLinkUrl = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDownload);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkChartWeek2);
            this.groupBox1.Controls.Add(this.chkChartWeek1);
            this.groupBox1.Controls.Add(this.chkChartDay2);
            this.groupBox1.Controls.Add(this.chkChartWeek0);
            this.groupBox1.Controls.Add(this.chkChartDay1);
            this.groupBox1.Controls.Add(this.chkCompanyInfo);
            this.groupBox1.Controls.Add(this.chkDekidaka);
            this.groupBox1.Controls.Add(this.chkBusiness);
            this.groupBox1.Controls.Add(this.chkChartDay0);
            this.groupBox1.Location = new System.Drawing.Point(6, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 198);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "起動時にデータ取得";
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(8, 161);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(92, 28);
            this.btnDownload.TabIndex = 2;
            this.btnDownload.Text = "データ取得";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(6, 147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(353, 11);
            this.label1.TabIndex = 6;
            this.label1.Text = "※チャートはデータ取得に時間を要するので市場別にしています";
            // 
            // chkChartWeek2
            // 
            this.chkChartWeek2.AutoSize = true;
            this.chkChartWeek2.Location = new System.Drawing.Point(202, 65);
            this.chkChartWeek2.Name = "chkChartWeek2";
            this.chkChartWeek2.Size = new System.Drawing.Size(180, 17);
            this.chkChartWeek2.TabIndex = 5;
            this.chkChartWeek2.Text = "東証ﾏｻﾞｰｽﾞチャート(週)";
            this.chkChartWeek2.UseVisualStyleBackColor = true;
            // 
            // chkChartWeek1
            // 
            this.chkChartWeek1.AutoSize = true;
            this.chkChartWeek1.Location = new System.Drawing.Point(202, 42);
            this.chkChartWeek1.Name = "chkChartWeek1";
            this.chkChartWeek1.Size = new System.Drawing.Size(166, 17);
            this.chkChartWeek1.TabIndex = 4;
            this.chkChartWeek1.Text = "東証２部チャート(週)";
            this.chkChartWeek1.UseVisualStyleBackColor = true;
            // 
            // chkChartDay2
            // 
            this.chkChartDay2.AutoSize = true;
            this.chkChartDay2.Location = new System.Drawing.Point(6, 65);
            this.chkChartDay2.Name = "chkChartDay2";
            this.chkChartDay2.Size = new System.Drawing.Size(180, 17);
            this.chkChartDay2.TabIndex = 2;
            this.chkChartDay2.Text = "東証ﾏｻﾞｰｽﾞチャート(日)";
            this.chkChartDay2.UseVisualStyleBackColor = true;
            // 
            // chkChartWeek0
            // 
            this.chkChartWeek0.AutoSize = true;
            this.chkChartWeek0.Location = new System.Drawing.Point(202, 19);
            this.chkChartWeek0.Name = "chkChartWeek0";
            this.chkChartWeek0.Size = new System.Drawing.Size(166, 17);
            this.chkChartWeek0.TabIndex = 3;
            this.chkChartWeek0.Text = "東証１部チャート(週)";
            this.chkChartWeek0.UseVisualStyleBackColor = true;
            // 
            // chkChartDay1
            // 
            this.chkChartDay1.AutoSize = true;
            this.chkChartDay1.Location = new System.Drawing.Point(6, 42);
            this.chkChartDay1.Name = "chkChartDay1";
            this.chkChartDay1.Size = new System.Drawing.Size(166, 17);
            this.chkChartDay1.TabIndex = 1;
            this.chkChartDay1.Text = "東証２部チャート(日)";
            this.chkChartDay1.UseVisualStyleBackColor = true;
            // 
            // chkCompanyInfo
            // 
            this.chkCompanyInfo.AutoSize = true;
            this.chkCompanyInfo.Location = new System.Drawing.Point(202, 113);
            this.chkCompanyInfo.Name = "chkCompanyInfo";
            this.chkCompanyInfo.Size = new System.Drawing.Size(82, 17);
            this.chkCompanyInfo.TabIndex = 0;
            this.chkCompanyInfo.Text = "会社情報";
            this.chkCompanyInfo.UseVisualStyleBackColor = true;
            // 
            // chkDekidaka
            // 
            this.chkDekidaka.AutoSize = true;
            this.chkDekidaka.Location = new System.Drawing.Point(5, 87);
            this.chkDekidaka.Name = "chkDekidaka";
            this.chkDekidaka.Size = new System.Drawing.Size(68, 17);
            this.chkDekidaka.TabIndex = 0;
            this.chkDekidaka.Text = "出来高";
            this.chkDekidaka.UseVisualStyleBackColor = true;
            // 
            // chkBusiness
            // 
            this.chkBusiness.AutoSize = true;
            this.chkBusiness.Location = new System.Drawing.Point(6, 113);
            this.chkBusiness.Name = "chkBusiness";
            this.chkBusiness.Size = new System.Drawing.Size(180, 17);
            this.chkBusiness.TabIndex = 0;
            this.chkBusiness.Text = "業績、指標、信用売買残";
            this.chkBusiness.UseVisualStyleBackColor = true;
            // 
            // chkChartDay0
            // 
            this.chkChartDay0.AutoSize = true;
            this.chkChartDay0.Location = new System.Drawing.Point(6, 19);
            this.chkChartDay0.Name = "chkChartDay0";
            this.chkChartDay0.Size = new System.Drawing.Size(166, 17);
            this.chkChartDay0.TabIndex = 0;
            this.chkChartDay0.Text = "東証１部チャート(日)";
            this.chkChartDay0.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(332, 251);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "閉じる";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(199, 251);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(92, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(413, 242);
            this.tabControl1.TabIndex = 4;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(405, 216);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "ﾃﾞｰﾀ取得";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.txtLinkUrl);
            this.tabPage2.Controls.Add(this.txtCompanyInfoPath);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.chkProxy);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(405, 216);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "ｵﾌﾟｼｮﾝ";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtCompanyInfoPath
            // 
            this.txtCompanyInfoPath.Location = new System.Drawing.Point(3, 56);
            this.txtCompanyInfoPath.Name = "txtCompanyInfoPath";
            this.txtCompanyInfoPath.Size = new System.Drawing.Size(396, 20);
            this.txtCompanyInfoPath.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(308, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "企業情報URL（銘柄コードは、\"[CODE]\"を指定）";
            // 
            // chkProxy
            // 
            this.chkProxy.AutoSize = true;
            this.chkProxy.Location = new System.Drawing.Point(6, 16);
            this.chkProxy.Name = "chkProxy";
            this.chkProxy.Size = new System.Drawing.Size(152, 17);
            this.chkProxy.TabIndex = 0;
            this.chkProxy.Text = "プロキシの自動検知";
            this.chkProxy.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnMeigaraMasterMod);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(405, 216);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "その他";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnMeigaraMasterMod
            // 
            this.btnMeigaraMasterMod.Location = new System.Drawing.Point(5, 14);
            this.btnMeigaraMasterMod.Name = "btnMeigaraMasterMod";
            this.btnMeigaraMasterMod.Size = new System.Drawing.Size(150, 23);
            this.btnMeigaraMasterMod.TabIndex = 4;
            this.btnMeigaraMasterMod.Text = "銘柄マスタの編集";
            this.btnMeigaraMasterMod.UseVisualStyleBackColor = true;
            this.btnMeigaraMasterMod.Click += new System.EventHandler(this.btnMeigaraMasterMod_Click);
            // 
            // txtLinkUrl
            // 
            this.txtLinkUrl.Location = new System.Drawing.Point(3, 108);
            this.txtLinkUrl.Name = "txtLinkUrl";
            this.txtLinkUrl.Size = new System.Drawing.Size(396, 20);
            this.txtLinkUrl.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "リンク先URL";
            // 
            // frmDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 291);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "frmDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "データ取得";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkChartDay0;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.CheckBox chkChartWeek2;
        private System.Windows.Forms.CheckBox chkChartWeek1;
        private System.Windows.Forms.CheckBox chkChartDay2;
        private System.Windows.Forms.CheckBox chkChartWeek0;
        private System.Windows.Forms.CheckBox chkChartDay1;
        private System.Windows.Forms.CheckBox chkBusiness;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox chkProxy;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCompanyInfoPath;
        private System.Windows.Forms.CheckBox chkDekidaka;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnMeigaraMasterMod;
        private System.Windows.Forms.CheckBox chkCompanyInfo;
        private System.Windows.Forms.TextBox txtLinkUrl;
        private System.Windows.Forms.Label label3;
    }
}
