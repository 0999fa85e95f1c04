/*
 * Builds the text of HL7-style segments for the patient currently open in the form: IAM and AL1
 * allergy and contraindication lines, six variants of the PV1 visit line, a fixed DB1 line, IN1
 * insurance lines, and a PRB line for one diagnosis entry. Each builder reads form state
 * (CurPatientData, CurByomeiData, CurrentPatientID, setdoc) and the dbAccess object, then returns
 * a string; none of them assigns a form field. Builders that emit several records separate them by
 * passing the text built so far through AddKaigyo before each record after the first. IAM and AL1
 * rethrow any error. The PV1, DB1, IN1 and PRB builders catch errors raised inside their try
 * blocks and return whatever text they had built to that point.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace DORLENIA
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        //アレルギー禁忌情報
        string CreateIAM()
        {
            // Accumulates every IAM segment for the patient; when no source holds data it stays ""
            // and that empty string is what the caller receives.
            string strIAM = "";
            // Running set ID, raised before each segment is written, so the first segment gets 1
            // and numbering continues from the fixed fields into the drug list. For example,
            // filled Allergy1 and Taboo1 plus two drug rows give IDs 1, 2, 3 and 4.
            int seq = 0;
            try
            {
                //患者IDを取得する。
                string PatientID = CurPatientData.PatientID.ToString();
                //DBから、アレルギー・禁忌情報を取得する。
                AllergyData tmpAllergyData = dbAccess.GetAllergy(PatientID);
                // Both lookups run before any text is built. Either result may be null, and each
                // null source is skipped on its own without affecting the other.
                KinkiYakuzaiAllergyData[] tmpKinkiYakuzaiAllergyData = dbAccess.GetKinkiYakuzaiAllergy(PatientID);

                //アレルギー情報としてはGETした番号を、IAM項目作成の
                //SETIDに設定して、SET1_4[・・]に該当する情報を
                //IAMのセグメントを作成する。
                //IAM|SETID|SET1_1.SET1_2.SET1_3.SET1_4‐SET1_5^SET1_6
                if (tmpAllergyData != null)
                {
                    //抗生物質アレルギー
                    if (tmpAllergyData.Allergy1 != "")
                    {
                        // A field yields a segment whenever it is not equal to "". A null field
                        // also passes this test and is concatenated as empty text.
                        seq = seq + 1;
                        // The separator goes only between segments: the first segment is appended
                        // to an empty string, and each later one first passes the existing text
                        // through AddKaigyo.
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        // The allergy setting chooses the allergen-type code. A value of 1 sends
                        // DA and any other value sends MA. This switch applies to the Allergy,
                        // Comment and Free fields but not to the Taboo fields.
                        if (setdoc.appSettings.allergy == 1)
                        {
                            // Trace with allergy=1, seq=1 and Allergy1="X": the result is
                            // "IAM|1|DA^薬剤アレルギー^HL70127|^X^99R07|||A^追加^HL70323". Because the
                            // field starts with ^, the stored text sits in its second component
                            // and the first component is empty.
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Allergy1 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Allergy1 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //抗生物質アレルギー
                    if (tmpAllergyData.Allergy2 != "")
                    {
                        // Same pattern as Allergy1. Its set ID is 1 if Allergy1 was empty and 2
                        // otherwise.
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Allergy2 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Allergy2 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //抗生物質禁忌
                    if (tmpAllergyData.Taboo1 != "")
                    {
                        // Taboo entries ignore the allergy setting and are coded MC every time.
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        strIAM = strIAM + "IAM|" + seq + "|MC^種々の禁忌^HL70127|^" + tmpAllergyData.Taboo1 + "^99R07|||A^追加^HL70323";
                    }
                    //抗生物質禁忌
                    if (tmpAllergyData.Taboo2 != "")
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        strIAM = strIAM + "IAM|" + seq + "|MC^種々の禁忌^HL70127|^" + tmpAllergyData.Taboo2 + "^99R07|||A^追加^HL70323";
                    }
                    //合併症状
                    if (tmpAllergyData.Comment1 != "")
                    {
                        // The two Comment fields use the same DA/MA switch as the Allergy fields.
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Comment1 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Comment1 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //合併症状
                    if (tmpAllergyData.Comment2 != "")
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Comment2 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Comment2 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free1 != "")
                    {
                        // Free1 through Free5 follow the same rule, each adding one segment only
                        // when its text is not "".
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Free1 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Free1 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free2 != "")
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Free2 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Free2 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free3 != "")
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Free3 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Free3 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free4 != "")
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Free4 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Free4 + "^99R07|||A^追加^HL70323";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free5 != "")
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpAllergyData.Free5 + "^99R07|||A^追加^HL70323";
                        }
                        else
                        {
                            strIAM = strIAM + "IAM|" + seq + "|MA^種々のアレルギー^HL70127|^" + tmpAllergyData.Free5 + "^99R07|||A^追加^HL70323";
                        }
                    }
                }

                //禁忌薬剤
                if (tmpKinkiYakuzaiAllergyData != null)
                {
                    // Every row of the drug list adds one segment coded DA whatever the setting,
                    // built from the row's SryName. An empty array adds nothing.
                    for (int loopno = 0; loopno < tmpKinkiYakuzaiAllergyData.Length; loopno++)
                    {
                        seq = seq + 1;
                        if (strIAM != "")
                        {
                            strIAM = AddKaigyo(strIAM);
                        }
                        // Trace: after three fixed-field segments, a first drug row with SryName
                        // "Y" becomes "IAM|4|DA^薬剤アレルギー^HL70127|^Y^99R07|||A^追加^HL70323".
                        strIAM = strIAM + "IAM|" + seq + "|DA^薬剤アレルギー^HL70127|^" + tmpKinkiYakuzaiAllergyData[loopno].SryName + "^99R07|||A^追加^HL70323";
                    }
                }
            }
            catch
            {
                // A bare throw rethrows the exception with its original stack trace intact.
                throw;
            }
            // A failure is passed on to the caller, so a partial list is never returned.
            return strIAM;
        }

        //AL1アレルギー禁忌情報
        string CreateAL1()
        {
            // Same sources, order and skipping rules as CreateIAM, but emits AL1 segments in a
            // shorter form that ends after the allergen field.
            string strAL1 = "";
            // In AL1 the set ID is written twice: once as the segment's set ID and again as the
            // first component of the allergen field.
            int seq = 0;
            try
            {
                //患者IDを取得する。
                string PatientID = CurPatientData.PatientID.ToString();
                //DBから、アレルギー・禁忌情報を取得する。
                AllergyData tmpAllergyData = dbAccess.GetAllergy(PatientID);
                KinkiYakuzaiAllergyData[] tmpKinkiYakuzaiAllergyData = dbAccess.GetKinkiYakuzaiAllergy(PatientID);

                //アレルギー情報としてはGETした番号を、IAM項目作成の
                //SETIDに設定して、SET1_4[・・]に該当する情報を
                //IAMのセグメントを作成する。
                //IAM|SETID|SET1_1.SET1_2.SET1_3.SET1_4‐SET1_5^SET1_6
                //						AL1|3|DA^薬剤アレルギー^HL70127||1^'99OH99'^99XYZ|||20070916
                //						AL1|4|DA^薬剤アレルギー^HL70127||2^'IkYQft'^99XYZ|||20070916
                //						AL1|5|MC^種々の禁忌^HL70127||3^'IkYSt4'^99XYZ|||20070916
                //						AL1|7|DA^薬剤アレルギー^HL70127||4^'IkYS7s'^99XYZ|||20070916
                if (tmpAllergyData != null)
                {
                    //抗生物質アレルギー
                    if (tmpAllergyData.Allergy1 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            // Trace with allergy=1, seq=3 and Allergy1="X": the result is
                            // "AL1|3|DA^薬剤アレルギー^HL70127|3^X^99XYZ".
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Allergy1 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Allergy1 + "^99XYZ";
                        }
                    }
                    //抗生物質アレルギー
                    if (tmpAllergyData.Allergy2 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Allergy2 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Allergy2 + "^99XYZ";
                        }
                    }
                    //抗生物質禁忌
                    if (tmpAllergyData.Taboo1 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        // As in IAM, Taboo entries are coded MC regardless of the allergy setting.
                        strAL1 = strAL1 + "AL1|" + seq + "|MC^種々の禁忌^HL70127|" + seq + "^" + tmpAllergyData.Taboo1 + "^99XYZ";
                    }
                    //抗生物質禁忌
                    if (tmpAllergyData.Taboo2 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        strAL1 = strAL1 + "AL1|" + seq + "|MC^種々の禁忌^HL70127|" + seq + "^" + tmpAllergyData.Taboo2 + "^99XYZ";
                    }
                    //合併症状
                    if (tmpAllergyData.Comment1 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Comment1 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Comment1 + "^99XYZ";
                        }
                    }
                    //合併症状
                    if (tmpAllergyData.Comment2 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Comment2 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Comment2 + "^99XYZ";
                        }

                    }
                    //自由記載
                    if (tmpAllergyData.Free1 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free1 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free1 + "^99XYZ";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free2 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free2 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free2 + "^99XYZ";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free3 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free3 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free3 + "^99XYZ";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free4 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free4 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free4 + "^99XYZ";
                        }
                    }
                    //自由記載
                    if (tmpAllergyData.Free5 != "")
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }
                        if (setdoc.appSettings.allergy == 1)
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free5 + "^99XYZ";
                        }
                        else
                        {
                            strAL1 = strAL1 + "AL1|" + seq + "|MA^種々のアレルギー^HL70127|" + seq + "^" + tmpAllergyData.Free5 + "^99XYZ";
                        }
                    }
                }

                //禁忌薬剤
                if (tmpKinkiYakuzaiAllergyData != null)
                {
                    for (int loopno = 0; loopno < tmpKinkiYakuzaiAllergyData.Length; loopno++)
                    {
                        seq = seq + 1;
                        if (strAL1 != "")
                        {
                            strAL1 = AddKaigyo(strAL1);
                        }

                        // Drug rows are coded DA, and each row repeats the running seq in both
                        // places, continuing the numbering from the fixed fields.
                        strAL1 = strAL1 + "AL1|" + seq + "|DA^薬剤アレルギー^HL70127|" + seq + "^" + tmpKinkiYakuzaiAllergyData[loopno].SryName + "^99XYZ";
                    }
                }
            }
            catch
            {
                // Rethrows the exception unchanged, so the caller sees the failure instead of
                // receiving a string.
                throw;
            }
            // A failure is passed on to the caller, so a partial list is never returned.
            return strAL1;
        }
 
 
 
        //外来レセ電用患者来院情報
        string CreatePV1()
        {
            // Stays "" if the try block below throws, because the catch returns the value as it
            // stands.
            string strPV1 = "";

            //ユーザ情報を取得する。
            UserData uData = dbAccess.GetUserData();
            // Doctor field text; when GetUserData returns null it stays "", which leaves that
            // field empty in the segment. GetUserData is called outside the try block, so a
            // failure there reaches the caller.
            string strID = "";
            if (uData != null)
            {

                //ドクターＩＤをツーブルから取得するように変更する。

                string strName = uData.DOCTOR_NAME.Replace("　"," ");
                string[] strUserName = strName.Split(' ');

                if (strUserName.Length >= 2)
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^" + strUserName[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }

            try
            {
                // Only the exact text 入院 selects I; any other value selects O. If CurPatientData
                // is null, the exception is caught here and the method returns "".
                if (CurPatientData.IO == "入院")
                {
                    // strID becomes the seventh field, after the four empty fields that follow the
                    // patient-class field. The segment ends with four more separators.
                    strPV1 = "PV1|0001|I|||||" + strID + "||||";
                }
                else
                {
                    strPV1 = "PV1|0001|O|||||" + strID + "||||";
                }
            }
            catch
            {

            }
            return strPV1;
        }

        //入院レセ電用患者来院情報
        string CreateNyuinPV1()
        {
            string strPV1 = "";

            //ユーザ情報を取得する。
            UserData uData = dbAccess.GetUserData();
            string strID = "";
            if (uData != null)
            {

                //ドクターＩＤをツーブルから取得するように変更する。

                string strName = uData.DOCTOR_NAME.Replace("　", " ");
                string[] strUserName = strName.Split(' ');

                if (strUserName.Length >= 2)
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^" + strUserName[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }

            try
            {
                if (CurPatientData.IO == "入院")
                {
                    // The inpatient form pads with empty fields and then appends InDate through
                    // ToString() with no format argument, followed by a closing pipe. The
                    // outpatient branch produces the same text as CreatePV1.
                    strPV1 = "PV1|0001|I|||||" + strID + "|||||||||||||||||||||||||||||||||||||" + CurPatientData.InDate.ToString() + "|";
                }
                else
                {
                    strPV1 = "PV1|0001|O|||||" + strID + "||||";
                }
            }
            catch
            {

            }
            return strPV1;
        }

        //退院レセ電用患者来院情報
        string CreateTaiinPV1()
        {
            string strPV1 = "";

            //ユーザ情報を取得する。
            UserData uData = dbAccess.GetUserData();
            string strID = "";
            if (uData != null)
            {

                //ドクターＩＤをツーブルから取得するように変更する。

                string strName = uData.DOCTOR_NAME.Replace("　", " ");
                string[] strUserName = strName.Split(' ');

                if (strUserName.Length >= 2)
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^" + strUserName[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }

            try
            {
                if (CurPatientData.IO == "入院")
                {
                    // This string has one more separator than the admission variant, so OutDate
                    // lands one field after the position InDate takes in CreateNyuinPV1.
                    strPV1 = "PV1|0001|I|||||" + strID + "||||||||||||||||||||||||||||||||||||||" + CurPatientData.OutDate.ToString() + "|";
                }
                else
                {
                    strPV1 = "PV1|0001|O|||||" + strID + "||||";
                }
            }
            catch
            {

            }
            return strPV1;
        }



        //MiCan用患者来院情報
        string QuarivoCreatePV1()
        {
            // Doctor-name handling matches CreatePV1; only the set ID in the output differs.
            string strPV1 = "";

            //ユーザ情報を取得する。
            UserData uData = dbAccess.GetUserData();
            string strID = "";
            if (uData != null)
            {

                //ドクターＩＤをツーブルから取得するように変更する。

                string strName = uData.DOCTOR_NAME.Replace("　", " ");
                string[] strUserName = strName.Split(' ');

                if (strUserName.Length >= 2)
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^" + strUserName[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }

            try
            {
                if (CurPatientData.IO == "入院")
                {
                    // The QuariVo variants leave the set ID empty, unlike the receipt variants,
                    // which send 0001.
                    strPV1 = "PV1||I|||||" + strID + "||||";
                }
                else
                {
                    // The outpatient text is the same as in CreatePV1 except that the set ID field
                    // is empty.
                    strPV1 = "PV1||O|||||" + strID + "||||";
                }
            }
            catch
            {

            }
            return strPV1;
        }

        //MiCan入院用患者来院情報
        string QuarivoCreateNyuinPV1()
        {
            string strPV1 = "";

            //ユーザ情報を取得する。
            UserData uData = dbAccess.GetUserData();
            string strID = "";
            if (uData != null)
            {

                //ドクターＩＤをツーブルから取得するように変更する。

                string strName = uData.DOCTOR_NAME.Replace("　", " ");
                string[] strUserName = strName.Split(' ');

                if (strUserName.Length >= 2)
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^" + strUserName[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }

            try
            {
                if (CurPatientData.IO == "入院")
                {
                    // Same padding and InDate placement as CreateNyuinPV1, but with an empty set
                    // ID, so every later field keeps the same position.
                    strPV1 = "PV1||I|||||" + strID + "|||||||||||||||||||||||||||||||||||||" + CurPatientData.InDate.ToString() + "|";
                }
                else
                {
                    strPV1 = "PV1||O|||||" + strID + "||||";
                }
            }
            catch
            {

            }
            return strPV1;
        }

        //MiCan退院用患者来院情報
        string QuarivoCreateTaiinPV1()
        {
            string strPV1 = "";

            //ユーザ情報を取得する。
            UserData uData = dbAccess.GetUserData();
            string strID = "";
            if (uData != null)
            {

                //ドクターＩＤをツーブルから取得するように変更する。

                string strName = uData.DOCTOR_NAME.Replace("　", " ");
                string[] strUserName = strName.Split(' ');

                if (strUserName.Length >= 2)
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^" + strUserName[1].ToString() + "^^^^^^^L^^^^^I";
                }
                else
                {
                    strID = uData.ID + "^" + strUserName[0].ToString() + "^^^^^^^^L^^^^^I";
                }
            }

            try
            {
                if (CurPatientData.IO == "入院")
                {
                    // Same OutDate placement as CreateTaiinPV1, one field later than InDate, with
                    // the set ID left empty.
                    strPV1 = "PV1||I|||||" + strID + "||||||||||||||||||||||||||||||||||||||" + CurPatientData.OutDate.ToString() + "|";
                }
                else
                {
                    strPV1 = "PV1||O|||||" + strID + "||||";
                }
            }
            catch
            {

            }
            return strPV1;
        }

        //退院用患者負担金情報
        string CreateDB1()
        {
            string strDB1 = "";
            try
            {
                // Returns a constant segment; no patient or database data goes into it.
                strDB1 = "DB1|1|PT|||";
            }
            catch
            {
            }
            return strDB1;
        }

        //ユーザ情報に基づいた保険情報(IN1)の作成を行う。
        string CreateIN1()
        {
            // Collects one IN1 segment per policy. It stays "" when GetInsurance returns null or
            // an empty array.
            string strIN1 = "";
            //保険情報を取得する。
            InsuranceData[] insArray = dbAccess.GetInsurance(CurrentPatientID);
            // GetInsurance runs before the try block, so its failures reach the caller. A failure
            // inside the loop is caught, and the segments built so far are returned.
            try
            {
                if (insArray != null)
                {
                    // Policies are emitted in array order. With two policies, the text is
                    // "IN1|1|…", then AddKaigyo, then "IN1|2|…".
                    for (int ix = 0; ix < insArray.Length; ix++)
                    {
                        InsuranceData insData = insArray[ix];

                        //１件以上のデータがあったら、改行を挿入する。
                        if (ix > 0)
                        {
                            strIN1 = AddKaigyo(strIN1);
                        }

                        //IN1
                        strIN1 = strIN1 + "IN1|" + (ix + 1).ToString() + "|";
                        // The second field carries SYUBETSU and NAME as its first two components,
                        // followed by empty fields up to the start date. Values are concatenated
                        // as they are, and null properties contribute empty text.
                        strIN1 = strIN1 + insData.SYUBETSU + "^" + insData.NAME + "^JHSD0001||||||||||";
                        strIN1 = strIN1 + insData.START_DATE + "|"; //保険取得日
                        // END_DATE is written in the field right after START_DATE and again four
                        // fields later, and the segment ends with a pipe.
                        strIN1 = strIN1 + insData.END_DATE + "||||";
                        strIN1 = strIN1 + insData.END_DATE + "|";
                    }
                }
            }
            catch
            { }

            return strIN1;
        }
 
        //病名情報の作成を行う。
        //PRB
        string CreatePRB(int index)
        {
            // Builds one PRB segment for CurByomeiData[index]. If an exception occurs before the
            // text is started, the method returns "".
            string strPRB = "";

            // Any exception is caught, including an index out of range, a null entry or an
            // unparsable date. Whatever strPRB held at that moment is returned.
            try
            {
                string strSinkiymd = "";
                System.DateTime dtTmp = System.DateTime.Now;
                // The action-date field takes the current local date in yyyyMMdd form, not a
                // stored value.
                strSinkiymd = dtTmp.ToString("yyyyMMdd");
                string strStartymd = "";
                if (CurByomeiData[index].Sryymd!= "")
                {
                    // Parse uses the current culture and throws on unreadable text, which ends the
                    // build through the catch. An empty Sryymd leaves the start date "".
                    dtTmp = System.DateTime.Parse(CurByomeiData[index].Sryymd);
                    strStartymd = dtTmp.ToString("yyyyMMdd");
                }
                string strEndymd = "";
                if (CurByomeiData[index].Tenkiymd != "")
                {
                    dtTmp = System.DateTime.Parse(CurByomeiData[index].Tenkiymd);
                    // The end date is taken from Tenkiymd and is left "" when that field is empty.
                    strEndymd = dtTmp.ToString("yyyyMMdd");
                }

                //病名番号を作成する。
                string strByomeiNo = CurPatientData.PatientID.ToString() + "_" + CurByomeiData[index].Rennum.ToString();

                string strByomeiCode = "";
                string strByomeiIC10 = "";

                // The lookup key is the trimmed disease name passed through GetWideStr; the raw
                // name is still used later in the text.
                String wkStr = GetWideStr(CurByomeiData[index].Byomei.ToString().Trim());

                // The first lookup uses the key as it is. A null result counts as not found.
                strByomeiCode = (string)ByomeiList[wkStr];
                if (strByomeiCode == null)
                {
                    // On a miss, full-width parentheses are removed and the lookup is retried. For
                    // example, "X（Y）" is retried as "XY"; a second miss leaves the code "".
                    wkStr = wkStr.Replace("（", "");
                    wkStr = wkStr.Replace("）", "");
                    strByomeiCode = (string)ByomeiList[wkStr];

                    if (strByomeiCode == null)
                    {
                        strByomeiCode = "";
                    }
                }

                // This uses wkStr as it stands at this point, so the ICD-10 key has its
                // parentheses stripped only when the first code lookup missed.
                strByomeiIC10 = (string)ByomeiICD10List[wkStr];
                if (strByomeiIC10 == null)
                {
                    strByomeiIC10 = "";
                }


				
					//PRB|AD|20020828|421^成人早発性アレルギー性紫斑病^MDCDX2|059040201|||20020828||||||||||||||||||
                strPRB = "PRB|AD|";
					// Field two is today's date computed above.
					strPRB += (strSinkiymd.ToString());
					strPRB += "|";

                    //薬剤名ではなく病名コードを返す。
                    strPRB = strPRB + strByomeiCode.ToString() + "^" + CurByomeiData[index].Byomei.ToString() + "^MDCDX2";

					// Problem ID goes into the next field.
					strPRB = strPRB + "|" + strByomeiNo;
					// Start date, then end date two fields later, each "" when the source field
					// was empty.
					strPRB = strPRB + "|||" + strStartymd.ToString() + "||"+ strEndymd.ToString()+ "|"; ;
					// The ICD-10 code is the first component of its field and is empty when the
					// lookup found nothing.
					strPRB = strPRB + (strByomeiIC10 + "^^I10^O^外来時^JHSD0004|||");

					//疑いの場合は「1」をセットする。
					if(CurByomeiData[index].Utagai == "1")
					{
						// Only Utagai equal to "1" fills this field; any other value leaves it
						// empty.
						strPRB += "1^疑いあり^JHSD0005";
					}
				// The separator is added in both cases, so the positions of the fields after it do
				// not shift.
				strPRB += "|";

					//属性：転帰区分
                    if (CurByomeiData[index].Tenki == "治癒")//完治（治癒）
					{
						// Tenki is matched exactly: 治癒 gives F, 死亡 gives D, 中止 gives I, any other
						// non-empty text gives O, and "" leaves the field empty.
						strPRB += "F^完全に回復した^HL70241";
					}
                    else if (CurByomeiData[index].Tenki == "死亡")//死亡
					{
						strPRB += "D^死亡^HL70241";
					}
                    else if (CurByomeiData[index].Tenki == "中止")//中止
					{
						strPRB += "I^中止^JHSD0006";
					}
                    else if (CurByomeiData[index].Tenki != "")//その他
					{
                        strPRB += "O^その他^JHSD0006";
					}
				// Closes the outcome field whether or not a code was written.
				strPRB += "|";		//属性：転帰区分

					// Writes the end date first and then the start date, the reverse of the
					// earlier pair.
					strPRB += strEndymd.ToString() + "|" + strStartymd.ToString() + "|";	//属性：開始年月日																												
					// The raw disease name is written, not the GetWideStr key used for the
					// lookups.
					strPRB += CurByomeiData[index].Byomei.ToString() + "|";		//属性：病名					
					//属性：主診断有無
					//1:主診断
					//それ以外:副診断
					if(CurByomeiData[index].Syubyo == "1")
					{
						// Syubyo equal to "1" marks the main diagnosis. Every other value,
						// including "" or null, falls to the else branch and code 2.
						strPRB += "1^主診断^JHSD00007";
					}
					else
					{
						strPRB += "2^副診断^JHSD00007";
					}

				// Trailing empty fields complete the segment's fixed length.
				strPRB += ("|||||||");
            }
            catch
            { }
            // Returns the segment, or the partial or empty text left by a caught exception.
            return strPRB;
        }
    }
}
