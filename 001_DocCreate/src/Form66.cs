/*
 * Edits how the patient list is shown: column order and visibility, odd-row and selected-row
 * colours, selected-row text and the birth-date format. Load reloads the settings and rebuilds the
 * column order from PatientListCol1d to PatientListCol8d, where each value is the column number
 * placed at that position. Bad or repeated numbers are dropped and missing columns appended, so
 * the list always holds all eight names once. Colours live in cAlter and cSelRow, are previewed on
 * panel1 and panel2, and change through ColorDialog. OK reloads, writes order and visibility by
 * property name through reflection, then colours and flags, and saves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DocCreate
{
    /// <summary>
    /// 患者一覧編集（列の並びと表示、奇数行・選択行の色、選択行の文字、生年月日の表示）
    /// OK で保存して DialogResult.OK を返し、呼び出し元（Form1）が一覧に反映する
    /// </summary>
    public partial class Form66 : Form
    {
        private SetDoc sd = new SetDoc();

        //患者一覧の列（列番号 1～8 の順）
        private string[] sColName = { "マーク", "患者番号", "氏名", "カナ氏名", "生年月日", "年齢", "性別", "最終来院日" };

        /// <summary>
        /// Current odd-row colour. Only R, G and B are saved on OK, so any alpha from the dialog is
        /// lost.
        /// </summary>
        private Color cAlter;
        /// <summary>
        /// Falls back to SystemColors.Highlight when no custom selected-row colour is stored.
        /// </summary>
        private Color cSelRow;

        public Form66()
        {
            InitializeComponent();
        }

        private void Form66_Load(object sender, EventArgs e)
        {
            sd.ReLoad();

            //列の並び（PatientListColNd は表示位置 N の列番号）と表示
            List<int> lOrder = new List<int>();
            for (int i = 1; i <= 8; i++)
            {
                // MySetting must expose int properties PatientListCol1d to PatientListCol8d and
                // bool properties PatientListCol1v to PatientListCol8v. Otherwise GetProperty
                // returns null or the cast fails, and Load throws.
                int iCol = (int)GetSetting("PatientListCol" + i + "d");
                // Example: stored values 3, 1, 3, 9, … keep 3 and 1, skipping the repeated 3 and
                // the out-of-range 9.
                if (iCol >= 1 && iCol <= 8 && !lOrder.Contains(iCol))
                {
                    lOrder.Add(iCol);
                }
            }
            // Continuing the example, columns 2, 4, 5, 6, 7 and 8 are appended, giving the order
            // 3, 1, 2, 4, 5, 6, 7, 8.
            for (int iCol = 1; iCol <= 8; iCol++)
            {
                if (!lOrder.Contains(iCol))
                {
                    lOrder.Add(iCol);
                }
            }
            foreach (int iCol in lOrder)
            {
                // Visibility is keyed by column number, not position, so a column keeps its check
                // mark wherever it sits.
                checkedListBox1.Items.Add(sColName[iCol - 1], (bool)GetSetting("PatientListCol" + iCol + "v"));
            }

            checkBox1.Checked = sd.appSettings.ViewAlter;
            // Color.FromArgb throws ArgumentException if any stored component is outside 0 to 255.
            cAlter = Color.FromArgb(sd.appSettings.AlterColorR, sd.appSettings.AlterColorG, sd.appSettings.AlterColorB);
            panel1.BackColor = cAlter;

            // Any negative component means no custom colour. For example, -1, -1, -1 leaves
            // checkBox2 unchecked and previews Highlight.
            checkBox2.Checked = (sd.appSettings.SelRowColorR >= 0 && sd.appSettings.SelRowColorG >= 0 && sd.appSettings.SelRowColorB >= 0);
            cSelRow = checkBox2.Checked ? Color.FromArgb(sd.appSettings.SelRowColorR, sd.appSettings.SelRowColorG, sd.appSettings.SelRowColorB) : SystemColors.Highlight;
            panel2.BackColor = cSelRow;

            checkBox3.Checked = sd.appSettings.SelRowBlack;
            checkBox4.Checked = sd.appSettings.SelRowBold;

            // Any BirthType other than 1 selects the long form.
            radioButton1.Checked = (sd.appSettings.BirthType != 1);
            radioButton2.Checked = (sd.appSettings.BirthType == 1);
        }

        /// <summary>
        /// OK（保存して閉じる）
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //他の画面の設定を上書きしないように読み直してから保存する
            sd.ReLoad();
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                // Maps the item text back to its column number, so the list must hold exactly the
                // sColName strings. Example: if sColName[2] is at the top, iCol is 3 and
                // PatientListCol1d becomes 3.
                int iCol = Array.IndexOf(sColName, checkedListBox1.Items[i].ToString()) + 1;
                SetSetting("PatientListCol" + (i + 1) + "d", iCol);
                SetSetting("PatientListCol" + iCol + "v", checkedListBox1.GetItemChecked(i));
            }

            sd.appSettings.ViewAlter = checkBox1.Checked;
            sd.appSettings.AlterColorR = cAlter.R;
            sd.appSettings.AlterColorG = cAlter.G;
            sd.appSettings.AlterColorB = cAlter.B;

            //選択行の色を指定しないときは -1
            sd.appSettings.SelRowColorR = checkBox2.Checked ? cSelRow.R : -1;
            sd.appSettings.SelRowColorG = checkBox2.Checked ? cSelRow.G : -1;
            sd.appSettings.SelRowColorB = checkBox2.Checked ? cSelRow.B : -1;

            sd.appSettings.SelRowBlack = checkBox3.Checked;
            sd.appSettings.SelRowBold = checkBox4.Checked;

            // The long form is stored as 0, even if the loaded value was some other non-1 number.
            sd.appSettings.BirthType = radioButton2.Checked ? 1 : 0;
            sd.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// ▲（選択した列を前へ）
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            MoveItem(-1);
        }

        /// <summary>
        /// ▼（選択した列を後へ）
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            MoveItem(1);
        }

        private void MoveItem(int iMove)
        {
            int iIdx = checkedListBox1.SelectedIndex;
            // Nothing happens with no selection or when the move would pass either end of the
            // list.
            if (iIdx < 0 || iIdx + iMove < 0 || iIdx + iMove >= checkedListBox1.Items.Count)
            {
                return;
            }
            object oItem = checkedListBox1.Items[iIdx];
            // The check state is captured first, because RemoveAt drops it and Insert adds the
            // item unchecked.
            bool bChecked = checkedListBox1.GetItemChecked(iIdx);
            checkedListBox1.Items.RemoveAt(iIdx);
            checkedListBox1.Items.Insert(iIdx + iMove, oItem);
            checkedListBox1.SetItemChecked(iIdx + iMove, bChecked);
            // Reselecting at the new index lets repeated clicks keep moving the same column.
            checkedListBox1.SelectedIndex = iIdx + iMove;
        }

        /// <summary>
        /// 奇数行の色
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = cAlter;
            if (cd.ShowDialog(this) == DialogResult.OK)
            {
                cAlter = cd.Color;
                panel1.BackColor = cAlter;
            }
        }

        /// <summary>
        /// 選択行の色
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = cSelRow;
            if (cd.ShowDialog(this) == DialogResult.OK)
            {
                cSelRow = cd.Color;
                panel2.BackColor = cSelRow;
                // Choosing a colour turns on checkBox2, so OK saves the colour instead of -1.
                checkBox2.Checked = true;
            }
        }

        /// <summary>
        /// Reads a MySetting property by name, which lets the numbered column settings be addressed
        /// in loops.
        /// </summary>
        private object GetSetting(string sName)
        {
            return typeof(MySetting).GetProperty(sName).GetValue(sd.appSettings, null);
        }

        private void SetSetting(string sName, object oValue)
        {
            // The boxed value must match the property type, int for …d and bool for …v, or
            // SetValue throws.
            typeof(MySetting).GetProperty(sName).SetValue(sd.appSettings, oValue, null);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button5 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button6 = new System.Windows.Forms.Button();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "列の並び（チェックした列を表示）";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(14, 32);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(160, 148);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(180, 60);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(36, 28);
            this.button3.Text = "▲";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(180, 96);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(36, 28);
            this.button4.Text = "▼";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(240, 34);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "奇数行に色をつける";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(420, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(30, 20);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(456, 30);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(56, 23);
            this.button5.Text = "色...";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(240, 64);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "選択行の色を指定する";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(420, 62);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(30, 20);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(456, 60);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(56, 23);
            this.button6.Text = "色...";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(240, 94);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Text = "選択行の文字を黒で表示する";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(240, 124);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Text = "選択行を太字で表示する";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(240, 156);
            this.label2.Name = "label2";
            this.label2.Text = "生年月日";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(300, 154);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "和暦（長形式）";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(410, 154);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "和暦（短形式）";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(344, 192);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 28);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(432, 192);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 28);
            this.button2.Text = "キャンセル";
            // 
            // Form66
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(524, 232);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form66";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "患者一覧編集";
            this.Load += new System.EventHandler(this.Form66_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
