/*
 * Draws a trading-volume line chart into a PictureBox from the rows of a DealingsDataSet, with row
 * 0 at the right edge and each later row m_iGInterval pixels further left. Everything is drawn on
 * an off-screen bitmap in several steps. A first pass over adjacent row pairs draws month and year
 * labels and weekly vertical grid lines. The axis labels come next, scaled from the largest
 * non-negative volume, and a second pass draws the line. The bitmap then replaces picChart.Image.
 * Both passes stop once the x position passes the box width.
 */
using System;
using KabuBrowser.BusinessEntities;
using System.Windows.Forms;
using System.Drawing;

namespace Common
{
    /// <summary>
    /// チャート表示クラス
    /// </summary>
    class CreateChart
    {
        #region フィールド

        /// <summary>
        /// VIEW_HEIGHT sets only the horizontal rule spacing, while the plotting uses
        /// picChart.Height. With 176 / 4 = 44, rules fall at y = 44, 88 and 132 whatever the box
        /// height.
        /// </summary>
        private int VIEW_HEIGHT = 176;	// チャートの高さ
        private int VIEW_WIDTH = 506;	// チャートの幅

        /// <summary>
        /// Right margin: row 0 is drawn at x = Width - 4.
        /// </summary>
        private int X_OFFSET = 4;	// チャートのX方向のオフセット
        // データ１回の移動距離
        private int m_iGInterval = GRAPH_INTERVAL_X;

        // チャートのX軸間隔
        private const int GRAPH_INTERVAL_X = 2;
        // メモリのX軸描画位置
        private const int LBL_MEMORI_POS_X = 115;

        #endregion

        #region 出来高

