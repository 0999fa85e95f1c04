/*
 * Copies every patient returned by an ORCA query into a Firebird database, first deleting rows
 * already held there for the same patient IDs. GetPatientFromORCA reloads settings and fetches the
 * full list through OrcaCon. It then opens one Firebird connection and queues statements on a
 * single FbSqlBatch: chunked DELETEs across six tables, then per-patient INSERTs into those same
 * tables, run every few patients and once more at the end. Text values pass through EscapeSql
 * inside quotes; numeric values go through SqlInteger, which throws on anything that is not a
 * whole number. Failures are logged and skipped where possible so the import continues, with
 * progress shown in the status bar and trace log.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using System.Data.OleDb;


namespace DocCreate {
    public partial class Form1 : System.Windows.Forms.Form {

        #region "ORCAからの取得"
        /// <summary>
        /// Runs on the UI thread from start to end, keeping the window responsive with
        /// Application.DoEvents. The ORCA phase and the Firebird phase each have their own catch,
        /// so the error dialog the user sees tells which phase failed.
        /// </summary>
        private void GetPatientFromORCA() {
            // Reloading first means the connection settings and the trace-log flag used below
            // reflect the settings file as it is now.
            sd.ReLoad();        // 設定ファイルのリロードを行う

            TraceLog.OrcaWrite("全患者 取得開始", sd.appSettings.OutputTraceLog);
            String SQLTMP = "";
            try {
                this.Cursor = Cursors.WaitCursor;

                // A new OrcaCon is created on every call, so PersonalList and the error properties
                // read below belong to this run only.
                oc = new ORCAConnect.OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass, sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                TraceLog.OrcaWrite("ORCAへの問い合わせ開始", sd.appSettings.OutputTraceLog);
                toolStripStatusLabel1.Text = "ORCAデータ取得中... ";
                Application.DoEvents();
                // A non-zero return is the failure signal here; OrcaCon's error message,
                // sub-message and failing SQL are logged before the method returns.
                int ret = oc.GetPatientAll();
                TraceLog.OrcaWrite("ORCA問い合わせ結果戻り値：" + ret.ToString(), sd.appSettings.OutputTraceLog);
                if (ret != 0) {
                    ErrorLog.Write("全患者データ取得 データ取得エラー：" + oc.ErrorMessage);
                    ErrorLog.Write(oc.ErrorMessageSub);
                    ErrorLog.Write("SQL：" + oc.ErrorSQL);
                    // The cursor is reset before the modal message box because the early return
                    // skips the reset at the end of the method.
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(this, "ORCAからデータ取得時にエラーが発生しました\r\n詳細はログをご参照ください", "全患者データ取得エラー");
                    return;
                }

                TraceLog.OrcaWrite("ORCAへの問い合わせ終了", sd.appSettings.OutputTraceLog);
                TraceLog.OrcaWrite("データ件数：" + oc.PersonalList.Count.ToString() + " 件", sd.appSettings.OutputTraceLog);

                toolStripStatusLabel1.Text = "ORCAデータ取得中... ";
                Application.DoEvents();

                // With an empty list nothing is deleted or inserted, and no connection is opened.
                if (oc.PersonalList.Count > 0) {
                    try {
                        // One connection and one batch are shared by the delete phase and the
                        // insert phase, so statements from both go through the same FbSqlBatch.
                        conn = new FbConnection();
                        conn.ConnectionString = _connectionString;
                        conn.Open();

                        TraceLog.OrcaWrite("FireBirdへの取り込み 開始", sd.appSettings.OutputTraceLog);

                        // 一気に削除（SQL部分生成）
                        var feb = new FbSqlBatch(conn);
                        feb.SqlStatements.Clear();
                        string SQL = "";
                        // Builds a chain of "PTID = '...'" conditions joined by OR, one per
                        // patient. The same condition text is then used for all six tables so each
                        // patient's rows are cleared everywhere.
                        for (int i = 0; i < oc.PersonalList.Count; i++) {
                            if (SQL != "") SQL += " OR ";
                            string ID = oc.PersonalList[i]._Patient.ID.Trim();
                            SQL += " PTID = '" + EscapeSql(ID) + "' "; ;

                            // Flushes a chunk when i reaches each multiple of 1000. With 2500
                            // patients, the chunks cover i=0..1000 (1001 IDs), i=1001..2000 (1000
                            // IDs), and the remaining 499 IDs after the loop. That gives three
                            // chunks of six DELETEs, or 18 statements.
                            if (i % 1000 == 0 && i > 0) {
                                SQLTMP = "DELETE FROM PATIENT WHERE " + SQL;
                                feb.SqlStatements.Add(SQLTMP);

                                SQLTMP = "DELETE FROM PATIENT_SUB WHERE " + SQL;
                                feb.SqlStatements.Add(SQLTMP);

                                SQLTMP = "DELETE FROM PATIENT_SUB2 WHERE " + SQL;
                                feb.SqlStatements.Add(SQLTMP);

                                SQLTMP = "DELETE FROM PATIENT_SUB3 WHERE " + SQL;
                                feb.SqlStatements.Add(SQLTMP);

                                SQLTMP = "DELETE FROM INSURANCE WHERE " + SQL;
                                feb.SqlStatements.Add(SQLTMP);

                                SQLTMP = "DELETE FROM KOUHI WHERE " + SQL;
                                feb.SqlStatements.Add(SQLTMP);

                                // Resetting SQL starts the next OR chain empty, so the separator
                                // test on the next pass does not add a leading OR.
                                SQL = "";
                            }
                        }
                        // Handles the IDs left over after the last multiple of 1000. It is skipped
                        // only when the list ended exactly on a flush point.
                        if (SQL != "") {
                            SQLTMP = "DELETE FROM PATIENT WHERE " + SQL;
                            feb.SqlStatements.Add(SQLTMP);

                            SQLTMP = "DELETE FROM PATIENT_SUB WHERE " + SQL;
                            feb.SqlStatements.Add(SQLTMP);

                            SQLTMP = "DELETE FROM PATIENT_SUB2 WHERE " + SQL;
                            feb.SqlStatements.Add(SQLTMP);

                            SQLTMP = "DELETE FROM PATIENT_SUB3 WHERE " + SQL;
                            feb.SqlStatements.Add(SQLTMP);

                            SQLTMP = "DELETE FROM INSURANCE WHERE " + SQL;
                            feb.SqlStatements.Add(SQLTMP);

                            SQLTMP = "DELETE FROM KOUHI WHERE " + SQL;
                            feb.SqlStatements.Add(SQLTMP);
                        }
                        // All queued DELETEs are executed together before any INSERT is queued. A
                        // failure here is only logged, and the insert phase still runs.
                        try {
                            if (feb.SqlStatements.Count > 0) {
                                feb.Execute();
                                feb.SqlStatements.Clear();
                            }
                        } catch (Exception E1) {
                            ErrorLog.Write("既存データ削除エラー", E1);
                            TraceLog.OrcaWrite("既存データ削除エラー", sd.appSettings.OutputTraceLog);
                        }

                        // 取得データをFirebirdに登録
                        for (int i = 0; i < oc.PersonalList.Count; i++) {
                            // The ID is trimmed, matching the trimmed value used in the DELETE
                            // conditions, so deletes and inserts refer to the same key.
                            string ID = oc.PersonalList[i]._Patient.ID.Trim();
                            try {
                                TraceLog.OrcaWrite("患者基本情報取得[" + ID + "]", sd.appSettings.OutputTraceLog);
                                string BIRTH = oc.PersonalList[i]._Patient.Birth;
                                // An empty birth date becomes the bare SQL keyword null, so it is
                                // stored as NULL instead of an empty quoted string.
                                if (BIRTH == "") {
                                    BIRTH = "null";
                                } else {
                                    BIRTH = "'" + EscapeSql(BIRTH) + "'";
                                }
                                // A positional VALUES list with seven values: ID, name, kana name,
                                // birth date, sex, and two CURRENT_TIMESTAMP values. The table's
                                // column order must match. Sex goes through SqlInteger, so a
                                // non-numeric value throws and lands in the catch below.
                                SQL = "INSERT INTO PATIENT VALUES ('" + EscapeSql(ID) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._Patient.Name) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._Patient.KanaName) + "', " +
                                                                    BIRTH + ", " +
                                                                        SqlInteger(oc.PersonalList[i]._Patient.Sex) +
                                                                    ", CURRENT_TIMESTAMP, CURRENT_TIMESTAMP) ";
                                feb.SqlStatements.Add(SQL);
                            } catch (Exception E1) {
                                ErrorLog.Write("全患者データ取得 データ登録エラー SQL:" + SQL, E1);
                                ErrorLog.Write("患者番号[" + ID + "]の基本情報が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者基本情報取得エラー[" + ID + "]  次の患者情報取得を行います", sd.appSettings.OutputTraceLog);
                                // This is the only section whose failure skips the patient
                                // entirely. Failures in the later sections are logged, but the
                                // other sections for that patient are still queued.
                                continue;   // 次のループへ移行する
                            }

                            // Queues 26 patient values followed by six empty strings, 32
                            // positional values in all, for blood type, contact details, address,
                            // emergency contact, taboo, allergy, infection and comment fields.
                            try {
                                TraceLog.OrcaWrite("患者追加情報(住所・連絡先)取得[" + ID + "]", sd.appSettings.OutputTraceLog);
                                SQL = "INSERT INTO PATIENT_SUB VALUES ('" +
                                                            EscapeSql(ID) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.ABO) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.RH) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.Job) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.Mobile) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.EMail) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.Fax) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.HomePost) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.HomeAdrs1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.HomeAdrs2) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.HomeTel1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.HomeTel2) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.RenrakuName) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuPost) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.RenrakuAdrs1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.RenrakuAdrs2) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuTel1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.RenrakuTel2) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.taboo1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.taboo2) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.allergy1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.allergy2) + "', " +
                                                            "'" + EscapeSql(oc.PersonalList[i]._Patient.kansensyo1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.kansensyo2) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.comment1) + "', '" +
                                                            EscapeSql(oc.PersonalList[i]._Patient.comment2) + "', '', '', '', '', '', '') ";
                                feb.SqlStatements.Add(SQL);
                            } catch (Exception E1) {
                                ErrorLog.Write("全患者データ取得 データ登録エラー SQL:" + SQL, E1);
                                ErrorLog.Write("患者番号[" + ID + "]の追加情報(住所・連絡先)が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者追加情報(住所・連絡先)取得エラー[" + ID + "]", sd.appSettings.OutputTraceLog);
                            }

                            try {
                                TraceLog.OrcaWrite("患者保険情報取得[" + ID + "]", sd.appSettings.OutputTraceLog);
                                // One INSURANCE row is queued per list entry. If building one
                                // entry throws, the entries queued before it for this patient stay
                                // in the batch, and the rest are skipped.
                                if (oc.PersonalList[i]._InsuranceList.Count > 0) {
                                    for (int ii = 0; ii < oc.PersonalList[i]._InsuranceList.Count; ii++) {
                                        // Start and end dates follow the same rule as the birth
                                        // date: empty becomes NULL, otherwise the value is escaped
                                        // and quoted. The _Str fields are stored as text alongside
                                        // them.
                                        string START_Date = oc.PersonalList[i]._InsuranceList[ii].Start_Date;
                                        if (START_Date == "") {
                                            START_Date = "null";
                                        } else {
                                            START_Date = "'" + EscapeSql(START_Date) + "'";
                                        }
                                        string END_Date = oc.PersonalList[i]._InsuranceList[ii].End_Date;
                                        if (END_Date == "") {
                                            END_Date = "null";
                                        } else {
                                            END_Date = "'" + EscapeSql(END_Date) + "'";
                                        }

                                        // Thirteen positional values: ID, rennum, Syubetsu, name,
                                        // H_bango, Kigo, Bango, start date, end date, both _Str
                                        // fields, Del_Flg and HonKzk_Kbn.
                                        SQL = "INSERT INTO INSURANCE VALUES ('" +
                                                                    EscapeSql(ID) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].rennum) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].Syubetsu) + "', " +
                                                                    "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[ii].Name) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].H_bango) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].Kigo) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].Bango) + "', " +
                                                                    START_Date + ", " + END_Date + ", " +
                                                                    "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[ii].Start_Str) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].End_Str) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].Del_Flg) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._InsuranceList[ii].HonKzk_Kbn) + "')";
                                        feb.SqlStatements.Add(SQL);
                                    }// for
                                }   // if
                            } catch (Exception E1) {
                                ErrorLog.Write("全患者データ取得 データ登録エラー SQL:" + SQL, E1);
                                ErrorLog.Write("患者番号[" + ID + "]の保険情報が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者保険情報取得エラー[" + ID + "]", sd.appSettings.OutputTraceLog);
                            }

                            try {
                                TraceLog.OrcaWrite("患者公費情報取得[" + ID + "]", sd.appSettings.OutputTraceLog);
                                // Same pattern as the insurance block for each KOUHI entry: empty
                                // dates become NULL, and a failure part way through keeps the rows
                                // already queued.
                                if (oc.PersonalList[i]._KouhiList.Count > 0) {
                                    for (int ii = 0; ii < oc.PersonalList[i]._KouhiList.Count; ii++) {
                                        string START_Date = oc.PersonalList[i]._KouhiList[ii].Start_Date;
                                        if (START_Date == "") {
                                            START_Date = "null";
                                        } else {
                                            START_Date = "'" + EscapeSql(START_Date) + "'";
                                        }
                                        string END_Date = oc.PersonalList[i]._KouhiList[ii].End_Date;
                                        if (END_Date == "") {
                                            END_Date = "null";
                                        } else {
                                            END_Date = "'" + EscapeSql(END_Date) + "'";
                                        }
                                        // Ten positional values: ID, rennum, name, FutanNum,
                                        // JyukyuNum, start date, end date, both _Str fields and
                                        // Del_Flg.
                                        SQL = "INSERT INTO KOUHI VALUES ('" +
                                                                    EscapeSql(ID) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._KouhiList[ii].rennum) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._KouhiList[ii].Name) + "', " +
                                                                    "'" + EscapeSql(oc.PersonalList[i]._KouhiList[ii].FutanNum) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._KouhiList[ii].JyukyuNum) + "', " +
                                                                    START_Date + ", " + END_Date + ", " +
                                                                    "'" + EscapeSql(oc.PersonalList[i]._KouhiList[ii].Start_Str) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._KouhiList[ii].End_Str) + "', '" +
                                                                    EscapeSql(oc.PersonalList[i]._KouhiList[ii].Del_Flg) + "')";
                                        feb.SqlStatements.Add(SQL);
                                    }//for
                                }   // if
                            } catch (Exception E1) {
                                ErrorLog.Write("全患者データ取得 データ登録エラー SQL:" + SQL, E1);
                                ErrorLog.Write("患者番号[" + ID + "]の公費情報が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者公費情報取得エラー[" + ID + "]", sd.appSettings.OutputTraceLog);
                            }

                            StringBuilder sb;

                            try {
                                TraceLog.OrcaWrite("患者追加情報(その他)取得[" + ID + "]", sd.appSettings.OutputTraceLog);
                                // A PATIENT_SUB2 row is queued only when _Other.ID is non-empty.
                                // Otherwise this patient gets no PATIENT_SUB2 row, although it was
                                // still deleted above.
                                if (oc.PersonalList[i]._Other.ID != "") {

                                    string Nyuin = "null";
                                    string Taiin = "null";
                                    DateTime dt;

                                    // The admission and discharge dates are parsed and then
                                    // written with ToShortDateString, both using the current
                                    // culture. A value that does not parse stays as the NULL
                                    // literal, not an error.
                                    if (DateTime.TryParse(oc.PersonalList[i]._Other.Nyuin_Date, out dt)) {
                                        Nyuin = "'" + dt.ToShortDateString() + "'";
                                    }
                                    if (DateTime.TryParse(oc.PersonalList[i]._Other.Taiin_Date, out dt)) {
                                        Taiin = "'" + dt.ToShortDateString() + "'";
                                    }

                                    // SQL holds only this prefix. The full statement is built in
                                    // sb, and only sb is added to the batch.
                                    SQL = "INSERT INTO PATIENT_SUB2 VALUES ('" + EscapeSql(ID) + "', ";

                                    sb = new StringBuilder();
                                    sb.Append(SQL);
                                    sb.Append("'" + EscapeSql(oc.PersonalList[i]._Other.Area_ID) + "', ");         //地域番号
                                    sb.Append("'"); 
                                    sb.Append(EscapeSql(oc.PersonalList[i]._Other.Concent) + "', ");               //同意文書番号
                                    sb.Append("'");
                                    sb.Append(EscapeSql(oc.PersonalList[i]._Other.Care_Num) + "', ");              //介護保険者番号
                                    sb.Append("'" + EscapeSql(oc.PersonalList[i]._Other.Kaigo) + "', ");           //要介護状態区分コード
                                    sb.Append("'" + EscapeSql(oc.PersonalList[i]._Other.Kaigo_Level) + "', ");
                                    sb.Append("'" + EscapeSql(oc.PersonalList[i]._Other.Nyugai_Kbn) + "', ");      //入外区分
                                    sb.Append("" + Nyuin + ", ");                                       //入院日
                                    sb.Append("" + Taiin + ", ");                                       //退院日
                                    sb.Append("'" + EscapeSql(oc.PersonalList[i]._Other.Byoto) + "', ");           //病棟
                                    // Twelve positional values end with an empty string. The
                                    // preceding values are area number, consent document number,
                                    // care insurer number, care codes, inpatient/outpatient flag,
                                    // both dates, ward and admission payment.
                                    sb.Append("'" + EscapeSql(oc.PersonalList[i]._Other.Nyuin_Money) + "', '') ");    //入院時支払い金額
                                    feb.SqlStatements.Add(sb.ToString());
                                }
                            } catch (Exception E1) {
                                ErrorLog.Write("全患者データ取得 データ登録エラー SQL:" + SQL, E1);
                                ErrorLog.Write("患者番号[" + ID + "]の追加情報(その他)が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者追加情報(その他)取得エラー[" + ID + "]", sd.appSettings.OutputTraceLog);
                            }

                            try {
                                TraceLog.OrcaWrite("患者追加情報(地域番号)取得[" + ID + "]", sd.appSettings.OutputTraceLog);
                                // One PATIENT_SUB3 row is queued per entry. This insert names its
                                // five columns explicitly, unlike the others. ID_NUM must pass
                                // SqlInteger, so a non-numeric value ends this patient's remaining
                                // entries.
                                if (oc.PersonalList[i]._MyNumberList.Count > 0) {
                                    for (int ii = 0; ii < oc.PersonalList[i]._MyNumberList.Count; ii++) {
                                        SQL = "INSERT INTO PATIENT_SUB3 (PTID, ID_NUM, ID_KEY, ID_VALUE, BIKO) VALUES ('" + EscapeSql(ID) + "', " +
                                                                        SqlInteger(oc.PersonalList[i]._MyNumberList[ii].ID_NUM) + ", '" +
                                                                        EscapeSql(oc.PersonalList[i]._MyNumberList[ii].ID_KEY) + "', '" +
                                                                        EscapeSql(oc.PersonalList[i]._MyNumberList[ii].ID_VALUE) + "', '" +
                                                                        EscapeSql(oc.PersonalList[i]._MyNumberList[ii].BIKO) + "') ";
                                        feb.SqlStatements.Add(SQL);
                                    }
                                }
                            } catch (Exception E1) {
                                ErrorLog.Write("全患者データ取得 データ登録エラー SQL:" + SQL, E1);
                                ErrorLog.Write("患者番号[" + ID + "]の追加情報(地域番号)が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者追加情報(地域番号)取得エラー[" + ID + "]", sd.appSettings.OutputTraceLog);
                            }
                            // Writes a progress line to the trace log at each multiple of 1000
                            // patients, so long imports can be followed without logging every
                            // statement.
                            if (i % 1000 == 0 && i > 0) {
                                TraceLog.OrcaWrite(i.ToString() + "件 完了", sd.appSettings.OutputTraceLog);
                            }
                            // Executes the queued inserts when i reaches each multiple of 5. With
                            // 12 patients, runs happen at i=5 (patients 0 to 5), at i=10 (6 to
                            // 10), and after the loop (11). A patient's rows always go into one
                            // batch, because all its sections are queued before this check.
                            if (i % 5 == 0 && i > 0) {
                                try {
                                    // 5件処理ごとに実行
                                    if (feb.SqlStatements.Count > 0) {
                                        // If a batch fails, it is logged and cleared, so only the
                                        // patients of that batch are lost.
                                        feb.Execute();
                                        feb.SqlStatements.Clear();
                                    }
                                }catch (Exception E1) {
                                    ErrorLog.Write("全患者データ取得 データ登録エラー", E1);
                                    TraceLog.OrcaWrite("全患者データ取得 データ登録エラー", sd.appSettings.OutputTraceLog);
                                    // Clearing here matters: otherwise the failing statements
                                    // would be run again with the next batch and fail again.
                                    feb.SqlStatements.Clear();
                                }
                            }
                            // i is zero-based, so during the loop the label shows at most count-1.
                            // The line after the loop shows the full count.
                            toolStripStatusLabel1.Text = "ORCAデータ登録中...  " + i.ToString() + " / " + oc.PersonalList.Count.ToString();
                            Application.DoEvents();
                        }   //for    
                        toolStripStatusLabel1.Text = "ORCAデータ登録中...  " + oc.PersonalList.Count.ToString() + " / " + oc.PersonalList.Count.ToString();
                        Application.DoEvents();
                        // 取得終了後実行
                        if (feb.SqlStatements.Count > 0) {
                            feb.Execute();
                            feb.SqlStatements.Clear();
                        }
                        // The connection opened above is closed only on this success path.
                        conn.Close();
                        MessageBox.Show("ORCAの患者データの登録が完了しました。", "ORCAデータ登録");
                        TraceLog.OrcaWrite("FireBirdへの取り込み 終了", sd.appSettings.OutputTraceLog);
                    } catch (Exception E1) {
                        // Catches errors from opening Firebird, from the final flush, and from
                        // anything else in the insert phase outside the per-section catches. It
                        // shows the data-registration error message.
                        this.Cursor = Cursors.Default;
                        MessageBox.Show(this, "データ登録時にエラーが発生しました\r\n詳細はログをご参照ください", "全患者データ取得エラー");
                        ErrorLog.Write("全患者データ取得 データ登録エラー", E1);
                        TraceLog.OrcaWrite("全患者データ取得 データ登録エラー", E1, sd.appSettings.OutputTraceLog);
                    }
                }// if
            } catch (Exception E1) {
                // Reached for errors outside the Firebird block, such as creating OrcaCon or
                // calling GetPatientAll. It shows the ORCA retrieval error message.
                this.Cursor = Cursors.Default;
                MessageBox.Show(this, "ORCAからデータ取得時にエラーが発生しました\r\n詳細はログをご参照ください", "全患者データ取得エラー");
                ErrorLog.Write("全患者データ取得 ORCAデータ取得エラー", E1);
                TraceLog.OrcaWrite("全患者データ取得 ORCAデータ取得エラー", E1, sd.appSettings.OutputTraceLog);
            }

            // Restores the cursor on every path except the early return, which restores it itself.
            this.Cursor = Cursors.Default;

            TraceLog.OrcaWrite("全患者 取得終了", sd.appSettings.OutputTraceLog);
        }

        // SQL数値リテラル用に整数であることを確認する
        private static string SqlInteger(object value) {
            // Formats with the invariant culture so a numeric value is written with invariant
            // digits and sign, as SQL needs.
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            // A null result is treated as an empty string, which then fails the parse below
            // instead of causing a null reference.
            s = s == null ? "" : s.Trim();
            long n;
            // Only an optional leading sign and digits within the long range are accepted. For
            // example, " -3 " becomes "-3" and passes; "1.0", "1,000" and "" throw
            // FormatException. The exception ends the section that called this method, so no bad
            // value is placed into the SQL text.
            if (!long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)) {
                throw new FormatException("数値ではありません：" + s);
            }
            // Returns the trimmed text, not the parsed number, so "+5" or "007" is written as
            // given. Both are still valid integer literals.
            return s;
        }
        #endregion

    }
}
