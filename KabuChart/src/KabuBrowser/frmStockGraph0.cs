using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web;

using Common;
using KabuBrowser.BusinessEntities;

namespace KabuBrowser
{
    /// <summary>
    /// ローソク足
    /// </summary>
    public partial class frmStockGraph0 : Form
    {
        private int VIEW_HEIGHT = 192;
        private int VIEW_SPACE_H = 197;
        private int VIEW_WIDTH = 420;
        private int VIEW_SPACE_W = 423;

        private int VIEW_DEALINGS_OFFSET_H = 18;

        private int LISTVIEW_WIDTH_CREDIT = 255;
        private int LISTVIEW_WIDTH_BUSINESS = 325;
        private int LISTVIEW_WIDTH_FINANCIAL = 465;

        private CSVAccess m_db;

        private int m_iPageNo;      // 表示するページ番号
        private MEIGARA[] m_Meigaras;       // 表示対象銘柄情報配列

        private PictureBox[] m_picViews;    // 株価チャート描画領域
        private CreditDataSet m_dsCredit;
        private BusinessDataSet m_dsBusiness;
        private FinancialDataSet m_dsFinancial;
        private ToolTip toolTip1;
        private int m_iClickPicIdx;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmStockGraph0()
        {
            InitializeComponent();
            // KeyDownイベント処理を行う際に必要
            this.KeyPreview = true;
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this.UpdateStyles();
        }

        /// <summary>
        /// 初期表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmStockGraph0_Load(object sender, EventArgs e)
        {
            if (!Const.IsMembar)
            {
                SetTryMode();
            }

            Initialize();
        }

        private void SetTryMode()
        {
            this.Width = 1024;
            webBrowser1.Visible = true;
            webBrowser1.Width = this.Width - 15;
            webBrowser1.Height = VIEW_HEIGHT;

            this.Height = webBrowser1.Top + webBrowser1.Height + VIEW_SPACE_H * 2 + 35;
            pageControl1.Top = webBrowser1.Top + webBrowser1.Height + 30;

            this.FormBorderStyle = FormBorderStyle.FixedSingle;//サイズ変更とかさせない

            string url = API.GetPrivateProfileString("System", "TryUrl", "");
            url += "?ip=" + Function.GetIPAddress().Replace(".", "");
            webBrowser1.Url = new Uri(url);
#if !DEBUG
            timer1.Interval = 120000;
            timer1.Enabled = true;
#endif

        }

        /// <summary>
        /// 初期化（一度だけ行う）
        /// </summary>
        private void Initialize()
        {
            PGCommon.FormInit(this);

            m_db = new CSVAccess(Const.PATH_SYS);

            CreatePictureBox();

            // メニュー画面から、各データセットを取得する
            m_dsCredit = frmMenu.GetInstance().m_dsCredit;
            m_dsBusiness = frmMenu.GetInstance().m_dsBusiness;
            m_dsFinancial = frmMenu.GetInstance().m_dsFinancial;

            picDealings.Visible = false;
            picDealings.Width = VIEW_WIDTH;
            picDealings.Height = VIEW_HEIGHT - VIEW_DEALINGS_OFFSET_H;
        }

        private void PreShow()
        {
        }

        /// <summary>
        /// 画面描画
        /// </summary>
        /// <returns></returns>
        public void PostShow()
        {
            Popup.frmSamplingGroupLinkEntry frm = new Popup.frmSamplingGroupLinkEntry("chart");
            frm.ShowDialog();
            frm.Dispose();

            object[] param = AppStart.GetParam();
            if (param == null)
            {
                this.Dispose(true);
                return;
            }
            m_Meigaras = (MEIGARA[])param[0];
            if (param.Length >= 2)
            {
                this.Text = "ローソク足 : " + ((string)param[1]);
            }

            pageControl1.PageValue = 1;
            pageControl1.PageMax = GetPageNoMax() + 1;
            m_iPageNo = pageControl1.PageValue - 1;

            FormRefresh(true);
        }

