/*
 * Static helpers for path strings, code page 932 text files, CSV line splitting and directory
 * listings. Most readers and writers catch errors, print the stack trace to the console and return
 * null or false; the appending saveText and GetFileSize let exceptions through. The list-based
 * saveText creates the parent folder first through createDirectory, and the public folder walks
 * hand a shared list to a recursive GetAllFiles.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

namespace Common {
	public class FileOperation {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileOperation() {
		}
		/// <summary>
		/// Backslashes become slashes and one trailing slash is dropped, then everything up to the
		/// last slash is kept: "C:\a\b\" gives "C:/a/". Without any slash, "../" is appended to the
		/// original argument.
		/// </summary>
		public static string GetBackDirectory(string sPath) {
			string sRet = sPath.Replace("\\", "/");

			sRet = sRet.EndsWith("/") ? sRet.Substring(0, sRet.Length - 1) : sRet;
			if (sRet.LastIndexOf("/") < 0) return sPath + "../";
			return sRet.Substring(0, sRet.LastIndexOf("/") + 1);
		}

		/// <summary>
		/// A missing file returns null, the same as a failed read; an empty file gives an empty
		/// list.
		/// </summary>
		public static ArrayList loadText(FileInfo _file) {
			ArrayList alRet = new ArrayList();
			try {
				if (!File.Exists(_file.FullName)) return null;
				using (StreamReader sr = new StreamReader(_file.FullName, System.Text.Encoding.GetEncoding(932))) {
					while (sr.Peek() > -1) {
						alRet.Add(sr.ReadLine());
					}
					sr.Close();
				}
			} catch (Exception ex) {
				Console.WriteLine("loadText() Error:" + ex.StackTrace);
				return null;
			}
			return alRet;
		}
		/// <summary>
		/// Returns the whole text with its line breaks, or null when the file is missing or
		/// unreadable.
		/// </summary>
		public static string loadText(string _filename) {
			string sRet = null;
			try {
				if (!File.Exists(_filename)) return null;
				using (StreamReader sr = new StreamReader(_filename, System.Text.Encoding.GetEncoding(932))) {
					sRet = sr.ReadToEnd();
					sr.Close();
				}
			} catch (Exception ex) {
				Console.WriteLine("loadText() Error:" + ex.StackTrace);
				return null;
			}
			return sRet;
		}

		/// <summary>
		/// 引数の文字列を配列手ファイルに保存します
		/// </summary>
		public static bool saveText(System.Collections.ArrayList _arrtext, string _filename) {
			// Overwrites the file; every element is cast to string, so another type ends in the
			// catch and returns false.
			try {
				createDirectory(_filename);
				using (StreamWriter sw = new StreamWriter(_filename, false, System.Text.Encoding.GetEncoding(932))) {
					for (int i = 0; i < _arrtext.Count; i++) {
						sw.WriteLine((string)_arrtext[i]);
					}
					sw.Close();
				}
			} catch (Exception ex) {
				Console.WriteLine("saveText() Error:" + ex.StackTrace);
				return false;
			}
			return true;
		}

		public static bool saveText(string sText, string _filename) {
			ArrayList al = new System.Collections.ArrayList();
			al.Add(sText);
			return saveText(al, _filename);
		}
		/// <summary>
		/// Appends when bAppend is true; errors propagate and no folder is created, so it returns
		/// true whenever it returns.
		/// </summary>
		public static bool saveText(string sText, string _filename, bool bAppend) {
			using (StreamWriter sw = new StreamWriter(_filename, bAppend, System.Text.Encoding.GetEncoding(932))) {
				sw.WriteLine(sText);
				sw.Close();
			}
			return true;
		}
		/// <summary>
		/// Only the parent folder is made; a bare file name has an empty folder name and is
		/// skipped.
		/// </summary>
		public static void createDirectory(string _filename) {
			string sFileName = _filename;
			string directoryname = System.IO.Path.GetDirectoryName(sFileName);
			if (!string.IsNullOrEmpty(directoryname) && !System.IO.Directory.Exists(directoryname)) {
				System.IO.Directory.CreateDirectory(directoryname);
			}
		}
		/// <summary>
		/// FileInfo.Length throws when the file does not exist.
		/// </summary>
		public static long GetFileSize(string sFilename) {
			FileInfo fi = new FileInfo(sFilename);
			return fi.Length;
		}
		/// <summary>
		/// Commas inside double quotes do not split, and one outer pair of quotes is removed:
		/// a,"b,c", gives "a", "b,c" and "". An empty string gives one empty field.
		/// </summary>
		public static string[] SplitCSVString(string str) {
			if (str == null)
				throw new ArgumentNullException("str");

			int startSearch = 0;
			int len = str.Length;
			int pos = 0;
			char ch = '\0';
			bool inDQ = false;
			string substr;

			ArrayList result = new ArrayList();
			while (startSearch < len) {
				ch = str[startSearch];
				if (inDQ == false && ch == ',') {
					substr = str.Substring(pos, startSearch - pos);

					// ダブルクオートのUnquoteを追加
					if (substr.StartsWith("\"") && substr.EndsWith("\""))
						substr = substr.Substring(1, substr.Length - 2);

					result.Add(substr);
					pos = startSearch + 1;
				} else if (ch == 0x22) {
					inDQ = !inDQ;
				}

				startSearch++;
			}

			// ch still holds the last character scanned, so a trailing comma adds an empty last
			// field.
			if (ch == ',') {
				result.Add("");
			} else {
				// 引数文字列未チェックの部分を追加
				substr = str.Substring(pos, startSearch - pos);

				// ダブルクオートのUnquoteを追加

				if (substr.StartsWith("\"") && substr.EndsWith("\""))
					substr = substr.Substring(1, substr.Length - 2);

				result.Add(substr);
			}

			return (String[])result.ToArray(typeof(string));
		}
		/// <summary>
		/// The separator is a backslash if the text has one, else a slash: "C:\dir" gives
		/// "C:\dir\", "a/b" gives "a/b/".
		/// </summary>
		public static string AddLastEn(string _dirname) {
			string sEn = "\\";
			if (_dirname.IndexOf(sEn) < 0) {
				sEn = "/";
			}
			string dirname = _dirname;
			if (!dirname.EndsWith(sEn)) {
				dirname += sEn;
			}
			return dirname;
		}
		public static string DeleteLastEn(string _dirname) {
			string sEn = "\\";
			if (_dirname.IndexOf(sEn) < 0) {
				sEn = "/";
			}
			string dirname = _dirname;
			if (dirname.EndsWith(sEn)) {
				dirname = dirname.Substring(0, dirname.Length - 1);
			}
			return dirname;
		}
		/// <summary>
		/// Folders come first in square brackets, then files, null on any error.
		/// </summary>
		public static System.Collections.ArrayList getFileList(string _dirname) {
			ArrayList alRet = new ArrayList();
			try {
				string[] arrDir = Directory.GetDirectories(_dirname);
				for (int i = 0; i < arrDir.Length; i++) {
					alRet.Add("[" + arrDir[i] + "]");
				}
				string[] arrFile = Directory.GetFiles(_dirname);
				for (int i = 0; i < arrFile.Length; i++) {
					alRet.Add(arrFile[i]);
				}
			} catch (Exception ex) {
				Console.WriteLine(ex.StackTrace);
				return null;
			}
			return alRet;
		}
		/// <summary>
		/// A file path is replaced by its folder; a missing folder gives an empty list.
		/// </summary>
		public static ArrayList GetAllFiless(string folder) {
			string folderPath = folder;
			ArrayList files = new ArrayList();
			if (File.Exists(folder))
				folderPath = Path.GetDirectoryName(folder);
			if (!Directory.Exists(folderPath))
				return files;
			GetAllFiles(folderPath, "*.*", ref files);
			return files;
		}
		public static ArrayList GetAllFiles(string folder, string searchPattern) {
			string folderPath = folder;
			ArrayList files = new ArrayList();
			if (File.Exists(folder))
				folderPath = Path.GetDirectoryName(folder);
			if (!Directory.Exists(folderPath))
				return files;
			GetAllFiles(folderPath, searchPattern, ref files);
			return files;
		}
		/// <summary>
		/// Each folder is added before its matching files, then every subfolder is walked, since
		/// the pattern filters only files: a with x and b\y gives a, a\x, a\b, a\b\y.
		/// </summary>
		private static void GetAllFiles(string folder, string searchPattern, ref ArrayList files) {
			files.Add(folder);
			string[] fs = Directory.GetFiles(folder, searchPattern);
			files.AddRange(fs);
			string[] ds = Directory.GetDirectories(folder);
			foreach (string d in ds) {
				GetAllFiles(d, searchPattern, ref files);
			}
		}
	}
}
