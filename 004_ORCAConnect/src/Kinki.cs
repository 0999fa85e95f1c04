/*
 * Stores one contraindication row for a patient, identified by PtID and SryCD, as eight text
 * fields. The five date values (YukoEdYmd, KinkiStYmd, TouyoYmd, CreYmd and UpYmd) are kept as raw
 * strings, so the class neither parses them nor checks that a start date comes before an end date.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 禁忌情報（kinkiクラス）
    /// </summary>
    public class Kinki
    {
        string _ptid;			//患者番号
        string _srycd;			//診療行為コード
        string _sryname;        //診療行為名称
        string _yukoedymd;		//有効終了日
        string _kinkistymd;		//禁忌開始日
        string _touyoymd;

        string _creymd;
        string _upymd;

        public string PtID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }
        public string SryCD
        {
            get { return _srycd; }
            set { _srycd = value; }
        }
        public string SryName
        {
            get { return _sryname; }
            set { _sryname = value; }
        }
        public string YukoEdYmd
        {
            get { return _yukoedymd; }
            set { _yukoedymd = value; }
        }
        public string KinkiStYmd
        {
            get { return _kinkistymd; }
            set { _kinkistymd = value; }
        }
        public string TouyoYmd
        {
            get { return _touyoymd; }
            set { _touyoymd = value; }
        }
        public string CreYmd
        {
            get { return _creymd; }
            set { _creymd = value; }
        }
        public string UpYmd
        {
            get { return _upymd; }
            set { _upymd = value; }
        }

        /// <summary>
        /// Empties all eight fields, including the three dates declared without comments, so a
        /// fresh record never yields null. Callers that compare dates see "" until values are
        /// assigned.
        /// </summary>
        public Kinki()
        {
            _ptid = "";
            _srycd = "";
            _sryname = "";
            _yukoedymd = "";
            _kinkistymd = "";
            _touyoymd = "";

            _creymd = "";
            _upymd = "";
        }
    }
}
