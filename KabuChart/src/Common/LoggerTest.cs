using System;
using System.Diagnostics;

namespace Common
{
	/// <summary>
	/// ログ出力のテストクラス
	/// </summary>
	public class LoggerTest
	{
		public LoggerTest()
		{
		}

		/// <summary>
		/// ログファイル出力
		///		sMsg　tracelistenerの出力に従う
		///		MessageBox.showは表示されない
		/// </summary>
		public void Debug(string sMsg)
		{
			try
			{
				// The exception carries the message and is thrown, so the catch block prints it
				// with its trace.
				throw new Exception(sMsg);
			}
			catch(Exception e1)
			{
				Console.WriteLine("Exception=\n" + e1);
				//Exceptionのスタックトレースをとる
				string Trace = e1.StackTrace;
				Console.WriteLine("StackTrace=\n" + Trace);
			}
		}

		public void TestDebug(string sMsg)
		{
			//Exceptionの取得
			Exception e1 = new Exception(sMsg);
			Console.WriteLine("Exception=\n" + e1);

			//スタックトレースをとる（投げていないExceptionには無い）
			string Trace = new StackTrace(true).ToString();
			Console.WriteLine("StackTrace=\n" + Trace);
		}

		public void TestFunction1()
		{
			string aa = "A1";
			try
			{
				// "A1" is not a number, so this always throws FormatException.
				int.Parse(aa);
			}
			catch(Exception e1)
			{
				Console.WriteLine("Exception=\n" + e1);
			}
		}

	}
}
