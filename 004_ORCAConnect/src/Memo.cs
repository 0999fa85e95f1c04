/*
 * Keeps one memo entry as three strings and two integers, with setters that store values
 * unchanged.
 */
namespace ORCAConnect
{
    /// <summary>
    /// 患者メモ（memo_infクラス）
    /// </summary>
    public class Memo
    {
        string _sryymd;
        int _kbn;
        int _rennum;
        string _sryka;
        string _memo;

        public string SryYMD
        {
            get { return _sryymd; }
            set { _sryymd = value; }
        }
        public int Kbn
        {
            get { return _kbn; }
            set { _kbn = value; }
        }
        public int Rennum
        {
            get { return _rennum; }
            set { _rennum = value; }
        }
        public string Sryka
        {
            get { return _sryka; }
            set { _sryka = value; }
        }
        public string MemoData
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// Kbn and Rennum are ints, so an unset memo reads 0 for both while its string fields read
        /// "". A caller cannot tell an unset Rennum from an explicit 0.
        /// </summary>
        public Memo()
        {
            _sryymd = "";
            _kbn = 0;
            _rennum = 0;
            _sryka = "";
            _memo = "";
        }
    }
}
