/*
 * Defines the chart period enum and the event argument and delegate types, plus a small control: a
 * page label, < and > buttons, and 日/週/月 buttons. ChangePage clamps the page to 1..PageMax,
 * updates the label and raises ChangePageClickEvent; ChangeType stores the type and raises
 * GraphTypeClickEvent. Setting PageValue, PageMax or Graphtype directly raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OCX.PageControl
{
    /// <summary>
    /// チャートの種類
    /// </summary>
    public enum GraphType
    {
        /// <summary>
        /// The values 0, 1 and 2 match the button order 日, 週, 月, because the constructor converts
        /// the loop index with (GraphType)i.
        /// </summary>
        daily,
        weekly,
        monthly
    }

    /// <summary>
    /// ページ変更イベントの引数
    /// </summary>
    public class OCXChangePageClickEventArgs : EventArgs
    {
        /// <summary>新しいページ</summary>
        public int Value;

        public OCXChangePageClickEventArgs(int iValue)
        {
            Value = iValue;
        }
    }

    /// <summary>
    /// チャートの種類変更イベントの引数
    /// </summary>
    public class OCXGraphTypeClickEventArgs : EventArgs
    {
        /// <summary>選ばれた種類</summary>
        public GraphType Graphtype;

        public OCXGraphTypeClickEventArgs(GraphType type)
        {
            Graphtype = type;
        }
    }

    public delegate void ChangePageClickEventHandler(object sender, OCXChangePageClickEventArgs e);
    public delegate void GraphTypeClickEventHandler(object sender, OCXGraphTypeClickEventArgs e);

    /// <summary>
    /// ページ送り (前・次) と日足・週足・月足の切替
    /// </summary>
    public class PageControl : UserControl
    {
        private Label lblPage;
        private Button btnPrev;
        private Button btnNext;
        private Button[] m_btnTypes;
        /// <summary>
        /// Starts at 1, matching the label's initial "1".
        /// </summary>
        private int m_iPageValue = 1;
        private int m_iPageMax = 1;

        /// <summary>前・次でページが変わった</summary>
        public event ChangePageClickEventHandler ChangePageClickEvent;
        /// <summary>日足・週足・月足が選ばれた</summary>
        public event GraphTypeClickEventHandler GraphTypeClickEvent;

        /// <summary>
        /// 選ばれているチャートの種類
        /// </summary>
        public GraphType Graphtype { get; set; }

        /// <summary>
        /// ページ (1 から PageMax)
        /// </summary>
        public int PageValue
        {
            get { return m_iPageValue; }
            // Not clamped; any value is stored and shown as given.
            set { m_iPageValue = value; lblPage.Text = value.ToString(); }
        }

        /// <summary>
        /// 最大ページ
        /// </summary>
        public int PageMax
        {
            get { return m_iPageMax; }
            // Lowering PageMax does not move the current page; the next ChangePage clamps it.
            set { m_iPageMax = value; }
        }

        public PageControl()
        {
            lblPage = new Label();
            lblPage.Bounds = new Rectangle(0, 0, 48, 17);
            lblPage.TextAlign = ContentAlignment.MiddleCenter;
            lblPage.Text = "1";
            btnPrev = new Button();
            btnPrev.Bounds = new Rectangle(0, 17, 24, 19);
            btnPrev.Text = "<";
            // m_iPageValue is read at click time, so the step is from the current page.
            btnPrev.Click += delegate { ChangePage(m_iPageValue - 1); };
            btnNext = new Button();
            btnNext.Bounds = new Rectangle(24, 17, 24, 19);
            btnNext.Text = ">";
            btnNext.Click += delegate { ChangePage(m_iPageValue + 1); };
            Controls.AddRange(new Control[] { lblPage, btnPrev, btnNext });

            string[] sTypes = { "日", "週", "月" };
            m_btnTypes = new Button[sTypes.Length];
            for (int i = 0; i < sTypes.Length; i++)
            {
                // A fresh local on each pass gives each delegate its own type. Capturing i instead
                // would make every button see 3 after the loop.
                GraphType type = (GraphType)i;
                m_btnTypes[i] = new Button();
                // The three 16-wide buttons sit at x 0, 16 and 32, together as wide as the 48-wide
                // label and the two page buttons.
                m_btnTypes[i].Bounds = new Rectangle(i * 16, 36, 16, 19);
                m_btnTypes[i].Text = sTypes[i];
                m_btnTypes[i].Click += delegate { ChangeType(type); };
                Controls.Add(m_btnTypes[i]);
            }
            // 小さいボタンにも文字が入るように
            foreach (Button btn in new Button[] { btnPrev, btnNext, m_btnTypes[0], m_btnTypes[1], m_btnTypes[2] })
            {
                btn.FlatStyle = FlatStyle.Flat;
                // A 7-point font in the control's own family.
                btn.Font = new Font(Font.FontFamily, 7f);
            }
        }

        /// <summary>
        /// ページを 1 から PageMax の間で変え、通知する
        /// </summary>
        public void ChangePage(int iValue)
        {
            // Example with PageMax 5: 6 becomes 5 and 0 becomes 1; with PageMax 0, Min gives 0 and
            // Max lifts it to 1. The event is raised even when the page is unchanged, such as < on
            // page 1.
            PageValue = Math.Max(1, Math.Min(iValue, m_iPageMax));
            if (ChangePageClickEvent != null)
            {
                ChangePageClickEvent(this, new OCXChangePageClickEventArgs(m_iPageValue));
            }
        }

        /// <summary>
        /// チャートの種類を変え、通知する
        /// </summary>
        public void ChangeType(GraphType type)
        {
            Graphtype = type;
            if (GraphTypeClickEvent != null)
            {
                // Raised even when the same type is chosen again.
                GraphTypeClickEvent(this, new OCXGraphTypeClickEventArgs(type));
            }
        }
    }
}
