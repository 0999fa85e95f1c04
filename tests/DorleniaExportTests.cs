/*
 * Exercises FormMain's export path end to end against the test database. Each test seeds patient
 * rows with TestDb, saves settings through SetDoc, and opens the form. It then either sets the
 * current patient by reflection and calls OutDataFile, or calls the auto-mode button and timer
 * handlers. Finally it checks the HL7 files, transaction file, FTP copies or CSVs that were
 * written. The constructor moves any existing settings and CSV files out of the startup folder
 * into a per-test temp folder. Dispose deletes what the test left there and moves the kept files
 * back. Every test saves its settings before opening the form.
 */
using System;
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
    /// DORLENIA のメッセージ出力（OutDataFile とその先の各ファイル作成、トランザクション、FTP、自動出力）。
    /// FormMain は Program と同じく生成して表示し（Load が走る）、出力はプログラムと同じ順に
    /// CurrentPatientID / CurPatientData を立てて OutDataFile、または各ハンドラを呼んで動かす。
    /// 設定ファイル DORLENIA.xml と自動出力の CSV は StartupPath（tests/bin）に置かれるので、退避して戻す。
    /// </summary>
    [Collection("db")]
    public class DorleniaExportTests : IDisposable
    {
        /// <summary>
        /// Message and Export rely on this number: the SS-MIX2 path check hard-codes its first
        /// three digits "123" and next three "456", so changing it means changing those folder
        /// names too.
        /// </summary>
        const string PTID = "123456";
        /// <summary>
        /// The settings file and the three CSVs live here rather than in the temp folder, so tests
        /// overwrite the real ones and have to put them back.
        /// </summary>
        static readonly string Dir = Application.StartupPath;
        static readonly string[] Files = { "DORLENIA.xml", "PatientList.csv", "ByomeiList.csv", "AllergyList.csv" };
        /// <summary>
        /// A GUID per test instance keeps one test's kept files and output apart from any other's.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "dorlenia_exp_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Settings saves this as OutFolder, so every generated message lands under work and is
        /// removed with it in Dispose.
        /// </summary>
        readonly string outDir;
        /// <summary>
        /// Used both as the SQL date literal for inserted rows and as the expected LastGetDate
        /// after a timer run.
        /// </summary>
        readonly string today = DateTime.Today.ToString("yyyy-MM-dd");
        /// <summary>
        /// Held in a field so Dispose can release the form even when an assertion fails partway
        /// through a test.
        /// </summary>
        FormMain form;

        public DorleniaExportTests()
        {
            Directory.CreateDirectory(work);
            outDir = Path.Combine(work, "out");
            Directory.CreateDirectory(outDir);
            foreach (string f in Files)
            {
                string p = Path.Combine(Dir, f);
                // Moving rather than copying means the test starts without any settings or CSV
                // from a real run or an earlier test.
                if (File.Exists(p)) File.Move(p, Path.Combine(work, f + ".keep"));
            }
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
            // Releases pooled Firebird client connections so none stay open into the next test of
            // the db collection.
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            foreach (string f in Files)
            {
                string p = Path.Combine(Dir, f);
                // The test's own file is deleted first because File.Move throws when the
                // destination already exists.
                if (File.Exists(p)) File.Delete(p);
                string keep = Path.Combine(work, f + ".keep");
                if (File.Exists(keep)) File.Move(keep, p);
            }
            // Recursive delete also removes the out folder and every message written under it.
            Directory.Delete(work, true);
        }

        // ---- ヘルパー ----
        static object Call(object o, string name, params object[] args)
        {
            // Finds public or non-public instance methods by name; with overloads GetMethod
            // throws, and with a missing name m is null, so names must be exact. Exceptions from
            // the call arrive wrapped in TargetInvocationException.
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(o, args);
        }
        static T Get<T>(object o, string name)
        {
            // With Instance | NonPublic, a private field is only found if the object's runtime
            // type itself declares it.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
        static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }

        /// <summary>出力先フォルダ設定で保存しておく設定（SS-MIX2 フォルダ、UTF-8 BOM なし、改行 CR）</summary>
        MySetting Settings(int isQuarivo)
        {
            SetDoc sd = new SetDoc();
            sd.appSettings.OutFolder = outDir;
            sd.appSettings.Encode = "utf8";
            sd.appSettings.BOM = 1;
            sd.appSettings.Kaigyo = "cr";
            // Selects the nested patient-folder layout that Message asserts; the transaction test
            // reuses this and then switches output mode.
            sd.appSettings.isSSMIX2Folder = 1;
            sd.appSettings.HospID = "9999999";
            sd.appSettings.SinryoKa = "01";
            // The theory runs both values so both message-building paths are exercised with the
            // same data.
            sd.appSettings.isQuarivo = isQuarivo;
            sd.appSettings.UpTime = 60;
            sd.Save();
            return sd.appSettings;
        }

        /// <summary>
        /// Applied after Settings; the tests rely on a fresh SetDoc reading back what Settings
        /// saved, so only the field changed here differs.
        /// </summary>
        static void SaveSettings(Action<MySetting> change)
        {
            SetDoc sd = new SetDoc();
            change(sd.appSettings);
            sd.Save();
        }

        /// <summary>Program と同じく FormMain を作って表示する（Load で患者一覧まで作られる）</summary>
        FormMain Open()
        {
            form = new FormMain();
            form.Show();
            // Lets window messages queued by Show be processed before the test starts calling
            // handlers on the form.
            Application.DoEvents();
            return form;
        }

        /// <summary>手動出力・自動出力のループと同じく、現在の患者を立てて OutDataFile</summary>
        void Export(FormMain f, string ptid = PTID)
        {
            // The form's own DbAccess is read so the patient comes from the same connection
            // settings the form loaded.
            DbAccess db = Get<DbAccess>(f, "dbAccess");
            PatientData p = db.GetPatient(ptid);
            // Both fields are set, as the manual and automatic export loops do, before OutDataFile
            // runs.
            Set(f, "CurrentPatientID", p.PatientID);
            Set(f, "CurPatientData", p);
            Call(f, "OutDataFile");
        }

        /// <summary>
        /// 同意済みの入院（退院日あり）患者 1 人：アレルギー、病名、院内処方 1 伝票、注射 1 伝票（薬剤 2 + 手技 2）、検査 1 依頼
        /// </summary>
        void InsertPatient()
        {
            TestDb.Create();
            TestDb.Exec("INSERT INTO USERS (ID, NAME, DOCTOR, DOCTOR_NAME, SUB2) VALUES (2, 'dr', '1', '医師 一郎', '内科')");
            TestDb.Exec("INSERT INTO PATIENT (PTID, NAME, NAME_KANA, BIRTH, SEX, UPDATED) VALUES ('" + PTID + "', '試験 太郎', 'ｼｹﾝ ﾀﾛｳ', '1950-04-01', 1, CURRENT_TIMESTAMP)");
            TestDb.Exec("INSERT INTO PATIENT_SUB (PTID, HOME_POST, HOME_ADRS1, ALLERGY1) VALUES ('" + PTID + "', '100-0001', '東京都千代田区', 'ペニシリン')");
            // Admitted seven days ago and discharged today with consent given, which is what
            // produces the ADT-01 and ADT-03 messages checked later.
            TestDb.Exec("INSERT INTO PATIENT_SUB2 (PTID, CONCENT, NYUGAI_KBN, NYUIN_DATE, TAIIN_DATE) VALUES ('" + PTID + "', '同意する', '入院', '" + DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd") + "', '" + today + "')");
            // SYUBYOFLG '1' marks this as the main disease; the timer test later adds a second row
            // with RENNUM 2.
            TestDb.Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG, TENKIKBN) VALUES ('" + PTID + "', '" + today + "', 1, '高血圧症', '', '1', '')");
            // 院内処方（ZAITEN あり）: 薬剤 + 用法
            Exam(100, 1, 1, "21", "620000001", "テスト錠", "3", "7", "錠", "10");
            // Same slip 100 and bundle 1 as the tablet; KAISU 7 here is what makes the RXA end
            // date today + 7 in the first theory.
            Exam(100, 1, 2, "21", "001000001", "１日３回毎食後", "1", "7", "", "10");
            // 注射: 薬剤 2 つのあとに手技 2 つ（最後の手技が用法、その前がコメント）
            Exam(200, 2, 1, "31", "640000001", "テスト注射液Ａ", "1", "1", "mL", "");
            Exam(200, 2, 2, "31", "640000002", "テスト注射液Ｂ", "2", "1", "mL", "");
            Exam(200, 2, 3, "31", "130000001", "点滴注射", "1", "1", "", "");
            Exam(200, 2, 4, "31", "130000002", "静脈内注射", "1", "1", "", "");
            // IRAI_NO '1-42' and the date join this request to its INSPECTION_SUB result row.
            TestDb.Exec("INSERT INTO INSPECTION (PTID, KENSAYMD, IRAI_NO, NYUGAI_KBN) VALUES ('" + PTID + "', '" + today + "', '1-42', '入院')");
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA, UNIT, HL, SEIJOCHI, SEIJOCHI1, SEIJOCHI2) VALUES ('" + PTID + "', '" + today + "', '1-42', '3D010', 'HbA1c', '5.6', '%', '', '4.6-6.2', '4.6', '6.2')");
        }

        void Exam(int denpyo, int bundle, int rennum, string kbn, string srycd, string name, string suryo, string kaisu, string unit, string zaiten, string ptid = PTID)
        {
            // NYUGAIKBN is fixed to '1', and kbn fills both SYUKBN and KBN. Values are
            // concatenated into the SQL, so they must not contain single quotes.
            TestDb.Exec("INSERT INTO EXAMINATION (PTID, SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, BUNDLE_ID, SYUKBN, KBN, SRYCD, NAME, SURYO, KAISU, UNIT, ZAITEN) VALUES ('"
                + ptid + "', '" + today + "', " + denpyo + ", " + rennum + ", '1', " + bundle + ", '" + kbn + "', '" + kbn + "', '" + srycd + "', '" + name + "', '" + suryo + "', '" + kaisu + "', '" + unit + "', '" + zaiten + "')");
        }

        /// <summary>出力先の下の、種別 type（ADT-00 など）のファイル（新しい順）</summary>
        string[] Out(string type)
        {
            // The pattern needs underscores on both sides of the type, e.g. "*_OMP-11_*". Results
            // are ordered by full path descending across all patient and date folders.
            return Directory.GetFiles(outDir, "*_" + type + "_*", SearchOption.AllDirectories).OrderByDescending(x => x).ToArray();
        }

        static string[] Lines(string file)
        {
            // Splitting on both CR and LF and dropping empties gives the same lines whether the
            // file uses CR, LF or CR+LF.
            return File.ReadAllText(file, Encoding.UTF8).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>種別 type のファイルが SS-MIX2 のフォルダ（前 3 桁\次 3 桁\患者番号\日付\種別）に 1 つあり、MSH が msg</summary>
        string[] Message(string type, string dateFolder, string msg)
        {
            string[] files = Out(type);
            Assert.True(files.Length == 1, type + " のファイルが " + files.Length + " 個");
            // For example, ADT-00 must sit in out\123\456\123456\-\ADT-00. Patient-level messages
            // use "-" as the date folder, order messages use yyyyMMdd.
            Assert.Equal(Path.Combine(outDir, "123", "456", PTID, dateFolder, type), Path.GetDirectoryName(files[0]));
            string[] lines = Lines(files[0]);
            Assert.StartsWith("MSH|^~\\&|DORLENIA|", lines[0]);
            // In the MSH line the empty security field precedes the message type, so "||" + msg +
            // "|" pins the type field rather than any substring.
            Assert.Contains("||" + msg + "|", lines[0]);
            return lines;
        }

        static string Seg(string[] lines, string name)
        {
            // Matching name + "|" keeps e.g. "RXA" from matching a longer segment name; the
            // failure text lists every line to show what was written.
            string l = lines.FirstOrDefault(x => x.StartsWith(name + "|"));
            Assert.True(l != null, name + " がない: " + string.Join(" / ", lines));
            return l;
        }

        // ---- テスト ----

        /// <summary>
        /// 1 人の患者の全種別：患者 ADT^A08、入院 ADT^A01、退院 ADT^A03、アレルギー ADT^A60、病名 PPR^ZD1、
        /// 処方 RDE^O11 / RAS^O17、注射 RDE^O11 / RAS^O17、検査 OML^O33 / OUL^R22。
        /// isQuarivo で SS-MIX2 版（MSH に SS-MIX2 バージョンあり）とマイカン版（なし）の作成処理が選ばれる。
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void OutDataFile_WritesEveryMessageKindOfThePatient(int isQuarivo)
        {
            InsertPatient();
            Settings(isQuarivo);
            // Overrides the CR line ending saved by Settings so the CR+LF check below has
            // something to verify.
            SaveSettings(s => s.Kaigyo = "crlf");
            FormMain f = Open();
            Export(f);

            // 改行コード CR+LF：メッセージのどの行も CR LF で終わる
            string adtText = File.ReadAllText(Out("ADT-00")[0], Encoding.UTF8);
            Assert.EndsWith("\r\n", adtText);
            // After every CR+LF pair is removed, no lone CR or LF may remain.
            Assert.Equal(-1, adtText.Replace("\r\n", "").IndexOfAny(new[] { '\r', '\n' }));

            string ymd = DateTime.Today.ToString("yyyyMMdd");
            string[] adt = Message("ADT-00", "-", "ADT^A08^ADT_A01");
            // Only the isQuarivo = 0 path writes the SS-MIX2 version into MSH.
            Assert.Equal(isQuarivo == 0, adt[0].Contains("SS-MIX2_1.20"));
            Assert.Contains(PTID + "^^^^PI", Seg(adt, "PID"));
            // Index 2 of the split is PV1-2 because index 0 is the segment name; "I" is the
            // inpatient class.
            Assert.Equal("I", Seg(adt, "PV1").Split('|')[2]);

            Assert.Equal("I", Seg(Message("ADT-01", "-", "ADT^A01^ADT_A01"), "PV1").Split('|')[2]);
            Seg(Message("ADT-03", "-", "ADT^A03^ADT_A03"), "PV1");
            Assert.Contains("^ペニシリン^", Seg(Message("ADT-61", "-", "ADT^A60^ADT_A60"), "IAM"));
            Assert.Contains("高血圧症", Seg(Message("PPR-01", "-", "PPR^ZD1^PPR_ZD1"), "PRB"));

            string[] rde = Message("OMP-01", ymd, "RDE^O11^RDE_O11");
            Assert.Contains("テスト錠", Seg(rde, "RXE"));
            // 実施 RXA の終了日時は開始日に回数（日数）を足した日
            string rxaTablet = Seg(Message("OMP-11", ymd, "RAS^O17^RAS_O17"), "RXA");
            Assert.Contains("テスト錠", rxaTablet);
            // Split index 4 is RXA-4; with KAISU 7, today 2024-03-01 would give "202403080000".
            Assert.Equal(DateTime.Today.AddDays(7).ToString("yyyyMMdd") + "0000", rxaTablet.Split('|')[4]);

            Seg(Message("OMP-02", ymd, "RDE^O11^RDE_O11"), "ORC");
            // 注射実施の RXA：手技のコメント（用法の前の手技）が薬剤 2 つの両方に付く
            // （注射歴リストが用法・コメントを薬歴の件数 1 まで詰めていたときは 2 つめに付かなかった）
            string[] ras = Message("OMP-12", ymd, "RAS^O17^RAS_O17");
            string[] rxa = ras.Where(x => x.StartsWith("RXA|")).ToArray();
            Assert.Equal(2, rxa.Length);
            Assert.All(rxa, x => Assert.Contains("|99999^点滴注射^99IC7|", x));
            // The injection rows have KAISU 1, so both RXA segments end on today + 1.
            Assert.All(rxa, x => Assert.Equal(DateTime.Today.AddDays(1).ToString("yyyyMMdd") + "0000", x.Split('|')[4]));

            Assert.Contains("E999^検体検査", Seg(Message("OML-01", ymd, "OML^O33^OML_O33"), "OBR"));
            // 検査結果は全角にして送る（GetWideStr）
            string obx = Seg(Message("OML-11", ymd, "OUL^R22^OUL_R22"), "OBX");
            // The result "5.6" is expected in full-width form with full-width digits and point.
            Assert.Contains("|５．６|", obx);
            Assert.Contains("ＨｂＡ１ｃ", obx);
        }

        /// <summary>
        /// 出力の 1 回（患者の並び）のとおり 2 人続けて OutDataFile：注射のある患者のあと、処方だけの患者の
        /// 処方実施 RXA に前の患者の注射の手技コメントが付かない
        /// </summary>
        [Fact]
        public void OutDataFile_NextPatientsPrescriptionGetsNoInjectionCommentOfThePreviousPatient()
        {
            InsertPatient();
            // The second patient is outpatient, has no admission dates, and gets only a
            // prescription on slip 300.
            TestDb.Exec("INSERT INTO PATIENT (PTID, NAME, NAME_KANA, BIRTH, SEX, UPDATED) VALUES ('654321', '試験 花子', 'ｼｹﾝ ﾊﾅｺ', '1960-05-02', 2, CURRENT_TIMESTAMP)");
            TestDb.Exec("INSERT INTO PATIENT_SUB (PTID) VALUES ('654321')");
            TestDb.Exec("INSERT INTO PATIENT_SUB2 (PTID, CONCENT, NYUGAI_KBN) VALUES ('654321', '同意する', '外来')");
            Exam(300, 1, 1, "21", "620000001", "テスト錠", "3", "7", "錠", "10", "654321");
            Exam(300, 1, 2, "21", "001000001", "１日３回毎食後", "1", "7", "", "10", "654321");
            Settings(0);
            FormMain f = Open();
            Export(f);
            // Uses the same form instance, so anything kept from the first patient's injection
            // would show up here.
            Export(f, "654321");

            // Searching only under 654\321 excludes the first patient's OMP-11 file.
            string[] omp11 = Directory.GetFiles(Path.Combine(outDir, "654", "321"), "*_OMP-11_*", SearchOption.AllDirectories);
            Assert.Single(omp11);
            string rxa = Seg(Lines(omp11[0]), "RXA");
            Assert.Contains("テスト錠", rxa);
            Assert.DoesNotContain("点滴注射", rxa);
        }

        /// <summary>
        /// トランザクションモード：メッセージはフォルダに置かれず、出力先のトランザクションファイルに
        /// #SSMIX ヘッダ行 + メッセージの順で追記され、ヘッダの番号（lOrderNO）は 1 件ごとに進む
        /// </summary>
        [Fact]
        public void TransactionMode_AppendsHeaderAndMessageToTheTransactionFile()
        {
            InsertPatient();
            Settings(0);
            SaveSettings(s => s.isTransaction = 1);
            FormMain f = Open();
            Export(f);

            string trn = Path.Combine(outDir, DateTime.Today.ToString("yyyyMMdd") + ".trn");
            // The .trn file must be the only entry, so no SS-MIX2 folders were created.
            Assert.Equal(new[] { trn }, Directory.GetFileSystemEntries(outDir));
            Assert.Equal(Path.GetFileName(trn), Get<string>(f, "sTRFileName"));

            string[] lines = Lines(trn);
            string[] headers = lines.Where(x => x.StartsWith("#SSMIX,")).ToArray();
            // Eleven headers, one per message kind written in the folder mode.
            Assert.Equal(11, headers.Length);
            Assert.Equal(11L, Get<long>(f, "lOrderNO"));
            // Only the first nine comma fields are compared. The order number field is 15
            // zero-padded digits and starts at zero for the first message.
            Assert.Equal("#SSMIX,2.00,9999999," + PTID + ",-,ADT-00,000000000000000,INS,01", string.Join(",", headers[0].Split(',').Take(9)));
            Assert.Equal(new[] { "ADT-00", "ADT-01", "ADT-03", "ADT-61", "PPR-01", "OMP-01", "OMP-11", "OMP-02", "OMP-12", "OML-01", "OML-11" },
                headers.Select(x => x.Split(',')[5]).ToArray());
            // The third header carries 2, and lOrderNO ends at 11, so the number written is the
            // count before each increment.
            Assert.Equal("000000000000002", headers[2].Split(',')[6]);
            // どのヘッダ行の次の行もそのメッセージの MSH
            for (int i = 0; i < lines.Length; i++)
                if (lines[i].StartsWith("#SSMIX,")) Assert.StartsWith("MSH|", lines[i + 1]);
        }

        /// <summary>FTP 転送：出力した各ファイルがローカルの vsftpd（127.0.0.1:2121、ポートは設定から）の ルート\前3桁\次3桁\患者番号\日付\種別 に届く</summary>
        [Fact]
        public void Ftp_UploadsEachFileIntoThePatientFolderOnTheServer()
        {
            // A random root per run keeps uploads from separate runs apart on the server.
            string root = "dorlenia_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The server's files are read straight from this local directory, which assumes the
            // FTP server shares this machine's file system.
            string served = Path.Combine("/home/dorlenia", root);
            InsertPatient();
            Settings(0);
            SaveSettings(s =>
            {
                s.isFTP = 1; s.FTPHost = "127.0.0.1"; s.FTPPort = "2121"; s.FTPUser = "dorlenia"; s.FTPPass = "dorlenia"; s.FTPRoot = root;
            });
            try
            {
                // ルートフォルダはサーバー側に用意しておくもの（その下の前3桁\次3桁\… は DORLENIA が作る）
                System.Net.FtpWebRequest mkd = (System.Net.FtpWebRequest)System.Net.WebRequest.Create("ftp://127.0.0.1:2121/" + root);
                mkd.Credentials = new System.Net.NetworkCredential("dorlenia", "dorlenia");
                mkd.Method = System.Net.WebRequestMethods.Ftp.MakeDirectory;
                mkd.GetResponse().Close();

                Export(Open());

                // 出力先と同じ 前3桁\次3桁\患者番号\日付\種別 の並びで、全ファイルが同じ中身で届く
                string[] local = Directory.GetFiles(outDir, "*", SearchOption.AllDirectories);
                // Eleven files, one per message kind, as in the folder-mode theory.
                Assert.Equal(11, local.Length);
                foreach (string l in local)
                {
                    // Cutting outDir off the local path leaves the patient-relative part, which is
                    // appended to the server root.
                    string remote = served + l.Substring(outDir.Length);
                    Assert.True(File.Exists(remote), remote + " がない");
                    Assert.Equal(File.ReadAllBytes(l), File.ReadAllBytes(remote));
                }
            }
            finally
            {
                // Removes the uploaded tree even when an assertion failed.
                if (Directory.Exists(served)) Directory.Delete(served, true);
            }
        }

        /// <summary>
        /// 自動出力（button2 で開始、timer1 の 1 回分、button12 で停止）：メッセージと 3 つの CSV を書き、
        /// 前回から変わらない病名・アレルギーは 2 回目には出さず、変わった分だけ出し直す
        /// </summary>
        [Fact]
        public void TimerRun_WritesCsvsAndExportsOnlyChangedDiseasesAndAllergies()
        {
            InsertPatient();
            Settings(0);
            FormMain f = Open();
            // button2 switches auto mode on, which bNowAutoMode reflects.
            Call(f, "button2_Click", f, EventArgs.Empty);
            Assert.True(Get<bool>(f, "bNowAutoMode"));

            // The tick handler is called directly, so one call is exactly one export pass with no
            // real timer wait.
            Call(f, "timer1_Tick", f, EventArgs.Empty);
            Assert.Single(Out("ADT-00"));
            Assert.Single(Out("PPR-01"));
            Assert.Single(Out("ADT-61"));
            // The CSVs are written in Shift_JIS with quoted fields.
            Assert.Contains("\"" + PTID + "\",\"試験 太郎\"", File.ReadAllText(Path.Combine(Dir, "PatientList.csv"), Encoding.GetEncoding("Shift_JIS")));
            Assert.Contains("\"高血圧症\"", File.ReadAllText(Path.Combine(Dir, "ByomeiList.csv"), Encoding.GetEncoding("Shift_JIS")));
            Assert.Contains("\"ペニシリン\"", File.ReadAllText(Path.Combine(Dir, "AllergyList.csv"), Encoding.GetEncoding("Shift_JIS")));
            // After a pass the saved LastGetDate is today's yyyy-MM-dd.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), new SetDoc().appSettings.LastGetDate);

            // 変化なし：患者情報は毎回、病名・アレルギーは出さない
            Call(f, "timer1_Tick", f, EventArgs.Empty);
            // Patient info is written on every pass while unchanged diseases and allergies are
            // not.
            Assert.Equal(2, Out("ADT-00").Length);
            Assert.Single(Out("PPR-01"));
            Assert.Single(Out("ADT-61"));

            // アレルギーが変わる → アレルギーだけ出し直す（前回分を差し替えるので 2 度目の変化も出る）
            for (int i = 0; i < 2; i++)
            {
                // ALLERGY2 becomes 'そば0' then 'そば1', so the second pass also sees a change against
                // the first; ADT-61 counts go 2 then 3.
                TestDb.Exec("UPDATE PATIENT_SUB SET ALLERGY2 = 'そば" + i + "' WHERE PTID = '" + PTID + "'");
                Call(f, "timer1_Tick", f, EventArgs.Empty);
                Assert.Equal(2 + i, Out("ADT-61").Length);
                Assert.Single(Out("PPR-01"));
            }
            Assert.Contains("\"そば1\"", File.ReadAllText(Path.Combine(Dir, "AllergyList.csv"), Encoding.GetEncoding("Shift_JIS")));

            // 病名が増える → 病名を出し直す
            TestDb.Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG, TENKIKBN) VALUES ('" + PTID + "', '" + today + "', 2, '糖尿病', '', '', '')");
            Call(f, "timer1_Tick", f, EventArgs.Empty);
            Assert.Equal(2, Out("PPR-01").Length);
            // ADT-61 stays at 3: a disease change re-exports only the disease message.
            Assert.Equal(3, Out("ADT-61").Length);
            Assert.Contains("\"糖尿病\"", File.ReadAllText(Path.Combine(Dir, "ByomeiList.csv"), Encoding.GetEncoding("Shift_JIS")));

            // button12 stops auto mode.
            Call(f, "button12_Click", f, EventArgs.Empty);
            Assert.False(Get<bool>(f, "bNowAutoMode"));
        }
    }
}
