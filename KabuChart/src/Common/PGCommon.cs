/*
 * Applies shared window settings through INI files: FormInit sets opacity, FormLoad restores a
 * form's saved position and size, and FormDispose saves them. The INI section is the form's
 * runtime class name, so every instance of one form class shares one saved position and size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// フォーム共通処理クラス
	/// </summary>
	internal class PGCommon
	{
		public PGCommon()
		{
		}

		/// <summary>
		/// FORMINIT
		/// </summary>
		public static void FormInit(Object oForm)
		{
			// Opacity is stored as a percentage and divided by 100: 80 gives 0.8, and the default
			// 100 gives fully opaque.
			Form frm = (Form)oForm;

			//透過率をiniファイルから設定
			frm.Opacity = double.Parse(API.GetPrivateProfileString("System",@"OPACITY_0","100"))/100;
		}
		
		/// <summary>
		/// FORMLOAD
		/// </summary>
		public static void FormLoad(Object oForm)
		{
			Form frm = (Form)oForm;
			//一覧表系の配色は特別
			if(frm.Name.StartsWith("frmDispStock"))
			{
				frm.BackColor = Color.DarkGray;
			}

			//画面位置復元
			string sVal = "";
			string sKeyName =oForm.GetType().Name;

			// Starting at -1 makes a missing key fail the positive check below.
			Point ptPoint = new Point(-1,-1);
			sVal=API.GetPrivateProfileString(sKeyName,"Left","",Const.INI_ACTION);
			if(sVal != "")
			{
				ptPoint.X = int.Parse(sVal);
			}
			sVal = "";
			sVal=API.GetPrivateProfileString(sKeyName,"Top","",Const.INI_ACTION);
			if(sVal != "")
			{
				ptPoint.Y = int.Parse(sVal);
			}
			//Autosizeの人ははずすように
			if((ptPoint.X > 0) && (ptPoint.Y > 0))
			{
				// Applied only when both values are above zero, so a form saved at X=0 or at a
				// negative position keeps its default location.
				frm.Location = ptPoint;
			}
			
			//幅高さ復元
			sVal = "";
			Size size = new Size(-1,-1);
			sVal =API.GetPrivateProfileString(sKeyName,"Width","",Const.INI_ACTION);
			if(sVal != "")
			{
				size.Width  = int.Parse(sVal);
			}
			sVal = "";
			sVal=API.GetPrivateProfileString(sKeyName,"Height","",Const.INI_ACTION);
			if(sVal != "")
			{
				size.Height =int.Parse(sVal);
			}
			//Autosizeの人ははずすように
			if((size.Width > 0) && (size.Height > 0))
			{
				// Likewise the size is applied only when both saved dimensions are positive.
				frm.Size = size;
			}
		}

		/// <summary>
		/// FormClosing
		///   画面の現在位置を保存する
		/// </summary>
		public static void FormDispose(Object oForm)
		{
			//画面位置保存
			string sKeyName =oForm.GetType().Name;

			// Position and size are saved as they are at that moment; a minimized form keeps the
			// ones saved before.
			if(((Form)oForm).WindowState == FormWindowState.Minimized)
			{
				return;
			}
			// Written to the same file and keys that FormLoad reads.
			API.WritePrivateProfileString(sKeyName,"Left",((Form)oForm).Location.X.ToString(),Const.INI_ACTION);
			API.WritePrivateProfileString(sKeyName,"Top",((Form)oForm).Location.Y.ToString(),Const.INI_ACTION);
		
			//幅高さ保存
			API.WritePrivateProfileString(sKeyName,"Width",((Form)oForm).Size.Width.ToString(),Const.INI_ACTION);
			API.WritePrivateProfileString(sKeyName,"Height",((Form)oForm).Size.Height.ToString(),Const.INI_ACTION);
		}
	}
}
