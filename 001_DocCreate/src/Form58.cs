using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// ラベル印刷設定（患者ラベル発行ボタンの表示、LABEL_SETTING のラベルの配置・フォント・プリンタ、
    /// LABEL_PRINT の次の印刷位置）。寸法は A4 用紙上の mm
    /// </summary>
    public partial class Form58 : Form
    {
        private SetDoc sd = new SetDoc();
        private string _connectionString = Program.sConnectionString;

        //LABEL_SETTING の数値の列（numericUpDown1～11 の順）。ROW は予約語なので SQL では "ROW"
        private string[] sNumCols = { "COL", "ROW", "MARGIN_T", "MARGIN_L", "SIZE_W", "SIZE_H", "INT_W", "INT_H", "START_T", "START_L", "FONT_SIZE" };
        //編集する LABEL_SETTING の行（ラベル発行で使う行：HYOJI=1、なければ ID=1）
        private int iLabelID = 1;

        public Form58()
        {
            InitializeComponent();
        }

        private void Form58_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.IsLabelPrint;

            //プリンタ（空欄は通常使うプリンタ）
            comboBox1.Items.Add("");
            foreach (string sPrinter in PrinterSettings.InstalledPrinters)
            {
                comboBox1.Items.Add(sPrinter);
            }

            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    FbDataAdapter adapter = new FbDataAdapter("SELECT * FROM LABEL_SETTING WHERE HYOJI = 1 OR ID = 1 ORDER BY HYOJI DESC, ID", conn);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        return;
                    }
                    DataRow row = dt.Rows[0];
                    iLabelID = Convert.ToInt32(row["ID"]);
                    textBox1.Text = row["TITLE"].ToString();
                    textBox2.Text = row["FONT"].ToString();
                    NumericUpDown[] nud = GetNumerics();
                    for (int i = 0; i < sNumCols.Length; i++)
                    {
                        nud[i].Value = Convert.ToDecimal(row[sNumCols[i]]);
                    }
                    if (!comboBox1.Items.Contains(row["PRINTER"].ToString()))
                    {
                        comboBox1.Items.Add(row["PRINTER"].ToString());
                    }
                    comboBox1.SelectedItem = row["PRINTER"].ToString();

                    //次の印刷位置（この列数×行数の用紙）
                    adapter = new FbDataAdapter("SELECT PRINT_COL, PRINT_ROW FROM LABEL_PRINT WHERE COL = @COL AND \"ROW\" = @ROW", conn);
                    adapter.SelectCommand.Parameters.AddWithValue("@COL", (int)numericUpDown1.Value);
                    adapter.SelectCommand.Parameters.AddWithValue("@ROW", (int)numericUpDown2.Value);
                    dt = new DataTable();
                    adapter.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        numericUpDown12.Value = Math.Max(1, Convert.ToInt32(dt.Rows[0]["PRINT_COL"]));
                        numericUpDown13.Value = Math.Max(1, Convert.ToInt32(dt.Rows[0]["PRINT_ROW"]));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ラベル印刷設定取得エラー", ex);
                MessageBox.Show("ラベル印刷設定を取得できません：" + ex.Message);
            }
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    //HYOJI, PAPER, IS_CHECK, IMAGE_ADJUST はそのまま
                    FbCommand cmd = new FbCommand("UPDATE LABEL_SETTING SET TITLE = @TITLE, COL = @COL, \"ROW\" = @ROW, MARGIN_T = @MARGIN_T, MARGIN_L = @MARGIN_L, " +
                                                  "SIZE_W = @SIZE_W, SIZE_H = @SIZE_H, INT_W = @INT_W, INT_H = @INT_H, START_T = @START_T, START_L = @START_L, " +
                                                  "FONT = @FONT, FONT_SIZE = @FONT_SIZE, PRINTER = @PRINTER, UPDATETIME = CURRENT_TIMESTAMP WHERE ID = @ID", conn);
                    cmd.Parameters.AddWithValue("@TITLE", textBox1.Text);
                    NumericUpDown[] nud = GetNumerics();
                    for (int i = 0; i < sNumCols.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@" + sNumCols[i], nud[i].Value);
                    }
                    cmd.Parameters.AddWithValue("@FONT", textBox2.Text);
                    cmd.Parameters.AddWithValue("@PRINTER", Convert.ToString(comboBox1.SelectedItem));
                    cmd.Parameters.AddWithValue("@ID", iLabelID);
                    cmd.ExecuteNonQuery();

                    //次の印刷位置
                    cmd = new FbCommand("UPDATE LABEL_PRINT SET PRINT_COL = @PRINT_COL, PRINT_ROW = @PRINT_ROW, UPDATETIME = CURRENT_TIMESTAMP WHERE COL = @COL AND \"ROW\" = @ROW", conn);
                    cmd.Parameters.AddWithValue("@PRINT_COL", (int)numericUpDown12.Value);
                    cmd.Parameters.AddWithValue("@PRINT_ROW", (int)numericUpDown13.Value);
                    cmd.Parameters.AddWithValue("@COL", (int)numericUpDown1.Value);
                    cmd.Parameters.AddWithValue("@ROW", (int)numericUpDown2.Value);
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        cmd.CommandText = "INSERT INTO LABEL_PRINT (COL, \"ROW\", PRINT_COL, PRINT_ROW, UPDATETIME) VALUES (@COL, @ROW, @PRINT_COL, @PRINT_ROW, CURRENT_TIMESTAMP)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ラベル印刷設定保存エラー", ex);
                MessageBox.Show("ラベル印刷設定を保存できません：" + ex.Message);
                return;
            }

            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.IsLabelPrint = checkBox1.Checked;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// フォントの選択
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            try
            {
                fd.Font = new System.Drawing.Font(textBox2.Text, (float)numericUpDown11.Value);
            }
            catch
            {
            }
            if (fd.ShowDialog(this) == DialogResult.OK)
            {
                textBox2.Text = fd.Font.Name;
                numericUpDown11.Value = Math.Max(numericUpDown11.Minimum, Math.Min(numericUpDown11.Maximum, (decimal)Math.Round(fd.Font.SizeInPoints)));
            }
        }

        private NumericUpDown[] GetNumerics()
        {
            return new NumericUpDown[] { numericUpDown1, numericUpDown2, numericUpDown3, numericUpDown4, numericUpDown5, numericUpDown6,
                                         numericUpDown7, numericUpDown8, numericUpDown9, numericUpDown10, numericUpDown11 };
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDown6 = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDown7 = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDown8 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDown9 = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDown10 = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.numericUpDown11 = new System.Windows.Forms.NumericUpDown();
            this.button3 = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.numericUpDown12 = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDown13 = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown13)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "患者ラベル発行ボタンを表示する";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 48);
            this.label1.Name = "label1";
            this.label1.Text = "名称";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(120, 44);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(300, 19);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 76);
            this.label2.Name = "label2";
            this.label2.Text = "列数";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(120, 72);
            this.numericUpDown1.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(70, 19);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(220, 76);
            this.label3.Name = "label3";
            this.label3.Text = "行数";
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(330, 72);
            this.numericUpDown2.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDown2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(70, 19);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 104);
            this.label4.Name = "label4";
            this.label4.Text = "上余白(mm)";
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.DecimalPlaces = 1;
            this.numericUpDown3.Location = new System.Drawing.Point(120, 100);
            this.numericUpDown3.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(70, 19);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(220, 104);
            this.label5.Name = "label5";
            this.label5.Text = "左余白(mm)";
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.DecimalPlaces = 1;
            this.numericUpDown4.Location = new System.Drawing.Point(330, 100);
            this.numericUpDown4.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(70, 19);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 132);
            this.label6.Name = "label6";
            this.label6.Text = "ラベル幅(mm)";
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.DecimalPlaces = 1;
            this.numericUpDown5.Location = new System.Drawing.Point(120, 128);
            this.numericUpDown5.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(70, 19);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(220, 132);
            this.label7.Name = "label7";
            this.label7.Text = "ラベル高さ(mm)";
            // 
            // numericUpDown6
            // 
            this.numericUpDown6.DecimalPlaces = 1;
            this.numericUpDown6.Location = new System.Drawing.Point(330, 128);
            this.numericUpDown6.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown6.Name = "numericUpDown6";
            this.numericUpDown6.Size = new System.Drawing.Size(70, 19);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 160);
            this.label8.Name = "label8";
            this.label8.Text = "横の間隔(mm)";
            // 
            // numericUpDown7
            // 
            this.numericUpDown7.DecimalPlaces = 1;
            this.numericUpDown7.Location = new System.Drawing.Point(120, 156);
            this.numericUpDown7.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown7.Name = "numericUpDown7";
            this.numericUpDown7.Size = new System.Drawing.Size(70, 19);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(220, 160);
            this.label9.Name = "label9";
            this.label9.Text = "縦の間隔(mm)";
            // 
            // numericUpDown8
            // 
            this.numericUpDown8.DecimalPlaces = 1;
            this.numericUpDown8.Location = new System.Drawing.Point(330, 156);
            this.numericUpDown8.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown8.Name = "numericUpDown8";
            this.numericUpDown8.Size = new System.Drawing.Size(70, 19);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 188);
            this.label10.Name = "label10";
            this.label10.Text = "印字位置 上(mm)";
            // 
            // numericUpDown9
            // 
            this.numericUpDown9.DecimalPlaces = 1;
            this.numericUpDown9.Location = new System.Drawing.Point(120, 184);
            this.numericUpDown9.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown9.Name = "numericUpDown9";
            this.numericUpDown9.Size = new System.Drawing.Size(70, 19);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(220, 188);
            this.label11.Name = "label11";
            this.label11.Text = "印字位置 左(mm)";
            // 
            // numericUpDown10
            // 
            this.numericUpDown10.DecimalPlaces = 1;
            this.numericUpDown10.Location = new System.Drawing.Point(330, 184);
            this.numericUpDown10.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown10.Name = "numericUpDown10";
            this.numericUpDown10.Size = new System.Drawing.Size(70, 19);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 216);
            this.label12.Name = "label12";
            this.label12.Text = "フォント";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(120, 212);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(204, 19);
            // 
            // numericUpDown11
            // 
            this.numericUpDown11.Location = new System.Drawing.Point(330, 212);
            this.numericUpDown11.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.numericUpDown11.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown11.Name = "numericUpDown11";
            this.numericUpDown11.Size = new System.Drawing.Size(70, 19);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(406, 210);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(60, 23);
            this.button3.Text = "参照...";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 244);
            this.label13.Name = "label13";
            this.label13.Text = "プリンタ";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(120, 240);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(280, 20);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 272);
            this.label14.Name = "label14";
            this.label14.Text = "次の印刷位置 列";
            // 
            // numericUpDown12
            // 
            this.numericUpDown12.Location = new System.Drawing.Point(120, 268);
            this.numericUpDown12.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDown12.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown12.Name = "numericUpDown12";
            this.numericUpDown12.Size = new System.Drawing.Size(70, 19);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(220, 272);
            this.label15.Name = "label15";
            this.label15.Text = "行";
            // 
            // numericUpDown13
            // 
            this.numericUpDown13.Location = new System.Drawing.Point(330, 268);
            this.numericUpDown13.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDown13.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown13.Name = "numericUpDown13";
            this.numericUpDown13.Size = new System.Drawing.Size(70, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(300, 304);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(388, 304);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // Form58
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(480, 344);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDown2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericUpDown3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numericUpDown4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numericUpDown5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.numericUpDown6);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.numericUpDown7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.numericUpDown8);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.numericUpDown9);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.numericUpDown10);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.numericUpDown11);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.numericUpDown12);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.numericUpDown13);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form58";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ラベル印刷設定";
            this.Load += new System.EventHandler(this.Form58_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown13)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDown6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDown7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDown8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numericUpDown9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numericUpDown10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.NumericUpDown numericUpDown11;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numericUpDown12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numericUpDown13;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
