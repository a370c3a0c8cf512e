namespace KabuBrowser
{
    partial class frmStockGraph0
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

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStockGraph0));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlGeneral2 = new System.Windows.Forms.Panel();
            this.picTrade = new System.Windows.Forms.PictureBox();
            this.btnTradeShowType = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoFinancial = new System.Windows.Forms.RadioButton();
            this.rdoSettlement = new System.Windows.Forms.RadioButton();
            this.rdoCredit = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTradeLevel = new System.Windows.Forms.Label();
            this.lvTrade = new System.Windows.Forms.ListView();
            this.column0 = new System.Windows.Forms.ColumnHeader();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.column3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemSelectedGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAddOkiniiri = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.pageControl1 = new OCX.PageControl.PageControl();
            this.picDealings = new System.Windows.Forms.PictureBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlGeneral2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTrade)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDealings)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlGeneral2
            // 
            this.pnlGeneral2.BackColor = System.Drawing.Color.Transparent;
            this.pnlGeneral2.Controls.Add(this.picTrade);
            this.pnlGeneral2.Controls.Add(this.btnTradeShowType);
            this.pnlGeneral2.Controls.Add(this.panel1);
            this.pnlGeneral2.Controls.Add(this.label2);
            this.pnlGeneral2.Controls.Add(this.lblTradeLevel);
            this.pnlGeneral2.Controls.Add(this.lvTrade);
            this.pnlGeneral2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlGeneral2.Location = new System.Drawing.Point(334, 24);
            this.pnlGeneral2.Name = "pnlGeneral2";
            this.pnlGeneral2.Size = new System.Drawing.Size(255, 164);
            this.pnlGeneral2.TabIndex = 10;
            this.pnlGeneral2.Tag = "";
            this.pnlGeneral2.Visible = false;
            // 
            // picTrade
            // 
            this.picTrade.BackColor = System.Drawing.SystemColors.Window;
            this.picTrade.Location = new System.Drawing.Point(0, 39);
            this.picTrade.Name = "picTrade";
            this.picTrade.Size = new System.Drawing.Size(255, 124);
            this.picTrade.TabIndex = 5;
            this.picTrade.TabStop = false;
            this.picTrade.Paint += new System.Windows.Forms.PaintEventHandler(this.picTrade_Paint);
            // 
            // btnTradeShowType
            // 
            this.btnTradeShowType.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnTradeShowType.Location = new System.Drawing.Point(180, 21);
            this.btnTradeShowType.Name = "btnTradeShowType";
            this.btnTradeShowType.Size = new System.Drawing.Size(74, 19);
            this.btnTradeShowType.TabIndex = 0;
            this.btnTradeShowType.Text = "グラフ表示";
            this.btnTradeShowType.UseVisualStyleBackColor = true;
            this.btnTradeShowType.Click += new System.EventHandler(this.btnTradeShowType_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Controls.Add(this.rdoFinancial);
            this.panel1.Controls.Add(this.rdoSettlement);
            this.panel1.Controls.Add(this.rdoCredit);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(255, 21);
            this.panel1.TabIndex = 3;
            // 
            // rdoFinancial
            // 
            this.rdoFinancial.AutoSize = true;
            this.rdoFinancial.Location = new System.Drawing.Point(186, 2);
            this.rdoFinancial.Name = "rdoFinancial";
            this.rdoFinancial.Size = new System.Drawing.Size(53, 17);
            this.rdoFinancial.TabIndex = 2;
            this.rdoFinancial.Text = "指標";
            this.rdoFinancial.UseVisualStyleBackColor = true;
            this.rdoFinancial.CheckedChanged += new System.EventHandler(this.rdoFinancial_CheckedChanged);
            // 
            // rdoSettlement
            // 
            this.rdoSettlement.AutoSize = true;
            this.rdoSettlement.Location = new System.Drawing.Point(127, 2);
            this.rdoSettlement.Name = "rdoSettlement";
            this.rdoSettlement.Size = new System.Drawing.Size(53, 17);
            this.rdoSettlement.TabIndex = 1;
            this.rdoSettlement.Text = "業績";
            this.rdoSettlement.UseVisualStyleBackColor = true;
            this.rdoSettlement.CheckedChanged += new System.EventHandler(this.rdoSettlement_CheckedChanged);
            // 
            // rdoCredit
            // 
            this.rdoCredit.AutoSize = true;
            this.rdoCredit.Checked = true;
            this.rdoCredit.Location = new System.Drawing.Point(3, 2);
            this.rdoCredit.Name = "rdoCredit";
            this.rdoCredit.Size = new System.Drawing.Size(95, 17);
            this.rdoCredit.TabIndex = 0;
            this.rdoCredit.TabStop = true;
            this.rdoCredit.Text = "信用売買残";
            this.rdoCredit.UseVisualStyleBackColor = false;
            this.rdoCredit.CheckedChanged += new System.EventHandler(this.rdoCredit_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "レーティング";
            // 
            // lblTradeLevel
            // 
            this.lblTradeLevel.AutoSize = true;
            this.lblTradeLevel.Location = new System.Drawing.Point(100, 23);
            this.lblTradeLevel.Name = "lblTradeLevel";
            this.lblTradeLevel.Size = new System.Drawing.Size(28, 13);
            this.lblTradeLevel.TabIndex = 1;
            this.lblTradeLevel.Text = "2.0";
            // 
            // lvTrade
            // 
            this.lvTrade.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column0,
            this.column1,
            this.column2,
            this.column3});
            this.lvTrade.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lvTrade.FullRowSelect = true;
            this.lvTrade.Location = new System.Drawing.Point(0, 39);
            this.lvTrade.Name = "lvTrade";
            this.lvTrade.Size = new System.Drawing.Size(255, 124);
            this.lvTrade.TabIndex = 1;
            this.lvTrade.UseCompatibleStateImageBehavior = false;
            this.lvTrade.View = System.Windows.Forms.View.Details;
            // 
            // column0
            // 
            this.column0.Text = "日付";
            this.column0.Width = 40;
            // 
            // column1
            // 
            this.column1.Text = "信用売残";
            this.column1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.column1.Width = 70;
            // 
            // column2
            // 
            this.column2.Text = "信用買残";
            this.column2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.column2.Width = 70;
            // 
            // column3
            // 
            this.column3.Text = "貸借倍率";
            this.column3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.column3.Width = 70;
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSelectedGroup,
            this.MenuItemAddOkiniiri,
            this.toolStripSeparator2,
            this.MenuItemClose});
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.Size = new System.Drawing.Size(155, 76);
            // 
            // MenuItemSelectedGroup
            // 
            this.MenuItemSelectedGroup.Name = "MenuItemSelectedGroup";
            this.MenuItemSelectedGroup.Size = new System.Drawing.Size(154, 22);
            this.MenuItemSelectedGroup.Text = "ポートフォリオ";
            this.MenuItemSelectedGroup.Click += new System.EventHandler(this.MenuItemSelectedGroup_Click);
            // 
            // MenuItemAddOkiniiri
            // 
            this.MenuItemAddOkiniiri.Name = "MenuItemAddOkiniiri";
            this.MenuItemAddOkiniiri.Size = new System.Drawing.Size(154, 22);
            this.MenuItemAddOkiniiri.Text = "お気に入りに追加";
            this.MenuItemAddOkiniiri.Click += new System.EventHandler(this.MenuItemAddOkiniiri_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(151, 6);
            // 
            // MenuItemClose
            // 
            this.MenuItemClose.Name = "MenuItemClose";
            this.MenuItemClose.Size = new System.Drawing.Size(154, 22);
            this.MenuItemClose.Text = "閉じる";
            this.MenuItemClose.Click += new System.EventHandler(this.MenuItemClose_Click);
            // 
            // pageControl1
            // 
            this.pageControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pageControl1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pageControl1.Graphtype = OCX.PageControl.GraphType.daily;
            this.pageControl1.Location = new System.Drawing.Point(862, 24);
            this.pageControl1.Name = "pageControl1";
            this.pageControl1.PageMax = 9999;
            this.pageControl1.PageValue = 1;
            this.pageControl1.Size = new System.Drawing.Size(50, 57);
            this.pageControl1.TabIndex = 0;
            this.pageControl1.GraphTypeClickEvent += new OCX.PageControl.GraphTypeClickEventHandler(this.pageControl1_GraphTypeClickEvent);
            this.pageControl1.ChangePageClickEvent += new OCX.PageControl.ChangePageClickEventHandler(this.pageControl1_ChangePageClickEvent);
            // 
            // picDealings
            // 
            this.picDealings.Location = new System.Drawing.Point(334, 225);
            this.picDealings.Name = "picDealings";
            this.picDealings.Size = new System.Drawing.Size(280, 141);
            this.picDealings.TabIndex = 12;
            this.picDealings.TabStop = false;
            this.picDealings.Visible = false;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(0, 1);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(267, 234);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmStockGraph0
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.pageControl1);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.picDealings);
            this.Controls.Add(this.pnlGeneral2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmStockGraph0";
            this.Text = "ローソク足";
            this.Load += new System.EventHandler(this.frmStockGraph0_Load);
            this.Resize += new System.EventHandler(this.frmStockGraph0_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmStockGraph0_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmStockGraph0_MouseDown);
            this.pnlGeneral2.ResumeLayout(false);
            this.pnlGeneral2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTrade)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenu1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picDealings)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlGeneral2;
        private System.Windows.Forms.PictureBox picTrade;
        private System.Windows.Forms.Button btnTradeShowType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoSettlement;
        private System.Windows.Forms.RadioButton rdoCredit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTradeLevel;
        private System.Windows.Forms.ListView lvTrade;
        private System.Windows.Forms.ColumnHeader column0;
        private System.Windows.Forms.ColumnHeader column1;
        private System.Windows.Forms.ColumnHeader column2;
        private System.Windows.Forms.ColumnHeader column3;
        private System.Windows.Forms.ContextMenuStrip contextMenu1;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectedGroup;
        private System.Windows.Forms.ToolStripMenuItem MenuItemClose;
        private OCX.PageControl.PageControl pageControl1;
        private System.Windows.Forms.RadioButton rdoFinancial;
        private System.Windows.Forms.PictureBox picDealings;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAddOkiniiri;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Timer timer1;
    }
}
