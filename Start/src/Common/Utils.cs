/*
 * Shift-JIS-aware string helpers, numeric and substring checks, and date helpers for parsing,
 * week-change tests and Monday lookup. The string-based date overloads split "yyyy/MM/dd" text on
 * '/', parse each part with int.Parse and hand a DateTime to their sibling overload. On bad input
 * they log through Logger.Error and return false or null, so callers get no exception. No state is
 * held between calls: every member is static and works only on its arguments and the clock.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// All members are static, so the class is used without an instance.
    /// </summary>
    public class Utils
    {
        #region "文字列操作"

        /// <summary>
        /// 文字列をShift-Jisで変換し直す
        /// </summary>
        /// <param name="val">元の文字列</param>
        /// <returns>変換された文字列</returns>
        public static string ConvertShiftJis(string val)
        {
            // Encoding to bytes and back through code page 932 leaves any character that page
            // cannot represent replaced by the encoder's fallback, so the result can differ from
            // val.
            byte[] tmp = Encoding.GetEncoding(932).GetBytes(val);
            return Encoding.GetEncoding(932).GetString(tmp);
        }

        /// <summary>
        /// 文字列を指定バイト数の固定長に整形する(shift jis向け)
        /// </summary>
        /// <param name="sValue">対象の文字列</param>
        /// <param name="iWidth">固定長</param>
        /// <returns>文字列</returns>
        public static string PadRight(string sValue, int iWidth)
        {
            //バイト数取得
            int iByteCount = Encoding.GetEncoding(932).GetByteCount(sValue);

            // Width counts bytes, not characters: "ab" with width 5 has 2 bytes, so 3 spaces are
            // added, and a character that encodes to two bytes counts twice. A value already at or
            // over iWidth comes back unchanged, never cut.
            return sValue + "".PadRight(Math.Max(0, iWidth - iByteCount));
        }


        public static bool IsNumbar(string sValue)
        {
            bool bolReturn = true;
            
            try
            {
                double value;
                // NumberStyles.Any with a null provider parses with the current culture and
                // accepts signs, currency symbols, thousands separators, parentheses and
                // exponents, so "(1,000)" counts as a number; null or empty text yields false.
                bolReturn = double.TryParse(sValue, NumberStyles.Any, null, out value);
            }
            catch
            {
                bolReturn = false;
            }

            return bolReturn;
        }

        public static string Left(string sValue, int iLength)
        {
            // Substring throws ArgumentOutOfRangeException when iLength is negative or longer than
            // sValue.
            return sValue.Substring(0, iLength);
        }


        public static string Rigth(string sValue, int iLength)
        {
            // Takes the last iLength characters; for "ABCDE" and 2 the start is 5 - 2 = 3, giving
            // "DE". It throws when iLength exceeds the length.
            return sValue.Substring(sValue.Length - iLength, iLength);
        }



        #endregion

        #region "日付操作"

        public static string DateNow()
        {
            return DateNow("yyyy/MM/dd");
        }


        public static string DateNow(string sType)
        {
            // Uses local time and the current culture, so '/' in the pattern becomes that
            // culture's date separator.
            return DateTime.Now.ToString(sType);
        }

        public static DateTime GetDate(string yyyymmdd)
        {
            // Text shorter than 8 characters yields the current local time, including its time of
            // day, instead of an error; null input throws here.
            if (yyyymmdd.Length < 8)
            {
                return DateTime.Now;
            }

            // Characters 0–3 are taken as year, 4–5 as month and 6–7 as day; anything after the
            // eighth character is ignored.
            string date = yyyymmdd.Substring(0, 4) + "/" + yyyymmdd.Substring(4, 2) + "/" + yyyymmdd.Substring(6, 2);
            return DateTime.Parse(date);
        }

        /// <summary>
        /// 週が変わったかどうか判定をする
        /// 【日付形式】
        /// yyyy/MM/dd
        /// </summary>
        /// <param name="sDateBefore"></param>
        /// <param name="sDateAfter"></param>
        /// <returns></returns>
        public static bool IsWeekChange(string sDateBefore, string sDateAfter)
        {
            string[] strBefores, strAfters;

            try
            {
                strBefores = sDateBefore.Split('/');
                strAfters = sDateAfter.Split('/');

                // Each side needs at least three '/'-separated integer parts; extra text such as a
                // time in the third part makes int.Parse throw, which is logged and reported as
                // false.
                return IsWeekChange(new DateTime(int.Parse(strBefores[0]), int.Parse(strBefores[1]), int.Parse(strBefores[2])), new DateTime(int.Parse(strAfters[0]), int.Parse(strAfters[1]), int.Parse(strAfters[2])));
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// 週が変わったかどうか判定をする
        /// </summary>
        /// <param name="dateBefore"></param>
        /// <param name="dateAfter"></param>
        /// <returns></returns>
        public static bool IsWeekChange(DateTime dateBefore, DateTime dateAfter)
        {
            // A gap of 7 or more calendar days always spans a week boundary; the time of day is
            // not counted.
            if ((dateAfter.Date - dateBefore.Date).Days >= 7)
            {
                return true;
            }
            // DayOfWeek numbers Sunday as 0 and Saturday as 6, so weeks here run Sunday to
            // Saturday. Saturday (6) to the next Sunday (0) returns true, while Sunday (0) to
            // Saturday (6) of the same week falls through to false.
            if ((int)dateAfter.DayOfWeek < (int)dateBefore.DayOfWeek)
            {
                return true;
            }

            return false;
        }

        public static string GetMonday(string sDate)
        {
            string[] strBefores;

            try
            {
                strBefores = sDate.Split('/');

                // The Monday found is formatted back to "yyyy/MM/dd"; any parse failure is logged
                // and yields null rather than an exception.
                return GetMonday(new DateTime(int.Parse(strBefores[0]), int.Parse(strBefores[1]), int.Parse(strBefores[2]))).ToString("yyyy/MM/dd");
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public static DateTime GetMonday(DateTime date)
        {
            //０、ー１、ー２、ー３、ー４、ー５、ー６
            for (int i = 0; i >= -7; i--)
            {
                if (date.AddDays(i).DayOfWeek == DayOfWeek.Monday)
                {
                    return date.AddDays(i);
                }
            }

            // Any seven consecutive days contain a Monday, so the loop always returns before
            // reaching this line.
            return date;
        }

        #endregion

        #region テストメソッド
        /// <summary>
        /// Writes one fixed DateTime through a series of standard and custom format specifiers to
        /// the console, each line labelled with the specifier, so their output under the current
        /// culture can be compared.
        /// </summary>
        static void TestFormat() {
            Console.WriteLine("------------------------------------------------");
            Console.WriteLine("DateFormatを調べる");

            // The value has a nonzero time of day, so the hour, minute and second specifiers print
            // visible values.
            DateTime dateValue = DateTime.Parse("2002/04/01 13:23:45");

            // Short date pattern.
            Console.WriteLine("\nShort date pattern.");
            Console.WriteLine("d\t = {0:d}", dateValue);
            Console.WriteLine("dd\t = {0:dd}", dateValue);
            Console.WriteLine("ddd\t = {0:ddd}", dateValue);
            Console.WriteLine("dddd\t = {0:dddd}", dateValue);

            // Long date pattern.
            Console.WriteLine("\nLong date pattern.");
            Console.WriteLine("D\t{0:D}", dateValue);

            // Full (long date + short time).
            Console.WriteLine("\nFull (long date + short time).");
            Console.WriteLine("f\t{0:f}", dateValue);
            Console.WriteLine("ff\t{0:ff}", dateValue);
            Console.WriteLine("fff\t{0:fff}", dateValue);
            Console.WriteLine("ffff\t{0:ffff}", dateValue);
            Console.WriteLine("fffff\t{0:fffff}", dateValue);
            Console.WriteLine("ffffff\t{0:ffffff}", dateValue);
            Console.WriteLine("ffffffff\t{0:fffffff}", dateValue);

            // hour (12 hour).
            Console.WriteLine("\nhour in a 12-hour clock");
            Console.WriteLine("hh\t{0:hh}", dateValue);

            // hour (24 hour).
            Console.WriteLine("\nhour in a 24-hour clock");
            Console.WriteLine("HH\t{0:HH}", dateValue);
            Console.WriteLine("mm\t{0:mm}", dateValue);
            Console.WriteLine("hhmm\t{0:hhmm}", dateValue);
            // Lowercase hh is the 12-hour clock, so hour 13 prints as 01 here, while HH above
            // prints 13.
            Console.WriteLine("hhmmss\t{0:hhmmss}", dateValue);

            // Full date/time pattern (long date + long time).
            Console.WriteLine("\nFull date/time pattern (long date + long time).");
            Console.WriteLine("F\t{0:F}", dateValue);

            // General (short date + short time).
            Console.WriteLine("\nGeneral (short date + short time).");
            Console.WriteLine("g\t{0:g}", dateValue);
            Console.WriteLine("gg\t{0:gg}", dateValue);
            Console.WriteLine("ggggg\t{0:ggggg}", dateValue);

            // Full date/time pattern (long date + long time).
            Console.WriteLine("\nFull date/time pattern (long date + long time).");

            // General (short date + long time).
            Console.WriteLine("\nGeneral (short date + long time).");
            Console.WriteLine("G\t{0:G}", dateValue);

            // MonthDay pattern.
            Console.WriteLine("\nFull date/time pattern (long date + long time).");
            Console.WriteLine("m\t{0:m}", dateValue);

            // MonthDay pattern.
            Console.WriteLine("\nMonth day pattern.");
            Console.WriteLine("M\t{0:M}", dateValue);
            Console.WriteLine("MM\t{0:MM}", dateValue);
            Console.WriteLine("MMM\t{0:MMM}", dateValue);
            Console.WriteLine("MMMM\t{0:MMMM}", dateValue);

            // RFC1123Pattern.
            Console.WriteLine("\nRFC1123 pattern.");
            Console.WriteLine("r/R\t{0:r}", dateValue);

            // Sortable date/time pattern.
            Console.WriteLine("\nSortable date/time pattern; conforms to ISO 8601.");
            Console.WriteLine("s\t{0:s}", dateValue);
            Console.WriteLine("ss\t{0:ss}", dateValue);
            Console.WriteLine("sss\t{0:sss}", dateValue);

            // Short time pattern.
            Console.WriteLine("\nShort time pattern.");
            Console.WriteLine("t\t{0:t}", dateValue);

            // Long time pattern.
            Console.WriteLine("\nLong time pattern.");
            Console.WriteLine("T\t{0:T}", dateValue);

            // Universal sortable datetime pattern (based on the invariant culture).
            Console.WriteLine("\nUniversal sortable date pattern");
            Console.WriteLine("u\t{0:u}", dateValue);

            // Universal full date/time pattern.
            Console.WriteLine("\nUniversal sortable date/time pattern");
            Console.WriteLine("U\t{0:U}", dateValue);

            // Year pattern.
            Console.WriteLine("\ntimezone offset (hour only). ");
            Console.WriteLine("y\t{0:y}", dateValue);
            Console.WriteLine("yy\t{0:yy}", dateValue);
            Console.WriteLine("yyy\t{0:yyy}", dateValue);
            Console.WriteLine("yyyy\t{0:yyyy}", dateValue);
            Console.WriteLine("yyyyy\t{0:yyyyy}", dateValue);
            Console.WriteLine("yyyyyy\t{0:yyyyyy}", dateValue);

            // Time zone offset.
            Console.WriteLine("\nYear month pattern.");
            Console.WriteLine("z\t{0:zy}", dateValue);
            Console.WriteLine("zz\t{0:zz}", dateValue);
            Console.WriteLine("zzz\t{0:zzz}", dateValue);

            // Year pattern.
            Console.WriteLine("\nYear month pattern.");
            Console.WriteLine("Y\t{0:Y}", dateValue);

            // Seperators.
            Console.WriteLine("\nSeparators.");
            // Inside a custom format, '/' and ':' are replaced by the current culture's date and
            // time separators rather than printed literally.
            Console.WriteLine("/ and :\t{0:yy/MM/dd hh:mm:ss}", dateValue);
        }
        #endregion
    }
}
