using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// レセプトデータ取込（レセプト電算処理の医科レセプトファイル *.UKE（Shift_JIS）の診療行為を EXAMINATION へ）
    /// RE（レセプト共通）のカルテ番号等を患者番号、診療年月とレセプト種別（末尾が奇数は入院）を読み、
    /// SI（診療行為）・IY（医薬品）・TO（特定器材）を算定日ごとに1行にする。名称と単位は M_SINRYO, M_IYAKUHIN, M_KIZAI から引く。
    /// 同じ患者・診療月・入外区分の登録済みの診療行為は入れ替え、そのファイルを「上書きファイル」とする。
    /// </summary>
    public partial class Form37 : Form
    {
        private SetDoc sd = new SetDoc();

        private string _connectionString = Program.sConnectionString;

        public Form37()
        {
            InitializeComponent();
        }

        private void Form37_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            textBox1.Text = sd.appSettings.receFile;
            textBox2.Text = sd.appSettings.receTaihiFolder;
            comboBox2.SelectedIndex = (sd.appSettings.receSinki == 1) ? 1 : 0;
            comboBox3.SelectedIndex = (sd.appSettings.receTaihi >= 0 && sd.appSettings.receTaihi <= 3) ? sd.appSettings.receTaihi : 0;
            checkBox1.Checked = (sd.appSettings.receIngai == 1);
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
            if (!Directory.Exists(textBox1.Text))
            {
                MessageBox.Show("レセプトデータのフォルダがありません");
                return;
            }
            if ((comboBox3.SelectedIndex == 1 || comboBox3.SelectedIndex == 2) && textBox2.Text.Trim() == "")
            {
                MessageBox.Show("待避フォルダを指定してください");
                return;
            }

            sd.ReLoad();
            sd.appSettings.receFile = textBox1.Text;
            sd.appSettings.receTaihiFolder = textBox2.Text.Trim();
            sd.appSettings.receSinki = comboBox2.SelectedIndex;
            sd.appSettings.receTaihi = comboBox3.SelectedIndex;
            sd.appSettings.receIngai = checkBox1.Checked ? 1 : 0;
            sd.Save();

            listBox1.Items.Clear();
            this.Cursor = Cursors.WaitCursor;
            int iOK = 0;
            int iNG = 0;
            try
            {
                //名称と単位のマスタ（SI, IY, TO）
                Dictionary<string, string[]>[] dicMaster = { LoadMaster("M_SINRYO", "''"), LoadMaster("M_IYAKUHIN", "UNIT"), LoadMaster("M_KIZAI", "UNIT") };

                List<string> lstFile = Form21.GetFiles(textBox1.Text, ".uke");

                foreach (string sFile in lstFile)
                {
                    try
                    {
                        bool bUwagaki;
                        int n = ImportFile(sFile, dicMaster, out bUwagaki);
                        Form21.AfterFile(sFile, bUwagaki, sd.appSettings.receSinki, sd.appSettings.receTaihi, sd.appSettings.receTaihiFolder);
                        listBox1.Items.Add(Path.GetFileName(sFile) + "：" + n + "件" + (bUwagaki ? "（上書き）" : ""));
                        iOK++;
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Write("レセプトデータ取込エラー " + sFile, ex);
                        listBox1.Items.Add(Path.GetFileName(sFile) + "：取り込めませんでした（" + ex.Message + "）");
                        iNG++;
                    }
                }
                label5.Text = iOK + "ファイルを取り込みました" + ((iNG > 0) ? "　" + iNG + "ファイルは取り込めませんでした" : "");
            }
            catch (Exception ex)
            {
                ErrorLog.Write("レセプトデータ取込エラー", ex);
                MessageBox.Show("レセプトデータを取り込めませんでした\r\n" + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// マスタ（コード → 名称, 単位）
        /// </summary>
        private Dictionary<string, string[]> LoadMaster(string sTable, string sUnit)
        {
            Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
            using (FbConnection conn = new FbConnection(_connectionString))
            {
                conn.Open();
                FbDataAdapter da = new FbDataAdapter("SELECT CD, NAME, " + sUnit + " AS UNIT FROM " + sTable, conn);
                DataTable dt = new DataTable();
                da.Fill(dt);
                foreach (DataRow row in dt.Rows)
                {
                    dic[Convert.ToString(row["CD"])] = new string[] { Convert.ToString(row["NAME"]), Convert.ToString(row["UNIT"]) };
                }
            }
            return dic;
        }

        /// <summary>
        /// 1ファイルの取込（1トランザクション）。登録した診療行為の行数を返す
        /// bUwagaki：登録済みの診療行為を入れ替えた
        /// </summary>
        private int ImportFile(string sFile, Dictionary<string, string[]>[] dicMaster, out bool bUwagaki)
        {
            int n = 0;
            bUwagaki = false;
            //このファイルで入れ替えた 患者・診療月・入外区分
            List<string> lstKey = new List<string>();

            string sPtID = "";
            DateTime dtYm = DateTime.MinValue;
            string sNyugai = "";
            bool bSkip = true;
            int iDenpyo = 0;
            int iRen = 0;
            int iBundle = 0;
            string sSikibetsu = "";

            using (FbConnection conn = new FbConnection(_connectionString))
            {
                conn.Open();
                FbTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string sLine in File.ReadAllLines(sFile, Encoding.GetEncoding("Shift_JIS")))
                    {
                        string[] f = sLine.Split(',');
                        if (f[0] == "RE" && f.Length > 13)
                        {
                            //レセプト共通：2 レセプト番号 3 種別 4 診療年月 14 カルテ番号等
                            sPtID = f[13].Trim();
                            int.TryParse(f[1], out iDenpyo);
                            string sSyubetsu = f[2].Trim();
                            bool bNyuin = sSyubetsu != "" && (sSyubetsu[sSyubetsu.Length - 1] - '0') % 2 == 1;
                            sNyugai = bNyuin ? "1" : "2";
                            bSkip = !UkeMonth(f[3], out dtYm) || sPtID == "" || (bNyuin && sd.appSettings.receIngai != 1);
                            iRen = 0;
                            iBundle = 1;
                            sSikibetsu = "";
                            if (bSkip)
                            {
                                continue;
                            }
                            string sKey = sPtID + "\t" + dtYm.ToString("yyyyMM") + "\t" + sNyugai;
                            if (!lstKey.Contains(sKey))
                            {
                                lstKey.Add(sKey);
                                FbCommand cmd = new FbCommand("DELETE FROM EXAMINATION WHERE PTID = @PTID AND SRYYMD >= @FROM AND SRYYMD < @TO AND NYUGAIKBN = @NYUGAIKBN", conn, tran);
                                cmd.Parameters.AddWithValue("@PTID", sPtID);
                                cmd.Parameters.AddWithValue("@FROM", dtYm);
                                cmd.Parameters.AddWithValue("@TO", dtYm.AddMonths(1));
                                cmd.Parameters.AddWithValue("@NYUGAIKBN", sNyugai);
                                if (cmd.ExecuteNonQuery() > 0)
                                {
                                    bUwagaki = true;
                                }
                            }
                        }
                        else if ((f[0] == "SI" || f[0] == "IY" || f[0] == "TO") && f.Length > 6 && !bSkip)
                        {
                            //2 診療識別（空は前の行と同じ） 4 コード 5 数量・使用量 6 点数 7 回数、最後の31項目が1日～31日の回数
                            if (f[1].Trim() != "")
                            {
                                sSikibetsu = f[1].Trim();
                            }
                            string sCode = f[3].Trim();
                            string[] sMaster;
                            dicMaster[(f[0] == "SI") ? 0 : (f[0] == "IY") ? 1 : 2].TryGetValue(sCode, out sMaster);
                            string sName = (sMaster != null) ? sMaster[0] : (f[0] == "TO" && f.Length > 10) ? f[10].Trim() : "";
                            string sUnit = (sMaster != null) ? sMaster[1] : "";
                            iRen++;

                            //算定日ごとに1行（日の情報がなければ診療月の1日に回数で1行）
                            List<int[]> lstDay = new List<int[]>();
                            if (f.Length >= 38)
                            {
                                for (int d = 1; d <= 31; d++)
                                {
                                    int iKaisu;
                                    if (int.TryParse(f[f.Length - 32 + d], out iKaisu) && iKaisu > 0 && d <= DateTime.DaysInMonth(dtYm.Year, dtYm.Month))
                                    {
                                        lstDay.Add(new int[] { d, iKaisu });
                                    }
                                }
                            }
                            if (lstDay.Count == 0)
                            {
                                int iKaisu;
                                int.TryParse(f[6], out iKaisu);
                                lstDay.Add(new int[] { 1, iKaisu });
                            }
                            foreach (int[] day in lstDay)
                            {
                                FbCommand cmd = new FbCommand("INSERT INTO EXAMINATION (PTID, SRYYMD, DENPYO_NO, RENNUM, NYUGAIKBN, SRYKA, DRCD, BUNDLE_ID, SYUKBN, KBN, SRYCD, JLACCD, NAME, SURYO, KAISU, UNIT, ZAITEN)"
                                    + " VALUES (@PTID, @SRYYMD, @DENPYO_NO, @RENNUM, @NYUGAIKBN, '', '', @BUNDLE_ID, @SYUKBN, @KBN, @SRYCD, '', @NAME, @SURYO, @KAISU, @UNIT, @ZAITEN)", conn, tran);
                                cmd.Parameters.AddWithValue("@PTID", sPtID);
                                cmd.Parameters.AddWithValue("@SRYYMD", new DateTime(dtYm.Year, dtYm.Month, day[0]));
                                cmd.Parameters.AddWithValue("@DENPYO_NO", iDenpyo);
                                cmd.Parameters.AddWithValue("@RENNUM", iRen);
                                cmd.Parameters.AddWithValue("@NYUGAIKBN", sNyugai);
                                cmd.Parameters.AddWithValue("@BUNDLE_ID", iBundle);
                                cmd.Parameters.AddWithValue("@SYUKBN", sSikibetsu);
                                cmd.Parameters.AddWithValue("@KBN", sSikibetsu);
                                cmd.Parameters.AddWithValue("@SRYCD", sCode);
                                cmd.Parameters.AddWithValue("@NAME", Encoding.UTF8.GetBytes(sName));
                                cmd.Parameters.AddWithValue("@SURYO", f[4].Trim());
                                cmd.Parameters.AddWithValue("@KAISU", day[1].ToString());
                                cmd.Parameters.AddWithValue("@UNIT", sUnit);
                                cmd.Parameters.AddWithValue("@ZAITEN", f[5].Trim());
                                cmd.ExecuteNonQuery();
                                n++;
                            }
                            //点数のある行で1剤が終わる
                            if (f[5].Trim() != "")
                            {
                                iBundle++;
                            }
                        }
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
        /// 診療年月：西暦 yyyyMM、または和暦 GYYMM（元号 1:明治 2:大正 3:昭和 4:平成 5:令和）
        /// </summary>
        private static bool UkeMonth(string s, out DateTime dt)
        {
            int[] iGengo = { 0, 1867, 1911, 1925, 1988, 2018 };
            s = s.Trim();
            int g;
            if (s.Length == 5 && int.TryParse(s.Substring(0, 1), out g) && g >= 1 && g <= 5)
            {
                int y;
                int.TryParse(s.Substring(1, 2), out y);
                s = (iGengo[g] + y).ToString("0000") + s.Substring(3);
            }
            return DateTime.TryParseExact(s + "01", "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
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
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 18);
            this.label2.Name = "label2";
            this.label2.Text = "UKEファイルのフォルダ";
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(180, 15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(280, 19);
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(470, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(180, 45);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "入院のレセプトも取り込む";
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
            this.comboBox2.Location = new System.Drawing.Point(180, 75);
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
            this.comboBox3.Location = new System.Drawing.Point(180, 105);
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
            this.textBox2.Location = new System.Drawing.Point(180, 135);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(280, 19);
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
            // Form37
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 405);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox1);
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
            this.Name = "Form37";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "レセプトデータ取込";
            this.Load += new System.EventHandler(this.Form37_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox1;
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
