/*
 * Sets up a demo form with a lab-value chart of 5-day date columns, a start-month picker, and a
 * sortable diagnosis list. The constructor builds two series with CreateGraph and then calls
 * SetDateList, which fills the chart's column lists from dtStart. button1_Click shows a month
 * dialog and, on OK, stores the new month in dtStart and calls SetDateList again. The column-click
 * handler tracks the last sorted column and its order in iSortColumn and iSortOrder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrileVik;

namespace PrileVikExample
{
    /// <summary>
    /// PrileVik の例: 検査値グラフ、月選択、リストビューの並べ替え
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// First day of the first chart column. SetDateList reads it and button1_Click replaces it.
        /// </summary>
        private DateTime dtStart = new DateTime(2024, 1, 1);
        /// <summary>
        /// -1 matches no column, so the first click on any column starts with order 0.
        /// </summary>
        private int iSortColumn = -1;
        private int iSortOrder = 0;

        public Form1()
        {
            InitializeComponent();

            // 検査値 2 項目（それぞれの正常範囲つき）
            chartControl1.GraphList.Add(CreateGraph("AST", 10, 40, new double[] { 25, 38, 52, 70, 64, 45, 33, 28, 22, 30, 41, 36 }, 10));
            // ALT's 8 points run every 14 days from Jan 4, ending Jan 4 + 98 days = Apr 11. AST's
            // 12 points every 10 days end Apr 23. The 24 five-day columns span Jan 1 to Apr 30, so
            // both series fit.
            chartControl1.GraphList.Add(CreateGraph("ALT", 5, 45, new double[] { 20, 48, 85, 60, 42, 30, 18, 26 }, 14));
            chartControl1.GraphList[0].ViewValue = true;
            // 目盛りの幅を空け、右端の列がスクロールバーに隠れないようにする
            chartControl1.GraphLeft = 40;
            chartControl1.GraphRight = 45;
            chartControl1.GraphBackColor = Color.White;
            chartControl1.KijunColor = Color.PaleGreen;
            SetDateList();

            // 病名一覧
            string[][] rows = new string[][] {
                new string[] { "内科", "12", "2024/01/10", "", "", "高血圧症", "", "", "なし", "" },
                new string[] { "内科", "3", "2023/11/02", "治癒", "2023/11/20", "急性胃炎", "", "", "", "なし" },
                new string[] { "外科", "105", "2024/02/20", "", "", "腰痛症", "", "疑い", "変形性腰椎症", "" },
                new string[] { "内科", "27", "2023/06/15", "", "", "２型糖尿病", "主病", "", "なし", "糖尿病性腎症" },
            };
            foreach (string[] row in rows)
                listView1.Items.Add(new ListViewItem(row));
        }

        private GraphHead CreateGraph(string sName, double dMin, double dMax, double[] dValues, int iDays)
        {
            GraphHead gh = new GraphHead();
            gh.Name = sName;
            gh.Center = "院内検査";
            gh.Normal_Min = dMin;
            gh.Normal_Max = dMax;
            for (int i = 0; i < dValues.Length; i++)
            {
                GraphDetail gd = new GraphDetail();
                // Points are spaced iDays apart from Jan 4. For example, i = 2 with iDays = 10
                // gives Jan 14.
                gd.ymd = new DateTime(2024, 1, 4).AddDays(i * iDays);
                gd.normal_min = dMin;
                gd.normal_max = dMax;
                gd.value = dValues[i];
                gh.detail_list.Add(gd);
            }
            return gh;
        }

        // 開始月から 5 日ごとに 24 列
        private void SetDateList()
        {
            // Clears both lists first so that a repeated call after a month change rebuilds the
            // columns instead of appending to them.
            chartControl1.GraphDateListFrom.Clear();
            chartControl1.GraphDateListTo.Clear();
            for (int i = 0; i < 24; i++)
            {
                chartControl1.GraphDateListFrom.Add(dtStart.AddDays(i * 5));
                // Each To equals the next column's From. For example, column 0 is Jan 1–Jan 6 and
                // column 1 is Jan 6–Jan 11.
                chartControl1.GraphDateListTo.Add(dtStart.AddDays(i * 5 + 5));
            }
            chartControl1.SetTitle("肝機能（" + dtStart.ToString("yyyy年MM月") + "から）");
            lbMonth.Text = "開始月：" + dtStart.ToString("yyyy年MM月");
            chartControl1.Refresh();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FormMonth fm = new FormMonth();
            fm.pSelDate = dtStart;
            fm.Location = PointToScreen(new Point(button1.Left, button1.Bottom));
            // Cancel or close leaves dtStart and the chart unchanged.
            if (fm.ShowDialog(this) == DialogResult.OK)
            {
                dtStart = fm.pSelDate;
                SetDateList();
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            fm.Dispose();
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // 同じ列をもう一度クリックしたら逆順
            if (e.Column == iSortColumn)
                iSortOrder = (iSortOrder == 0) ? 1 : 0;
            else
                iSortOrder = 0;
            iSortColumn = e.Column;
            // Assigning ListViewItemSorter sorts the items right away with the new column and
            // order.
            listView1.ListViewItemSorter = new DiseaseListViewItemComparer(e.Column, iSortOrder);
        }
    }
}
