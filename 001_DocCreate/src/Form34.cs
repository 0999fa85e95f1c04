/*
 * Deletes data only after checking the logged-in user's password. The caller sets pLoginUserID and
 * must show the dialog with a Form1 owner. A wrong password or a failed check leaves the dialog
 * open with a red message. If the password matches, the owner's InitDB is run, and the dialog
 * closes with OK only when it returns 0. Afterwards the caller reads pRtn.
 */
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// DB初期化（ログイン中のユーザーのパスワードで確認し、Form1 の InitDB で患者データと画像を消す）
    /// </summary>
    public partial class Form34 : Form
    {
        private string _connectionString = Program.sConnectionString;

        /// <summary>
        /// The password typed in is checked against this user; the default of 0 must be replaced by
        /// the caller.
        /// </summary>
        public int pLoginUserID = 0;    //ログインユーザーのID
        /// <summary>
        /// Stays false after Cancel, a wrong password or a nonzero InitDB result.
        /// </summary>
        public bool pRtn = false;    //初期化したら true

        public Form34()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //パスワードの確認
            try
            {
                // This connection is used only for the password check and is disposed before
                // InitDB runs.
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    if (!Form24.CheckPassword(conn, pLoginUserID, textBox1.Text))
                    {
                        label3.Text = "パスワードが違います";
                        textBox1.Text = "";
                        textBox1.Select();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("DB初期化 パスワード確認エラー", ex);
                label3.Text = "パスワードを確認できません：" + ex.Message;
                return;
            }

            //初期化（Form1 の患者データ・画像の削除）
            Form1 form1 = (Form1)this.Owner;
            // A nonzero result from InitDB leaves the dialog open with no message and pRtn false.
            pRtn = (form1.InitDB() == 0);
            if (pRtn)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 60);
            this.label1.Text = "患者・文書・検査・紹介先・自院情報のデータと画像ファイルをすべて削除します。\r\n（ユーザー・定型文・マスタは残ります）元に戻せません。\r\n実行するにはログイン中のユーザーのパスワードを入力してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 88);
            this.label2.Name = "label2";
            this.label2.Text = "パスワード";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(100, 84);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(200, 19);
            this.textBox1.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(20, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(400, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(250, 140);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.TabIndex = 1;
            this.button1.Text = "初期化";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(340, 140);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 2;
            this.button2.Text = "キャンセル";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form34
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(444, 184);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form34";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DB初期化";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
