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
	private static Timer m_timer;

	/// <summary>
	/// これ以降に出る MessageBox を sAnswer で閉じる
	/// </summary>
	public static void Close(DialogResult answer)
	{
		Shown.Clear();
		Answer = answer;
		if (m_timer != null) return;
		m_timer = new Timer();
		m_timer.Interval = 100;
		m_timer.Tick += delegate {
			foreach (Form frm in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) {
				if (frm.GetType().Name != "MessageBoxForm") continue;
				Shown.Add((string)frm.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(frm));
				frm.DialogResult = Answer;
			}
		};
		m_timer.Start();
	}
}
