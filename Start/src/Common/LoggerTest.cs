namespace Common
{
	using System;
	using System.Diagnostics;


	/// <summary>
	/// Summary description for LoggerTest.
	/// </summary>
	public class LoggerTest
	{
		public LoggerTest()
		{
		}
		public void Debug(string sMsg)
		{
			string sMeth;
			try {
				// The exception carries the message and is thrown, so the catch block prints it
				// with its trace.
				throw new Exception(sMsg);
			}catch(Exception ex) {
				Console.WriteLine("Exception=\n"+ex);
				//展開されてるメチッドを見つける
				sMeth = ex.StackTrace;
				Console.WriteLine("StackTrace=\n" + sMeth);
			}

		}

		public void TestDebug(string sMsg)
		{
			string sMeth;
			// An exception that is never thrown has a null StackTrace, so the trace is taken here.
			Exception ex = new Exception(sMsg);
			Console.WriteLine("Exception=\n"+ex);
			//展開されてるメチッドを見つける
			sMeth = new StackTrace(true).ToString();
			Console.WriteLine("StackTrace=\n" + sMeth);
			 

		}

		/// <summary>
		/// テストする
		/// </summary>
		public void TestFunction1()
		{
			string sb;
            
			try
			{
				sb = "A1";
				// string->int変換 「INT」が有効な数値ではない場合Exception発生
				int.Parse(sb);
			}
			catch(Exception e)
			{
				// コマンドプロンプトにログ出力
				Console.WriteLine("Exception=\n"+e);
			}
		}
	}
}
