/*
 * Tests the Start updater end to end, along with the helpers it relies on: ini access through
 * Common.API, form POST through WebAccess and LZH extraction through Unlha32. UpdatesAndLaunches
 * serves a temp folder through a Python server and points the ini ServerPath at it. It then runs
 * Start's entry point twice in this process and checks the console message, the files placed in
 * the program folder and the KabuChart processes started. The ini file and Const.PATH_TEMP are
 * shared state, so the finally block restores or deletes what the run changed.
 */
extern alias Start;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using API = Start::Common.API;
using Const = Start::Common.Const;
using Unlha32 = Start::Common.Unlha32;
using WebAccess = Start::Common.WebAccess;

/// <summary>
/// Start の更新と起動と、それが頼る部品 (Common.API の ini、Unlha32 の展開)
/// </summary>
public class StartTest
{
	[Fact]
	public void IniRoundTrip()
	{
		// Section and key case differ across these calls ("Test", "test", "TEST", "name"), so the
		// reads only pass if lookup ignores case; the value mixes half-width kana and kanji to
		// check it survives the round trip.
		API.WritePrivateProfileString("Test", "Name", "ｶﾌﾞ株 chart");
		API.WritePrivateProfileString("test", "Count", "12");
		Assert.Equal("ｶﾌﾞ株 chart", API.GetPrivateProfileString("TEST", "name", "x"));
		Assert.Equal(12, API.GetPrivateProfileInt("Test", "Count", 0));
		// A missing key, or a missing section, must return the given default.
		Assert.Equal("none", API.GetPrivateProfileString("Test", "Missing", "none"));
		Assert.Equal(7, API.GetPrivateProfileInt("Missing", "Count", 7));
	}

	/// <summary>データサーバのスタンドインを空いたポートで動かし、その URL を返す</summary>
	internal static Process StartServer(string sDataDir, out string sUrl)
	{
		ProcessStartInfo psi = new ProcessStartInfo("python3");
		// Passes the data folder and 0 as the port argument to server.py.
		psi.Arguments = string.Format("\"{0}\" \"{1}\" 0",
			Path.Combine(Application.StartupPath, "..", "stubs", "server", "server.py"), sDataDir);
		psi.UseShellExecute = false;
		psi.RedirectStandardOutput = true;
		Process server = Process.Start(psi);
		// Takes the first stdout line as the server URL, so this waits until the script prints it.
		sUrl = server.StandardOutput.ReadLine();
		return server;
	}

	/// <summary>このテストから起動された KabuChart.exe のプロセス</summary>
	private static Process[] StartedKabuChart()
	{
		// Reads Linux /proc and matches "PPid:" lines equal to this process id, so only direct
		// children whose cmdline contains KabuChart.exe are returned.
		string sParent = "PPid:\t" + Process.GetCurrentProcess().Id;
		return Array.ConvertAll(Array.FindAll(Directory.GetDirectories("/proc"), d => {
			// A process may exit or be unreadable while it is scanned; such entries are skipped.
			try {
				return File.ReadAllText(d + "/cmdline").Contains("KabuChart.exe")
					&& Array.IndexOf(File.ReadAllLines(d + "/status"), sParent) >= 0;
			} catch (Exception) { return false; }
		}), d => Process.GetProcessById(int.Parse(Path.GetFileName(d))));
	}

