/*
 * Dialog for editing the ORCA database connection settings stored in SetDoc's appSettings. On load
 * it copies the stored values into a checkbox and six text boxes. OK reloads the settings, writes
 * the edited fields back, saves, and closes with DialogResult.OK. The connection test uses the
 * typed values directly and saves nothing. Cancel closes through CancelButton and button2's
 * DialogResult without touching the settings.
 */
using System;
using System.Windows.Forms;
using ORCAConnect;

namespace DocCreate
{
    /// <summary>
    /// ORCA接続設定（ORCA のデータベースへの接続先）
    /// </summary>
    public partial class Form2 : Form
    {
        /// <summary>
        /// Settings holder shared by the load and OK handlers, each of which calls ReLoad before
        /// using it.
        /// </summary>
        private SetDoc sd = new SetDoc();

        public Form2()
        {
            InitializeComponent();
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            // Reloading first makes the form show what is currently stored.
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.OrcaCon;
            textBox1.Text = sd.appSettings.DBHost;
            textBox2.Text = sd.appSettings.DBUser;
            textBox3.Text = sd.appSettings.DBPass;
            textBox4.Text = sd.appSettings.DBPort;
            textBox5.Text = sd.appSettings.DBName;
            textBox6.Text = sd.appSettings.DBEncode;
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.OrcaCon = checkBox1.Checked;
            sd.appSettings.DBHost = textBox1.Text;
            sd.appSettings.DBUser = textBox2.Text;
            sd.appSettings.DBPass = textBox3.Text;
            sd.appSettings.DBPort = textBox4.Text;
            sd.appSettings.DBName = textBox5.Text;
            sd.appSettings.DBEncode = textBox6.Text;
            // Only this call persists the edits; closing by any other route leaves the stored
            // settings unchanged.
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 接続テスト（入力中の接続先で ORCA に接続してみる）
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Built from the text boxes, not from saved settings, so unsaved edits can be
                // tested before pressing OK.
                OrcaCon oc = new OrcaCon(textBox1.Text, textBox2.Text, textBox3.Text, textBox4.Text, textBox5.Text, textBox6.Text);
                // A return of 0 means connected; any other value shows the object's ErrorMessage.
                if (oc.ConnectCheck() == 0)
                {
                    label7.Text = "接続できました";
                }
                else
                {
                    label7.Text = "接続できません：" + oc.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                label7.Text = "接続できません：" + ex.Message;
            }
            // Reached on both success and exception paths because the catch handles every
            // exception.
            this.Cursor = Cursors.Default;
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
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "ORCAと接続する";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Text = "ホスト名";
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
            this.label2.Text = "ユーザー";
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
            this.label3.Text = "パスワード";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(170, 96);
            this.textBox3.Name = "textBox3";
            this.textBox3.PasswordChar = '*';
            this.textBox3.Size = new System.Drawing.Size(260, 19);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 128);
            this.label4.Name = "label4";
            this.label4.Text = "ポート番号";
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
            this.label5.Text = "データベース名";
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
            this.label6.Text = "エンコード";
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(170, 180);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(260, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(336, 228);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(424, 228);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(12, 228);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(90, 28);
            this.button3.Text = "接続テスト";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(496, 20);
            // 
            // Form2
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(520, 268);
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
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ORCA接続設定";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// textBox1 to textBox6 hold host, user, password, port, database name and encoding, in the
        /// same order the load and OK handlers use.
        /// </summary>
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
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label7;
    }
}
