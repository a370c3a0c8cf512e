/*
 * Standalone static helpers for message boxes, CSV splitting, DataSet copying, number rounding,
 * hex parsing, string repetition and quoting, Shift-JIS byte counts, registry access under
 * HKEY_CURRENT_USER, environment paths, screen, network, waiting, images and console dumps of
 * collections. Methods chain only through overloads (ShowMessageBox, Wait, NumberOrder,
 * GetRepeatString) and through CompJString calling isAscii. The rounding helpers work from the
 * decimal digit count of positive values and return zero and negatives unchanged. Several methods
 * dispose or change objects passed in: DataSetCopy disposes its source, and ShowTransmit disposes
 * both the Graphics and the Bitmap. Callers must not reuse those objects afterward.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.XPath;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;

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
        /// <summary>
        /// ShowMessageBox
        /// </summary>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        public static DialogResult	ShowMessageBox(string sMsg)
        {
            // Defaults to the information icon with only an OK button.
            return ShowMessageBox(sMsg,System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Each icon gets its own caption. Only Question shows OK/Cancel buttons, so
        /// DialogResult.Cancel can come back only for that icon. Any other icon is shown as
        /// Asterisk.
        /// </summary>
        public static DialogResult	ShowMessageBox(string sMsg,MessageBoxIcon icon)
        {
            DialogResult dResult = DialogResult.OK;
            switch (icon)
            {
                case MessageBoxIcon.Asterisk:       //情報
                    dResult = MessageBox.Show(sMsg, "情報", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    break;
                case MessageBoxIcon.Question:       //問い合わせ
                    dResult = MessageBox.Show(sMsg, "問い合わせ", MessageBoxButtons.OKCancel,MessageBoxIcon.Question);
                    break;
                // Exclamation reuses the information caption; only the icon differs from Asterisk.
                case MessageBoxIcon.Exclamation:
                    dResult = MessageBox.Show(sMsg, "情報", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                    break;
                case MessageBoxIcon.Hand:
                    dResult = MessageBox.Show(sMsg, "エラー", MessageBoxButtons.OK,MessageBoxIcon.Hand);
                    break;
                default:
                    dResult = MessageBox.Show(sMsg, "情報", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    break;
            }

            return dResult;
        }
        /// <summary>
        /// SplitCSVString
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String[] SplitCSVString(String str)
        {
            // Removes the outer quotes of a fully quoted field but leaves doubled quotes as they
            // are. Example: "a""b" gives a""b.
            if(str == null)
                throw new ArgumentNullException("str");
            int r = 0, len, end;
            char c;
            bool quote;
            String buf = "";

            r = 0; len = str.Length; end = 0; c = '\0'; quote = false;
            ArrayList ret = new ArrayList();
            
            for(; r < len; r++) {
                c = str[r];
                // quote flips on each double quote, so commas inside quotes stay part of the
                // field.
                if(! quote && c == ',') {
                    buf = str.Substring(end, r - end);
                    if(buf.StartsWith("\"") && buf.EndsWith("\""))
                        buf = buf.Substring(1, buf.Length - 2);
                    ret.Add(buf);
                    // end marks where the next field starts, just after the comma.
                    end = r + 1;
                } else if( c == '"' ) {
                    quote = !quote;
                }
            }
            // A trailing comma adds a final empty field. Example: "a," gives a and "". An empty
            // string returns a single empty field.
            if(c == ',')
                ret.Add("");
            else {
                // The text after the last comma is the final field.
                buf = str.Substring(end, r - end);
                if(buf.StartsWith("\"") && buf.EndsWith("\""))
                    buf = buf.Substring(1, buf.Length - 2);
                ret.Add(buf);
            }
            return (String[])ret.ToArray(typeof(String));
        }
        /// <summary>
        /// DataSetの内容をDataSetにコピーを行う。
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dsOUT"></param>
        public static void DataSetCopy(DataSet ds ,DataSet dsOUT)
        {
            // dsOUT is emptied first, so its rows are replaced, not merged; its tables and columns
            // must already match ds.
            dsOUT.Clear();
            //スキーマ構成が同じものとする
            DataTable dt;
            DataTable dtOut;
            // With several tables, each is matched by name. With one table, Tables[0] is used on
            // both sides regardless of name.
            if (ds.Tables.Count > 1) //2段目
            {
                foreach (DataTable table in ds.Tables)
                {
                    dt = table;
                    // dsOUT must hold a table named like every source table, otherwise dtOut is
                    // null and the Add below throws.
                    dtOut = dsOUT.Tables[dt.TableName];
                    //３段目
                    foreach (DataRow row in dt.Rows)
                        dtOut.Rows.Add(row.ItemArray);
                }
            }
            else
            {
                // Values are copied through ItemArray, so each copied row enters dsOUT in the
                // Added state.
                dtOut = dsOUT.Tables[0];
                foreach (DataRow row in ds.Tables[0].Rows)
                    dtOut.Rows.Add(row.ItemArray);
            }
            // The source DataSet is disposed. Assigning null changes only the local parameter, so
            // the caller still holds a reference to the disposed object.
            ds.Dispose();
            ds = null;
        }
        /// <summary>
        /// NumberMarume 数値を丸める（切り落とし）
        /// </summary>
        /// <param name="lValue"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        public static long	NumberMarume(long lValue,int iType)
        {
            // Zero and negatives come back unchanged.
            if (lValue <= 0)
                return lValue;
            // lCalc is the place value of the leading digit. Example: 4567 has 4 digits, so lCalc
            // is 1000.
            int iLen = lValue.ToString().Length;
            long lCalc = (long)Math.Pow(10,iLen-1);
            // iType 0 rounds down to the leading digit: for 4567 the first i with i*1000 > 4567 is
            // 5, so 4000 is returned. For 9500 no break happens, i ends at 10, and 9000 is
            // returned.
            if(iType == 0)
            {
                int i = 0;
                for (i=1;i<10;i++)
                {
                    if( i * lCalc  > lValue)
                        break;
                }
                return (i-1) * lCalc;
            }
            else
            {
                // Any other iType rounds up: 4567 gives 5000 and 4000 stays 4000. For 9500 the
                // loop ends with i at 10, giving 10000.
                int i = 0;
                for (i=1;i<10;i++)
                {
                    if( i * lCalc  >= lValue)
                        break;
                }
                return i * lCalc;
            }
        }
        /// <summary>
        /// NumberMarume2 数値を丸める（丸め）
        /// </summary>
        /// <param name="lValue"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        public static long	NumberMarume2(long lValue,int iType)
        {
            long lRet = 0;
            // Zero and negatives come back unchanged.
            if (lValue <= 0)
                return lValue;
            int iLen = lValue.ToString().Length;
            // lCalc is the place value of the second digit, so two leading digits are kept.
            // Example: for 4567 lCalc is 100. For one-digit values Math.Pow gives 0.1, which casts
            // to 0.
            long lCalc = (long)Math.Pow(10,iLen-2);
            if(iType == 0)
            {
                // With lCalc 0, a one-digit value rounds down to 0.
                if (lCalc == 0)
                    lRet = 0;
                else
                {
                    // Integer division truncates, so for 4567 this gives 4500.
                    long lCnt = lValue / lCalc * lCalc;
                    lRet = lCnt;
                }
            }
            else
            {
                if (lCalc == 0)
                    lRet = 10;
                else
                {
                    long lCnt = lValue / lCalc * lCalc;
                    // Exact values stay as they are; otherwise one more step is added, so 4567
                    // gives 4600 and 4500 stays 4500.
                    lRet = (lCnt == lValue) ? lCnt : lCnt + lCalc;
                }
            }
            return lRet;
        }
        /// <summary>
        /// NumberMultiple5 5の倍数に切り上げる。
        /// </summary>
        /// <param name="lValue"></param>
        /// <returns></returns>
        public static long NumberMultiple5(long lValue)
        {
            long lRet = lValue;
            string sValue = lValue.ToString();
            // The last character of the decimal string picks the case. A last digit of 0 or 5
            // leaves the value unchanged.
            int iCnt = int.Parse(sValue.Substring(sValue.Length - 1, 1));
            if (iCnt >= 1 && iCnt < 5)
            {
                // Last digit 1 to 4 goes to the 5 in the same ten. Example: 42 gives 45.
                lRet=(lValue/10 * 10+5);
            }
            if (iCnt >= 6 && iCnt <= 9)
            {
                // Last digit 6 to 9 goes to the next multiple of ten. Example: 47 gives 50.
                lRet=(lValue/10 * 10 +10);
            }
            return lRet;
        }
        /// <summary>
        /// NumberMultiple10 10の倍数に切り上げる
        /// </summary>
        /// <param name="lValue"></param>
        /// <returns></returns>
        public static long NumberMultiple10(long lValue)
        {
            // Ceiling after dividing by 10. Example: 41 gives 50, and -41 gives -40.
            long lRet = (long)(Math.Ceiling((decimal)((double)lValue / 10)) * 10);
            return lRet;
        }

        /// <summary>
        /// NumberOrder
        /// </summary>
        /// <param name="lValue1"></param>
        /// <param name="lValue2"></param>
        public static void NumberOrder(ref int lValue1,ref int lValue2)
        {
            int lCnt = 0;
            // After the call lValue1 <= lValue2; equal values are left as they are.
            if (lValue2 < lValue1)
            {
                lCnt = lValue1;
                lValue1 = lValue2;
                lValue2 = lCnt;
            }
        }
        /// <summary>
        /// Same ordering rule as the int overload, for long values.
        /// </summary>
        public static void NumberOrder(ref long lValue1,ref long lValue2)
        {
            long lCnt = 0;
            if (lValue2 < lValue1)
            {
                lCnt = lValue1;
                lValue1 = lValue2;
                lValue2 = lCnt;
            }
        }
        /// <summary>
        /// Hex2int
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static int Hex2int(string x)
        {
            // Case-insensitive, with an optional 0x prefix. Example: "0x1F" becomes "1f" and gives
            // 1*16+15 = 31.
            x = x.ToLower();
            if (x.IndexOf("0x") == 0)
                x = x.Substring(2);
            int ret = 0;
            string code="0123456789abcdef";
            for(int i=0; i<x.Length;i++)
            {
                ret*= 16;
                ret+= code.IndexOf(x[i]);
            }
            return ret;
        }
        /// <summary>
        /// GetRepeatString
        /// </summary>
        /// <param name="n"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetRepeatString(Int32 n,string s)
        {
            // n of zero or less returns an empty string.
            string sRet = "";

            for (int i=1;i<=n ;i++)
            {
                sRet += s;
            }
            return sRet;
        }
        /// <summary>
        /// Repeats s once for every 1/iRate step from 1 up to dd. Example: dd 2 and iRate 2 step 1,
        /// 1.5, 2, giving 3 copies. The floating step can drop or add a copy at the boundary.
        /// </summary>
        public static string GetRepeatString(double dd,string s,int iRate)
        {
            string sRet = "";

            double dtmp = 1.0 / iRate;
            for(double i=1;i<=dd; i += dtmp)
            {
                sRet += s;
            }
            return sRet;
        }
        /// <summary>
        ///  シングルクオテーションで囲まれていない文字列をダブルクオテーションで括る
        /// </summary>
        /// <param name="statement"></param>
        /// <returns></returns>
        public static string CompJString(String statement)
        {
            // 引数がNULLか空白の場合はそのまま返す
            if (statement == null || statement.Trim().Equals(""))
            {
                return statement;
            }
            // 括る処理を行う
            StringBuilder sb = new StringBuilder(statement);
            // i indexes the original characters and j the same character in sb, which moves ahead
            // by one for every inserted quote.
            int i = 0;
            int j = 0;
            bool squote = false;
            bool jstring = false;
            char[] chars = statement.ToCharArray();
            char cnow;
            while (i < chars.Length)
            {
                cnow = chars[i];
                // Text between single quotes is copied untouched.
                if (cnow == '\'')
                {
                    squote = !squote;
                }
                else if (!squote && !jstring && !isAscii(cnow))
                {
                    // An opening quote goes before the first non-Latin-1 character of a run unless
                    // a double quote already precedes it. Example: a=日本 and becomes a="日本" and.
                    if (i == 0 || ((0 < i && chars[i - 1] != '\"') || (1 < i && !isAscii(chars[i - 2]))))
                    {
                        sb.Insert(j, '\"');
                        j++;
                    }
                    jstring = true;
                }
                else if (!squote)
                {
                    // The first Latin-1 character after a run closes it. A quote is inserted
                    // before it unless it is itself a double quote.
                    if (jstring && isAscii(cnow))
                    {
                        if (cnow != '\"')
                        {
                            sb.Insert(j, '\"');
                            j++;
                        }
                        jstring = false;
                    }
                }
                i++;
                j++;
            }
            // A run still open at the end of the string gets its closing quote appended.
            if (jstring)
            {
                sb.Insert(sb.Length, '\"');
            }
            // When nothing was inserted, the original string instance is returned.
            string ret = (statement.Length == sb.Length) ? statement : sb.ToString();
            return ret;
        }
        private static bool isAscii(char c)
        {
            // Anything up to U+00FF counts as ASCII here, Latin-1 included.
            if ('\0' <= c && c <= 255)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// GetByteCount Shift-JIS
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static int GetByteCount(string sValue)
        {
            // Code page 932 is Shift-JIS, so full-width characters count as 2 bytes.
            return System.Text.Encoding.GetEncoding(932).GetByteCount(sValue);
        }
        /// <summary>
        /// ConvertShiftJis
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ConvertShiftJis(string val)
        {
            // Round-trips through Shift-JIS. Characters it cannot encode come back replaced.
            byte[] b = System.Text.Encoding.GetEncoding(932).GetBytes(val);

            return System.Text.Encoding.GetEncoding(932).GetString(b);
        }
        /// <summary>
        /// RegisterWrite
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        public static void RegisterWrite(string sSection,string sKey,string sValue)
        {
            // CreateSubKey opens the path under HKEY_CURRENT_USER or creates it, and the value is
            // stored as a string.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(sSection);
            rk.SetValue(sKey,sValue);
            rk.Close();
        }
        /// <summary>
        /// RegisterValue
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <param name="sDefault"></param>
        /// <returns></returns>
        public static string RegisterValue(string sSection,string sKey,string sDefault)
        {
            // Returns sDefault when the key is missing. A stored value that is not a string makes
            // the cast throw.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(sSection,false);
            if(rk == null)
                return sDefault;
            string sRet = (string)rk.GetValue(sKey,sDefault);
            rk.Close();
            return sRet;
        }
        /// <summary>
        /// RegisterDelete
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        public static void RegisterDelete(string sSection,string sKey,string sValue)
        {
            // The key has to exist already, otherwise rk is null. A subkey literally named
            // "subkey" is removed as well, and sValue is ignored.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(sSection,true);
            rk.DeleteValue ( sKey, false) ;
            rk.DeleteSubKey ( "subkey", false);
            rk.Close();
        }
        /// <summary>
        /// GetWindowsDir
        /// </summary>
        /// <returns></returns>
        public static string GetWindowsDir()
        {
            // Returns null when the windir variable is not set.
            string sDir = System.Environment.GetEnvironmentVariable("windir");
            return sDir;
        }
        /// <summary>
        /// GetSystemDir
        /// </summary>
        /// <returns></returns>
        public static string GetSystemDir(Environment.SpecialFolder sp)
        {
            // Returns the folder for whichever special folder sp names.
            return System.Environment.GetFolderPath(sp);
        }
        /// <summary>
        /// GetTempDir
        /// </summary>
        /// <returns></returns>
        public static string GetTempDir()
        {
            // Returns null when the temp variable is not set.
            string sDir = System.Environment.GetEnvironmentVariable("temp");
            return sDir;
        }
        /// <summary>
        ///  DosWindow
        /// </summary>
        private string DosWindow(string sCommand)
        {
            // Runs the command through the command interpreter named by ComSpec with /c, with no
            // window, and returns only its standard output.
            System.Diagnostics.ProcessStartInfo PSI = new System.Diagnostics.ProcessStartInfo();

            PSI.FileName = System.Environment.GetEnvironmentVariable("ComSpec");
            PSI.RedirectStandardInput  = false;
            PSI.RedirectStandardOutput = true;
            PSI.UseShellExecute        = false;
            PSI.CreateNoWindow         = true;
            PSI.Arguments = "/c " + sCommand;
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(PSI);
            // Output is read to the end before WaitForExit, so a full output pipe cannot leave the
            // child blocked while this method waits.
            string sResult = p.StandardOutput.ReadToEnd();
            p.WaitForExit();

            return sResult;
        }
        /// <summary>
        /// GetClientSize
        /// </summary>
        /// <returns></returns>
        public static Size GetClientSize()
        {
            // Uses the full bounds of the primary screen, taskbar area included, not the working
            // area.
            Rectangle rc = Screen.PrimaryScreen.Bounds;
            return new Size(rc.Width,Screen.PrimaryScreen.Bounds.Height);
        }
        /// <summary>
        /// GetIPAddress
        /// </summary>
        /// <returns></returns>
        public static string GetIPAddress()
        {
            // Returns the first address the local host name resolves to, which may be IPv4 or IPv6
            // depending on resolver order. Returns "" when there is none.
            string sName =System.Net.Dns.GetHostName();
            IPAddress[] AddressList = Dns.GetHostAddresses(sName);
            if(AddressList.Length > 0)
                return AddressList[0].ToString();
            return "";
        }
        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="lMilliSecond"></param>
        public static void Wait(long lMilliSecond)
        {
            // No message pumping, so the UI thread stays unresponsive for the whole wait.
            Wait(lMilliSecond,false);
        }
        /// <summary>
        /// Busy-waits lMilliSecond milliseconds, which keeps a CPU core busy. With bDoEvents set it pumps
        /// messages so the UI stays responsive.
        /// </summary>
        public static void Wait(long lMilliSecond,bool bDoEvents)
        {
            // A zero or negative wait returns at once, because the deadline has already passed.
            DateTime dt = DateTime.Now.AddMilliseconds(lMilliSecond);
            while(DateTime.Now < dt)
            {
                if(bDoEvents)
                    Application.DoEvents();
            }
        }
        /// <summary>
        /// GetDirectory
        /// </summary>
        /// <param name="sFilename"></param>
        /// <returns></returns>
        public static string GetDirectory(string sFilename)
        {
            // Relative names resolve against the current directory, and the full path of the
            // containing folder is returned.
            FileInfo fi = new FileInfo(sFilename);
            return fi.Directory.ToString();
        }
        /// <summary>
        /// GetFileName
        /// </summary>
        /// <param name="sFilename"></param>
        /// <returns></returns>
        public static string GetFileName(string sFilename)
        {
            // Returns the last path segment, extension included.
            FileInfo fi = new FileInfo(sFilename);
            return fi.Name;
        }
        //--
        /// <summary>
        /// GethashTableKeys
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static String[] GethashTableKeys(Hashtable hash)
        {
            // Keys are converted with ToString and come in Hashtable enumeration order, not
            // insertion order.
            String[] keys = new String[hash.Count];
            int i = 0;
            System.Collections.IDictionaryEnumerator ide = hash.GetEnumerator();
            while(ide.MoveNext()) {
                keys[i++]=ide.Key.ToString();
            }
            return(keys);
        }
        /// <summary>
        /// GetImagePart
        /// </summary>
        /// <param name="imgSource"></param>
        /// <param name="cutRect"></param>
        /// <returns></returns>
        public static Image GetImagePart(Image imgSource,Rectangle cutRect)
        {
            // The new bitmap is sized to cutRect, and the source region is copied at 1:1 pixel
            // scale. The caller owns the returned image.
            Bitmap bmpCut = new Bitmap(cutRect.Width, cutRect.Height);
            Graphics gr = Graphics.FromImage(bmpCut);
                        
            gr.DrawImage(
                imgSource,
                new Rectangle(0,0,cutRect.Width,cutRect.Height),
                cutRect,
                GraphicsUnit.Pixel);
            gr.Dispose();
            
            return bmpCut;
        }
        /// <summary>
        /// ShowTransmit
        /// </summary>
        /// <param name="gp"></param>
        /// <param name="bmp"></param>
        /// <param name="color"></param>
        public static void ShowTransmit(Graphics gp,Bitmap bmp,Color color)
        {
            //色を透過する
            bmp.MakeTransparent(color);
            //bmpを描画する
            gp.DrawImage(bmp, 0, 0);
            // The Graphics and the Bitmap passed in are both disposed here, so the caller must not
            // use either one afterward.
            gp.Dispose();
            //リソースを開放する
            bmp.Dispose();
        }
        //--
        /// <summary>
        /// DebugHashtable
        /// </summary>
        /// <param name="_hash"></param>
        public static void DebugHashtable(Hashtable _hash)
        {
            // Keys and values are cast to String, so a non-string entry throws
            // InvalidCastException. i is the enumeration position, not a key.
            int i = 0;
            IDictionaryEnumerator ide = _hash.GetEnumerator();
            while ( ide.MoveNext() ) {
                String key = (String)ide.Key;
                String val = (String)ide.Value;
                Console.WriteLine( "{0}:{1}={2}", i, key, val);
                i++;
            }
        }

        //--
        /// <summary>
        /// getHashKeys
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static String[] getHashKeys( Hashtable hash )
        {
            String[] keys = new String[ hash.Count ];
            int i = 0;
            ICollection co = hash.Keys;
            // Unlike GethashTableKeys, every key must already be a string, or the foreach cast
            // throws.
            foreach( String coKey in co ) {
                keys[i] = coKey;
                i++;
            }

            return( keys );
        }
        /// <summary>
        /// DispDataSet
        /// </summary>
        /// <param name="ds"></param>
        public static void DispDataSet(DataSet ds)
        {
            // Only the first table is printed: a header line of column names, then each row
            // prefixed with its index. At least one table and one column are needed.
            Console.WriteLine(ds.DataSetName);
            Console.WriteLine(ds.DataSetName + " Rows.Count=" + ds.Tables[0].Rows.Count);
            Console.Write("No:" + ds.Tables[0].Columns[0].ColumnName);
            for (int j = 1; j < ds.Tables[0].Columns.Count; j++)
            {
                Console.Write("," + ds.Tables[0].Columns[j].ColumnName);
            }
            Console.WriteLine("");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Console.Write(i + ":" + ds.Tables[0].Rows[i][0].ToString());
                for (int j = 1; j < ds.Tables[0].Columns.Count; j++)
                {
                    Console.Write("," + ds.Tables[0].Rows[i][j].ToString());
                }
                Console.WriteLine("");
            }
        }
        /// <summary>
        /// DispDataRow
        /// </summary>
        /// <param name="row"></param>
        public static void DispDataRow(DataRow row )
        {
            try
            {
                // Row values print comma-separated without a final line break, and any exception
                // is printed instead of being rethrown.
                Console.Write("ROW=" + row[0].ToString());
                for (int j = 1; j < row.ItemArray.Length; j++)
                {
                    Console.Write("," + row[j].ToString());
                }
            }
            catch(Exception exp)
            {
                Console.WriteLine("DispDataRow()\n" + exp);
            }
        }
    }
}
