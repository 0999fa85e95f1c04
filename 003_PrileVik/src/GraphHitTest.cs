/*
 * Keeps the points of the last drawing in the order they were added. A redraw first clears the
 * list, then adds each point. After that, the list answers three queries: points for one graph,
 * the label position for a point, and the messages for a click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrileVik
{
    /// <summary>
    /// 描画した点の一覧（クリックされた点の判定と値の表示位置）
    /// </summary>
    public class GraphHitTest
    {
        private List<GraphPoint> _GraphPointList = new List<GraphPoint>();

        // 描画のたびに作り直す
        public void InitGraphPointList()
        {
            _GraphPointList.Clear();
        }

        public void AddGraphPoint(GraphPoint gp)
        {
            _GraphPointList.Add(gp);
        }

        // 指定したグラフの点だけを返す
        public List<GraphPoint> GetGraphPointList(GraphItem item)
        {
            List<GraphPoint> lgp = new List<GraphPoint>();
            for (int i = 0; i < _GraphPointList.Count; i++)
            {
                // GraphItem defines no == operator, so this compares references. Only points
                // tagged with that head's own key match.
                if (_GraphPointList[i].Item == item)
                    lgp.Add(_GraphPointList[i]);
            }
            return lgp;
        }

        // 値の表示位置（点の上）
        public PointF GetValuePos(GraphPoint gp)
        {
            // Screen Y grows downward, so subtracting 12 puts the label above the dot. A point at
            // (100, 50) gives (100, 38).
            return new PointF(gp.DotPoint.X, gp.DotPoint.Y - 12);
        }

        // クリック位置から上下左右 Border 以内の点のメッセージ（なければ空文字）
        public string GetMessage(PointF pt, SizeF Border)
        {
            string sMessage = "";
            for (int i = 0; i < _GraphPointList.Count; i++)
            {
                PointF p = _GraphPointList[i].DotPoint;
                // The hit box is inclusive on every edge. For a click at (10, 10) with Border (3,
                // 3), a point at (13, 7) matches and one at (14, 10) does not.
                if (Math.Abs(p.X - pt.X) <= Border.Width && Math.Abs(p.Y - pt.Y) <= Border.Height)
                {
                    // 重なった点はまとめて表示する
                    if (sMessage != "")
                        sMessage += "\r\n";
                    // Points that overlap are joined with CRLF in list order.
                    sMessage += _GraphPointList[i].Message;
                }
            }
            return sMessage;
        }
    }
}
