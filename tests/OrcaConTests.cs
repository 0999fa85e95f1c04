/*
 * Runs ORCAConnect.OrcaCon against a local PostgreSQL database holding ORCA-style tables, and
 * checks how each loader fills its result lists. The constructor first deletes, then inserts, rows
 * for two patients in every table listed in Tables. Patient 1 has full data; patient 2 has only
 * number, name, sex and an empty birthday, so it covers the empty results. Dispose deletes the
 * same rows again. Exec opens a fresh connection per statement and binds its arguments as @p0, @p1
 * and so on. Each test builds an OrcaCon, calls one Get method, and compares the filled list
 * fields, mostly checking yyyyMMdd to yyyy-MM-dd conversion and code-to-label mapping.
 */
using System;
using System.Linq;
using Npgsql;
using ORCAConnect;
using Xunit;

// ORCAConnect.OrcaCon を ORCA の代わりの PostgreSQL（stubs/orca/orca.sql, orca/orca@127.0.0.1:5432）に対して動かす。
// 各テストは自分の患者 2 人（内部ID 9100001/9100002）を入れ、終わったら消す。
public class OrcaConTests : IDisposable
{
    /// <summary>
    /// Used only by Exec for seeding and cleanup; OrcaCon receives its connection values separately
    /// in NewCon.
    /// </summary>
    const string PgConn = "Host=127.0.0.1;Port=5432;Username=orca;Password=orca;Database=orca";
    /// <summary>
    /// Patient numbers, which the tests pass to OrcaCon; tbl_ptnum maps them to the internal ids
    /// below.
    /// </summary>
    const string Pt1 = "T9100001";
    const string Pt2 = "T9100002";
    /// <summary>
    /// Internal ids that every seeded table is keyed on and that CleanUp deletes by.
    /// </summary>
    const long Id1 = 9100001;
    const long Id2 = 9100002;

    /// <summary>
    /// CleanUp deletes from each of these tables, so a table filled in the constructor must also be
    /// listed here.
    /// </summary>
    static readonly string[] Tables = { "tbl_ptnum", "tbl_ptinf", "tbl_pthkninf", "tbl_ptkohinf", "tbl_ptbyomei", "tbl_sryact",
                                        "tbl_ptmemoinf", "tbl_ptkinki", "tbl_ptsonota", "tbl_ptmynumber" };

