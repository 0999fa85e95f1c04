/*
 * Reads and writes XML settings files kept beside the executable, one wrapper class per file, each
 * loading in its constructor with XmlSerializer. A missing file leaves the defaults, and a read
 * error is logged and keeps the earlier values. SetDoc also carries the restore request that
 * Program reads at startup, and it offers an AES helper that returns Base64 text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DocCreate
{
    /// <summary>
    /// 設定ファイル（exeと同じフォルダの DocCreateSetting.xml）の読み書き
    /// </summary>
    public class SetDoc
    {
        /// <summary>
        /// The path is fixed once per type from the program folder, so every instance reads and
        /// writes the same file.
        /// </summary>
        private static string sFileName = Path.Combine(Application.StartupPath, "DocCreateSetting.xml");

        public MySetting appSettings = new MySetting();

        public SetDoc()
        {
            // A new SetDoc reflects the file as it is at that moment. Program.Restore depends on
            // this to see the saved restore flag.
            ReLoad();
        }

        /// <summary>
        /// 設定ファイルの再読込（ファイルがなければ初期値のまま、読めなければ前の値のまま）
        /// </summary>
        public void ReLoad()
        {
            try
            {
                if (File.Exists(sFileName))
                {
                    using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(MySetting));
                        // The whole object is replaced. If Deserialize throws, the assignment
                        // never runs and the previous object remains. FileShare.ReadWrite lets the
                        // read proceed while another handle has the file open for writing.
                        appSettings = (MySetting)serializer.Deserialize(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("設定ファイル読込エラー", ex);
            }
        }

        /// <summary>
        /// 設定ファイルへ保存
        /// </summary>
        public void Save()
        {
            try
            {
                // FileMode.Create truncates any existing file, and the full object is written each
                // time. Failures are logged, not rethrown, so the caller cannot tell whether the
                // save happened.
                using (FileStream fs = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(MySetting));
                    serializer.Serialize(fs, appSettings);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("設定ファイル保存エラー", ex);
            }
        }

        /// <summary>
        /// 文字列の暗号化（AES、Base64で返す）
        /// </summary>
        public static string EncryptString(string sSource)
        {
            byte[] bSource = Encoding.UTF8.GetBytes(sSource);
            using (Aes aes = Aes.Create())
            {
                // SHA-256 of a fixed text gives a 32-byte key, so this is AES-256. MD5 of another
                // fixed text gives a 16-byte IV, the AES block size. Both are fixed, so equal
                // input always yields equal output.
                aes.Key = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("QUARIVO-DocCreate"));
                aes.IV = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes("DocCreate-QUARIVO"));
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    // With the default CBC mode and PKCS7 padding, a 5-byte input pads to one
                    // 16-byte block, giving 24 Base64 characters. A null input throws in GetBytes.
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(bSource, 0, bSource.Length));
                }
            }
        }
    }

    /// <summary>
    /// 死相くん（DiedAi）の設定
    /// </summary>
    public class DiedAiSetting
    {
        private string _DiedAiExe = ""; //死相くんの実行ファイル
        /// <summary>
        /// XmlSerializer sets only the elements present in the file, so a file without this element
        /// leaves the empty default.
        /// </summary>
        public string DiedAiExe { get { return _DiedAiExe; } set { _DiedAiExe = value; } }
    }

    /// <summary>
    /// 死相くん（DiedAi）の設定ファイル（exeと同じフォルダの DiedAiSetting.xml）の読み書き
    /// </summary>
    public class DiedAiSetDoc
    {
        private static string sFileName = Path.Combine(Application.StartupPath, "DiedAiSetting.xml");

        public DiedAiSetting appSettings = new DiedAiSetting();

        public DiedAiSetDoc()
        {
            ReLoad();
        }

        public void ReLoad()
        {
            try
            {
                if (File.Exists(sFileName))
                {
                    using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        appSettings = (DiedAiSetting)new XmlSerializer(typeof(DiedAiSetting)).Deserialize(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("DiedAi設定ファイル読込エラー", ex);
            }
        }

        public void Save()
        {
            try
            {
                using (FileStream fs = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    new XmlSerializer(typeof(DiedAiSetting)).Serialize(fs, appSettings);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("DiedAi設定ファイル保存エラー", ex);
            }
        }
    }

    /// <summary>
    /// Kabosu（一括印刷）の設定
    /// </summary>
    public class KabosuSetting
    {
        private string _KabosuExe = ""; //Kabosuの実行ファイル
        public string KabosuExe { get { return _KabosuExe; } set { _KabosuExe = value; } }
    }

    /// <summary>
    /// Kabosu（一括印刷）の設定ファイル（exeと同じフォルダの KabosuSetting.xml）の読込
    /// </summary>
    public class KabosuSetDoc
    {
        private static string sFileName = Path.Combine(Application.StartupPath, "KabosuSetting.xml");

        public KabosuSetting appSettings = new KabosuSetting();

        public KabosuSetDoc()
        {
            ReLoad();
        }

        /// <summary>
        /// This class only reads: unlike the other two wrappers it has no Save. Errors are logged,
        /// and the defaults or earlier values stay.
        /// </summary>
        public void ReLoad()
        {
            try
            {
                if (File.Exists(sFileName))
                {
                    using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        appSettings = (KabosuSetting)new XmlSerializer(typeof(KabosuSetting)).Deserialize(fs);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("Kabosu設定ファイル読込エラー", ex);
            }
        }
    }
}