        /// <summary>
        /// ピクチャボックス作成
        /// </summary>
        private void CreatePictureBox()
        {
            VIEW_WIDTH = 506;
            VIEW_SPACE_W = VIEW_WIDTH + 3;
            VIEW_HEIGHT = 178;
            VIEW_SPACE_H = VIEW_HEIGHT + 5;

            int TOP = 0;
            if (webBrowser1.Visible)
            {
                TOP = webBrowser1.Top + webBrowser1.Height + 10;
            }
            
            int gx = this.Width / VIEW_SPACE_W;
            int gy = (this.Height - TOP) / VIEW_SPACE_H;
            int gridnum = gx * gy;

            if (m_picViews != null)
            {
                for (int i = 0; i < m_picViews.Length; i++)
                {
                    this.Controls.Remove(m_picViews[i]);
                }
                m_picViews = null;
            }

            m_picViews = new PictureBox[gridnum];

            for (int y = 0; y < gy; y++)
            {
                for (int x = 0; x < gx; x++)
                {
                    int no = gx * y + x;
                    m_picViews[no] = new PictureBox();
                    m_picViews[no].BackColor = System.Drawing.SystemColors.Window;
                    m_picViews[no].Location = new System.Drawing.Point(x * VIEW_SPACE_W, VIEW_SPACE_H * (y) + TOP);
                    m_picViews[no].Name = "picView" + no.ToString();
                    m_picViews[no].Size = new System.Drawing.Size(VIEW_WIDTH, VIEW_HEIGHT);
                    m_picViews[no].TabIndex = 0;
                    m_picViews[no].TabStop = false;
                    toolTip1.SetToolTip(m_picViews[no], "コメントを表示します");

                    m_picViews[no].MouseMove += picView_MouseMove;
                    m_picViews[no].MouseDown += picViews_MouseDown;
                    m_picViews[no].MouseEnter += picViews_MouseEnter;
                    m_picViews[no].MouseLeave += picViews_MouseLeave;
                    m_picViews[no].Tag = no;
                    m_picViews[no].SizeMode = PictureBoxSizeMode.AutoSize;

                    this.Controls.Add(m_picViews[no]);

                    LabelEx label = new LabelEx();
                    label.Size = new Size(300, 25);
                    label.Location = new Point(100, 2);
                    label.Name = "lblItem";
                    label.Font = new Font("ＭＳ ゴシック", 11);

                    m_picViews[no].Controls.Add(label);
                }
            }
        }

        /// <summary>
        /// チャート表示
        /// </summary>
        private void FormRefresh(bool bMode)
        {
            int no = this.m_iPageNo * m_picViews.Length;

            string path = Const.PATH_STOCK_DAY;

            if (pageControl1.Graphtype == OCX.PageControl.GraphType.daily)
            {
                //日足
                path = Const.PATH_STOCK_DAY;
            }
            else if (pageControl1.Graphtype == OCX.PageControl.GraphType.weekly)
            {
                //週足
                path = Const.PATH_STOCK_WEEK;
            }
            else if (pageControl1.Graphtype == OCX.PageControl.GraphType.monthly)
            {
                //月足
                path = Const.PATH_STOCK_MONTH;
            }
            else
            {
                path = Const.PATH_STOCK_DAY;
            }

            for (int i = 0; i < m_picViews.Length; i++)
            {
                if (no >= m_Meigaras.Length)
                {
                    m_picViews[i].Image = null;
                }
                else
                {
                    try
                    {
                        m_picViews[i].Image = Image.FromFile((path + @"\" + m_Meigaras[no].code + Const.ChartExtension).Replace('\\', Path.DirectorySeparatorChar));
                    }
                    catch (Exception)
                    {
                        m_picViews[i].Image = null;
                    }
                }
                no++;
            }
            AddMeigaraInfo();
        }

        /// <summary>
        /// フォームリサイズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmStockGraph0_Resize(object sender, EventArgs e)
        {
            int gx = this.Width / VIEW_SPACE_W;               // 横グリッド数
            int gy = this.Height / VIEW_SPACE_H;               // 縦グリッド数
            int gridnum = gx * gy;

            if (gridnum <= 0 || m_picViews == null || m_Meigaras == null)
            {
                //最小化の時、銘柄を選ぶ前にくる
                return;
            }

            if (gridnum != m_picViews.Length)
            {
                for (int i = 0; i < m_picViews.Length; i++)
                {
                    this.Controls.Remove(m_picViews[i]);
                }
                CreatePictureBox();
                FormRefresh(true);
            }
        }

        /// <summary>
        /// キー入力イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmStockGraph0_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// マウス押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmStockGraph0_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenu1.Show(this, new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top - 15));

                if (sender.GetType().ToString() == "System.Windows.Forms.PictureBox")
                {
                    m_iClickPicIdx = (int)((PictureBox)sender).Tag;
                }
                else
                {
                    m_iClickPicIdx = 0;
                }
            }
        }

        /// <summary>
        /// 株価チャートクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picViews_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_iClickPicIdx = (int)((PictureBox)sender).Tag;

