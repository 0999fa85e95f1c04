/*
 * Builds the pipe- and caret-delimited HL7-style segment strings for disease names (ZPR, ZI1,
 * ORC), prescriptions (ORC, RXE, TQ1, RXA, RXR), injections (ORC, RXE, TQ1, RXR, RXC, RXA),
 * specimen tests (ORC, OBR, SPM, OBX) and vital signs (OBX), and handles two menu commands. Each
 * builder reads one row by index from a form-level list (CurByomeiData, ArrYakureki, ArrYouhou,
 * ArrChusyareki, ArrYouhouComment) and maps codes through lookup tables (ByomeiList, mr9pList,
 * KentaiList, KensaList). The two RXA builders share the aTouyakuKaisu counter table, so the order
 * in which they are called decides the sequence numbers they write. Each builder swallows its own
 * exceptions and returns whatever string it holds at that point, which is empty when the index is
 * out of range.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace DORLENIA
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Looks the disease name up in ByomeiList to get its code and returns
        /// "ZPR||code^name^MDCDX2", or "" when index is past the end of CurByomeiData.
        /// </summary>
        private string CreateZPR(int index)
        {
            string ret = "";
            try
            {
                if (index < CurByomeiData.Length)
                {
                    string code = "";
                    string sByomei = CurByomeiData[index].Byomei.ToString();
                    // A missing key yields null from the table, which triggers the second lookup
                    // below.
                    code = (string)ByomeiList[sByomei];
                    if (code == null)
                    {
                        // Retries without full-width parentheses, so a name "A（B）" is looked up as
                        // "AB"; the segment still carries the unaltered name.
                        sByomei = sByomei.Replace("（", "").Replace("）", "");
                        code = (string)ByomeiList[sByomei];
                        if (code == null)
                        {
                            // With no match in either form, the code component is left empty
                            // rather than dropping the segment.
                            code = "";
                        }
                    }
                    ret = "ZPR||";
                    ret = ret + code.ToString() + "^" + CurByomeiData[index].Byomei.ToString() + "^MDCDX2";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds a ZI1 segment whose sequence number is 1-based, so index 0 gives
        /// "ZI1|1|OT^その他^JHSD0001|".
        /// </summary>
        private string CreateZI1(int index)
        {
            string ret = "";
            try
            {
                int row = index + 1;
                ret = "ZI1|" + row.ToString() + "|OT^その他^JHSD0001|";
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Returns a fixed new-order ORC with a constant placer number for any disease row in
        /// range, and "" past the end of CurByomeiData.
        /// </summary>
        private string CreateByoORC(int index)
        {
            string ret = "";
            try
            {
                if (index < CurByomeiData.Length)
                {
                    string sOPID = (index + 1).ToString().PadLeft(15, '0');
                    ret = "ORC|NW|999999999999999";
                    ret += "|||";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds the prescription ORC for row index of ArrYakureki, with a placer number made from
        /// sOPID plus the row index and the ordering doctor from the current user record.
        /// </summary>
        private string CreateORC(int index, string sOPID)
        {
            string ret = "";
            // The user record is fetched on every call. When it is null, the ordering-doctor field
            // stays empty.
            UserData ud = dbAccess.GetUserData();
            string orderdoc = "";
            if (ud != null)
            {
                string doctor = ud.DOCTOR_NAME.Replace("　", " ");
                string[] doctors = doctor.Split(' ');
                if (doctors.Length >= 2)
                {
                    orderdoc = ud.ID + "^" + doctors[0].ToString() + "^" + doctors[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    orderdoc = ud.ID + "^" + doctors[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }
            try
            {
                if (index < ArrYakureki.Count)
                {
                    SinryoData sd = (SinryoData)ArrYakureki[index];
                    // Appends the row index as at least two digits, left-pads to 15 and keeps the
                    // last 15 characters: "12345" with index 3 gives "000000001234503"; a
                    // 14-character prefix plus "03" is 16 long and loses its first character.
                    sOPID = sOPID + index.ToString().PadLeft(2, '0');
                    sOPID = sOPID.PadLeft(15, '0');
                    if (sOPID.Length > 15)
                    {
                        sOPID = sOPID.Substring(sOPID.Length - 15);
                    }
                    // day starts at the current time but is written only when Sryymd is set; an
                    // empty Sryymd leaves both date fields empty.
                    DateTime day = DateTime.Now;
                    string dstr = "";
                    if (sd.Sryymd != "")
                    {
                        // An unparsable Sryymd throws here, before ret is assigned, so the caller
                        // gets "".
                        day = DateTime.Parse(sd.Sryymd);
                        dstr = day.ToString("yyyyMMdd");
                    }
                    ret = "ORC|NW|";
                    ret += sOPID.ToString();
                    ret += "||";
                    ret += sd.Bundle.ToString();
                    ret += "|||||";
                    ret = ret + dstr.ToString() + "|||";
                    ret = ret + orderdoc.ToString() + "|||";
                    ret = ret + dstr.ToString() + "||";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds the RXE segment for row index of ArrYakureki: the drug code and name, amount,
        /// unit from mr9pList, the product of amount and count, a date-prefixed slip number and the
        /// units per administration.
        /// </summary>
        private string CreateRXE(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrYakureki.Count)
                {
                    SinryoData sd = (SinryoData)ArrYakureki[index];
                    string AdministrationCode = sd.Srycd.ToString() + "^" + sd.Srymei.ToString() + "^99Y01";
                    string Amount = sd.Suryo.ToString();
                    string txtTani = sd.Tanni.ToString();
                    double dSuryo;
                    // Non-numeric amounts and counts default to 1 so the product below can still
                    // be formed.
                    if (!double.TryParse(sd.Suryo, out dSuryo))
                    {
                        dSuryo = 1;
                    }
                    double dKaisu;
                    if (!double.TryParse(sd.Kaisu, out dKaisu))
                    {
                        dKaisu = 1;
                    }
                    //1回量の生成
                    double dKaisuryo = dSuryo * dKaisu;

                    string Ordno = sd.DenpyoNo.ToString();
                    if (sd.Sryymd != "")
                    {
                        DateTime day = DateTime.Parse(sd.Sryymd);
                        // The slip number is prefixed with the treatment date as yyyyMMdd; with no
                        // date the bare slip number is used.
                        Ordno = day.ToString("yyyyMMdd") + Ordno;
                    }
                    string UnitsPerAdministration = dSuryo.ToString();
                    // The unit text is the key into mr9pList; a missing key returns null and
                    // selects the "999" fallback.
                    string mr9p = (string)mr9pList[txtTani];
                    if (mr9p == null)
                    {
                        mr9p = "999" + "^" + txtTani + "^99zzz";
                        // Unmatched unit: amount "3" and unit text u give "3^00&u&99zzz" and the
                        // unit field "999^u^99zzz".
                        UnitsPerAdministration = UnitsPerAdministration + "^00&" + txtTani + "&99zzz";
                    }
                    else
                    {
                        // Matched unit with table value V gives "3^V&u&99zzz", and mr9p becomes
                        // "V^u^99zzz". The order matters because UnitsPerAdministration needs mr9p
                        // before it is rewritten.
                        UnitsPerAdministration = UnitsPerAdministration + "^" + mr9p + "&" + txtTani + "&99zzz";
                        mr9p = mr9p + "^" + txtTani + "^99zzz";
                    }

                    ret = "RXE||";
                    ret = ret + AdministrationCode.ToString() + "|";
                    ret = ret + Amount.ToString() + "||";
                    ret = ret + mr9p.ToString() + "|||||";
                    ret = ret + dKaisuryo.ToString() + "|";
                    ret = ret + mr9p.ToString() + "||||";
                    ret = ret + Ordno.ToString() + "||||";
                    ret = ret + UnitsPerAdministration.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// Builds the TQ1 timing segment for row index of ArrYouhou; a null entry in range yields a
        /// fixed TQ1 with empty fields.
        /// </summary>
        private string CreateTQ1(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrYouhou.Count)
                {
                    SinryoData sd = (SinryoData)ArrYouhou[index];
                    if (sd == null)
                    {
                        ret = "TQ1|1||||||";
                    }
                    else
                    {
                        string sstart = "";
                        string send = "";
                        if (sd.Sryymd != "")
                        {
                            DateTime day = DateTime.Parse(sd.Sryymd);
                            sstart = day.ToString("yyyyMMdd") + "00";
                            // The end date is the start plus Kaisu minus one days, so a count of 7
                            // starting on day D ends on D+6. A count of "" or "0" makes the end
                            // equal the start.
                            if (sd.Kaisu.ToString() != "" && sd.Kaisu.ToString() != "0")
                            {
                                // int.Parse throws on a non-integer count such as "1.5"; the catch
                                // then returns "".
                                TimeSpan tsSa = new TimeSpan(int.Parse(sd.Kaisu) - 1, 0, 0, 0);
                                day = day + tsSa;
                                send = day.ToString("yyyyMMdd") + "00";
                            }
                            else
                            {
                                send = day.ToString("yyyyMMdd") + "00";
                            }

                        }
                        ret = "TQ1|1||" + sd.Srycd.ToString() + "&" + sd.Srymei.ToString() + "&99zzz";
                        ret = ret + "|||";
                        if (sd.Kaisu.ToString() != "")
                        {
                            // Only Srykbn "21" writes the "count^d" quantity and the start and end
                            // times; every other class leaves those fields empty.
                            if (sd.Srykbn == "21")
                            {
                                ret = ret + sd.Kaisu.ToString() + "^d|" + sstart + "|" + send;
                            }
                            else
                            {
                                ret = ret + "||";
                            }
                        }
                        else
                        {
                            ret = ret + "||";
                        }
                    }
                }
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// Builds the RXA administration segment for row index of ArrYakureki with a per-drug
        /// sequence number, a start and end time, a drug code (HOT code when known), amount, unit
        /// and an optional comment.
        /// </summary>
        private string CreateRXA(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrYakureki.Count)
                {
                    SinryoData sd = (SinryoData)ArrYakureki[index];
                    string sComment = "";
                    // The comment is taken from ArrYouhouComment at the same index, so both lists
                    // must stay aligned row for row.
                    if (ArrYouhouComment.Count > index)
                    {
                        sComment = (string)ArrYouhouComment[index];
                    }
                    if (sComment == null)
                    {
                        sComment = "";
                    }
                    string AdministrationCode = sd.Srycd.ToString() + "^" + sd.Srymei.ToString() + "^99Y01";
                    // A non-empty HOT code replaces the drug code and switches the coding system
                    // to HOT9.
                    string hot = ym.getHOTCode(sd.Srycd.ToString());
                    if (hot != "")
                    {
                        AdministrationCode = hot + "^" + sd.Srymei.ToString() + "^HOT9";
                    }
                    string sstart = "";
                    if (sd.Sryymd != "")
                    {
                        DateTime day = DateTime.Parse(sd.Sryymd);
                        sstart = day.ToString("yyyyMMdd") + "0000";
                    }
                    string send = "";
                    if (sd.Sryymd != "")
                    {
                        DateTime day = DateTime.Parse(sd.Sryymd);
                        int iDays;
                        if (int.TryParse(sd.Kaisu, out iDays))
                        {
                            // Unlike TQ1, the end date here adds the full count, so a count of 7
                            // from day D ends on D+7. A non-integer count makes the end equal the
                            // start.
                            day = day.AddDays(iDays);
                            send = day.ToString("yyyyMMdd") + "0000";
                        }
                        else
                        {
                            send = day.ToString("yyyyMMdd") + "0000";
                        }
                    }
                    string Amount = sd.Suryo.ToString();
                    // The unit is trimmed before the mr9pList lookup, so trailing spaces do not
                    // cause a miss.
                    string txtTani = sd.Tanni.ToString().Trim();
                    double dSuryo;
                    if (!double.TryParse(sd.Suryo, out dSuryo))
                    {
                        dSuryo = 1;
                    }
                    double dKaisu;
                    if (!double.TryParse(sd.Kaisu, out dKaisu))
                    {
                        dKaisu = 1;
                    }
                    string UnitsPerAdministration = string.Empty;
                    UnitsPerAdministration = (string)mr9pList[txtTani];
                    if (UnitsPerAdministration == null)
                    {
                        UnitsPerAdministration = "999" + "^" + txtTani + "^99zzz";
                    }
                    else
                    {
                        UnitsPerAdministration = UnitsPerAdministration + "^" + txtTani + "^99zzz";
                    }
                    // aTouyakuKaisu counts calls per drug code: the first RXA for a code gets "1",
                    // the next "2", and so on. The counter is not reset here and is shared with
                    // CreateChuRXA.
                    string sNum = (string)aTouyakuKaisu[sd.Srycd.ToString()];
                    int iNum;
                    if (sNum == null)
                    {
                        sNum = "1";
                        aTouyakuKaisu.Add(sd.Srycd.ToString(), sNum);
                    }
                    else
                    {
                        iNum = int.Parse(sNum) + 1;
                        sNum = iNum.ToString();
                        aTouyakuKaisu[sd.Srycd.ToString()] = sNum;
                    }

                    ret = "RXA|0|" + sNum + "|";
                    ret = ret + sstart.ToString() + "|" + send.ToString() + "|";
                    ret = ret + AdministrationCode.ToString() + "|";
                    ret = ret + Amount.ToString() + "|";
                    ret = ret + UnitsPerAdministration.ToString() + "||";
                    if (sComment != "")
                    {
                        // A comment is coded as "99999^text^99IC7". The pipe count is the same in
                        // both branches, so the trailing start time always lands in the same
                        // field.
                        ret = ret + "99999^" + sComment.ToString() + "^99IC7|||||||||||||";
                    }
                    else
                    {
                        ret = ret + "|||||||||||||";
                    }
                    ret = ret + sstart.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// Builds the route segment: Srykbn "23" gives the external-use route, every other class
        /// gives oral.
        /// </summary>
        private string CreateRXR(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrYakureki.Count)
                {
                    SinryoData sd = (SinryoData)ArrYakureki[index];
                    string ssRoute = "";
                    if (sd.Srykbn == "23")
                    {
                        ssRoute = "AP^外用^HL70162";
                    }
                    else
                    {
                        ssRoute = "PO^口^HL70162";
                    }
                    ret = "RXR|";
                    ret = ret + ssRoute.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }


        /// <summary>
        /// Builds the injection ORC for row index of ArrChusyareki. It uses the same placer-number
        /// and doctor rules as CreateORC and adds the department from settings, the user's section
        /// and the patient class.
        /// </summary>
        private string CreateChuORC(int index, string sOPID)
        {
            string ret = "";
            UserData ud = dbAccess.GetUserData();
            string orderdoc = "";
            string userSection = "";
            if (ud != null)
            {
                string doctor = ud.DOCTOR_NAME.Replace("　", " ");
                string[] doctors = doctor.Split(' ');
                if (doctors.Length >= 2)
                {
                    orderdoc = ud.ID + "^" + doctors[0].ToString() + "^" + doctors[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    orderdoc = ud.ID + "^" + doctors[0].ToString() + "^^^^^^^^L^^^^^I";
                }
                // SUB2 is used as the section name; it stays empty when there is no user record.
                userSection = ud.SUB2;
            }
            try
            {
                if (index < ArrChusyareki.Count)
                {
                    SinryoData sd = (SinryoData)ArrChusyareki[index];
                    // Placer-number example: prefix "77" and index 12 give "77" + "12" padded to
                    // "000000000007712".
                    sOPID = sOPID + index.ToString().PadLeft(2, '0');
                    sOPID = sOPID.PadLeft(15, '0');
                    if (sOPID.Length > 15)
                    {
                        sOPID = sOPID.Substring(sOPID.Length - 15);
                    }
                    DateTime day = DateTime.Now;
                    string dstr = "";
                    if (sd.Sryymd != "")
                    {
                        day = DateTime.Parse(sd.Sryymd);
                        dstr = day.ToString("yyyyMMdd");
                    }
                    ret = "ORC|NW|";
                    ret += sOPID.ToString();
                    ret += "||";
                    ret += sd.Bundle.ToString();
                    ret += "|||||";
                    ret = ret + dstr.ToString() + "|||";
                    ret = ret + orderdoc.ToString() + "|||";
                    ret = ret + dstr.ToString() + "||";
                    ret = ret + setdoc.appSettings.SinryoKa + "^" + userSection + "^99zzz||||||||||||";
                    // NyugiKbn "1" marks an inpatient order; any other value, including empty,
                    // marks an outpatient order.
                    if (sd.NyugiKbn == "1")
                    {
                        ret += "I^入院患者オーダ^HL70482";
                    }
                    else
                    {
                        ret += "O^外来患者オーダ^HL70482";
                    }

                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Returns a constant RXE for injections: the generic code, an empty-quoted amount and
        /// millilitres as the unit.
        /// </summary>
        private string CreateChuRXE()
        {
            string ret = "";
            try
            {
                ret = "RXE||00^一般^99I02|\"\"||ML^ミリリットル^MR9P|";
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// Builds the injection TQ1 from row index of ArrChusyareki. It uses the same start and end
        /// rule as CreateTQ1 (end = start + count − 1 days) but writes the times regardless of
        /// Srykbn and without a service code.
        /// </summary>
        private string CreateChuTQ1(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrChusyareki.Count)
                {
                    SinryoData sd = (SinryoData)ArrChusyareki[index];
                    if (sd == null)
                    {
                        ret = "TQ1|1|||||||";
                    }
                    else
                    {
                        string sstart = "";
                        string send = "";
                        if (sd.Sryymd != "")
                        {
                            DateTime day = DateTime.Parse(sd.Sryymd);
                            sstart = day.ToString("yyyyMMdd") + "00";
                            if (sd.Kaisu.ToString() != "" && sd.Kaisu.ToString() != "0")
                            {
                                // A non-integer count throws in int.Parse, and the catch returns
                                // "".
                                TimeSpan tsSa = new TimeSpan(int.Parse(sd.Kaisu) - 1, 0, 0, 0);
                                day = day + tsSa;
                                send = day.ToString("yyyyMMdd") + "00";
                            }
                            else
                            {
                                send = day.ToString("yyyyMMdd") + "00";
                            }

                        }
                        ret = "TQ1|1||||||";
                        ret = ret + "|" + sstart + "|" + send;
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Picks the injection route by searching the treatment name for keywords in a fixed order,
        /// where the first hit wins.
        /// </summary>
        private string CreateChuRXR(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrChusyareki.Count)
                {
                    SinryoData sd = (SinryoData)ArrChusyareki[index];
                    string ssRoute = "";
                    // The order decides ties: a name containing both 皮下 and 筋肉 maps to SC, and one
                    // containing 静脈 with anything later maps to IV. No keyword gives OTH.
                    if (sd.Srymei.IndexOf("静脈") >= 0)
                    {
                        ssRoute = "IV^静脈内^HL70162";
                    }
                    else if (sd.Srymei.IndexOf("点滴") >= 0)
                    {
                        ssRoute = "IV^静脈内^HL70162";
                    }
                    else if (sd.Srymei.IndexOf("皮下") >= 0)
                    {
                        ssRoute = "SC^皮下^HL70162";
                    }
                    else if (sd.Srymei.IndexOf("筋肉") >= 0)
                    {
                        ssRoute = "IM^筋肉内^HL70162";
                    }
                    else if (sd.Srymei.IndexOf("硬膜外") >= 0)
                    {
                        ssRoute = "EP^硬膜外^HL70162";
                    }
                    else if (sd.Srymei.IndexOf("局所") >= 0)
                    {
                        ssRoute = "TP^局所^HL70162";
                    }
                    else if (sd.Srymei.IndexOf("動脈") >= 0)
                    {
                        ssRoute = "IA^動脈内^HL70162";
                    }
                    else
                    {
                        ssRoute = "OTH^その他^HL70162";
                    }
                    ret = "RXR|";
                    ret = ret + ssRoute.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Returns the fixed "other" route segment for callers that have no row to inspect.
        /// </summary>
        private string CreateChuRXR_sonota()
        {
            string ret = "";
            try
            {
                string ssRoute = "";
                ssRoute = "OTH^その他^HL70162";
                ret = "RXR|";
                ret = ret + ssRoute.ToString() + "|";
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds an RXC component segment for row index of ArrChusyareki. iCount of 0 gives type
        /// "B" and any positive value gives "A".
        /// </summary>
        private string CreateRXC(int index,int iCount)
        {
            string ret = "";
            try
            {
                if (index < ArrChusyareki.Count)
                {
                    SinryoData sd = (SinryoData)ArrChusyareki[index];
                    // Codes starting with "1" return "" (existing comment). An empty Srycd throws
                    // in Substring and also ends as "" through the catch.
                    if (sd.Srycd.Substring(0, 1) == "1")
                    {//検査・処置等では出さない
                        return "";
                    }
                    string IvInflag = "";
                    if (iCount > 0)
                    {
                        IvInflag = "A";
                    }
                    else
                    {
                        IvInflag = "B";
                    }
                    string Amount = sd.Suryo.ToString();
                    string AdministrationCode = sd.Srycd.ToString() + "^" + sd.Srymei.ToString() + "^99Y01";
                    string hot = ym.getHOTCode(sd.Srycd.ToString());
                    if (hot != "")
                    {
                        AdministrationCode = hot + "^" + sd.Srymei.ToString() + "^HOT9";
                    }
                    string txtTani = sd.Tanni.ToString();
                    double dKaisu;
                    // The count field carries the rate; a non-numeric count is written as 1.
                    if (!double.TryParse(sd.Kaisu, out dKaisu))
                    {
                        dKaisu = 1;
                    }
                    string IvInRate = dKaisu.ToString();
                    string mr9p = (string)mr9pList[txtTani];
                    // An empty table value is treated like a missing one here. A matched unit uses
                    // MR9P as its coding system, where the prescription RXE uses 99zzz.
                    if (mr9p == null || mr9p == "")
                    {
                        mr9p = "999" + "^" + txtTani + "^99zzz";
                    }
                    else
                    {
                        mr9p = mr9p + "^" + txtTani + "^MR9P";
                    }
                    ret = "RXC|";
                    ret = ret + IvInflag.ToString() + "|";
                    ret = ret + AdministrationCode.ToString() + "|";
                    ret = ret + IvInRate.ToString() + "|";
                    ret = ret + mr9p.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Injection counterpart of CreateRXA, reading ArrChusyareki. It shares the aTouyakuKaisu
        /// counter with CreateRXA, so the same drug code keeps counting across prescriptions and
        /// injections.
        /// </summary>
        private string CreateChuRXA(int index)
        {
            string ret = "";
            try
            {
                if (index < ArrChusyareki.Count)
                {
                    SinryoData sd = (SinryoData)ArrChusyareki[index];
                    string sComment = "";
                    // The comment still comes from ArrYouhouComment at the same index, so that
                    // list must be aligned with the injection rows when this is called.
                    if (ArrYouhouComment.Count > index)
                    {
                        sComment = (string)ArrYouhouComment[index];
                    }
                    if (sComment == null)
                    {
                        sComment = "";
                    }
                    string AdministrationCode = sd.Srycd.ToString() + "^" + sd.Srymei.ToString() + "^99Y01";
                    string hot = ym.getHOTCode(sd.Srycd.ToString());
                    if (hot != "")
                    {
                        AdministrationCode = hot + "^" + sd.Srymei.ToString() + "^HOT9";
                    }
                    string sstart = "";
                    if (sd.Sryymd != "")
                    {
                        DateTime day = DateTime.Parse(sd.Sryymd);
                        sstart = day.ToString("yyyyMMdd") + "0000";
                    }
                    string send = "";
                    if (sd.Sryymd != "")
                    {
                        DateTime day = DateTime.Parse(sd.Sryymd);
                        int iDays;
                        if (int.TryParse(sd.Kaisu, out iDays))
                        {
                            day = day.AddDays(iDays);
                            send = day.ToString("yyyyMMdd") + "0000";
                        }
                        else
                        {
                            send = day.ToString("yyyyMMdd") + "0000";
                        }
                    }
                    string Amount = sd.Suryo.ToString();
                    // The unit is not trimmed before lookup here, so a unit with trailing spaces
                    // misses the table and takes the "999" form.
                    string txtTani = sd.Tanni.ToString();
                    double dSuryo;
                    if (!double.TryParse(sd.Suryo, out dSuryo))
                    {
                        dSuryo = 1;
                    }
                    double dKaisu;
                    if (!double.TryParse(sd.Kaisu, out dKaisu))
                    {
                        dKaisu = 1;
                    }
                    string UnitsPerAdministration = string.Empty;
                    UnitsPerAdministration = (string)mr9pList[txtTani];
                    if (UnitsPerAdministration == null)
                    {
                        UnitsPerAdministration = "999" + "^" + txtTani + "^99zzz";
                    }
                    else
                    {
                        // A matched unit is tagged MR9P, whereas CreateRXA tags it 99zzz.
                        UnitsPerAdministration = UnitsPerAdministration + "^" + txtTani + "^MR9P";
                    }
                    string sNum = (string)aTouyakuKaisu[sd.Srycd.ToString()];
                    int iNum;
                    if (sNum == null)
                    {
                        sNum = "1";
                        aTouyakuKaisu.Add(sd.Srycd.ToString(), sNum);
                    }
                    else
                    {
                        iNum = int.Parse(sNum) + 1;
                        sNum = iNum.ToString();
                        aTouyakuKaisu[sd.Srycd.ToString()] = sNum;
                    }

                    ret = "RXA|0|" + sNum + "|";
                    ret = ret + sstart.ToString() + "|" + send.ToString() + "|";
                    ret = ret + AdministrationCode.ToString() + "|";
                    ret = ret + Amount.ToString() + "|";
                    ret = ret + UnitsPerAdministration.ToString() + "||";
                    if (sComment != "")
                    {
                        ret = ret + "99999^" + sComment.ToString() + "^99IC7|||||||||||||";
                    }
                    else
                    {
                        ret = ret + "|||||||||||||";
                    }
                    ret = ret + sstart.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds the SPM specimen segment: the sequence number, a specimen id of request id plus
        /// "_" plus sequence, the material code with its name from KentaiList, and the collection
        /// date.
        /// </summary>
        private string CreateSPM(KensaDetailData kdData, int iIndex, string sSaisyuDay)
        {
            string ret = "";
            try
            {
                string ztcd = "";
                if (kdData.ZairyoCode != "")
                {
                    // The material code is normalised to its last three digits for the lookup: "5"
                    // becomes "005" and "1234" becomes "234". The segment still writes the raw
                    // code.
                    string scd = "000" + kdData.ZairyoCode;
                    scd = scd.Substring(scd.Length - 3, 3);
                    ztcd = (string)KentaiList[scd];
                    if (ztcd == null)
                    {
                        ztcd = "";
                    }
                }
                string sawb = kdData.EditIraiid.ToString() + "_" + iIndex.ToString();
                string saToSPM = kdData.ZairyoCode + "^" + ztcd + "^JC10";
                ret = "SPM|";
                ret = ret + iIndex.ToString() + "|";
                ret = ret + sawb + "||";
                ret = ret + saToSPM + "|";
                // The collection date is used when given; otherwise the receipt date Ukebi is
                // used. Either must parse, or the catch returns the segment built up to the
                // material field.
                if (sSaisyuDay != "")
                {
                    DateTime day = DateTime.Parse(sSaisyuDay);
                    string sday = day.ToString("yyyyMMdd");
                    ret = ret + "||||||||||||";
                    ret = ret + sday + "|";
                }
                else
                {
                    DateTime day = DateTime.Parse(kdData.Ukebi);
                    string sday = day.ToString("yyyyMMdd");
                    ret = ret + "||||||||||||";
                    ret = ret + sday + "|";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds the OBR request segment with the request id as both placer and filler number, the
        /// receipt date, and the collection date written twice (or the receipt date when no
        /// collection date is given).
        /// </summary>
        private string CreateOBR(KensaDetailData kdData, int iIndex, string sSaisyuDay, string sUkebi)
        {
            string ret = "";
            try
            {
                // Prefixing 15 zeros and keeping the last 15 characters pads "42" to
                // "000000000000042" and cuts longer ids to their last 15 characters.
                string sawb = "000000000000000" + kdData.EditIraiid.ToString();
                sawb = sawb.Substring(sawb.Length - 15);
                ret = "OBR|1|";
                ret = ret + sawb.ToString() + "|";
                ret = ret + sawb.ToString() + "|";
                ret = ret + "E999^検体検査^99O03||";
                // An unparsable receipt date throws here, and the catch returns the segment built
                // so far.
                DateTime da = DateTime.Parse(sUkebi);
                string dau = da.ToString("yyyyMMdd");
                ret = ret + dau.ToString() + "|";
                if (sSaisyuDay != "")
                {
                    DateTime day = DateTime.Parse(sSaisyuDay);
                    string sday = day.ToString("yyyyMMdd");
                    ret = ret + sday.ToString() + "|";
                    ret = ret + sday.ToString() + "|";
                }
                else
                {
                    ret = ret + dau.ToString() + "|";
                    ret = ret + dau.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds the status-change ORC for a test request, with the request id in both number
        /// fields, the receipt date and the ordering doctor.
        /// </summary>
        private string CreateKensaORC(KensaDetailData kdData)
        {
            string ret = "";
            UserData ud = dbAccess.GetUserData();
            string orderdoc = "";
            if (ud != null)
            {
                string doctor = ud.DOCTOR_NAME.Replace("　", " ");
                string[] doctors = doctor.Split(' ');
                if (doctors.Length >= 2)
                {
                    orderdoc = ud.ID + "^" + doctors[0].ToString() + "^" + doctors[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    orderdoc = ud.ID + "^" + doctors[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }
            try
            {
                // PadLeft pads but never shortens, so an id longer than 15 characters is written
                // whole, unlike the cut used in CreateOBR.
                string sOPID = kdData.EditIraiid.ToString().PadLeft(15, '0');
                // A parse failure here happens before ret is set, so the caller gets "".
                DateTime day = DateTime.Parse(kdData.Ukebi.ToString());
                string dstr = day.ToString("yyyyMMdd");
                ret = "ORC|SC|";
                ret = ret + sOPID.ToString() + "|" + sOPID.ToString();
                ret += "|1|CM||||";
                ret = ret + dstr.ToString() + "|||";
                ret = ret + orderdoc.ToString() + "|||";
                ret = ret + dstr.ToString() + "|";
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds one OBX result segment: value type, mapped test code and name, the result, unit,
        /// reference range, flag, final status and an optional collection date.
        /// </summary>
        private string CreateOBX(KensaDetailData kdData, int iIndex, string sSaisyuDay)
        {
            string ret = "";
            try
            {
                string sawb = "000000000000000" + kdData.EditIraiid;
                sawb = sawb.Substring(sawb.Length - 15);
                string sVOreal = "ST";
                double doudKekkachi;
                // The result is typed NM when it parses as a number under NumberStyles.Any with
                // the current culture ("5.2" or "1,000"), and ST otherwise, including null.
                if (kdData.Kekkachi != null && double.TryParse(kdData.Kekkachi, System.Globalization.NumberStyles.Any, null, out doudKekkachi))
                {
                    sVOreal = "NM";
                }
                // Test codes missing from KensaList are written as they are.
                string kensacd = (string)KensaList[kdData.EditKensaCode];
                if (kensacd == null)
                {
                    kensacd = kdData.EditKensaCode;
                }
                kensacd = kensacd + "^" + GetWideStr(kdData.KensaName.Trim()) + "^JC10";
                ret = "OBX|";
                ret = ret + iIndex.ToString() + "|";
                ret = ret + sVOreal.ToString() + "|";
                ret = ret + kensacd.ToString() + "||";
                ret = ret + "" + GetWideStr(kdData.Kekkachi ?? "") + "|";
                ret = ret + "" + GetWideStr(kdData.Tani.ToString()) + "^" + GetWideStr(kdData.Tani.ToString()) + "^99XYZ|";
                // With both limits empty, the two display texts are joined by a space and trimmed;
                // otherwise the range is written as "low - high", even if one side is empty.
                if (kdData.KijunchiLow.ToString() == "" && kdData.KijunchiHigh.ToString() == "")
                {
                    ret = ret + (GetWideStr(kdData.KijunchiDisp1.ToString()) + " " + GetWideStr(kdData.KijunchiDisp2.ToString())).Trim() + "|";
                }
                else
                {
                    ret = ret + "" + GetWideStr(kdData.KijunchiLow.ToString()) + " - " + GetWideStr(kdData.KijunchiHigh.ToString()) + "|";
                }
                ret = ret + kdData.LH.ToString() + "|||";
                ret += "F|";
                // The observation date is appended only when a collection date is given; otherwise
                // the segment ends after the status field.
                if (sSaisyuDay != "")
                {
                    DateTime day = DateTime.Parse(sSaisyuDay);
                    string sday = day.ToString("yyyyMMdd");
                    ret = ret + "||";
                    ret = ret + sday.ToString() + "|";
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Builds up to four numbered OBX lines for height, weight, ABO and Rh type of the current
        /// patient, joined by AddKaigyo.
        /// </summary>
        private string CreateVitalOBX()
        {
            string retstr = "";
            try
            {
                string sPaID = CurPatientData.PatientID.ToString();
                VitalData vDt = dbAccess.GetVital(sPaID);
                // Numbers count only the segments actually written, so with no height the weight
                // segment is number 1.
                int iOBXs = 1;
                if (vDt != null)
                {
                    //身長

                    if (vDt.Height != "")
                    {
                        // AddKaigyo is applied only between segments, never before the first one.
                        if (retstr != "")
                        {
                            retstr = AddKaigyo(retstr);
                        }
                        retstr = retstr + "OBX|" + iOBXs.ToString() + "|NM|9N001000000000001^身長^JC10||" + vDt.Height + "|cm^cm^ISO+|||||F";
                        iOBXs++;
                    }

                    //体重
                    if (vDt.Weight != "")
                    {
                        if (retstr != "")
                        {
                            retstr = AddKaigyo(retstr);
                        }
                        retstr = retstr + "OBX|" + iOBXs.ToString() + "|NM|9N006000000000001^体重^JC10||" + vDt.Weight + "|kg^kg^ISO+|||||F";
                        iOBXs++;
                    }

                }
                //ABO
                if (CurPatientData.ABO != "")
                {
                    if (retstr != "")
                    {
                        retstr = AddKaigyo(retstr);
                    }
                    retstr = retstr + "OBX|" + iOBXs.ToString() + "|CWE|5H010000009199911^血液型-ABO 式^JC10||" + CurPatientData.ABO + "^" + CurPatientData.ABO + "^JSHR002||||||F";
                    iOBXs++;
                }

                //RH
                if (CurPatientData.RH != "")
                {
                    if (retstr != "")
                    {
                        retstr = AddKaigyo(retstr);
                    }
                    retstr = retstr + "OBX|" + iOBXs.ToString() + "|CWE|5H020000001999911^血液型-Rh 式^JC10||" + CurPatientData.RH + "^" + CurPatientData.RH + "^JSHR002||||||F";
                    iOBXs++;
                }

            }
            catch
            {

            }
            return retstr;
        }


        //メニューバーのイベント
        /// <summary>
        /// 「出力先フォルダ設定」メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 出力先フォルダ設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs button12_Click first, then shows the settings dialog modally and reloads the
            // settings only when the dialog returns OK.
            try
            {
                button12_Click(new object(), new EventArgs());
                WriteLog(4, "出力先フォルダ設定メニュー呼出", "");
                FormSetting fs = new FormSetting();
                fs.ShowDialog();
                if (fs.DialogResult == DialogResult.OK)
                {
                    setdoc.ReLoad();
                }
                fs.Dispose();
            }
            catch (Exception ex)
            {
                WriteLog(1, "出力先フォルダ設定メニュー呼出 エラー", ex.Message);
            }
        }

        /// <summary>
        /// Backs up yakuzai.dat to yakuzai.tmp before opening the drug-master dialog. On OK it
        /// rebuilds the drug list; on any other result it restores the backup. The temporary copy
        /// is removed afterwards in every case.
        /// </summary>
        private void 薬剤マスタYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                button12_Click(new object(), new EventArgs());
                //yakuzai.datを上書きする可能性があるので、念のためバックアップをとっておく。
                try
                {
                    // A leftover yakuzai.tmp is deleted first, because File.Copy without overwrite
                    // throws when the target already exists.
                    if (File.Exists(Application.StartupPath + "\\yakuzai.tmp"))
                    {
                        File.Delete(Application.StartupPath + "\\yakuzai.tmp");
                    }
                    if (File.Exists(Application.StartupPath + "\\yakuzai.dat"))
                    {
                        File.Copy(Application.StartupPath + "\\yakuzai.dat", Application.StartupPath + "\\yakuzai.tmp");
                    }
                }
                catch
                {
                }
                FormYakuzai fy = new FormYakuzai();
                DialogResult res = fy.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // Only an OK result rebuilds the in-memory drug list from the edited file.
                    ym.CreateYakuzaiList();
                }
                else
                {//キャンセルが押された場合、yakuzai.datをtmpより復帰する。
                    try
                    {
                        if (File.Exists(Application.StartupPath + "\\yakuzai.dat"))
                        {
                            // yakuzai.dat is deleted before the copy back for the same overwrite
                            // reason. When no backup was made, a file created by the dialog is
                            // removed and nothing is restored.
                            File.Delete(Application.StartupPath + "\\yakuzai.dat");
                        }
                        if (File.Exists(Application.StartupPath + "\\yakuzai.tmp"))
                        {
                            File.Copy(Application.StartupPath + "\\yakuzai.tmp", Application.StartupPath + "\\yakuzai.dat");
                        }
                    }
                    catch
                    {
                    }

                }
                // Each file step has its own try block, so a failed copy or delete does not stop
                // the dialog or the list rebuild.
                try
                {//yakuzai.tmpを削除
                    if (File.Exists(Application.StartupPath + "\\yakuzai.tmp"))
                    {
                        File.Delete(Application.StartupPath + "\\yakuzai.tmp");
                    }
                }
                catch
                {
                }
                fy.Dispose();
            }
            catch (Exception ex)
            {
                WriteLog(1, "薬剤マスタYToolStripMenuItem_Click エラー", ex.Message);
            }
        }


    }
}
