/*
 * Appends one timestamped line, with the exception text if one is given, to a log file named by
 * day of month under QUARIVO_DATA\log. Every failure is caught and dropped, so calling Write never
 * throws to its caller.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PrileVik
{
    public class ErrorLog
    {
        public static void Write(string msg, Exception ex)
        {
            try
            {
                DateTime now = DateTime.Now;

                // bin の隣の QUARIVO_DATA\log に日ごとのファイル
                string logDir = Application.StartupPath + "\\..\\QUARIVO_DATA\\log\\";
                System.IO.Directory.CreateDirectory(logDir);

                string filePath = logDir + "\\ErrorLog" + now.ToString("dd") + ".log";
                // Only the day of month is in the name, so each name comes round again. Deleting
                // tomorrow's file clears the old copy before that day starts writing to it. On the
                // 31st, ErrorLog01.log is removed.
                string filePath2 = logDir + "\\ErrorLog" + now.AddDays(1).ToString("dd") + ".log";
                // File.Delete does not throw when the file does not exist.
                File.Delete(filePath2);

                string text = now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + msg + " エラー";
                if (ex != null)
                    text += "\n" + ex.ToString();

                StreamWriter sw = null;
                try
                {
                    // true appends to today's file. Text is written in Shift-JIS.
                    sw = new System.IO.StreamWriter(filePath, true, (Encoding.GetEncoding("Shift-JIS")));
                    sw.WriteLine(text);
                }
                catch { }
                finally
                {
                    if (sw != null)
                        sw.Close();
                }
            }
            catch { }
        }
    }
}
