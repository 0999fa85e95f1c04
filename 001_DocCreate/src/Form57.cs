using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// 死相くんの実行ファイル選択
    /// OK で選んだファイルを psDiedAiFile に入れ、次からも使えるように DiedAi の設定ファイルに保存する
    /// </summary>
    public partial class Form57 : Form
    {
        public string psDiedAiFile = "";    //選択された実行ファイル

        public Form57()
        {
            InitializeComponent();
        }

        private void Form57_Load(object sender, EventArgs e)
        {
            DiedAiSetDoc ad = new DiedAiSetDoc();
            textBox1.Text = ad.appSettings.DiedAiExe;
        }

        /// <summary>
        /// 参照
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "実行ファイル(*.exe)|*.exe|すべてのファイル(*.*)|*.*";
            ofd.FileName = textBox1.Text;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                textBox1.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// OK
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            psDiedAiFile = textBox1.Text;

            //呼び出し元（Form1 の button13）が読む設定
            DiedAiSetDoc ad = new DiedAiSetDoc();
            ad.appSettings.DiedAiExe = psDiedAiFile;
            ad.Save();

            //一度読んだら保存しておく
            SetDoc sd = new SetDoc();
            sd.appSettings.DiedAiFile = psDiedAiFile;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Text = "死相くんの実行ファイルが見つかりません。実行ファイルを指定してください。";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(14, 40);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(390, 19);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(410, 38);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(60, 23);
            this.button3.Text = "参照...";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(302, 76);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(390, 76);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // Form57
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(484, 116);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form57";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "死相くんの実行ファイル選択";
            this.Load += new System.EventHandler(this.Form57_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
