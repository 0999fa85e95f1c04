/*
 * Keeps the application settings in one MySetting object and stores it as XML in DORLENIA.xml, in
 * the folder of the executable. The constructor loads at once, so a new SetDoc holds either the
 * file's values or the defaults. ReLoad replaces the whole object, so a reference to the old
 * appSettings taken earlier keeps the old values. Save writes out whatever appSettings holds at
 * that moment. MySetting is a plain set of public properties whose defaults come from the field
 * initialisers, so a setting missing from the XML keeps its default.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DORLENIA
{
    /// <summary>
    /// 設定の読込・保存（実行ファイルと同じフォルダの DORLENIA.xml）
    /// </summary>
    public class SetDoc
    {
        /// <summary>
        /// 設定ファイル名
        /// </summary>
        public static string SettingFile = Path.Combine(Application.StartupPath, "DORLENIA.xml");

        /// <summary>
        /// Replaced wholesale by ReLoad rather than updated field by field.
        /// </summary>
        public MySetting appSettings;

        public SetDoc()
        {
            ReLoad();
        }

        /// <summary>
        /// 設定ファイルを読み直す（ファイルがないときは既定値）
        /// </summary>
        public void ReLoad()
        {
            // If the file is missing, defaults are used. If it exists but cannot be parsed,
            // Deserialize throws, and the exception leaves this method with appSettings unchanged.
            if (File.Exists(SettingFile))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MySetting));
                using (StreamReader sr = new StreamReader(SettingFile, System.Text.Encoding.UTF8))
                {
                    // The reader closes when the using block ends, so the file is not held open
                    // after loading.
                    appSettings = (MySetting)serializer.Deserialize(sr);
                }
            }
            else
            {
                appSettings = new MySetting();
            }
        }

        /// <summary>
        /// 設定ファイルに保存する
        /// </summary>
        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MySetting));
            // false truncates and rewrites the file rather than appending. The writer is closed,
            // and the file flushed, when the using block ends.
            using (StreamWriter sw = new StreamWriter(SettingFile, false, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(sw, appSettings);
            }
        }
    }

    /// <summary>
    /// 出力先フォルダ設定で登録する項目
    /// </summary>
    public class MySetting
    {
        /// <summary>
        /// By the comments on each field, the int settings are flags where 1 turns the feature on
        /// and 0 leaves it off.
        /// </summary>
        private string _OutFolder = ""; //出力先フォルダ
        public string OutFolder { get { return _OutFolder; } set { _OutFolder = value; } }
        /// <summary>
        /// The default "jis" is neither utf8 nor sjis, so it falls to the ISO-2022-JP case.
        /// </summary>
        private string _Encode = "jis"; //文字コード utf8 / sjis / それ以外は ISO-2022-JP
        public string Encode { get { return _Encode; } set { _Encode = value; } }
        private int _BOM = 0; //UTF-8 で BOM なしの場合は1
        public int BOM { get { return _BOM; } set { _BOM = value; } }
        /// <summary>
        /// The default "cr" gives a bare CR line ending.
        /// </summary>
        private string _Kaigyo = "cr"; //改行コード crlf / cr / それ以外は lf
        public string Kaigyo { get { return _Kaigyo; } set { _Kaigyo = value; } }
        private int _fscr = 0; //ファイル末尾に FS+CR を付ける場合は1
        public int fscr { get { return _fscr; } set { _fscr = value; } }

        private int _isZero = 0; //患者番号をゼロ埋めする場合は1
        public int isZero { get { return _isZero; } set { _isZero = value; } }
        /// <summary>
        /// By these comments, with Keta 10, Zeroume "0" and ZeroPlace 0, patient number 123 would
        /// become 0000000123.
        /// </summary>
        private int _Keta = 10; //ゼロ埋め後の桁数
        public int Keta { get { return _Keta; } set { _Keta = value; } }
        private string _Zeroume = "0"; //埋める文字
        public string Zeroume { get { return _Zeroume; } set { _Zeroume = value; } }
        private int _ZeroPlace = 0; //0:前に埋める 1:後ろに埋める
        public int ZeroPlace { get { return _ZeroPlace; } set { _ZeroPlace = value; } }

        private int _isTransaction = 0; //トランザクションファイルに出力する場合は1
        public int isTransaction { get { return _isTransaction; } set { _isTransaction = value; } }
        private int _isSubFolder = 0; //出力先の下に日付フォルダを作る場合は1
        public int isSubFolder { get { return _isSubFolder; } set { _isSubFolder = value; } }
        private int _isSSMIX2Folder = 1; //SS-MIX2 標準化ストレージのフォルダ構成にする場合は1
        public int isSSMIX2Folder { get { return _isSSMIX2Folder; } set { _isSSMIX2Folder = value; } }
        private string _HospID = ""; //医療機関コード（トランザクションヘッダ）
        public string HospID { get { return _HospID; } set { _HospID = value; } }
        private string _SinryoKa = ""; //診療科（トランザクションヘッダ）
        public string SinryoKa { get { return _SinryoKa; } set { _SinryoKa = value; } }
        private int _allergy = 0; //アレルギーを薬剤アレルギー(DA)として出力する場合は1
        public int allergy { get { return _allergy; } set { _allergy = value; } }
        private int _isQuarivo = 0; //Quarivo 形式で出力する場合は1
        public int isQuarivo { get { return _isQuarivo; } set { _isQuarivo = value; } }

        private int _isFTP = 0; //FTP 転送する場合は1
        public int isFTP { get { return _isFTP; } set { _isFTP = value; } }
        private string _FTPHost = ""; //FTP ホスト
        public string FTPHost { get { return _FTPHost; } set { _FTPHost = value; } }
        /// <summary>
        /// Kept as a string, not a number, with "21" as the default.
        /// </summary>
        private string _FTPPort = "21"; //FTP ポート
        public string FTPPort { get { return _FTPPort; } set { _FTPPort = value; } }
        private string _FTPUser = ""; //FTP ユーザー
        public string FTPUser { get { return _FTPUser; } set { _FTPUser = value; } }
        private string _FTPPass = ""; //FTP パスワード
        public string FTPPass { get { return _FTPPass; } set { _FTPPass = value; } }
        private string _FTPRoot = ""; //FTP ルートフォルダ
        public string FTPRoot { get { return _FTPRoot; } set { _FTPRoot = value; } }
        private int _isBinary = 1; //バイナリモードの場合は1
        public int isBinary { get { return _isBinary; } set { _isBinary = value; } }
        private int _isPassiv = 1; //パッシブモードの場合は1
        public int isPassiv { get { return _isPassiv; } set { _isPassiv = value; } }
        private int _isBackup = 0; //転送前にバックアップを取る場合は1
        public int isBackup { get { return _isBackup; } set { _isBackup = value; } }
        private string _BackupFolder = ""; //バックアップフォルダ
        public string BackupFolder { get { return _BackupFolder; } set { _BackupFolder = value; } }

        /// <summary>
        /// With 0, only UpTime applies. With 1, the UpHour/UpMin pairs below are used.
        /// </summary>
        private int _AutoMode = 0; //0:一定間隔(UpTime分) 1:指定時刻
        public int AutoMode { get { return _AutoMode; } set { _AutoMode = value; } }
        private int _UpTime = 5; //出力間隔（分）
        public int UpTime { get { return _UpTime; } set { _UpTime = value; } }
        //出力時刻1～3（時・分は0埋めしない。空欄は使わない）
        private string _UpHour1 = "";
        public string UpHour1 { get { return _UpHour1; } set { _UpHour1 = value; } }
        private string _UpMin1 = "";
        public string UpMin1 { get { return _UpMin1; } set { _UpMin1 = value; } }
        private string _UpHour2 = "";
        public string UpHour2 { get { return _UpHour2; } set { _UpHour2 = value; } }
        private string _UpMin2 = "";
        public string UpMin2 { get { return _UpMin2; } set { _UpMin2 = value; } }
        private string _UpHour3 = "";
        public string UpHour3 { get { return _UpHour3; } set { _UpHour3 = value; } }
        private string _UpMin3 = "";
        public string UpMin3 { get { return _UpMin3; } set { _UpMin3 = value; } }

        /// <summary>
        /// Empty until the first automatic output records a date.
        /// </summary>
        private string _LastGetDate = ""; //前回自動出力日 yyyy-MM-dd
        public string LastGetDate { get { return _LastGetDate; } set { _LastGetDate = value; } }
    }
}
