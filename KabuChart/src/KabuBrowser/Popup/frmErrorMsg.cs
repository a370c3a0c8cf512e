/*
 * A fixed dialog that shows an exception in a read-only multiline box. The box holds the message,
 * a blank line, the place, a blank line, then ex.ToString() with its type and stack trace. The
 * close button returns OK and is the AcceptButton, so Enter also closes it. Show creates the form,
 * shows it modally and disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KabuBrowser.Popup
{
    /// <summary>
    /// エラー内容 (メッセージ、発生個所、スタックトレース) の表示
    /// </summary>
    public class frmErrorMsg : Form
    {
        private TextBox txtMsg;
        private Button btnClose;

        /// <summary>
        /// Passes an empty place, which leaves two blank-line breaks back to back in the text.
        /// </summary>
        public frmErrorMsg(Exception ex) : this(ex, "")
        {
        }

        public frmErrorMsg(Exception ex, string sPlace)
        {
            txtMsg = new TextBox();
            txtMsg.Multiline = true;
            txtMsg.ReadOnly = true;
            txtMsg.ScrollBars = ScrollBars.Both;
            txtMsg.Bounds = new Rectangle(3, 3, 494, 260);
            // Example: Message "x" with place "frmMenu データ取得" gives "x", a blank line, that place,
            // a blank line, then the full exception text.
            txtMsg.Text = ex.Message + "\r\n\r\n" + sPlace + "\r\n\r\n" + ex.ToString();
            btnClose = new Button();
            btnClose.Bounds = new Rectangle(425, 269, 72, 28);
            btnClose.Text = "閉じる";
            btnClose.DialogResult = DialogResult.OK;
            Controls.Add(txtMsg);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            ClientSize = new Size(500, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "エラー";
        }

        /// <summary>
        /// エラーを表示する
        /// </summary>
        public static void Show(Exception ex, string sPlace)
        {
            // ShowDialog blocks until the dialog closes, and the using block disposes the form
            // afterwards.
            using (frmErrorMsg frm = new frmErrorMsg(ex, sPlace)) { frm.ShowDialog(); }
        }
    }
}
