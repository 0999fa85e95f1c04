/*
 * xUnit tests in the "db" collection that drive DocCreate's forms and Program entry points against
 * a Firebird test database (TestDb) and a local PostgreSQL database holding ORCA tables. Each test
 * starts from a default settings file; the constructor backs up the real file and Dispose puts it
 * back. Dispose also deletes every ORCA row in the 970000–979999 ptid range. Tests call
 * NewDatabase first, then SaveSetting and ORCA inserts, before constructing Form1. Private
 * handlers and fields are reached through Call, Click, Get and Set. AnswerMessageBoxes closes the
 * modal boxes the handlers raise and records their text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocCreate;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
using Xunit;

namespace Suite.Tests
{
    /// <summary>
    /// DocCreate（001）：起動時のDB作成、ログイン、患者一覧の検索、ORCA（PostgreSQL の代役）からの取り込み、
    /// 終了時のバックアップと次の起動時のリストア。Form1 はプログラムと同じく new Form1() で作り、
    /// ボタンの処理をリフレクションで呼ぶ。
    /// </summary>
    [Collection("db")]
    public class DocCreateTests : IDisposable
    {
        /// <summary>
        /// OrcaExec uses this connection, so a PostgreSQL server with the ORCA tables must be
        /// reachable at this host and port.
        /// </summary>
        const string OrcaConnection = "Host=127.0.0.1;Port=5432;Username=orca;Password=orca;Database=orca";
        /// <summary>
        /// Lives beside the test executable. SetDoc reads and writes this file.
        /// </summary>
        static readonly string SettingFile = Path.Combine(Application.StartupPath, "DocCreateSetting.xml");

        /// <summary>
        /// Holds null when no settings file existed, so Dispose deletes the file instead of writing
        /// one back.
        /// </summary>
        readonly string savedSetting;

        public DocCreateTests()
        {
            // 設定ファイル（exe の横）はテストごとに初期値から始め、終わったら元に戻す
            savedSetting = File.Exists(SettingFile) ? File.ReadAllText(SettingFile) : null;
            // File.Delete does nothing when the file is absent.
            File.Delete(SettingFile);
        }

        public void Dispose()
        {
            // Runs even when a test fails, so ORCA rows in the 970000–979999 range never carry
            // over into the next test.
            DeleteOrcaPatients();
            if (savedSetting != null) File.WriteAllText(SettingFile, savedSetting);
            else File.Delete(SettingFile);
        }

        // ---------------------------------------------------------------- 補助

        /// <summary>Main と同じく、スキーマから作った DB を SetDBFormat で最新にする（TestDb.Create）</summary>
        static void NewDatabase()
        {
            // プログラムの接続はプールに残るので切ってから作り直す（切断がサーバーに届くまで少し待つことがある）
            FbConnection.ClearAllPools();
            // Only FbException is retried. Attempts run with i = 0 to 20, so there are 21 tries at
            // 100 ms apart, about 2 s in total, before the last error is rethrown.
            for (int i = 0; ; i++)
            {
                try
                {
                    TestDb.Create();
                    break;
                }
                catch (FbException)
                {
                    if (i == 20) throw;
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        static void SaveSetting(Action<MySetting> change)
        {
            // Loads the settings through SetDoc, lets the caller change them, and writes them
            // back.
            SetDoc sd = new SetDoc();
            change(sd.appSettings);
            sd.Save();
        }

        static object Call(object target, string method, params object[] args)
        {
            // First throws InvalidOperationException when no method matches. When overloads share
            // the same name and parameter count, the first one returned is used.
            MethodInfo mi = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            return mi.Invoke(target, args);
        }

        static void Click(object target, string handler)
        {
            // Event handlers take (sender, EventArgs), and the handlers here are called with a
            // null sender.
            Call(target, handler, null, EventArgs.Empty);
        }

        static T Get<T>(object target, string field)
        {
            // Only fields are searched, not properties. An unknown name makes GetField return
            // null, and GetValue then throws NullReferenceException.
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>一覧（data_table）の患者番号</summary>
        static List<string> ListedIDs(Form1 f)
        {
            // Column 2 of data_table holds the patient number.
            return Get<DataTable>(f, "data_table").Rows.Cast<DataRow>().Select(r => r[2].ToString()).ToList();
        }

        /// <summary>
        /// action の間に出たメッセージボックスに answer で答え、その本文を返す（テストを止めないため）
        /// </summary>
        internal static List<string> AnswerMessageBoxes(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            // A Windows Forms Timer ticks on the UI thread. Its Tick runs while a message box's
            // modal loop pumps messages inside action, even though action blocks this thread.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Message boxes are found by type name. The text comes from the msgbox_text
                    // field when the form has one, and otherwise from the window title.
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        texts.Add(msg != null ? (string)msg.GetValue(f) : f.Text);
                        // Setting DialogResult on a modal form closes it, which lets the blocked
                        // handler continue.
                        f.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stops the timer even when action throws, so later code doesn't get its dialogs
                // answered.
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }

        static void InsertPatient(string id, string name, string kana, string birth, int sex)
        {
            // Values go into the SQL text in PATIENT's column order: id, name, kana, birth date,
            // sex, then two timestamps. That makes 7 values, the count the startup test expects.
            TestDb.Exec("INSERT INTO PATIENT VALUES ('" + id + "', '" + name + "', '" + kana + "', '" + birth + "', " + sex + ", CURRENT_TIMESTAMP, CURRENT_TIMESTAMP)");
        }

        static void OrcaExec(string sql, params object[] values)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(OrcaConnection))
            {
                con.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
                {
                    // Names the parameters p0, p1 and so on, so the SQL refers to them as @p0,
                    // @p1.
                    for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>ORCA の代役に患者を1人入れる（内部ID ptid は 970000 台）</summary>
        static void InsertOrcaPatient(long ptid, string ptnum, string name, string kana, string sex, string birthday)
        {
            // Writes tbl_ptnum first and then tbl_ptinf with a fixed postcode, address and
            // allergy. The import test checks that allergy in PATIENT_SUB.
            OrcaExec("INSERT INTO tbl_ptnum (ptid, ptnum) VALUES (@p0, @p1)", ptid, ptnum);
            OrcaExec("INSERT INTO tbl_ptinf (ptid, name, kananame, sex, birthday, home_post, home_adrs, allergy_1) VALUES (@p0, @p1, @p2, @p3, @p4, '1000001', '東京都千代田区', 'ペニシリン')",
                     ptid, name, kana, sex, birthday);
        }

        static void DeleteOrcaPatients()
        {
            // Covers every ORCA table the tests write to, using the same ptid range as
            // InsertOrcaPatient, so other rows in the ORCA database stay.
            foreach (string table in new[] { "tbl_ptinf", "tbl_pthkninf", "tbl_ptkohinf", "tbl_ptsonota", "tbl_ptmynumber", "tbl_sryact", "tbl_ptnum" })
            {
                OrcaExec("DELETE FROM " + table + " WHERE ptid BETWEEN 970000 AND 979999");
            }
        }

        // ---------------------------------------------------------------- 起動

        [Fact]
        public void StartOnNewMachine_CreatesTheDatabaseThatSetDBFormatUpgradesToTheInsertsColumnCounts()
        {
            // Main と同じ場所（StartupPath/../QUARIVO_DATA/db/DCRDB.FDB）
            Assert.Equal(TestDb.FdbPath, Program.sConnectDB);
            // Pooled connections would keep the database file open, and DropDatabase needs it
            // closed.
            FbConnection.ClearAllPools();
            if (File.Exists(TestDb.FdbPath)) FbConnection.DropDatabase(TestDb.ConnectionString);
            Directory.CreateDirectory(TestDb.DataDir + "db");   // Main が作るフォルダ

            // Creates the database from the schema the same way Main does, then SetDBFormat
            // upgrades it. The test expects rtn to be 0.
            Program.CreateDB();
            FBDBCreate fbc = new FBDBCreate();
            fbc.SetDBFormat();

            Assert.Equal(0, fbc.rtn);
            // 列名なしの INSERT（Form1.cs, Form1.OrcaFetchAndKanaSearch.cs, DBRead.cs）の値の数
            Dictionary<string, int> columns = new Dictionary<string, int> {
                { "PATIENT", 7 }, { "PATIENT_SUB", 32 }, { "PATIENT_SUB2", 12 }, { "INSURANCE", 13 },
                { "KOUHI", 10 }, { "EXAMINATION", 17 }, { "DISEASE", 21 }, { "MEMO", 6 } };
            foreach (KeyValuePair<string, int> t in columns)
            {
                // Firebird stores unquoted table names in upper case, so counting
                // RDB$RELATION_FIELDS rows by those names gives each table's column count.
                Assert.Equal(t.Value, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = '" + t.Key + "'")));
            }
            // The admin row's ROLL of "0" is the value the login test reads back as
            // pLoginUserRoll.
            Assert.Equal("0", TestDb.Scalar("SELECT ROLL FROM USERS WHERE NAME = 'admin'"));
        }

        // ---------------------------------------------------------------- ログイン

        [Fact]
        public void Login_RefusesAWrongPasswordAndLetsTheAdministratorIn()
        {
            NewDatabase();
            Form6 f = new Form6();
            Get<ComboBox>(f, "comboBox1").Text = "admin";
            Get<TextBox>(f, "textBox1").Text = "wrong";

            // A wrong password must leave DialogResult unset, keep pLoginUserID at 0, and put a
            // message in label3.
            Click(f, "button1_Click");

            Assert.NotEqual(DialogResult.OK, f.DialogResult);
            Assert.Equal(0, f.pLoginUserID);
            Assert.NotEqual("", Get<Label>(f, "label3").Text);

            Get<TextBox>(f, "textBox1").Text = "admin";
            Click(f, "button1_Click");

            Assert.Equal(DialogResult.OK, f.DialogResult);
            // In a freshly created database, admin is user 1.
            Assert.Equal(1, f.pLoginUserID);
            Assert.Equal("admin", f.pLoginUser);
            Assert.Equal("0", f.pLoginUserRoll);
            Assert.Equal("1", f.pLoginUserBackup);
        }

        // ---------------------------------------------------------------- 患者一覧の検索

        [Fact]
        public void KanaSearches_ListTheRowsThatStartWithThatKana()
        {
            NewDatabase();
            InsertPatient("00001", "加藤　花子", "カトウ　ハナコ", "1980-03-01", 2);
            InsertPatient("00002", "蒲生　次郎", "ガモウ　ジロウ", "1970-01-10", 1);
            InsertPatient("00003", "佐藤　一郎", "サトウ　イチロウ", "1980-03-15", 1);
            InsertPatient("00004", "Smith John", "スミス　ジョン", "1990-07-15", 1);
            Form1 f = new Form1();

            // Besides listing rows, the row button relabels the sub-buttons, and the check below
            // relies on that.
            Click(f, "button6_Click");          // か行（濁音を含む）
            Assert.Equal(new[] { "00001", "00002" }, ListedIDs(f));
            Assert.Equal("か", Get<Button>(f, "kobutton1").Text);

            Click(f, "kobutton1_Click");        // か・が
            Assert.Equal(new[] { "00001", "00002" }, ListedIDs(f));
            Click(f, "kobutton2_Click");        // き・ぎ
            // No patient's kana starts with キ or ギ, so the list is empty.
            Assert.Empty(ListedIDs(f));

            Get<TextBox>(f, "textBox2").Text = "さとう";   // ひらがなの入力でカタカナの名前を探す
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00003" }, ListedIDs(f));

            Click(f, "button14_Click");         // 英字の名前
            Assert.Equal(new[] { "00004" }, ListedIDs(f));

            Click(f, "button9_Click");          // 全患者
            Assert.Equal(4, ListedIDs(f).Count);

            Click(f, "button12_Click");         // クリア
            Assert.Empty(ListedIDs(f));
            Assert.Equal("", Get<TextBox>(f, "textBox2").Text);
        }

        [Fact]
        public void IdSexAndBirthSearches_FindTheRightRows()
        {
            NewDatabase();
            InsertPatient("00123", "山田　太郎", "ヤマダ　タロウ", "1955-05-12", 1);
            InsertPatient("00456", "加藤　花子", "カトウ　ハナコ", "1980-03-01", 2);
            InsertPatient("00789", "佐藤　一郎", "サトウ　イチロウ", "1980-03-15", 1);
            Form1 f = new Form1();
            TextBox id = Get<TextBox>(f, "textBox1");
            TextBox birth = Get<TextBox>(f, "textBox3");
            ComboBox sex = Get<ComboBox>(f, "comboBox1");

            // "123" finds "00123", so the search matches the number without its leading zeros.
            id.Text = "123";                    // 前ゼロなしの番号
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00123" }, ListedIDs(f));
            DataRow row = Get<DataTable>(f, "data_table").Rows[0];
            Assert.Equal("山田　太郎", row[3]);
            Assert.Equal("男", row[7]);

            Click(f, "button12_Click");
            // S30 is Showa 30, which is 1955 (Showa 1 is 1926). Together with 0512, the input
            // means 1955-05-12.
            birth.Text = "S300512";             // 和暦の生年月日
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00123" }, ListedIDs(f));

            // A year and month with no day matches both March 1980 births.
            birth.Text = "1980/03";             // 西暦の年月
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00456", "00789" }, ListedIDs(f));

            // The birth month 1980/03 is still in textBox3, so both conditions apply and only the
            // woman remains.
            sex.Text = "女";
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00456" }, ListedIDs(f));
        }

        [Fact]
        public void BirthSearch_ReadsTheReiwaEra()
        {
            NewDatabase();
            InsertPatient("00123", "山田　太郎", "ヤマダ　タロウ", "1955-05-12", 1);
            InsertPatient("00321", "山田　令子", "ヤマダ　レイコ", "2020-05-12", 2);
            Form1 f = new Form1();
            TextBox birth = Get<TextBox>(f, "textBox3");

            // Reiwa 1 is 2019, so R02 is 2020, matching the 2020-05-12 patient only.
            birth.Text = "R020512";             // 令和2年5月12日
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00321" }, ListedIDs(f));

            birth.Text = "5020512";             // 元号の番号 5 = 令和
            Click(f, "button4_Click");
            Assert.Equal(new[] { "00321" }, ListedIDs(f));
        }

        // ---------------------------------------------------------------- ORCA からの取り込み

        [Fact]
        public void ImportAllFromOrca_FillsThePatientTablesAndTheList()
        {
            NewDatabase();
            // These settings are saved before Form1 is constructed.
            SaveSetting(s => { s.DBHost = "127.0.0.1"; s.OrcaCon = true; });
            InsertOrcaPatient(970001, "T9001", "山田　太郎", "ヤマダ　タロウ", "1", "19550512");
            InsertOrcaPatient(970002, "T9002", "加藤　花子", "カトウ　ハナコ", "2", "19800301");
            // Positional insert into tbl_pthkninf. The fifth value, '138016', is the insurer
            // number checked in INSURANCE.
            OrcaExec("INSERT INTO tbl_pthkninf VALUES (970001, 1, '060', '国民健康保険', '138016', '12', '3456', '1', '20200401', '99999999', '0')");
            // This consent value makes T9002's list row show "●". T9001 has no tbl_ptsonota row,
            // so its mark is empty.
            OrcaExec("INSERT INTO tbl_ptsonota (ptid, area_id, concent, nyugai_kbn) VALUES (970002, 'A01', '同意する', '外来')");
            Form1 f = new Form1();

            // The completion box is answered with OK, and its text is the only message expected.
            List<string> messages = AnswerMessageBoxes(DialogResult.OK, () => Click(f, "button11_Click"));

            Assert.Equal(new[] { "ORCAの患者データの登録が完了しました。" }, messages);
            Assert.Equal("山田　太郎", TestDb.Scalar("SELECT NAME FROM PATIENT WHERE PTID = 'T9001'"));
            // ORCA's "19800301" string arrives in PATIENT as a DATE.
            Assert.Equal(new DateTime(1980, 3, 1), TestDb.Scalar("SELECT BIRTH FROM PATIENT WHERE PTID = 'T9002'"));
            Assert.Equal("ペニシリン", TestDb.Scalar("SELECT ALLERGY1 FROM PATIENT_SUB WHERE PTID = 'T9002'"));
            Assert.Equal("138016", TestDb.Scalar("SELECT HOKENSYA_BANGO FROM INSURANCE WHERE PTID = 'T9001'"));

            Click(f, "button9_Click");          // 全患者
            // Sorting by patient number makes rows[0] T9001 and rows[1] T9002.
            DataRow[] rows = Get<DataTable>(f, "data_table").Rows.Cast<DataRow>().Where(r => r[2].ToString().StartsWith("T900")).OrderBy(r => r[2]).ToArray();
            Assert.Equal(2, rows.Length);
            Assert.Equal("", rows[0][1]);
            Assert.Equal("●", rows[1][1]);      // 同意する
            Assert.Equal("女", rows[1][7]);
        }

        [Fact]
        public void ImportAllFromOrca_AFailedBatchDoesNotLoseThePatientsAfterIt()
        {
            NewDatabase();
            SaveSetting(s => { s.DBHost = "127.0.0.1"; s.OrcaCon = true; });
            // Creates patients T9101–T9112 with ptids 970101–970112.
            for (int i = 1; i <= 12; i++)
            {
                InsertOrcaPatient(970100 + i, "T91" + i.ToString("00"), "患者" + i, "カンジャ", "1", "19600101");
            }
            // 2人目の保険が同じ連番で2件（INSURANCE の主キー PTID, RENNUM に反する）→ 最初の5件ごとの登録（0～5人目）が失敗する
            OrcaExec("INSERT INTO tbl_pthkninf VALUES (970102, 1, '060', '国民健康保険', '138016', '12', '3456', '1', '20200401', '99999999', '0')");
            // Repeats ptid 970102 with rennum 1, which gives the duplicate key for INSURANCE.
            OrcaExec("INSERT INTO tbl_pthkninf VALUES (970102, 1, '060', '国民健康保険', '138016', '12', '3457', '1', '20210401', '99999999', '0')");
            Form1 f = new Form1();

            List<string> messages = AnswerMessageBoxes(DialogResult.OK, () => Click(f, "button11_Click"));

            // The failed batch raises no message box, so the completion text is still the only
            // one.
            Assert.Equal(new[] { "ORCAの患者データの登録が完了しました。" }, messages);
            // 失敗した回の後の患者（6～11人目）は登録されている
            for (int i = 7; i <= 12; i++)
            {
                Assert.Equal("患者" + i, TestDb.Scalar("SELECT NAME FROM PATIENT WHERE PTID = 'T91" + i.ToString("00") + "'"));
            }
        }

        [Fact]
        public void DetailLoad_TakesTheLastDayFromORCAWhenItHasOnlyInpatientActs()
        {
            NewDatabase();
            SaveSetting(s => { s.DBHost = "127.0.0.1"; s.OrcaCon = true; });
            InsertOrcaPatient(970004, "T9004", "入院　太郎", "ニュウイン　タロウ", "1", "19500101");
            // 最終診療日 3/1 は入院（入外区分 1）の行だけ
            OrcaExec("INSERT INTO tbl_sryact (ptid, sryymd, denpnum, rennum, nyugaikbn, sryka, drcd, zainum, srysyukbn, srykbn, srycd, jlac10, name, srysuryo, srykaisu, taniname, zaiten) VALUES" +
                     " (970004, '20240105', 1, 1, '2', '01', '10001', 1, '120', '12', '112007410', '', '再診料', '1', '1', '', '73')," +
                     " (970004, '20240301', 5, 1, '1', '01', '10001', 1, '900', '90', '190000001', '', '入院料', '1', '1', '', '1500')");
            // 前回取り込んだ 3/1 の行（その後 ORCA で取り消された）
            TestDb.Exec("INSERT INTO EXAMINATION VALUES ('T9004', '2024-03-01', 4, 1, '1', '01', '10001', 1, '900', '90', '190000099', '', '取消済', '1', '1', '', '100')");
            // Replaces the static Program.dr, which the finally block closes again.
            Program.dr = new DBRead();
            try
            {
                // Form3 と同じく GetData で読込スレッドを起こす。読込中にもう一度呼ばれると（別の患者・画面）、
                // 前の読込が終わってから次を始める。その読込が終わるのを待つ
                Program.dr.GetData("T9004");
                // Keeps the first load thread so the test can show the second GetData waited for
                // it.
                System.Threading.Thread first = Get<System.Threading.Thread>(Program.dr, "threadA");
                Program.dr.GetData("T9004");
                // The first thread is already dead when the second call returns, so the second
                // call blocked until the first load finished.
                Assert.False(first.IsAlive);
                // Join returns false after 30 s, which fails the test instead of hanging it.
                Assert.True(Get<System.Threading.Thread>(Program.dr, "threadA").Join(30000));

                Assert.True(Program.dr.ReadSinryoFlg);
                // 3/1 は ORCA の入院の行に置き換わっている
                string[] day = Program.dr.DtSinryoTable.Rows.Cast<DataRow>()
                    .Where(r => (DateTime)r["SRYYMD"] == new DateTime(2024, 3, 1)).Select(r => r["SRYCD"].ToString()).ToArray();
                // Only ORCA's inpatient code 190000001 remains for Mar 1. The earlier imported row
                // with 190000099 is gone.
                Assert.Equal(new[] { "190000001" }, day);
            }
            finally
            {
                Program.dr.Close();
            }
        }

        [Fact]
        public void SearchByIdThatMisses_ImportsThatPatientFromOrcaAndListsIt()
        {
            NewDatabase();
            SaveSetting(s => { s.DBHost = "127.0.0.1"; s.OrcaCon = true; });
            InsertOrcaPatient(970003, "T9003", "田中　次郎", "タナカ　ジロウ", "1", "19450101");
            // Positional insert into tbl_ptkohinf. The fifth value, '7654321', is the recipient
            // number checked in KOUHI.
            OrcaExec("INSERT INTO tbl_ptkohinf VALUES (970003, 1, '生活保護', '12136014', '7654321', '20230101', '99999999', '0')");
            Form1 f = new Form1();
            Get<TextBox>(f, "textBox1").Text = "T9003";

            // Yes answers the prompt to fetch the missing patient from ORCA.
            List<string> messages = AnswerMessageBoxes(DialogResult.Yes, () => Click(f, "button4_Click"));

            Assert.Equal(new[] { "条件に合致する患者が見つかりませんでした。ORCAから取得しますか？" }, messages);
            Assert.Equal(new[] { "T9003" }, ListedIDs(f));
            Assert.Equal("7654321", TestDb.Scalar("SELECT JYUKYU_NUM FROM KOUHI WHERE PTID = 'T9003'"));
            // 検索と取り込みで開いた接続が残っていない（残っているとDBを作り直せない）
            NewDatabase();
        }

        // ---------------------------------------------------------------- バックアップとリストア

        [Fact]
        public void Close_SavesTheWidthOfEveryListColumn()
        {
            Form1 f = new Form1();
            // Column index 8 is the one saved as PatientListCol8w.
            Get<DataGridView>(f, "dataGridView1").Columns[8].Width = 137;     // 最終来院日

            // Calls the closing handler directly with f as sender, so the form is not actually
            // closed.
            Call(f, "Form1_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false));

            Assert.Equal(137, new SetDoc().appSettings.PatientListCol8w);
        }

        [Fact]
        public void BackupOnExit_IsPutBackByTheRestoreAtTheNextStart()
        {
            NewDatabase();
            InsertPatient("00001", "山田　太郎", "ヤマダ　タロウ", "1955-05-12", 1);
            // The Guid gives each run its own backup root.
            string backupRoot = Path.Combine(Path.GetTempPath(), "dc_backup_" + Guid.NewGuid().ToString("N"));
            // A non-database file, used to check that the image folder is included in the backup
            // and the restore.
            File.WriteAllText(Path.Combine(TestDb.DataDir, "image", "hand.png"), "image");
            SaveSetting(s => s.BackupFolder = backupRoot);
            try
            {
                Form1 f = new Form1();
                // "1" is the backup value admin's login yields, and the expected messages below
                // start with the backup prompt.
                Set(f, "pLoginUserBackup", "1");
                // Releases pooled connections the form opened, just as NewDatabase does before
                // touching the database file.
                FbConnection.ClearAllPools();

                List<string> messages = AnswerMessageBoxes(DialogResult.Yes, () => Call(f, "Form1_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false)));

                Assert.Equal(new[] { "バックアップをおこないますか？", "バックアップ が完了しました。\r\nアプリケーションを終了します。" }, messages);
                // Single fails unless exactly one backup folder was made under the root.
                string backup = Directory.GetDirectories(backupRoot).Single();
                Assert.True(File.Exists(Path.Combine(backup, "db", "DCRDB.FDB")));
                Assert.True(File.Exists(Path.Combine(backup, "image", "hand.png")));

                // バックアップ後の変更は、リストア（Form1 が設定に残した指示）で元に戻る
                TestDb.Exec("DELETE FROM PATIENT");
                File.Delete(Path.Combine(TestDb.DataDir, "image", "hand.png"));
                // Sets the restore instructions that Program.Restore reads.
                SaveSetting(s => { s.RestoreBackupFolder = backup; s.RestoreFlg = true; });
                FbConnection.ClearAllPools();

                // Runs the restore directly and answers its completion box with OK.
                messages = AnswerMessageBoxes(DialogResult.OK, () => Program.Restore());

                Assert.Equal(new[] { "リストアが完了しました。" }, messages);
                Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM PATIENT")));
                Assert.True(File.Exists(Path.Combine(TestDb.DataDir, "image", "hand.png")));
                // The flag is cleared after the restore.
                Assert.False(new SetDoc().appSettings.RestoreFlg);
            }
            finally
            {
                // Deletes the backup tree recursively, even when an assertion failed.
                if (Directory.Exists(backupRoot)) Directory.Delete(backupRoot, true);
                File.Delete(Path.Combine(TestDb.DataDir, "image", "hand.png"));
            }
        }
    }
}
