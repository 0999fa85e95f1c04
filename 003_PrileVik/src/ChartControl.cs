/*
 * Draws one or more test-result series as marker-and-line plots on a grid. Each column is a date
 * bucket from GraphDateListFrom/GraphDateListTo, and each row is a fixed step away from a two-row
 * reference band. pbChart_Paint draws the grid, the band, the month dividers and every series. It
 * records each plotted point in GraphHitTest for the click popups, stores each series' row offset
 * for SetCenter, and then refreshes pbTicks. pbTicks sits behind pbChart and fills the whole
 * control, so its paint puts the scale labels for the series chosen by SetTicks in the left margin
 * and the day and month labels in the bottom margin. The vertical scroll bar moves the whole plot
 * by whole rows around MID_SCROLL, and every change to its value repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PrileVik
{
    public partial class ChartControl : UserControl
    {
        /// <summary>
        /// Scroll value at which the band sits in its default place. Paint code adds (MID_SCROLL -
        /// Value) rows to every vertical position, so a value of 16 adds nothing and a value of 18
        /// moves everything up two rows.
        /// </summary>
        private const int MID_SCROLL = 16;
        /// <summary>
        /// The colours and mark glyphs are picked by a series' index in GraphList, so series j uses
        /// entry j of both lists.
        /// </summary>
        public List<Color> graph_mark_color = new List<Color>() { Color.Red, Color.Blue, Color.Green, Color.Magenta, Color.Goldenrod, Color.DeepSkyBlue, Color.Navy, Color.LightGray };
        public List<string> graph_mark_string = new List<string>() { "●", "◆", "■", "▲", "✖", "★", "◎", "▼" };

        /// <summary>
        /// _GraphLeft is the x at which the right-aligned scale labels end. _GraphRight is the
        /// width kept free at the right of the plot grid. _GraphBottom is the space below pbChart
        /// used for the date labels.
        /// </summary>
        private int _GraphLeft = 40;
        private int _GraphRight = 20;
        private int _GraphBottom = 20;
        /// <summary>
        /// Column count (date buckets) and row count of the grid. GraphMonth sets the column count.
        /// A nonzero _iCellWidth replaces the stretched column width with a fixed one.
        /// </summary>
        private int _SelCol = 24;
        private int _SelRow = 12;
        private int _iCellWidth = 0;
        private Color _GraphBackColor;
        private Color _KijunColor;
        private EnumMonth _graphmonth = EnumMonth.month4;

        /// <summary>
        /// Each value maps to a column count in the GraphMonth setter: none 12, month1 32, month4
        /// 24, month6 30, month12 36.
        /// </summary>
        public enum EnumMonth
        {
            none = 0,
            month1 = 1,
            month4 = 2,
            month6 = 3,
            month12 = 4
        }

        List<Point> HitTest = new List<Point>();
        private GraphHitTest GraphHitTest = new GraphHitTest(); // 描画した点（グラフごとに持つ）

        /// <summary>
        /// Bucket k covers GraphDateListFrom[k] up to, but not including, GraphDateListTo[k]. Paint
        /// reads both lists with the same index, so they are filled in step.
        /// </summary>
        public List<GraphHead> GraphList = new List<GraphHead>();
        public List<DateTime> GraphDateListFrom = new List<DateTime>();
        public List<DateTime> GraphDateListTo = new List<DateTime>();

        /// <summary>
        /// When bDraw is false, pbChart paints only the grid, the band and the month dividers. The
        /// hit points and pbTicks are then not refreshed from that paint. bReverse mirrors the
        /// columns so that bucket 0 is at the right edge.
        /// </summary>
        public bool bDraw = true;
        public bool bReverse = false;

        /// <summary>
        /// Setting the row count does not repaint. The new value takes effect at the next refresh.
        /// </summary>
        public int Row
        {
            get
            {
                return _SelRow;
            }
            set
            {
                _SelRow = value;
            }
        }

        public Font TitleFont
        {
            get
            {
                return lbTitle.Font;
            }
            set
            {
                lbTitle.Font = value;
            }
        }
        public ContentAlignment TitleTextAlign
        {
            get
            {
                return lbTitle.TextAlign;
            }
            set
            {
                lbTitle.TextAlign = value;
            }
        }
        /// <summary>
        /// Resizes the title and then puts pbChart 1 px below it, filling down to the bottom
        /// margin. For example, a 257-high control with a 28-high title and a bottom margin of 20
        /// gives a chart height of 257 - 28 - 20 + 2 = 211.
        /// </summary>
        public int TitleHeight
        {
            get
            {
                return lbTitle.Height;
            }
            set
            {
                lbTitle.Height = value;
                if (lbTitle.Visible)
                {
                    pbChart.Top = lbTitle.Height + 1;
                    pbChart.Height = this.Height - lbTitle.Height - _GraphBottom + 2;
                }
                else
                {
                    pbChart.Top = 0;
                    pbChart.Height = this.Height - _GraphBottom + 2;
                }
            }
        }
        public bool TitleVisible
        {
            get
            {
                return lbTitle.Visible;
            }
            set
            {
                lbTitle.Visible = value;
                if (lbTitle.Visible)
                {
                    pbChart.Top = lbTitle.Height;
                    pbChart.Top = lbTitle.Height + 1;
                    pbChart.Height = this.Height - lbTitle.Height - _GraphBottom + 2;
                }
                else
                {
                    pbChart.Top = 0;
                    pbChart.Height = this.Height - _GraphBottom + 2;
                }
            }
        }
        public Color TitleColor
        {
            get
            {
                return lbTitle.ForeColor;
            }
            set
            {
                lbTitle.ForeColor = value;
            }
        }
        /// <summary>
        /// A value of 1 or less puts the title and chart at x = 0. In both cases their width is set
        /// to the control width minus the scroll bar.
        /// </summary>
        public int GraphLeft
        {
            get
            {
                return _GraphLeft;
            }
            set
            {
                _GraphLeft = value;
                if (value - 1 > 0)
                {
                    lbTitle.Left = value;
                    lbTitle.Width = this.Width - vScrollBar1.Width;
                    pbChart.Left = value;
                    pbChart.Width = this.Width - vScrollBar1.Width;
                }
                else
                {
                    lbTitle.Left = 0;
                    lbTitle.Width = this.Width - vScrollBar1.Width;
                    pbChart.Left = 0;
                    pbChart.Width = this.Width - vScrollBar1.Width;
                }
            }
        }
        /// <summary>
        /// The stored value includes the scroll-bar width and the getter takes it back off. Setting
        /// 20 with an 18-wide bar stores 38, and paint then leaves 38 px free at the right.
        /// </summary>
        public int GraphRight
        {
            get
            {
                return _GraphRight - vScrollBar1.Width;
            }
            set
            {
                _GraphRight = value + vScrollBar1.Width;
            }
        }
        /// <summary>
        /// Lays out pbChart again with the same rules as TitleHeight.
        /// </summary>
        public int GraphBottom
        {
            get
            {
                return _GraphBottom;
            }
            set
            {
                _GraphBottom = value;
                if (lbTitle.Visible)
                {
                    pbChart.Top = lbTitle.Height + 1;
                    pbChart.Height = this.Height - lbTitle.Height - _GraphBottom + 2;
                }
                else
                {
                    pbChart.Top = 0;
                    pbChart.Height = this.Height - _GraphBottom + 2;
                }
            }
        }
        /// <summary>
        /// GraphBackColor and KijunColor fill the grid and the reference band in pbChart_Paint.
        /// Setting them does not repaint.
        /// </summary>
        public Color GraphBackColor
        {
            get
            {
                return _GraphBackColor;
            }
            set
            {
                _GraphBackColor = value;
            }
        }
        public Color KijunColor
        {
            get
            {
                return _KijunColor;
            }
            set
            {
                _KijunColor = value;
            }
        }

        /// <summary>
        /// Holds one entry per GraphList series: the whole-row offset of its last plotted point
        /// from the band centre. It is rebuilt on every chart paint and read by SetCenter.
        /// </summary>
        private List<int> ilCenterScrollValue = new List<int>();
        private List<double> flMemory = new List<double>();

        /// <summary>
        /// Repaints only when the value actually changes.
        /// </summary>
        public EnumMonth GraphMonth
        {
            get
            {
                return _graphmonth;
            }
            set
            {
                if (_graphmonth != value)
                {
                    _graphmonth = value;
                    if (_graphmonth == EnumMonth.none)
                    {
                        _SelCol = 12;
                    }
                    else if (_graphmonth == EnumMonth.month1)
                    {
                        _SelCol = 32;
                    }
                    else if (_graphmonth == EnumMonth.month4)
                    {
                        _SelCol = 24;
                    }
                    else if (_graphmonth == EnumMonth.month6)
                    {
                        _SelCol = 30;
                    }
                    else if (_graphmonth == EnumMonth.month12)
                    {
                        _SelCol = 36;
                    }
                    pbChart.Refresh();
                }
            }
        }

        /// <summary>
        /// iGraphTicks is the GraphList index whose normal range labels the scale. fCellHeight is
        /// the row height from the last chart paint; pbTicks uses it so the labels line up with the
        /// grid lines, and it is 0 until the first paint.
        /// </summary>
        int iGraphTicks = 0;
        float fCellHeight = 0;

        public ChartControl()
        {
            InitializeComponent();
            this.MouseWheel += new MouseEventHandler(ChartControl_MouseWheel);
        }

        /// <summary>
        /// Each wheel notch moves one row. Scrolling up (positive delta) lowers the value, which
        /// moves the plot down. The result is clamped to the bar's range before it is assigned.
        /// </summary>
        void ChartControl_MouseWheel(object sender, MouseEventArgs e)
        {
            int sc = vScrollBar1.Value;
            //目盛りの取得
            if (e.Delta > 0)
                sc--;
            else
                sc++;

            //値の最小値、最大値を超えないように調整
            if (sc < vScrollBar1.Minimum)
                sc = vScrollBar1.Minimum;
            else if (sc > vScrollBar1.Maximum)
                sc = vScrollBar1.Maximum;

            //値の代入
            vScrollBar1.Value = sc;
        }

        /// <summary>
        /// Order matters here. Cell sizes and band positions come first, then the grid, then the
        /// series and hit points, and last pbTicks, which reads fCellHeight set here.
        /// </summary>
        private void pbChart_Paint(object sender, PaintEventArgs e)
        {
            ilCenterScrollValue.Clear();
            flMemory.Clear();
            // Example with a 540×202 pbChart and _GraphRight 20: the grid is 519×201, so 24
            // columns are 21.625 wide and 12 rows are 16.75 high.
            int iWidth = pbChart.Width - _GraphRight - 1;
            int iHeight = pbChart.Height - 1;

            float fCellW = (float)iWidth / (float)_SelCol;
            float fCellH = (float)iHeight / (float)_SelRow;
            fCellHeight = fCellH;

            // A fixed cell width sets the grid width to _SelCol × _iCellWidth, which can be wider
            // or narrower than the visible box.
            if (_iCellWidth != 0)
            {
                fCellW = _iCellWidth;
                iWidth = _SelCol * _iCellWidth;
            }

            Rectangle rectBackColor = new Rectangle(0, 0, iWidth, iHeight);

            float fKijunL = rectBackColor.Left;
            float fKijunT = (float)(rectBackColor.Top + (fCellH * ((_SelRow - 2) / 2))) + (MID_SCROLL - vScrollBar1.Value) * fCellH;
            float fKijunC = (float)(rectBackColor.Top + (fCellH * (_SelRow / 2))) + (MID_SCROLL - vScrollBar1.Value) * fCellH;
            float fKijunW = rectBackColor.Width;
            float fKijunH = (float)(fCellH * 2);

            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            g.Clear(pbChart.BackColor);

            // The clip keeps band parts and points that were scrolled off the grid from being
            // drawn outside it.
            g.SetClip(new RectangleF(0, 0, rectBackColor.Right + 1, iHeight + 1));

            //基背景
            SolidBrush yuiBackColor = new SolidBrush(_GraphBackColor);
            g.FillRectangle(yuiBackColor, rectBackColor);

            SolidBrush kijunBackColor = new SolidBrush(_KijunColor);
            g.FillRectangle(kijunBackColor, fKijunL, fKijunT, fKijunW, fKijunH);

            Pen SmallCell = new Pen(Color.Black, 0.5f);
            Pen BigCell = new Pen(Color.Black, 2.0f);
            g.DrawRectangle(SmallCell, rectBackColor);

            for (int i = 1; i < _SelRow; i++)
                g.DrawLine(SmallCell, 0.0f, rectBackColor.Top + i * fCellH, rectBackColor.Right, rectBackColor.Top + i * fCellH);

            for (int i = 1; i < _SelCol; i++)
                g.DrawLine(SmallCell, (i * fCellW), rectBackColor.Top, (i * fCellW), rectBackColor.Bottom);

            // A thick line is drawn at each column whose month differs from the previous column.
            // Column 0 never gets one.
            if (GraphDateListFrom.Count > 0)
            {
                string sYmd = GraphDateListFrom[0].ToString("yyyy/MM");
                for (int i = 0; i < _SelCol; i++)
                {
                    if (i <= GraphDateListFrom.Count - 1)
                    {
                        string ymd = GraphDateListFrom[i].ToString("yyyy/MM");
                        if (ymd != sYmd)
                        {
                            float fx = bReverse ? rectBackColor.Right - (i * fCellW) : (i * fCellW);
                            g.DrawLine(BigCell, fx, rectBackColor.Top, fx, rectBackColor.Bottom);
                            sYmd = ymd;
                        }
                    }
                }
            }

            if (bDraw)
            {
                // Clears the previous paint's points so that popups match only what is drawn now.
                GraphHitTest.InitGraphPointList();

                for (int j = 0; j < GraphList.Count; j++)
                {
                    GraphHead gh = GraphList[j];
                    List<PointF> lp = new List<PointF>();

                    // A series with no point inside any bucket keeps offset 0.
                    ilCenterScrollValue.Add(0);
                    SmallCell = new Pen(graph_mark_color[j], 1.5f);
                    SolidBrush sbColor = new SolidBrush(graph_mark_color[j]);
                    StringFormat Sf = new StringFormat();
                    Sf.Alignment = StringAlignment.Center;
                    Sf.LineAlignment = StringAlignment.Center;

                    for (int i = 0; i < gh.detail_list.Count; i++)
                    {
                        GraphDetail gd = gh.detail_list[i];
                        DateTime ymd = gd.ymd;

                        // A detail is tested against every bucket, so a date that falls in more
                        // than one bucket is plotted once for each of them.
                        for (int k = 0; k < GraphDateListFrom.Count; k++)
                        {
                            DateTime sfrom = GraphDateListFrom[k];
                            DateTime sto = GraphDateListTo[k];
                            if (ymd >= sfrom && ymd < sto)
                            {
                                PointF p;

                                if (bReverse)
                                {
                                    // y = fKijunC - (fKijunH / normal_hani) × sabun, so a sabun
                                    // equal to normal_hani sits one band height (two rows) above
                                    // the centre. For example, normal_hani 10 and sabun 5 with
                                    // 16.75-high rows give 16.75 px above the centre.
                                    p = new PointF(rectBackColor.Right - (k * fCellW + (fCellW / 2)), fKijunC - (float)((fKijunH / gd.normal_hani) * gd.sabun));
                                }
                                else
                                {
                                    p = new PointF(rectBackColor.Left + k * fCellW + (fCellW / 2), fKijunC - (float)((fKijunH / gd.normal_hani) * gd.sabun));
                                }
                                lp.Add(p);
                                // The mark is centred on the point and drawn 2 px lower.
                                g.DrawString(graph_mark_string[j], this.Font, sbColor, new PointF(p.X, p.Y + 2), Sf);
                                string sToolTipText = gh.Name + "\r\n検査日：" + gd.ymd.ToShortDateString() + "　結果値：" + gd.value + "\r\n正常範囲：" + gd.normal_min + " - " + gd.normal_max +
                                                "\r\n検査施設：" + gh.Center;
                                GraphPoint gp = new GraphPoint(p, sToolTipText, gd.value.ToString(), gh.GetGraphItem());
                                GraphHitTest.AddGraphPoint(gp);
                                // Truncates toward zero, and the last matching point wins. A point
                                // 40 px above the centre with 16.75-high rows gives -2.39, which
                                // is stored as -2. SetCenter then sets the value to 14, which
                                // moves the whole plot down two rows and brings that point near
                                // the middle.
                                ilCenterScrollValue[j] = (int)((p.Y - fKijunC) / fCellH);
                            }
                        }
                    }
                    // A line needs two or more points. Points are joined in detail_list order, not
                    // in column order.
                    if (lp.Count > 1)
                    {
                        g.DrawLines(SmallCell, lp.ToArray());
                    }
                }

                StringFormat SfValue = new StringFormat();
                SfValue.Alignment = StringAlignment.Center;
                SfValue.LineAlignment = StringAlignment.Center;

                // Values are drawn after all the series so the text lies on top of the lines. Only
                // series with ViewValue set get them, placed where GraphHitTest.GetValuePos puts
                // them.
                for (int i = 0; i < GraphList.Count; i++)
                {
                    GraphHead gh = GraphList[i];
                    if (gh.ViewValue)
                    {
                        List<GraphPoint> lgp = GraphHitTest.GetGraphPointList(gh.GetGraphItem());
                        for (int j = 0; j < lgp.Count; j++)
                        {
                            //値
                            PointF pValue = GraphHitTest.GetValuePos(lgp[j]);
                            g.DrawString(lgp[j].Value, this.Font, Brushes.Black, new PointF(pValue.X, pValue.Y), SfValue);
                        }
                    }
                }

                //年月の目盛りを再描画する
                pbTicks.Refresh();
            }
        }

        /// <summary>
        /// pbTicks is added to Controls last, so it sits below the other controls. Only its margins
        /// around pbChart are visible, and that is where these labels land.
        /// </summary>
        private void pbTicks_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            g.Clear(pbTicks.BackColor);
            // With no series at iGraphTicks, no scale labels are drawn.
            if (GraphList.Count > iGraphTicks)
            {
                GraphHead gh = GraphList[iGraphTicks];

                StringFormat Sf = new StringFormat();
                Sf.Alignment = StringAlignment.Far;
                Sf.LineAlignment = StringAlignment.Center;

                for (int i = 0; i <= _SelRow; i++)
                {
                    decimal range = ((decimal)(double)gh.Normal_Max - (decimal)(double)gh.Normal_Min) / 2;
                    decimal memori_highest = (decimal)(double)gh.Normal_Min + range;
                    decimal memori = ToRoundDown((((decimal)(_SelRow / 2 - i + (MID_SCROLL - vScrollBar1.Value)) * range) + memori_highest), 2);
                    // The loop runs to _SelRow inclusive, giving one label per grid line including
                    // both edges. Far alignment makes each label end at _GraphLeft.
                    g.DrawString(memori.ToString(), this.Font, Brushes.Black, _GraphLeft, pbChart.Top + i * fCellHeight + 2, Sf);
                }
            }

            if (GraphDateListFrom.Count > 0)
            {
                // Column width is worked out as in pbChart_Paint so that the day labels line up
                // with the grid columns.
                int iWidth = pbChart.Width - _GraphRight - 1;
                float fCellW = (float)iWidth / (float)_SelCol;

                if (_iCellWidth != 0)
                    fCellW = _iCellWidth;


                StringFormat Sf = new StringFormat();
                Sf.Alignment = StringAlignment.Center;
                Sf.LineAlignment = StringAlignment.Near;
                Pen SmallCell = new Pen(Color.Black, 0.5f);
                Pen BigCell = new Pen(Color.Black, 2.0f);
                string sYmd = GraphDateListFrom[0].ToString("yyyy/MM");
                // fx marks where the current month's span starts and fw adds up its width. When
                // the month changes, the previous month's name is centred in that span and a thick
                // tick divides the months.
                float fx = pbChart.Left;
                float fw = 0;
                // In reverse order, k walks the dates from the last column down, while i counts
                // display columns from the left. Date k is labelled at display column i.
                if (bReverse)
                {
                    sYmd = GraphDateListFrom[GraphDateListFrom.Count - 1].ToString("yyyy/MM");
                    for (int i = 0, k = (_SelCol - 1); k >= 0; k--, i++)
                    {
                        g.DrawLine(SmallCell, pbChart.Left + (k * fCellW), pbChart.Height, pbChart.Left + (k * fCellW), pbChart.Top + pbChart.Height + 8);
                        if (k <= (GraphDateListFrom.Count - 1))
                        {
                            g.DrawString(GraphDateListFrom[k].Day.ToString(), this.Font, Brushes.Black, pbChart.Left + i * fCellW + fCellW / 2, pbChart.Top + pbChart.Height + 3, Sf);
                            string sNext = GraphDateListFrom[k].ToString("yyyy/MM");
                            if (sNext != sYmd)
                            {
                                RectangleF rf = new RectangleF(fx, pbChart.Top + pbChart.Height + 14 + 1, fw, 10);
                                g.DrawString(sYmd, this.Font, Brushes.Black, rf, Sf);
                                g.DrawLine(BigCell, pbChart.Left + i * fCellW, pbChart.Height, pbChart.Left + i * fCellW, pbChart.Top + pbChart.Height + 14 + 1);
                                fx = pbChart.Left + i * fCellW;
                                fw = 0;
                                sYmd = sNext;

                            }
                        }
                        // In this branch every column adds to the span width, including columns
                        // past the last date.
                        fw = fw + fCellW;
                    }
                }
                else
                {
                    for (int i = 0; i < _SelCol; i++)
                    {
                        g.DrawLine(SmallCell, pbChart.Left + (i * fCellW), pbChart.Height, pbChart.Left + (i * fCellW), pbChart.Top + pbChart.Height + 8);
                        if (i <= (GraphDateListFrom.Count - 1))
                        {
                            g.DrawString(GraphDateListFrom[i].Day.ToString(), this.Font, Brushes.Black, pbChart.Left + i * fCellW + fCellW / 2, pbChart.Top + pbChart.Height + 3, Sf);
                            string sNext = GraphDateListFrom[i].ToString("yyyy/MM");
                            if (sNext != sYmd)
                            {
                                RectangleF rf = new RectangleF(fx, pbChart.Top + pbChart.Height + 14 + 1, fw, 10);
                                g.DrawString(sYmd, this.Font, Brushes.Black, rf, Sf);
                                g.DrawLine(BigCell, pbChart.Left + i * fCellW, pbChart.Height, pbChart.Left + i * fCellW, pbChart.Top + pbChart.Height + 14 + 1);
                                fx = pbChart.Left + i * fCellW;
                                fw = 0;
                                sYmd = sNext;
                            }
                            // Here only columns that have a date add to the span width.
                            fw = fw + fCellW;
                        }
                    }
                }
                // Closes the last column with a tick and writes the month name of the final span,
                // which the loop never writes.
                g.DrawLine(SmallCell, pbChart.Left + (_SelCol * fCellW), pbChart.Height, pbChart.Left + (_SelCol * fCellW), pbChart.Top + pbChart.Height + 8);
                RectangleF rf2 = new RectangleF(fx, pbChart.Top + pbChart.Height + 14 + 1, fw, 10);
                g.DrawString(sYmd, this.Font, Brushes.Black, rf2, Sf);
            }
        }
        /// <summary>
        /// Writes each bucket's start date in short format, centred in its column at y = 10. The
        /// column width here subtracts both side margins.
        /// </summary>
        private void pbMemDate_Paint(object sender, PaintEventArgs e)
        {
            if (GraphDateListFrom.Count > 0)
            {
                int iWidth = pbChart.Width - _GraphLeft - _GraphRight;
                float fCell = (float)iWidth / (float)_SelCol;

                Graphics g = e.Graphics;

                StringFormat Sf = new StringFormat();
                Sf.Alignment = StringAlignment.Center;
                Sf.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < GraphDateListFrom.Count; i++)
                {
                    g.DrawString(GraphDateListFrom[i].ToString("d"), this.Font, Brushes.Black, i * fCell + fCell / 2, 10, Sf);
                }
            }
        }

        /// <summary>
        /// Truncates toward zero to iDigits decimals: 3.456 becomes 3.45 and -3.456 becomes -3.45.
        /// If the decimal arithmetic throws, for example on overflow of dValue × coef, the error is
        /// logged and the unrounded input is returned.
        /// </summary>
        private static decimal ToRoundDown(decimal dValue, int iDigits)
        {
            try
            {
                decimal coef = Convert.ToDecimal(Math.Pow(10, iDigits));
                decimal d =
                   (dValue > 0) ?
                      Math.Floor(dValue * coef) / coef :
                      Math.Ceiling(dValue * coef) / coef;
                return d;
            }
            catch (Exception ex)
            {
                ErrorLog.Write("ToRoundDown", ex);
                return dValue;
            }
        }

        public void SetTitle(string sTitle)
        {
            lbTitle.Text = sTitle;
        }
        public void SetTitle(string sTitle, Color lbColor)
        {
            lbTitle.Text = sTitle;
            lbTitle.ForeColor = lbColor;
        }
        /// <summary>
        /// The chart is repainted, and that paint refreshes pbTicks, but only while bDraw is true.
        /// </summary>
        public void SetTicks(int iSelIndex)
        {
            iGraphTicks = iSelIndex;
            pbChart.Refresh();
        }
        /// <summary>
        /// Passing 0 brings back columns stretched to the available width.
        /// </summary>
        public void SetCellWidth(int iWidth)
        {
            _iCellWidth = iWidth;
            pbChart.Refresh();
        }
        public void SetCenter(int index)
        {
            if ((index >= 0) && (index < ilCenterScrollValue.Count))
            {
                // The list is filled during the chart's paint, so an index is valid only after a
                // paint. Indexes follow GraphList order. The value is kept within Minimum..Maximum,
                // as in the mouse wheel handler.
                vScrollBar1.Value = Math.Max(vScrollBar1.Minimum, Math.Min(vScrollBar1.Maximum, MID_SCROLL + ilCenterScrollValue[index]));
            }
        }

        #region EventHandler
        private void pbChart_Resize(object sender, EventArgs e)
        {
            pbChart.Refresh();
        }
        /// <summary>
        /// Select gives the control focus so that later wheel events reach ChartControl_MouseWheel.
        /// GraphHitTest looks for a point within a 10×10 box around the click. The popup opens 40
        /// px above the click in screen coordinates, and an empty message means nothing was hit.
        /// </summary>
        private void pbChart_MouseDown(object sender, MouseEventArgs e)
        {
            this.Select();
            PointF pHitCheck = new PointF(e.X, e.Y);
            SizeF Border = new SizeF(10, 10);

            Point p = PointToScreen(new Point(e.X, e.Y));
            p.Y -= 40;
            String sText = GraphHitTest.GetMessage(pHitCheck, Border);
            if (sText != "")
                Help.ShowPopup(this, sText, p);
        }
        /// <summary>
        /// Only takes focus, so the wheel works after clicking the title or the scale.
        /// </summary>
        private void lbTitle_MouseDown(object sender, MouseEventArgs e)
        {
            this.Select();
        }
        private void pbTicks_MouseDown(object sender, MouseEventArgs e)
        {
            this.Select();
        }
        /// <summary>
        /// Every change of value repaints the chart, and through it the scale and date labels.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            pbChart.Refresh();
        }
        /// <summary>
        /// Double-clicking the chart, the title or the scale all put the plot back in its default
        /// place. If the value is already MID_SCROLL, no ValueChanged fires and nothing repaints.
        /// </summary>
        private void pbChart_DoubleClick(object sender, EventArgs e)
        {
            vScrollBar1.Value = MID_SCROLL;
        }
        private void lbTitle_DoubleClick(object sender, EventArgs e)
        {
            vScrollBar1.Value = MID_SCROLL;
        }
        private void pbTicks_DoubleClick(object sender, EventArgs e)
        {
            vScrollBar1.Value = MID_SCROLL;
        }
        #endregion EventHandler
    }
}
