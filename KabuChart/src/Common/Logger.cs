/*
 * Writes timestamped log lines through the trace listener named "Default", whose log file is set
 * only when a Logger instance is constructed. Debug, Info, Waring and both Error overloads pass
 * the message with a category of time and level to Trace.WriteLine, then call GetFileCut, which
 * renames the file to a .bak once it passes 1024000 bytes. Trace prints a stack trace and the
 * message to the console instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// トレースリスナによるログ出力クラス
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// The path is relative to the current directory, so the log folder follows the working
		/// directory.
		/// </summary>
		private static string m_sLogFilename = @"Log\AppLog.txt";

		public Logger()
		{
			// デフォルトリスナを取得
			DefaultTraceListener dlister = (DefaultTraceListener)
				System.Diagnostics.Trace.Listeners["Default"];
			// ログフォルダを作成してファイル名を設定
			string sDir = @"Log";
			// The folder is made before the file name is set, so the listener's file can be
			// created inside it.
			Directory.CreateDirectory(sDir);

			// Trace output reaches the file only after a Logger instance is created to set this
			// file name.
			dlister.LogFileName =m_sLogFilename;
		}

		public static void Trace(string sMsg)
		{
			// ソースの物理行番号とかを出力
			// これは呼び出し元の情報が必要なので，デバッガが途中で呼ばれたときは役にたたん
			StackTrace st = new StackTrace(new StackFrame(true));
			Console.WriteLine(" StackTrace: " + st.ToString());
			// The trace holds only the frame made here, so the line number shown is the one in
			// Trace itself.
			Console.WriteLine(" Line Number : " + st.GetFrame(0).GetFileLineNumber().ToString());
			Console.WriteLine("-------------------------------------------------\n");

			Console.WriteLine(sMsg);
		}

		public static void Debug(string sMsg)
		{
			string sTitle = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Debug]";
			// The second argument is the category, so the line reads as the time and level, a
			// colon, then the message.
			System.Diagnostics.Trace.WriteLine(sMsg,sTitle);
			GetFileCut();
		}

		public static void Info(string sMsg)
		{
			string sTitle = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Info]";
			System.Diagnostics.Trace.WriteLine(sMsg,sTitle);
			GetFileCut();
		}

		public static void Waring(string sMsg)
		{
			string sTitle = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Waring]";
			System.Diagnostics.Trace.WriteLine(sMsg,sTitle);
			GetFileCut();
		}

		public static void Error(Exception ex)
		{
			string sTitle = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Exception]";
			System.Diagnostics.Trace.WriteLine(ex,sTitle);
			GetFileCut();
		}

		public static void Error(string sMsg,Exception ex)
		{
			string sTitle = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Exception]";
			System.Diagnostics.Trace.WriteLine(sMsg,sTitle);
			System.Diagnostics.Trace.WriteLine(ex,sTitle);
			GetFileCut();
		}

		/// <summary>
		/// A missing log file makes FileInfo.Length throw; the empty catch ignores that and any
		/// failed rename, so logging goes on.
		/// </summary>
		private static void GetFileCut()
		{
			//1024000 = 1000ｋｂ（1Ｍｂ）
			long lFileLimitSize = 1024000;
			try
			{
				FileInfo fi = new FileInfo(m_sLogFilename);

				//ファイルカット
				if(fi.Length > lFileLimitSize)
				{
					// File.Move fails when the target exists, so the old backup is deleted first
					// and only one backup is kept.
					File.Delete(m_sLogFilename + ".bak");
					File.Move(m_sLogFilename,m_sLogFilename + ".bak");
				}
			}
			catch
			{
			}
		}
	}
}
