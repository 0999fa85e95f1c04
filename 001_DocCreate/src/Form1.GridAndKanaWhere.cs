/*
 * Builds the Firebird WHERE fragments for searching patients by kana reading, copies fetched
 * patient rows into the form's list table, and applies the saved patient-list layout and styling
 * to dataGridView1. The kana builders only return text for the caller to append to a query; quotes
 * are doubled before each value is placed between quotes in the SQL. ApplyListSetting reloads the
 * settings file through sd and stores bBold and iBirthType. The Paint handler then reads bBold to
 * keep the selected row bold on every redraw. The update-check menu item and the mouse handlers
 * also work through sd and the grid's buffering.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using FirebirdSql.Data;
using FirebirdSql.Data.FirebirdClient;
using ORCAConnect;

namespace DocCreate
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// カナ検索条件設定
        /// </summary>
        /// <returns></returns>
        private string SetWhereKana(string sWhere,string sKana)
        {
            // Stays empty when no kana is given, so the caller's condition is left unchanged.
            string sAdd = "";

            if (sKana != "")
            {
                // sK is the input with hiragana turned into katakana. sHN is that katakana
                // narrowed to half-width, so full-width and half-width spellings both match.
                string sK = Microsoft.VisualBasic.Strings.StrConv(sKana, Microsoft.VisualBasic.VbStrConv.Katakana, 0);
                string sHN = Microsoft.VisualBasic.Strings.StrConv(sK, Microsoft.VisualBasic.VbStrConv.Narrow, 0);

                // sWhere only decides the joiner: an OR is added only when a condition already
                // exists.
                if (sWhere != "")
                {
                    sAdd = " OR ";
                }

                // Each form is matched as a prefix by the trailing %. The raw input is also tried
                // so that input which is neither hiragana nor katakana can still match.
                sAdd = sAdd + " (NAME_KANA LIKE '" + sK.Replace("'", "''") + "%' OR NAME_KANA LIKE '" + sHN.Replace("'", "''") + "%' OR NAME_KANA LIKE '" + sKana.Replace("'", "''") + "%') ";
            }

            return sAdd;
        }

        /// <summary>
        /// カナ検索条件設定
        /// </summary>
        /// <returns></returns>
        private string SetWhereKana2(string sKana)
        {
            string sAdd = "";

            // Trimming first means input of only spaces adds no condition at all.
            sKana = sKana.Trim();

            if (sKana != "")
            {
                // Unlike SetWhereKana, this always joins with AND, so the caller must already have
                // a WHERE clause to extend.
                sAdd = sAdd + " AND ";

                // The input is widened before converting, so half-width katakana typed by the user
                // is also turned into the katakana (sK) and hiragana (sH) forms.
                string sK = Microsoft.VisualBasic.Strings.StrConv(Microsoft.VisualBasic.Strings.StrConv(sKana, Microsoft.VisualBasic.VbStrConv.Wide, 0), Microsoft.VisualBasic.VbStrConv.Katakana, 0);
                string sHN = Microsoft.VisualBasic.Strings.StrConv(sK, Microsoft.VisualBasic.VbStrConv.Narrow, 0);
                string sH = Microsoft.VisualBasic.Strings.StrConv(Microsoft.VisualBasic.Strings.StrConv(sKana, Microsoft.VisualBasic.VbStrConv.Wide, 0), Microsoft.VisualBasic.VbStrConv.Hiragana, 0);

                //全角半角スペースの調整
                sK = sK.Replace(" ", "　").Replace("　", "%　").Replace("'", "''");
                sHN = sHN.Replace(" ", "　").Replace("　", "%　").Replace("'", "''");
                sH = sH.Replace(" ", "　").Replace("　", "%　").Replace("'", "''");
                // The *2 variants turn the full-width space back into a half-width one ("やまだ%
                // たろう"), because stored names may use either kind of space.
                string sK2 = sK.Replace("　", " ");
                string sHN2 = sHN.Replace("　", " ");
                string sH2 = sH.Replace("　", " ");

                // Six prefix patterns are ORed together: hiragana, katakana and half-width
                // katakana, each with both space widths.
                sAdd = sAdd +
                    " (PATIENT.NAME_KANA LIKE '" + sH + "%' " +
                    "OR PATIENT.NAME_KANA LIKE '" + sK + "%' " +
                    "OR PATIENT.NAME_KANA LIKE '" + sHN + "%' " + 
                    "OR PATIENT.NAME_KANA LIKE '" + sH2 + "%' " +
                    "OR PATIENT.NAME_KANA LIKE '" + sK2 + "%' " +
                    "OR PATIENT.NAME_KANA LIKE '" + sHN2 + "%')";
            }

            return sAdd;
        }

        /// <summary>
        /// 取得データ列をデータテーブルに変換（フォームの患者一覧に表示するために）
        /// </summary>
        /// <param name="dt"></param>
        private void SetDataRow(DataRow dt)
        {
            // The new row takes data_table's column layout. Source columns 0 to 3 land in target
            // columns 2 to 5, and column 0 is left blank.
            DataRow dtr = data_table.NewRow();

            //患者情報取得
            dtr[0] = "";
            dtr[2] = dt[0].ToString();
            dtr[3] = dt[1].ToString();
            dtr[4] = dt[2].ToString();
            // The raw birth date is kept, and column 6 holds the numeric age so the list can sort
            // by age rather than by date text.
            dtr[5] = dt[3];
            if (dt[3] != DBNull.Value)
            {
                //年齢を入れてソートするのが目的
                dtr[6] = GetAgeInt((DateTime)dt[3]);
            }
            else
            {
                dtr[6] = DBNull.Value;
            }

            // The code "1" is shown as 男 and "2" as 女. Any other value, including null, gives an
            // empty cell.
            if (dt[4].ToString() == "1")
            {
                dtr[7] = "男";
            }
            else if (dt[4].ToString() == "2")
            {
                dtr[7] = "女";
            }
            else
            {
                dtr[7] = "";
            }

            // A "1" in source column 6 wins over the consent text in column 5. A row with both
            // shows ★, not ●.
            if (dt[6].ToString() == "1")
            {
                dtr[1] = "★";
            }
            else if (dt[5].ToString() == "同意する")
            {
                dtr[1] = "●";
            }
            else
            {
                dtr[1] = "";
            }
            dtr[8] = dt[7];

            this.data_table.Rows.Add(dtr);
        }

        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            //フォームのダブルバッファリングをやめるとマウスホイールがスムーズに動くようになる
            typeof(DataGridView).GetProperty(
                "DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance
            ).SetValue(dataGridView1, false, null);
            this.DoubleBuffered = false;
        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            //フォームのダブルバッファリングをやめるとマウスホイールがスムーズに動くようになる
            typeof(DataGridView).GetProperty(
                "DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance
            ).SetValue(dataGridView1, true, null);
            this.DoubleBuffered = true;
        }

        private void 患者一覧編集KToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list settings are reapplied only when the edit dialog closes with OK.
            Form66 f66 = new Form66();
            DialogResult ret = f66.ShowDialog();

            if (ret == System.Windows.Forms.DialogResult.OK)
            {
                ApplyListSetting();
            }
        }

        /// <summary>
        /// 患者一覧の並び・表示・色・太字・生年月日の表示を設定ファイルから適用する（起動時と患者一覧編集の後）
        /// </summary>
        private void ApplyListSetting()
        {
            {
                //iniファイルの再読み込み
                sd.ReLoad();
                // Each setting names the column that should appear at display position 1 to 8. A
                // value of 0 or less leaves the columns as they are, and position 0 is never
                // reassigned here.
                if (sd.appSettings.PatientListCol1d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol1d].DisplayIndex = 1;
                }
                if (sd.appSettings.PatientListCol2d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol2d].DisplayIndex = 2;
                }
                if (sd.appSettings.PatientListCol3d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol3d].DisplayIndex = 3;
                }
                if (sd.appSettings.PatientListCol4d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol4d].DisplayIndex = 4;
                }
                if (sd.appSettings.PatientListCol5d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol5d].DisplayIndex = 5;
                }
                if (sd.appSettings.PatientListCol6d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol6d].DisplayIndex = 6;
                }
                if (sd.appSettings.PatientListCol7d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol7d].DisplayIndex = 7;
                }
                if (sd.appSettings.PatientListCol8d > 0)
                {
                    dataGridView1.Columns[sd.appSettings.PatientListCol8d].DisplayIndex = 8;
                }
                //列の表示
                SetListVisible();
                //奇数行の色つけ
                if (!sd.appSettings.ViewAlter)
                {
                    dataGridView1.AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle();
                }
                else
                {
                    //iniファイルの色変更
                    dataGridView1.AlternatingRowsDefaultCellStyle = dataGridView2.AlternatingRowsDefaultCellStyle;
                    dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(sd.appSettings.AlterColorR, sd.appSettings.AlterColorG, sd.appSettings.AlterColorB);
                }
                //選択行の色
                if (sd.appSettings.SelRowColorR >= 0 && sd.appSettings.SelRowColorG >= 0 && sd.appSettings.SelRowColorB >=0)
                {
                    dataGridView1.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(sd.appSettings.SelRowColorR, sd.appSettings.SelRowColorG, sd.appSettings.SelRowColorB);
                    if (sd.appSettings.ViewAlter)
                    {
                        dataGridView1.AlternatingRowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(sd.appSettings.SelRowColorR, sd.appSettings.SelRowColorG, sd.appSettings.SelRowColorB);
                    }
                }
                //選択行の文字色
                if (sd.appSettings.SelRowBlack)
                {
                    dataGridView1.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
                }
                else
                {
                    dataGridView1.RowsDefaultCellStyle.SelectionForeColor = Color.White;
                }
                //選択行の太文字
                bBold = sd.appSettings.SelRowBold;
                // Only the first selected row found is changed here, and the loop stops there.
                // Later repaints are handled by dataGridView1_Paint.
                foreach (DataGridViewRow dgv in dataGridView1.Rows)
                {
                    if(dgv.Selected == true)
                    {
                        if (bBold)
                        {
                            dgv.DefaultCellStyle.Font = BoldFont;
                        }
                        else
                        {
                            dgv.DefaultCellStyle.Font = dataGridViewTextBoxColumn1.DefaultCellStyle.Font;
                        }
                        break;
                    }
                }

                //生年月日の対象
                iBirthType = sd.appSettings.BirthType;

                // Refresh redraws the grid, which also runs the Paint handler with the new bBold
                // value.
                dataGridView1.Refresh();
            }
        }

        /// <summary>
        /// 選択行が太文字になる条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_Paint(object sender, PaintEventArgs e)
        {
            // When bBold is false nothing is changed, so rows keep whatever font was last
            // assigned.
            if (bBold)
            {
                // Every row is reset on each paint, so a row that loses selection goes back to the
                // column's normal font.
                foreach (DataGridViewRow dgv in dataGridView1.Rows)
                {
                    if (dgv.Selected == true)
                    {
                        dgv.DefaultCellStyle.Font = BoldFont;
                    }
                    else
                    {
                        dgv.DefaultCellStyle.Font = dataGridViewTextBoxColumn1.DefaultCellStyle.Font;
                    }
                }
            }
        }

        /// <summary>
        /// 起動時に更新チェックをおこなう
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 起動時に更新チェックをおこなうToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item's check state is flipped by hand here, and the new state is what gets
            // saved.
            起動時に更新チェックをおこなうToolStripMenuItem.Checked = !起動時に更新チェックをおこなうToolStripMenuItem.Checked;
            // The notice is shown only when switching on a setting that is currently off, because
            // the check runs at startup.
            if (起動時に更新チェックをおこなうToolStripMenuItem.Checked == true && sd.appSettings.AutoCheck == false)
            {
                MessageBox.Show(@"次回起動時から有効になります");
            }
            // Reloading before the change means only AutoCheck is altered, and the other values in
            // the file are written back as they were read.
            sd.ReLoad();
            sd.appSettings.AutoCheck = 起動時に更新チェックをおこなうToolStripMenuItem.Checked;
            sd.Save();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created parts and is null when none were added.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
