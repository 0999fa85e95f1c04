/*
 * Drives the DORLENIA menu dialogs without ShowDialog. Each test builds a form, invokes its Load
 * and button handlers by reflection, and edits its private controls directly. It then checks
 * either the xml and dat files written next to the test binaries or the message files produced by
 * FormMain's export. Settings and master files share one folder with the program, so the
 * constructor moves any existing copies into a per-test temp folder, and Dispose deletes what the
 * test wrote and moves the copies back. Export tests seed the database, save base settings and
 * only then open FormMain. After a dialog's OK, they repeat the reload the menu caller would do
 * before exporting again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DORLENIA;
using Xunit;

namespace Suite.Tests
{
    /// <summary>
    /// DORLENIA のメニューから開くダイアログ（出力先フォルダ設定・傷病名／検査／薬剤マスタ・対象患者リスト）を
    /// メニューの処理と同じ順に動かす（生成 → 表示時の Load → コントロールに入力 → ボタンのハンドラ）。
    /// ShowDialog は使わない。設定ファイル DORLENIA.xml と *.dat は StartupPath（tests/bin）に置かれるので、
    /// 元の内容を退避して終わりに戻す。
    /// </summary>
    [Collection("db")]
    public class DorleniaDialogTests : IDisposable
    {
        static readonly string Dir = Application.StartupPath;
        /// <summary>
        /// Every file a test may create or overwrite in Dir. The constructor and Dispose both walk
        /// this list, so a file written by a test but not listed here would stay behind for later
        /// tests.
        /// </summary>
        static readonly string[] Files = { "DORLENIA.xml", "byomei.dat", "kensa.dat", "yakuzai.dat" };
        static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// Unique per instance, and xUnit builds a new instance for each test, so each test gets
        /// its own kept copies, CSV inputs and export folder.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "dorlenia_dlg_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Lives inside work, so Dispose removes it together with the kept copies.
        /// </summary>
        readonly string outDir;

        public DorleniaDialogTests()
        {
            Directory.CreateDirectory(work);
            outDir = Path.Combine(work, "out");
            foreach (string f in Files)
            {
                string p = Path.Combine(Dir, f);
                // Moving instead of copying leaves Dir without the file, so each test starts from
                // the program's behaviour when no settings or masters exist.
                if (File.Exists(p)) File.Move(p, Path.Combine(work, f + ".keep"));
            }
        }

        public void Dispose()
        {
            // Drops the pooled Firebird connections that the forms opened, before the next test in
            // the db collection uses the database.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            foreach (string f in Files)
            {
                string p = Path.Combine(Dir, f);
                // The test's own file is deleted first so File.Move can restore the kept copy
                // without a name clash. A file with no kept copy is simply removed.
                if (File.Exists(p)) File.Delete(p);
                string keep = Path.Combine(work, f + ".keep");
                if (File.Exists(keep)) File.Move(keep, p);
            }
            // The recursive delete also removes the CSV inputs and the export folder.
            Directory.Delete(work, true);
        }

        // ---- ヘルパー ----
        static object Call(object o, string name, params object[] args)
        {
            // Looks up a public or non-public instance method by exact name. A misspelled name
            // yields null, and Invoke on it then throws NullReferenceException.
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(o, args);
        }
        static T Ctl<T>(object o, string name)
        {
            // Designer controls and form state are private instance fields, so only non-public
            // fields of the runtime type are searched.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
        static void Set(object o, string name, object value)
        {
            // Same field lookup as Ctl, but writes the value.
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }
        static void Click(Form f, string handler)
        {
            // Passes the form as sender with EventArgs.Empty, the same arguments WinForms gives
            // Load and Click handlers.
            Call(f, handler, f, EventArgs.Empty);
        }

        /// <summary>患者 2 人（123 は同意済み、456 は未同意）と 123 の病名 1 件</summary>
        static void InsertPatients()
        {
            TestDb.Create();
            // Both patients are outpatients and differ only in CONCENT. Patient 123 also gets one
            // disease row with empty flags, which the PPR export tests rely on.
            TestDb.Exec("INSERT INTO PATIENT (PTID, NAME, NAME_KANA, BIRTH, SEX, UPDATED) VALUES ('123', '山田 太郎', 'ヤマダ タロウ', '1950-04-01', 1, CURRENT_TIMESTAMP)");
            TestDb.Exec("INSERT INTO PATIENT (PTID, NAME, NAME_KANA, BIRTH, SEX, UPDATED) VALUES ('456', '鈴木 花子', 'スズキ ハナコ', '1960-05-02', 2, CURRENT_TIMESTAMP)");
            TestDb.Exec("INSERT INTO PATIENT_SUB (PTID) VALUES ('123')");
            TestDb.Exec("INSERT INTO PATIENT_SUB (PTID) VALUES ('456')");
            TestDb.Exec("INSERT INTO PATIENT_SUB2 (PTID, CONCENT, NYUGAI_KBN) VALUES ('123', '同意する', '外来')");
            TestDb.Exec("INSERT INTO PATIENT_SUB2 (PTID, CONCENT, NYUGAI_KBN) VALUES ('456', '同意しない', '外来')");
            TestDb.Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG, TENKIKBN) VALUES ('123', '2024-04-01', 1, '胃炎', '', '', '')");
        }

        /// <summary>出力先・文字コードだけを決めた設定（ダイアログを通さない前提条件）</summary>
        void SaveBaseSettings()
        {
            // Only the output folder and the utf8-with-BOM encoding are set. Every other setting
            // keeps the SetDoc defaults.
            SetDoc sd = new SetDoc();
            sd.appSettings.OutFolder = outDir;
            sd.appSettings.Encode = "utf8";
            sd.appSettings.BOM = 1;
            sd.Save();
            // Export files are written into this folder.
            Directory.CreateDirectory(outDir);
        }

        /// <summary>Program と同じく FormMain を作って表示する（Load でマスタの表と患者一覧が作られる）</summary>
        static FormMain Open()
        {
            FormMain fm = new FormMain();
            // Show returns at once, unlike ShowDialog, and raises Load on the way. DoEvents then
            // handles the window messages queued by showing the form.
            fm.Show();
            Application.DoEvents();
            return fm;
        }

        /// <summary>手動出力（button14_Click）の患者 1 人分と同じ：患者を読み OutDataFile を呼ぶ</summary>
        static void ExportPatient(FormMain fm, string ptid)
        {
            // Uses the form's own DbAccess, so the patient is read through the same connection
            // settings FormMain uses.
            DbAccess db = Ctl<DbAccess>(fm, "dbAccess");
            PatientData pd = db.GetPatient(ptid);
            // OutDataFile works on the patient held in these two fields, so both are set before it
            // is called.
            Set(fm, "CurrentPatientID", pd.PatientID);
            Set(fm, "CurPatientData", pd);
            Call(fm, "OutDataFile");
        }

        string[] OutFiles(string pattern)
        {
            // Searches subfolders too. A missing folder gives an empty array, so assertions report
            // a count instead of the helper throwing.
            return Directory.Exists(outDir) ? Directory.GetFiles(outDir, pattern, SearchOption.AllDirectories) : new string[0];
        }

        static void WriteCsv(string path, params string[] lines)
        {
            // Written in Shift_JIS, the same encoding the tests use when reading the dat files
            // back.
            File.WriteAllLines(path, lines, Sjis);
        }

        // ---- 出力先フォルダ設定 ----

        [Fact]
        public void FormSetting_OK_SavesPaddingAndTheNextExportUsesIt()
        {
            InsertPatients();
            SaveBaseSettings();
            FormMain fm = Open();
            try
            {
                ExportPatient(fm, "123");
                // With the base settings, the file name starts with the unpadded ID 123.
                Assert.NotEmpty(OutFiles("123_-_ADT-00_*"));

                // メニュー「出力先フォルダ設定」：ダイアログで患者IDを10桁に0埋め、OK
                FormSetting fs = new FormSetting();
                // Load fills the controls from the saved settings, which is why textBox1 already
                // shows outDir.
                Click(fs, "FormSetting_Load");
                Assert.Equal(outDir, Ctl<TextBox>(fs, "textBox1").Text);
                Ctl<CheckBox>(fs, "checkBox6").Checked = true;
                // Width 10 with pad text "0" turns 123 into 0000000123.
                Ctl<NumericUpDown>(fs, "numericUpDown1").Value = 10;
                Ctl<TextBox>(fs, "textBox4").Text = "0";
                Ctl<ComboBox>(fs, "comboBox3").SelectedIndex = 0;
                Click(fs, "buttonOK_Click");
                Assert.Equal(DialogResult.OK, fs.DialogResult);
                fs.Dispose();
                // 呼出し元は OK のとき設定を読み直す
                Ctl<SetDoc>(fm, "setdoc").ReLoad();

                ExportPatient(fm, "123");
                // This pattern cannot match the first export, whose name starts with 123_, so
                // Single counts only the new file.
                string[] padded = OutFiles("0000000123_-_ADT-00_*");
                Assert.Single(padded);
                // The padded ID must also appear inside the patient ID field, not only in the file
                // name.
                Assert.Contains("|0000000123^^^^PI|", File.ReadAllText(padded[0]));
            }
            finally { fm.Dispose(); }
        }

        [Fact]
        public void FormSetting_ShowsAndKeepsEverySetting_ClockTimesWithoutLeadingZero()
        {
            // No OutFolder is set, and neither the database nor FormMain is needed here.
            SetDoc sd = new SetDoc();
            sd.appSettings.Encode = "sjis";
            sd.appSettings.Kaigyo = "crlf";
            sd.appSettings.FTPHost = "127.0.0.1";
            sd.appSettings.FTPPort = "2121";
            sd.appSettings.isFTP = 1;
            sd.appSettings.isPassiv = 0;
            sd.appSettings.LastGetDate = "2024-04-01";
            sd.Save();

            FormSetting fs = new FormSetting();
            Click(fs, "FormSetting_Load");
            // Load maps stored codes to display values: sjis becomes Shift_JIS, crlf becomes
            // CR+LF, isFTP 1 checks checkBox9 and isPassiv 0 leaves checkBox11 clear.
            Assert.Equal("Shift_JIS", Ctl<ComboBox>(fs, "comboBox1").Text);
            Assert.Equal("CR+LF", Ctl<ComboBox>(fs, "comboBox2").Text);
            Assert.True(Ctl<CheckBox>(fs, "checkBox9").Checked);
            Assert.False(Ctl<CheckBox>(fs, "checkBox11").Checked);
            Ctl<RadioButton>(fs, "radioButton2").Checked = true;
            Ctl<TextBox>(fs, "textBox11").Text = "09";
            Ctl<TextBox>(fs, "textBox12").Text = "05";
            // An empty second hour must be saved as empty, not as 0.
            Ctl<TextBox>(fs, "textBox13").Text = "";
            Click(fs, "buttonOK_Click");
            fs.Dispose();

            // Reloading the same SetDoc shows what buttonOK_Click wrote to DORLENIA.xml.
            sd.ReLoad();
            // 自動出力は DateTime.Now.ToString("H:m") と文字列で比べるので前0なしで保存する
            Assert.Equal(1, sd.appSettings.AutoMode);
            Assert.Equal("9:5", sd.appSettings.UpHour1 + ":" + sd.appSettings.UpMin1);
            Assert.Equal("", sd.appSettings.UpHour2);
            // 画面で触らなかった設定はそのまま
            Assert.Equal("sjis", sd.appSettings.Encode);
            Assert.Equal("crlf", sd.appSettings.Kaigyo);
            Assert.Equal("2121", sd.appSettings.FTPPort);
            Assert.Equal(1, sd.appSettings.isFTP);
            Assert.Equal(0, sd.appSettings.isPassiv);
            Assert.Equal("2024-04-01", sd.appSettings.LastGetDate);
        }

        // ---- 傷病名マスタ ----

        [Fact]
        public void FormSyobyo_ImportCsv_GivesTheDiseaseCodeInTheNextPPR()
        {
            InsertPatients();
            SaveBaseSettings();
            FormMain fm = Open();
            try
            {
                ExportPatient(fm, "123");
                // Before the import the master has no code for 胃炎, so the code position before ^胃炎
                // is empty.
                string[] before = OutFiles("*_PPR-01_*");
                Assert.Single(before);
                Assert.Contains("ZPR||^胃炎^MDCDX2", File.ReadAllText(before[0]));
                // Deleted so that the later Single sees only the file from the post-import export.
                File.Delete(before[0]);

                // メニュー「傷病名マスタ」：見出し付きCSV（コード,名称,ICD10 の順）を列を指定して新規作成で取込み、OK
                string csv = Path.Combine(work, "byomei.csv");
                // A heading line plus one row in code, name, ICD10 order, which differs from the
                // dat order of name, code, ICD10.
                WriteCsv(csv, "コード,傷病名,ICD10", "8830052,胃炎,K297");
                FormSyobyo f = new FormSyobyo();
                Click(f, "FormSyobyo_Load");
                Ctl<TextBox>(f, "textBox1").Text = csv;
                // These are 1-based column numbers: 2 is the name, 1 the code and 3 the ICD10. The
                // exported 8830052^胃炎 confirms the mapping.
                Ctl<NumericUpDown>(f, "numericUpDown1").Value = 2;
                Ctl<NumericUpDown>(f, "numericUpDown2").Value = 1;
                Ctl<NumericUpDown>(f, "numericUpDown3").Value = 3;
                Ctl<CheckBox>(f, "checkBox4").Checked = true;
                Click(f, "button2_Click");
                // One row, not two, shows the heading line was not imported.
                Assert.Equal(1, Ctl<ListView>(f, "listView1").Items.Count);
                Click(f, "buttonOK_Click");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                f.Dispose();
                // 呼出し元は OK のとき病名の表を読み直す
                Call(fm, "CreateByomeiHash");

                ExportPatient(fm, "123");
                string[] after = OutFiles("*_PPR-01_*");
                Assert.Single(after);
                string text = File.ReadAllText(after[0]);
                Assert.Contains("ZPR||8830052^胃炎^MDCDX2", text);
                // The code must reach the PRB segment as well as ZPR.
                Assert.Contains("8830052^胃炎^MDCDX2", text.Split('\r', '\n').First(l => l.StartsWith("PRB|")));
            }
            finally { fm.Dispose(); }
        }

        /// <summary>上書きで変わった ICD10／コードは元の行から離れ、それを持つ新しい行が入る</summary>
        [Fact]
        public void FormSyobyo_Merge_KeepsExistingRowsAndOverwritesTheSameCode()
        {
            // Lines in the dat file hold name, code and ICD10, in that order.
            File.WriteAllLines(Path.Combine(Dir, "byomei.dat"), new[] { "胃炎,8830052,K297", "高血圧症,8833421,I10" }, Sjis);
            string csv = Path.Combine(work, "add.csv");
            WriteCsv(csv, "急性胃炎,8830052,K291", "糖尿病,2500013,E14", "胃潰瘍,5319009,K297");

            FormSyobyo f = new FormSyobyo();
            Click(f, "FormSyobyo_Load");
            Assert.Equal(2, Ctl<ListView>(f, "listView1").Items.Count);
            Ctl<TextBox>(f, "textBox1").Text = csv;
            Ctl<RadioButton>(f, "radioButton2").Checked = true;
            Ctl<CheckBox>(f, "checkBox5").Checked = true;
            // First pass: code 8830052 matches, so that row is replaced in place by 急性胃炎 with
            // K291. The other rows are appended in CSV order, including 胃潰瘍, whose K297 the old 胃炎
            // row held before.
            Click(f, "button2_Click");
            Assert.Equal(new[] { "急性胃炎,8830052,K291", "高血圧症,8833421,I10", "糖尿病,2500013,E14", "胃潰瘍,5319009,K297" },
                         File.ReadAllLines(Path.Combine(Dir, "byomei.dat"), Sjis));

            // ICD10 が同じなら上書き：I10 の行のコードが変わり、元のコードの新しい行が入る
            WriteCsv(csv, "高血圧症,8833422,I10", "本態性高血圧症,8833421,I109");
            // Second pass uses checkBox6 instead of checkBox5. The I10 row keeps its place but
            // takes code 8833422, and 本態性高血圧症 is appended carrying 8833421.
            Ctl<CheckBox>(f, "checkBox5").Checked = false;
            Ctl<CheckBox>(f, "checkBox6").Checked = true;
            Click(f, "button2_Click");
            f.Dispose();
            Assert.Equal(new[] { "急性胃炎,8830052,K291", "高血圧症,8833422,I10", "糖尿病,2500013,E14", "胃潰瘍,5319009,K297", "本態性高血圧症,8833421,I109" },
                         File.ReadAllLines(Path.Combine(Dir, "byomei.dat"), Sjis));
        }

        /// <summary>カルテ文書の CSV 行：タイトルやコメントの " は二重にされ、読み直しても同じ列になる</summary>
        [Fact]
        public void DocumentData_CsvLine_KeepsAQuoteInTheTitle()
        {
            DocumentData d = new DocumentData();
            d.ID = "1";
            d.TITLE = "診断書\"再発行\"";
            d.COMMENT1 = "経過観察";
            // TextFieldParser reads quoted fields by default and collapses doubled quotes. The
            // parsed title equals TITLE only if outCsvData quoted the field and doubled its inner
            // quotes.
            using (Microsoft.VisualBasic.FileIO.TextFieldParser p = new Microsoft.VisualBasic.FileIO.TextFieldParser(new StringReader(d.outCsvData())))
            {
                p.SetDelimiters(",");
                string[] fields = p.ReadFields();
                // The line must stay at 15 columns with the title at index 5 and COMMENT1 at index
                // 6. An undoubled quote would break the column split.
                Assert.Equal(15, fields.Length);
                Assert.Equal(d.TITLE, fields[5]);
                Assert.Equal("経過観察", fields[6]);
            }
        }

        // ---- 検査マスタ・薬剤マスタ ----

        [Fact]
        public void FormKensa_ImportCsv_WritesKensaDatAndShowsTheRows()
        {
            string csv = Path.Combine(work, "kensa.csv");
            // Column order is name, inspection code, receipt code, JLAC10. No column controls are
            // touched, so the dialog's initial column settings are used.
            WriteCsv(csv, "AST,K001,160019410,3B035000002327201");
            FormKensa f = new FormKensa();
            Click(f, "FormKensa_Load");
            Ctl<TextBox>(f, "textBox1").Text = csv;
            Click(f, "button2_Click");
            ListView lv = Ctl<ListView>(f, "listView1");
            Assert.Equal(1, lv.Items.Count);
            // The fourth column of the list holds the JLAC10 code.
            Assert.Equal("3B035000002327201", lv.Items[0].SubItems[3].Text);
            Click(f, "buttonOK_Click");
            Assert.Equal(DialogResult.OK, f.DialogResult);
            f.Dispose();
            // After OK, kensa.dat holds exactly the imported row.
            Assert.Equal(new[] { "AST,K001,160019410,3B035000002327201" }, File.ReadAllLines(Path.Combine(Dir, "kensa.dat"), Sjis));
        }

        /// <summary>検査コードが同じなら上書き：JLAC10 が変わった行から元の JLAC10 が離れ、それを持つ新しい行が入る</summary>
        [Fact]
        public void FormKensa_MergeByCode_FreesTheOldJlac10ForANewRow()
        {
            File.WriteAllLines(Path.Combine(Dir, "kensa.dat"), new[] { "AST,K001,160019410,3B035000002327201" }, Sjis);
            string csv = Path.Combine(work, "kensa.csv");
            WriteCsv(csv, "AST,K001,160019410,3B035000002327202", "ALT,K002,160019510,3B035000002327201");
            FormKensa f = new FormKensa();
            Click(f, "FormKensa_Load");
            Ctl<TextBox>(f, "textBox1").Text = csv;
            Ctl<RadioButton>(f, "radioButton2").Checked = true;
            Ctl<CheckBox>(f, "checkBox5").Checked = true;
            // AST, matched by code K001, gets the JLAC10 ending 202, and ALT is appended with the
            // one ending 201. The file is read without clicking OK, so button2_Click itself writes
            // kensa.dat.
            Click(f, "button2_Click");
            f.Dispose();
            Assert.Equal(new[] { "AST,K001,160019410,3B035000002327202", "ALT,K002,160019510,3B035000002327201" },
                         File.ReadAllLines(Path.Combine(Dir, "kensa.dat"), Sjis));
        }

        /// <summary>
        /// 検査マスタの取込み（名称,検査コード,レセプトコード,JLAC10）のあと、検査オーダー・結果の SPM に JLAC10 の材料コード
        /// （10～12 桁目）、OBX に JLAC10 コードが出る
        /// </summary>
        [Fact]
        public void FormKensa_ImportCsv_GivesTheJlac10SpecimenInTheNextLabExport()
        {
            InsertPatients();
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // Request 1-42 dated today, with one AST result whose code K001 matches the master
            // row.
            TestDb.Exec("INSERT INTO INSPECTION (PTID, KENSAYMD, IRAI_NO, NYUGAI_KBN) VALUES ('123', '" + today + "', '1-42', '外来')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA, UNIT, HL, SEIJOCHI, SEIJOCHI1, SEIJOCHI2) VALUES ('123', '" + today + "', '1-42', 'K001', 'AST', '25', 'U/L', '', '10-40', '10', '40')");
            SaveBaseSettings();
            string csv = Path.Combine(work, "kensa.csv");
            WriteCsv(csv, "AST,K001,160019410,3B035000002327201");
            // The import happens before Open because FormMain's Load builds the master tables it
            // exports with.
            FormKensa f = new FormKensa();
            Click(f, "FormKensa_Load");
            Ctl<TextBox>(f, "textBox1").Text = csv;
            Click(f, "button2_Click");
            Click(f, "buttonOK_Click");
            f.Dispose();
            FormMain fm = Open();
            try
            {
                ExportPatient(fm, "123");
                string[] order = OutFiles("*_OML-01_*");
                string[] result = OutFiles("*_OML-11_*");
                Assert.Single(order);
                Assert.Single(result);
                string[] lines = File.ReadAllText(result[0]).Split('\r', '\n');
                // Characters 10 to 12 of 3B035000002327201 are 023. The request number 1-42 is
                // expected as 42_1 in this line.
                Assert.StartsWith("SPM|1|42_1||023^^JC10|", lines.First(l => l.StartsWith("SPM|")));
                // The expected name is full-width ＡＳＴ, although the master and result rows hold
                // AST.
                Assert.Contains("|3B035000002327201^ＡＳＴ^JC10|", lines.First(l => l.StartsWith("OBX|")));
                // The order file's SPM carries the same specimen code.
                Assert.Contains("||023^^JC10|", File.ReadAllText(order[0]).Split('\r', '\n').First(l => l.StartsWith("SPM|")));
            }
            finally { fm.Dispose(); }
        }

        [Fact]
        public void FormYakuzai_ImportCsv_GivesTheHotCodeToTheDrugMaster()
        {
            string csv = Path.Combine(work, "yakuzai.csv");
            WriteCsv(csv, "610406079,ロキソニン錠６０ｍｇ,1149019F1560,1035403010101");
            FormYakuzai f = new FormYakuzai();
            Click(f, "FormYakuzai_Load");
            Ctl<TextBox>(f, "textBox1").Text = csv;
            Ctl<NumericUpDown>(f, "numericUpDown1").Value = 2;
            Ctl<NumericUpDown>(f, "numericUpDown2").Value = 1;
            // Column 2 is the name, 1 the code and 4 the HOT code. Column 3 is not imported.
            Ctl<NumericUpDown>(f, "numericUpDown3").Value = 4;
            Click(f, "button2_Click");
            Click(f, "buttonOK_Click");
            f.Dispose();

            // 呼出し元は OK のとき ym.CreateYakuzaiList() で読み直す
            YakuzaiMaster ym = new YakuzaiMaster();
            ym.CreateYakuzaiList();
            Assert.Equal("1035403010101", ym.getHOTCode("610406079"));
        }

        /// <summary>カンマを含む名称は読み直しても1項目のまま。読めない行のあるファイルは取り込まず、yakuzai.dat はそのまま</summary>
        [Fact]
        public void FormYakuzai_ImportCsv_KeepsACommaInTheName_AndRefusesAFileWithABrokenLine()
        {
            string csv = Path.Combine(work, "yakuzai.csv");
            // The quoted name contains a comma and must stay one field.
            WriteCsv(csv, "610406079,\"ロキソニン錠,６０ｍｇ\",1035403010101");
            FormYakuzai f = new FormYakuzai();
            Click(f, "FormYakuzai_Load");
            Ctl<TextBox>(f, "textBox1").Text = csv;
            Ctl<NumericUpDown>(f, "numericUpDown1").Value = 2;
            Ctl<NumericUpDown>(f, "numericUpDown2").Value = 1;
            Ctl<NumericUpDown>(f, "numericUpDown3").Value = 3;
            Click(f, "button2_Click");
            // Snapshot used to prove that the failed import below leaves the file untouched.
            string saved = File.ReadAllText(Path.Combine(Dir, "yakuzai.dat"), Sjis);

            // The first line is valid, but the second has text after the closing quote of a quoted
            // field, making the whole file unreadable.
            WriteCsv(csv, "620000001,アスピリン,1111111111111", "620000002,\"バファ\"リン,2222222222222");
            // The returned list holds the texts of the message boxes shown during the click, each
            // answered OK.
            List<string> messages = DocCreateTests.AnswerMessageBoxes(DialogResult.OK, () => Click(f, "button2_Click"));
            f.Dispose();

            Assert.Contains("取込に失敗しました", Assert.Single(messages));
            // Nothing from the failed file is written, not even its valid first line, and the
            // earlier row still resolves.
            Assert.Equal(saved, File.ReadAllText(Path.Combine(Dir, "yakuzai.dat"), Sjis));
            YakuzaiMaster ym = new YakuzaiMaster();
            ym.CreateYakuzaiList();
            Assert.Equal("ロキソニン錠,６０ｍｇ", ym.getName("610406079"));
            Assert.Equal("1035403010101", ym.getHOTCode("610406079"));
        }

        // ---- 対象患者リスト ----

        [Fact]
        public void FormPatient_ListsOnlyConsentedPatients()
        {
            InsertPatients();
            FormPatient f = new FormPatient();
            Click(f, "FormPatient_Load");
            ListView lv = Ctl<ListView>(f, "listView1");
            // Only 123, whose CONCENT is 同意する, is listed. Patient 456 with 同意しない is left out.
            Assert.Equal(new[] { "123" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.Equal("山田 太郎", lv.Items[0].SubItems[1].Text);
            f.Dispose();
        }
    }
}
