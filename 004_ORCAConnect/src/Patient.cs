/*
 * Holds one patient's basic record as thirty string fields. These cover identity, blood type, home
 * address and phones, a separate contact person with address and phones, and paired slots for
 * taboo, allergy, kansensyo and comment notes. Each property is a plain pass-through with no
 * formatting or validation, so Sex, Birth, ABO and RH carry whatever codes or text the caller
 * supplies. Personal embeds one instance alongside the insurance, Kouhi, Other and MyNumber data
 * for the same person.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 患者基本情報（ptクラス）
    /// </summary>
    public class Patient
    {
        /// <summary>
        /// Only this field and its ID property carry the patient number within this class. Kouhi
        /// and Other have ID fields of their own, and nothing in these classes copies one value
        /// into the others.
        /// </summary>
        string _ptid;				//患者番号
        string _ptname;				//氏名
        string _kananame;			//カナ氏名
        string _sex;				//性別
        string _abo;				//ABO
        string _rh;					//RH
        string _birth;				//誕生日
        string _home_post;			//自宅郵便番号
        string _home_adrs1;			//自宅住所１
        string _home_adrs2;			//自宅住所２
        string _home_tel1;			//自宅電話番号１
        string _home_tel2;			//自宅電話番号２
        string _job;				//職業
        string _mobile;             //携帯電話番号
        string _email;              //E-MailAddress
        string _fax;				//FAX番号
        string _renraku_name;		//連絡先氏名
        string _renraku_post;		//連絡先郵便番号
        string _renraku_adrs1;		//連絡先住所１
        string _renraku_adrs2;		//連絡先住所２
        string _renraku_tel1;		//連絡先電話番号１
        string _renraku_tel2;		//連絡先電話番号２
        /// <summary>
        /// The taboo, allergy, kansensyo and comment fields come in numbered pairs with no
        /// per-field comment. Each member of a pair is stored independently and is never filled
        /// from the other.
        /// </summary>
        string _taboo1;
        string _taboo2;
        string _allergy1;
        string _allergy2;
        string _kansensyo1;
        string _kansensyo2;
        string _comment1;
        string _comment2;

        /// <summary>
        /// The properties follow a different order from the fields; for example, Birth comes before
        /// ABO here but after RH above. When adding a field, add its property and its constructor
        /// line by name rather than by position.
        /// </summary>
        public string ID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }
        public string Name
        {
            get { return _ptname; }
            set { _ptname = value; }
        }
        public string KanaName
        {
            get { return _kananame; }
            set { _kananame = value; }
        }
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        /// <summary>
        /// Birth is kept as text, so any age or date calculation must parse it first. An empty
        /// string means it has not been set.
        /// </summary>
        public string Birth
        {
            get { return _birth; }
            set { _birth = value; }
        }
        public string ABO
        {
            get { return _abo; }
            set { _abo = value; }
        }
        public string RH
        {
            get { return _rh; }
            set { _rh = value; }
        }
        public string Job
        {
            get { return _job; }
            set { _job = value; }
        }
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
        public string EMail
        {
            get { return _email; }
            set { _email = value; }
        }
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }
        public string HomePost
        {
            get { return _home_post; }
            set { _home_post = value; }
        }
        public string HomeAdrs1
        {
            get { return _home_adrs1; }
            set { _home_adrs1 = value; }
        }
        public string HomeAdrs2
        {
            get { return _home_adrs2; }
            set { _home_adrs2 = value; }
        }
        public string HomeTel1
        {
            get { return _home_tel1; }
            set { _home_tel1 = value; }
        }
        public string HomeTel2
        {
            get { return _home_tel2; }
            set { _home_tel2 = value; }
        }
        public string RenrakuName
        {
            get { return _renraku_name; }
            set { _renraku_name = value; }
        }
        public string RenrakuPost
        {
            get { return _renraku_post; }
            set { _renraku_post = value; }
        }
        public string RenrakuAdrs1
        {
            get { return _renraku_adrs1; }
            set { _renraku_adrs1 = value; }
        }
        public string RenrakuAdrs2
        {
            get { return _renraku_adrs2; }
            set { _renraku_adrs2 = value; }
        }
        public string RenrakuTel1
        {
            get { return _renraku_tel1; }
            set { _renraku_tel1 = value; }
        }
        public string RenrakuTel2
        {
            get { return _renraku_tel2; }
            set { _renraku_tel2 = value; }
        }
        /// <summary>
        /// These eight properties use lower-case names, unlike the rest, so any code that looks
        /// them up by name must match that case.
        /// </summary>
        public string taboo1
        {
            get { return _taboo1; }
            set { _taboo1 = value; }
        }
        public string taboo2
        {
            get { return _taboo2; }
            set { _taboo2 = value; }
        }
        public string allergy1
        {
            get { return _allergy1; }
            set { _allergy1 = value; }
        }
        public string allergy2
        {
            get { return _allergy2; }
            set { _allergy2 = value; }
        }
        public string kansensyo1
        {
            get { return _kansensyo1; }
            set { _kansensyo1 = value; }
        }
        public string kansensyo2
        {
            get { return _kansensyo2; }
            set { _kansensyo2 = value; }
        }
        public string comment1
        {
            get { return _comment1; }
            set { _comment1 = value; }
        }
        public string comment2
        {
            get { return _comment2; }
            set { _comment2 = value; }
        }

        /// <summary>
        /// Assigns "" to all thirty fields, in a grouping that differs from their declaration
        /// order. A field left out here would start as null and break callers that expect every
        /// property of a new Patient to be non-null. The setters still accept null afterwards.
        /// </summary>
        public Patient()
        {
	        _ptid = "";
	        _ptname = "";
	        _kananame = "";
	        _sex = "";
	        _abo = "";
	        _rh = "";
	        _birth = "";
	        _job = "";
            _mobile = "";
            _email = "";
	        _fax = "";
	        _home_post = "";
	        _home_adrs1 = "";
	        _home_adrs2 = "";
	        _home_tel1 = "";
	        _home_tel2 = "";
	        _renraku_name = "";
	        _renraku_post = "";
	        _renraku_adrs1 = "";
	        _renraku_adrs2 = "";
	        _renraku_tel1 = "";
	        _renraku_tel2 = "";
	        _taboo1 = "";
	        _taboo2 = "";
	        _allergy1 = "";
	        _allergy2 = "";
	        _kansensyo1 = "";
	        _kansensyo2 = "";
	        _comment1 = "";
	        _comment2 = "";
        }
    }
}
