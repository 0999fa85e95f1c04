/*
 * Holds plain record types for patients, insurance, disease names, users, allergies,
 * contraindicated drugs, vital signs, treatments and lab results. Each type keeps private fields
 * behind get/set properties. Every constructor sets its string fields to "", so a freshly built
 * record holds no null text. Seven of the types add outCsvData, which turns one record into a
 * single CSV line: each value is wrapped in double quotes, values are separated by commas, and the
 * line ends with CRLF, so a caller can append several returns to build a file. The lab detail type
 * instead adds ordering by ZairyoCode through IComparable.
 */
using System;

namespace DORLENIA
{
    /// <summary>
    /// 患者情報
    /// 1.01.00
    /// </summary>
    public class PatientData
    {
        /// <summary>
        /// Every patient field is text, including age, birthday and the admission and discharge
        /// dates, so nothing here parses or checks a value; whatever a caller stores is exactly
        /// what outCsvData writes.
        /// </summary>
        private string _PatientID;
        private string _Name;
        private string _KanaName;
        private string _Birthday;
        private string _Age;
        private string _AgeWamei;
        private string _Sex;
        private string _SexWamei;
        private string _BirthSeireki;
        private string _ZipCode;
        private string _Address;
        private string _Tel;
        private string _IO;
        private string _Indate;
        private string _Outdate;
        private string _Update;
        private string _ABO;
        private string _RH;

        public string PatientID
        {
            get { return _PatientID; }
            set { _PatientID = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string KanaName
        {
            get { return _KanaName; }
            set { _KanaName = value; }
        }
        public string Birthday
        {
            get { return _Birthday; }
            set { _Birthday = value; }
        }
        public string BirthSeireki
        {
            get { return _BirthSeireki; }
            set { _BirthSeireki = value; }
        }
        public string Age
        {
            get { return _Age; }
            set { _Age = value; }
        }
        public string AgeWamei
        {
            get { return _AgeWamei; }
            set { _AgeWamei = value; }
        }
        public string Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }
        public string SexWamei
        {
            get { return _SexWamei; }
            set { _SexWamei = value; }
        }
        public string ZipCode
        {
            get { return _ZipCode; }
            set { _ZipCode = value; }
        }
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        public string Tel
        {
            get { return _Tel; }
            set { _Tel = value; }
        }
        public string IO
        {
            get { return _IO; }
            set { _IO = value; }
        }
        public string InDate
        {
            get { return _Indate; }
            set { _Indate = value; }
        }
        public string OutDate
        {
            get { return _Outdate; }
            set { _Outdate = value; }
        }
        public string UpDate
        {
            get { return _Update; }
            set { _Update = value; }
        }

        public string ABO
        {
            get { return _ABO; }
            set { _ABO = value; }
        }
        public string RH
        {
            get { return _RH; }
            set { _RH = value; }
        }

        /// <summary>
        /// Starts all eighteen fields as "", so an untouched record written by outCsvData gives
        /// eighteen empty quoted columns: "","",… and then CRLF.
        /// </summary>
        public PatientData()
        {
            _PatientID = "";
            _Name = "";
            _KanaName = "";
            _Birthday = "";
            _BirthSeireki = "";
            _Age = "";
            _AgeWamei = "";
            _Sex = "";
            _SexWamei = "";
            _ZipCode = "";
            _Address = "";
            _Tel = "";
            _IO = "";
            _Indate = "";
            _Outdate = "";
            _Update = "";
            _ABO = "";
            _RH = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            // Builds the line by concatenation; each field is wrapped in quotes and followed by a
            // comma, except the last. With PatientID 001 and every other field empty, the result
            // is "001" followed by seventeen empty quoted columns.
            string aRet = "";
            
            aRet = "\"" + _PatientID + "\",";
            aRet += "\"" + _Name + "\",";
            aRet += "\"" + _KanaName + "\",";
            // Birthday and BirthSeireki sit side by side here, though BirthSeireki is declared
            // after RH; a reader of the output must follow this column order, not the field order.
            aRet += "\"" + _Birthday + "\",";
            aRet += "\"" + _BirthSeireki + "\",";
            aRet += "\"" + _Age + "\",";
            aRet += "\"" + _AgeWamei + "\",";
            aRet += "\"" + _Sex + "\",";
            aRet += "\"" + _SexWamei + "\",";
            // ABO and RH are written here, between SexWamei and ZipCode, though they are declared
            // last, so they form the tenth and eleventh columns.
            aRet += "\"" + _ABO + "\",";
            aRet += "\"" + _RH + "\",";
            aRet += "\"" + _ZipCode + "\",";
            aRet += "\"" + _Address + "\",";
            aRet += "\"" + _Tel + "\",";
            aRet += "\"" + _IO + "\",";
            aRet += "\"" + _Indate + "\",";
            aRet += "\"" + _Outdate + "\",";
            // The last column has no trailing comma and CRLF closes the record. A property set to
            // null still gives an empty column in this method, because + concatenation treats a
            // null string as empty.
            aRet += "\"" + _Update + "\"";
            aRet += "\r\n";

            return aRet;
        }
    }

