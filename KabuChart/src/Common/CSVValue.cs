/*
 * Holds one CSV row for CSVAccess: the column numbers and values that identify it, and the full
 * column values to write. IsKeyLine matches a split line against the keys, and GetLine joins
 * Values with commas without quoting.
 */
using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// CSV値クラス
	/// </summary>
	public class CSVValue
	{
		private Hashtable m_hashKey = new Hashtable();		//!<キー項目
		public string[] Values;								//!<格納項目値

		/// <summary>
		/// キー項目を追加
		/// </summary>
		public void AddKey(int iKeyColumnNo,string sKeyValue)
		{
			// Keys are stored as strings of the column number; adding the same column twice
			// throws.
			m_hashKey.Add(iKeyColumnNo.ToString(),sKeyValue);
		}

		/// <summary>
		/// キー項目かチェック
		/// </summary>
		public bool IsKeyLine(string[] sItems)
		{
			int iKeyCounter = 0;
			//Keyの数だけ回す
			foreach(string sKeyNo in m_hashKey.Keys)
			{
				int iKeyNo = int.Parse(sKeyNo);
				//キー項目とあっているか
				if(iKeyNo < sItems.Length && sItems[iKeyNo] == (string)(m_hashKey[sKeyNo]))
				{
					iKeyCounter++;
				}
			}
			//全Key項目に一致するならtrue
			if(iKeyCounter == m_hashKey.Keys.Count)
			{
				// All keys matched; an object with no keys matches every line, since 0 equals 0.
				return true;
			}
			return false;
		}

		/// <summary>
		/// 値項目を追加
		/// </summary>
		public void AddValue(string sValue)
		{
			//値を格納するリストが未初期化
			if(Values == null)
			{
				Values = new string[1];
				Values[0] = sValue;
			}
			else
			{
				// Each add copies the array into one a slot longer.
				string[] values = new string[Values.Length+1];
				for(int ln=0;ln< Values.Length; ln++)
				{
					values[ln] = Values[ln];
				}
				values[values.Length-1] = sValue;
				Values = null;
				Values = (string[])values.Clone();
			}
		}

		/// <summary>
		/// CSVの1行分の文字列を作成
		/// </summary>
		public string GetLine()
		{
			// Needs at least one AddValue call; without one Values is null and this throws.
			string sLine = Values[0];
			for(int ln=1;ln< Values.Length; ln++)
			{
				sLine = sLine + "," + Values[ln];
			}
			return sLine;
		}
	}
}
