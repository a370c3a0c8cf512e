namespace KabuBrowser
{
    partial class frmHistory
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private Common.DataGridViewEx dataGrid1;
        private System.Windows.Forms.ContextMenuStrip contextMenu1;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem MenuItemClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDeleteRow;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTotal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem MenuItemMeigaraMaster;
        private KabuBrowser.BusinessEntities.HistoryDataSet historyDataSet;

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.MenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemTotal = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeigaraMaster = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.historyDataSet = new KabuBrowser.BusinessEntities.HistoryDataSet();
            this.dataGrid1 = new Common.DataGridViewEx();
            this.statusStrip1.SuspendLayout();
            this.contextMenu1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyDataSet)).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.dataGrid1 ) ).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1} );
            this.statusStrip1.Location = new System.Drawing.Point( 0, 544 );
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size( 792, 22 );
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size( 0, 17 );
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSave,
            this.toolStripSeparator2,
            this.MenuItemDeleteRow,
            this.toolStripSeparator1,
            this.MenuItemTotal,
            this.MenuItemMeigaraMaster,
            this.toolStripSeparator3,
            this.MenuItemClose} );
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.Size = new System.Drawing.Size( 155, 154 );
            // 
            // MenuItemSave
            // 
            this.MenuItemSave.Name = "MenuItemSave";
            this.MenuItemSave.Size = new System.Drawing.Size( 154, 22 );
            this.MenuItemSave.Text = "保存";
            this.MenuItemSave.Click += new System.EventHandler( this.MenuItemSave_Click );
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size( 151, 6 );
            // 
            // MenuItemDeleteRow
            // 
            this.MenuItemDeleteRow.Name = "MenuItemDeleteRow";
            this.MenuItemDeleteRow.Size = new System.Drawing.Size( 154, 22 );
            this.MenuItemDeleteRow.Text = "行削除";
            this.MenuItemDeleteRow.Click += new System.EventHandler( this.MenuItemDeleteRow_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 151, 6 );
            // 
            // MenuItemTotal
            // 
            this.MenuItemTotal.Name = "MenuItemTotal";
            this.MenuItemTotal.Size = new System.Drawing.Size( 154, 22 );
            this.MenuItemTotal.Text = "収益合計";
            this.MenuItemTotal.Click += new System.EventHandler( this.MenuItemTotal_Click );
            // 
            // MenuItemMeigaraMaster
            // 
            this.MenuItemMeigaraMaster.Name = "MenuItemMeigaraMaster";
            this.MenuItemMeigaraMaster.Size = new System.Drawing.Size( 154, 22 );
            this.MenuItemMeigaraMaster.Text = "銘柄マスタの編集";
            this.MenuItemMeigaraMaster.Click += new System.EventHandler( this.MenuItemMeigaraMaster_Click );
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size( 151, 6 );
            // 
            // MenuItemClose
            // 
            this.MenuItemClose.Name = "MenuItemClose";
            this.MenuItemClose.Size = new System.Drawing.Size( 154, 22 );
            this.MenuItemClose.Text = "閉じる";
            this.MenuItemClose.Click += new System.EventHandler( this.MenuItemClose_Click );
            // 
            // historyDataSet
            // 
            this.historyDataSet.DataSetName = "HistoryDataSet";
            this.historyDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dataGrid1
            // 
            this.dataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point( 0, 0 );
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.RowTemplate.Height = 21;
            this.dataGrid1.Size = new System.Drawing.Size( 792, 544 );
            this.dataGrid1.TabIndex = 2;
            this.dataGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler( this.dataGrid1_MouseDown );
            this.dataGrid1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler( this.dataGrid1_ColumnHeaderMouseClick );
            this.dataGrid1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler( this.dataGrid1_CellPainting );
            this.dataGrid1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler( this.dataGrid1_CellEndEdit );
            this.dataGrid1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler( this.dataGrid1_EditingControlShowing );
            // 
            // frmHistory
            // 
            this.ClientSize = new System.Drawing.Size( 792, 566 );
            this.Controls.Add( this.dataGrid1 );
            this.Controls.Add( this.statusStrip1 );
            this.Name = "frmHistory";
            this.Load += new System.EventHandler( this.frmHistory_Load );
            this.statusStrip1.ResumeLayout( false );
            this.statusStrip1.PerformLayout();
            this.contextMenu1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize) ( this.historyDataSet ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.dataGrid1 ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
    }
}
