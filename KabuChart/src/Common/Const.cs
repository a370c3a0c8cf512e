/*
 * Holds application-wide settings as static fields: folder and file paths built from
 * Application.StartupPath, server request paths, a few limits and flags, and a color table. The
 * path fields are computed once, when the type is first used, so they follow the folder the
 * running executable started from. The two server URL fields start empty and are filled only when
 * an instance of Const is constructed, which reads them from the Data section.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Constの概要の説明です。
    /// </summary>
    internal class Const
    {
 #region データパス
        public static string INI_FILE_NAME = Application.StartupPath + @"\system.ini";
        public static string INI_ACTION = Application.StartupPath + @"\action.ini";
        public static string INI_SECURITY = @"[System32]\mgsckksj33.dll";

        public static string PATH_SYS = Application.StartupPath + @"\sys";
        public static string PATH_DAT = Application.StartupPath + @"\dat";
        public static string PATH_SHIKIHO = Application.StartupPath + @"\dat\Shikiho";
        public static string PATH_CREDIT = Application.StartupPath + @"\dat\Credit";
        public static string PATH_BUSINESS = Application.StartupPath + @"\dat\Business";
        public static string PATH_FINANCIAL = Application.StartupPath + @"\dat\Financial";
        //--
        public static string PATH_STOCK_DAY = Application.StartupPath + @"\dat\StockDay";
        public static string PATH_STOCK_WEEK = Application.StartupPath + @"\dat\StockWeek";
        public static string PATH_STOCK_MONTH = Application.StartupPath + @"\dat\StockMonth";
        public static string PATH_DEKIDAKA = Application.StartupPath + @"\dat\Dekidaka";

        public static string PATH_TEMP = Application.StartupPath + @"\temp";//チャート更新

        public static int SecurityCountMax = 30;

        public static string ChartExtension = ".gif";

        public static bool IsMembar = false;

        public static string GROUP_CODE_OKINIIRI = "002";

        public static string URL_SERVER = "";
        public static string URL_SERVER_DAT = "";

        public static string URI_DL_CHART = "/datchart.aspx";
        public static string URI_DL_FILE = "/datfile.aspx";

        public static string URI_REV_DAT = "/revdat.aspx";
        public static string URI_REV_FILE = "/revfile.aspx";
        /// <summary>
        /// Although this is an instance constructor, it writes static fields. Each construction
        /// therefore overwrites URL_SERVER and URL_SERVER_DAT for every user of the class, using
        /// the ServerPath and ServerPathDat values read from the Data section.
        /// </summary>
        public Const()
        {
            URL_SERVER = API.GetPrivateProfileString("Data","ServerPath","");
            URL_SERVER_DAT = API.GetPrivateProfileString("Data", "ServerPathDat", "");
        }
 #endregion

        public static Color[] GRAPH_MEMORI_COLORS = new Color[]
                { 
                    Color.Brown,
                    Color.MediumVioletRed,
					Color.MediumVioletRed,
					Color.MediumVioletRed,
					Color.Brown
                };

    }
}
