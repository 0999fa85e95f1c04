/*
 * Reads patients, insurance, public-expense, disease, procedure, memo, contraindicated-drug and
 * master data from an ORCA PostgreSQL database through Npgsql, and stores each result in a public
 * list field that the caller reads after the call. The constructor builds a connection string
 * once. Every read method opens its own connection via Open, runs parameterized SELECTs through
 * Select or its own NpgsqlCommand, and converts columns with Str and DateStr. Each getter replaces
 * its target list with a new one before reading, so a later call discards earlier results.
 * ConnectCheck, GetPatientAll and GetMaster catch exceptions and report them through the error
 * fields with a -1 return, while GetKouhi, GetDisease, the GetExamination variants, GetMemo and
 * GetPtKinki let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Npgsql;

namespace ORCAConnect
{
    /// <summary>
    /// ORCA（日レセ）の PostgreSQL データベースから患者・病名・診療行為等を読み込むクラス
    /// </summary>
    public class OrcaCon
    {
        /// <summary>
        /// Built once in the constructor and reused by Open for every query; the instance holds no
        /// open connection between calls.
        /// </summary>
        string _connectionString;

        //エラー情報（GetPatientAll / ConnectCheck が失敗したときに設定）
        public string ErrorMessage = "";
        /// <summary>
        /// Full exception text from Exception.ToString, including any inner exception and the stack
        /// trace, set by SetError together with ErrorMessage.
        /// </summary>
        public string ErrorMessageSub = "";
        /// <summary>
        /// Holds the SQL text last passed to Select or recorded by GetMaster, so after a failure it
        /// shows the statement being run. It stays empty when the failure happens inside Open,
        /// because ConnectCheck, GetPatient and GetMaster clear it first.
        /// </summary>
        public string ErrorSQL = "";

        /// <summary>
        /// Filled only by GetPatient. During that call each Personal is also indexed by ptid, so
        /// the later queries can attach their rows to it.
        /// </summary>
        public List<Personal> PersonalList = new List<Personal>();
        public List<Kouhi> KouhiList = new List<Kouhi>();
        public List<Disease> DiseaseList = new List<Disease>();
        /// <summary>
        /// GetExaminationList splits rows between this list and NyuinExaminationList by the
        /// NyugaiKbn value "1". Both lists are replaced on every examination call, even when the
        /// query returns nothing.
        /// </summary>
        public List<Examination> ExaminationList = new List<Examination>();         //外来
        public List<Examination> NyuinExaminationList = new List<Examination>();    //入院
        public List<Memo> MemoList = new List<Memo>();
        public List<Kinki> KinkiList = new List<Kinki>();
        public List<Master> MasterList = new List<Master>();

        /// <summary>
        /// 接続先の設定（port は文字列、encode は "UTF-8" 等の文字コード名）
        /// </summary>
        public OrcaCon(string host, string user, string pass, string port, string dbName, string encode)
        {
            // port must parse as an integer: int.Parse throws FormatException, OverflowException
            // or ArgumentNullException otherwise, and nothing in the constructor catches it.
            NpgsqlConnectionStringBuilder sb = new NpgsqlConnectionStringBuilder();
            sb.Host = host;
            sb.Username = user;
            sb.Password = pass;
            sb.Port = int.Parse(port);
            sb.Database = dbName;
            // With a null or empty encode, the builder keeps Npgsql's default encoding settings.
            if (!string.IsNullOrEmpty(encode))
            {
                //.NET 側の文字コードとサーバーへ伝える client_encoding を合わせる
                sb.Encoding = encode;
                sb.ClientEncoding = encode;
            }
            _connectionString = sb.ConnectionString;
        }

        /// <summary>
        /// 接続確認　0:接続可　-1:接続不可（エラー情報を設定）
        /// </summary>
        public int ConnectCheck()
        {
            // Cleared so that a connection failure does not leave SQL from an earlier call in
            // ErrorSQL.
            ErrorSQL = "";
            try
            {
                // Opening the connection is the whole test: Open throws if the host, port,
                // credentials or database are wrong, and the using block disposes the connection
                // either way.
                using (NpgsqlConnection con = Open())
                {
                    con.Close();
                }
                return 0;
            }
            catch (Exception ex)
            {
                SetError(ex);
                return -1;
            }
        }

        /// <summary>
        /// 全患者の取得　0:正常　-1:エラー（エラー情報を設定）
        /// </summary>
        public int GetPatientAll()
        {
            // Passing null makes GetPatient leave out both the WHERE fragment and the @ptnum
            // parameter, so every row of tbl_ptnum is read.
            return GetPatient(null);
        }

        /// <summary>
        /// 患者番号指定の取得　0:正常　-1:エラー（エラー情報を設定）
        /// </summary>
        public int GetPatientAll(string ptnum)
        {
            // ptnum must not be null, because Trim is called on it here, outside GetPatient's try
            // block. Surrounding spaces are removed before the value is bound as @ptnum.
            return GetPatient(ptnum.Trim());
        }

        /// <summary>
        /// 患者情報を表ごとにまとめて読み、PersonalList を作る（ptnum が null なら全患者）
        /// </summary>
        private int GetPatient(string ptnum)
        {
            // The list is replaced before the try, so after a -1 return it holds whatever patients
            // were read before the failure.
            PersonalList = new List<Personal>();
            ErrorSQL = "";
            // The same fragment is appended to all five queries. The patient number itself is
            // always bound as a parameter and never concatenated into the text.
            string where = (ptnum == null) ? "" : " WHERE n.ptnum = @ptnum";
            // Maps ptid, the first column of every query here and read with GetInt64, to its
            // Personal. Insurance, public-expense, other-info and MyNumber rows can then be
            // attached without another lookup query.
            Dictionary<long, Personal> dic = new Dictionary<long, Personal>();
            try
            {
                // All five SELECTs share this one connection and run one after another; each
                // reader is disposed by its using block before the next command is executed.
                using (NpgsqlConnection con = Open())
                {
                    //患者基本情報
                    string sql = "SELECT n.ptid, n.ptnum, p.name, p.kananame, p.sex, p.birthday, p.abo, p.rh, p.job, p.keitai_tel, p.email, p.fax,"
                               + " p.home_post, p.home_adrs, p.home_banti, p.home_tel1, p.home_tel2,"
                               + " p.renraku_name, p.renraku_post, p.renraku_adrs, p.renraku_banti, p.renraku_tel1, p.renraku_tel2,"
                               + " p.taboo_1, p.taboo_2, p.allergy_1, p.allergy_2, p.kansensyo_1, p.kansensyo_2, p.comment_1, p.comment_2"
                               + " FROM tbl_ptnum n INNER JOIN tbl_ptinf p ON p.ptid = n.ptid" + where + " ORDER BY n.ptnum";
                    using (NpgsqlDataReader dr = Select(con, sql, ptnum))
                    {
                        while (dr.Read())
                        {
                            Personal ps = new Personal();
                            ps._Patient.ID = Str(dr, "ptnum");
                            ps._Patient.Name = Str(dr, "name");
                            ps._Patient.KanaName = Str(dr, "kananame");
                            ps._Patient.Sex = Str(dr, "sex");
                            ps._Patient.Birth = DateStr(Str(dr, "birthday"));
                            ps._Patient.ABO = Str(dr, "abo");
                            ps._Patient.RH = Str(dr, "rh");
                            ps._Patient.Job = Str(dr, "job");
                            ps._Patient.Mobile = Str(dr, "keitai_tel");
                            ps._Patient.EMail = Str(dr, "email");
                            ps._Patient.Fax = Str(dr, "fax");
                            ps._Patient.HomePost = Str(dr, "home_post");
                            ps._Patient.HomeAdrs1 = Str(dr, "home_adrs");
                            ps._Patient.HomeAdrs2 = Str(dr, "home_banti");
                            ps._Patient.HomeTel1 = Str(dr, "home_tel1");
                            ps._Patient.HomeTel2 = Str(dr, "home_tel2");
                            ps._Patient.RenrakuName = Str(dr, "renraku_name");
                            ps._Patient.RenrakuPost = Str(dr, "renraku_post");
                            ps._Patient.RenrakuAdrs1 = Str(dr, "renraku_adrs");
                            ps._Patient.RenrakuAdrs2 = Str(dr, "renraku_banti");
                            ps._Patient.RenrakuTel1 = Str(dr, "renraku_tel1");
                            ps._Patient.RenrakuTel2 = Str(dr, "renraku_tel2");
                            ps._Patient.taboo1 = Str(dr, "taboo_1");
                            ps._Patient.taboo2 = Str(dr, "taboo_2");
                            ps._Patient.allergy1 = Str(dr, "allergy_1");
                            ps._Patient.allergy2 = Str(dr, "allergy_2");
                            ps._Patient.kansensyo1 = Str(dr, "kansensyo_1");
                            ps._Patient.kansensyo2 = Str(dr, "kansensyo_2");
                            ps._Patient.comment1 = Str(dr, "comment_1");
                            ps._Patient.comment2 = Str(dr, "comment_2");
                            // Dictionary.Add throws on a repeated ptid, and the catch below turns
                            // that into a -1 return.
                            dic.Add(dr.GetInt64(0), ps);
                            PersonalList.Add(ps);
                        }
                    }

                    //保険情報
                    sql = "SELECT h.ptid, n.ptnum, h.hknid, h.hknnum, h.hknname, h.hknjanum, h.kigo, h.num, h.honkzkkbn, h.tekstymd, h.tekedymd, h.sakjokbn"
                        + " FROM tbl_ptnum n INNER JOIN tbl_pthkninf h ON h.ptid = n.ptid" + where + " ORDER BY h.ptid, h.hknid";
                    using (NpgsqlDataReader dr = Select(con, sql, ptnum))
                    {
                        while (dr.Read())
                        {
                            Personal ps;
                            // Rows whose ptid was not loaded by the first query are skipped; the
                            // same check guards each of the three queries that follow.
                            if (!dic.TryGetValue(dr.GetInt64(0), out ps)) continue;
                            Insurance ins = new Insurance();
                            ins.ID = Str(dr, "ptnum");
                            ins.rennum = Str(dr, "hknid");
                            ins.Syubetsu = Str(dr, "hknnum");
                            ins.Name = Str(dr, "hknname");
                            ins.H_bango = Str(dr, "hknjanum");
                            ins.Kigo = Str(dr, "kigo");
                            ins.Bango = Str(dr, "num");
                            ins.HonKzk_Kbn = Str(dr, "honkzkkbn");
                            ins.Start_Date = DateStr(Str(dr, "tekstymd"));
                            ins.End_Date = DateStr(Str(dr, "tekedymd"));
                            // The raw stored text is kept next to the formatted date, because
                            // DateStr turns any value that is not a valid yyyyMMdd date into an
                            // empty string.
                            ins.Start_Str = Str(dr, "tekstymd");
                            ins.End_Str = Str(dr, "tekedymd");
                            ins.Del_Flg = Str(dr, "sakjokbn");
                            ps._InsuranceList.Add(ins);
                        }
                    }

                    //公費情報
                    sql = KouhiSQL + where + " ORDER BY k.ptid, k.kohid";
                    using (NpgsqlDataReader dr = Select(con, sql, ptnum))
                    {
                        while (dr.Read())
                        {
                            Personal ps;
                            if (!dic.TryGetValue(dr.GetInt64(0), out ps)) continue;
                            ps._KouhiList.Add(ReadKouhi(dr));
                        }
                    }

                    //その他情報
                    sql = "SELECT s.ptid, n.ptnum, s.area_id, s.concent, s.care_num, s.kaigo, s.kaigo_level, s.nyugai_kbn, s.nyuin_date, s.taiin_date, s.byoto, s.nyuin_money"
                        + " FROM tbl_ptnum n INNER JOIN tbl_ptsonota s ON s.ptid = n.ptid" + where;
                    using (NpgsqlDataReader dr = Select(con, sql, ptnum))
                    {
                        while (dr.Read())
                        {
                            Personal ps;
                            if (!dic.TryGetValue(dr.GetInt64(0), out ps)) continue;
                            // These are assignments, not appends, so if one ptid has several
                            // tbl_ptsonota rows the last row read wins. The query has no ORDER BY
                            // to fix which row that is.
                            ps._Other.ID = Str(dr, "ptnum");
                            ps._Other.Area_ID = Str(dr, "area_id");
                            ps._Other.Concent = Str(dr, "concent");
                            ps._Other.Care_Num = Str(dr, "care_num");
                            ps._Other.Kaigo = Str(dr, "kaigo");
                            ps._Other.Kaigo_Level = DateStr(Str(dr, "kaigo_level"));
                            ps._Other.Nyugai_Kbn = Str(dr, "nyugai_kbn");
                            ps._Other.Nyuin_Date = DateStr(Str(dr, "nyuin_date"));
                            ps._Other.Taiin_Date = DateStr(Str(dr, "taiin_date"));
                            ps._Other.Byoto = Str(dr, "byoto");
                            ps._Other.Nyuin_Money = Str(dr, "nyuin_money");
                        }
                    }

                    //マイポータル地域番号
                    sql = "SELECT m.ptid, m.id_num, m.id_key, m.id_value, m.biko"
                        + " FROM tbl_ptnum n INNER JOIN tbl_ptmynumber m ON m.ptid = n.ptid" + where + " ORDER BY m.ptid, m.id_num";
                    using (NpgsqlDataReader dr = Select(con, sql, ptnum))
                    {
                        while (dr.Read())
                        {
                            Personal ps;
                            if (!dic.TryGetValue(dr.GetInt64(0), out ps)) continue;
                            MyNumber mn = new MyNumber();
                            mn.ID_NUM = Str(dr, "id_num");
                            mn.ID_KEY = Str(dr, "id_key");
                            mn.ID_VALUE = Str(dr, "id_value");
                            mn.BIKO = Str(dr, "biko");
                            ps._MyNumberList.Add(mn);
                        }
                    }
                    con.Close();
                }
                return 0;
            }
            catch (Exception ex)
            {
                SetError(ex);
                return -1;
            }
        }

        /// <summary>
        /// Shared by GetPatient and GetKouhi. ReadKouhi reads columns by name, so every name it
        /// uses must appear in this SELECT.
        /// </summary>
        const string KouhiSQL = "SELECT k.ptid, n.ptnum, k.kohid, k.kohname, k.ftnjanum, k.jkysnum, k.tekstymd, k.tekedymd, k.sakjokbn"
                              + " FROM tbl_ptnum n INNER JOIN tbl_ptkohinf k ON k.ptid = n.ptid";

        /// <summary>
        /// Converts only the current row; the caller advances the reader and decides which list
        /// receives the result.
        /// </summary>
        private Kouhi ReadKouhi(NpgsqlDataReader dr)
        {
            Kouhi kh = new Kouhi();
            kh.ID = Str(dr, "ptnum");
            kh.rennum = Str(dr, "kohid");
            kh.Name = Str(dr, "kohname");
            kh.FutanNum = Str(dr, "ftnjanum");
            kh.JyukyuNum = Str(dr, "jkysnum");
            kh.Start_Date = DateStr(Str(dr, "tekstymd"));
            kh.End_Date = DateStr(Str(dr, "tekedymd"));
            kh.Start_Str = Str(dr, "tekstymd");
            kh.End_Str = Str(dr, "tekedymd");
            kh.Del_Flg = Str(dr, "sakjokbn");
            return kh;
        }

        /// <summary>
        /// 公費情報の取得（KouhiList）
        /// </summary>
        public void GetKouhi(string ptnum)
        {
            // There is no try/catch, so a failure reaches the caller, ErrorMessage is not set, and
            // KouhiList holds only the rows read before the failure. A null ptnum throws at Trim.
            KouhiList = new List<Kouhi>();
            // The reader is declared in the same using chain as the connection, so it is disposed
            // before the connection.
            using (NpgsqlConnection con = Open())
            using (NpgsqlDataReader dr = Select(con, KouhiSQL + " WHERE n.ptnum = @ptnum ORDER BY k.kohid", ptnum.Trim()))
            {
                while (dr.Read())
                {
                    KouhiList.Add(ReadKouhi(dr));
                }
            }
        }

        /// <summary>
        /// 病名の取得（DiseaseList）
        /// </summary>
        public void GetDisease(string ptnum)
        {
            // An unknown ptnum matches no row and leaves DiseaseList empty. Rows come back ordered
            // by diagnosis date and then department.
            DiseaseList = new List<Disease>();
            string sql = "SELECT n.ptnum, b.sryka, b.sryymd, b.byomei, b.hknbyomeicd, b.byomeicd_1, b.byomeicd_2, b.byomeicd_3, b.byomeicd_4, b.byomeicd_5,"
                       + " b.manseikbn, b.nyugaikbn, b.tenkikbn, b.tenkiymd, b.utagaiflg, b.syubyoflg, b.byomeihenflg, b.hknbyomeiflg"
                       + " FROM tbl_ptnum n INNER JOIN tbl_ptbyomei b ON b.ptid = n.ptid WHERE n.ptnum = @ptnum ORDER BY b.sryymd, b.sryka";
            using (NpgsqlConnection con = Open())
            using (NpgsqlDataReader dr = Select(con, sql, ptnum.Trim()))
            {
                while (dr.Read())
                {
                    Disease ds = new Disease();
                    ds.ID = Str(dr, "ptnum");
                    ds.SinryoKa = Str(dr, "sryka");
                    ds.SinryoDate = DateStr(Str(dr, "sryymd"));
                    ds.Name = Str(dr, "byomei");
                    ds.HknByomeiCD = Str(dr, "hknbyomeicd");
                    ds.ByomeiCD1 = Str(dr, "byomeicd_1");
                    ds.ByomeiCD2 = Str(dr, "byomeicd_2");
                    ds.ByomeiCD3 = Str(dr, "byomeicd_3");
                    ds.ByomeiCD4 = Str(dr, "byomeicd_4");
                    ds.ByomeiCD5 = Str(dr, "byomeicd_5");
                    ds.ManseiKbn = Str(dr, "manseikbn");
                    ds.NyugaiKbn = Str(dr, "nyugaikbn");
                    // The outcome is stored as a name via TenkiName: code 1 becomes 治癒, and
                    // anything outside 1 to 4, including an empty value, becomes an empty string.
                    ds.TenkiKbn = TenkiName(Str(dr, "tenkikbn"));
                    ds.TenkiDate = DateStr(Str(dr, "tenkiymd"));
                    ds.UtagaiFlg = Str(dr, "utagaiflg");
                    ds.SyubyoFlg = Str(dr, "syubyoflg");
                    ds.ByomeiHenFlg = Str(dr, "byomeihenflg");
                    ds.HknByomeiFlg = Str(dr, "hknbyomeiflg");
                    //Class1, Class2 は ORCA に該当項目が無いため空のまま
                    DiseaseList.Add(ds);
                }
            }
        }

        /// <summary>
        /// 転帰区分コードを名称にする（継続は空）
        /// </summary>
        private static string TenkiName(string kbn)
        {
            switch (kbn)
            {
                case "1": return "治癒";
                case "2": return "死亡";
                case "3": return "中止";
                case "4": return "移行";
                default: return "";
            }
        }

        /// <summary>
        /// Ends with the patient-number WHERE, so the other variants can append further conditions
        /// with AND; GetExaminationList adds the ORDER BY last.
        /// </summary>
        const string ExaminationSQL = "SELECT a.sryymd, a.denpnum, a.rennum, a.nyugaikbn, a.sryka, a.drcd, a.zainum, a.srysyukbn, a.srykbn, a.srycd,"
                                    + " a.jlac10, a.name, a.srysuryo, a.srykaisu, a.taniname, a.zaiten"
                                    + " FROM tbl_ptnum n INNER JOIN tbl_sryact a ON a.ptid = n.ptid WHERE n.ptnum = @ptnum";

        /// <summary>
        /// 診療行為の取得（全期間）
        /// </summary>
        public void GetExamination(string ptnum)
        {
            // A null fromYmd tells GetExaminationList not to bind @from and @to, which this SQL
            // does not use.
            GetExaminationList(ExaminationSQL, ptnum, null, null);
        }

        /// <summary>
        /// 診療行為の取得（期間指定 yyyyMMdd、両端を含む）
        /// </summary>
        public void GetExamination(string ptnum, string fromYmd, string toYmd)
        {
            // Both bounds are compared with sryymd as stored, so they need the same yyyyMMdd form;
            // for example, 20240401 to 20240430 covers April 2024 with both ends included. Passing
            // a null fromYmd would leave @from and @to unbound.
            GetExaminationList(ExaminationSQL + " AND a.sryymd >= @from AND a.sryymd <= @to", ptnum, fromYmd, toYmd);
        }

        /// <summary>
        /// 診療行為の取得（最終診療日のみ）
        /// </summary>
        public void GetExaminationLast(string ptnum)
        {
            // The subquery takes the latest sryymd across all of the patient's tbl_sryact rows,
            // inpatient and outpatient alike, so only rows from that single date are returned,
            // whichever list they end up in.
            GetExaminationList(ExaminationSQL + " AND a.sryymd = (SELECT MAX(l.sryymd) FROM tbl_sryact l WHERE l.ptid = n.ptid)", ptnum, null, null);
        }

        /// <summary>
        /// 入外区分 1（入院）を NyuinExaminationList に、それ以外を ExaminationList に入れる
        /// </summary>
        private void GetExaminationList(string sql, string ptnum, string fromYmd, string toYmd)
        {
            // Both lists are replaced before the query, so a call that returns no rows, or throws,
            // leaves them empty or partly filled rather than holding the previous patient's data.
            ExaminationList = new List<Examination>();
            NyuinExaminationList = new List<Examination>();
            using (NpgsqlConnection con = Open())
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql + " ORDER BY a.sryymd, a.denpnum, a.rennum", con))
            {
                // @ptnum is bound on every call. @from and @to are bound only when fromYmd is not
                // null, which matches the SQL built by the range overload.
                cmd.Parameters.AddWithValue("@ptnum", ptnum.Trim());
                if (fromYmd != null)
                {
                    cmd.Parameters.AddWithValue("@from", fromYmd);
                    cmd.Parameters.AddWithValue("@to", toYmd);
                }
                using (NpgsqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        Examination ex = new Examination();
                        ex.SinryoDate = DateStr(Str(dr, "sryymd"));
                        ex.DenpyoNo = Str(dr, "denpnum");
                        ex.Renban = Str(dr, "rennum");
                        ex.NyugaiKbn = Str(dr, "nyugaikbn");
                        ex.SinryoKa = Str(dr, "sryka");
                        ex.DrCD = Str(dr, "drcd");
                        ex.BundleID = Str(dr, "zainum");
                        ex.SyuKbn = Str(dr, "srysyukbn");
                        ex.Kbn = Str(dr, "srykbn");
                        ex.CD = Str(dr, "srycd");
                        ex.JLAC_CD = Str(dr, "jlac10");
                        ex.Name = Str(dr, "name");
                        ex.Suryo = Str(dr, "srysuryo");
                        ex.Kaisu = Str(dr, "srykaisu");
                        ex.Unit = Str(dr, "taniname");
                        ex.Zaiten = Str(dr, "zaiten");
                        // Only the exact string "1" counts as inpatient; an empty value, a NULL
                        // column (read as "") and every other value go to ExaminationList.
                        if (ex.NyugaiKbn == "1")
                        {
                            NyuinExaminationList.Add(ex);
                        }
                        else
                        {
                            ExaminationList.Add(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 患者メモの取得（SryYMD は yyyyMMdd のまま）
        /// </summary>
        public void GetMemo(string ptnum)
        {
            MemoList = new List<Memo>();
            string sql = "SELECT m.sryymd, m.memokbn, m.rennum, m.sryka, m.memo"
                       + " FROM tbl_ptnum n INNER JOIN tbl_ptmemoinf m ON m.ptid = n.ptid WHERE n.ptnum = @ptnum ORDER BY m.sryymd, m.memokbn, m.rennum";
            using (NpgsqlConnection con = Open())
            using (NpgsqlDataReader dr = Select(con, sql, ptnum.Trim()))
            {
                while (dr.Read())
                {
                    Memo mm = new Memo();
                    mm.SryYMD = Str(dr, "sryymd");
                    // Convert.ToInt32 cannot convert DBNull, so a NULL memokbn or rennum throws
                    // here and leaves MemoList partly filled.
                    mm.Kbn = Convert.ToInt32(dr["memokbn"]);
                    mm.Rennum = Convert.ToInt32(dr["rennum"]);
                    mm.Sryka = Str(dr, "sryka");
                    mm.MemoData = Str(dr, "memo");
                    MemoList.Add(mm);
                }
            }
        }

        /// <summary>
        /// 患者禁忌薬剤の取得（日付は yyyyMMdd のまま）
        /// </summary>
        public void GetPtKinki(string ptnum)
        {
            KinkiList = new List<Kinki>();
            string sql = "SELECT n.ptnum, k.srycd, k.name, k.yukoedymd, k.kinkistymd, k.touyoymd, k.creymd, k.upymd"
                       + " FROM tbl_ptnum n INNER JOIN tbl_ptkinki k ON k.ptid = n.ptid WHERE n.ptnum = @ptnum ORDER BY k.srycd";
            using (NpgsqlConnection con = Open())
            using (NpgsqlDataReader dr = Select(con, sql, ptnum.Trim()))
            {
                while (dr.Read())
                {
                    Kinki kk = new Kinki();
                    // PtID receives the patient number ptnum, not the internal ptid.
                    kk.PtID = Str(dr, "ptnum");
                    kk.SryCD = Str(dr, "srycd");
                    kk.SryName = Str(dr, "name");
                    kk.YukoEdYmd = Str(dr, "yukoedymd");
                    kk.KinkiStYmd = Str(dr, "kinkistymd");
                    kk.TouyoYmd = Str(dr, "touyoymd");
                    kk.CreYmd = Str(dr, "creymd");
                    kk.UpYmd = Str(dr, "upymd");
                    KinkiList.Add(kk);
                }
            }
        }

        /// <summary>
        /// マスタの取得（MasterList）　0:正常　-1:エラー（エラー情報を設定）
        /// kind: "BYOMEI" 病名, "SYUSYOKU" 修飾語, "SINRYO" 診療行為, "IYAKUHIN" 医薬品, "KIZAI" 特定器材
        /// </summary>
        public int GetMaster(string kind)
        {
            // Cleared first, so after a -1 return the list keeps only the rows read before the
            // failure.
            MasterList = new List<Master>();
            ErrorSQL = "";
            string sql;
            string kbn = "";
            // Only the exact upper-case names BYOMEI and SYUSYOKU select the disease table; every
            // other value, including unknown names, falls through to the tbl_tensu branch.
            switch (kind)
            {
                case "BYOMEI":
                    // Codes starting with ZZZ are left out here and returned by the SYUSYOKU
                    // branch instead, so the two kinds do not overlap. That branch cuts the code
                    // with substr from position 4, so ZZZ1234 becomes 1234.
                    sql = "SELECT byomeicd AS cd, byomei AS name, '' AS unit, icd10_1, icd10_2 FROM tbl_byomei WHERE byomeicd NOT LIKE 'ZZZ%' ORDER BY byomeicd";
                    break;
                case "SYUSYOKU":
                    //修飾語は ZZZ を除いた4桁がコード
                    sql = "SELECT substr(byomeicd, 4) AS cd, byomei AS name, '' AS unit, '' AS icd10_1, '' AS icd10_2 FROM tbl_byomei WHERE byomeicd LIKE 'ZZZ%' ORDER BY byomeicd";
                    break;
                default:
                    //点数マスタはコードの先頭1桁で分ける（有効終了日の最も新しい行）
                    kbn = (kind == "SINRYO") ? "1%" : (kind == "IYAKUHIN") ? "6%" : "7%";
                    // DISTINCT ON (srycd) keeps the first row of each code in the ORDER BY, and
                    // yukoedymd DESC makes that the row with the latest validity end date.
                    sql = "SELECT DISTINCT ON (srycd) srycd AS cd, name, taniname AS unit, '' AS icd10_1, '' AS icd10_2 FROM tbl_tensu WHERE srycd LIKE @kbn ORDER BY srycd, yukoedymd DESC";
                    break;
            }
            try
            {
                using (NpgsqlConnection con = Open())
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con))
                {
                    ErrorSQL = sql;
                    // @kbn is bound for every kind. For BYOMEI and SYUSYOKU, kbn is empty and
                    // their SQL contains no @kbn placeholder.
                    cmd.Parameters.AddWithValue("@kbn", kbn);
                    using (NpgsqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Master ms = new Master();
                            ms.CD = Str(dr, "cd");
                            ms.Name = Str(dr, "name");
                            ms.Unit = Str(dr, "unit");
                            ms.ICD10_1 = Str(dr, "icd10_1");
                            ms.ICD10_2 = Str(dr, "icd10_2");
                            MasterList.Add(ms);
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                SetError(ex);
                return -1;
            }
        }

        /// <summary>
        /// Returns an already opened connection; each caller takes ownership and disposes it with
        /// using.
        /// </summary>
        private NpgsqlConnection Open()
        {
            NpgsqlConnection con = new NpgsqlConnection(_connectionString);
            con.Open();
            return con;
        }

        /// <summary>
        /// 患者番号を引数にして SELECT を実行する（ptnum が null なら引数なし）
        /// </summary>
        private NpgsqlDataReader Select(NpgsqlConnection con, string sql, string ptnum)
        {
            // Recorded before executing, so a failing command leaves its own text in ErrorSQL.
            ErrorSQL = sql;
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            if (ptnum != null)
            {
                cmd.Parameters.AddWithValue("@ptnum", ptnum);
            }
            // Callers dispose each returned reader before the next Select on the same connection,
            // as GetPatient does, because Npgsql does not run a second command on a connection
            // while a reader is still open.
            return cmd.ExecuteReader();
        }

        private void SetError(Exception ex)
        {
            // Sets both message fields and leaves ErrorSQL holding the statement last recorded.
            ErrorMessage = ex.Message;
            ErrorMessageSub = ex.ToString();
        }

        /// <summary>
        /// 列の値を文字列で返す（NULL は空、前後の空白は除く）
        /// </summary>
        private static string Str(NpgsqlDataReader dr, string col)
        {
            // Any column type is turned into text by Convert.ToString, NULL gives "", and leading
            // and trailing spaces are trimmed, so "12345 " comes back as "12345".
            object o = dr[col];
            return (o == DBNull.Value) ? "" : Convert.ToString(o).Trim();
        }

        /// <summary>
        /// ORCA の日付 yyyyMMdd を yyyy-MM-dd にする（空や 99999999 など日付でないものは空）
        /// </summary>
        private static string DateStr(string ymd)
        {
            DateTime dt;
            // Parses with the exact format yyyyMMdd and the invariant culture: "20240501" becomes
            // "2024-05-01", while null, "", a value of the wrong length, or one with an impossible
            // month or day gives "".
            if (DateTime.TryParseExact(ymd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return dt.ToString("yyyy-MM-dd");
            }
            return "";
        }
    }

    /// <summary>
    /// マスタ（病名・修飾語・診療行為・医薬品・特定器材）の1件
    /// </summary>
    public class Master
    {
        /// <summary>
        /// Every field defaults to "", and every SELECT in GetMaster returns all five aliases,
        /// filling the ones a kind does not use with ''.
        /// </summary>
        public string CD = "";          //コード
        public string Name = "";        //名称
        public string Unit = "";        //単位（医薬品・特定器材）
        public string ICD10_1 = "";     //ICD10（病名）
        public string ICD10_2 = "";     //ICD10 複数分類（病名）
    }
}
