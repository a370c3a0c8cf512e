/*
 * Edits mMeigara.csv in a DataGridViewEx bound to the table that CSVAccess fills from
 * Const.PATH_SYS. Save writes a header line and every grid row back to the file, refusing to save
 * if any cell is empty, then calls AcceptChanges. Close asks before discarding when GetChanges
 * finds edits, so a save followed by Close does not ask.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace KabuBrowser.Popup
{
    /// <summary>
    /// 銘柄マスタ (mMeigara.csv) の登録
    /// </summary>
    public class frmMeigaraMaster : Form
    {
        private System.Windows.Forms.Label label1;
        private Common.DataGridViewEx dataGrid1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private Common.CSVAccess m_db;

        private void InitializeComponent()
        {
        this.label1 = new System.Windows.Forms.Label();
        this.dataGrid1 = new Common.DataGridViewEx();
        this.btnSave = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.label1.Location = new System.Drawing.Point(0, 3);
        this.label1.Text = "銘柄マスタの登録";
        this.dataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGrid1.Location = new System.Drawing.Point(3, 22);
        this.dataGrid1.MultiSelect = false;
        this.dataGrid1.Name = "dataGrid1";
        this.dataGrid1.Size = new System.Drawing.Size(580, 359);
        this.btnSave.Location = new System.Drawing.Point(433, 387);
        this.btnSave.Size = new System.Drawing.Size(72, 28);
        this.btnSave.Text = "保存";
        this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
        this.btnCancel.Location = new System.Drawing.Point(509, 387);
        this.btnCancel.Size = new System.Drawing.Size(72, 28);
        this.btnCancel.Text = "閉じる";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        this.ClientSize = new System.Drawing.Size(586, 419);
        this.Controls.Add(this.btnSave);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.dataGrid1);
        this.Controls.Add(this.label1);
        this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "銘柄マスタの登録";
        }

        public frmMeigaraMaster()
        {
            InitializeComponent();
            m_db = new Common.CSVAccess(Common.Const.PATH_SYS);

            DataSet ds = new DataSet();
            // The query fills the DataSet's first table, which becomes the grid's source; its
            // column types come from CSVAccess.
            m_db.ExecuteQuery("SELECT * FROM mMeigara.csv", ds);
            dataGrid1.DataSource = ds.Tables[0];
        }

        /// <summary>
        /// 全行を見出し付きで mMeigara.csv に書き戻す。文字列の値は " で囲む
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            DataTable table = (DataTable)dataGrid1.DataSource;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int j = 0; j < table.Columns.Count; j++)
            {
                // The header is the column names joined by commas, for example "a,b,c".
                sb.Append((j > 0 ? "," : "") + table.Columns[j].ColumnName);
            }
            sb.Append("\r\n");
            // RowCount-1 は新規行の枠を除く
            for (int i = 0; i < dataGrid1.RowCount - 1; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    // Values are read from grid rows, so the file follows the grid's current row
                    // order.
                    object value = dataGrid1[j, i].Value;
                    // A DBNull or empty cell, including "" that NullTextBoxCell turned into
                    // DBNull, stops the save with nothing written. The message uses a 1-based row
                    // number, for example grid row 2 gives "3行目".
                    if (value == DBNull.Value || value.ToString() == "")
                    {
                        MessageBox.Show((i + 1).ToString() + "行目 入力漏れです");
                        return;
                    }
                    // Strings are wrapped in double quotes; other values, such as int, are written
                    // with ToString.
                    sb.Append((j > 0 ? "," : "") + (value is string ? "\"" + value + "\"" : value.ToString()));
                }
                sb.Append("\r\n");
            }
            Common.FileOperation.saveText(sb.ToString(), Common.Const.PATH_SYS + "\\mMeigara.csv");

            // Called only after the file is written, so GetChanges returns null and
            // btnCancel_Click closes without asking.
            table.AcceptChanges();
            MessageBox.Show("保存しました。", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 変更があれば確かめてから閉じる
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // GetChanges is null when no row has been added, modified or deleted since the load or
            // the last save.
            if (((DataTable)dataGrid1.DataSource).GetChanges() != null)
            {
                if (MessageBox.Show("変更内容は破棄されます。よろしいですか。", "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) != DialogResult.OK)
                    return;
            }
            Close();
        }
    }
}
