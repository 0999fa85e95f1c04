using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 自院情報設定（HOSPITAL の1行と、文書に自院の情報を印字するか）
    /// </summary>
    public partial class Form17 : Form
    {
        private SetDoc sd = new SetDoc();
        private string _connectionString = Program.sConnectionString;
        //HOSPITAL の列（textBox1～9 の順）
        private string[] sCols = { "HOSP_ID", "NAME", "NAME2", "POST", "ADRS1", "ADRS2", "TEL", "FAX", "DOCTOR_NAME" };
        //自院の行の ID（まだなければ 0）
        private int iHospID = 0;

        public Form17()
        {
            InitializeComponent();
        }

        private void Form17_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.JiinJoho;

            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    FbDataAdapter adapter = new FbDataAdapter("SELECT * FROM HOSPITAL ORDER BY ID", conn);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        iHospID = Convert.ToInt32(dt.Rows[0]["ID"]);
                        TextBox[] tb = GetTextBoxes();
                        for (int i = 0; i < sCols.Length; i++)
                        {
                            tb[i].Text = dt.Rows[0][sCols[i]].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("自院情報取得エラー", ex);
                MessageBox.Show("自院情報を取得できません：" + ex.Message);
            }
        }

        /// <summary>
        /// OK（自院情報を保存して閉じる）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbCommand cmd;
                    //自院の行は1行だけ（なければ作る）
                    if (iHospID > 0)
                    {
                        cmd = new FbCommand("UPDATE HOSPITAL SET HOSP_ID = @HOSP_ID, NAME = @NAME, NAME2 = @NAME2, POST = @POST, ADRS1 = @ADRS1, ADRS2 = @ADRS2, " +
                                            "TEL = @TEL, FAX = @FAX, DOCTOR_NAME = @DOCTOR_NAME, UPDATETIME = CURRENT_TIMESTAMP WHERE ID = @ID", conn);
                    }
                    else
                    {
                        iHospID = 1;
                        cmd = new FbCommand("INSERT INTO HOSPITAL (ID, HOSP_ID, NAME, NAME2, POST, ADRS1, ADRS2, TEL, FAX, DOCTOR_NAME, UPDATETIME) " +
                                            "VALUES (@ID, @HOSP_ID, @NAME, @NAME2, @POST, @ADRS1, @ADRS2, @TEL, @FAX, @DOCTOR_NAME, CURRENT_TIMESTAMP)", conn);
                    }
                    cmd.Parameters.AddWithValue("@ID", iHospID);
                    TextBox[] tb = GetTextBoxes();
                    for (int i = 0; i < sCols.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@" + sCols[i], tb[i].Text);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("自院情報保存エラー", ex);
                MessageBox.Show("自院情報を保存できません：" + ex.Message);
                return;
            }

            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.JiinJoho = checkBox1.Checked;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private TextBox[] GetTextBoxes()
        {
            return new TextBox[] { textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7, textBox8, textBox9 };
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "文書に自院の情報を印字する";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Text = "医療機関コード";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(170, 40);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(260, 19);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 72);
            this.label2.Name = "label2";
            this.label2.Text = "医療機関名";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(170, 68);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(260, 19);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 100);
            this.label3.Name = "label3";
            this.label3.Text = "医療機関名２";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(170, 96);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(260, 19);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 128);
            this.label4.Name = "label4";
            this.label4.Text = "郵便番号";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(170, 124);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(260, 19);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 156);
            this.label5.Name = "label5";
            this.label5.Text = "住所１";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(170, 152);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(260, 19);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 184);
            this.label6.Name = "label6";
            this.label6.Text = "住所２";
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(170, 180);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(260, 19);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 212);
            this.label7.Name = "label7";
            this.label7.Text = "電話番号";
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(170, 208);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(260, 19);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 240);
            this.label8.Name = "label8";
            this.label8.Text = "FAX番号";
            // 
            // textBox8
            // 
            this.textBox8.Location = new System.Drawing.Point(170, 236);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(260, 19);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 268);
            this.label9.Name = "label9";
            this.label9.Text = "責任者名";
            // 
            // textBox9
            // 
            this.textBox9.Location = new System.Drawing.Point(170, 264);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new System.Drawing.Size(260, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(336, 312);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(424, 312);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // Form17
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(520, 352);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textBox9);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form17";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自院情報設定";
            this.Load += new System.EventHandler(this.Form17_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
