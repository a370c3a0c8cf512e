/*
 * Holds the program's file locations and server settings as static fields. Every path is built
 * from Application.StartupPath when the class is first touched, so the ini files, sys, temp and
 * the dat subfolders for each kind of data sit beside the executable. The two server URLs stay
 * empty until a Const instance is created. Its constructor reads them from the Data section of
 * system.ini through API. The URI_ fields are path parts that begin with a slash.
 */
namespace Common
{
	using System;
	using Microsoft.Win32;
	using System.Windows.Forms;
	using Common;

	/// <summary>
	/// Const の概要の説明です。
	/// </summary>
	internal class Const
	{
		/// <summary>iniファイル名</summary>
		public static string INI_FILE_NAME = Application.StartupPath + "\\system.ini";
		/// <summary>アクションファイルlang</summary>
		public static string INI_ACTION = Application.StartupPath + "\\action.ini";
		/// <summary>セキュリティファイル</summary>
		public static string INI_SECURITY = "[System32]\\mgsckksj33.dll";
		/// <summary>システムファイル格納パス</summary>
		public static string PATH_SYS = Application.StartupPath +  @"\sys";
		/// <summary>格納パス</summary>
		public static string PATH_DAT = Application.StartupPath +  @"\dat";
		/// <summary>格納パス</summary>
		public static string PATH_SHIKIHO = Application.StartupPath +  @"\dat\Shikiho";
		/// <summary>格納パス</summary>
		public static string PATH_CREDIT = Application.StartupPath +  @"\dat\Credit";
		/// <summary>格納パス</summary>
		public static string PATH_BUSINESS = Application.StartupPath +  @"\dat\Business";
		/// <summary>格納パス</summary>
		public static string PATH_FINANCIAL = Application.StartupPath +  @"\dat\Financial";
		/// <summary>格納パス</summary>
		public static string PATH_STOCK_DAY = Application.StartupPath +  @"\dat\StockDay";
		/// <summary>格納パス</summary>
		public static string PATH_STOCK_WEEK = Application.StartupPath +  @"\dat\StockWeek";
		/// <summary>格納パス</summary>
		public static string PATH_STOCK_MONTH = Application.StartupPath +  @"\dat\StockMonth";
		/// <summary>格納パス</summary>
		public static string PATH_TEMP = Application.StartupPath +  @"\temp";

		/// <summary>登録銘柄数</summary>
		public static int SecurityCountMax = 30;
		/// <summary>会員</summary>
		public static Boolean IsMembar = false;
		/// <summary>
		/// URL SERVER
		/// </summary>
		public static string URL_SERVER = "" ;
		/// <summary>
		/// URL SERVER DAT
		/// </summary>
		public static string URL_SERVER_DAT = "" ;
		/// <summary>
		/// Url datchart.aspx
		/// </summary>
		public static string URI_DL_CHART = "/datchart.aspx" ;
		/// <summary>
		/// Url datfile.aspx
		/// </summary>
		public static string URI_DL_FILE = "/datfile.aspx" ;
		/// <summary>
		/// Url revdat.aspx
		/// </summary>
		public static string URI_REV_DAT = "/revdat.aspx";
		/// <summary>
		/// Url revfile.aspx
		/// </summary>
		public static string URI_REV_FILE = "/revfile.aspx";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Const()
		{
			// Each construction overwrites the shared static fields, so every reader sees the
			// latest values, and a missing key leaves an empty string. The call reads through API,
			// whose INI_FILENAME comes from INI_FILE_NAME above.
			URL_SERVER = API.GetPrivateProfileString("Data","ServerPath","");
			// Same lookup for the ServerPathDat key of the Data section.
			URL_SERVER_DAT = API.GetPrivateProfileString("Data","ServerPathDat","");

		}
	}
}