        /// <summary>
        /// 出来高チャートを表示する
        /// </summary>
        public void DispDekidaka(PictureBox picChart, MEIGARA Meigara, DealingsDataSet dsDealings)
        {
            // お絵描き用ビットマップを生成
            Bitmap bmp = new Bitmap(picChart.Width, picChart.Height);
            // The Graphics is disposed at the end of the method, after the bitmap is assigned.
            Graphics g = Graphics.FromImage(bmp);
            // 描画エリアを初期化
            g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            // 文字と破線のペンは描き終わりまで使い回す
            Font font = new Font("ＭＳ ゴシック", 10);
            // The dotted pen is shared by the rules and the grid lines and is disposed at the end.
            Pen dotPen = DotLinePen1(Color.Gray);
            // Paired with ResumeLayout(true) after the new image is set.
            picChart.SuspendLayout();

            // X方向オフセット
            int x_offset = X_OFFSET;

            // 罫線
            int rule_interval = VIEW_HEIGHT / 4;
            // The quarter and three-quarter rules are dotted, and the middle rule is solid gray.
            g.DrawLine(dotPen, 0, rule_interval, picChart.Width, rule_interval);
            g.DrawLine(Pens.Gray, 0, rule_interval * 2, picChart.Width, rule_interval * 2);
            g.DrawLine(dotPen, 0, rule_interval * 3, picChart.Width, rule_interval * 3);

            // 月、年表示
            bool isYear = false;
            // The loop stops at Count - 2 because each step compares row i with row i + 1. With
            // fewer than two rows, no labels or grid lines are drawn.
            for (int i = 0; i < dsDealings.Dealings.Rows.Count - 1; i++)
            {
                // チャートの描画位置
                int x_pos = i * m_iGInterval;
                // x_pos grows by 2 per row. For a 506-pixel box, the loop breaks when x_pos
                // exceeds 502, at i = 252, so at most 252 rows are drawn.
                if (x_pos > picChart.Width - x_offset) break;

                //月替わり
                DateTime Date = dsDealings.Dealings[i].Date;
                // A label or flag is produced only where two adjacent rows fall in different
                // months.
                if (Date.Month != dsDealings.Dealings[i + 1].Date.Month)
                {
                    // isYear is set on every month change, not only at a new year. It makes the
                    // next weekly grid line solid instead of dotted.
                    isYear = true;
                    // Only months 1, 4, 7 and 10 get a label, drawn at row i's x just above the
                    // bottom edge.
                    if (dsDealings.Dealings[i].Date.Month == 1
                        || dsDealings.Dealings[i].Date.Month == 4
                        || dsDealings.Dealings[i].Date.Month == 7
                        || dsDealings.Dealings[i].Date.Month == 10)
                    {
                        //月表示
                        g.DrawString(string.Format("{0}月", dsDealings.Dealings[i].Date.Month),
                                            font,
                                            Brushes.Black,
                                            picChart.Width - x_offset - x_pos, picChart.Height-12);
                    }
                    if (dsDealings.Dealings[i].Date.Month == 1)
                    {
                        //年表示
                        int yearx = picChart.Width - x_offset - x_pos;
                        // Clamps x to Width - 43 so a January near the right edge keeps its year
                        // label inside the box.
                        if (yearx > picChart.Width - 43)
                        {
                            yearx = picChart.Width - 43;
                        }
                        g.DrawString(string.Format("{0}年", dsDealings.Dealings[i].Date.Year),
                                                font,
                                                Brushes.Black,
                                                yearx, picChart.Height-24);
                    }
                }

                //縦グリッド線
                if (int.Parse(dsDealings.Dealings[i].Date.DayOfWeek.ToString("d"))
                    < int.Parse(dsDealings.Dealings[i + 1].Date.DayOfWeek.ToString("d")))
                {
                    // The first week boundary after a month change is solid gray. It is 2 pixels
                    // wide when row i is January 1–7, so year starts stand out.
                    if (isYear == true)
                    {
                        int w = 1;
                        if (dsDealings.Dealings[i].Date.Month == 1)
                        {
                            if (dsDealings.Dealings[i].Date.Day <= 7)
                            {
                                w = 2;
                            }
                        }
                        Pen pen = new Pen(Color.Gray, w);
                        g.DrawLine(pen, picChart.Width - x_offset - x_pos, 18, 
                            picChart.Width - x_offset - x_pos, picChart.Height - 15);
                        pen.Dispose();
                        // Resetting the flag makes later boundaries in the same month dotted.
                        isYear = false;
                    }
                    else
                    {
                        g.DrawLine(dotPen, picChart.Width - x_offset - x_pos, 18, 
                            picChart.Width - x_offset - x_pos, picChart.Height - 15);
                    }
                }
            }

            // 出来高最大値
            long max_dekidaka = 0;
            // 出来高最小値
            long min_dekidaka = 0;
            // min_dekidaka stays 0. max takes the largest non-negative volume from the descending
            // Select, which skips null volumes, or 2 when no row qualifies.
            if (dsDealings.Dealings.Rows.Count > 0)
            {
                DealingsDataSet.DealingsRow[] _rows = (DealingsDataSet.DealingsRow[])
                    dsDealings.Dealings.Select("dealings >= 0", "dealings desc");
                if (_rows.Length > 0)
                {
                    max_dekidaka = _rows[0].Dealings;
                }
                else
                {
                    max_dekidaka = 2;
                }
                _rows = null;
            }

            //出来高軸
            min_dekidaka = Function.NumberMarume2(min_dekidaka, 0);
            max_dekidaka = Function.NumberMarume2(max_dekidaka, 1);

            //4分割を４の倍数にする
            int div = (int)((max_dekidaka - min_dekidaka) / 4);
            div = (int)Function.NumberMultiple10(div);
            max_dekidaka = min_dekidaka + div * 4;

            //メモリを丸める
            min_dekidaka = Function.NumberMarume(min_dekidaka, 0);
            max_dekidaka = Function.NumberMarume(max_dekidaka, 1);

            // The custom "###,###" format prints nothing for 0, so a zero label is left blank.
            g.DrawString(max_dekidaka.ToString("###,###,###,###"),
                                            font,
                                            Brushes.Blue,
                                            5, 1);
            
            // With min at 0, this is max / 2. For example, a max of 1,000,000 gives 500,000, drawn
            // near the vertical centre.
            g.DrawString((min_dekidaka+(max_dekidaka/2)).ToString("###,###,###,###"),
                                            font,
                                            Brushes.Blue,
                                            5, picChart.Height/2f-10+4);

            g.DrawString(min_dekidaka.ToString("###,###,###,###"),
                                            font,
                                            Brushes.Blue,
                                            5, picChart.Height-16+3);

            long y_range = (max_dekidaka - min_dekidaka);

            //折れ線グラフ
            for (int i = 0; i < dsDealings.Dealings.Rows.Count - 1; i++)
            {
                //チャートの描画位置
                int x_pos = i * m_iGInterval;
                if (x_pos > picChart.Width - x_offset) break;

                // A null volume plots as 0, on the bottom edge.
                long dekidaka1 = dsDealings.Dealings[i].IsDealingsNull() ? 0 : dsDealings.Dealings[i].Dealings;
                long dekidaka2 = dsDealings.Dealings[i + 1].IsDealingsNull() ? 0 : dsDealings.Dealings[i + 1].Dealings;

                int x1 = picChart.Width - x_offset - x_pos;
                // Linear mapping: min sits at y = Height and max at y = 0. With a height of 176, a
                // range of 1,000,000 and a volume of 250,000, y = 176 - 44 = 132.
                int y1 = picChart.Height - (int)((double)(dekidaka1 - min_dekidaka) / y_range * picChart.Height);
                // The segment runs from row i to row i + 1, one interval to the left.
                int x2 = picChart.Width - x_offset - x_pos - m_iGInterval;
                int y2 = picChart.Height - (int)((double)(dekidaka2 - min_dekidaka) / y_range * picChart.Height);

                g.DrawLine(Pens.Blue, x1, y1, x2, y2);
            }

            // ビットマップを PictureBoxのイメージにセットする
            if (picChart.Image != null) picChart.Image.Dispose();
            picChart.Image = bmp;
            // The Graphics, font and pen are disposed here. The bitmap is now the PictureBox image
            // and must stay alive; the one it replaced is disposed above.
            font.Dispose();
            dotPen.Dispose();
            g.Dispose();
            g = null;
            // ResumeLayout(true) applies the layout suspended at the start.
            picChart.ResumeLayout(true);
        }

        #endregion
        /// <summary>
        /// 破線ペン作成
        /// </summary>
        /// <returns></returns>
        private Pen DotLinePen1(Color color)
        {
            Pen pen = new Pen(color, 1);
            // GDI+ scales dash lengths by the pen width, so at width 1 this is 3 pixels on and 3
            // pixels off.
            float[] pattern = { 3, 3, 3, 3 };
            pen.DashPattern = pattern;
            return pen;
        }

    }
}
