/*
 * Loads one patient by number, lets the user edit name, kana, birth date, sex and the death flag,
 * and writes the edits back. A search resets every input and sPtid, then fills the inputs from a
 * PATIENT row joined to the optional PATIENT_SUB2 row. Only on success does it store the trimmed
 * number in sPtid and enable the save button. Saving targets sPtid rather than the search box, so
 * retyping the number after a search does not change which patient is written. The PATIENT update
 * and the PATIENT_SUB2 update-or-insert share one transaction, committed at the end.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 患者情報の修正（患者番号で PATIENT を読み、氏名・カナ・生年月日・性別と死亡（PATIENT_SUB2.DEATH_KBN、一覧の★）を直す）
    /// ORCA から取り込み直すと ORCA の内容に戻る
    /// </summary>
    public partial class Form25 : Form
    {
        private string _connectionString = Program.sConnectionString;

        //読み込んだ患者番号
        private string sPtid = "";

        public Form25()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 検索
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Resetting first means a failed or not-found search leaves save disabled and no
            // patient selected.
            sPtid = "";
            button2.Enabled = false;
            textBox2.Text = "";
            textBox3.Text = "";
            comboBox1.SelectedIndex = -1;
            checkBox1.Checked = false;
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    // The LEFT JOIN keeps patients that have no PATIENT_SUB2 row; their DEATH_KBN
                    // comes back as DBNull, whose ToString is empty, so the box stays unchecked.
                    // Fill opens and closes the connection itself.
                    FbDataAdapter adapter = new FbDataAdapter("SELECT PATIENT.NAME, PATIENT.NAME_KANA, PATIENT.BIRTH, PATIENT.SEX, PATIENT_SUB2.DEATH_KBN FROM PATIENT LEFT JOIN PATIENT_SUB2 ON PATIENT.PTID = PATIENT_SUB2.PTID WHERE PATIENT.PTID = @PTID", conn);
                    adapter.SelectCommand.Parameters.Add("@PTID", FbDbType.VarChar).Value = textBox1.Text.Trim();
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        label6.Text = "患者が見つかりません";
                        return;
                    }
                    DataRow row = dt.Rows[0];
                    textBox2.Text = row["NAME"].ToString();
                    textBox3.Text = row["NAME_KANA"].ToString();
                    // A null BIRTH is shown by unchecking the picker's check box; the date it
                    // still displays is then not saved.
                    if (row["BIRTH"] == DBNull.Value)
                    {
                        dateTimePicker1.Checked = false;
                    }
                    else
                    {
                        dateTimePicker1.Value = Convert.ToDateTime(row["BIRTH"]);
                        dateTimePicker1.Checked = true;
                    }
                    //1:男 2:女
                    string sSex = row["SEX"].ToString();
                    // SEX "1" selects index 0 and "2" selects index 1; anything else leaves no
                    // selection. Saving reverses this as index + 1, so index 1 writes 2 and no
                    // selection writes NULL.
                    comboBox1.SelectedIndex = (sSex == "1") ? 0 : (sSex == "2") ? 1 : -1;
                    checkBox1.Checked = (row["DEATH_KBN"].ToString() == "1");
                }
                sPtid = textBox1.Text.Trim();
                button2.Enabled = true;
                label6.Text = "";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("患者情報取得エラー", ex);
                label6.Text = "患者情報を取得できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (sPtid == "")
            {
                return;
            }
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbTransaction trans = conn.BeginTransaction();

                    FbCommand cmd = new FbCommand("UPDATE PATIENT SET NAME = @NAME, NAME_KANA = @NAME_KANA, BIRTH = @BIRTH, SEX = @SEX, UPDATED = CURRENT_TIMESTAMP WHERE PTID = @PTID", conn, trans);
                    cmd.Parameters.Add("@NAME", FbDbType.VarChar).Value = textBox2.Text.Trim();
                    cmd.Parameters.Add("@NAME_KANA", FbDbType.VarChar).Value = textBox3.Text.Trim();
                    // An unchecked picker writes NULL; a checked one writes only the date part,
                    // dropping the time of day.
                    cmd.Parameters.Add("@BIRTH", FbDbType.Date).Value = dateTimePicker1.Checked ? (object)dateTimePicker1.Value.Date : DBNull.Value;
                    cmd.Parameters.Add("@SEX", FbDbType.Integer).Value = (comboBox1.SelectedIndex >= 0) ? (object)(comboBox1.SelectedIndex + 1) : DBNull.Value;
                    cmd.Parameters.Add("@PTID", FbDbType.VarChar).Value = sPtid;
                    cmd.ExecuteNonQuery();

                    //死亡（PATIENT_SUB2 がなければ作る）
                    cmd = new FbCommand("UPDATE PATIENT_SUB2 SET DEATH_KBN = @DEATH_KBN WHERE PTID = @PTID", conn, trans);
                    // Checked writes "1" and unchecked writes an empty string, matching the "1"
                    // test used when loading.
                    cmd.Parameters.Add("@DEATH_KBN", FbDbType.VarChar).Value = checkBox1.Checked ? "1" : "";
                    cmd.Parameters.Add("@PTID", FbDbType.VarChar).Value = sPtid;
                    // Zero affected rows means the patient has no PATIENT_SUB2 row yet. The same
                    // command object is reused for the INSERT, keeping both parameters and the
                    // transaction.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        cmd.CommandText = "INSERT INTO PATIENT_SUB2 (PTID, DEATH_KBN) VALUES (@PTID, @DEATH_KBN)";
                        cmd.ExecuteNonQuery();
                    }

                    // Commit comes after both writes; an exception before it skips the commit and
                    // goes to the catch, which reports the error.
                    trans.Commit();
                }
                label6.Text = "保存しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("患者情報保存エラー", ex);
                label6.Text = "保存できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The save button starts disabled until a search succeeds, and ShowCheckBox on the picker
        /// is what allows a birth date to be left empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 24);
            this.label1.Name = "label1";
            this.label1.Text = "患者番号";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(100, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(140, 19);
            this.textBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(250, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 26);
            this.button1.TabIndex = 1;
            this.button1.Text = "検索";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 64);
            this.label2.Name = "label2";
            this.label2.Text = "氏名";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(100, 60);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(230, 19);
            this.textBox2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 96);
            this.label3.Name = "label3";
            this.label3.Text = "カナ";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(100, 92);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(230, 19);
            this.textBox3.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 128);
            this.label4.Name = "label4";
            this.label4.Text = "生年月日";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(100, 124);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowCheckBox = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(160, 19);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 160);
            this.label5.Name = "label5";
            this.label5.Text = "性別";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "男",
            "女"});
            this.comboBox1.Location = new System.Drawing.Point(100, 156);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(60, 20);
            this.comboBox1.TabIndex = 5;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(100, 188);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "死亡（一覧に★）";
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(20, 214);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(310, 20);
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(160, 240);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 7;
            this.button2.Text = "保存";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(250, 240);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.TabIndex = 8;
            this.button3.Text = "閉じる";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // Form25
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(354, 284);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form25";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "患者情報の修正";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
    }
}
