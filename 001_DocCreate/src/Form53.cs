/*
 * Edits the settings for sharing data through a server: whether network mode is on, the server or
 * host, the share name, the base folder, and whether folder layout type 2 is used. Load copies the
 * stored settings into the controls. OK rereads them, writes back the five values and saves, while
 * Cancel closes without saving.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// ネットワーク設定（データを共有するサーバ）
    /// </summary>
    public partial class Form53 : Form
    {
        /// <summary>
        /// Settings holder, reread on load and again just before saving.
        /// </summary>
        private SetDoc sd = new SetDoc();

        public Form53()
        {
            InitializeComponent();
        }

        private void Form53_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.isNetwork;
            textBox1.Text = sd.appSettings.NetworkIP;
            textBox2.Text = sd.appSettings.NetworkShare;
            textBox3.Text = sd.appSettings.NetworkFolder;
            checkBox2.Checked = sd.appSettings.IsHBtype2;
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            // Only these five values come from the controls. Other settings keep their freshly
            // reread values.
            sd.appSettings.isNetwork = checkBox1.Checked;
            sd.appSettings.NetworkIP = textBox1.Text;
            sd.appSettings.NetworkShare = textBox2.Text;
            sd.appSettings.NetworkFolder = textBox3.Text;
            sd.appSettings.IsHBtype2 = checkBox2.Checked;
            sd.Save();

            // An OK result tells the caller that the settings were saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox3);
        }

        private void SelectFolder(TextBox tb)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            // Opens at the current base folder. The text box changes only when the user confirms.
            fbd.SelectedPath = tb.Text;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                tb.Text = fbd.SelectedPath;
            }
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
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "ネットワーク設定を行う";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Text = "サーバまたはホスト";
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
            this.label2.Text = "共有名";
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
            this.label3.Text = "基本フォルダ";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(170, 96);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(260, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(436, 94);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(14, 126);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "フォルダ構成タイプ２を利用する";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(336, 172);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "OK";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(424, 172);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.Text = "キャンセル";
            // 
            // Form53
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(520, 212);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form53";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ネットワーク設定";
            this.Load += new System.EventHandler(this.Form53_Load);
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
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
    }
}
