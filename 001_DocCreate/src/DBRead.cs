/*
 * Loads one patient's clinical records from a local Firebird database into DataTables. The loading
 * runs on a background thread started by GetData, and it can first refresh those local tables from
 * ORCA through OrcaCon. The worker GetPatientData clears every done and error flag. If the setting
 * allows and ORCA answers, it then syncs diseases, last-day examinations, memos and
 * contraindicated drugs from ORCA. After that it runs the local readers. Each reader opens its own
 * connection, fills one table and sets its flag pair. Tables and flags live in static fields, so
 * every DBRead instance sees the same results, while conn, oc and pPatientID belong to the
 * instance and are reused by each step in turn.
 */
using System;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Forms;
using System.Data;
using ORCAConnect;

namespace DocCreate
{
    /// <summary>
    /// Every public table and flag property wraps a static field, so a value set through one
    /// instance is read back through any other. A reader should treat a table as current only once
    /// its matching Read...Flg is true.
    /// </summary>
    class DBRead
    {
        /// <summary>
        /// CheckOrcaConnect rebuilds this from the current settings, and so does every ORCA sync
        /// method except GetExaminationFromORCA. That method uses whatever instance an earlier call
        /// left here, so one of the others has to have run first.
        /// </summary>
        private ORCAConnect.OrcaCon oc;
        /// <summary>
        /// Every reader and most sync methods assign a fresh FbConnection to this single field and
        /// close it when done. Two of them running at once on one instance would therefore replace
        /// and close each other's connection. GetKinkiYakuzaiFromORCA uses a local connection
        /// instead.
        /// </summary>
        private FirebirdSql.Data.FirebirdClient.FbConnection conn;
        /// <summary>
        /// Each method that reads sd.appSettings calls sd.ReLoad() first and reads the settings
        /// only after that.
        /// </summary>
        private SetDoc sd = new SetDoc();

        /// <summary>
        /// The patient key behind every WHERE clause and every ORCA sync here. It is always passed
        /// through SqlStr before it goes into SQL text.
        /// </summary>
        public string pPatientID;

        /// <summary>
        /// Holds the disease rows from GetByomei. GetByomei sets it to null at its start and
        /// replaces it only on success, so after a failed read it stays null rather than holding
        /// the previous patient's rows.
        /// </summary>
        private static DataTable _dtByomeiTable;
        public DataTable DtByomeiTable
        {
            get { return _dtByomeiTable; }
            set { _dtByomeiTable = value; }
        }

        /// <summary>
        /// Holds every EXAMINATION row for the patient, filled by GetSinryo. It is null during a
        /// read and after a failed one, like the other tables.
        /// </summary>
        private static DataTable _dtSinryoTable;
        public DataTable DtSinryoTable
        {
            get { return _dtSinryoTable; }
            set { _dtSinryoTable = value; }
        }

        /// <summary>
        /// Holds a filtered subset of EXAMINATION filled by GetYakureki, with the SRYCD and
        /// KBN/SYUKBN conditions described there.
        /// </summary>
        private static DataTable _dtYakurekiTable;
        public DataTable DtYakurekiTable
        {
            get { return _dtYakurekiTable; }
            set { _dtYakurekiTable = value; }
        }

        /// <summary>
        /// Filled by GetKensareki with the same unfiltered EXAMINATION query that GetSinryo runs,
        /// but as a separate DataTable object.
        /// </summary>
        private static DataTable _dtKensarekiTable;
        public DataTable DtKensarekiTable
        {
            get { return _dtKensarekiTable; }
            set { _dtKensarekiTable = value; }
        }

        private static DataTable _dtKensaTable;

        /// <summary>
        /// Holds the EXAMINATION rows whose KBN starts with '3', filled by GetChushareki.
        /// </summary>
        private static DataTable _dtChushaTable;
        public DataTable DtChushaTable
        {
            get { return _dtChushaTable; }
            set { _dtChushaTable = value; }
        }

        /// <summary>
        /// Holds the PATIENT_SUB rows for the patient, filled only by GetSubData, which
        /// GetPatientData does not call.
        /// </summary>
        private static DataTable _dtSubDataTable;
        public DataTable DtSubDataTable
        {
            get { return _dtSubDataTable; }
            set { _dtSubDataTable = value; }
        }

        /// <summary>
        /// Holds the VITAL rows for the patient, filled only by GetVital, which is also outside
        /// GetPatientData.
        /// </summary>
        private static DataTable _dtVitalTable;
        public DataTable DtVitalTable
        {
            get { return _dtVitalTable; }
            set { _dtVitalTable = value; }
        }

        /// <summary>
        /// Holds every FIXED row regardless of patient, filled by GetFixed. It does not depend on
        /// pPatientID.
        /// </summary>
        private static DataTable _dtFixedTable;
        public DataTable DtFixedTable
        {
            get { return _dtFixedTable; }
            set { _dtFixedTable = value; }
        }

        /// <summary>
        /// Holds the MEMO rows for the patient from GetMemo, grouped by KBN.
        /// </summary>
        private static DataTable _dtMemoTable;
        public DataTable DtMemoTable
        {
            get { return _dtMemoTable; }
            set { _dtMemoTable = value; }
        }

        /// <summary>
        /// Holds the KINKI_YAKUZAI rows for the patient from GetKinkiYakuzai.
        /// </summary>
        private static DataTable _dtKinkiYakuzaiTable;
        public DataTable DtKinkiYakuzaiTable
        {
            get { return _dtKinkiYakuzaiTable; }
            set { _dtKinkiYakuzaiTable = value; }
        }

        //*****病名取得完了フラグ
        private static bool _ReadByomeiFlg;
        /// <summary>
        /// GetByomei sets this to false when it starts and to true only after _dtByomeiTable holds
        /// the new result. Together with ReadByomeiErr it gives three states: both false while
        /// loading or not yet run, Flg true on success, Err true on failure.
        /// </summary>
        public bool ReadByomeiFlg
        {
            get { return _ReadByomeiFlg; }
            set { _ReadByomeiFlg = value; }
        }

        //*****診療取得完了フラグ
        private static bool _ReadSinryoFlg;
        /// <summary>
        /// Follows the same pattern as ReadByomeiFlg, set by GetSinryo.
        /// </summary>
        public bool ReadSinryoFlg
        {
            get { return _ReadSinryoFlg; }
            set { _ReadSinryoFlg = value; }
        }

