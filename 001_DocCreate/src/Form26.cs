/*
 * Lists the rows of USERS and lets the user add, edit and delete them through one set of input
 * fields. ShowUsers refills the list, storing each DataRow in its item's Tag, then resets the
 * inputs to the new-user state. Selecting an item copies that row into the fields and sets iSelID
 * to its ID. The save handler inserts when iSelID is 0 and updates otherwise, and both save and
 * delete reload the list on success. Before a demotion or deletion, HasOtherAdmin makes sure at
 * least one other user with ROLL "0" would remain.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// ユーザー管理（USERS の一覧・登録・変更・削除）
    /// 管理者（ROLL "0"）が一人もいなくなる削除・変更はしない
    /// </summary>
    public partial class Form26 : Form
    {
        private string _connectionString = Program.sConnectionString;

        //選択中のユーザーID（0:新規）
        private int iSelID = 0;

        public Form26()
        {
            InitializeComponent();
        }

        private void Form26_Load(object sender, EventArgs e)
        {
            ShowUsers();
        }

        /// <summary>
        /// ユーザー一覧
        /// </summary>
        private void ShowUsers()
        {
            // Clearing first keeps rows from a previous load out of the list; if the query fails,
            // the list stays empty.
            listView1.Items.Clear();
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    // BACKUP and DOCTOR are read but not shown as columns; they travel in the Tag
                    // row so the selection handler can set the check boxes.
                    FbDataAdapter adapter = new FbDataAdapter("SELECT ID, NAME, ROLL, BACKUP, DOCTOR, DOCTOR_NAME, SUB2 FROM USERS ORDER BY ID", conn);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);
                    foreach (DataRow row in dt.Rows)
                    {
                        ListViewItem item = new ListViewItem(row["ID"].ToString());
                        item.SubItems.Add(row["NAME"].ToString());
                        // Only ROLL "0" shows as administrator; any other value, including null,
                        // shows as general.
                        item.SubItems.Add(row["ROLL"].ToString() == "0" ? "管理者" : "一般");
                        item.SubItems.Add(row["DOCTOR_NAME"].ToString());
                        item.SubItems.Add(row["SUB2"].ToString());
                        item.Tag = row;
                        listView1.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ユーザー一覧取得エラー", ex);
                label6.Text = "ユーザーを取得できません：" + ex.Message;
            }
            // Runs after the try/catch, so the inputs return to the new-user state whether or not
            // the load succeeded, and any earlier selected ID is dropped.
            ClearInput();
        }

        /// <summary>
        /// 入力欄のクリア（新規）
        /// </summary>
        private void ClearInput()
        {
            iSelID = 0;
            textBox1.Text = "";
            textBox2.Text = "";
            // Index 1 is the general role, so a new user defaults to non-admin.
            comboBox1.SelectedIndex = 1;
            checkBox1.Checked = false;
            checkBox2.Checked = false;
            textBox3.Text = "";
            textBox4.Text = "";
        }

        /// <summary>
        /// ほかに管理者がいるか
        /// </summary>
        private bool HasOtherAdmin(FbConnection conn, int id)
        {
            // Excludes the given ID, so the count answers whether an administrator other than this
            // user exists. With admins 1 and 3, passing 1 counts one row and returns true; with
            // only admin 1, it returns false.
            FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM USERS WHERE ROLL = '0' AND ID <> @ID", conn);
            cmd.Parameters.Add("@ID", FbDbType.Integer).Value = id;
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection also raises this event with nothing selected; returning here
            // leaves iSelID and the fields as they were.
            if (listView1.SelectedItems.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so the first selected item is the only one; its Tag holds the
            // DataRow stored by ShowUsers.
            DataRow row = (DataRow)listView1.SelectedItems[0].Tag;
            iSelID = Convert.ToInt32(row["ID"]);
            textBox1.Text = row["NAME"].ToString();
            // The password box is emptied because an empty password on save means the stored
            // password is kept.
            textBox2.Text = "";
            comboBox1.SelectedIndex = (row["ROLL"].ToString() == "0") ? 0 : 1;
            checkBox1.Checked = (row["BACKUP"].ToString() == "1");
            checkBox2.Checked = (row["DOCTOR"].ToString() == "1");
            textBox3.Text = row["DOCTOR_NAME"].ToString();
            textBox4.Text = row["SUB2"].ToString();
            label6.Text = "";
        }

        /// <summary>
        /// 新規
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Clearing the selection raises the selection handler, which returns at once;
            // ClearInput then sets iSelID to 0 so the next save inserts.
            listView1.SelectedItems.Clear();
            ClearInput();
            label6.Text = "";
            textBox1.Select();
        }

        /// <summary>
        /// 登録（新規は追加、選択中は変更。変更のときパスワードが空欄なら今のまま）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "")
            {
                label6.Text = "ユーザー名を入力してください";
                textBox1.Select();
                return;
            }
            // Index 0 is administrator and maps to "0"; every other state, including no selection,
            // maps to "1".
            string sRoll = (comboBox1.SelectedIndex == 0) ? "0" : "1";

            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbCommand cmd;
                    if (iSelID == 0)
                    {
                        // The new ID is one past the current maximum, or 1 when the table is
                        // empty; with IDs 1, 2 and 5, the new user gets 6.
                        cmd = new FbCommand("SELECT COALESCE(MAX(ID), 0) + 1 FROM USERS", conn);
                        int id = Convert.ToInt32(cmd.ExecuteScalar());

                        // SUB1 is set to an empty string on insert and is not touched by the
                        // update path.
                        cmd = new FbCommand("INSERT INTO USERS (ID, NAME, PASSWORD, ROLL, BACKUP, DOCTOR, DOCTOR_NAME, SUB1, SUB2) VALUES (@ID, @NAME, @PASSWORD, @ROLL, @BACKUP, @DOCTOR, @DOCTOR_NAME, '', @SUB2)", conn);
                        cmd.Parameters.Add("@ID", FbDbType.Integer).Value = id;
                        cmd.Parameters.Add("@PASSWORD", FbDbType.VarChar).Value = textBox2.Text;
                    }
                    else
                    {
                        // Only a change that leaves this user non-admin is checked. With admin 1
                        // and general user 2, turning user 1 into a general user finds no other
                        // admin and is refused.
                        if (sRoll != "0" && !HasOtherAdmin(conn, iSelID))
                        {
                            label6.Text = "管理者が一人もいなくなるため変更できません";
                            return;
                        }
                        string sql = "UPDATE USERS SET NAME = @NAME, ROLL = @ROLL, BACKUP = @BACKUP, DOCTOR = @DOCTOR, DOCTOR_NAME = @DOCTOR_NAME, SUB2 = @SUB2";
                        // The SQL is assembled before the command text is set so that PASSWORD,
                        // with its parameter, joins the SET list only when a new password was
                        // typed.
                        cmd = new FbCommand();
                        if (textBox2.Text != "")
                        {
                            sql += ", PASSWORD = @PASSWORD";
                            cmd.Parameters.Add("@PASSWORD", FbDbType.VarChar).Value = textBox2.Text;
                        }
                        cmd.CommandText = sql + " WHERE ID = @ID";
                        cmd.Connection = conn;
                        cmd.Parameters.Add("@ID", FbDbType.Integer).Value = iSelID;
                    }
                    // These parameters are shared by both paths; BACKUP and DOCTOR are stored as
                    // "1" or "0".
                    cmd.Parameters.Add("@NAME", FbDbType.VarChar).Value = textBox1.Text.Trim();
                    cmd.Parameters.Add("@ROLL", FbDbType.VarChar).Value = sRoll;
                    cmd.Parameters.Add("@BACKUP", FbDbType.VarChar).Value = checkBox1.Checked ? "1" : "0";
                    cmd.Parameters.Add("@DOCTOR", FbDbType.VarChar).Value = checkBox2.Checked ? "1" : "0";
                    cmd.Parameters.Add("@DOCTOR_NAME", FbDbType.VarChar).Value = textBox3.Text.Trim();
                    cmd.Parameters.Add("@SUB2", FbDbType.VarChar).Value = textBox4.Text.Trim();
                    cmd.ExecuteNonQuery();
                }
                // Reloading also resets the inputs and iSelID to the new-user state, so a
                // following save would insert.
                ShowUsers();
                label6.Text = "登録しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ユーザー登録エラー", ex);
                label6.Text = "登録できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // Nothing is deleted while the fields describe a new user.
            if (iSelID == 0)
            {
                return;
            }
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    // Runs for any selected user before the confirmation. For a general user it
                    // fails only when no administrator exists at all.
                    if (!HasOtherAdmin(conn, iSelID))
                    {
                        label6.Text = "管理者が一人もいなくなるため削除できません";
                        return;
                    }
                    // Any answer but Yes ends without deleting, and the using block still closes
                    // the connection.
                    if (MessageBox.Show("ユーザー「" + textBox1.Text + "」を削除します。よろしいですか？", "ユーザー管理", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                    FbCommand cmd = new FbCommand("DELETE FROM USERS WHERE ID = @ID", conn);
                    cmd.Parameters.Add("@ID", FbDbType.Integer).Value = iSelID;
                    cmd.ExecuteNonQuery();
                }
                ShowUsers();
                label6.Text = "削除しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ユーザー削除エラー", ex);
                label6.Text = "削除できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// CancelButton makes Esc close the form. The list is single-select with full-row
        /// selection, which the selection handler relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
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
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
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
            this.columnHeader1.Text = "ID";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "ユーザー名";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "権限";
            this.columnHeader3.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "医師名";
            this.columnHeader4.Width = 140;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "診療科";
            this.columnHeader5.Width = 120;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 208);
            this.label1.Name = "label1";
            this.label1.Text = "ユーザー名";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(100, 204);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(160, 19);
            this.textBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(280, 208);
            this.label2.Name = "label2";
            this.label2.Text = "パスワード";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(360, 204);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new System.Drawing.Size(160, 19);
            this.textBox2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 240);
            this.label3.Name = "label3";
            this.label3.Text = "権限";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "管理者",
            "一般"});
            this.comboBox1.Location = new System.Drawing.Point(100, 236);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 20);
            this.comboBox1.TabIndex = 3;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(220, 238);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "バックアップ";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(330, 238);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.TabIndex = 5;
            this.checkBox2.Text = "医師";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 272);
            this.label4.Name = "label4";
            this.label4.Text = "医師名（姓 名）";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(100, 268);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(160, 19);
            this.textBox3.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(280, 272);
            this.label5.Name = "label5";
            this.label5.Text = "診療科";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(360, 268);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(160, 19);
            this.textBox4.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(12, 298);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(520, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 324);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.TabIndex = 8;
            this.button1.Text = "新規";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(100, 324);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 9;
            this.button2.Text = "登録";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(188, 324);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.TabIndex = 10;
            this.button3.Text = "削除";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(452, 324);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 28);
            this.button4.TabIndex = 11;
            this.button4.Text = "閉じる";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // Form26
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.ClientSize = new System.Drawing.Size(544, 364);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form26";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ユーザー管理";
            this.Load += new System.EventHandler(this.Form26_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