    public OrcaConTests()
    {
        // Clears rows left behind by an earlier run that stopped before Dispose, so inserts don't
        // collide.
        CleanUp();
        // 患者1: 男、保険 2 件（うち 1 件は終了なし）、公費、その他情報、地域番号
        Exec("INSERT INTO tbl_ptnum (ptid, ptnum) VALUES (@p0, @p1), (@p2, @p3)", Id1, Pt1, Id2, Pt2);
        Exec("INSERT INTO tbl_ptinf (ptid, name, kananame, sex, birthday, abo, rh, job, keitai_tel, email, fax, home_post, home_adrs, home_banti," +
             " home_tel1, home_tel2, renraku_name, renraku_post, renraku_adrs, renraku_banti, renraku_tel1, renraku_tel2," +
             " taboo_1, taboo_2, allergy_1, allergy_2, kansensyo_1, kansensyo_2, comment_1, comment_2) VALUES" +
             " (@p0, @p1, @p2, '1', '19500401', 'A', '+', '会社員', '090-1111-2222', 'taro@example.jp', '03-0000-0001', '1130021', '東京都文京区本駒込', '２－２８－１６'," +
             " '03-0000-0002', '03-0000-0003', '山田 花子', '1500001', '東京都渋谷区神宮前', '１－１', '03-0000-0004', '090-0000-0005'," +
             " '禁忌１', '禁忌２', 'ペニシリン', '卵', 'HBs', 'HCV', 'コメント１', 'コメント２')", Id1, "山田 太郎", "ヤマダ タロウ");
        // The empty birthday is what makes the test expect Birth to be "" for patient 2.
        Exec("INSERT INTO tbl_ptinf (ptid, name, kananame, sex, birthday) VALUES (@p0, '佐藤 花子', 'サトウ ハナコ', '2', '')", Id2);
        // The first policy ends 99999999, which the loader turns into an empty End_Date; the
        // second ends 2020-03-31 and has sakjokbn '1'.
        Exec("INSERT INTO tbl_pthkninf (ptid, hknid, hknnum, hknname, hknjanum, kigo, num, honkzkkbn, tekstymd, tekedymd, sakjokbn) VALUES" +
             " (@p0, 1, '060', '国保', '138057', '記号１', '1234', '1', '20200401', '99999999', '0')," +
             " (@p0, 2, '001', '協会', '01130012', '記号２', '5678', '2', '20180101', '20200331', '1')", Id1);
        Exec("INSERT INTO tbl_ptkohinf (ptid, kohid, kohname, ftnjanum, jkysnum, tekstymd, tekedymd, sakjokbn) VALUES" +
             " (@p0, 1, '生活保護', '12136010', '1234567', '20230101', '99999999', '0')", Id1);
        // An empty taiin_date gives an empty Taiin_Date; nyuin_date 20240201 must come back
        // parseable as 2024-02-01.
        Exec("INSERT INTO tbl_ptsonota (ptid, area_id, concent, care_num, kaigo, kaigo_level, nyugai_kbn, nyuin_date, taiin_date, byoto, nyuin_money) VALUES" +
             " (@p0, 'A01', '同意する', '131000', '22', '20230501', '入院', '20240201', '', '３階東', '50000')", Id1);
        Exec("INSERT INTO tbl_ptmynumber (ptid, id_num, id_key, id_value, biko) VALUES (@p0, 1, 'KEY1', 'VALUE1', 'マイポータル地域番号')", Id1);

        // 病名: 継続・治癒・死亡・中止・移行
        Exec("INSERT INTO tbl_ptbyomei (ptid, sryka, sryymd, byomei, hknbyomeicd, byomeicd_1, byomeicd_2, manseikbn, nyugaikbn, tenkikbn, tenkiymd," +
             " utagaiflg, syubyoflg, byomeihenflg, hknbyomeiflg) VALUES" +
             " (@p0, '01', '20240101', '高血圧症', '8833421', '8833421', '', '1', '2', '', '', '0', '1', '0', '1')," +
             " (@p0, '01', '20240102', '急性上気道炎', '4659007', '4659007', '', '0', '2', '1', '20240120', '0', '0', '0', '1')," +
             " (@p0, '01', '20240103', '肺炎', '4860008', '4860008', '', '0', '1', '2', '20240203', '1', '0', '0', '1')," +
             " (@p0, '01', '20240104', '腰痛症', '7242016', '7242016', '', '0', '2', '3', '20240210', '0', '0', '0', '1')," +
             " (@p0, '01', '20240105', '糖尿病', '2500015', '2500015', '', '1', '2', '4', '20240301', '0', '0', '0', '1')", Id1);

        // 診療行為: 1/5 外来 2 行、2/10 外来 1 行 + 入院 1 行、3/1 外来 1 行 + 入院 1 行
        Exec("INSERT INTO tbl_sryact (ptid, sryymd, denpnum, rennum, nyugaikbn, sryka, drcd, zainum, srysyukbn, srykbn, srycd, jlac10, name, srysuryo, srykaisu, taniname, zaiten) VALUES" +
             " (@p0, '20240105', 1, 1, '2', '01', '10001', 1, '210', '21', '620000001', '', 'ロキソニン錠６０ｍｇ', '3', '7', '錠', '12')," +
             " (@p0, '20240105', 1, 2, '2', '01', '10001', 2, '600', '60', '160000310', '3D010000002327101', 'ＨｂＡ１ｃ', '1', '1', '', '49')," +
             " (@p0, '20240210', 2, 1, '2', '01', '10001', 1, '310', '31', '640000001', '', '注射薬Ａ', '1', '1', 'Ａ', '20')," +
             " (@p0, '20240210', 3, 1, '1', '01', '10001', 1, '900', '90', '190000001', '', '入院料', '1', '1', '', '1500')," +
             " (@p0, '20240301', 4, 1, '2', '01', '10001', 1, '120', '12', '112007410', '', '再診料', '1', '1', '', '73')," +
             " (@p0, '20240301', 5, 1, '1', '01', '10001', 1, '900', '90', '190000001', '', '入院料', '1', '1', '', '1500')", Id1);

        // The doubled quote in 'メモ''二' is SQL escaping; the stored memo has a single quote, as the
        // memo test expects.
        Exec("INSERT INTO tbl_ptmemoinf (ptid, sryymd, memokbn, rennum, sryka, memo) VALUES" +
             " (@p0, '20240105', 1, 1, '01', 'メモ一'), (@p0, '20240210', 2, 1, '01', 'メモ''二')", Id1);
        // Each date differs, so the positional comparison in the memo test catches any field
        // swapped by the loader.
        Exec("INSERT INTO tbl_ptkinki (ptid, srycd, name, yukoedymd, kinkistymd, touyoymd, creymd, upymd) VALUES" +
             " (@p0, '620000001', 'ロキソニン錠６０ｍｇ', '99999999', '20240105', '20240106', '20240107', '20240108')", Id1);
    }

