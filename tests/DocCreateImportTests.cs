/*
 * Drives the DocCreate master and import dialogs end to end. Each test seeds the PostgreSQL source
 * tables, the Firebird test database or input files under a per-test work folder, then opens a
 * dialog through a Form1 menu handler. It sets the dialog's private controls and calls its private
 * click handlers by reflection, then checks the rows, files and settings the dialog left behind.
 * OpenFromMenu is the shared driver: a WinForms timer finds the modal dialog while the menu
 * handler is blocked in ShowDialog, runs the test's action on it and closes it. The constructor
 * moves the setting XML and kensa.dat aside, and Dispose deletes the PostgreSQL rows Form9's test
 * seeds and puts the saved files back.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DocCreate;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
using Xunit;

namespace Suite.Tests
{
    /// <summary>
    /// DocCreate のマスタ・取込ダイアログ（Form9, 10, 13, 21, 28, 37, 40, 44, 45）を Form1 のメニューから開き
    /// （ShowDialog で開いたところを操作して閉じる）、DB とファイルに届いたものを見る。
    /// 設定ファイル（exe の横）は退避して終わりに戻す。ORCA の代役に入れたマスタ行は終わりに消す。
    /// </summary>
    [Collection("db")]
    public class DocCreateImportTests : IDisposable
    {
        /// <summary>
        /// Used only by PgExec, to seed and clean the PostgreSQL master tables that Form9 imports
        /// from.
        /// </summary>
        const string PgConn = "Host=127.0.0.1;Port=5432;Username=orca;Password=orca;Database=orca";
        /// <summary>
        /// Sits beside the executable. The constructor moves it aside and Dispose restores it, so
        /// each test starts with no file at this path.
        /// </summary>
        static readonly string SettingFile = Path.Combine(Application.StartupPath, "DocCreateSetting.xml");
        /// <summary>
        /// Written by Form13. Its test compares this file byte for byte with the CSV it imported.
        /// </summary>
        static readonly string KensaDat = Path.Combine(Application.StartupPath, "kensa.dat");
        /// <summary>
        /// Every input file the tests write uses this encoding.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own unique
        /// backup names (.xml, .dat) and its own work folder under the temp directory.
        /// </summary>
        readonly string keep = Path.Combine(Path.GetTempPath(), "doccreate_imp_" + Guid.NewGuid().ToString("N"));
        readonly string work;

        public DocCreateImportTests()
        {
            // The file is moved rather than copied, so the path is empty while the test runs.
            if (File.Exists(SettingFile)) File.Move(SettingFile, keep + ".xml");
            if (File.Exists(KensaDat)) File.Move(KensaDat, keep + ".dat");
            work = keep + "_work";
            Directory.CreateDirectory(work);
            // Runs before every test, ahead of any seeding, so each test seeds the Firebird
            // database from the state TestDb.Create leaves.
            TestDb.Create();
        }

        public void Dispose()
        {
            // Removes what the Form9 test seeded in PostgreSQL. It deletes the two disease codes
            // and, through a one-character wildcard at each end of the pattern, every
            // nine-character code whose middle seven characters are 9999000, such as 199990001,
            // 699990001 and 799990001. It runs after every test and deletes nothing when the test
            // seeded nothing.
            PgExec("DELETE FROM tbl_byomei WHERE byomeicd IN ('9990001', 'ZZZ9901'); DELETE FROM tbl_tensu WHERE srycd LIKE '_9999000_'");
            // Clears pooled Firebird connections so none outlives the test.
            FbConnection.ClearAllPools();
            // The test's own files are deleted first and the backups are moved back afterwards, so
            // a path that had no file before the test ends with none.
            if (File.Exists(SettingFile)) File.Delete(SettingFile);
            if (File.Exists(KensaDat)) File.Delete(KensaDat);
            if (File.Exists(keep + ".xml")) File.Move(keep + ".xml", SettingFile);
            if (File.Exists(keep + ".dat")) File.Move(keep + ".dat", KensaDat);
            // The recursive delete also removes the inbox and taihi folders that tests create
            // under work.
            Directory.Delete(work, true);
        }

        // ---- ヘルパー ----
        static T Ctl<T>(object o, string name)
        {
            // Reads a private instance field, such as a designer-made control. If no field of that
            // name exists, GetField returns null and the call throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
        static void Click(object f, string handler)
        {
            // Calls the handler as a click would, with the form as sender and EventArgs.Empty. It
            // runs synchronously, and any exception from it arrives wrapped in
            // TargetInvocationException.
            f.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
        }
        static void PgExec(string sql)
        {
            // Each call opens its own connection, and several statements separated by semicolons
            // run in one command.
            using (NpgsqlConnection con = new NpgsqlConnection(PgConn))
            {
                con.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con)) cmd.ExecuteNonQuery();
            }
        }
        static string Str(string sql)
        {
            // Convert.ToString turns a null or DBNull scalar into an empty string, so a missing
            // row compares as "".
            return Convert.ToString(TestDb.Scalar(sql));
        }
        static void Setting(Action<MySetting> change)
        {
            // Applies the change to a new SetDoc's appSettings and saves it, so the value is in
            // the setting file before the dialog opens.
            SetDoc sd = new SetDoc();
            change(sd.appSettings);
            sd.Save();
        }

        /// <summary>
        /// Form1 のメニューのハンドラを呼び、ShowDialog で開いたダイアログを act で操作してから閉じる
        /// （act の中の失敗は閉じてから投げ直す）
        /// </summary>
        static void OpenFromMenu<T>(string menuHandler, Action<T> act) where T : Form
        {
            Exception err = null;
            // ShowDialog in the menu handler blocks this thread inside a modal message loop, so
            // the test cannot act after Click returns. Instead, a WinForms timer ticks inside that
            // loop every 50 ms.
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault();
                // Early ticks can arrive before the dialog exists or is visible. Those ticks
                // return and wait for the next one.
                if (f == null || !f.Visible) return;
                // The timer is stopped before act runs, so a later tick cannot run act a second
                // time while the dialog is still open.
                t.Stop();
                // A failure in act is stored and the dialog is closed anyway, so ShowDialog
                // returns and the exception can be rethrown on the test's side.
                try { act(f); }
                catch (Exception ex) { err = ex; }
                finally { f.Close(); }
            };
            t.Start();
            // Form1 is built only to host the menu handler and is never shown.
            Form1 f1 = new Form1();
            try
            {
                Click(f1, menuHandler);
            }
            finally
            {
                // The timer is stopped even when no dialog opened, for example when the handler
                // throws before ShowDialog.
                t.Stop();
                f1.Dispose();
            }
            // The failure from act is rethrown only after Form1 is disposed, with the original
            // exception as InnerException.
            if (err != null) throw new Exception("ダイアログの操作に失敗", err);
        }

        /// <summary>フォーマット編集（Form40/Form44）の項目に列番号・固定値を入れる</summary>
        static void SetItem(Form f, string item, int part, string idx, string alloc)
        {
            // dtItem holds one row per format item, with numbered AIDXn/ALLOCn column pairs. Part
            // n fills the nth piece of the item's value, either a column number (idx) or a fixed
            // text (alloc).
            DataTable dt = Ctl<DataTable>(f, "dtItem");
            // Single throws if the item name is missing or appears twice, so a change to the
            // dialog's item list fails here.
            DataRow row = dt.Rows.Cast<DataRow>().Single(r => (string)r["ITEM_NAME"] == item);
            row["AIDX" + part] = idx;
            row["ALLOC" + part] = alloc;
        }

        // ---- 日レセマスタ・マスタCSV ----

        [Fact]
        public void Form9_ImportsMastersFromOrca()
        {
            // ORCA の病名マスタ（病名と修飾語）と点数マスタ（診療行為・医薬品は有効期間が2つ・特定器材）
            PgExec("INSERT INTO tbl_byomei (byomeicd, byomei, icd10_1, icd10_2) VALUES ('9990001', 'テスト病', 'A001', 'B002'), ('ZZZ9901', 'テスト修飾', NULL, NULL);" +
                   "INSERT INTO tbl_tensu (srycd, yukoedymd, name, taniname) VALUES ('199990001', '99999999', 'テスト再診料', NULL)," +
                   " ('699990001', '20230331', 'テスト錠（旧）', '錠'), ('699990001', '99999999', 'テスト錠', '錠'), ('799990001', '99999999', 'テスト器材', '本')");
            // This row exists before the import, and the last check expects it to be gone, so
            // Form9 is expected to replace M_SINRYO rather than merge into it.
            TestDb.Exec("INSERT INTO M_SINRYO (CD, NAME) VALUES ('100000000', '前からある行')");
            Setting(s => { s.DBHost = "127.0.0.1"; });

            string title = null, msg = null;
            OpenFromMenu<Form9>("日レセマスタからの取り込みToolStripMenuItem_Click", f =>
            {
                title = f.Text;
                Click(f, "button1_Click");
                msg = Ctl<Label>(f, "label1").Text;
            });

            Assert.Equal("ORCAマスタ取り込み", title);
            // Code 699990001 has two validity periods in tbl_tensu, yet the count is 1 and the
            // name check below expects the later name. So one row per code, the one valid until
            // 99999999, is expected in M_IYAKUHIN.
            Assert.Contains("医薬品：1件", msg);
            Assert.Equal("テスト病|A001|B002", Str("SELECT NAME || '|' || ICD10_1 || '|' || ICD10_2 FROM M_BYOMEI WHERE CD = '9990001'"));
            // The test expects modifier code ZZZ9901 to be stored as 9901, without its first three
            // characters.
            Assert.Equal("テスト修飾", Str("SELECT NAME FROM M_SYUSYOKU WHERE CD = '9901'"));
            Assert.Equal("テスト錠|錠", Str("SELECT NAME || '|' || UNIT FROM M_IYAKUHIN WHERE CD = '699990001'"));
            Assert.Equal("テスト器材|本", Str("SELECT NAME || '|' || UNIT FROM M_KIZAI WHERE CD = '799990001'"));
            // 入れ替え：前の行は消え、診療行為マスタは ORCA の行だけ
            Assert.Equal("199990001", Str("SELECT LIST(CD) FROM M_SINRYO"));
        }

        [Fact]
        public void Form10_ImportsMasterCsv()
        {
            string byomei = Path.Combine(work, "byomei.csv");
            string iyaku = Path.Combine(work, "iyakuhin.csv");
            // The first row has an empty fourth field, and the second quotes a name that contains
            // a comma. The checks expect an empty ICD10_2 and the comma kept inside the name, so
            // quoted fields must be parsed rather than split on every comma.
            File.WriteAllText(byomei, "9990001,CSV病,A001,\r\n9990002,\"病名,カンマ入り\",B002,B003\r\n", Sjis);
            File.WriteAllText(iyaku, "699990001,CSV錠,錠\r\n", Sjis);

            string msg = null;
            OpenFromMenu<Form10>("マスタCSVからの取り込みToolStripMenuItem_Click", f =>
            {
                // textBox1 takes the disease file and textBox4 the drug file. The message counts
                // only these two kinds.
                Ctl<TextBox>(f, "textBox1").Text = byomei;
                Ctl<TextBox>(f, "textBox4").Text = iyaku;
                Click(f, "button6_Click");
                msg = Ctl<Label>(f, "label6").Text;
            });

            Assert.Equal("病名：2件　医薬品：1件　取り込みました", msg);
            Assert.Equal("CSV病|A001|", Str("SELECT NAME || '|' || ICD10_1 || '|' || ICD10_2 FROM M_BYOMEI WHERE CD = '9990001'"));
            Assert.Equal("病名,カンマ入り", Str("SELECT NAME FROM M_BYOMEI WHERE CD = '9990002'"));
            Assert.Equal("錠", Str("SELECT UNIT FROM M_IYAKUHIN WHERE CD = '699990001'"));
            // 次に選ぶフォルダとして覚える
            Assert.Equal(work, new SetDoc().appSettings.masterFolder);
        }

        [Fact]
        public void Form13_WritesKensaDat()
        {
            string csv = Path.Combine(work, "kensa.csv");
            // Two rows of four fields in full-width and ASCII text. The file is expected to be
            // copied without change.
            File.WriteAllText(csv, "ＨｂＡ１ｃ,0001,160010010,3D045000001920402\r\n血糖,0002,160019410,3D010000001926101\r\n", Sjis);

            string msg = null;
            OpenFromMenu<Form13>("検査マスタ取り込みToolStripMenuItem_Click", f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = csv;
                Click(f, "button2_Click");
                msg = Ctl<Label>(f, "label1").Text;
            });

            Assert.Equal("2件の検査マスタを取り込みました", msg);
            // kensa.dat is expected to be a byte-for-byte copy of the CSV, keeping its Shift_JIS
            // bytes.
            Assert.Equal(File.ReadAllBytes(csv), File.ReadAllBytes(KensaDat));
        }

        // ---- 検査取込フォーマット（Form40）→ 検査取込（Form21） ----

        /// <summary>Form40 で作るフォーマット：1行目は見出し、患者番号,検査日,依頼番号,コード,名称,結果,単位,下限,上限</summary>
        void MakeKensaFormat()
        {
            OpenFromMenu<Form40>("検査取込フォーマット編集EToolStripMenuItem_Click", f =>
            {
                // button1 starts a new format. Its title in textBox1 is what ImportKensa later
                // selects in Form21's combo box.
                Click(f, "button1_Click");
                Ctl<TextBox>(f, "textBox1").Text = "テストセンター";
                // Marks the first line of a file as a header. The Form21 test checks that ISHEADER
                // is 1 in KF_HEAD.
                Ctl<CheckBox>(f, "checkBox1").Checked = true;
                SetItem(f, "PTID", 1, "1", "");
                SetItem(f, "KENSAYMD", 1, "2", "");
                SetItem(f, "IRAI_NO", 1, "3", "");
                // NYUGAI_KBN has only a fixed text and no column number, so every imported row
                // gets 外来.
                SetItem(f, "NYUGAI_KBN", 1, "", "外来");
                SetItem(f, "CODE", 1, "4", "");
                SetItem(f, "NAME", 1, "5", "");
                SetItem(f, "KEKKA", 1, "6", "");
                SetItem(f, "UNIT", 1, "7", "");
                SetItem(f, "SEIJOCHI", 1, "8", "");   // 基準値＝下限 + "-" + 上限
                SetItem(f, "SEIJOCHI", 2, "", "-");
                SetItem(f, "SEIJOCHI", 3, "9", "");
                // SEIJOCHI1 and SEIJOCHI2 reuse columns 8 and 9 on their own. So the limits are
                // stored separately as well as joined, for example 70, 109 and 70-109.
                SetItem(f, "SEIJOCHI1", 1, "8", "");
                SetItem(f, "SEIJOCHI2", 1, "9", "");
                // button2 saves the format, and OpenFromMenu then closes the dialog.
                Click(f, "button2_Click");
            });
        }

        /// <summary>
        /// sinki and taihi are the selected indexes of comboBox2 and comboBox3. The tests pass
        /// sinki 0 to delete new files after import and 1 to keep them, and taihi 1 to move an
        /// overwritten file to taihiFolder.
        /// </summary>
        void ImportKensa(string folder, int sinki, int taihi, string taihiFolder, Action<ListBox> check)
        {
            OpenFromMenu<Form21>("検査取込ToolStripMenuItem1_Click", f =>
            {
                ComboBox cb = Ctl<ComboBox>(f, "comboBox1");
                // IndexOf returns -1 when no format with this title was saved, which leaves no
                // format selected.
                cb.SelectedIndex = cb.Items.IndexOf("テストセンター");
                Ctl<TextBox>(f, "textBox1").Text = folder;
                Ctl<TextBox>(f, "textBox2").Text = taihiFolder;
                Ctl<ComboBox>(f, "comboBox2").SelectedIndex = sinki;
                Ctl<ComboBox>(f, "comboBox3").SelectedIndex = taihi;
                Click(f, "button3_Click");
                // check runs while the dialog is still open, because OpenFromMenu closes it only
                // after act returns.
                check(Ctl<ListBox>(f, "listBox1"));
            });
        }

        [Fact]
        public void Form21_ImportsLabFile_ThroughFormatMadeInForm40()
        {
            MakeKensaFormat();
            Assert.Equal("1", Str("SELECT ISHEADER FROM KF_HEAD WHERE TITLE = 'テストセンター'"));

            string inbox = Path.Combine(work, "in");
            Directory.CreateDirectory(inbox);
            string lab = Path.Combine(inbox, "lab1.csv");
            // The file has a header line, three data rows and one row with no patient number. The
            // header is skipped and the last row is expected to be dropped. That gives 3 rows in
            // two inspections: 00012/A1 with two items and 00013/B1 with one. Dates appear as both
            // 20240105 and 2024/01/06, and the quoted "1,120" is expected to keep its comma.
            File.WriteAllText(lab,
                "患者番号,検査日,依頼番号,コード,名称,結果,単位,下限,上限\r\n" +
                "00012,20240105,A1,0001,ＨｂＡ１ｃ,6.1,%,4.6,6.2\r\n" +
                "00012,20240105,A1,0002,血糖,\"1,120\",mg/dL,70,109\r\n" +
                "00013,2024/01/06,B1,0001,ＨｂＡ１ｃ,5.5,%,4.6,6.2\r\n" +
                ",20240106,B2,0001,患者番号なし,5.0,%,,\r\n", Sjis);

            string line = null;
            // sinki 0 makes Form21 delete the file after import, which is checked below.
            ImportKensa(inbox, 0, 3, "", lb => line = Convert.ToString(lb.Items[0]));

            Assert.Equal("lab1.csv：3件", line);
            Assert.Equal(2, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM INSPECTION")));
            Assert.Equal("外来", Str("SELECT NYUGAI_KBN FROM INSPECTION WHERE PTID = '00012' AND KENSAYMD = '2024-01-05' AND IRAI_NO = 'A1'"));
            Assert.Equal("2024-01-06", Convert.ToDateTime(TestDb.Scalar("SELECT KENSAYMD FROM INSPECTION WHERE PTID = '00013'")).ToString("yyyy-MM-dd"));
            Assert.Equal("血糖|1,120|mg/dL|70-109|70|109",
                Str("SELECT NAME || '|' || KEKKA || '|' || UNIT || '|' || SEIJOCHI || '|' || SEIJOCHI1 || '|' || SEIJOCHI2 FROM INSPECTION_SUB WHERE PTID = '00012' AND CODE = '0002'"));
            // 新規ファイルは「取込後に削除する」
            Assert.False(File.Exists(lab));
            // The FORMAT_ID of the new format is expected to equal the KensaKind value read from
            // the setting file afterwards.
            Assert.Equal(sd().KensaKind, Convert.ToInt32(TestDb.Scalar("SELECT FORMAT_ID FROM KF_HEAD WHERE TITLE = 'テストセンター'")));
        }

        /// <summary>
        /// Builds a fresh SetDoc on each call, so it reads whatever was saved last.
        /// </summary>
        static MySetting sd() { return new SetDoc().appSettings; }

        [Fact]
        public void Form21_SameLabAgain_ReplacesResultsAndMovesFileToTaihi()
        {
            MakeKensaFormat();
            string inbox = Path.Combine(work, "in");
            string taihi = Path.Combine(work, "taihi");
            Directory.CreateDirectory(inbox);
            string head = "患者番号,検査日,依頼番号,コード,名称,結果,単位,下限,上限\r\n";
            File.WriteAllText(Path.Combine(inbox, "a.csv"), head +
                "00012,20240105,A1,0001,ＨｂＡ１ｃ,6.1,%,4.6,6.2\r\n00012,20240105,A1,0002,血糖,120,mg/dL,70,109\r\n", Sjis);
            // 新規ファイルは「残す」
            ImportKensa(inbox, 1, 1, taihi, lb => { });
            Assert.True(File.Exists(Path.Combine(inbox, "a.csv")));

            // 同じ検査の訂正版：項目が1つになり結果が変わる → 入れ替え、上書きファイルは待避フォルダへ移動
            File.WriteAllText(Path.Combine(inbox, "a.csv"), head + "00012,20240105,A1,0001,ＨｂＡ１ｃ,6.4,%,4.6,6.2\r\n", Sjis);
            string line = null;
            ImportKensa(inbox, 1, 1, taihi, lb => line = Convert.ToString(lb.Items[0]));

            Assert.Equal("a.csv：1件（上書き）", line);
            Assert.Equal("0001:6.4", Str("SELECT LIST(CODE || ':' || KEKKA) FROM INSPECTION_SUB"));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM INSPECTION")));
            Assert.False(File.Exists(Path.Combine(inbox, "a.csv")));
            Assert.True(File.Exists(Path.Combine(taihi, "a.csv")));
        }

        // ---- 頭書き取込フォーマット（Form44）→ 頭書き取込（Form45） ----

        [Fact]
        public void Form45_ImportsHeaderFile_ThroughAfFormat()
        {
            // The header format is built as in Form40 but without the header check box, so
            // ISHEADER is 0 and the first line of the file is read as data.
            OpenFromMenu<Form44>("頭書き取込フォーマット編集CToolStripMenuItem_Click", f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = "受付CSV";
                SetItem(f, "PTID", 1, "1", "");
                SetItem(f, "NAME", 1, "2", "");     // 氏名＝姓 + 全角空白 + 名
                SetItem(f, "NAME", 2, "", "　");
                SetItem(f, "NAME", 3, "3", "");
                SetItem(f, "NAME_KANA", 1, "4", "");
                SetItem(f, "BIRTH", 1, "5", "");
                SetItem(f, "SEX", 1, "6", "");
                SetItem(f, "HOME_ADRS1", 1, "7", "");
                Click(f, "button2_Click");
            });
            Assert.Equal("0", Str("SELECT ISHEADER FROM AF_HEAD WHERE TITLE = '受付CSV'"));

            // 登録済みの患者（ORCA から取り込んだ人）は読んだ項目だけ更新される
            TestDb.Exec("INSERT INTO PATIENT VALUES ('00021', '旧姓 花子', 'キュウセイ ハナコ', '1970-01-01', 2, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP)");
            string inbox = Path.Combine(work, "atama");
            string taihi = Path.Combine(work, "atama_taihi");
            Directory.CreateDirectory(inbox);
            // Birth dates appear as 1970/01/01 and 19551231. 00022 is expected to be 1955-12-31,
            // so both forms must be read.
            File.WriteAllText(Path.Combine(inbox, "uketsuke.csv"),
                "00021,新姓,花子,シンセイ ハナコ,1970/01/01,女,東京都文京区\r\n" +
                "00022,頭書,太郎,アタマガキ タロウ,19551231,1,大阪府大阪市\r\n", Sjis);

            string line = null;
            OpenFromMenu<Form45>("頭書き取込HToolStripMenuItem_Click", f =>
            {
                ComboBox cb = Ctl<ComboBox>(f, "comboBox1");
                cb.SelectedIndex = cb.Items.IndexOf("受付CSV");
                Ctl<TextBox>(f, "textBox1").Text = inbox;
                Ctl<TextBox>(f, "textBox2").Text = taihi;
                // Index 1 moves the processed file to textBox2's folder, as the last checks
                // expect.
                Ctl<ComboBox>(f, "comboBox3").SelectedIndex = 1;
                Click(f, "button3_Click");
                line = Convert.ToString(Ctl<ListBox>(f, "listBox1").Items[0]);
            });

            Assert.Equal("uketsuke.csv：2人", line);
            Assert.Equal("新姓　花子|シンセイ ハナコ|2", Str("SELECT NAME || '|' || NAME_KANA || '|' || SEX FROM PATIENT WHERE PTID = '00021'"));
            Assert.Equal("頭書　太郎|1|1955-12-31", Str("SELECT NAME || '|' || SEX || '|' || BIRTH FROM PATIENT WHERE PTID = '00022'"));
            // HOME_ADRS1 comes back as a byte array and is decoded as UTF-8, so it is expected to
            // be stored in UTF-8 even though the file was Shift_JIS.
            Assert.Equal("大阪府大阪市", Encoding.UTF8.GetString((byte[])TestDb.Scalar("SELECT HOME_ADRS1 FROM PATIENT_SUB WHERE PTID = '00022'")));
            // CREATED is expected to be filled for the newly inserted patient 00022.
            Assert.NotNull(TestDb.Scalar("SELECT CREATED FROM PATIENT WHERE PTID = '00022'"));
            // 取り込んだファイルは待避フォルダへ移動
            Assert.False(File.Exists(Path.Combine(inbox, "uketsuke.csv")));
            Assert.True(File.Exists(Path.Combine(taihi, "uketsuke.csv")));
        }

        // ---- レセプトデータ取込（Form37） ----

        [Fact]
        public void Form37_ImportsReceiptActs_NamedFromMasters()
        {
            TestDb.Exec("INSERT INTO M_SINRYO (CD, NAME) VALUES ('112007410', '再診料')");
            TestDb.Exec("INSERT INTO M_IYAKUHIN (CD, NAME, UNIT) VALUES ('620000001', 'テスト錠', '錠')");
            // Builds 31 day fields with 1 on days 5 and 19 and empty elsewhere, so each act line
            // is counted on two dates.
            string days = string.Join(",", Enumerable.Range(1, 31).Select(d => d == 5 || d == 19 ? "1" : ""));
            // Empty comment fields that sit between each act's counts and its day fields.
            string comments = ",,,,,";
            string uke = Path.Combine(work, "rece");
            Directory.CreateDirectory(uke);
            File.WriteAllText(Path.Combine(uke, "RECEIPTC.UKE"),
                "IR,1,13,1,1234567,,テスト医院,202401,00,0312345678\r\n" +
                "RE,1,1112,202401,患者　一,1,19500401,,,,,,,00012,,,,,,,,\r\n" +
                "SY,8833421,20240105,1,,,01,\r\n" +
                "SI,12,1,112007410,,73,2," + comments + "," + days + "\r\n" +
                "IY,21,1,620000001,3,,14," + comments + "," + days + "\r\n" +
                "RE,2,1111,202401,患者　二,2,19600101,,,,,,,00013,,,,,,,,\r\n" +
                "SI,90,1,190000001,,1500,1," + comments + "," + days + "\r\n", Sjis);

            string line = null;
            OpenFromMenu<Form37>("レセプトデータ取込RToolStripMenuItem_Click", f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = uke;
                Ctl<ComboBox>(f, "comboBox2").SelectedIndex = 1;   // 残す
                Click(f, "button3_Click");
                line = Convert.ToString(Ctl<ListBox>(f, "listBox1").Items[0]);
            });

            // 外来（種別の末尾が偶数）の1人だけ、算定日（5日と19日）ごとに1行
            Assert.Equal("RECEIPTC.UKE：4件", line);
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM EXAMINATION WHERE PTID = '00013'")));
            DataTable dt = new DataTable();
            using (FbConnection conn = new FbConnection(TestDb.ConnectionString))
            {
                // NAME comes back as a byte array and is decoded as UTF-8 below. Rows are ordered
                // by date and then RENNUM, so rows 0 and 1 are the 5th (再診料 then テスト錠) and rows 2
                // and 3 are the 19th.
                new FbDataAdapter("SELECT SRYYMD, NYUGAIKBN, KBN, SRYCD, NAME, SURYO, KAISU, UNIT, ZAITEN FROM EXAMINATION WHERE PTID = '00012' ORDER BY SRYYMD, RENNUM", conn).Fill(dt);
            }
            Assert.Equal(4, dt.Rows.Count);
            DataRow r = dt.Rows[1];
            Assert.Equal(new DateTime(2024, 1, 5), Convert.ToDateTime(r["SRYYMD"]));
            // SURYO 3 comes from the IY record, KAISU 1 from the day field, and UNIT from the
            // M_IYAKUHIN row seeded above, because the IY record has no unit.
            Assert.Equal("2|21|620000001|3|1|錠", string.Join("|", r["NYUGAIKBN"], r["KBN"], r["SRYCD"], r["SURYO"], r["KAISU"], r["UNIT"]));
            Assert.Equal("テスト錠", Encoding.UTF8.GetString((byte[])r["NAME"]));
            // The name of 112007410 comes from M_SINRYO, and ZAITEN 73 from the points field of
            // the SI record.
            Assert.Equal("再診料|73", Encoding.UTF8.GetString((byte[])dt.Rows[0]["NAME"]) + "|" + dt.Rows[0]["ZAITEN"]);
            Assert.Equal(new DateTime(2024, 1, 19), Convert.ToDateTime(dt.Rows[3]["SRYYMD"]));
            // comboBox2 index 1 leaves the UKE file in place.
            Assert.True(File.Exists(Path.Combine(uke, "RECEIPTC.UKE")));
        }

        // ---- CSV出力テンプレート（Form28） ----

        [Fact]
        public void Form28_SavesTemplateFromRegisteredLabItems()
        {
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('00012', '2024-01-05', 'A1', '0001', 'ＨｂＡ１ｃ', '6.1')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('00012', '2024-01-05', 'A1', '0002', '血糖', '120')");
            // An existing template has ID 5 and VIEW_ORDER 1. The new one is expected as ID 6 and
            // VIEW_ORDER 2, one above the current values.
            TestDb.Exec("INSERT INTO VS_HEAD (ID, TITLE, VIEW_ORDER) VALUES (5, '既存', 1)");

            OpenFromMenu<Form28>("cSV出力テンプレートTToolStripMenuItem_Click", f =>
            {
                // button1 starts a new template. The first two entries of listBox2 are selected
                // and added with button5, and button2 saves; both seeded lab codes are expected in
                // VS_SUB.
                Click(f, "button1_Click");
                Ctl<TextBox>(f, "textBox1").Text = "糖尿病";
                ListBox items = Ctl<ListBox>(f, "listBox2");
                items.SetSelected(0, true);
                items.SetSelected(1, true);
                Click(f, "button5_Click");
                Click(f, "button2_Click");
            });

            Assert.Equal("6|糖尿病|2", Str("SELECT ID || '|' || TITLE || '|' || VIEW_ORDER FROM VS_HEAD WHERE TITLE = '糖尿病'"));
            // The subquery orders by CODE, so the joined list is compared in code order.
            Assert.Equal("0001:ＨｂＡ１ｃ,0002:血糖", Str("SELECT LIST(CODE || ':' || NAME) FROM (SELECT CODE, NAME FROM VS_SUB WHERE ID = 6 ORDER BY CODE)"));
        }
    }
}
