/*
 * Helpers shared by all tests: MsgBox answers message boxes from a timer and records their texts,
 * while Priv reads private fields, calls private methods, and reads or writes files beside the
 * program. Tests run one at a time because they share these static members, Application.Idle, the
 * ini settings and those files.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// テスト中に出た MessageBox を閉じ、その本文を覚えておく
/// </summary>
public static class MsgBox
{
	/// <summary>閉じた MessageBox の本文</summary>
	public static List<string> Shown = new List<string>();
	/// <summary>MessageBox への答え</summary>
	public static DialogResult Answer = DialogResult.OK;
	/// <summary>
	/// One timer serves the whole run; it is made on the first Close call and never stopped.
	/// </summary>
	private static Timer m_timer;

	/// <summary>
	/// これ以降に出る MessageBox を sAnswer で閉じる
	/// </summary>
	public static void Close(DialogResult answer)
	{
		Shown.Clear();
		Answer = answer;
		// Later calls only clear Shown and change Answer, since the timer is already running.
		if (m_timer != null) return;
		m_timer = new Timer();
		m_timer.Interval = 100;
		m_timer.Tick += delegate {
			// OpenForms is copied first because setting DialogResult closes the box and changes
			// the collection.
			foreach (Form frm in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) {
				// Message boxes are found by the type name MessageBoxForm, and their text is read
				// from its private msgbox_text field; both belong to the Windows Forms
				// implementation in use.
				if (frm.GetType().Name != "MessageBoxForm") continue;
				Shown.Add((string)frm.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm));
				frm.DialogResult = Answer;
			}
		};
		m_timer.Start();
	}
}

/// <summary>
/// 画面の非公開の部品・処理に触れる
/// </summary>
public static class Priv
{
	/// <summary>
	/// Only instance members, public or not, are covered; static fields such as m_this are set by
	/// other means.
	/// </summary>
	private const System.Reflection.BindingFlags ALL = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;

	/// <summary>フィールドの値</summary>
	public static T Get<T>(object obj, string sName)
	{
		// GetField returns null for an unknown name, so a wrong name fails here with
		// NullReferenceException.
		return (T)obj.GetType().GetField(sName, ALL).GetValue(obj);
	}

	/// <summary>メソッドを呼ぶ</summary>
	public static object Call(object obj, string sName, params object[] args)
	{
		return obj.GetType().GetMethod(sName, ALL).Invoke(obj, args);
	}

	/// <summary>プログラムの横のファイルを書く (コードページ 932、改行は CRLF)</summary>
	public static void Write(string sPath, string sText)
	{
		string sFile = System.IO.Path.Combine(Application.StartupPath, sPath);
		System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sFile));
		// Each bare \n becomes \r\n, so text passed in must not already contain \r\n.
		System.IO.File.WriteAllText(sFile, sText.Replace("\n", "\r\n"), System.Text.Encoding.GetEncoding(932));
	}

	/// <summary>プログラムの横のファイルを読む (コードページ 932)</summary>
	public static string Read(string sPath)
	{
		// Line ends stay \r\n, so callers strip \r before comparing whole texts.
		return System.IO.File.ReadAllText(System.IO.Path.Combine(Application.StartupPath, sPath), System.Text.Encoding.GetEncoding(932));
	}
}
