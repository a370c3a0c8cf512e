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
			OdbcConnection m_conn = null;					//!<　DBコネクション変数 
			try
			{
				OdbcCommand    m_dbCmd = null;					//!<　Fill用コマンド変数 
				OdbcDataAdapter m_dbAdp = null;					//!<　Fill用DataAdapter変数 

				m_conn = new OdbcConnection();
				m_conn.ConnectionString= "Driver={Microsoft Text Driver (*.txt; *.csv)};" + 
					"DBQ=" + sPath + ";";
				m_conn.Open();
				m_dbCmd = m_conn.CreateCommand();
				m_dbAdp = new OdbcDataAdapter(m_dbCmd);

				//SQL文を設定
				m_dbCmd.CommandText = sSql; 
				if(outDS.Tables.Count > 0)
				{
					m_dbAdp.Fill(outDS,outDS.Tables[0].TableName);
				}
				else
				{
					m_dbAdp.Fill(outDS);
				}
			}
			catch(OdbcException e1)
			{
				//該当するテーブルが無い場合のほかは投げる
				if(e1.Errors.Count == 0 || e1.Errors[0].SQLState != "42S02")
				{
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
				if(m_conn != null)
				{
					m_conn.Close();
				}
			}
		}

	}
}
