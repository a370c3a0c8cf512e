using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Common
	{
	/// <summary>
	/// 配列ユーティリティクラス
	/// </summary>
	public class ArrayUtil
		{
		/// <summary>
		/// 配列をCSVファイルで出力する。
		/// </summary>
		/// <param name="dArray">出力する配列</param>
		/// <param name="fileName">出力するファイル名</param>
		public void ToCSV( System.Array dArray, string fileName )
			{
			StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding("Shift-JIS"));
			// Console output is redirected so the one-argument ToCSV writes into the file.
			Console.SetOut( sw );
			try
				{
				this.ToCSV( dArray );
				}
			finally
				{
				// Console output goes back to standard output before the file writer is closed,
				// also after an error. AutoFlush makes later console writes appear at once.
				StreamWriter sw1 = new StreamWriter( Console.OpenStandardOutput(), Encoding.GetEncoding("Shift-JIS") );
				sw1.AutoFlush = true;
				Console.SetOut( sw1 );
				sw.Close();
				}
			}
		/// <summary>
		/// 配列をCSVで出力する
		/// </summary>
		/// <param name="dArray">出力する配列</param>
		public void ToCSV( System.Array dArray )
			{
			// Only two-dimensional arrays are accepted. The first dimension is rows and the second
			// is columns.
			if( dArray.Rank != 2 )
				{
				throw new ArgumentException("配列が2次元ではありません");
				}
			for( int y = 0; y < dArray.GetLength( 0 ); y++ )
				{
				for( int x = 0; x < dArray.GetLength( 1 ); x++ )
					{
					// Values are written as they are, with no quoting or escaping.
					Console.Write( dArray.GetValue( y, x ) );
					if( x == dArray.GetLength( 1 )-1 )
						{
						Console.WriteLine("");
						}
					else
						{
						Console.Write(",");
						}
					}
				}
			}
		/// <summary>
		/// CSVファイルを読込み、ArrayListに格納する
		/// </summary>
		/// <param name="fileName">読み込むファイル名</param>
		/// <returns>行ごとの項目配列のリスト</returns>
		public ArrayList CSVLoad( string fileName )
			{
			ArrayList arr = new ArrayList();
			StreamReader sr = new StreamReader( fileName, Encoding.Default );
			string row;
			string[] line;
			while( (row=sr.ReadLine()) != null )
				{
				// This is a plain comma split, so quotes are not honoured. Encoding.Default is the
				// system code page.
				line = row.Split(',');
				arr.Add( line );
				}
			sr.Close();
			return arr;
			}
		}
	}
