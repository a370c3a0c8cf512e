/*
 * Stores records in one comma-separated text file, read and written as code page 932, with one
 * line per record and the first field as its key. The constructor only binds the path. CreataTable
 * writes the header, Insert appends a record, SelectAll scans for a key, and Update rewrites the
 * file through a temporary copy.
 */
using System;
using System.IO;
using System.Text;

namespace Common
{
	public class DBText
	{
		private FileInfo mfile;

		/// <summary>
		/// テキストDBを開く
		/// </summary>
		public DBText(string _filename)
		{
			Open(_filename);
		}

		//データベースファイルを開く
		private bool Open(string _sfilename)
		{
			try
			{
				mfile = new FileInfo(_sfilename);
			}
			catch(Exception e1)
			{
				Console.WriteLine("DBText.Open()"+e1.Message);
				return false;
			}
			return true;
		}

		//テーブルを作る
		public bool CreataTable(string[] _sItems)
		{
			try
			{
				createDirectory();
				// Overwrites any existing file, so calling this on a filled table leaves only the
				// header line.
				StreamWriter sw = new StreamWriter(mfile.FullName,false, System.Text.Encoding.GetEncoding(932));

				//CSV行を生成する
				string sLine = "";
				// Joins the items with commas and no quoting, so {"DATE","TITOL"} becomes
				// DATE,TITOL. An empty array throws here, and the method returns false.
				sLine += _sItems[0];
				for(int i = 1;i < _sItems.Length;i++)
					sLine += ("," + _sItems[i]);

				//ヘッダレコードを書き込む
				sw.WriteLine(sLine);

				sw.Close();
			}
			catch( Exception e2 )
			{
				Console.WriteLine("DBText.Open()"+e2.Message);
				return false;
			}
			return true;
		}

		//指定キーのアイテムリストを取得する
		public string[] SelectAll(string _sKey)
		{
			string[] sRet = null;
			StreamReader sr = null;
			try
			{

				// readにStreamReaderを設定する
				sr = new StreamReader(mfile.FullName,System.Text.Encoding.GetEncoding(932));

				//終端まで読み込む
				while (sr.Peek() > -1)
				{
					//1行を分解する
					string sline = sr.ReadLine();
					string[] sItems = CSVAnalysis.RestoreCSVLine(sline);
					// The first matching line wins. The header line also matches when the key
					// equals its first column name.
					if(sItems[0] == _sKey)
					{
						sRet = sItems;
						break;
					}
				}
			}
			catch( Exception e3 )
			{
				Console.WriteLine("DBText.GetItems()"+e3.Message);
				return null;
			}
			finally
			{
				if(sr != null)
					sr.Close();
			}
			// Null both when no line matches and when reading fails.
			return sRet;
		}

		//新規アイテムレコードを挿入する
		public bool Insert(string[] _sItems)
		{
			StreamWriter sw = null;
			try
			{
				//出力データの生成
				sw = new StreamWriter(mfile.FullName,true,System.Text.Encoding.GetEncoding(932));
				// The writer opened just above is in append mode, so the record goes after the
				// last line.
				string sLine  = CSVAnalysis.CreateCSVLine(_sItems);
				sw.WriteLine(sLine);
			}
			catch( Exception e4 )
			{
				Console.WriteLine("DBText.Insert()"+e4.Message);
				return false;
			}//try
			finally
			{
				if(sw != null)
					sw.Close();
			}//finaly
			return true;
		}

		//アイテムレコードを更新する
		//Key項目以外は全部更新
		public bool Update(string[] _sItems,string _sKey)
		{
			bool bRet = false;
			StreamReader sr=null;
			StreamWriter sw=null;
			// Rows are copied to this sibling file, so data.csv goes to data.csvDmy. The copy
			// replaces the original only after the whole pass succeeds.
			string sFilename = mfile.FullName + "Dmy";
			try
			{
				//出力データの生成
				sr = new StreamReader(mfile.FullName,System.Text.Encoding.GetEncoding(932));
				sw = new StreamWriter(sFilename,false,System.Text.Encoding.GetEncoding(932));

				// readにStreamReaderを設定する
				while (sr.Peek() > -1)
				{
					//1行を分解する
					string sline = sr.ReadLine();
					string[] sItems = CSVAnalysis.RestoreCSVLine(sline);
					if(sItems[0] == _sKey)
					{
						// Every matching line is replaced whole by the new items, and all other
						// lines are copied unchanged.
						sline  = CSVAnalysis.CreateCSVLine(_sItems);
						bRet = true;
					}
					sw.WriteLine(sline);
				}
			}
			catch( Exception e5 )
			{
				Console.WriteLine("DBText.Update()"+e5.Message);
				// 途中で失敗したら元のファイルを残す
				bRet = false;
				return false;
			}
			finally
			{
				if(sw != null)
					sw.Close();
				if(sr != null)
					sr.Close();
				// When nothing matched, or after an error, the original stays as it was and the
				// temporary copy is deleted below.
				if(bRet)
				{
					File.Delete(mfile.FullName);
					File.Move(sFilename,mfile.FullName);
				}
				File.Delete(sFilename);
			}
			return bRet;
		}

		//アイテムを削除する
		public bool Delete(string _sKey)
		{

			return true;
		}
		

		//サブディレクトリの作成
		private void createDirectory()
		{
			string fullpath = mfile.FullName;
			string sDirName  = Path.GetDirectoryName(fullpath);
			if(Directory.Exists(sDirName) == false)
			{
				Directory.CreateDirectory(sDirName);
			}
		}
	}
}
