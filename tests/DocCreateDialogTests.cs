/*
 * Each test calls one of Form1's private menu handlers through reflection and checks the outcome
 * both on the dialog's controls and with direct Firebird queries through TestDb. Call and Ctl find
 * non-public methods and control fields by name. Drive runs the test's actions from a timer while
 * ShowDialog blocks, and Login wraps Drive for the login dialog. Every test builds a new database
 * in the constructor and tears down Form1's connection and the connection pools in Dispose. The
 * xUnit collection "db" keeps these tests from running in parallel with other classes that share
 * the database.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using DocCreate;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Suite.Tests
{
    /// <summary>
    /// DocCreate のユーザー・患者・DB初期化・定型文・紹介先のダイアログを Form1 のメニューの処理から開いて動かす。
    /// モーダルのダイアログはタイマーで見つけて入力・ボタン操作をする（MessageBox の出ない道を通る）。
    /// 設定ファイル DocCreateSetting.xml は StartupPath に置かれるので、元の内容を退避して終わりに戻す。
    /// </summary>
    [Collection("db")]
    public class DocCreateDialogTests : IDisposable
    {
        static readonly string SettingFile = Path.Combine(Application.StartupPath, "DocCreateSetting.xml");
        /// <summary>
        /// A unique temporary name per test instance, so the saved setting file of one test cannot
        /// collide with another's.
        /// </summary>
        readonly string keep = Path.Combine(Path.GetTempPath(), "doccreate_dlg_" + Guid.NewGuid().ToString("N") + ".xml");
        readonly Form1 form1;

        public DocCreateDialogTests()
        {
            // Moves any existing setting file aside so each test starts without one. Dispose
            // deletes whatever the test wrote and moves this copy back.
            if (File.Exists(SettingFile)) File.Move(SettingFile, keep);
            // The database is created and formatted before Form1 is constructed, so the form is
            // built only after the database exists.
            TestDb.Create();
            new FBDBCreate().SetDBFormat();
            form1 = new Form1();
        }

        public void Dispose()
        {
            // Form1.InitDB は接続を開いたままにするので閉じる（次のテストが DB を作り直せるように）
            FbConnection conn = (FbConnection)typeof(Form1).GetField("conn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form1);
            if (conn != null) conn.Close();
            form1.Dispose();
            // Clears pooled Firebird connections so that no pooled handle keeps the database open
            // when the next test recreates it.
            FbConnection.ClearAllPools();
            // The file Form1 may have written is removed first and then the saved original is
            // restored. With no original, the directory is left without a setting file.
            if (File.Exists(SettingFile)) File.Delete(SettingFile);
            if (File.Exists(keep)) File.Move(keep, SettingFile);
        }

        // ---- ヘルパー ----
        static object Call(object o, string name, params object[] args)
        {
            // Looks the method up by name only, so an overloaded name would make GetMethod throw
            // AmbiguousMatchException, and a missing one makes Invoke fail on null.
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(o, args);
        }
        static T Ctl<T>(object o, string name)
        {
            // Reads non-public instance fields only, which is where the forms keep their controls;
            // the cast throws if the field holds a different type.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
        static void Click(Form f, string handler)
        {
            // Invokes the handler directly with the form as sender, which bypasses the control's
            // enabled and visible state.
            Call(f, handler, f, EventArgs.Empty);
        }

        /// <summary>
        /// open（Form1 のメニュー処理）が ShowDialog で開くダイアログ formName を act で操作する。
        /// act の後も開いていれば閉じる（×と同じ）
        /// </summary>
        static void Drive(string formName, Action open, Action<Form> act)
        {
            Exception err = null;
            // This is a Windows Forms timer, so Tick runs on the UI thread inside the message loop
            // that ShowDialog runs while open() is blocked.
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                Form f = Application.OpenForms[formName];
                // Ticks that fire before the dialog appears, or while it is still hidden, do
                // nothing, and polling continues every 50 ms.
                if (f == null || !f.Visible) return;
                // Stopped before act, because act may itself run a modal loop, and further ticks
                // during that loop would otherwise call act a second time.
                t.Stop();
                // A failure inside act is stored rather than thrown, because an exception thrown
                // from the Tick handler would not reach the test method.
                try { act(f); }
                catch (Exception ex) { err = ex; }
                // Closing the dialog ends ShowDialog and lets open() return; act may already have
                // closed or disposed the dialog through one of its buttons.
                if (!f.IsDisposed && f.Visible) f.Close();
            };
            t.Start();
            open();
            t.Dispose();
            // Rethrown only after open() has returned, with the original stack trace kept by
            // ExceptionDispatchInfo.
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }

        /// <summary>Form1.LoginCheck（Form6）でログインする</summary>
        bool Login(string user, string password)
        {
            bool ok = false;
            // ok receives LoginCheck's return value once the Form6 dialog has closed.
            Drive("Form6", () => ok = form1.LoginCheck(), f =>
            {
                Ctl<ComboBox>(f, "comboBox1").Text = user;
                Ctl<TextBox>(f, "textBox1").Text = password;
                Click(f, "button1_Click");
            });
            return ok;
        }

        void Menu(string handler)
        {
            Call(form1, handler, form1, EventArgs.Empty);
        }

        [Fact]
        public void UserManagement_AddedUserCanLogIn()
        {
            Drive("Form26", () => Menu("ユーザー管理ToolStripMenuItem_Click_1"), f =>
            {
                // A freshly created database holds exactly one user, admin.
                Assert.Single(Ctl<ListView>(f, "listView1").Items);          // admin
                Click(f, "button1_Click");                                    // 新規
                Ctl<TextBox>(f, "textBox1").Text = "tanaka";
                Ctl<TextBox>(f, "textBox2").Text = "pw1";
                // Index 1 is saved as ROLL "1", as the database check below confirms.
                Ctl<ComboBox>(f, "comboBox1").SelectedIndex = 1;              // 一般
                Ctl<CheckBox>(f, "checkBox2").Checked = true;                 // 医師
                Ctl<TextBox>(f, "textBox3").Text = "田中 一郎";
                Ctl<TextBox>(f, "textBox4").Text = "内科";
                Click(f, "button2_Click");                                    // 登録
                Assert.Equal(2, Ctl<ListView>(f, "listView1").Items.Count);
            });

            using (FbConnection conn = new FbConnection(TestDb.ConnectionString))
            {
                DataTable dt = new DataTable();
                new FbDataAdapter("SELECT * FROM USERS WHERE NAME = 'tanaka'", conn).Fill(dt);
                Assert.Single(dt.Rows);
                Assert.Equal("1", dt.Rows[0]["ROLL"].ToString());
                Assert.Equal("1", dt.Rows[0]["DOCTOR"].ToString());
                Assert.Equal("田中 一郎", dt.Rows[0]["DOCTOR_NAME"].ToString());
                Assert.Equal("内科", dt.Rows[0]["SUB2"].ToString());
            }

            // A wrong password returns false, while the correct one returns true and puts the user
            // name into Form1's title.
            Assert.False(Login("tanaka", "wrong"));
            Assert.True(Login("tanaka", "pw1"));
            Assert.Contains("[ログイン：tanaka]", form1.Text);
        }

        [Fact]
        public void UserManagement_KeepsTheLastAdministrator()
        {
            Drive("Form26", () => Menu("ユーザー管理ToolStripMenuItem_Click_1"), f =>
            {
                ListView lv = Ctl<ListView>(f, "listView1");
                // Deleting the only administrator is refused with a message in label6, and so is
                // demoting it to the general role; the database row keeps ROLL "0".
                lv.Items[0].Selected = true;                                  // admin
                Click(f, "button3_Click");                                    // 削除
                Assert.Contains("削除できません", Ctl<Label>(f, "label6").Text);

                Ctl<ComboBox>(f, "comboBox1").SelectedIndex = 1;              // 一般へ
                Click(f, "button2_Click");
                Assert.Contains("変更できません", Ctl<Label>(f, "label6").Text);
            });
            Assert.Equal("0", TestDb.Scalar("SELECT ROLL FROM USERS WHERE NAME = 'admin'"));
        }

        [Fact]
        public void PasswordChange_OnlyWithTheCurrentPassword()
        {
            TestDb.Exec("INSERT INTO USERS (ID, NAME, PASSWORD, ROLL, BACKUP, DOCTOR, DOCTOR_NAME, SUB1, SUB2) VALUES (2, 'suzuki', 'old', '1', '0', '0', '', '', '')");
            Assert.True(Login("suzuki", "old"));

            Drive("Form24", () => Menu("パスワード変更ToolStripMenuItem_Click"), f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = "wrong";
                Ctl<TextBox>(f, "textBox2").Text = "new";
                Ctl<TextBox>(f, "textBox3").Text = "new";
                Click(f, "button1_Click");
                // With a wrong current password the dialog stays open and the stored password is
                // unchanged.
                Assert.True(f.Visible);
                Assert.Equal("old", TestDb.Scalar("SELECT PASSWORD FROM USERS WHERE ID = 2"));

                Ctl<TextBox>(f, "textBox1").Text = "old";
                Click(f, "button1_Click");
                // The matching current password makes the dialog close itself, so Drive has
                // nothing left to close.
                Assert.False(f.Visible);
            });

            Assert.Equal("new", TestDb.Scalar("SELECT PASSWORD FROM USERS WHERE ID = 2"));
            // Only suzuki's row (ID 2) changes; admin's password is still admin.
            Assert.Equal("admin", TestDb.Scalar("SELECT PASSWORD FROM USERS WHERE ID = 1"));
            Assert.False(Login("suzuki", "old"));
            Assert.True(Login("suzuki", "new"));
        }

        [Fact]
        public void PatientEdit_SavesTheFoundPatient()
        {
            // SEX 1 is expected to show as 男, and index 1 of the combo is expected to save as 2.
            TestDb.Exec("INSERT INTO PATIENT (PTID, NAME, NAME_KANA, BIRTH, SEX) VALUES ('P251', '山田 太郎', 'ヤマダ タロウ', '1950-04-01', 1)");

            Drive("Form25", () => Menu("患者情報の修正ToolStripMenuItem_Click"), f =>
            {
                Ctl<TextBox>(f, "textBox1").Text = "P251";
                Click(f, "button1_Click");                                    // 検索
                Assert.Equal("山田 太郎", Ctl<TextBox>(f, "textBox2").Text);
                Assert.Equal(new DateTime(1950, 4, 1), Ctl<DateTimePicker>(f, "dateTimePicker1").Value.Date);
                Assert.Equal("男", Ctl<ComboBox>(f, "comboBox1").Text);

                Ctl<TextBox>(f, "textBox2").Text = "山田 花子";
                Ctl<TextBox>(f, "textBox3").Text = "ヤマダ ハナコ";
                Ctl<DateTimePicker>(f, "dateTimePicker1").Value = new DateTime(1952, 6, 30);
                Ctl<ComboBox>(f, "comboBox1").SelectedIndex = 1;              // 女
                // The death flag is saved to PATIENT_SUB2.DEATH_KBN, which the query below reads
                // through a LEFT JOIN.
                Ctl<CheckBox>(f, "checkBox1").Checked = true;                 // 死亡
                Click(f, "button2_Click");                                    // 保存
                Assert.Equal("保存しました", Ctl<Label>(f, "label6").Text);
            });

            using (FbConnection conn = new FbConnection(TestDb.ConnectionString))
            {
                DataTable dt = new DataTable();
                new FbDataAdapter("SELECT P.NAME, P.NAME_KANA, P.BIRTH, P.SEX, S.DEATH_KBN FROM PATIENT P LEFT JOIN PATIENT_SUB2 S ON P.PTID = S.PTID WHERE P.PTID = 'P251'", conn).Fill(dt);
                Assert.Equal("山田 花子", dt.Rows[0]["NAME"]);
                Assert.Equal("ヤマダ ハナコ", dt.Rows[0]["NAME_KANA"]);
                Assert.Equal(new DateTime(1952, 6, 30), Convert.ToDateTime(dt.Rows[0]["BIRTH"]));
                Assert.Equal(2, Convert.ToInt32(dt.Rows[0]["SEX"]));
                Assert.Equal("1", dt.Rows[0]["DEATH_KBN"]);                   // 一覧の★
            }
        }

        [Fact]
        public void DbInit_ClearsPatientDataAndImagesAfterThePassword()
        {
            Assert.True(Login("admin", "admin"));
            TestDb.Exec("INSERT INTO PATIENT (PTID, NAME) VALUES ('P341', '初期化 太郎')");
            TestDb.Exec("INSERT INTO DESTINATION (ID, HOSP_NAME) VALUES (1, '中央病院')");
            TestDb.Exec("INSERT INTO FIXED (ID, TITLE, CONTENT) VALUES (1, '挨拶', 'よろしくお願いします')");
            // Sets the generator to a nonzero value so the check after initialisation shows that
            // it was reset to 0.
            TestDb.Exec("SET GENERATOR DOCUMENT_SEQ TO 5");
            string img = Path.Combine(Program.sDataDir, "image", "P341");
            Directory.CreateDirectory(img);
            File.WriteAllText(Path.Combine(img, "a.jpg"), "x");
            // Marked read-only so the test shows that initialisation still empties the image
            // directory.
            File.SetAttributes(Path.Combine(img, "a.jpg"), FileAttributes.ReadOnly);
            // Filled in so the final assertion can show that a true pRtn made Form1 clear this
            // field.
            Ctl<TextBox>(form1, "textBox1").Text = "P341";                     // 一覧の検索欄

            Drive("Form34", () => Menu("dB初期化IToolStripMenuItem_Click"), f =>
            {
                // A wrong password keeps the dialog open, leaves pRtn false and deletes nothing.
                Ctl<TextBox>(f, "textBox1").Text = "wrong";
                Click(f, "button1_Click");
                Assert.True(f.Visible);
                Assert.False(((Form34)f).pRtn);
                Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM PATIENT")));

                Ctl<TextBox>(f, "textBox1").Text = "admin";
                Click(f, "button1_Click");
                Assert.True(((Form34)f).pRtn);
            });

            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM PATIENT")));
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM DESTINATION")));
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT GEN_ID(DOCUMENT_SEQ, 0) FROM RDB$DATABASE")));
            // FIXED and USERS survive initialisation, while patients, destinations, the
            // DOCUMENT_SEQ generator and the image files are cleared; the image directory itself
            // remains.
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM FIXED")));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM USERS")));
            Assert.True(Directory.Exists(Path.Combine(Program.sDataDir, "image")));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(Program.sDataDir, "image")));
            Assert.Equal("", Ctl<TextBox>(form1, "textBox1").Text);            // pRtn で一覧を初期化
        }

        [Fact]
        public void DestinationCsv_ImportedAndShownInForm3()
        {
            string csv = Path.Combine(Path.GetTempPath(), "dest_" + Guid.NewGuid().ToString("N") + ".csv");
            // Written in Shift_JIS. The remarks field is quoted and contains a comma, and the
            // second data row has only three columns, which must still import, with an empty
            // doctor name.
            File.WriteAllText(csv,
                "種別,医療機関名,診療科,検査1,検査2,検査3,検査4,検査5,医師名,電話番号,FAX番号,メールアドレス,備考\r\n" +
                "病院,中央病院,循環器内科,心エコー,,,,,佐藤 次郎,03-1111-2222,03-1111-2223,sato@example.jp,\"月,木 午前\"\r\n" +
                "診療所,みなみクリニック,整形外科\r\n",
                Encoding.GetEncoding("Shift_JIS"));
            try
            {
                Drive("Form35", () => Menu("紹介先取込ToolStripMenuItem_Click"), f =>
                {
                    Ctl<TextBox>(f, "textBox1").Text = csv;
                    Click(f, "button2_Click");                                // 取込
                    Assert.Equal("2件取り込みました", Ctl<Label>(f, "label3").Text);
                });
            }
            finally
            {
                // The temporary CSV is deleted even when an assertion inside the dialog fails.
                File.Delete(csv);
            }

            using (FbConnection conn = new FbConnection(TestDb.ConnectionString))
            {
                DataTable dt = new DataTable();
                new FbDataAdapter("SELECT * FROM DESTINATION ORDER BY ID", conn).Fill(dt);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("病院", dt.Rows[0]["CLASS"]);
                Assert.Equal("心エコー", dt.Rows[0]["KENSA1"]);
                Assert.Equal("佐藤 次郎", dt.Rows[0]["DOCTOR_NAME"]);
                Assert.Equal("月,木 午前", dt.Rows[0]["BIKO"]);
                Assert.Equal("", dt.Rows[1]["DOCTOR_NAME"]);
            }

            // 診療情報（Form3）の紹介先タブ：医療機関 → 診療科 → 医師
            Program.dr = new DBRead();
            // Form3 reads through the static Program.dr, so a fresh DBRead is installed before the
            // form is shown, and it is closed in the finally block.
            Form3 f3 = new Form3();
            try
            {
                f3.pPatientID = "P351";
                f3.Show();
                ListView hosp = Ctl<ListView>(f3, "listView9");
                Assert.Equal(2, hosp.Items.Count);
                // Found by name rather than by position, because this test does not fix the list's
                // order.
                ListViewItem item = hosp.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "中央病院");
                Assert.Equal("病院", item.Text);                              // 種別
                // Selecting the hospital fills listView10 with its departments, and selecting a
                // department then fills listView5 with its doctors.
                item.Selected = true;
                ListView ka = Ctl<ListView>(f3, "listView10");
                Assert.Equal("循環器内科", ka.Items[0].Text);
                Assert.Equal("心エコー", ka.Items[0].SubItems[1].Text);
                ka.Items[0].Selected = true;
                Assert.Equal("佐藤 次郎", Ctl<ListView>(f3, "listView5").Items[0].Text);
            }
            finally
            {
                f3.Close();
                Program.dr.Close();
                // The static selections Form3 leaves behind are cleared so they do not carry into
                // later tests.
                Program.sSendSelHosp = "";
                Program.sSendSelKa = "";
            }
        }

        [Fact]
        public void Phrase_AddedAndReadForForm3()
        {
            Drive("Form22", () => Menu("定型文FToolStripMenuItem_Click"), f =>
            {
                Click(f, "button1_Click");                                    // 新規
                Ctl<TextBox>(f, "textBox1").Text = "結び";
                Ctl<TextBox>(f, "textBox2").Text = "今後ともよろしくお願い申し上げます。\r\n敬具";
                Click(f, "button2_Click");                                    // 登録
                Assert.Single(Ctl<ListView>(f, "listView1").Items);
            });

            // Form3 の定型タブが読む DBRead.GetFixed（SELECT * FROM FIXED）
            DBRead dr = new DBRead();
            try
            {
                dr.GetFixed();
                DataTable dt = dr.DtFixedTable;
                Assert.Single(dt.Rows);
                Assert.Equal("結び", dt.Rows[0]["TITLE"]);
                Assert.Equal("今後ともよろしくお願い申し上げます。\r\n敬具", dt.Rows[0]["CONTENT"]);
                // Registration is expected to set HYOJI to 1 and IS_ORCA to 0 without the test
                // entering either value.
                Assert.Equal(1, Convert.ToInt32(dt.Rows[0]["HYOJI"]));
                Assert.Equal(0, Convert.ToInt32(dt.Rows[0]["IS_ORCA"]));
            }
            finally
            {
                dr.Close();
            }
        }

        [Fact]
        public void Destination_AddedEditedAndDeletedInTheGrid()
        {
            TestDb.Exec("INSERT INTO DESTINATION (ID, HOSP_NAME, KA) VALUES (7, '北病院', '内科')");
            TestDb.Exec("INSERT INTO DESTINATION (ID, HOSP_NAME, KA) VALUES (8, '西病院', '外科')");

            Drive("Form54", () => Menu("紹介先情報DToolStripMenuItem_Click"), f =>
            {
                DataGridView grid = Ctl<DataGridView>(f, "dataGridView1");
                DataTable dt = (DataTable)grid.DataSource;
                Assert.Equal(2, dt.Rows.Count);
                // Edits row 0, deletes row 1 (ID 8) through button1, then adds a row, so a single
                // save must apply an update, a delete and an insert.
                grid.Rows[0].Cells["TEL"].Value = "011-000-0000";             // 北病院を変更
                grid.CurrentCell = grid.Rows[1].Cells["HOSP_NAME"];
                Click(f, "button1_Click");                                    // 西病院を行削除
                Click(f, "button4_Click");                                    // 行追加
                grid.CurrentRow.Cells["HOSP_NAME"].Value = "東病院";
                grid.CurrentRow.Cells["KA"].Value = "眼科";
                Click(f, "button2_Click");                                    // 保存
                Assert.Equal("保存しました", Ctl<Label>(f, "label1").Text);
                Assert.Equal(2, grid.Rows.Count);
            });

            using (FbConnection conn = new FbConnection(TestDb.ConnectionString))
            {
                DataTable dt = new DataTable();
                new FbDataAdapter("SELECT * FROM DESTINATION ORDER BY ID", conn).Fill(dt);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("011-000-0000", dt.Rows[0]["TEL"]);
                Assert.Equal("東病院", dt.Rows[1]["HOSP_NAME"]);
                // The new row is expected to receive ID 9 even though ID 8 was deleted.
                Assert.Equal(9, Convert.ToInt32(dt.Rows[1]["ID"]));
            }
        }

        [Fact]
        public void DataEdit_SavesAnEditedCell()
        {
            TestDb.Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA) VALUES ('P521', '2024-05-01', 'A1', '0001', 'HbA1c', '6.2')");

            Drive("Form52", () => Menu("データ編集EToolStripMenuItem_Click"), f =>
            {
                ComboBox cb = Ctl<ComboBox>(f, "comboBox1");
                Assert.DoesNotContain("USERS", cb.Items.Cast<object>().Select(o => o.ToString()));
                // The table list offers only editable tables: USERS is excluded, and so is
                // EXAMINATION, which has no primary key.
                Assert.DoesNotContain("EXAMINATION", cb.Items.Cast<object>().Select(o => o.ToString()));   // 主キーなし
                cb.SelectedItem = "INSPECTION_SUB";
                DataGridView grid = Ctl<DataGridView>(f, "dataGridView1");
                grid.Rows[0].Cells["KEKKA"].Value = "6.5";
                Click(f, "button1_Click");                                    // 保存
                // Only the one changed row is reported as saved.
                Assert.Equal("1件保存しました", Ctl<Label>(f, "label1").Text);
            });

            Assert.Equal("6.5", TestDb.Scalar("SELECT KEKKA FROM INSPECTION_SUB WHERE PTID = 'P521'"));
        }
    }
}
