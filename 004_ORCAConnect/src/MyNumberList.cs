/*
 * Pairs a patient ID with a list of MyNumber entries, each an ID_NUM, ID_KEY, ID_VALUE and BIKO
 * string quartet. The list is a public field, so callers add, remove or replace entries directly,
 * and nothing here checks their order or duplicate keys. Unlike the MyNumber strings, ID is never
 * initialised and reads null until it is assigned.
 */
using System.Collections.Generic;

namespace ORCAConnect
{
    /// <summary>
    /// 患者マイナンバー情報クラス
    /// </summary>
    public class MyNumberList
    {
        string _ptid;
        public string ID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the list is never null after
        /// construction unless a caller reassigns it.
        /// </summary>
        public List<MyNumber> PatientMyNumberList = new List<MyNumber>();

        public MyNumberList()
        {
            PatientMyNumberList.Clear();
        }
    }

    /// <summary>
    /// 患者マイナンバー情報クラス詳細
    /// </summary>
    public class MyNumber
    {
        string _id_num;
        string _id_key;
        string _id_value;
        string _biko;

        public string ID_NUM
        {
            get { return _id_num; }
            set { _id_num = value; }
        }
        public string ID_KEY
        {
            get { return _id_key; }
            set { _id_key = value; }
        }
        public string ID_VALUE
        {
            get { return _id_value; }
            set { _id_value = value; }
        }
        public string BIKO
        {
            get { return _biko; }
            set { _biko = value; }
        }

        public MyNumber()
        {
	        _id_num = "";
	        _id_key = "";
	        _id_value = "";
	        _biko = "";
        }
    }
}
