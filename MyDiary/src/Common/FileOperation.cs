/*
 * Wraps one path for whole-file text access in code page 932 and for listing folder contents.
 * loadText and both saveText overloads treat the file as a list of lines, and saving creates the
 * folder first. getFileList treats the path as a folder, or falls back to its parent when it is
 * not one.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Common
{

	/// <summary>
	/// FileOperationによるファイル操作機能を提供するクラスです。
	/// 
	/// </summary>
	public class FileOperation
	{

		private FileInfo mfile;

		//---------------------------------
		//	ファイル名を指定してコンストラクタ
		//---------------------------------
		//<INPUT> _filename:ファイル名
		public FileOperation(string _filename)
		{

			//生成
			mfile = new System.IO.FileInfo(_filename);
			return;
		}


		//-------------------------------------------
		//	テキストファイルを読み込む
		//-------------------------------------------
		//	<OUTPUT>:読み取った内容が格納されたStringのArrayList
		public ArrayList loadText()
		{
			// Each line becomes one string without its line break. A read failure returns null,
			// not an empty list.
			ArrayList arrBody = new ArrayList();

			try 
			{
				StreamReader sr = new StreamReader(mfile.FullName, Encoding.GetEncoding(932));
				while (sr.Peek() > -1)
				{
					arrBody.Add(sr.ReadLine());
				}
				sr.Close();
			}
			catch(Exception e)
			{
				Console.WriteLine("loadText() Error:" + e.Message);
				return null;
			}
	
			return arrBody;
		}


		//---------------------------------
		//	テキストファイルに書き込む
		//---------------------------------
		//	arrtext:書き込んだ文字列
		public bool saveText(ArrayList _arrtext)
		{
			try
			{
				//ディレクトリがなければ、作成する
				createDirectory();

				// Overwrites the file. Each entry gets its own line break, so an empty list leaves
				// an empty file.
				StreamWriter sw = new StreamWriter(mfile.FullName,false,Encoding.GetEncoding(932));
				int i = 0;
			
				//1行目から最後まで
				for(i=0;i < _arrtext.Count;i++)
				{
					sw.WriteLine((string)_arrtext[i]);
				}
				sw.Close();
			}
			catch(Exception e)
			{
				Console.WriteLine("saveText() Error:"+e.Message);
				return false;
			}
			return true;
		}

		//-------------------------------------------
		//	テキストファイルを保存する
		//-------------------------------------------
		//	<OUTPUT>:保存に成功したかどうか
		public bool saveText(string sText)
		{
			// The string is saved as a single entry, so any line breaks inside it are kept as
			// written.
			ArrayList al = new ArrayList();
			al.Add(sText);
			return saveText(al);
		}

		//ディレクトリを作る
		public void createDirectory()
		{
			string fullpath = mfile.FullName;
			string dirname = Path.GetDirectoryName(fullpath);
			if(Directory.Exists(dirname) == false)
			{
				Directory.CreateDirectory(dirname);
			}
		}


		//-------------------------------------------
		//	指定ディレクトリのファイルリストを返す
		//-------------------------------------------
		//	<OUTPUT>:読み取った内容が格納されたStringのArrayList
		public ArrayList getFileList()
		{
			try
			{
				// Changes the process-wide current directory. It stays changed after the call and
				// affects every relative path elsewhere.
				if(Directory.Exists(mfile.FullName) )
					 System.IO.Directory.SetCurrentDirectory(mfile.FullName);
				else
					System.IO.Directory.SetCurrentDirectory(mfile.DirectoryName);
			}
			catch( Exception e1 )
			{
				Console.WriteLine("指定パス名がＮＧです！");
				e1.ToString();
				return null;
			}

			DirectoryInfo di=new System.IO.DirectoryInfo(".");
			ArrayList retDir=new ArrayList();

			//フォルダーを表示
			foreach(System.IO.DirectoryInfo d in di.GetDirectories())
				retDir.Add("["+d.FullName+"]");

			//ファイルの表示
			foreach(System.IO.FileInfo f in di.GetFiles())
				retDir.Add(f.FullName+"\r\n");

			// Folders come first as [full path], then files as their full path followed by \r\n.
			return retDir;
		}
	}
}
