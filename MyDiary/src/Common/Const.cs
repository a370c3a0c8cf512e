namespace Common
{
	/// <summary>
	/// ファイル名定数定義
	/// </summary>
	public class Const
	{
		//システム定数定義
		public static string FILENAME_INI = "{0}\\MyDiary.ini";

		/// <summary>
		/// Program.Main が FILENAME_INI とプログラムのフォルダから設定する
		/// </summary>
		public static string INI_FILENAME = null;
		public static string INI_FILE_NAME { get { return INI_FILENAME; } }

		//共通定数定義
		public static string FILENAME_DATA	 = "{0}\\dat\\data.csv";
		/// <summary>
		/// Placeholders: {0} base folder, {1} subfolder, {2} file name under img.
		/// </summary>
		public static string FILENAME_IMAGE	 = "{0}/img/{1}/{2}";

		//DBアイテムリスト
		public static string[] TABLE_ITEMS = new string[] {"DATE","TENPU","TITOL","DETAILS"};
			
	}
}
