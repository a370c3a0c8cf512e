/*
 * Static helpers for path strings, text files in Shift-JIS (code page 932), CSV line splitting and
 * directory listings. The text readers return null when the file is absent or an exception occurs,
 * after printing the stack trace to the console. The list and single-string writers call
 * createDirectory before opening the file and report failure as false. The path helpers pick the
 * separator by inspecting the string itself. The public recursive listings turn a file path into
 * its folder, then hand one shared list to a private GetAllFiles that fills it depth-first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Common
{
    /// <summary>
    /// ファイル操作クラス
    /// </summary>
    public class FileOperation
    {
        public FileOperation()
        {
        }

        /// <summary>
        /// ディレクトリ取得（最後の「\」も「/」も削る)
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static string GetBackDirectory(string sPath)
        {
            // Backslashes become forward slashes so one separator covers both styles. Example:
            // "C:\a\b\" becomes "C:/a/b/", is trimmed to "C:/a/b", and returns "C:/a/".
            string sWork = sPath.Replace("\\", "/");

            // The trailing separator is dropped first so the last '/' found is the parent
            // boundary, not the end of the path itself.
            sWork = sWork.EndsWith("/") ? sWork.Substring(0, sWork.Length - 1) : sWork;

            if (sWork.LastIndexOf("/") < 0)
            {
                // With no separator left, the untouched sPath gets "../" appended, so "data" gives
                // "data../".
                return sPath + "../";
            }
            else
            {
                // The result keeps its trailing '/', and its separators are always forward
                // slashes.
                return sWork.Substring(0, sWork.LastIndexOf("/") + 1);
            }
        }


        /// <summary>
        /// テキストファイルの読込み
        /// </summary>
        /// <param name="_file"></param>
        /// <returns></returns>
        public static System.Collections.ArrayList loadText(System.IO.FileInfo _file)
        {
            // One element per line, with line breaks removed; an empty file yields an empty list
            // rather than null.
            System.Collections.ArrayList _arrText = new System.Collections.ArrayList();

            try
            {

                // A missing file returns null, which callers can tell apart from an empty file
                // only by the null check.
                if (!System.IO.File.Exists(_file.FullName))
                {
                    return null;
                }

                // Code page 932 is Shift-JIS, the same encoding every reader and writer in this
                // class uses.
                System.IO.StreamReader sr = new System.IO.StreamReader(_file.FullName, System.Text.Encoding.GetEncoding(932));

                // Peek returns -1 at end of stream, so the loop stops after the last line.
                while (sr.Peek() > -1)
                {
                    _arrText.Add(sr.ReadLine());
                }

                sr.Close();

            }
            catch (System.Exception e)
            {
                // Any read failure also returns null, so a null result does not say whether the
                // file was missing or unreadable.
                System.Console.WriteLine("loadText() Error:" + e.StackTrace);
                return null;
            }

            return _arrText;
        }

        /// <summary>
        /// テキストファイルの読込み
        /// </summary>
        /// <param name="_filename"></param>
        /// <returns></returns>
        public static string loadText(string _filename)
        {
            // Returns the whole content with its line breaks intact; null means missing file or
            // failure.
            string sText = null;
            try
            {
                if (!File.Exists(_filename))
                {
                    return null;
                }

                StreamReader sr = new StreamReader(_filename, System.Text.Encoding.GetEncoding(932));

                sText = sr.ReadToEnd();

                sr.Close();

            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("loadText() Error:" + e.StackTrace);
                return null;
            }

            return sText;
        }

        /// <summary>
        /// テキストファイルの書込み
        /// </summary>
        /// <param name="_arrtext"></param>
        /// <param name="_filename"></param>
        /// <returns></returns>
        public static bool saveText(System.Collections.ArrayList _arrtext, string _filename)
        {
            try
            {
                // Creating the parent folder first lets a path into a not-yet-existing folder be
                // opened for writing.
                createDirectory(_filename);
                // Passing false overwrites any existing file instead of appending.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(_filename, false, System.Text.Encoding.GetEncoding(932));
                for (int i = 0; i < _arrtext.Count; i++)
                {
                    // Each element is cast to string and written with a line break, including the
                    // last one; a non-string element throws InvalidCastException, which the catch
                    // turns into false.
                    sw.WriteLine((string)_arrtext[i]);
                }

                sw.Close();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("saveText() Error:" + e.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// テキストファイルの書込み
        /// </summary>
        /// <param name="sText"></param>
        /// <param name="_filename"></param>
        /// <returns></returns>
        public static bool saveText(string sText, string _filename)
        {
            // Wrapping the text in a one-element list routes it through folder creation and error
            // handling; the file gets one trailing line break.
            System.Collections.ArrayList _al = new System.Collections.ArrayList();
            _al.Add(sText);
            return saveText(_al, _filename);
        }

        /// <summary>
        /// テキストファイルの書込み　追記モード
        /// </summary>
        /// <param name="sText"></param>
        /// <param name="_filename"></param>
        /// <param name="bAppend"></param>
        /// <returns></returns>

        public static bool saveText(string sText, string _filename, bool bAppend)
        {
            // This overload neither creates the folder nor catches exceptions, so I/O errors reach
            // the caller; when it returns at all, it returns true.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(_filename, bAppend, System.Text.Encoding.GetEncoding(932));
            sw.WriteLine(sText);
            sw.Close();

            return true;
        }

        /// <summary>
        /// ファイルパスからディレクトリを作成
        /// </summary>
        /// <param name="_filename"></param>
        public static void createDirectory(string _filename)
        {
            string workFileName;

            // ﾌｧｲﾙ名を抜き出します
            workFileName = _filename;

            // ﾌｧｲﾙがあるﾃﾞｨﾚｸﾄﾘ名を抜き出します
            String dirPath = Path.GetDirectoryName(workFileName);

            // DirectoryInfo.Create builds every missing level of the parent path in one call.
            DirectoryInfo DirInfo = new DirectoryInfo(dirPath);
            if (!DirInfo.Exists)
            {
                // ﾃﾞｨﾚｸﾄﾘがない場合は作成します
                DirInfo.Create();
            }
        }
        /// <summary>
        /// ファイルサイズの取得
        /// </summary>
        /// <param name="sFilename"></param>
        /// <returns></returns>
        public static long GetFileSize(string sFilename)
        {
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            System.IO.FileInfo fi = new System.IO.FileInfo(sFilename);
            return (fi.Length);
        }

        /// <summary>
        /// CSVファイル読込み時に一行づつを区切り位置で分割する
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] SplitCSVString(string str)
        {
            // Unlike Function.SplitCSVString, this version also collapses doubled quotes inside
            // quoted fields.
            if (str == null)
            {
                throw new ArgumentNullException("str");
            }

            int i, length;
            int start;
            char c;
            bool inQuote;
            string strLine = "";

            // 初期値入れ
            i = 0;
            length = str.Length;
            start = 0;
            c = '\0';
            inQuote = false;

            System.Collections.ArrayList items = new System.Collections.ArrayList();
            // inQuote flips on every double quote, so commas inside quotes do not split. Example:
            // a,"b,c",d gives a, b,c and d.
            for (; i < length; i++)
            {
                c = str[i];
                if (!inQuote && c == ',')
                {
                    strLine = str.Substring(start, i - start);
                    // Only a field wrapped in quotes on both ends loses them and has "" turned
                    // into ". Example: "say ""hi""" gives say "hi". Spaces around a field are
                    // kept.
                    if (strLine.StartsWith("\"") && strLine.EndsWith("\""))
                    {
                        strLine = strLine.Substring(1, strLine.Length - 2).Replace("\"\"", "\"");
                    }
                    items.Add(strLine);

                    // The next field starts just past the comma.
                    start = i + 1;
                    continue;
                }
                if (c == '"')
                {
                    inQuote = !inQuote;
                }
            }
            // c still holds the last character scanned. A trailing comma adds a final empty field,
            // so "a," gives a and "". An empty string leaves c as '\0' and yields one empty field.
            if (c == ',')
            {
                items.Add("");
            }
            else
            {
                strLine = str.Substring(start, i - start);
                if (strLine.StartsWith("\"") && strLine.EndsWith("\""))
                {
                    strLine = strLine.Substring(1, strLine.Length - 2).Replace("\"\"", "\"");
                }
                items.Add(strLine);
            }

            return (string[])items.ToArray(typeof(string));
        }

        /// <summary>
        /// 最後に￥をつける
        /// </summary>
        /// <param name="_dirname"></param>
        /// <returns></returns>
        public static string AddLastEn(string _dirname)
        {
            // The separator is a backslash if the string contains one anywhere, otherwise '/'.
            // Example: "C:\data" gives "C:\data\", "tmp/x" gives "tmp/x/", and "" gives "/".
            string strYen = "\\";
            if (_dirname.IndexOf(strYen) < 0)
            {
                strYen = "/";
            }
            string returnDirName = _dirname;
            if (!returnDirName.EndsWith(strYen))
            {
                returnDirName += strYen;
            }

            return returnDirName;
        }

        /// <summary>
        /// 最後の￥を削る
        /// </summary>
        /// <param name="_dirname"></param>
        /// <returns></returns>
        public static string DeleteLastEn(string _dirname)
        {
            // Uses the same separator choice as AddLastEn and removes at most one trailing
            // separator. Example: "C:\data\" gives "C:\data".
            string strYen = "\\";
            if (_dirname.IndexOf(strYen) < 0)
            {
                strYen = "/";
            }
            string returnDirName = _dirname;
            if (returnDirName.EndsWith(strYen))
            {
                returnDirName = returnDirName.Substring(0, returnDirName.Length - 1);
            }

            return returnDirName;
        }

        /// <summary>
        /// Lists only the top level: subfolders first, each wrapped in square brackets so callers
        /// can tell them from files, then files, as full paths. Returns null if the folder cannot
        /// be read.
        /// </summary>
        public static System.Collections.ArrayList getFileList(string _dirname)
        {
            System.Collections.ArrayList _al = new System.Collections.ArrayList();
            try
            {
                string[] strDirs = Directory.GetDirectories(_dirname);
                for (int i = 0; i < strDirs.Length; i++)
                {
                    _al.Add("[" + strDirs[i] + "]");
                }

                string[] strFiles = Directory.GetFiles(_dirname);

                for (int i = 0; i < strFiles.Length; i++)
                {
                    _al.Add(strFiles[i]);
                }
            }
            catch (Exception w)
            {
                System.Console.WriteLine(w.StackTrace);
                return null;
            }
            return _al;
        }

        /// <summary>
        /// 指定フォルダ配下（下位階層のフォルダも含む）の全ファイル
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public static System.Collections.ArrayList GetAllFiless(string folder)
        {
            // A file path is reduced to its folder. A folder that does not exist gives an empty
            // list, not null.
            string _folder = folder;
            System.Collections.ArrayList files = new System.Collections.ArrayList();

            if (File.Exists(folder))
            {
                _folder = System.IO.Path.GetDirectoryName(folder);
            }

            if (!System.IO.Directory.Exists(_folder))
            {
                return files;
            }
            // "*.*" passes every file to Directory.GetFiles.
            GetAllFiles(_folder, "*.*", ref files);
            return files;
        }

        /// <summary>
        /// 指定フォルダ配下（下位階層のフォルダも含む）の全ファイル(検索文字列指定)
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public static System.Collections.ArrayList GetAllFiles(string folder, string searchPattern)
        {
            string _folder = folder;
            System.Collections.ArrayList files = new System.Collections.ArrayList();

            if (File.Exists(folder))
            {
                _folder = System.IO.Path.GetDirectoryName(folder);
            }

            if (!System.IO.Directory.Exists(_folder))
            {
                return files;
            }
            GetAllFiles(_folder, searchPattern, ref files);
            return files;
        }

        /// <summary>
        /// Pre-order walk: each folder's own path is added before its files, and then its
        /// subfolders follow. The result mixes folder and file paths. Example: root holding a.txt
        /// and sub\b.txt gives root, root\a.txt, root\sub, root\sub\b.txt. searchPattern filters
        /// files only, and every subfolder is visited.
        /// </summary>
        private static void GetAllFiles(string folder, string searchPattern, ref System.Collections.ArrayList files)
        {
            // add in current directory
            files.Add(folder);

            string[] fs = Directory.GetFiles(folder, searchPattern);
            files.AddRange(fs);

            string[] ds = Directory.GetDirectories(folder);

            foreach (string d in ds)
            {
                // Nothing here catches exceptions, so an unreadable subfolder aborts the whole
                // listing with an exception.
                GetAllFiles(d, searchPattern, ref files);
            }
        }

    }
}
