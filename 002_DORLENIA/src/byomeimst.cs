/*
 * Holds a disease-name master in memory as a list of records, each with a name, a disease-name
 * code and an ICD10 code, plus two hash tables that map each non-empty code to its record's
 * position in the list. CreateByomeiList reloads that list from byomei.dat in the application
 * folder. The CreateByomeiListFile overloads and CreateByomeiListFileOW import a Shift_JIS
 * comma-separated file with caller-chosen columns, merge its rows through AddMaster and then
 * rewrite byomei.dat from the whole list. The getName, getICD10Code and getCode lookups read only
 * the in-memory list and indexes, so a loader has to run first or they return empty strings.
 * DocumentData is a separate record of chart-document fields that formats itself as one quoted CSV
 * line.
 */
using System.IO;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;

using FirebirdSql.Data.FirebirdClient;

namespace DORLENIA
{
    /// <summary>
    /// One instance owns the list and both indexes. Every path that fills the list goes through
    /// AddMaster, which keeps each index value equal to the list position of the record that holds
    /// that key.
    /// </summary>
    public class ByomeiMaster
    {

        /// <summary>
        /// Entries are ByomeiMasterData records. The two index tables store positions in this list,
        /// so a record must keep its position while its keys stay indexed.
        /// </summary>
        public System.Collections.ArrayList list;
        //検索用ハッシュテーブル（傷病名コード）
        private Hashtable _htCodeIndex;
        //検索用ハッシュテーブル(ICD10コード)
        private Hashtable _htICD10Index;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ByomeiMaster()
        {
            // Maps a disease-name code string to the int position of its record in list. Empty
            // codes are never added as keys.
            _htCodeIndex = new Hashtable();
            // Maps an ICD10 code string to the int position of its record in list, with the same
            // rule that empty codes are left out.
            _htICD10Index = new Hashtable();
            // Starts empty, so any lookup made before a load returns "".
            list = new System.Collections.ArrayList();
        }

        #region "傷病名の読み込み"
        /// <summary>
        /// 傷病名マスターファイルの読み込み（csv)
        /// </summary>
        public void CreateByomeiList()
        {
            // When byomei.dat is absent nothing is cleared, and any records already loaded stay in
            // place.
            if (File.Exists(Application.StartupPath + "\\byomei.dat"))
            {
                // TextFieldParser splits on commas and honours double-quoted fields, so a quoted
                // name may contain commas.
                using (TextFieldParser objParser = new TextFieldParser(Application.StartupPath + "\\byomei.dat", Encoding.GetEncoding("Shift_JIS")))
                {
                    string[] strColumns;
                    ByomeiMasterData mdata;
                    // The list and both indexes are cleared together so that no index keeps
                    // pointing at a position in the old list.
                    list.Clear();
                    _htCodeIndex.Clear();
                    _htICD10Index.Clear();

                    objParser.TextFieldType = FieldType.Delimited;
                    objParser.SetDelimiters(",");
                    //　保存用ファイルを読んでリストに格納
                    while (!objParser.EndOfData)
                    {
                        // Each row is read as name, code and ICD10 in columns 0 to 2, the layout
                        // the writers below produce.
                        strColumns = objParser.ReadFields();
                        mdata = new ByomeiMasterData();
                        mdata.Name = strColumns[0].ToString();
                        mdata.Code = strColumns[1].ToString();
                        mdata.ICD10 = strColumns[2].ToString();
                        // Rows whose code or ICD10 is already indexed are dropped, so the list can
                        // end up shorter than the file.
                        this.AddMaster(mdata);
                    }
                }
            }
        }

        /// <summary>
        /// 傷病名マスター数
        /// </summary>
        /// <returns></returns>
        public int GetByomeiListCount()
        {
            // Counts the raw text lines of byomei.dat instead of reading list.Count. The result
            // therefore reflects the file on disk and can differ from the loaded list, for example
            // after AddMaster has dropped duplicate rows or before any load has run. A missing
            // file gives 0.
            int iCount = 0;

            if (File.Exists(Application.StartupPath + "\\byomei.dat"))
            {
                using (StreamReader sr = new StreamReader(Application.StartupPath + "\\byomei.dat", Encoding.GetEncoding("Shift_JIS")))
                {
                    while (sr.ReadLine() != null)
                    {
                        iCount++;
                    }
                }
            }
            return (iCount);
        }
        /// <summary>
        /// テキストファイルからDBを作成
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        /// <param name="bcol1">項目1を使うか</param>
        /// <param name="col1">項目1が何列目か</param>
        /// <param name="bcol2">項目2を使うか</param>
        /// <param name="col2">項目2が何列目か</param>
        /// <param name="bcol3">項目3を使うか</param>
        /// <param name="col3">項目3が何列目か</param> 
        public void CreateByomeiListFile(string sFileName, bool bcol1, int col1, bool bcol2, int col2, bool bcol3, int col3)
        {
            // Runs the same import with bHeader false, so the first row is treated as data.
            CreateByomeiListFile(sFileName, bcol1, col1, bcol2, col2, bcol3, col3, false);
        }

