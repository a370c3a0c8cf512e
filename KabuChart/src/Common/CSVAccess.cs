/*
 * Queries and rewrites the CSV files of one folder. Queries go through one ODBC text-driver
 * connection held in static fields, so every instance shares it; constructing with a different
 * folder closes it and opens a new one. Add, update, delete and create do not use SQL: they read
 * and write the files as code page 932 text, match lines against CSVValue keys, and for all but
 * add write the result to "name.new" and then copy it over the original. SplitCSVString splits
 * each line for that key matching.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Common 
{
	/// <summary>
	/// CSVアクセスクラス
	/// </summary>
	internal partial class CSVAccess
	{
		/// <summary>
		/// Static, so all instances share one connection, command and adapter; the adapter always
		/// runs whatever text is in m_dbCmd.
		/// </summary>
		private static OdbcConnection	m_conn;			//!<　DBコネクション変数 
		private static OdbcCommand		m_dbCmd;		//!<	Fill用コマンド変数 
		private static OdbcDataAdapter	m_dbAdp;		//!<	Fill用DataAdapter変数 

		/// <summary>
		/// Folder the connection points at; also the base for the file paths the CSV methods build.
		/// </summary>
		private static string			m_sPath;		//!< CSVフォルダパス

		/// <summary>
		/// コンストラクタ
		/// </summary>
		///	<param name="sPath">CSVファイル格納ＰＡＴＨ</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public CSVAccess(string sPath)
		{
			try
			{
				//前のパスと違う場合はクローズする
				if(m_sPath != sPath)
				{
					// Close sets m_conn to null, so the check below opens a connection for the new
					// folder; on first use m_conn is still null and Close does nothing.
					Close();
				}
				//コネクションはシングルトン
				if(m_conn != null)
					return;
				// Reached only when no connection exists; with the same folder as before, the open
				// connection is reused.
				m_sPath = sPath;
				m_conn = new OdbcConnection();
				m_conn.ConnectionString= "Driver={Microsoft Text Driver (*.txt; *.csv)};" + 
									"DBQ=" + sPath + ";";
				m_conn.Open();
				m_dbCmd = m_conn.CreateCommand();
				m_dbAdp = new OdbcDataAdapter(m_dbCmd);
			}
			catch(Exception e1)
			{
				Console.WriteLine("ExecuteQuery() Error\n" + e1.StackTrace);
				throw new Exception("ＤＢコネクションが取得できません。",e1);
			}
		}

		/// <summary>
		/// クローズ
		///	  データベースへの物理コネクション切断.
		/// </summary>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public void Close()
		{
			try
			{
				// Clearing m_conn makes the next constructor reopen; because the field is static,
				// this closes the connection for every instance.
				if(m_conn != null)
				{
					m_conn.Close();
					m_conn = null;
				}
			}
			catch(InvalidOperationException e1)
			{
				// An invalid-state error is only written to the console; any other error is shown
				// in a message box, and neither is rethrown.
				Console.WriteLine(this.GetType().Name + ".Close()\n" + e1.Message);
			}
			catch(Exception e1)
			{
				MessageBox.Show(this.GetType().Name + ".Close()\n" + e1.ToString());
			}
		}

		/// <summary>
		/// クエリーの実行
		/// </summary>
		///	<param name="sSql">検索用ＳＱＬ</param>
		///	<param name="outDS">Fillした値を格納するDataSet</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public void ExecuteQuery(string sSql,DataSet outDS)
		{
			try
			{
				//SQL文を設定
				m_dbCmd.CommandText = sSql; 
				// If outDS already has a table the rows go into its first table by name; otherwise
				// Fill creates one.
				if(outDS.Tables.Count > 0)
				{
					m_dbAdp.Fill(outDS,outDS.Tables[0].TableName);
				}
				else
				{
					m_dbAdp.Fill(outDS);
				}
			}
			catch(Exception e1)
			{
				Console.WriteLine("ExecuteQuery() Error\n" + e1.StackTrace);
				throw new Exception(e1.Message,e1);
			}
		}
		
		/// <summary>
		/// ノンクエリーの実行
		/// </summary>
		///	<param name="sSql">検索用ＳＱＬ</param>
		///	<returns>影響を受けた行数</returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public int ExecuteNonQuery(string sSql)
		{
			int iRet = -1;
			OdbcCommand cmd = null;

			try
			{
				cmd = m_conn.CreateCommand();
				cmd.CommandText = sSql;
				cmd.CommandType = CommandType.Text;
				// Returns the row count the driver reports for the statement.
				iRet = cmd.ExecuteNonQuery();
				cmd.Dispose();
				// cmd is set to null after disposal so finally does not dispose it twice; after an
				// exception finally disposes it.
				cmd = null;
			}
			catch(Exception e1)
			{
				Console.WriteLine("ExecuteNonQuery()\n" + e1);
				// The SQL text is logged together with the exception before it is rethrown.
				Logger.Error("SQL=" + sSql,e1);
				throw new Exception(e1.Message,e1);
			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();
				}
			}
			return iRet;
		}

		/// <summary>
		/// CSV TO ADD
		/// </summary>
		///	<param name="csvValues">CSV値セットクラス</param>
		///	<param name="sFilename">対象ファイル名</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public void CSVAdd(CSVValue[] csvValues,string sFilename)
		{
			
			// The file path is the constructor's folder joined with a backslash.
			string sFileFullPath = m_sPath + @"\" + sFilename;

			//出力ファイル（追記モード）
			StreamWriter stwFile = new StreamWriter(sFileFullPath,true,Encoding.GetEncoding(932));
			try
			{
				StringBuilder sb = new StringBuilder();
				// Each value set becomes one CRLF-terminated line after the existing content; all
				// lines are built first and written in one call.
				for(int ln=0;ln < csvValues.Length;ln++)
				{
					sb.Append(csvValues[ln].GetLine() + "\r\n");
				}
				
				stwFile.Write(sb.ToString());
				// The writer is closed here on success, and in finally after an exception.
				stwFile.Close();
			}
			catch(Exception e1)
			{
				Console.WriteLine("CSVAdd() Error:" + e1.StackTrace);
				throw new System.Exception("CSV レコード追加でエラー発生",e1);
			}
			finally
			{
				stwFile.Close();
			}
		}

		/// <summary>
		/// CSV TO UPDATE
		/// </summary>
		///	<param name="csvValues">CSV値セットクラス</param>
		///	<param name="sFilename">対象ファイル名</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public void CSVUpdate(CSVValue[] csvValues,string sFilename)
		{
			string sFileFullPath = m_sPath + @"\" + sFilename;
			// The rewritten content goes to "name.new" beside the original.
			string sNewFileFullPath = m_sPath + @"\" + sFilename + ".new";
			//入力ファイル
			StreamReader strFile = new StreamReader(sFileFullPath,Encoding.GetEncoding(932));
			//出力ファイル
			StreamWriter stwFile = null;

			try
			{
				stwFile = new StreamWriter(sNewFileFullPath,false,Encoding.GetEncoding(932));
				StringBuilder sb = new StringBuilder();
				// Peek returns -1 at end of file, so every line is read.
				while(strFile.Peek() > -1)
				{
					string sLine = strFile.ReadLine();
					int ln = 0;
					//キーレンジ分ループ
					for(;ln < csvValues.Length;ln++)
					{
						//目的の行ならUpdate
						if(csvValues[ln].IsKeyLine(SplitCSVString(sLine)))
						{
							// The first value set whose keys match replaces the whole line; later
							// sets are not tried for that line.
							string sNewLine = csvValues[ln].GetLine();
							sb.Append(sNewLine + "\r\n");
							break;
						}
					}
					// ln reaches the array length only when no key set matched, so the line is
					// kept. Example: key {0:"7203"} turns line "7203,100" into GetLine(), while
					// "6758,50" stays.
					if(ln >= csvValues.Length)
					{
						sb.Append(sLine + "\r\n");
					}
				}

				stwFile.Write(sb.ToString());

				// Both files are closed before the delete and copy so the files can be replaced;
				// finally closes them again.
				strFile.Close();
				stwFile.Close();

				// Delete, copy, then delete .new; if a step fails after the first, the .new file
				// still holds the result.
				File.Delete(sFileFullPath);
				File.Copy(sNewFileFullPath,sFileFullPath);
				File.Delete(sNewFileFullPath);
			}
			catch(Exception e1)
			{
				Console.WriteLine("CSVUpdate() Error:" + e1.StackTrace);
				throw new System.Exception("CSV レコード更新でエラー発生",e1);
			}
			finally
			{
				strFile.Close();
				if(stwFile != null)
				{
					stwFile.Close();
				}
			}
		}

		/// <summary>
		/// CSV TO DELETE
		/// </summary>
		///	<param name="csvValues">CSV値セットクラス</param>
		///	<param name="sFilename">対象ファイル名</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public void CSVDelete(CSVValue[] csvValues,string sFilename)
		{
			string sFileFullPath = m_sPath + @"\" + sFilename;
			string sNewFileFullPath = m_sPath + @"\" + sFilename + ".new";
			//入力ファイル
			StreamReader strFile = new StreamReader(sFileFullPath,Encoding.GetEncoding(932));
			//出力ファイル
			StreamWriter stwFile = null;

			try
			{
				stwFile = new StreamWriter(sNewFileFullPath,false,Encoding.GetEncoding(932));
				StringBuilder sb = new StringBuilder();
				while(strFile.Peek() > -1)
				{
					string sLine = strFile.ReadLine();
					// The line is split once and tested against every key set.
					string[] csvLine = SplitCSVString(sLine);
					int ln = 0;
					//キーレンジ分ループ
					for(;ln < csvValues.Length;ln++)
					{
						//目的の行ならDeleteなのでbreak
						if(csvValues[ln].IsKeyLine(csvLine))
						{
							// A match drops the line: leaving the loop early keeps ln below the
							// length, so the append below is skipped.
							break;
						}
					}
					if(ln >= csvValues.Length)
					{
						sb.Append(sLine + "\r\n");
					}
				}

				stwFile.Write(sb.ToString());

				strFile.Close();
				stwFile.Close();

				File.Delete(sFileFullPath);
				File.Copy(sNewFileFullPath,sFileFullPath);
				File.Delete(sNewFileFullPath);
			}
			catch(Exception e1)
			{
				Console.WriteLine("CSVDelete() Error:" + e1.StackTrace);
				throw new System.Exception("CSV レコード削除でエラー発生",e1);
			}
			finally
			{
				strFile.Close();
				if(stwFile != null)
				{
					stwFile.Close();
				}
			}
		}

		/// <summary>
		/// CSV File Create
		/// </summary>
		///	<param name="csvValues">CSV値セットクラス</param>
		///	<param name="sFilename">対象ファイル名</param>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public void CSVCreate(CSVValue[] csvValues,string sFilename)
		{
			string sFileFullPath = m_sPath + @"\" + sFilename;
			string sNewFileFullPath = m_sPath + @"\" + sFilename + ".new";
			//出力ファイル
			StreamWriter stwFile = new StreamWriter(sNewFileFullPath,false,Encoding.GetEncoding(932));

			try
			{
				StringBuilder sb = new StringBuilder();
				// The file is rebuilt from csvValues alone, replacing all earlier content through
				// the same .new-then-copy steps.
				for(int ln=0;ln < csvValues.Length;ln++)
				{
					sb.Append(csvValues[ln].GetLine() + "\r\n");
				}

				stwFile.Write(sb.ToString());

				stwFile.Close();

				File.Delete(sFileFullPath);
				File.Copy(sNewFileFullPath,sFileFullPath);
				File.Delete(sNewFileFullPath);
			}
			catch(Exception e1)
			{
				Console.WriteLine("saveText() Error:" + e1.StackTrace);
				throw new System.Exception("CSV ファイル作成でエラー発生",e1);
			}
			finally
			{
				stwFile.Close();
			}
		}

		/// <summary>
		///  CSV形式の1行を項目に分割
		/// </summary>
		/// <param name="str">CSV形式の1行</param>
		private static string[] SplitCSVString(string str)
		{
			if(str==null){throw new System.ArgumentNullException("str");}
		
		
			int nStrLen;
			int i;
			int iTopIndex;
			char c;
			bool bIsQuotation;
			string s="";

			i             = 0;
			nStrLen       = str.Length;
			iTopIndex     = 0;
			c             = '\0';
			bIsQuotation  = false;
			ArrayList list=new ArrayList();

			for(;
				i<nStrLen;
				i++){
				c=str[i];
				// A comma ends a field only outside quotes; each '"' toggles the quoted state.
				// Example: a,"b,c",d gives a | b,c | d.
				if(!bIsQuotation && c==','){
					s=str.Substring(iTopIndex,i-iTopIndex);
					// Quotes around a whole field are stripped; quotes inside it are kept as they
					// are.
					if(s.StartsWith("\"") && s.EndsWith("\"")){
						s=s.Substring(1,s.Length-2);
					}
					list.Add(s);
					iTopIndex=i+1;
				}else if(c=='"'){
					bIsQuotation=!bIsQuotation;
				}
			}
			// c holds the last character, so "a,b," yields a third, empty field; an empty line
			// yields one empty field.
			if(c==',')
			{
				//末尾の空項目を追加
				list.Add("");
			}
			else
			{
				s=str.Substring(iTopIndex,i-iTopIndex);
				if(s.StartsWith("\"") && s.EndsWith("\"")){
					s=s.Substring(1,s.Length-2);
				}
				list.Add(s);
			}

			return (string[])list.ToArray(typeof(string));
		}

	}
}