    /// <summary>
    /// 保険情報
    /// 1.01.00
    /// </summary>
    public class InsuranceData
    {
        /// <summary>
        /// Insurance fields, written by outCsvData in this same order. The validity period is held
        /// both as START_DATE/END_DATE and as START_STR/END_STR; the class never derives one pair
        /// from the other, so a caller that changes one pair must set the other itself.
        /// </summary>
        private string _PTID;
        private string _RENNUM;
        private string _SYUBETSU;
        private string _NAME;
        private string _HOKENSYA_BANGO;
        private string _KIGO;
        private string _BANGO;
        private string _START_DATE;
        private string _END_DATE;
        private string _START_STR;
        private string _END_STR;
        private string _DEL_FLG;

        public string PTID
        {
            //患者ID
            get { return _PTID; }
            set { _PTID = value; }
        }
        public string RENNUM
        {
            //連番
            get { return _RENNUM; }
            set { _RENNUM = value; }
        }
        public string SYUBETSU
        {
            //保険の種別
            get { return _SYUBETSU; }
            set { _SYUBETSU = value; }
        }
        public string NAME
        {
            //名称
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string HOKENSYA_BANGO
        {
            //保険者番号
            get { return _HOKENSYA_BANGO; }
            set { _HOKENSYA_BANGO = value; }
        }
        public string KIGO
        {
            //被保険者記号
            get { return _KIGO; }
            set { _KIGO = value; }
        }
        public string BANGO
        {
            //被保険者番号
            get { return _BANGO; }
            set { _BANGO = value; }
        }
        public string START_DATE
        {
            //適用期間開始日
            get { return _START_DATE; }
            set { _START_DATE = value; }
        }
        public string END_DATE
        {
            //適用期間終了日
            get { return _END_DATE; }
            set { _END_DATE = value; }
        }
        public string START_STR
        {
            //適用期間開始日文字列
            get { return _START_STR; }
            set { _START_STR = value; }
        }
        public string END_STR
        {
            //適用期間終了日文字列
            get { return _END_STR; }
            set { _END_STR = value; }
        }
        public string DEL_FLG
        {
            //削除フラグ
            get { return _DEL_FLG; }
            set { _DEL_FLG = value; }
        }

        /// <summary>
        /// All twelve fields start as "", so an unfilled record gives twelve empty quoted columns.
        /// </summary>
        public InsuranceData()
        {
            _PTID = "";
            _RENNUM = "";
            _SYUBETSU = "";
            _NAME = "";
            _HOKENSYA_BANGO = "";
            _KIGO = "";
            _BANGO = "";
            _START_DATE = "";
            _END_DATE = "";
            _START_STR = "";
            _END_STR = "";
            _DEL_FLG = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            string aRet = "";

            // Writes the twelve fields in declaration order. For example, PTID 5 and RENNUM 1 with
            // the rest empty give a line that starts "5","1", followed by ten empty quoted columns
            // and CRLF.
            aRet = "\"" + _PTID + "\",";
            aRet += "\"" + _RENNUM + "\",";
            aRet += "\"" + _SYUBETSU + "\",";
            aRet += "\"" + _NAME + "\",";
            aRet += "\"" + _HOKENSYA_BANGO + "\",";
            aRet += "\"" + _KIGO + "\",";
            aRet += "\"" + _BANGO + "\",";
            aRet += "\"" + _START_DATE + "\",";
            aRet += "\"" + _END_DATE + "\",";
            aRet += "\"" + _START_STR + "\",";
            aRet += "\"" + _END_STR + "\",";
            // DEL_FLG is the last column, so it gets no comma, only the closing quote before CRLF.
            aRet += "\"" + _DEL_FLG + "\"";
            aRet += "\r\n";

            return aRet;
        }
    }

