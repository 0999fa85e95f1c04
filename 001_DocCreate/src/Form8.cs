/*
 * Edits the data-output settings held in SetDoc.appSettings through eight text boxes. On load the
 * settings are reloaded and copied into the boxes. On OK they are reloaded again, overwritten from
 * the boxes, saved, and the dialog closes with DialogResult.OK. Cancel is wired only through
 * CancelButton and button4.DialogResult, so it closes the modal dialog without calling Save.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// データ出力設定（HITACHIファイルポート）
    /// </summary>
    public partial class Form8 : Form
    {
        /// <summary>
        /// Settings holder shared by the load and OK handlers; each handler calls ReLoad first, so
        /// values never carry over from an earlier read.
        /// </summary>
        private SetDoc sd = new SetDoc();

        public Form8()
        {
            InitializeComponent();
        }

        private void Form8_Load(object sender, EventArgs e)
        {
            // Reload so the boxes show what is currently saved, not what this instance read when
            // it was constructed.
            sd.ReLoad();
            textBox1.Text = sd.appSettings.folder;
            textBox2.Text = sd.appSettings.encode;
            textBox3.Text = sd.appSettings.kaigyo;
            textBox4.Text = sd.appSettings.TonyoExe;
            textBox5.Text = sd.appSettings.outtype;
            textBox6.Text = sd.appSettings.zerosyori;
            textBox7.Text = sd.appSettings.keta;
            textBox8.Text = sd.appSettings.zeroume;
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.folder = textBox1.Text;
            sd.appSettings.encode = textBox2.Text;
            sd.appSettings.kaigyo = textBox3.Text;
            sd.appSettings.TonyoExe = textBox4.Text;
            sd.appSettings.outtype = textBox5.Text;
            sd.appSettings.zerosyori = textBox6.Text;
            sd.appSettings.keta = textBox7.Text;
            sd.appSettings.zeroume = textBox8.Text;
            // Every value is written back as raw text with no checks, so an empty box saves an
            // empty setting.
            sd.Save();

            // Setting DialogResult tells a ShowDialog caller that settings changed; Cancel leaves
            // it as Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox1);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SelectFile(textBox4);
        }

        private void SelectFolder(TextBox tb)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            // Start browsing from the path already typed; the box is only changed when the user
            // confirms with OK.
            fbd.SelectedPath = tb.Text;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                tb.Text = fbd.SelectedPath;
            }
        }

        private void SelectFile(TextBox tb)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "実行ファイル(*.exe)|*.exe|すべてのファイル(*.*)|*.*";
            // Preselect the current path; a blank box opens the dialog with no file chosen.
            ofd.FileName = tb.Text;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                tb.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// button4 has no Click handler; as CancelButton with DialogResult.Cancel it closes the
        /// dialog on Esc or click.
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
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Text = "出力フォルダ";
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
            this.label2.Text = "エンコード";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(170, 40);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(260, 19);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Text = "改行コード";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(170, 68);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(260, 19);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 100);
            this.label4.Name = "label4";
            this.label4.Text = "投与実行ファイル";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(170, 96);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(260, 19);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(436, 94);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.Text = "参照...";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 128);
            this.label5.Name = "label5";
            this.label5.Text = "出力形式";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(170, 124);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(260, 19);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 156);
            this.label6.Name = "label6";
            this.label6.Text = "零点処理";
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(170, 152);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(260, 19);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 184);
            this.label7.Name = "label7";
            this.label7.Text = "桁数";
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(170, 180);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(260, 19);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 212);
            this.label8.Name = "label8";
            this.label8.Text = "小数点以下の0を埋める";
            // 
            // textBox8
            // 
            this.textBox8.Location = new System.Drawing.Point(170, 208);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(260, 19);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(336, 256);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.Text = "OK";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button4.Location = new System.Drawing.Point(424, 256);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 28);
            this.button4.Text = "キャンセル";
            // 
            // Form8
            // 
            this.AcceptButton = this.button3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.ClientSize = new System.Drawing.Size(520, 296);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form8";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データ出力設定";
            this.Load += new System.EventHandler(this.Form8_Load);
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
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
