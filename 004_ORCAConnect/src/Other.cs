/*
 * Gathers a patient's remaining attributes, such as area, consent, care and admission details,
 * into eleven string fields exposed through get/set properties. All values are kept exactly as
 * given. Dates, Nyugai_Kbn and Nyuin_Money are all text, so this class does no arithmetic, date
 * comparison or format check. The constructor sets every field to "" so that a new instance
 * returns no nulls.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 患者属性情報――（その他情報）
    /// </summary>
    public class Other
    {
        string _ptid;				//患者番号
        string _area_id;			//医療圏コード
        string _concent;			//同意書
        string _care_num;			//要介護認定情報
        string _kaigo;				//介護度
        string _kaigo_level;		//認定年月日（上記の認定年月日）
        string _nyugai_kbn;			//入外区分
        /// <summary>
        /// As far as this class is concerned, Nyuin_Date and Taiin_Date are unrelated. Nothing
        /// requires Taiin_Date to be later than Nyuin_Date or ties either date to Nyugai_Kbn.
        /// </summary>
        string _nyuin_date;			//入院年月日
        string _taiin_date;			//退院年月日
        string _byoto;				//病棟
        /// <summary>
        /// Because it is a string, Nyuin_Money must be parsed by any caller that needs to total or
        /// compare amounts. An empty string is its unset value.
        /// </summary>
        string _nyuin_money;		//入院一時金

        public string ID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }
        public string Area_ID
        {
            get { return _area_id; }
            set { _area_id = value; }
        }
        public string Concent
        {
            get { return _concent; }
            set { _concent = value; }
        }
        public string Care_Num
        {
            get { return _care_num; }
            set { _care_num = value; }
        }
        public string Kaigo
        {
            get { return _kaigo; }
            set { _kaigo = value; }
        }
        public string Kaigo_Level
        {
            get { return _kaigo_level; }
            set { _kaigo_level = value; }
        }
        public string Nyugai_Kbn
        {
            get { return _nyugai_kbn; }
            set { _nyugai_kbn = value; }
        }
        public string Nyuin_Date
        {
            get { return _nyuin_date; }
            set { _nyuin_date = value; }
        }
        public string Taiin_Date
        {
            get { return _taiin_date; }
            set { _taiin_date = value; }
        }
        public string Byoto
        {
            get { return _byoto; }
            set { _byoto = value; }
        }
        public string Nyuin_Money
        {
            get { return _nyuin_money; }
            set { _nyuin_money = value; }
        }
        public Other()
        {
	        _ptid = "";
	        _area_id = "";
	        _concent = "";
	        _care_num = "";
	        _kaigo = "";
	        _kaigo_level = "";
	        _nyugai_kbn = "";
	        _nyuin_date = "";
	        _taiin_date = "";
	        _byoto = "";
	        _nyuin_money = "";
        }
    }
}
