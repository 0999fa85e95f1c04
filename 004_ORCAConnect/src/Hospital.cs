/*
 * Holds one medical institution's identifying, address and contact details as nine plain strings
 * behind get/set properties. No property checks or converts its value, so the text a caller
 * assigns is returned unchanged, and the class reads or writes nothing outside its own fields.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 病院情報（hosp_infクラス）
    /// </summary>
    public class Hospital
    {
        string _hospid;			//医療機関コード
        string _hospname1;		//医療機関名称１
        string _hospname2;		//医療機関名称２
        string _post;			//郵便番号
        string _adrs1;			//住所１
        string _adrs2;			//住所２
        string _tel;			//電話１
        string _fax;			//ＦＡＸ
        string _doctorname;		//医療機関責任者名

        public string HospID
        {
            get { return _hospid; }
            set { _hospid = value; }
        }
        public string HospName1
        {
            get { return _hospname1; }
            set { _hospname1 = value; }
        }
        public string HospName2
        {
            get { return _hospname2; }
            set { _hospname2 = value; }
        }
        public string Post
        {
            get { return _post; }
            set { _post = value; }
        }
        public string Adrs1
        {
            get { return _adrs1; }
            set { _adrs1 = value; }
        }
        public string Adrs2
        {
            get { return _adrs2; }
            set { _adrs2 = value; }
        }
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }
        public string DoctorName
        {
            get { return _doctorname; }
            set { _doctorname = value; }
        }

        /// <summary>
        /// Sets all nine fields to an empty string, so a newly built instance returns "" rather
        /// than null from each property. The setters still accept null, so this holds only until a
        /// caller assigns null, and any field added later needs its own line here.
        /// </summary>
        public Hospital()
        {
	        _hospid = "";
	        _hospname1 = "";
	        _hospname2 = "";
	        _post = "";
	        _adrs1 = "";
	        _adrs2 = "";
	        _tel = "";
	        _fax = "";
	        _doctorname = "";
        }
    }
}