        //*****薬歴取得完了フラグ
        private static bool _ReadYakurekiFlg;
        /// <summary>
        /// Follows the same pattern as ReadByomeiFlg, set by GetYakureki.
        /// </summary>
        public bool ReadYakurekiFlg
        {
            get { return _ReadYakurekiFlg; }
            set { _ReadYakurekiFlg = value; }
        }

        //******検査歴取得完了フラグ
        private static bool _ReadKensarekiFlg;
        /// <summary>
        /// Follows the same pattern as ReadByomeiFlg, set by GetKensareki.
        /// </summary>
        public bool ReadKensarekiFlg
        {
            get { return _ReadKensarekiFlg; }
            set { _ReadKensarekiFlg = value; }
        }

        //******検査取得完了フラグ
        private static bool _ReadKensaFlg;
        public bool ReadKensaFlg
        {
            get { return _ReadKensaFlg; }
            set { _ReadKensaFlg = value; }
        }

        //*****注射歴取得完了フラグ
        private static bool _ReadChushaFlg;
        /// <summary>
        /// Follows the same pattern as ReadByomeiFlg, set by GetChushareki.
        /// </summary>
        public bool ReadChushaFlg
        {
            get { return _ReadChushaFlg; }
            set { _ReadChushaFlg = value; }
        }

        //******患者メイン情報取得完了フラグ
        private static bool _ReadSubDataFlg;
        /// <summary>
        /// GetPatientData resets this to false but never calls GetSubData, so after a full load it
        /// stays false until GetSubData is called directly.
        /// </summary>
        public bool ReadSubDataFlg
        {
            get { return _ReadSubDataFlg; }
            set { _ReadSubDataFlg = value; }
        }

        //*****バイタル情報取得完了フラグ
        private static bool _ReadVitalFlg;
        /// <summary>
        /// Like ReadSubDataFlg, GetPatientData clears this and only a direct GetVital call sets it
        /// again.
        /// </summary>
        public bool ReadVitalFlg
        {
            get { return _ReadVitalFlg; }
            set { _ReadVitalFlg = value; }
        }

        //*****定型文情報取得完了フラグ
        private static bool _ReadFixedFlg;
        /// <summary>
        /// Like ReadSubDataFlg, GetPatientData clears this and only a direct GetFixed call sets it
        /// again.
        /// </summary>
        public bool ReadFixedFlg
        {
            get { return _ReadFixedFlg; }
            set { _ReadFixedFlg = value; }
        }

        //*****メモ取得完了フラグ
        private static bool _ReadMemoFlg;
        /// <summary>
        /// Follows the same pattern as ReadByomeiFlg, set by GetMemo.
        /// </summary>
        public bool ReadMemoFlg
        {
            get { return _ReadMemoFlg; }
            set { _ReadMemoFlg = value; }
        }

        //*****禁忌薬剤取得完了フラグ
        private static bool _ReadKinkiYakuzaiFlg;
        /// <summary>
        /// Follows the same pattern as ReadByomeiFlg, set by GetKinkiYakuzai.
        /// </summary>
        public bool ReadKinkiYakuzaiFlg
        {
            get { return _ReadKinkiYakuzaiFlg; }
            set { _ReadKinkiYakuzaiFlg = value; }
        }

       /// <summary>
       /// GetByomei sets this to true in its catch after logging the exception. It is cleared at
       /// the start of each GetByomei call and by GetPatientData.
       /// </summary>
       private static bool _ReadByomeiErr;
        public bool ReadByomeiErr
        {
            get { return _ReadByomeiErr; }
            set { _ReadByomeiErr = value; }
        }

        /// <summary>
        /// GetSinryo sets this to true when its query throws, and its own next call clears it.
        /// </summary>
        private static bool _ReadSinryoErr;
        public bool ReadSinryoErr
        {
            get { return _ReadSinryoErr; }
            set { _ReadSinryoErr = value; }
        }

        /// <summary>
        /// GetYakureki sets this to true when its query throws, and its own next call clears it.
        /// </summary>
        private static bool _ReadYakurekiErr;
        public bool ReadYakurekiErr
        {
            get { return _ReadYakurekiErr; }
            set { _ReadYakurekiErr = value; }
        }

        /// <summary>
        /// GetKensareki sets this to true when its query throws, and its own next call clears it.
        /// </summary>
        private static bool _ReadKensarekiErr;
        public bool ReadKensarekiErr
        {
            get { return _ReadKensarekiErr; }
            set { _ReadKensarekiErr = value; }
        }

        private static bool _ReadKensaErr;
        public bool ReadKensaErr
        {
            get { return _ReadKensaErr; }
            set { _ReadKensaErr = value; }
        }

        /// <summary>
        /// GetChushareki sets this to true when its query throws, and its own next call clears it.
        /// </summary>
        private static bool _ReadChushaErr;
        public bool ReadChushaErr
        {
            get { return _ReadChushaErr; }
            set { _ReadChushaErr = value; }
        }

        /// <summary>
        /// GetSubData sets this to true on failure. GetPatientData clears it without re-running
        /// GetSubData.
        /// </summary>
        private static bool _ReadSubDataErr;
        public bool ReadSubDataErr
        {
            get { return _ReadSubDataErr; }
            set { _ReadSubDataErr = value; }
        }

        /// <summary>
        /// GetVital sets this to true on failure. GetPatientData clears it without re-running
        /// GetVital.
        /// </summary>
        private static bool _ReadVitalErr;
        public bool ReadVitalErr
        {
            get { return _ReadVitalErr; }
            set { _ReadVitalErr = value; }
        }

        /// <summary>
        /// GetFixed sets this to true on failure. GetPatientData clears it without re-running
        /// GetFixed.
        /// </summary>
        private static bool _ReadFixedErr;
        public bool ReadFixedErr
        {
            get { return _ReadFixedErr; }
            set { _ReadFixedErr = value; }
        }

        /// <summary>
        /// GetMemo sets this to true on failure, and its next call or GetPatientData clears it.
        /// </summary>
        private static bool _ReadMemoErr;
        public bool ReadMemoErr
        {
            get { return _ReadMemoErr; }
            set { _ReadMemoErr = value; }
        }

