/*
 * Holds a read-only, scrolling text log: callers add lines with SetInfo and wipe it with LogClear.
 * A user close only hides the form, so the same instance keeps its text and can be shown again.
 * Closes for other reasons, such as application exit, go ahead.
 */
using System;
using System.Windows.Forms;

namespace DORLENIA
{
    /// <summary>
    /// 出力ログ画面（出力のたびにモードレスで表示する）
    /// </summary>
    public class FormLog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox1;

        public FormLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ログに1行追加する
        /// </summary>
        public void SetInfo(string sInfo)
        {
            textBox1.AppendText(sInfo + "\r\n");
        }

        /// <summary>
        /// ログを消去する
        /// </summary>
        public void LogClear()
        {
            textBox1.Clear();
        }

        /// <summary>
        /// 閉じるボタンでは隠すだけ（次の出力で再表示する）
        /// </summary>
        private void FormLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.TabIndex = 0;
            // 
            // FormLog
            // 
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.textBox1);
            this.Name = "FormLog";
            this.ShowInTaskbar = false;
            this.Text = "出力ログ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
