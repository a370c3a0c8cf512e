/*
 * Loads the trade history in tHistory.csv into a bound grid, lets the user edit it, and writes it
 * back. The stock master (mMeigara.csv joined with mIndustry.csv) is loaded first, and CellEndEdit
 * uses it to fill in the name and industry when a code is typed. Each row's amount is computed
 * from the share count, price and fee: buys are shown as negative red figures and sells as
 * positive black ones, and the total menu adds them up. Recomputing amounts writes into the bound
 * DataTable, so Load and Save call AcceptChanges afterwards. That keeps the RowState test in the
 * close handler counting only user edits and deletions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Common;
using KabuBrowser.BusinessEntities;
using KabuBrowser.Popup;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace KabuBrowser
{
    public partial class frmHistory : Form
    {
        /// <summary>
        /// These indices must match the order in which PreShow adds the columns.
        /// </summary>
        private const int COLUMN_INDEX_TYPE = 4;
        /// <summary>
        /// Other handlers also use the literal indices 1, 2, 3, 5, 6 and 7 for code, name,
        /// industry, share count, price and fee. Reordering the columns in PreShow means updating
        /// those as well.
        /// </summary>
        private const int COLUMN_INDEX_TOTAL = 8;

        /// <summary>
        /// Holds the instance handed out by GetInstance; Dispose sets it back to null so the next
        /// call builds a new form.
        /// </summary>
        public  static frmHistory   m_this;

        /// <summary>
        /// Reads CSV files under Const.PATH_SYS through SQL text; it is used by both the master
        /// query and the history query.
        /// </summary>
        private CSVAccess           m_db;
        /// <summary>
        /// Lookup table from stock code to name and industry name; it is rebuilt after the master
        /// editor closes.
        /// </summary>
        private MeigaraDataSet      m_dsMeigara;
        /// <summary>
        /// The combo editing control currently subscribed to SelectedIndexChanged, kept so
        /// CellEndEdit can unsubscribe it; the grid reuses its editing controls, so a handler left
        /// attached would fire again on later edits.
        /// </summary>
        private DataGridViewComboBoxEditingControl dataGridViewComboBox;

        /// <summary>
        /// Returns the existing form until it is disposed, then creates a fresh one.
        /// </summary>
        public  static frmHistory    GetInstance()
        {
            if( m_this == null ) { m_this = new frmHistory(); }
            return m_this;
        }

        public frmHistory()
        {
            InitializeComponent();

            // Must run before PreShow, because PreShow queries through m_db, which is created
            // here.
            Initialize();
            PreShow();
        }

        /// <summary>
        /// Invoked with null arguments, which the header handler never reads, to shade sell rows
        /// and fill every amount cell on first display.
        /// </summary>
        private void frmHistory_Load(object sender, EventArgs e)
        {
            dataGrid1_ColumnHeaderMouseClick( null, null );
            // The amounts just written mark rows as Modified; accepting them here stops the close
            // prompt from appearing when the user has changed nothing.
            foreach ( DataRow row in ( (DataTable)dataGrid1.DataSource ).Select( "", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted ) )
            {
                row.AcceptChanges();
            }
        }

        private void Initialize()
        {
            m_db = new CSVAccess( Const.PATH_SYS );
            statusStrip1.Items[0].Text = "右クリックでメニューが表示されます。";

            // get meigara master
            string sSQL = "";
            // LEFT JOIN keeps stocks whose industry code has no match in mIndustry, leaving
            // industry_name empty for them.
            sSQL += "SELECT M.market_code, M.meigara_code, M.meigara_name, M.industry_code, M.unit,";
            sSQL += " I.industry_name  FROM mMeigara.csv As M ";
            sSQL += " LEFT JOIN mIndustry.csv AS I ";
            sSQL += " ON M.industry_code = I.industry_code ";
            sSQL += " ORDER BY M.market_code ";

            m_dsMeigara = new MeigaraDataSet();
            m_db.ExecuteQuery( sSQL, m_dsMeigara );
        }

        private void PreShow()
        {
            // Newest trades come first.
            string sSQL = "SELECT * FROM tHistory.csv ORDER BY 日付 DESC ";

            HistoryDataSet ds = new HistoryDataSet();
            m_db.ExecuteQuery( sSQL, ds );

            // Turned off so only the nine columns added below appear; each one binds through
            // DataPropertyName to a CSV header name.
            dataGrid1.AutoGenerateColumns = false;
            dataGrid1.DataSource = ds.Tables[0];

            DataGridViewColumn col = new DataGridViewTextBoxColumn();
            col.Name = "Date";  col.DataPropertyName = "日付";      col.HeaderText = "日付";                        dataGrid1.Columns.Add( col );
            col = new DataGridViewTextBoxColumn();
            col.Name = "Code";  col.DataPropertyName = "ｺｰﾄﾞ";       col.HeaderText = "ｺｰﾄﾞ";                        dataGrid1.Columns.Add( col );
            col = new DataGridViewTextBoxColumn();
            col.Name = "Name";  col.DataPropertyName = "銘柄";       col.HeaderText = "名称";                        dataGrid1.Columns.Add( col );            
            col = new DataGridViewTextBoxColumn();
            col.Name = "Industry";  col.DataPropertyName = "業種";   col.HeaderText = "業種";                        dataGrid1.Columns.Add( col );
            DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
            // The dropdown limits 売買 to the two values that the sell test (IndexOf "売") and the
            // buy branch distinguish.
            cb.Name = "Type";  cb.DataPropertyName = "売買";        cb.HeaderText = "売買";       cb.Items.AddRange( new String[] { "買", "売" } );                        dataGrid1.Columns.Add( cb );
            col = new DataGridViewTextBoxColumn();
            col.Name = "Volume";  col.DataPropertyName = "株数";     col.HeaderText = "株数";                        dataGrid1.Columns.Add( col );
            col = new DataGridViewTextBoxColumn();
            col.Name = "Value";  col.DataPropertyName = "株価";      col.HeaderText = "株価";                        dataGrid1.Columns.Add( col );
            col = new DataGridViewTextBoxColumn();
            col.Name = "Commission";  col.DataPropertyName = "手数料"; col.HeaderText = "手数料";                    dataGrid1.Columns.Add( col );
            col = new DataGridViewTextBoxColumn();
            col.Name = "Total";  col.DataPropertyName = "金額";      col.HeaderText = "金額";                        dataGrid1.Columns.Add( col );

            dataGrid1.Columns[0].Width = 70;
            dataGrid1.Columns[1].Width = 30;
            dataGrid1.Columns[2].Width = 180;
            dataGrid1.Columns[3].Width = 100;
            dataGrid1.Columns[COLUMN_INDEX_TYPE].Width = 50;
            dataGrid1.Columns[5].Width = 70;
            dataGrid1.Columns[6].Width = 70;
            dataGrid1.Columns[7].Width = 70;
            dataGrid1.Columns[COLUMN_INDEX_TOTAL].Width = 100;

            // Name and industry are filled from the master in CellEndEdit, and the amount is
            // computed, so none of them is typed directly.
            dataGrid1.Columns[2].ReadOnly = true;
            dataGrid1.Columns[3].ReadOnly = true;
            dataGrid1.Columns[COLUMN_INDEX_TOTAL].ReadOnly = true;

            dataGrid1.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGrid1.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGrid1.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGrid1.Columns[COLUMN_INDEX_TOTAL].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>
        /// For row header cells (ColumnIndex -1) the default header is painted first, then a
        /// 1-based number is drawn right-aligned inside a 2-pixel inset. Row index 0 shows "1".
        /// </summary>
        private void dataGrid1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // show row number
            if( e.ColumnIndex < 0 && e.RowIndex >= 0 )
            {
                e.Paint( e.ClipBounds, DataGridViewPaintParts.All );
                Rectangle rc = e.CellBounds;
                rc.Inflate ( -2, -2 );
                TextRenderer.DrawText(
                    e.Graphics,
                    ( e.RowIndex + 1 ).ToString(),
                    e.CellStyle.Font,
                    rc,
                    e.CellStyle.ForeColor,
                    TextFormatFlags.Right | TextFormatFlags.VerticalCenter
                );
                // Marks the cell as painted so the grid does not paint the header again over the
                // number.
                e.Handled = true;
            }
        }

        private void dataGrid1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Detaches the combo handler once editing ends, so each edit session subscribes
            // exactly once.
            if( dataGridViewComboBox != null )
            {
                dataGridViewComboBox.SelectedIndexChanged -= dataGridViewComboBox_SelectedIndexChanged;
                dataGridViewComboBox = null;
            }

            // meigara code
            if( e.ColumnIndex == 1 )
            {
                // A non-numeric code shows a message and returns, which also skips the amount and
                // formatting steps below.
                if( !Utils.IsNumbar( dataGrid1[e.ColumnIndex, e.RowIndex].Value.ToString())  )
                {
                    MessageBox.Show( "数値を入力してください。" );
                    return;
                }

                // The filter compares numerically, e.g. "meigara_code=7203". The first match is
                // used; if none matches, name and industry keep their previous values.
                MeigaraDataSet.MeigaraRow[] mRows = ( MeigaraDataSet.MeigaraRow[]) m_dsMeigara.Meigara.Select( "meigara_code=" + dataGrid1[e.ColumnIndex, e.RowIndex].Value );
                if(  mRows.Length > 0 )
                {
                    dataGrid1[2, e.RowIndex].Value = mRows[0].meigara_name;
                    dataGrid1[3, e.RowIndex].Value = mRows[0].industry_name;
                }
            }

            // 数量、株価、手数料
            if( e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 )
            {
                // The amount is recomputed only when share count, price and fee are all filled in.
                if( dataGrid1[5, e.RowIndex].Value.ToString() != "" && dataGrid1[6, e.RowIndex].Value.ToString() != ""
                    && dataGrid1[7, e.RowIndex].Value.ToString() != "" )
                {
                    SetGridCellTotal( e.RowIndex );
                }
            }

            // 数量、株価、手数料
            if( e.ColumnIndex == 5 || e.ColumnIndex == 6 || e.ColumnIndex == 7 )
            {
                // Reformats the edited number with thousands separators, e.g. 1500000 becomes
                // "1,500,000". With the "#,###" pattern a zero becomes an empty string, so the
                // check above then treats that cell as unfilled.
                if( Utils.IsNumbar( dataGrid1[e.ColumnIndex, e.RowIndex].Value.ToString() ) )
                {
                    dataGrid1[e.ColumnIndex, e.RowIndex].Value = long.Parse(
                        dataGrid1[e.ColumnIndex, e.RowIndex].Value.ToString().Replace(",", "") ).ToString("#,###" );
                }
            }
        }

        private void dataGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            if( e.Button == MouseButtons.Right )
            {
                // Converts the screen cursor position to a point relative to the form's location,
                // lifted 15 pixels, and opens the menu there.
                contextMenu1.Show( this, new Point( Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 15 ) );
            }
        }

        /// <summary>
        /// Only the Type column's combo gets the handler, so switching buy/sell updates the row at
        /// once instead of waiting for the edit to end.
        /// </summary>
        private void dataGrid1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // *.売買
            if( e.Control is DataGridViewComboBoxEditingControl && ((DataGridView)sender).CurrentCell.OwningColumn.Name == "Type"  )
            {
                dataGridViewComboBox = (DataGridViewComboBoxEditingControl) e.Control;
                dataGridViewComboBox.SelectedIndexChanged += new EventHandler(dataGridViewComboBox_SelectedIndexChanged);
            }
        }

        private void dataGridViewComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( !(sender is DataGridViewComboBoxEditingControl) ) { return; }
            DataGridViewComboBoxEditingControl cbObj = (DataGridViewComboBoxEditingControl)sender;

            try
            {
                // Changing buy/sell in the dropdown re-shades the row and recomputes the existing
                // amount for the new type, fee included. A parse failure is swallowed, which
                // leaves the amount as it was.
                if( cbObj.SelectedItem.ToString().IndexOf( "売" ) >= 0 )
                {
                    dataGrid1.Rows[ dataGrid1.CurrentCell.RowIndex ].DefaultCellStyle.BackColor = Color.PowderBlue;
                    // 収益を再計算
                    if( dataGrid1[COLUMN_INDEX_TOTAL, dataGrid1.CurrentCell.RowIndex].Value.ToString() != ""  )
                    {
                        // Sell example: 100 shares at 1,000 with a 500 fee gives 100×1000−500 =
                        // 99,500, shown as "99,500". If the amount cell is empty, only the colours
                        // change.
                        dataGrid1[COLUMN_INDEX_TOTAL, dataGrid1.CurrentCell.RowIndex].Value =
                            Math.Abs( GetTotalMoney( "sale", dataGrid1.CurrentCell.RowIndex ) ).ToString( "#,##0" );
                    }
                    dataGrid1[COLUMN_INDEX_TOTAL, dataGrid1.CurrentCell.RowIndex].Style.ForeColor = Color.Black;
                }
                else
                {
                    dataGrid1.Rows[dataGrid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                    // 収益を再計算
                    if( dataGrid1[COLUMN_INDEX_TOTAL, dataGrid1.CurrentCell.RowIndex].Value.ToString() != ""  )
                    {
                        // Buy example: 100×1000+500 = 100,500, stored as "-100,500".
                        dataGrid1[COLUMN_INDEX_TOTAL, dataGrid1.CurrentCell.RowIndex].Value =
                            ( Math.Abs( GetTotalMoney( "buy", dataGrid1.CurrentCell.RowIndex ) ) * -1 ).ToString( "#,##0" );
                    }
                    dataGrid1[COLUMN_INDEX_TOTAL, dataGrid1.CurrentCell.RowIndex].Style.ForeColor = Color.Red;
                }
            }
            catch {}
            finally
            {
                // Pressing Tab moves to the next cell, which ends the edit and so raises
                // CellEndEdit. That handler unsubscribes this one. It runs even when the
                // recalculation failed.
                SendKeys.Send( "{Tab}" );
            }
        }

        private void dataGrid1_ColumnHeaderMouseClick( object sender, DataGridViewCellMouseEventArgs e )
        {
            // Stops at RowCount−1 to skip the new-row placeholder at the bottom. Rows not marked 売
            // are not reset to white here. Every amount is recomputed.
            for( int i = 0; i < dataGrid1.RowCount - 1; i++ )
            {
                if( dataGrid1[COLUMN_INDEX_TYPE, i].Value.ToString() == "売" )
                {
                    dataGrid1.Rows[i].DefaultCellStyle.BackColor = Color.PowderBlue;
                }
                SetGridCellTotal( i );
            }
        }

        private void MenuItemSave_Click(object sender, EventArgs e)
        {
            // Writes to a temporary tHistory.csv_ in Shift_JIS (code page 932), so a failure while
            // writing leaves the existing tHistory.csv as it was.
            StreamWriter sw = new StreamWriter( Const.PATH_SYS + @"\tHistory.csv_", false, Encoding.GetEncoding( 932 ) );

            try
            {
                StringBuilder strValue = new StringBuilder();
                // Header names follow the DataPropertyName order of the grid columns, which the
                // next load reads back.
                sw.WriteLine( "日付,ｺｰﾄﾞ,銘柄,業種,売買,株数,株価,手数料,金額" );

                for( int i = 0; i < dataGrid1.RowCount - 1; i++ )
                {
                    // 日付field
                    strValue.Append( "\"" + dataGrid1[0, i].Value.ToString() + "\"");
                    // Every field is quoted, so formatted numbers such as "1,500,000" stay a
                    // single CSV field.
                    for( int j = 1; j < dataGrid1.ColumnCount; j++ )
                    {
                        strValue.Append( ",\"" + ( dataGrid1[j, i] == null ? "" : dataGrid1[j, i].Value.ToString() ) + "\"" );
                    }

                    sw.WriteLine( strValue.ToString() );
                    // Clears the builder so the next row starts empty.
                    strValue.Remove( 0, strValue.Length );
                }

                // Closed before the copy so the data is flushed and the file handle released;
                // setting it to null keeps the finally block from closing it again.
                sw.Close();
                sw = null;

                // over write
                File.Copy( Const.PATH_SYS + "\\tHistory.csv_", Const.PATH_SYS + "\\tHistory.csv", true );
                File.Delete( Const.PATH_SYS + "\\tHistory.csv_" );
                // After a successful save, pending changes are accepted. Rows removed through the
                // grid are in Deleted state, and accepting them drops them from the table.
                foreach ( DataRow row in ( (DataTable)dataGrid1.DataSource ).Select( "", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted ) )
                {
                    row.AcceptChanges();
                }
            }
            catch( Exception exception )
            {
                // On any error the success message is skipped; finally still closes the writer if
                // it is open.
                MessageBox.Show( exception.Message, "Error" );
                return ;
            }
            finally
            {
                if( sw != null )
                {
                    sw.Close();
                    sw = null;
                }
            }

            MessageBox.Show( "保存しました" );
        }

        private void MenuItemDeleteRow_Click(object sender, EventArgs e)
        {
            // The hint is shown even when the user cancels.
            statusStrip1.Items[0].Text = "削除時は、行を選択してください。";

            if( MessageBox.Show( "行を削除します。よろしいですか。", "問い合わせ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) { return; }

            foreach( DataGridViewRow eachRow in dataGrid1.SelectedRows )
            {
                // Removing a bound row marks its DataRow as Deleted, which the close prompt and
                // Save then see.
                dataGrid1.Rows.Remove( eachRow );
            }
        }

        private void MenuItemTotal_Click(object sender, EventArgs e)
        {
            long    lTotal = 0;
            // Buys are stored as negatives, so the sum is net profit: selling at 99,500 and buying
            // at −100,500 gives −1,000.
            for( int i = 0; i < dataGrid1.RowCount - 1; i++ )
            {
                if( dataGrid1[COLUMN_INDEX_TOTAL, i ].Value.ToString() != "" )
                {
                    lTotal += long.Parse( dataGrid1[COLUMN_INDEX_TOTAL, i].Value.ToString().Replace( ",", "" ) );
                }
            }

            statusStrip1.Items[0].Text = String.Format( "収益 {0}円", lTotal.ToString( "#,##0" ) );
            MessageBox.Show( String.Format( "収益 {0}円", lTotal.ToString( "#,##0" ) ) );
        }

        private void MenuItemMeigaraMaster_Click(object sender, EventArgs e)
        {
            // The editor is modal, so the reload below runs only after it is closed.
            frmMeigaraMaster    frmMeigara = new frmMeigaraMaster();
            frmMeigara.ShowDialog( this );
            frmMeigara.Dispose();

            // reload meigara master
            string sSQL = "";
            sSQL += "SELECT M.market_code, M.meigara_code, M.meigara_name, M.industry_code, M.unit,";
            sSQL += " I.industry_name  FROM mMeigara.csv As M ";
            sSQL += " LEFT JOIN mIndustry.csv AS I ";
            sSQL += " ON M.industry_code = I.industry_code ";
            sSQL += " ORDER BY M.market_code ";

            // Replaces the lookup so codes entered afterwards see the edited master.
            m_dsMeigara.Dispose();
            m_dsMeigara = null;
            m_dsMeigara = new MeigaraDataSet();
            m_db.ExecuteQuery( sSQL, m_dsMeigara );
        }

        private void MenuItemClose_Click ( object sender, EventArgs e )
        {
            // Any row not Unchanged (added, modified or deleted) triggers one prompt, and break
            // stops after the first, so the user is asked once at most.
            for ( int i = 0; i < ( (DataTable)dataGrid1.DataSource ).Rows.Count; i++ )
            {
                if ( ( (DataTable)dataGrid1.DataSource ).Rows[i].RowState != DataRowState.Unchanged )
                {
                    if ( MessageBox.Show ( "変更内容は保存されません。よろしいですか", "問い合わせ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK )
                    {
                        return;
                    }

                    break;
                }
            }

            // Disposing the form closes it and, through the override below, clears m_this.
            Dispose( true );
        }

        private void SetGridCellTotal ( int iRow )
        {
            // Sell rows get volume×price−fee shown as a positive black figure. Other rows get
            // volume×price+fee negated in red. For example, 200×500+300 becomes "-100,300".
            if ( dataGrid1[COLUMN_INDEX_TYPE, iRow].Value.ToString().IndexOf ( "売" ) >= 0 )
            {
                dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value = GetTotalMoney ( "sale", iRow ).ToString ( "#,###" );
                // A zero result leaves the amount empty. A non-empty value is parsed back without
                // commas and re-signed, so a sell amount is always stored positive and a buy
                // amount negative.
                if ( dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value.ToString () == "0" )
                {
                    dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value = "";
                }
                if ( dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value.ToString () != "" )
                {
                    dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value = Math.Abs ( long.Parse ( dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value.ToString ().Replace ( ",", "" ) ) ).ToString ( "#,##0" );
                }
                dataGrid1[COLUMN_INDEX_TOTAL, iRow].Style.ForeColor = Color.Black;
            }
            else
            {
                dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value = GetTotalMoney ( "buy", iRow ).ToString ( "#,###" );
                if ( dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value.ToString () == "0" )
                {
                    dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value = "";
                }
                if ( dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value.ToString () != "" )
                {
                    dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value = ( Math.Abs ( long.Parse ( dataGrid1[COLUMN_INDEX_TOTAL, iRow].Value.ToString().Replace ( ",", "" ) ) ) * -1 ).ToString ( "#,##0" );
                }
                dataGrid1[COLUMN_INDEX_TOTAL, iRow].Style.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Strips commas from the share count, price and fee (columns 5–7) and combines them by
        /// type. Any parse failure, such as an empty cell, shows the error and returns 0; a type
        /// other than "buy" or "sale" also returns 0.
        /// </summary>
        private long GetTotalMoney ( string sType, int iRowIndex )
        {
            long lRetValue = 0L;

            try
            {
                switch ( sType.ToLower () )
                {
                    case "buy":
                        lRetValue = long.Parse ( dataGrid1[5, iRowIndex].Value.ToString().Replace ( ",", "" ) ) *
                            long.Parse ( dataGrid1[6, iRowIndex].Value.ToString().Replace ( ",", "" ) ) +
                            long.Parse ( dataGrid1[7, iRowIndex].Value.ToString ().Replace ( ",", "" ) );
                        break;
                    case "sale":
                        lRetValue = long.Parse ( dataGrid1[5, iRowIndex].Value.ToString().Replace ( ",", "" ) ) *
                            long.Parse ( dataGrid1[6, iRowIndex].Value.ToString().Replace ( ",", "" ) ) -
                            long.Parse ( dataGrid1[7, iRowIndex].Value.ToString ().Replace ( ",", "" ) );
                        break;
                }
            }
            catch ( Exception exception )
            {
                MessageBox.Show ( exception.Message, "Error" );
            }

            return lRetValue;
        }

        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose ();
            }
            base.Dispose ( disposing );

            // Cleared after disposal so GetInstance does not return a disposed form.
            m_this = null;
        }
    }
}
