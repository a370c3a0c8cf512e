/*
 * Sends log lines through System.Diagnostics.Trace; once a Logger has been constructed, the
 * Default listener writes them to Log\AppLog.txt. Each Debug, Info, Waring and Error call writes
 * the message under a category made of the time and level. GetFileCut then moves the file to
 * AppLog.txt.bak once it passes about 1 MB, replacing any earlier backup. Trace instead prints
 * only to the console. All paths are relative, so they resolve against the current directory.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace Common
{
    public class Logger
    {
        /// <summary>
        /// Shared by the constructor and GetFileCut, so the rotated file is the one the listener
        /// writes.
        /// </summary>
        private static string m_sLogFilename = @"Log\AppLog.txt";


        /// <summary>
        /// Constructing one sets the listener's file for all later static calls.
        /// </summary>
        public Logger()
		{
			
			//-------------------------------
			// System.Diagnostics.DefaultTraceListener で出力。
			//-------------------------------
			DefaultTraceListener dtl = (DefaultTraceListener)System.Diagnostics.Trace.Listeners["Default"];
			string sPath = @"Log";    // ファイルが入っているDirName入力
			// The Log folder must exist before the listener can write its file; CreateDirectory
			// does nothing when it already exists.
			System.IO.Directory.CreateDirectory(sPath);
			dtl.LogFileName = m_sLogFilename;
		}

        /// <summary>
        /// トレース取得
        /// </summary>
		static public void Trace( string sMsg)
		{
			// new StackFrame(true) captures this Trace method's own frame, so the printed line
			// number points inside Logger.Trace, not at the caller.
			StackTrace st = new StackTrace(new StackFrame(true));
			// トレース表示
			Console.WriteLine(" StackTrace: " + st.ToString());
			// 行数表示
			Console.WriteLine(" Line Number : " + st.GetFrame(0).GetFileLineNumber().ToString());
			Console.WriteLine("-------------------------------------------------\n");

			// メッセージを表示する
			Console.WriteLine(sMsg);
		}

		/// <summary>
		/// KABUSTART.LOGデバッグ
		/// </summary>
		static	public void Debug(string sMsg) 
		{
			string sCategory = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Debug]";
			// Trace.WriteLine(message, category) writes the category, a colon and the message as
			// one line to every listener.
			System.Diagnostics.Trace.WriteLine(sMsg, sCategory);

			GetFileCut();

		}

		/// <summary>
		/// KABUSTART.LOGデバッグ
		/// </summary>
		static	public void Info(string sMsg) 
		{
			string sCategory = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Info]";
			System.Diagnostics.Trace.WriteLine(sMsg, sCategory);

			GetFileCut();


		}

		/// <summary>
		/// KABUSTART.LOGデバッグ
		/// </summary>
		static	public void Waring(string sMsg) 
		{
			string sCategory = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Waring]";
			System.Diagnostics.Trace.WriteLine(sMsg, sCategory);

			GetFileCut();

		}

		/// <summary>
		/// KABUSTART.LOGデバッグ出力
		/// </summary>
		static	public void Error(Exception ex)
		{
			//-------------
			// Loggerのスタックが出るように修正。
			//-------------
			string sCategory = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Exception]";
			System.Diagnostics.Trace.WriteLine(ex, sCategory);

			GetFileCut();
		}

		/// <summary>
		/// KABUSTART.LOGデバッグ出力
		/// </summary>
        static public void Error(string sMsg, Exception ex)
        {
			//-------------
			// Loggerのスタックが出るように修正。
			//-------------
			string sCategory = System.DateTime.Now.ToString("yy/MM/dd HH:mm:ss") + " [Exception]";
			System.Diagnostics.Trace.WriteLine(sMsg, sCategory);
			System.Diagnostics.Trace.WriteLine(ex, sCategory);

			GetFileCut();
        }

        /// <summary>
        /// ファイルカット
        /// </summary>
        private static void GetFileCut()
        {
            // Kb 1024.00
            long FILE_SIZE = 1024000;

            // ファイルサイズを取得
            try
            {
                // The limit is 1,024,000 bytes. FileInfo.Length throws while the file does not
                // exist yet, and the empty catch ignores that and any failed move.
                FileInfo finfo = new FileInfo(m_sLogFilename);         
                if (finfo.Length > FILE_SIZE)
                {
                    // File.Delete does not throw for a missing .bak, so the first rotation works
                    // as well.
                    System.IO.File.Delete(m_sLogFilename + ".bak");
                    System.IO.File.Move(m_sLogFilename, m_sLogFilename + ".bak");
                }
            }
            catch
            {
            }
        }
    }
}
