/*
 * Holds the application's user-editable settings as a single flat object. Every member is a public
 * read/write property over a private field, and each field's initializer, where one is present,
 * supplies the default for a fresh instance. The class has no methods and no validation. Numeric
 * codes, numbers kept as text, folder paths and flags are stored exactly as assigned, so callers
 * must interpret and check them. The only computed default is the update address, produced by
 * SetDoc.EncryptString whenever an instance is constructed. Public get/set properties plus an
 * implicit parameterless constructor is the shape that System.Xml.Serialization's XmlSerializer
 * reads and writes, and it names elements after the properties.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace DocCreate
{
    /// <summary>
    /// There is no explicit constructor, so the compiler-generated parameterless one runs every
    /// field initializer in declaration order. When XmlSerializer deserializes, it constructs the
    /// object first. Any property whose element is absent from the XML therefore keeps the default
    /// below rather than becoming zero or null. Renaming a public property changes its serialized
    /// element name, and values saved under the old name are then silently ignored.
    /// </summary>
    public class MySetting
    {
        //設定画面で登録された項目を保存するプロパティです。
        private bool _OrcaCon = false; //ORCA接続時はtrue
        /// <summary>
        /// This property is declared before its backing field, and OrcaCon uses a field declared
        /// above it. C# allows members in any order, so moving these lines does not change
        /// behaviour.
        /// </summary>
        public bool ByomeiTenkiDate { get { return _byomeitenkidate; } set { _byomeitenkidate = value; } }
        private bool _byomeitenkidate = false; //転機病名に日付を入れるかどうか
        public bool OrcaCon { get { return _OrcaCon; } set { _OrcaCon = value; } }
        private string _DBHost = ""; //ORCAのホスト名
        /// <summary>
        /// The host defaults to an empty string. Nothing here rejects empty or malformed host text,
        /// so a connection attempt is the first place a bad value shows up.
        /// </summary>
        public string DBHost { get { return _DBHost; } set { _DBHost = value; } }
        private string _DBUser = "orca"; //ORCA DBのユーザ
        public string DBUser { get { return _DBUser; } set { _DBUser = value; } }
        private string _DBPass = "orca"; //ORCA DBのパスワード
        public string DBPass { get { return _DBPass; } set { _DBPass = value; } }
        /// <summary>
        /// The port is kept as text, not as an int. Consumers must parse it, for example with
        /// int.Parse on "5432" giving 5432, and a non-numeric entry is stored without complaint
        /// until that parse fails.
        /// </summary>
        private string _DBPort = "5432"; //ORCA DBのポート番号
        public string DBPort { get { return _DBPort; } set { _DBPort = value; } }
        private string _DBName = "orca"; //ORCA DBの名称
        public string DBName { get { return _DBName; } set { _DBName = value; } }
        private string _DBEncode = "UTF-8"; //ORCA DBのエンコード
        /// <summary>
        /// The encoding is held as a name string. If it is passed to Encoding.GetEncoding, an
        /// unrecognised name throws there rather than here.
        /// </summary>
        public string DBEncode { get { return _DBEncode; } set { _DBEncode = value; } }

        /// <summary>
        /// An empty folder string is the default for every folder setting in this class.
        /// Path.Combine("", "a.csv") returns just "a.csv", which resolves against the process's
        /// current directory, so callers need to test for empty before building paths.
        /// </summary>
        private string _DataFolder = ""; //ORCA インポートフォルダ
        public string DataFolder { get { return _DataFolder; } set { _DataFolder = value; } }
        private string _folder = ""; //ファイルポート フォルダ
        public string folder { get { return _folder; } set { _folder = value; } }

        /// <summary>
        /// Both this setting and kaigyo are free-form text tokens. Nothing restricts them to a
        /// fixed set, so a value that the reading code does not recognise is kept as is.
        /// </summary>
        private string _encode = "jis"; //HITACHIファイルポート エンコード
        public string encode { get { return _encode; } set { _encode = value; } }

        private string _kaigyo = "cr"; //HITACHIファイルポート 改行コード
        public string kaigyo { get { return _kaigyo; } set { _kaigyo = value; } }

        private string _TonyoExe = ""; //HITACHIファイルポート 投与実行
        public string TonyoExe { get { return _TonyoExe; } set { _TonyoExe = value; } }

        /// <summary>
        /// This field has no initializer, unlike most string settings here, which start as "". A
        /// fresh instance therefore holds null, and a call such as outtype.Length throws until a
        /// value is assigned or deserialized.
        /// </summary>
        private string _outtype; //HITACHIファイルポート 出力形式
        public string outtype { get { return _outtype; } set { _outtype = value; } }

        /// <summary>
        /// This setting, keta and zeroume are numeric codes stored as strings. Their defaults are
        /// "2", "6" and "1", and a caller comparing them must use string comparison or parse them
        /// first.
        /// </summary>
        private string _zerosyori = "2"; //HITACHIファイルポート 零点処理
        public string zerosyori { get { return _zerosyori; } set { _zerosyori = value; } }

        private string _keta = "6"; //HITACHIファイルポート xx.x何桁？
        public string keta { get { return _keta; } set { _keta = value; } }

        private string _zeroume = "1"; //HITACHIファイルポート 小数点以下の0は埋める？
        public string zeroume { get { return _zeroume; } set { _zeroume = value; } }

        /// <summary>
        /// This value is an int used as a 0/1 switch. Any other integer is accepted and stored, so
        /// code reading it decides whether to test ==1 or !=0.
        /// </summary>
        private int _checkImageCopy = 1; //検査結果のイメージファイルを自動でコピーする場合は1（CSVフォルダがない場合は0）
        public int checkImageCopy { get { return _checkImageCopy; } set { _checkImageCopy = value; } }

        /// <summary>
        /// Like checkImageCopy, this is an int switch with no range check. Only the value 0 has a
        /// described meaning.
        /// </summary>
        private int _windowSwap = 0; //検査結果からレセプト処理画面に遷移したときに前画面は閉じる場合は0
        public int WindowSwap { get { return _windowSwap; } set { _windowSwap = value; } }

        /// <summary>
        /// The main form width default is 480, and the two list heights below default to 420 and
        /// 220. They are independent values with no minimum, so a saved 0 or negative is kept and
        /// is only corrected wherever it gets applied.
        /// </summary>
        private int _frm1width = 480; //メイン画面の幅
        public int frm1Width { get { return _frm1width; } set { _frm1width = value; } }

        private int _listHeight = 420; //お知らせテーブルの高さ
        public int listHeight { get { return _listHeight; } set { _listHeight = value; } }
        private int _listHeight2 = 220; //お知らせテーブルの高さ
        public int listHeight2 { get { return _listHeight2; } set { _listHeight2 = value; } }

        /// <summary>
        /// This folder and the following CsvFolder both start empty, and neither is checked for
        /// existence when assigned.
        /// </summary>
        private string _PdfFolder = ""; //紹介状・診断書のファイル格納先フォルダ 
        public string PdfFolder { get { return _PdfFolder; } set { _PdfFolder = value; } }

        private string _CsvFolder = ""; //採用状・診断書のファイル格納先フォルダ 
        public string CsvFolder { get { return _CsvFolder; } set { _CsvFolder = value; } }

        /// <summary>
        /// This is a counter held in a plain int. If callers increment it, C#'s default unchecked
        /// arithmetic wraps int.MaxValue + 1 to int.MinValue rather than throwing.
        /// </summary>
        private int _SendID = 0; //要送信HL7カウンター固有値 
        public int SendID { get { return _SendID; } set { _SendID = value; } }

        /// <summary>
        /// The setting is stored as a bool, so the "1" in the comments here and below corresponds
        /// to true.
        /// </summary>
        private bool _ApliFlg = false; //他のアプリを起動する場合は1
        public bool ApliFlg { get { return _ApliFlg; } set { _ApliFlg = value; } }

        /// <summary>
        /// This flag and XMLFlg are separate bools, and each pairs with its own application path
        /// and parameter settings further down.
        /// </summary>
        private bool _PDFFlg = false; //署名アプリを起動する場合は1
        public bool PDFFlg { get { return _PDFFlg; } set { _PDFFlg = value; } }

        private bool _XMLFlg = false; //署名アプリを起動する場合は1
        public bool XMLFlg { get { return _XMLFlg; } set { _XMLFlg = value; } }

        /// <summary>
        /// The ten Apli slots form one set of three parallel groups, the other two being ApliName
        /// and ApliRyaku, all matched by the number suffix. Slot 3's path, name and short name are
        /// Apli3, Apli3Name and Apli3Ryaku. There is no array, so adding an eleventh slot needs
        /// three new field/property pairs.
        /// </summary>
        private string _Apli1 = ""; //利用アプリ１  
        public string Apli1 { get { return _Apli1; } set { _Apli1 = value; } }
        private string _Apli2 = ""; //利用アプリ2  
        public string Apli2 { get { return _Apli2; } set { _Apli2 = value; } }
        private string _Apli3 = ""; //利用アプリ3  
        public string Apli3 { get { return _Apli3; } set { _Apli3 = value; } }
        private string _Apli4 = ""; //利用アプリ4  
        public string Apli4 { get { return _Apli4; } set { _Apli4 = value; } }
        private string _Apli5 = ""; //利用アプリ5  
        public string Apli5 { get { return _Apli5; } set { _Apli5 = value; } }
        private string _Apli6 = ""; //利用アプリ6  
        public string Apli6 { get { return _Apli6; } set { _Apli6 = value; } }
        private string _Apli7 = ""; //利用アプリ7  
        public string Apli7 { get { return _Apli7; } set { _Apli7 = value; } }
        private string _Apli8 = ""; //利用アプリ8  
        public string Apli8 { get { return _Apli8; } set { _Apli8 = value; } }
        private string _Apli9 = ""; //利用アプリ9  
        public string Apli9 { get { return _Apli9; } set { _Apli9 = value; } }
        private string _Apli10 = ""; //利用アプリ10  
        public string Apli10 { get { return _Apli10; } set { _Apli10 = value; } }

        /// <summary>
        /// These are the display names that pair by number with the Apli path slots above. An empty
        /// name beside a filled path, or the reverse, is not prevented.
        /// </summary>
        private string _Apli1Name = ""; //利用アプリ１  
        public string Apli1Name { get { return _Apli1Name; } set { _Apli1Name = value; } }
        private string _Apli2Name = ""; //利用アプリ2  
        public string Apli2Name { get { return _Apli2Name; } set { _Apli2Name = value; } }
        private string _Apli3Name = ""; //利用アプリ3  
        public string Apli3Name { get { return _Apli3Name; } set { _Apli3Name = value; } }
        private string _Apli4Name = ""; //利用アプリ4  
        public string Apli4Name { get { return _Apli4Name; } set { _Apli4Name = value; } }
        private string _Apli5Name = ""; //利用アプリ5  
        public string Apli5Name { get { return _Apli5Name; } set { _Apli5Name = value; } }
        private string _Apli6Name = ""; //利用アプリ6  
        public string Apli6Name { get { return _Apli6Name; } set { _Apli6Name = value; } }
        private string _Apli7Name = ""; //利用アプリ7  
        public string Apli7Name { get { return _Apli7Name; } set { _Apli7Name = value; } }
        private string _Apli8Name = ""; //利用アプリ8  
        public string Apli8Name { get { return _Apli8Name; } set { _Apli8Name = value; } }
        private string _Apli9Name = ""; //利用アプリ9  
        public string Apli9Name { get { return _Apli9Name; } set { _Apli9Name = value; } }
        private string _Apli10Name = ""; //利用アプリ10  
        public string Apli10Name { get { return _Apli10Name; } set { _Apli10Name = value; } }

        /// <summary>
        /// These are the short names, the third parallel group, again matched to Apli1 through
        /// Apli10 by suffix.
        /// </summary>
        private string _Apli1Ryaku = ""; //利用アプリ１  
        public string Apli1Ryaku { get { return _Apli1Ryaku; } set { _Apli1Ryaku = value; } }
        private string _Apli2Ryaku = ""; //利用アプリ2  
        public string Apli2Ryaku { get { return _Apli2Ryaku; } set { _Apli2Ryaku = value; } }
        private string _Apli3Ryaku = ""; //利用アプリ3  
        public string Apli3Ryaku { get { return _Apli3Ryaku; } set { _Apli3Ryaku = value; } }
        private string _Apli4Ryaku = ""; //利用アプリ4  
        public string Apli4Ryaku { get { return _Apli4Ryaku; } set { _Apli4Ryaku = value; } }
        private string _Apli5Ryaku = ""; //利用アプリ5  
        public string Apli5Ryaku { get { return _Apli5Ryaku; } set { _Apli5Ryaku = value; } }
        private string _Apli6Ryaku = ""; //利用アプリ6  
        public string Apli6Ryaku { get { return _Apli6Ryaku; } set { _Apli6Ryaku = value; } }
        private string _Apli7Ryaku = ""; //利用アプリ7  
        public string Apli7Ryaku { get { return _Apli7Ryaku; } set { _Apli7Ryaku = value; } }
        private string _Apli8Ryaku = ""; //利用アプリ8  
        public string Apli8Ryaku { get { return _Apli8Ryaku; } set { _Apli8Ryaku = value; } }
        private string _Apli9Ryaku = ""; //利用アプリ9  
        public string Apli9Ryaku { get { return _Apli9Ryaku; } set { _Apli9Ryaku = value; } }
        private string _Apli10Ryaku = ""; //利用アプリ10  
        public string Apli10Ryaku { get { return _Apli10Ryaku; } set { _Apli10Ryaku = value; } }

        /// <summary>
        /// This is a bool despite the "1" in its comment. Setting true here has no effect on PDFFlg
        /// or PDFApli, which are separate settings.
        /// </summary>
        private bool _PDFMultiUser = false; //他のアプリを起動する場合は1
        public bool PDFMultiUser { get { return _PDFMultiUser; } set { _PDFMultiUser = value; } }

        /// <summary>
        /// The default is an absolute executable path. It is a plain string that is not checked for
        /// existence, so a machine without that install keeps a path that points nowhere until it
        /// is edited.
        /// </summary>
        private string _PDFApli = @"C:\Program Files (x86)\SignedPDF Client ORCA\bin\SignedPDF Client ORCA.exe"; //署名アプリ起動先アプリケーション名 
        public string PDFApli { get { return _PDFApli; } set { _PDFApli = value; } }

        private string _XMLApli = ""; //署名アプリ起動先アプリケーション名 
        public string XMLApli { get { return _XMLApli; } set { _XMLApli = value; } }

        /// <summary>
        /// This launch parameter is independent of SyokaijoTitle and SindansyoTitle, even though
        /// their defaults are related words. Editing one never updates the others.
        /// </summary>
        private string _PDFSyoParam = "紹介状"; //署名アプリ起動パラメタ
        public string PDFSyoParam { get { return _PDFSyoParam; } set { _PDFSyoParam = value; } }

        private string _SyokiajoFont = "ＭＳ ゴシック"; //「紹介状を」付加するフォント名
        public string SyokiajoFont { get { return _SyokiajoFont; } set { _SyokiajoFont = value; } }

        /// <summary>
        /// The font size is an int with default 12. If it reaches the System.Drawing.Font
        /// constructor, zero or a negative size throws ArgumentException there, since nothing here
        /// bounds it.
        /// </summary>
        private int _SyokaijoFontSize = 12; //「紹介状を」付加するフォントサイズ
        public int SyokaijoFontSize { get { return _SyokaijoFontSize; } set { _SyokaijoFontSize = value; } }

        /// <summary>
        /// These honorific suffixes are stored verbatim, including any spaces. The doctor default
        /// contains an internal space that is kept exactly as written.
        /// </summary>
        private string _HospKeisyo = "御中"; //紹介先医療機関宛に付加する敬称
        public string HospKeisyo { get { return _HospKeisyo; } set { _HospKeisyo = value; } }

        private string _DoctorKeisyo = "先生 御机下"; //紹介先医師宛に付加する敬称
        public string DoctorKeisyo { get { return _DoctorKeisyo; } set { _DoctorKeisyo = value; } }

        private string _SindansyoTitle = "診断書"; //診断書のタイトル名
        public string SindansyoTitle { get { return _SindansyoTitle; } set { _SindansyoTitle = value; } }

        private string _SindansyoFont = "ＭＳ ゴシック"; //診断書に付加するフォント名
        public string SindansyoFont { get { return _SindansyoFont; } set { _SindansyoFont = value; } }

        private int _SindansyoFontSize = 12; //診断書子に付加するフォントサイズ
        public int SindansyoFontSize { get { return _SindansyoFontSize; } set { _SindansyoFontSize = value; } }

        private string _SyokaijoTitle = "診療情報提供書"; //診療情報提供書のタイトル名
        public string SyokaijoTitle { get { return _SyokaijoTitle; } set { _SyokaijoTitle = value; } }

        private bool _JiinJoho = false; //自院の情報を印字する場合はTrue
        public bool JiinJoho { get { return _JiinJoho; } set { _JiinJoho = value; } }

        /// <summary>
        /// This parameter shares its default text with SindansyoTitle, but the two are separate
        /// fields. Changing the document title does not change the launch parameter.
        /// </summary>
        private string _PDFSinParam = "診断書"; //署名アプリ起動パラメタ
        public string PDFSinParam { get { return _PDFSinParam; } set { _PDFSinParam = value; } }

        /// <summary>
        /// This parameter, XMLApli and XMLFolder all default to empty, so the XML-related launch
        /// has no usable program or folder until configured.
        /// </summary>
        private string _XMLParam = ""; //署名アプリ起動パラメタ
        public string XMLParam { get { return _XMLParam; } set { _XMLParam = value; } }

        /// <summary>
        /// This folder and SindansyoFolder are distinct from PdfFolder and CsvFolder above, and
        /// nothing here keeps any of them consistent with the others.
        /// </summary>
        private string _SyokaijoFolder = ""; //紹介フォルダ 
        public string SyokaijoFolder { get { return _SyokaijoFolder; } set { _SyokaijoFolder = value; } }

        private string _SindansyoFolder = ""; //診断書フォルダ 
        public string SindansyoFolder { get { return _SindansyoFolder; } set { _SindansyoFolder = value; } }

        private string _XMLFolder = ""; //人体図フォルダ 
        public string XMLFolder { get { return _XMLFolder; } set { _XMLFolder = value; } }

        private string _BackupFolder = ""; //手書き画像バックアップフォルダ 
        public string BackupFolder { get { return _BackupFolder; } set { _BackupFolder = value; } }

        /// <summary>
        /// This flag pairs with RenkeiUploadFolder below. That folder has no initializer, so
        /// enabling the flag on a fresh instance leaves the folder null, not empty.
        /// </summary>
        private bool _IsRenkeiUpload = false; //患者登録連携で地域連携へのアップロードを行う場合はtrue
        public bool IsRenkeiUpload { get { return _IsRenkeiUpload; } set { _IsRenkeiUpload = value; } }

        /// <summary>
        /// Like _outtype, this field has no initializer and starts as null. Code that checks only
        /// for "" will miss the unset case.
        /// </summary>
        private string _RenkeiUploadFolder; //患者登録連携で地域連携へのアップロードするフォルダ
        public string RenkeiUploadFolder { get { return _RenkeiUploadFolder; } set { _RenkeiUploadFolder = value; } }

        private string _SubTitleFont = "ＭＳ ゴシック"; //小見出しに付加するフォント名
        public string SubTitleFont { get { return _SubTitleFont; } set { _SubTitleFont = value; } }

        private int _SubTitleFontSize = 12; //小見出しに付加するフォントサイズ
        public int SubTitleFontSize { get { return _SubTitleFontSize; } set { _SubTitleFontSize = value; } }

        /// <summary>
        /// The file-name type is an integer code whose mapping to actual file names lives outside
        /// this class. Any integer is accepted.
        /// </summary>
        private int _FileNameType1 = 0; //ファイルの送信機能で作成されるHTMLファイルのファイル名種別を決定する
        public int FileNameType1 { get { return _FileNameType1; } set { _FileNameType1 = value; } }

        private int _FileNameType2 = 0; //ファイルの送信機能で作成されるPDFファイルのファイル名種別を決定する
        public int FileNameType2 { get { return _FileNameType2; } set { _FileNameType2 = value; } }

        /// <summary>
        /// The four ByomeiFlg switches default to true, meaning every diagnosis input field starts
        /// enabled. The ditto-mark comments on flags 2 and 4 mean "same as the line above, for the
        /// suspected-symptom variant".
        /// </summary>
        private bool _ByomeiFlg1 = true; //主病名を入力可能にする
        public bool ByomeiFlg1 { get { return _ByomeiFlg1; } set { _ByomeiFlg1 = value; } }
        private bool _ByomeiFlg2 = true; //　　　〃　　　　〃　　　　　　　　　　　　　　　　　　疑い症状
        public bool ByomeiFlg2 { get { return _ByomeiFlg2; } set { _ByomeiFlg2 = value; } }
        private bool _ByomeiFlg3 = true; //他病名
        public bool ByomeiFlg3 { get { return _ByomeiFlg3; } set { _ByomeiFlg3 = value; } }
        private bool _ByomeiFlg4 = true; //　　　〃　　　　〃　　　　　　　　　　　　　　　　　　　　疑い症状
        public bool ByomeiFlg4 { get { return _ByomeiFlg4; } set { _ByomeiFlg4 = value; } }

        /// <summary>
        /// This flag defaults to true and is independent of flags 1 to 4, so automatic outcome
        /// tagging stays on even if every input flag is turned off.
        /// </summary>
        private bool _ByomeiFlg5 = true; //自動で登録したときに自動で転帰をつける
        public bool ByomeiFlg5 { get { return _ByomeiFlg5; } set { _ByomeiFlg5 = value; } }

        /// <summary>
        /// The width, height, x and y all default to -1. Nothing here clamps them, so code that
        /// restores the form must recognise -1 before applying it, or the window would be sized or
        /// placed at -1.
        /// </summary>
        private int _w = -1; //フォームの幅
        public int w { get { return _w; } set { _w = value; } }
        private int _h = -1; //フォームの高さ
        public int h { get { return _h; } set { _h = value; } }
        private int _x = -1; //フォームのX軸位置
        public int x { get { return _x; } set { _x = value; } }
        private int _y = -1; //フォームのＹ軸位置
        public int y { get { return _y; } set { _y = value; } }

        /// <summary>
        /// The public names shortrange and longrange differ from the backing fields _short and
        /// _long. Serialization uses the property names, and the defaults are 2 and 15 characters.
        /// </summary>
        private int _short = 2; //単漢字略称[文字]
        public int shortrange { get { return _short; } set { _short = value; } }
        private int _long = 15; //漢字名称[文字]
        public int longrange { get { return _long; } set { _long = value; } }

        private string _KensaFolder = ""; //検査イメージファイルノ取込元フォルダ
        public string KensaFolder { get { return _KensaFolder; } set { _KensaFolder = value; } }
        private string _TaihiFolder = ""; //検査イメージファイルノ待避先フォルダ
        public string TaihiFolder { get { return _TaihiFolder; } set { _TaihiFolder = value; } }
        /// <summary>
        /// The default -1 lies outside the 0–3 panel codes listed in the comment. Code that selects
        /// a panel from this value must handle -1, and any other out-of-range number, before
        /// indexing.
        /// </summary>
        private int _KensaKind = -1; //検査画面の前回選択した右パネル 0:心電図 1:腹部 2:睡眠時 3:下肢動脈
        public int KensaKind { get { return _KensaKind; } set { _KensaKind = value; } }
        /// <summary>
        /// This int is a bit set, not a single code. Enabling the first and third suffixes gives
        /// 0x01 | 0x04 = 5, and a reader tests each part with, for example, (Uwagaki &amp; 0x02) !=
        /// 0. Zero means no suffix is added.
        /// </summary>
        private int _uwagaki = 0; //検査画像のファイル名末尾に上書き種別[請求区分][資格情報][患者番号]を付加する時0x01,0x02,0x04、付加しない時は0x00
        public int Uwagaki { get { return _uwagaki; } set { _uwagaki = value; } }
        /// <summary>
        /// The values 0 and 1 are the only ones described. Any other integer is stored unchanged.
        /// </summary>
        private int _sinki = 0; //新規登録ファイルを削除する場合は0 残しておく場合は1
        public int Sinki { get { return _sinki; } set { _sinki = value; } }
        /// <summary>
        /// The four described modes are 0 to 3. Modes 1 and 2 depend on TaihiFolder being set,
        /// which nothing here enforces.
        /// </summary>
        private int _taihi = 0; //上書きファイルを削除する場合は0、別の待避フォルダに移動してから削除する場合は1、待避フォルダに移動して残す場合は2、そのまま放置する場合は3
        public int Taihi { get { return _taihi; } set { _taihi = value; } }

        /// <summary>
        /// The Atama group mirrors the Kensa group with its own source folder, backup folder, last
        /// panel and overwrite mode. It has no counterpart to Uwagaki or Sinki.
        /// </summary>
        private string _AtamaFolder = ""; //検査イメージファイルノ取込元フォルダ
        public string AtamaFolder { get { return _AtamaFolder; } set { _AtamaFolder = value; } }
        private string _AtamaTaihiFolder = ""; //検査イメージファイルノ待避先フォルダ
        public string AtamaTaihiFolder { get { return _AtamaTaihiFolder; } set { _AtamaTaihiFolder = value; } }
        /// <summary>
        /// This default is -1, as for KensaKind, and lies outside the listed panel codes. The two
        /// kinds are stored separately, so choosing a panel in one screen does not affect the
        /// other.
        /// </summary>
        private int _AtamaKind = -1; //検査画面の前回選択した右パネル 0:心電図 1:腹部 2:睡眠時 3:下肢動脈
        public int AtamaKind { get { return _AtamaKind; } set { _AtamaKind = value; } }
        /// <summary>
        /// This follows the same 0–3 meaning as Taihi but is stored independently, and it relies on
        /// AtamaTaihiFolder for modes 1 and 2.
        /// </summary>
        private int _Atamataihi = 0; //上書きファイルを削除する場合は0、別の待避フォルダに移動してから削除する場合は1、待避フォルダに移動して残す場合は2、そのまま放置する場合は3
        public int AtamaTaihi { get { return _Atamataihi; } set { _Atamataihi = value; } }
        /// <summary>
        /// The default is not a literal but the return value of SetDoc.EncryptString, evaluated in
        /// the field initializer on every construction. A value assigned later through UpdateURL is
        /// stored as given, with no such call, so callers must supply it in whatever form readers
        /// of this property expect.
        /// </summary>
        private string _updateURL = SetDoc.EncryptString("https://ftp.orca.med.or.jp/pub/quarivo/"); //アップデートURL
        public string UpdateURL { get { return _updateURL; } set { _updateURL = value; } }
        private string _receFile = ""; //レセプト用XMLファイル格納フォルダ
        public string receFile { get { return _receFile; } set { _receFile = value; } }

        /// <summary>
        /// The rece settings repeat the Sinki and Taihi scheme for the receipt XML files. They have
        /// their own backup folder in receTaihiFolder, which again must be set for Taihi modes 1
        /// and 2.
        /// </summary>
        private int _recesinki = 0; //新規登録ファイルを削除する場合は0 　残しておく場合は1
        public int receSinki { get { return _recesinki; } set { _recesinki = value; } }
        private int _recetaihi = 0; //上書きファイルを削除する場合は0、別の待避フォルダに移動してから削除する場合は1、待避フォルダに移動して残す場合は2、そのまま放置する場合は3
        public int receTaihi { get { return _recetaihi; } set { _recetaihi = value; } }
        private string _receTaihiFolder = ""; //レセプト用待避フォルダ
        public string receTaihiFolder { get { return _receTaihiFolder; } set { _receTaihiFolder = value; } }
        /// <summary>
        /// This is a 0/1 switch in which 1 widens which records are read. The default 0 keeps the
        /// narrower set.
        /// </summary>
        private int _receingai = 0; //CD入外区別が以外も読み込み対象とする場合は1
        public int receIngai { get { return _receingai; } set { _receingai = value; } }
        /// <summary>
        /// This setting takes three codes, 0, 1 and 2, with 1 as the default. It is unrelated to
        /// receView and atamaView, which are simple 0/1 read switches below.
        /// </summary>
        private int _kensaView = 1; //検査画像の初期画面外貼り付け場合は2、内貼り付け場合は1、上書きデータを読み込む場合は0
        public int kensaView { get { return _kensaView; } set { _kensaView = value; } }
        private int _receView = 1; //検査結果を読み込む場合は1、読み込まない場合は0
        public int receView { get { return _receView; } set { _receView = value; } }
        private int _atamaView = 1; //心理検査差し込みファイルを読み込む場合は1、読み込まない場合は0
        public int atamaView { get { return _atamaView; } set { _atamaView = value; } }

        /// <summary>
        /// This folder and the two format folders below start empty and are not checked for
        /// existence when assigned.
        /// </summary>
        private string _masterFolder = ""; //マスターファイルのフォルダ
        public string masterFolder { get { return _masterFolder; } set { _masterFolder = value; } }
        private string _KensaFormatFolder = ""; //検査フォーマット格納フォルダ
        public string KensaFormatFolder { get { return _KensaFormatFolder; } set { _KensaFormatFolder = value; } }
        private string _ReceFormatFolder = ""; //レセ詳細フォーマット格納フォルダ
        public string ReceFormatFolder { get { return _ReceFormatFolder; } set { _ReceFormatFolder = value; } }

        /// <summary>
        /// Each frmNN group stores the last top, left, width and height of one screen. The
        /// positions default to 0 and the sizes to values such as 600 by 600. Nothing checks that a
        /// saved position is still on a visible screen.
        /// </summary>
        private int _frm40_top = 0; //患者登録画面の上位置（前回）
        public int frm40_top { get { return _frm40_top; } set { _frm40_top = value; } }
        private int _frm40_left = 0; //患者登録画面の左位置（前回）
        public int frm40_left { get { return _frm40_left; } set { _frm40_left = value; } }
        private int _frm40_width = 600; //患者登録画面の横幅（前回）
        public int frm40_width { get { return _frm40_width; } set { _frm40_width = value; } }
        private int _frm40_height = 600; //患者登録画面の高さ（前回）
        public int frm40_height { get { return _frm40_height; } set { _frm40_height = value; } }

        private int _frm42_top = 0; //心理検査画面の上位置（前回）
        public int frm42_top { get { return _frm42_top; } set { _frm42_top = value; } }
        private int _frm42_left = 0; //心理検査画面の左位置（前回）
        public int frm42_left { get { return _frm42_left; } set { _frm42_left = value; } }
        private int _frm42_width = 600; //心理検査画面の横幅（前回）
        public int frm42_width { get { return _frm42_width; } set { _frm42_width = value; } }
        private int _frm42_height = 600; //心理検査画面の高さ（前回）
        public int frm42_height { get { return _frm42_height; } set { _frm42_height = value; } }

        private int _frm43_top = 0; //心理検査データ画面の上位置（前回）
        public int frm43_top { get { return _frm43_top; } set { _frm43_top = value; } }
        private int _frm43_left = 0; //心理検査データ画面の左位置（前回）
        public int frm43_left { get { return _frm43_left; } set { _frm43_left = value; } }
        private int _frm43_width = 600; //心理検査データ画面の横幅（前回）
        public int frm43_width { get { return _frm43_width; } set { _frm43_width = value; } }
        private int _frm43_height = 600; //心理検査データ画面の高さ（前回）
        public int frm43_height { get { return _frm43_height; } set { _frm43_height = value; } }
        /// <summary>
        /// This list height is stored alongside the frm43 geometry but is not tied to it. A list
        /// height larger than frm43_height is accepted.
        /// </summary>
        private int _frm43_listheight = 100; //点数のListの高さ（前回）
        public int frm43_listheight { get { return _frm43_listheight; } set { _frm43_listheight = value; } }

        private int _frm44_top = 0; //検査データ画面 フォームの上位置（前回）
        public int frm44_top { get { return _frm44_top; } set { _frm44_top = value; } }
        private int _frm44_left = 0; //検査データ画面 フォームの左位置（前回）
        public int frm44_left { get { return _frm44_left; } set { _frm44_left = value; } }
        private int _frm44_width = 900; //検査データ画面 フォームの幅（前回）
        public int frm44_width { get { return _frm44_width; } set { _frm44_width = value; } }
        private int _frm44_height = 400; //検査データ画面 フォームの高さ（前回）
        public int frm44_height { get { return _frm44_height; } set { _frm44_height = value; } }

        /// <summary>
        /// This is a 0/1 switch, and NoRelocation below follows the same pattern. Both default to
        /// 0.
        /// </summary>
        private int _KensaFileFilter = 0; //検査ファイル[年月日最終２桁][ｿｸﾃｲifﾊﾟｰﾂ][ﾌｧｲﾙ名1~8最終2桁]以外を読み込む場合は1
        public int KensaFileFilter { get { return _KensaFileFilter; } set { _KensaFileFilter = value; } }
        private int _NoRelocation = 0; //再配置なしにする場合は1
        public int NoRelocation { get { return _NoRelocation; } set { _NoRelocation = value; } }
        /// <summary>
        /// The HL7 output switch is 1 for output and 0 otherwise. It is separate from the SendID
        /// counter above.
        /// </summary>
        private int _DataOutHL7 = 0; //HL7ファイルの出力の有無 あり⇒１　さもなければ０
        public int DataOutHL7 { get { return _DataOutHL7; } set { _DataOutHL7 = value; } }
        /// <summary>
        /// This value selects one of two destination folders, coded 0 and 1. Any other integer is
        /// stored without a fallback.
        /// </summary>
        private int _DataOutORCA = 0; //ORCAイメージファイルのコピー先「02.IMAGE」に指定場合は0、「40.イメージファイル－仮－」に指定する場合は1
        public int DataOutORCA { get { return _DataOutORCA; } set { _DataOutORCA = value; } }

        /// <summary>
        /// The colour code takes 0 or 1, with red (1) as the default.
        /// </summary>
        private int _markcolor = 1; //？印の発色　黒：0　赤：1
        public int MarkColor { get { return _markcolor; } set { _markcolor = value; } }
        /// <summary>
        /// The comment lists three placements but no numbers. The int code and its order are
        /// defined by whatever reads this value, and the default is 0.
        /// </summary>
        private int _markpos = 0; //↓にＸ　中心にＸ　＋にＸ
        public int MarkPos { get { return _markpos; } set { _markpos = value; } }
        /// <summary>
        /// The default 0 differs from the listed codes 1 and 2, so whatever reads this value
        /// decides how 0 behaves.
        /// </summary>
        private int _markpage = 0; //？印印字頁 　１：初回のみ　２：毎回
        public int MarkPage { get { return _markpage; } set { _markpage = value; } }
        private string _marktext = ""; //備考印字内容
        public string MarkText { get { return _marktext; } set { _marktext = value; } }

        private int _frm50_top = 0; //検査ファイル補助選択画面の上位置（前回）
        public int frm50_top { get { return _frm50_top; } set { _frm50_top = value; } }
        private int _frm50_left = 0; //検査ファイル補助選択画面の左位置（前回）
        public int frm50_left { get { return _frm50_left; } set { _frm50_left = value; } }
        private int _frm50_width = 900; //検査ファイル補助選択画面の横幅（前回）
        public int frm50_width { get { return _frm50_width; } set { _frm50_width = value; } }
        private int _frm50_height = 580; //検査ファイル補助選択画面の高さ（前回）
        public int frm50_height { get { return _frm50_height; } set { _frm50_height = value; } }
        /// <summary>
        /// These two list widths belong to the frm50 screen. They are stored next to its geometry
        /// but are independent of frm50_width.
        /// </summary>
        private int _frm50_list1_w = 250; //検査ファイル補助選択画面の横幅（前回）
        public int frm50_list1_w { get { return _frm50_list1_w; } set { _frm50_list1_w = value; } }
        private int _frm50_list2_w = 260; //検査ファイル補助選択画面の高さ（前回）
        public int frm50_list2_w { get { return _frm50_list2_w; } set { _frm50_list2_w = value; } }

        /// <summary>
        /// The archive settings are read together: isZip switches compression on, and isZipPass,
        /// ZipPass, isZipHash, ZipFolder and OpenZipFolder refine it.
        /// </summary>
        private bool _isZip = false; //圧縮する場合はtrue
        public bool isZip { get { return _isZip; } set { _isZip = value; } }

        /// <summary>
        /// The lock flag and ZipPass are separate. isZipPass can be true while ZipPass is still "",
        /// and nothing here rejects that combination.
        /// </summary>
        private bool _isZipPass = false; //パスワードロック
        public bool isZipPass { get { return _isZipPass; } set { _isZipPass = value; } }
        /// <summary>
        /// This is a plain string held and returned as given. Its default is empty.
        /// </summary>
        private string _ZipPass = ""; //パスワード
        public string ZipPass { get { return _ZipPass; } set { _ZipPass = value; } }
        /// <summary>
        /// This is independent of isZipPass, so a computed value can be requested with or without a
        /// password.
        /// </summary>
        private bool _isZipHash = false; //算出値登録
        public bool isZipHash { get { return _isZipHash; } set { _isZipHash = value; } }
        private string _ZipFolder = ""; //圧縮先フォルダ
        public string ZipFolder { get { return _ZipFolder; } set { _ZipFolder = value; } }
        private bool _OpenZipFolder = false; //圧縮先のフォルダを開く
        public bool OpenZipFolder { get { return _OpenZipFolder; } set { _OpenZipFolder = value; } }

        /// <summary>
        /// The ListNColMw values are column widths for the grids of the frm50 screen, grouped by
        /// grid number. There are two columns for grid 1, six for grid 2, five for grid 3 and nine
        /// for grid 4.
        /// </summary>
        private int _List1Col1w = 120; //検査ファイル補助選択画面・個人へ送信  J 画面右グリッド　侵害ファイル名
        public int List1Col1w { get { return _List1Col1w; } set { _List1Col1w = value; } }
        private int _List1Col2w = 410; //検査ファイル補助選択画面・個人へ送信  J 画面右グリッド　添付ファイル名
        public int List1Col2w { get { return _List1Col2w; } set { _List1Col2w = value; } }

        /// <summary>
        /// These six widths, for rounds one to six, default to 80 and then 90 each. There is no
        /// minimum, so 0 is accepted and would collapse the column wherever it is applied.
        /// </summary>
        private int _List2Col1w = 80; //検査ファイル補助選択画面・肝炎ウイルス 画面右グリッド　１回目
        public int List2Col1w { get { return _List2Col1w; } set { _List2Col1w = value; } }
        private int _List2Col2w = 90; //検査ファイル補助選択画面・肝炎ウイルス 画面右グリッド　２回目
        public int List2Col2w { get { return _List2Col2w; } set { _List2Col2w = value; } }
        private int _List2Col3w = 90; //検査ファイル補助選択画面・肝炎ウイルス 画面右グリッド　３回目
        public int List2Col3w { get { return _List2Col3w; } set { _List2Col3w = value; } }
        private int _List2Col4w = 90; //検査ファイル補助選択画面・肝炎ウイルス 画面右グリッド　４回目
        public int List2Col4w { get { return _List2Col4w; } set { _List2Col4w = value; } }
        private int _List2Col5w = 90; //検査ファイル補助選択画面・肝炎ウイルス 画面右グリッド　５回目
        public int List2Col5w { get { return _List2Col5w; } set { _List2Col5w = value; } }
        private int _List2Col6w = 90; //検査ファイル補助選択画面・肝炎ウイルス 画面右グリッド　６回目
        public int List2Col6w { get { return _List2Col6w; } set { _List2Col6w = value; } }

        /// <summary>
        /// The five widths for grid 3 default to 120, 100, 100, 100 and 110.
        /// </summary>
        private int _List3Col1w = 120; //検査ファイル補助選択画面・カット用リゾームファイル選択 画面右グリッド　アレルゲン
        public int List3Col1w { get { return _List3Col1w; } set { _List3Col1w = value; } }
        private int _List3Col2w = 100; //検査ファイル補助選択画面・カット用リゾームファイル選択 画面右グリッド　5点項目
        public int List3Col2w { get { return _List3Col2w; } set { _List3Col2w = value; } }
        private int _List3Col3w = 100; //検査ファイル補助選択画面・カット用リゾームファイル選択 画面右グリッド　総IgE項目
        public int List3Col3w { get { return _List3Col3w; } set { _List3Col3w = value; } }
        private int _List3Col4w = 100; //検査ファイル補助選択画面・カット用リゾームファイル選択 画面右グリッド　総IgE項目
        public int List3Col4w { get { return _List3Col4w; } set { _List3Col4w = value; } }
        private int _List3Col5w = 110; //検査ファイル補助選択画面・カット用リゾームファイル選択 画面右グリッド　
        public int List3Col5w { get { return _List3Col5w; } set { _List3Col5w = value; } }

        /// <summary>
        /// The nine widths for grid 4 mix narrow 35/50 columns with 120 columns. They are stored in
        /// the same left-to-right order as the comments list them.
        /// </summary>
        private int _List4Col1w = 35; //検査ファイル補助選択画面・PSG用右グリッド　イメージ
        public int List4Col1w { get { return _List4Col1w; } set { _List4Col1w = value; } }
        private int _List4Col2w = 35; //検査ファイル補助選択画面・PSG用右グリッド　ＰＳＧ
        public int List4Col2w { get { return _List4Col2w; } set { _List4Col2w = value; } }
        private int _List4Col3w = 120; //検査ファイル補助選択画面・PSG用右グリッド　診療開始年月日
        public int List4Col3w { get { return _List4Col3w; } set { _List4Col3w = value; } }
        private int _List4Col4w = 35; //検査ファイル補助選択画面・PSG用右グリッド　判定取り引きをもつ
        public int List4Col4w { get { return _List4Col4w; } set { _List4Col4w = value; } }
        private int _List4Col5w = 120; //検査ファイル補助選択画面・PSG用右グリッド　作成された日
        public int List4Col5w { get { return _List4Col5w; } set { _List4Col5w = value; } }
        private int _List4Col6w = 50; //検査ファイル補助選択画面・PSG用右グリッド　作成された時刻
        public int List4Col6w { get { return _List4Col6w; } set { _List4Col6w = value; } }
        private int _List4Col7w = 120; //検査ファイル補助選択画面・PSG用右グリッド　PSG開始時刻
        public int List4Col7w { get { return _List4Col7w; } set { _List4Col7w = value; } }
        private int _List4Col8w = 120; //検査ファイル補助選択画面・PSG用右グリッド　床上時刻
        public int List4Col8w { get { return _List4Col8w; } set { _List4Col8w = value; } }
        private int _List4Col9w = 120; //検査ファイル補助選択画面・PSG用右グリッド　睡眠時刻
        public int List4Col9w { get { return _List4Col9w; } set { _List4Col9w = value; } }

        /// <summary>
        /// The public name RestoreFlg differs from its backing field _Restore. It pairs with
        /// RestoreBackupFolder, which defaults to empty.
        /// </summary>
        private bool _Restore = false; //リストア（バックアップフォルダ指定）方法の有効化
        public bool RestoreFlg { get { return _Restore; } set { _Restore = value; } }
        private string _RestoreBackupFolder = ""; //リグア
        public string RestoreBackupFolder { get { return _RestoreBackupFolder; } set { _RestoreBackupFolder = value; } }

        private bool _isAddFileSyokai = false; //紹介状の添付ファイル名を表示する
        public bool isAddFileSyokai { get { return _isAddFileSyokai; } set { _isAddFileSyokai = value; } }
        private bool _isAddFileSindan = false; //診断書の添付ファイル名を表示する
        public bool isAddFileSindan { get { return _isAddFileSindan; } set { _isAddFileSindan = value; } }

        private bool _isNetwork = false; //ネットワーク設定を行う
        public bool isNetwork { get { return _isNetwork; } set { _isNetwork = value; } }
        private string _networkIP = ""; //サーバまたはホスト
        public string NetworkIP { get { return _networkIP; } set { _networkIP = value; } }
        private string _networkShare = ""; //共有名
        public string NetworkShare { get { return _networkShare; } set { _networkShare = value; } }
        /// <summary>
        /// Unlike the other folders, this one defaults to a fixed absolute path rather than "". It
        /// works together with isNetwork, NetworkIP and NetworkShare, which start off and empty.
        /// </summary>
        private string _networkFolder = @"C:\QUARIVO_DATA"; //基本フォルダ
        public string NetworkFolder { get { return _networkFolder; } set { _networkFolder = value; } }

        /// <summary>
        /// This bool chooses between two folder layouts. It defaults to false, which is the first
        /// layout.
        /// </summary>
        private bool _isHBtype2 = false; //フォルダ構成タイプ２を利用する
        public bool IsHBtype2 { get { return _isHBtype2; } set { _isHBtype2 = value; } }

        /// <summary>
        /// This is stored as text, not an int. The comment describes two-digit values, but nothing
        /// here validates them, so consumers must parse the text and treat "" as unset.
        /// </summary>
        private string _isdiedai = ""; //死亡連絡票用のアプリを起動する場合は00～99（0時～23時まで）
        public string IsDiedAi { get { return _isdiedai; } set { _isdiedai = value; } }

        /// <summary>
        /// This value is cached after first use, as its comment says, and saved with the other
        /// settings. It stays "" until assigned.
        /// </summary>
        private string _diedaiFile = ""; //一度読んだら保存しておく
        public string DiedAiFile { get { return _diedaiFile; } set { _diedaiFile = value; } }

        /// <summary>
        /// This bool only controls whether a button is shown. It defaults to hidden.
        /// </summary>
        private bool _isLabelPrint = false; //r印刷ボタンを表示する
        public bool IsLabelPrint { get { return _isLabelPrint; } set { _isLabelPrint = value; } }

        private string _RenkeiFolder = ""; //地域連携アップロードフォルダ
        public string RenkeiFolder { get { return _RenkeiFolder; } set { _RenkeiFolder = value; } }

        /// <summary>
        /// The three trace-log switches are independent. The header and test-result logs can be
        /// enabled without the general trace log, and all default to off.
        /// </summary>
        private bool _OutputTraceLog = false; //トレースログを記録する
        public bool OutputTraceLog { get { return _OutputTraceLog; } set { _OutputTraceLog = value; } }
        private bool _OutputHeaderTraceLog = false; //患者ヘッダー読込み時のログを記録する
        public bool OutputHeaderTraceLog { get { return _OutputHeaderTraceLog; } set { _OutputHeaderTraceLog = value; } }
        private bool _OutputKensaTraceLog = false; //検査結果時のログを記録する
        public bool OutputKensaTraceLog { get { return _OutputKensaTraceLog; } set { _OutputKensaTraceLog = value; } }

        /// <summary>
        /// The patient list has nine width settings, Col0w to Col8w, all defaulting to 0. Display
        /// order and visibility exist only for columns 1 to 8, so column 0 has a width but no order
        /// or visibility setting.
        /// </summary>
        private int _PatientListCol0w = 0;
        public int PatientListCol0w { get { return _PatientListCol0w; } set { _PatientListCol0w = value; } }
        private int _PatientListCol1w = 0;
        public int PatientListCol1w { get { return _PatientListCol1w; } set { _PatientListCol1w = value; } }
        private int _PatientListCol2w = 0;
        public int PatientListCol2w { get { return _PatientListCol2w; } set { _PatientListCol2w = value; } }
        private int _PatientListCol3w = 0;
        public int PatientListCol3w { get { return _PatientListCol3w; } set { _PatientListCol3w = value; } }
        private int _PatientListCol4w = 0;
        public int PatientListCol4w { get { return _PatientListCol4w; } set { _PatientListCol4w = value; } }
        private int _PatientListCol5w = 0;
        public int PatientListCol5w { get { return _PatientListCol5w; } set { _PatientListCol5w = value; } }
        private int _PatientListCol6w = 0;
        public int PatientListCol6w { get { return _PatientListCol6w; } set { _PatientListCol6w = value; } }
        private int _PatientListCol7w = 0;
        public int PatientListCol7w { get { return _PatientListCol7w; } set { _PatientListCol7w = value; } }
        private int _PatientListCol8w = 0;
        public int PatientListCol8w { get { return _PatientListCol8w; } set { _PatientListCol8w = value; } }
        /// <summary>
        /// The display-order defaults are 1 to 8, one per column. Nothing keeps the values
        /// distinct, so two columns saved with the same order value are both stored.
        /// </summary>
        private int _PatientListCol1d = 1;
        public int PatientListCol1d { get { return _PatientListCol1d; } set { _PatientListCol1d = value; } }
        private int _PatientListCol2d = 2;
        public int PatientListCol2d { get { return _PatientListCol2d; } set { _PatientListCol2d = value; } }
        private int _PatientListCol3d = 3;
        public int PatientListCol3d { get { return _PatientListCol3d; } set { _PatientListCol3d = value; } }
        private int _PatientListCol4d = 4;
        public int PatientListCol4d { get { return _PatientListCol4d; } set { _PatientListCol4d = value; } }
        private int _PatientListCol5d = 5;
        public int PatientListCol5d { get { return _PatientListCol5d; } set { _PatientListCol5d = value; } }
        private int _PatientListCol6d = 6;
        public int PatientListCol6d { get { return _PatientListCol6d; } set { _PatientListCol6d = value; } }
        private int _PatientListCol7d = 7;
        public int PatientListCol7d { get { return _PatientListCol7d; } set { _PatientListCol7d = value; } }
        private int _PatientListCol8d = 8;
        public int PatientListCol8d { get { return _PatientListCol8d; } set { _PatientListCol8d = value; } }
        /// <summary>
        /// All eight visibility flags default to true, so every column 1 to 8 starts visible.
        /// </summary>
        private bool _PatientListCol1v = true;
        public bool PatientListCol1v { get { return _PatientListCol1v; } set { _PatientListCol1v = value; } }
        private bool _PatientListCol2v = true;
        public bool PatientListCol2v { get { return _PatientListCol2v; } set { _PatientListCol2v = value; } }
        private bool _PatientListCol3v = true;
        public bool PatientListCol3v { get { return _PatientListCol3v; } set { _PatientListCol3v = value; } }
        private bool _PatientListCol4v = true;
        public bool PatientListCol4v { get { return _PatientListCol4v; } set { _PatientListCol4v = value; } }
        private bool _PatientListCol5v = true;
        public bool PatientListCol5v { get { return _PatientListCol5v; } set { _PatientListCol5v = value; } }
        private bool _PatientListCol6v = true;
        public bool PatientListCol6v { get { return _PatientListCol6v; } set { _PatientListCol6v = value; } }
        private bool _PatientListCol7v = true;
        public bool PatientListCol7v { get { return _PatientListCol7v; } set { _PatientListCol7v = value; } }
        private bool _PatientListCol8v = true;
        public bool PatientListCol8v { get { return _PatientListCol8v; } set { _PatientListCol8v = value; } }

        /// <summary>
        /// ViewAlter enables the alternate input fields, and BirthType and the AlterColor values
        /// configure them.
        /// </summary>
        private bool _ViewAlter = false; //別設定入力項目を表示する
        public bool ViewAlter { get { return _ViewAlter; } set { _ViewAlter = value; } }
        /// <summary>
        /// The default 0 is not one of the listed codes 1 and 2, so whatever reads this value
        /// decides how 0 is treated.
        /// </summary>
        private int _BirthType = 0; //別設定入力項目　1:生年・.西暦（初期値）2:年齢
        public int BirthType { get { return _BirthType; } set { _BirthType = value; } }
        /// <summary>
        /// The AlterColor R, G and B values default to 240, 255 and 255, each within the 0–255
        /// channel range. They are separate ints with no clamping, so a stored 300 would make
        /// Color.FromArgb throw if passed straight to it.
        /// </summary>
        private int _AlterColorR = 240; //別設定入力項目　
        public int AlterColorR { get { return _AlterColorR; } set { _AlterColorR = value; } }
        private int _AlterColorG = 255; //別設定入力項目　
        public int AlterColorG { get { return _AlterColorG; } set { _AlterColorG = value; } }
        private int _AlterColorB = 255; //別設定入力項目　
        public int AlterColorB { get { return _AlterColorB; } set { _AlterColorB = value; } }

        /// <summary>
        /// The frm67 group follows the same geometry pattern as frm40, with a 400 height default.
        /// It adds six column widths defaulting to 100 each.
        /// </summary>
        private int _frm67_top = 0; //患者登録画面の上位置（前回）
        public int frm67_top { get { return _frm67_top; } set { _frm67_top = value; } }
        private int _frm67_left = 0; //患者登録画面の左位置（前回）
        public int frm67_left { get { return _frm67_left; } set { _frm67_left = value; } }
        private int _frm67_width = 600; //患者登録画面の横幅（前回）
        public int frm67_width { get { return _frm67_width; } set { _frm67_width = value; } }
        private int _frm67_height = 400; //患者登録画面の高さ（前回）
        public int frm67_height { get { return _frm67_height; } set { _frm67_height = value; } }
        /// <summary>
        /// These column widths have no minimum or total constraint relative to frm67_width.
        /// </summary>
        private int _frm67Col1w = 100;
        public int frm67Col1w { get { return _frm67Col1w; } set { _frm67Col1w = value; } }
        private int _frm67Col2w = 100;
        public int frm67Col2w { get { return _frm67Col2w; } set { _frm67Col2w = value; } }
        private int _frm67Col3w = 100;
        public int frm67Col3w { get { return _frm67Col3w; } set { _frm67Col3w = value; } }
        private int _frm67Col4w = 100;
        public int frm67Col4w { get { return _frm67Col4w; } set { _frm67Col4w = value; } }
        private int _frm67Col5w = 100;
        public int frm67Col5w { get { return _frm67Col5w; } set { _frm67Col5w = value; } }
        private int _frm67Col6w = 100;
        public int frm67Col6w { get { return _frm67Col6w; } set { _frm67Col6w = value; } }

        /// <summary>
        /// Each colour channel defaults to -1, which is outside 0–255. Color.FromArgb throws
        /// ArgumentException for -1, so code building the row colour must treat negative channels
        /// as unset first.
        /// </summary>
        private int _SelRowColorR = -1; //レセ集計区分選択画面で行を選択している場合の行色
        public int SelRowColorR { get { return _SelRowColorR; } set { _SelRowColorR = value; } }
        private int _SelRowColorG = -1; //レセ集計区分選択画面で行を選択している場合の行色
        public int SelRowColorG { get { return _SelRowColorG; } set { _SelRowColorG = value; } }
        private int _SelRowColorB = -1; //レセ集計区分選択画面で行を選択している場合の行色
        public int SelRowColorB { get { return _SelRowColorB; } set { _SelRowColorB = value; } }
        /// <summary>
        /// SelRowBlack and SelRowBold are separate switches. They can be combined, and both default
        /// to off.
        /// </summary>
        private bool _SelRowBlack = false; //脱選択後も行色を黒色で表示する
        public bool SelRowBlack { get { return _SelRowBlack; } set { _SelRowBlack = value; } }
        private bool _SelRowBold = false; //脱選択後も文字を太字で表示する
        public bool SelRowBold { get { return _SelRowBold; } set { _SelRowBold = value; } }

        /// <summary>
        /// This defaults to false, so on a fresh instance no update check runs at start-up. Reading
        /// UpdateURL is therefore only needed once this is turned on or a check is started another
        /// way.
        /// </summary>
        private bool _AutoCheck = false; //立ち上がり時の更新チェックをしない場合はfalse
        public bool AutoCheck { get { return _AutoCheck; } set { _AutoCheck = value; } }

    }
}