        /// <summary>
        /// GetKinkiYakuzai sets this to true on failure, and its next call or GetPatientData clears
        /// it.
        /// </summary>
        private static bool _ReadKinkiYakuzaiErr;
        public bool ReadKinkiYakuzaiErr
        {
            get { return _ReadKinkiYakuzaiErr; }
            set { _ReadKinkiYakuzaiErr = value; }
        }

        /// <summary>
        /// Holds the most recent worker started by GetData(). Each start overwrites this reference,
        /// so Join and Abort reach only the latest thread.
        /// </summary>
        private Thread threadA;

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling each quote, so a'b
        /// becomes a''b. A null value becomes an empty string, so it never throws on null input.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a new OrcaCon in oc from the reloaded settings and treats a ConnectCheck result
        /// of 0 as reachable. Any other result, or any exception while building or checking,
        /// returns false, and the caller then skips the ORCA sync.
        /// </summary>
        private bool CheckOrcaConnect()
        {
            try
            {
                sd.ReLoad();
                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                            sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);

                int intRtn = oc.ConnectCheck();
                if (intRtn == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Aborts the current worker if there is one. Any exception from Abort is swallowed, so
        /// Close never throws, and it does not wait for the thread to end.
        /// </summary>
        public void Close()
        {
            try
            {
                if (threadA != null) threadA.Abort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Waits for an earlier load to finish, then stores the patient id and starts the thread.
        /// Every query and delete on the worker uses pPatientID, and all loads share conn and the
        /// static tables, so two loads never run at once.
        /// </summary>
        public void GetData(string sPatientID)
        {
            if (threadA != null) threadA.Join();
            // The id is assigned only after Join returns, so a running worker never sees it change
            // halfway through its queries.
            pPatientID = sPatientID;
            GetData();
        }

        /// <summary>
        /// Each call starts a new thread and overwrites threadA. Only GetData(string) waits for an
        /// earlier thread first.
        /// </summary>
        public void GetData()
        {
            //スレッドA・・・スレッドの処理内容が書かれたメソッドを呼び出したスレッド
            threadA = new Thread(new ThreadStart(GetPatientData));
            // Start returns at once. The results appear later in the static tables, and callers
            // learn that the load has finished only through the flag properties.
            threadA.Start();
        }

        /// <summary>
        /// This is the body of the worker on threadA. It covers the disease, examination,
        /// medication, test, injection, memo and contraindicated-drug tables, but not sub data,
        /// vitals or fixed texts.
        /// </summary>
        private void GetPatientData()
        {
            try
            {
                // All done and error flags are cleared up front, so a reader polling them cannot
                // take the previous patient's finished state for this one's. Each reader clears
                // its own pair again when it starts.
                ReadByomeiFlg = false;
                ReadSinryoFlg = false;
                ReadYakurekiFlg = false;
                ReadKensarekiFlg = false;
                ReadChushaFlg = false;
                ReadMemoFlg = false;
                ReadSubDataFlg = false;
                ReadVitalFlg = false;
                ReadFixedFlg = false;
                ReadKinkiYakuzaiFlg = false;

                ReadByomeiErr = false;
                ReadSinryoErr = false;
                ReadYakurekiErr = false;
                ReadKensarekiErr = false;
                ReadChushaErr = false;
                ReadMemoErr = false;
                ReadSubDataErr = false;
                ReadVitalErr = false;
                ReadFixedErr = false;
                ReadKinkiYakuzaiErr = false;
                sd.ReLoad();
                // The && short-circuits: when the OrcaCon setting is off, CheckOrcaConnect is
                // never called and no ORCA connection is tried. When ORCA is unreachable, the
                // local rows are read as they are.
                if (sd.appSettings.OrcaCon && CheckOrcaConnect() == true)
                {
                    TraceLog.OrcaWrite("ORCAから患者の詳細データ取得開始", sd.appSettings.OutputTraceLog);
                    TraceLog.OrcaWrite("患者番号：" + pPatientID, sd.appSettings.OutputTraceLog);
                    // The sync runs before the reads below so that they see the refreshed rows.
                    // Each sync method catches and logs its own errors, so a failed sync still
                    // lets the reads run on whatever the local tables hold. Only the last visit
                    // day of examinations is fetched here, not the full or ranged history.
                    GetDiseaseFromORCA();
                    GetExaminationFromORCALast();
                    GetMemoFromORCA();
                    GetKinkiYakuzaiFromORCA();
                }
                // The readers run one after another on this thread, each with its own connection
                // and its own try/catch. A failure in one sets only that reader's Err flag, and
                // the next reader still runs.
                GetByomei();
                GetSinryo();
                GetYakureki();
                GetKensareki();
                GetChushareki();
                GetMemo();
                GetKinkiYakuzai();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the patient's DISEASE rows into _dtByomeiTable in ascending RENNUM order. It
        /// leaves out the TENKIKBN values whose ByomeiFlg1..5 setting is off.
        /// </summary>
        public void GetByomei()
        {
            try
            {
                ReadByomeiFlg = false;
                ReadByomeiErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                // Every method here builds the same connection string to the Firebird server on
                // localhost and the database named by Program.sConnectDB, using dialect 3 and
                // UTF8.
                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                // If the database cannot be opened, Open throws into the catch below, which sets
                // ReadByomeiErr and leaves the table null.
                conn.Open();
                // The settings are reloaded here so that the ByomeiFlg values read below are
                // current.
                sd.ReLoad();
                DataSet ds = new DataSet();
                // The field is nulled before querying, so a failure cannot leave the previous
                // result in place.
                _dtByomeiTable = null;
                string strSQL1 = "SELECT SYUBYOFLG, BYOMEI, UTAGAIFLG, SRYYMD, TENKIKBN, TENKIYMD, HKNBYOMEICD, CLASS1, CLASS2 FROM DISEASE ";
                string strSQL2 = "WHERE PTID = '" + SqlStr(pPatientID) + "' ";
                // Each setting that is false adds one exclusion. With ByomeiFlg2 false and the
                // rest true, the WHERE becomes PTID = '<id>' AND TENKIKBN != '治癒'. Any added !=
                // test also drops rows whose TENKIKBN is NULL, because a comparison with NULL is
                // never true.
                if (!sd.appSettings.ByomeiFlg1)
                {
                    // A false ByomeiFlg1 excludes rows whose TENKIKBN is an empty string.
                    strSQL2 += "AND TENKIKBN != '' ";
                }
                if (!sd.appSettings.ByomeiFlg2)
                {
                    strSQL2 += "AND TENKIKBN != '治癒' ";
                }
                if (!sd.appSettings.ByomeiFlg3)
                {
                    strSQL2 += "AND TENKIKBN != '中止' ";
                }
                if (!sd.appSettings.ByomeiFlg4)
                {
                    strSQL2 += "AND TENKIKBN != '死亡' ";
                }
                if (!sd.appSettings.ByomeiFlg5)
                {
                    strSQL2 += "AND TENKIKBN != '移行' ";
                }
                strSQL2 += " ORDER BY RENNUM ";
                strSQL1 += strSQL2;

                FbDataAdapter adapter = new FbDataAdapter(strSQL1, conn);
                adapter.Fill(ds);
                // Fill puts the single SELECT result in Tables[0]. A patient with no rows yields
                // an empty table rather than null, and that still counts as success.
                _dtByomeiTable = ds.Tables[0];
                // This is set only after the table is assigned, so a reader that sees true also
                // sees the new table.
                ReadByomeiFlg = true;
                
            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療情報取得エラー", ex);
                ReadByomeiErr = true;
                return;
            }
            finally
            {
                // The finally runs on success and after the catch's return alike, so the
                // connection is closed either way.
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads every EXAMINATION row for the patient, newest SRYYMD first, and within one day by
        /// DENPYO_NO and then RENNUM, both ascending.
        /// </summary>
        public void GetSinryo()
        {
            try
            {
                ReadSinryoFlg = false;
                ReadSinryoErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtSinryoTable = null;
                string strSQL1 = "SELECT SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, SRYKA, DRCD, BUNDLE_ID, SYUKBN, KBN, SRYCD, JLACCD, NAME, SURYO, KAISU, UNIT FROM EXAMINATION ";
                string strSQL2 = "WHERE PTID = '" + SqlStr(pPatientID) + "' ";
                strSQL2 += " ORDER BY SRYYMD desc, DENPYO_NO, RENNUM ";
                strSQL1 += strSQL2;

                FbDataAdapter adapter = new FbDataAdapter(strSQL1, conn);
                adapter.Fill(ds);
                // The table is replaced only on success, so after a failure it stays null.
                _dtSinryoTable = ds.Tables[0];
                ReadSinryoFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療情報取得", ex);
                ReadSinryoErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads a filtered subset of EXAMINATION into _dtYakurekiTable, with the same column list
        /// and ordering as GetSinryo.
        /// </summary>
        public void GetYakureki()
        {
            try
            {
                ReadYakurekiFlg = false;
                ReadYakurekiErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtYakurekiTable = null;
                string strSQL1 = "SELECT SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, SRYKA, DRCD, BUNDLE_ID, SYUKBN, KBN, SRYCD, JLACCD, NAME, SURYO, KAISU, UNIT FROM EXAMINATION ";
                string strSQL2 = "WHERE PTID = '" + SqlStr(pPatientID) + "' ";
                // Two groups are joined by AND: SRYCD must start with 6, 0 or 9, and either KBN
                // starts with 2 or SYUKBN equals '14'. A row with SRYCD '6…' and SYUKBN '14' is
                // kept whatever its KBN. A row with SRYCD '1…' is dropped even if its KBN starts
                // with 2.
                strSQL2 += " AND ((SRYCD LIKE '6%') OR (SRYCD LIKE '0%') OR (SRYCD LIKE '9%')) AND ((KBN LIKE '2%') OR (SYUKBN = '14'))";
                strSQL2 += " ORDER BY SRYYMD desc, DENPYO_NO, RENNUM ";
                strSQL1 += strSQL2;

                FbDataAdapter adapter = new FbDataAdapter(strSQL1, conn);
                adapter.Fill(ds);
                _dtYakurekiTable = ds.Tables[0];
                ReadYakurekiFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療情報取得", ex);
                ReadYakurekiErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Runs exactly the query GetSinryo runs and stores its own copy of the result in
        /// _dtKensarekiTable.
        /// </summary>
        public void GetKensareki()
        {
            try
            {
                ReadKensarekiFlg = false;
                ReadKensarekiErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtKensarekiTable = null;
                string strSQL1 = "SELECT SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, SRYKA, DRCD, BUNDLE_ID, SYUKBN, KBN, SRYCD, JLACCD, NAME, SURYO, KAISU, UNIT FROM EXAMINATION ";
                string strSQL2 = "WHERE PTID = '" + SqlStr(pPatientID) + "' ";
                strSQL2 += " ORDER BY SRYYMD desc, DENPYO_NO, RENNUM ";
                strSQL1 += strSQL2;

                FbDataAdapter adapter = new FbDataAdapter(strSQL1, conn);
                adapter.Fill(ds);
                _dtKensarekiTable = ds.Tables[0];
                ReadKensarekiFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療情報取得", ex);
                ReadKensarekiErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        private void GetKensa()
        {
            try
            {
                ReadKensaFlg = false;
                ReadKensaErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtKensaTable = null;
                string strSQL1 = "SELECT KENSAYMD, IRAI_NO FROM INSPECTION ";
                string strSQL2 = "WHERE PTID = '" + SqlStr(pPatientID) + "' ";
                strSQL2 += " ORDER BY KENSAYMD DESC, IRAI_NO DESC";
                strSQL1 += strSQL2;

                FbDataAdapter adapter = new FbDataAdapter(strSQL1, conn);
                adapter.Fill(ds);
                _dtKensaTable = ds.Tables[0];
                ReadKensaFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("検査情報取得", ex);
                ReadKensaErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads the patient's EXAMINATION rows with KBN starting with '3' into _dtChushaTable,
        /// newest date first.
        /// </summary>
        public void GetChushareki()
        {
            try
            {
                ReadChushaFlg = false;
                ReadChushaErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtChushaTable = null;
                string strSQL1 = "SELECT SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, SRYKA, DRCD, BUNDLE_ID, SYUKBN, KBN, SRYCD, JLACCD, NAME, SURYO, KAISU, UNIT FROM EXAMINATION ";
                string strSQL2 = "WHERE PTID = '" + SqlStr(pPatientID) + "' ";
                // Only KBN is tested here. SRYCD is not filtered, unlike in GetYakureki.
                strSQL2 += " AND KBN LIKE '3%' ";
                strSQL2 += " ORDER BY SRYYMD desc, DENPYO_NO, RENNUM ";
                strSQL1 += strSQL2;

                FbDataAdapter adapter = new FbDataAdapter(strSQL1, conn);
                adapter.Fill(ds);
                _dtChushaTable = ds.Tables[0];
                ReadChushaFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("注射情報取得", ex);
                ReadChushaErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads the patient's PATIENT_SUB columns into _dtSubDataTable. It must be called
        /// directly, because the background load does not include it.
        /// </summary>
        public void GetSubData()
        {
            try
            {
                ReadSubDataFlg = false;
                ReadSubDataErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtSubDataTable  = null;
                // There is no ORDER BY. The table holds every PATIENT_SUB row with this PTID, or
                // is empty when there are none, and either case sets ReadSubDataFlg.
                string strSQL = "SELECT TABOO1, TABOO2, ALLERGY1, ALLERGY2, KANSENSYO1, KANSENSYO2, COMMENT1, COMMENT2, FREE1, FREE2, FREE3, FREE4, FREE5 FROM PATIENT_SUB WHERE PTID = '" + SqlStr(pPatientID) + "'";

                FbDataAdapter adapter = new FbDataAdapter(strSQL, conn);
                adapter.Fill(ds);
                _dtSubDataTable = ds.Tables[0];
                ReadSubDataFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("検査情報取得", ex);
                ReadSubDataErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads the patient's VITAL rows into _dtVitalTable. It is called directly and is not part
        /// of GetPatientData.
        /// </summary>
        public void GetVital()
        {
            try
            {
                ReadVitalFlg = false;
                ReadVitalErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtVitalTable  = null;
                // SELECT * makes the DataTable's columns follow the VITAL table definition. Rows
                // come newest VITALYMD first.
                string strSQL = "SELECT * FROM VITAL WHERE PTID = '" + SqlStr(pPatientID) + "' ORDER BY VITALYMD desc ";

                FbDataAdapter adapter = new FbDataAdapter(strSQL, conn);
                adapter.Fill(ds);
                _dtVitalTable = ds.Tables[0];
                ReadVitalFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("バイタル情報取得", ex);
                ReadVitalErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

            /// <summary>
            /// Reads the whole FIXED table into _dtFixedTable. It has no patient filter, so the
            /// result is the same for every patient.
            /// </summary>
            public void GetFixed()
        {
            try
            {
                ReadFixedFlg = false;
                ReadFixedErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtFixedTable = null;
                // Rows are ordered by ID ascending.
                string strSQL = "SELECT * FROM FIXED ORDER BY ID";

                FbDataAdapter adapter = new FbDataAdapter(strSQL, conn);
                adapter.Fill(ds);
                _dtFixedTable = ds.Tables[0];
                ReadFixedFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("定型文情報取得", ex);
                ReadFixedErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads the patient's MEMO rows into _dtMemoTable. When the ORCA sync has run first, these
        /// are the rows it just inserted.
        /// </summary>
        public void GetMemo()
        {
            try
            {
                ReadMemoFlg = false;
                ReadMemoErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtMemoTable = null;
                // Rows are grouped by KBN ascending, then within each KBN the newest SRYYMD and
                // highest RENNUM come first.
                string strSQL = "SELECT * FROM MEMO WHERE PTID = '" + SqlStr(pPatientID) + "' ORDER BY KBN, SRYYMD DESC, RENNUM DESC";

                FbDataAdapter adapter = new FbDataAdapter(strSQL, conn);
                adapter.Fill(ds);
                _dtMemoTable = ds.Tables[0];
                ReadMemoFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("メモ情報取得", ex);
                ReadMemoErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Reads the patient's KINKI_YAKUZAI rows into _dtKinkiYakuzaiTable.
        /// </summary>
        public void GetKinkiYakuzai()
        {
            try
            {
                ReadKinkiYakuzaiFlg = false;
                ReadKinkiYakuzaiErr = false;
                //接続文字列の作成
                string connectionString =
                    "DataSource=localhost;" +
                    "Database=" + Program.sConnectDB + ";" +
                    "User=SYSDBA;" +
                    "Password=masterkey;" +
                    "Dialect=3;" +
                    "Character Set=UTF8";

                conn = new FbConnection();
                //データベースへの接続を開く
                conn.ConnectionString = connectionString;
                conn.Open();
                DataSet ds = new DataSet();
                _dtKinkiYakuzaiTable = null;
                // Rows are ordered by YUKOEDYMD and then KINKISTYMD, both descending, so the
                // latest end dates come first.
                string strSQL = "SELECT * FROM KINKI_YAKUZAI WHERE PTID = '" + SqlStr(pPatientID) + "' ORDER BY YUKOEDYMD DESC, KINKISTYMD DESC";

                FbDataAdapter adapter = new FbDataAdapter(strSQL, conn);
                adapter.Fill(ds);
                _dtKinkiYakuzaiTable = ds.Tables[0];
                ReadKinkiYakuzaiFlg = true;

            }
            catch (Exception ex)
            {
                ErrorLog.Write("禁忌薬剤情報取得", ex);
                ReadKinkiYakuzaiErr = true;
                return;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Fetches the patient's diseases from ORCA and, when any come back, replaces all of the
        /// patient's DISEASE rows with them. An empty result leaves the local rows untouched.
        /// Errors are only logged, and no flag records them.
        /// </summary>
        public void GetDiseaseFromORCA()
        {
            try
            {
                sd.ReLoad();
                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("病名データ ORCAから取得開始", sd.appSettings.OutputTraceLog);
                // OrcaCon fills oc.DiseaseList, which the rest of this method reads.
                oc.GetDisease(pPatientID);
                TraceLog.OrcaWrite("病名データ ORCAから取得終了", sd.appSettings.OutputTraceLog);

                // This check guards the delete, so ORCA returning no diseases does not wipe the
                // local copy.
                if (oc.DiseaseList.Count > 0)
                {
                    TraceLog.OrcaWrite("病名データ Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    //接続文字列の作成
                    string connectionString =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    conn = new FbConnection();
                    //データベースへの接続を開く
                    conn.ConnectionString = connectionString;
                    conn.Open();

                    // Deleting first means that re-running the sync does not leave duplicate rows
                    // for this patient.
                    string strDEL = "DELETE FROM DISEASE WHERE PTID = '" + SqlStr(pPatientID) + "'";
                    FbCommand delCmd = new FbCommand(strDEL, conn);
                    delCmd.ExecuteNonQuery();

                    for (int i = 0; i < oc.DiseaseList.Count; i++)
                    {
                        // VALUES has no column list, so the 21 values must follow the DISEASE
                        // column order exactly. The first value is each item's ID field, whereas
                        // the examination, memo and contraindicated-drug inserts use pPatientID.
                        string strSQL = "INSERT INTO DISEASE VALUES ('"
                            + SqlStr(oc.DiseaseList[i].ID) + "', '"
                            + SqlStr(oc.DiseaseList[i].SinryoKa) + "', '"
                            + SqlStr(oc.DiseaseList[i].SinryoDate) + "', ";
                        // (i + 1) is the 1-based position in DiseaseList, so the third item gets
                        // '3', sent as a quoted string.
                        strSQL += "'" + (i + 1) + "', '"
                            + SqlStr(oc.DiseaseList[i].Name) + "', '"
                            + SqlStr(oc.DiseaseList[i].HknByomeiCD) + "', ";
                        strSQL += "'" + SqlStr(oc.DiseaseList[i].ByomeiCD1) + "', '"
                            + SqlStr(oc.DiseaseList[i].ByomeiCD2) + "', '"
                            + SqlStr(oc.DiseaseList[i].ByomeiCD3) + "', ";
                        strSQL += "'" + SqlStr(oc.DiseaseList[i].ByomeiCD4) + "', '"
                            + SqlStr(oc.DiseaseList[i].ByomeiCD5) + "', '" 
                            + SqlStr(oc.DiseaseList[i].ManseiKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.DiseaseList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.DiseaseList[i].TenkiKbn) + "', ";
                        // An empty TenkiDate is stored as SQL NULL. A null TenkiDate fails this
                        // test and is stored as '' through SqlStr.
                        if (oc.DiseaseList[i].TenkiDate == "")
                        {
                            strSQL += "null, ";
                        }
                        else
                        {
                            strSQL += "'" + SqlStr(oc.DiseaseList[i].TenkiDate) + "', ";
                        }
                        strSQL += "'" + SqlStr(oc.DiseaseList[i].UtagaiFlg) + "', '"
                            + SqlStr(oc.DiseaseList[i].SyubyoFlg) + "', '"
                            + SqlStr(oc.DiseaseList[i].ByomeiHenFlg) + "', '"
                            + SqlStr(oc.DiseaseList[i].HknByomeiFlg) + "', ";
                        strSQL += "'" + SqlStr(oc.DiseaseList[i].Class1) + "', '"
                            + SqlStr(oc.DiseaseList[i].Class2) + "')";

                        // One command runs per row. If one throws, the loop stops and the catch
                        // logs the error, so the later items are not inserted.
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    TraceLog.OrcaWrite("病名データ Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("病名データ ORCAから取得", ex);
            }
        }
        /// <summary>
        /// Fetches the full examination history through the existing oc and replaces every
        /// EXAMINATION row for the patient. It needs oc to have been built by an earlier call such
        /// as CheckOrcaConnect.
        /// </summary>
        public void GetExaminationFromORCA()
        {
            try
            {
                sd.ReLoad();
                TraceLog.OrcaWrite("診療データ ORCAから取得開始", sd.appSettings.OutputTraceLog);
                oc.GetExamination(pPatientID);
                TraceLog.OrcaWrite("診療データ ORCAから取得終了", sd.appSettings.OutputTraceLog);

                // The method proceeds when either list has rows, and both lists are written below.
                if ((oc.ExaminationList.Count > 0) || (oc.NyuinExaminationList.Count > 0))
                {
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    //接続文字列の作成
                    string connectionString =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    conn = new FbConnection();
                    //データベースへの接続を開く
                    conn.ConnectionString = connectionString;
                    conn.Open();

                    // No date bound is applied here, unlike the ranged and last-day variants, so
                    // all of the patient's examination rows are removed first.
                    string strDEL = "DELETE FROM EXAMINATION WHERE PTID = '" + SqlStr(pPatientID) + "'";
                    FbCommand delCmd = new FbCommand(strDEL, conn);
                    delCmd.ExecuteNonQuery();

                    for (int i = 0; i < oc.ExaminationList.Count; i++)
                    {
                        // There are 17 values in EXAMINATION column order, with pPatientID first.
                        // The outpatient and inpatient loops build the identical layout.
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.ExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.ExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.ExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].CD) + "', '"
                            + SqlStr(oc.ExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Name) + "', '"
                            + SqlStr(oc.ExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.ExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.ExaminationList[i].Zaiten) + "')";

                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    // NyuinExaminationList rows go into the same table after the ExaminationList
                    // rows, with the same 17-value layout.
                    for (int i = 0; i < oc.NyuinExaminationList.Count; i++)
                    {
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].CD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Name) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Zaiten) + "')";
                            
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療データ ORCAから取得", ex);
            }
        }
        /// <summary>
        /// Works like GetExaminationFromORCA but limits the fetch to a window. The window runs from
        /// day 1 of the month shortrange months back to the last day of next month. Only rows on or
        /// after the window start are replaced, and older local rows are kept.
        /// </summary>
        public void GetExaminationFromORCAShort()
        {
            try
            {
                sd.ReLoad();                
                int shortrange = sd.appSettings.shortrange;
                // The value is negated so that AddMonths steps back in time.
                int shortrange2 = shortrange * -1;
                DateTime stday = DateTime.Now;
                DateTime shortrangeday = stday.AddMonths(shortrange2);
                // The start is snapped to day 1. With shortrange 3 and the current month 11, the
                // start is day 1 of month 8. In month 1 it rolls back to month 10 of the previous
                // year.
                shortrangeday = new DateTime( shortrangeday.Year, shortrangeday.Month, 1 );
                // AddMonths(2), snapping to day 1 and then subtracting one day gives the last day
                // of next month. In month 11 that is the last day of month 12, and it lands on 28,
                // 29, 30 or 31 as that month requires.
                DateTime endday = stday.AddMonths(2);
                endday = new DateTime(endday.Year, endday.Month, 1);
                endday = endday.AddDays(-1);

                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("診療データ" + shortrange.ToString() + "ヶ月分 ORCAから取得開始", sd.appSettings.OutputTraceLog);
                // ORCA takes the range bounds as yyyyMMdd strings.
                oc.GetExamination(pPatientID, shortrangeday.ToString("yyyyMMdd"), endday.ToString("yyyyMMdd"));
                TraceLog.OrcaWrite("診療データ" + shortrange.ToString() + "ヶ月分 ORCAから取得終了", sd.appSettings.OutputTraceLog);

                if ((oc.ExaminationList.Count > 0) || (oc.NyuinExaminationList.Count > 0))
                {
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    //接続文字列の作成
                    string connectionString =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    conn = new FbConnection();
                    //データベースへの接続を開く
                    conn.ConnectionString = connectionString;
                    conn.Open();

                    // Only the lower bound is applied, formatted yyyy-MM-dd. Rows before the
                    // window start survive, and every row from that date onward is removed before
                    // the fetched rows are inserted.
                    string strDEL = "DELETE FROM EXAMINATION WHERE PTID = '" + SqlStr(pPatientID) + "' AND SRYYMD >= '" + shortrangeday.ToString("yyyy-MM-dd") + "'";
                    FbCommand delCmd = new FbCommand(strDEL, conn);
                    delCmd.ExecuteNonQuery();

                    for (int i = 0; i < oc.ExaminationList.Count; i++)
                    {
                        // The same 17-value layout as GetExaminationFromORCA is used, starting
                        // with pPatientID.
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.ExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.ExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.ExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].CD) + "', '"
                            + SqlStr(oc.ExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Name) + "', '"
                            + SqlStr(oc.ExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.ExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.ExaminationList[i].Zaiten) + "')";
                        
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    for (int i = 0; i < oc.NyuinExaminationList.Count; i++)
                    {
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].CD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Name) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Zaiten) + "')";
                            
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療データ ORCAから取得", ex);
            }
        }
        /// <summary>
        /// Same flow as GetExaminationFromORCAShort, but the window starts longrange months back,
        /// so more history is fetched and more local rows are replaced.
        /// </summary>
        public void GetExaminationFromORCALong()
        {
            try
            {
                sd.ReLoad();
                int longrange = sd.appSettings.longrange;
                int longrange2 = longrange * -1; 
                DateTime stday = DateTime.Now;
                DateTime longrangeday = stday.AddMonths(longrange2);
                // The start is snapped to day 1 of the month longrange months ago. With longrange
                // 12 and the current month 5, that is day 1 of month 5 in the previous year.
                longrangeday = new DateTime(longrangeday.Year, longrangeday.Month, 1);
                DateTime endday = stday.AddMonths(2);
                endday = new DateTime(endday.Year, endday.Month, 1);
                // The end is the last day of next month, computed the same way as in the short
                // variant.
                endday = endday.AddDays(-1);


                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("診療データ" + longrange.ToString() + "ヶ月分 ORCAから取得開始", sd.appSettings.OutputTraceLog);
                oc.GetExamination(pPatientID, longrangeday.ToString("yyyyMMdd"), endday.ToString("yyyyMMdd"));
                TraceLog.OrcaWrite("診療データ" + longrange.ToString() + "ヶ月分 ORCAから取得終了", sd.appSettings.OutputTraceLog);
                if ((oc.ExaminationList.Count > 0) || (oc.NyuinExaminationList.Count > 0))
                {
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    //接続文字列の作成
                    string connectionString =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    conn = new FbConnection();
                    //データベースへの接続を開く
                    conn.ConnectionString = connectionString;
                    conn.Open();

                    // Deletes every row on or after the long window's start, again with no upper
                    // bound.
                    string strDEL = "DELETE FROM EXAMINATION WHERE PTID = '" + SqlStr(pPatientID) + "' AND SRYYMD >= '" + longrangeday.ToString("yyyy-MM-dd") + "'";
                    FbCommand delCmd = new FbCommand(strDEL, conn);
                    delCmd.ExecuteNonQuery();

                    for (int i = 0; i < oc.ExaminationList.Count; i++)
                    {
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.ExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.ExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.ExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].CD) + "', '"
                            + SqlStr(oc.ExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Name) + "', '"
                            + SqlStr(oc.ExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.ExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.ExaminationList[i].Zaiten) + "')";
                        
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    for (int i = 0; i < oc.NyuinExaminationList.Count; i++)
                    {
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].CD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Name) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Zaiten) + "')";
                            
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療データ ORCAから取得", ex);
            }
        }
        /// <summary>
        /// Fetches only the patient's last visit day from ORCA and replaces the local rows for that
        /// single SRYYMD. GetPatientData uses this variant.
        /// </summary>
        public void GetExaminationFromORCALast()
        {
            try
            {
                sd.ReLoad();

                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("最終診療日診療データ ORCAから取得開始", sd.appSettings.OutputTraceLog);
                // Both ExaminationList and NyuinExaminationList are filled by this call.
                oc.GetExaminationLast(pPatientID);
                TraceLog.OrcaWrite("最終診療日診療データ ORCAから取得終了", sd.appSettings.OutputTraceLog);
                // This condition guarantees that at least one list has an element 0, so the delete
                // below can take its date from whichever list is non-empty.
                if ((oc.ExaminationList.Count > 0) || (oc.NyuinExaminationList.Count > 0))
                {
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    //接続文字列の作成
                    string connectionString =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    conn = new FbConnection();
                    //データベースへの接続を開く
                    conn.ConnectionString = connectionString;
                    conn.Open();

                    // The rows to delete are keyed on the last day, taken from whichever list has
                    // rows (both lists hold only that day).
                    string strDEL = "DELETE FROM EXAMINATION WHERE PTID = '" + SqlStr(pPatientID) + "' AND SRYYMD = '" + SqlStr((oc.ExaminationList.Count > 0 ? oc.ExaminationList[0] : oc.NyuinExaminationList[0]).SinryoDate) + "'";
                    FbCommand delCmd = new FbCommand(strDEL, conn);
                    delCmd.ExecuteNonQuery();

                    for (int i = 0; i < oc.ExaminationList.Count; i++)
                    {
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.ExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.ExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.ExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.ExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.ExaminationList[i].CD) + "', '"
                            + SqlStr(oc.ExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Name) + "', '"
                            + SqlStr(oc.ExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.ExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.ExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.ExaminationList[i].Zaiten) + "')";

                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    for (int i = 0; i < oc.NyuinExaminationList.Count; i++)
                    {
                        string strSQL = "INSERT INTO EXAMINATION VALUES ('" + SqlStr(pPatientID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoDate) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].DenpyoNo) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Renban) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].NyugaiKbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SinryoKa) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].DrCD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].BundleID) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].SyuKbn) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Kbn) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].CD) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].JLAC_CD) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Name) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Suryo) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Kaisu) + "', ";
                        strSQL += "'" + SqlStr(oc.NyuinExaminationList[i].Unit) + "', '"
                            + SqlStr(oc.NyuinExaminationList[i].Zaiten) + "')";

                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    TraceLog.OrcaWrite("診療データ Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("診療データ ORCAから取得", ex);
            }
        }
       /// <summary>
       /// Fetches the patient's memos from ORCA and, when any come back, replaces all of the
       /// patient's MEMO rows with them. It is called by GetPatientData before GetMemo reads the
       /// table.
       /// </summary>
       public void GetMemoFromORCA()
        {
            try
            {
                sd.ReLoad();
                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("メモ ORCAから取得開始", sd.appSettings.OutputTraceLog);
                oc.GetMemo(pPatientID);
                TraceLog.OrcaWrite("メモ ORCAから取得終了", sd.appSettings.OutputTraceLog);
                // An empty ORCA result skips the delete, so existing local memos are kept.
                if (oc.MemoList.Count > 0)
                {
                    TraceLog.OrcaWrite("メモ Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    //接続文字列の作成
                    string connectionString =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    conn = new FbConnection();
                    //データベースへの接続を開く
                    conn.ConnectionString = connectionString;
                    conn.Open();

                    // All of the patient's memos are removed so that the inserts below become the
                    // full set.
                    string strDEL = "DELETE FROM MEMO WHERE PTID = '" + SqlStr(pPatientID) + "'";
                    FbCommand delCmd = new FbCommand(strDEL, conn);
                    delCmd.ExecuteNonQuery();

                    for (int i = 0; i < oc.MemoList.Count; i++)
                    {
                        // Turns an 8-character yyyyMMdd value into yyyy-MM-dd. A shorter SryYMD
                        // makes Substring throw ArgumentOutOfRangeException, which the catch logs,
                        // and the remaining memos are then not inserted.
                        string sDate = oc.MemoList[i].SryYMD.Substring(0, 4) + "-" + oc.MemoList[i].SryYMD.Substring(4, 2) + "-" + oc.MemoList[i].SryYMD.Substring(6, 2);
                        // There are six values in MEMO column order. Kbn and Rennum go through
                        // Convert.ToString before escaping, because they are not used as strings
                        // directly.
                        string strSQL = "INSERT INTO MEMO VALUES ('" + SqlStr(pPatientID) + "', '" + SqlStr(sDate) + "', '" + SqlStr(Convert.ToString(oc.MemoList[i].Kbn)) + "', ";
                        strSQL += "'" + SqlStr(Convert.ToString(oc.MemoList[i].Rennum)) + "', '" + SqlStr(oc.MemoList[i].Sryka) + "', '" + SqlStr(oc.MemoList[i].MemoData) + "')";
                        
                        FbCommand insCmd = new FbCommand(strSQL, conn);
                        insCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    TraceLog.OrcaWrite("メモ Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("メモ ORCAから取得", ex);
            }
        }
        /// <summary>
        /// Fetches the patient's contraindicated drugs from ORCA and, when any come back, replaces
        /// all of the patient's KINKI_YAKUZAI rows with them.
        /// </summary>
        private void GetKinkiYakuzaiFromORCA()
        {
            try
            {
                sd.ReLoad();
                oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("禁忌薬剤 ORCAから取得開始", sd.appSettings.OutputTraceLog);
                oc.GetPtKinki(pPatientID);
                TraceLog.OrcaWrite("禁忌薬剤 ORCAから取得終了", sd.appSettings.OutputTraceLog);

                // An empty result leaves the local rows untouched, as in the other sync methods.
                if (oc.KinkiList.Count > 0)
                {
                    TraceLog.OrcaWrite("禁忌薬剤 Firebirdへ登録 開始", sd.appSettings.OutputTraceLog);

                    // The delete text is built before the connection opens. It removes every
                    // KINKI_YAKUZAI row for the patient.
                    string strDEL = "DELETE FROM KINKI_YAKUZAI WHERE PTID = '" + SqlStr(pPatientID) + "'";
                    //接続文字列の作成
                    string connectionString2 =
                        "DataSource=localhost;" +
                        "Database=" + Program.sConnectDB + ";" +
                        "User=SYSDBA;" +
                        "Password=masterkey;" +
                        "Dialect=3;" +
                        "Character Set=UTF8";

                    // This uses a local connection rather than the conn field, so the field is
                    // left as the previous method set it.
                    FbConnection conn2 = new FbConnection();
                    //データベースへの接続を開く
                    conn2.ConnectionString = connectionString2;
                    conn2.Open();
                    
                    FbCommand delCmd = new FbCommand(strDEL, conn2);
                    delCmd.ExecuteNonQuery();
                    
                    for (int i = 0; i < oc.KinkiList.Count; i++)
                    {
                        // There are eight values in KINKI_YAKUZAI column order. The date fields
                        // are stored as ORCA returns them, with no reformatting, unlike the memo
                        // dates.
                        string strSQL = "INSERT INTO KINKI_YAKUZAI VALUES ('" + SqlStr(pPatientID) + "', '" + SqlStr(oc.KinkiList[i].SryCD) + "', '" + SqlStr(oc.KinkiList[i].SryName) + "', ";
                        strSQL += "'" + SqlStr(oc.KinkiList[i].YukoEdYmd) + "', '" + SqlStr(oc.KinkiList[i].KinkiStYmd) + "', '" + SqlStr(oc.KinkiList[i].TouyoYmd) + "', ";
                        strSQL += "'" + SqlStr(oc.KinkiList[i].CreYmd) + "', '" + SqlStr(oc.KinkiList[i].UpYmd) + "')";
                        
                        FbCommand insCmd = new FbCommand(strSQL, conn2);
                        insCmd.ExecuteNonQuery();
                        
                    }
                    conn2.Close();
                    TraceLog.OrcaWrite("禁忌薬剤 Firebirdへ登録 終了", sd.appSettings.OutputTraceLog);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("禁忌薬剤 ORCAから取得", ex);
            }
        }

    }
}
