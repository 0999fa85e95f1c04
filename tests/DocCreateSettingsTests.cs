/*
 * Opens DocCreate's settings dialogs as Form1 does, fills their private controls by reflection and
 * clicks OK. It then checks that the next reader of each setting sees the saved values: a new
 * DBRead and an already open Form1, the patient list, label printing through Form14, the HOSPITAL
 * table, and DiedAiSetDoc. Dialogs are either shown modelessly and driven directly, or opened
 * through a Form1 menu handler with OpenAndDrive, whose timer finds the modal form. The
 * constructor moves both setting files aside and Dispose restores them, and tests that use the
 * Firebird database call CreateDb first.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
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
    /// DocCreate の設定ダイアログを Form1 のメニューと同じように開いて（生成 → Load → 入力 → OK）、
    /// 保存したものが読む側（OrcaCon の接続と取り込み、患者一覧、ラベル印刷、自院情報、死相くんの起動）に届くかを見る。
    /// 設定ファイルは StartupPath に置かれるので、元の内容を退避して終わりに戻す。
    /// </summary>
    [Collection("db")]
    public class DocCreateSettingsTests : IDisposable
    {
        static readonly string SettingFile = Path.Combine(Application.StartupPath, "DocCreateSetting.xml");
        static readonly string DiedAiFile = Path.Combine(Application.StartupPath, "DiedAiSetting.xml");
        const string PgConn = "Host=127.0.0.1;Port=5432;Username=orca;Password=orca;Database=orca";
        /// <summary>
        /// A unique backup prefix in the temp folder for each test instance.
        /// </summary>
        readonly string keep = Path.Combine(Path.GetTempPath(), "doccreate_set_" + Guid.NewGuid().ToString("N"));

        public DocCreateSettingsTests()
        {
            // Both files are moved, so each test starts with neither file at its path.
            if (File.Exists(SettingFile)) File.Move(SettingFile, keep + ".xml");
            if (File.Exists(DiedAiFile)) File.Move(DiedAiFile, keep + ".diedai.xml");
        }

        public void Dispose()
        {
            // Pooled Firebird connections are cleared before the setting files are deleted and
            // restored.
            FbConnection.ClearAllPools();
            if (File.Exists(SettingFile)) File.Delete(SettingFile);
            if (File.Exists(DiedAiFile)) File.Delete(DiedAiFile);
            if (File.Exists(keep + ".xml")) File.Move(keep + ".xml", SettingFile);
            if (File.Exists(keep + ".diedai.xml")) File.Move(keep + ".diedai.xml", DiedAiFile);
        }

        // ---- ヘルパー ----
        static void CreateDb()
        {
            // Pools are cleared first so no connection from an earlier test is reused on the
            // recreated database. FBDBCreate.SetDBFormat then runs against it.
            FbConnection.ClearAllPools();
            TestDb.Create();
            new FBDBCreate().SetDBFormat();
        }
        static object Call(object o, string name, params object[] args)
        {
            // Picks the overload from the runtime types of args, public or not. Every argument
            // must be non-null, since a.GetType() is called on each one.
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                                                 args.Select(a => a.GetType()).ToArray(), null);
            return m.Invoke(o, args);
        }
        static T Ctl<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
        static void Click(Form f, string handler)
        {
            // Invokes a private handler synchronously, with the form as sender.
            f.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
        }
        static void PgExec(string sql)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(PgConn))
            {
                con.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con)) cmd.ExecuteNonQuery();
            }
        }
        /// <summary>open（メニューのハンドラ）が ShowDialog で開いたダイアログを、開いたところで act で操作する</summary>
        static void OpenAndDrive<T>(Action open, Action<T> act) where T : Form
        {
            Exception error = null;
            Timer t = new Timer();
            t.Interval = 50;
            // The dialog is closed here only when act throws. On success, act or the dialog's own
            // OK handler must close it, or open() never returns.
            t.Tick += delegate
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (f != null && f.Visible)
                {
                    t.Stop();
                    try { act(f); }
                    catch (Exception ex) { error = ex; f.Close(); }
                }
            };
            t.Start();
            // open() blocks in ShowDialog until the dialog closes. The timer's ticks run act
            // inside that modal loop.
            open();
            t.Stop();
            if (error != null) throw new Exception("ダイアログの操作で失敗", error);
        }

        [Fact]
        public void Form2_SavedConnection_ReachesNextOrcaConnectionAndImport()
        {
            CreateDb();
            // Deleting first clears any patient 9700001 left over before the two inserts. The
            // seeded patient has number S9700001.
            PgExec("DELETE FROM tbl_ptinf WHERE ptid = 9700001; DELETE FROM tbl_ptnum WHERE ptid = 9700001;" +
                   "INSERT INTO tbl_ptnum (ptid, ptnum) VALUES (9700001, 'S9700001');" +
                   "INSERT INTO tbl_ptinf (ptid, name, kananame, sex, birthday) VALUES (9700001, '設定 太郎', 'セッテイ タロウ', '1', '19600102')");
            try
            {
                // 届かないポートを保存すると、次の接続（DBRead の接続確認）は失敗する
                Form2 f = new Form2();
                // Show is used instead of ShowDialog so the test keeps control. Load runs on Show,
                // and the reopened form below shows the saved values.
                f.Show();
                Ctl<CheckBox>(f, "checkBox1").Checked = true;
                Ctl<TextBox>(f, "textBox1").Text = "127.0.0.1";
                // Nothing is expected to listen on this port, so the connection test fails.
                Ctl<TextBox>(f, "textBox4").Text = "5439";
                Click(f, "button3_Click");
                Assert.StartsWith("接続できません", Ctl<Label>(f, "label7").Text);
                Click(f, "button1_Click");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                // A DBRead built after the save is expected to fail, which shows that it uses the
                // saved port.
                Assert.False((bool)Call(new DBRead(), "CheckOrcaConnect"));
                // Form1 is created while the wrong port is saved and stays open. The import
                // through it below must still reach the corrected port.
                Form1 f1 = new Form1();

                // 開き直すと保存した値が出る。ポートを直して接続テスト、OK
                f = new Form2();
                f.Show();
                Assert.Equal("5439", Ctl<TextBox>(f, "textBox4").Text);
                Assert.True(Ctl<CheckBox>(f, "checkBox1").Checked);
                Ctl<TextBox>(f, "textBox4").Text = "5432";
                Click(f, "button3_Click");
                Assert.Equal("接続できました", Ctl<Label>(f, "label7").Text);
                Click(f, "button1_Click");

                // 次の接続と、開いたままの Form1 の次の取り込み（患者番号指定）は保存した接続先から読む
                Assert.True((bool)Call(new DBRead(), "CheckOrcaConnect"));
                // Imports patient S9700001 through the Form1 that was built before the port was
                // corrected.
                Call(f1, "GetPatientFromORCA", "S9700001");
                Assert.Equal("設定 太郎", Convert.ToString(TestDb.Scalar("SELECT NAME FROM PATIENT WHERE PTID = 'S9700001'")));
                f1.Dispose();
            }
            finally
            {
                // Runs even when an assertion fails, so the seeded PostgreSQL rows do not outlive
                // the test.
                PgExec("DELETE FROM tbl_ptinf WHERE ptid = 9700001; DELETE FROM tbl_ptnum WHERE ptid = 9700001");
            }
        }

        [Fact]
        public void Form66_ColumnOrderAndLook_ReachPatientList()
        {
            Form1 f1 = new Form1();

            // 患者一覧編集：氏名（列3）を先頭へ、年齢（列6）を隠す、太字、生年月日は短形式
            OpenAndDrive<Form66>(() => Click(f1, "患者一覧編集KToolStripMenuItem_Click"), f =>
            {
                CheckedListBox list = Ctl<CheckedListBox>(f, "checkedListBox1");
                Assert.Equal(new[] { "マーク", "患者番号", "氏名", "カナ氏名", "生年月日", "年齢", "性別", "最終来院日" }, list.Items.Cast<string>().ToArray());
                // 氏名 is at index 2, and each button3 click is expected to move it up one place.
                // Two clicks put it first, giving the order 3,1,2,4,5,6,7,8 checked below.
                list.SelectedIndex = 2;
                Click(f, "button3_Click");
                Click(f, "button3_Click");
                list.SetItemChecked(list.Items.IndexOf("年齢"), false);
                Ctl<CheckBox>(f, "checkBox4").Checked = true;
                Ctl<RadioButton>(f, "radioButton2").Checked = true;
                Click(f, "button1_Click");
            });

            // 呼び出し元は設定を読み直して（並びは表示位置1～8の列番号）、太字と生年月日の形式をすぐ反映する。
            // 並びは DisplayIndex で付けるが、Mono の DataGridView は DisplayIndex の代入で列を入れ替えられない
            // （同じ値の列と並べ直すだけ）ので、ここでは Form1 が読んだ値を見る
            MySetting read = Ctl<SetDoc>(f1, "sd").appSettings;
            // PatientListColNd holds the original column number for display position N: 氏名 (3)
            // first, followed by マーク (1) and 患者番号 (2).
            Assert.Equal(new[] { 3, 1, 2, 4, 5, 6, 7, 8 }, new[] { read.PatientListCol1d, read.PatientListCol2d, read.PatientListCol3d, read.PatientListCol4d,
                                                             read.PatientListCol5d, read.PatientListCol6d, read.PatientListCol7d, read.PatientListCol8d });
            Assert.True(Ctl<bool>(f1, "bBold"));
            Assert.Equal(1, Ctl<int>(f1, "iBirthType"));
            Assert.False(Ctl<DataGridView>(f1, "dataGridView1").Columns[6].Visible);
            f1.Dispose();

            // 次に開く一覧（Form1 の起動時）は列の表示もそのまま使う
            f1 = new Form1();
            DataGridView grid = Ctl<DataGridView>(f1, "dataGridView1");
            Assert.False(grid.Columns[6].Visible);
            Assert.True(grid.Columns[5].Visible);

            // 開き直した編集画面は保存した並びから始まる
            OpenAndDrive<Form66>(() => Click(f1, "患者一覧編集KToolStripMenuItem_Click"), f =>
            {
                CheckedListBox list = Ctl<CheckedListBox>(f, "checkedListBox1");
                Assert.Equal("氏名", list.Items[0]);
                Assert.False(list.GetItemChecked(list.Items.IndexOf("年齢")));
                // act closes the dialog itself, because OpenAndDrive closes it only when act
                // fails.
                f.Close();
            });
            f1.Dispose();
        }

        [Fact]
        public void Form58_LabelLayout_ReachesNextLabelPrint()
        {
            CreateDb();

            // 3列×8行、60×30mm、上余白10・左余白15・横の間隔5、次は2列目の1行目から
            Form58 f = new Form58();
            f.Show();
            Assert.Equal(2, Ctl<NumericUpDown>(f, "numericUpDown1").Value);   // 既定の行 ID=1（2×6）
            Ctl<CheckBox>(f, "checkBox1").Checked = true;
            Ctl<NumericUpDown>(f, "numericUpDown1").Value = 3;
            Ctl<NumericUpDown>(f, "numericUpDown2").Value = 8;
            Ctl<NumericUpDown>(f, "numericUpDown3").Value = 10;
            Ctl<NumericUpDown>(f, "numericUpDown4").Value = 15;
            Ctl<NumericUpDown>(f, "numericUpDown5").Value = 60;
            Ctl<NumericUpDown>(f, "numericUpDown6").Value = 30;
            Ctl<NumericUpDown>(f, "numericUpDown7").Value = 5;
            Ctl<NumericUpDown>(f, "numericUpDown8").Value = 0;
            Ctl<NumericUpDown>(f, "numericUpDown11").Value = 14;
            // numericUpDown12 and 13 hold the starting column 2 and row 1 from the comment above.
            Ctl<NumericUpDown>(f, "numericUpDown12").Value = 2;
            Ctl<NumericUpDown>(f, "numericUpDown13").Value = 1;
            Click(f, "button1_Click");
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.True(new SetDoc().appSettings.IsLabelPrint);

            // 患者ラベル発行（Form14 pDocType 3）。印刷はプレビューに取って絵を見る
            Form14 f14 = new Form14();
            f14.pPatientID = "L0001";
            f14.pPatientName = "山田 太郎";
            f14.pPatientKana = "ヤマダ タロウ";
            f14.pPatientBirth = "昭和25年4月1日";
            f14.pPatientAge = "74歳";
            f14.pPatientSex = "男";
            f14.pDocType = 3;
            // The preview controller renders pages to images instead of sending them to a printer.
            // Nothing drives f14, so ShowDialog is expected to print and return on its own.
            PreviewPrintController preview = new PreviewPrintController();
            Ctl<PrintDocument>(f14, "printDocument1").PrintController = preview;
            f14.ShowDialog();

            PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
            Assert.Single(pages);
            Bitmap page = (Bitmap)pages[0].Image;
            // 2列目の1行目：x = 15 + (60 + 5) = 80mm ～ 140mm、y = 10mm ～ 40mm に文字があり、1列目（15～75mm）にはない
            Assert.True(Ink(page, 80, 10, 60, 30) > 0, "2列目1行目のラベルに印字がない");
            Assert.Equal(0, Ink(page, 15, 10, 60, 30));
            // Row 2 of column 2 (y 40 to 70 mm) must be empty, because only one label is printed.
            Assert.Equal(0, Ink(page, 80, 40, 60, 30));

            // 次の印刷位置は同じ 3×8 の用紙の 3列目
            Assert.Equal(3, Convert.ToInt32(TestDb.Scalar("SELECT PRINT_COL FROM LABEL_PRINT WHERE COL = 3 AND \"ROW\" = 8")));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT PRINT_ROW FROM LABEL_PRINT WHERE COL = 3 AND \"ROW\" = 8")));
        }

        /// <summary>mm で指定した範囲の暗い点の数（プレビューの絵の mm は描いたときの解像度で点に直す）</summary>
        static int Ink(Bitmap b, float xmm, float ymm, float wmm, float hmm)
        {
            // Pixels per millimetre at the bitmap's resolution. At 100 dpi, k is about 3.94, so
            // the 80 mm edge lands on pixel (int)(80 × 3.937) = 314.
            float k;
            using (Graphics g = Graphics.FromImage(b)) k = g.DpiX / 25.4f;
            int n = 0;
            // Both loops stop at the image edge, so a range that runs partly off the page counts
            // only the part on it. A pixel with brightness below 0.5 counts as ink.
            for (int x = (int)(xmm * k); x < (int)((xmm + wmm) * k) && x < b.Width; x++)
                for (int y = (int)(ymm * k); y < (int)((ymm + hmm) * k) && y < b.Height; y++)
                    if (b.GetPixel(x, y).GetBrightness() < 0.5f) n++;
            return n;
        }

        [Fact]
        public void Form17_KeepsOneHospitalRow_InsertThenUpdate()
        {
            CreateDb();
            // The first save runs with no HOSPITAL row, and the second runs after editing the
            // reopened form. The count check expects the second save to update that row rather
            // than add another.
            Form17 f = new Form17();
            f.Show();
            Ctl<CheckBox>(f, "checkBox1").Checked = true;
            Ctl<TextBox>(f, "textBox2").Text = "試験クリニック";
            Ctl<TextBox>(f, "textBox7").Text = "03-1111-2222";
            Click(f, "button1_Click");

            f = new Form17();
            f.Show();
            Assert.Equal("試験クリニック", Ctl<TextBox>(f, "textBox2").Text);
            Ctl<TextBox>(f, "textBox2").Text = "試験医院";
            Click(f, "button1_Click");

            // Form14 が印字に読む行（SELECT * FROM HOSPITAL ORDER BY ID の先頭）と JiinJoho
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM HOSPITAL")));
            Assert.Equal("試験医院", Convert.ToString(TestDb.Scalar("SELECT FIRST 1 NAME FROM HOSPITAL ORDER BY ID")));
            Assert.Equal("03-1111-2222", Convert.ToString(TestDb.Scalar("SELECT FIRST 1 TEL FROM HOSPITAL ORDER BY ID")));
            // checkBox1 is expected to set JiinJoho in the setting file.
            Assert.True(new SetDoc().appSettings.JiinJoho);
        }

        [Fact]
        public void Form4_SavesItsGroup_KeepsWhatOthersSavedMeanwhile()
        {
            // Form4 is shown before another SetDoc saves SendID and w. Its own save must keep
            // those values, so it is expected to write only its own settings into the file as it
            // is at save time.
            Form4 f = new Form4();
            f.Show();
            // ダイアログを開いている間に Form1 が別の設定を保存する
            SetDoc other = new SetDoc();
            other.appSettings.SendID = 7;
            other.appSettings.w = 900;
            other.Save();

            Ctl<CheckBox>(f, "checkBox1").Checked = true;
            Ctl<NumericUpDown>(f, "numericUpDown1").Value = 4;
            Click(f, "button1_Click");

            SetDoc sd = new SetDoc();
            Assert.True(sd.appSettings.OutputTraceLog);
            Assert.Equal(4, sd.appSettings.shortrange);
            Assert.Equal(7, sd.appSettings.SendID);
            Assert.Equal(900, sd.appSettings.w);
        }

        [Fact]
        public void Form57_PickedProgram_IsWhatButton13ReadsNextTime()
        {
            // A uniquely named empty file gives the dialog an existing path to accept.
            string exe = Path.Combine(Path.GetTempPath(), "diedai_" + Guid.NewGuid().ToString("N") + ".exe");
            File.WriteAllText(exe, "");
            try
            {
                Form57 f = new Form57();
                f.Show();
                Ctl<TextBox>(f, "textBox1").Text = exe;
                Click(f, "button1_Click");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                f.Dispose();
                Assert.Equal(exe, f.psDiedAiFile);   // Form1 は Dispose の後に読む

                // button13 は DiedAiSetDoc の DiedAiExe を読み、あればそれを起動する（ダイアログは出ない）
                DiedAiSetDoc ad = new DiedAiSetDoc();
                // ReLoad is called before reading, so the check sees what Form57 saved to
                // DiedAiSetting.xml.
                ad.ReLoad();
                Assert.Equal(exe, ad.appSettings.DiedAiExe);
            }
            finally
            {
                File.Delete(exe);
            }
        }
    }
}
