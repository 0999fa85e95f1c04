/*
 * Imports inspection result files from a source folder into INSPECTION and INSPECTION_SUB, using a
 * column layout read from KF_HEAD and KF_SUB through Form40. The import button saves the chosen
 * folders and options to settings, then passes each .csv and .txt file, in name order, to
 * ImportFile. ImportFile writes one file inside one Firebird transaction, so a failing file is
 * rolled back and logged while the remaining files still run. Rows with the same patient ID, test
 * date and request number form one inspection, and an inspection already in the database is
 * deleted and written again. AfterFile then deletes, keeps, moves or copies each imported file,
 * depending on whether it replaced existing data.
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
    /// 検査取込（取込元フォルダの検査結果ファイル *.csv, *.txt（Shift_JIS）を検査取込フォーマットで INSPECTION, INSPECTION_SUB へ）
    /// 1行が検査結果1件。患者番号・検査日・依頼番号が同じ行は1つの検査にまとめる。
    /// 登録済みの検査（患者番号・検査日・依頼番号が同じ）は入れ替え、そのファイルを「上書きファイル」とする。
    /// </summary>
    public partial class Form21 : Form
    {
        /// <summary>
        /// Settings object. ReLoad is called both when the form opens and again just before the
        /// options are written, so Save starts from freshly read values.
        /// </summary>
        private SetDoc sd = new SetDoc();

        //フォーマット一覧（comboBox1 と同じ並び）
        private List<int> lstFormat = new List<int>();

        private string _connectionString = Program.sConnectionString;

        public Form21()
        {
            InitializeComponent();
        }

        private void Form21_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            textBox1.Text = sd.appSettings.KensaFolder;
            textBox2.Text = sd.appSettings.TaihiFolder;
            // Any stored Sinki other than 1 shows as 0 (delete). A Taihi outside 0..3 falls back
            // to 0, so the combo never gets an index it does not have.
            comboBox2.SelectedIndex = (sd.appSettings.Sinki == 1) ? 1 : 0;
            comboBox3.SelectedIndex = (sd.appSettings.Taihi >= 0 && sd.appSettings.Taihi <= 3) ? sd.appSettings.Taihi : 0;
            try
            {
                // A failure here is only logged. lstFormat may then lack the saved KensaKind,
                // IndexOf returns -1, no format is selected, and the import button refuses to run
                // until the user picks one.
                Form40.LoadList("SELECT FORMAT_ID, TITLE FROM KF_HEAD ORDER BY FORMAT_ID", lstFormat, comboBox1.Items, _connectionString);
            }
            catch (Exception ex)
            {
                ErrorLog.Write("検査取込フォーマット取得エラー", ex);
            }
            //前回選んだフォーマット
            comboBox1.SelectedIndex = lstFormat.IndexOf(sd.appSettings.KensaKind);
        }

        /// <summary>
        /// 参照（取込元フォルダ）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox1);
        }

        /// <summary>
        /// 参照（待避フォルダ）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox2);
        }

        /// <summary>
        /// Shared with other forms. The dialog opens at the folder already typed, and the text box
        /// is changed only when the user confirms with OK.
        /// </summary>
        internal static void SelectFolder(TextBox txt)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.SelectedPath = txt.Text;
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    txt.Text = fbd.SelectedPath;
                }
            }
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
            // Only options 1 (move) and 2 (copy) write to the backup folder, so only they need it;
            // 0 and 3 never use it.
            if (comboBox3.SelectedIndex == 1 || comboBox3.SelectedIndex == 2)
            {
                if (textBox2.Text.Trim() == "")
                {
                    MessageBox.Show("待避フォルダを指定してください");
                    return;
                }
            }

            // Settings are saved before any file is read, so the chosen options persist even if
            // the import fails.
            sd.ReLoad();
            sd.appSettings.KensaFolder = textBox1.Text;
            sd.appSettings.TaihiFolder = textBox2.Text.Trim();
            sd.appSettings.Sinki = comboBox2.SelectedIndex;
            sd.appSettings.Taihi = comboBox3.SelectedIndex;
            // lstFormat is kept in the same order as comboBox1, so the selected index maps
            // straight to a FORMAT_ID.
            sd.appSettings.KensaKind = lstFormat[comboBox1.SelectedIndex];
            sd.Save();

            listBox1.Items.Clear();
            this.Cursor = Cursors.WaitCursor;
            int iOK = 0;
            int iNG = 0;
            try
            {
                bool bHeader;
                DataTable dtSub = Form40.LoadFormat("KF_HEAD", "KF_SUB", sd.appSettings.KensaKind, out bHeader, _connectionString);

                List<string> lstFile = GetFiles(textBox1.Text, ".csv", ".txt");

                foreach (string sFile in lstFile)
                {
                    TraceLog.KensaWrite("検査取込 開始 " + sFile, sd.appSettings.OutputKensaTraceLog);
                    // Each file has its own try, so one failing file is reported and counted while
                    // the loop goes on. AfterFile runs only after ImportFile has committed, so a
                    // file whose data was rolled back stays in the source folder.
                    try
                    {
                        bool bUwagaki;
                        int n = ImportFile(sFile, dtSub, bHeader, out bUwagaki);
                        AfterFile(sFile, bUwagaki, sd.appSettings.Sinki, sd.appSettings.Taihi, sd.appSettings.TaihiFolder);
                        listBox1.Items.Add(Path.GetFileName(sFile) + "：" + n + "件" + (bUwagaki ? "（上書き）" : ""));
                        TraceLog.KensaWrite("検査取込 終了 " + sFile + " " + n + "件", sd.appSettings.OutputKensaTraceLog);
                        iOK++;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Write("検査取込エラー " + sFile, ex);
                        TraceLog.KensaWrite("検査取込 エラー " + sFile, ex, sd.appSettings.OutputKensaTraceLog);
                        listBox1.Items.Add(Path.GetFileName(sFile) + "：取り込めませんでした（" + ex.Message + "）");
                        iNG++;
                    }
                }
                label5.Text = iOK + "ファイルを取り込みました" + ((iNG > 0) ? "　" + iNG + "ファイルは取り込めませんでした" : "");
            }
            catch (Exception ex)
            {
                ErrorLog.Write("検査取込エラー", ex);
                MessageBox.Show("検査結果を取り込めませんでした\r\n" + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 1ファイルの取込（1トランザクション）。登録した検査結果の件数を返す
        /// bUwagaki：登録済みの検査を入れ替えた
        /// </summary>
        private int ImportFile(string sFile, DataTable dtSub, bool bHeader, out bool bUwagaki)
        {
            int n = 0;
            bUwagaki = false;
            //このファイルで登録した検査（患者番号・検査日・依頼番号）
            List<string> lstKey = new List<string>();

            // Each line is parsed as Shift_JIS comma-separated fields by TextFieldParser. The
            // connection, transaction and parser all belong to this one file.
            using (FbConnection conn = new FbConnection(_connectionString))
            using (TextFieldParser tfp = new TextFieldParser(sFile, Encoding.GetEncoding("Shift_JIS")))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.SetDelimiters(",");
                conn.Open();
                // All deletes, inserts and upserts for the file share this transaction. Any
                // exception rolls everything back and is rethrown to button3_Click.
                FbTransaction tran = conn.BeginTransaction();
                try
                {
                    int iLine = 0;
                    while (!tfp.EndOfData)
                    {
                        string[] fields = tfp.ReadFields();
                        iLine++;
                        // iLine counts the records read, so with bHeader only the first record is
                        // skipped.
                        if ((bHeader && iLine == 1) || fields == null)
                        {
                            continue;
                        }
                        // Maps each KF_SUB ITEM_NAME to the value Form40.GetValue extracts from
                        // this row. If two format rows share a name, the later one wins.
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        foreach (DataRow sub in dtSub.Rows)
                        {
                            dic[Convert.ToString(sub["ITEM_NAME"])] = Form40.GetValue(sub, fields);
                        }
                        // Val yields "" for an item the format does not define, so a format
                        // without IRAI_NO groups by patient and date only.
                        string sPtID = Val(dic, "PTID");
                        object oYmd = Form40.ToDate(Val(dic, "KENSAYMD"));
                        string sIrai = Val(dic, "IRAI_NO");
                        // A row without a patient ID or a usable test date is logged and skipped.
                        // It is not counted in n.
                        if (sPtID == "" || oYmd == DBNull.Value)
                        {
                            TraceLog.KensaWrite("検査取込 " + Path.GetFileName(sFile) + " " + iLine + "行目：患者番号か検査日がないため読み飛ばし", sd.appSettings.OutputKensaTraceLog);
                            continue;
                        }

                        // The tab separator keeps the parts from running together. Patient 12 with
                        // request 3A gives 12, tab, the eight-digit date, tab, 3A, which cannot
                        // collide with patient 123 and request A.
                        string sKey = sPtID + "\t" + ((DateTime)oYmd).ToString("yyyyMMdd") + "\t" + sIrai;
                        // Only the first row of each key in this file touches INSPECTION. Later
                        // rows with the same key add result rows only, so they never delete what
                        // this file just wrote, and TOSEKI through COMMENT come from that first
                        // row.
                        if (!lstKey.Contains(sKey))
                        {
                            lstKey.Add(sKey);
                            //登録済みの検査は入れ替える
                            FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM INSPECTION WHERE PTID = @PTID AND KENSAYMD = @KENSAYMD AND IRAI_NO = @IRAI_NO", conn, tran);
                            cmd.Parameters.AddWithValue("@PTID", sPtID);
                            cmd.Parameters.AddWithValue("@KENSAYMD", oYmd);
                            cmd.Parameters.AddWithValue("@IRAI_NO", sIrai);
                            // The same command and parameters are reused for both deletes: result
                            // rows first, then the header. The header is then inserted fresh
                            // below.
                            if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                            {
                                bUwagaki = true;
                                cmd.CommandText = "DELETE FROM INSPECTION_SUB WHERE PTID = @PTID AND KENSAYMD = @KENSAYMD AND IRAI_NO = @IRAI_NO";
                                cmd.ExecuteNonQuery();
                                cmd.CommandText = "DELETE FROM INSPECTION WHERE PTID = @PTID AND KENSAYMD = @KENSAYMD AND IRAI_NO = @IRAI_NO";
                                cmd.ExecuteNonQuery();
                            }
                            // Every value except the dates is passed as a string, with "" for
                            // items the format lacks. SAISYUYMD goes through Form40.ToDate like
                            // KENSAYMD, so it can be DBNull.
                            cmd = new FbCommand("INSERT INTO INSPECTION (PTID, KENSAYMD, IRAI_NO, TOSEKI, SYOKUJI, NINSIN, NYUGAI_KBN, SAISYUYMD, COMMENT)"
                                + " VALUES (@PTID, @KENSAYMD, @IRAI_NO, @TOSEKI, @SYOKUJI, @NINSIN, @NYUGAI_KBN, @SAISYUYMD, @COMMENT)", conn, tran);
                            cmd.Parameters.AddWithValue("@PTID", sPtID);
                            cmd.Parameters.AddWithValue("@KENSAYMD", oYmd);
                            cmd.Parameters.AddWithValue("@IRAI_NO", sIrai);
                            cmd.Parameters.AddWithValue("@TOSEKI", Val(dic, "TOSEKI"));
                            cmd.Parameters.AddWithValue("@SYOKUJI", Val(dic, "SYOKUJI"));
                            cmd.Parameters.AddWithValue("@NINSIN", Val(dic, "NINSIN"));
                            cmd.Parameters.AddWithValue("@NYUGAI_KBN", Val(dic, "NYUGAI_KBN"));
                            cmd.Parameters.AddWithValue("@SAISYUYMD", Form40.ToDate(Val(dic, "SAISYUYMD")));
                            cmd.Parameters.AddWithValue("@COMMENT", Val(dic, "COMMENT"));
                            cmd.ExecuteNonQuery();
                        }

                        // A row without CODE still creates or replaces the inspection header, but
                        // it adds no result and does not count in n.
                        string sCode = Val(dic, "CODE");
                        if (sCode == "")
                        {
                            continue;
                        }
                        // MATCHING on the key plus CODE makes a repeated code overwrite the
                        // earlier result. Two rows with the same code leave one row, yet n becomes
                        // 2, because n counts rows written.
                        FbCommand cmdSub = new FbCommand("UPDATE OR INSERT INTO INSPECTION_SUB (PTID, KENSAYMD, IRAI_NO, CODE, NAME, KEKKA, UNIT, HL, SEIJOCHI, SEIJOCHI1, SEIJOCHI2)"
                            + " VALUES (@PTID, @KENSAYMD, @IRAI_NO, @CODE, @NAME, @KEKKA, @UNIT, @HL, @SEIJOCHI, @SEIJOCHI1, @SEIJOCHI2) MATCHING (PTID, KENSAYMD, IRAI_NO, CODE)", conn, tran);
                        cmdSub.Parameters.AddWithValue("@PTID", sPtID);
                        cmdSub.Parameters.AddWithValue("@KENSAYMD", oYmd);
                        cmdSub.Parameters.AddWithValue("@IRAI_NO", sIrai);
                        cmdSub.Parameters.AddWithValue("@CODE", sCode);
                        foreach (string col in new string[] { "NAME", "KEKKA", "UNIT", "HL", "SEIJOCHI", "SEIJOCHI1", "SEIJOCHI2" })
                        {
                            cmdSub.Parameters.AddWithValue("@" + col, Val(dic, col));
                        }
                        cmdSub.ExecuteNonQuery();
                        n++;
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            return n;
        }

        /// <summary>
        /// Returns "" for a missing item, so callers never get null or KeyNotFoundException.
        /// </summary>
        private static string Val(Dictionary<string, string> dic, string sName)
        {
            return dic.ContainsKey(sName) ? dic[sName] : "";
        }

        /// <summary>
        /// 取込元フォルダのファイルのうち拡張子（小文字）が sExt のものを名前順に（Form37, Form45 も使う）
        /// </summary>
        internal static List<string> GetFiles(string sFolder, params string[] sExt)
        {
            List<string> lstFile = new List<string>();
            foreach (string f in Directory.GetFiles(sFolder))
            {
                // The extension is lowercased before comparing, so A.CSV matches ".csv". Callers
                // must pass lowercase extensions with the dot. Subfolders are not searched.
                if (Array.IndexOf(sExt, Path.GetExtension(f).ToLower()) >= 0)
                {
                    lstFile.Add(f);
                }
            }
            // All paths share one folder, so sorting full paths with the default string comparison
            // orders the files by name.
            lstFile.Sort();
            return lstFile;
        }

        /// <summary>
        /// 取り込んだファイルの後処理（Form37, Form45 も使う）
        /// 新規ファイル iSinki　0:削除 1:残す
        /// 上書きファイル iTaihi　0:削除 1:待避フォルダに移動 2:待避フォルダにコピーして残す 3:そのまま
        /// </summary>
        internal static void AfterFile(string sFile, bool bUwagaki, int iSinki, int iTaihi, string sTaihiFolder)
        {
            // A file that replaced nothing follows iSinki: 0 deletes it, and any other value keeps
            // it.
            if (!bUwagaki)
            {
                if (iSinki == 0)
                {
                    File.Delete(sFile);
                }
                return;
            }
            // A file that replaced data follows iTaihi: 0 deletes, 1 copies then deletes (a move),
            // 2 copies and keeps, and 3 or any other value leaves it alone.
            if (iTaihi == 0)
            {
                File.Delete(sFile);
            }
            else if (iTaihi == 1 || iTaihi == 2)
            {
                // The backup folder is created if it is missing. The copy overwrites a same-named
                // file already there.
                Directory.CreateDirectory(sTaihiFolder);
                string sDest = Path.Combine(sTaihiFolder, Path.GetFileName(sFile));
                File.Copy(sFile, sDest, true);
                if (iTaihi == 1)
                {
                    File.Delete(sFile);
                }
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the layout and wires the click and Load handlers. The combo item order must match
        /// the Sinki and Taihi codes used by AfterFile.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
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
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 78);
            this.label3.Name = "label3";
            this.label3.Text = "新規ファイル";
            //
            // comboBox2
            //
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] {
            "取込後に削除する",
            "残す"});
            this.comboBox2.Location = new System.Drawing.Point(130, 75);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(250, 20);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 108);
            this.label4.Name = "label4";
            this.label4.Text = "上書きファイル";
            //
            // comboBox3
            //
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Items.AddRange(new object[] {
            "取込後に削除する",
            "待避フォルダに移動する",
            "待避フォルダにコピーして残す",
            "そのまま残す"});
            this.comboBox3.Location = new System.Drawing.Point(130, 105);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(250, 20);
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 138);
            this.label6.Name = "label6";
            this.label6.Text = "待避フォルダ";
            //
            // textBox2
            //
            this.textBox2.Location = new System.Drawing.Point(130, 135);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(330, 19);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(470, 133);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.Text = "参照";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(340, 170);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(90, 30);
            this.button3.Text = "取込";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // button4
            //
            this.button4.Location = new System.Drawing.Point(440, 170);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(90, 30);
            this.button4.Text = "閉じる";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            //
            // listBox1
            //
            this.listBox1.Location = new System.Drawing.Point(15, 210);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(515, 160);
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(15, 378);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(515, 20);
            //
            // Form21
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 405);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox2);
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
            this.Name = "Form21";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "検査取込";
            this.Load += new System.EventHandler(this.Form21_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox2;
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
