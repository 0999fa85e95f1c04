/*
 * Holds plain data for graphs. GraphDetail keeps one dated value with a normal range, and it
 * derives the midpoint, the range width and the difference from the midpoint whenever value,
 * normal_min or normal_max changes. GraphPoint pairs a point position with its message and value
 * text and a GraphItem reference.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PrileVik
{
    public class GraphDetail
    {
        private DateTime _ymd;
        private double _value;
        private string _lh;
        private double _normal_min;
        private double _normal_max;
        private double _normal_mid;
        private double _normal_hani;
        private double _sabun;
        private double _Graph_x;
        private double _Graph_y;
        private bool _is_normal;

        public DateTime ymd { get { return _ymd; } set { _ymd = value; } }
        /// <summary>
        /// Each of the three setters recomputes normal_mid, normal_hani and sabun from the current
        /// fields, so they can be set in any order and agree once all three are set. Example:
        /// normal_min 10, normal_max 30, value 25 gives mid 20, hani 20, sabun 5.
        /// </summary>
        public double value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // With min and max both 0, as after construction, mid is 0 and sabun equals the
                // value.
                _normal_mid = (normal_max - normal_min) / 2 + normal_min;
                _normal_hani = normal_max - normal_min;
                _sabun = _value - _normal_mid;
            }
        }
        public string lh { get { return _lh; } set { _lh = value; } }

        public double normal_min
        {
            get
            {
                return _normal_min;
            }
            set
            {
                _normal_min = value;
                _normal_mid = (normal_max - normal_min) / 2 + normal_min;
                _normal_hani = normal_max - normal_min;
                _sabun = _value - _normal_mid;
            }
        }

        public double normal_max
        {
            get
            {
                return _normal_max;
            }
            set
            {
                _normal_max = value;
                _normal_mid = (normal_max - normal_min) / 2 + normal_min;
                _normal_hani = normal_max - normal_min;
                _sabun = _value - _normal_mid;
            }
        }

        /// <summary>
        /// These have no setter; they change only through value, normal_min or normal_max.
        /// </summary>
        public double normal_mid { get { return _normal_mid; } }
        public double normal_hani { get { return _normal_hani; } }
        public double sabun { get { return _sabun; } }

        /// <summary>
        /// Stored as given; nothing here maps value to a plot position.
        /// </summary>
        public double Graph_X { get { return _Graph_x; } set { _Graph_x = value; } }
        public double Graph_Y { get { return _Graph_y; } set { _Graph_y = value; } }

        /// <summary>
        /// Starts true and is set only by callers; it is not derived from the normal range here.
        /// </summary>
        public bool is_normal { get { return _is_normal; } set { _is_normal = value; } }

        public GraphDetail()
        {
            // Defaults to the moment of construction, time of day included.
            _ymd = DateTime.Now;
            _value = 0;
            _lh = "";
            _normal_min = 0;
            _normal_max = 0;
            _normal_mid = 0;
            _sabun = 0;
            _Graph_x = 0;
            _Graph_y = 0;
            _is_normal = true;
        }
    }

    /// <summary>
    /// All four parts are set in the constructor and stay settable afterwards.
    /// </summary>
    public class GraphPoint
    {
        private PointF _DotPoint;
        private string _Message;
        private string _Value;
        private GraphItem _Item;

        public PointF DotPoint { get { return _DotPoint; } set { _DotPoint = value; } }
        public string Message { get { return _Message; } set { _Message = value; } }
        public string Value { get { return _Value; } set { _Value = value; } }

        public GraphItem Item { get { return _Item; } set { _Item = value; } }

        public GraphPoint(PointF pt, string sMessage,string sValue, GraphItem sItem)
        {
            _DotPoint = pt;
            _Message = sMessage;
            _Value = sValue;
            _Item = sItem;
        }
    }
}
