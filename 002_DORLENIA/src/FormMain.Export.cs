/*
 * Writes the current patient's message files and keeps the per-patient comparison tables and CSV
 * lists that go with them. OutDataFile uses a setting flag to choose one of two sets of eleven
 * builder methods, then runs that set in a fixed order. MargeTransaction appends a finished
 * message file, after its header line, to a per-day transaction file in the output folder. The
 * CheckCSV methods compare fresh data with what the shared hashtables hold for a patient. The
 * Create…CSV methods dump those same hashtables, or the database's patient list, to Shift_JIS
 * files.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace DORLENIA
{
    public partial class FormMain : Form
    {
        #region 患者単位のファイル出力
        /// <summary>
        /// 現在の患者（CurrentPatientID / CurPatientData）の各メッセージファイルを出力する
        /// isQuarivo = 1（SS-MIX2準拠ではない）ならマイカン基本版（Quarivo*）、0 なら SS-MIX2 版で作成
        /// </summary>
        private void OutDataFile()
        {
            // One try covers every builder, so an exception in any of them is logged once and the
            // builders after it are skipped for this patient.
            try
            {
                // Only the value 1 selects the Quarivo-prefixed builders; any other value,
                // including 0 or an unexpected number, takes the second branch.
                if (setdoc.appSettings.isQuarivo == 1)
                {
                    QuarivoCreateKanjaFile();           //患者情報 ADT^A08
                    QuarivoCreateKanjaNyuinFile();      //入院実施通知 ADT^A01
                    QuarivoCreateKanjaTaiinFile();      //退院実施通知 ADT^A03
                    QuarivoCreateAllergyFile();         //アレルギー情報 ADT^A60
                    QuarivoCreateByomeiFile();          //病名 PPR^ZD1
                    QuarivoCreateYakurekiFile();        //処方オーダー RDE^O11
                    QuarivoCreateJissiYakurekiFile();   //処方実施 RAS^O17
                    QuarivoCreateChusyaFile();          //注射オーダー RDE^O11
                    QuarivoCreateJissiChusyaFile();     //注射実施 RAS^O17
                    QuarivoCreateKensaOrderFile();      //検査オーダー OML^O33
                    QuarivoCreateKensaJissiFile();      //検査結果通知 OUL^R22
                }
                else
                {
                    CreateKanjaFile();                  //患者情報 ADT^A08
                    CreateKanjaNyuinFile();             //入院実施通知 ADT^A01
                    CreateKanjaTaiinFile();             //退院実施通知 ADT^A03
                    CreateAllergyFile();                //アレルギー情報 ADT^A60
                    CreateByomeiFile();                 //病名 PPR^ZD1
                    CreateYakurekiFile();               //処方オーダー RDE^O11
                    CreateJissiYakurekiFile();          //処方実施 RAS^O17
                    CreateChusyaFile();                 //注射オーダー RDE^O11
                    CreateJissiChusyaFile();            //注射実施 RAS^O17
                    CreateKensaOrderFile096();          //検査オーダー OML^O33
                    CreateKensaJissiFile096();          //検査結果通知 OUL^R22
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "OutDataFile エラー", ex.Message);
            }
        }
        #endregion

        #region トランザクションファイル
        /// <summary>
        /// トランザクションモード：出力先フォルダのトランザクションファイル（yyyyMMdd.trn）に
        /// ヘッダ行とメッセージを追記する
        /// </summary>
        /// <param name="sFileName">作業フォルダに作成したメッセージファイル</param>
        /// <param name="sHeader">#SSMIX,2.00,... のヘッダ行</param>
        private void MargeTransaction(string sFileName, string sHeader)
        {
            try
            {
                // The same encoding reads the message file and writes the transaction file, so the
                // text is carried over unchanged.
                Encoding enc;
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
                    // Encoding.GetEncoding("UTF-8") returns an encoding that emits a byte-order
                    // mark; when BOM is 1 it is replaced by UTF8Encoding(false), which emits none,
                    // so a newly created transaction file starts without a BOM.
                    if (setdoc.appSettings.BOM == 1)
                    {
                        enc = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    // Any Encode value other than exactly "utf8" or "sjis" falls back to
                    // ISO-2022-JP, including an empty, misspelled or differently cased value such
                    // as "UTF8".
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                // The name uses only the local date, so every message merged on the same day lands
                // in one file and the first merge after midnight starts a new one.
                string sTRName = string.Format("{0:yyyyMMdd}", DateTime.Now) + ".trn";
                // The whole message file is read into memory before the transaction file is
                // opened.
                string sMessage = File.ReadAllText(sFileName, enc);

                //追記（既存ファイルの途中にBOMは書かれない）
                using (StreamWriter sw = new StreamWriter(setdoc.appSettings.OutFolder + "\\" + sTRName, true, enc))
                {
                    // The header goes first and the message text follows exactly as read, with no
                    // line break added after it.
                    WriteLine(sw, sHeader);
                    sw.Write(sMessage);
                }

                // These two fields change only after the write finishes without an exception; on
                // failure the catch logs and neither advances, so lOrderNO goes up once per
                // successful merge.
                sTRFileName = sTRName;
                lOrderNO++;
            }
            catch (Exception ex)
            {
                WriteLog(1, "MargeTransaction エラー", ex.Message);
            }
        }
        #endregion

        #region 全角変換
        /// <summary>
        /// 半角文字を全角文字に変換する（変換できなければそのまま返す）
        /// </summary>
        private string GetWideStr(string str)
        {
            try
            {
                // 0x411 is the Japanese locale ID, which StrConv needs for VbStrConv.Wide; with
                // it, half-width ASCII and katakana become their full-width forms.
                return Strings.StrConv(str, VbStrConv.Wide, 0x411);
            }
            catch
            {
                // Any exception from the conversion is swallowed and the input is returned
                // unchanged.
                return str;
            }
        }
        #endregion

        #region 前回出力との差異チェック
        /// <summary>
        /// アレルギー情報が新規または前回出力から変わっていれば true（前回分はテーブルから外す）
        /// </summary>
        private bool CheckCSVAllergy(string sPatientID, AllergyData data)
        {
            // A patient with no entry counts as new, so the method returns true without touching
            // the table.
            if (htCSVAlrgyList.ContainsKey(sPatientID))
            {
                AllergyData old = (AllergyData)htCSVAlrgyList[sPatientID];
                // Equality is decided by comparing the two outCsvData strings, so a field that
                // outCsvData leaves out never counts as a change.
                if (old.outCsvData() == data.outCsvData())
                {
                    return false;
                }
                // On a change the old entry is removed, so after a true result the patient has no
                // entry in this table.
                htCSVAlrgyList.Remove(sPatientID);
            }
            return true;
        }

        /// <summary>
        /// 禁忌薬剤が新規または前回出力から変わっていれば true（前回分はテーブルから外す）
        /// </summary>
        private bool CheckCSVKinkiYakuzai(string sPatientID, KinkiYakuzaiAllergyData[] data)
        {
            // data must not be null when the patient already has an entry, since its Length is
            // read, and every stored element must be a KinkiYakuzaiAllergyData for the cast to
            // succeed.
            if (htCSVKinkiYakuzaiList.ContainsKey(sPatientID))
            {
                ArrayList old = (ArrayList)htCSVKinkiYakuzaiList[sPatientID];
                // Rows are compared by position: a different count skips the loop, and the loop
                // stops at the first differing row. For example, old A,B,C against new A,X,C stops
                // at index 1 and returns true. The same rows in another order also count as
                // changed, while two empty lists count as the same.
                bool bSame = (old.Count == data.Length);
                for (int i = 0; bSame && i < data.Length; i++)
                {
                    bSame = (((KinkiYakuzaiAllergyData)old[i]).outCsvData() == data[i].outCsvData());
                }
                if (bSame)
                {
                    return false;
                }
                htCSVKinkiYakuzaiList.Remove(sPatientID);
            }
            return true;
        }

        /// <summary>
        /// 病名が新規または前回出力から（行数・内容）変わっていれば true（前回分はテーブルから外す）
        /// </summary>
        private bool CheckCSVByomei(string sPatientID, ByomeiData[] data)
        {
            if (htCSVByomeiList.ContainsKey(sPatientID))
            {
                //病名行数差異チェック（行数が同じなら各行を比較）
                ArrayList old = (ArrayList)htCSVByomeiList[sPatientID];
                // Same positional comparison as CheckCSVKinkiYakuzai: a different row count, or a
                // row whose outCsvData differs at the same index, counts as changed.
                bool bSame = (old.Count == data.Length);
                for (int i = 0; bSame && i < data.Length; i++)
                {
                    bSame = (((ByomeiData)old[i]).outCsvData() == data[i].outCsvData());
                }
                if (bSame)
                {
                    return false;
                }
                htCSVByomeiList.Remove(sPatientID);
            }
            return true;
        }

        #endregion

        #region CSV出力
        /// <summary>
        /// 出力対象患者一覧（PatientList.csv）
        /// </summary>
        private void CreateKanjaCSV(string sFileName)
        {
            try
            {
                // The file is overwritten, not appended, and is always Shift_JIS whatever the
                // Encode setting used for messages.
                using (StreamWriter sw = new StreamWriter(sFileName, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    // When the list is null the file is still created and left empty.
                    if (dbAccess.PatientDataList != null)
                    {
                        foreach (PatientData pd in dbAccess.PatientDataList)
                        {
                            // Write adds no line break, so record separation depends on the text
                            // outCsvData returns.
                            sw.Write(pd.outCsvData());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateKanjaCSV エラー", ex.Message);
            }
        }

        /// <summary>
        /// 出力済み病名一覧（ByomeiList.csv）
        /// </summary>
        private void CreateByomeiCSV(string sFileName)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(sFileName, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    // Hashtable enumeration order is unspecified, so patients do not come out in
                    // ID or insertion order; each stored value must be an ArrayList of ByomeiData.
                    foreach (DictionaryEntry de in htCSVByomeiList)
                    {
                        foreach (ByomeiData bd in (ArrayList)de.Value)
                        {
                            sw.Write(bd.outCsvData());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateByomeiCSV エラー", ex.Message);
            }
        }

        /// <summary>
        /// 出力済みアレルギー一覧（AllergyList.csv）
        /// </summary>
        private void CreateAlrgyCSV(string sFileName)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(sFileName, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    // One AllergyData per patient, written in the hashtable's unspecified order.
                    foreach (DictionaryEntry de in htCSVAlrgyList)
                    {
                        sw.Write(((AllergyData)de.Value).outCsvData());
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateAlrgyCSV エラー", ex.Message);
            }
        }
        #endregion
    }
}
