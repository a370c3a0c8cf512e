/*
 * Dialog for editing the group list stored in mGroup.csv under PATH_SYS. It reads the file through
 * CSVAccess with a SQL query sorted by sort_no, binds the resulting table to the grid, and writes
 * the whole grid back as CSV on save. The constructor must create m_db before Load runs; if that
 * failed, Load closes the form at once. Saving marks the bound table's rows unchanged, which is
 * what the close button checks to decide whether to ask before discarding edits.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace KabuBrowser.Popup
{
    /// <summary>
    /// サンプリンググループ名の変更
    /// </summary>
    public class frmSamplingGroupEntry : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private Common.DataGridViewEx dataGrid1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private Common.CSVAccess m_db;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        this.label1 = new System.Windows.Forms.Label();
        this.dataGrid1 = new Common.DataGridViewEx();
        this.btnSave = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
        this.SuspendLayout();
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.label1.Location = new System.Drawing.Point(0, 3);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(200, 16);
        this.label1.TabIndex = 14;
        this.label1.Text = "ポートフォリオ名称の登録";
        this.dataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGrid1.Location = new System.Drawing.Point(3, 22);
        this.dataGrid1.MultiSelect = false;
        this.dataGrid1.Name = "dataGrid1";
        this.dataGrid1.RowTemplate.Height = 21;
        this.dataGrid1.Size = new System.Drawing.Size(499, 259);
        this.dataGrid1.TabIndex = 0;
        this.dataGrid1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid1_CellClick);
        this.dataGrid1.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid1_RowLeave);
        this.dataGrid1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGrid1_RowPostPaint);
        this.dataGrid1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(dataGrid1_RowsRemoved);
        this.dataGrid1.SelectionChanged += new System.EventHandler(dataGrid1_SelectionChanged);
        this.dataGrid1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(dataGrid1_RowStateChanged);

        this.btnSave.Location = new System.Drawing.Point(352, 287);
        this.btnSave.Name = "btnSave";
        this.btnSave.Size = new System.Drawing.Size(72, 28);
        this.btnSave.TabIndex = 1;
        this.btnSave.Text = "保存";
        this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
        this.btnCancel.Location = new System.Drawing.Point(428, 287);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(72, 28);
        this.btnCancel.TabIndex = 2;
        this.btnCancel.Text = "閉じる";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(506, 319);
        this.Controls.Add(this.btnSave);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.dataGrid1);
        this.Controls.Add(this.label1);
        this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.Name = "frmSamplingGroupEntry";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "ポートフォリオ名称の登録";
        this.Load += new System.EventHandler(this.frmSamplingGroupEntry_Load);
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Any exception from Initialize is logged and shown in a dialog rather than thrown. When
        /// m_db was never created, the form closes on Load.
        /// </summary>
        public frmSamplingGroupEntry() 
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            try
            {
                Initialize();
            }
            catch(Exception e)
            {
                Common.Logger.Error(e);
                frmErrorMsg f = new frmErrorMsg(e);
                f.ShowDialog();
                f.Dispose();
            }
        }
        private void frmSamplingGroupEntry_Load(object sender, System.EventArgs e)
        {
            if (m_db == null)
            {
                Close();
                return;
            }
            PreShow();
        }
        private void Initialize()
        {
            m_db = new Common.CSVAccess(Common.Const.PATH_SYS);
        }
        private void PreShow()
        {
            // Columns are renamed by position before binding, so the query must return at least
            // three columns in the order code, name, sort order. The grid then shows the renamed
            // headers.
            string sql ="SELECT * FROM mGroup.csv ORDER BY sort_no ";
            DataSet ds = new DataSet();
            m_db.ExecuteQuery(sql,ds);

            ds.Tables[0].Columns[0].ColumnName = "コード";
            ds.Tables[0].Columns[1].ColumnName = "名称";
            ds.Tables[0].Columns[2].ColumnName = "表示順";
            
            dataGrid1.DataSource = ds.Tables[0];

            ds.Dispose();
            ds = null;

            // The code column is hidden and read-only because codes for new rows are assigned on
            // save.
            dataGrid1.Columns[0].ReadOnly = true;
            dataGrid1.Columns[0].Visible = false;

            dataGrid1.Columns[1].Width = 240;
            dataGrid1.Columns[2].Width = 80;
        }

        Point m_PtCellBak = new Point(0,0);
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // New codes start above the largest existing code, with 101 as the floor. Example:
            // existing codes 105 and 103 give 105, so two new rows are written as 106 and 107.
            // With no existing codes, the first new row gets 102.
            int menu_no = 101;
            // The loop stops before the last grid row, the blank row for new entries when adding
            // rows is enabled. Code cells are cast to string, so the code column must hold text.
            for (int i=0;i<dataGrid1.RowCount-1;i++)
            {
                DataGridViewCell cell = dataGrid1[0,i];
                if (cell.Value != DBNull.Value)
                {
                    if (int.Parse((string)cell.Value) > menu_no)
                        menu_no = int.Parse((string)cell.Value);
                }
                // Validation stops at the first row missing a name or sort order and reports its
                // 1-based row number. Nothing is saved in that case.
                if(dataGrid1[1,i].Value==DBNull.Value || dataGrid1[2,i].Value==DBNull.Value)
                {
                    int j= i + 1;
                    MessageBox.Show(j.ToString() + "行目 入力漏れです");
                    return;
                }

            }
            //CSVで保存
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("group_code,group_name,sort_no\r\n");
            for (int i=0;i<dataGrid1.RowCount-1;i++)
            {
                // Codes and names are quoted, with embedded double quotes in names doubled;
                // sort_no is written unquoted.
                sb.Append(string.Format("\"{0}\",\"{1}\",{2}\r\n"
                    ,(dataGrid1[0,i].Value != DBNull.Value) ? dataGrid1[0,i].Value :(++menu_no).ToString()
                    ,dataGrid1[1,i].Value.ToString().Replace("\"","\"\"")
                    ,dataGrid1[2,i].Value.ToString()
                    ));
            }
            // Drops the final CRLF. With no data rows, this removes the header's line break.
            sb.Remove(sb.Length-2,2);
            
            // The file is rewritten whole. Afterwards, AcceptChanges resets every row to Unchanged
            // and drops deleted ones, so closing then does not ask for confirmation.
            Common.FileOperation.saveText(sb.ToString(),Common.Const.PATH_SYS  + "\\mGroup.csv");

            ((DataTable)dataGrid1.DataSource).AcceptChanges();
            MessageBox.Show("保存しました。", "INFO", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            int cnt =0;
            // Added, modified and deleted rows all count as changes, because deleted rows remain
            // in Rows with state Deleted until changes are accepted.
            for (int i=0;i<((DataTable)dataGrid1.DataSource).Rows.Count;i++)
            {
                if (((DataTable)dataGrid1.DataSource).Rows[i].RowState != DataRowState.Unchanged)
                    cnt++;
            }
            if(cnt > 0)
            {
                if(MessageBox.Show("変更内容は破棄されます。よろしいですか。", "Question", MessageBoxButtons.OKCancel,MessageBoxIcon.Hand) != DialogResult.OK)
                    return;
            }
            Close();
        }

        private void dataGrid1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            // Draws the 1-based row number right-aligned in the row header, 4 pixels in from its
            // right edge.
            Rectangle rc = new Rectangle(
                e.RowBounds.Location.X,e.RowBounds.Location.Y,
                grid.RowHeadersWidth - 4,e.RowBounds.Height);
                TextRenderer.DrawText(e.Graphics, (e.RowIndex+1).ToString(),grid.RowHeadersDefaultCellStyle.Font, rc, grid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);         
        }

        private void dataGrid1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGrid1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
        }

        private void dataGrid1_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGrid1_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void dataGrid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
        }

    }
}