                if (e.Button == MouseButtons.Right)
                {
                    frmStockGraph0_MouseDown(sender, e);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    int no = this.m_iPageNo * m_picViews.Length + (int)((PictureBox)sender).Tag;
                    if (no >= m_Meigaras.Length)
                    {
                        return;
                    }

                    if (e.X > ((PictureBox)sender).Width - 100 && e.Y < 20)//コメント
                    {
                        return;
                    }
                    else if (e.X >= 120 && e.X < 150 && e.Y < 20) //株価ボタン
                    {
                        //株価
                        string url = API.GetPrivateProfileString("System", "CompanyInfo.Path", "");
                        url = url.Replace("[CODE]", m_Meigaras[no].code);
                        System.Diagnostics.Process.Start(url);
                        return;
                    }
                    else if (e.X >= 150 && e.X <= 250 && e.Y < 20) //URL
                    {
                        if (m_Meigaras[no].company_url != null)
                        {
                            System.Diagnostics.Process.Start(m_Meigaras[no].company_url);
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                Popup.frmErrorMsg.Show(ex, this.GetType().Name + ".picViews_MouseDown()");
            }
        }

        /// <summary>
        /// 株価ピクチャボックスMouseMoveイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picView_MouseMove(object sender, MouseEventArgs e)
        {
            m_iClickPicIdx = (int)((PictureBox)sender).Tag;

            int no = this.m_iPageNo * m_picViews.Length + (int)((PictureBox)sender).Tag;
            
            if (no >= m_Meigaras.Length)
            {
                toolTip1.SetToolTip((PictureBox)sender, "");
                pnlGeneral2.Visible = false;
                picDealings.Visible = false;
                return;
            }

            if (e.X >= 120 && e.X < 150 && e.Y < 20) //株価ボタン
            {
                if (m_Meigaras != null && no < m_Meigaras.Length)
                {
                    toolTip1.SetToolTip((PictureBox)sender, "株価詳細");
                }
                return;
            }
            else if (e.X >= 150 && e.X <= 250 && e.Y < 20)//業種・コメント
            {
                if (m_Meigaras != null && no < m_Meigaras.Length)
                {
                    string text = m_Meigaras[no].characteristic;
                    text += (text == "" ? "" : "\r\n") + m_Meigaras[no].note;
                    toolTip1.SetToolTip((PictureBox)sender, text);
                }
                return;
            }
            else
            {
                if (toolTip1.GetToolTip((PictureBox)sender) != "")
                {
                    toolTip1.SetToolTip((PictureBox)sender, "");
                }
            }


            if (e.X > 10 && e.X < 100 && e.Y < 20)//タイトル
            {
                if (m_Meigaras != null && no < m_Meigaras.Length)
                {
                    pnlGeneral2.Tag = (int)((PictureBox)sender).Tag;
                    if (rdoFinancial.Checked)
                    {
                        rdoFinancial_CheckedChanged(null, null);
                    }
                    else if (rdoSettlement.Checked)
                    {
                        rdoSettlement_CheckedChanged(null, null);
                    }
                    else
                    {
                        rdoCredit_CheckedChanged(null, null);
                    }
                    pnlGeneral2.Left = ((PictureBox)sender).Left + 1;
                    pnlGeneral2.Top = ((PictureBox)sender).Top + 1;
                    pnlGeneral2.Visible = true;
                }
                return;
            }
            else
            {
                pnlGeneral2.Visible = false;
            }

            if (e.X > ((PictureBox)sender).Width - 30 && e.Y > ((PictureBox)sender).Height - 20)
            {
                if (File.Exists(Const.PATH_DEKIDAKA + "\\" + m_Meigaras[no].code + Const.ChartExtension))
                {
                    picDealings.Top = ((PictureBox)sender).Top + VIEW_DEALINGS_OFFSET_H;
                    picDealings.Left = ((PictureBox)sender).Left;
                    if (picDealings.Image != null) picDealings.Image.Dispose();
                    picDealings.Image = Image.FromFile((Const.PATH_DEKIDAKA + "\\" + m_Meigaras[no].code + Const.ChartExtension).Replace('\\', Path.DirectorySeparatorChar));
                    picDealings.Visible = true;
                }
            }
            else
            {
                picDealings.Visible = false;
            }
        }

        /// <summary>
        /// 株価ピクチャボックスMouseEnterイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picViews_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 株価ピクチャボックスMouseLeaveイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picViews_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///  全面枠更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            string url = API.GetPrivateProfileString("System", "TryUrl", "");
            url += "?ip=" + Function.GetIPAddress().Replace(".", "");
            webBrowser1.Tag = url;
            webBrowser1.Navigate(url);
        }

        /// <summary>
        /// 信用売買残選択チェック変更イベント
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void rdoCredit_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (rdoCredit.Checked == false)
                {
                    return;
                }
            }
            rdoSettlement.Checked = false;
            rdoFinancial.Checked = false;

            btnTradeShowType.Visible = true;

            pnlGeneral2.Width = LISTVIEW_WIDTH_CREDIT;
            lvTrade.Width = LISTVIEW_WIDTH_CREDIT;
            if (btnTradeShowType.Text == "グラフ表示")
            {
                btnTradeShowType.Visible = true;
                picTrade.Visible = true;
            }

