/*
 * Pulls full patient records from ORCA for one patient number and mirrors them into the local
 * Firebird database, alongside the form's kana-index and menu handlers that start patient
 * look-ups. GetPatientFromORCA queries through a new OrcaCon stored in the oc field. It first
 * removes the returned patients' existing rows from six tables in OR-joined chunks, then queues
 * per-patient INSERTs in one FbSqlBatch that runs at the end, while KOUHI rows are fetched and
 * written per patient at once. Most quoted values pass through EscapeSql. Row buttons relabel
 * kobutton1–5 and pass that row's kana with voiced, semi-voiced and small forms to GetPatient
 * overloads; each kobutton narrows the search to one kana.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// 指定された患者ID（文字列）を元に情報をORCAからすべて
        /// 取得し、FireBirdに取り込む
        /// </summary>
        /// <param name="sSearchPatientID">患者ID</param>
        private void GetPatientFromORCA(string sSearchPatientID)
        {
            // Called before any sd.appSettings value below is read, so the connection settings and
            // the trace flag used in this run come after the ReLoad.
            sd.ReLoad();

            // Each TraceLog.OrcaWrite call passes OutputTraceLog as its last argument, so every
            // trace line in this method depends on that setting.
            TraceLog.OrcaWrite("患者番号指定 取得開始", sd.appSettings.OutputTraceLog);

            TraceLog.OrcaWrite("検索患者番号：" + sSearchPatientID, sd.appSettings.OutputTraceLog);

            // Declared outside every try block so that each catch, including the outermost ones,
            // can log the last SQL statement that was built; it stays empty if the failure happens
            // before any statement is built.
            string sql = "";

            // This outer try covers the OrcaCon construction and the GetPatientAll call; the
            // Firebird work has its own inner try with a separate message, so a user can tell a
            // fetch failure from a registration failure.
            try
            {
                //ORCA問い合わせクラス作成
                oc = new ORCAConnect.OrcaCon(sd.appSettings.DBHost
                                             , sd.appSettings.DBUser
                                             , sd.appSettings.DBPass
                                             , sd.appSettings.DBPort
                                             , sd.appSettings.DBName
                                             , sd.appSettings.DBEncode);
                // The new OrcaCon replaces whatever oc held before; PersonalList, KouhiList and
                // the error properties read later in this method all come from this instance.
                TraceLog.OrcaWrite("ORCAへの問い合わせ開始", sd.appSettings.OutputTraceLog);

                //ORCAに問い合わせ 
                int iRtn = oc.GetPatientAll(sSearchPatientID);

                // A return value of 0 is the only value treated as success; any other value,
                // positive or negative, takes the error branch below.
                TraceLog.OrcaWrite("ORCA問い合わせ結果戻り値：" + iRtn.ToString(), sd.appSettings.OutputTraceLog);
                if (iRtn != 0)
                {
                    // On failure, ORCA's error message, sub-message and failing SQL are written to
                    // the error log, so the dialog below can stay brief and refer the user to the
                    // log.
                    ErrorLog.Write("患者指定データ取得 データ取得エラー：" + oc.ErrorMessage);
                    ErrorLog.Write(oc.ErrorMessageSub);
                    ErrorLog.Write("SQL：" + oc.ErrorSQL);

                    ErrorLog.Write("患者指定データ取得 データ取得エラー：" + oc.ErrorMessage);
                    ErrorLog.Write(oc.ErrorMessageSub);
                    ErrorLog.Write("SQL：" + oc.ErrorSQL);

                    // The cursor is reset before the modal message box so the user doesn't see a
                    // busy cursor while the dialog is up.
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(this, "ORCAからデータ取得時にエラーが発生しました\r\n詳細はログをご参照ください", "患者指定データ取得エラー");
                    // This early return skips the closing trace line at the end of the method; it
                    // is the only path out of this method that doesn't write it.
                    return;
                }

                TraceLog.OrcaWrite("ORCAへの問い合わせ終了", sd.appSettings.OutputTraceLog);

                // Logs how many patient records GetPatientAll returned; all later loops walk this
                // same PersonalList.
                TraceLog.OrcaWrite("データ件数：" + oc.PersonalList.Count.ToString() + " 件", sd.appSettings.OutputTraceLog);


                // With zero patients nothing touches Firebird: no connection is opened, no rows
                // are deleted and no message is shown.
                if (oc.PersonalList.Count > 0)
                {
                    try
                    {
                        //FireBirdへの書き込みを行う
                        FirebirdSql.Data.FirebirdClient.FbConnection conn = new FirebirdSql.Data.FirebirdClient.FbConnection();
                        // Uses the form's _connectionString field; the same open connection serves
                        // both the batch and the direct KOUHI commands below.
                        conn.ConnectionString = this._connectionString;
                        conn.Open();
                        TraceLog.OrcaWrite("FireBirdへの取り込み 開始", sd.appSettings.OutputTraceLog);

                        //ＤＢの更新を行う（削除）
                        FbSqlBatch fbBatch = new FbSqlBatch(conn);
                        // The batch starts empty. The same FbSqlBatch object first carries the
                        // DELETE statements and is then reused for the INSERT statements.
                        fbBatch.SqlStatements.Clear();

                        // Accumulates the WHERE condition for the current chunk as PTID
                        // comparisons joined by OR.
                        string wPtIdx = "";
                        // First pass: builds only DELETE statements for every returned patient, so
                        // all old rows are queued for removal before any new row is queued.
                        for (int i = 0; i < oc.PersonalList.Count; i++)
                        {
                            //２件目以降はORをくっつける
                            if (wPtIdx != "")
                            {
                                // Placed between conditions, never before the first one, because
                                // the check runs before this patient's condition is appended and
                                // wPtIdx is empty at the start of each chunk.
                                wPtIdx += " OR ";
                            }

                            //患者番号
                            string wstrPtIdx = oc.PersonalList[i]._Patient.ID.Trim();
                            // The ID is trimmed and its quotes doubled before it is appended. For
                            // IDs 00012 and 00034 the text becomes " PTID = '00012'  OR  PTID =
                            // '00034' ".
                            wPtIdx = wPtIdx + " PTID = '" + EscapeSql(wstrPtIdx) + "' ";

                            //1000件ごとに処理する
                            if (i % 1000 == 0 && i > 0)
                            {
                                //患者基本データ
                                sql = "DELETE FROM PATIENT WHERE " + wPtIdx;
                                // At i = 1000 the chunk holds indices 0–1000 (1001 IDs); after
                                // that each flush holds 1000 IDs. For 2500 patients, flushes
                                // happen at i = 1000 and i = 2000, and indices 2001–2499 go to the
                                // remainder block after the loop.
                                fbBatch.SqlStatements.Add(sql);

                                //患者追加データ（住所等々）
                                sql = "DELETE FROM PATIENT_SUB WHERE " + wPtIdx;
                                fbBatch.SqlStatements.Add(sql);

                                //患者追加データ（その他）
                                sql = "DELETE FROM PATIENT_SUB2 WHERE " + wPtIdx;
                                fbBatch.SqlStatements.Add(sql);

                                //患者追加データ（マイポータル地域番号）
                                sql = "DELETE FROM PATIENT_SUB3 WHERE " + wPtIdx;
                                fbBatch.SqlStatements.Add(sql);

                                //患者保険情報
                                sql = "DELETE FROM INSURANCE WHERE " + wPtIdx;
                                fbBatch.SqlStatements.Add(sql);

                                //患者公費情報
                                sql = "DELETE FROM KOUHI WHERE " + wPtIdx;
                                fbBatch.SqlStatements.Add(sql);

                                // Cleared after each flush so the next patient starts a new chunk
                                // with no leading OR.
                                wPtIdx = "";
                            }

                        }


                        //注意書き
                            //こちらのやり方だと、バッチ実行直前で自動登録された場合、
                            //登録した情報が別途登録した内容に上書きされてしまうので
                            //必ずデータの洗い替えを行う事を推奨
                        if (wPtIdx != "")
                        {
                            //患者基本データ
                            sql = "DELETE FROM PATIENT WHERE " + wPtIdx;
                            // Flushes whatever the chunk loop left over. When there are fewer than
                            // 1002 patients, this block is the only place the DELETEs are queued.
                            fbBatch.SqlStatements.Add(sql);

                            //患者追加データ（住所等々）
                            sql = "DELETE FROM PATIENT_SUB WHERE " + wPtIdx;
                            fbBatch.SqlStatements.Add(sql);

                            //患者追加データ（その他）
                            sql = "DELETE FROM PATIENT_SUB2 WHERE " + wPtIdx;
                            fbBatch.SqlStatements.Add(sql);

                            //患者追加データ（マイポータル地域番号）
                            sql = "DELETE FROM PATIENT_SUB3 WHERE " + wPtIdx;
                            fbBatch.SqlStatements.Add(sql);

                            //患者保険情報
                            sql = "DELETE FROM INSURANCE WHERE " + wPtIdx;
                            fbBatch.SqlStatements.Add(sql);

                            //患者公費情報
                            sql = "DELETE FROM KOUHI WHERE " + wPtIdx;
                            fbBatch.SqlStatements.Add(sql);
                        }

                        // The deletes run before any INSERT is queued. If they fail, the error is
                        // logged and the inserts still go ahead.
                        try
                        {
                            // If Execute throws, the Clear on the next line is skipped. The DELETE
                            // statements then stay queued ahead of the INSERTs and run again in
                            // the final Execute.
                            fbBatch.Execute();
                            // Empties the batch so the INSERT statements queued below are not
                            // preceded by the DELETEs that have already run.
                            fbBatch.SqlStatements.Clear();
                        }
                        catch (Exception e1)
                        {
                            // Only the error log gets the exception details; the trace log gets
                            // just a marker.
                            ErrorLog.Write("既存データ削除エラー", e1);
                            TraceLog.OrcaWrite("既存データ削除エラー", sd.appSettings.OutputTraceLog);
                        }

                        //1件ずつ書き込む
                        for (int i = 0; i < oc.PersonalList.Count; i++)
                        {
                            //患者番号
                            string wstrPtIdx = oc.PersonalList[i]._Patient.ID.Trim();
                            // Second pass: for each patient, each data group (basic,
                            // address/contact, insurance, public expense, other, area number) has
                            // its own try. A failure in one group is logged and the remaining
                            // groups for that patient continue, except for the basic data group.
                            TraceLog.OrcaWrite("患者情報取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                            try
                            {
                                TraceLog.OrcaWrite("患者基本情報取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                                //患者基本データ
                                string w1 = oc.PersonalList[i]._Patient.Birth;
                                // An empty birth date becomes an unquoted SQL null; any other
                                // value is quoted as a string literal for Firebird to convert.
                                if (w1 == "")
                                {
                                    w1 = "null";
                                }
                                else
                                {
                                    w1 = "'" + EscapeSql(w1) + "'";
                                }

                                // VALUES with no column list, so the order must match PATIENT's
                                // columns: ID, name, kana name, birth, sex, then two timestamps.
                                // Sex is concatenated unquoted, so it is inserted as a literal
                                // as-is.
                                sql = "INSERT INTO PATIENT VALUES ('"
                                    + EscapeSql(wstrPtIdx)
                                    + "', '"
                                    + EscapeSql(oc.PersonalList[i]._Patient.Name)
                                    + "', '"
                                    + EscapeSql(oc.PersonalList[i]._Patient.KanaName)
                                    + "', "
                                    + w1
                                    + ", "
                                    + oc.PersonalList[i]._Patient.Sex
                                    + ", CURRENT_TIMESTAMP, CURRENT_TIMESTAMP) ";

                                // Only queued; none of the batched INSERTs reach the database
                                // until the single Execute after this loop.
                                fbBatch.SqlStatements.Add(sql);

                            }
                            catch (Exception e1)
                            {
                                ErrorLog.Write("患者データ取得 データ登録エラー SQL:" + sql, e1);
                                ErrorLog.Write("患者番号[" + wstrPtIdx + "]の基本情報が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者基本情報取得エラー[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);
                                // If the basic row can't be built, continue skips every other
                                // group for this patient, including KOUHI, so no sub-table rows
                                // are queued without a PATIENT row.
                                continue;
                            }

                            // The address/contact INSERT is built from the patient fields in
                            // column order. The last six columns are always filled with empty
                            // strings here.
                            try
                            {
                                TraceLog.OrcaWrite("患者追加情報(住所・連絡先)取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                                //患者追加データ（住所等々）
                                sql = "INSERT INTO PATIENT_SUB VALUES ('"
                                    + EscapeSql(wstrPtIdx)
                                    + "', '"
                                    + EscapeSql(oc.PersonalList[i]._Patient.ABO)
                                    + "', '"
                                    + EscapeSql(oc.PersonalList[i]._Patient.RH)
                                    + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.Job) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.Mobile) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.EMail) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.Fax) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.HomePost) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.HomeAdrs1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.HomeAdrs2) + "', "

                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.HomeTel1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.HomeTel2) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuName) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuPost) + "', "

                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuAdrs1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuAdrs2) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuTel1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.RenrakuTel2) + "', "

                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.taboo1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.taboo2) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.allergy1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.allergy2) + "', "

                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.kansensyo1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.kansensyo2) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.comment1) + "', "
                                    + "'" + EscapeSql(oc.PersonalList[i]._Patient.comment2) + "', "

                                //S3用追加パラメータ
                                    + "'', "   //マイナンバーＨＯＭＥ郵便番号
                                    + "'', "   //マイナンバーＨＯＭＥ住所１
                                    + "'', "   //マイナンバーＨＯＭＥ住所２
                                    + "'', "   //マイナンバーＨＯＭＥ号館室名
                                    + "'', "   //マイナンバー連絡先号館室名
                                    + "'') "     //備考;

                                    ;

                                // This statement lists 31 values and again relies on PATIENT_SUB's
                                // column order.
                                fbBatch.SqlStatements.Add(sql);

                            }
                            catch (Exception e1)
                            {
                                // Unlike the basic-data catch, this one doesn't skip the patient;
                                // the following groups still run.
                                ErrorLog.Write("患者データ取得 データ登録エラー SQL:" + sql, e1);
                                ErrorLog.Write("患者番号[" + wstrPtIdx + "]の追加情報(住所・連絡先)が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者追加情報(住所・連絡先)取得エラー[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);
                            }

                            // Each insurance entry becomes one INSERT. With an empty list, no
                            // INSERTs are queued and the patient keeps no INSERTS rows after the
                            // earlier delete.
                            try
                            {
                                TraceLog.OrcaWrite("患者保険情報取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                                //患者保険情報
                                if (oc.PersonalList[i]._InsuranceList.Count > 0)
                                {
                                    for (int j = 0; j < oc.PersonalList[i]._InsuranceList.Count; j++)
                                    {
                                        // Start and end dates follow the same rule as the birth
                                        // date: empty becomes SQL null, anything else becomes a
                                        // quoted literal.
                                        string w1 = oc.PersonalList[i]._InsuranceList[j].Start_Date;
                                        if (w1 == "") { w1 = "null"; } else { w1 = "'" + EscapeSql(w1) + "'"; }
                                        string w2 = oc.PersonalList[i]._InsuranceList[j].End_Date;
                                        if (w2 == "") { w2 = "null"; } else { w2 = "'" + EscapeSql(w2) + "'"; }

                                        // Twelve values after the patient ID, again in INSURANCE's
                                        // column order with no column list.
                                        sql = "INSERT INTO INSURANCE VALUES ('" + EscapeSql(wstrPtIdx) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].rennum) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].Syubetsu) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].Name) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].H_bango) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].Kigo) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].Bango) + "', "
                                                                + w1 + ", "
                                                                + w2 + ", "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].Start_Str) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].End_Str) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].Del_Flg) + "', "
                                                                + "'" + EscapeSql(oc.PersonalList[i]._InsuranceList[j].HonKzk_Kbn) + "') ";

                                        // Queued in the same batch as the PATIENT row, so these
                                        // rows are written only if the final Execute succeeds.
                                        fbBatch.SqlStatements.Add(sql);
                                    }
                                }
                            }
                            catch (Exception e1)
                            {
                                ErrorLog.Write("患者データ取得 データ登録エラー SQL:" + sql, e1);
                                ErrorLog.Write("患者番号[" + wstrPtIdx + "]の保険情報が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者保険情報取得エラー[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);
                            }


                            // KOUHI follows a different path from the other groups: its rows are
                            // fetched by a separate ORCA call for each patient and written
                            // straight to the connection, not queued.
                            try
                            {
                                TraceLog.OrcaWrite("患者公費情報取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                                //患者公費情報
                                //一旦該当患者の公費情報を削除
                                sql = "DELETE FROM KOUHI WHERE PTID = '" + EscapeSql(wstrPtIdx) + "'";
                                // Runs immediately, on top of the chunked KOUHI delete that
                                // already ran, so the table has no rows for this patient when the
                                // fresh ones are inserted.
                                FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand(sql, conn);
                                cmd.ExecuteNonQuery();
                                cmd.Dispose();

                                // A second ORCA query for this patient only. oc.KouhiList is read
                                // right after this call and before the next patient's call.
                                oc.GetKouhi(wstrPtIdx);

                                // These direct inserts are committed through the open connection
                                // before this patient's queued PATIENT row is executed by the
                                // batch.
                                if (oc.KouhiList.Count > 0)
                                {
                                    for (int j = 0; j < oc.KouhiList.Count; j++)
                                    {
                                        // Same null-or-quoted date rule as for insurance.
                                        string w1 = oc.KouhiList[j].Start_Date;
                                        if (w1 == "") { w1 = "null"; } else { w1 = "'" + EscapeSql(w1) + "'"; }
                                        string w2 = oc.KouhiList[j].End_Date;
                                        if (w2 == "") { w2 = "null"; } else { w2 = "'" + EscapeSql(w2) + "'"; }

                                        sql = "";
                                        // Nine values after the patient ID, in KOUHI's column
                                        // order.
                                        sql = "INSERT INTO KOUHI VALUES ('" + EscapeSql(wstrPtIdx) + "', "
                                                                + "'" + EscapeSql(oc.KouhiList[j].rennum) + "', "
                                                                + "'" + EscapeSql(oc.KouhiList[j].Name) + "', "
                                                                + "'" + EscapeSql(oc.KouhiList[j].FutanNum) + "', "
                                                                + "'" + EscapeSql(oc.KouhiList[j].JyukyuNum) + "', "
                                                                + w1 + ", "
                                                                + w2 + ", "
                                                                + "'" + EscapeSql(oc.KouhiList[j].Start_Str) + "', "
                                                                + "'" + EscapeSql(oc.KouhiList[j].End_Str) + "', "
                                                                + "'" + EscapeSql(oc.KouhiList[j].Del_Flg) + "') ";

                                        // The cmd variable is reused for each insert and disposed
                                        // after each ExecuteNonQuery, so every statement gets its
                                        // own command object.
                                        cmd = new FirebirdSql.Data.FirebirdClient.FbCommand(sql, conn);
                                        cmd.ExecuteNonQuery();
                                        cmd.Dispose();
                                    }
                                }
                            }
                            catch (Exception e1)
                            {
                                // A failure here can leave only part of this patient's KOUHI rows
                                // inserted, since each row was executed on its own.
                                ErrorLog.Write("患者データ取得 データ登録エラー SQL:" + sql, e1);
                                ErrorLog.Write("患者番号[" + wstrPtIdx + "]の公費情報が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者公費情報取得エラー[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);
                            }


                            // An empty _Other.ID means ORCA returned no such data, and no
                            // PATIENT_SUB2 row is queued for the patient.
                            try
                            {
                                TraceLog.OrcaWrite("患者追加情報(その他)取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                                //患者追加データ（その他）
                                if (oc.PersonalList[i]._Other.ID != "")
                                {
                                    // Both dates default to an unquoted SQL null and only change
                                    // if parsing succeeds.
                                    string w1 = "null";
                                    string w2 = "null";

                                    // The same x1 is reused as the out target for both parses;
                                    // each TryParse overwrites it.
                                    DateTime x1 = new DateTime();

                                    // Unlike the other dates in this method, these are parsed into
                                    // DateTime first. An unparsable string silently becomes null
                                    // instead of being passed to Firebird.
                                    if (DateTime.TryParse(oc.PersonalList[i]._Other.Nyuin_Date, out x1))
                                    {
                                        // ToShortDateString formats the date in the current
                                        // culture, so the literal Firebird receives depends on the
                                        // machine's regional settings.
                                        w1 = "'" + x1.ToShortDateString() + "'";
                                    }
                                    if (DateTime.TryParse(oc.PersonalList[i]._Other.Taiin_Date, out x1))
                                    {
                                        w2 = "'" + x1.ToShortDateString() + "'";
                                    }

                                    // The final column is always an empty string.
                                    sql = "INSERT INTO PATIENT_SUB2 VALUES ('"
                                        + EscapeSql(wstrPtIdx)
                                        + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Area_ID) + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Concent) + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Care_Num) + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Kaigo) + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Kaigo_Level) + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Nyugai_Kbn) + "', "
                                        + w1 + ", "
                                        + w2 + ", "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Byoto) + "', "
                                        + "'" + EscapeSql(oc.PersonalList[i]._Other.Nyuin_Money) + "', "
                                        + "'') ";

                                    // Queued with the other batched inserts.
                                    fbBatch.SqlStatements.Add(sql);
                                }

                            }
                            catch (Exception e1)
                            {
                                // Logs the failing statement and the patient number; the
                                // area-number group still runs.
                                ErrorLog.Write("患者データ取得 データ登録エラー SQL:" + sql, e1);
                                ErrorLog.Write("患者番号[" + wstrPtIdx + "]の追加情報(その他)が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者追加情報(その他)取得エラー[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);
                            }

                            // Each entry in _MyNumberList becomes one PATIENT_SUB3 row.
                            try
                            {
                                TraceLog.OrcaWrite("患者追加情報(地域番号)取得[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);

                                //患者追加データ（マイポータル地域番号）
                                if (oc.PersonalList[i]._MyNumberList.Count > 0)
                                {
                                    for (int j = 0; j < oc.PersonalList[i]._MyNumberList.Count; j++)
                                    {
                                        // This is the only INSERT here with an explicit column
                                        // list. ID_NUM is concatenated unquoted as a numeric
                                        // literal; the other three values are quoted and escaped.
                                        sql = "INSERT INTO PATIENT_SUB3 (PTID, ID_NUM, ID_KEY, ID_VALUE, BIKO) VALUES ('"
                                            + EscapeSql(wstrPtIdx)
                                            + "', "
                                            + oc.PersonalList[i]._MyNumberList[j].ID_NUM + ", "
                                            + "'" + EscapeSql(oc.PersonalList[i]._MyNumberList[j].ID_KEY) + "', "
                                            + "'" + EscapeSql(oc.PersonalList[i]._MyNumberList[j].ID_VALUE) + "', "
                                            + "'" + EscapeSql(oc.PersonalList[i]._MyNumberList[j].BIKO) + "') ";

                                        // Queued like the other sub-table rows and executed with
                                        // the final batch.
                                        fbBatch.SqlStatements.Add(sql);
                                    }
                                }
                            }
                            catch (Exception e1)
                            {
                                // This is the last per-patient group; an error here is logged and
                                // the loop moves on to the next patient.
                                ErrorLog.Write("患者データ取得 データ登録エラー SQL:" + sql, e1);
                                ErrorLog.Write("患者番号[" + wstrPtIdx + "]の追加情報(地域番号)が登録出来ませんでした。");
                                TraceLog.OrcaWrite("患者追加情報(地域番号)取得エラー[" + wstrPtIdx + "]", sd.appSettings.OutputTraceLog);
                            }

                            //1000件ごとに進捗を出力する
                            if (i % 1000 == 0 && i > 0)
                            {
                                // Progress is logged at indices 1000, 2000 and so on; it is never
                                // logged at index 0.
                                TraceLog.OrcaWrite(i.ToString() + "件 完了", sd.appSettings.OutputTraceLog);
                            }
                        }

                        //FireBirdに登録する
                        fbBatch.Execute();           // Execute all statements in scripting
                        // Reached only when the final Execute succeeds; an exception anywhere in
                        // the inner try jumps to the catch below.
                        conn.Close();
                        // Written only after the final Execute has run.
                        TraceLog.OrcaWrite("FireBirdへの取り込み 終了", sd.appSettings.OutputTraceLog);
                    }
                    catch(Exception e1)
                    {
                        // Shown before logging. The log entries carry the last statement built,
                        // which is not necessarily the one that failed, because the batch runs
                        // after all statements are built.
                        MessageBox.Show(this, "データ登録時にエラーが発生しました\r\n詳細はログをご参照ください", "患者指定データ取得エラー");
                        ErrorLog.Write("患者指定データ取得 データ登録エラー SQL:" + sql, e1);
                        TraceLog.OrcaWrite("患者指定データ取得 データ登録エラー SQL:" + sql, e1, sd.appSettings.OutputTraceLog);
                    }
                }
            }
            catch (Exception e1)
            {
                // Reached for exceptions thrown while constructing OrcaCon or querying ORCA, and
                // by anything else outside the inner Firebird try. At that point sql is usually
                // still empty.
                MessageBox.Show(this, "ORCAからデータ取得時にエラーが発生しました\r\n詳細はログをご参照ください", "患者指定データ取得エラー");
                ErrorLog.Write("患者指定データ取得 ORCAデータ取得エラー", e1);
                TraceLog.OrcaWrite("患者指定データ取得 ORCAデータ取得エラー", e1, sd.appSettings.OutputTraceLog);
            }


            // Written after both catch blocks as well, so a trace log marks the end of every run
            // except the early return on a non-zero ORCA result.
            TraceLog.OrcaWrite("患者番号指定 取得終了", sd.appSettings.OutputTraceLog);
        }

        /// <summary>
        /// SQL文字列リテラルに埋め込む値のシングルクォートをエスケープする
        /// </summary>
        /// <param name="value">埋め込む値</param>
        /// <returns>エスケープ後の値</returns>
        private static string EscapeSql(string value)
        {
            // Null is passed through unchanged. When the result is concatenated between quotes, C#
            // treats null as an empty string, so the value becomes ''.
            if (value == null)
            {
                return null;
            }
            // Doubles each single quote so the value stays within its SQL string literal, for
            // example O'Neil becomes O''Neil. Other characters are not changed.
            return value.Replace("'", "''");
        }


        #region ボタンイベント
        /// <summary>
        /// ORCA接続設定ダイアログを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void oRCA接続設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opened modally. Unlike the application-settings handler at the end of this file,
            // nothing is reloaded when this dialog closes.
            Form2 frm = new Form2();

            frm.ShowDialog();
        }


        /// <summary>
        /// 患者番号指定で取得のボタン処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4_Click(object sender, EventArgs e)
        {
            // Passes the raw text of three text boxes and a combo box to the four-argument
            // GetPatient overload; nothing is validated or trimmed here.
            GetPatient(this.textBox1.Text, this.textBox2.Text, this.comboBox1.Text, this.textBox3.Text);
        }

        /// <summary>
        /// 「あ」～「や」のボタン処理
        /// 複数「あ」～「を」はもっと濁点・半濁音が多い
        /// （.NET非対象のため。VBのStrConv関数も.netでは使えない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kobutton1_Click(object sender, EventArgs e)
        {
            // The label set by the last row button decides which group of kana is searched. Each
            // recognized label adds its voiced or small form, padded with blanks to the
            // five-argument overload.
            if (kobutton1.Text == "あ")
            {
                // With "あ" the search also includes small "ぁ".
                GetPatient("あ", "ぁ", "", "", "");
            }
            else if (kobutton1.Text == "か")
            {
                GetPatient("か", "が", "", "", "");
            }
            else if (kobutton1.Text == "さ")
            {
                GetPatient("さ", "ざ", "", "", "");
            }
            else if (kobutton1.Text == "た")
            {
                GetPatient("た", "だ", "", "", "");
            }
            else if (kobutton1.Text == "は")
            {
                // The は, ひ, ふ, へ and ほ columns take three forms: plain, voiced and semi-voiced,
                // for example は, ば and ぱ.
                GetPatient("は", "ば", "ぱ", "", "");
            }
            else if (kobutton1.Text == "や")
            {
                GetPatient("や", "ゃ", "", "", "");
            }
            else
            {
                // Labels not listed above, such as those in the な, ま, ら and わ rows, have no
                // variants and go to the one-argument overload.
                GetPatient(kobutton1.Text);
            }
        }

        /// <summary>
        /// 「い」～「ゆ」のボタン処理
        /// 複数「あ」～「を」はもっと濁点・半濁音が多い
        /// （.NET非対象のため。VBのStrConv関数も.netでは使えない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kobutton2_Click(object sender, EventArgs e)
        {
            // Same mapping as kobutton1, for the second kana of each row.
            if (kobutton2.Text == "い")
            {
                GetPatient("い", "ぃ", "", "", "");
            }
            else if (kobutton2.Text == "き")
            {
                GetPatient("き", "ぎ", "", "", "");
            }
            else if (kobutton2.Text == "し")
            {
                GetPatient("し", "じ", "", "", "");
            }
            else if (kobutton2.Text == "ち")
            {
                GetPatient("ち", "ぢ", "", "", "");
            }
            else if (kobutton2.Text == "ひ")
            {
                // ひ adds both び and ぴ, in the same pattern as は.
                GetPatient("ひ", "び", "ぴ", "", "");
            }
            else if (kobutton2.Text == "ゆ")
            {
                GetPatient("ゆ", "ゅ", "", "", "");
            }
            else
            {
                // Falls back to the single kana when the label has no variant list here.
                GetPatient(kobutton2.Text);
            }
        }

        /// <summary>
        /// 「う」～「よ」のボタン処理
        /// 複数「あ」～「を」はもっと濁点・半濁音が多い
        /// （.NET非対象のため。VBのStrConv関数も.netでは使えない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kobutton3_Click(object sender, EventArgs e)
        {
            // う is the only kana here that also searches katakana ヴ and the small ぅ written with a
            // voicing mark, giving four non-blank arguments.
            if (kobutton3.Text == "う")
            {
                //「う゛゛（ﾟ付き）」とかありうるけど…
                GetPatient("う", "ぅ", "ヴ", "ぅ゛", "");
            }
            else if (kobutton3.Text == "く")
            {
                GetPatient("く", "ぐ", "", "", "");
            }
            else if (kobutton3.Text == "す")
            {
                GetPatient("す", "ず", "", "", "");
            }
            else if (kobutton3.Text == "つ")
            {
                GetPatient("つ", "づ", "", "", "");
            }
            else if (kobutton3.Text == "ふ")
            {
                // ふ adds both ぶ and ぷ.
                GetPatient("ふ", "ぶ", "ぷ", "", "");
            }
            else if (kobutton3.Text == "よ")
            {
                GetPatient("よ", "ょ", "", "", "");
            }
            else
            {
                // Falls back to the single kana for labels not mapped above.
                GetPatient(kobutton3.Text);
            }
        }
 
        /// <summary>
        /// 「え」～「へ」のボタン処理
        /// 複数「あ」～「を」はもっと濁点・半濁音が多い
        /// （.NET非対象のため。VBのStrConv関数も.netでは使えない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kobutton4_Click(object sender, EventArgs e)
        {
            // The fourth button has no や-row branch because the three-kana rows never set a label
            // on it.
            if (kobutton4.Text == "え")
            {
                GetPatient("え", "ぇ", "", "", "");
            }
            else if (kobutton4.Text == "け")
            {
                GetPatient("け", "げ", "", "", "");
            }
            else if (kobutton4.Text == "せ")
            {
                GetPatient("せ", "ぜ", "", "", "");
            }
            else if (kobutton4.Text == "て")
            {
                GetPatient("て", "で", "", "", "");
            }
            else if (kobutton4.Text == "へ")
            {
                // へ adds both べ and ぺ.
                GetPatient("へ", "べ", "ぺ", "", "");
            }
            else
            {
                // Falls back to the single kana for other labels.
                GetPatient(kobutton4.Text);
            }
        }

        /// <summary>
        /// 「お」～「ほ」のボタン処理
        /// 複数「あ」～「を」はもっと濁点・半濁音が多い
        /// （.NET非対象のため。VBのStrConv関数も.netでは使えない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kobutton5_Click(object sender, EventArgs e)
        {
            // Fifth-column mapping; like kobutton4, it has no や-row or わ-row branch.
            if (kobutton5.Text == "お")
            {
                GetPatient("お", "ぉ", "", "", "");
            }
            else if (kobutton5.Text == "こ")
            {
                GetPatient("こ", "ご", "", "", "");
            }
            else if (kobutton5.Text == "そ")
            {
                GetPatient("そ", "ぞ", "", "", "");
            }
            else if (kobutton5.Text == "と")
            {
                GetPatient("と", "ど", "", "", "");
            }
            else if (kobutton5.Text == "ほ")
            {
                // ほ adds both ぼ and ぽ.
                GetPatient("ほ", "ぼ", "ぽ", "", "");
            }
            else
            {
                // Falls back to the single kana for other labels.
                GetPatient(kobutton5.Text);
            }
        }

        /// <summary>
        /// 「あ」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button5_Click(object sender, EventArgs e)
        {
            // Every row handler calls InitButton before relabelling the kobuttons, so the labels
            // set next are the ones the kobutton handlers later compare against.
            InitButton(true);

            kobutton1.Text = "あ";
            kobutton2.Text = "い";
            kobutton3.Text = "う";
            kobutton4.Text = "え";
            kobutton5.Text = "お";

            // The 15-argument overload gets the five plain kana, then the small forms, then ヴ and
            // ぅ゛, padded with blanks to 15.
            GetPatient("あ", "い", "う", "え", "お", "ぁ", "ぃ", "ぅ", "ぇ", "ぉ", "ヴ", "ぅ゛", "", "", "");    
        }

        /// <summary>
        /// 「か」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button6_Click(object sender, EventArgs e)
        {
            // Relabels the five kobuttons for the か row.
            InitButton(true);

            kobutton1.Text = "か";
            kobutton2.Text = "き";
            kobutton3.Text = "く";
            kobutton4.Text = "け";
            kobutton5.Text = "こ";

            // Five plain kana followed by their five voiced forms; the last five slots are blank.
            GetPatient("か", "き", "く", "け", "こ", "が", "ぎ", "ぐ", "げ", "ご", "", "", "", "", "");
        }

        /// <summary>
        /// 「さ」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button7_Click(object sender, EventArgs e)
        {
            InitButton(true);

            kobutton1.Text = "さ";
            kobutton2.Text = "し";
            kobutton3.Text = "す";
            kobutton4.Text = "せ";
            kobutton5.Text = "そ";

            GetPatient("さ", "し", "す", "せ", "そ", "ざ", "じ", "ず", "ぜ", "ぞ", "", "", "", "", "");
        }

        /// <summary>
        /// 「た」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button8_Click(object sender, EventArgs e)
        {
            InitButton(true);

            kobutton1.Text = "た";
            kobutton2.Text = "ち";
            kobutton3.Text = "つ";
            kobutton4.Text = "て";
            kobutton5.Text = "と";

            GetPatient("た", "ち", "つ", "て", "と", "だ", "ぢ", "づ", "で", "ど", "", "", "", "", "");
        }

        /// <summary>
        /// 「な」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button15_Click(object sender, EventArgs e)
        {
            InitButton(true);

            kobutton1.Text = "な";
            kobutton2.Text = "に";
            kobutton3.Text = "ぬ";
            kobutton4.Text = "ね";
            kobutton5.Text = "の";

            // The な row has no variants, so the five-argument overload gets only the plain kana.
            GetPatient("な", "に", "ぬ", "ね", "の");
        }

        /// <summary>
        /// 「は」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button16_Click(object sender, EventArgs e)
        {
            InitButton(true);

            kobutton1.Text = "は";
            kobutton2.Text = "ひ";
            kobutton3.Text = "ふ";
            kobutton4.Text = "へ";
            kobutton5.Text = "ほ";

            // Only the は row fills all 15 slots: five plain, five voiced and five semi-voiced
            // kana.
            GetPatient("は", "ひ", "ふ", "へ", "ほ", "ば", "び", "ぶ", "べ", "ぼ", "ぱ", "ぴ", "ぷ", "ぺ", "ぽ");
        }

        /// <summary>
        /// 「ま」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button17_Click(object sender, EventArgs e)
        {
            InitButton(true);

            kobutton1.Text = "ま";
            kobutton2.Text = "み";
            kobutton3.Text = "む";
            kobutton4.Text = "め";
            kobutton5.Text = "も";

            GetPatient("ま", "み", "む", "め", "も");
        }

        /// <summary>
        /// 「や」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button18_Click(object sender, EventArgs e)
        {
            // The three-kana rows use the two-argument InitButton, and only kobutton1–3 are
            // relabelled.
            InitButton(true, false);

            kobutton1.Text = "や";
            kobutton2.Text = "ゆ";
            kobutton3.Text = "よ";

            // Three plain kana and their three small forms, padded with blanks to 15 arguments.
            GetPatient("や", "ゆ", "よ", "ゃ", "ゅ", "ょ", "", "", "", "", "", "", "", "", "");
        }

        /// <summary>
        /// 「ら」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button19_Click(object sender, EventArgs e)
        {
            InitButton(true);

            kobutton1.Text = "ら";
            kobutton2.Text = "り";
            kobutton3.Text = "る";
            kobutton4.Text = "れ";
            kobutton5.Text = "ろ";

            GetPatient("ら", "り", "る", "れ", "ろ");
        }

        /// <summary>
        /// 「わ」行を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button20_Click(object sender, EventArgs e)
        {
            // Like the や row, this row relabels only three buttons.
            InitButton(true, false);

            kobutton1.Text = "わ";
            kobutton2.Text = "を";
            kobutton3.Text = "ん";

            // Three kana padded with two blanks to fit the five-argument overload.
            GetPatient("わ", "を", "ん", "", "");
        }


        /// <summary>
        /// 「ABC」で始まる患者の取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button14_Click(object sender, EventArgs e)
        {
            // Called with false, unlike the kana rows; the kobutton labels are not changed here.
            InitButton(false);

            // GetPatientAlpha takes no arguments, so nothing from the kana buttons affects this
            // search.
            GetPatientAlpha();
        }


        /// <summary>
        /// アプリケーション設定を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void アプリケーション設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings dialog is shown modally, so the reload below runs only after it closes.
            Form4 frm = new Form4();
            frm.ShowDialog();

            // Reload re-reads the persisted application settings, so values saved while the dialog
            // was open take effect in this form.
            DocCreate.Properties.Settings.Default.Reload();
        }
        #endregion
    }
}