	[Fact]
	public void UpdatesAndLaunches()
	{
		string sData = Path.Combine(Path.GetTempPath(), "kabu_s1_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(sData, "update"));
		// Written in code page 932 with CRLF so the copied file can be compared byte-exact.
		File.WriteAllText(Path.Combine(sData, "update", "s1_update.txt"), "更新 1\r\n", System.Text.Encoding.GetEncoding(932));
		// Includes 0 and 255 to check that binary content survives extraction.
		File.WriteAllBytes(Path.Combine(sData, "update", "s1_update.dat"), new byte[] { 0, 1, 2, 255 });
		string sUrl;
		Process server = StartServer(sData, out sUrl);
		string sOldServer = API.GetPrivateProfileString("Data", "ServerPath", "");
		TextWriter console = Console.Out;
		try {
			API.WritePrivateProfileString("Data", "ServerPath", sUrl);
			// Without update.lzh in PATH_TEMP, the first run takes the "file not found" path.
			if (Directory.Exists(Const.PATH_TEMP)) Directory.Delete(Const.PATH_TEMP, true);

			// 更新が無い: 書庫のメッセージを出して KabuChart を起動し、更新を取得する
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			// Runs Start's Main with no arguments in this process, capturing its console output.
			typeof(Const).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
			Console.SetOut(console);
			Assert.StartsWith("ファイルが見つかりません", output.ToString());
			Assert.Single(StartedKabuChart());
			Assert.True(File.Exists(Const.PATH_TEMP + "\\update.lzh"));

			// 更新がある: 展開してプログラムのフォルダへ置き、次の更新 (3 つ目のファイル入り) を取得する
			File.WriteAllText(Path.Combine(sData, "update", "s1_next.txt"), "更新 2");
			// The second run finds the update.lzh fetched by the first run and unpacks it into the
			// program folder.
			typeof(Const).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
			Assert.Equal("更新 1\r\n", File.ReadAllText(Application.StartupPath + "\\s1_update.txt", System.Text.Encoding.GetEncoding(932)));
			Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Application.StartupPath + "\\s1_update.dat"));
			Assert.False(Directory.Exists(Const.PATH_TEMP + "\\update"));
			Assert.Equal(2, StartedKabuChart().Length);
			// Unpacks the newly fetched archive to prove it holds the new file.
			Unlha32.LhaExtractArchive(Const.PATH_TEMP + "\\update.lzh", Const.PATH_TEMP + "\\next");
			Assert.Equal("更新 2", File.ReadAllText(Const.PATH_TEMP + "\\next\\s1_next.txt"));
		} finally {
			// Restores the console even if an assertion failed while output was redirected.
			Console.SetOut(console);
			foreach (Process p in StartedKabuChart()) p.Kill();
			server.Kill();
			API.WritePrivateProfileString("Data", "ServerPath", sOldServer);
			File.Delete(Application.StartupPath + "\\s1_update.txt");
			File.Delete(Application.StartupPath + "\\s1_update.dat");
			File.Delete(Const.PATH_TEMP + "\\update.lzh");
			if (Directory.Exists(Const.PATH_TEMP + "\\next")) Directory.Delete(Const.PATH_TEMP + "\\next", true);
			Directory.Delete(sData, true);
		}
	}

	[Fact]
	public void PostSendsNamesAndEncodedValues()
	{
		// Binding port 0 yields a free port, which is released for HttpListener to take.
		System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		free.Start();
		string sUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		System.Net.HttpListener listener = new System.Net.HttpListener();
		listener.Prefixes.Add(sUrl);
		listener.Start();
		string sBody = null;
		// Handles exactly one request, keeping its body and answering "OK".
		listener.BeginGetContext(ar => {
			System.Net.HttpListenerContext ctx = listener.EndGetContext(ar);
			sBody = new StreamReader(ctx.Request.InputStream).ReadToEnd();
			ctx.Response.OutputStream.Write(new byte[] { (byte)'O', (byte)'K' }, 0, 2);
			ctx.Response.Close();
		}, null);
		try {
			Assert.Equal("OK", WebAccess.GetContentPost(sUrl + "revdat.aspx", new[] { "id=A1", "name=株" }));
			// Pairs are joined by "&"; the value is URL-encoded from its code page 932 bytes in
			// lowercase hex.
			Assert.Equal("id=A1&name=%8a%94", sBody);
		} finally {
			listener.Stop();
		}
	}

	[Fact]
	public void ExtractRefusesMissingFile()
	{
		var ex = Assert.Throws<ApplicationException>(() =>
			Unlha32.LhaExtractArchive(Application.StartupPath + "\\no_such.lzh", Application.StartupPath + "\\no_such"));
		Assert.Equal("ファイルが見つかりません", ex.Message);
	}

	[Fact]
	public void ExtractRefusesNonArchive()
	{
		string sFile = Application.StartupPath + "\\not_lzh.lzh";
		// A text file with an .lzh name must be rejected as not an archive.
		File.WriteAllText(sFile, "これは書庫ではない");
		try {
			var ex = Assert.Throws<ApplicationException>(() =>
				Unlha32.LhaExtractArchive(sFile, Application.StartupPath + "\\not_lzh"));
			Assert.Equal("対応書庫ではありません", ex.Message);
		} finally {
			File.Delete(sFile);
		}
	}
}