    public void Dispose()
    {
        CleanUp();
    }

    static void CleanUp()
    {
        foreach (string t in Tables)
        {
            // Only the table name is concatenated, and it comes from the fixed Tables array; the
            // ids go in as parameters.
            Exec("DELETE FROM " + t + " WHERE ptid IN (@p0, @p1)", Id1, Id2);
        }
    }

    static void Exec(string sql, params object[] values)
    {
        // A new connection per statement, closed by using, so seeding holds no connection open
        // during the test.
        using (NpgsqlConnection con = new NpgsqlConnection(PgConn))
        {
            con.Open();
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Names "p0", "p1" and so on match the @p0, @p1 placeholders in the SQL by
                    // position in values.
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                cmd.ExecuteNonQuery();
            }
        }
    }

    // DocCreate と同じ引数（MySetting の既定値、ホストだけこの機械）
    static OrcaCon NewCon()
    {
        // The failure test varies the third argument as the password and the fourth as the port.
        return new OrcaCon("127.0.0.1", "orca", "orca", "5432", "orca", "UTF-8");
    }

    [Fact]
    public void GetPatientAll_FillsEveryPartForAllPatients()
    {
        OrcaCon oc = NewCon();
        // Both calls report success as 0.
        Assert.Equal(0, oc.ConnectCheck());
        Assert.Equal(0, oc.GetPatientAll());

        // The list may hold other patients in the same database, so each seeded patient is picked
        // by trimmed number.
        Personal p1 = oc.PersonalList.Single(p => p._Patient.ID.Trim() == Pt1);
        Personal p2 = oc.PersonalList.Single(p => p._Patient.ID.Trim() == Pt2);

        Patient pt = p1._Patient;
        Assert.Equal("山田 太郎", pt.Name);
        Assert.Equal("ヤマダ タロウ", pt.KanaName);
        Assert.Equal("1", pt.Sex);
        // The stored 19500401 comes back as 1950-04-01.
        Assert.Equal("1950-04-01", pt.Birth);
        Assert.Equal(new[] { "A", "+", "会社員", "090-1111-2222", "taro@example.jp", "03-0000-0001", "1130021", "東京都文京区本駒込", "２－２８－１６",
                             "03-0000-0002", "03-0000-0003", "山田 花子", "1500001", "東京都渋谷区神宮前", "１－１", "03-0000-0004", "090-0000-0005",
                             "禁忌１", "禁忌２", "ペニシリン", "卵", "HBs", "HCV", "コメント１", "コメント２" },
                     new[] { pt.ABO, pt.RH, pt.Job, pt.Mobile, pt.EMail, pt.Fax, pt.HomePost, pt.HomeAdrs1, pt.HomeAdrs2,
                             pt.HomeTel1, pt.HomeTel2, pt.RenrakuName, pt.RenrakuPost, pt.RenrakuAdrs1, pt.RenrakuAdrs2, pt.RenrakuTel1, pt.RenrakuTel2,
                             pt.taboo1, pt.taboo2, pt.allergy1, pt.allergy2, pt.kansensyo1, pt.kansensyo2, pt.comment1, pt.comment2 });

        // 保険: Firebird へ入る日付は yyyy-MM-dd、終了なし（99999999）は空、元の文字は Start_Str/End_Str
        Assert.Equal(2, p1._InsuranceList.Count);
        Insurance i1 = p1._InsuranceList[0];
        // Start 20200401 becomes 2020-04-01 and end 99999999 becomes "", while Start_Str and
        // End_Str keep the raw values.
        Assert.Equal(new[] { "1", "060", "国保", "138057", "記号１", "1234", "1", "2020-04-01", "", "20200401", "99999999", "0" },
                     new[] { i1.rennum, i1.Syubetsu, i1.Name, i1.H_bango, i1.Kigo, i1.Bango, i1.HonKzk_Kbn, i1.Start_Date, i1.End_Date, i1.Start_Str, i1.End_Str, i1.Del_Flg });
        Insurance i2 = p1._InsuranceList[1];
        Assert.Equal(new[] { "2", "2018-01-01", "2020-03-31", "1" }, new[] { i2.rennum, i2.Start_Date, i2.End_Date, i2.Del_Flg });

        // 公費も一括取得で入る（Form1 の全患者取り込みは _KouhiList を読む）
        Kouhi k = p1._KouhiList.Single();
        Assert.Equal(new[] { "1", "生活保護", "12136010", "1234567", "2023-01-01", "", "20230101", "99999999", "0" },
                     new[] { k.rennum, k.Name, k.FutanNum, k.JyukyuNum, k.Start_Date, k.End_Date, k.Start_Str, k.End_Str, k.Del_Flg });

        // その他: 入院日は DateTime.TryParse で読める形、退院日なしは空
        Other o = p1._Other;
        // Other.ID carries the patient number, not the internal id.
        Assert.Equal(Pt1, o.ID);
        Assert.Equal(new[] { "A01", "同意する", "131000", "22", "2023-05-01", "入院", "３階東", "50000" },
                     new[] { o.Area_ID, o.Concent, o.Care_Num, o.Kaigo, o.Kaigo_Level, o.Nyugai_Kbn, o.Byoto, o.Nyuin_Money });
        DateTime dt;
        // The admission date is only required to parse as a DateTime, so its exact text format is
        // not fixed here.
        Assert.True(DateTime.TryParse(o.Nyuin_Date, out dt));
        Assert.Equal(new DateTime(2024, 2, 1), dt);
        Assert.Equal("", o.Taiin_Date);

        MyNumber mn = p1._MyNumberList.Single();
        Assert.Equal(new[] { "1", "KEY1", "VALUE1", "マイポータル地域番号" }, new[] { mn.ID_NUM, mn.ID_KEY, mn.ID_VALUE, mn.BIKO });

        // 患者2: 女、誕生日なし、保険・公費・その他・地域番号なし
        Assert.Equal("2", p2._Patient.Sex);
        Assert.Equal("", p2._Patient.Birth);
        Assert.Equal("", p2._Patient.ABO);
        Assert.Empty(p2._InsuranceList);
        Assert.Empty(p2._KouhiList);
        Assert.Empty(p2._MyNumberList);
        // Patient 2 has no tbl_ptsonota row, yet _Other is still present, with an empty ID.
        Assert.Equal("", p2._Other.ID);
    }

    [Fact]
    public void GetPatientAll_OnePatientNumber_AndGetKouhi()
    {
        OrcaCon oc = NewCon();
        // 入力された患者番号（前後の空白は除く）の 1 人だけ
        Assert.Equal(0, oc.GetPatientAll(" " + Pt1 + " "));
        Personal p = oc.PersonalList.Single();
        Assert.Equal(Pt1, p._Patient.ID);
        Assert.Equal(2, p._InsuranceList.Count);
        Assert.Equal("同意する", p._Other.Concent);

        // 無い番号は 0 件で正常終了
        Assert.Equal(0, oc.GetPatientAll("T9100999"));
        Assert.Empty(oc.PersonalList);

        // GetKouhi fills the KouhiList property, which is separate from the per-patient
        // _KouhiList.
        oc.GetKouhi(Pt1);
        Kouhi k = oc.KouhiList.Single();
        Assert.Equal(new[] { "1", "生活保護", "12136010", "1234567", "2023-01-01", "" },
                     new[] { k.rennum, k.Name, k.FutanNum, k.JyukyuNum, k.Start_Date, k.End_Date });
        oc.GetKouhi(Pt2);
        Assert.Empty(oc.KouhiList);
    }

    [Fact]
    public void GetDisease_GivesDatesAndOutcomeLabels()
    {
        OrcaCon oc = NewCon();
        oc.GetDisease(Pt1);
        Assert.Equal(5, oc.DiseaseList.Count);
        // DBRead はこの転帰の名称で絞り込む（継続は空）
        Assert.Equal(new[] { "", "治癒", "死亡", "中止", "移行" }, oc.DiseaseList.Select(d => d.TenkiKbn).ToArray());
        Assert.Equal(new[] { "", "2024-01-20", "2024-02-03", "2024-02-10", "2024-03-01" }, oc.DiseaseList.Select(d => d.TenkiDate).ToArray());

        Disease d0 = oc.DiseaseList[0];
        // Class1 and Class2 have no source column in the seed and come back empty.
        Assert.Equal(new[] { Pt1, "01", "2024-01-01", "高血圧症", "8833421", "8833421", "", "1", "2", "0", "1", "0", "1", "", "" },
                     new[] { d0.ID, d0.SinryoKa, d0.SinryoDate, d0.Name, d0.HknByomeiCD, d0.ByomeiCD1, d0.ByomeiCD2, d0.ManseiKbn, d0.NyugaiKbn,
                             d0.UtagaiFlg, d0.SyubyoFlg, d0.ByomeiHenFlg, d0.HknByomeiFlg, d0.Class1, d0.Class2 });

        oc.GetDisease(Pt2);
        Assert.Empty(oc.DiseaseList);
    }

    [Fact]
    public void GetExamination_AllRangeAndLastDay_SplitIntoOutpatientAndInpatient()
    {
        OrcaCon oc = NewCon();

        oc.GetExamination(Pt1);
        // Only the four outpatient rows (nyugaikbn '2') are in ExaminationList; the two nyugaikbn
        // '1' rows on 02-10 and 03-01 go to NyuinExaminationList.
        Assert.Equal(new[] { "2024-01-05", "2024-01-05", "2024-02-10", "2024-03-01" }, oc.ExaminationList.Select(e => e.SinryoDate).ToArray());
        Assert.Equal(new[] { "2024-02-10", "2024-03-01" }, oc.NyuinExaminationList.Select(e => e.SinryoDate).ToArray());
        Assert.All(oc.NyuinExaminationList, e => Assert.Equal("1", e.NyugaiKbn));
        // Index 1 is the second 2024-01-05 row: zainum becomes BundleID, srysyukbn becomes SyuKbn,
        // and jlac10 becomes JLAC_CD.
        Examination e1 = oc.ExaminationList[1];
        Assert.Equal(new[] { "1", "2", "2", "01", "10001", "2", "600", "60", "160000310", "3D010000002327101", "ＨｂＡ１ｃ", "1", "1", "", "49" },
                     new[] { e1.DenpyoNo, e1.Renban, e1.NyugaiKbn, e1.SinryoKa, e1.DrCD, e1.BundleID, e1.SyuKbn, e1.Kbn, e1.CD, e1.JLAC_CD,
                             e1.Name, e1.Suryo, e1.Kaisu, e1.Unit, e1.Zaiten });

        // 期間指定（yyyyMMdd、両端を含む）
        oc.GetExamination(Pt1, "20240105", "20240210");
        Assert.Equal(new[] { "2024-01-05", "2024-01-05", "2024-02-10" }, oc.ExaminationList.Select(e => e.SinryoDate).ToArray());
        Assert.Equal(new[] { "2024-02-10" }, oc.NyuinExaminationList.Select(e => e.SinryoDate).ToArray());
        oc.GetExamination(Pt1, "20240106", "20240209");
        Assert.Empty(oc.ExaminationList);
        Assert.Empty(oc.NyuinExaminationList);

        // 最終診療日だけ（前の呼び出しの行は残らない）
        oc.GetExaminationLast(Pt1);
        Assert.Equal("再診料", oc.ExaminationList.Single().Name);
        Assert.Equal("2024-03-01", oc.ExaminationList.Single().SinryoDate);
        Assert.Equal("2024-03-01", oc.NyuinExaminationList.Single().SinryoDate);

        oc.GetExaminationLast(Pt2);
        Assert.Empty(oc.ExaminationList);
        Assert.Empty(oc.NyuinExaminationList);
    }

    [Fact]
    public void GetMemoAndPtKinki_KeepOrcaDates()
    {
        OrcaCon oc = NewCon();
        oc.GetMemo(Pt1);
        Assert.Equal(2, oc.MemoList.Count);
        Memo m = oc.MemoList[1];
        // DBRead は SryYMD を Substring で yyyy-MM-dd にする
        Assert.Equal("20240210", m.SryYMD);
        Assert.Equal(2, m.Kbn);
        Assert.Equal(1, m.Rennum);
        Assert.Equal("01", m.Sryka);
        Assert.Equal("メモ'二", m.MemoData);

        oc.GetPtKinki(Pt1);
        Kinki k = oc.KinkiList.Single();
        // Kinki dates also keep their raw form, including 99999999.
        Assert.Equal(new[] { "620000001", "ロキソニン錠６０ｍｇ", "99999999", "20240105", "20240106", "20240107", "20240108" },
                     new[] { k.SryCD, k.SryName, k.YukoEdYmd, k.KinkiStYmd, k.TouyoYmd, k.CreYmd, k.UpYmd });

        oc.GetMemo(Pt2);
        oc.GetPtKinki(Pt2);
        Assert.Empty(oc.MemoList);
        Assert.Empty(oc.KinkiList);
    }

    [Fact]
    public void FailedConnection_GivesNonzeroAndErrorFields()
    {
        // 使われていないポート
        OrcaCon oc = new OrcaCon("127.0.0.1", "orca", "orca", "5439", "orca", "UTF-8");
        Assert.NotEqual(0, oc.ConnectCheck());
        // A failed check fills both error fields.
        Assert.NotEqual("", oc.ErrorMessage);
        Assert.NotEqual("", oc.ErrorMessageSub);

        Assert.NotEqual(0, oc.GetPatientAll());
        Assert.NotEqual("", oc.ErrorMessage);
        // After a failed load PersonalList is empty rather than left null.
        Assert.Empty(oc.PersonalList);

        // パスワード違い
        oc = new OrcaCon("127.0.0.1", "orca", "wrong", "5432", "orca", "UTF-8");
        Assert.NotEqual(0, oc.ConnectCheck());
        // 28P01 is the PostgreSQL SQLSTATE for a wrong password; it may appear in either error
        // field.
        Assert.Contains("28P01", oc.ErrorMessage + oc.ErrorMessageSub);
        Assert.NotEqual(0, oc.GetPatientAll(Pt1));
        Assert.NotEqual("", oc.ErrorMessage);
    }
}
