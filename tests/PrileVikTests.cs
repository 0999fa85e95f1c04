/*
 * Tests for PrileVik's chart control, month picker dialog and disease list sorter. Private
 * handlers and fields are reached by reflection: a handler is invoked with synthetic event
 * arguments, and the state it leaves is read back. Charts get 24 five-day columns starting on
 * 2024-01-01, and hit positions are computed from the chart picture box's size. The month dialog
 * tests act inside the Shown event, and the sorter tests sort a real ListView and read one column
 * back.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PrileVik;
using Xunit;

namespace Suite.Tests
{
    public class PrileVikTests
    {
        /// <summary>
        /// Only non-public instance fields are searched, so a public or misspelled name gives null,
        /// and GetValue then throws.
        /// </summary>
        private static object GetField(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Invokes a private instance method. args must match its parameters in count and type.
        /// </summary>
        private static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        private static ChartControl AddChart(Form f, int top)
        {
            ChartControl c = new ChartControl();
            c.Top = top;
            c.GraphBackColor = Color.White;
            c.KijunColor = Color.PaleGreen;
            // Column i covers [2024-01-01 + 5i days, + 5(i+1) days). Column 1 runs from 01/06 up
            // to but not including 01/11, which contains 01/08.
            for (int i = 0; i < 24; i++)
            {
                c.GraphDateListFrom.Add(new DateTime(2024, 1, 1).AddDays(i * 5));
                c.GraphDateListTo.Add(new DateTime(2024, 1, 1).AddDays(i * 5 + 5));
            }
            f.Controls.Add(c);
            return c;
        }

        // クリックした点のメッセージ、点のない所は ""。もう一つのグラフとは点を共有しない
        [Fact]
        public void Chart_ClickOnPoint_GivesItsMessage_ElsewhereEmpty()
        {
            using (Form f = new Form())
            {
                f.ClientSize = new Size(600, 560);
                ChartControl chart = AddChart(f, 0);
                ChartControl other = AddChart(f, 280);

                GraphHead gh = new GraphHead();
                gh.Name = "AST";
                gh.Center = "院内検査";
                gh.Normal_Min = 10;
                gh.Normal_Max = 40;
                GraphDetail gd = new GraphDetail();
                gd.ymd = new DateTime(2024, 1, 8);      // 2 列目 [01/06, 01/11)
                gd.normal_min = 10;
                gd.normal_max = 40;
                gd.value = 25;                          // 正常範囲の中央 = 基準帯の中心
                gh.detail_list.Add(gd);
                chart.GraphList.Add(gh);

                f.Show();
                chart.Refresh();
                other.Refresh();
                Application.DoEvents();

                PictureBox pb = (PictureBox)GetField(chart, "pbChart");
                // The layout mirrors the chart: 21 px is taken off the width before dividing it
                // into 24 columns, and 1 px is taken off the height before dividing it into 12
                // rows. For a 501 px wide box, fCellW = 480/24 = 20, so pt.X = 20 + 10 = 30, the
                // centre of column 1. pt.Y is six rows down, at half the height.
                float fCellW = (pb.Width - 20 - 1) / 24f;
                float fCellH = (pb.Height - 1) / 12f;
                Point pt = new Point((int)(1 * fCellW + fCellW / 2), (int)(fCellH * 6));

                // pbChart_MouseDown と同じ判定（Help.ShowPopup は Mono では何もしない）
                Call(chart, "pbChart_MouseDown", pb, new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
                // The hit test is queried directly with a 10×10 size. The three queries below
                // differ only in the point and the chart.
                string sHit = ((GraphHitTest)GetField(chart, "GraphHitTest")).GetMessage(new PointF(pt.X, pt.Y), new SizeF(10, 10));
                Assert.StartsWith("AST\r\n検査日：", sHit);
                Assert.Contains("結果値：25", sHit);
                Assert.Contains("正常範囲：10 - 40", sHit);
                Assert.EndsWith("検査施設：院内検査", sHit);

                // One column to the right and two rows up from the plotted point, where no point
                // lies.
                string sMiss = ((GraphHitTest)GetField(chart, "GraphHitTest")).GetMessage(new PointF(pt.X + fCellW, pt.Y - 2 * fCellH), new SizeF(10, 10));
                Assert.Equal("", sMiss);
                // The same point on the second chart, which has no GraphList entries, must miss.
                // This shows that each ChartControl has its own GraphHitTest.
                string sOther = ((GraphHitTest)GetField(other, "GraphHitTest")).GetMessage(new PointF(pt.X, pt.Y), new SizeF(10, 10));
                Assert.Equal("", sOther);
            }
        }

        // 基準帯から遠い点に SetCenter してもスクロールバーの端で止まる
        [Fact]
        public void Chart_SetCenterOnAPointFarFromTheBand_StopsAtTheScrollEnd()
        {
            using (Form f = new Form())
            {
                f.ClientSize = new Size(600, 280);
                ChartControl chart = AddChart(f, 0);
                GraphHead gh = new GraphHead();
                GraphDetail gd = new GraphDetail();
                gd.ymd = new DateTime(2024, 1, 8);
                gd.normal_min = 10;
                gd.normal_max = 40;
                // 4000 lies far above the 10–40 band that gives the chart its reference area.
                gd.value = 4000;
                gh.detail_list.Add(gd);
                chart.GraphList.Add(gh);
                f.Show();
                chart.Refresh();
                Application.DoEvents();

                chart.SetCenter(0);
                // The expected value is the scroll bar's lower end, not a position beyond it.
                Assert.Equal(0, ((VScrollBar)GetField(chart, "vScrollBar1")).Value);
            }
        }

        private static DialogResult ShowMonth(FormMonth fm, Action<FormMonth> onShown)
        {
            // The handler runs once the modal loop is running. ShowDialog returns only when the
            // dialog closes, so onShown must close it or the test never finishes.
            fm.Shown += (s, e) => onShown(fm);
            return fm.ShowDialog();
        }

        // ▶ で翌年にして 3月をクリック: OK と 2024/03/01
        [Fact]
        public void FormMonth_ClickMonth_ReturnsOkWithFirstDay()
        {
            using (FormMonth fm = new FormMonth())
            {
                fm.pSelDate = new DateTime(2023, 5, 17);
                DialogResult r = ShowMonth(fm, m =>
                {
                    // Simulates pressing ▶ once, moving the shown year from 2023 to 2024. Clicking
                    // the March label then returns OK with day 1 of that month.
                    Call(m, "lbRight_MouseDown", GetField(m, "lbRight"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Call(m, "lbMonth_Click", GetField(m, "lbMonth3"), EventArgs.Empty);
                });
                Assert.Equal(DialogResult.OK, r);
                Assert.Equal(new DateTime(2024, 3, 1), fm.pSelDate);
            }
        }

        // 月を選ばずに閉じると Cancel、pSelDate はそのまま
        [Fact]
        public void FormMonth_ClosedWithoutPick_ReturnsCancel()
        {
            using (FormMonth fm = new FormMonth())
            {
                fm.pSelDate = new DateTime(2023, 5, 17);
                DialogResult r = ShowMonth(fm, m =>
                {
                    // ◀ only changes the shown year. Since no month is clicked, closing leaves
                    // pSelDate as it was.
                    Call(m, "lbLeft_MouseDown", GetField(m, "lbLeft"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    m.Close();
                });
                Assert.Equal(DialogResult.Cancel, r);
                Assert.Equal(new DateTime(2023, 5, 17), fm.pSelDate);
            }
        }

        // 列 0..9 の行（5: 病名, 8: 原疾患, 9: その他診断名）
        private static string SortedColumn(int col, int iSort, int show, params string[][] rows)
        {
            using (Form f = new Form())
            {
                // Mono の ListView は表示されてから並べ替える
                ListView lv = new ListView();
                lv.View = View.Details;
                f.Controls.Add(lv);
                f.Show();
                foreach (string[] row in rows)
                    lv.Items.Add(new ListViewItem(row));
                // Items are added first and the sorter is set afterwards, and setting it makes the
                // list sort. iSort is the direction flag.
                lv.ListViewItemSorter = new DiseaseListViewItemComparer(col, iSort);
                string s = "";
                foreach (ListViewItem item in lv.Items)
                    s += (s == "" ? "" : ",") + item.SubItems[show].Text;
                return s;
            }
        }

        private static string[] Row(string no, string date, string name, string gen, string other)
        {
            // Ten columns (0..9). Only column 1 (number), 2 (date), 5 (病名), 8 (原疾患) and 9 (その他診断名)
            // vary.
            return new string[] { "内科", no, date, "", "", name, "", "", gen, other };
        }

        // 列 1 は数値として、その他の列は文字列として並べ、iSort が 0 以外なら逆順
        [Theory]
        [InlineData(1, 0, "3,12,27,105")]
        [InlineData(1, 1, "105,27,12,3")]
        [InlineData(2, 0, "27,3,12,105")]
        [InlineData(2, 1, "105,12,3,27")]
        public void Comparer_NumberAndTextColumns_AscendingAndDescending(int col, int iSort, string expected)
        {
            string s = SortedColumn(col, iSort, 1,
                Row("12", "2024/01/10", "a", "", ""),
                Row("3", "2023/11/02", "b", "", ""),
                Row("105", "2024/02/20", "c", "", ""),
                Row("27", "2023/06/15", "d", "", ""));
            // As text, column 2 orders the dates 2023/06/15, 2023/11/02, 2024/01/10, 2024/02/20,
            // which are the rows numbered 27, 3, 12, 105.
            Assert.Equal(expected, s);
        }

        // 列 8・9 は 原疾患（空・なし は 原疾患ワ）+ その他診断名（空・なし は ""）+ 病名 の一つのキー
        [Theory]
        [InlineData(8)]
        [InlineData(9)]
        public void Comparer_Columns8And9_SortByCombinedKey(int col)
        {
            string s = SortedColumn(col, 0, 1,
                Row("1", "", "b", "なし", ""),          // 原疾患ワb
                Row("2", "", "z", "原疾患ア", ""),      // 原疾患アz
                Row("3", "", "a", "原疾患ワ", "c"),     // 原疾患ワca
                Row("4", "", "a", "", "なし"));         // 原疾患ワa
            // Combined keys sort 原疾患アz < 原疾患ワa < 原疾患ワb < 原疾患ワca, giving rows 2,4,1,3. Columns 8
            // and 9 must produce the same order.
            Assert.Equal("2,4,1,3", s);
        }
    }
}
