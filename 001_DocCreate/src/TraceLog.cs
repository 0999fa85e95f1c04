/*
 * Two static loggers append timestamped lines to files under a "log" folder in Program.sDataDir,
 * using Shift-JIS encoding. TraceLog's three message categories write only when their flag
 * argument is true, and then pass the message to ForceWrite. ErrorLog writes on every call and
 * adds a fixed suffix to each message. Both name files by day of month and delete tomorrow's file
 * on each write, so a name reused in a later month starts empty. I/O failures are swallowed, so no
 * call throws to its caller.
 */
using System;
using System.IO;
using System.Text;

namespace DocCreate
{
    public class TraceLog
    {
        /// <summary>
        /// A false bFlg returns before any file access, so callers can switch each category on or
        /// off without touching the log folder.
        /// </summary>
        public static void OrcaWrite(string msg, Boolean bFlg)
        {
            if (! bFlg)
            {
                return;
            }

            ForceWrite(msg);
        }

        public static void OrcaWrite(string msg, Exception ex, Boolean bFlg)
        {
            if (!bFlg)
            {
                return;
            }

            ForceWrite(msg, ex);
        }

        public static void HeaderWrite(string msg, Boolean bFlg)
        {
            if (!bFlg)
            {
                return;
            }

            ForceWrite(msg);
        }

        public static void HeaderWrite(string msg, Exception ex, Boolean bFlg)
        {
            if (!bFlg)
            {
                return;
            }

            ForceWrite(msg, ex);
        }

        public static void KensaWrite(string msg, Boolean bFlg)
        {
            if (!bFlg)
            {
                return;
            }

            ForceWrite(msg);
        }

        public static void KensaWrite(string msg, Exception ex, Boolean bFlg)
        {
            if (!bFlg)
            {
                return;
            }

            ForceWrite(msg, ex);
        }

        /// <summary>
        /// Passing null means no exception text is appended to the line.
        /// </summary>
        public static void ForceWrite(string msg)
        {
            ForceWrite(msg, null);
        }

        public static void ForceWrite(string msg, Exception ex)
        {
            // The outer try catches failures in directory creation and file deletion, so a logging
            // call never throws.
            try
            {
                DateTime now = DateTime.Now;

                string logDir = Program.sDataDir + "log\\";
                System.IO.Directory.CreateDirectory(logDir);

                // Example: on the 9th, lines go to TraceLog09.log and TraceLog10.log is deleted;
                // on a month's last day AddDays(1) yields "01".
                string filePath = logDir + "\\TraceLog" + now.ToString("dd") + ".log";
                string filePath2 = logDir + "\\TraceLog" + now.AddDays(1).ToString("dd") + ".log";
                File.Delete(filePath2);

                string text = now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + msg;
                if (ex != null)
                    text += "\n" + ex.ToString();

                StreamWriter sw = null;
                try
                {
                    // With append set to true, calls on the same day add lines to one file.
                    sw = new System.IO.StreamWriter(filePath, true, (Encoding.GetEncoding("Shift-JIS")));
                    sw.WriteLine(text);
                }
                catch { }
                finally
                {
                    // sw stays null if the constructor threw, so Close runs only on a writer that
                    // opened.
                    if(sw != null)
                        sw.Close();
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Follows the same steps as TraceLog.ForceWrite but has no flag gate and uses the ErrorLog
    /// file prefix.
    /// </summary>
    public class ErrorLog
    {
        public static void Write(string msg)
        {
            Write(msg, null);
        }

        public static void Write(string msg, Exception ex)
        {
            try
            {
                DateTime now = DateTime.Now;

                string logDir = Program.sDataDir + "log\\";
                System.IO.Directory.CreateDirectory(logDir);

                string filePath = logDir + "\\ErrorLog" + now.ToString("dd") + ".log";
                string filePath2 = logDir + "\\ErrorLog" + now.AddDays(1).ToString("dd") + ".log";
                File.Delete(filePath2);

                // The fixed suffix is appended to every error line, after the caller's message and
                // before any exception text.
                string text = now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + msg + " エラー";
                if (ex != null)
                    text += "\n" + ex.ToString();

                StreamWriter sw = null;
                try
                {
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
