/*
 * Tests for the DORLENIA main form, run against a real Firebird test database. The constructor
 * seeds two patients with disease, examination and lab rows, and each test builds a FormMain,
 * shows it and reads its private controls by reflection. Selecting a patient in listView2 and
 * switching tabs on tabControl1 drives the form, and the assertions check the lists and grids on
 * each tab. Dispose drops the database, so every test starts from the same seed. The "db"
 * collection keeps these tests from running in parallel with the other tests in that collection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using DORLENIA;

namespace Suite.Tests
{
    /// <summary>
    /// DORLENIA の起動と患者データのプレビュー（FormMain をプログラムと同じく作って表示し、画面を読む）
    /// </summary>
    [Collection("db")]
    public class DorleniaTests : IDisposable
    {
        /// <summary>
        /// Date string shared by every seeded row (SRYYMD, KENSAYMD). The one older request in the
        /// lab test uses a fixed 2020 date so that it differs from this one.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>
        /// xUnit creates a new instance for each test, so this seeding runs once per test.
        /// TestDb.Create must run before any Exec call, because every insert opens
        /// TestDb.ConnectionString.
        /// </summary>
        public DorleniaTests()
        {
            TestDb.Create();
            // 同意済みの患者 D0001 と未同意の患者 D0002
            AddPatient("D0001", "山田 太郎", "同意する");
            AddPatient("D0002", "鈴木 花子", "同意しない");

            // BYOMEI is passed as UTF-8 bytes, and listView1 is expected to show it as text again.
            // RENNUM 1 and 2 set the order that the disease tab assertions rely on.
            Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG) VALUES (@P, @D, @R, @B, '0', '0')",
                "@P", "D0001", "@D", Today, "@R", 1, "@B", Encoding.UTF8.GetBytes("高血圧症"));
            Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG) VALUES (@P, @D, @R, @B, '0', '0')",
                "@P", "D0001", "@D", Today, "@R", 2, "@B", Encoding.UTF8.GetBytes("２型糖尿病"));
            Exec("INSERT INTO DISEASE (PTID, SRYYMD, RENNUM, BYOMEI, UTAGAIFLG, SYUBYOFLG) VALUES (@P, @D, @R, @B, '0', '0')",
                "@P", "D0002", "@D", Today, "@R", 1, "@B", Encoding.UTF8.GetBytes("感冒"));

            // D0001 gets three rows on two slips: slip 1 holds the revisit fee, and slip 2 holds a
            // drug row and a usage row. The usage row's KAISU "14" is what the drug tab shows as
            // "× 14".
            AddExamination("D0001", 1, 1, "12", "112007410", "再診料", "1", "1", "");
            AddExamination("D0001", 2, 1, "21", "620004539", "アムロジピン錠５ｍｇ", "1", "1", "錠");
            AddExamination("D0001", 2, 2, "21", "001000101", "１日１回朝食後", "1", "14", "");
            AddExamination("D0002", 1, 1, "21", "620000001", "ロキソプロフェン錠", "1", "1", "錠");

            // Both D0001 results use request "1-1001", so AddLab's UPDATE OR INSERT leaves one
            // INSPECTION row with two INSPECTION_SUB rows. This is why listView3 shows 1 item and
            // listView4 shows 2.
            AddLab("D0001", "1-1001", "0001", "HbA1c", "7.2");
            AddLab("D0001", "1-1001", "0002", "血糖", "135");
            AddLab("D0002", "1-2001", "0001", "CRP", "0.1");
        }

        public void Dispose()
        {
            // DbAccess は接続プールを使うので、プールを離してからテスト用 DB を消す
            FbConnection.ClearAllPools();
            // Runs after ClearAllPools. Dropping while a pooled connection is still open would
            // fail.
            FbConnection.DropDatabase(TestDb.ConnectionString);
        }

        [Fact]
        public void Start_ListsOnlyConsentedPatients()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                ListView listView2 = Get<ListView>(form, "listView2");

                // Only D0001 ("同意する") is listed. D0002 ("同意しない") is seeded but must be left out.
                Assert.Equal(1, listView2.Items.Count);
                Assert.Equal("D0001", listView2.Items[0].SubItems[1].Text);
                Assert.Equal("山田 太郎", listView2.Items[0].SubItems[2].Text);
                Assert.Equal(4, Get<ComboBox>(form, "comboBox1").Items.Count);
                form.Close();
            }
        }

        [Fact]
        public void ChoosingPatient_TabsShowThatPatientsRows()
        {
            using (FormMain form = new FormMain())
            {
                form.Show();
                ListView listView2 = Get<ListView>(form, "listView2");
                TabControl tabControl1 = Get<TabControl>(form, "tabControl1");

                // Selecting the item only queues the change. DoEvents pumps the message loop so
                // the form's selection handling runs before CurrentPatientID is read.
                listView2.Items[0].Selected = true;
                Application.DoEvents();
                Assert.Equal("D0001", Get<string>(form, "CurrentPatientID"));

                // 病名タブ
                tabControl1.SelectedIndex = 1;
                ListView listView1 = Get<ListView>(form, "listView1");
                Assert.Equal(2, listView1.Items.Count);
                Assert.Equal("高血圧症", listView1.Items[0].Text);
                Assert.Equal("２型糖尿病", listView1.Items[1].Text);

                // 薬歴タブ：伝票2の処方1行（薬剤と用法）
                tabControl1.SelectedIndex = 2;
                DataGridView dataGridView2 = Get<DataGridView>(form, "dataGridView2");
                // Of D0001's two slips, only slip 2 reaches the drug tab, and its two rows merge
                // into one grid row. The drug row's SURYO "1" and UNIT "錠" give "1錠", and the
                // usage row's KAISU gives "× 14".
                Assert.Equal(1, dataGridView2.Rows.Count);
                Assert.StartsWith("アムロジピン錠５ｍｇ 1錠", (string)dataGridView2.Rows[0].Cells[2].Value);
                Assert.Contains("１日１回朝食後 × 14", (string)dataGridView2.Rows[0].Cells[2].Value);

                // 検査タブ：依頼1件とその結果2件
                tabControl1.SelectedIndex = 3;
                ListView listView3 = Get<ListView>(form, "listView3");
                ListView listView4 = Get<ListView>(form, "listView4");
                Assert.Equal(1, listView3.Items.Count);
                // SubItems[6] holds the request number, here the IRAI_NO passed to AddLab.
                Assert.Equal("1-1001", listView3.Items[0].SubItems[6].Text);
                Assert.Equal(2, listView4.Items.Count);
                Assert.Equal("HbA1c", listView4.Items[0].Text);
                Assert.Equal("血糖", listView4.Items[1].Text);

                // 診療行為タブ：伝票ごとに2行
                tabControl1.SelectedIndex = 4;
                DataGridView dataGridView1 = Get<DataGridView>(form, "dataGridView1");
                // The three examination rows on two slips give two grid rows, one per slip. Slip
                // 1's "再診料" comes first.
                Assert.Equal(2, dataGridView1.Rows.Count);
                Assert.Equal("再診料", dataGridView1.Rows[0].Cells[2].Value);
                form.Close();
            }
        }

        /// <summary>「すべて」は指定日より前の検査依頼も出す。検査のない患者に替えると結果の一覧も空になる</summary>
        [Fact]
        public void LabTab_AllShowsOlderRequests_AndAPatientWithoutRequestsShowsNoResults()
        {
            // D0003 has consent but no lab rows, so it is the patient with no requests. The extra
            // 2020 request for D0001 lies before today's date.
            AddPatient("D0003", "佐藤 次郎", "同意する");
            Exec("INSERT INTO INSPECTION (PTID, KENSAYMD, IRAI_NO, NYUGAI_KBN) VALUES ('D0001', '2020-01-10', '1-0901', '外来')");
            Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA, UNIT, HL, SEIJOCHI) VALUES ('D0001', '2020-01-10', '1-0901', '0001', 'HbA1c', '6.8', '', '', '')");
            using (FormMain form = new FormMain())
            {
                form.Show();
                ListView listView2 = Get<ListView>(form, "listView2");
                TabControl tabControl1 = Get<TabControl>(form, "tabControl1");
                // Index 3 of comboBox1 is the "すべて" choice that the summary refers to. It is set
                // before any patient is chosen, so the first load of the lab tab already uses it.
                Get<ComboBox>(form, "comboBox1").SelectedIndex = 3;

                listView2.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "D0001").Selected = true;
                Application.DoEvents();
                tabControl1.SelectedIndex = 3;
                // Today's "1-1001" request plus the 2020 "1-0901" request give 2 items.
                Assert.Equal(2, Get<ListView>(form, "listView3").Items.Count);
                Assert.NotEmpty(Get<ListView>(form, "listView4").Items);

                // Leaves the lab tab before changing patients. The second selection of tab 3 is
                // then a real tab change.
                tabControl1.SelectedIndex = 0;
                // The old item is deselected first, so the only selected item afterwards is D0003.
                listView2.SelectedItems[0].Selected = false;
                listView2.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "D0003").Selected = true;
                Application.DoEvents();
                Assert.Equal("D0003", Get<string>(form, "CurrentPatientID"));
                tabControl1.SelectedIndex = 3;
                // Both lists must be empty. listView4 must not keep D0001's results from the
                // earlier selection.
                Assert.Equal(0, Get<ListView>(form, "listView3").Items.Count);
                Assert.Equal(0, Get<ListView>(form, "listView4").Items.Count);
                form.Close();
            }
        }

        /// <summary>
        /// Reads an instance field, public or not, by exact name. GetField returns null for a
        /// property or a misspelled name, and GetValue then throws, so CurrentPatientID must be a
        /// field. The cast to T throws if the field's type does not match.
        /// </summary>
        private static T Get<T>(object obj, string name)
        {
            FieldInfo fi = obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)fi.GetValue(obj);
        }

        /// <summary>
        /// Each patient needs rows in PATIENT, PATIENT_SUB and PATIENT_SUB2. The consent text goes
        /// into PATIENT_SUB2.CONCENT, and that is the value the start-up list filters on.
        /// </summary>
        private static void AddPatient(string id, string name, string concent)
        {
            Exec("INSERT INTO PATIENT (PTID, NAME, NAME_KANA, BIRTH, SEX, UPDATED) VALUES (@P, @N, 'カナ', '1960-04-01', 1, CURRENT_TIMESTAMP)", "@P", id, "@N", name);
            Exec("INSERT INTO PATIENT_SUB (PTID) VALUES (@P)", "@P", id);
            Exec("INSERT INTO PATIENT_SUB2 (PTID, CONCENT, NYUGAI_KBN) VALUES (@P, @C, '外来')", "@P", id, "@C", concent);
        }

        private static void AddExamination(string id, int denpyo, int rennum, string kbn, string srycd, string name, string suryo, string kaisu, string unit)
        {
            Exec("INSERT INTO EXAMINATION (PTID, SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, BUNDLE_ID, SYUKBN, KBN, SRYCD, NAME, SURYO, KAISU, UNIT, ZAITEN) " +
                 "VALUES (@P, @D, @DN, @R, '2', @DN, @K, @K, @C, @N, @S, @KA, @U, '')",
                "@P", id, "@D", Today, "@DN", denpyo, "@R", rennum, "@K", kbn, "@C", srycd,
                "@N", Encoding.UTF8.GetBytes(name), "@S", suryo, "@KA", kaisu, "@U", unit);
        }

        private static void AddLab(string id, string irai, string code, string name, string kekka)
        {
            // The MATCHING clause turns a second result for the same patient, date and request
            // into an update, not a duplicate request row.
            Exec("UPDATE OR INSERT INTO INSPECTION (PTID, KENSAYMD, IRAI_NO, NYUGAI_KBN) VALUES (@P, @D, @I, '外来') MATCHING (PTID, KENSAYMD, IRAI_NO)",
                "@P", id, "@D", Today, "@I", irai);
            Exec("INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA, UNIT, HL, SEIJOCHI) VALUES (@P, @D, @I, @C, @N, @K, '', '', '')",
                "@P", id, "@D", Today, "@I", irai, "@C", code, "@N", name, "@K", kekka);
        }

        /// <summary>
        /// Opens a fresh connection for each statement, so every seed row is committed on its own.
        /// </summary>
        private static void Exec(string sql, params object[] args)
        {
            using (FbConnection conn = new FbConnection(TestDb.ConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand(sql, conn))
                {
                    // The args alternate parameter name and value: ("@P", "D0001") is one pair,
                    // and an odd count leaves the last name without a value.
                    for (int i = 0; i < args.Length; i += 2) cmd.Parameters.AddWithValue((string)args[i], args[i + 1]);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
