/*
 * Imports patient header rows from delimited Shift_JIS text files in a chosen folder into the
 * PATIENT and PATIENT_SUB tables, keyed by PTID. The import button checks the inputs, saves the
 * chosen folders, handling mode and format to settings, then loads the format rows once and passes
 * every .csv/.txt file to ImportFile. ImportFile turns each line into an item-name-to-value
 * dictionary and, inside one transaction per file, calls SavePatient for each table. SavePatient
 * writes only the whitelisted columns that the format defines, converting values through ToValue.
 * A file that imports without error is then handed to Form21.AfterFile with the chosen handling
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.VisualBasic.FileIO;

namespace DocCreate
{
    /// <summary>
    /// 頭書き取込（取込元フォルダの頭書きファイル *.csv, *.txt（Shift_JIS）を頭書き取込フォーマットで PATIENT, PATIENT_SUB へ）
    /// 1行が患者1人。登録済みの患者はフォーマットにある項目だけ更新する。
    /// 取り込んだファイルは上書きファイルの設定（削除・待避・そのまま）で片付ける。
    /// </summary>
    public partial class Form45 : Form
    {
        /// <summary>
        /// Settings holder; it is reloaded before reading and again before saving, so values saved
        /// here go on top of the current stored settings.
        /// </summary>
        private SetDoc sd = new SetDoc();

        //フォーマット一覧（comboBox1 と同じ並び）
        private List<int> lstFormat = new List<int>();

        //取り込める項目（Form44 の項目）
        private static readonly string[] sPatient = { "NAME", "NAME_KANA", "BIRTH", "SEX" };
        /// <summary>
        /// Together with the array above, these are the only column names that can reach the SQL
        /// text; a format item with any other name is read but never written.
        /// </summary>
        private static readonly string[] sPatientSub = { "HOME_POST", "HOME_ADRS1", "HOME_ADRS2", "HOME_TEL1" };

        private string _connectionString = Program.sConnectionString;

        public Form45()
        {
            InitializeComponent();
        }

        private void Form45_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            textBox1.Text = sd.appSettings.AtamaFolder;
            textBox2.Text = sd.appSettings.AtamaTaihiFolder;
            comboBox3.SelectedIndex = (sd.appSettings.AtamaTaihi >= 0 && sd.appSettings.AtamaTaihi <= 3) ? sd.appSettings.AtamaTaihi : 0;
            try
            {
                // lstFormat receives FORMAT_ID values in the same order as the combo items, so a
                // combo index maps straight to an ID; the remembered AtamaKind is then selected
                // with IndexOf, which yields -1 (no selection) when that ID is not in the list.
                Form40.LoadList("SELECT FORMAT_ID, TITLE FROM AF_HEAD ORDER BY FORMAT_ID", lstFormat, comboBox1.Items, _connectionString);
            }
            catch (Exception ex)
            {
                ErrorLog.Write("頭書き取込フォーマット取得エラー", ex);
            }
            //前回選んだフォーマット
            comboBox1.SelectedIndex = lstFormat.IndexOf(sd.appSettings.AtamaKind);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Form21.SelectFolder(textBox1);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Form21.SelectFolder(textBox2);
        }

        /// <summary>
        /// 取込
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex < 0)
            {
                MessageBox.Show("取込フォーマットを選択してください");
                return;
            }
            if (!Directory.Exists(textBox1.Text))
            {
                MessageBox.Show("取込元フォルダがありません");
                return;
            }
            // Indexes 1 (move) and 2 (copy) need a destination folder; 0 (delete) and 3 (leave as
            // is) do not.
            if ((comboBox3.SelectedIndex == 1 || comboBox3.SelectedIndex == 2) && textBox2.Text.Trim() == "")
            {
                MessageBox.Show("待避フォルダを指定してください");
                return;
            }

            sd.ReLoad();
            sd.appSettings.AtamaFolder = textBox1.Text;
            sd.appSettings.AtamaTaihiFolder = textBox2.Text.Trim();
            sd.appSettings.AtamaTaihi = comboBox3.SelectedIndex;
            sd.appSettings.AtamaKind = lstFormat[comboBox1.SelectedIndex];
            sd.Save();

            listBox1.Items.Clear();
            this.Cursor = Cursors.WaitCursor;
            int iOK = 0;
            int iNG = 0;
            try
            {
                bool bHeader;
                // The format is loaded once and reused for every file; bHeader tells ImportFile
                // whether to drop each file's first line.
                DataTable dtSub = Form40.LoadFormat("AF_HEAD", "AF_SUB", sd.appSettings.AtamaKind, out bHeader, _connectionString);

                List<string> lstFile = Form21.GetFiles(textBox1.Text, ".csv", ".txt");

                foreach (string sFile in lstFile)
                {
                    TraceLog.HeaderWrite("頭書き取込 開始 " + sFile, sd.appSettings.OutputHeaderTraceLog);
                    try
                    {
                        int n = ImportFile(sFile, dtSub, bHeader);
                        // Reached only when ImportFile returned, so a file whose import threw is
                        // never passed to AfterFile and stays where it was.
                        Form21.AfterFile(sFile, true, 0, sd.appSettings.AtamaTaihi, sd.appSettings.AtamaTaihiFolder);
                        listBox1.Items.Add(Path.GetFileName(sFile) + "：" + n + "人");
                        TraceLog.HeaderWrite("頭書き取込 終了 " + sFile + " " + n + "人", sd.appSettings.OutputHeaderTraceLog);
                        iOK++;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Write("頭書き取込エラー " + sFile, ex);
                        TraceLog.HeaderWrite("頭書き取込 エラー " + sFile, ex, sd.appSettings.OutputHeaderTraceLog);
                        listBox1.Items.Add(Path.GetFileName(sFile) + "：取り込めませんでした（" + ex.Message + "）");
                        iNG++;
                    }
                }
                label5.Text = iOK + "ファイルを取り込みました" + ((iNG > 0) ? "　" + iNG + "ファイルは取り込めませんでした" : "");
            }
            catch (Exception ex)
            {
                // Catches failures before or outside the per-file loop, such as loading the format
                // or listing files; label5 is then not updated.
                ErrorLog.Write("頭書き取込エラー", ex);
                MessageBox.Show("頭書きを取り込めませんでした\r\n" + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 1ファイルの取込（1トランザクション）。登録・更新した患者数を返す
        /// </summary>
        private int ImportFile(string sFile, DataTable dtSub, bool bHeader)
        {
            // Counts only lines that had a PTID and were written; skipped lines are not counted.
            int n = 0;
            using (FbConnection conn = new FbConnection(_connectionString))
            using (TextFieldParser tfp = new TextFieldParser(sFile, Encoding.GetEncoding("Shift_JIS")))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(",");
                conn.Open();
                // All lines of one file share this transaction, so a failure on any line undoes
                // every earlier line of the same file.
                FbTransaction tran = conn.BeginTransaction();
                try
                {
                    int iLine = 0;
                    while (!tfp.EndOfData)
                    {
                        string[] fields = tfp.ReadFields();
                        iLine++;
                        // iLine counts every record read, header included, so the line numbers in
                        // trace messages match the file.
                        if ((bHeader && iLine == 1) || fields == null)
                        {
                            continue;
                        }
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        foreach (DataRow sub in dtSub.Rows)
                        {
                            // If two format rows share an ITEM_NAME, the later row's value
                            // overwrites the earlier one.
                            dic[Convert.ToString(sub["ITEM_NAME"])] = Form40.GetValue(sub, fields);
                        }
                        // A line whose format has no PTID item, or whose PTID value is empty, is
                        // logged and skipped rather than failing the file.
                        string sPtID = dic.ContainsKey("PTID") ? dic["PTID"] : "";
                        if (sPtID == "")
                        {
                            TraceLog.HeaderWrite("頭書き取込 " + Path.GetFileName(sFile) + " " + iLine + "行目：患者番号がないため読み飛ばし", sd.appSettings.OutputHeaderTraceLog);
                            continue;
                        }
                        // PATIENT is written before PATIENT_SUB for each line, both on the same
                        // connection and transaction.
                        SavePatient(conn, tran, "PATIENT", sPatient, dic, sPtID);
                        SavePatient(conn, tran, "PATIENT_SUB", sPatientSub, dic, sPtID);
                        n++;
                    }
                    tran.Commit();
                }
                catch
                {
                    // Rolls back and rethrows so the caller records the file as failed; the
                    // partial count is discarded.
                    tran.Rollback();
                    throw;
                }
            }
            return n;
        }

        /// <summary>
        /// 患者の1テーブル分：登録済みならフォーマットにある列だけ更新、なければ登録
        /// </summary>
        private void SavePatient(FbConnection conn, FbTransaction tran, string sTable, string[] sCols, Dictionary<string, string> dic, string sPtID)
        {
            // Keeps the whitelist order and drops columns the format does not define; a defined
            // column with an empty value is still written.
            List<string> lstCol = new List<string>();
            foreach (string col in sCols)
            {
                if (dic.ContainsKey(col))
                {
                    lstCol.Add(col);
                }
            }
            // The table name comes only from the two fixed strings passed by ImportFile; PTID is
            // bound as a parameter.
            FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM " + sTable + " WHERE PTID = @PTID", conn, tran);
            cmd.Parameters.AddWithValue("@PTID", sPtID);
            bool bExist = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            // With no columns to write, an existing row is left untouched and no PATIENT_SUB row
            // is created; a missing PATIENT row is still inserted with just PTID and the
            // timestamps.
            if (lstCol.Count == 0 && (bExist || sTable != "PATIENT"))
            {
                return;
            }

            string sql;
            if (bExist)
            {
                sql = "UPDATE " + sTable + " SET ";
                foreach (string col in lstCol)
                {
                    sql += col + " = @" + col + ", ";
                }
                // For PATIENT the trailing ", " is followed by the UPDATED stamp; otherwise it is
                // trimmed, e.g. "UPDATE PATIENT_SUB SET HOME_POST = @HOME_POST WHERE PTID =
                // @PTID". The check above guarantees at least one column here for PATIENT_SUB.
                sql = (sTable == "PATIENT") ? sql + "UPDATED = CURRENT_TIMESTAMP" : sql.TrimEnd(',', ' ');
                sql += " WHERE PTID = @PTID";
            }
            else
            {
                // For example, a new PATIENT with NAME and SEX gives "INSERT INTO PATIENT (PTID,
                // NAME, SEX, CREATED, UPDATED) VALUES (@PTID, @NAME, @SEX, CURRENT_TIMESTAMP,
                // CURRENT_TIMESTAMP)".
                string sCol = "PTID";
                string sVal = "@PTID";
                foreach (string col in lstCol)
                {
                    sCol += ", " + col;
                    sVal += ", @" + col;
                }
                if (sTable == "PATIENT")
                {
                    sCol += ", CREATED, UPDATED";
                    sVal += ", CURRENT_TIMESTAMP, CURRENT_TIMESTAMP";
                }
                sql = "INSERT INTO " + sTable + " (" + sCol + ") VALUES (" + sVal + ")";
            }
            cmd = new FbCommand(sql, conn, tran);
            cmd.Parameters.AddWithValue("@PTID", sPtID);
            foreach (string col in lstCol)
            {
                // Parameter names match the placeholders built above one-to-one, because both come
                // from lstCol.
                cmd.Parameters.AddWithValue("@" + col, ToValue(col, dic[col]));
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 列に入れる値（生年月日は日付、性別は 1:男 2:女、住所は UTF-8 のバイト列）
        /// </summary>
        private static object ToValue(string col, string s)
        {
            // SEX accepts "1", "男" or M in either case as 1 and "2", "女" or F in either case as 2;
            // anything else, including an empty value, is stored as NULL.
            switch (col)
            {
                case "BIRTH":
                    return Form40.ToDate(s);
                case "SEX":
                    if (s == "1" || s == "男" || s.ToUpper() == "M") return 1;
                    if (s == "2" || s == "女" || s.ToUpper() == "F") return 2;
                    return DBNull.Value;
                case "HOME_ADRS1":
                case "HOME_ADRS2":
                    // The address columns receive bytes rather than text, so they are encoded here
                    // as UTF-8.
                    return Encoding.UTF8.GetBytes(s);
                default:
                    return s;
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The order of comboBox3's four items must stay delete, move, copy, leave, because their
        /// indexes are stored as AtamaTaihi and tested in the import button's checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Text = "取込フォーマット";
            //
            // comboBox1
            //
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(130, 15);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(250, 20);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 48);
            this.label2.Name = "label2";
            this.label2.Text = "取込元フォルダ";
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(130, 45);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(330, 19);
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(470, 43);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 78);
            this.label4.Name = "label4";
            this.label4.Text = "取込後のファイル";
            //
            // comboBox3
            //
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Items.AddRange(new object[] {
            "削除する",
            "待避フォルダに移動する",
            "待避フォルダにコピーして残す",
            "そのまま残す"});
            this.comboBox3.Location = new System.Drawing.Point(130, 75);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(250, 20);
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 108);
            this.label6.Name = "label6";
            this.label6.Text = "待避フォルダ";
            //
            // textBox2
            //
            this.textBox2.Location = new System.Drawing.Point(130, 105);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(330, 19);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(470, 103);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.Text = "参照";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(340, 140);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(90, 30);
            this.button3.Text = "取込";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // button4
            //
            this.button4.Location = new System.Drawing.Point(440, 140);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(90, 30);
            this.button4.Text = "閉じる";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            //
            // listBox1
            //
            this.listBox1.Location = new System.Drawing.Point(15, 180);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(515, 160);
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(15, 348);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(515, 20);
            //
            // Form45
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 375);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form45";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "頭書き取込";
            this.Load += new System.EventHandler(this.Form45_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label5;
    }
}