    /// <summary>
    /// ＰＮＡ病名情報
    /// 1.01.00
    /// </summary>
    public class ByomeiData
    {
        /// <summary>
        /// Disease-name record; Rennum is an int here, while the fields with the same name in
        /// InsuranceData and SinryoData are text.
        /// </summary>
        private string _PatientID;
        private int _Rennum;
        private string _ByomeiCD;
        private string _Byomei;
        private string _Sryymd;
        private string _Utagai;
        private string _Syubyo;
        private string _Tenki;
        private string _Tenkiymd;

        public string PatientID
        {
            get { return _PatientID; }
            set { _PatientID = value; }
        }
        public int Rennum
        {
            get { return _Rennum; }
            set { _Rennum = value; }
        }
        public string ByomeiCD
        {
            get { return _ByomeiCD; }
            set { _ByomeiCD = value; }
        }
        public string Byomei
        {
            get { return _Byomei; }
            set { _Byomei = value; }
        }
        public string Sryymd
        {
            get { return _Sryymd; }
            set { _Sryymd = value; }
        }
        public string Utagai
        {
            get { return _Utagai; }
            set { _Utagai = value; }
        }
        public string Syubyo
        {
            get { return _Syubyo; }
            set { _Syubyo = value; }
        }
        public string Tenki
        {
            get { return _Tenki; }
            set { _Tenki = value; }
        }
        public string Tenkiymd
        {
            get { return _Tenkiymd; }
            set { _Tenkiymd = value; }
        }

        public ByomeiData()
        {
            _PatientID = "";
            // Rennum starts at 0 rather than empty text, so an untouched record writes "0" in the
            // second column, not "".
            _Rennum = 0;
            _ByomeiCD = "";
            _Byomei = "";
            _Sryymd = "";
            _Utagai = "";
            _Syubyo = "";
            _Tenki = "";
            _Tenkiymd = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            string aRet = "";

            aRet = "\"" + _PatientID + "\",";
            // The int is turned into text with ToString, so a Rennum of 3 becomes the quoted
            // column "3".
            aRet += "\"" + _Rennum.ToString() + "\",";
            aRet += "\"" + _ByomeiCD + "\",";
            aRet += "\"" + _Byomei + "\",";
            aRet += "\"" + _Sryymd + "\",";
            aRet += "\"" + _Utagai + "\",";
            aRet += "\"" + _Syubyo + "\",";
            aRet += "\"" + _Tenki + "\",";
            aRet += "\"" + _Tenkiymd + "\"";
            aRet += "\r\n";

            return aRet;
        }
    }

    /// <summary>
    /// ユーザ情報
    /// 1.01.00
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// User fields, all text; nothing here checks ROLL or DOCTOR against any set of allowed
        /// values.
        /// </summary>
        private string _ID;
        private string _NAME;
        private string _ROLL;
        private string _DOCTOR;
        private string _DOCTOR_NAME;
        private string _SUB1;
        private string _SUB2;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string ROLL
        {
            get { return _ROLL; }
            set { _ROLL = value; }
        }
        public string DOCTOR
        {
            get { return _DOCTOR; }
            set { _DOCTOR = value; }
        }
        public string DOCTOR_NAME
        {
            get { return _DOCTOR_NAME; }
            set { _DOCTOR_NAME = value; }
        }
        public string SUB1
        {
            get { return _SUB1; }
            set { _SUB1 = value; }
        }
        public string SUB2
        {
            get { return _SUB2; }
            set { _SUB2 = value; }
        }

