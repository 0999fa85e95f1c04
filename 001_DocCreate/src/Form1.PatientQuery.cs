/*
 * Searches the patient tables of a Firebird database and shows the matches in the main grid. Each
 * query overload follows the same sequence: detach the grid, clear the shared data_table, open the
 * shared conn field, run a SELECT, add each row through SetDataRow, then rebind the grid. When the
 * searches by patient ID find nothing and the ORCA connection setting is on, they can pull the
 * patient from ORCA and query again. GetPatientAutoCoop builds ListViewItems in _AutoCoopitem
 * instead of filling the grid. Date and age helpers format birth and visit dates, and the event
 * handlers pass the selected grid row's cells to the document forms.
 */
using System;
using System.Collections.Generic; // List<T> Generics
using System.Data;
using System.Linq; // List<T> Generics
using System.Text; // StringBuilder
using System.Windows.Forms;
using System.Linq.Expressions;
using FirebirdSql.Data.FirebirdClient;
using System.IO; // TextEditor別プロセス起動用
using System.Diagnostics; // プロセス実行用
using System.Net.Sockets;
using ORCAConnect;



namespace DocCreate
{
    public partial class Form1 : Form
    {
        #region ORCAデータベース読込処理（従来の処理）

        /// <summary>
        /// Searches on up to fifteen kana terms that are combined into one parenthesised WHERE
        /// group. On any exception it shows the error and sets button1.DialogResult to None. The
        /// finally block still resets the cursor and closes conn after the catch returns.
        /// </summary>
        private void GetPatient(string sKana1, string sKana2, string sKana3, string sKana4, string sKana5, string sKana6, string sKana7, string sKana8, string sKana9, string sKana10, string sKana11, string sKana12, string sKana13, string sKana14, string sKana15)
        {
            try
            {
                // Points the grid at redraw_table while data_table is cleared and refilled, so the
                // grid is bound to data_table again only at the end of a successful load.
                dataGridView1.DataSource = redraw_table;
                data_table.Rows.Clear();
                // Clears any column sort left on the view so rows appear in the NAME_KANA order
                // the query returns.
                data_table.DefaultView.Sort = "";

                // conn is a form field shared by every query method here, and each method closes
                // it in its finally block.
                conn = new FbConnection(_connectionString);
                conn.Open();

                this.Cursor = Cursors.WaitCursor;

                DataSet dsOrcaDB = new DataSet();
                // The LEFT JOINs keep patients that have no PATIENT_SUB2 row or no examinations,
                // with those columns null. The derived table EXAM holds the latest SRYYMD per
                // PTID. Column positions 0 to 7 in this SELECT are the indexes other code reads by
                // number.
                string sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                string sKanasWhere = "";
                // Passes the text built so far together with each term and appends whatever
                // SetWhereKana returns. The order of the fifteen calls is the order of the terms
                // in the clause.
                sKanasWhere += SetWhereKana(sKanasWhere, sKana1);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana2);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana3);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana4);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana5);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana6);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana7);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana8);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana9);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana10);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana11);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana12);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana13);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana14);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana15);

                // Rows with an empty PTID are always excluded, whatever the kana filter is.
                sSQLCreate += " WHERE PATIENT.PTID != '' AND (" + sKanasWhere + ") ORDER BY NAME_KANA";

                FbDataAdapter adapter = new FbDataAdapter(sSQLCreate, conn);
                adapter.Fill(dsOrcaDB);

                // SetDataRow turns each result row into a row of data_table. The grid sees the new
                // rows only after the rebind below.
                for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                {
                    SetDataRow(dsOrcaDB.Tables[0].Rows[i]);
                }

                dataGridView1.DataSource = data_table;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show("患者情報を取得できません：" + ex.Message);
                button1.DialogResult = DialogResult.None;
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Five-term form of the kana search. Apart from the number of terms passed to
        /// SetWhereKana, it matches the fifteen-term overload.
        /// </summary>
        private void GetPatient(string sKana1, string sKana2, string sKana3, string sKana4, string sKana5)
        {
            try
            {
                dataGridView1.DataSource = redraw_table;
                data_table.Rows.Clear();
                data_table.DefaultView.Sort = "";

                conn = new FbConnection(_connectionString);
                conn.Open();

                this.Cursor = Cursors.WaitCursor;

                DataSet dsOrcaDB = new DataSet();
                string sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                string sKanasWhere = "";
                sKanasWhere += SetWhereKana(sKanasWhere, sKana1);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana2);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana3);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana4);
                sKanasWhere += SetWhereKana(sKanasWhere, sKana5);

                sSQLCreate += "  WHERE PATIENT.PTID != '' AND (" + sKanasWhere + ") ORDER BY NAME_KANA";

                FbDataAdapter adapter = new FbDataAdapter(sSQLCreate, conn);
                adapter.Fill(dsOrcaDB);

                for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                {
                    SetDataRow(dsOrcaDB.Tables[0].Rows[i]);
                }

                dataGridView1.DataSource = data_table;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show("患者情報を取得できません：" + ex.Message);
                button1.DialogResult = DialogResult.None;
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Single-term form of the kana search. Its WHERE group holds only what SetWhereKana
        /// returns for this one term.
        /// </summary>
        private void GetPatient(string sKana)
        {
            try
            {
                dataGridView1.DataSource = redraw_table;
                data_table.Rows.Clear();
                data_table.DefaultView.Sort = "";

                conn = new FbConnection(_connectionString);
                conn.Open();

                this.Cursor = Cursors.WaitCursor;

                DataSet dsOrcaDB = new DataSet();
                string sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                string sKanasWhere = "";
                sKanasWhere += SetWhereKana(sKanasWhere, sKana);

                sSQLCreate += " WHERE PATIENT.PTID != '' AND (" + sKanasWhere + ") ORDER BY NAME_KANA";

                FbDataAdapter adapter = new FbDataAdapter(sSQLCreate, conn);
                adapter.Fill(dsOrcaDB);

                for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                {
                    SetDataRow(dsOrcaDB.Tables[0].Rows[i]);
                }

                dataGridView1.DataSource = data_table;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show("患者情報を取得できません：" + ex.Message);
                button1.DialogResult = DialogResult.None;
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Lists patients whose NAME contains at least one Latin letter, either half-width or
        /// full-width, ordered by kana name.
        /// </summary>
        private void GetPatientAlpha()
        {
            try
            {
                dataGridView1.DataSource = redraw_table;
                data_table.Rows.Clear();
                data_table.DefaultView.Sort = "";

                conn = new FbConnection(_connectionString);
                conn.Open();
                // Each string has 52 characters, A to Z followed by a to z. sNumH holds the
                // full-width forms of the same letters.
                string sNum = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                string sNumH = "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ";

                this.Cursor = Cursors.WaitCursor;

                DataSet dsOrcaDB = new DataSet();
                string sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                string sSQLWhere = "";
                string sSQLWhere1 = "";
                string sSQLWhere2 = "";

                // Builds 52 LIKE tests joined by OR, for example "NAME LIKE '%A%' OR NAME LIKE
                // '%B%' OR ...". The OR is added only when the string already has a term, so the
                // first test has no leading OR.
                for (int loop = 0; loop < sNum.Length; loop++)
                {
                    if (sSQLWhere1 != "")
                    {
                        sSQLWhere1 += " OR ";
                    }

                    sSQLWhere1 += "NAME LIKE '%" + sNum.Substring(loop, 1) + "%'";
                }
                sSQLWhere1 = " (" + sSQLWhere1 + ") ";

                for (int loop = 0; loop < sNumH.Length; loop++)
                {
                    if (sSQLWhere2 != "")
                    {
                        sSQLWhere2 += " OR ";
                    }

                    sSQLWhere2 += "NAME LIKE '%" + sNumH.Substring(loop, 1) + "%'";
                }
                sSQLWhere2 = " (" + sSQLWhere2 + ") ";

                // The half-width group and the full-width group are each wrapped in parentheses
                // and joined by OR. The whole group is then ANDed with the non-empty PTID test.
                sSQLWhere += " WHERE PATIENT.PTID != '' AND ( " + sSQLWhere1 + " OR " + sSQLWhere2 + " ) ";
                sSQLWhere += " ORDER BY NAME_KANA";

                sSQLCreate += sSQLWhere;

                FbDataAdapter adapter = new FbDataAdapter(sSQLCreate, conn);
                adapter.Fill(dsOrcaDB);

                for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                {
                    SetDataRow(dsOrcaDB.Tables[0].Rows[i]);
                }

                dataGridView1.DataSource = data_table;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show("患者情報を取得できません：" + ex.Message);
                button1.DialogResult = DialogResult.None;
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Searches on patient ID, kana, sex and birth date together. Each SetWhere helper returns
        /// a fragment that is appended after the fixed "PTID != ''" condition. An empty result can
        /// lead to an ORCA import and a second query.
        /// </summary>
        private void GetPatient(string sPatientID, string sKana, string sSEX, string sBirth)
        {
            try
            {
                dataGridView1.DataSource = redraw_table;
                data_table.Rows.Clear();
                data_table.DefaultView.Sort = "";

                conn = new FbConnection(_connectionString);
                conn.Open();

                this.Cursor = Cursors.WaitCursor;

                DataSet dsOrcaDB = new DataSet();
                string sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                string sSQLWhere = " WHERE PATIENT.PTID != '' ";
                sSQLWhere += SetWherePatient(sPatientID);
                sSQLWhere += SetWhereKana2(sKana);
                sSQLWhere += SetWhereSEX(sSEX);
                sSQLWhere += SetWhereBirth(sBirth);
                sSQLWhere += " ORDER BY PATIENT.NAME_KANA";

                sSQLCreate += sSQLWhere;

                FbDataAdapter adapter = new FbDataAdapter(sSQLCreate, conn);
                adapter.Fill(dsOrcaDB);

                // An empty result does not rebind the grid, so it stays on redraw_table.
                if (dsOrcaDB.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                    {
                        SetDataRow(dsOrcaDB.Tables[0].Rows[i]);
                    }

                    dataGridView1.DataSource = data_table;
                }
                else
                {
                    //ORCA接続チェック
                    sd.ReLoad();
                    if (sd.appSettings.OrcaCon && sPatientID != "")
                    {
                        // Restores the normal cursor so the Yes/No dialog is not shown with the
                        // wait cursor.
                        this.Cursor = Cursors.Default;
                        DialogResult result = MessageBox.Show("条件に合致する患者が見つかりませんでした。ORCAから取得しますか？", "患者検索", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            toolStripStatusLabel1.Text = "ORCAデータ取得中...";
                            // Lets the status label repaint before GetPatientFromORCA blocks the
                            // UI thread.
                            Application.DoEvents();

                            this.Cursor = Cursors.WaitCursor;

                            //接続有：ORCA DBより患者情報取得
                            GetPatientFromORCA(sPatientID);

                            toolStripStatusLabel1.Text = "";
                            Application.DoEvents();

                            // Rebuilds the same query after the import so any newly stored patient
                            // is found.
                            sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                            sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                            sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                            sSQLWhere = " WHERE PATIENT.PTID != '' ";
                            sSQLWhere += SetWherePatient(sPatientID);
                            sSQLWhere += SetWhereKana2(sKana);
                            sSQLWhere += SetWhereSEX(sSEX);
                            sSQLWhere += SetWhereBirth(textBox3.Text);
                            sSQLWhere += " ORDER BY PATIENT.NAME_KANA";

                            sSQLCreate += sSQLWhere;

                            adapter = new FbDataAdapter(sSQLCreate, conn);
                            // Fills the same DataSet again. Its first table was empty from the
                            // first query, so after this call it holds only the rows of the second
                            // query.
                            adapter.Fill(dsOrcaDB);

                            if (dsOrcaDB.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                                {
                                    SetDataRow(dsOrcaDB.Tables[0].Rows[i]);
                                }

                                dataGridView1.DataSource = data_table;
                            }
                            else
                            {
                                this.Cursor = Cursors.Default;
                                MessageBox.Show("条件に合致する患者が見つかりませんでした。", "患者検索");
                            }
                        }
                    }
                    else
                    {
                        // Covers both no ORCA connection and an empty patient ID. In either case
                        // the user only sees the not-found message.
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("条件に合致する患者が見つかりませんでした。", "患者検索");
                    }
                }

            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show("患者情報を取得できません：" + ex.Message);
                button1.DialogResult = DialogResult.None;
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (conn != null)
                    conn.Close();
            }
        }
        /// <summary>
        /// Looks up one patient by ID and adds ListViewItems to _AutoCoopitem instead of filling
        /// the grid. It offers the same ORCA import when nothing is found. It never changes the
        /// cursor.
        /// </summary>
        private void GetPatientAutoCoop(string sPatientID)
        {

            try
            {
                // The list is cleared before the ID check, so a blank or whitespace-only ID leaves
                // _AutoCoopitem empty.
                _AutoCoopitem.Clear();

                if (sPatientID.Trim() == "") return;

                conn = new FbConnection(_connectionString);
                conn.Open();

                DataSet dsOrcaDB = new DataSet();
                string sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN, EXAM.LAST_SRYYMD ";
                sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";
                sSQLCreate += " LEFT JOIN (SELECT PTID, MAX(SRYYMD) AS LAST_SRYYMD FROM EXAMINATION GROUP BY PTID) AS EXAM ON PATIENT.PTID = EXAM.PTID ";

                string sSQLWhere = " WHERE PATIENT.PTID != '' ";
                sSQLWhere += SetWherePatient(sPatientID);

                sSQLCreate += sSQLWhere;

                FbDataAdapter adapter = new FbDataAdapter(sSQLCreate, conn);
                adapter.Fill(dsOrcaDB);

                ListViewItem item;
                string bTmp;
                string sTmp;

                if (dsOrcaDB.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                    {
                        // The item text is the 1-based row number. The sub-items follow SELECT
                        // columns 0 to 3: ID, name, kana, and the birth date in long era form,
                        // followed by the age computed from that birth date.
                        item = new ListViewItem((i + 1).ToString());
                        item.SubItems.Add(dsOrcaDB.Tables[0].Rows[i][0].ToString());
                        item.SubItems.Add(dsOrcaDB.Tables[0].Rows[i][1].ToString());
                        item.SubItems.Add(dsOrcaDB.Tables[0].Rows[i][2].ToString());
                        bTmp = dsOrcaDB.Tables[0].Rows[i][3].ToString();
                        item.SubItems.Add(GetWareki(bTmp));
                        item.SubItems.Add(GetAge(bTmp));
                        sTmp = dsOrcaDB.Tables[0].Rows[i][4].ToString();
                        // Sex code "1" becomes 男, "2" becomes 女, and any other value or null
                        // becomes an empty cell.
                        if (sTmp == "1")
                        {
                            item.SubItems.Add("男");
                        }
                        else if (sTmp == "2")
                        {
                            item.SubItems.Add("女");
                        }
                        else
                        {
                            item.SubItems.Add("");
                        }

                        // DEATH_KBN "1" takes priority and shows ★. Otherwise a CONCENT value of
                        // exactly "同意する" shows ●. Any other case leaves the cell empty.
                        if (dsOrcaDB.Tables[0].Rows[i][6].ToString() == "1")
                        {
                            item.SubItems.Add("★");
                        }
                        else if (dsOrcaDB.Tables[0].Rows[i][5].ToString() == "同意する")
                        {
                            item.SubItems.Add("●");
                        }
                        else
                        {
                            item.SubItems.Add("");
                        }
                        // Column 7 is LAST_SRYYMD, the latest examination date, shown in short era
                        // form.
                        bTmp = dsOrcaDB.Tables[0].Rows[i][7].ToString();
                        item.SubItems.Add(GetWareki2(bTmp));

                        _AutoCoopitem.Add(item);
                    }
                }
                else
                {
                    //ORCA接続チェック
                    sd.ReLoad();
                    if (sd.appSettings.OrcaCon && sPatientID != "")
                    {
                        // This prompt has no cursor handling because this method never sets the
                        // wait cursor.
                        DialogResult result = MessageBox.Show("条件に合致する患者が見つかりませんでした。ORCAから取得しますか？", "患者検索", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            toolStripStatusLabel1.Text = "ORCAデータ取得中...";
                            Application.DoEvents();

                            //接続有：ORCA DBより患者情報取得
                            GetPatientFromORCA(sPatientID);

                            toolStripStatusLabel1.Text = "";
                            Application.DoEvents();

                            // This second query selects only seven columns and has no EXAM join.
                            sSQLCreate = "SELECT PATIENT.PTID, PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.CONCENT, PATIENT_SUB2.DEATH_KBN";
                            sSQLCreate += " FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID ";

                            sSQLWhere = " WHERE PATIENT.PTID != '' ";
                            sSQLWhere += SetWherePatient(sPatientID);

                            sSQLCreate += sSQLWhere;

                            adapter = new FbDataAdapter(sSQLCreate, conn);
                            adapter.Fill(dsOrcaDB);

                            if (dsOrcaDB.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < dsOrcaDB.Tables[0].Rows.Count; i++)
                                {
                                    item = new ListViewItem((i + 1).ToString());
                                    item.SubItems.Add(dsOrcaDB.Tables[0].Rows[i][0].ToString());
                                    item.SubItems.Add(dsOrcaDB.Tables[0].Rows[i][1].ToString());
                                    item.SubItems.Add(dsOrcaDB.Tables[0].Rows[i][2].ToString());
                                    bTmp = dsOrcaDB.Tables[0].Rows[i][3].ToString();
                                    item.SubItems.Add(GetWareki(bTmp));
                                    item.SubItems.Add(GetAge(bTmp));
                                    sTmp = dsOrcaDB.Tables[0].Rows[i][4].ToString();
                                    if (sTmp == "1")
                                    {
                                        item.SubItems.Add("男");
                                    }
                                    else if (sTmp == "2")
                                    {
                                        item.SubItems.Add("女");
                                    }
                                    else
                                    {
                                        item.SubItems.Add("");
                                    }

                                    if (dsOrcaDB.Tables[0].Rows[i][6].ToString() == "1")
                                    {
                                        item.SubItems.Add("★");
                                    }
                                    else if (dsOrcaDB.Tables[0].Rows[i][5].ToString() == "同意する")
                                    {
                                        item.SubItems.Add("●");
                                    }
                                    else
                                    {
                                        item.SubItems.Add("");
                                    }
                                    bTmp = dsOrcaDB.Tables[0].Rows[i][7].ToString();
                                    item.SubItems.Add(GetWareki2(bTmp));
                                    _AutoCoopitem.Add(item);
                                }
                            }
                            else
                            {
                                MessageBox.Show("条件に合致する患者が見つかりませんでした。", "患者検索");
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("条件に合致する患者が見つかりませんでした。", "患者検索");
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("患者情報を取得できません：" + ex.Message);
                button1.DialogResult = DialogResult.None;
                return;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        #endregion

        #region 対象患者の生年月日処理

        /// <summary>
        /// Long era-style format, used for birth dates. The flag is passed through unchanged to
        /// DateConv.
        /// </summary>
        private string GetWareki(string sDate)
        {
            return DateConv.GetWarekiAlphaLong(sDate, true);
        }
        /// <summary>
        /// Short era-style format, used here for the last visit date.
        /// </summary>
        private string GetWareki2(string sDate)
        {
            return DateConv.GetWarekiAlphaShort(sDate, false);
        }
        /// <summary>
        /// Returns the age as text with 歳 appended, or an empty string when sBirth does not parse
        /// as a date. One year is subtracted when this year's birthday is still ahead. Example:
        /// birth month 5, day 20, checked in month 5, day 10 of a year 44 later gives 44 - 1 = 43,
        /// so "43歳".
        /// </summary>
        private string GetAge(string sBirth)
        {
            string sAge = "";

            DateTime dBirth;
            if (DateTime.TryParse(sBirth, out dBirth))
            {
                DateTime tNow = DateTime.Now;
                // A later birth month means the birthday has not come yet this year. With the same
                // month, the day comparison decides instead.
                if (tNow.Month < dBirth.Month)
                {
                    int iTmp = tNow.Year - dBirth.Year - 1;
                    sAge = iTmp.ToString() + "歳";
                }
                else if (tNow.Month == dBirth.Month && tNow.Day < dBirth.Day)
                {
                    int iTmp = tNow.Year - dBirth.Year - 1;
                    sAge = iTmp.ToString() + "歳";
                }
                else
                {
                    sAge = (tNow.Year - dBirth.Year).ToString() + "歳";
                }
            }

            return sAge;
        }
        /// <summary>
        /// Integer version of the GetAge rule for a DateTime that has already been parsed. Every
        /// branch assigns a value, so the initial 0 is never returned. A 29 February birth gets no
        /// extra year on 28 February in a non-leap year, because the day 28 &lt; 29 test subtracts
        /// one.
        /// </summary>
        private int GetAgeInt(DateTime dBirth)
        {
            int sAge = 0;

            DateTime tNow = DateTime.Now;
            if (tNow.Month < dBirth.Month)
            {
                sAge = tNow.Year - dBirth.Year - 1;
            }
            else if (tNow.Month == dBirth.Month && tNow.Day < dBirth.Day)
            {
                sAge = tNow.Year - dBirth.Year - 1;
            }
            else
            {
                sAge = tNow.Year - dBirth.Year;
            }

            return sAge;
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// Opens Form14 for the selected grid row. This form is hidden while the modal dialog is
        /// open and is shown again after it closes.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)    // 文書作成
        {

            if (dataGridView1.SelectedRows.Count <= 0)
            {
                MessageBox.Show("患者を選択してください");
                return;
            }

            this.Visible = false;
            Application.DoEvents();

            Form14 f = new Form14();
            // The cell indexes follow the grid's column layout: 2 is ID, 3 is name, 4 is kana, 5
            // is birth date and 7 is sex. Birth and age are both derived from cell 5.
            f.pPatientID = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
            f.pPatientName = dataGridView1.SelectedRows[0].Cells[3].Value.ToString();
            f.pPatientKana = dataGridView1.SelectedRows[0].Cells[4].Value.ToString();
            f.pPatientBirth = GetWareki(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
            f.pPatientAge = GetAge(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
            f.pPatientSex = dataGridView1.SelectedRows[0].Cells[7].Value.ToString();
            f.pLoginUser = pLoginUser;
            f.pLoginUserID = pLoginUserID;
            f.pLoginUserName = pLoginUserName;
            f.pLoginUserRenkei = pLoginUserRenkei;
            f.ShowDialog();

            this.Visible = true;
            Application.DoEvents();
        }
        private void button9_Click(object sender, EventArgs e)    // 患者全員
        {
            InitDataView();
            InitButton(false);

            // Resets the view and buttons, then runs the four-filter search with every filter
            // empty. Each SetWhere helper receives an empty string.
            GetPatient("", "", "", "");
        }
        private void Form1_Resize(object sender, EventArgs e)
        {
        }
        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        private void 出力方式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each of these menu handlers opens its form as a modal dialog and returns when the
            // dialog closes.
            Form29 Form29 = new Form29();
            Form29.ShowDialog();
        }
       
        private void データ出力設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form8 Form8 = new Form8();
            Form8.ShowDialog();

        }
      
        private void 日レセマスタからの取り込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form9 Form9 = new Form9();
            // The title is set before ShowDialog so the dialog opens with it.
            Form9.Text = "ORCAマスタ取り込み";
            Form9.ShowDialog();
        }
        private void マスタCSVからの取り込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form10 Form10 = new Form10();
            Form10.ShowDialog();
        }

        private void 検査マスタ取り込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form13 Form13 = new Form13();
            Form13.ShowDialog();
        }

        private void button10_Click(object sender, EventArgs e)
        {

            // Starts DORLENIA.exe from the application folder only when that file exists there.
            // Otherwise the click does nothing.
            if(File.Exists(Path.Combine(Application.StartupPath, "DORLENIA.exe")))
            {
                Process p;
                p = System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "DORLENIA.exe"));
                // Blocks until the started program's UI is waiting for input.
                p.WaitForInputIdle();
            }

        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means a header cell was double-clicked, so nothing is opened.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Clears the two shared Program values before Form49 is shown. The selected patient ID
            // is also stored in Program.dr.
            Program.sSendSelHosp = "";
            Program.sSendSelKa = "";

            if (dataGridView1.SelectedRows.Count <= 0)
            {
                return;
            }

            string pid = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
            Program.dr.pPatientID = pid;

            //文書作成選択フォームの起動
            Form49 Form49 = new Form49();
            Form49.pPatientID = pid;
            Form49.ShowDialog();

            //フォームの受け取り処理
            if (Form49.iMode == 0)                        //新規に文書作成
            {
                this.Visible = false;
                Application.DoEvents();

                Form14 f = new Form14();
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    f.pPatientID = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
                    f.pPatientName = dataGridView1.SelectedRows[0].Cells[3].Value.ToString();
                    f.pPatientKana = dataGridView1.SelectedRows[0].Cells[4].Value.ToString();
                    f.pPatientBirth = GetWareki(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                    f.pPatientAge = GetAge(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                    f.pPatientSex = dataGridView1.SelectedRows[0].Cells[7].Value.ToString();

                    // A non-empty cell 1 sets bDouiFlg on Form14. The same check is repeated in
                    // the open-existing path.
                    if (dataGridView1.SelectedRows[0].Cells[1].Value.ToString() != "")
                    {
                        f.bDouiFlg = true;
                    }
                }
                else
                {
                    return;
                }
                // Printing date, titles, document type and the XML choice all come from the
                // selections made in Form49.
                f.PrintingDate = Form49.PrintingDate;
                f.pDocTitle = Form49.DocTitle;
                f.pDocSubTitle = Form49.DocSubTitle;
                f.pDocType = Form49.iDocType;
                f.pLoginUser = pLoginUser;
                f.pLoginUserID = pLoginUserID;
                f.pLoginUserName = pLoginUserName;
                f.pLoginUserRenkei = pLoginUserRenkei;
                f.bAddXML = Form49.bCreateXml;
                f.ShowDialog();

                this.Visible = true;
                Application.DoEvents();
            }
            else if (Form49.iMode == 1)                   //文書読込
            {
                //編集用画面起動処理
                Form12 Form12 = new Form12();
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    Form12.pPatientID = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
                    Form12.pPatientName = dataGridView1.SelectedRows[0].Cells[3].Value.ToString();
                    Form12.pPatientKana = dataGridView1.SelectedRows[0].Cells[4].Value.ToString();
                    Form12.pPatientBirth = GetWareki(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                    Form12.pPatientAge = GetAge(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                    Form12.pPatientSex = dataGridView1.SelectedRows[0].Cells[7].Value.ToString();
                }
                else
                {
                    return;
                }

                Form12.ShowDialog();
                // Form12.iSelID is above zero only when a document was chosen. Its ID, PTID and
                // type are then passed to Form14 so the saved document is opened for editing.
                if (Form12.iSelID > 0)
                {
                    this.Visible = false;
                    Application.DoEvents();

                    Form14 f = new Form14();
                    f.pPatientID = dataGridView1.SelectedRows[0].Cells[2].Value.ToString();
                    f.pPatientName = dataGridView1.SelectedRows[0].Cells[3].Value.ToString();
                    f.pPatientKana = dataGridView1.SelectedRows[0].Cells[4].Value.ToString();
                    f.pPatientBirth = GetWareki(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                    f.pPatientAge = GetAge(dataGridView1.SelectedRows[0].Cells[5].Value.ToString());
                    f.pPatientSex = dataGridView1.SelectedRows[0].Cells[7].Value.ToString();

                    f.iSelID = Form12.iSelID;
                    f.sDocPtID = Form12.sSelPTID;
                    f.pDocType = Form12.iDocType;
                    f.pLoginUser = pLoginUser;
                    f.pLoginUserID = pLoginUserID;
                    f.pLoginUserName = pLoginUserName;
                    f.pLoginUserRenkei = pLoginUserRenkei;
                    if (dataGridView1.SelectedRows[0].Cells[1].Value.ToString() != "")
                    {
                        f.bDouiFlg = true;
                    }
                    // The XML choice still comes from Form49, not from Form12.
                    f.bAddXML = Form49.bCreateXml;
                    f.ShowDialog();

                    this.Visible = true;
                    Application.DoEvents();
                }
            }
        }

    }
}
