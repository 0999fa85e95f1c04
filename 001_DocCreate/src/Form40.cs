/*
 * Edits the inspection-import formats stored in KF_HEAD and KF_SUB, and holds static helpers that
 * Form44 calls with its own table names and item list. On load, a fixed item table is built from
 * sItem and bound to the grid. Picking a format reads its header and item rows into that table.
 * Saving validates the grid, rewrites the header and all item rows in one transaction, and then
 * reloads the list. lstFormat and listBox1 are filled together, so a list index maps to a
 * FORMAT_ID. iFormatID is the format that save and delete act on, and it is 0 while the format is
 * unsaved. GetValue and ToDate use a saved item row to build a value from a split file line and to
 * parse date text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 検査取込フォーマット編集（KF_HEAD, KF_SUB）
    /// フォーマットは検査結果ファイル（CSV）の1行を検査結果（INSPECTION, INSPECTION_SUB）の項目に割り当てる。
    /// KF_SUB の1行が1項目：ITEM_NAME 取込先の列名、ITEM_TYPE 0:検査（INSPECTION）1:検査結果（INSPECTION_SUB）、
    /// 値は3つの部分をつないだもの。部分ごとに AIDXn＝CSVの列番号（1から）、AFREEn＝1 なら列の代わりに固定値 ALLOCn。
    /// KF_HEAD.ISHEADER＝1 はファイルの1行目が見出し（読み飛ばす）。RULE1, RULE2 は使わない（0）。
    /// </summary>
    public partial class Form40 : Form
    {
        /// <summary>
        /// Settings holder; in the shown code it only restores the window bounds on load and stores
        /// them on close.
        /// </summary>
        private SetDoc sd = new SetDoc();

        //取込先の項目（ITEM_TYPE, ITEM_NAME, 表示名）
        private static readonly string[,] sItem = {
            { "0", "PTID", "患者番号" },
            { "0", "KENSAYMD", "検査日" },
            { "0", "IRAI_NO", "依頼番号" },
            { "0", "SAISYUYMD", "採取日" },
            { "0", "TOSEKI", "透析" },
            { "0", "SYOKUJI", "食事" },
            { "0", "NINSIN", "妊娠" },
            { "0", "NYUGAI_KBN", "入外区分" },
            { "0", "COMMENT", "コメント" },
            { "1", "CODE", "検査項目コード" },
            { "1", "NAME", "検査項目名" },
            { "1", "KEKKA", "結果" },
            { "1", "UNIT", "単位" },
            { "1", "HL", "HL区分" },
            { "1", "SEIJOCHI", "基準値" },
            { "1", "SEIJOCHI1", "基準値下限" },
            { "1", "SEIJOCHI2", "基準値上限" } };

        //一覧のフォーマットID（listBox1 と同じ並び）、編集中のフォーマットID（0 は新規）
        private List<int> lstFormat = new List<int>();
        private int iFormatID = 0;
        /// <summary>
        /// Built once from sItem and bound to dataGridView1; selecting, New and Save only overwrite
        /// its AIDX/ALLOC cells, so its rows stay the sItem entries.
        /// </summary>
        private DataTable dtItem;

        /// <summary>
        /// Copied once when the form is constructed.
        /// </summary>
        private string _connectionString = Program.sConnectionString;

        public Form40()
        {
            InitializeComponent();
        }

        private void Form40_Load(object sender, EventArgs e)
        {
            //前回の位置と大きさ
            sd.ReLoad();
            this.Size = new System.Drawing.Size(sd.appSettings.frm40_width, sd.appSettings.frm40_height);
            // When both saved values are 0 or below, as on first use, the form keeps its
            // CenterParent start position.
            if (sd.appSettings.frm40_top > 0 || sd.appSettings.frm40_left > 0)
            {
                this.Location = new System.Drawing.Point(sd.appSettings.frm40_left, sd.appSettings.frm40_top);
            }

            // The table must be bound as DataSource before SetGridHeader, which looks the grid
            // columns up by name.
            dtItem = NewItemTable(sItem);
            dataGridView1.DataSource = dtItem;
            SetGridHeader(dataGridView1);
            // Only the list is filled here; the part cells stay empty until a format is picked or
            // New is pressed.
            ShowFormat();
        }

        private void Form40_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds of a minimized or maximized window are not stored, so the last normal size
            // and position are kept for the next open.
            if (this.WindowState != FormWindowState.Normal)
            {
                return;
            }
            sd.ReLoad();
            sd.appSettings.frm40_top = this.Top;
            sd.appSettings.frm40_left = this.Left;
            sd.appSettings.frm40_width = this.Width;
            sd.appSettings.frm40_height = this.Height;
            sd.Save();
        }

        /// <summary>
        /// フォーマット一覧
        /// </summary>
        private void ShowFormat()
        {
            ShowFormat(listBox1, lstFormat, "KF_HEAD", "検査取込", _connectionString);
        }

        /// <summary>
        /// フォーマットの選択：見出しと項目を表示する
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
            {
                return;
            }
            // Valid because lstFormat was filled in the same order as listBox1.Items.
            iFormatID = lstFormat[listBox1.SelectedIndex];
            ShowFormat(iFormatID, textBox1, checkBox1, dtItem, "KF_HEAD", "KF_SUB", "検査取込", _connectionString);
        }

        /// <summary>
        /// 新規
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // With iFormatID back at 0, the next save allocates a new FORMAT_ID instead of
            // overwriting the format that was shown; ClearSelected gives SelectedIndex -1, which
            // the selection handler ignores.
            iFormatID = 0;
            listBox1.ClearSelected();
            textBox1.Text = "";
            checkBox1.Checked = false;
            ShowItem(dtItem, null);
        }

        /// <summary>
        /// 保存（KF_HEAD を更新し、KF_SUB を入れ直す）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (SaveFormat(ref iFormatID, textBox1, checkBox1, dataGridView1, dtItem, "KF_HEAD", "KF_SUB", "検査取込", _connectionString))
            {
                ShowFormat();
                // Setting SelectedIndex raises SelectedIndexChanged, so the saved format is read
                // back from the database into the grid; if the ID is not found, IndexOf gives -1
                // and nothing is selected.
                listBox1.SelectedIndex = lstFormat.IndexOf(iFormatID);
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (DeleteFormat(iFormatID, textBox1.Text, "KF_HEAD", "KF_SUB", "検査取込", _connectionString))
            {
                // Reuses the New handler to blank the fields and set iFormatID to 0 before the
                // list is reloaded without the deleted entry.
                button1_Click(sender, e);
                ShowFormat();
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region フォーマット（KF/AF 共通。Form44, Form21, Form45 も使う）

        /// <summary>
        /// 一覧の読込：sSql の1列目（ID）を lst に、2列目（名前）を items に同じ並びで足す（Form28 も使う）
        /// </summary>
        internal static void LoadList(string sSql, List<int> lst, IList items, string sConnect)
        {
            using (FbConnection conn = new FbConnection(sConnect))
            {
                conn.Open();
                FbDataAdapter da = new FbDataAdapter(sSql, conn);
                DataTable dt = new DataTable();
                da.Fill(dt);
                // Each row adds one entry to both lists in query order, so items[i] names the ID
                // in lst[i]; a NULL name becomes an empty string.
                foreach (DataRow row in dt.Rows)
                {
                    lst.Add(Convert.ToInt32(row[0]));
                    items.Add(Convert.ToString(row[1]));
                }
            }
        }

        /// <summary>
        /// フォーマット一覧（sHead）を listBox に表示する。sName はログの名前（検査取込、頭書き取込）
        /// </summary>
        internal static void ShowFormat(ListBox listBox, List<int> lstFormat, string sHead, string sName, string sConnect)
        {
            // Both lists are cleared first so their indexes stay aligned; a read error is logged
            // and shown here rather than thrown.
            listBox.Items.Clear();
            lstFormat.Clear();
            try
            {
                LoadList("SELECT FORMAT_ID, TITLE FROM " + sHead + " ORDER BY FORMAT_ID", lstFormat, listBox.Items, sConnect);
            }
            catch (Exception ex)
            {
                ErrorLog.Write(sName + "フォーマット取得エラー", ex);
                MessageBox.Show("フォーマットを読み込めませんでした\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// フォーマット id の見出し（名前、1行目は見出し）と項目を表示する
        /// </summary>
        internal static void ShowFormat(int id, TextBox txtTitle, CheckBox chkHeader, DataTable dtItem, string sHead, string sSub, string sName, string sConnect)
        {
            try
            {
                using (FbConnection conn = new FbConnection(sConnect))
                {
                    conn.Open();
                    FbDataAdapter da = new FbDataAdapter("SELECT TITLE, ISHEADER FROM " + sHead + " WHERE FORMAT_ID = @FORMAT_ID", conn);
                    da.SelectCommand.Parameters.AddWithValue("@FORMAT_ID", id);
                    DataTable dtHead = new DataTable();
                    da.Fill(dtHead);
                    // With no header row, the title and check box keep what they showed before,
                    // while the grid is still refilled from the (then empty) item rows.
                    if (dtHead.Rows.Count > 0)
                    {
                        txtTitle.Text = Convert.ToString(dtHead.Rows[0]["TITLE"]);
                        // ISHEADER is compared as text, so only a value that converts to "1" ticks
                        // the box.
                        chkHeader.Checked = Convert.ToString(dtHead.Rows[0]["ISHEADER"]) == "1";
                    }
                    // LoadSub reuses the connection opened above.
                    ShowItem(dtItem, LoadSub(conn, sSub, id));
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write(sName + "フォーマット取得エラー", ex);
                MessageBox.Show("フォーマットを読み込めませんでした\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 保存ボタン：入力を確かめて保存し、保存した FORMAT_ID を id に入れる。保存したら true
        /// </summary>
        internal static bool SaveFormat(ref int id, TextBox txtTitle, CheckBox chkHeader, DataGridView dgv, DataTable dtItem, string sHead, string sSub, string sName, string sConnect)
        {
            if (txtTitle.Text.Trim() == "")
            {
                MessageBox.Show("フォーマット名を入力してください");
                return false;
            }
            // Commits the cell being typed in, so its value is in dtItem before CheckItem and the
            // save read it.
            dgv.EndEdit();
            // CheckItem must pass first, because the save converts every non-empty column number
            // with Convert.ToInt32.
            string sErr = CheckItem(dtItem);
            if (sErr != "")
            {
                MessageBox.Show(sErr);
                return false;
            }
            try
            {
                // id is assigned only when the save returns, so after an exception a new format's
                // id is still 0 and a retry allocates a new one.
                id = SaveFormat(sHead, sSub, id, txtTitle.Text.Trim(), chkHeader.Checked, dtItem, sConnect);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Write(sName + "フォーマット保存エラー", ex);
                MessageBox.Show("フォーマットを保存できませんでした\r\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 削除ボタン：確かめてフォーマット id（名前 sTitle）を消す。消したら true
        /// </summary>
        internal static bool DeleteFormat(int id, string sTitle, string sHead, string sSub, string sName, string sConnect)
        {
            // 0 means nothing has been saved yet, so no prompt is shown and nothing is deleted.
            if (id == 0)
            {
                return false;
            }
            if (MessageBox.Show("「" + sTitle + "」を削除しますか？", "削除", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }
            try
            {
                DeleteHead(sHead, sSub, "FORMAT_ID", id, sConnect);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Write(sName + "フォーマット削除エラー", ex);
                MessageBox.Show("フォーマットを削除できませんでした\r\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 見出し（sHead）と項目（sSub）のキー sKey が id の行を消す（Form28 も使う）
        /// </summary>
        internal static void DeleteHead(string sHead, string sSub, string sKey, int id, string sConnect)
        {
            using (FbConnection conn = new FbConnection(sConnect))
            {
                conn.Open();
                // Item rows are deleted first, then the header; the same command and parameter are
                // reused and only CommandText changes.
                FbCommand cmd = new FbCommand("DELETE FROM " + sSub + " WHERE " + sKey + " = @" + sKey, conn);
                cmd.Parameters.AddWithValue("@" + sKey, id);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM " + sHead + " WHERE " + sKey + " = @" + sKey;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 取込に使うフォーマット id の項目（sSub）を読む。bHeader：1行目は見出し
        /// </summary>
        internal static DataTable LoadFormat(string sHead, string sSub, int id, out bool bHeader, string sConnect)
        {
            using (FbConnection conn = new FbConnection(sConnect))
            {
                conn.Open();
                FbCommand cmd = new FbCommand("SELECT ISHEADER FROM " + sHead + " WHERE FORMAT_ID = @FORMAT_ID", conn);
                cmd.Parameters.AddWithValue("@FORMAT_ID", id);
                // ExecuteScalar gives null when no header row exists, and Convert.ToString turns
                // that into "", so bHeader is false and the returned item table is empty.
                bHeader = Convert.ToString(cmd.ExecuteScalar()) == "1";
                return LoadSub(conn, sSub, id);
            }
        }

        /// <summary>
        /// 項目の編集用テーブル（1行1項目）
        /// </summary>
        internal static DataTable NewItemTable(string[,] item)
        {
            // Columns added without a type are string columns; the AIDX and ALLOC cells start as
            // DBNull because each row is given only its first three values.
            DataTable dt = new DataTable();
            dt.Columns.Add("ITEM_TYPE");
            dt.Columns.Add("ITEM_NAME");
            dt.Columns.Add("LABEL");
            for (int n = 1; n <= 3; n++)
            {
                dt.Columns.Add("AIDX" + n);
                dt.Columns.Add("ALLOC" + n);
            }
            for (int i = 0; i < item.GetLength(0); i++)
            {
                dt.Rows.Add(item[i, 0], item[i, 1], item[i, 2]);
            }
            return dt;
        }

        internal static void SetGridHeader(DataGridView dgv)
        {
            // Type and name are hidden but stay in each row for ShowItem and SaveFormat; LABEL is
            // read-only, so only the six part cells can be edited.
            dgv.Columns["ITEM_TYPE"].Visible = false;
            dgv.Columns["ITEM_NAME"].Visible = false;
            dgv.Columns["LABEL"].HeaderText = "項目";
            dgv.Columns["LABEL"].ReadOnly = true;
            dgv.Columns["LABEL"].Width = 100;
            for (int n = 1; n <= 3; n++)
            {
                dgv.Columns["AIDX" + n].HeaderText = "列" + n;
                dgv.Columns["AIDX" + n].Width = 40;
                dgv.Columns["ALLOC" + n].HeaderText = "固定値" + n;
                dgv.Columns["ALLOC" + n].Width = 60;
            }
        }

        /// <summary>
        /// フォーマットの項目（SUB）を読む
        /// </summary>
        internal static DataTable LoadSub(FbConnection conn, string sSub, int id)
        {
            // Rows come back in saved ITEM_NUM order; SELECT * also brings the AFREE columns that
            // ShowItem and GetValue read.
            FbDataAdapter da = new FbDataAdapter("SELECT * FROM " + sSub + " WHERE FORMAT_ID = @FORMAT_ID ORDER BY ITEM_NUM", conn);
            da.SelectCommand.Parameters.AddWithValue("@FORMAT_ID", id);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// 読んだ項目（SUB）を編集用テーブルに移す（null は空にする）
        /// </summary>
        internal static void ShowItem(DataTable dtItem, DataTable dtSub)
        {
            // Every row is blanked first, so items missing from dtSub show empty; when dtSub is
            // null, as for New, all items do.
            foreach (DataRow row in dtItem.Rows)
            {
                for (int n = 1; n <= 3; n++)
                {
                    row["AIDX" + n] = "";
                    row["ALLOC" + n] = "";
                }
                if (dtSub == null)
                {
                    continue;
                }
                foreach (DataRow sub in dtSub.Rows)
                {
                    // Matching uses ITEM_NAME only; stored rows whose name is not in the item list
                    // are not shown.
                    if (Convert.ToString(sub["ITEM_NAME"]) != Convert.ToString(row["ITEM_NAME"]))
                    {
                        continue;
                    }
                    for (int n = 1; n <= 3; n++)
                    {
                        row["ALLOC" + n] = Convert.ToString(sub["ALLOC" + n]);
                        // For a fixed-value part, only the fixed value is shown and the column
                        // stays blank. SaveFormat sets AFREE back to 1 from exactly that state, so
                        // load and save keep the part unchanged. For example, stored AIDX2 NULL,
                        // ALLOC2 "-" and AFREE2 1 show an empty 列2 and "-" in 固定値2.
                        if (Convert.ToString(sub["AFREE" + n]) != "1")
                        {
                            row["AIDX" + n] = Convert.ToString(sub["AIDX" + n]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 列番号の確認（空または1以上の数字）
        /// </summary>
        internal static string CheckItem(DataTable dtItem)
        {
            foreach (DataRow row in dtItem.Rows)
            {
                for (int n = 1; n <= 3; n++)
                {
                    // An empty or DBNull cell passes, and " 3 " passes after Trim. "0", "-1" and
                    // "3a" fail. Only the first failing cell is reported, named by its LABEL and
                    // part number.
                    string s = Convert.ToString(row["AIDX" + n]).Trim();
                    int idx;
                    if (s != "" && (!int.TryParse(s, out idx) || idx < 1))
                    {
                        return row["LABEL"] + "の列" + n + "は1以上の数字で入力してください";
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// フォーマットの保存。id が 0 なら新しい FORMAT_ID を振る。保存した FORMAT_ID を返す
        /// </summary>
        internal static int SaveFormat(string sHead, string sSub, int id, string sTitle, bool bHeader, DataTable dtItem, string sConnect)
        {
            using (FbConnection conn = new FbConnection(sConnect))
            {
                conn.Open();
                FbTransaction tran = conn.BeginTransaction();
                try
                {
                    FbCommand cmd;
                    // Example: with FORMAT_IDs 1, 2 and 5 the new ID is 6; on an empty table
                    // COALESCE gives 0, so the first ID is 1.
                    if (id == 0)
                    {
                        cmd = new FbCommand("SELECT COALESCE(MAX(FORMAT_ID), 0) + 1 FROM " + sHead, conn, tran);
                        id = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    // Firebird's UPDATE OR INSERT ... MATCHING updates the row with this FORMAT_ID
                    // if it exists and inserts it otherwise, so one statement serves both new and
                    // existing formats.
                    cmd = new FbCommand("UPDATE OR INSERT INTO " + sHead + " (FORMAT_ID, TITLE, ISHEADER) VALUES (@FORMAT_ID, @TITLE, @ISHEADER) MATCHING (FORMAT_ID)", conn, tran);
                    cmd.Parameters.AddWithValue("@FORMAT_ID", id);
                    cmd.Parameters.AddWithValue("@TITLE", sTitle);
                    cmd.Parameters.AddWithValue("@ISHEADER", bHeader ? 1 : 0);
                    cmd.ExecuteNonQuery();

                    // All old item rows are removed and the grid rows are written again, so an
                    // item cleared in the grid disappears from the table.
                    cmd = new FbCommand("DELETE FROM " + sSub + " WHERE FORMAT_ID = @FORMAT_ID", conn, tran);
                    cmd.Parameters.AddWithValue("@FORMAT_ID", id);
                    cmd.ExecuteNonQuery();

                    int iNum = 0;
                    foreach (DataRow row in dtItem.Rows)
                    {
                        // A row is saved when any part has a column number or a fixed value; ALLOC
                        // is not trimmed, so a value of only spaces still counts.
                        bool bSet = false;
                        for (int n = 1; n <= 3; n++)
                        {
                            if (Convert.ToString(row["AIDX" + n]).Trim() != "" || Convert.ToString(row["ALLOC" + n]) != "")
                            {
                                bSet = true;
                            }
                        }
                        if (!bSet)
                        {
                            continue;
                        }
                        // ITEM_NUM counts only saved rows from 1; for example, if only the first
                        // and third grid rows are set, they get ITEM_NUM 1 and 2.
                        iNum++;
                        cmd = new FbCommand("INSERT INTO " + sSub + " (FORMAT_ID, ITEM_NUM, ITEM_TYPE, ITEM_NAME, ALLOC1, AIDX1, AFREE1, ALLOC2, AIDX2, AFREE2, ALLOC3, AIDX3, AFREE3, RULE1, RULE2)"
                            + " VALUES (@FORMAT_ID, @ITEM_NUM, @ITEM_TYPE, @ITEM_NAME, @ALLOC1, @AIDX1, @AFREE1, @ALLOC2, @AIDX2, @AFREE2, @ALLOC3, @AIDX3, @AFREE3, 0, 0)", conn, tran);
                        cmd.Parameters.AddWithValue("@FORMAT_ID", id);
                        cmd.Parameters.AddWithValue("@ITEM_NUM", iNum);
                        cmd.Parameters.AddWithValue("@ITEM_TYPE", Convert.ToInt32(row["ITEM_TYPE"]));
                        cmd.Parameters.AddWithValue("@ITEM_NAME", Convert.ToString(row["ITEM_NAME"]));
                        for (int n = 1; n <= 3; n++)
                        {
                            string sIdx = Convert.ToString(row["AIDX" + n]).Trim();
                            string sAlloc = Convert.ToString(row["ALLOC" + n]);
                            // ALLOC is stored for every part, even when a column is given; with
                            // AFREE 0, GetValue takes the column and does not use it.
                            cmd.Parameters.AddWithValue("@ALLOC" + n, sAlloc);
                            // An empty column number is stored as NULL; Convert.ToInt32 relies on
                            // CheckItem having accepted the text.
                            cmd.Parameters.AddWithValue("@AIDX" + n, (sIdx == "") ? (object)DBNull.Value : Convert.ToInt32(sIdx));
                            //列の指定がなく固定値があれば固定値を使う
                            cmd.Parameters.AddWithValue("@AFREE" + n, (sIdx == "" && sAlloc != "") ? 1 : 0);
                        }
                        cmd.ExecuteNonQuery();
                    }
                    // Commits only after the header, the delete and every insert succeed; on any
                    // exception all of it is rolled back and the exception is rethrown to the
                    // caller.
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            return id;
        }

        /// <summary>
        /// フォーマットの1項目（SUB の1行）を CSV の1行に当てはめた値
        /// </summary>
        internal static string GetValue(DataRow sub, string[] fields)
        {
            // Example: AIDX1 2, AFREE2 1 with ALLOC2 "-", and AIDX3 3 applied to fields {"a", " 12
            // ", "34"} give "12-34". A column number beyond fields.Length, or a NULL column with
            // AFREE not 1, adds nothing, so a row with no usable part yields "".
            string s = "";
            for (int n = 1; n <= 3; n++)
            {
                if (Convert.ToString(sub["AFREE" + n]) == "1")
                {
                    s += Convert.ToString(sub["ALLOC" + n]);
                }
                else if (sub["AIDX" + n] != DBNull.Value)
                {
                    int idx = Convert.ToInt32(sub["AIDX" + n]);
                    if (idx >= 1 && idx <= fields.Length)
                    {
                        s += fields[idx - 1].Trim();
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// 日付の文字列（yyyyMMdd, yyyy/M/d, yyyy-M-d, yyyy.M.d、時刻付きも可）を日付に。読めなければ DBNull
        /// </summary>
        internal static object ToDate(string s)
        {
            // M, d, H, m and s accept one or two digits, while the compact forms need exact
            // lengths: 8 digits for the date, 12 with HHmm, 14 with HHmmss.
            string[] fmt = { "yyyyMMdd", "yyyy/M/d", "yyyy-M-d", "yyyy.M.d", "yyyyMMddHHmm", "yyyyMMddHHmmss", "yyyy/M/d H:m", "yyyy/M/d H:m:s", "yyyy-M-d H:m:s" };
            DateTime dt;
            // InvariantCulture makes "/" match a literal slash whatever the machine's date
            // separator is; DateTimeStyles.None allows no surrounding spaces, which the Trim
            // removes first.
            if (DateTime.TryParseExact(s.Trim(), fmt, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return dt;
            }
            // The result is typed object so it can be either a DateTime or DBNull.Value.
            return DBNull.Value;
        }

        #endregion

        /// <summary>
        /// The grid disallows adding and deleting rows, so its rows stay the ones NewItemTable
        /// made; the list and grid are anchored to grow with the form, and all event handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // listBox1
            //
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox1.Location = new System.Drawing.Point(10, 10);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 496);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(140, 13);
            this.label1.Name = "label1";
            this.label1.Text = "フォーマット名";
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(220, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(200, 19);
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(220, 33);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "1行目は見出し（読み飛ばす）";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(140, 55);
            this.label2.Name = "label2";
            this.label2.Text = "列：ファイルの列番号（1から）　固定値：列の指定がない時の値\r\n列1～3の値をつないで1項目にする";
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(140, 85);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(435, 421);
            //
            // button1
            //
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(10, 515);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 30);
            this.button1.Text = "新規";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // button2
            //
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(315, 515);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 30);
            this.button2.Text = "保存";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.Location = new System.Drawing.Point(405, 515);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 30);
            this.button3.Text = "削除";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // button4
            //
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button4.Location = new System.Drawing.Point(495, 515);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 30);
            this.button4.Text = "閉じる";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            //
            // Form40
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 555);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Name = "Form40";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "検査取込フォーマット編集";
            this.Load += new System.EventHandler(this.Form40_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form40_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