        /// <summary>
        /// Setting every field to "" matters for outCsvData, which calls ToString on every field
        /// except _ID.
        /// </summary>
        public UserData()
        {
            _ID = "";
            _NAME = "";
            _ROLL = "";
            _DOCTOR = "";
            _DOCTOR_NAME = "";
            _SUB1 = "";
            _SUB2 = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            string aRet = "";

            aRet = "\"" + _ID + "\",";
            // ToString on a string returns that same string, so these calls do not change the
            // output. They do need a non-null value: a property set to null makes its line throw
            // NullReferenceException. _ID on the line above has no ToString call, so a null there
            // would just become an empty column.
            aRet += "\"" + _NAME.ToString() + "\",";
            aRet += "\"" + _ROLL.ToString() + "\",";
            aRet += "\"" + _DOCTOR.ToString() + "\",";
            aRet += "\"" + _DOCTOR_NAME.ToString() + "\",";
            aRet += "\"" + _SUB1.ToString() + "\",";
            aRet += "\"" + _SUB2.ToString() + "\"";
            aRet += "\r\n";

            return aRet;
        }
    }

    /// <summary>
    /// アレルギー
    /// 1.01.00
    /// </summary>
    public class AllergyData
    {
        /// <summary>
        /// Allergy fields: two allergy slots, two taboo slots, two comment slots and five free
        /// slots, all text. Nothing here requires the numbered slots to be filled in order.
        /// </summary>
        private string _PatientID;
        private string _Allergy1;
        private string _Allergy2;
        private string _Taboo1;
        private string _Taboo2;
        private string _Comment1;
        private string _Comment2;
        private string _Free1;
        private string _Free2;
        private string _Free3;
        private string _Free4;
        private string _Free5;

        public string PatientID
        {
            get { return _PatientID; }
            set { _PatientID = value; }
        }
        public string Allergy1
        {
            get { return _Allergy1; }
            set { _Allergy1 = value; }
        }
        public string Allergy2
        {
            get { return _Allergy2; }
            set { _Allergy2 = value; }
        }
        public string Taboo1
        {
            get { return _Taboo1; }
            set { _Taboo1 = value; }
        }
        public string Taboo2
        {
            get { return _Taboo2; }
            set { _Taboo2 = value; }
        }
        public string Comment1
        {
            get { return _Comment1; }
            set { _Comment1 = value; }
        }
        public string Comment2
        {
            get { return _Comment2; }
            set { _Comment2 = value; }
        }
        public string Free1
        {
            get { return _Free1; }
            set { _Free1 = value; }
        }
        public string Free2
        {
            get { return _Free2; }
            set { _Free2 = value; }
        }
        public string Free3
        {
            get { return _Free3; }
            set { _Free3 = value; }
        }
        public string Free4
        {
            get { return _Free4; }
            set { _Free4 = value; }
        }
        public string Free5
        {
            get { return _Free5; }
            set { _Free5 = value; }
        }

        /// <summary>
        /// All twelve start as "", so the ToString calls in outCsvData meet no null on a fresh
        /// record.
        /// </summary>
        public AllergyData()
        {
            _PatientID = "";
            _Allergy1 = "";
            _Allergy2 = "";
            _Taboo1 = "";
            _Taboo2 = "";
            _Comment1 = "";
            _Comment2 = "";
            _Free1 = "";
            _Free2 = "";
            _Free3 = "";
            _Free4 = "";
            _Free5 = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            string aRet = "";

            // Writes PatientID, then the eleven other fields in declaration order. As in UserData,
            // any field other than PatientID that is set to null makes its ToString call throw.
            aRet = "\"" + _PatientID + "\",";
            aRet += "\"" + _Allergy1.ToString() + "\",";
            aRet += "\"" + _Allergy2.ToString() + "\",";
            aRet += "\"" + _Taboo1.ToString() + "\",";
            aRet += "\"" + _Taboo2.ToString() + "\",";
            aRet += "\"" + _Comment1.ToString() + "\",";
            aRet += "\"" + _Comment2.ToString() + "\",";
            aRet += "\"" + _Free1.ToString() + "\",";
            aRet += "\"" + _Free2.ToString() + "\",";
            aRet += "\"" + _Free3.ToString() + "\",";
            aRet += "\"" + _Free4.ToString() + "\",";
            aRet += "\"" + _Free5.ToString() + "\"";
            aRet += "\r\n";

            return aRet;
        }

    }

