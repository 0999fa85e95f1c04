/*
 * Holds thirteen string values, each in a private field behind a public get/set property. There
 * are no checks, conversions or links between the values: a setter stores exactly what it is
 * given, and a getter returns it unchanged.
 */
namespace ORCAConnect
{
    public class Insurance
    {
        /// <summary>
        /// Every field starts as an empty string, so a getter returns "" rather than null until its
        /// setter runs, though any setter can still store null.
        /// </summary>
        string _ptid = "";
        string _rennum = "";
        string _ptname = "";
        string _hokensha_bango = "";
        string _syubetsu = "";
        string _kigo = "";
        string _bango = "";
        /// <summary>
        /// The date fields and the matching Str fields are separate, so setting Start_Date leaves
        /// Start_Str unchanged.
        /// </summary>
        string _start_date = "";
        string _end_date = "";
        string _honkzk_kbn = "";
        string _start_str = "";
        string _end_str = "";
        string _del_flg = "";

        /// <summary>
        /// Property names differ from their fields: ID reads _ptid, Name reads _ptname, and H_bango
        /// reads _hokensha_bango.
        /// </summary>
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
        public string H_bango
        {
            get { return _hokensha_bango; }
            set { _hokensha_bango = value; }
        }
        public string Syubetsu
        {
            get { return _syubetsu; }
            set { _syubetsu = value; }
        }
        public string Kigo
        {
            get { return _kigo; }
            set { _kigo = value; }
        }
        public string Bango
        {
            get { return _bango; }
            set { _bango = value; }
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
        public string HonKzk_Kbn
        {
            get { return _honkzk_kbn; }
            set { _honkzk_kbn = value; }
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
        /// <summary>
        /// Del_Flg is only stored, and nothing here acts on its value.
        /// </summary>
        public string Del_Flg
        {
            get { return _del_flg; }
            set { _del_flg = value; }
        }

    }

}
