/*
 * Builds one OML^O33 lab-order message file, stored under type OML-01, for each row of the current
 * patient's exam header list. Each file holds MSH, PID and PV1 segments, then for each material
 * group an SPM followed by an ORC and an OBR, and one OBX per detail row. Detail rows come from
 * dbAccess.GetKensaDetail and get a three-character material code from KensaList; they are sorted
 * so each group's rows are adjacent. The message is written to the system temp folder first. It is
 * then merged into a transaction file or copied into the output folder, passed to FTPFileCopy and
 * deleted; a failed segment or any exception stops the method.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DORLENIA
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// OML_O33作成
        /// </summary>
        private void CreateKensaOrderFile()
        {
            // Any exception on any row, from a bad date to a failing rename, lands in the catch
            // below and ends processing for all remaining rows.
            try
            {
                bGetKensaFlg = true;
                // The header list is rebuilt first. listView3 and CurKensaHeadData are then read
                // with the same index i, so they must hold the same rows in the same order.
                CreateKensaHeadList();

                // No header rows means no file; the method returns before any status text or flag
                // is set.
                if (listView3.Items.Count <= 0)
                {
                    return;
                }

                toolStripStatusLabel1.Text = "検査オーダー情報の作成中．．．";

                // エンコード
                Encoding Enc;
                // "utf8" selects UTF-8 and "sjis" selects Shift-JIS; every other Encode value
                // selects ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        // StreamWriter writes a byte order mark for GetEncoding("UTF-8") but not
                        // for UTF8Encoding(false), so BOM == 1 produces UTF-8 files without one.
                        Enc = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    Enc = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    Enc = Encoding.GetEncoding("csISO2022JP");
                }

                bRenameFlg = true;

                // One message file is produced for each header row, each stamped with the time its
                // iteration starts.
                for (int i = 0; i < listView3.Items.Count; ++i)
                {
                    // 日時取得
                    DateTime dt = DateTime.Now;
                    string sDay = string.Format("{0:yyyyMMdd}", dt);
                    string sTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                    // Dropping the dot leaves a 17-digit stamp (date, time, milliseconds) used in
                    // the file name and the transaction header.
                    sTime = sTime.Replace(".", "");

                    // 変数
                    string _検査日 = listView3.Items[i].SubItems[1].Text;
                    // Column 6 drives the detail lookup and the ORC test, and column 7 only the
                    // message id.
                    string _予約検開始日時 = listView3.Items[i].SubItems[6].Text;
                    string _予約検査開始日時 = listView3.Items[i].SubItems[7].Text;

                    // 日付のあるファイル名にするので再定義
                    DateTime ss;
                    // If the exam date is empty, today's date stays in sDay. Otherwise the exam
                    // date, parsed with the current culture, names the file and the day folder.
                    if (_検査日 != "")
                    {
                        ss = DateTime.Parse(_検査日);
                        sDay = ss.ToString("yyyyMMdd");
                    }

                    // The id is zero-padded on the left to 15 characters and trimmed to its last
                    // 15 if longer, so "987" becomes "000000000000987".
                    string sMsgId = _予約検査開始日時.ToString().PadLeft(15, '0');
                    if (sMsgId.Length > 15)
                    {
                        sMsgId = sMsgId.Substring(sMsgId.Length - 15);
                    }

                    // 患者ＩＤ
                    string r_出力PtID = CurrentPatientID;

                    // ゼロ埋め
                    string r_出力else = CurrentPatientID;
                    // With isZero set to 1, an ID shorter than Keta is padded to Keta with the
                    // first character of Zeroume, left when ZeroPlace is 0 and right otherwise.
                    // For example, "45" with Keta 5 and "0" becomes "00045". Both variables always
                    // end up equal.
                    if (setdoc.appSettings.isZero == 1)
                    {
                        if (r_出力PtID.Length < setdoc.appSettings.Keta)
                        {
                            char[] tmpzero = setdoc.appSettings.Zeroume.ToCharArray();
                            if (setdoc.appSettings.ZeroPlace == 0)
                            {
                                r_出力PtID = r_出力PtID.PadLeft(setdoc.appSettings.Keta, tmpzero[0]);
                            }
                            else
                            {
                                r_出力PtID = r_出力PtID.PadRight(setdoc.appSettings.Keta, tmpzero[0]);
                            }
                            r_出力else = r_出力PtID;
                        }
                    }

                    // ファイル名
                    string sFileName = r_出力else + "_" + sDay + "_OML-01_" + sMsgId + "_" + sTime + "_-_1";

                    // ファイル書き換え作業フォルダ取得
                    string sFile = System.IO.Path.GetTempPath() + "\\" + sFileName;
                    // The file is assembled in the temp folder, replacing any earlier file of the
                    // same name there.
                    StreamWriter sw = new StreamWriter(sFile, false, Enc);

                    //-----------------------------------------------------
                    // MSH作成
                    string MSH = CreateMSH(sDay, "OML^O33^OML_O33", dt);
                    // An empty string from a segment builder means failure. The method reports it,
                    // clears the status and returns, abandoning this row and all later ones.
                    if (MSH != "")
                    {
                        WriteLine(sw, MSH);
                    }
                    else
                    {
                        // Auto mode logs the failure to the log form; interactive mode shows a
                        // message box.
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("MSHの作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("MSHの作成に失敗しました");
                        }

                        toolStripStatusLabel1.Text = "";
                        return;
                    }

                    // PID作成
                    string PID = CreatePID();
                    // PID and PV1 are built without per-row arguments and abort the same way as
                    // MSH when empty.
                    if (PID != "")
                    {
                        WriteLine(sw, PID);
                    }
                    else
                    {
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("PIDの作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("PIDの作成に失敗しました");
                        }

                        toolStripStatusLabel1.Text = "";
                        return;
                    }

                    // PV1作成
                    string PV1 = CreatePV1();
                    if (PV1 != "")
                    {
                        WriteLine(sw, PV1);
                    }
                    else
                    {
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("PV1の作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("PV1の作成に失敗しました");
                        }

                        toolStripStatusLabel1.Text = "";
                        return;
                    }

                    //-----------------------------------------------------
                    // 検査ごとに出力
                    int iMsg = 1;
                    string sOldORC;

                    // sOldORC is cleared whenever an SPM is written, which forces an ORC and OBR
                    // directly after it.
                    sOldORC = "";

                    // 検査ヘッダーから詳細リスト取得
                    KensaDetailData[] arr;
                    // The detail query uses the raw CurrentPatientID rather than the zero-filled
                    // output ID.
                    arr = dbAccess.GetKensaDetail(_検査日, CurrentPatientID, _予約検開始日時);

                    // 材料群分けに必要なデータを配列にセットする
                    for (int j = 0; j < arr.Length; j++)
                    {
                        string sKenCode = arr[j].EditKensaCode;
                        string sZairyoCode = (string) KensaList[sKenCode];
                        // A detail code found in KensaList takes characters 9 to 11 of the stored
                        // value as its material code; a stored value shorter than 12 characters
                        // throws. Codes not found keep the ZairyoCode the query returned.
                        if (sZairyoCode != null)
                        {
                            arr[j].ZairyoCode = sZairyoCode.ToString().Substring(9, 3);
                        }
                    }

                    // 材料群分けに必要なように配列をソートする
                    // ・材料群がそもそも項目順でならんでいないので、ソートする必要がある
                    Array.Sort(arr);

                    // 材料群分けして出力
                    string sBefZairyoCode = "";
                    int w_iorder = 1;
                    // w_iorder is reset to 1 with every SPM, and w_icomment numbers the OBX rows
                    // under each ORC and OBR pair.
                    int w_icomment = 1;
                    for (int j = 0; j < arr.Length; j++)
                    {
                        // An SPM is written for the first detail row, while iMsg is still 1, and
                        // whenever the material code changes. Resetting sOldORC and w_iorder
                        // afterwards guarantees that the ORC and OBR test below fires right after
                        // it.
                        if (sBefZairyoCode != arr[j].ZairyoCode ||
                            iMsg == 1)
                        {
                            // SPM
                            string SPM = CreateSPM(arr[j], iMsg, CurKensaHeadData[i].SaisyuDay);
                            if (SPM != "")
                            {
                                WriteLine(sw, SPM);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("SPMの作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("SPMの作成に失敗しました");
                                }

                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                            sBefZairyoCode = arr[j].ZairyoCode;
                            sOldORC = "";
                            iMsg++;
                            w_iorder = 1;
                        }

                        // ORC and OBR follow each SPM. Within one material group column 6 does not
                        // change and w_iorder is already 2, so nothing more is added. Sorted rows
                        // A, A, B give SPM 1, ORC, OBR, OBX 1, OBX 2, SPM 2, ORC, OBR, OBX 1.
                        if (sOldORC != _予約検開始日時 || w_iorder == 1)
                        {
                            // ORC
                            string ORC = CreateKensaORC(arr[j]);
                            if (ORC != "")
                            {
                                WriteLine(sw, ORC);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("ORCの作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");
                                }

                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                            // OBR
                            string OBR = CreateOBR(arr[j], w_iorder, CurKensaHeadData[i].SaisyuDay, _検査日);
                            if (OBR != "")
                            {
                                WriteLine(sw, OBR);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("OBRの作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("OBRの作成に失敗しました");
                                }

                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                            // These updates stop further ORC and OBR segments within the group and
                            // restart OBX numbering at 1.
                            sOldORC = _予約検開始日時;
                            w_iorder++;
                            w_icomment = 1;
                        }
                        
                        // OBX
                        string OBX = CreateOBX(arr[j], w_icomment, CurKensaHeadData[i].SaisyuDay);
                        if (OBX != "")
                        {
                            WriteLine(sw, OBX);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("OBXの作成に失敗しました。この患者の検査オーダー情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("OBXの作成に失敗しました");
                            }

                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        w_icomment++;
                    }

                    // With fscr set to 1, character 0x1C and a carriage return close the message
                    // after the last segment.
                    if (setdoc.appSettings.fscr == 1)
                    {
                        sw.Write((char)0x1C + "\r");
                    }

                    // Closing the writer flushes the file before it is merged or copied.
                    sw.Close();

                    // OutFolder等
                    string sFileOML01 = r_出力else + "_" + sDay + "_OML-01_" + sMsgId + "_*";
                    // The pattern used below matches all earlier files for this patient, day and
                    // message id, whatever their timestamp or suffix.
                    string OutFolder = setdoc.appSettings.OutFolder;

                    // ファイルを出力先フォルダにもコピー
                    bool suru = true;
                    // suru is always true here, so the output step always runs.
                    if (suru)
                    {
                        // トランザクションファイル作成用
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            // The header joins #SSMIX, 2.00, hospital id, padded ID, day, OML-01,
                            // lOrderNO zero-padded to 15 digits, INS, SinryoKa and the 17-digit
                            // stamp with commas. For example, lOrderNO 7 becomes 000000000000007.
                            string tmpno = String.Format("{0:D15}", lOrderNO);
                            string TRheder = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + r_出力PtID + "," + sDay + ",OML-01," +
                                              tmpno + ",INS," + setdoc.appSettings.SinryoKa + "," + sTime;

                            // The temp file and header go to MargeTransaction. The log then names
                            // sTRFileName, which this method never assigns.
                            MargeTransaction(sFile, TRheder);
                            frmLog.SetInfo("検査オーダー情報ファイル作成：" + sTRFileName);
                        }
                        else
                        {   // 個別ファイル作成
                            // 常に出力先に移動
                            string newFilename = OutFolder + @"\";

                            // isSubFolder set to 1 adds a folder named for sDay under OutFolder,
                            // created when missing.
                            if (setdoc.appSettings.isSubFolder == 1)
                            {
                                newFilename += sDay;
                                if (!Directory.Exists(newFilename))
                                {
                                    Directory.CreateDirectory(newFilename);
                                }
                            }

                            if (setdoc.appSettings.isSSMIX2Folder == 1)
                            {
                                // The padded ID is right-padded with spaces to six characters; its
                                // first and second three-character slices, trimmed, become the
                                // first two folder levels, or "-" when blank. For example, "ABC12"
                                // gives ABC and 12. Further levels are the full ID, the day and
                                // OML-01.
                                string useCode = (r_出力PtID.PadRight(6).Substring(0, 3)).Trim()==""?"-": (r_出力PtID.PadRight(6).Substring(0, 3)).Trim();;
                                string KaCode = (r_出力PtID.PadRight(6).Substring(3, 3)).Trim()==""?"-":  (r_出力PtID.PadRight(6).Substring(3, 3)).Trim();;
                                string[] SubFolder = new string[] {"OML-01"};
                                //１階層目
                                newFilename = newFilename + @"\" + useCode;
                                if (!Directory.Exists(newFilename))
                                {
                                    Directory.CreateDirectory(newFilename);
                                }

                                //２階層目
                                newFilename = newFilename + @"\" + KaCode;
                                if (!Directory.Exists(newFilename))
                                {
                                    Directory.CreateDirectory(newFilename);
                                }

                                //３階層目
                                newFilename = newFilename + @"\" + r_出力PtID;
                                if (!Directory.Exists(newFilename))
                                {
                                    Directory.CreateDirectory(newFilename);
                                }

                                //４階層目
                                newFilename = newFilename + @"\" + sDay;
                                if (!Directory.Exists(newFilename))
                                {
                                    Directory.CreateDirectory(newFilename);
                                }

                                //５階層目
                                newFilename = newFilename + @"\" + SubFolder[0];
                                if (!Directory.Exists(newFilename))
                                {
                                    Directory.CreateDirectory(newFilename);
                                }
                            }

                            // Existing matches are renamed by cutting each name at its last "_1"
                            // and adding "_2", so "..._-_1" becomes "..._-_2" before the new _1
                            // file arrives. A clash with an existing name throws into the catch.
                            string[] strFiles = System.IO.Directory.GetFiles(newFilename, sFileOML01, System.IO.SearchOption.TopDirectoryOnly);
                            foreach (string strFile in strFiles)
                            {
                                if (strFile.LastIndexOf("_1") > 0)
                                {
                                    System.IO.File.Move(strFile, strFile.Substring(0, strFile.LastIndexOf("_1")) + "_2");
                                }
                            }

                            // Copying without overwrite throws into the catch if the target name
                            // already exists.
                            System.IO.File.Copy(sFile, newFilename + @"\" + sFileName);
                            frmLog.SetInfo("検査オーダー情報ファイル作成：" + sFileName);
                        }

                        string FTPFileType = "OML-01";
                        // FTPFileCopy reads the temp file in both branches, so it has to run
                        // before the delete.
                        FTPFileCopy(sFile, r_出力PtID, sDay, FTPFileType);
                    }
                    // The temp copy is deleted once it has been merged or copied and sent to
                    // FTPFileCopy.
                    File.Delete(sFile);
                }

                // Only a run that finishes every row clears the rename flag; early returns and the
                // catch do not.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // The catch logs the exception message at level 1 and skips any unprocessed rows.
                WriteLog(1, "CreateKensaOrderFile エラー", ex.Message);
            }
        }
    }
}