    /// <summary>
    /// 禁忌薬剤
    /// 1.01.00
    /// </summary>
    public class KinkiYakuzaiAllergyData
    {
        /// <summary>
        /// Contraindicated-drug fields. The properties use mixed case (PtID, SryCD, SryName and so
        /// on) over lowercase fields, and all five Ymd values are held as text, with no date
        /// parsing.
        /// </summary>
        private string _ptid;
        private string _srycd;
        private string _sryname;
        private string _yukoedymd;
        private string _kinkistymd;
        private string _touyoymd;
        private string _creymd;
        private string _upymd;

        public string PtID
        {
            get { return _ptid; }
            set { _ptid = value; }
        }
        public string SryCD
        {
            get { return _srycd; }
            set { _srycd = value; }
        }
        public string SryName
        {
            get { return _sryname; }
            set { _sryname = value; }
        }
        public string YukoEdYmd
        {
            get { return _yukoedymd; }
            set { _yukoedymd = value; }
        }
        public string KinkiStYmd
        {
            get { return _kinkistymd; }
            set { _kinkistymd = value; }
        }
        public string TouyoYmd
        {
            get { return _touyoymd; }
            set { _touyoymd = value; }
        }
        public string CreYmd
        {
            get { return _creymd; }
            set { _creymd = value; }
        }
        public string UpYmd
        {
            get { return _upymd; }
            set { _upymd = value; }
        }

        /// <summary>
        /// The eight fields start as "", so an untouched record gives eight empty quoted columns.
        /// </summary>
        public KinkiYakuzaiAllergyData()
        {
            _ptid = "";
            _srycd = "";
            _sryname = "";
            _yukoedymd = "";
            _kinkistymd = "";
            _touyoymd = "";
            _creymd = "";
            _upymd = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            string aRet = "";

            // Columns follow declaration order: _ptid, _srycd, _sryname, then _yukoedymd,
            // _kinkistymd, _touyoymd, _creymd and _upymd, with CRLF after the last.
            aRet = "\"" + _ptid + "\",";
            aRet += "\"" + _srycd.ToString() + "\",";
            aRet += "\"" + _sryname.ToString() + "\",";
            aRet += "\"" + _yukoedymd.ToString() + "\",";
            aRet += "\"" + _kinkistymd.ToString() + "\",";
            aRet += "\"" + _touyoymd.ToString() + "\",";
            aRet += "\"" + _creymd.ToString() + "\",";
            aRet += "\"" + _upymd.ToString() + "\"";
            aRet += "\r\n";

            return aRet;
        }

    }

    /// <summary>
    /// バイタル
    /// 1.01.00
    /// </summary>
    public class VitalData
    {
        /// <summary>
        /// Vital-sign fields; Height, Weight and the other measures are stored as text, so their
        /// units and number format are whatever the caller stored.
        /// </summary>
        private string _PatientID;
        private string _Height;
        private string _Weight;
        private string _AC;
        private string _BPH;
        private string _BPL;
        private string _BT;
        private string _Smoke;
        private string _SmokeNum;
        private string _SPO2;

        public string PatientID
        {
            get { return _PatientID; }
            set { _PatientID = value; }
        }
        public string Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        public string Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
        public string AC
        {
            get { return _AC; }
            set { _AC = value; }
        }
        public string BPH
        {
            get { return _BPH; }
            set { _BPH = value; }
        }
        public string BPL
        {
            get { return _BPL; }
            set { _BPL = value; }
        }
        public string BT
        {
            get { return _BT; }
            set { _BT = value; }
        }
        public string Smoke
        {
            get { return _Smoke; }
            set { _Smoke = value; }
        }
        public string SmokeNum
        {
            get { return _SmokeNum; }
            set { _SmokeNum = value; }
        }
        public string SPO2
        {
            get { return _SPO2; }
            set { _SPO2 = value; }
        }