        /// <summary>
        /// テキストファイルからDBを作成
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        /// <param name="bcol1">項目1を使うか</param>
        /// <param name="col1">項目1が何列目か</param>
        /// <param name="bcol2">項目2を使うか</param>
        /// <param name="col2">項目2が何列目か</param>
        /// <param name="bcol3">項目3を使うか</param>
        /// <param name="col3">項目3が何列目か</param> 
        public void CreateByomeiListFile(string sFileName, bool bcol1, int col1, bool bcol2, int col2, bool bcol3, int col3, bool bHeader)
        {
            // A missing source file leaves the list, the indexes and byomei.dat untouched.
            if (File.Exists(sFileName))
            {
                StreamWriter sw;
                int i;
                string strSave;
                ByomeiMasterData bdata;
                using (TextFieldParser objParser = new TextFieldParser(sFileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    // noCol is the highest of the three column numbers, and it is checked even for
                    // a column whose flag is off. With col1 = 0, col2 = 3 and col3 = 1, noCol is
                    // 3, so a row of 3 fields is skipped and a row of 4 or more fields is used.
                    int noCol = col1;
                    if (noCol < col2)
                        noCol = col2;
                    if (noCol < col3)
                        noCol = col3;
                    string[] strColumns;
                    ByomeiMasterData mdata;

                    // The import replaces the whole master. If ReadFields throws partway through,
                    // the list and indexes hold only the rows added before that line.
                    list.Clear();
                    _htCodeIndex.Clear();
                    _htICD10Index.Clear();

                    // A parse error ends reading and is passed on to the caller, so byomei.dat is
                    // not rewritten.
                    try
                    {
                        objParser.TextFieldType = FieldType.Delimited;
                        objParser.SetDelimiters(",");

                        while (!objParser.EndOfData)
                        {
                            strColumns = objParser.ReadFields();  //　ファイルを読む
                            // bHeader is a by-value parameter, so setting it false here affects
                            // only this call and skips exactly the first parsed row.
                            if (bHeader == true)
                            {
                                bHeader = false;  //　1行目は読み飛ばし
                            }
                            else
                            {
                                //　項目の数がちゃんとあるか確認し	リストへの追加
                                if (strColumns.Length > noCol)
                                {
                                    // Any column whose flag is false keeps the empty string set by
                                    // the ByomeiMasterData constructor.
                                    mdata = new ByomeiMasterData();
                                    if (bcol1 == true)
                                    {
                                        mdata.Name = strColumns[col1].ToString();
                                    }
                                    if (bcol2 == true)
                                    {
                                        mdata.Code = strColumns[col2].ToString();
                                    }
                                    if (bcol3 == true)
                                    {
                                        mdata.ICD10 = strColumns[col3].ToString();
                                    }
                                    // This uses the duplicate-dropping AddMaster, so when a later
                                    // row has a code or ICD10 that is already indexed, the earlier
                                    // row is kept.
                                    AddMaster(mdata);
                                }
                            }
                        }
                    }

                    catch
                    {
                        throw;
                    }
                }

                #region "マスターファイル作成"
                //　保存用のマスターファイルを作成
                sw = new StreamWriter(Application.StartupPath + "\\byomei.dat", false, Encoding.GetEncoding("Shift_JIS"));
                // Rewrites the file from the list in list order, one name, code, ICD10 row per
                // record, which is the layout CreateByomeiList reads back. Only the name passes
                // through YakuzaiMaster.CsvName; code and ICD10 are written as they are.
                for (i = 0; i < list.Count; i++)    //　保存用リストを読み込み
                {
                    strSave = "";
                    bdata = (ByomeiMasterData)list[i];

                    // The ToString calls rely on the fields never being null, which the
                    // ByomeiMasterData constructor ensures for columns left unmapped.
                    strSave = YakuzaiMaster.CsvName(bdata.Name.ToString()) + "," + bdata.Code.ToString() + "," + bdata.ICD10.ToString();

                    sw.WriteLine(strSave);
                }
                // Close flushes the writer. byomei.dat was opened with append false, so its
                // earlier content is replaced.
                sw.Close();
                #endregion

            }
        }
        #endregion

        /// <summary>
        /// テキストファイルの内容を既存のマスターに追加・上書き
        /// </summary>
        /// <param name="sFileName">ファイル名</param>
        /// <param name="bcol1">項目1を使うか</param>
        /// <param name="col1">項目1が何列目か</param>
        /// <param name="bcol2">項目2を使うか</param>
        /// <param name="col2">項目2が何列目か</param>
        /// <param name="bcol3">項目3を使うか</param>
        /// <param name="col3">項目3が何列目か</param>
        /// <param name="bHeader">1行目を読み飛ばすか</param>
        /// <param name="codemach">傷病名コードが同じなら上書き</param>
        /// <param name="icd10mach">ICD10コードが同じなら上書き</param>
        public void CreateByomeiListFileOW(string sFileName, bool bcol1, int col1, bool bcol2, int col2, bool bcol3, int col3, bool bHeader, bool codemach, bool icd10mach)
        {
            // Unlike CreateByomeiListFile, this keeps the current list and indexes and merges the
            // file's rows into them.
            if (File.Exists(sFileName))
            {
                StreamWriter sw;
                int i;
                string strSave;
                ByomeiMasterData bdata;
                using (TextFieldParser objParser = new TextFieldParser(sFileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    int noCol = col1;
                    if (noCol < col2)
                        noCol = col2;
                    if (noCol < col3)
                        noCol = col3;
                    string[] strColumns;
                    ByomeiMasterData mdata;

                    //　リスト・インデックスは初期化しない

                    try
                    {
                        objParser.TextFieldType = FieldType.Delimited;
                        objParser.SetDelimiters(",");

                        // The header skip and the noCol row check work exactly as in
                        // CreateByomeiListFile.
                        while (!objParser.EndOfData)
                        {
                            strColumns = objParser.ReadFields();  //　ファイルを読む
                            if (bHeader == true)
                            {
                                bHeader = false;  //　1行目は読み飛ばし
                            }
                            else
                            {
                                //　項目の数がちゃんとあるか確認し	リストへの追加
                                if (strColumns.Length > noCol)
                                {
                                    mdata = new ByomeiMasterData();
                                    if (bcol1 == true)
                                    {
                                        mdata.Name = strColumns[col1].ToString();
                                    }
                                    if (bcol2 == true)
                                    {
                                        mdata.Code = strColumns[col2].ToString();
                                    }
                                    if (bcol3 == true)
                                    {
                                        mdata.ICD10 = strColumns[col3].ToString();
                                    }
                                    // codemach and icd10mach choose which key finds the record to
                                    // overwrite. The three-argument AddMaster below holds the
                                    // matching rules.
                                    AddMaster(mdata, codemach, icd10mach);
                                }
                            }
                        }
                    }

                    catch
                    {
                        throw;
                    }
                }

                #region "マスターファイル作成"
                //　保存用のマスターファイルを作成
                sw = new StreamWriter(Application.StartupPath + "\\byomei.dat", false, Encoding.GetEncoding("Shift_JIS"));
                // The merged list, old and new records together, replaces byomei.dat in the same
                // layout that CreateByomeiListFile writes.
                for (i = 0; i < list.Count; i++)    //　保存用リストを読み込み
                {
                    strSave = "";
                    bdata = (ByomeiMasterData)list[i];

                    strSave = YakuzaiMaster.CsvName(bdata.Name.ToString()) + "," + bdata.Code.ToString() + "," + bdata.ICD10.ToString();

                    sw.WriteLine(strSave);
                }
                sw.Close();
                #endregion

            }
        }

        #region "傷病名　マスタ追加"
        /// <summary>
        /// 傷病名マスターデータの追加
        /// </summary>
        /// <param name="bdata"></param>
        private void AddMaster(ByomeiMasterData bdata)
        {
            // A record is appended only when neither of its codes is already indexed. Because ""
            // is never a key, an empty code never blocks it. For example, with code A1 indexed, a
            // record with code A1 and a new ICD10 is dropped entirely, while a record with both
            // codes empty is always appended.
            if (!_htCodeIndex.ContainsKey(bdata.Code) && !_htICD10Index.ContainsKey(bdata.ICD10))
            {
                list.Add(bdata);
                // Empty codes stay out of the indexes, so such a record cannot be found by any
                // lookup method.
                if (bdata.Code != "")
                {
                    // list.Count - 1 is the position of the record just added, which is the value
                    // the lookups read back.
                    _htCodeIndex.Add(bdata.Code, list.Count - 1);
                }
                if (bdata.ICD10 != "")
                {
                    _htICD10Index.Add(bdata.ICD10, list.Count - 1);
                }
            }
        }
        /// <summary>
        /// 傷病名マスターを作成
        /// </summary>
        /// <param name="bdata">傷病名データクラス</param>
        /// <param name="bCodeCheck">傷病名コードで照合するか</param>
        /// <param name="bICDCheck">ICD10コードで照合するか</param>
        private void AddMaster(ByomeiMasterData bdata, bool bCodeCheck, bool bICDCheck)
        {
            // With both flags set, a record is overwritten only when its code and its ICD10 each
            // find a record and both find the same one.
            if (bCodeCheck == true)
            {
                if (bICDCheck == true)
                {

                    //　同じレコードなら上書き
                    if (_htCodeIndex.ContainsKey(bdata.Code) && _htICD10Index.ContainsKey(bdata.ICD10))
                    {
                        int i1 = (int)_htCodeIndex[bdata.Code];
                        int i2 = (int)_htICD10Index[bdata.ICD10];
                        // If the code hits one record and the ICD10 hits another, the else branch
                        // calls AddMaster, which drops the new record because both keys are taken.
                        if (i1 == i2)
                        {
                            ByomeiMasterData n1 = (ByomeiMasterData)list[i1];
                            // The same object is removed and then inserted again at i1, so every
                            // position stays the same and no index entry needs updating. Only
                            // non-empty incoming fields overwrite, and here the keys already equal
                            // the matched values.
                            list.RemoveAt(i1);

                            if (bdata.Name != "")
                            {
                                n1.Name = bdata.Name;
                            }
                            if (bdata.ICD10 != "")
                            {
                                n1.ICD10 = bdata.ICD10;
                            }
                            if (bdata.Code != "")
                            {
                                n1.Code = bdata.Code;
                            }
                            // Reinserts the updated object at its old position, keeping the list
                            // order the file is written in.
                            list.Insert(i1, n1);
                        }
                        else
                        {
                            //　同じレコードがなければ、新規に
                            AddMaster(bdata);
                        }
                    }
                    else
                    {
                        //　同じレコードがなければ、新規に
                        AddMaster(bdata);
                    }
                    // Returning here keeps the both-flags case out of the code-only branch below.
                    // With bICDCheck false, control falls through to that branch instead.
                    return;
                }
            }
            // On a code-only match the code does not change, so only the ICD10 index has to follow
            // a changed ICD10.
            if (bCodeCheck == true)
            {
                //　コードが同じなら上書き
                if (_htCodeIndex.ContainsKey(bdata.Code))
                {
                    int i1 = (int)_htCodeIndex[bdata.Code];
                    ByomeiMasterData n1 = (ByomeiMasterData)list[i1];
                    list.RemoveAt(i1);
                    if (bdata.Name != "")
                    {
                        n1.Name = bdata.Name;
                    }
                    if (bdata.ICD10 != "")
                    {
                        // Passes the old ICD10 key, the new key and position i1 to
                        // YakuzaiMaster.MoveIndexKey. It runs before n1.ICD10 is replaced, while
                        // the old value can still be read.
                        YakuzaiMaster.MoveIndexKey(_htICD10Index, n1.ICD10, bdata.ICD10, i1);
                        n1.ICD10 = bdata.ICD10;
                    }
                    // The incoming code equals the matched key here, so this assignment leaves the
                    // code index consistent.
                    if (bdata.Code != "")
                    {
                        n1.Code = bdata.Code;
                    }
                    list.Insert(i1, n1);
                }
                else
                {
                    //　同じレコードがなければ、新規に
                    AddMaster(bdata);
                }

                return;
            }
            // On an ICD10-only match the ICD10 stays the same, so only the code index is adjusted,
            // through MoveIndexKey with the old and new code.
            if (bICDCheck == true)
            {
                //　ICD10コードが同じなら上書き
                if (_htICD10Index.ContainsKey(bdata.ICD10))
                {
                    int i1 = (int)_htICD10Index[bdata.ICD10];
                    ByomeiMasterData n1 = (ByomeiMasterData)list[i1];
                    list.RemoveAt(i1);

                    if (bdata.Name != "")
                    {
                        n1.Name = bdata.Name;
                    }
                    if (bdata.ICD10 != "")
                    {
                        n1.ICD10 = bdata.ICD10;
                    }
                    if (bdata.Code != "")
                    {
                        YakuzaiMaster.MoveIndexKey(_htCodeIndex, n1.Code, bdata.Code, i1);
                        n1.Code = bdata.Code;
                    }
                    list.Insert(i1, n1);
                }
                else
                {
                    //　同じレコードがなければ、新規に
                    AddMaster(bdata);
                }
                return;
            }
            // When neither key is chosen, this follows the same append-or-drop rule as
            // CreateByomeiListFile.
            AddMaster(bdata);
        }
        /// <summary>
        /// 傷病名称の取得
        /// </summary>
        /// <param name="sCode">傷病名コード</param>
        /// <returns>傷病名称</returns>
        public string getName(string sCode)
        {
            // An empty sCode never matches because empty codes are not indexed. A null argument
            // makes Hashtable.ContainsKey throw ArgumentNullException.
            if (_htCodeIndex.ContainsKey(sCode))
            {
                int ixx = (int)_htCodeIndex[sCode];
                // The bounds and null checks return "" for an index that points outside the list,
                // instead of throwing.
                if (list.Count > ixx && ixx >= 0)
                {
                    ByomeiMasterData ip = (ByomeiMasterData)list[ixx];
                    if (ip != null)
                    {
                        return ip.Name;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            return "";
        }
        /// <summary>
        /// 傷病名コードをICD10コードに
        /// </summary>
        /// <param name="sCode">傷病名コード</param>
        /// <returns>ICD10コード</returns>
        public string getICD10Code(string sCode)
        {
            // Follows the same lookup path as getName but returns the ICD10 of the record found by
            // disease-name code. It returns "" when the code is unknown or the record has no
            // ICD10.
            if (_htCodeIndex.ContainsKey(sCode))
            {
                int ixx = (int)_htCodeIndex[sCode];
                if (list.Count > ixx && ixx >= 0)
                {
                    ByomeiMasterData ip = (ByomeiMasterData)list[ixx];
                    if (ip != null)
                    {
                        return ip.ICD10;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            return "";
        }
        /// <summary>
        /// ICD10コードを傷病名コードに
        /// </summary>
        /// <param name="sJICDCode">ICD10コード</param>
        /// <returns>傷病名コード</returns>
        public string getCode(string sJICDCode)
        {
            // Looks up the other way, through the ICD10 index, and returns the record's
            // disease-name code, or "" under the same rules as getName.
            if (_htICD10Index.ContainsKey(sJICDCode))
            {
                int ixx = (int)_htICD10Index[sJICDCode];
                if (list.Count > ixx && ixx >= 0)
                {
                    ByomeiMasterData ip = (ByomeiMasterData)list[ixx];
                    if (ip != null)
                    {
                        return ip.Code;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            return "";
        }
        #endregion
    }


    //傷病名データクラス
    public class ByomeiMasterData
    {
        /// <summary>
        /// The fields start as "" in the constructor. AddMaster's tests against "" and the writers'
        /// ToString calls depend on that for unmapped columns.
        /// </summary>
        private string _Name;   // 傷病名称
        private string _Code;   // 傷病名コード
        private string _Icd10;   // ICD10コード

        public string Name { get { return _Name; } set { _Name = value; } }
        public string Code { get { return _Code; } set { _Code = value; } }
        public string ICD10 { get { return _Icd10; } set { _Icd10 = value; } }
        public ByomeiMasterData()
        {
            // Starting every field at "" means a row that maps only some columns still produces a
            // record that can be written and compared.
            _Name = "";
            _Code = "";
            _Icd10 = "";
        }
    }

    #region	カルテ文書マスタファイル
    /// <summary>
    /// Holds one chart document's fields as strings, all defaulting to "", and formats them as CSV
    /// with outCsvData.
    /// </summary>
    public class DocumentData // カルテ文書マスタファイル
    {
        private string _ID = "";                 // ID
        private string _PTID = "";               // 患者ID
        private string _CREATERID = "";          // 作成者ID
        private string _DOCYMD = "";             // 文書日付
        private string _DOCTYPE = "";            // 文書種別
        private string _TITLE = "";              // タイトル
        private string _COMMENT1 = "";           // コメント1
        private string _COMMENT2 = "";           // コメント2
        private string _COMMENT3 = "";           // コメント3
        private string _COMMENT4 = "";           // コメント4
        private string _COMMENT5 = "";           // コメント5
        private string _COMMENT6 = "";           // コメント6
        private string _COMMENT7 = "";           // コメント7
        private string _SUB_TITLE = "";          // サブタイトル
        private string _UPDATE_YMD = "";         // 更新日時
		
		public string ID			{ get { return _ID; } set { _ID = value; } }
		public string PTID			{ get { return _PTID; } set { _PTID = value; } }
		public string CREATERID		{ get { return _CREATERID; } set { _CREATERID = value; } }
		public string DOCYMD		{ get { return _DOCYMD; } set { _DOCYMD = value; } }
		public string DOCTYPE		{ get { return _DOCTYPE; } set { _DOCTYPE = value; } }
		public string TITLE			{ get { return _TITLE; } set { _TITLE = value; } }
		public string COMMENT1		{ get { return _COMMENT1; } set { _COMMENT1 = value; } }
		public string COMMENT2		{ get { return _COMMENT2; } set { _COMMENT2 = value; } }
		public string COMMENT3		{ get { return _COMMENT3; } set { _COMMENT3 = value; } }
		public string COMMENT4		{ get { return _COMMENT4; } set { _COMMENT4 = value; } }
		public string COMMENT5		{ get { return _COMMENT5; } set { _COMMENT5 = value; } }
		public string COMMENT6		{ get { return _COMMENT6; } set { _COMMENT6 = value; } }
		public string COMMENT7		{ get { return _COMMENT7; } set { _COMMENT7 = value; } }
		public string SUB_TITLE		{ get { return _SUB_TITLE; } set { _SUB_TITLE = value; } }
		public string UPDATE_YMD	{ get { return _UPDATE_YMD; } set { _UPDATE_YMD = value; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DocumentData()
        {
            // Sets every field to "" again, the same value the field initialisers already gave.
            _ID = "";                 // ID
            _PTID = "";               // 患者ID
            _CREATERID = "";          // 作成者ID
            _DOCYMD = "";             // 文書日付
            _DOCTYPE = "";            // 文書種別
            _TITLE = "";              // タイトル
            _COMMENT1 = "";           // コメント1
            _COMMENT2 = "";           // コメント2
            _COMMENT3 = "";           // コメント3
            _COMMENT4 = "";           // コメント4
            _COMMENT5 = "";           // コメント5
            _COMMENT6 = "";           // コメント6
            _COMMENT7 = "";           // コメント7
            _SUB_TITLE = "";          // サブタイトル
            _UPDATE_YMD = "";         // 更新日時
        }
        /// <summary>
        /// CSV形式の1行を出力
        /// </summary>
        /// <returns></returns>
        public string outCsvData()
        {
            // Every field is wrapped in double quotes. A double quote in the title or a comment is
            // doubled, so the line parses back into the same columns.
            string stTmp = "";
            // Columns are written in field order: ID, PTID, CREATERID, DOCYMD, DOCTYPE, TITLE,
            // COMMENT1 to COMMENT7, SUB_TITLE and UPDATE_YMD, 15 in all.
            stTmp += "\"" + _ID + "\",";                  // I
            stTmp += "\"" + _PTID + "\",";                // P
            stTmp += "\"" + _CREATERID + "\",";           // C
            stTmp += "\"" + _DOCYMD + "\",";              // D
            stTmp += "\"" + _DOCTYPE + "\",";             // D
            stTmp += "\"" + _TITLE.Replace("\"", "\"\"") + "\",";               // T
            stTmp += "\"" + _COMMENT1.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _COMMENT2.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _COMMENT3.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _COMMENT4.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _COMMENT5.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _COMMENT6.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _COMMENT7.Replace("\"", "\"\"") + "\",";            // C
            stTmp += "\"" + _SUB_TITLE.Replace("\"", "\"\"") + "\",";           // S
            // The last column has no trailing comma, so a line has 14 separators between the 15
            // quoted values.
            stTmp += "\"" + _UPDATE_YMD + "\"";           // U
            // Each call returns a complete line ending in CR LF, so results can be joined directly
            // into a multi-line file.
            stTmp += "\r\n";
            return stTmp;
        }
    }
    #endregion

}
