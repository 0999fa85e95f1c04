/*
 * Reads patient-related records from a Firebird database file and turns each result row into plain
 * data objects such as PatientData, InsuranceData, SinryoData and KensaDetailData. The file's
 * location is fixed relative to the application's startup folder. Most getters follow one pattern:
 * build an FbConnection from the shared connection string, fill a DataTable through an
 * FbDataAdapter, copy columns into objects with ToString, then dispose everything. Errors are
 * caught inside each method, logged through WriteLog and often shown in a MessageBox, and come
 * back as null, a partly filled or empty array, or empty strings instead of being rethrown.
 * PatientDataList is the only query result kept on the instance; every other getter returns its
 * result directly.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using log4net;

namespace DORLENIA
{
    /// <summary>
    /// DBアクセス専用クラス
    /// </summary>
    public class DbAccess
    {
        /// <summary>
        /// The logger is keyed by the declaring type found through reflection, so log4net settings
        /// for this class's full name control which WriteLog levels reach the output.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// データベースのパス
        /// </summary>
        private static string _db_path = System.IO.Path.Combine(Application.StartupPath, "..", "QUARIVO_DATA", "db", "DCRDB.FDB");
        /// <summary>
        /// 接続文字列
        /// </summary>
        private string _connectionString = @"DataSource=localhost;Database=" + _db_path + ";User=SYSDBA;Password=masterkey;Dialect=3;Character Set=UTF8";

        /// <summary>
        /// 参照、変更者固定
        /// </summary>
        public bool isAuto;   //デモ等の場合に失敗してもメッセージを出さないのに使う

        /// <summary>
        /// Replaced with a fresh list of PatientData on every call to GetPatient() or
        /// GetPatientDoui(), so it holds only the latest bulk read; it stays null until one of them
        /// runs.
        /// </summary>
        public ArrayList PatientDataList;
        public ArrayList ShohouList = new ArrayList();

        //渡された情報でDB接続(Ver.2ではMI_CANのMICAN_DATA\db\DCRDB.FDBを参照する)
        public int SubDBConnectCheck(string sHost, string sPass, string sUser)
        {
            // Opens a temporary connection only to test that the database can be reached, then
            // closes it. The result is 0 on success and -1 on failure; no connection is handed
            // back to the caller.
            WriteLog(4, "DB接続確認開始", "");
            int nRet = 0;
            FbConnection conn = null;
            // Logged at Info level with the password part masked, so the log shows which database
            // path was tried.
            WriteLog(3, "DB接続", "接続文字列:" + this._connectionString.Replace("Password=masterkey", "Password=*****"));
            try
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            catch { }
            // A new connection object is built from the shared connection string; the host, user
            // and password arguments do not affect what is opened.
            conn = new FbConnection(this._connectionString);
            try
            {
                // Open throws when the server cannot be reached or the file path is wrong; the
                // catch below turns that into the -1 result.
                conn.Open();
            }
            catch (Exception ex)
            {
                nRet = -1;
                // When isAuto is true, no dialog is shown and only a Fatal log line records the
                // failure, so unattended runs do not block on a MessageBox.
                if (this.isAuto == false)
                {
                    MessageBox.Show("DBに接続できませんでした。\r\n" + ex.Message, Application.ProductName);
                    WriteLog(0, "DBに接続できませんでした。", ex.Message);
                }
                else
                {
                    WriteLog(0, "DBに接続できませんでした。取得を中断します。", ex.Message);
                }
            }
            if (conn == null)
            {
                nRet = -1;
                MessageBox.Show("DBに接続できませんでした。環境を確認してください。", Application.ProductName);
                WriteLog(0, "DBに接続できませんでした。環境を確認してください。", "");
            }

            // Runs whether Open succeeded or threw, so the test connection is always closed and
            // disposed before returning.
            this.DbConnClose(ref conn);

            return nRet;
        }
        //DB接続(接続エラーフラグを返す)
        public int SubDBConnect(ref FbConnection conn)
        {
            // Unlike the check methods, this leaves the newly opened connection in the caller's
            // ref variable, and the caller then owns it and must close it, for example with
            // DbConnClose. It returns 0 when Open succeeds and -1 when it throws.
            WriteLog(4, "DB接続開始", "");
            int nRet = 0;
            WriteLog(3, "DB接続", "接続文字列:" + this._connectionString.Replace("Password=masterkey", "Password=*****"));
            try
            {
                // Any connection already held by the caller's variable is closed and disposed
                // first, and errors from that are ignored, so the same variable can be passed in
                // again.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            catch { }
            // The caller's variable always ends up pointing at this new object, even on failure;
            // after a failed Open it holds an unopened connection rather than null.
            conn = new FbConnection(this._connectionString);
            try
            {
                // Same error handling as the check method: a dialog plus a Fatal log line when
                // isAuto is false, and only a log line otherwise.
                conn.Open();
            }
            catch (Exception ex)
            {
                nRet = -1;
                if (this.isAuto == false)
                {
                    MessageBox.Show("DBに接続できませんでした。\r\n" + ex.Message, Application.ProductName);
                    WriteLog(0, "DBに接続できませんでした。", ex.Message);
                }
                else
                {
                    WriteLog(0, "DBに接続できませんでした。取得を中断します。", ex.Message);
                }
            }
            if (conn == null)
            {
                nRet = -1;
                MessageBox.Show("DBに接続できませんでした。環境を確認してください。", Application.ProductName);
                WriteLog(0, "DBに接続できませんでした。環境を確認してください。", "");
            }
            return nRet;
        }
        //渡された情報でDB接続(Ver.2ではMI_CANのMICAN_DATA\db\DCRDB.FDBを参照する)
        public int SubDBConnectCheck()
        {
            // Parameterless form of the connection test. It opens and then always closes a
            // temporary connection through DbConnClose and returns 0 or -1. Its failure dialog
            // also asks the user to check where the application is placed.
            WriteLog(4, "DB接続確認開始", "");
            int nRet = 0;
            FbConnection conn = null;
            WriteLog(3, "DB接続", "接続文字列:" + this._connectionString.Replace("Password=masterkey", "Password=*****"));
            conn = new FbConnection(this._connectionString);
            try
            {
                // The open attempt sits inside the try here, so any exception from Open goes
                // straight to the catch, which sets -1.
                conn.Open();
                if (conn == null)
                {
                    nRet = -1;
                    //DB接続の失敗はMessageBoxを出して処理を中断する
                    MessageBox.Show("MI_CANのデータベースに接続出来ません。このアプリケーションはMI_CANと同じフォルダに置いて実行してください。", Application.ProductName);
                    WriteLog(0, "DBに接続できませんでした。環境を確認してください。", "");
                }
            }
            catch (Exception ex)
            {
                nRet = -1;
                // With isAuto set, the failure is only logged at Fatal level and no dialog
                // appears.
                if (this.isAuto == false)
                {
                    MessageBox.Show("MI_CANのデータベースに接続出来ません。このアプリケーションはMI_CANと同じフォルダに置いて実行してください。\r\n" + ex.Message, Application.ProductName);
                    WriteLog(0, "DBに接続できませんでした。", ex.Message);
                }
                else
                {
                    WriteLog(0, "MI_CANのデータベースに接続出来ませんでした。取得を中断します。", ex.Message);
                }
            }

            // Runs on both success and failure paths, so no connection is left open by the check.
            this.DbConnClose(ref conn);

            return nRet;
        }
        //渡されたFbConnectionを破棄する
        public void DbConnClose(ref FbConnection conn)
        {
            // Tolerates a null reference and swallows any exception from Close or Dispose. The
            // caller's variable is not set to null, so after this call it still refers to the
            // disposed object.
            try
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            catch { }
        }
        public int GetPatient()
        {
            // Loads every patient that has matching rows in all three joined tables into
            // PatientDataList and returns how many were added. A patient missing from either sub
            // table is left out by the inner join.
            WriteLog(4, "患者情報取得 開始", "");
            // The list is recreated before querying, so results from an earlier call to this
            // method or to GetPatientDoui are dropped even if this query fails.
            this.PatientDataList = new ArrayList();
            this.PatientDataList.Clear();

            // The using block disposes the connection on every path, including when the try below
            // catches an exception.
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    // Lets the Windows Forms message loop handle pending UI events before the
                    // blocking query, so the window keeps repainting.
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM PATIENT, PATIENT_SUB, PATIENT_SUB2 WHERE PATIENT.PTID = PATIENT_SUB.PTID AND PATIENT.PTID = PATIENT_SUB2.PTID";
                    // Fill on an adapter whose connection is closed opens it for the read and
                    // closes it afterwards, so no explicit Open is needed here.
                    FbDataAdapter da = new FbDataAdapter(sql, conn);

                    DataTable dataTable = new DataTable();
                    // All matching rows are loaded into memory at once; the loop below then walks
                    // them by index.
                    da.Fill(dataTable);

                    // データを列挙
                    for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                    {
                        PatientData pData = new PatientData();
                        string sValue = "";
                        pData.PatientID = dataTable.Rows[cnt]["PTID"].ToString();
                        pData.Name = dataTable.Rows[cnt]["NAME"].ToString();
                        pData.KanaName = dataTable.Rows[cnt]["NAME_KANA"].ToString();
                        // A DBNull birth date turns into an empty string through ToString, and
                        // TryParse then rejects it.
                        sValue = dataTable.Rows[cnt]["BIRTH"].ToString();
                        DateTime birthDay;
                        // TryParse uses the current culture. If it fails, Birthday, BirthSeireki,
                        // Age and AgeWamei keep whatever defaults PatientData gives them, and the
                        // helpers below, which call DateTime.Parse, are never reached with bad
                        // input.
                        if (DateTime.TryParse(sValue, out birthDay))
                        {
                            pData.Birthday = GetBirthWareki(sValue);
                            pData.BirthSeireki = GetBirthSeireki(sValue);
                            pData.Age = GetAge(sValue).ToString();
                            // The age number is followed by the Japanese years suffix; an age of
                            // 42 gives "42歳".
                            pData.AgeWamei = pData.Age.ToString() + "歳";
                        }

                        // Only the value "1" maps to male; any other value, including an empty one
                        // from DBNull, becomes "F" and the matching female label.
                        pData.Sex = (dataTable.Rows[cnt]["SEX"].ToString() == "1") ? "M" : "F";
                        pData.SexWamei = (dataTable.Rows[cnt]["SEX"].ToString() == "1") ? "男" : "女";

                        pData.ABO = dataTable.Rows[cnt]["ABO"].ToString();
                        pData.RH = dataTable.Rows[cnt]["RH"].ToString();

                        pData.ZipCode = dataTable.Rows[cnt]["HOME_POST"].ToString();
                        // The address is stored as a binary column and decoded as UTF-8. The
                        // ToString check skips DBNull, which prints as an empty string, before the
                        // byte[] cast is tried.
                        if (dataTable.Rows[cnt]["HOME_ADRS1"].ToString() != "")
                        {
                            byte[] b = (byte[])dataTable.Rows[cnt]["HOME_ADRS1"];
                            pData.Address = System.Text.Encoding.UTF8.GetString(b);
                        }
                        // The second address line is joined to the first with no separator. If
                        // only the second line has a value, it is appended to whatever Address
                        // held by default.
                        if (dataTable.Rows[cnt]["HOME_ADRS2"].ToString() != "")
                        {
                            byte[] b = (byte[])dataTable.Rows[cnt]["HOME_ADRS2"];
                            pData.Address += System.Text.Encoding.UTF8.GetString(b);
                        }
                        pData.Tel = dataTable.Rows[cnt]["HOME_TEL1"].ToString();

                        // The ward flag and the admission and discharge dates are copied as raw
                        // text here, whereas GetPatient(string, bool) reformats the dates into
                        // 14-digit stamps.
                        pData.IO = dataTable.Rows[cnt]["NYUGAI_KBN"].ToString();
                        pData.InDate = dataTable.Rows[cnt]["NYUIN_DATE"].ToString();
                        pData.OutDate = dataTable.Rows[cnt]["TAIIN_DATE"].ToString();

                        this.PatientDataList.Add(pData);
                    }
                    // Disposal runs only on the success path; if an exception is thrown first, the
                    // adapter and table are left for the garbage collector.
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    // Errors are only logged at Error level with no dialog. Patients added before
                    // the failing row stay in the list, and the count below includes them.
                    WriteLog(1, "患者情報取得エラー：", ex.Message);
                }
            }
            // The return value is the list size, so 0 means either no patients or a failure on the
            // first row or before the loop.
            return this.PatientDataList.Count;
        }

        //同意取得済みのみ
        public int GetPatientDoui()
        {
            // Same mapping as GetPatient(), limited to rows whose consent column equals the exact
            // literal in the query. It also overwrites PatientDataList, so the two bulk reads
            // cannot be held at the same time.
            WriteLog(4, "同意患者情報取得 開始", "");
            // A new list is built before the query, so a failed call leaves an empty list rather
            // than the previous results.
            this.PatientDataList = new ArrayList();
            this.PatientDataList.Clear();

            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM PATIENT, PATIENT_SUB, PATIENT_SUB2 WHERE PATIENT.PTID = PATIENT_SUB.PTID AND PATIENT.PTID = PATIENT_SUB2.PTID AND PATIENT_SUB2.CONCENT = '同意する'";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                    {
                        PatientData pData = new PatientData();
                        string sValue = "";
                        pData.PatientID = dataTable.Rows[cnt]["PTID"].ToString();
                        pData.Name = dataTable.Rows[cnt]["NAME"].ToString();
                        pData.KanaName = dataTable.Rows[cnt]["NAME_KANA"].ToString();
                        sValue = dataTable.Rows[cnt]["BIRTH"].ToString();
                        DateTime birthDay;
                        // The same TryParse guard as in GetPatient() keeps the birth-date helpers
                        // from seeing text they would fail to parse.
                        if (DateTime.TryParse(sValue, out birthDay))
                        {
                            pData.Birthday = GetBirthWareki(sValue);
                            pData.BirthSeireki = GetBirthSeireki(sValue);
                            pData.Age = GetAge(sValue).ToString();
                            pData.AgeWamei = pData.Age.ToString() + "歳";
                        }

                        pData.Sex = (dataTable.Rows[cnt]["SEX"].ToString() == "1") ? "M" : "F";
                        pData.SexWamei = (dataTable.Rows[cnt]["SEX"].ToString() == "1") ? "男" : "女";

                        pData.ABO = dataTable.Rows[cnt]["ABO"].ToString();
                        pData.RH = dataTable.Rows[cnt]["RH"].ToString();

                        pData.ZipCode = dataTable.Rows[cnt]["HOME_POST"].ToString();
                        if (dataTable.Rows[cnt]["HOME_ADRS1"].ToString() != "")
                        {
                            byte[] b = (byte[])dataTable.Rows[cnt]["HOME_ADRS1"];
                            pData.Address = System.Text.Encoding.UTF8.GetString(b);
                        }
                        if (dataTable.Rows[cnt]["HOME_ADRS2"].ToString() != "")
                        {
                            byte[] b = (byte[])dataTable.Rows[cnt]["HOME_ADRS2"];
                            pData.Address += System.Text.Encoding.UTF8.GetString(b);
                        }
                        pData.Tel = dataTable.Rows[cnt]["HOME_TEL1"].ToString();

                        pData.IO = dataTable.Rows[cnt]["NYUGAI_KBN"].ToString();
                        pData.InDate = dataTable.Rows[cnt]["NYUIN_DATE"].ToString();
                        pData.OutDate = dataTable.Rows[cnt]["TAIIN_DATE"].ToString();

                        this.PatientDataList.Add(pData);
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    // Logs with the same message text as GetPatient(), so the log alone does not
                    // show which of the two bulk reads failed.
                    WriteLog(1, "患者情報取得エラー：", ex.Message);
                }
            }
            return this.PatientDataList.Count;
        }

        public int GetPatient(bool Douiflg)
        {
            // true selects the consent-filtered read and false selects the full read; both refill
            // PatientDataList and return its count.
            if (Douiflg == true)
            {
                return GetPatientDoui();
            }
            else
            {
                return GetPatient();
            }
        }

        public PatientData GetPatient(string ptid)
        {
            // Message boxes are off, so a missing birth date or a query error is only logged and
            // the caller gets null on error.
            return GetPatient(ptid, false);
        }

        public PatientData GetPatient(string ptid, bool bShowMessage)
        {
            // Reads a single patient by ID, using only the first joined row. It returns null when
            // no row matches or when any exception occurs; bShowMessage controls whether the user
            // sees dialogs for a bad birth date or an error.
            WriteLog(4, "患者情報取得 開始", "");
            PatientData _data = new PatientData();

            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM PATIENT, PATIENT_SUB, PATIENT_SUB2 WHERE PATIENT.PTID = @PTID AND PATIENT.PTID = PATIENT_SUB.PTID AND PATIENT.PTID = PATIENT_SUB2.PTID";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    // The ID is bound as a parameter rather than joined into the SQL text.
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        string sValue = "";
                        // Only row 0 is used, so if the join produces several rows for one ID, the
                        // others are ignored.
                        _data.PatientID = dataTable.Rows[0]["PTID"].ToString();
                        _data.Name = dataTable.Rows[0]["NAME"].ToString();
                        _data.KanaName = dataTable.Rows[0]["NAME_KANA"].ToString();
                        sValue = dataTable.Rows[0]["BIRTH"].ToString();
                        DateTime birthDay;
                        if (DateTime.TryParse(sValue, out birthDay))
                        {
                            _data.Birthday = GetBirthWareki(sValue);
                            _data.BirthSeireki = GetBirthSeireki(sValue);
                            _data.Age = GetAge(sValue).ToString();
                            _data.AgeWamei = _data.Age.ToString() + "歳";
                        }
                        else
                        {
                            // The patient is still returned with empty birth fields; the dialog
                            // only warns that the stored date is missing or cannot be parsed.
                            if (bShowMessage)
                            {
                                MessageBox.Show("生年月日が登録されていないか、日付として認識出来ない形式です。\r\n患者データをご確認ください。");
                            }
                        }

                        _data.Sex = (dataTable.Rows[0]["SEX"].ToString() == "1") ? "M" : "F";
                        _data.SexWamei = (dataTable.Rows[0]["SEX"].ToString() == "1") ? "男" : "女";

                        _data.ABO = dataTable.Rows[0]["ABO"].ToString();
                        _data.RH = dataTable.Rows[0]["RH"].ToString();

                        _data.ZipCode = dataTable.Rows[0]["HOME_POST"].ToString();
                        if (dataTable.Rows[0]["HOME_ADRS1"].ToString() != "")
                        {
                            byte[] b = (byte[])dataTable.Rows[0]["HOME_ADRS1"];
                            _data.Address = System.Text.Encoding.UTF8.GetString(b);
                        }
                        if (dataTable.Rows[0]["HOME_ADRS2"].ToString() != "")
                        {
                            byte[] b = (byte[])dataTable.Rows[0]["HOME_ADRS2"];
                            _data.Address += System.Text.Encoding.UTF8.GetString(b);
                        }
                        _data.Tel = dataTable.Rows[0]["HOME_TEL1"].ToString();

                        _data.IO = dataTable.Rows[0]["NYUGAI_KBN"].ToString();
                        // The birthDay variable is reused for parsing each date below; each
                        // TryParse overwrites it, so no value carries over between fields.
                        sValue = dataTable.Rows[0]["NYUIN_DATE"].ToString();
                        if (DateTime.TryParse(sValue, out birthDay))
                        {
                            // Reformatted as a 14-character stamp of a four-digit year, then
                            // month, day, 24-hour hour, minute and second with no separators; an
                            // unparseable or null value becomes an empty string instead.
                            _data.InDate = birthDay.ToString("yyyyMMddHHmmss");
                        }
                        else
                        {
                            _data.InDate = "";
                        }
                        sValue = dataTable.Rows[0]["TAIIN_DATE"].ToString();
                        if (DateTime.TryParse(sValue, out birthDay))
                        {
                            _data.OutDate = birthDay.ToString("yyyyMMddHHmmss");
                        }
                        else
                        {
                            _data.OutDate = "";
                        }
                        // Only this single-patient read fills UpDate, with the same 14-digit stamp
                        // format.
                        sValue = dataTable.Rows[0]["UPDATED"].ToString();
                        if (DateTime.TryParse(sValue, out birthDay))
                        {
                            _data.UpDate = birthDay.ToString("yyyyMMddHHmmss");
                        }
                        else
                        {
                            _data.UpDate = "";
                        }
                    }
                    else
                    {
                        // No matching row turns the result into null; callers must check for null
                        // before using it.
                        _data = null;
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    // Any exception, including one from a bad blob cast, discards the partly
                    // filled object and returns null. The log line is always written, and the
                    // dialog appears only when bShowMessage is true.
                    _data = null;
                    if (bShowMessage)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName);
                    }
                    WriteLog(1, "患者情報取得エラー：", ex.Message);
                }
            }
            return _data;
        }

        public InsuranceData[] GetInsurance(string sPatientID)
        {
            // Returns every insurance row for the patient as an array. The result is never null:
            // no rows or an early error give an empty array, and a failure partway through gives
            // the rows read so far.
            WriteLog(4, "保険情報取得 開始", "");
            ArrayList arr = new ArrayList();
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM INSURANCE WHERE PTID = @PTID";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    // The patient ID is bound as the query's only parameter; there is no ORDER BY,
                    // so the array order is whatever the database returns.
                    da.SelectCommand.Parameters.AddWithValue("@PTID", sPatientID);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                    {
                        InsuranceData idata = new InsuranceData();
                        idata.PTID = dataTable.Rows[cnt]["PTID"].ToString();
                        idata.RENNUM = dataTable.Rows[cnt]["RENNUM"].ToString();
                        idata.SYUBETSU = dataTable.Rows[cnt]["SYUBETSU"].ToString();
                        idata.NAME = dataTable.Rows[cnt]["NAME"].ToString();
                        idata.HOKENSYA_BANGO = dataTable.Rows[cnt]["HOKENSYA_BANGO"].ToString();
                        idata.KIGO = dataTable.Rows[cnt]["KIGO"].ToString();
                        idata.BANGO = dataTable.Rows[cnt]["BANGO"].ToString();
                        string sdate = dataTable.Rows[cnt]["START_DATE"].ToString();
                        DateTime d;
                        // START_DATE is set only when the column parses as a date, as eight digits
                        // (year, month, day). Otherwise it keeps the InsuranceData default.
                        if (DateTime.TryParse(sdate, out d))
                        {
                            idata.START_DATE = d.ToString("yyyyMMdd");
                        }
                        sdate = dataTable.Rows[cnt]["END_DATE"].ToString();
                        // END_DATE follows the same rule; an open-ended row with a null end date
                        // leaves the field at its default.
                        if (DateTime.TryParse(sdate, out d))
                        {
                            idata.END_DATE = d.ToString("yyyyMMdd");
                        }
                        // The text forms of the start and end and the deletion flag are copied as
                        // stored; deleted rows are not filtered out here.
                        idata.START_STR = dataTable.Rows[cnt]["START_STR"].ToString();
                        idata.END_STR = dataTable.Rows[cnt]["END_STR"].ToString();
                        idata.DEL_FLG = dataTable.Rows[cnt]["DEL_FLG"].ToString();
                        arr.Add(idata);
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    // Only logged, with no dialog; the method then returns whatever rows were
                    // collected.
                    WriteLog(1, "保険情報取得エラー：", ex.Message);
                }
            }
            // ToArray with a type argument builds a typed InsuranceData array from the untyped
            // list.
            InsuranceData[] _data = (InsuranceData[])arr.ToArray(typeof(InsuranceData));
            return _data;
        }

        public UserData GetUserData()
        {
            // Returns the first user whose DOCTOR column is '1'. With no ORDER BY, which doctor
            // comes first when several exist is up to the database. The result is null when there
            // is no such user or on error.
            WriteLog(4, "職員情報取得 開始", "");

            UserData _data = new UserData();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM USERS WHERE DOCTOR = '1'";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        // The role and the two extra columns are copied as text; SUB2 is the same
                        // column that GetDoctorKa reads.
                        _data.ID = dataTable.Rows[0]["ID"].ToString();
                        _data.NAME = dataTable.Rows[0]["NAME"].ToString();
                        _data.ROLL = dataTable.Rows[0]["ROLL"].ToString();
                        _data.DOCTOR = dataTable.Rows[0]["DOCTOR"].ToString();
                        _data.DOCTOR_NAME = dataTable.Rows[0]["DOCTOR_NAME"].ToString();
                        _data.SUB1 = dataTable.Rows[0]["SUB1"].ToString();
                        _data.SUB2 = dataTable.Rows[0]["SUB2"].ToString();
                    }
                    else
                    {
                        _data = null;
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    _data = null;
                    // Unlike the connect methods, this dialog is shown regardless of isAuto.
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "職員情報取得エラー：", ex.Message);
                }
            }
            return _data;
        }

        public AllergyData GetAllergy(string ptid)
        {
            // Reads the allergy, contraindication, comment and free-text columns of the patient's
            // PATIENT_SUB row. It returns null when there is no row or on error.
            WriteLog(4, "アレルギー情報取得 開始", "");

            AllergyData _data = new AllergyData();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT PTID,ALLERGY1,ALLERGY2,TABOO1,TABOO2,COMMENT1,COMMENT2,FREE1,FREE2,FREE3,FREE4,FREE5 FROM PATIENT_SUB WHERE PTID = @PTID";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        // Only the first matching row is used; every value is taken with ToString,
                        // so DBNull becomes an empty string.
                        _data.PatientID = dataTable.Rows[0]["PTID"].ToString();
                        _data.Allergy1 = dataTable.Rows[0]["ALLERGY1"].ToString();
                        _data.Allergy2 = dataTable.Rows[0]["ALLERGY2"].ToString();
                        _data.Taboo1 = dataTable.Rows[0]["TABOO1"].ToString();
                        _data.Taboo2 = dataTable.Rows[0]["TABOO2"].ToString();
                        _data.Comment1 = dataTable.Rows[0]["COMMENT1"].ToString();
                        _data.Comment2 = dataTable.Rows[0]["COMMENT2"].ToString();
                        _data.Free1 = dataTable.Rows[0]["FREE1"].ToString();
                        _data.Free2 = dataTable.Rows[0]["FREE2"].ToString();
                        _data.Free3 = dataTable.Rows[0]["FREE3"].ToString();
                        _data.Free4 = dataTable.Rows[0]["FREE4"].ToString();
                        _data.Free5 = dataTable.Rows[0]["FREE5"].ToString();
                    }
                    else
                    {
                        _data = null;
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    _data = null;
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "アレルギー情報取得エラー：", ex.Message);
                }
            }
            return _data;
        }
        public KinkiYakuzaiAllergyData[] GetKinkiYakuzaiAllergy(string ptid)
        {
            // Returns every contraindicated-drug row for the patient, newest creation date first
            // and then newest start date. No rows gives an empty array; an error gives a dialog, a
            // log line and the rows read so far.
            WriteLog(4, "禁忌薬剤アレルギー情報取得 開始", "");

            ArrayList arr = new ArrayList();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM KINKI_YAKUZAI WHERE PTID = @PTID ORDER BY CREYMD DESC, KINKISTYMD DESC";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            KinkiYakuzaiAllergyData k = new KinkiYakuzaiAllergyData();
                            // Every date-like column is kept as raw text, with no parsing or
                            // reformatting, unlike most other getters here.
                            k.PtID = dataTable.Rows[cnt]["PTID"].ToString();
                            k.SryCD = dataTable.Rows[cnt]["SRYCD"].ToString();
                            k.KinkiStYmd = dataTable.Rows[cnt]["KINKISTYMD"].ToString();
                            k.TouyoYmd = dataTable.Rows[cnt]["TOUYOYMD"].ToString();
                            k.CreYmd = dataTable.Rows[cnt]["CREYMD"].ToString();
                            k.UpYmd = dataTable.Rows[cnt]["UPYMD"].ToString();
                            k.SryName = dataTable.Rows[cnt]["SRYNAME"].ToString();
                            k.YukoEdYmd = dataTable.Rows[cnt]["YUKOEDYMD"].ToString();
                            arr.Add(k);
                        }
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "禁忌薬剤アレルギー情報取得エラー：", ex.Message);
                }
            }
            return (KinkiYakuzaiAllergyData[])arr.ToArray(typeof(KinkiYakuzaiAllergyData));
        }

        public VitalData GetVital(string ptid)
        {
            // Builds one VitalData from all of the patient's vital rows, so each field holds the
            // most recent non-empty value for that measure. It returns null when the patient has
            // no rows or on error.
            WriteLog(4, "バイタル情報取得 開始", "");

            VitalData _data = new VitalData();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT PTID,HEIGHT,WEIGHT,AC,BPH,BPL,BT,SMOKE,SMOKE_NUM,SPO2 FROM VITAL WHERE PTID = @PTID ORDER BY VITALYMD DESC";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        // Each field is filled only while it still equals the empty string, so the
                        // first non-empty value met, which is the newest, wins. For example, if
                        // the newest row has a weight but no height and the next row has a height,
                        // Weight comes from the newest row and Height from the older one. This
                        // works only if a new VitalData starts with empty strings.
                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            if (_data.PatientID == "")
                            {
                                // Trim removes surrounding spaces, so a value made only of spaces
                                // counts as empty and leaves the field open for an older row.
                                _data.PatientID = dataTable.Rows[cnt]["PTID"].ToString().Trim();
                            }
                            if (_data.Height == "")
                            {
                                _data.Height = dataTable.Rows[cnt]["HEIGHT"].ToString().Trim();
                            }
                            if (_data.Weight == "")
                            {
                                _data.Weight = dataTable.Rows[cnt]["WEIGHT"].ToString().Trim();
                            }
                            if (_data.AC == "")
                            {
                                _data.AC = dataTable.Rows[cnt]["AC"].ToString().Trim();
                            }
                            if (_data.BPH == "")
                            {
                                _data.BPH = dataTable.Rows[cnt]["BPH"].ToString().Trim();
                            }
                            if (_data.BPL == "")
                            {
                                _data.BPL = dataTable.Rows[cnt]["BPL"].ToString().Trim();
                            }
                            if (_data.BT == "")
                            {
                                _data.BT = dataTable.Rows[cnt]["BT"].ToString().Trim();
                            }
                            if (_data.Smoke == "")
                            {
                                _data.Smoke = dataTable.Rows[cnt]["SMOKE"].ToString().Trim();
                            }
                            if (_data.SmokeNum == "")
                            {
                                _data.SmokeNum = dataTable.Rows[cnt]["SMOKE_NUM"].ToString().Trim();
                            }
                            if (_data.SPO2 == "")
                            {
                                _data.SPO2 = dataTable.Rows[cnt]["SPO2"].ToString().Trim();
                            }
                        }
                    }
                    else
                    {
                        // An empty result set gives null rather than an object with blank fields.
                        _data = null;
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    _data = null;
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "バイタル情報取得エラー：", ex.Message);
                }
            }
            return _data;
        }

        public ByomeiData[] GetByomei(string ptid)
        {
            // Returns the patient's disease rows in RENNUM order. Unlike the other getters, it
            // opens its connection through SubDBConnect and returns null instead of an array when
            // that connection fails.
            WriteLog(4, "患者病名取得 開始", "");

            ArrayList arr = new ArrayList();
            FbConnection conn = null;
            //DB接続、患者データを取得۔
            using (FbConnection firstConn = conn = new FbConnection(this._connectionString))
            {
                try
                {
                    // A failed open returns null at once; SubDBConnect has already logged it, and
                    // has shown a dialog unless isAuto is set.
                    if (SubDBConnect(ref conn) < 0) { return null; }
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM DISEASE WHERE PTID = @PTID ORDER BY RENNUM";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {

                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            ByomeiData _data = new ByomeiData();
                            string sValue = "";
                            _data.PatientID = dataTable.Rows[cnt]["PTID"].ToString();
                            // int.Parse throws on a null or non-numeric RENNUM. The catch below
                            // then stops the loop, shows the error and returns the rows built
                            // before that one.
                            _data.Rennum = int.Parse(dataTable.Rows[cnt]["RENNUM"].ToString());
                            if (dataTable.Rows[cnt]["BYOMEI"].ToString() != "")
                            {
                                // The disease name is a binary column decoded as UTF-8; DBNull is
                                // skipped by the ToString check and leaves Byomei at its default.
                                byte[] b = (byte[])dataTable.Rows[cnt]["BYOMEI"];
                                _data.Byomei = System.Text.Encoding.UTF8.GetString(b);
                            }
                            sValue = dataTable.Rows[cnt]["SRYYMD"].ToString();
                            if (sValue != "")
                            {
                                // DateTime.Parse throws on text it cannot read, with the same
                                // partial-result effect as RENNUM; valid dates become ten
                                // characters in year/month/day form with slashes.
                                _data.Sryymd = DateTime.Parse(sValue).ToString("yyyy/MM/dd");
                            }
                            _data.Utagai = dataTable.Rows[cnt]["UTAGAIFLG"].ToString();
                            _data.Syubyo = dataTable.Rows[cnt]["SYUBYOFLG"].ToString();
                            _data.Tenki = dataTable.Rows[cnt]["TENKIKBN"].ToString();
                            // The outcome date is left as raw text, unlike the treatment date
                            // above it.
                            _data.Tenkiymd = dataTable.Rows[cnt]["TENKIYMD"].ToString();
                            arr.Add(_data);
                        }
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "患者病名取得 エラー", ex.Message);
                }
            }
            return (ByomeiData[])arr.ToArray(typeof(ByomeiData));
        }

        public SinryoData[] GetSinryo(string ptid, string from_sryday, string to_sryday)
        {
            // Every examination row for the patient within the date range, with no category or
            // ward filter.
            return GetSinryo(ptid, from_sryday, to_sryday, false, false, false, 0);
        }
        public SinryoData[] GetYakureki(string ptid, string from_sryday, string to_sryday, bool isChozai)
        {
            // Restricts the rows to the five KBN values in the drug-history query, with no inside
            // or outside filter.
            return GetSinryo(ptid, from_sryday, to_sryday, true, isChozai, false, 0);
        }
        public SinryoData[] GetChusya(string ptid, string from_sryday, string to_sryday)
        {
            // Selects the injection-style rows through the SYUKBN prefix filter; the drug-history
            // flag is ignored whenever this flag is true.
            return GetSinryo(ptid, from_sryday, to_sryday, false, false, true, 0);
        }
        public SinryoData[] GetInnaiYakureki(string ptid, string from_sryday, string to_sryday)
        {
            // Value 1 drops rows whose ZAITEN is empty or "0", so only rows with a non-zero ZAITEN
            // remain.
            return GetSinryo(ptid, from_sryday, to_sryday, true, false, false, 1);
        }
        public SinryoData[] GetIngaiYakureki(string ptid, string from_sryday, string to_sryday)
        {
            // Value 2 drops rows whose ZAITEN is non-empty and not "0", so only rows with an empty
            // or "0" ZAITEN remain.
            return GetSinryo(ptid, from_sryday, to_sryday, true, false, false, 2);
        }

        /// <summary>
        /// 患者の診療行為取得
        /// </summary>
        /// <param name="sPtID">患者ID</param>
        /// <returns></returns>
        public SinryoData[] GetSinryo(string ptid, string from_sryday, string to_sryday, bool onlyYakureki, bool isChozai, bool isChusya, int isIngai)
        {
            // Chooses one of three SQL texts, binds the patient and the two date bounds, maps each
            // row to SinryoData, and can then filter in memory on ZAITEN. isChusya takes
            // precedence over onlyYakureki; isIngai 0 keeps every row, 1 and 2 filter as described
            // at the wrappers.
            WriteLog(4, "患者診療行為取得 開始", "");

            ArrayList arr = new ArrayList();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "", order = "";
                    // Sorting by date, slip number, bundle and sequence keeps the rows of one
                    // bundle together and in entry order, for every branch.
                    order = " ORDER BY SRYYMD, DENPYO_NO, BUNDLE_ID, RENNUM";
                    if (isChusya)
                    {
                        // Keeps rows whose SYUKBN starts with '3' and whose name does not contain
                        // the excluded word; the date bounds are inclusive at both ends.
                        sql = "SELECT * FROM EXAMINATION WHERE PTID = @PTID AND SRYYMD >= CAST(@FROM_SRYDAY AS VARCHAR(50)) AND SRYYMD <= CAST(@TO_SRYDAY AS VARCHAR(50)) AND SYUKBN LIKE '3%' AND NAME NOT LIKE '%加算%' " + order;
                    }
                    else
                    {
                        if (onlyYakureki)
                        {
                            // The KBN list is an OR group in parentheses, so it combines with the
                            // patient and date conditions as one AND term.
                            sql = "SELECT * FROM EXAMINATION WHERE PTID = @PTID AND SRYYMD >= CAST(@FROM_SRYDAY AS VARCHAR(50)) AND SRYYMD <= CAST(@TO_SRYDAY AS VARCHAR(50)) AND (KBN = '21' OR KBN = '22' OR KBN = '23' OR KBN = '29' OR KBN = '14') ";
                            sql += order;
                        }
                        else
                        {
                            sql = "SELECT * FROM EXAMINATION WHERE PTID = @PTID AND SRYYMD >= CAST(@FROM_SRYDAY AS VARCHAR(50)) AND SRYYMD <= CAST(@TO_SRYDAY AS VARCHAR(50)) " + order;
                        }
                    }
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);
                    // The bounds are bound as text and cast to VARCHAR(50) in the SQL, so they are
                    // passed in whatever text form the caller supplies.
                    da.SelectCommand.Parameters.AddWithValue("@FROM_SRYDAY", from_sryday);
                    da.SelectCommand.Parameters.AddWithValue("@TO_SRYDAY", to_sryday);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            // Substring(0, 1) throws on an empty SRYCD, which ends the loop
                            // through the catch and returns the rows built so far.
                            string skbn = dataTable.Rows[cnt]["SRYCD"].ToString().Substring(0, 1);
                            SinryoData _data = new SinryoData();
                            string sValue = "";
                            _data.PatientID = dataTable.Rows[cnt]["PTID"].ToString();
                            sValue = dataTable.Rows[cnt]["SRYYMD"].ToString();
                            if (sValue != "")
                            {
                                // A non-empty date is normalised to ten characters in
                                // year/month/day form with slashes; text that cannot be parsed
                                // throws and has the same partial-result effect.
                                _data.Sryymd = DateTime.Parse(sValue).ToString("yyyy/MM/dd");
                            }
                            _data.Srykbn = dataTable.Rows[cnt]["KBN"].ToString();
                            _data.Srycd = dataTable.Rows[cnt]["SRYCD"].ToString();
                            if (dataTable.Rows[cnt]["NAME"].ToString() != "")
                            {
                                // The treatment name is a binary column decoded as UTF-8.
                                byte[] b = (byte[])dataTable.Rows[cnt]["NAME"];
                                _data.Srymei = System.Text.Encoding.UTF8.GetString(b);
                            }
                            _data.Suryo = dataTable.Rows[cnt]["SURYO"].ToString();
                            _data.Kaisu = dataTable.Rows[cnt]["KAISU"].ToString();
                            _data.Tanni = dataTable.Rows[cnt]["UNIT"].ToString();
                            _data.DenpyoNo = dataTable.Rows[cnt]["DENPYO_NO"].ToString();
                            _data.Bundle = dataTable.Rows[cnt]["BUNDLE_ID"].ToString();
                            _data.NyugiKbn = dataTable.Rows[cnt]["NYUGAIKBN"].ToString();
                            // ZAITEN is the only field that the in-memory filter below looks at.
                            _data.Zaiten = dataTable.Rows[cnt]["ZAITEN"].ToString();
                            arr.Add(_data);
                        }
                    }

                    // The filter runs after the query, on the mapped objects, and applies to
                    // whichever SQL branch was taken.
                    if (isIngai != 0)
                    {
                        WriteLog(4, "院内判定 開始", "");
                        //院内？院外？
                        for (int cnt = arr.Count - 1; cnt >= 0; cnt--)
                        {
                            SinryoData _data = (SinryoData)arr[cnt];
                            if (isIngai == 1)
                            {
                                //院内処方のみ
                                if (_data.Zaiten == "" || _data.Zaiten == "0") { WriteLog(4, "院内処方", _data.Sryymd.ToString() + ":" + _data.Srymei); arr.RemoveAt(cnt); continue; }
                            }
                            if (isIngai == 2)
                            {
                                //院外処方のみ
                                if (_data.Zaiten != "" && _data.Zaiten != "0") { WriteLog(4, "院外処方", _data.Sryymd.ToString() + ":" + _data.Srymei); arr.RemoveAt(cnt); continue; }
                            }
                        }
                    }

                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    // Shows and logs the error and returns the rows collected before it, which can
                    // be unfiltered if the failure came before the ZAITEN pass.
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "患者診療行為取得 エラー", ex.Message);
                }
            }
            return (SinryoData[])arr.ToArray(typeof(SinryoData));
        }

        /// <summary>
        /// 患者検査HEAD取得
        /// </summary>
        /// <param name="sPtID">患者ID</param>
        /// <returns></returns>
        public KensaHeadData[] GetKensaHead(string ptid, string from_ukebi, string to_ukebi)
        {
            // Returns the patient's inspection header rows between the two dates, inclusive,
            // ordered by date and then request number. An error gives a dialog and the rows read
            // so far.
            WriteLog(4, "患者検査HEAD取得 開始", "");

            ArrayList arr = new ArrayList();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM INSPECTION WHERE PTID = @PTID AND KENSAYMD >= CAST(@FROM_UKEBI AS VARCHAR(50)) AND KENSAYMD <= CAST(@TO_UKEBI AS VARCHAR(50)) ORDER BY KENSAYMD, IRAI_NO";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);
                    da.SelectCommand.Parameters.AddWithValue("@FROM_UKEBI", from_ukebi);
                    da.SelectCommand.Parameters.AddWithValue("@TO_UKEBI", to_ukebi);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            KensaHeadData _data = new KensaHeadData();
                            string sValue = "";
                            _data.PatientID = dataTable.Rows[cnt]["PTID"].ToString();
                            sValue = dataTable.Rows[cnt]["KENSAYMD"].ToString();
                            if (sValue != "")
                            {
                                // The reception date becomes ten characters in year/month/day form
                                // with slashes; an unparseable value throws and ends the loop.
                                _data.Ukebi = DateTime.Parse(sValue).ToString("yyyy/MM/dd");
                            }
                            _data.Iraiid = dataTable.Rows[cnt]["IRAI_NO"].ToString();
                            // Only the part after the last hyphen is kept as EditIraiid;
                            // "A-12-345" gives "345", and a value with no hyphen is kept whole.
                            string[] iridinfo = _data.Iraiid.Split('-');
                            _data.EditIraiid = iridinfo[iridinfo.Length - 1].Replace("-", "");
                            _data.TosekiKbn = dataTable.Rows[cnt]["TOSEKI"].ToString();
                            _data.SyokujiKbn = dataTable.Rows[cnt]["SYOKUJI"].ToString();
                            _data.NinsinKbn = dataTable.Rows[cnt]["NINSIN"].ToString();
                            _data.NyugaiKbn = dataTable.Rows[cnt]["NYUGAI_KBN"].ToString();
                            _data.SaisyuDay = dataTable.Rows[cnt]["SAISYUYMD"].ToString();
                            _data.CenterComment = dataTable.Rows[cnt]["COMMENT"].ToString();
                            arr.Add(_data);
                        }
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "患者検査HEAD取得 エラー", ex.Message);
                }
            }
            return (KensaHeadData[])arr.ToArray(typeof(KensaHeadData));
        }
        /// <summary>
        /// 患者検査DETAIL取得
        /// </summary>
        /// <param name="ukebi">受付日</param>
        /// <param name="patientID">患者ID</param>
        /// <param name="iraiID">依頼ID</param>
        /// <returns></returns>
        public KensaDetailData[] GetKensaDetail(string ukebi, string patientID, string iraiID)
        {
            // Returns every result line of one inspection request, matched on date, patient and
            // request number and ordered by inspection code. An error gives a dialog and the rows
            // read so far.
            WriteLog(4, "患者検査DETAIL取得 開始", "");

            ArrayList arr = new ArrayList();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM INSPECTION_SUB WHERE KENSAYMD = CAST(@UKEBI AS VARCHAR(50)) AND PTID = @PTID AND IRAI_NO = @IRAI_NO ORDER BY CODE";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    // The date is bound as text and cast to VARCHAR(50), so the caller's format
                    // decides what KENSAYMD is compared with.
                    da.SelectCommand.Parameters.AddWithValue("@UKEBI", ukebi);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", patientID);
                    da.SelectCommand.Parameters.AddWithValue("@IRAI_NO", iraiID);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            KensaDetailData _data = new KensaDetailData();
                            string sValue = "";
                            sValue = dataTable.Rows[cnt]["KENSAYMD"].ToString();
                            if (sValue != "")
                            {
                                _data.Ukebi = DateTime.Parse(sValue).ToString("yyyy/MM/dd");
                            }
                            _data.Iraiid = dataTable.Rows[cnt]["IRAI_NO"].ToString();
                            string[] iridinfo = _data.Iraiid.Split('-');
                            _data.EditIraiid = iridinfo[iridinfo.Length - 1].Replace("-", "");
                            _data.KensaCode = dataTable.Rows[cnt]["CODE"].ToString();
                            string[] codeinfo = _data.KensaCode.Split('-');
                            // EditKensaCode keeps only the segment after the last hyphen in the
                            // code, in the same way EditIraiid is built from the request number.
                            _data.EditKensaCode = codeinfo[codeinfo.Length - 1].Replace("-", "");
                            _data.KensaName = dataTable.Rows[cnt]["NAME"].ToString();
                            // SEIJOCHI is copied as a display text of the reference range, and
                            // SEIJOCHI1 and SEIJOCHI2 as its low and high bounds, all as raw text.
                            _data.KijunchiDisp1 = dataTable.Rows[cnt]["SEIJOCHI"].ToString();
                            _data.KijunchiLow = dataTable.Rows[cnt]["SEIJOCHI1"].ToString();
                            _data.KijunchiHigh = dataTable.Rows[cnt]["SEIJOCHI2"].ToString();
                            _data.Tani = dataTable.Rows[cnt]["UNIT"].ToString();
                            // The high/low mark and the result value are copied unchanged, with no
                            // numeric parsing.
                            _data.LH = dataTable.Rows[cnt]["HL"].ToString();
                            _data.Kekkachi = dataTable.Rows[cnt]["KEKKA"].ToString();
                            arr.Add(_data);
                        }
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "患者検査DETAIL取得 エラー", ex.Message);
                }
            }
            return (KensaDetailData[])arr.ToArray(typeof(KensaDetailData));
        }


        /// <summary>
        /// 患者の指定コードの最終検査結果を取得
        /// 取得結果
        /// [0]結果
        /// [1]検査日
        /// [2]正常下限
        /// [3]正常上限
        /// </summary>
        /// <param name="sPtID">患者ID</param>
        /// <param name="param1">コード</param>
        /// <returns></returns>
        public string[] GetKensaKekka(string sPtID, string param1)
        {
            // Empty strings for both name terms mean that only the code filter is applied, or no
            // item filter at all when the code is empty too.
            return GetKensaKekka(sPtID, param1, "", "");
        }
        /// <summary>
        /// 患者の指定コードの最終検査結果を取得
        /// 取得結果
        /// [0]結果
        /// [1]検査日
        /// [2]正常下限
        /// [3]正常上限
        /// </summary>
        /// <param name="sPtID">患者ID</param>
        /// <param name="param1">コード</param>
        /// <param name="param2">項目名</param>
        /// <returns></returns>
        public string[] GetKensaKekka(string sPtID, string param1, string param2)
        {
            // Filters by one name term only when the code is empty, because a non-empty code
            // overrides both name terms.
            return GetKensaKekka(sPtID, param1, param2, "");
        }
        /// <summary>
        /// 患者の指定コードの最終検査結果を取得
        /// 取得結果
        /// [0]結果
        /// [1]検査日
        /// [2]正常下限
        /// [3]正常上限
        /// </summary>
        /// <param name="sPtID">患者ID</param>
        /// <param name="param1">コード</param>
        /// <param name="param2">項目名</param>
        /// <param name="param3">項目名</param>
        /// <returns></returns>
        public string[] GetKensaKekka(string sPtID, string param1, string param2, string param3)
        {
            // Returns {result, date, low bound, high bound} from the most recent matching result
            // line. All four strings are empty when nothing matches or on error, so the array is
            // never null and always has four elements.
            WriteLog(4, "患者検査結果取得 開始", "");

            string[] Kekka = { "", "", "", "" };
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT INSPECTION_SUB.* FROM INSPECTION, INSPECTION_SUB WHERE INSPECTION.PTID = @PTID AND INSPECTION.IRAI_NO = INSPECTION_SUB.IRAI_NO AND INSPECTION.KENSAYMD = INSPECTION_SUB.KENSAYMD ";

                    //ナンチャラチェック
                    string wk = "";
                    // A non-empty code wins and the name terms are ignored. Otherwise the name
                    // terms are joined with OR, so param2 "A" and param3 "B" give "AND (
                    // INSPECTION_SUB.NAME LIKE @NAME1 OR  INSPECTION_SUB.NAME LIKE @NAME2) ".
                    if (param1 != "")
                    {
                        wk += " INSPECTION_SUB.CODE = @CODE";
                    }
                    else
                    {
                        if (param2 != "")
                        {
                            wk += " INSPECTION_SUB.NAME LIKE @NAME1";
                        }
                        if (param3 != "")
                        {
                            if (wk != "") { wk += " OR "; }
                            wk += " INSPECTION_SUB.NAME LIKE @NAME2";
                        }
                    }

                    // With all three terms empty, no item condition is added, and the newest
                    // result line of any item for the patient is returned.
                    if (wk != "")
                    {
                        sql += "AND (" + wk + ") ";
                    }

                    // Sorting by date descending puts the latest result in row 0; the order among
                    // several lines on the same date is not set by the query.
                    sql += " ORDER BY INSPECTION_SUB.KENSAYMD DESC";

                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", sPtID);
                    // This binding mirrors the condition building above step by step, so each
                    // parameter name in the SQL gets a value; the two blocks have to change
                    // together.
                    if (param1 != "")
                    {
                        da.SelectCommand.Parameters.AddWithValue("@CODE", param1);
                    }
                    else
                    {
                        if (param2 != "")
                        {
                            // The term is wrapped in % wildcards, so LIKE matches it anywhere in
                            // the item name.
                            da.SelectCommand.Parameters.AddWithValue("@NAME1", "%" + param2 + "%");
                        }
                        if (param3 != "")
                        {
                            da.SelectCommand.Parameters.AddWithValue("@NAME2", "%" + param3 + "%");
                        }
                    }

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        // Only row 0 is read, and the values are raw text with no date or number
                        // formatting.
                        Kekka[0] = dataTable.Rows[0]["KEKKA"].ToString();          //結果値
                        Kekka[1] = dataTable.Rows[0]["KENSAYMD"].ToString();       //検査日
                        Kekka[2] = dataTable.Rows[0]["SEIJOCHI1"].ToString();     //正常下限
                        Kekka[3] = dataTable.Rows[0]["SEIJOCHI2"].ToString();     //正常上限
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "患者検査結果取得 エラー", ex.Message);
                }
            }
            return Kekka;
        }
        /// <summary>
        /// 医療機関名取得
        /// </summary>
        /// <returns></returns>
        public string GetHospName()
        {
            // Returns the NAME column of the first HOSPITAL row, or an empty string when the table
            // is empty or the query fails.
            WriteLog(4, "医療機関名取得 開始", "");

            string retVal = "";
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM HOSPITAL ";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        retVal = dataTable.Rows[0]["NAME"].ToString();
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "DSM999取得 エラー", ex.Message);
                }
            }

            return retVal;
        }
        /// <summary>
        /// 医師名取得
        /// </summary>
        /// <returns></returns>
        public string GetDoctorName(string id)
        {
            // Looks up one user by ID and returns its DOCTOR_NAME, or an empty string when the ID
            // is missing or on error.
            WriteLog(4, "医師名取得 開始", "");

            string retVal = "";
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM USERS WHERE ID = @ID";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@ID", id);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        retVal = dataTable.Rows[0]["DOCTOR_NAME"].ToString();
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "医師名取得 エラー", ex.Message);
                }
            }

            return retVal;
        }
        /// <summary>
        /// 医師診療科取得
        /// </summary>
        /// <returns></returns>
        public string GetDoctorKa(string id)
        {
            // Reads the SUB2 column of the user with the given ID, the same column GetUserData
            // copies into SUB2. It returns an empty string when there is no match or on error.
            WriteLog(4, "医師診療科取得 開始", "");

            string retVal = "";
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM USERS WHERE ID = @ID";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@ID", id);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        retVal = dataTable.Rows[0]["SUB2"].ToString();
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "医師診療科取得 エラー", ex.Message);
                }
            }

            return retVal;
        }

        /// <summary>
        /// 患者の紹介状取得
        /// </summary>
        /// <param name="sPtID">患者ID</param>
        /// <returns></returns>
        public DocumentData[] GetDocument(string ptid, string from_docymd, string to_docymd)
        {
            // Returns the patient's DOCUMENT rows with DOCTYPE 0 between the two dates, inclusive,
            // ordered by ID. An error gives a dialog and the rows read so far.
            WriteLog(4, "紹介状取得 開始", "");

            ArrayList arr = new ArrayList();
            //DB接続、患者データを取得۔
            using (FbConnection conn = new FbConnection(this._connectionString))
            {
                try
                {
                    Application.DoEvents();

                    //データベースに接続
                    string sql = "SELECT * FROM DOCUMENT WHERE PTID = @PTID AND DOCYMD >= CAST(@FROM_DOCYMD AS VARCHAR(50)) AND DOCYMD <= CAST(@TO_DOCYMD AS VARCHAR(50)) AND DOCTYPE = 0 ORDER BY ID";
                    FbDataAdapter da = new FbDataAdapter(sql, conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", ptid);
                    da.SelectCommand.Parameters.AddWithValue("@FROM_DOCYMD", from_docymd);
                    da.SelectCommand.Parameters.AddWithValue("@TO_DOCYMD", to_docymd);

                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // データを列挙
                    if (dataTable.Rows.Count > 0)
                    {
                        for (int cnt = 0; cnt < dataTable.Rows.Count; cnt++)
                        {
                            DocumentData _data = new DocumentData();
                            string sValue = "";
                            _data.ID = dataTable.Rows[cnt]["ID"].ToString();
                            _data.PTID = dataTable.Rows[cnt]["PTID"].ToString();
                            sValue = dataTable.Rows[cnt]["DOCYMD"].ToString();
                            if (sValue != "")
                            {
                                // The document date is normalised to ten characters in
                                // year/month/day form with slashes; text that cannot be parsed
                                // throws and ends the loop.
                                _data.DOCYMD = DateTime.Parse(sValue).ToString("yyyy/MM/dd");
                            }
                            _data.CREATERID = dataTable.Rows[cnt]["CREATERID"].ToString();
                            _data.TITLE = dataTable.Rows[cnt]["TITLE"].ToString();
                            // Each of the seven comment fields is a binary column decoded as UTF-8
                            // only when it is not DBNull; empty fields keep the DocumentData
                            // default.
                            if (dataTable.Rows[cnt]["COMMENT1"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT1"];
                                _data.COMMENT1 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            if (dataTable.Rows[cnt]["COMMENT2"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT2"];
                                _data.COMMENT2 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            if (dataTable.Rows[cnt]["COMMENT3"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT3"];
                                _data.COMMENT3 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            if (dataTable.Rows[cnt]["COMMENT4"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT4"];
                                _data.COMMENT4 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            if (dataTable.Rows[cnt]["COMMENT5"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT5"];
                                _data.COMMENT5 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            if (dataTable.Rows[cnt]["COMMENT6"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT6"];
                                _data.COMMENT6 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            if (dataTable.Rows[cnt]["COMMENT7"].ToString() != "")
                            {
                                byte[] b = (byte[])dataTable.Rows[cnt]["COMMENT7"];
                                _data.COMMENT7 = System.Text.Encoding.UTF8.GetString(b);
                            }
                            arr.Add(_data);
                        }
                    }
                    dataTable.Dispose();
                    da.Dispose();

                    //接続破棄
                    conn.Close();
                }
                catch (Exception ex)
                {
                    Application.DoEvents();
                    MessageBox.Show(ex.Message, Application.ProductName);
                    WriteLog(1, "紹介状取得 エラー", ex.Message);
                }
            }
            return (DocumentData[])arr.ToArray(typeof(DocumentData));
        }

        /// <summary>
        /// Maps levels 0 to 4 onto Fatal, Error, Warn, Info and Debug; any other level writes
        /// nothing. A non-empty exception text is appended in brackets, so WriteLog(1, "X", "boom")
        /// logs "X [boom]" at Error.
        /// </summary>
        public void WriteLog(int LogLevel, string sLogMessage, string sExceptionMessage)
        {
            // A null exception text also passes this test and adds an empty bracket pair to the
            // message.
            if (sExceptionMessage != "")
            {
                sExceptionMessage = " [" + sExceptionMessage + "]";
            }
            switch (LogLevel)
            {
                case 0:
                    logger.Fatal(sLogMessage + sExceptionMessage);
                    break;
                case 1:
                    logger.Error(sLogMessage + sExceptionMessage);
                    break;
                case 2:
                    logger.Warn(sLogMessage + sExceptionMessage);
                    break;
                case 3:
                    logger.Info(sLogMessage + sExceptionMessage);
                    break;
                case 4:
                    logger.Debug(sLogMessage + sExceptionMessage);
                    break;
            }
            return;
        }

        /// <summary>
        /// Formats a birth date in the Japanese imperial calendar as the era name, a two-digit era
        /// year and the month and day. The four era names listed are then shortened to full-width
        /// letters, and any other era name is left as written. A parse failure returns an empty
        /// string, and an exception is shown in a dialog.
        /// </summary>
        private string GetBirthWareki(string sBirth)
        {
            string RetVal = "";
            try
            {
                DateTime birthday;
                if (DateTime.TryParse(sBirth, out birthday))
                {
                    // The ja-JP culture gets a JapaneseCalendar so that the "g" specifier prints
                    // the era name and "yy" counts years within the era; in the Showa era, era
                    // year 5 gives a string starting "Ｓ 05年".
                    System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("ja-JP", true);
                    cul.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();
                    RetVal = birthday.ToString("g yy年MM月dd日", cul);
                    RetVal = RetVal.Replace("明治", "Ｍ");
                    RetVal = RetVal.Replace("大正", "Ｔ");
                    RetVal = RetVal.Replace("昭和", "Ｓ");
                    RetVal = RetVal.Replace("平成", "Ｈ");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return RetVal;
        }

        public static string GetBirthSeireki(string sBirth)
        {
            // DateTime.Parse throws on text it cannot read; in this class it is only called after
            // TryParse has accepted the same string. The output is eight digits, year then month
            // then day.
            DateTime dt = DateTime.Parse(sBirth);
            string RetVal = dt.ToString("yyyyMMdd");
            return RetVal;
        }

        /// <summary>
        /// Counts completed years against the local clock: the year difference, minus one if this
        /// year's birthday has not come yet. Someone born on the 15th of month 10 is one year
        /// younger on the 14th of month 10 than on the 15th.
        /// </summary>
        public static int GetAge(string sBirth)
        {
            DateTime today = DateTime.Now;
            DateTime birthday = DateTime.Parse(sBirth);
            // The month and day check handles a 29 February birth: on 28 February of a common year
            // the birthday counts as not yet reached, and on 1 March it counts as passed.
            if (today.Month < birthday.Month || (today.Month == birthday.Month && today.Day < birthday.Day))
            {
                return (today.Year - birthday.Year - 1);
            }
            else
            {
                return (today.Year - birthday.Year);
            }
        }

        private SetDoc setdoc = new SetDoc();

    }
}