        /// <summary>
        /// All ten fields start as "", so a record with only PatientID set writes that ID and nine
        /// empty quoted columns.
        /// </summary>
        public VitalData()
        {
            _PatientID = "";
            _Height = "";
            _Weight = "";
            _AC = "";
            _BPH = "";
            _BPL = "";
            _BT = "";
            _Smoke = "";
            _SmokeNum = "";
            _SPO2 = "";
        }

        /// <summary>
        /// 出力に使用する配列(csv)
        /// </summary>
        public string outCsvData()
        {
            string aRet = "";

            // Ten columns in declaration order, ending with SPO2 and CRLF. Smoke and SmokeNum are
            // separate columns, and nothing here ties one value to the other.
            aRet = "\"" + _PatientID + "\",";
            aRet += "\"" + _Height.ToString() + "\",";
            aRet += "\"" + _Weight.ToString() + "\",";
            aRet += "\"" + _AC.ToString() + "\",";
            aRet += "\"" + _BPH.ToString() + "\",";
            aRet += "\"" + _BPL.ToString() + "\",";
            aRet += "\"" + _BT.ToString() + "\",";
            aRet += "\"" + _Smoke.ToString() + "\",";
            aRet += "\"" + _SmokeNum.ToString() + "\",";
            aRet += "\"" + _SPO2.ToString() + "\"";
            aRet += "\r\n";

            return aRet;
        }
    }

    /// <summary>
    /// 診療情報
    /// 1.01.00
    /// </summary>
    public class SinryoData
    {
        /// <summary>
        /// Treatment fields. This type has no outCsvData, so any output of these values happens
        /// outside the class. Quantity, count and the other numeric-looking values are text; only
        /// Ingai is a bool.
        /// </summary>
        private string _PatientID;
        private string _Sryymd;
        private string _Srykbn;
        private string _Srycd;
        private string _Srymei;
        private string _Suryo;
        private string _Kaisu;
        private string _Tanni;
        private string _DenpyoNo;
        private string _Bundle;
        private string _Yakureki;
        private string _Rennum;
        private string _NyugiKbn;
        private string _Zaiten;
        private bool _Ingai;

        public string PatientID
        {
            get { return _PatientID; }
            set { _PatientID = value; }
        }
        public string Sryymd
        {
            get { return _Sryymd; }
            set { _Sryymd = value; }
        }
        public string Srykbn
        {
            get { return _Srykbn; }
            set { _Srykbn = value; }
        }
        public string Srycd
        {
            get { return _Srycd; }
            set { _Srycd = value; }
        }
        public string Srymei
        {
            get { return _Srymei; }
            set { _Srymei = value; }
        }
        public string Suryo
        {
            get { return _Suryo; }
            set { _Suryo = value; }
        }
        public string Kaisu
        {
            get { return _Kaisu; }
            set { _Kaisu = value; }
        }
        public string Tanni
        {
            get { return _Tanni; }
            set { _Tanni = value; }
        }
        public string DenpyoNo
        {
            get { return _DenpyoNo; }
            set { _DenpyoNo = value; }
        }
        public string Bundle
        {
            get { return _Bundle; }
            set { _Bundle = value; }
        }
        public string Yakureki
        {
            get { return _Yakureki; }
            set { _Yakureki = value; }
        }
        public string Rennum
        {
            get { return _Rennum; }
            set { _Rennum = value; }
        }
        public string NyugiKbn
        {
            get { return _NyugiKbn; }
            set { _NyugiKbn = value; }
        }
        public string Zaiten
        {
            get { return _Zaiten; }
            set { _Zaiten = value; }
        }
        public bool Ingai
        {
            get { return _Ingai; }
            set { _Ingai = value; }
        }

        public SinryoData()
        {
            _PatientID = "";
            _Sryymd = "";
            _Srykbn = "";
            _Srycd = "";
            _Srymei = "";
            _Suryo = "";
            _Kaisu = "";
            _Tanni = "";
            _DenpyoNo = "";
            _Bundle = "";
            _Yakureki = "";
            _Rennum = "";
            _NyugiKbn = "";
            _Zaiten = "";
            // _Ingai is the only bool default in this file and starts true, so a record whose
            // caller never sets Ingai reads as true.
            _Ingai = true;
        }
    }

