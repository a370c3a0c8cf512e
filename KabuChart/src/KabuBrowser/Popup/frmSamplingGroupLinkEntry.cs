/*
 * Builds a stock group (portfolio) from CSV master tables. The left list shows search results
 * filtered by market, industry and free text, and the right list holds the members of the group
 * chosen in cmbSamplingGroup. The constructor runs Initialize, which sets up both sorters and then
 * the CSV query object; Load then runs PreShow, which fills the three combo boxes. Each combo box
 * and list view keeps the DataSet it was filled from in its Tag, and items are added in row order,
 * so a SelectedIndex is also the row index. Save rewrites the group's rows in tGroupLink.csv, and
 * closing in a mode hands the listed stocks to AppStart.SetParam.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Common;

namespace KabuBrowser.Popup
{
    /// <summary>
    /// ポートフォリオの登録
    /// </summary>
    public partial class frmSamplingGroupLinkEntry : Form
    {
        /// <summary>
        /// Empty when the parameterless constructor is used. Any non-empty value makes closing pass
        /// the group's stocks to AppStart.SetParam, and the value "chart" also makes PreShow select
        /// the first group.
        /// </summary>
        private string m_sMode = "";

        /// <summary>
        /// Assigned as the last step of Initialize, so it stays null whenever Initialize throws;
        /// Load relies on that to decide whether to close.
        /// </summary>
        CSVAccess m_db;

        // ソートオブジェクト
        private ListViewItemComparer m_listViewItemSorterMeigara = null;
        /// <summary>
        /// Sorter for the right-hand list, set up with the same column modes as the left-hand
        /// sorter.
        /// </summary>
        private ListViewItemComparer m_listViewItemSorterMeigaraSelect = null;

        public frmSamplingGroupLinkEntry()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            // Any error during setup is logged and shown. A failure here leaves m_db unset, and
            // the form closes on Load instead of running the queries in PreShow.
            try
            {
                Initialize();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                frmErrorMsg.Show(ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// Same setup as the parameterless constructor, except that the mode is stored before any
        /// initialization runs.
        /// </summary>
        public frmSamplingGroupLinkEntry(string sMode)
        {
            m_sMode = sMode;

            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            try
            {
                Initialize();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                frmErrorMsg.Show(ex, this.GetType().Name);
            }
        }

        /// <summary>
        /// Form.Load
        /// </summary>
        private void frmSamplingGroupLinkEntry_Load(object sender, EventArgs e)
        {
            // Closing here keeps PreShow from running queries on a null m_db after a failed
            // Initialize.
            if (m_db == null)
            {
                Close();
                return;
            }
            PreShow();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            PGCommon.FormInit(this);

            // リストビューのソートオブジェクトを作成
            m_listViewItemSorterMeigara = new ListViewItemComparer();
            // One mode for each of the three columns (market, code, name), so the code column is
            // compared as an integer rather than as text.
            m_listViewItemSorterMeigara.ColumnModes = new ListViewItemComparer.ComparerMode[3];
            m_listViewItemSorterMeigara.ColumnModes[0] = ListViewItemComparer.ComparerMode.String;
            m_listViewItemSorterMeigara.ColumnModes[1] = ListViewItemComparer.ComparerMode.Integer;
            m_listViewItemSorterMeigara.ColumnModes[2] = ListViewItemComparer.ComparerMode.String;
            this.lvMeigara.ListViewItemSorter = m_listViewItemSorterMeigara;

            m_listViewItemSorterMeigaraSelect = new ListViewItemComparer();
            m_listViewItemSorterMeigaraSelect.ColumnModes = new ListViewItemComparer.ComparerMode[3];
            m_listViewItemSorterMeigaraSelect.ColumnModes[0] = ListViewItemComparer.ComparerMode.String;
            m_listViewItemSorterMeigaraSelect.ColumnModes[1] = ListViewItemComparer.ComparerMode.Integer;
            m_listViewItemSorterMeigaraSelect.ColumnModes[2] = ListViewItemComparer.ComparerMode.String;
            this.lvSamplingGroupMeigara.ListViewItemSorter = m_listViewItemSorterMeigaraSelect;


            // Created after the sorters, so an exception from FormInit or the sorter setup skips
            // this line and leaves m_db null.
            this.m_db = new CSVAccess(Common.Const.PATH_SYS);
        }

        /// <summary>
        /// PreShow
        /// </summary>
        private void PreShow()
        {
            string sSQL;

            sSQL = "SELECT * FROM mMarket.csv ";
            DataSet dsMarket = new DataSet();
            m_db.ExecuteQuery(sSQL, dsMarket);

            // The DataSet is kept so that later lookups map SelectedIndex straight to a row:
            // column 0 is the market code and column 1 is the name shown.
            this.cmbMarket.Tag = dsMarket;
            this.cmbMarket.Items.Clear();
            foreach (DataRow dr in dsMarket.Tables[0].Rows)
            {
                this.cmbMarket.Items.Add(dr[1]);
            }

            sSQL = "SELECT * FROM mIndustry.csv ";
            DataSet dsIndustry = new DataSet();
            m_db.ExecuteQuery(sSQL, dsIndustry);

            // Adds an extra ALL row with code "000" at index 0 before the combo is filled, so
            // combo indexes still line up with rows. The search only filters for indexes of 1 or
            // more, so ALL means no industry filter.
            DataRow drAll = dsIndustry.Tables[0].NewRow();
            drAll[0] = "000";
            drAll[1] = "ＡＬＬ";
            dsIndustry.Tables[0].Rows.InsertAt(drAll, 0);

            this.cmbIndustry.Tag = dsIndustry;
            this.cmbIndustry.Items.Clear();
            foreach (DataRow dr in dsIndustry.Tables[0].Rows)
            {
                this.cmbIndustry.Items.Add(dr[1]);
            }

            ShowSamplingGroupComboBox();

            // Selecting an index raises SelectedIndexChanged, which loads that group's members
            // into the right-hand list.
            if (m_sMode == "chart" && this.cmbSamplingGroup.Items.Count >= 1)
            {
                this.cmbSamplingGroup.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// ShowSamplingGroupComboBox
        /// </summary>
        private void ShowSamplingGroupComboBox()
        {
            string sSQL = "";

            // Combines the system groups and the user groups into one list ordered by sort_no.
            // UNION ALL needs both files to have matching columns, and column 0 (code) and column
            // 1 (name) are read from the result.
            sSQL = "SELECT D.* ";
            sSQL += " FROM (  ";
            sSQL += "       SELECT * FROM mGroupSys.csv ";
            sSQL += "       UNION ALL ";
            sSQL += "       SELECT * FROM mGroup.csv ";
            sSQL += "      ) AS D ";
            sSQL += " ORDER BY D.sort_no ";

            DataSet dsSamplingGroup = new DataSet();
            m_db.ExecuteQuery(sSQL, dsSamplingGroup);

            // Also called after the group editor closes, so the combo and its Tag are rebuilt
            // together and their indexes stay aligned.
            this.cmbSamplingGroup.Tag = dsSamplingGroup;
            this.cmbSamplingGroup.Items.Clear();
            foreach (DataRow dr in dsSamplingGroup.Tables[0].Rows)
            {
                this.cmbSamplingGroup.Items.Add(dr[1]);
            }
        }

        #region ------ 銘柄一覧 ------

        /// <summary>
        ///市場に対して
        /// </summary>
        private void cmbMarket_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of market reruns the search with the current text and industry filters.
            btnMeigaraSearch_Click(null, null);
        }

        /// <summary>
        ///業種に対して
        /// </summary>
        private void cmbIndustry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of industry reruns the search with the current text and market filters.
            btnMeigaraSearch_Click(null, null);
        }

        /// <summary>
        ///銘柄検索
        /// </summary>
        private void btnMeigaraSearch_Click(object sender, EventArgs e)
        {
            // Paired with the ResumeLayout at the end of the method.
            lvMeigara.SuspendLayout();

            string sWhere = "";

            string sArg = this.txtMeigara.Text;
                    // Full-width and half-width spaces are both turned into commas. Several words
                    // then act as OR terms; the empty terms that consecutive spaces leave are
                    // dropped.
                    sArg = sArg.Replace("　", ",").Replace(" ", ",");
            // For example, "トヨタ 7203" becomes "トヨタ,7203" and splits into two terms.
            string[] sArgs = sArg.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sArgs.Length > 0)
            {
                for (int i = 0; i < sArgs.Length; i++)
                {
                    // A numeric term matches the code exactly, and any other term matches part of
                    // the name, with single quotes doubled. For terms "7203" and "自動車" the result
                    // is "or M.meigara_code = 7203 or M.meigara_name like '%自動車%' ".
                    if (Utils.IsNumbar(sArgs[i]))
                    {
                        sWhere = sWhere + "or M.meigara_code = " + sArgs[i] + " ";
                    }
                    else
                    {
                        sWhere = sWhere + "or M.meigara_name like '%" + sArgs[i].Replace("'", "''") + "%' ";
                    }
                }

                // Substring(3) drops the leading "or " of the first term, which gives " AND
                // (M.meigara_code = 7203 or M.meigara_name like '%自動車%' ) ".
                sWhere = " AND (" + sWhere.Substring(3, sWhere.Length - 3) + ") ";
            }

            string sMarket = "";
            // The market combo has no ALL row, so the search is unfiltered by market only while no
            // market has been chosen.
            if (this.cmbMarket.SelectedIndex >= 0)
            {
                sMarket = ((DataSet)this.cmbMarket.Tag).Tables[0].Rows[cmbMarket.SelectedIndex][0].ToString();
            }

            string sIndustry = "";
            // Index 0 is the ALL row inserted in PreShow, so it adds no industry condition.
            if (this.cmbIndustry.SelectedIndex >= 1)
            {
                sIndustry = ((DataSet)this.cmbIndustry.Tag).Tables[0].Rows[cmbIndustry.SelectedIndex][0].ToString();
            }

            string sSQL;

            sSQL = "SELECT MA.market_name, M.meigara_code, M.meigara_name \r\n";
            sSQL += " FROM mMeigara.csv AS M \r\n";
            sSQL += " INNER JOIN mMarket.csv AS MA \r\n";
            sSQL += " ON MA.market_code = M.market_code \r\n";
            sSQL += " WHERE M.market_code IS NOT NULL  \r\n";
            // An empty filter adds only a blank, which leaves just the base IS NOT NULL condition.
            sSQL += (sMarket == "" ? " " : " AND M.market_code   = " + sMarket) + "\r\n";
            sSQL += (sIndustry == "" ? " " : " AND M.industry_code = " + sIndustry) + " \r\n";
            sSQL += sWhere + " \r\n";
            sSQL += " ORDER BY M.meigara_code ";

            DataSet ds = new DataSet();
            m_db.ExecuteQuery(sSQL, ds);

            //リストビュー処理
            this.lvMeigara.BeginUpdate();

            lvMeigara.Tag = ds;
            lvMeigara.Items.Clear();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The code is left-padded to width 4. Rows copied to the right-hand list keep this
                // padded text, and the duplicate check compares it.
                this.lvMeigara.Items.Add(new ListViewItem(new string[] {
                    dr[0].ToString(),
                    dr[1].ToString().PadLeft(4),
                    (string)dr[2]
                } ));
            }

            this.lvMeigara.EndUpdate();
            this.lvMeigara.ResumeLayout(false);
        }

        /// <summary>
        ///txtMeigara_KeyDown
        /// </summary>
        private void txtMeigara_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the filter box runs the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                btnMeigaraSearch_Click(null, null);
            }
        }

        /// <summary>
        ///->
        /// </summary>
        private void btnArrowRight_Click(object sender, EventArgs e)
        {
            // Each selected search row is compared with every row already in the group list. Only
            // rows whose market name and code are not both present are appended at the end, so the
            // existing order is kept.
            for (int i = 0; i < lvMeigara.SelectedIndices.Count; i++)
            {
                // 銘柄リストの重複を防ぐためのメソッド
                bool flag = true;
                for (int j = 0; j < lvSamplingGroupMeigara.Items.Count; j++)
                {
                    // 市場名とコードが同じであればFlagをFalseにする
                    if (this.lvSamplingGroupMeigara.Items[j].SubItems[0].Text 
                        == this.lvMeigara.Items[this.lvMeigara.SelectedIndices[i]].SubItems[0].Text 
                         && this.lvSamplingGroupMeigara.Items[j].SubItems[1].Text 
                            == this.lvMeigara.Items[this.lvMeigara.SelectedIndices[i]].SubItems[1].Text)
                    {
                        flag = false;
                        break;
                    }
                }

                // もしFlagがTrueならリストビューに追加する
                if (flag)
                {
                    this.lvSamplingGroupMeigara.Items.Add(new ListViewItem(new string[] {
                       this.lvMeigara.Items[this.lvMeigara.SelectedIndices[i]].SubItems[0].Text,
                       this.lvMeigara.Items[this.lvMeigara.SelectedIndices[i]].SubItems[1].Text,
                       this.lvMeigara.Items[this.lvMeigara.SelectedIndices[i]].SubItems[2].Text
                   }));
                }
            }
        }
        #endregion

        #region ------ SamplingGroup ------

        /// <summary>
        /// btnSamplingGroup
        /// </summary>
        private void btnSamplingGroup_Click(object sender, EventArgs e)
        {
            // Opens the group editor modally and disposes it once it closes, then rebuilds the
            // group combo so that added or renamed groups appear.
            frmSamplingGroupEntry frmSamplingGroupEntry = new frmSamplingGroupEntry();
            frmSamplingGroupEntry.ShowDialog(this);
            frmSamplingGroupEntry.Dispose();

            ShowSamplingGroupComboBox();
        }

        /// <summary>
        ///cmbSamplingGroup
        /// </summary>
        private void cmbSamplingGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSamplingGroupMeigaraListView();
        }

        /// <summary>
        /// ShowSamplingGroupMeigaraListView
        /// </summary>
        private void ShowSamplingGroupMeigaraListView()
        {
            string sSQL = null;

            // With no group selected, the right-hand list is left unchanged.
            if (this.cmbSamplingGroup.SelectedIndex < 0)
            {
                return;
            }

            string sSamplingGroup
                = ((DataSet)this.cmbSamplingGroup.Tag).Tables[0].Rows[this.cmbSamplingGroup.SelectedIndex][0].ToString();

            sSQL = " SELECT MA.market_name, M.meigara_code, M.meigara_name \r\n";
            sSQL += " FROM ( \r\n";
            sSQL += "        (mMeigara.csv AS M INNER JOIN mMarket.csv AS MA  ON M.market_code=MA.market_code) \r\n";
            sSQL += "        INNER JOIN tGroupLink.csv  AS C \r\n";
            sSQL += "        ON (M.market_code=C.market_code) AND (M.meigara_code=C.meigara_code) \r\n";
            sSQL += "       ) \r\n";
            // The group code is compared as a quoted string, with single quotes doubled.
            sSQL += " WHERE C.group_code = '" + sSamplingGroup.Replace("'", "''") + "' \r\n";
            // sort_no restores the order that Save wrote, which is each row's index in the list.
            sSQL += " ORDER BY C.sort_no \r\n";

            Console.WriteLine(sSQL);

            DataSet ds = new DataSet();
            m_db.ExecuteQuery(sSQL, ds);

            this.lvSamplingGroupMeigara.Tag = ds;
            this.lvSamplingGroupMeigara.Items.Clear();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                this.lvSamplingGroupMeigara.Items.Add(new ListViewItem(new string[] {
					dr[0].ToString(),
					dr[1].ToString().PadLeft(4),
					(string) dr[2]
				} ));
            }
        }

        /// <summary>
        /// lvSamplingGroupMeigaraでキーが押された時
        /// </summary>
        private void lvSamplingGroupMeigara_KeyDown(object sender, KeyEventArgs e)
        {
            //Delete
            if (e.KeyCode == Keys.Delete)
            {
                // Walking backwards keeps RemoveAt from shifting rows that have not been checked
                // yet. For rows 0 to 3 with 1 and 2 selected, removing 2 and then 1 leaves rows 0
                // and 3.
                for (int i = ((ListView)sender).Items.Count - 1; i >= 0; i--)
                {
                    if (((ListView)sender).Items[i].Selected)
                    {
                        ((ListView)sender).Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        ///△
        /// </summary>
        private void btnArrowUp_Click(object sender, EventArgs e)
        {
            // Starts at 1 because the top row cannot move up. A clone is inserted at x-1, which
            // pushes the original to x+1, where it is removed. For A,B,C with B selected this
            // gives B',A,B,C and then B',A,C. With B and C selected, the forward pass gives B,C,A,
            // so a block of selected rows moves up together.
            for (int x = 1; x < this.lvSamplingGroupMeigara.Items.Count; x++)
            {
                if (this.lvSamplingGroupMeigara.Items[x].Selected)
                {
                    this.lvSamplingGroupMeigara.Items.Insert(x - 1, (ListViewItem)this.lvSamplingGroupMeigara.Items[x].Clone());
                    this.lvSamplingGroupMeigara.Items.Remove(this.lvSamplingGroupMeigara.Items[x + 1]);
                    this.lvSamplingGroupMeigara.Items[x - 1].Selected = true;
                }
            }

            // Gives the list back the focus, so the Delete key acts on it right away.
            this.lvSamplingGroupMeigara.Focus();
        }

        /// <summary>
        /// ▽
        /// </summary>
        private void btnArrowDown_Click(object sender, EventArgs e)
        {
            // Starts at the second-to-last row because the last row cannot move down, and runs
            // backwards. The clone goes in at x+2, after the next row, and the original at x is
            // then removed, so the clone ends up at x+1. For A,B,C with A selected this gives
            // A,B,A',C and then B,A',C.
            for (int x = this.lvSamplingGroupMeigara.Items.Count - 2; x >= 0; x--)
            {
                if (this.lvSamplingGroupMeigara.Items[x].Selected)
                {
                    this.lvSamplingGroupMeigara.Items.Insert(x + 2, (ListViewItem)this.lvSamplingGroupMeigara.Items[x].Clone());
                    this.lvSamplingGroupMeigara.Items.Remove(this.lvSamplingGroupMeigara.Items[x]);
                    this.lvSamplingGroupMeigara.Items[x + 1].Selected = true;
                }
            }

            this.lvSamplingGroupMeigara.Focus();
        }
        #endregion

        #region ------ サンプリンググループ銘柄管理 ------

        /// <summary>
        /// btnSave_Click
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs a group code, which comes from the selected combo row.
            if (this.cmbSamplingGroup.SelectedIndex < 0)
            {
                MessageBox.Show("ポートフォリオ名を選択してください", "Error");
                return;
            }

            string sSamplingGroup
                = ((DataSet)this.cmbSamplingGroup.Tag).Tables[0].Rows[this.cmbSamplingGroup.SelectedIndex][0].ToString();

            //前データ消去
            CSVValue[] values = new CSVValue[1];
            values[0] = new CSVValue();
            // Keys column 0 of tGroupLink.csv to the group code. The delete runs before the add so
            // that the list as it now stands is written for this group.
            values[0].AddKey(0, sSamplingGroup);

            m_db.CSVDelete(values, "tGroupLink.csv");

            //データ挿入
            values = new CSVValue[this.lvSamplingGroupMeigara.Items.Count];
            for (int i = 0; i < this.lvSamplingGroupMeigara.Items.Count; i++)
            {
                values[i] = new CSVValue();
                // Row layout: the quoted group code, the market code looked up by name, the code
                // text from the list, and the row index as sort_no (the third row gets "2"). An
                // empty list produces a zero-length array.
                values[i].Values = new string[] {
                                                    "\"" + sSamplingGroup + "\"",
                                                    GetMarketCode(this.lvSamplingGroupMeigara.Items[i].SubItems[0].Text),
                                                    this.lvSamplingGroupMeigara.Items[i].SubItems[1].Text,
                                                    i.ToString() };
            }
            m_db.CSVAdd(values, "tGroupLink.csv");

            MessageBox.Show("保存しました。", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // With no mode, the form only closes, and list edits that were not saved are not
            // written anywhere.
            if (m_sMode != "")
            {
                if (this.lvSamplingGroupMeigara.SelectedItems.Count > 0)
                {
                    int cnt = 0;
                    // foreach gives no index, so cnt fills the array in the order of
                    // SelectedItems.
                    MEIGARA[] meigara = new MEIGARA[this.lvSamplingGroupMeigara.SelectedItems.Count];

                    foreach (ListViewItem item in this.lvSamplingGroupMeigara.SelectedItems)
                    {
                        meigara[cnt] = new MEIGARA();
                        meigara[cnt].code = item.SubItems[1].Text;
                        meigara[cnt].name = item.SubItems[2].Text;
                        meigara[cnt].market_name = item.SubItems[0].Text;
                        meigara[cnt].market_code = GetMarketCode(item.SubItems[0].Text);

                        cnt++;
                    }

                    // Passes the selected stocks together with the group name shown in the combo.
                    AppStart.SetParam(new object[] { meigara, this.cmbSamplingGroup.Text });
                }
                else
                {
                    // With nothing selected, every row in the group list is passed, in list order.
                    MEIGARA[] meigara = new MEIGARA[this.lvSamplingGroupMeigara.Items.Count];

                    for (int i = 0; i < this.lvSamplingGroupMeigara.Items.Count; i++)
                    {
                        meigara[i] = new MEIGARA();
                        meigara[i].code = this.lvSamplingGroupMeigara.Items[i].SubItems[1].Text;
                        meigara[i].name = this.lvSamplingGroupMeigara.Items[i].SubItems[2].Text;
                        meigara[i].market_name = this.lvSamplingGroupMeigara.Items[i].SubItems[0].Text;
                        meigara[i].market_code = GetMarketCode(this.lvSamplingGroupMeigara.Items[i].SubItems[0].Text);
                    }

                    AppStart.SetParam(new object[] { meigara, this.cmbSamplingGroup.Text });
                }

            }

            this.Close();
        }

        /// <summary>
        /// Finds a market code by scanning the market rows in file order. It returns the code of
        /// the first row whose name appears anywhere inside the given text, so when one market name
        /// contains another, the row order decides which one wins. It returns "0" when no row
        /// matches.
        /// </summary>
        private string GetMarketCode(string sMarketName)
        {
            string sRet = "0";
            DataSet ds = (DataSet)cmbMarket.Tag;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (sMarketName.IndexOf((string)ds.Tables[0].Rows[i][1]) >= 0)
                {
                    sRet = ds.Tables[0].Rows[i][0].ToString();
                    break;
                }
            }

            return sRet;
        }

        #endregion
    }
}
