/*
 * Dialog for four settings used after a document is created: the IsDiedAi text, the IsRenkeiUpload
 * flag and two folder paths. Load copies them from freshly reloaded settings into the controls.
 * The two browse buttons share SelectFolder, which edits only the textbox passed to it. OK reloads
 * the settings again, writes just these four values and saves. Cancel closes through button4's
 * DialogResult, so any typed or browsed changes are dropped.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// 帳票作成後処理設定（死亡連絡票アプリの起動、地域連携へのアップロード）
    /// </summary>
    public partial class Form62 : Form
    {
        private SetDoc sd = new SetDoc();

        public Form62()
        {
            InitializeComponent();
        }

        private void Form62_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            // Kept as free text; whatever is typed here is saved unchanged on OK.
            textBox1.Text = sd.appSettings.IsDiedAi;
            checkBox1.Checked = sd.appSettings.IsRenkeiUpload;
            textBox2.Text = sd.appSettings.RenkeiUploadFolder;
            textBox3.Text = sd.appSettings.RenkeiFolder;
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.IsDiedAi = textBox1.Text;
            sd.appSettings.IsRenkeiUpload = checkBox1.Checked;
            sd.appSettings.RenkeiUploadFolder = textBox2.Text;
            sd.appSettings.RenkeiFolder = textBox3.Text;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox2);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SelectFolder(textBox3);
        }

        /// <summary>
        /// The dialog opens at the textbox's current path. Only an OK result replaces the text, and
        /// nothing reaches the settings until the form's OK button is pressed.
        /// </summary>
        private void SelectFolder(TextBox tb)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            fbd.SelectedPath = tb.Text;
            // Passing this makes the form the owner, so the folder dialog stays modal over it.
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                tb.Text = fbd.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "死亡連絡票アプリ起動（00～99）";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(204, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(260, 19);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 42);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "地域連携へのアップロードを行う";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 72);
            this.label2.Name = "label2";
            this.label2.Text = "アップロードするフォルダ";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(204, 68);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(260, 19);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(470, 66);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 100);
            this.label3.Name = "label3";
            this.label3.Text = "地域連携アップロードフォルダ";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(204, 96);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(260, 19);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(470, 94);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.Text = "参照...";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(364, 144);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.Text = "OK";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button4.Location = new System.Drawing.Point(452, 144);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 28);
            this.button4.Text = "キャンセル";
            // 
            // Form62
            // 
            this.AcceptButton = this.button3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.ClientSize = new System.Drawing.Size(548, 184);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form62";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "帳票作成後処理設定";
            this.Load += new System.EventHandler(this.Form62_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
