/*
 * The main menu, kept as one cached instance by GetInstance. The constructor stacks one button per
 * screen; each click runs its handler inside a try/catch that logs the exception and shows
 * frmErrorMsg. LoadData then fills the credit, business and financial data sets from
 * Const.PATH_DAT, leaving each field null when its CSV file is absent, so readers of these public
 * fields must check for null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Common;
using KabuBrowser.BusinessEntities;
using KabuBrowser.Popup;

namespace KabuBrowser
{
    /// <summary>
    /// メインメニュー
    /// </summary>
    public class frmMenu : Form
    {
        private static frmMenu m_this;

        /// <summary>信用売買残 (credit.csv が無ければ null)</summary>
        public CreditDataSet m_dsCredit;
        /// <summary>業績 (business.csv が無ければ null)</summary>
        public BusinessDataSet m_dsBusiness;
        /// <summary>指標 (financial.csv が無ければ null)</summary>
        public FinancialDataSet m_dsFinancial;

        /// <summary>
        /// メニューは一つだけ
        /// </summary>
        public static frmMenu GetInstance()
        {
            // Created on the first call; later calls return the same form.
            if (m_this == null) { m_this = new frmMenu(); }
            return m_this;
        }

        public frmMenu()
        {
            Text = "株チャート";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Font = new Font("ＭＳ ゴシック", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            ClientSize = new Size(184, 192);

            AddButton("ローソク足", delegate
            {
                // Shown modelessly and not disposed here; PostShow is called only after Show.
                frmStockGraph0 frm = new frmStockGraph0();
                frm.Show();
                frm.PostShow();
            });
            // Modal with the menu as owner; the using block disposes the dialog when it closes.
            AddButton("ポートフォリオ登録", delegate { using (Form frm = new frmSamplingGroupLinkEntry()) { frm.ShowDialog(this); } });
            AddButton("売買履歴", delegate { frmHistory.GetInstance().Show(); });
            AddButton("データ取得", delegate { using (Form frm = new frmDownload()) { frm.ShowDialog(this); } });
            AddButton("ユーザ登録", delegate { using (Form frm = new frmInputID()) { frm.ShowDialog(this); } });

            // Runs inside the constructor, so errors while reading the CSV files are not caught by
            // the button wrapper.
            LoadData();
        }

        /// <summary>
        /// 画面を開くボタンを加える。開けなければ理由を表示する
        /// </summary>
        private void AddButton(string sText, EventHandler handler)
        {
            Button btn = new Button();
            btn.Text = sText;
            // The top edge comes from Controls.Count before the button is added: 12, 48, 84, 120
            // and 156. The fifth button ends at 186, inside the 192-high client area. Any other
            // control added earlier would shift the buttons down.
            btn.Bounds = new Rectangle(12, 12 + Controls.Count * 36, 160, 30);
            btn.Click += delegate(object sender, EventArgs e)
            {
                try
                {
                    handler(sender, e);
                }
                catch (Exception ex)
                {
                    // The caught exception is logged, then shown with a place such as "frmMenu
                    // ローソク足".
                    Logger.Error(ex);
                    frmErrorMsg.Show(ex, this.GetType().Name + " " + sText);
                }
            };
            Controls.Add(btn);
        }

        /// <summary>
        /// 信用・業績・指標のデータを読み込む
        /// </summary>
        private void LoadData()
        {
            // When none of the three files exists, the method returns before creating CSVAccess.
            if (!File.Exists(Const.PATH_DAT + "\\credit.csv")
                && !File.Exists(Const.PATH_DAT + "\\business.csv")
                && !File.Exists(Const.PATH_DAT + "\\financial.csv"))
            {
                return;
            }
            // One CSVAccess serves all three queries.
            CSVAccess db = new CSVAccess(Const.PATH_DAT);
            if (File.Exists(Const.PATH_DAT + "\\credit.csv"))
            {
                m_dsCredit = new CreditDataSet();
                db.ExecuteQuery("SELECT * FROM credit.csv", m_dsCredit);
            }
            if (File.Exists(Const.PATH_DAT + "\\business.csv"))
            {
                m_dsBusiness = new BusinessDataSet();
                db.ExecuteQuery("SELECT * FROM business.csv", m_dsBusiness);
            }
            if (File.Exists(Const.PATH_DAT + "\\financial.csv"))
            {
                m_dsFinancial = new FinancialDataSet();
                db.ExecuteQuery("SELECT * FROM financial.csv", m_dsFinancial);
            }
        }
    }
}
