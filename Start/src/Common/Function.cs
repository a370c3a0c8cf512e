/*
 * Collects static helpers used across the program: message boxes, CSV splitting, DataSet copying,
 * rounding of whole numbers, hex parsing, string repetition, quoting of text above U+00FF,
 * Shift_JIS byte counts, registry access under HKEY_CURRENT_USER, environment paths, a timed wait,
 * image cropping and console dumps of Hashtables and DataSets. The methods keep no state between
 * calls. Each works only on its arguments, the registry, the environment, the screen or the
 * console, so they can be called in any order.
 */
namespace Common
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Collections;
	using System.Text;
	using System.Net;
	using System.Data;
	using Microsoft.Win32;
	using System.Diagnostics;

	/// <summary>
	/// Common　共通ファンクション
	/// </summary>
	public class Function
	{
		/// <summary>
		/// Every public member is static; the only instance member is the private DosWindow.
		/// </summary>
		public Function()
		{
		}
		/// <summary>
		/// Message
		/// </summary>
		/// <param name="sMsg">メッセージ</param>
		/// <returns>DialogResult</returns>
		public static DialogResult ShowMessageBox(string sMsg) 
		{
			// Uses the information style with a single OK button.
			return ShowMessageBox(sMsg, MessageBoxIcon.Asterisk);
		}
		/// <summary>
		/// Message
		/// </summary>
		/// <param name="sMsg">メッセージ</param>
		/// <param name="icon">アイコン</param>
		/// <returns>ダイアログ・ボタン等の識別子を表す DialogResult 値。</returns>
		public static DialogResult ShowMessageBox(string sMsg, MessageBoxIcon icon) 
		{
			DialogResult re = DialogResult.OK;
			// Information shares its value with Asterisk, Error and Stop share Hand, and Warning
			// shares Exclamation, so those names land in the matching cases. Only Question shows
			// an OK/Cancel pair, so it is the only case that can return Cancel.
			switch (icon) 
			{
				case MessageBoxIcon.Asterisk:
					re = MessageBox.Show(sMsg,"情報",MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
				case MessageBoxIcon.Question:
					re = MessageBox.Show(sMsg,"問い合わせ",MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
					break;
				case MessageBoxIcon.Exclamation:
					re = MessageBox.Show(sMsg,"情報",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					break;
				case MessageBoxIcon.Hand:
					re = MessageBox.Show(sMsg,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				default:
					re = MessageBox.Show(sMsg,"情報",MessageBoxButtons.OK,MessageBoxIcon.Information);
					break;
			}
			return re;
		}
		/// <summary>
		/// 文字列をCSVフォーマットとして、カンマで区切り配列にして返す
		/// </summary>
		/// <param name="str">CSV形式の文字列</param>
		/// <returns>変換後の文字列（""で囲まれた文字列は""を取り除く）</returns>
		public static string[] SplitCSVString(string str)
		{
			if (str == null)
			{
				throw new ArgumentNullException("str");
			}
			int i, len, start;
			string buf = "";
			char lastc;
			bool flag;

			i = 0;
			len = str.Length;
			start = 0;
			lastc = '\0';
			flag = false;

			ArrayList ret = new ArrayList();

			// Walks the string once. A comma outside quotes ends a field, and each double quote
			// flips flag, so commas inside quotes stay in the field. Example: a,"b,c", gives a,
			// then b,c, then an empty last field.
			for (; i < len; i++)
			{
				lastc = str[i];

				// flag : ""で囲まれた特殊な文字列かどうか
				if ((!flag) && (lastc == ','))
				{
					// Surrounding quotes are removed only when the field both starts and ends with
					// one. Doubled quotes inside are kept, so "x""y" becomes x""y.
					buf = str.Substring(start, i - start);
					if (buf.StartsWith("\"") && buf.EndsWith("\""))
					{
						buf = buf.Substring(1, buf.Length - 2);
					}
					ret.Add(buf);
					start = i + 1;
				}
				else if (lastc == '"')
				{
					flag = !flag;
				}
			}

			// A trailing comma adds one empty field. Otherwise the text after the last comma is
			// the final field, so an empty input yields one empty string.
			if (lastc == ',')
			{
				ret.Add("");
			}
			else 
			{
				buf = str.Substring(start, i - start);
				if (buf.StartsWith("\"") && buf.EndsWith("\""))
				{
					buf = buf.Substring(1, buf.Length - 2);
				}
				ret.Add(buf);
			}

			return (string[])ret.ToArray(typeof(string));
		}
		/// <summary>
		/// ＤＳ←ＤＳ
		/// </summary>
		/// <param name="ds">IN DataSet</param>
		/// <param name="dsOUT">OUT DataSet</param>
		public static void DataSetCopy(DataSet ds,DataSet dsOUT) 
		{
			// データクリア
			dsOUT.Clear();

            // With several tables, rows go into the dsOUT table of the same name, so dsOUT must
            // already hold each table with a matching column layout. With one table, rows go into
            // dsOUT's first table, whatever its name. Rows are added by value through ItemArray.
            if (ds.Tables.Count > 1) 
            {
                foreach(DataTable dt in ds.Tables) 
                {
                    DataTable dtNew = dsOUT.Tables[dt.TableName];
                    foreach(DataRow dr in dt.Rows) 
                    {
                        dtNew.Rows.Add(dr.ItemArray);
                    }
                }
            } 
            else 
            {
                DataTable dtOut = dsOUT.Tables[0];
                foreach(DataRow dr in ds.Tables[0].Rows) 
                {
                    dtOut.Rows.Add(dr.ItemArray);
                }
            }

			// The source DataSet is disposed here. Setting ds to null only clears the parameter,
			// so the caller's variable still refers to the disposed object.
			ds.Dispose();
			ds = null;
		}
		/// <summary>
		/// 丸め
		/// </summary>
		/// <param name="lValue">値</param>
		/// <param name="iType">（0:小丸め）、（1:大丸め）</param>
		public static long NumberMarume(long lValue,int iType) 
		{
			// Zero and negative values come back unchanged.
			if (lValue <= 0) 
				return lValue;

			// lDigit is the place value of the leading digit: 347 has three digits, so lDigit is
			// 100.
			int iLength = lValue.ToString().Length;
			long lDigit = (long)Math.Pow(10,iLength-1);
			int i;

			if(iType== 0)
			{
				// Rounds down to the leading digit. For 347, 400 is the first multiple above it,
				// so 3*100 = 300 comes back, and 300 itself also stays 300.
				for(i=0;i<10;i++)
				{
					if(i*lDigit > lValue)
						break;
				}
				return (i-1)*lDigit;
			}
			else 
			{ // 大
				// Rounds up. For 347 the first multiple not below it is 400. For 950 no multiple
				// up to 900 qualifies, the loop ends with i at 10, and 1000 comes back.
				for(i=0;i<10;i++)
				{
					if(i*lDigit >= lValue)
						break;
				}
				return (i)*lDigit;
			}
		}
		/// <summary>
		/// ２桁丸め
		/// </summary>
		/// <param name="lValue">値</param>
		/// <param name="iType">（0:小丸め）、（1:大丸め）</param>
		public static long NumberMarume2(long lValue,int iType) 
		{
			long lReturn = 0;

			if (lValue <= 0)
				return lValue;

			int iLength = lValue.ToString().Length;
			// Keeps the top two digits: 3456 has four digits, so lDigit is 100. For a one-digit
			// value Math.Pow gives 0.1, which the cast turns into 0.
			long lDigit = (long)Math.Pow(10,iLength-2);

			if(iType== 0)
			{
				// Down: 3456 becomes (3456/100)*100 = 3400, and a one-digit value gives 0.
				if (lDigit == 0)
				{
					lReturn = 0;
				}
				else
				{
					long lRet = (lValue / lDigit) * lDigit;
					lReturn = lRet;
				}
			}
			else
			{
				// Up: 3456 gives 3400 + 100 = 3500, and exactly 3400 also gives 3500, because
				// lDigit is added even when nothing was cut off. A one-digit value gives 10.
				if (lDigit == 0)
				{
					lReturn = 10;
				} else {
					long lRet = (lValue / lDigit) * lDigit;
					lReturn = lRet + lDigit;
				}
			}

			return lReturn;

		}

		/// <summary>
		/// 位置
		/// </summary>
		/// <param name="lValue">値</param>
		public static long NumberMultiple5(long lValue ) 
		{
			long lReturn = lValue;

			// Looks only at the first digit of the whole number, then adjusts the units place. A
			// first digit of 1 to 4 sets the units digit to 5, so 347 becomes 345. A first digit
			// of 6 to 9 moves to the next ten, so 812 becomes 820. A first digit of 5 leaves the
			// value unchanged.
			int iFirst = int.Parse(lValue.ToString().Substring(0,1));
			if(iFirst >=1 && iFirst <5)
			{
				lReturn = lValue/10*10 + 5;
			}
			if(iFirst >=6 && iFirst <=9)
			{
				lReturn = lValue/10*10 + 10;
			}

			return lReturn;
		}
		/// <summary>
		/// 位置
		/// </summary>
		/// <param name="lValue">値</param>
		public static long NumberMultiple10(long lValue ) 
		{
			long lReturn = 0;

			// Rounds up to the next multiple of 10 with a decimal Ceiling: 23 gives 2.3, then 3,
			// then 30. 20 stays 20, and -23 gives -20.
			lReturn = (long)(Math.Ceiling((decimal)(lValue/10.0))*10);

			return lReturn;

		}
		/// <summary>
		/// 乱数並べ替え
		/// </summary>
		public static void NumberOrder(ref int lValue1 ,ref int lValue2) 
		{
			int lTemp =0;

			// Swaps only when the second value is smaller, so afterwards lValue1 <= lValue2; equal
			// values are left alone.
			if (lValue2 < lValue1 ) 
			{
				lTemp = lValue1;
				lValue1 = lValue2;
				lValue2 = lTemp;
			}

		}
		/// <summary>
		/// 乱数並べ替え
		/// </summary>
		public static void NumberOrder(ref long lValue1 ,ref long lValue2) 
		{
			long lTemp =0;

			// Same ordering for long values.
			if (lValue2 < lValue1 ) 
			{
				lTemp = lValue1;
				lValue1 = lValue2;
				lValue2 = lTemp;
			}

		}
		/// <summary>
		/// Hex2int　データ変換
		/// </summary>
		/// <param name="x">データ</param>
		/// <returns>Int</returns>
		public static int Hex2int(string x)
		{
			// Lower-casing first makes both the 0X prefix and the digits A to F case-insensitive.
			x = x.ToLower();
			if (x.IndexOf("0x") == 0)
			{
				x= x.Substring(2);
			}
			int ret = 0;
			string chars = "0123456789abcdef";
			for (int i = 0; i < x.Length; i++)
			{
				// Each digit shifts the total one hex place: "0x1F" becomes "1f", giving 1 and
				// then 1*16 + 15 = 31. More than eight digits wrap around int in the default
				// unchecked context.
				ret = ret * 16 + chars.IndexOf(x[i]);
			}
			return ret;
		}

		/// <summary>
		/// 文字の繰返しを再現する関数
		/// </summary>
		/// <param name="n">戻り値となる文字列の長さ</param>
		/// <param name="s">繰り返したい文字列</param>
		/// <returns>戻り値となる文字列</returns>
		public static string GetRepeatString(int n,string s)
		{

			string ret="";

			// Concatenates s n times; an n of 0 or less gives an empty string.
			for( int i=1; i<=n; i++)
			{
				ret += s;
			}

			return ret; 
		}

		/// <summary>
		/// 文字の繰返しを再現する関数
		/// </summary>
		/// <param name="dd">値</param>
		/// <param name="s">繰り返したい文字列</param>
		/// <param name="iRate">比率</param>
		/// <returns>戻り値となる文字列</returns>
		public static string GetRepeatString(double dd,string s,int iRate)
		{

			string ret="";
			// Adds one copy for each 1/iRate step from 1.0 up to dd. With dd 2.0 and iRate 2, wSum
			// runs through 1.0, 1.5 and 2.0, so three copies come back. A dd below 1.0 gives an
			// empty string.
			double wBox = 1.0 /iRate;
			double wSum = 1.0;

			while( wSum <= dd )
			{
				ret += s;
				wSum += wBox;
			}

			return ret; 
		}

		///<summary>
		/// 引数の記述に対して半角英数以外の文字列の前後に"を追加する
		/// "で囲まれた領域に対してはその前後に"を付加しない
		///</summary>
		///<param name="statement">記述</param>
		///<returns>変換結果の記述</returns>
		public static string CompJString(string statement )
		{
			// Null, empty and blank statements come back as they are.
			if( statement == null || statement.Trim().Equals( "" ) )
				return statement;

			StringBuilder sb = new StringBuilder( statement );
			// sb receives the inserted quotes while ch keeps the original text, so j is the
			// matching position in sb and moves one further for each inserted quote.
			int pos = 0;
			int j = 0;
			bool stringflag = false;
			bool wordflag = false;
			char[] ch = statement.ToCharArray();
			while( pos < ch.Length )
			{
				// A single quote toggles stringflag, and nothing between single quotes is changed.
				char c = ch[pos];

				// 文字列チェック,"抜けチェック
				if( c == '\'' )
				{
					// 文字列検出時のトグル
					stringflag = !stringflag;
				}
				else if(!stringflag && !wordflag && !isAscii( c ) )
				{
					// 文字開始抜け対策
					if( pos == 0 || 
						(0 < pos && ch[pos-1] != '"' || 1 < pos && !isAscii( ch[pos-2])))
					{
						// Opens a quote before a run of characters above U+00FF. The quote is
						// skipped only when the previous character is a double quote and the one
						// before that, if any, is within U+0000 to U+00FF. Example: a漢b becomes
						// a"漢"b.
						sb.Insert( j , "\"" );
						++ j;
					}
					wordflag = true;
				}
				else if( !stringflag )
				{
					if( wordflag && isAscii( c ) )
					{
						// 文字終了抜け対策
						if( c != '\"' )
						{
							// Closes the quote at the first character in U+0000 to U+00FF after
							// the run, unless that character is itself a double quote. In the a漢b
							// example the quote goes in before b.
							sb.Insert( j , "\"" );
							++ j;
						}
						wordflag = false;
					}
				}

				++pos;
				++j;
			}

			// 文字列が最終行にある場合の対応
			if( wordflag )
			{
				// A run that reaches the end of the text gets its closing quote appended.
				sb.Insert( sb.Length,'\"');
			}

			// When no quote was inserted, the original instance is returned.
			string ret = ( statement.Length == sb.Length ) ? statement : sb.ToString();
			return ret; 

		}
		/// <summary>
		/// アスキー文字？
		/// </summary>
		/// <param name="c">char</param>
		private static bool isAscii(char c)
		{
			// chech if it's ascii charactor
			if( '\u0000' <= c && c <= '\u00FF')
				return true;

			// Characters above U+00FF, such as kana and kanji, end here. The accepted range holds
			// Latin-1 letters such as é as well as ASCII.
			return false;
		}

		/// <summary>
		/// 文字列のバイト数取得
		/// </summary>
		/// <param name="sValue">テキスト</param>
		/// <returns>バイト数</returns>
		public static int GetByteCount(string sValue)
		{
			// Code page 932 is Shift_JIS, where half-width characters take one byte and full-width
			// ones two, so "A漢" counts as 3.
			return Encoding.GetEncoding(932).GetByteCount(sValue);

		}

		/// <summary>
		/// convert shift jis
		/// </summary>
		/// <example>convertShiftJis("???")</example> 
		public static string ConvertShiftJis(string val) 
		{
			// Round-trips through code page 932, so characters Shift_JIS cannot represent come
			// back replaced, while the rest stay as they were.
			byte[] a =Encoding.GetEncoding(932).GetBytes(val);
			return Encoding.GetEncoding(932).GetString(a);
		}

		///
		/// レジストリエディタ
		///
		/// <summary>
		/// レジストリ書込
		/// </summary>
		/// <param name="sSection">セクション </param>
		/// <param name="sKey">キー</param>
		/// <param name="sValue">値</param>
		public static void RegisterWrite(string sSection,string sKey,string sValue) 
		{
			//レジストリキー オープン
			RegistryKey resKey = Registry.CurrentUser.CreateSubKey(sSection);
			// CreateSubKey opens the key under HKEY_CURRENT_USER, creating it and any missing
			// parents if needed. The value is stored as a string.
			resKey.SetValue(sKey,sValue);			//第１引数に項目名を							//第２引数に値
			resKey.Close();								//閉じる
		}
		/// <summary>
		/// レジストリ値取り
		/// </summary>
		/// <param name="sSection">セクション</param>
		/// <param name="sKey">キー</param>
		/// <param name="sDefault">デフォルト値</param>
		/// <returns>値</returns>
		public static string RegisterValue(string sSection,string sKey,string sDefault) 
		{
			string sValue = sDefault;
			RegistryKey resKey = Registry.CurrentUser.OpenSubKey(sSection, false);

			// A missing key returns sDefault. GetValue also returns sDefault for a missing value,
			// and the cast throws when the stored value is not a string.
			if (resKey == null) {
				return sDefault;
			}
			sValue = (string)resKey.GetValue(sKey,sDefault);
			resKey.Close();
			return sValue;
		}
		/// <summary>
		/// レジストリ削除
		/// </summary>
		/// <param name="sSection">セクション</param>
		/// <param name="sKey">キー</param>
		/// <param name="sValue">値</param>
		public static void RegisterDelete(string sSection,string sKey,string sValue) 
		{
			// Opens the key for writing. The false arguments make DeleteValue and DeleteSubKey
			// ignore a missing value or a missing child key named literally "subkey".
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(sSection, true); 
			rk.DeleteValue(sKey,false); 
			rk.DeleteSubKey("subkey",false); 
			rk.Close(); 
		}
		/// <summary>
		/// OSのインストールされているディレクトリ
		/// </summary>
		/// <returns>OSのインストールされているディレクトリ</returns>
		public static string GetWindowsDir()
		{
            // Null when the windir variable is not set.
            string re = Environment.GetEnvironmentVariable("windir");
            return re;
		}
		/// <summary>
		/// System Dir
		/// </summary>
		/// <returns>OSのインストールされているディレクトリ</returns>
		public static string GetSystemDir(Environment.SpecialFolder sp)
		{
			// Resolves the given special folder, for example Environment.SpecialFolder.System for
			// the system directory.
			return Environment.GetFolderPath(sp);
		}
		
		/// <summary>
		/// テンポラリディレクトリを取得
		/// </summary>
		/// <returns>テンポラリディレクトリ名</returns>
		public static string GetTempDir()
		{
            // Reads the temp variable of the process environment, and is null when it is not set.
            string re = Environment.GetEnvironmentVariable("temp");
			return re;
		}

		/// <summary>
		/// DOS窓実行
		/// </summary>
		/// <param name="sCommand">コマンドライン</param>
		/// <returns>CMD結果文字列</returns>
		private string DosWindow(string sCommand)
		{
			// Runs sCommand through the interpreter named by ComSpec with /c, so it exits after
			// the one command and no console window appears.
			ProcessStartInfo info = new ProcessStartInfo();
			info.FileName = Environment.GetEnvironmentVariable("ComSpec");
			info.RedirectStandardInput = false;
			info.RedirectStandardOutput = true;
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			info.Arguments = "/c " + sCommand;
			Process p = Process.Start(info);
			// Reading all output before WaitForExit keeps the child from blocking on a full output
			// pipe, which would stall both processes.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}

		/// <summary>
		/// Moniter Size
		/// </summary>
		public static Size GetClientSize()
		{
			// Uses the bounds of the primary screen only, taskbar included; other monitors are
			// ignored.
			Rectangle rect = Screen.PrimaryScreen.Bounds;
			return new Size(rect.Width,Screen.PrimaryScreen.Bounds.Height);

		}

		/// <summary>
		/// IPアドレス取得
		/// </summary>
		public static string GetIPAddress() 
		{
			// Returns the first address DNS lists for the local host name, which may be IPv4 or
			// IPv6 depending on resolver order, and an empty string when none is listed.
			string host = Dns.GetHostName();
			IPAddress[] hostList = Dns.GetHostAddresses(host);
			if (hostList.Length > 0) 
			{
				return hostList[0].ToString();
			}
			return "";
		}

		/// <summary>
		/// Wait
		/// </summary>
		/// <param name="lMilliSecond">MilliSecond</param>
		public static void Wait(long lMilliSecond) 
		{
			// Waits without processing window messages, so the form does not repaint during the
			// wait.
			Wait(lMilliSecond , false);
		}
		/// <summary>
		/// Wait
		/// </summary>
		/// <param name="lMilliSecond">MilliSecond</param>
		public static void Wait(long lMilliSecond,bool bDoEvents) 
		{
			// A busy wait that uses a full CPU core; with bDoEvents set, window messages keep running
			// while it waits.
			DateTime wTo = System.DateTime.Now.AddMilliseconds(lMilliSecond);
			while (System.DateTime.Now < wTo) 
			{
				if (bDoEvents) Application.DoEvents();
			}
		}


		/// <summary>
		/// FileInfo only parses the path, so the file need not exist. A relative name is resolved
		/// against the current directory before its folder part is taken.
		/// </summary>
		public static string GetDirectory(string sFilename) 
		{
			FileInfo file = new FileInfo(sFilename);
			return file.Directory.ToString();
		}

		/// <summary>
		/// Returns the name and extension after the last separator.
		/// </summary>
		public static string GetFileName(string sFilename) 
		{
			FileInfo file = new FileInfo(sFilename);
			return file.Name;
		}

		/// <summary>
		/// hashtableのキーを取得
		/// </summary>
		/// <param name="hash">ハッシュテーブル</param>
		/// <returns>キーを配列で返す</returns>
		public static string[] GethashTableKeys(Hashtable hash)
		{
			// ハッシュ変換用
			//==============
			string[] sKeys = new string[hash.Count];

			//データキー
			//==============
			int iCnt = 0; //キー数のカウント

			//ハッシュを展開
			IDictionaryEnumerator e = hash.GetEnumerator();
			// Keys come out in the Hashtable's internal order, not insertion order, and each is
			// turned into text with ToString.
			while (e.MoveNext()) 
			{
				sKeys[iCnt] = e.Key.ToString();
				iCnt++;
			}
			return sKeys;
		}


		/// <summary>
		/// 部分切り出し
		/// </summary>
		/// <param name="imgSource">img</param>
		/// <param name="cutRect">位置</param>
		public static Image GetImagePart(Image imgSource, Rectangle cutRect)
		{
			// The new bitmap has exactly the cut size, and the caller owns it.
			Bitmap bmp = new Bitmap(cutRect.Width, cutRect.Height);
			Graphics g = Graphics.FromImage(bmp);

			// 指定した範囲だけコピーする
			g.DrawImage(imgSource, new Rectangle(0, 0, cutRect.Width, cutRect.Height), cutRect, System.Drawing.GraphicsUnit.Pixel);
			// Only the Graphics is disposed. Any part of cutRect outside the source leaves
			// transparent pixels in the result.
			g.Dispose();

			return bmp;
		}

		/// <summary>
		/// Makes every pixel of the given colour transparent, draws bmp at the top-left of gp, and
		/// then disposes both, so callers must not use either object afterwards.
		/// </summary>
		public static void ShowTransmit(Graphics gp, Bitmap bmp, Color color)
		{
			// 透過を指定
			bmp.MakeTransparent(color);
			// drawImageでPictureboxに描写
			gp.DrawImage(bmp, 0, 0);
			gp.Dispose();
			bmp.Dispose();
		}

		/// <summary>
		/// Hashtableデバッグ
		/// </summary>
		/// <param name="_hash">ハッシュテーブル</param>
		public static void DebugHashtable(Hashtable _hash) 
		{
			int inKey = 0;
			//ハッシュを展開
			IDictionaryEnumerator e = _hash.GetEnumerator();
			while (e.MoveNext()) 
			{
				// Keys and values are both cast to string, so the table must hold strings only.
				string sKey = (string)e.Key;
				string sValue = (string)e.Value;
				Console.WriteLine( "{0}:{1}={2}" ,inKey,sKey,sValue);
				inKey++;
			}
		}

		/// <summary>
		/// Hashtbale Key全取得
		/// </summary>
		/// <param name="hash">ハッシュテーブル</param>
		/// <returns>キーを返す</returns>
		public static string[] getHashKeys(Hashtable hash)
		{
			string[] w = new string[hash.Count];
			int inKey = 0;
			//ハッシュを展開
			ICollection keys = hash.Keys;
			// Unlike GethashTableKeys, the foreach casts each key to string, so a key that is not
			// a string throws InvalidCastException.
			foreach (string setKey in keys) 
			{
				w[inKey] = setKey;
				inKey++;
			}
			return w;
		}

		/// <summary>
		/// デバッグ出力
		/// </summary>
		public static void DispDataSet(DataSet ds)
		{
			// Prints only the first table: its name, row count, a header of column names, then
			// each row numbered from 0 with comma-separated values. A DataSet without tables or
			// columns throws.
			Console.WriteLine(ds.DataSetName);
			Console.WriteLine(ds.DataSetName + " Rows.Count=" +ds.Tables[0].Rows.Count);
			Console.Write("No:" + ds.Tables[0].Columns[0].ColumnName );
			for( int j = 1; j < ds.Tables[0].Columns.Count; j++) 
			{
				Console.Write("," + ds.Tables[0].Columns[j].ColumnName);
			}
			Console.WriteLine("");

			for (int i=0; i< ds.Tables[0].Rows.Count; i++) {
				Console.Write(i + ":" + ds.Tables[0].Rows[i][0].ToString() );
				for( int j = 1; j < ds.Tables[0].Columns.Count; j++) {
					Console.Write("," + ds.Tables[0].Rows[i][j].ToString());
				}
				Console.WriteLine("");
			}
		}

		/// <summary>
		/// デバッグ出力
		/// </summary>
		public static void DispDataRow(DataRow row)
		{
			// Any failure, such as a row with no columns, is printed instead of thrown.
			try
			{
				Console.Write("ROW=" + row[0].ToString() );
				for( int j = 1; j < row.ItemArray.Length; j++) 
				{
					Console.Write("," + row[j].ToString());
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("DispDataRow()\n" + e);
			}
		}
	}

}
