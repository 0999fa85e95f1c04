/*
 * Edits the patient-header import formats stored in AF_HEAD and AF_SUB with the same screen layout
 * as Form40, calling Form40's static helpers with these table names and its own item list. Load
 * builds the item table from sItem and binds it to the grid. Picking a list entry reads that
 * format into the grid, and New blanks it with iFormatID 0. Save validates and rewrites the header
 * and items in one transaction, then reselects the saved entry; Delete removes the items and then
 * the header. lstFormat and listBox1 are filled together, so a list index gives the FORMAT_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 頭書き取込フォーマット編集（AF_HEAD, AF_SUB）
    /// フォーマットは患者の頭書きファイル（CSV）の1行を患者情報（PATIENT, PATIENT_SUB）の項目に割り当てる。
    /// AF_SUB の1行が1項目：ITEM_NAME 取込先の列名、ITEM_TYPE 0:患者（PATIENT）1:患者追加情報（PATIENT_SUB）、
    /// 値の作り方は検査取込フォーマット（Form40）と同じ。
    /// </summary>
    public partial class Form44 : Form
    {
        private SetDoc sd = new SetDoc();

        //取込先の項目（ITEM_TYPE, ITEM_NAME, 表示名）
        private static readonly string[,] sItem = {
            { "0", "PTID", "患者番号" },
            { "0", "NAME", "氏名" },
            { "0", "NAME_KANA", "カナ氏名" },
            { "0", "BIRTH", "生年月日" },
            { "0", "SEX", "性別（1:男 2:女）" },
            { "1", "HOME_POST", "郵便番号" },
            { "1", "HOME_ADRS1", "住所1" },
            { "1", "HOME_ADRS2", "住所2" },
            { "1", "HOME_TEL1", "電話番号" } };

        //一覧のフォーマットID（listBox1 と同じ並び）、編集中のフォーマットID（0 は新規）
        private List<int> lstFormat = new List<int>();
        private int iFormatID = 0;
        private DataTable dtItem;

        private string _connectionString = Program.sConnectionString;

        public Form44()
        {
            InitializeComponent();
        }

        private void Form44_Load(object sender, EventArgs e)
        {
            //前回の位置と大きさ
            sd.ReLoad();
            this.Size = new System.Drawing.Size(sd.appSettings.frm44_width, sd.appSettings.frm44_height);
            // When both saved values are 0 or below, the form keeps its CenterParent start
            // position.
            if (sd.appSettings.frm44_top > 0 || sd.appSettings.frm44_left > 0)
            {
                this.Location = new System.Drawing.Point(sd.appSettings.frm44_left, sd.appSettings.frm44_top);
            }

            // The table is bound before SetGridHeader, which looks the grid columns up by name.
            dtItem = Form40.NewItemTable(sItem);
            dataGridView1.DataSource = dtItem;
            Form40.SetGridHeader(dataGridView1);
            ShowFormat();
        }

        private void Form44_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds of a minimized or maximized window are not stored, so the last normal ones
            // are kept.
            if (this.WindowState != FormWindowState.Normal)
            {
                return;
            }
            sd.ReLoad();
            sd.appSettings.frm44_top = this.Top;
            sd.appSettings.frm44_left = this.Left;
            sd.appSettings.frm44_width = this.Width;
            sd.appSettings.frm44_height = this.Height;
            sd.Save();
        }

        /// <summary>
        /// フォーマット一覧
        /// </summary>
        private void ShowFormat()
        {
            Form40.ShowFormat(listBox1, lstFormat, "AF_HEAD", "頭書き取込", _connectionString);
        }

        /// <summary>
        /// フォーマットの選択：見出しと項目を表示する
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedIndex < 0)
            {
                return;
            }
            iFormatID = lstFormat[listBox1.SelectedIndex];
            Form40.ShowFormat(iFormatID, textBox1, checkBox1, dtItem, "AF_HEAD", "AF_SUB", "頭書き取込", _connectionString);
        }

        /// <summary>
        /// 新規
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            iFormatID = 0;
            listBox1.ClearSelected();
            textBox1.Text = "";
            checkBox1.Checked = false;
            Form40.ShowItem(dtItem, null);
        }

        /// <summary>
        /// 保存（AF_HEAD を更新し、AF_SUB を入れ直す）
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (Form40.SaveFormat(ref iFormatID, textBox1, checkBox1, dataGridView1, dtItem, "AF_HEAD", "AF_SUB", "頭書き取込", _connectionString))
            {
                ShowFormat();
                // Setting SelectedIndex raises the selection handler, which reads the saved format
                // back; a missing ID gives -1 and no selection.
                listBox1.SelectedIndex = lstFormat.IndexOf(iFormatID);
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (Form40.DeleteFormat(iFormatID, textBox1.Text, "AF_HEAD", "AF_SUB", "頭書き取込", _connectionString))
            {
                // Blanks the fields and sets iFormatID to 0 before the list is reloaded without
                // the deleted entry.
                button1_Click(sender, e);
                ShowFormat();
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same layout as Form40; the grid disallows adding and deleting rows, so its rows stay
        /// those from sItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // listBox1
            //
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox1.Location = new System.Drawing.Point(10, 10);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 496);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(140, 13);
            this.label1.Name = "label1";
            this.label1.Text = "フォーマット名";
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(220, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(200, 19);
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(220, 33);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "1行目は見出し（読み飛ばす）";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(140, 55);
            this.label2.Name = "label2";
            this.label2.Text = "列：ファイルの列番号（1から）　固定値：列の指定がない時の値\r\n列1～3の値をつないで1項目にする";
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(140, 85);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(435, 421);
            //
            // button1
            //
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(10, 515);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 30);
            this.button1.Text = "新規";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // button2
            //
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(315, 515);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 30);
            this.button2.Text = "保存";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.Location = new System.Drawing.Point(405, 515);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 30);
            this.button3.Text = "削除";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // button4
            //
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button4.Location = new System.Drawing.Point(495, 515);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 30);
            this.button4.Text = "閉じる";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            //
            // Form44
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 555);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Name = "Form44";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "頭書き取込フォーマット編集";
            this.Load += new System.EventHandler(this.Form44_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form44_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
    }
}
