/*
 * Copies master data from ORCA into the local Firebird M_* tables. button1_Click walks the checked
 * kinds in order, fetches each with OrcaCon.GetMaster, turns every Master into a string array in
 * sCols column order, and hands it to SaveMaster. SaveMaster deletes and refills one table inside
 * a single transaction. The four arrays sKind, sTable, sCols and sName are parallel and indexed
 * alike, and that index also matches checkBox1..checkBox5. Each kind commits on its own, so a
 * failure on a later kind leaves earlier kinds already replaced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using ORCAConnect;

namespace DocCreate
{
    /// <summary>
    /// 日レセマスタからの取り込み（ORCA の病名・修飾語・診療行為・医薬品・特定器材マスタを M_* へ）
    /// </summary>
    public partial class Form9 : Form
    {
        private SetDoc sd = new SetDoc();

        //マスタの種類（OrcaCon.GetMaster の kind）、取込先テーブル、その列（並びは CSV の列順と同じ）
        internal static readonly string[] sKind = { "BYOMEI", "SYUSYOKU", "SINRYO", "IYAKUHIN", "KIZAI" };
        /// <summary>
        /// Same index as sKind: index i names the table that kind i replaces.
        /// </summary>
        internal static readonly string[] sTable = { "M_BYOMEI", "M_SYUSYOKU", "M_SINRYO", "M_IYAKUHIN", "M_KIZAI" };
        internal static readonly string[] sCols = { "CD, NAME, ICD10_1, ICD10_2", "CD, NAME", "CD, NAME", "CD, NAME, UNIT", "CD, NAME, UNIT" };
        internal static readonly string[] sName = { "病名", "修飾語", "診療行為", "医薬品", "特定器材" };

        public Form9()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取込（チェックしたマスタを ORCA から読み、入れ替える）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Array order must match sKind so that chk[i] controls kind i.
            CheckBox[] chk = { checkBox1, checkBox2, checkBox3, checkBox4, checkBox5 };
            string sMsg = "";
            this.Cursor = Cursors.WaitCursor;
            try
            {
                sd.ReLoad();
                OrcaCon oc = new OrcaCon(sd.appSettings.DBHost, sd.appSettings.DBUser, sd.appSettings.DBPass,
                                         sd.appSettings.DBPort, sd.appSettings.DBName, sd.appSettings.DBEncode);
                for (int i = 0; i < sKind.Length; i++)
                {
                    if (!chk[i].Checked)
                    {
                        continue;
                    }
                    label1.Text = sName[i] + "マスタを取り込んでいます...";
                    // Forces a repaint because the import runs on the UI thread and no messages
                    // are pumped during the loop.
                    label1.Refresh();

                    // A nonzero result counts as failure. Returning here skips later kinds, and
                    // the label keeps the counts of kinds already committed.
                    if (oc.GetMaster(sKind[i]) != 0)
                    {
                        ErrorLog.Write("ORCAマスタ取得エラー " + sName[i] + "：" + oc.ErrorMessage + " SQL:" + oc.ErrorSQL);
                        label1.Text = sMsg;
                        MessageBox.Show(sName[i] + "マスタをORCAから取得できませんでした\r\n" + oc.ErrorMessage);
                        return;
                    }
                    List<string[]> rows = new List<string[]>();
                    foreach (Master m in oc.MasterList)
                    {
                        // Only kind 0 (病名) has four columns, including the two ICD10 codes; the
                        // others take code, name and unit, matching sCols.
                        if (i == 0)
                        {
                            rows.Add(new string[] { m.CD, m.Name, m.ICD10_1, m.ICD10_2 });
                        }
                        else
                        {
                            rows.Add(new string[] { m.CD, m.Name, m.Unit });
                        }
                    }
                    int n = SaveMaster(i, rows);
                    sMsg += sName[i] + "：" + n + "件　";
                }
                label1.Text = sMsg + "取り込みました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ORCAマスタ取り込みエラー", ex);
                label1.Text = sMsg;
                MessageBox.Show("マスタを取り込めませんでした\r\n" + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// マスタの入れ替え（全件削除して登録、1トランザクション）。登録した件数を返す
        /// rows の各行は sCols[iKind] の列順。コードが空の行は飛ばし、同じコードは後の行で上書きする
        /// </summary>
        internal static int SaveMaster(int iKind, List<string[]> rows)
        {
            int n = 0;
            // Only the element count is used; the leading spaces Split leaves on later names do
            // not matter.
            string[] cols = sCols[iKind].Split(',');
            using (FbConnection conn = new FbConnection(Program.sConnectionString))
            {
                conn.Open();
                FbTransaction tran = conn.BeginTransaction();
                try
                {
                    // The delete shares the transaction with the inserts, so a rollback restores
                    // the old rows.
                    FbCommand cmd = new FbCommand("DELETE FROM " + sTable[iKind], conn, tran);
                    cmd.ExecuteNonQuery();

                    // Builds the placeholder list, e.g. four columns give "@p0, @p1, @p2, @p3".
                    string sVal = "@p0";
                    for (int c = 1; c < cols.Length; c++)
                    {
                        sVal += ", @p" + c;
                    }
                    // MATCHING (CD) turns a repeated code into an update, so the later row wins. n
                    // still counts each executed row, so it can exceed the rows left in the table.
                    cmd = new FbCommand("UPDATE OR INSERT INTO " + sTable[iKind] + " (" + sCols[iKind] + ") VALUES (" + sVal + ") MATCHING (CD)", conn, tran);
                    for (int c = 0; c < cols.Length; c++)
                    {
                        cmd.Parameters.Add("@p" + c, FbDbType.VarChar);
                    }
                    foreach (string[] row in rows)
                    {
                        // Rows with a blank code are neither stored nor counted.
                        if (row.Length == 0 || row[0].Trim() == "")
                        {
                            continue;
                        }
                        for (int c = 0; c < cols.Length; c++)
                        {
                            // Short rows are padded with empty strings, and extra elements beyond
                            // the column count are ignored.
                            cmd.Parameters[c].Value = (c < row.Length) ? row[c].Trim() : "";
                        }
                        cmd.ExecuteNonQuery();
                        n++;
                    }
                    tran.Commit();
                }
                catch
                {
                    // Undoes the delete and any inserts, then rethrows so button1_Click reports
                    // the error.
                    tran.Rollback();
                    throw;
                }
            }
            return n;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 15);
            this.label2.Name = "label2";
            this.label2.Text = "取り込むマスタを選んでください（登録済みのマスタは入れ替わります）";
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.Location = new System.Drawing.Point(30, 45);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "病名マスタ";
            //
            // checkBox2
            //
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.Location = new System.Drawing.Point(30, 70);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "修飾語マスタ";
            //
            // checkBox3
            //
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.Location = new System.Drawing.Point(30, 95);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Text = "診療行為マスタ";
            //
            // checkBox4
            //
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.Location = new System.Drawing.Point(30, 120);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Text = "医薬品マスタ";
            //
            // checkBox5
            //
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.Location = new System.Drawing.Point(30, 145);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Text = "特定器材マスタ";
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(200, 180);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 30);
            this.button1.Text = "取込";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(300, 180);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 30);
            this.button2.Text = "閉じる";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(20, 220);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(380, 40);
            //
            // Form9
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 270);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBox5);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form9";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "日レセマスタからの取り込み";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
    }
}
