/*
 * Drives the DocCreate document, label and clinical-information screens against a database rebuilt
 * by TestDb.Create before each test, using each form as the main screen would: construct it, set
 * its public members, Show it so Load runs, fill its controls and then invoke its handlers by
 * reflection. Reflection helpers reach private designer fields and handlers by name, because the
 * tests need the forms' own code paths and not raised events. Printed output is checked by taking
 * a snapshot of the cups-pdf folder before printing and then polling for a new PDF whose pdftotext
 * output contains the patient ID. Settings written through SetDoc go to the application's real
 * settings file, so the constructor moves it aside and Dispose puts it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DocCreate;
using Xunit;

namespace Suite.Tests
{
    /// <summary>
    /// DocCreate の文書作成（Form49 → Form14、Form49 → Form12 → Form14）、患者ラベル（Form14 pDocType 3）、
    /// 診療情報（Form3）を Form1 と同じ順に動かす（生成 → メンバー設定 → Show で Load → コントロールに入力 → ハンドラ）。
    /// 印刷は既定のプリンター（CUPS の cups-pdf "PDF"）へ出て ~/PDF に PDF ができるので、その文字を pdftotext で読む。
    /// 設定ファイル DocCreateSetting.xml は StartupPath に置かれるので、元の内容を退避して終わりに戻す。
    /// </summary>
    [Collection("db")]
    public class DocCreateDocumentTests : IDisposable
    {
        /// <summary>
        /// The settings file lives next to the executable, so settings saved by a test overwrite
        /// the file the application itself uses.
        /// </summary>
        static readonly string SettingFile = Path.Combine(Application.StartupPath, "DocCreateSetting.xml");
        /// <summary>
        /// Folder in the user's home where the cups-pdf printer writes its output; PrintedText
        /// scans it for new files.
        /// </summary>
        static readonly string PdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        /// <summary>
        /// A unique temp path for each test instance, so a settings file kept by one test cannot
        /// collide with another's.
        /// </summary>
        readonly string keep = Path.Combine(Path.GetTempPath(), "doccreate_doc_" + Guid.NewGuid().ToString("N") + ".xml");
        /// <summary>
        /// Each PDF that PrintedText matched is recorded so Dispose can delete it; PDFs written
        /// into fileDir go with that folder instead.
        /// </summary>
        readonly List<string> pdfs = new List<string>();
        //文書の PDF・XML の格納先（PDF設定）
        readonly string fileDir = Path.Combine(Path.GetTempPath(), "doccreate_files_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit makes a new instance for every test, so this setup runs before each one.
        /// </summary>
        public DocCreateDocumentTests()
        {
            // Moving the file instead of copying it means each test starts with no settings file.
            if (File.Exists(SettingFile)) File.Move(SettingFile, keep);
            TestDb.Create();
            // Program.dr is static state that the forms read; it is replaced after the database is
            // rebuilt and closed again in Dispose.
            Program.dr = new DBRead();
            // Both selections are cleared, so nothing another test set carries over.
            Program.sSendSelHosp = "";
            Program.sSendSelKa = "";
        }

        public void Dispose()
        {
            // 詳細データの読込スレッドと接続プールの接続を閉じる（次のテストが DB を作り直せるように）
            Program.dr.Close();
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            // The order matters: the file written during the test is deleted first, because
            // File.Move onto an existing file throws.
            if (File.Exists(SettingFile)) File.Delete(SettingFile);
            if (File.Exists(keep)) File.Move(keep, SettingFile);
            // Only PDFs matched by PrintedText are removed; unmatched files in the cups-pdf folder
            // stay.
            foreach (string p in pdfs) if (File.Exists(p)) File.Delete(p);
            if (Directory.Exists(fileDir)) Directory.Delete(fileDir, true);
        }

        // ---- ヘルパー ----
        static object Call(object o, string name, params object[] args)
        {
            // Instance methods are found by name on the runtime type, public or not; an unknown
            // name leaves m null, so Invoke throws and the test fails.
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(o, args);
        }
        static T Ctl<T>(object o, string name)
        {
            // Reads a designer-generated control field by name; the cast throws if the field holds
            // another control type.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
        static void Click(Form f, string handler)
        {
            // Calls the handler directly with the form as sender, so only that handler runs and no
            // control event is raised.
            Call(f, handler, f, EventArgs.Empty);
        }
        static void WaitFor(Func<bool> cond)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Gives up after 15 seconds without failing; callers assert the condition afterwards,
            // so a timeout shows up as a failed assertion.
            while (!cond() && sw.ElapsedMilliseconds < 15000)
            {
                // Pumping messages lets work that the forms post back to the UI thread, such as
                // filling lists, run while the test waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        static string[] PdfFiles()
        {
            // An empty array when the folder is missing keeps Except in PrintedText working before
            // cups-pdf has created the folder.
            return Directory.Exists(PdfDir) ? Directory.GetFiles(PdfDir, "*.pdf") : new string[0];
        }

        static string PdfText(string pdf)
        {
            // The "-" argument sends the extracted text to standard output instead of a file, and
            // UTF-8 decoding keeps the Japanese text intact.
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 });
            // Output is read to the end before WaitForExit, so a long text cannot fill the pipe
            // and leave both processes waiting.
            string s = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return s;
        }

        /// <summary>印刷の後に cups-pdf が書いた新しい PDF（marker を含むもの）の文字（pdftotext）</summary>
        string PrintedText(string[] before, string marker)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // cups-pdf writes the file some time after the job is queued, so this polls every 300
            // ms for up to 30 seconds.
            while (sw.ElapsedMilliseconds < 30000)
            {
                System.Threading.Thread.Sleep(300);
                // Only files missing from the earlier snapshot are checked; a file still being
                // written may lack the marker and is read again on the next pass.
                foreach (string pdf in PdfFiles().Except(before))
                {
                    string s = PdfText(pdf);
                    // The marker picks out this test's PDF from any other new file in the folder.
                    if (s.Contains(marker))
                    {
                        pdfs.Add(pdf);
                        return s;
                    }
                }
            }
            // Reached only on timeout; Assert.True(false) throws, so the return below only
            // satisfies the compiler.
            Assert.True(false, "cups-pdf の PDF ができない");
            return "";
        }

        /// <summary>Form1 が一覧の選択行から渡すのと同じ患者の項目</summary>
        static Form14 NewForm14(string ptid)
        {
            // Fixed patient values shared by every document test; pLoginUserID 1 is what the saved
            // CREATERID is checked against.
            Form14 f = new Form14();
            f.pPatientID = ptid;
            f.pPatientName = "山田 太郎";
            f.pPatientKana = "ヤマダ タロウ";
            f.pPatientBirth = "昭和25年4月1日";
            f.pPatientAge = "74歳";
            f.pPatientSex = "男";
            f.pLoginUser = "admin";
            f.pLoginUserID = 1;
            f.pLoginUserName = "医師 一郎";
            return f;
        }

        /// <summary>
        /// One document goes through its whole life: it is created through Form49 and Form14,
        /// checked in DOCUMENT, reopened through Form12, saved again and then printed.
        /// </summary>
        [Fact]
        public void ReferralLetter_NewSavedReopenedAndPrinted()
        {
            // 新規：Form49 で種別・タイトル・発行日を選ぶ
            Form49 f49 = new Form49();
            f49.pPatientID = "D601";
            f49.Show();
            Assert.False(Ctl<Button>(f49, "button2").Enabled);                 // 既存文書なし
            Assert.Equal("診療情報提供書", Ctl<ComboBox>(f49, "comboBox1").Text); // 設定 SyokaijoTitle
            Ctl<ComboBox>(f49, "comboBox1").Text = "紹介状（循環器）";
            Ctl<TextBox>(f49, "textBox1").Text = "高血圧精査のお願い";
            Ctl<DateTimePicker>(f49, "dateTimePicker1").Value = new DateTime(2024, 5, 10);
            // button1 chooses a new document: iMode becomes 0, and the title typed into the combo
            // box is stored as a type-0 entry in DOCUMENT_TITLE.
            Click(f49, "button1_Click");
            Assert.Equal(0, f49.iMode);
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM DOCUMENT_TITLE WHERE \"TYPE\" = 0 AND TITLE = '紹介状（循環器）'")));

            Form14 f = NewForm14("D601");
            // Form14 gets exactly the values Form49 collected, as the main screen would pass them.
            f.PrintingDate = f49.PrintingDate;
            f.pDocTitle = f49.DocTitle;
            f.pDocSubTitle = f49.DocSubTitle;
            f.pDocType = f49.iDocType;
            f.bAddXML = f49.bCreateXml;
            f.Show();
            Ctl<TextBox>(f, "textBox3").Text = "本態性高血圧症";
            Ctl<TextBox>(f, "textBox4").Text = "二次性高血圧の精査をお願いします。";
            Click(f, "button2_Click");
            f.Close();

            // DORLENIA と同じく COMMENT は UTF-8 のバイト列
            using (var conn = new FirebirdSql.Data.FirebirdClient.FbConnection(TestDb.ConnectionString))
            {
                conn.Open();
                var da = new FirebirdSql.Data.FirebirdClient.FbDataAdapter("SELECT * FROM DOCUMENT WHERE PTID = 'D601'", conn);
                DataTable dt = new DataTable();
                da.Fill(dt);
                Assert.Single(dt.Rows);
                Assert.Equal("本態性高血圧症", Encoding.UTF8.GetString((byte[])dt.Rows[0]["COMMENT1"]));
                Assert.Equal(0, Convert.ToInt32(dt.Rows[0]["DOCTYPE"]));
                Assert.Equal("紹介状（循環器）", dt.Rows[0]["TITLE"]);
                Assert.Equal("高血圧精査のお願い", dt.Rows[0]["SUB_TITLE"]);
                Assert.Equal(new DateTime(2024, 5, 10), dt.Rows[0]["DOCYMD"]);
                // CREATERID comes from the pLoginUserID set in NewForm14.
                Assert.Equal(1, Convert.ToInt32(dt.Rows[0]["CREATERID"]));
            }

            // 既存：Form49 → Form12 で選ぶ → Form14 で開く
            f49 = new Form49();
            f49.pPatientID = "D601";
            f49.Show();
            // The document saved above now enables the button that opens an existing one.
            Assert.True(Ctl<Button>(f49, "button2").Enabled);
            Click(f49, "button2_Click");
            Assert.Equal(1, f49.iMode);

            Form12 f12 = new Form12();
            f12.pPatientID = "D601";
            f12.Show();
            DataGridView dgv = Ctl<DataGridView>(f12, "dataGridView1");
            Assert.Equal(1, dgv.Rows.Count);
            dgv.Rows[0].Selected = true;
            Click(f12, "button1_Click");
            // button1 confirms the selected row; a positive iSelID identifies the saved document,
            // and Form14 loads that document instead of starting a new one.
            Assert.True(f12.iSelID > 0);

            f = NewForm14("D601");
            f.iSelID = f12.iSelID;
            f.sDocPtID = f12.sSelPTID;
            f.pDocType = f12.iDocType;
            f.bAddXML = f49.bCreateXml;
            f.Show();
            // Loading by iSelID fills the controls from the stored record, including the title in
            // textBox1.
            Assert.Equal("紹介状（循環器）", Ctl<TextBox>(f, "textBox1").Text);
            Assert.Equal("本態性高血圧症", Ctl<TextBox>(f, "textBox3").Text);
            Assert.Equal("二次性高血圧の精査をお願いします。", Ctl<TextBox>(f, "textBox4").Text);
            Ctl<TextBox>(f, "textBox9").Text = "よろしくお願いいたします。";
            Click(f, "button2_Click");
            // Saving a reopened document updates its row, so the count stays at one.
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM DOCUMENT WHERE PTID = 'D601'")));

            // 印刷：既定のプリンター（cups-pdf）
            string[] before = PdfFiles();
            Click(f, "button3_Click");
            f.Close();
            // D601 is the marker, so the printed letter must contain the patient ID.
            string text = PrintedText(before, "D601");
            Assert.Contains("紹介状（循環器）", text);
            Assert.Contains("本態性高血圧症", text);
            Assert.Contains("山田 太郎", text);
            Assert.Contains("よろしくお願いいたします。", text);
        }

        /// <summary>保存：紹介状の格納先フォルダ（PdfFolder より優先）に印刷と同じ文字の PDF、DOC_PATH にそのパス、XML 作成なら XMLFolder に同じ名前の XML</summary>
        [Fact]
        public void Save_WritesPdfIntoTheKindsFolder_AndXmlWhenAsked()
        {
            string pdfDir = Directory.CreateDirectory(Path.Combine(fileDir, "syokai")).FullName;
            string xmlDir = Directory.CreateDirectory(Path.Combine(fileDir, "xml")).FullName;
            SetDoc sd = new SetDoc();
            // PdfFolder points at a folder that is never created, so finding the single PDF in the
            // referral folder shows the kind-specific folder took priority.
            sd.appSettings.PdfFolder = Path.Combine(fileDir, "none");
            sd.appSettings.SyokaijoFolder = pdfDir;
            sd.appSettings.XMLFolder = xmlDir;
            // The settings are written to the file before Form14 is created, so its Show reads
            // them.
            sd.Save();

            Form14 f = NewForm14("D607");
            f.bAddXML = true;
            f.Show();
            Ctl<TextBox>(f, "textBox3").Text = "本態性高血圧症";
            Click(f, "button2_Click");
            f.Close();

            string pdf = Assert.Single(Directory.GetFiles(pdfDir, "*.pdf"));
            // DOC_PATH must hold the same full path that GetFiles returns for the absolute folder.
            Assert.Equal(pdf, TestDb.Scalar("SELECT DOC_PATH FROM DOCUMENT WHERE PTID = 'D607'"));
            string text = PdfText(pdf);
            Assert.Contains("診療情報提供書", text);
            Assert.Contains("山田 太郎", text);
            Assert.Contains("【傷病名】", text);
            Assert.Contains("本態性高血圧症", text);
            XmlDocument x = new XmlDocument();
            // The XML is found through the PDF's base name with .xml, so both files must share
            // that name.
            x.Load(Path.Combine(xmlDir, Path.GetFileNameWithoutExtension(pdf) + ".xml"));
            Assert.Equal("紹介状", x.SelectSingleNode("/Document/Kind").InnerText);
            Assert.Equal("本態性高血圧症", x.SelectSingleNode("/Document/Item[Heading='傷病名']/Text").InnerText);
        }

        /// <summary>署名アプリ：診断書（種類のフォルダなし → PdfFolder）で PDFApli を PDFSinParam と PDF で、XMLApli を XMLParam と XML で起動する</summary>
        [Fact]
        public void Save_StartsSigningProgramsWithParameterAndFile()
        {
            Directory.CreateDirectory(fileDir);
            string log = Path.Combine(fileDir, "args.txt");
            string apli = Path.Combine(fileDir, "sign.sh");
            // The script appends all its arguments as one line per run, so the log records each
            // program start separately.
            File.WriteAllText(apli, "#!/bin/sh\necho \"$@\" >> '" + log + "'\n");
            // Waiting for chmod ensures the script is executable before the form tries to start
            // it.
            Process.Start("chmod", "+x \"" + apli + "\"").WaitForExit();
            SetDoc sd = new SetDoc();
            sd.appSettings.PdfFolder = fileDir;
            sd.appSettings.PDFFlg = true;
            sd.appSettings.PDFApli = apli;
            sd.appSettings.PDFSinParam = "診断書";
            sd.appSettings.XMLFlg = true;
            sd.appSettings.XMLApli = apli;
            sd.appSettings.XMLParam = "XML";
            sd.appSettings.XMLFolder = fileDir;
            sd.Save();

            Form14 f = NewForm14("D608");
            // Type 1 has no folder of its own here, so output goes to PdfFolder, which also holds
            // the script and log; only *.pdf is matched for that reason.
            f.pDocType = 1;
            f.bAddXML = true;
            f.Show();
            Click(f, "button2_Click");
            f.Close();

            string pdf = Assert.Single(Directory.GetFiles(fileDir, "*.pdf"));
            // The signing programs are started without being awaited, so the test polls until both
            // log lines exist.
            WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
            string[] args = File.ReadAllLines(log);
            // Each line is the parameter, a space and the file: the PDF with PDFSinParam and the
            // same-named XML with XMLParam.
            Assert.Contains("診断書 " + pdf, args);
            Assert.Contains("XML " + Path.ChangeExtension(pdf, ".xml"), args);
        }

        [Fact]
        public void Form49_ClosedWithoutChoice_OpensNothing()
        {
            // ×やキャンセルで閉じたとき Form1 は iMode 0/1 のときだけ次を開く
            Form49 f49 = new Form49();
            f49.pPatientID = "D602";
            f49.Show();
            f49.Close();
            // Closing without a choice leaves iMode at -1, which matches neither 0 nor 1.
            Assert.Equal(-1, f49.iMode);

            Form12 f12 = new Form12();
            f12.pPatientID = "D602";
            f12.Show();
            Click(f12, "button2_Click");
            // button2 cancels and leaves iSelID at 0.
            Assert.Equal(0, f12.iSelID);
        }

        [Fact]
        public void PatientLabel_PrintsOneLabel_WritesNoDocument_AndMovesToNextPosition()
        {
            string[] before = PdfFiles();
            Form14 f = NewForm14("D603");
            f.pDocType = 3;
            // ShowDialog returns only after the form closes, so this test relies on label mode
            // printing and closing by itself.
            f.ShowDialog();

            string text = PrintedText(before, "D603");
            Assert.Contains("山田 太郎", text);
            Assert.Contains("ヤマダ タロウ", text);
            // Printing a label writes no row to DOCUMENT.
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM DOCUMENT")));
            // 既定の設定は 2列×6行：1枚目は (1,1)、次は (2,1)
            Assert.Equal(2, Convert.ToInt32(TestDb.Scalar("SELECT PRINT_COL FROM LABEL_PRINT WHERE COL = 2 AND \"ROW\" = 6")));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT PRINT_ROW FROM LABEL_PRINT WHERE COL = 2 AND \"ROW\" = 6")));
        }

        [Fact]
        public void PatientLabel_LastPositionOnSheet_WrapsToFirst()
        {
            // Presets the next position to (2,6), the last cell of a 2×6 sheet.
            TestDb.Exec("INSERT INTO LABEL_PRINT (COL, \"ROW\", PRINT_COL, PRINT_ROW) VALUES (2, 6, 2, 6)");
            string[] before = PdfFiles();
            Form14 f = NewForm14("D604");
            f.pDocType = 3;
            f.ShowDialog();
            PrintedText(before, "D604");

            // After the last cell the position wraps back to column 1, row 1.
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT PRINT_COL FROM LABEL_PRINT WHERE COL = 2 AND \"ROW\" = 6")));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT PRINT_ROW FROM LABEL_PRINT WHERE COL = 2 AND \"ROW\" = 6")));
        }

        [Fact]
        public void Form3_ShowsDiseasesFilteredByOutcome_AndAddsVital()
        {
            // One ongoing disease and one whose outcome is 治癒, so the outcome filter can be seen
            // removing exactly one row.
            TestDb.Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG, TENKIKBN) VALUES ('D605', '2024-01-10', 1, '高血圧症', '', '1', '')");
            TestDb.Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG, TENKIKBN, TENKIYMD) VALUES ('D605', '2024-02-01', 2, '急性気管支炎', '', '', '治癒', '2024-02-20')");

            Form3 f = new Form3();
            f.pPatientID = "D605";
            f.Show();
            ListView lv = Ctl<ListView>(f, "listView1");
            // The list fills from a background load, so WaitFor pumps messages until both rows
            // appear.
            WaitFor(() => lv.Items.Count == 2);
            Assert.Equal(2, lv.Items.Count);
            Assert.Equal("高血圧症", lv.Items[0].SubItems[3].Text);

            // 転帰「治癒」を外すと治癒の病名は出ない（設定 ByomeiFlg2 に保存）
            Ctl<CheckBox>(f, "checkBox7").Checked = false;
            // Unchecking refilters the list at once, without a separate reload.
            Assert.Single(lv.Items);
            Assert.Equal("高血圧症", lv.Items[0].SubItems[3].Text);
            // A new SetDoc reads the settings file, so this shows the choice was saved and not
            // only held in memory.
            Assert.False(new SetDoc().appSettings.ByomeiFlg2);
            Ctl<CheckBox>(f, "checkBox7").Checked = true;
            Assert.Equal(2, lv.Items.Count);

            // バイタル追加：入力画面に身長・体重を入れて OK
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                Form v = Application.OpenForms["FormVital"];
                if (v == null) return;
                // Stopping the timer before filling in the form means the input is entered and
                // confirmed only once.
                t.Stop();
                v.Controls["HEIGHT"].Text = "170";
                v.Controls["WEIGHT"].Text = "65";
                ((Button)v.Controls["btnOK"]).PerformClick();
            };
            t.Start();
            Click(f, "button12_Click");
            t.Dispose();

            Assert.Equal("170", TestDb.Scalar("SELECT HEIGHT FROM VITAL WHERE PTID = 'D605'"));
            ListView vital = Ctl<ListView>(f, "listView2");
            Assert.Single(vital.Items);
            // BMI is weight divided by height squared: 65 / (1.70 × 1.70) = 65 / 2.89 ≈ 22.49,
            // shown as 22.5.
            Assert.Equal("22.5", vital.Items[0].SubItems[4].Text);   // BMI
            f.Close();
        }

        /// <summary>病名一覧の見出しクリック：No は数で並べ（文字なら 1, 10, 11, 2...）、同じ見出しをもう一度で逆順</summary>
        [Fact]
        public void Form3_DiseaseList_SortsByClickedHeader_AndReversesOnSecondClick()
        {
            // RENNUM values 1 to 11 include two-digit numbers, where text order and numeric order
            // differ.
            for (int i = 1; i <= 11; i++)
                TestDb.Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG, TENKIKBN) VALUES ('D606', '2024-01-10', " + i + ", '病名" + i + "', '', '', '')");
            Form3 f = new Form3();
            f.pPatientID = "D606";
            f.Show();
            ListView lv = Ctl<ListView>(f, "listView1");
            WaitFor(() => lv.Items.Count == 11);
            // Selects the disease tab and pumps messages, so anything tied to the tab change runs
            // before the header clicks.
            Ctl<TabControl>(f, "tabControl1").SelectedIndex = 1;   // 病名タブ
            Application.DoEvents();
            // Column 1 holds the number; order() joins that column from top to bottom.
            Func<string> order = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text));

            // The first click on column 1 sorts ascending, and the second click on the same column
            // reverses it.
            Call(f, "listView1_ColumnClick", lv, new ColumnClickEventArgs(1));
            Assert.Equal("1,2,3,4,5,6,7,8,9,10,11", order());
            Call(f, "listView1_ColumnClick", lv, new ColumnClickEventArgs(1));
            Assert.Equal("11,10,9,8,7,6,5,4,3,2,1", order());
            f.Close();
        }

        [Fact]
        public void Form3_DataOutput_WritesResultsOfChosenFormatAsCsv()
        {
            // Format 1 lists only HbA1c (0001) and GLU (0002); the results add TG (0003), which is
            // outside the format, and a second date that has HbA1c only.
            TestDb.Exec("INSERT INTO VS_HEAD (ID, TITLE, VIEW_ORDER) VALUES (1, '糖尿病', 1)");
            TestDb.Exec("INSERT INTO VS_SUB (ID, CODE, NAME, CENTER) VALUES (1, '0001', 'HbA1c', '')");
            TestDb.Exec("INSERT INTO VS_SUB (ID, CODE, NAME, CENTER) VALUES (1, '0002', 'GLU', '')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('D606', '2024-05-01', 'A1', '0001', 'HbA1c', '7.2')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('D606', '2024-05-01', 'A1', '0002', 'GLU', '132')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('D606', '2024-05-01', 'A1', '0003', 'TG', '150')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('D606', '2024-06-01', 'A2', '0001', 'HbA1c', '6.9')");
            // The folder is not created beforehand, so the output handler must create it; the
            // finally block removes it.
            string dir = Path.Combine(Path.GetTempPath(), "doccreate_csv_" + Guid.NewGuid().ToString("N"));

            try
            {
                Form3 f = new Form3();
                f.pPatientID = "D606";
                f.iMode = 4;
                f.Show();
                // Selects the first format, 糖尿病.
                Ctl<ListBox>(f, "listBox1").SelectedIndex = 0;
                Ctl<TextBox>(f, "textBox15").Text = dir;
                Click(f, "button21_Click");
                f.Close();

                // 選んだフォーマットの項目だけを検査日ごとに（設定 CsvFolder に保存）
                string[] files = Directory.GetFiles(dir, "D606_糖尿病_*.csv");
                Assert.Single(files);
                string[] lines = File.ReadAllLines(files[0], Encoding.GetEncoding("Shift_JIS"));
                // TG is left out, every field is quoted, and the second date gets an empty GLU
                // cell because it has no result.
                Assert.Equal(new[] { "\"検査日\",\"HbA1c\",\"GLU\"", "\"2024/05/01\",\"7.2\",\"132\"", "\"2024/06/01\",\"6.9\",\"\"" }, lines);
                Assert.Equal(dir, new SetDoc().appSettings.CsvFolder);
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