    /// <summary>
    /// 検査結果ヘッダ
    /// 1.01.00
    /// </summary>
    public class KensaHeadData
    {
        /// <summary>
        /// Lab result header with thirteen text fields and no output method. Iraiid and EditIraiid
        /// are held separately, and nothing here derives one from the other.
        /// </summary>
        private string _PatientID;
        private string _Ukebi;
        private string _Iraiid;
        private string _EditIraiid;
        private string _TosekiKbn;
        private string _SyokujiKbn;
        private string _NinsinKbn;
        private string _NyugaiKbn;
        private string _KensaTime;
        private string _KensaPlace;
        private string _SaisyuDay;
        private string _CenterComment;
        private string _InnaiComment;

        public string PatientID
        {
            get { return _PatientID; }
            set { _PatientID = value; }
        }
        public string Ukebi
        {
            get { return _Ukebi; }
            set { _Ukebi = value; }
        }
        public string Iraiid
        {
            get { return _Iraiid; }
            set { _Iraiid = value; }
        }
        public string EditIraiid
        {
            get { return _EditIraiid; }
            set { _EditIraiid = value; }
        }
        public string TosekiKbn
        {
            get { return _TosekiKbn; }
            set { _TosekiKbn = value; }
        }
        public string SyokujiKbn
        {
            get { return _SyokujiKbn; }
            set { _SyokujiKbn = value; }
        }
        public string NinsinKbn
        {
            get { return _NinsinKbn; }
            set { _NinsinKbn = value; }
        }
        public string NyugaiKbn
        {
            get { return _NyugaiKbn; }
            set { _NyugaiKbn = value; }
        }
        /// <summary>
        /// ヘッダに設定された検査時刻。
        /// </summary>
        public string KensaTime
        {
            get { return _KensaTime; }
            set { _KensaTime = value; }
        }
        public string KensaPlace
        {
            get { return _KensaPlace; }
            set { _KensaPlace = value; }
        }
        /// <summary>
        /// 最終報告日。
        /// </summary>
        public string SaisyuDay
        {
            get { return _SaisyuDay; }
            set { _SaisyuDay = value; }
        }
        public string CenterComment
        {
            get { return _CenterComment; }
            set { _CenterComment = value; }
        }
        public string InnaiComment
        {
            get { return _InnaiComment; }
            set { _InnaiComment = value; }
        }

        /// <summary>
        /// All thirteen fields start as "", so no property returns null until a caller assigns one.
        /// </summary>
        public KensaHeadData()
        {
            _PatientID = "";
            _Ukebi = "";
            _Iraiid = "";
            _EditIraiid = "";
            _TosekiKbn = "";
            _SyokujiKbn = "";
            _NinsinKbn = "";
            _NyugaiKbn = "";
            _KensaTime = "";
            _KensaPlace = "";
            _SaisyuDay = "";
            _CenterComment = "";
            _InnaiComment = "";
        }
    }

    /// <summary>
    /// 検査結果明細
    /// 1.01.00
    /// </summary>
    public class KensaDetailData : IComparable
    {
        /// <summary>
        /// Lab detail line. It shares the Ukebi, Iraiid and EditIraiid field names with
        /// KensaHeadData, but nothing in this class links a detail to a header object. KijunchiLow,
        /// KijunchiHigh, Kekkachi and LH are all text, and no comparison between them happens here.
        /// </summary>
        private string _Ukebi;
        private string _Iraiid;
        private string _EditIraiid;
        private string _KensaCode;
        private string _EditKensaCode;
        private string _KensaName;
        private string _BunkakuKbn;
        private string _KijunchiDisp1;
        private string _KijunchiDisp2;
        private string _KijunchiLow;
        private string _KijunchiHigh;
        private string _Tani;
        private string _LH;
        private string _Kekkachi;
        private string _Futogo;
        private string _LastHokDay;
        /// <summary>
        /// _ZairyoCode is the only field CompareTo reads. It must be "" or text that int.Parse
        /// accepts.
        /// </summary>
        private string _ZairyoCode;