            int no = this.m_iPageNo * m_picViews.Length + (int)pnlGeneral2.Tag;


            lvTrade.Items.Clear();
            lvTrade.Columns.Clear();
            ColumnHeader column0 = new ColumnHeader();
            ColumnHeader column1 = new ColumnHeader();
            ColumnHeader column2 = new ColumnHeader();
            ColumnHeader column3 = new ColumnHeader();
            lvTrade.Columns.AddRange(new ColumnHeader[] {
				column0,
				column1,
				column2,
				column3});
            // 
            // column0
            // 
            column0.Text = "日付";
            column0.Width = 40;
            // 
            // column1
            // 
            column1.Text = "信用売残";
            column1.TextAlign = HorizontalAlignment.Right;
            column1.Width = 70;
            // 
            // column2
            // 
            column2.Text = "信用買残";
            column2.TextAlign = HorizontalAlignment.Right;
            column2.Width = 70;
            // 
            // column3
            // 
            column3.Text = "貸借倍率";
            column3.TextAlign = HorizontalAlignment.Right;
            column3.Width = 70;
            
            lblTradeLevel.Text = m_Meigaras[no].trading;

            CREDIT[] credit = (CREDIT[])m_Meigaras[no].Credit;
            if (credit != null)
            {
                for (int i = 0; i < credit.Length; i++)
                {
                    lvTrade.Items.Add(new ListViewItem(new string[] { credit[i].date, credit[i].sale, credit[i].buy, credit[i].rate }));
                }
            }
        }

        /// <summary>
        /// 業績選択チェック変更イベント
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void rdoSettlement_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (rdoSettlement.Checked == false)
                {
                    return;
                }
            }
            rdoCredit.Checked = false;
            rdoFinancial.Checked = false;
            btnTradeShowType.Visible=false;
            picTrade.Visible= false;

            pnlGeneral2.Width = LISTVIEW_WIDTH_BUSINESS;
            lvTrade.Width = LISTVIEW_WIDTH_BUSINESS;
            int no = this.m_iPageNo * m_picViews.Length + (int)pnlGeneral2.Tag;

            lvTrade.Items.Clear();
            lvTrade.Columns.Clear();
            ColumnHeader column0 = new ColumnHeader();
            ColumnHeader column1 = new ColumnHeader();
            ColumnHeader column2 = new ColumnHeader();
            ColumnHeader column3 = new ColumnHeader();
            ColumnHeader column4 = new ColumnHeader();
            // column0
            // 
            column0.Text = "日付";
            column0.Width = 40;
            // 
            // column1
            // 
            column1.Text = "売上";
            column1.TextAlign = HorizontalAlignment.Right;
            column1.Width = 70;
            // 
            // column2
            // 
            column2.Text = "営業利益";
            column2.TextAlign = HorizontalAlignment.Right;
            column2.Width = 70;
            // 
            // column3
            // 
            column3.Text = "経常利益";
            column3.TextAlign = HorizontalAlignment.Right;
            column3.Width = 70;
            // 
            // column4
            // 
            column4.Text = "当期利益";
            column4.TextAlign = HorizontalAlignment.Right;
            column4.Width = 70;
            // 
            lvTrade.Columns.AddRange(new ColumnHeader[] {
				column0,
				column1,
				column2,
				column3,
				column4});

            lblTradeLevel.Text = m_Meigaras[no].trading;

            if (m_Meigaras[no].Business != null)
            {
                BUSINESS[] business = (BUSINESS[])m_Meigaras[no].Business;
                {
                    for (int i = 0; i < business.Length; i++)
                    {
                        lvTrade.Items.Add(new ListViewItem(new string[] { business[i].date, business[i].sale, business[i].business_sales, business[i].profit_sales, business[i].present_sales }));
                    }
                }
            }

            // 彩度変更
            for (int i = 0; i < lvTrade.Items.Count; i++)
            {
                if (lvTrade.Items[i].Text.CompareTo(DateTime.Now.ToString("yy/MM")) > 0)
                {
                    lvTrade.Items[i].BackColor =System.Drawing.Color.LightCoral;
                }
            }
        }

        /// <summary>
        /// 指標選択チェック変更イベント
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void rdoFinancial_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (rdoFinancial.Checked == false)
                {
                    return;
                }
            }
            rdoCredit.Checked = false;
            rdoSettlement.Checked = false;
            btnTradeShowType.Visible = false;
            picTrade.Visible = false;

            pnlGeneral2.Width = LISTVIEW_WIDTH_FINANCIAL;
            lvTrade.Width = LISTVIEW_WIDTH_FINANCIAL;
            int no = this.m_iPageNo * m_picViews.Length + (int)pnlGeneral2.Tag;

            lvTrade.Items.Clear();
            lvTrade.Columns.Clear();
            ColumnHeader column0 = new ColumnHeader();
            ColumnHeader column1 = new ColumnHeader();
            ColumnHeader column2 = new ColumnHeader();
            ColumnHeader column3 = new ColumnHeader();
            ColumnHeader column4 = new ColumnHeader();
            ColumnHeader column5 = new ColumnHeader();
            ColumnHeader column6 = new ColumnHeader();
            ColumnHeader column7 = new ColumnHeader();
            ColumnHeader column8 = new ColumnHeader();
            ColumnHeader column9 = new ColumnHeader();
            // 
            // column0
            // 
            column0.Text = "日付";
            column0.Width = 40;
            // 
            // column1
            // 
            column1.Text = "総資産";
            column1.TextAlign = HorizontalAlignment.Right;
            column1.Width = 70;
            // 
            // column2
            // 
            column2.Text = "株主資本";
            column2.TextAlign = HorizontalAlignment.Right;
            column2.Width = 60;
            // 
            // column3
            // 
            column3.Text = "EPS";
            column3.TextAlign = HorizontalAlignment.Right;
            column3.Width = 50;
            // 
            // column4
            // 
            column4.Text = "PER";
            column4.TextAlign = HorizontalAlignment.Right;
            column4.Width = 45;
            // 
            // column5
            // 
            column5.Text = "DPS";
            column5.TextAlign = HorizontalAlignment.Right;
            column5.Width = 40;
            // 
            // column6
            // 
            column6.Text = "PBR";
            column6.TextAlign = HorizontalAlignment.Right;
            column6.Width = 40;
            // 
            // column7
            // 
            column7.Text = "BPS";
            column7.TextAlign = HorizontalAlignment.Right;
            column7.Width = 60;
            // 
            // column8
            // 
            column8.Text = "ROE";
            column8.TextAlign = HorizontalAlignment.Right;
            column8.Width = 45;
            // 
            // column9
            // 
            column9.Text = "ROA";
            column9.TextAlign = HorizontalAlignment.Right;
            column9.Width = 40;
            lvTrade.Columns.AddRange(new ColumnHeader[] {
				column0,
				column1,
				column2,
				column3,
				column4,
				column5,
				column6,
				column7,
				column8,
				column9});

            lblTradeLevel.Text = m_Meigaras[no].trading;

            if (m_Meigaras[no].Financial != null)
            {
                FINANCIAL[] financial = (FINANCIAL[])m_Meigaras[no].Financial;
                {
                    for (int i = 0; i < financial.Length; i++)
                    {
                        lvTrade.Items.Add(new ListViewItem(new string[] { financial[i].date, financial[i].property, financial[i].capital, financial[i].EPS, financial[i].PER, financial[i].DPS, financial[i].PBR, financial[i].BPS, financial[i].ROE, financial[i].ROA }));
                    }
                }

            }
        }
        /// <summary>
        /// 表示切り替えボタンクリックイベント
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void btnTradeShowType_Click(object sender, EventArgs e)
        {
            if (btnTradeShowType.Text == "グラフ表示")
            {
                btnTradeShowType.Text = "数値表示";
                picTrade.Visible = false;
            }
            else
            {
                btnTradeShowType.Text = "グラフ表示";
                picTrade.Visible = true;
                rdoCredit_CheckedChanged(null, null);
            }
        }

        //==========================================================
        //	信用売買残picturebox
        //==========================================================
        /// <summary>
        /// 信用売買残picturebox描画処理
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void picTrade_Paint(object sender, PaintEventArgs e)
        {
            int no = this.m_iPageNo * m_picViews.Length + (int)pnlGeneral2.Tag;
            CREDIT[] credit = (CREDIT[])m_Meigaras[no].Credit;

            if (credit == null)
            {
                return;
            }
            //ローソク足と同じように描く
            //max,minの取得
            long sale_max=0;
            long sale_min = 99999999999;
            long buy_max=0;
            long buy_min = 99999999999;
            double rate_max =-9999999999;
            double rate_min = 99999999999;
            for (int i = 0; i < credit.Length; i++)
            {
                if (Utils.IsNumbar(credit[i].sale)){
                    long sale = long.Parse(credit[i].sale.Replace(",",""));
                    if(sale>sale_max)sale_max =sale;
                    if (sale < sale_min) sale_min = sale;
                }
                if (Utils.IsNumbar(credit[i].buy))
                {
                    long buy = long.Parse(credit[i].buy.Replace(",", ""));
                    if (buy > buy_max) buy_max = buy;
                    if (buy < buy_min) buy_min = buy;
                }
                if (Utils.IsNumbar(credit[i].rate))
                {
                    double rate = double.Parse(credit[i].rate.Replace(",", ""));
                    if (rate > rate_max) rate_max = rate;
                    if (rate < rate_min) rate_min = rate;
                }
            }
            long max = buy_max > sale_max ? buy_max : sale_max;
            long min = buy_min < sale_min ? buy_min : sale_min;
            min = min - (int)(min / 10);

            max = Function.NumberMarume2(max, 1);
            min = Function.NumberMarume2(min, 0);
            
            long upper_height = picTrade.Height - 20;
            double win_one_rate = (double)(max) / upper_height;
            int WIDTH = 15;

            int bar;
            string [] split;
            Font font = new Font("ＭＳ ゴシック", 8);
            for (bar = 0; bar < credit.Length; bar++)
            {
                if ((picTrade.Width - 20 - (bar * WIDTH) < 5))
                {
                    break;
                }
                split = (credit[bar].date + "/").Split('/');    // 日付が空なら月日とも空
                e.Graphics.DrawString(split[0], font, Brushes.Black, picTrade.Width - 20 - (bar * WIDTH)-3, picTrade.Height-20);
                e.Graphics.DrawString(split[1], font, Brushes.Black, picTrade.Width - 20 - (bar * WIDTH) - 3, picTrade.Height - 20 +10);

                if (Utils.IsNumbar(credit[bar].sale))
                {
                    long sale = long.Parse(credit[bar].sale.Replace(",",""));
                    e.Graphics.FillRectangle(Brushes.Red, new Rectangle(picTrade.Width - 20 - (bar * WIDTH), picTrade.Height - 20 - (int)(sale / win_one_rate), 4, (int)(sale / win_one_rate)));
                }
                if (Utils.IsNumbar(credit[bar].buy))
                {
                    long buy = long.Parse(credit[bar].buy.Replace(",", ""));
                    e.Graphics.FillRectangle(Brushes.Blue, new Rectangle(picTrade.Width - 20 - (bar * WIDTH ) + 5, picTrade.Height - 20 - (int)(buy / win_one_rate), 4, (int)(buy / win_one_rate)));
                }
            }

            long maxvol = max / 1000;
            string vol = maxvol.ToString("#,##0");
            e.Graphics.DrawString(vol+"千", font, Brushes.Black, picTrade.Width-10-(vol.Length*6) , 0);
            vol = (max/2 / 1000).ToString("#,##0");
            e.Graphics.DrawString(vol + "千", font, Brushes.Black, picTrade.Width-10 - (vol.Length * 6),(picTrade.Height-20)/2-5);
            e.Graphics.DrawString("月", font, Brushes.Black, picTrade.Width - 12 , picTrade.Height - 20);
            e.Graphics.DrawString("日", font, Brushes.Black, picTrade.Width - 12 , picTrade.Height - 20+10);
            font.Dispose();
        }

        #region[右クリックポップアップ]

        /// <summary>
        /// ポートフォリオのメニュークリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemSelectedGroup_Click(object sender, EventArgs e)
        {
            PostShow();
        }

        /// <summary>
        /// お気に入りに追加メニュークリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemAddOkiniiri_Click(object sender, EventArgs e)
        {
            int no = this.m_iPageNo * m_picViews.Length + m_iClickPicIdx;
            if (no >= m_Meigaras.Length)
            {
                return;
            }

            //お気に入りグループに銘柄が存在するか
            string sql = "SELECT meigara_code FROM tGroupLink.csv WHERE group_code = '" + Const.GROUP_CODE_OKINIIRI + "' ";
            sql += " AND market_code = {0} AND meigara_code = {1} ";
            sql = string.Format(sql, m_Meigaras[no].market_code, m_Meigaras[no].code);
            DataSet ds = new DataSet();
            m_db.ExecuteQuery(sql, ds);

            if (ds.Tables[0].Rows.Count <= 0)
            {
                //銘柄を所属 + 1でレコードを作る
                CSVValue[] dat = new CSVValue[1];
                dat[0] = new CSVValue();
                dat[0].AddValue("\"" + Const.GROUP_CODE_OKINIIRI + "\"");
                dat[0].AddValue(m_Meigaras[no].market_code);
                dat[0].AddValue(m_Meigaras[no].code);
                dat[0].AddValue("1");
                m_db.CSVAdd(dat, "tGroupLink.csv");
            }
        }

        /// <summary>
        /// 画面を閉じるメニュークリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemClose_Click(object sender, EventArgs e)
        {
            this.Dispose(true);
        }
        #endregion

        #region [画面周り]

        /// <summary>
        /// 日足・週足・月足選択イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageControl1_GraphTypeClickEvent(object sender, OCX.PageControl.OCXGraphTypeClickEventArgs e)
        {
            if (e.Graphtype == OCX.PageControl.GraphType.daily)
            {//日足
                FormRefresh(true);
            }
            else if (e.Graphtype == OCX.PageControl.GraphType.weekly)
            {//週足
                FormRefresh(true);
            }
            else if (e.Graphtype == OCX.PageControl.GraphType.monthly)
            {//月足
                FormRefresh(true);
            }
            else
            {
            }
        }

        private void pageControl1_ChangePageClickEvent(object sender, OCX.PageControl.OCXChangePageClickEventArgs e)
        {
            m_iPageNo = e.Value - 1;
            FormRefresh(true);
        }

        /// <summary>
        /// DataTable.Select の条件式に埋め込む文字列をエスケープする
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 銘柄情報を追加
        /// </summary>
        private void AddMeigaraInfo()
        {
            int startno = m_iPageNo * m_picViews.Length;
            int len = startno + m_picViews.Length;
            if (len > m_Meigaras.Length)
            {
                len = m_Meigaras.Length;
            }
            for (int i = startno; i < len; i++)
            {
                //解説・コメント
                m_Meigaras[i].characteristic = FileOperation.loadText(Const.PATH_SHIKIHO + @"\" + m_Meigaras[i].code + ".txt");
                int e;
                int start;
                m_Meigaras[i].note = "";
                if (m_Meigaras[i].characteristic != null)
                {
                    //URL
                    start = m_Meigaras[i].characteristic.IndexOf("【URL】") + 5;
                    e = (start >= 5 && start + 3 <= m_Meigaras[i].characteristic.Length) ? m_Meigaras[i].characteristic.IndexOf("\r", start + 3) : -1;
                    if (e >= 0)
                    {
                        m_Meigaras[i].company_url = m_Meigaras[i].characteristic.Substring(start, e - start).Replace("\r", "").Replace("\n", "").Replace(" ", "");
                    }
                }

                //信用売買残
                if (m_dsCredit == null)
                {
                    return;
                }
                CreditDataSet.CreditRow[] creditrow = (CreditDataSet.CreditRow[])m_dsCredit.Credit.Select("Code='" + EscapeFilterValue(m_Meigaras[i].code) + "'", "[Date] desc");
                if (creditrow.Length > 0)
                {
                    CREDIT[] credit = new CREDIT[creditrow.Length];

                    for (int j = 0; j < creditrow.Length; j++)
                    {
                        credit[j] = new CREDIT();
                        if (creditrow[j].Date == "" || creditrow[j].Date.Length < 10)
                        {
                            credit[j].date = "";
                        }
                        else
                        {
                            credit[j].date = creditrow[j].Date.Substring(5);
                        }
                        if (creditrow[j].IsSaleNull() || ! (Utils.IsNumbar(creditrow[j].Sale)))
                        {
                            credit[j].sale = "-";
                        }
                        else
                        {
                            credit[j].sale = (int.Parse(creditrow[j].Sale).ToString("#,##0"));
                        }
                        if (creditrow[j].IsBuyNull()|| !(Utils.IsNumbar(creditrow[j].Buy)))
                        {
                            credit[j].buy = "-";
                        }
                        else
                        {
                            credit[j].buy = (int.Parse(creditrow[j].Buy).ToString("#,##0"));
                        }
                        if (creditrow[j].IsRateNull() || !(Utils.IsNumbar(creditrow[j].Rate)))
                        {
                            credit[j].rate = "-";
                        }
                        else
                        {
                            credit[j].rate = (double.Parse(creditrow[j].Rate).ToString("#,##0.##0"));
                        }
                    }
                    m_Meigaras[i].Credit = credit;

                    if (creditrow[0].IsRateingNull())
                    {
                        m_Meigaras[i].trading = "-";
                    }
                    else
                    {
                        m_Meigaras[i].trading = creditrow[0].Rateing;
                    }
                }
                creditrow = null;

                //業績
                BusinessDataSet.BusinessRow[] businessrow = (BusinessDataSet.BusinessRow[])m_dsBusiness.Business.Select("Code='" + EscapeFilterValue(m_Meigaras[i].code) + "'", "[Date] desc");
                if (businessrow.Length > 0)
                {
                    BUSINESS[] business = new BUSINESS[businessrow.Length];
                    for (int j = 0; j < businessrow.Length; j++)
                    {
                        business[j].date = businessrow[j].Date;
                        business[j].sale = businessrow[j].IsSalesNull() || !Utils.IsNumbar( businessrow[j].Sales) ? "-" : int.Parse(businessrow[j].Sales).ToString("#,##0");
                        business[j].business_sales = businessrow[j].IsBusiness_salesNull() || !Utils.IsNumbar(businessrow[j].Business_sales) ? "-" : int.Parse(businessrow[j].Business_sales).ToString("#,##0");
                        business[j].profit_sales = businessrow[j].IsProfit_salesNull() || !Utils.IsNumbar(businessrow[j].Profit_sales) ? "-" : int.Parse(businessrow[j].Profit_sales).ToString("#,##0");
                        business[j].present_sales = businessrow[j].IsPresent_salesNull() || !Utils.IsNumbar(businessrow[j].Present_sales) ? "-" : int.Parse(businessrow[j].Present_sales).ToString("#,##0");
                        business[j].Ebitda = businessrow[j].IsEbitdaNull() || !Utils.IsNumbar(businessrow[j].Ebitda) ? "-" : int.Parse(businessrow[j].Ebitda).ToString("#,##0");
                    }
                    m_Meigaras[i].Business = business;
                }
                businessrow = null;


                //指標
                FinancialDataSet.FinancialRow[] financialrow = (FinancialDataSet.FinancialRow[])m_dsFinancial.Financial.Select("Code='" + EscapeFilterValue(m_Meigaras[i].code) + "'", "[Date] desc");
                if (financialrow.Length > 0)
                {
                    FINANCIAL[] financial = new FINANCIAL[financialrow.Length];
                    for (int j = 0; j < financialrow.Length; j++)
                    {
                        financial[j].date = financialrow[j].Date;
                        financial[j].property = financialrow[j].IsPropertyNull() || !Utils.IsNumbar(financialrow[j].Property) ? "-" : int.Parse(financialrow[j].Property).ToString("#,##0");
                        financial[j].capital = financialrow[j].IsCapitalNull() || !Utils.IsNumbar(financialrow[j].Capital) ? "-" : int.Parse(financialrow[j].Capital).ToString("#,##0");
                        financial[j].EPS = financialrow[j].IsEPSNull() || !Utils.IsNumbar(financialrow[j].EPS) ? "-" : (financialrow[j].EPS);
                        financial[j].PER = financialrow[j].IsPERNull() || !Utils.IsNumbar( financialrow[j].PER )? "-" : financialrow[j].PER;
                        financial[j].DPS = financialrow[j].IsDPSNull() || !Utils.IsNumbar(financialrow[j].DPS) ? "-" : financialrow[j].DPS;
                        financial[j].PBR = financialrow[j].IsPBRNull() || !Utils.IsNumbar(financialrow[j].PBR) ? "-" : financialrow[j].PBR;
                        financial[j].BPS = financialrow[j].IsBPSNull() || !Utils.IsNumbar(financialrow[j].BPS) ? "-" : financialrow[j].BPS;
                        financial[j].ROE = financialrow[j].IsROENull() || !Utils.IsNumbar(financialrow[j].ROE) ? "-" : financialrow[j].ROE;
                        financial[j].ROA = financialrow[j].IsROANull() || !Utils.IsNumbar(financialrow[j].ROA) ? "-" : financialrow[j].ROA;
                    }
                    m_Meigaras[i].Financial = financial;
                }
                financialrow = null;
            }

        }

        /// <summary>
        /// 最大画面数
        /// </summary>
        private int GetPageNoMax()
        {
            int no = 1;

            try
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    return 1;
                }

                no = m_Meigaras.Length / m_picViews.Length;
                if (m_Meigaras.Length % m_picViews.Length == 0)
                {
                    no--;
                }

                if (no < 0)
                {
                    no = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return no;
        }
        #endregion
        /// <summary>
        /// スレッド起動
        /// </summary>
        private void ActionThread()
        {
            try
            {
                System.Threading.Thread th = new System.Threading.Thread(ThreadRun);
                th.IsBackground = true;
                th.Start();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// 出来高取得スレッド
        /// </summary>
        private void ThreadRun()
        {

            if (File.Exists(Const.PATH_DAT + "\\dekidaka.csv"))
            {
                string sql = "SELECT * FROM dekidaka.csv WHERE market_code={0} AND code={1} ORDER BY [Date] DESC ";
                int no = this.m_iPageNo * m_picViews.Length;
                while (no < (m_Meigaras.Length >= m_iPageNo * m_picViews.Length + m_picViews.Length ? m_iPageNo * m_picViews.Length + m_picViews.Length : m_Meigaras.Length))
                {
                    DealingsDataSet dealingsds = new DealingsDataSet();
                    CSVAccess.ExecuteQuery(string.Format(sql, m_Meigaras[no].market_code, m_Meigaras[no].code), dealingsds, Const.PATH_DAT);
                    m_Meigaras[no].tag = dealingsds;

                    no++;
                }
            }
        }
    }
}
