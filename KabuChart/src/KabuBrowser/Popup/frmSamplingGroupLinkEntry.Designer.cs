namespace KabuBrowser.Popup
{
    partial class frmSamplingGroupLinkEntry
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cmbSamplingGroup = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lvMeigara = new System.Windows.Forms.ListView();
            this.columnHeader0 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cmbIndustry = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnArrowRight = new System.Windows.Forms.Button();
            this.btnMeigaraSearch = new System.Windows.Forms.Button();
            this.txtMeigara = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbMarket = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lvSamplingGroupMeigara = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSamplingGroup = new System.Windows.Forms.Button();
            this.btnArrowUp = new System.Windows.Forms.Button();
            this.btnArrowDown = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbSamplingGroup
            // 
            this.cmbSamplingGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSamplingGroup.FormattingEnabled = true;
            this.cmbSamplingGroup.Location = new System.Drawing.Point(338, 92);
            this.cmbSamplingGroup.Name = "cmbSamplingGroup";
            this.cmbSamplingGroup.Size = new System.Drawing.Size(284, 21);
            this.cmbSamplingGroup.TabIndex = 8;
            this.cmbSamplingGroup.SelectedIndexChanged += new System.EventHandler(this.cmbSamplingGroup_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(1, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "ポートフォリオの登録";
            // 
            // lvMeigara
            // 
            this.lvMeigara.AllowDrop = true;
            this.lvMeigara.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader0,
            this.columnHeader1,
            this.columnHeader2});
            this.lvMeigara.FullRowSelect = true;
            this.lvMeigara.Location = new System.Drawing.Point(4, 115);
            this.lvMeigara.Name = "lvMeigara";
            this.lvMeigara.Size = new System.Drawing.Size(284, 304);
            this.lvMeigara.TabIndex = 5;
            this.lvMeigara.UseCompatibleStateImageBehavior = false;
            this.lvMeigara.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader0
            // 
            this.columnHeader0.Text = "市場";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "コード";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "銘柄名";
            this.columnHeader2.Width = 160;
            // 
            // cmbIndustry
            // 
            this.cmbIndustry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIndustry.Location = new System.Drawing.Point(40, 65);
            this.cmbIndustry.Name = "cmbIndustry";
            this.cmbIndustry.Size = new System.Drawing.Size(248, 21);
            this.cmbIndustry.TabIndex = 3;
            this.cmbIndustry.SelectedIndexChanged += new System.EventHandler(this.cmbIndustry_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 14;
            this.label3.Text = "業種";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnArrowRight
            // 
            this.btnArrowRight.Location = new System.Drawing.Point(292, 219);
            this.btnArrowRight.Name = "btnArrowRight";
            this.btnArrowRight.Size = new System.Drawing.Size(40, 37);
            this.btnArrowRight.TabIndex = 6;
            this.btnArrowRight.Text = "->";
            this.btnArrowRight.Click += new System.EventHandler(this.btnArrowRight_Click);
            // 
            // btnMeigaraSearch
            // 
            this.btnMeigaraSearch.Location = new System.Drawing.Point(240, 91);
            this.btnMeigaraSearch.Name = "btnMeigaraSearch";
            this.btnMeigaraSearch.Size = new System.Drawing.Size(48, 24);
            this.btnMeigaraSearch.TabIndex = 10;
            this.btnMeigaraSearch.Text = "検索";
            this.btnMeigaraSearch.Click += new System.EventHandler(this.btnMeigaraSearch_Click);
            // 
            // txtMeigara
            // 
            this.txtMeigara.Location = new System.Drawing.Point(40, 91);
            this.txtMeigara.Name = "txtMeigara";
            this.txtMeigara.Size = new System.Drawing.Size(196, 20);
            this.txtMeigara.TabIndex = 4;
            this.txtMeigara.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeigara_KeyDown);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 16;
            this.label4.Text = "絞込";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "市場";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbMarket
            // 
            this.cmbMarket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMarket.Location = new System.Drawing.Point(40, 39);
            this.cmbMarket.Name = "cmbMarket";
            this.cmbMarket.Size = new System.Drawing.Size(248, 21);
            this.cmbMarket.TabIndex = 2;
            this.cmbMarket.SelectedIndexChanged += new System.EventHandler(this.cmbMarket_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(1, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 16);
            this.label6.TabIndex = 1;
            this.label6.Text = "銘柄検索";
            // 
            // lvSamplingGroupMeigara
            // 
            this.lvSamplingGroupMeigara.AllowDrop = true;
            this.lvSamplingGroupMeigara.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lvSamplingGroupMeigara.FullRowSelect = true;
            this.lvSamplingGroupMeigara.Location = new System.Drawing.Point(338, 115);
            this.lvSamplingGroupMeigara.Name = "lvSamplingGroupMeigara";
            this.lvSamplingGroupMeigara.Size = new System.Drawing.Size(284, 304);
            this.lvSamplingGroupMeigara.TabIndex = 9;
            this.lvSamplingGroupMeigara.UseCompatibleStateImageBehavior = false;
            this.lvSamplingGroupMeigara.View = System.Windows.Forms.View.Details;
            this.lvSamplingGroupMeigara.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvSamplingGroupMeigara_KeyDown);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "市場";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "コード";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "銘柄名";
            this.columnHeader5.Width = 160;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(410, 429);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 28);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(550, 429);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 28);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "閉じる";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSamplingGroup
            // 
            this.btnSamplingGroup.Location = new System.Drawing.Point(338, 65);
            this.btnSamplingGroup.Name = "btnSamplingGroup";
            this.btnSamplingGroup.Size = new System.Drawing.Size(130, 23);
            this.btnSamplingGroup.TabIndex = 7;
            this.btnSamplingGroup.Text = "ポートフォリオ名";
            this.btnSamplingGroup.Click += new System.EventHandler(this.btnSamplingGroup_Click);
            // 
            // btnArrowUp
            // 
            this.btnArrowUp.Location = new System.Drawing.Point(628, 219);
            this.btnArrowUp.Name = "btnArrowUp";
            this.btnArrowUp.Size = new System.Drawing.Size(19, 25);
            this.btnArrowUp.TabIndex = 10;
            this.btnArrowUp.Text = "△";
            this.btnArrowUp.UseVisualStyleBackColor = true;
            this.btnArrowUp.Click += new System.EventHandler(this.btnArrowUp_Click);
            // 
            // btnArrowDown
            // 
            this.btnArrowDown.Location = new System.Drawing.Point(628, 250);
            this.btnArrowDown.Name = "btnArrowDown";
            this.btnArrowDown.Size = new System.Drawing.Size(19, 25);
            this.btnArrowDown.TabIndex = 11;
            this.btnArrowDown.Text = "▽";
            this.btnArrowDown.UseVisualStyleBackColor = true;
            this.btnArrowDown.Click += new System.EventHandler(this.btnArrowDown_Click);
            // 
            // frmSamplingGroupLinkEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 462);
            this.Controls.Add(this.btnArrowDown);
            this.Controls.Add(this.btnArrowUp);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lvSamplingGroupMeigara);
            this.Controls.Add(this.lvMeigara);
            this.Controls.Add(this.cmbIndustry);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSamplingGroup);
            this.Controls.Add(this.btnArrowRight);
            this.Controls.Add(this.btnMeigaraSearch);
            this.Controls.Add(this.txtMeigara);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbMarket);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbSamplingGroup);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "frmSamplingGroupLinkEntry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ポートフォリオの登録";
            this.Load += new System.EventHandler(this.frmSamplingGroupLinkEntry_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbSamplingGroup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvMeigara;
        private System.Windows.Forms.ColumnHeader columnHeader0;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ComboBox cmbIndustry;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnArrowRight;
        private System.Windows.Forms.Button btnMeigaraSearch;
        private System.Windows.Forms.TextBox txtMeigara;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbMarket;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ListView lvSamplingGroupMeigara;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSamplingGroup;
        private System.Windows.Forms.Button btnArrowUp;
        private System.Windows.Forms.Button btnArrowDown;
    }
}
