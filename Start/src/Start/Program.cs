/*
 * Installs a downloaded update archive, starts KabuChart.exe, then fetches the next update archive
 * for a later run.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Common;

namespace Start {
	static class Program {
		[STAThread]
		private static void Main(string[] args) {
			new Const();
			// With "-s" in any letter case as first argument, the process waits 1.5 seconds first.
			if (args.Length > 0 && args[0].ToLower() == "-s") {
				System.Threading.Thread.Sleep(1500);
			}
			try {
				Unlha32.LhaExtractArchive(Const.PATH_TEMP + "\\update.lzh", Const.PATH_TEMP + "\\update");
				// Only top-level extracted files are copied, overwriting same-named files beside
				// this executable.
				foreach (string s in Directory.GetFiles(Const.PATH_TEMP + "\\update")) {
					File.Copy(s, Application.StartupPath + "\\" + Path.GetFileName(s), true);
				}
				Directory.Delete(Const.PATH_TEMP + "\\update", true);
				File.Delete(Const.PATH_TEMP + "\\update.lzh");
			} catch (Exception ex) {
				// Failures are only printed, so KabuChart.exe is started either way.
				Console.WriteLine(ex.Message + "\r\n" + ex.StackTrace);
			}

			Process.Start("KabuChart.exe", "-S");

			try {
				Directory.CreateDirectory(Const.PATH_TEMP);
				File.Delete(Const.PATH_TEMP + "\\update.lzh");
				WebAccess.Download(Const.URL_SERVER + Const.URI_DL_FILE + "?type=update", Const.PATH_TEMP + "\\update.lzh");
			} catch (Exception ex) {
				Console.WriteLine(ex.Message + "\r\n" + ex.StackTrace);
			}
		}

	}
}
