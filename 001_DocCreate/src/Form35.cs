/*
 * Imports referral destinations from a Shift_JIS comma-separated file into DESTINATION. The import
 * button checks that the file exists, then opens a parser and a connection. Inside one transaction
 * it numbers new rows upward from the table's current highest ID and inserts each line's first
 * thirteen fields, after an optional header skip. The count or the error goes into the red label;
 * errors are also logged, and the dialog stays open so the user can import again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.VisualBasic.FileIO;

namespace DocCreate
{
    /// <summary>
    /// 紹介先取込（CSV の行を DESTINATION に追加する）
    /// CSV（Shift_JIS）の列：種別, 医療機関名, 診療科, 検査１～５, 医師名, 電話番号, FAX番号, メールアドレス, 備考
    /// </summary>
    public partial class Form35 : Form
    {
        private string _connectionString = Program.sConnectionString;

        public Form35()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 参照
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
            // Called without an owner, unlike the pickers in the other dialogs.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// 取込
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // An empty path also fails this check, so no connection is opened.
            if (!System.IO.File.Exists(textBox1.Text))
            {
                label3.Text = "ファイルがありません";
                return;
            }
            int iCount = 0;
            try
            {
                using (TextFieldParser parser = new TextFieldParser(textBox1.Text, Encoding.GetEncoding("Shift_JIS")))
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");
                    conn.Open();
                    // Commit runs only after the last row, so an exception partway through leaves
                    // none of this file's rows committed.
                    FbTransaction trans = conn.BeginTransaction();

                    FbCommand cmd = new FbCommand("SELECT COALESCE(MAX(ID), 0) FROM DESTINATION", conn, trans);
                    // COALESCE gives 0 for an empty table, so the first imported row gets ID 1;
                    // with a highest ID of 42, three rows get 43, 44 and 45.
                    int id = Convert.ToInt32(cmd.ExecuteScalar());

                    cmd = new FbCommand("INSERT INTO DESTINATION (ID, CLASS, HOSP_NAME, KA, KENSA1, KENSA2, KENSA3, KENSA4, KENSA5, DOCTOR_NAME, TEL, FAX, EMAIL, BIKO, UPDATETIME)"
                        + " VALUES (@ID, @CLASS, @HOSP_NAME, @KA, @KENSA1, @KENSA2, @KENSA3, @KENSA4, @KENSA5, @DOCTOR_NAME, @TEL, @FAX, @EMAIL, @BIKO, CURRENT_TIMESTAMP)", conn, trans);
                    // CSV field i goes to sCol[i], so field order must follow the documented
                    // column order.
                    string[] sCol = { "@CLASS", "@HOSP_NAME", "@KA", "@KENSA1", "@KENSA2", "@KENSA3", "@KENSA4", "@KENSA5", "@DOCTOR_NAME", "@TEL", "@FAX", "@EMAIL", "@BIKO" };

                    //1行目は見出し
                    if (checkBox1.Checked && !parser.EndOfData)
                    {
                        parser.ReadFields();
                    }
                    while (!parser.EndOfData)
                    {
                        string[] fields = parser.ReadFields();
                        // The single command is reused, so each row's parameters are cleared and
                        // added again.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add("@ID", FbDbType.Integer).Value = ++id;
                        for (int i = 0; i < sCol.Length; i++)
                        {
                            // A short line fills the missing trailing columns with "": a line with
                            // three fields sets CLASS, HOSP_NAME and KA and leaves KENSA1 through
                            // BIKO empty. Fields beyond the thirteenth are ignored.
                            cmd.Parameters.Add(sCol[i], FbDbType.VarChar).Value = (i < fields.Length) ? fields[i].Trim() : "";
                        }
                        cmd.ExecuteNonQuery();
                        iCount++;
                    }
                    trans.Commit();
                }
                // Counts only inserted rows, so a file holding just a header reports 0.
                label3.Text = iCount.ToString() + "件取り込みました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("紹介先取込エラー", ex);
                label3.Text = "取り込めません：" + ex.Message;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // No DialogResult is set, so the caller gets Cancel whether or not anything was
            // imported.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Text = "CSVファイル";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(90, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(340, 19);
            this.textBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(436, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 26);
            this.button1.TabIndex = 1;
            this.button1.Text = "参照";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(90, 44);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "1行目は見出し";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(484, 30);
            this.label2.Text = "列（Shift_JIS）：種別, 医療機関名, 診療科, 検査１～５, 医師名, 電話番号, FAX番号, メールアドレス, 備考";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(12, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(484, 20);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(328, 132);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 3;
            this.button2.Text = "取込";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(416, 132);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.TabIndex = 4;
            this.button3.Text = "閉じる";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // Form35
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(508, 172);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form35";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "紹介先取込";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
    }
}
