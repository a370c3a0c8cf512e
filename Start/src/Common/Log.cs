/*
 * Writes timestamped debug text and DataSet dumps to the console rather than to a file. Both
 * message overloads put the local time in brackets before the text, and the exception overload
 * prints the exception on the lines after it.
 */
namespace Common
{
	using System;
	using System.Data;

	/// <summary>
	/// 特別なログクラス
	/// </summary>
	public class Log
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Log()
		{
		}
		/// <summary>
		/// KABUSTART.LOGデバッグ出力
		/// </summary>
		/// <param name="_smsg">メッセージ</param>
		static	public void Debug(string _smsg) 
		{
			DateTime now;
			now = DateTime.Now;
			string nowTime;
			// Two-digit year and 24-hour clock, so five past two in the afternoon shows as
			// 14:05:00.
			nowTime = now.ToString("yy/MM/dd HH:mm:ss");//表示形式を指定
			Console.WriteLine("["+nowTime+"]"+_smsg);
		}
		/// <summary>
		/// KABUSTART.LOGデバッグ出力
		/// </summary>
		/// <param name="_smsg">メッセージ</param>
		static	public void Debug(string _smsg,Exception ex) 
		{
			DateTime now;
			now = DateTime.Now;
			string nowTime;
			nowTime = now.ToString("yy/MM/dd HH:mm:ss");//表示形式を指定
			Console.WriteLine("["+nowTime+"]"+_smsg);
			Console.WriteLine (ex);
		}


		/// <summary>
		/// KABUSTART.LOGデバッグ出力
		/// </summary>
		/// <param name="ds">DataSet</param>
		static	public void Debug(DataSet ds) 
		{
			// Same layout as Function.DispDataSet: only the first table is printed, and a DataSet
			// with no tables or columns throws.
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
	}
}
