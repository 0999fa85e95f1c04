using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// CSV出力テンプレート（VS_HEAD：テンプレート名と並び順、VS_SUB：出力する検査項目）
    /// 診療情報のデータ出力（Form3）が、選んだテンプレートの検査項目の結果を CSV に出力する
    /// </summary>
    public partial class Form28 : Form
    {
        //一覧のテンプレートID（listBox1 と同じ並び）、編集中のテンプレートID（0 は新規）
        private List<int> lstViewSet = new List<int>();
        private int iID = 0;
        private DataTable dtSub = new DataTable();
        //登録済みの検査項目（listBox2 と同じ並び）
        private DataTable dtKensa = new DataTable();

        private string _connectionString = Program.sConnectionString;

        public Form28()
        {
            InitializeComponent();
        }

        private void Form28_Load(object sender, EventArgs e)
        {
            dtSub.Columns.Add("CODE");
            dtSub.Columns.Add("NAME");
            dtSub.Columns.Add("CENTER");
            dataGridView1.DataSource = dtSub;
            dataGridView1.Columns["CODE"].HeaderText = "検査コード";
            dataGridView1.Columns["NAME"].HeaderText = "検査項目名";
            dataGridView1.Columns["CENTER"].HeaderText = "検査センター";
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbDataAdapter da = new FbDataAdapter("SELECT CODE, MAX(NAME) AS NAME FROM INSPECTION_SUB GROUP BY CODE ORDER BY CODE", conn);
                    da.Fill(dtKensa);
                }
                foreach (DataRow row in dtKensa.Rows)
                {
                    listBox2.Items.Add(Convert.ToString(row["CODE"]) + "　" + Convert.ToString(row["NAME"]));
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("検査項目取得エラー", ex);
            }
            ShowViewSet();
        }

        /// <summary>
        /// テンプレート一覧
        /// </summary>
        private void ShowViewSet()
        {
            listBox1.Items.Clear();
            lstViewSet.Clear();
            try
            {
                Form40.LoadList("SELECT ID, TITLE FROM VS_HEAD ORDER BY VIEW_ORDER, ID", lstViewSet, listBox1.Items, _connectionString);
            }
            catch (Exception ex)
            {
                ErrorLog.Write("CSV出力テンプレート取得エラー", ex);
                MessageBox.Show("テンプレートを読み込めませんでした\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// テンプレートの選択：名称と検査項目を表示する
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
            {
                return;
            }
            iID = lstViewSet[listBox1.SelectedIndex];
            textBox1.Text = Convert.ToString(listBox1.SelectedItem);
            dtSub.Rows.Clear();
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbDataAdapter da = new FbDataAdapter("SELECT CODE, NAME, CENTER FROM VS_SUB WHERE ID = @ID ORDER BY CODE", conn);
                    da.SelectCommand.Parameters.AddWithValue("@ID", iID);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    foreach (DataRow row in dt.Rows)
                    {
                        dtSub.Rows.Add(Convert.ToString(row["CODE"]), Convert.ToString(row["NAME"]), Convert.ToString(row["CENTER"]));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("CSV出力テンプレート取得エラー", ex);
                MessageBox.Show("テンプレートを読み込めませんでした\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 追加（登録済みの検査項目から）
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            foreach (int i in listBox2.SelectedIndices)
            {
                dtSub.Rows.Add(Convert.ToString(dtKensa.Rows[i]["CODE"]), Convert.ToString(dtKensa.Rows[i]["NAME"]), "");
            }
        }

        /// <summary>
        /// 新規
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            iID = 0;
            listBox1.ClearSelected();
            textBox1.Text = "";
            dtSub.Rows.Clear();
        }

        /// <summary>
        /// 保存（VS_HEAD を更新し、VS_SUB を入れ直す）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("テンプレート名を入力してください");
                return;
            }
            dataGridView1.EndEdit();
            List<string> lstCode = new List<string>();
            foreach (DataRow row in dtSub.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                string sCode = Convert.ToString(row["CODE"]).Trim();
                if (sCode == "")
                {
                    continue;
                }
                if (lstCode.Contains(sCode))
                {
                    MessageBox.Show("検査コード " + sCode + " が重複しています");
                    return;
                }
                lstCode.Add(sCode);
            }
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        FbCommand cmd;
                        if (iID == 0)
                        {
                            cmd = new FbCommand("SELECT COALESCE(MAX(ID), 0) + 1 FROM VS_HEAD", conn, tran);
                            iID = Convert.ToInt32(cmd.ExecuteScalar());
                            cmd = new FbCommand("INSERT INTO VS_HEAD (ID, TITLE, VIEW_ORDER) VALUES (@ID, @TITLE, (SELECT COALESCE(MAX(VIEW_ORDER), 0) + 1 FROM VS_HEAD))", conn, tran);
                        }
                        else
                        {
                            cmd = new FbCommand("UPDATE VS_HEAD SET TITLE = @TITLE WHERE ID = @ID", conn, tran);
                        }
                        cmd.Parameters.AddWithValue("@ID", iID);
                        cmd.Parameters.AddWithValue("@TITLE", textBox1.Text.Trim());
                        cmd.ExecuteNonQuery();

                        cmd = new FbCommand("DELETE FROM VS_SUB WHERE ID = @ID", conn, tran);
                        cmd.Parameters.AddWithValue("@ID", iID);
                        cmd.ExecuteNonQuery();
                        foreach (DataRow row in dtSub.Rows)
                        {
                            if (row.RowState == DataRowState.Deleted || Convert.ToString(row["CODE"]).Trim() == "")
                            {
                                continue;
                            }
                            cmd = new FbCommand("INSERT INTO VS_SUB (ID, CODE, NAME, CENTER) VALUES (@ID, @CODE, @NAME, @CENTER)", conn, tran);
                            cmd.Parameters.AddWithValue("@ID", iID);
                            cmd.Parameters.AddWithValue("@CODE", Convert.ToString(row["CODE"]).Trim());
                            cmd.Parameters.AddWithValue("@NAME", Convert.ToString(row["NAME"]));
                            cmd.Parameters.AddWithValue("@CENTER", Convert.ToString(row["CENTER"]));
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                    catch
                    {
                        tran.Rollback();
                        throw;
                    }
                }
                int id = iID;
                ShowViewSet();
                listBox1.SelectedIndex = lstViewSet.IndexOf(id);
            }
            catch (Exception ex)
            {
                ErrorLog.Write("CSV出力テンプレート保存エラー", ex);
                MessageBox.Show("テンプレートを保存できませんでした\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (iID == 0)
            {
                return;
            }
            if (MessageBox.Show("「" + textBox1.Text + "」を削除しますか？", "削除", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                Form40.DeleteHead("VS_HEAD", "VS_SUB", "ID", iID, _connectionString);
                button1_Click(sender, e);
                ShowViewSet();
            }
            catch (Exception ex)
            {
                ErrorLog.Write("CSV出力テンプレート削除エラー", ex);
                MessageBox.Show("テンプレートを削除できませんでした\r\n" + ex.Message);
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // listBox1
            //
            this.listBox1.Location = new System.Drawing.Point(10, 10);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(150, 400);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(170, 13);
            this.label1.Name = "label1";
            this.label1.Text = "テンプレート名";
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(250, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(200, 19);
            //
            // dataGridView1
            //
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(170, 40);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(360, 370);
            //
            // button5
            //
            this.button5.Location = new System.Drawing.Point(540, 200);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(50, 30);
            this.button5.Text = "←追加";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(600, 13);
            this.label2.Name = "label2";
            this.label2.Text = "登録済みの検査項目";
            //
            // listBox2
            //
            this.listBox2.Location = new System.Drawing.Point(600, 40);
            this.listBox2.Name = "listBox2";
            this.listBox2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox2.Size = new System.Drawing.Size(200, 370);
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(10, 420);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 30);
            this.button1.Text = "新規";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(540, 420);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 30);
            this.button2.Text = "保存";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(630, 420);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 30);
            this.button3.Text = "削除";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // button4
            //
            this.button4.Location = new System.Drawing.Point(720, 420);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 30);
            this.button4.Text = "閉じる";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            //
            // Form28
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 460);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form28";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSV出力テンプレート";
            this.Load += new System.EventHandler(this.Form28_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
