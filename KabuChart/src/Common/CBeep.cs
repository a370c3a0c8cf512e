/*
 * Plays sound through Windows APIs: Musical calls kernel32 Beep eight times at rising frequencies
 * for 500 milliseconds each, and MessageBeep is declared for direct use.
 */
using System.Runtime.InteropServices;

namespace Common
{
	/// <summary>
	/// ビープ音出力クラス
	/// </summary>
	public class CBeep					
	{
		public CBeep()
		{
		}

		//ビープ音を再生するウィンドウズAPI
		[DllImport("kernel32.dll")]
		public static extern bool Beep(uint dwFreq, uint dwDuration);

		//ビープ音を再生するウィンドウズAPI
		[DllImport("user32.dll")]
		public static extern int MessageBeep(uint type);

		/// <summary>
		/// ビープ音でサウンド出力
		/// </summary>
		public static void Musical()
		{
			//音を出す
			Beep(262,500);
			Beep(294,500);
			Beep(330,500);
			Beep(349,500);
			Beep(392,500);
			Beep(440,500);
			Beep(494,500);
			Beep(523,500);
		}
	}
}
