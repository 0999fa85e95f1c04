/*
 * Lets the user pick a year and month in a small dialog. The caller sets pSelDate before showing
 * the form, and the Load handler copies it into the shown year and the remembered selection. The
 * arrow labels step the shown year and repaint the month cells. Clicking a month label writes the
 * first day of that month back to pSelDate and closes the form with OK. Month labels are told
 * apart from other labels by TabIndex 1–12, which also serves as the month number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrileVik
{
    public partial class FormMonth : Form
    {
        /// <summary>
        /// Year shown in the header; the arrows change it, and a month click uses it as the result
        /// year.
        /// </summary>
        private int iCurYaer;
        private int iCurMonth;
        /// <summary>
        /// The year and month of pSelDate at Load; only Load assigns them, so the pink highlight
        /// marks the starting month.
        /// </summary>
        private int iSelYaer;
        private int iSelMonth;
        /// <summary>
        /// Input and output of the dialog: it is read on Load and replaced only by a month click,
        /// so callers should read it only when the dialog result is OK.
        /// </summary>
        public DateTime pSelDate = DateTime.Now;

        public FormMonth()
        {
            InitializeComponent();
        }

        private void FormMonth_Load(object sender, EventArgs e)
        {
            // 現在の表示位置
            iCurYaer = pSelDate.Year;
            iCurMonth = pSelDate.Month;
                
            // 選択済の年（緑）
            iSelYaer = pSelDate.Year;
            iSelMonth = pSelDate.Month;
                
            // 現在表示中の年を表示
            lbCurYear.Text = iCurYaer.ToString() + "年";

            // 選択した年月を表示
            lbSelYM.Text = pSelDate.ToString("yyyy年MM月");

            // Reset so that OK comes only from lbMonth_Click.
            this.DialogResult = System.Windows.Forms.DialogResult.None;

            SetSelMonthColor();
        }

        private void lbLeft_MouseDown(object sender, MouseEventArgs e)
        {
            // Repainting is needed so the pink cell disappears or reappears as the shown year
            // leaves or returns to iSelYaer.
            iCurYaer--;
            lbCurYear.Text = iCurYaer.ToString() + "年";
            SetSelMonthColor();
        }

        private void lbRight_MouseDown(object sender, MouseEventArgs e)
        {
            iCurYaer++;
            lbCurYear.Text = iCurYaer.ToString() + "年";
            SetSelMonthColor();
        }

        private void lbArrow_MouseEnter(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            // Blue marks the arrow while the pointer is over it; lbArrow_MouseLeave restores
            // black.
            label.ForeColor = Color.Blue;
        }

        private void lbArrow_MouseLeave(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            label.ForeColor = Color.Black;
        }

        // 月選択ラベルクリック時
        private void lbMonth_Click(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            // The designer gives lbMonth1 to lbMonth12 TabIndex 1 to 12, so the tab index is the
            // month; changing those tab indexes changes the returned month. Example: shown year
            // 2016, clicking lbMonth7 yields 2016-07-01.
            int iMonth = label.TabIndex;

            pSelDate = new DateTime(iCurYaer, iMonth, 1);
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        // 現在表示中の年月を色付け
        private void SetSelMonthColor()
        {
            // 全てリセット
            foreach (Control comp in this.Controls)
            {
                if (comp is Label)
                {
                    // Only labels with TabIndex 12 or less are month cells; the header, arrows and
                    // captions use 13–17 and keep their colours.
                    if (comp.TabIndex <= 12)
                    {
                        Label label = (Label)comp;
                        // Pink only when the shown year is the starting year. Example: starting at
                        // 2017-03, lbMonth3 is pink under 2017 and plain after ◀ moves to 2016.
                        if ((iSelMonth == comp.TabIndex) && (iCurYaer == iSelYaer))
                        {
                            label.BackColor = Color.FromName("LightPink");
                            label.BorderStyle = BorderStyle.None;
                            label.ForeColor = Color.FromName("Black");
                        }
                        else
                        {
                            label.BackColor = SystemColors.Control;
                            label.BorderStyle = BorderStyle.None;
                            label.ForeColor = Color.FromName("Black");
                        }
                    }
                }
            }
        }

        private void FormMonth_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void FormMonth_MouseEnter(object sender, EventArgs e)
        {
            // Moving from a month label onto the form background repaints all cells, which clears
            // the hover frame left by lbMonth_MouseEnter.
            SetSelMonthColor();
        }

        // マウスが来たら
        private void lbMonth_MouseEnter(object sender, EventArgs e)
        {
            Label label0 = (Label)sender;

            foreach (Control comp in this.Controls)
            {
                if (comp is Label)
                {
                    if (comp.TabIndex <= 12)
                    {
                        Label label = (Label)comp;
                        // The hovered cell gets a frame and blue text, even over the pink month;
                        // every other cell is repainted as in SetSelMonthColor, so only one frame
                        // shows.
                        if (label == label0)
                        {
                            label.BackColor = Color.FromName("AliceBlue");
                            label.BorderStyle = BorderStyle.FixedSingle;
                            label.ForeColor = Color.FromName("Blue");
                        }
                        else
                        {
                            if ((iSelMonth == comp.TabIndex) && (iCurYaer == iSelYaer))
                            {
                                label.BackColor = Color.FromName("LightPink");
                                label.BorderStyle = BorderStyle.None;
                                label.ForeColor = Color.FromName("Black");
                            }
                            else
                            {
                                label.BackColor = SystemColors.Control;
                                label.BorderStyle = BorderStyle.None;
                                label.ForeColor = Color.FromName("Black");
                            }
                        }
                    }
                }
            }
        }
    }
}
