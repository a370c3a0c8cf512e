/*
 * Runs one query against the CSV files of a folder through the ODBC text driver, opening and
 * closing its own connection for each call instead of the shared static one.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Common 
{
	/// <summary>
	/// CSVアクセスクラス
	/// </summary>
	internal partial class CSVAccess
	{

		/// <summary>
		/// クエリーの実行
		/// </summary>
		///	<param name="sSql">検索用ＳＱＬ</param>
		///	<param name="outDS">Fillした値を格納するDataSet</param>
		///	<param name="sPath">CSVファイル格納ＰＡＴＨ</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static void ExecuteQuery(string sSql,DataSet outDS,string sPath)
		{
			OdbcConnection conn = null;					//!<　DBコネクション変数 
			try
			{
				OdbcCommand    dbCmd = null;					//!<　Fill用コマンド変数 
				OdbcDataAdapter dbAdp = null;					//!<　Fill用DataAdapter変数 

				conn = new OdbcConnection();
				conn.ConnectionString= "Driver={Microsoft Text Driver (*.txt; *.csv)};" + 
					"DBQ=" + sPath + ";";
				conn.Open();
				dbCmd = conn.CreateCommand();
				dbAdp = new OdbcDataAdapter(dbCmd);

				//SQL文を設定
				dbCmd.CommandText = sSql; 
				// If outDS already has a table the rows go into that table by name; otherwise Fill
				// creates one.
				if(outDS.Tables.Count > 0)
				{
					dbAdp.Fill(outDS,outDS.Tables[0].TableName);
				}
				else
				{
					dbAdp.Fill(outDS);
				}
			}
			catch(OdbcException e1)
			{
				//該当するテーブルが無い場合のほかは投げる
				if(e1.Errors.Count == 0 || e1.Errors[0].SQLState != "42S02")
				{
					// SQLSTATE 42S02 (table not found, here a missing CSV file) is swallowed and
					// outDS is left as it was; other ODBC errors are rethrown.
					throw new Exception(e1.Message,e1);
				}
			}
			catch(Exception e1)
			{
				Console.WriteLine("ExecuteQuery() Error\n" + e1.StackTrace);
				throw new Exception(e1.Message,e1);
			}
			finally
			{
				// The connection is closed on every path, including the swallowed missing-table
				// case.
				if(conn != null)
				{
					conn.Close();
				}
			}
		}

	}
}
