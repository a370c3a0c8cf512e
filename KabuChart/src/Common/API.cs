/*
 * Wraps the Win32 profile (INI) functions from kernel32 and a few window functions from user32 as
 * static members. The overloads without a file name read and write the file named by
 * Const.INI_FILE_NAME, and the others take a path. Section and key listing call
 * GetPrivateProfileStringA with a null section or key, so Windows fills a byte buffer with
 * NUL-separated names. The bytes are then decoded with the system default code page and split into
 * an ArrayList. The window functions and message constants are exposed unchanged.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Common
{
    /// <summary>
    /// All members are static, and the class keeps no per-instance state beyond the INI file name.
    /// </summary>
    public class API
    {
		/// <summary>
		/// INIファイル名
		/// </summary>
		static private string INI_FILENAME = Const.INI_FILE_NAME;

		/// <summary>WM_LBUTTONDOWN</summary>
		public const int WM_LBUTTONDOWN = 0x201;
		/// <summary>WM_LBUTTONUP</summary>
		public const int WM_LBUTTONUP = 0x202;
		/// <summary>WM_MBUTTONDOWN</summary>
        public const int WM_MBUTTONDOWN = 0x207;
		
		/// <summary>WM_KEYDOWN</summary>
		public const int WM_KEYDOWN = 0x100;
		/// <summary>WM_KEYUP</summary>
		public const int WM_KEYUP = 0x101;
		/// <summary>BM_CLICK</summary>
		public const int BM_CLICK = 0xF5;
		
		/// <summary>
		/// Initファイルの取得
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern uint GetPrivateProfileString(string lpApplicationName,string lpEntryName,string lpDefault,System.Text.StringBuilder lpReturnedString,uint nSize,string lpFileName);

		/// <summary>
		/// Initファイルの取得
		/// </summary>
		[DllImport("KERNEL32.DLL")]
		public static extern int GetPrivateProfileInt(string lpApplicationName,string lpKeyName,int nDefault,string lpFileName);

		/// <summary>
		/// Initファイルの書き込み
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern uint WritePrivateProfileString(string lpApplicationName,string lpEntryName,string lpEntryString,string lpFileName);

        /// <summary>
		/// Initファイルの取得
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
		private static extern uint GetPrivateProfileStringByByteArray(string lpAppName,
			string lpKeyName,string lpDefault,byte[] lpReturnedString,uint nSize,string lpFileName);


        /// <summary>
		/// アプリケーション間メッセージ送信API
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hwnd,int wMsg,IntPtr wParam,IntPtr lParam);

		/// <summary>
		/// ウィンドウを探すAPI
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string lpClassName,string lpWindowName);

		/// <summary>
		/// ウィンドウの表示状態を取得するAPI
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		/// <summary>
		/// ウィンドウを前に持ってくるAPI
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Initファイルの取得
		/// </summary>
		/// <param name="sApplicationName">アプリケーション名</param>
		/// <param name="sEntryName">項目名</param>
		/// <param name="sDefault">初期値</param>
		/// <returns>取得したい文字列</returns>
		public static string GetPrivateProfileString(string sApplicationName,string sEntryName,string sDefault)
		{
            // The 512-character capacity caps the value. Windows truncates a longer value to fit
            // the buffer, including its terminating NUL.
            System.Text.StringBuilder lpbuf = new System.Text.StringBuilder(512);
			// The returned length is ignored. The builder holds the text up to the NUL that
			// Windows writes, which is sDefault when the section or key is missing.
			GetPrivateProfileString(sApplicationName, sEntryName ,sDefault ,lpbuf,(uint)lpbuf.Capacity, INI_FILENAME);
            return lpbuf.ToString();
		}

		/// <summary>
		/// Initファイルの取得
		/// </summary>
		/// <param name="sApplicationName">アプリケーション名</param>
		/// <param name="sEntryName">項目名</param>
		/// <param name="sDefault">初期値</param>
		/// <returns>取得したい文字列</returns>
		public static string GetPrivateProfileString(string sApplicationName,string sEntryName,string sDefault, string sFileName)
		{
            System.Text.StringBuilder lpbuf = new System.Text.StringBuilder(512);
			// Same as the overload above but with a caller-supplied path. A name without a
			// directory is looked up by Windows in the Windows directory, not the working
			// directory.
			GetPrivateProfileString(sApplicationName, sEntryName ,sDefault ,lpbuf,(uint)lpbuf.Capacity, sFileName);
            return lpbuf.ToString();
		}

		/// <summary>
		/// Initファイルの取得
		/// </summary>
		/// <param name="sApplicationName">アプリケーション名</param>
		/// <param name="sEntryName">項目名</param>
		/// <param name="iDefault">初期値</param>
		/// <returns>取得した値</returns>
		public static int GetPrivateProfileInt(string sApplicationName,string sEntryName,int iDefault)
		{
			// Windows returns iDefault when the section or key is not found.
			int retInt = GetPrivateProfileInt(sApplicationName,sEntryName,iDefault,INI_FILENAME);
			return retInt;
		}

		/// <summary>
		/// Initファイルの書き込み
		/// </summary>
		/// <param name="sApplicationName">アプリケーション名</param>
		/// <param name="sEntryName">項目名</param>
		/// <param name="sEntryString">書き込み文字列</param>
		/// <returns>0...失敗、0以外...書き込んだバイト数</returns>
		public static uint WritePrivateProfileString(string sApplicationName,string sEntryName,string sEntryString)
		{
			// Passing null as sEntryString makes the Win32 call delete the key rather than write
			// an empty value.
			return WritePrivateProfileString(sApplicationName ,sEntryName ,sEntryString ,INI_FILENAME);
		}


        /// <summary>
        /// セクションのリスト取得
        /// </summary>
        /// <param name="sFileName">INIファイルフルパス</param>
        /// <returns>セクションの配列</returns>
        public static System.Collections.ArrayList GetPrivateProfileSectionList(string sFileName)
        {
            System.Collections.ArrayList arrSectionlist = new System.Collections.ArrayList();
            // If the names need more than 1024 bytes, Windows truncates the list, so the last name
            // may come back cut off.
            byte[] baNames = new byte[1024];
            // With a null section and key, Windows returns every section name, each ending in NUL.
            // intReturn excludes the final terminator, so sections A and B give "A\0B\0" with a
            // count of 4.
            uint intReturn = GetPrivateProfileStringByByteArray(null,null,"DEFAULT_VALUE",baNames,(uint)baNames.Length,sFileName);
            // Encoding.Default is the ANSI code page, matching the byte output of the "A" entry
            // point.
            string sNames = System.Text.Encoding.Default.GetString(baNames,0,(int)intReturn);
            if(sNames.EndsWith("\0"))
            {
                // Dropping the last name's NUL keeps Split from yielding an empty trailing
                // element, so "A\0B\0" becomes "A\0B" and then ["A","B"].
                sNames = System.Text.Encoding.Default.GetString(baNames,0,(int)intReturn-1);
            }
            string[] saSectionArray = sNames.Split(new char[]{'\0'});
            // When nothing was read, or the first entry equals the sentinel default, an empty list
            // is returned. A real section named DEFAULT_VALUE would also be treated as a read
            // error.
            if(sNames != "" && saSectionArray[0] != "DEFAULT_VALUE")	//読込エラー(INIファイルが無い)場合はカラ配列を返す
            {
                foreach(string sSectionName in saSectionArray)
                {
                    arrSectionlist.Add(sSectionName);
                }
            }  

            // An empty list means the file was missing, unreadable or had no sections.
            return arrSectionlist;
        }

        /// <summary>
        /// キーのリスト取得
        /// </summary>
        /// <param name="sSectionName">セクション名</param>
        /// <param name="sFileName">INIファイルフルパス</param>
        /// <returns>キーの配列</returns>
        public static System.Collections.ArrayList GetPrivateProfileKeyList(string sSectionName,string sFileName)
        {
            System.Collections.ArrayList arrKeylist = new System.Collections.ArrayList();
            byte[] baNames = new byte[1024];
            // A section with a null key lists that section's key names in the same NUL-separated
            // form, so the trimming and splitting below mirror the section list.
            uint intReturn = GetPrivateProfileStringByByteArray(sSectionName,null,"DEFAULT_VALUE",baNames,(uint)baNames.Length,sFileName);
            string sNames = System.Text.Encoding.Default.GetString(baNames,0,(int)intReturn);
            if(sNames.EndsWith("\0"))
            {
                sNames = System.Text.Encoding.Default.GetString(baNames,0,(int)intReturn-1);
            }
            string[] saKeyArray = sNames.Split(new char[]{'\0'});
            // When the section does not exist, Windows copies the default into the buffer, so the
            // first element is the sentinel and the list stays empty.
            if(sNames != "" && saKeyArray[0] != "DEFAULT_VALUE")	//読込エラー(INIファイルが無い)場合はカラ配列を返す
            {
                foreach(string sKeyName in saKeyArray)
                {
                    arrKeylist.Add(sKeyName);
                }
            }  
            return arrKeylist;
        }

    }
}
