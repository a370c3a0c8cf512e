/*
 * Static helpers for loading attachment images, finding the command registered for a file
 * extension's verb, and creating a file's parent folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Function の概要の説明です。
	/// </summary>
	public class Function
	{
		public Function() 
		{
		}

		public static Image GetTenpuImage(string sFileName)
		{
			Bitmap bp = null;

			// Any failure, including a missing file or an image that is not a Bitmap, yields null.
			// The loaded file stays locked until the image is disposed.
			try
			{
				//指定された名前を読み込む
				bp = (Bitmap) Image.FromFile(sFileName);
			}
			catch(Exception)
			{
				return null;
			}
			return bp;
		}


		//--------------------------------------------------
		// dmyアイコンを作る
		//--------------------------------------------------
		private static Image CreateImage()
		{
			Bitmap bp = new Bitmap(32,32);
			Graphics gr = Graphics.FromImage(bp);
			gr.FillRectangle(new SolidBrush(Color.White),gr.VisibleClipBounds);

			return bp;
		}

		public static string FindAssociatedExecutableFile(string fileName,string extra)
		{
			//拡張子の取得
			string ext = Path.GetExtension(fileName);

			//拡張子に関連付けられたプロパティ名をレジストリから取得
			Microsoft.Win32.RegistryKey regkey =
				Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);

			if (regkey == null)
			{
				throw new Exception("見つかりませんでした。");
			}
			string propName = (string)regkey.GetValue("");
			regkey.Close();

			//プロパティ名からshellに関連付けられたアプリのパスをレジストリから取得 
			Microsoft.Win32.RegistryKey assocRegKey;
			// The extension key's default value names a class, and that class's
			// shell\<extra>\command default value is returned. For "a.txt" with "open", the key
			// read is that class name plus \shell\open\command. A missing key at either step
			// throws.
			assocRegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(
				propName+@"\shell\"+extra+@"\command"); 

			if (assocRegKey == null)
			{
				throw new Exception("見つかりませんでした。");
			}
			string strAssocExeFile = (string)assocRegKey.GetValue(""); 
			assocRegKey.Close(); 

			//アプリケーションのパスを戻す
			return strAssocExeFile; 
		}

		//サブディレクトリの作成
		public static void createDirectory(string _sFilename)
		{
			string sDirName  = Path.GetDirectoryName(_sFilename);
			// A bare file name such as "a.txt" has no folder part, so nothing is created.
			if(!string.IsNullOrEmpty(sDirName) && Directory.Exists(sDirName) == false)
			{
				Directory.CreateDirectory(sDirName);
			}
		}
	}
}
