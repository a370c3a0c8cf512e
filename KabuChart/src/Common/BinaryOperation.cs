/*
 * Packs several files into one archive and splits it back, and reads, writes and gzips whole files
 * as byte arrays. FileCombine writes, for each input, a Shift_JIS header
 * "[file_cut.file_period.filename=NAME]" followed by that file's raw bytes, all into one output.
 * FileDecomposition scans such an archive for the same header text and writes the bytes after each
 * header into a file of that name inside an output folder. Both rest on LoadFile and SaveFile,
 * which hold a whole file in memory. CreateCompress and CreateUnCompress write a sibling file with
 * ".gz" added or removed.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// 基本的な機能を持つクラス
	/// </summary>
	public class BinaryOperation
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///	<returns></returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public BinaryOperation()
		{
		}

		/// <summary>
		/// ファイルをbyteデータで返す
		/// </summary>
		///		<param name="sFilename">読み込むファイル名</param>
		///	<returns>byteデータ</returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static byte[] LoadFile(string sFilename)
		{
			byte[] bydatas;
			FileStream bin_stream = new FileStream(sFilename,FileMode.Open,FileAccess.Read);
			BinaryReader reader = new BinaryReader(bin_stream);
			// Reads the whole stream in one call; the length is cast to int, so the file must fit
			// in a single array.
			bydatas = reader.ReadBytes((int)bin_stream.Length);
			bin_stream.Close();
			return bydatas;
		}
		
		
		/// <summary>
		/// byteデータをファイルに保存する
		/// </summary>
		///		<param name="sFilename">書き込むファイル名</param>
		///		<param name="bydatas">byteデータ</param>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static void SaveFile(string sFilename,byte[] bydatas)
		{
			// Create mode creates the file or truncates an existing one, so earlier contents are
			// replaced.
			SaveFile(sFilename,bydatas,FileMode.Create);
		}
		
		/// <summary>
		/// The mode lets callers append instead of overwrite; FileCombine appends every block after
		/// its first header.
		/// </summary>
		public static void SaveFile(string sFilename,byte[] bydatas,FileMode filemode)
		{
			FileStream bin_stream = new FileStream(sFilename,filemode,FileAccess.Write);
			BinaryWriter writer = new BinaryWriter(bin_stream);
			writer.Write(bydatas);
			writer.Close();
			bin_stream.Dispose();
			writer = null;
			bin_stream = null;
		}
		
		
		/// <summary>
		/// 文字列配列のファイルを１つのファイルにまとめる
		/// </summary>
		///		<param name="sFilename">出力ファイル名</param>
		///		<param name="sFilenames">まとめるファイル名</param>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static void FileCombine(string sFilename,string[] sFilenames)
		{
			byte[] bydatasRead = null;

			for(int ln=0;ln < sFilenames.Length;ln++)
			{
				bydatasRead = null;
				//ファイル読み込み
				bydatasRead = LoadFile(sFilenames[ln]);
				// Only the name without its directory goes into the header; FileDecomposition
				// later uses it as the output file name.
				string sDir = System.IO.Path.GetFileName(sFilenames[ln]);
				string sOut=string.Format("[file_cut.file_period.filename={0}]",sDir);
				byte[] bydatasDir = System.Text.Encoding.GetEncoding("Shift_JIS")
					.GetBytes(sOut);
				// The first header is written with Create so any older output is replaced; every
				// later header and body is appended. Example: a.txt then b.txt give
				// "[...filename=a.txt]" + bytes of a.txt + "[...filename=b.txt]" + bytes of b.txt.
				if(ln == 0)
				{
					SaveFile(sFilename,bydatasDir,FileMode.Create);
				}
				else
				{
					SaveFile(sFilename,bydatasDir,FileMode.Append);
				}
				SaveFile(sFilename,bydatasRead,FileMode.Append);
			}
			bydatasRead = null;
		}

		
		/// <summary>
		/// １つにまとめたファイルを分解する
		/// 同名のファイルに上書きする
		/// </summary>
		///		<param name="sFilename">読み込むファイル名</param>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static void FileDecomposition(string sFilename)
		{
			FileDecomposition(sFilename,true);
		}

		/// <summary>
		/// １つにまとめたファイルを分解する
		/// </summary>
		///		<param name="sFilename">読み込むファイル名</param>
		///		<param name="bCreateDir">フォルダを作成するかどうか</param> 
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static void FileDecomposition(string sFilename,bool bCreateDir)
		{
			Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
			// Backslashes become the platform separator so the path calls below see one kind of
			// separator.
			sFilename = sFilename.Replace('\\', Path.DirectorySeparatorChar);

			//格納先ディレクトリの設定
			string sOutDir="";
			//フルパスか
			if(Path.IsPathRooted(sFilename))
			{
				// For a rooted path, true gives a folder named like the archive without its
				// extension (C:\d\x.bin -> C:\d\x); false gives the archive's own folder (C:\d).
				if(bCreateDir)
				{
					//フォルダを作るならファイル拡張子を除外
					sOutDir = Path.ChangeExtension(sFilename,null);
				}
				else
				{
					//フォルダを作らないならファイル名以外を除外
					sOutDir = Path.GetDirectoryName(Path.ChangeExtension(sFilename,null));
				}
			}
			else
			{
				// A relative name always goes to a subfolder of the startup folder named after the
				// archive without its extension, whatever bCreateDir says.
				sOutDir = Application.StartupPath + @"\" + 
					Path.GetFileNameWithoutExtension(sFilename);
			}
			Directory.CreateDirectory(sOutDir);

			string sTmp = "[file_cut.file_period.filename=";
			byte[] bydatasHeader = enc.GetBytes(sTmp);

			FileStream fsEof  = null;
			BinaryWriter bwEof  = null;
			byte[] bydatasRead = LoadFile(sFilename);

			//読込むデータはWinBXT形式か
			string s = enc.GetString(bydatasRead,0,1);
			// Only data whose first byte is '[' is split; anything else returns without writing a
			// file.
			if(s != "[")
			{
				//形式が違えば終了
				return;
			}
			//文字列分ループ
			for(Int32 ln=0;ln < bydatasRead.Length;ln++)
			{
				//ヘッダ文字列と文字列の照合
				if(bydatasRead[ln] == bydatasHeader[0] && ln + sTmp.Length <= bydatasRead.Length
					&& enc.GetString(bydatasRead,ln,sTmp.Length) == sTmp)
				{
					// A new header ends the file being written, so its writer and stream are
					// closed before the next output opens.
					if(bwEof != null)
					{
						bwEof.Close();
						bwEof = null;
					}
					if(fsEof != null)
					{
						fsEof.Dispose();
						fsEof = null;
					}
					
					//イメージファイル名を取得
					string sImageFile = "";
					// Searches from one byte past the header text for the first ']'; the bytes
					// between are the file name. Example: the header is 31 bytes, so a header at 0
					// with "a.txt" and ']' at 36 gives name bytes 31..35 and ln becomes 37.
					for(Int32 lm =(ln + sTmp.Length +1);
						lm < bydatasRead.Length;
						lm++)
					{
						if(enc.GetString(bydatasRead,ln+sTmp.Length,lm+1-(ln+sTmp.Length)).EndsWith("]"))
						{
							sImageFile = enc.GetString(bydatasRead,ln+sTmp.Length,
								lm-(ln+sTmp.Length));
							// ln now points at the first data byte, which the Write at the end of
							// this iteration copies before the loop moves on.
							ln = lm+1;
							break;
						}
					}
					//格納先にファイルを作成（格納先フォルダ内に限る）
					string sOutBase = Path.GetFullPath(sOutDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
					// The name is resolved against the output folder and must stay inside it; a
					// name such as "..\x" that resolves elsewhere raises IOException and stops the
					// split.
					string sOutFile = Path.GetFullPath(Path.Combine(sOutBase,sImageFile.Replace('\\', Path.DirectorySeparatorChar)));
					if(!sOutFile.StartsWith(sOutBase,StringComparison.OrdinalIgnoreCase))
					{
						throw new IOException("格納先フォルダ外のファイル名です: " + sImageFile);
					}
					// Create mode overwrites any existing file of that name.
					fsEof = new FileStream(sOutFile,FileMode.Create,FileAccess.Write);
					bwEof = new BinaryWriter(fsEof);
					//ヘッダがデータ末尾なら終了
					if(ln >= bydatasRead.Length)
					{
						// A header at the very end still leaves an empty file, closed after the
						// loop.
						break;
					}
				}
				// Every byte outside a header goes, one at a time, to the file named by the latest
				// header.
				bwEof.Write(bydatasRead[ln]);
			}
			//最後のファイルを閉じる
			if(bwEof != null)
			{
				// The last file has no following header to close it, so it is closed here.
				bwEof.Close();
				bwEof = null;
			}
			if(fsEof != null)
			{
				fsEof.Dispose();
				fsEof = null;
			}

		}

		/// <summary>
		///	Gzip圧縮
		/// </summary>
		///		<param name="sFilename">読み込むファイル名</param>
		///	<returns>成功ならtrue</returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static bool CreateCompress(string sFilename)
		{
			//圧縮したいファイルの読み込み
			FileStream fIn = new FileStream(sFilename, FileMode.Open);
			// The whole source is read into memory before the compressed file is written.
			Byte[] Buff = new Byte[fIn.Length];
			fIn.Read(Buff, 0, (Int32)fIn.Length);
			fIn.Close();

			// File.Delete does nothing when the .gz file does not exist.
			System.IO.File.Delete(sFilename + ".gz");

			//圧縮ファイル出力用オブジェクトの作成
			fIn = new FileStream(sFilename + ".gz", FileMode.Create);
			//FileStreamクラスを圧縮ストリームを扱うクラスでラップする
			System.IO.Compression.GZipStream outGZip 
				= new System.IO.Compression.GZipStream(fIn,
				                       System.IO.Compression.CompressionMode.Compress);
			//圧縮を実行する
			outGZip.Write(Buff, 0, Buff.Length);
			//後始末をする
			outGZip.Close();
			// The GZipStream is closed first so the compressed data is written out before the file
			// closes.
			fIn.Close();
			// Failures come out as exceptions, so the result is true whenever the method returns.
			return true;
		}

		/// <summary>
		///	Gzipファイルの解凍
		///		（同名の出力先ファイルは削除される）
		/// </summary>
		///		<param name="sFilename">読み込むファイル名</param>
		///	<returns>元ファイルが存在しなければfalse</returns>
		///	<exception cref="Exception">Exceptionオブジェクト</exception>
		public static bool CreateUnCompress(string sFilename)
		{
			//元ファイル存在しない場合は終り
			if(!File.Exists(sFilename))
			{
				return false;
			}
			//拡張子除外で出力ファイル（既存ファイルは削除される）
			string outFilename = Path.ChangeExtension(sFilename,null);
			// ChangeExtension drops only the last extension: data.csv.gz becomes data.csv, which
			// is deleted first if present.
			File.Delete(outFilename);

			//圧縮ファイル入力用オブジェクトの作成
			FileStream fIn = new FileStream(sFilename, FileMode.Open);
			//ファイル出力用オブジェクトの作成
			FileStream fOut = new FileStream(outFilename, FileMode.Create);

			//FileStreamクラスを圧縮ストリームを扱うクラスでラップする
			System.IO.Compression.GZipStream inGZip 
				= new System.IO.Compression.GZipStream(fIn,
				System.IO.Compression.CompressionMode.Decompress);
			try
			{
				// Copies one byte at a time until ReadByte returns -1 at end of stream.
				while (true)
				{
					//圧縮ファイルから１バイトデータ読み込む
					int ReadChar = inGZip.ReadByte();
					if (ReadChar == -1)
					{
						//終了
						break;
					}
					else
					{    //出力ファイルへ読み込んだデータを書き込む
						fOut.WriteByte((byte)ReadChar);
					}
				}
			}
			finally
			{
				//後始末をする
				inGZip.Close();
				// The finally block closes all three streams even when decompression throws on bad
				// data.
				fIn.Close();
				fOut.Close();
			}
			return true;
		}
	}
}
