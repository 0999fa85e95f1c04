using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace DocCreate
{
    /// <summary>
    /// 検査マスタ取り込み（検査マスタの CSV を exe と同じフォルダの kensa.dat にする。DORLENIA が読む）
    /// CSV は Shift_JIS、1行1件、列は 名称,検査コード,レセプトコード,JLAC10コード
    /// </summary>
    public partial class Form13 : Form
    {
        public Form13()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 参照
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    textBox1.Text = ofd.FileName;
                }
            }
        }

        /// <summary>
        /// 取込（各行に4列あることを確かめてから kensa.dat に置き換える）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string sFile = textBox1.Text.Trim();
            if (sFile == "")
            {
                MessageBox.Show("検査マスタのファイルを指定してください");
                return;
            }
            try
            {
                int n = 0;
                using (TextFieldParser tfp = new TextFieldParser(sFile, Encoding.GetEncoding("Shift_JIS")))
                {
                    tfp.TextFieldType = FieldType.Delimited;
                    tfp.SetDelimiters(",");
                    while (!tfp.EndOfData)
                    {
                        string[] parts = tfp.ReadFields();
                        n++;
                        if (parts.Length < 4)
                        {
                            MessageBox.Show(n + "行目の列が足りません（名称,検査コード,レセプトコード,JLAC10コード）");
                            return;
                        }
                    }
                }
                File.Copy(sFile, Path.Combine(Application.StartupPath, "kensa.dat"), true);
                label1.Text = n + "件の検査マスタを取り込みました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("検査マスタ取り込みエラー", ex);
                MessageBox.Show("検査マスタを取り込めませんでした\r\n" + ex.Message);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 15);
            this.label2.Name = "label2";
            this.label2.Text = "検査マスタのCSVファイル（Shift_JIS　名称,検査コード,レセプトコード,JLAC10コード）";
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(15, 40);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(390, 19);
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(415, 38);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.Text = "参照";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(285, 75);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 30);
            this.button2.Text = "取込";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(385, 75);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(90, 30);
            this.button3.Text = "閉じる";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(15, 115);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(460, 20);
            //
            // Form13
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 145);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form13";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "検査マスタ取り込み";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
    }
}
