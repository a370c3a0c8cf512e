/*
 * Wraps Win32 INI-file and window functions from kernel32 and user32 for the rest of the program.
 * The overloads that take no file name read and write the file held in INI_FILENAME, which is
 * copied from Const.INI_FILE_NAME when the class's static fields are set up. String reads use a
 * 512-character StringBuilder. The section and key listings call the ANSI entry point with a
 * 1024-byte array and split the returned null-separated block into an ArrayList. The message
 * constants and window functions are not used inside the class; callers pass them to SendMessage
 * and the other declarations.
 */
namespace Common
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Collections;
	using System.Data;

	/// <summary>
	/// API Dll
	/// </summary>
	public class API
	{
		/// <summary>ベース用マウスボタンを押す</summary>
		public const int WM_LBUTTONDOWN = 0x0201;
		/// <summary>ベース用マウスボタンを離す</summary>
		public const int WM_LBUTTONUP = 0x0202;
		/// <summary>ベース用マウスボタンを離す</summary>
		public const int WM_MBUTTONDOWN = 0x0207;
		/// <summary>ベース用キーボードボタンを押す</summary>
		public const int WM_KEYDOWN = 0x0100;
		/// <summary>ベース用キーボードボタンを押す</summary>
		public const int WM_KEYUP = 0x0101;
		/// <summary>ベース用クリック</summary>
		public const int BM_CLICK = 0x00F5;

		/// <summary>ＡＰＩ指定文字列をｉｎｉファイルから取り出す</summary>
		/// <param name="lpApplicationName">セクション名</param>
		/// <param name="lpEntryName">キー名</param>
		/// <param name="lpDefault">見つからなかった場合の戻り値</param>
		/// <param name="lpReturnedString">取得した文字列のコピー先を指定するバッファへのポインタ</param>
		/// <param name="nSize">取得したい文字列の最大長をバイト数で指定</param>
		/// <param name="lpFileName">ｉｎｉファイルのファイル名</param>
		/// <returns>取得に成功したバイト数</returns>
		[DllImport("kernel32.dll")]
		public static extern uint GetPrivateProfileString(
			string lpApplicationName, 
			string lpEntryName, 
			string lpDefault, 
			StringBuilder lpReturnedString, 
			uint nSize, 
			string lpFileName);

		/// <summary>
		/// ＡＰＩ整数値を取り出すＤＬＬ
		/// </summary>
		/// <param name="lpApplicationName">セクション名</param>
		/// <param name="lpKeyName">キー名</param>
		/// <param name="nDefault">デフォルト値</param>
		/// <param name="lpFileName">ファイル名</param>
		/// <returns>キーの値</returns>
		[DllImport("KERNEL32.DLL")]
		public static extern int GetPrivateProfileInt(
			string lpApplicationName, 
			string lpKeyName, 
			int nDefault, 
			string lpFileName);

		/// <summary>ＡＰＩ文字列を書き込むＤＬＬ</summary>
		/// <param name="lpApplicationName">セクション名</param>
		/// <param name="lpEntryName">キー名</param>
		/// <param name="lpEntryString">書き込む値</param>
		/// <param name="lpFileName">ファイル名</param>
		/// <returns>書き込みのいずれかが成功した時は、値は0以外</returns>
		[DllImport("kernel32.dll")]
		public static extern uint WritePrivateProfileString(
			string lpApplicationName, 
			string lpEntryName, 
			string lpEntryString, 
			string lpFileName);

		/// <summary>ＡＰＩ指定文字列を取り出す</summary>
		[DllImport("KERNEL32.DLL", EntryPoint="GetPrivateProfileStringA", CharSet=CharSet.Ansi)]
		private static extern uint GetPrivateProfileStringByByteArray(
			string lpAppName, 
			string lpKeyName, 
			string lpDefault, 
			byte[] lpReturnedString, 
			uint nSize, 
			string lpFileName);

		/// <summary>System全般機能</summary>
		/// <param name="hwnd">WindowsのHANDLE値</param>
		/// <param name="wMsg">メッセージ</param>
		/// <param name="wParam">extra info</param>
		/// <param name="lParam">extra info</param>
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>CreateProcessでexeが起動したときに有効なWindowを見つける</summary>
		/// <param name="lpClassName">クラスネーム</param>
		/// <param name="lpWindowName">Window名</param>
		/// <returns>呼出された WindowのHWND</returns>
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(
			string lpClassName,
			string lpWindowName);

		/// <summary>指定ウィンドウの表示状態を調べる</summary>
		/// <param name="hWnd">Window Handle</param>
		/// <returns>指定ウィンドウが表示状態なら0以外</returns>
		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		/// <summary>指定ウィンドウをControlする</summary>
		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// ＫＥＲＮＥＬ３２.ＤＬＬ
		/// </summary>
		/// <param name="sApplicationName">Section</param>
		/// <param name="sEntryName">EntryName</param>
		/// <param name="sDefault">デフォルト値</param>
		public static string GetPrivateProfileString(
			string sApplicationName,
			string sEntryName,
			string sDefault)
		{
			// The capacity is passed as nSize, so a stored value longer than 511 characters comes
			// back cut short, because one place is kept for the terminating null.
			StringBuilder buffer = new StringBuilder(512);

			// The returned character count is ignored. When the section or key is missing, Windows
			// copies sDefault into the buffer, so the caller gets sDefault back.
			GetPrivateProfileString(sApplicationName, 
				sEntryName, sDefault, buffer, 
				(uint)buffer.Capacity, INI_FILENAME);
            
			return buffer.ToString();
		}
		/// <summary>
		/// ＫＥＲＮＥＬ３２.ＤＬＬ
		/// </summary>
		/// <param name="sApplicationName">Section</param>
		/// <param name="sEntryName">EntryName</param>
		/// <param name="sDefault">デフォルト値</param>
		/// <param name="sFileName">ファイル名</param>
		public static string GetPrivateProfileString(
			string sApplicationName,
			string sEntryName,
			string sDefault,
			string sFileName)
		{
			// Same as the overload above but reads sFileName. For a name without a directory,
			// Windows looks in the Windows directory, not the working directory.
			StringBuilder buffer = new StringBuilder(512);

			GetPrivateProfileString(sApplicationName, 
				sEntryName, sDefault, buffer, 
				(UInt32)buffer.Capacity, sFileName);

			return buffer.ToString();
		}

		/// <summary>
		/// ＫＥＲＮＥＬ３２.ＤＬＬ
		/// </summary>
		public static int GetPrivateProfileInt(
			string sApplicationName,
			string sEntryName,
			int iDefault)
		{
			// iniファイルファイル
			int ipara = GetPrivateProfileInt(sApplicationName,sEntryName,iDefault,INI_FILENAME);

			// GetPrivateProfileInt hands back iDefault when the key is absent from system.ini.
			return ipara;
		}

		/// <summary>
		/// ＫＥＲＮＥＬ３２.ＤＬＬ
		/// </summary>
		/// <param name="sApplicationName">セクション名</param>
		/// <param name="sEntryName">キー名</param>
		/// <param name="sEntryString">書き込む値</param>
		public static uint WritePrivateProfileString(
			string sApplicationName,
			string sEntryName,
			string sEntryString)
		{
			// Writes into the file held in INI_FILENAME. Windows creates the file, section or key
			// as needed, and a null sEntryString deletes the key.
			return WritePrivateProfileString(sApplicationName, sEntryName , sEntryString, INI_FILENAME);
		}
		/// <summary>
		/// IniファイルのSectionリストを取り出す
		/// </summary>
		public static ArrayList GetPrivateProfileSectionList(string sFileName)
		{
			// An empty list, never null, is returned when the default marker comes back.
			ArrayList SectionList = new ArrayList();

			// With a null section name, the ANSI call copies every section name into the array,
			// each ending in a null byte. ret counts the bytes copied, not including the final
			// extra null. A list longer than 1024 bytes is cut off.
			byte[] stringData = new byte[1024];

			// 第１引数にnull
			uint ret = GetPrivateProfileStringByByteArray(null,
				null,
				"DEFAULT_VALUE",
				stringData,
				(uint)stringData.Length,
				sFileName);
			// sectionを全て取り出す
			string sSections = Encoding.Default.GetString(stringData,0,(int)ret);

			// 終端が\0で終了しているので最後の文字は削除しておく
			if(sSections.EndsWith("\0"))
			{
				// Decodes one byte fewer to drop the null after the last name. For example, the
				// bytes A\0BC\0 with ret 5 become "A\0BC", which splits into A and BC.
				sSections = Encoding.Default.GetString(stringData,0,(int)ret-1);
			}

			// 取得したsection群を\0で分解しArrayListならず　
			string[] sectionStrList = sSections.Split('\0');

			// Split returns at least one element even for an empty string, so when ret is 0 the
			// list gets one empty entry.
			if(sectionStrList.Length >= 1)
			{
				// セクションが取り出せていたらArrayListに詰めて返す
				if(sectionStrList[0] != "DEFAULT_VALUE")
				{
					// Reached only when the first entry is not the "DEFAULT_VALUE" marker, which
					// means real names were copied; every piece, in file order, is added.
					foreach(string sSection in sectionStrList)
					{
						SectionList.Add(sSection);
					}
				}
			}
			// Holds one string per section, without brackets.
			return SectionList;
		}

		/// <summary>
		/// IniファイルのKeyリストを取り出す
		/// </summary>
		public static ArrayList GetPrivateProfileKeyList(string sSectionName,string sFileName)
		{
			// Same procedure as GetPrivateProfileSectionList, except that the section name is
			// given and the null key name makes Windows list every key of that section.
			ArrayList KeyList = new ArrayList();

			byte[] stringData = new byte[1024];

			// ret counts the copied bytes without the final extra null, and a list longer than the
			// 1024-byte array is cut off.
			uint ret = GetPrivateProfileStringByByteArray(sSectionName,
				null,
				"DEFAULT_VALUE",
				stringData,
				(uint)stringData.Length,
				sFileName);
			// keyを全て取り出す
			string sKeys = Encoding.Default.GetString(stringData,0,(int)ret);

			// 終端が\0で終了しているので最後の文字は削除しておく
			if(sKeys.EndsWith("\0"))
			{
				// Drops the null after the last key name before splitting, so "K1\0K2\0" becomes
				// K1 and K2.
				sKeys = Encoding.Default.GetString(stringData,0,(int)ret-1);
			}

			// 取得したkey群を\0で分解
			string[] keyStrList = sKeys.Split('\0');

			// As with sections, ret of 0 leaves one empty entry in the list.
			if(keyStrList.Length >= 1)
			{
				// KEYが取り出せていたらArrayListに詰めて返す
				if(keyStrList[0] != "DEFAULT_VALUE")
				{
					// Adds every key name when the first entry is not the marker.
					foreach(string sKey in keyStrList)
					{
						KeyList.Add(sKey);
					}
				}
			}
			return KeyList;

		}
		/// <summary>
		/// Set from Const.INI_FILE_NAME, which is based on Application.StartupPath. Later changes
		/// to Const.INI_FILE_NAME do not reach this copy.
		/// </summary>
		private static string INI_FILENAME = Common.Const.INI_FILE_NAME;


	}
}
