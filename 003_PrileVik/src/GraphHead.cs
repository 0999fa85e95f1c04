/*
 * GraphHead holds one test item's heading data and its results. GraphItem has no members and
 * serves only as an identity key. Each GraphHead creates one in its constructor and always returns
 * that same instance, so points tagged with it can be picked out by reference in GraphHitTest.
 */
using System;
using System.Collections.Generic;

namespace PrileVik
{
    /// <summary>
    /// グラフ1本分（検査項目1つ）の見出しと検査結果の一覧
    /// </summary>
    public class GraphHead
    {
        private string _Name;
        private string _Center;
        private double _Normal_Min;
        private double _Normal_Max;
        private bool _ViewValue;
        /// <summary>
        /// There is no setter, so a head's key stays the same instance for its whole lifetime.
        /// </summary>
        private GraphItem _Item;

        // 検査結果（日付順）
        public List<GraphDetail> detail_list = new List<GraphDetail>();

        // 検査項目名
        public string Name { get { return _Name; } set { _Name = value; } }
        // 検査施設
        public string Center { get { return _Center; } set { _Center = value; } }
        // 目盛りに使う正常範囲
        public double Normal_Min { get { return _Normal_Min; } set { _Normal_Min = value; } }
        public double Normal_Max { get { return _Normal_Max; } set { _Normal_Max = value; } }
        // 点の横に値を表示する
        public bool ViewValue { get { return _ViewValue; } set { _ViewValue = value; } }

        /// <summary>
        /// A new head starts with both normal limits at 0 and values hidden.
        /// </summary>
        public GraphHead()
        {
            _Name = "";
            _Center = "";
            _Normal_Min = 0;
            _Normal_Max = 0;
            _ViewValue = false;
            _Item = new GraphItem();
        }

        // このグラフの点を見分けるキー（いつも同じものを返す）
        public GraphItem GetGraphItem()
        {
            return _Item;
        }
    }

    /// <summary>
    /// 点がどのグラフのものかを見分けるキー
    /// </summary>
    public class GraphItem
    {
    }
}
