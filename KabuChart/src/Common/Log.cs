/*
 * Writes debug output to the console: message overloads prefix the current time as [yy/MM/dd
 * HH:mm:ss], and the DataSet overload prints the first table as a header of column names then one
 * comma-joined line per row, numbered from 0.
 */
using System;
using System.Data;

namespace Common
{
	/// <summary>
	/// コンソールへのログ出力クラス
	/// </summary>
	public class Log
	{
		public Log()
		{
		}

		public static void Debug(string _smsg)
		{
			DateTime d = DateTime.Now;
			string sDate = d.ToString("yy/MM/dd HH:mm:ss");
			Console.WriteLine("[" + sDate + "]" + _smsg);
		}

		public static void Debug(string _smsg,Exception ex)
		{
			DateTime d = DateTime.Now;
			string sDate = d.ToString("yy/MM/dd HH:mm:ss");
			Console.WriteLine("[" + sDate + "]" + _smsg);
			Console.WriteLine(ex);
		}

		public static void Debug(DataSet ds)
		{
			Console.WriteLine(ds.DataSetName);
			// Only Tables[0] is printed; a DataSet without tables throws here.
			Console.WriteLine(ds.DataSetName + " Rows.Count=" + ds.Tables[0].Rows.Count) ;
			Console.Write("No:" + ds.Tables[0].Columns[0].ColumnName);

			for(int ln=1;ln<ds.Tables[0].Columns.Count;ln++)
			{
				Console.Write("," + ds.Tables[0].Columns[ln].ColumnName);
			}
			Console.WriteLine("");

			for(int j=0;j<ds.Tables[0].Rows.Count;j++)
			{
				Console.Write(j + ":" + ds.Tables[0].Rows[j][0].ToString());
				for(int ln=1;ln<ds.Tables[0].Columns.Count;ln++)
				{
					Console.Write("," + ds.Tables[0].Rows[j][ln].ToString());
				}
				Console.WriteLine("");
			}

		}

	}
}
