/*
 * Lets the user pick a database table and edit or delete its rows directly in a grid, then write
 * the changes back to Firebird. Load lists the user tables that are not views, have a primary key
 * and are not USERS. Choosing one loads every row into dt and keeps the query in sSelect. Save
 * reuses sSelect so a command builder can generate the UPDATE and DELETE statements, and applies
 * dt's pending changes in one transaction. Each step logs errors and shows them in label1 instead
 * of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// データ編集（テーブルを選んで一覧で直接編集・行削除（Delete キー）し保存する。行の追加はしない）
    /// 選べるのは主キーのあるテーブル。ユーザー（パスワード）はユーザー管理で扱う
    /// </summary>
    public partial class Form52 : Form
    {
        private string _connectionString = Program.sConnectionString;

        //表示中のテーブル
        private string sSelect = "";
        /// <summary>
        /// Rows of the selected table, replaced on each selection, so unsaved edits to the previous
        /// table are dropped. It is null until a table is chosen, which Save checks.
        /// </summary>
        private DataTable dt;

        public Form52()
        {
            InitializeComponent();
        }

        /// <summary>
        /// テーブル一覧
        /// </summary>
        private void Form52_Load(object sender, EventArgs e)
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    // SYSTEM_FLAG 0 keeps user tables, and a null VIEW_BLR drops views. The
                    // primary key condition matters because the command builder needs a key to
                    // generate UPDATE and DELETE statements.
                    FbDataAdapter da = new FbDataAdapter("SELECT R.RDB$RELATION_NAME FROM RDB$RELATIONS R WHERE R.RDB$SYSTEM_FLAG = 0 AND R.RDB$VIEW_BLR IS NULL AND R.RDB$RELATION_NAME <> 'USERS'"
                        + " AND EXISTS (SELECT 1 FROM RDB$RELATION_CONSTRAINTS C WHERE C.RDB$RELATION_NAME = R.RDB$RELATION_NAME AND C.RDB$CONSTRAINT_TYPE = 'PRIMARY KEY') ORDER BY R.RDB$RELATION_NAME", conn);
                    DataTable tables = new DataTable();
                    da.Fill(tables);
                    foreach (DataRow row in tables.Rows)
                    {
                        // Catalog names come back blank-padded, so Trim is needed before the name
                        // is quoted into the SELECT.
                        comboBox1.Items.Add(row[0].ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("データ編集 テーブル一覧取得エラー", ex);
                label1.Text = "テーブルを取得できません：" + ex.Message;
            }
        }

        /// <summary>
        /// テーブルの選択 → 一覧
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            label1.Text = "";
            try
            {
                //テーブル名はDBの一覧から選んだもの
                sSelect = "SELECT * FROM \"" + comboBox1.Text + "\"";
                // sSelect is kept for Save, which must build its commands from the same query so
                // the columns match dt.
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    FbDataAdapter adapter = new FbDataAdapter(sSelect, conn);
                    dt = new DataTable();
                    adapter.Fill(dt);
                }
                dataGridView1.DataSource = dt;
                //バイト列（BLOB）は表示しない
                foreach (DataGridViewColumn col in dataGridView1.Columns)
                {
                    // BLOB columns arrive as byte[]. They are only hidden and stay in dt.
                    if (col.ValueType == typeof(byte[]))
                    {
                        col.Visible = false;
                    }
                }
                label1.Text = dt.Rows.Count.ToString() + "件";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("データ編集 取得エラー", ex);
                label1.Text = "データを取得できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (dt == null)
            {
                return;
            }
            try
            {
                // Push any cell still being edited into dt, through both the grid and the binding,
                // before Update reads the row states.
                dataGridView1.EndEdit();
                this.BindingContext[dt].EndCurrentEdit();
                int n;
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbTransaction trans = conn.BeginTransaction();
                    FbDataAdapter adapter = new FbDataAdapter(new FbCommand(sSelect, conn, trans));
                    FbCommandBuilder builder = new FbCommandBuilder(adapter);
                    // OverwriteChanges makes the generated statements match rows on the primary
                    // key only. Changes made by others since loading are then overwritten instead
                    // of raising a concurrency error.
                    builder.ConflictOption = ConflictOption.OverwriteChanges;
                    // Returns the number of rows affected. Rows removed with the Delete key become
                    // DELETE statements. If this throws, Commit is skipped and the message is
                    // shown.
                    n = adapter.Update(dt);
                    trans.Commit();
                }
                label1.Text = n.ToString() + "件保存しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("データ編集 保存エラー", ex);
                label1.Text = "保存できません：" + ex.Message;
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 16);
            this.label2.Name = "label2";
            this.label2.Text = "テーブル";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(70, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(200, 20);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 40);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(760, 460);
            this.dataGridView1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(12, 516);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(560, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(604, 510);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.TabIndex = 2;
            this.button1.Text = "保存";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(692, 510);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.TabIndex = 3;
            this.button2.Text = "閉じる";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form52
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 548);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Name = "Form52";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データ編集";
            this.Load += new System.EventHandler(this.Form52_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
