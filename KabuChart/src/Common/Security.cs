/*
 * Reads and rewrites a line-based text block in which each stored character sits at a column given
 * by its line's leading digits. Some digits pass through a fixed digit-to-digit table. GetUnSecret
 * splits the text and fills a SecurityInfo. The layout used for elements 100 onward is chosen by
 * the length of element 100. AddAppliID first parses the block with GetUnSecret, then writes an
 * ID, an incremented count and today's date at those columns, and rejoins the lines with CRLF. The
 * static constructor fills the table before either method runs.
 */
using System;
using System.Security.Cryptography;

using System.Collections;

namespace Common
{
    /// <summary>
    /// プロキシユーザ名、パスワードのチェックを行うクラス
    /// </summary>
    class Security
    {
        /// <summary>
        /// 変換テーブル
        /// </summary>
        static private Hashtable m_hashConvert;

        /// <summary>
        /// 変換テーブルの初期化
        /// </summary>
        static Security()
        {
            // The ten values are distinct digits, so the reverse lookups below find at most one
            // key for each character.
            m_hashConvert = new Hashtable();
            m_hashConvert.Add("0", "5"); 
            m_hashConvert.Add("1", "7"); 
            m_hashConvert.Add("2", "6");
            m_hashConvert.Add("3", "4"); 
            m_hashConvert.Add("4", "8"); 
            m_hashConvert.Add("5", "1"); 
            m_hashConvert.Add("6", "3"); 
            m_hashConvert.Add("7", "9"); 
            m_hashConvert.Add("8", "0"); 
            m_hashConvert.Add("9", "2"); 
        }
        /// <summary>
        /// 解読化した情報を返す
        /// </summary>
        /// <param name="sSecret">暗号化した文字列</param>
        /// <returns></returns>
        public static SecurityInfo GetUnSecret(string sSecret)
        {
            SecurityInfo result = new SecurityInfo();

            result.Source = sSecret;
            // Removing CR lets CRLF and LF text split into the same elements.
            sSecret = sSecret.Replace("\r", "");
            string[] lines = sSecret.Split('\n');

            string hasschk = "";
            // Elements 10 to 17 each give one digit. The first two characters name a column, e.g.
            // "42" means the character at index 42, which is reverse-looked-up in the table.
            for (int i = 10; i < 18; i++)
            {
                int len = (int)Int32.Parse(lines[i].Substring(0, 2));
                string val = lines[i].Substring(len, 1);
                foreach (string key in m_hashConvert.Keys)
                {
                    // A character that is not a table value adds nothing, so Date can come out
                    // shorter than eight digits.
                    if ((string)m_hashConvert[key] == val)
                    {
                        hasschk += key;
                        break;
                    }
                }
            }
            result.Date = hasschk;

            // An element 100 of 99 or more characters selects the layout with two-digit column
            // prefixes that AddAppliID writes.
            if (lines[100].Length >= 99)
            {
                string mydt = "";
                for (int i = 100; i < 108; i++)
                {
                    int len = (int)Int32.Parse(lines[i].Substring(0, 2));
                    mydt += lines[i].Substring(len, 1);
                }
                result.AppliID = mydt;
                // The count follows the ID, so an 8-character ID puts it in element 108.
                int num = 100 + mydt.Length;
                int n = (int)Int32.Parse(lines[num].Substring(0, 2));
                result.AppliIDCount = lines[num].Substring(n, 1);

                hasschk = "";
                for (int i = 110; i < 118; i++)
                {
                    int len = (int)Int32.Parse(lines[i].Substring(0, 2));
                    string val = lines[i].Substring(len, 1);
                    foreach (string key in m_hashConvert.Keys)
                    {
                        if ((string)m_hashConvert[key] == val)
                        {
                            hasschk += key;
                            break;
                        }
                    }
                }
                result.AppliIDDate = hasschk;
            }
            else
            {
                string mycnt = "";
                string cntdt = "";
                for (int i = 100; i < 120; i++)
                {
                    // In this layout, the column is one leading digit plus 10. A leading 0 ends
                    // the count, and the next four elements hold date digits.
                    int len = (int)Int32.Parse(lines[i].Substring(0, 1));
                    if (len == 0)
                    {
                        //日付の個所を調査
                        for (int j = i + 1; j < i + 1 + 4; j++)
                        {
                            len = (int)Int32.Parse(lines[j].Substring(0, 1)) + 10;
                            string val = lines[j].Substring(len, 1);
                            foreach (string key in m_hashConvert.Keys)
                            {
                                if ((string)m_hashConvert[key] == val)
                                {
                                    cntdt += key;
                                    break;
                                }
                            }
                        }
                        result.CountDate = cntdt;
                        break;
                    }
                    else
                    {
                        // Each digit is prepended, so the first element gives the last digit of
                        // Count.
                        mycnt = lines[i].Substring(len + 10, 1) + mycnt;
                    }
                }
                result.Count = mycnt;
            }

            // Element 0 must hold at least 58 characters: five 8-character IDs at columns 10, 20,
            // 30, 40 and 50.
            for (int i = 0; i < result.IDs.Length; i++)
            {
                result.IDs[i] = lines[0].Substring(10 + i * 10, 8);
            }


            return result;
        }

