/*
 * Login dialog backed by the USERS table. On load it fills the user-name combo box with every
 * NAME, ordered by ID, and selects the first one. Clicking login looks for a row whose NAME equals
 * the trimmed combo text and whose PASSWORD equals the typed text. On a match it copies that row's
 * columns into the public pLoginUser* fields and closes with DialogResult.OK, so the caller should
 * read those fields only after OK. Errors from either query are logged through ErrorLog.Write and
 * shown in label3, and the form stays open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// ログイン（USERS のユーザー名とパスワード）
    /// </summary>
    public partial class Form6 : Form
    {
        /// <summary>
        /// Read once when the form instance is created; each handler opens its own short-lived
        /// connection from it.
        /// </summary>
        private string _connectionString = Program.sConnectionString;

        //ログインしたユーザー
        public string pLoginUser = "";
        /// <summary>
        /// Stays 0 and the strings stay empty unless a login succeeds, for example after Cancel.
        /// </summary>
        public int pLoginUserID = 0;
        public string pLoginUserName = "";
        public string pLoginUserRenkei = "";
        public string pLoginUserRoll = "";
        public string pLoginUserBackup = "";

        public Form6()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ユーザー名の一覧
        /// </summary>
        private void Form6_Load(object sender, EventArgs e)
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    // No explicit Open is needed, because Fill opens a closed connection and
                    // closes it again afterwards.
                    FbDataAdapter adapter = new FbDataAdapter("SELECT NAME FROM USERS ORDER BY ID", conn);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    foreach (DataRow row in dt.Rows)
                    {
                        // Column 0 is NAME, and items are plain strings, so a name stored twice is
                        // listed twice.
                        comboBox1.Items.Add(row[0].ToString());
                    }
                }
                if (comboBox1.Items.Count > 0)
                {
                    // The guard is needed because setting SelectedIndex to 0 on an empty list
                    // throws ArgumentOutOfRangeException.
                    comboBox1.SelectedIndex = 0;
                }
                // With focus on the password box, typing the password and pressing Enter (the
                // AcceptButton) logs in.
                textBox1.Select();
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ユーザー一覧取得エラー", ex);
                label3.Text = "ユーザーを取得できません：" + ex.Message;
            }
        }

        /// <summary>
        /// ログイン
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    FbDataAdapter adapter = new FbDataAdapter("SELECT ID, NAME, ROLL, BACKUP, DOCTOR_NAME, SUB5 FROM USERS WHERE NAME = @NAME AND PASSWORD = @PASSWORD", conn);
                    // The name is trimmed but the password is sent exactly as typed, so
                    // surrounding spaces in it count.
                    adapter.SelectCommand.Parameters.Add("@NAME", FbDbType.VarChar).Value = comboBox1.Text.Trim();
                    adapter.SelectCommand.Parameters.Add("@PASSWORD", FbDbType.VarChar).Value = textBox1.Text;
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);

                    // No matching row clears only the password and leaves the chosen name in
                    // place.
                    if (dt.Rows.Count == 0)
                    {
                        label3.Text = "ユーザー名またはパスワードが違います";
                        textBox1.Text = "";
                        textBox1.Select();
                        return;
                    }

                    // If several rows match, only the first is used. A null ID makes
                    // Convert.ToInt32 throw, which lands in the catch, while a null text column
                    // becomes an empty string.
                    pLoginUserID = Convert.ToInt32(dt.Rows[0]["ID"]);
                    pLoginUser = dt.Rows[0]["NAME"].ToString();
                    pLoginUserRoll = dt.Rows[0]["ROLL"].ToString();
                    pLoginUserBackup = dt.Rows[0]["BACKUP"].ToString();
                    pLoginUserName = dt.Rows[0]["DOCTOR_NAME"].ToString();
                    pLoginUserRenkei = dt.Rows[0]["SUB5"].ToString();
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ログインエラー", ex);
                label3.Text = "ログインできません：" + ex.Message;
            }
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// AcceptButton and CancelButton map Enter to login and Esc to cancel. label3 starts empty
        /// and is red, for the error messages.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 24);
            this.label1.Name = "label1";
            this.label1.Text = "ユーザー名";
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new System.Drawing.Point(100, 20);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(200, 20);
            this.comboBox1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 60);
            this.label2.Name = "label2";
            this.label2.Text = "パスワード";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(100, 56);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(200, 19);
            this.textBox1.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(20, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(290, 30);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(130, 124);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.TabIndex = 2;
            this.button1.Text = "ログイン";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(220, 124);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 3;
            this.button2.Text = "キャンセル";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form6
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(324, 168);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form6";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUARIVO ログイン";
            this.Load += new System.EventHandler(this.Form6_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
