/*
 * Edits two folder paths in the settings: a backup destination and a data folder. Load shows both;
 * when no data folder is saved, it shows the program's data directory instead. Both browse buttons
 * go through one folder picker that starts at the box's current text. OK reloads the settings,
 * writes both boxes as typed, saves and closes with OK; Cancel closes without saving.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// バックアップ設定（終了時のバックアップ先と、バックアップするデータフォルダ）
    /// </summary>
    public partial class Form33 : Form
    {
        private SetDoc sd = new SetDoc();

        public Form33()
        {
            InitializeComponent();
        }

        private void Form33_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            textBox1.Text = sd.appSettings.BackupFolder;
            textBox2.Text = sd.appSettings.DataFolder;
            //未設定ならこのプログラムのデータフォルダ（db と image を持つ）
            if (textBox2.Text == "")
            {
                // The trailing separator is stripped, so a directory ending in "\" is shown, and
                // saved on OK, without it, e.g. "D:\data\" becomes "D:\data".
                textBox2.Text = Program.sDataDir.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            // The text is saved unchecked; an empty or missing folder is stored as it is.
            sd.appSettings.BackupFolder = textBox1.Text;
            sd.appSettings.DataFolder = textBox2.Text;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox1);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox2);
        }

        /// <summary>
        /// If the dialog is cancelled, the box keeps its old text.
        /// </summary>
        private void SelectFolder(TextBox tb)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            fbd.SelectedPath = tb.Text;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                tb.Text = fbd.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "バックアップ先フォルダ";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(170, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(260, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(436, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Text = "データフォルダ";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(170, 40);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(260, 19);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(436, 38);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.Text = "参照...";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(336, 88);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.Text = "OK";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button4.Location = new System.Drawing.Point(424, 88);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 28);
            this.button4.Text = "キャンセル";
            // 
            // Form33
            // 
            this.AcceptButton = this.button3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.ClientSize = new System.Drawing.Size(520, 128);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form33";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "バックアップ設定";
            this.Load += new System.EventHandler(this.Form33_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
