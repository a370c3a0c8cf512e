/*
 * Starts the program and holds one pending argument array handed between screens. SetParam stores
 * it and GetParam returns and clears it, so a stored array is read at most once and later reads
 * give null until the next SetParam. Main creates Const before anything else, runs a download
 * first when started with -S, then runs the single menu form.
 */
using System;
using System.Windows.Forms;

using Common;
using KabuBrowser.Popup;

namespace KabuBrowser
{
    /// <summary>
    /// プログラムの開始と、画面間の引数の受け渡し
    /// </summary>
    public class AppStart
    {
        private static object[] m_param;

        /// <summary>
        /// 次の画面へ渡す引数を預ける
        /// </summary>
        public static void SetParam(object[] param)
        {
            // Overwrites any array that was stored but never read.
            m_param = param;
        }

        /// <summary>
        /// 預けられた引数を返して消す (無ければ null: キャンセル)
        /// </summary>
        public static object[] GetParam()
        {
            object[] param = m_param;
            m_param = null;
            return param;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // サーバのURLを読み込む
            new Const();
            // -S (Start からの起動): 起動時にデータ取得
            if (args.Length > 0 && args[0].ToUpper() == "-S")
            {
                // The -S switch is compared after ToUpper, so "-s" also triggers the download.
                using (frmDownload frm = new frmDownload()) { frm.DownloadAction(); }
            }
            // The menu from GetInstance is the main form, so closing it ends the message loop.
            Application.Run(frmMenu.GetInstance());
        }
    }
}
