using System;
using System.Windows.Forms;

namespace MyDiary
	{
	/// <summary>
	/// 日記の起動
	/// </summary>
	static class Program
		{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント
		/// </summary>
		[STAThread]
		static void Main()
			{
			Common.Const.INI_FILENAME = string.Format(Common.Const.FILENAME_INI, Application.StartupPath);
			Application.Run(new frmInputDiary());
			}
		}
	}
