/*
 * Converts dates between the Gregorian calendar and the Japanese era calendar as formatted
 * strings. String inputs are parsed with DateTime.TryParse under the current culture, then
 * formatted through a ja-JP CultureInfo whose calendar is switched to JapaneseCalendar. The
 * era-letter methods first call GetGengoAlpha to find the Latin letter of the date's era. On
 * failure every method returns an empty string, and exceptions reaching a method's outer catch are
 * shown in a MessageBox instead of being thrown.
 */
using System;
using Microsoft.VisualBasic;

namespace DocCreate
{
    /// <summary>
    /// All members are static and the class holds no state; each call builds its own CultureInfo,
    /// so calls can be made in any order.
    /// </summary>
    internal class DateConv
    {
        /// <summary>
        /// 日付の元号を表すアルファベットを取得
        /// </summary>
        /// <param name="dt">DateTime型の日付</param>
        /// <returns>元号のアルファベット。取得できない場合は空文字</returns>
        private static string GetGengoAlpha(DateTime dt)
        {
            // Stays empty when no letter from A to Z maps to the date's era or an exception
            // occurs; callers test for "" and then skip formatting.
            string gengoAlpha = "";
            try
            {
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("ja-JP", false);
                System.Globalization.JapaneseCalendar jc = new System.Globalization.JapaneseCalendar();
                // Assigning the JapaneseCalendar makes the culture resolve era names and
                // abbreviations against Japanese eras, which the GetEra(string) lookup below
                // depends on.
                ci.DateTimeFormat.Calendar = jc;
                //和暦の年を取得する
                int warekiYear = jc.GetEra(dt);
                //アルファベット順に和暦英字を取得する
                for (char c = 'A'; c <= 'Z'; c++)
                {
                    // GetEra(string) returns the era number whose name or abbreviation equals the
                    // letter, or -1 when none does; for 2019-05-01 the date's era matches "R", so
                    // the loop stops there.
                    int wy = ci.DateTimeFormat.GetEra(c.ToString());
                    if (wy == warekiYear)
                    {
                        gengoAlpha = c.ToString();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Reports the failure but still returns the empty string, so callers carry on with
                // no era letter.
                System.Windows.Forms.MessageBox.Show("和暦アルファベットの取得に失敗しました\r\n" + e.Message);
            }
            return gengoAlpha;
        }
        /// <summary>
        /// 文字列日付を和暦英字表現の長形式に変換
        /// </summary>
        /// <param name="sDate">文字列形式の日付型</param>
        /// <param name="bSpace">アルファベットと日付の間に半角スペースを入れる場合、True</param>
        /// <returns>和暦英字表現の長形式</returns>
        public static string GetWarekiAlphaLong(string sDate, bool bSpace)
        {
            string warekiAlpha = "";
            try
            {
                DateTime wDate;
                // Parsing uses the current culture; an unparsable string leaves the result empty
                // without any message.
                if (DateTime.TryParse(sDate, out wDate))
                {
                    string alpha = GetGengoAlpha(wDate);
                    if (alpha != "")
                    {
                        //和暦情報
                        System.Globalization.CultureInfo wci = new System.Globalization.CultureInfo("ja-JP", false);
                        wci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();

                        // Converts the half-width era letter to full-width using the Japanese
                        // locale 1041, so "R" becomes "Ｒ".
                        warekiAlpha = Strings.StrConv(alpha, VbStrConv.Wide, 1041);

                        if (bSpace)
                        {
                            warekiAlpha += " ";
                        }
                        // "yy" gives the two-digit year within the era, so "2019/05/01" with
                        // bSpace true yields "Ｒ 01年05月01日".
                        warekiAlpha += wDate.ToString("yy年MM月dd日", wci);
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("和暦への変換に失敗しました\r\n" + e.Message);
            }
            return warekiAlpha;
        }
        /// <summary>
        /// 文字列日付を和暦英字表現の短形式に変換
        /// </summary>
        /// <param name="sDate">文字列形式の日付型</param>
        /// <returns>和暦英字表現の短形式</returns>
        public static string GetWarekiAlphaShort(string sDate, bool bSpace)
        {
            string warekiAlpha = "";
            try
            {
                DateTime wDate;
                if (DateTime.TryParse(sDate, out wDate))
                {
                    string alpha = GetGengoAlpha(wDate);
                    if (alpha != "")
                    {
                        //和暦情報
                        System.Globalization.CultureInfo wci = new System.Globalization.CultureInfo("ja-JP", false);
                        wci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();

                        // Unlike the long form, the letter stays half-width here.
                        warekiAlpha = alpha;
                        if (bSpace)
                        {
                            warekiAlpha += " ";
                        }
                        // For example, "2019/05/01" with bSpace false yields "R01.05.01".
                        warekiAlpha += wDate.ToString("yy.MM.dd", wci);
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("短形式の和暦への変換に失敗しました\r\n" + e.Message);
            }
            return warekiAlpha;
        }
        /// <summary>
        /// 任意のフォーマットで日付を和暦に変換
        /// </summary>
        /// <param name="dt">DateTime型の日付</param>
        /// <param name="sFormat">日付表記のフォーマットを任意に指定する文字列</param>
        /// <returns>引数の和暦表示</returns>
        public static string GetWarekiFormat(DateTime dt, string sFormat)
        {
            string wareki = "";
            try
            {
                System.Globalization.CultureInfo wci = new System.Globalization.CultureInfo("ja-JP", false);
                wci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                // sFormat may use "g" for the era name and "y" or "yy" for the era year; an
                // invalid format string throws, is reported, and "" is returned.
                wareki = dt.ToString(sFormat, wci);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("日付指定フォーマットへの変換に失敗しました\r\n" + e.Message);
            }
            return wareki;
        }
        /// <summary>
        /// 文字列の日付を任意のフォーマットで和暦に変換
        /// </summary>
        /// <param name="sDate">文字列の日付</param>
        /// <param name="sFormat">日付表記のフォーマットを任意に指定する文字列</param>
        /// <returns>引数の和暦表示</returns>
        public static string GetWarekiFormat(string sDate, string sFormat)
        {
            string wareki = "";
            try
            {
                DateTime wDate;
                // Unparsable input returns "" silently, while formatting errors reach the catch
                // below.
                if (DateTime.TryParse(sDate, out wDate))
                {
                    System.Globalization.CultureInfo wci = new System.Globalization.CultureInfo("ja-JP", false);
                    wci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                    wareki = wDate.ToString(sFormat, wci);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("日付指定フォーマットへの変換に失敗しました\r\n" + e.Message);
            }
            return wareki;
        }
        /// <summary>
        /// 文字列の日付を任意のフォーマットで西暦に変換
        /// </summary>
        /// <param name="sDate">文字列の日付</param>
        /// <param name="sFormat">日付表記のフォーマットを任意に指定する文字列</param>
        /// <returns>引数の西暦表示</returns>
        public static string GetSeirekiFormat(string sDate, string sFormat)
        {
            string seireki = "";
            try
            {
                DateTime wDate;
                if (DateTime.TryParse(sDate, out wDate))
                {
                    System.Globalization.CultureInfo wci = new System.Globalization.CultureInfo("ja-JP", false);
                    // The ja-JP culture keeps its default Gregorian calendar here, so years come
                    // out as Western years while names such as weekdays are Japanese.
                    seireki = wDate.ToString(sFormat, wci);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("日付指定フォーマットへの変換に失敗しました\r\n" + e.Message);
            }
            return seireki;
        }
        /// <summary>
        /// 和暦から西暦へ日付変換
        /// </summary>
        /// <param name="sDate">和暦形式の日付文字列</param>
        /// <returns>yyyy/mm/dd形式の日付</returns>
        public static string WarekiToSeireki(string sDate)
        {
            string d = "";
            try
            {
                //和暦情報
                System.Globalization.CultureInfo wci = new System.Globalization.CultureInfo("ja-JP", false);
                wci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                // Uppercasing first lets lowercase era letters, both half-width and full-width,
                // match the replacements below.
                sDate = sDate.ToUpper();
                // Full era names are shortened to their first kanji, so every era spelling reaches
                // ParseExact in the single form that the "g" specifier accepts.
                sDate = sDate.Replace("明治", "明").Replace("大正", "大").Replace("昭和", "昭").Replace("平成", "平").Replace("令和", "令");
                sDate = sDate.Replace("Ｍ", "明").Replace("Ｔ", "大").Replace("Ｓ", "昭").Replace("Ｈ", "平").Replace("Ｒ", "令");
                // Half-width letters map to the same kanji, so "h31/4/30" becomes "平31/4/30".
                sDate = sDate.Replace("M", "明").Replace("T", "大").Replace("S", "昭").Replace("H", "平").Replace("R", "令");
                DateTime wDate;
                wDate = new DateTime();
                try
                {
                    // Tries the kanji pattern first, such as "令1年5月1日"; M and d accept one or two
                    // digits.
                    wDate = DateTime.ParseExact(sDate, "gy年M月d日", wci);
                    d = wDate.ToString("yyyy/MM/dd");
                }
                catch
                {
                    try
                    {
                        // Falls back to the slash pattern; "平31/4/30" parses to 2019-04-30 and is
                        // written as "2019/04/30".
                        wDate = DateTime.ParseExact(sDate, "gy/M/d", wci);
                        d = wDate.ToString("yyyy/MM/dd");
                    }
                    catch
                    {
                        // A string matching neither pattern returns "" with no message.
                        d = "";
                    }
                }
            }
            catch (Exception e)
            {
                // Reached for errors outside the two parse attempts, such as a null sDate failing
                // at ToUpper.
                System.Windows.Forms.MessageBox.Show("和暦から西暦への変換に失敗しました\r\n" + e.Message);
            }
            return d;
        }
    }
}