        /// <summary>
        /// アプリケーションIDを登録した情報を返す。IDと今日の日付を書き、登録回数を一つ増やす
        /// </summary>
        /// <param name="sSecret">暗号化した文字列</param>
        /// <param name="sAppliID">アプリケーションID (8桁)</param>
        /// <returns>暗号化した文字列</returns>
        public static string AddAppliID(string sSecret, string sAppliID)
        {
            SecurityInfo info = GetUnSecret(sSecret);
            string[] lines = sSecret.Replace("\r", "").Split('\n');
            string sDate = "";
            foreach (char c in DateTime.Today.ToString("yyyyMMdd"))
            {
                // Each date digit is mapped forward through the table, so GetUnSecret's reverse
                // lookup returns the plain date.
                sDate += (string)m_hashConvert[c.ToString()];
            }
            // 100行目から ID、108行目に回数、110行目から日付。各行の先頭2桁がその文字の位置
            string sValues = sAppliID + (int.Parse(info.AppliIDCount) + 1).ToString() + " " + sDate;
            // The layout is read before any element is rewritten, because the rewrite changes
            // element 100's length.
            bool isIDLayout = lines[100].Length >= 99;
            Random rnd = new Random();
            for (int i = 0; i < sValues.Length; i++)
            {
                // With count "1", the space at index 9 is skipped, so the ID lands in elements
                // 100–107, the count in 108 and the date in 110–117.
                if (sValues[i] == ' ')
                {
                    continue;
                }
                string line = lines[100 + i];
                if (!isIDLayout)
                {
                    // 回数の形式の行は、先頭2桁の位置を持つ99桁以上の行に書き換える
                    line = rnd.Next(10, 99).ToString() + line;
                    while (line.Length < 99)
                    {
                        line += rnd.Next(10).ToString();
                    }
                }
                // For a line starting "25", index 25 is replaced and the rest of the line is kept.
                int pos = Int32.Parse(line.Substring(0, 2));
                lines[100 + i] = line.Substring(0, pos) + sValues[i] + line.Substring(pos + 1);
            }
            return string.Join("\r\n", lines);
        }
    }

    /// <summary>
    /// Holds the fields that GetUnSecret reads from one text block.
    /// </summary>
    public class SecurityInfo
    {
        public string Source;
        public string Date;
        public string AppliID;
        public string AppliIDDate;
        public string AppliIDCount;
        public string Count;
        public string CountDate;
        public string[] IDs = new string[5];

        public SecurityInfo()
        {
            // Starting at "0" lets AddAppliID parse a count even when the block used the other
            // layout and AppliIDCount was never read.
            this.AppliIDCount = "0";
            this.Count = "0";
        }

        public override string ToString()
        {
            // Source and IDs are left out of the text.
            string result = "";
            result += "Date=" + Date;
            result += "\r\nAppliID=" + AppliID;
            result += "\r\nAppliIDDate=" + AppliIDDate;
            result += "\r\nAppliIDCount=" + AppliIDCount;
            result += "\r\nCount=" + Count;
            result += "\r\nCountDate=" + CountDate;
            return result;
        }

    }
}
