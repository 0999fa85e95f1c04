/*
 * Edits the settings for compressing created reports: whether to zip them, whether to set a
 * password and which one, whether to register a hash value, the destination folder, and whether to
 * open that folder afterwards. On load the stored settings are copied into the controls, and OK
 * writes the controls back and saves. Cancel closes through the button's designer-set DialogResult
 * without saving anything.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// 帳票アーカイブ設定（作成した帳票の圧縮）
    /// </summary>
    public partial class Form51 : Form
    {
        /// <summary>
        /// Settings holder that fills the controls on load and receives their values on OK. Both
        /// steps call ReLoad first.
        /// </summary>
        private SetDoc sd = new SetDoc();

        public Form51()
        {
            InitializeComponent();
        }

        private void Form51_Load(object sender, EventArgs e)
        {
            // Read the stored settings fresh so the dialog shows what is saved right now.
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.isZip;
            checkBox2.Checked = sd.appSettings.isZipPass;
            textBox1.Text = sd.appSettings.ZipPass;
            checkBox3.Checked = sd.appSettings.isZipHash;
            textBox2.Text = sd.appSettings.ZipFolder;
            checkBox4.Checked = sd.appSettings.OpenZipFolder;
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            // Only these six values come from the controls. Every other setting keeps the value
            // just reread.
            sd.appSettings.isZip = checkBox1.Checked;
            sd.appSettings.isZipPass = checkBox2.Checked;
            sd.appSettings.ZipPass = textBox1.Text;
            sd.appSettings.isZipHash = checkBox3.Checked;
            sd.appSettings.ZipFolder = textBox2.Text;
            sd.appSettings.OpenZipFolder = checkBox4.Checked;
            sd.Save();

            // An OK result tells the caller that settings were saved. Cancel returns without
            // reaching Save.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox2);
        }

        private void SelectFolder(TextBox tb)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            // Start browsing at the current text so an existing folder is preselected. On Cancel
            // the text box is left unchanged.
            fbd.SelectedPath = tb.Text;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                tb.Text = fbd.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "帳票を圧縮する";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(14, 42);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "パスワードをかける";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 72);
            this.label1.Name = "label1";
            this.label1.Text = "パスワード";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(170, 68);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(260, 19);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(14, 98);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Text = "算出値（ハッシュ値）を登録する";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 128);
            this.label2.Name = "label2";
            this.label2.Text = "圧縮先フォルダ";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(170, 124);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(260, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(436, 122);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(14, 154);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Text = "圧縮先のフォルダを開く";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(336, 200);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "OK";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(424, 200);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.Text = "キャンセル";
            // 
            // Form51
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(520, 240);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form51";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アーカイブ設定";
            this.Load += new System.EventHandler(this.Form51_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
    }
}
