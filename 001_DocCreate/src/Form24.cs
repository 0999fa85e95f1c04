/*
 * Lets the signed-in user replace their own password in USERS. The change handler first compares
 * the new and confirmation boxes locally. It then opens one connection, verifies the current
 * password with CheckPassword, and only after that runs the UPDATE on the same connection. The
 * caller puts the user's ID in pLoginUserID before showing the dialog. Success closes it with
 * DialogResult.OK; every failure leaves it open with the reason in the red label.
 */
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// パスワード変更（ログイン中のユーザーの USERS.PASSWORD）
    /// </summary>
    public partial class Form24 : Form
    {
        private string _connectionString = Program.sConnectionString;

        public int pLoginUserID = 0;    //ログインユーザーのID

        public Form24()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 変更
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Checked before any database work, so a mismatch opens no connection and keeps what
            // was typed in the current password box.
            if (textBox2.Text != textBox3.Text)
            {
                label4.Text = "新しいパスワードが確認と一致しません";
                textBox3.Select();
                return;
            }

            try
            {
                // One connection serves both the check and the update, and the using block
                // disposes it on every exit, including the early return for a wrong password.
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();

                    //現在のパスワードの確認
                    if (!CheckPassword(conn, pLoginUserID, textBox1.Text))
                    {
                        label4.Text = "現在のパスワードが違います";
                        textBox1.Text = "";
                        textBox1.Select();
                        return;
                    }

                    // Reached only after the current password matched; the ID in the WHERE clause
                    // limits the change to the signed-in user's row.
                    FbCommand cmd = new FbCommand("UPDATE USERS SET PASSWORD = @PASSWORD WHERE ID = @ID", conn);
                    cmd.Parameters.Add("@PASSWORD", FbDbType.VarChar).Value = textBox2.Text;
                    cmd.Parameters.Add("@ID", FbDbType.Integer).Value = pLoginUserID;
                    cmd.ExecuteNonQuery();
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorLog.Write("パスワード変更エラー", ex);
                label4.Text = "パスワードを変更できません：" + ex.Message;
            }
        }

        /// <summary>
        /// ユーザー id のパスワードが sPassword か（Form34 も使う）
        /// </summary>
        internal static bool CheckPassword(FbConnection conn, int id, string sPassword)
        {
            // Counts rows matching both ID and password, so a wrong ID and a wrong password both
            // give 0 and therefore false.
            FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM USERS WHERE ID = @ID AND PASSWORD = @PASSWORD", conn);
            cmd.Parameters.Add("@ID", FbDbType.Integer).Value = id;
            cmd.Parameters.Add("@PASSWORD", FbDbType.VarChar).Value = sPassword;
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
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
        /// AcceptButton and CancelButton make Enter run the change handler and Esc run the cancel
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 24);
            this.label1.Name = "label1";
            this.label1.Text = "現在のパスワード";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(160, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(180, 19);
            this.textBox1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 58);
            this.label2.Name = "label2";
            this.label2.Text = "新しいパスワード";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(160, 54);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new System.Drawing.Size(180, 19);
            this.textBox2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 92);
            this.label3.Name = "label3";
            this.label3.Text = "新しいパスワード（確認）";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(160, 88);
            this.textBox3.Name = "textBox3";
            this.textBox3.PasswordChar = '*';
            this.textBox3.Size = new System.Drawing.Size(180, 19);
            this.textBox3.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(20, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(320, 30);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(170, 154);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.TabIndex = 3;
            this.button1.Text = "変更";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(260, 154);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 4;
            this.button2.Text = "キャンセル";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form24
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(364, 198);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form24";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "パスワード変更";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
