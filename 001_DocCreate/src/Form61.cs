/*
 * Dialog with one checkbox for the ByomeiTenkiDate setting. Load reads it from freshly reloaded
 * settings, OK reloads again and then saves only this value, and Cancel closes through button2's
 * DialogResult without saving.
 */
using System;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// 転記設定
    /// </summary>
    public partial class Form61 : Form
    {
        /// <summary>
        /// Each dialog instance has its own SetDoc, so the values it shows are only as fresh as its
        /// last ReLoad.
        /// </summary>
        private SetDoc sd = new SetDoc();

        public Form61()
        {
            InitializeComponent();
        }

        private void Form61_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            checkBox1.Checked = sd.appSettings.ByomeiTenkiDate;
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            sd.appSettings.ByomeiTenkiDate = checkBox1.Checked;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(14, 14);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "転帰病名に日付を入れる";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(330, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(418, 60);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // Form61
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(514, 100);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form61";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "転記設定";
            this.Load += new System.EventHandler(this.Form61_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
