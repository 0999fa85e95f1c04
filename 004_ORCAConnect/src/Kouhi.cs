/*
 * Describes one public-expense coverage entry for a patient as ten string fields with plain
 * get/set properties. Only the ID and rennum pair tells two entries of the same patient apart, and
 * the class does not enforce that this pair is unique. Validity is held twice, as
 * Start_Date/End_Date and as Start_Str/End_Str. These are independent fields, so setting one pair
 * never updates the other.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 公費情報（患者属性情報　公費クラス）
    /// </summary>
    public class Kouhi
    {
        string _ptid;				//患者番号
        string _rennum;				//連番
        string _ptname;				//氏名
        string _futannum;			//負担者番号
        string _jyukyunum;			//受給者番号
        string _start_date;			//適用開始年月日
        string _end_date;			//適用終了年月日
        string _start_str;			//有効期間開始
        string _end_str;			//有効期間終了
        /// <summary>
        /// Del_Flg is only a stored string; nothing here filters out or hides an entry based on its
        /// value.
        /// </summary>
        string _del_flg;            //削除フラグ

        public string ID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }
        public string rennum
        {
            get { return _rennum; }
            set { _rennum = value; }
        }
        public string Name
        {
            get { return _ptname; }
            set { _ptname = value; }
        }
        public string FutanNum
        {
            get { return _futannum; }
            set { _futannum = value; }
        }
        public string JyukyuNum
        {
            get { return _jyukyunum; }
            set { _jyukyunum = value; }
        }
        public string Start_Date
        {
            get { return _start_date; }
            set { _start_date = value; }
        }
        public string End_Date
        {
            get { return _end_date; }
            set { _end_date = value; }
        }
        public string Start_Str
        {
            get { return _start_str; }
            set { _start_str = value; }
        }
        public string End_Str
        {
            get { return _end_str; }
            set { _end_str = value; }
        }
        public string Del_Flg
        {
            get { return _del_flg; }
            set { _del_flg = value; }
        }

        /// <summary>
        /// Every field, Del_Flg included, starts as "" rather than null.
        /// </summary>
        public Kouhi()
        {
	        _ptid = "";
	        _rennum = "";
	        _ptname = "";
	        _futannum = "";
	        _jyukyunum = "";
	        _start_date = "";
	        _end_date = "";
	        _start_str = "";
	        _end_str = "";
            _del_flg = "";
        }
    }
}
