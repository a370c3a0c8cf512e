/*
 * Converts between one CSV record string and an array of its fields. CreateCSVLine wraps each
 * field from CreateCSVItem in quotes and joins them with commas, so it needs at least one field
 * because it reads sItems[0] first. RestoreCSVLine splits at commas outside quotes and passes each
 * field to RestoreCSVItem, which undoes the escaping, so a line break in a field comes back as
 * CRLF.
 */
using System;

namespace Common
	{

	//=======================================================
	/// <summary>
	/// CSVのレコード解析クラス
	/// </summary>
	/// <remarks>
	/// CSVのレコードを配列に分割するメソッドを公開しています。
	/// </remarks>
	/// <history date="2004/05/31">新規作成</history>
	//=======================================================
	public class CSVAnalysis
		{

		public CSVAnalysis()
			{
			}

		/// <summary>
		/// CSV形式のレコードを配列の項目に格納する
		/// </summary>
		/// <param name="str">レコードを表す文字列</param>
		/// <returns>解析した文字列の配列</returns>
		/// <exception cref="ArgumentNullException">strがnull(Nothing)</exception>
		public static string[] RestoreCSVLine(string str)
			{
			//--------------------------------------
			// 仮引数の確認
			//--------------------------------------
			if (str == null) throw new ArgumentNullException("str");

			//--------------------------------------
			// 変数
			//--------------------------------------
			int iChr, iLen, iNext;  // カーソル位置、文字列長、次の文字位置
			char chr;				// 文字
			string sWk;				// ワーク
			bool bDyohaku;			// 二重引用符中フラグ

			//--------------------------------------
			// 変数の初期化
			//--------------------------------------
			sWk = "";
			iChr = 0;
			iLen = str.Length;
			iNext = 0;
			chr = (char)0;
			bDyohaku = false;

			//--------------------------------------
			// 文字列の解析
			//--------------------------------------
			System.Collections.ArrayList ary = new System.Collections.ArrayList();

			// Each double quote flips bDyohaku, so a comma separates fields only outside quotes; a
			// doubled quote flips the flag twice and leaves it as it was.
			for (; iChr < iLen; iChr++)
				{
				chr = str[iChr];

				// 二重引用符中でなく、文字列の区切りの場合
				if (bDyohaku == false && chr == ',')
					{
					// The field runs from iNext up to the comma, and one enclosing quote pair is
					// removed, e.g. for "a","b""c" the first field "a" becomes a.
					sWk = str.Substring(iNext, iChr - iNext);
					if (sWk.StartsWith("\"") && sWk.EndsWith("\""))
						sWk = sWk.Substring(1, sWk.Length - 2);
					ary.Add(sWk);
					iNext = iChr + 1;
					}

				// 二重引用符
				else if (chr == '"')
					{
					bDyohaku = !bDyohaku;
					}
				}

			//--------------------------------------
			// 作業文字列の格納
			//--------------------------------------
			if (chr == ',')
				{
				// A record that ends in a comma gets a final empty field, e.g. a,b, gives a, b and
				// an empty item.
				ary.Add("");
				}
			else
				{
				// Otherwise the text after the last separator is the last field; an empty record
				// gives one empty field, since chr stays (char)0 and Substring(0, 0) is empty.
				sWk = str.Substring(iNext, iChr - iNext);
				if (sWk.StartsWith("\"") && sWk.EndsWith("\""))
					sWk = sWk.Substring(1, sWk.Length - 2);
				ary.Add(sWk);
				}

			//--------------------------------------
			// 戻り値の作成
			//--------------------------------------
			string[] str2 = (string[])ary.ToArray(typeof(string));

			//--------------------------------------
			// 文字列の特殊文字変換
			//--------------------------------------
			for (int i = 0; i < str2.Length; i++)
				{
				str2[i] = RestoreCSVItem(str2[i]);
				}

			//--------------------------------------
			// 戻り値の作成
			//--------------------------------------
			return str2;
			}


		/// <summary>
		/// 配列のフィールドをCSV形式の文字列に変換
		/// </summary>
		/// <param name="sItems">フィールドの配列</param>
		/// <returns>CSV形式に変換した文字列</returns>
		public static string CreateCSVLine(string[] sItems)
			{
			//--------------------------------------
			// 変数
			//--------------------------------------
			string sCSV;


			//--------------------------------------
			// 最初の項目の変換
			//--------------------------------------
			sCSV = CreateCSVItem(sItems[0]);


			//--------------------------------------
			// 残りの項目がある場合
			//--------------------------------------
			for (int i = 1; i < sItems.Length; i++)
				{
				//--------------------------------------
				// 文字連結
				//--------------------------------------
				sCSV += "," + CreateCSVItem(sItems[i]);
				}

			//--------------------------------------
			// 戻り値の作成
			//--------------------------------------
			return sCSV;
			}

		/// <summary>
		/// 特殊文字タグをCSVの形式と置き換える
		/// </summary>
		/// <param name="sItem">置き換える文字列</param>
		/// <returns>置き換えた文字列</returns>
		public static string CreateCSVItem(string sItem)
			{
			//--------------------------------------
			// 変数
			//--------------------------------------
			string sWk;

			//--------------------------------------
			// 文字列の置き換え
			//--------------------------------------
			sWk = sItem.Replace("\\", "\\\\");
			// Quotes are doubled so they cannot end the quoted field, e.g. a"b becomes a""b and
			// then "a""b".
			sWk = sWk.Replace("\"", "\"\"");
			// CRLF is reduced to LF first so that each line break becomes exactly one backslash-n
			// pair; backslashes were doubled before this, so a literal backslash followed by n
			// becomes \\n and stays distinct.
			sWk = sWk.Replace("\r\n", "\n").Replace("\n", "\\n");
			sWk = "\"" + sWk + "\"";

			//--------------------------------------
			// 戻り値の作成
			//--------------------------------------
			return sWk;
			}

		/// <summary>
		/// Reverses CreateCSVItem for one field already split out by RestoreCSVLine, e.g. a""b\\
		/// becomes a"b\.
		/// </summary>
		private static string RestoreCSVItem(string sItem)
			{
			string sWk = sItem;

			//--------------------------------------
			// 文字列の特殊文字置換
			// [RestoreCSVLineで使用]
			//--------------------------------------
			// RestoreCSVLineが外した後の "" は項目中の " なので外さない
			if (sWk.StartsWith("\"") && !sWk.StartsWith("\"\"")) sWk = sWk.Substring(1);
			if (sWk.EndsWith("\"") && !sWk.EndsWith("\"\"")) sWk = sWk.Substring(0, sWk.Length - 1);
			// Doubled quotes collapse to one, and then the regex reads escapes from the left, so
			// \\n yields a backslash followed by n rather than a line break.
			sWk = sWk.Replace("\"\"", "\"");
			// \\ と \n は左から 1 つずつ戻す
			sWk = System.Text.RegularExpressions.Regex.Replace(sWk, @"\\[\\n]", m => m.Value == @"\n" ? "\r\n" : "\\");

			return sWk;
			}

		}
	}
