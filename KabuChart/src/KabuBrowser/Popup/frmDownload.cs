/*
 * Shows a dialog for choosing which data to fetch and for editing two text settings. The
 * constructor loads the check boxes and text boxes from profile settings, and the save button
 * writes them back. The download button, or DownloadAction with a null sender, builds a list of
 * server URL and local path pairs from the checked boxes, deletes all local targets, downloads the
 * list in one call, then unpacks each file that arrived and deletes the packed file. Business data
 * is fetched afterwards on its own path, through a compressed temporary file whose extracted CSV
 * files are copied into the data folder.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using Common;

namespace KabuBrowser.Popup
{
    /// <summary>
    /// データ取得画面
    /// </summary>
    public partial class frmDownload : Form
    {
        /// <summary>
        /// CSVADMIN
        /// </summary>
        private CSVAccess m_db = null;

        #region 画面表示

        public frmDownload()
        {
            // Must run first, because Initialize below sets the Checked and Text values of
            // controls that are created here.
            InitializeComponent();

            // 基本レイアウトの初期化
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            // 基本レイアウトの初期化
            Common.PGCommon.FormInit(this);

            // パラメータを取得
            Initialize();
        }

        /// <summary>
        /// パラメータを取得する
        /// </summary>
        /// 
        private void Initialize()
        {
            //-----------------------------------------------------------------
            // CSVを作成する
            //-----------------------------------------------------------------
            m_db = new CSVAccess(Const.PATH_SYS);

            // Any stored value other than 0 checks the box, so 1, 2 or -1 all give true; a missing
            // key falls back to 0 and leaves the box unchecked.
            chkChartDay0.Checked = (API.GetPrivateProfileInt("User", "chkChart00", 0) == 0 ? false : true);
            chkChartDay1.Checked = (API.GetPrivateProfileInt("User", "chkChart01", 0) == 0 ? false : true);
            chkChartDay2.Checked = (API.GetPrivateProfileInt("User", "chkChart02", 0) == 0 ? false : true);
            chkChartWeek0.Checked = (API.GetPrivateProfileInt("User", "chkChart10", 0) == 0 ? false : true);
            chkChartWeek1.Checked = (API.GetPrivateProfileInt("User", "chkChart11", 0) == 0 ? false : true);
            chkChartWeek2.Checked = (API.GetPrivateProfileInt("User", "chkChart12", 0) == 0 ? false : true);
            chkBusiness.Checked = (API.GetPrivateProfileInt("User", "chkBusiness", 0) == 0 ? false : true);
            chkDekidaka.Checked = (API.GetPrivateProfileInt("User", "chkDekidaka", 0) == 0 ? false : true);
            chkCompanyInfo.Checked = (API.GetPrivateProfileInt("User", "chkCompanyInfo", 0) == 0 ? false : true);
            chkProxy.Checked = (API.GetPrivateProfileInt("User", "chkProxy", 0) == 0 ? false : true);
            txtCompanyInfoPath.Text = API.GetPrivateProfileString("System", "CompanyInfo.Path", "");
            // The loaded text is kept in Tag so that btnSave_Click can tell whether the user
            // changed it.
            txtCompanyInfoPath.Tag = txtCompanyInfoPath.Text;
            txtLinkUrl.Text = API.GetPrivateProfileString("System", "MarketLink", "");
            // txtLinkUrl follows the same pattern: its loaded value in Tag is the baseline that
            // save compares against.
            txtLinkUrl.Tag = txtLinkUrl.Text;
        }

        /// <summary>
        /// Writes every check box as "1" or "0" under section "User", the same keys that Initialize
        /// reads, so a saved dialog reopens with the same state.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            API.WritePrivateProfileString("User", "chkChart00", chkChartDay0.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkChart01", chkChartDay1.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkChart02", chkChartDay2.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkChart10", chkChartWeek0.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkChart11", chkChartWeek1.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkChart12", chkChartWeek2.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkBusiness", chkBusiness.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkDekidaka", chkDekidaka.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkCompanyInfo", chkCompanyInfo.Checked ? "1" : "0");
            API.WritePrivateProfileString("User", "chkProxy", chkProxy.Checked ? "1" : "0");
            // Writes only a non-empty value that differs from the one loaded at startup. An
            // emptied box leaves the stored value unchanged. Tag is not updated, so saving twice
            // after one edit writes the value twice.
            if (txtCompanyInfoPath.Text != "" && (String)txtCompanyInfoPath.Tag != txtCompanyInfoPath.Text)
            {
                API.WritePrivateProfileString("System", "CompanyInfo.Path", txtCompanyInfoPath.Text);
            }
            if (txtLinkUrl.Text != "" && (String)txtLinkUrl.Tag != txtLinkUrl.Text)
            {
                API.WritePrivateProfileString("System", "MarketLink", txtLinkUrl.Text);
            }
            // The confirmation appears after every save, even when neither text value needed
            // writing.
            MessageBox.Show("保存しました");
        }

        #endregion
        #region データダウンロード

        /// <summary>
        /// Runs as a button handler, or is called directly by DownloadAction with sender null; the
        /// catch block uses that null to choose between showing the error and rethrowing it.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                //-----------------------------------------------------------------
                // データ取得指定に従ってデータを取得する
                //-----------------------------------------------------------------
                ArrayList al = new ArrayList();
                // Each checked day chart adds its chart file and, if chkDekidaka is also checked,
                // its matching deki file. With only chkChartDay1 and chkDekidaka checked, al holds
                // stkday1.bin and deki1.bin (Count 2). Checking chkDekidaka with no day chart adds
                // nothing.
                if (chkChartDay0.Checked)
                {
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/stkday0.bin", Const.PATH_STOCK_DAY + "\\stkday0.bin"));
                    if (chkDekidaka.Checked)
                        al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/deki0.bin", Const.PATH_DEKIDAKA + "\\deki0.bin"));
                }
                if (chkChartDay1.Checked)
                {
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/stkday1.bin", Const.PATH_STOCK_DAY + "\\stkday1.bin"));
                    if (chkDekidaka.Checked)
                        al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/deki1.bin", Const.PATH_DEKIDAKA + "\\deki1.bin"));
                }
                if (chkChartDay2.Checked)
                {
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/stkday2.bin", Const.PATH_STOCK_DAY + "\\stkday2.bin"));
                    if (chkDekidaka.Checked)
                        al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/deki2.bin", Const.PATH_DEKIDAKA + "\\deki2.bin"));
                }
                // Week charts and the chkCompanyInfo file have no paired file; each adds one
                // entry.
                if (chkChartWeek0.Checked)
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/stkweek0.bin", Const.PATH_STOCK_WEEK + "\\stkweek0.bin"));
                if (chkChartWeek1.Checked)
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/stkweek1.bin", Const.PATH_STOCK_WEEK + "\\stkweek1.bin"));
                if (chkChartWeek2.Checked)
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/stkweek2.bin", Const.PATH_STOCK_WEEK + "\\stkweek2.bin"));
                if (chkCompanyInfo.Checked)
                    al.Add(new DownloadInfo(Const.URL_SERVER_DAT + "/dat/shikiho.bin", Const.PATH_SHIKIHO + "\\shikiho.bin"));

                // With nothing selected for the list, no file is deleted or downloaded, but
                // chkBusiness below is still honoured.
                if (al.Count > 0)
                {
                    // All ten local targets are deleted, even those not selected in this run. This
                    // way the File.Exists checks after the download only find files that this
                    // download produced, never leftovers from an earlier run.
                    File.Delete(Const.PATH_STOCK_DAY + "\\stkday0.bin");
                    File.Delete(Const.PATH_STOCK_DAY + "\\stkday1.bin");
                    File.Delete(Const.PATH_STOCK_DAY + "\\stkday2.bin");
                    File.Delete(Const.PATH_STOCK_WEEK + "\\stkweek0.bin");
                    File.Delete(Const.PATH_STOCK_WEEK + "\\stkweek1.bin");
                    File.Delete(Const.PATH_STOCK_WEEK + "\\stkweek2.bin");
                    File.Delete(Const.PATH_DEKIDAKA + "\\deki0.bin");
                    File.Delete(Const.PATH_DEKIDAKA + "\\deki1.bin");
                    File.Delete(Const.PATH_DEKIDAKA + "\\deki2.bin");
                    File.Delete(Const.PATH_SHIKIHO + "\\shikiho.bin");

                    // Copies the untyped ArrayList into the typed DownloadInfo array that
                    // WebAccess.Download takes.
                    DownloadInfo[] di = new DownloadInfo[al.Count];
                    for (int i = 0; i < al.Count; i++)
                    {
                        di[i] = (DownloadInfo)al[i];
                    }

                    WebAccess.Download(di);

                    al = null; di = null;

                    // Each selected file that exists after the download is passed to
                    // FileDecomposition and then deleted; a file that did not arrive is skipped
                    // without an error. The deki file is checked under its day chart, and after
                    // the earlier delete it can only exist if chkDekidaka added it.
                    if (chkChartDay0.Checked)
                    {
                        if (File.Exists(Const.PATH_STOCK_DAY + "\\stkday0.bin"))
                        {
                            BinaryOperation.FileDecomposition(Const.PATH_STOCK_DAY + "\\stkday0.bin", false);
                            File.Delete(Const.PATH_STOCK_DAY + "\\stkday0.bin");
                        }
                        if (File.Exists(Const.PATH_DEKIDAKA + "\\deki0.bin"))
                        {
                            BinaryOperation.FileDecomposition(Const.PATH_DEKIDAKA + "\\deki0.bin", false);
                            File.Delete(Const.PATH_DEKIDAKA + "\\deki0.bin");
                        }
                    }
                    if (chkChartDay1.Checked)
                    {
                        if (File.Exists(Const.PATH_STOCK_DAY + "\\stkday1.bin"))
                        {
                            BinaryOperation.FileDecomposition(Const.PATH_STOCK_DAY + "\\stkday1.bin", false);
                            File.Delete(Const.PATH_STOCK_DAY + "\\stkday1.bin");
                        }
                        if (File.Exists(Const.PATH_DEKIDAKA + "\\deki1.bin"))
                        {
                            BinaryOperation.FileDecomposition(Const.PATH_DEKIDAKA + "\\deki1.bin", false);
                            File.Delete(Const.PATH_DEKIDAKA + "\\deki1.bin");
                        }
                    }
                    if (chkChartDay2.Checked)
                    {
                        if (File.Exists(Const.PATH_STOCK_DAY + "\\stkday2.bin"))
                        {
                            BinaryOperation.FileDecomposition(Const.PATH_STOCK_DAY + "\\stkday2.bin", false);
                            File.Delete(Const.PATH_STOCK_DAY + "\\stkday2.bin");
                        }
                        if (File.Exists(Const.PATH_DEKIDAKA + "\\deki2.bin"))
                        {
                            BinaryOperation.FileDecomposition(Const.PATH_DEKIDAKA + "\\deki2.bin", false);
                            File.Delete(Const.PATH_DEKIDAKA + "\\deki2.bin");
                        }
                    }
                    // Week charts and the chkCompanyInfo file are unpacked the same way, with the
                    // check box and the existence test combined into one condition.
                    if (chkChartWeek0.Checked && File.Exists(Const.PATH_STOCK_WEEK + "\\stkweek0.bin"))
                    {
                        BinaryOperation.FileDecomposition(Const.PATH_STOCK_WEEK + "\\stkweek0.bin", false);
                        File.Delete(Const.PATH_STOCK_WEEK + "\\stkweek0.bin");
                    }
                    if (chkChartWeek1.Checked && File.Exists(Const.PATH_STOCK_WEEK + "\\stkweek1.bin"))
                    {
                        BinaryOperation.FileDecomposition(Const.PATH_STOCK_WEEK + "\\stkweek1.bin", false);
                        File.Delete(Const.PATH_STOCK_WEEK + "\\stkweek1.bin");
                    }
                    if (chkChartWeek2.Checked && File.Exists(Const.PATH_STOCK_WEEK + "\\stkweek2.bin"))
                    {
                        BinaryOperation.FileDecomposition(Const.PATH_STOCK_WEEK + "\\stkweek2.bin", false);
                        File.Delete(Const.PATH_STOCK_WEEK + "\\stkweek2.bin");
                    }
                    if (chkCompanyInfo.Checked && File.Exists(Const.PATH_SHIKIHO + "\\shikiho.bin"))
                    {
                        BinaryOperation.FileDecomposition(Const.PATH_SHIKIHO + "\\shikiho.bin", false);
                        File.Delete(Const.PATH_SHIKIHO + "\\shikiho.bin");
                    }
                }
                // Business data does not depend on al. If an earlier step throws, this step is
                // skipped, because control goes straight to the catch block.
                if (chkBusiness.Checked)
                {
                    DownLoadBusiness();
                }
            }
            catch (Exception ex)
            {
                // Any failure during download or unpacking is logged and shown here; called from
                // DownloadAction (no sender), it is rethrown for that to show and report.
                // Files already unpacked before the failure stay in place.
                Logger.Error(String.Format("{0}.btnDownload_Click() {1}", this.GetType().Name, ex.Message), ex);
                // A rethrow keeps the original stack trace for DownloadAction, which shows its own
                // error dialog.
                if (sender == null) throw;
                frmErrorMsg.Show(ex, String.Format("{0}.btnDownload_Click()", this.GetType().Name));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Any settings not saved with the save button are discarded.
            this.Close();
        }

        /// <summary>
        /// ダウンロード
        /// </summary>
        public bool DownloadAction()
        {
            // A failure inside the click handler is rethrown to here, shown, and returns false.
            try
            {
                //-----------------------------------------------------------------
                // データ取得をクリックした動作をさせる
                //-----------------------------------------------------------------
                btnDownload_Click(null, null);

                // True means no exception was thrown; it is also returned when no box was checked
                // and nothing was fetched.
                return true;
            }
            catch (Exception ex)
            {
                frmErrorMsg.Show(ex, this.GetType().Name + ".DownloadAction()");
                return false;
            }
        }

        #endregion

        #region 株価チャート
        private void GetStockChart(string sType)
        {
        }
        #endregion
        #region 業績、指標、信用売買残
        /// <summary>
        /// The temporary files are deleted first, so the existence check after the download
        /// reflects only this run.
        /// </summary>
        private void DownLoadBusiness()
        {
            File.Delete(Const.PATH_TEMP + "\\business.bin.gz");
            File.Delete(Const.PATH_TEMP + "\\business.bin");

            WebAccess.Download(Const.URL_SERVER_DAT + "/dat/business.bin.gz", Const.PATH_TEMP + "\\business.bin.gz");
            // After CreateUnCompress, FileDecomposition reads business.bin at the same temporary
            // path. The three CSV files must then be present in PATH_TEMP, or File.Copy throws and
            // the exception reaches the catch block in btnDownload_Click.
            if (File.Exists(Const.PATH_TEMP + "\\business.bin.gz"))
            {
                BinaryOperation.CreateUnCompress(Const.PATH_TEMP + "\\business.bin.gz");
                BinaryOperation.FileDecomposition(Const.PATH_TEMP + "\\business.bin", false);
                // Copying with overwrite set to true replaces the previous data files; the
                // temporary copies are removed afterwards.
                File.Copy(Const.PATH_TEMP + "\\business.csv", Const.PATH_DAT + "\\business.csv", true);
                File.Copy(Const.PATH_TEMP + "\\credit.csv", Const.PATH_DAT + "\\credit.csv", true);
                File.Copy(Const.PATH_TEMP + "\\financial.csv", Const.PATH_DAT + "\\financial.csv", true);
                File.Delete(Const.PATH_TEMP + "\\business.csv");
                File.Delete(Const.PATH_TEMP + "\\credit.csv");
                File.Delete(Const.PATH_TEMP + "\\financial.csv");
                File.Delete(Const.PATH_TEMP + "\\business.bin.gz");
                File.Delete(Const.PATH_TEMP + "\\business.bin");
            }
        }
        #endregion

        #region 出来高
        /// <summary>
        /// Follows the same steps as DownLoadBusiness: it clears the temporary files, downloads
        /// deki.bin.gz, uncompresses it, unpacks it, and copies dekidaka.csv into PATH_DAT with
        /// overwrite.
        /// </summary>
        private void DownLoadDekidaka()
        {
            File.Delete(Const.PATH_TEMP + "\\deki.bin.gz");
            File.Delete(Const.PATH_TEMP + "\\deki.bin");

            WebAccess.Download(Const.URL_SERVER_DAT + "/dat/deki.bin.gz", Const.PATH_TEMP + "\\deki.bin.gz");
            if (File.Exists(Const.PATH_TEMP + "\\deki.bin.gz"))
            {
                BinaryOperation.CreateUnCompress(Const.PATH_TEMP + "\\deki.bin.gz");
                BinaryOperation.FileDecomposition(Const.PATH_TEMP + "\\deki.bin", false);
                File.Copy(Const.PATH_TEMP + "\\dekidaka.csv", Const.PATH_DAT + "\\dekidaka.csv", true);
                File.Delete(Const.PATH_TEMP + "\\dekidaka.csv");
                File.Delete(Const.PATH_TEMP + "\\deki.bin.gz");
                File.Delete(Const.PATH_TEMP + "\\deki.bin");
            }
        }
        #endregion
        #region 会社情報
        private void GetSikiho()
        {
        }

        /// <summary>
        /// sParameter is appended after "?", so it must already be a query string. The temporary
        /// shikiho directory is removed before the download, so only files from this download get
        /// copied.
        /// </summary>
        private void DownloadSikiho(string sUrl, string sParameter)
        {
            File.Delete(Const.PATH_TEMP + "\\shikiho.bin.gz");
            File.Delete(Const.PATH_TEMP + "\\shikiho.bin");
            if (Directory.Exists(Const.PATH_TEMP + "\\shikiho"))
            {
                Directory.Delete(Const.PATH_TEMP + "\\shikiho", true);
            }

            // ダウンロード
            if (WebAccess.Download(sUrl + "?" + sParameter, Const.PATH_TEMP + "\\shikiho.bin.gz"))
            {
                // Unpacking and copying happen only when the uncompress step reports success. The
                // temporary archive files are deleted below in either case.
                if (BinaryOperation.CreateUnCompress(Const.PATH_TEMP + "\\shikiho.bin.gz"))
                {
                    BinaryOperation.FileDecomposition(Const.PATH_TEMP + "\\shikiho.bin");

                    // Every file left in the temporary shikiho directory is moved into
                    // PATH_SHIKIHO, keeping its file name.
                    string[] sFiles = Directory.GetFiles(Const.PATH_TEMP + "\\shikiho");
                    for (int i = 0; i < sFiles.Length; i++)
                    {
                        // This File.Copy overload does not overwrite, so a file of the same name
                        // already in PATH_SHIKIHO makes it throw, and the files after it stay in
                        // the temporary directory.
                        File.Copy(sFiles[i], Const.PATH_SHIKIHO + @"\" + Path.GetFileName(sFiles[i]));
                        File.Delete(sFiles[i]);
                    }
                }
                // Cleanup runs only when the download call returned true. After a failed download,
                // the temporary paths stay as they were cleared above.
                File.Delete(Const.PATH_TEMP + "\\shikiho.bin.gz");
                File.Delete(Const.PATH_TEMP + "\\shikiho.bin");
                if (Directory.Exists(Const.PATH_TEMP + "\\shikiho"))
                {
                    Directory.Delete(Const.PATH_TEMP + "\\shikiho", true);
                }
            }
        }
        #endregion
        #region 銘柄マスタ
        /// <summary>
        /// Opens the master editor as a modal dialog owned by this form. It returns only after the
        /// editor is closed.
        /// </summary>
        private void btnMeigaraMasterMod_Click(object sender, EventArgs e)
        {
            frmMeigaraMaster Popup = new frmMeigaraMaster();
            Popup.ShowDialog(this);
            // ShowDialog does not dispose the form when it closes, so the editor's resources are
            // released here.
            Popup.Dispose();
        }
        #endregion
    }
}
