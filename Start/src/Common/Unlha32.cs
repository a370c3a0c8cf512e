namespace Common
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// 解凍プログラム
	/// </summary>
	public class Unlha32
	{
		/// <summary>
		/// バージョン
		/// </summary>
		[DllImport("unlha32")]
		private static extern ushort UnlhaGetVersion();

		/// <summary>
		/// ステータス
		/// </summary>
		/// <returns>動作中かどうか</returns>
		[DllImport("unlha32")]
		private static extern bool UnlhaGetRunning();

		/// <summary>
		/// ファイルパス
		/// </summary>
		/// <param name="szFileName">ファイル名</param>
		/// <param name="iMode">モード</param>
		/// <returns>真：有効な圧縮ファイル  偽：圧縮ファイル以外</returns>
		[DllImport("unlha32")]
		private static extern bool UnlhaCheckArchive(string szFileName, int iMode);

		/// <summary>
		/// 呼び出し
		/// </summary>
		/// <param name="hwnd">windows handle</param>
		/// <param name="szCmdLine">コマンド文字列</param>
		/// <param name="szOutput">空白</param>
		/// <param name="dwSize">サイズ</param>
		/// <returns>0:approve 0以外：error</returns>
		[DllImport("unlha32")]
		private static extern int Unlha(int hwnd, string szCmdLine, string szOutput, int dwSize);

		/// <summary>
		/// LHA展開実行する
		/// </summary>
		/// <param name="archiveFile">ファイル名</param>
		/// <param name="extractDir">展開後のディレクトリ</param>
		public static void LhaExtractArchive(string archiveFile, string extractDir)
		{
			// 存在チェック
			if(!System.IO.File.Exists(archiveFile)) 
			{
				throw new System.ApplicationException("ファイルが見つかりません");
			}

			// Library チェック
			try 
			{
				// Library チェック
				UnlhaGetVersion();
			} 
			catch 
			{
				throw new System.ApplicationException("Unlha32.dllがインストールされていません");
			}

			// Library チェック
			if (UnlhaGetRunning()) 
			{
				throw new System.ApplicationException("DLLが動作中");
			}

			// 対応書庫チェック
			if (!UnlhaCheckArchive(archiveFile,0))
			{
				throw new System.ApplicationException("対応書庫ではありません");
			}

			// 空白文字があるとき，ダブルクオートをつける
			if (archiveFile.IndexOf(' ') >= 0) 
			{
				archiveFile = '"' + archiveFile + '"';
			}

			// 末尾に\をつける
			if(!extractDir.EndsWith(@"\")) 
			{
				// The trailing backslash marks the argument as a folder for the library's command
				// line.
				extractDir += @"\";
			}

			// 空白文字があるとき，ダブルクオートをつける
			if (extractDir.IndexOf(' ') >= 0) 
			{
				extractDir = '"' + extractDir + '"';
			}
		
			// 展開実行
			int result = Unlha(0, String.Format("x -n1 {0} {1} *", archiveFile, extractDir), null, 0);

			// 展開結果
			if (result != 0) 
			{
				throw new System.ApplicationException("書庫の展開に失敗しました");
			}
		}

		/// <summary>
		/// LHA圧縮実行する
		/// </summary>
		/// <param name="sDir">圧縮するディレクトリ</param>
		public static void LhaCompressArchive(string sDir)
		{
			// 存在チェック
			if(!System.IO.Directory.Exists(sDir)) 
			{
				throw new System.ApplicationException("フォルダが見つかりません");
			}


			// バージョン取得
			ushort ver;
			try 
			{
				ver = UnlhaGetVersion();
				Console.WriteLine("バージョン：{0}", ver);
			} 
			catch 
			{
				throw new System.ApplicationException("Unlha32.dllがインストールされていません");
			}

			// ステータス取得
			if (UnlhaGetRunning()) 
			{
				throw new System.ApplicationException("DLLが動作中");
			}

			// 末尾に\をつける
			if(!sDir.EndsWith(@"\")) 
			{
				sDir += @"\";
			}

			// 空白文字があるとき，ダブルクオートをつける
			if (sDir.IndexOf(' ') >= 0) 
			{
				sDir = '"' + sDir + '"';
			}

			// 圧縮パス
			String archFile;
			// The archive is written beside the folder being packed (in its parent), quoted as a whole.
			archFile = sDir.Trim('"').TrimEnd('\\');
			archFile = '"' + archFile.Substring(0, archFile.LastIndexOf('\\') + 1) + @"compress.lzh" + '"';

			// 圧縮実行
			int result = Unlha(0, String.Format(@"a {0} -x1r2a2 {1}",archFile,  sDir), null, 0);

			// 圧縮結果
			if (result != 0) 
			{
				throw new System.ApplicationException("圧縮に失敗しました");
			}
		}
	}
}