        public string Ukebi
        {
            get { return _Ukebi; }
            set { _Ukebi = value; }
        }
        public string Iraiid
        {
            get { return _Iraiid; }
            set { _Iraiid = value; }
        }
        public string EditIraiid
        {
            get { return _EditIraiid; }
            set { _EditIraiid = value; }
        }
        public string KensaCode
        {
            get { return _KensaCode; }
            set { _KensaCode = value; }
        }
        public string EditKensaCode
        {
            get { return _EditKensaCode; }
            set { _EditKensaCode = value; }
        }
        public string KensaName
        {
            get { return _KensaName; }
            set { _KensaName = value; }
        }
        public string BunkakuKbn
        {
            get { return _BunkakuKbn; }
            set { _BunkakuKbn = value; }
        }
        public string KijunchiDisp1
        {
            get { return _KijunchiDisp1; }
            set { _KijunchiDisp1 = value; }
        }
        public string KijunchiDisp2
        {
            get { return _KijunchiDisp2; }
            set { _KijunchiDisp2 = value; }
        }
        public string KijunchiLow
        {
            get { return _KijunchiLow; }
            set { _KijunchiLow = value; }
        }
        public string KijunchiHigh
        {
            get { return _KijunchiHigh; }
            set { _KijunchiHigh = value; }
        }
        public string Tani
        {
            get { return _Tani; }
            set { _Tani = value; }
        }
        public string LH
        {
            get { return _LH; }
            set { _LH = value; }
        }
        public string Kekkachi
        {
            get { return _Kekkachi; }
            set { _Kekkachi = value; }
        }
        public string Futogo
        {
            get { return _Futogo; }
            set { _Futogo = value; }
        }
        /// <summary>
        /// 最終報告日。
        /// </summary>
        public string LastHokDay
        {
            get { return _LastHokDay; }
            set { _LastHokDay = value; }
        }
        /// <summary>
        /// 表示順のインデックス
        /// </summary>
        public string ZairyoCode
        {
            // The setter is listed before the getter; that order has no effect on behavior.
            set { _ZairyoCode = value; }
            get { return _ZairyoCode; }
        }

        /// <summary>
        /// ZairyoCode starts as "", which CompareTo places before every record that has a numeric
        /// code.
        /// </summary>
        public KensaDetailData()
        {
            _Ukebi = "";
            _Iraiid = "";
            _EditIraiid = "";
            _KensaCode = "";
            _EditKensaCode = "";
            _KensaName = "";
            _BunkakuKbn = "";
            _KijunchiDisp1 = "";
            _KijunchiDisp2 = "";
            _KijunchiLow = "";
            _KijunchiHigh = "";
            _Tani = "";
            _LH = "";
            _Kekkachi = "";
            _Futogo = "";
            _LastHokDay = "";
            _ZairyoCode = "";
        }

        #region IComparable メンバ

        /// <summary>
        /// Orders details by ZairyoCode, so sorting a list or array of these calls this method.
        /// Empty codes come first, and numeric codes compare as integers: "12" sorts after "3" (12
        /// − 3 = 9, which is positive), unlike plain string order, which would put "12" first.
        /// </summary>
        public int CompareTo(object obj)
        {
            // obj is cast to KensaDetailData. An object of another type throws
            // InvalidCastException, and a null obj throws NullReferenceException when its
            // ZairyoCode is read. When both codes are empty the records count as equal, so sorting
            // does not fix their order relative to each other.
            if(_ZairyoCode == "" && ((KensaDetailData)obj).ZairyoCode == "")
            {
                return (0);
            }
            else if(_ZairyoCode == "")
            {
                // Only this record lacks a code, so returning -1 places it before the other
                // record.
                return -1;
            }
            else if(((KensaDetailData)obj).ZairyoCode == "")
            {
                // Mirror case: only the other record lacks a code, so this one sorts after it.
                return 1;
            }
            else
            {
                // Both codes are parsed with int.Parse, and the difference gives the order; "7"
                // against "10" returns -3, so "7" sorts first. Text that int.Parse cannot read
                // throws FormatException. A null code is not equal to "", so it reaches int.Parse
                // and throws ArgumentNullException.
                return ( int.Parse(_ZairyoCode) - int.Parse(((KensaDetailData)obj).ZairyoCode) );
            }
        }

        #endregion
    }
}
