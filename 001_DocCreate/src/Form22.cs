/*
 * Maintains the template texts in FIXED: it lists them, loads the chosen one into the editors, and
 * adds, updates or deletes rows. iSelID is the shared state: 0 means the next register inserts a
 * new row, and any other value means it updates that ID. ShowFixed reloads the list after every
 * change and resets iSelID and the editors. Each list item carries its DataRow in Tag, so a
 * selection fills the editors without another query.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 定型文（FIXED の一覧・登録・変更・削除。診療情報の「定型」に出る）
    /// </summary>
    public partial class Form22 : Form
    {
        private string _connectionString = Program.sConnectionString;

        //選択中の定型文ID（0:新規）
        private int iSelID = 0;

        public Form22()
        {
            InitializeComponent();
        }

        private void Form22_Load(object sender, EventArgs e)
        {
            ShowFixed();
        }

        /// <summary>
        /// 定型文一覧
        /// </summary>
        private void ShowFixed()
        {
            listView1.Items.Clear();
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    FbDataAdapter adapter = new FbDataAdapter("SELECT ID, TITLE, CONTENT FROM FIXED ORDER BY ID", conn);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    foreach (DataRow row in dt.Rows)
                    {
                        ListViewItem item = new ListViewItem(row["TITLE"].ToString());
                        // Line breaks are flattened for the one-line column: CR is dropped and LF
                        // becomes a space, so two lines show as "a b".
                        item.SubItems.Add(row["CONTENT"].ToString().Replace("\r", "").Replace("\n", " "));
                        item.Tag = row;
                        listView1.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("定型文取得エラー", ex);
                label3.Text = "定型文を取得できません：" + ex.Message;
            }
            // Runs even after a load error, so after any reload nothing counts as selected and the
            // next register inserts.
            iSelID = 0;
            textBox1.Text = "";
            textBox2.Text = "";
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared. The editors and iSelID then keep
            // their values.
            if (listView1.SelectedItems.Count == 0)
            {
                return;
            }
            DataRow row = (DataRow)listView1.SelectedItems[0].Tag;
            iSelID = Convert.ToInt32(row["ID"]);
            textBox1.Text = row["TITLE"].ToString();
            textBox2.Text = row["CONTENT"].ToString();
            label3.Text = "";
        }

        /// <summary>
        /// 新規
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Clearing the selection raises SelectedIndexChanged with nothing selected, which
            // returns at once, so the resets below take effect.
            listView1.SelectedItems.Clear();
            iSelID = 0;
            textBox1.Text = "";
            textBox2.Text = "";
            label3.Text = "";
            textBox1.Select();
        }

        /// <summary>
        /// 登録（新規は追加、選択中は変更）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Only the content is required. An empty title is stored as "".
            if (textBox2.Text.Trim() == "")
            {
                label3.Text = "内容を入力してください";
                textBox2.Select();
                return;
            }
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbCommand cmd;
                    if (iSelID == 0)
                    {
                        // The new ID is one more than the current maximum, so IDs 1, 2 and 5 give
                        // 6, and an empty table gives 1.
                        cmd = new FbCommand("SELECT COALESCE(MAX(ID), 0) + 1 FROM FIXED", conn);
                        int id = Convert.ToInt32(cmd.ExecuteScalar());
                        //手入力の定型文（表示する、ORCA由来ではない）
                        cmd = new FbCommand("INSERT INTO FIXED (ID, TITLE, CONTENT, UPDATETIME, HYOJI, IS_ORCA) VALUES (@ID, @TITLE, @CONTENT, CURRENT_TIMESTAMP, 1, 0)", conn);
                        cmd.Parameters.Add("@ID", FbDbType.Integer).Value = id;
                    }
                    else
                    {
                        // An update changes only the title, content and timestamp. HYOJI and
                        // IS_ORCA keep their stored values.
                        cmd = new FbCommand("UPDATE FIXED SET TITLE = @TITLE, CONTENT = @CONTENT, UPDATETIME = CURRENT_TIMESTAMP WHERE ID = @ID", conn);
                        cmd.Parameters.Add("@ID", FbDbType.Integer).Value = iSelID;
                    }
                    // The title is trimmed, but the content is stored exactly as typed, line
                    // breaks included.
                    cmd.Parameters.Add("@TITLE", FbDbType.VarChar).Value = textBox1.Text.Trim();
                    cmd.Parameters.Add("@CONTENT", FbDbType.VarChar).Value = textBox2.Text;
                    cmd.ExecuteNonQuery();
                }
                // The reload resets iSelID to 0, so pressing register again right after saving
                // inserts another new row.
                ShowFixed();
                label3.Text = "登録しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("定型文登録エラー", ex);
                label3.Text = "登録できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // Does nothing unless a row was chosen from the list. Rows are deleted only after the
            // Yes confirmation below.
            if (iSelID == 0)
            {
                return;
            }
            if (MessageBox.Show("選択中の定型文を削除します。よろしいですか？", "定型文", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbCommand cmd = new FbCommand("DELETE FROM FIXED WHERE ID = @ID", conn);
                    cmd.Parameters.Add("@ID", FbDbType.Integer).Value = iSelID;
                    cmd.ExecuteNonQuery();
                }
                ShowFixed();
                label3.Text = "削除しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("定型文削除エラー", ex);
                label3.Text = "削除できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(520, 180);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "タイトル";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "内容";
            this.columnHeader2.Width = 360;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 208);
            this.label1.Name = "label1";
            this.label1.Text = "タイトル";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(80, 204);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(300, 19);
            this.textBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 236);
            this.label2.Name = "label2";
            this.label2.Text = "内容";
            // 
            // textBox2
            // 
            this.textBox2.AcceptsReturn = true;
            this.textBox2.Location = new System.Drawing.Point(80, 232);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(452, 100);
            this.textBox2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(12, 338);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(520, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 362);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.TabIndex = 3;
            this.button1.Text = "新規";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(100, 362);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 4;
            this.button2.Text = "登録";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(188, 362);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.TabIndex = 5;
            this.button3.Text = "削除";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(452, 362);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 28);
            this.button4.TabIndex = 6;
            this.button4.Text = "閉じる";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // Form22
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.ClientSize = new System.Drawing.Size(544, 402);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form22";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "定型文";
            this.Load += new System.EventHandler(this.Form22_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
