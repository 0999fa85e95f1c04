/*
 * Holds one medical-procedure row read from the ORCA database as plain strings: each column has
 * one private field, and each field is exposed through a get/set property whose name differs from
 * the field name (for example BundleID is stored in _zainum and CD in _srycd).
 * OrcaCon.GetExaminationList creates one instance per result row, fills every property, and then
 * puts it in the inpatient list or the outpatient list depending on NyugaiKbn.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 診療行為情報（診療行為クラス）
    /// </summary>
    public class Examination
    {
        /// <summary>
        /// All sixteen fields are strings, including the quantity, count and point values, so any
        /// numeric handling is up to the reader of these properties. SinryoDate arrives already
        /// reformatted as yyyy-MM-dd, or as empty.
        /// </summary>
        string _sryymd;         //診療日
        string _denpnum;        //伝票番号
        string _rennum;         //連番
        string _nyugaikbn;      //入外区分
        string _sryka;          //診療科
        string _drcd;           //ドクターコード
        string _zainum;         //剤番号
        string _srysyukbn;      //診療種別区分
        string _srykbn;         //診療区分
        string _srycd;          //診療行為コード
        string _jlac10;         //JLAC10コード
        string _name;           //名称
        string _suryo;          //数量
        string _kaisu;          //回数
        string _unit;           //単位
        string _zaiten;         //剤点数

        public string SinryoDate
        {
            get { return _sryymd; }
            set { _sryymd = value; }
        }
        public string DenpyoNo
        {
            get { return _denpnum; }
            set { _denpnum = value; }
        }
        public string Renban
        {
            get { return _rennum; }
            set { _rennum = value; }
        }
        public string NyugaiKbn
        {
            get { return _nyugaikbn; }
            set { _nyugaikbn = value; }
        }
        public string SinryoKa
        {
            get { return _sryka; }
            set { _sryka = value; }
        }
        public string DrCD
        {
            get { return _drcd; }
            set { _drcd = value; }
        }
        public string BundleID
        {
            get { return _zainum; }
            set { _zainum = value; }
        }
        public string SyuKbn
        {
            get { return _srysyukbn; }
            set { _srysyukbn = value; }
        }
        public string Kbn
        {
            get { return _srykbn; }
            set { _srykbn = value; }
        }
        public string CD
        {
            get { return _srycd; }
            set { _srycd = value; }
        }
        public string JLAC_CD
        {
            get { return _jlac10; }
            set { _jlac10 = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Suryo
        {
            get { return _suryo; }
            set { _suryo = value; }
        }
        public string Kaisu
        {
            get { return _kaisu; }
            set { _kaisu = value; }
        }
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public string Zaiten
        {
            get { return _zaiten; }
            set { _zaiten = value; }
        }

        /// <summary>
        /// Sets every field to an empty string, so a new instance returns "" rather than null from
        /// each getter until a value is assigned. OrcaCon overwrites all of them and uses "" for
        /// NULL columns as well.
        /// </summary>
        public Examination()
        {
            _sryymd = "";
            _denpnum = "";
            _rennum = "";
            _nyugaikbn = "";
            _sryka = "";
            _drcd = "";
            _zainum = "";
            _srysyukbn = "";
            _srykbn = "";
            _srycd = "";
            _jlac10 = "";
            _name = "";
            _suryo = "";
            _kaisu = "";
            _unit = "";
            _zaiten = "";
        }
    }
}
