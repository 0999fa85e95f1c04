/*
 * Starts the application: it makes the data folders, applies a restore requested at the last exit,
 * creates the Firebird database from a schema script if its file is absent, updates the database
 * format and runs the main form. The static fields give every form the same paths, connection
 * string and cross-form state. Restore runs before the existence check, so restored database files
 * are kept. dr lives from before the form opens until after it closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace DocCreate
{
    static class Program
    {
        /// <summary>データフォルダ（StartupPath\..\QUARIVO_DATA\、db\ image\ log\ を持つ。末尾は区切り文字）</summary>
        public static string sDataDir = Path.GetFullPath(Path.Combine(Application.StartupPath, "..", "QUARIVO_DATA")) + Path.DirectorySeparatorChar;
        /// <summary>DBファイル（Firebirdサーバーが開くのでOSのパスで持つ）</summary>
        public static string sConnectDB = Path.Combine(sDataDir, "db", "DCRDB.FDB");
        /// <summary>DCRDB への接続文字列（フォームが共通で使う）</summary>
        public static string sConnectionString = "DataSource=localhost;Database=" + sConnectDB + ";User=SYSDBA;Password=masterkey;Dialect=3;Character Set=UTF8";
        /// <summary>他のプログラムから起動されたときの処理（syokai, sindan, tankai, jikeiretsu）</summary>
        public static string sCoopProcess = "";
        /// <summary>他のプログラムから起動されたときの患者番号</summary>
        public static string sCoopPatientID = "";
        /// <summary>リストアのために終了する</summary>
        public static bool bRestore = false;
        /// <summary>患者の詳細データ読込</summary>
        public static DBRead dr;
        /// <summary>選択された紹介先（医療機関・診療科）</summary>
        public static string sSendSelHosp = "";
        public static string sSendSelKa = "";

        /// <summary>
        /// アプリケーションのメイン エントリ ポイント
        /// 引数なし：ログインして起動
        /// 引数あり：他のプログラムからの起動（処理 患者番号）例）DocCreate.exe syokai 00012
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //データフォルダ作成
            Directory.CreateDirectory(sDataDir + "db");
            // These folders must exist before CreateDB writes the database file and before Restore
            // copies into them. CreateDirectory leaves existing folders untouched.
            Directory.CreateDirectory(sDataDir + "image");
            Directory.CreateDirectory(sDataDir + "log");

            //前回終了時に指定されたリストア
            Restore();

            //DBがなければ作成する
            try
            {
                // If creation throws, the error is logged and shown and the program ends before
                // the form opens, so dr is never created.
                if (!File.Exists(sConnectDB))
                {
                    CreateDB();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("データベース作成エラー", ex);
                MessageBox.Show("データベースを作成できません：" + ex.Message);
                return;
            }

            //DBを最新の形式にする
            FBDBCreate fbc = new FBDBCreate();
            // The format update runs on every start, including right after a fresh creation. A
            // nonzero rtn is only logged, and startup continues.
            fbc.SetDBFormat();
            if (fbc.rtn != 0)
            {
                ErrorLog.Write("データベース更新エラー：" + fbc.rtn.ToString());
            }

            dr = new DBRead();

            Form1 frm = new Form1();
            // With the arguments "syokai 00012" the process is "syokai" and the patient number is
            // "00012". With one argument the patient number stays empty. In both cases no login is
            // asked.
            if (args.Length > 0)
            {
                //他のプログラムからの起動
                sCoopProcess = args[0];
                if (args.Length > 1)
                {
                    sCoopPatientID = args[1];
                }
                //表示されたら一度だけ実行する
                EventHandler coop = null;
                // coop is declared null first so the delegate can remove itself. It unsubscribes
                // before calling SetAction, so the action runs on the first Shown only.
                coop = delegate
                {
                    frm.Shown -= coop;
                    frm.SetAction();
                };
                frm.Shown += coop;
            }
            else
            {
                //ログイン
                if (!frm.LoginCheck())
                {
                    frm.Dispose();
                    return;
                }
            }

            Application.Run(frm);

            dr.Close();
        }

        /// <summary>
        /// DBの作成（exeと同じフォルダのスキーマ DCRDB.sql を流す）
        /// </summary>
        public static void CreateDB()
        {
            // The database is created with page size 16384, forced writes on and no overwrite, so
            // creation fails if the file already exists. That exception reaches the catch in Main.
            FbConnection.CreateDatabase(sConnectionString, 16384, true, false);

            FbScript script = new FbScript(File.ReadAllText(Path.Combine(Application.StartupPath, "DCRDB.sql")));
            script.Parse();
            using (FbConnection conn = new FbConnection(sConnectionString))
            {
                conn.Open();
                FbBatchExecution fbe = new FbBatchExecution(conn);
                fbe.AppendSqlStatements(script);
                fbe.Execute();
            }
        }

        /// <summary>
        /// リストア（Form1 で指定されたバックアップフォルダの db と image を戻す）
        /// </summary>
        public static void Restore()
        {
            SetDoc sd = new SetDoc();
            if (!sd.appSettings.RestoreFlg)
            {
                return;
            }

            try
            {
                string sBackupFolder = sd.appSettings.RestoreBackupFolder;

                // Overwrite is on, so backup files replace same-named ones and files found only in
                // the data folder stay. If the db copy throws, the image copy is skipped.
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(Path.Combine(sBackupFolder, "db"), sDataDir + "db", true);
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(Path.Combine(sBackupFolder, "image"), sDataDir + "image", true);

                MessageBox.Show("リストアが完了しました。");
            }
            catch (Exception ex)
            {
                ErrorLog.Write("リストアエラー", ex);
                MessageBox.Show("リストアに失敗しました。" + "\r\n" + ex.Message);
            }

            // The flag is cleared and saved whether the copy succeeded or failed, so a failed
            // restore is not tried again on the next start.
            sd.appSettings.RestoreFlg = false;
            sd.Save();
        }
    }
}
