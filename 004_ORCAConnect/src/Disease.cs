/*
 * A plain data record for one patient disease name, with every field held as a string, dates and
 * flags included. The constructor sets all twenty fields to "", so a property that has not been
 * set returns "" rather than null. The properties pass values straight through, with no checks or
 * conversion. Some property names differ from their fields: ID reads _ptid, SinryoDate reads
 * _sryymd, and Name reads _byomei.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 病名情報（患者病名クラス）
    /// </summary>
    public class Disease
    {
        /// <summary>
        /// The fields have no access modifier, so they are private and reachable only through the
        /// properties below.
        /// </summary>
        string _ptid;           //患者番号
        string _sryka;          //診療科
        string _sryymd;         //開始日
        string _byomei;         //病名
        string _hknbyomeicd;    //保険病名コード
        string _byomeicd1;      //病名コード１
        string _byomeicd2;      //病名コード２
        string _byomeicd3;      //病名コード３
        string _byomeicd4;      //病名コード４
        string _byomeicd5;      //病名コード５
        string _manseikbn;      //慢性疾患区分
        string _nyugaikbn;      //入外区分
        string _tenkikbn;       //転帰区分（治癒・死亡・中止・移行、継続は空）
        string _tenkiymd;       //転帰日
        string _utagaiflg;      //疑いフラグ
        string _syubyoflg;      //主病フラグ
        string _byomeihenflg;   //病名編集フラグ
        string _hknbyomeiflg;   //保険病名フラグ
        string _class1;         //分類１
        string _class2;         //分類２

        /// <summary>
        /// Returns the patient number as stored, with no padding or trimming.
        /// </summary>
        public string ID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }
        public string SinryoKa
        {
            get { return _sryka; }
            set { _sryka = value; }
        }
        public string SinryoDate
        {
            get { return _sryymd; }
            set { _sryymd = value; }
        }
        public string Name
        {
            get { return _byomei; }
            set { _byomei = value; }
        }
        public string HknByomeiCD
        {
            get { return _hknbyomeicd; }
            set { _hknbyomeicd = value; }
        }
        /// <summary>
        /// The five code slots are separate properties. Nothing here orders them or requires the
        /// earlier ones to be filled first.
        /// </summary>
        public string ByomeiCD1
        {
            get { return _byomeicd1; }
            set { _byomeicd1 = value; }
        }
        public string ByomeiCD2
        {
            get { return _byomeicd2; }
            set { _byomeicd2 = value; }
        }
        public string ByomeiCD3
        {
            get { return _byomeicd3; }
            set { _byomeicd3 = value; }
        }
        public string ByomeiCD4
        {
            get { return _byomeicd4; }
            set { _byomeicd4 = value; }
        }
        public string ByomeiCD5
        {
            get { return _byomeicd5; }
            set { _byomeicd5 = value; }
        }
        public string ManseiKbn
        {
            get { return _manseikbn; }
            set { _manseikbn = value; }
        }
        public string NyugaiKbn
        {
            get { return _nyugaikbn; }
            set { _nyugaikbn = value; }
        }
        /// <summary>
        /// TenkiKbn and TenkiDate are set independently. Nothing here keeps them consistent, so a
        /// record can carry a date with an empty kind, or the reverse.
        /// </summary>
        public string TenkiKbn
        {
            get { return _tenkikbn; }
            set { _tenkikbn = value; }
        }
        public string TenkiDate
        {
            get { return _tenkiymd; }
            set { _tenkiymd = value; }
        }
        /// <summary>
        /// The flags are strings, not bools. Any value is accepted, and the meaning of each value
        /// is left to the code that reads them.
        /// </summary>
        public string UtagaiFlg
        {
            get { return _utagaiflg; }
            set { _utagaiflg = value; }
        }
        public string SyubyoFlg
        {
            get { return _syubyoflg; }
            set { _syubyoflg = value; }
        }
        public string ByomeiHenFlg
        {
            get { return _byomeihenflg; }
            set { _byomeihenflg = value; }
        }
        public string HknByomeiFlg
        {
            get { return _hknbyomeiflg; }
            set { _hknbyomeiflg = value; }
        }
        public string Class1
        {
            get { return _class1; }
            set { _class1 = value; }
        }
        public string Class2
        {
            get { return _class2; }
            set { _class2 = value; }
        }

        /// <summary>
        /// The setters accept null, so the empty-string default only holds for fields a caller has
        /// not assigned.
        /// </summary>
        public Disease()
        {
            _ptid = "";
            _sryka = "";
            _sryymd = "";
            _byomei = "";
            _hknbyomeicd = "";
            _byomeicd1 = "";
            _byomeicd2 = "";
            _byomeicd3 = "";
            _byomeicd4 = "";
            _byomeicd5 = "";
            _manseikbn = "";
            _nyugaikbn = "";
            _tenkikbn = "";
            _tenkiymd = "";
            _utagaiflg = "";
            _syubyoflg = "";
            _byomeihenflg = "";
            _hknbyomeiflg = "";
            _class1 = "";
            _class2 = "";
        }
    }
}
