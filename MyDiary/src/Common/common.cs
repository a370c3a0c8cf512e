/*
 * Static helpers for timestamped console output, dumping a Hashtable, and reading Windows folder
 * variables. ConvertShiftJis round-trips a string through code page 932, so characters that code
 * page cannot hold come back as its fallback character.
 */
using System;
using System.Text;
using System.Collections;

namespace Common
{
	/// <summary>
	/// 共通関数
	/// </summary>
	public class Common
	{
		public Common()
		{
		}

		/// <summary>
		/// debug用コンソールデバッグメソット＋時刻表示
		/// </summary>
		public static void debug(string _smsg)
		{
			DateTime dt = System.DateTime.Now;
			// Two-digit year with 24-hour time, put in brackets before the message.
			string sDateTime = dt.ToString("yy/MM/dd HH:mm:ss");

			Console.WriteLine("[" + sDateTime + "]"+_smsg);
		}
		
		/// <summary>
		/// Shift-JISに変換します。
		/// </summary>
		/// <param name="val">変換したい文字列</param>
		/// <returns>Shift-JISに変換された文字列</returns>
		public static string ConvertShiftJis(string val)
		{
			//いったんバイト配列に変換
			byte[] byteArray = Encoding.GetEncoding(932).GetBytes(val);
			//バイト配列からStringに戻す。
			return  Encoding.GetEncoding(932).GetString(byteArray);
		}

		//Hashtableの内容を表示
		public static void debugHashtable(Hashtable _hash)
		{
			IDictionaryEnumerator ienum = _hash.GetEnumerator();
			while (ienum.MoveNext())
			{
				// Keys and values are cast to string, so any other type throws
				// InvalidCastException.
				string sKey = (string)ienum.Key;
				string sVal = (string)_hash[sKey];

				Console.WriteLine(sKey+"="+sVal);
			}
		}

		//WindowsDirectoryを返す
		public static string getWindowsDir()
		{
			// Null when the variable is not set, and the same holds for getTempDir.
			string sPath = System.Environment.GetEnvironmentVariable("windir");
			return sPath;
		}

		//TempDirectoryを返す
		public static string getTempDir()
		{
			string sPath = System.Environment.GetEnvironmentVariable("temp");
			return sPath;
		}
	}
}
