/*
 * A label that, on Refresh, turns its own text into the shape of the control: it keeps its current
 * size, clips the control's Region to the text outline, and fills that shape with the fore color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Common
{
    /// <summary>
    /// LabelEx の概要の説明です。
    /// </summary>
    public class LabelEx : System.Windows.Forms.Label
    {
        public LabelEx()
        {
            this.AutoSize = true;
            this.BorderStyle = BorderStyle.None;
        }
        private void LabelEx_TextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Order matters here. The size is read while AutoSize is still on and then fixed, and Text
        /// is cleared only after the outline is built, so the glyphs show only as the filled
        /// region.
        /// </summary>
        public override void Refresh()
        {
            GraphicsPath gpath = new GraphicsPath();

            int iWidth  = this.Width;
            int iHeigth = this.Height;
            this.AutoSize = false;
            this.Size = new Size(iWidth,iHeigth);
            gpath.AddString(this.Text,
                this.Font.FontFamily,
                0,
                this.Font.Size * 1.35f,
                new Point(0 , 0),
                StringFormat.GenericDefault);
            Region oldRegion = this.Region;
            this.Region = new Region(gpath);
            if (oldRegion != null) oldRegion.Dispose();
            gpath.Dispose();
            this.BackColor = this.ForeColor;
            this.Text = null;
        }
    }
}
