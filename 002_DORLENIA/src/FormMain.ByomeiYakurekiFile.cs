/*
 * Builds HL7 v2 message files for the current patient. It writes one problem-list file (PPR^ZD1)
 * from the diagnoses fetched from the database, and one pharmacy order file (RDE^O11) for each run
 * of equal slip numbers in the medication history. Each builder reads CurrentPatientID and
 * setdoc.appSettings, loads its data into form state, and writes the segment lines returned by the
 * Create* helpers into a temporary file. That file is then either merged into a transaction
 * through MargeTransaction or copied into an output folder, after older files are renamed from _1
 * to _2. The file is also passed to FTPFileCopy and finally deleted. A failing segment builder
 * ends output for the patient, and exceptions are logged through WriteLog.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace DORLENIA
{
	public partial class FormMain : Form
	{

    

        #region 病名ファイル
        /// <summary>
        /// 病名ファイルを作成する
        /// </summary>
        private void CreateByomeiFile()
        {
            // Writes the diagnosis file for CurrentPatientID. MSH and PID are written once, then
            // PRB, ZPR, ZI1 and ORC are written for each entry of CurByomeiData, in that order. An
            // empty string from any builder counts as failure and ends the method. A null result
            // from GetByomei, or zero diagnoses, ends it before any file is opened. Exceptions
            // from parsing, file or directory calls reach the catch at the end, which clears the
            // status label and logs the message.
            try
            {
                // Used only for the zero check below; the segment loop further down reads
                // CurByomeiData.Length directly.
                int byomeicount = 0;

                //病名情報を取得する
                CurByomeiData = dbAccess.GetByomei(CurrentPatientID);
       
                // A null result from GetByomei is treated as a failed fetch. It is reported only
                // to the log window, in both auto and manual mode, and the user is pointed at the
                // detailed log.
                if (CurByomeiData == null)
                {
                    frmLog.SetInfo("病名の取得に失敗しました。患者番号[" + CurrentPatientID + "]の病名出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                byomeicount = CurByomeiData.Length;

                //病名がない場合はファイル作成を終了
                if (byomeicount == 0)
                {
                    // With no diagnoses nothing is written, renamed or sent over FTP for this
                    // patient, and htCSVByomeiList is left untouched.
                    return;
                }
                if (bNowAutoMode == true)
                {
                    // In auto mode the diagnoses are first compared by CheckCSVByomei. When that
                    // returns false, the method returns without writing any log line here.
                    // Otherwise each element is copied into a new ArrayList, which is stored in
                    // htCSVByomeiList.
                    if (CheckCSVByomei(CurrentPatientID, CurByomeiData) == false) //病名行数差異チェック
                        return;
                    else
                    {
                        ArrayList arrByomei = new ArrayList();
                        for (int i = 0; i < CurByomeiData.Length; i++)
                        {
                            arrByomei.Add(CurByomeiData[i]);
                        }
                        // The key is the raw CurrentPatientID, not the zero-padded number built
                        // further down.
                        htCSVByomeiList.Add(CurrentPatientID, arrByomei);
                    }
                }
                toolStripStatusLabel1.Text = "病名情報の作成中．．．";

                // 出力ファイル作成
                Encoding cSendEncode;
                // Encode "utf8" selects UTF-8, "sjis" selects Shift-JIS, and any other value falls
                // through to ISO-2022-JP. For UTF-8, the encoding from GetEncoding makes
                // StreamWriter write a byte-order mark at the start of the file. When BOM is 1 it
                // is replaced by new UTF8Encoding(false), which writes no mark.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    cSendEncode = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        cSendEncode = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    cSendEncode = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    cSendEncode = Encoding.GetEncoding("csISO2022JP");
                }
                // 現在の日時
                DateTime cDateTime = DateTime.Now;

                // 年月日(yyyyMMdd)
                string strDateYMD = string.Format("{0:yyyyMMdd}", cDateTime);
                // 年月日時分秒(yyyyMMddHHmmss.fff)
                string strDateYMDHms = string.Format("{0:yyyyMMddHHmmss.fff}", cDateTime);
                //ピリオドを除外
                strDateYMDHms = strDateYMDHms.Replace(".", "");
                // sPatientNo1 is the working copy that may be padded. sPatientNo2 is used for
                // every file name, folder, header and FTP call below, and takes the padded value
                // only when isZero is 1.
                string sPatientNo1 = CurrentPatientID;
                string sPatientNo2 = CurrentPatientID;
                if (setdoc.appSettings.isZero == 1)//ゼロ埋めを使う場合
                {
                    // Padding happens only when the ID is shorter than Keta; an ID of Keta
                    // characters or more is kept as is. Example: with Keta 8 and Zeroume "0", ID
                    // "1234" becomes "00001234" when ZeroPlace is 0, and "12340000" otherwise.
                    // Only the first character of Zeroume is used. An empty Zeroume makes cZero[0]
                    // throw, and the outer catch logs it.
                    if (sPatientNo1.Length < setdoc.appSettings.Keta)
                    {
                        char[] cZero = setdoc.appSettings.Zeroume.ToCharArray();
                        if (setdoc.appSettings.ZeroPlace == 0)
                        {
                            sPatientNo1 = sPatientNo1.PadLeft(setdoc.appSettings.Keta, cZero[0]);
                        }
                        else
                            sPatientNo1 = sPatientNo1.PadRight(setdoc.appSettings.Keta, cZero[0]);
                    }
                    sPatientNo2 = sPatientNo1;
                }

                //一時ファイルへ病名ファイルを作成する
                this.bGetByomeiFlg = true;
                // bGetByomeiFlg is raised and CreateByomeiList is called before any segment
                // builder runs. The flag is not lowered anywhere in this method.
                CreateByomeiList();     //病名リストを作成する
                // The name is built from the padded patient number, "_-_PPR-01_", a fixed
                // fifteen-digit order field, the timestamp and "_-_1". The timestamp comes from
                // the yyyyMMddHHmmss.fff format with its period removed, giving 17 digits. The
                // trailing _1 marks the newest file; the rename step below turns older ones into
                // _2.
                string filename = sPatientNo2 + "_-_PPR-01_999999999999999_" + strDateYMDHms + "_-_1";

                StreamWriter wSend;

                // The message is first written under the temp directory returned by
                // Path.GetTempPath. The transaction merge, the folder copy and FTP all read this
                // temp copy.
                string sFullPath = System.IO.Path.GetTempPath() + @"\" + filename;
                // append is false, so an existing temp file with the same name is overwritten.
                wSend = new StreamWriter(sFullPath, false, cSendEncode);

                // CreateMSH receives the yyyyMMdd date, the message type PPR^ZD1^PPR_ZD1 and the
                // same DateTime that produced the file-name timestamp.
                string retline = CreateMSH(strDateYMD, "PPR^ZD1^PPR_ZD1", cDateTime);
                if (retline != "")
                {
                    this.WriteLine(wSend, retline);
                }
                else
                {
                    // Failure reporting depends on mode. Auto mode writes to the log window and
                    // manual mode shows a message box. Either way the status label is cleared and
                    // the method returns before any output step.
                    if (this.bNowAutoMode)
                    {
                        this.frmLog.SetInfo("MSHの作成に失敗しました。この患者の病名出力を中断します。");
                    }
                    else
                    {
                        MessageBox.Show("MSHの作成に失敗しました");
                    }
                    this.toolStripStatusLabel1.Text = "";
                    return;
                }

                // PID is written once, after MSH and before any per-diagnosis segments.
                retline = CreatePID();
                if (retline != "")
                {
                    this.WriteLine(wSend, retline);
                }
                else
                {
                    if (this.bNowAutoMode)
                    {
                        this.frmLog.SetInfo("PIDの作成に失敗しました。この患者の病名出力を中断します。");
                    }
                    else
                    {
                        MessageBox.Show("PIDの作成に失敗しました");
                    }
                    this.toolStripStatusLabel1.Text = "";
                    return;
                }

                // Each diagnosis index produces four lines in the fixed order PRB, ZPR, ZI1, ORC,
                // and each builder is given the index. If one fails partway through, the lines
                // already written stay in the temp file, but no output step runs.
                for (int iByomei = 0; iByomei < CurByomeiData.Length; iByomei++)
                {
                    retline = CreatePRB(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("PRBの作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("PRBの作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                    retline = CreateZPR(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("ZPRの作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("ZPRの作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                    retline = CreateZI1(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("ZI1の作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("ZI1の作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                    retline = CreateByoORC(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("ORCの作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("ORCの作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                }

                // The status label is cleared here, once all segment lines have been written.
                toolStripStatusLabel1.Text = "";
                // When fscr is 1, the file ends with character 28 (ASCII file separator) followed
                // by a carriage return, written after the last segment line.
                if (setdoc.appSettings.fscr == 1)
                {
                    wSend.Write((char)28 + "\r");
                }

                // The writer is closed, which flushes all text to disk, before the file is merged,
                // copied or sent.
                wSend.Close();

                // This wildcard matches every earlier PPR-01 file for this patient in the target
                // folder, whatever its timestamp.
                string oldName = sPatientNo2 + "_-_PPR-01_*";

                bool fileflag = true;

                // bRenameFlg is true throughout the merge, copy and FTP phase and is set back to
                // false after it.
                bRenameFlg = true;
                if (fileflag == true)
                {
                    //トランザクションreplace継続モードの場合＝＞設定NG、nullの場合は通常モードで稼動
                    if (this.setdoc.appSettings.isTransaction == 1)
                    {
                        // In transaction mode, lOrderNO is zero-padded to 15 digits, so 42 becomes
                        // 000000000000042. It goes into a comma-separated #SSMIX,2.00 header with
                        // the hospital ID, the patient number, "-" as the date, PPR-01, INS,
                        // SinryoKa and the timestamp. MargeTransaction receives the temp path and
                        // this header, and the log reports sTRFileName rather than the local file
                        // name.
                        string sOrderNO = string.Format("{0:D15}", lOrderNO);

                        string strFolder = "#SSMIX,2.00," + this.setdoc.appSettings.HospID + "," + sPatientNo2 + ",-,PPR-01," + sOrderNO + ",INS," + this.setdoc.appSettings.SinryoKa + "," + strDateYMDHms;
                        this.MargeTransaction(sFullPath, strFolder);
                        frmLog.SetInfo("病名ファイル作成：" + sTRFileName);
                    }
                    else
                    {
                        // In folder mode, the path starts at OutFolder. When isSubFolder is 1, a
                        // yyyyMMdd subfolder is added and created if it is absent.
                        string sFolder = this.setdoc.appSettings.OutFolder + "\\";
                        if (this.setdoc.appSettings.isSubFolder == 1)
                        {
                            sFolder = sFolder + strDateYMD;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                        }
                        // When isSSMIX2Folder is 1, a five-level tree is added below: the first
                        // three characters of the patient number, the next three, the full number,
                        // "-" as the date, then PPR-01. Each level is created if missing. The
                        // number is padded with spaces to six characters before slicing, so
                        // "00001234" gives "000" and "012", while "12" gives "12" and a blank
                        // second part that becomes "-".
                        if (this.setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            string sDir1, sDir2, sDir3;
                            sDir1 = sPatientNo2.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : sPatientNo2.PadRight(6).Substring(0, 3).Trim();
                            sDir2 = sPatientNo2.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : sPatientNo2.PadRight(6).Substring(3, 3).Trim();
                            sDir3 = "PPR-01";
                            // Setting strDateYMD to "-" also changes the date passed to
                            // FTPFileCopy below. FTP therefore gets "-" in tree mode and the
                            // yyyyMMdd date otherwise.
                            strDateYMD = "-";
                            sFolder = sFolder + "\\" + sDir1;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + sDir2;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + sPatientNo2;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + strDateYMD;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + sDir3;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }

                        }
                        // Only the top level of the final folder is searched for older files of
                        // this patient.
                        string[] arFiles = Directory.GetFiles(
                                sFolder,
                                oldName,
                                System.IO.SearchOption.TopDirectoryOnly);

                        // GetFiles returns full paths, so LastIndexOf is taken on the whole path.
                        // For a name ending in "_-_1", the last "_1" is that suffix. The match is
                        // renamed by cutting at it and appending "_2", so the name then ends in
                        // "_-_2".
                        foreach (string fileName in arFiles)
                        {
                            if (fileName.LastIndexOf("_1") > 0)
                            {
                                File.Move(fileName,
                                    fileName.Substring(0, fileName.LastIndexOf("_1")) + "_2");
                            }
                        }

                        // The new file is copied in after the renames. File.Copy without overwrite
                        // throws if the target name already exists, and the catch then logs it.
                        System.IO.File.Copy(sFullPath, sFolder + @"\" + filename);
                        //病名情報を出力しました。
                        frmLog.SetInfo("病名ファイル作成：" + filename);
                    }

                    //FTP出力する
                    {
                        // FTPFileCopy runs in both transaction and folder mode. It gets the temp
                        // file, the padded patient number, the date string and PPR-01 as the
                        // action.
                        string strAction = "PPR-01";

                        FTPFileCopy(sFullPath, sPatientNo2, strDateYMD, strAction);
                    }
                }
                bRenameFlg = false;

                // The temp file is deleted only on this path, after every output step has
                // finished.
                System.IO.File.Delete(sFullPath);
            }
            catch (System.Exception EX)
            {
                // Errors reach only WriteLog at level 1; no dialog is shown, even in manual mode.
                toolStripStatusLabel1.Text = "";
                WriteLog(1, "CreateByomeiFile エラー", EX.Message);
            }
        }

        /// <summary>
        /// 病名ファイルを作成する M-CAN
        /// </summary>
        private void QuarivoCreateByomeiFile()
        {
            // Follows the same sequence as CreateByomeiFile step by step: fetch, CSV check in auto
            // mode, encoding, padding, temp file, segments, then transaction or folder output and
            // FTP. It differs in calling QuarivoCreatePID for the PID line and in the method name
            // written to the error log.
            try
            {
                int byomeicount = 0;            //病名数

                //病名情報を取得する
                CurByomeiData = dbAccess.GetByomei(CurrentPatientID);

                // Same null handling as the other diagnosis builder: two log lines, no dialog, no
                // file.
                if (CurByomeiData == null)
                {
                    frmLog.SetInfo("病名の取得に失敗しました。患者番号[" + CurrentPatientID + "]の病名出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                byomeicount = CurByomeiData.Length;

                //病名がない場合はファイル作成を終了
                if (byomeicount == 0)
                {
                    return;
                }
                if (bNowAutoMode == true)
                {
                    // A false result from CheckCSVByomei ends the method silently. On true, a copy
                    // of the diagnoses is stored for the patient.
                    if (CheckCSVByomei(CurrentPatientID, CurByomeiData) == false) //病名がCSVと行数差異が有る場合
                        return;
                    else
                    {
                        ArrayList arrByomei = new ArrayList();
                        for (int i = 0; i < CurByomeiData.Length; i++)
                        {
                            arrByomei.Add(CurByomeiData[i]);
                        }
                        // Stored under the unpadded CurrentPatientID.
                        htCSVByomeiList.Add(CurrentPatientID, arrByomei);
                    }
                }
                toolStripStatusLabel1.Text = "病名情報の作成中．．．";

                // 出力ファイル作成
                Encoding cSendEncode;
                // Same encoding choice as CreateByomeiFile: utf8 and sjis are recognised, every
                // other value gives ISO-2022-JP, and BOM 1 swaps in the UTF-8 encoder without a
                // mark.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    cSendEncode = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        cSendEncode = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    cSendEncode = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    cSendEncode = Encoding.GetEncoding("csISO2022JP");
                }
                // 現在の日時
                DateTime cDateTime = DateTime.Now;

                // 年月日(yyyyMMdd)
                string sDate = string.Format("{0:yyyyMMdd}", cDateTime);
                // 年月日時分秒(yyyyMMddHHmmss.fff)
                string sDatehms = string.Format("{0:yyyyMMddHHmmss.fff}", cDateTime);
                //ピリオドを除外
                sDatehms = sDatehms.Replace(".", "");

                string sPatientNo1 = CurrentPatientID;
                string sPatientNo2 = CurrentPatientID;
                // Padding mirrors CreateByomeiFile. When isZero is not 1, sPatientNo2 stays the
                // raw ID even if it is shorter than Keta.
                if (setdoc.appSettings.isZero == 1)//ゼロ埋めを使う場合
                {
                    if (sPatientNo1.Length < setdoc.appSettings.Keta)
                    {
                        char[] cZero = setdoc.appSettings.Zeroume.ToCharArray();
                        if (setdoc.appSettings.ZeroPlace == 0)
                        {
                            sPatientNo1 = sPatientNo1.PadLeft(setdoc.appSettings.Keta, cZero[0]);
                        }
                        else
                            sPatientNo1 = sPatientNo1.PadRight(setdoc.appSettings.Keta, cZero[0]);
                    }
                    sPatientNo2 = sPatientNo1;
                }

                //一時ファイルへ病名ファイルを作成する
                this.bGetByomeiFlg = true;
                CreateByomeiList();     //病名リストを作成する
                // Uses the same PPR-01 name layout as CreateByomeiFile. Output from either method
                // for one patient therefore matches the same oldName pattern, and each rotates the
                // other's _1 files to _2 when both write to the same folder.
                string filename = sPatientNo2 + "_-_PPR-01_999999999999999_" + sDatehms + "_-_1";

                StreamWriter wSend;

                string sFullPath = System.IO.Path.GetTempPath() + @"\" + filename; //ファイルパス
                wSend = new StreamWriter(sFullPath, false, cSendEncode);

                #region データライン作成
                //MSH作成
                string retline = CreateMSH(sDate, "PPR^ZD1^PPR_ZD1", cDateTime);
                // CreateMSH receives the same arguments as in CreateByomeiFile, with sDate in
                // place of strDateYMD.
                if (retline != "")
                {
                    this.WriteLine(wSend, retline);
                }
                else
                {
                    if (this.bNowAutoMode)
                    {
                        this.frmLog.SetInfo("MSHの作成に失敗しました。この患者の病名出力を中断します。");
                    }
                    else
                    {
                        MessageBox.Show("MSHの作成に失敗しました");
                    }
                    this.toolStripStatusLabel1.Text = "";
                    return;
                }

                //PIDを作成   
                retline = QuarivoCreatePID();
                // QuarivoCreatePID replaces CreatePID. A blank result is handled like every other
                // builder failure.
                if (retline != "")
                {
                    this.WriteLine(wSend, retline);
                }
                else
                {
                    if (this.bNowAutoMode)
                    {
                        this.frmLog.SetInfo("PIDの作成に失敗しました。この患者の病名出力を中断します。");
                    }
                    else
                    {
                        MessageBox.Show("PIDの作成に失敗しました");
                    }
                    this.toolStripStatusLabel1.Text = "";
                    return;
                }

                //病名毎のライン作成
                for (int iByomei = 0; iByomei < CurByomeiData.Length; iByomei++)
                {
                    // Uses the same per-diagnosis builders and order as CreateByomeiFile: PRB,
                    // ZPR, ZI1, ORC.
                    retline = CreatePRB(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("PRBの作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("PRBの作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                    retline = CreateZPR(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("ZPRの作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("ZPRの作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                    retline = CreateZI1(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("ZI1の作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("ZI1の作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                    retline = CreateByoORC(iByomei);
                    if (retline != "")
                    {
                        this.WriteLine(wSend, retline);
                    }
                    else
                    {
                        if (this.bNowAutoMode)
                        {
                            this.frmLog.SetInfo("ORCの作成に失敗しました。この患者の病名出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("ORCの作成に失敗しました");
                        }
                        this.toolStripStatusLabel1.Text = "";
                        return;
                    }

                }
                #endregion データライン作成

                toolStripStatusLabel1.Text = "";
                // The same closing character 28 plus carriage return is written when fscr is 1.
                if (setdoc.appSettings.fscr == 1)
                {
                    wSend.Write((char)28 + "\r");
                }

                // The writer is closed before any copy, merge or FTP call reads the temp file.
                wSend.Close();

                string oldName = sPatientNo2 + "_-_PPR-01_*";   //現存のファイル

                bool fileflag = true;

                //ファイル作成周りの処理
                bRenameFlg = true;
                if (fileflag == true)
                {
                    //トランザクションreplace継続モードの場合＝＞設定NG、nullの場合は通常モードで稼動
                    if (this.setdoc.appSettings.isTransaction == 1)
                    {
                        // Produces the same 15-digit order field and header layout as the
                        // transaction branch of CreateByomeiFile.
                        string sOrderNO = string.Format("{0:D15}", lOrderNO);

                        string strFolder = "#SSMIX,2.00," + this.setdoc.appSettings.HospID + "," + sPatientNo2 + ",-,PPR-01," + sOrderNO + ",INS," + this.setdoc.appSettings.SinryoKa + "," + sDatehms;
                        this.MargeTransaction(sFullPath, strFolder);
                        frmLog.SetInfo("病名ファイル作成：" + sTRFileName);
                    }
                    else
                    {
                        string sFolder = this.setdoc.appSettings.OutFolder + "\\";
                        if (this.setdoc.appSettings.isSubFolder == 1)
                        {
                            sFolder = sFolder + sDate;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                        }
                        // Builds the same SS-MIX2 style tree as CreateByomeiFile, using the padded
                        // number split into two three-character parts.
                        if (this.setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            string sDir1, sDir2, sDir3;
                            sDir1 = sPatientNo2.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : sPatientNo2.PadRight(6).Substring(0, 3).Trim();
                            sDir2 = sPatientNo2.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : sPatientNo2.PadRight(6).Substring(3, 3).Trim();
                            sDir3 = "PPR-01";
                            // Here sDate becomes "-" both for the fourth tree level and for the
                            // FTPFileCopy call below.
                            sDate = "-";
                            sFolder = sFolder + "\\" + sDir1;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + sDir2;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + sPatientNo2;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }
                            sFolder = sFolder + "\\" + sDate;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }

                            sFolder = sFolder + "\\" + sDir3;
                            if (System.IO.Directory.Exists(sFolder) == false)
                            {
                                System.IO.Directory.CreateDirectory(sFolder);
                            }


                        }
                        // Renaming follows the same rule: the last "_1" in each matching path is
                        // replaced by "_2" before the new file is copied.
                        string[] arFiles = Directory.GetFiles(
                                sFolder,
                                oldName,
                                System.IO.SearchOption.TopDirectoryOnly);

                        foreach (string fileName in arFiles)
                        {
                            if (fileName.LastIndexOf("_1") > 0)
                            {
                                File.Move(fileName,
                                    fileName.Substring(0, fileName.LastIndexOf("_1")) + "_2");
                            }
                        }

                        System.IO.File.Copy(sFullPath, sFolder + @"\" + filename);
                        //病名情報を出力しました。
                        frmLog.SetInfo("病名ファイル作成：" + filename);
                    }

                    //FTP出力する
                    {
                        string strAction = "PPR-01";

                        // FTP gets "-" as the date in tree mode and yyyyMMdd otherwise.
                        FTPFileCopy(sFullPath, sPatientNo2, sDate, strAction);
                    }
                }
                bRenameFlg = false;

                // The temp file is removed only after a successful pass through all output steps.
                System.IO.File.Delete(sFullPath);
            }
            catch (System.Exception EX)
            {
                toolStripStatusLabel1.Text = "";
                // The method name in the log entry is the only text that tells this builder's
                // errors apart from CreateByomeiFile's.
                WriteLog(1, "QuarivoCreateByomeiFile エラー", EX.Message);
            }
        }

        #endregion

        #region 薬歴ファイル
        /// <summary>
        /// 薬歴ファイルを作成する
        /// </summary>
        private void CreateYakurekiFile()
        {
            // Writes one RDE^O11 order file for each run of equal slip numbers in ArrYakuCheck.
            // ArrYakuCheck and ArrYakureki are both read at the same index. Each file gets MSH,
            // PID and PV1 once, then ORC, RXE, TQ1 and RXR for every entry of the run. The file is
            // then merged or copied, sent by FTP and deleted before the next run begins.
            try
            {
                toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
                aTouyakuKaisu.Clear();

                //薬歴ファイルを作成する
                this.bGetYakurekiFlg = true;
                // aTouyakuKaisu is cleared and bGetYakurekiFlg is raised before CreateYakurekiList
                // is called. ArrYakuCheck and ArrYakureki are read only after that call.
                CreateYakurekiList();     //薬歴リストを作成する

                // An empty ArrYakuCheck returns before any encoding or file work.
                if (this.ArrYakuCheck.Count == 0)
                    return;

                // 出力ファイル作成
                Encoding cSendEncode;
                // Encoding is chosen once and shared by every group file, using the same rules as
                // the diagnosis builders.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    cSendEncode = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        cSendEncode = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    cSendEncode = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    cSendEncode = Encoding.GetEncoding("csISO2022JP");
                }

                // Denno holds the slip number of the group last written; -1 makes the first entry
                // start a group. Example: for ArrYakuCheck 5, 5, 7, two files are written, one for
                // entries 0 to 1 and one for entry 2. A 5 appearing after the 7 would start a
                // third file, because only a change from the previous group is detected.
                int Denno = -1;

                // bRenameFlg is raised once for all groups and lowered after the loop ends.
                bRenameFlg = true;
                //データ数文繰り返し
                for (int i = 0; i < ArrYakuCheck.Count; i++)
                {
                    // int.Parse throws on a non-numeric entry, and the exception ends the whole
                    // method through the catch.
                    int denno = int.Parse(this.ArrYakuCheck[i].ToString());
                    // Entries whose number equals Denno were already written by the inner loop of
                    // their group, so they are skipped here.
                    if (Denno != denno)
                    {
                        // 現在の日時
                        DateTime cDateTime = DateTime.Now;

                        // 年月日(yyyyMMdd)
                        string strDateYMD = string.Format("{0:yyyyMMdd}", cDateTime);
                        // 年月日時分秒(yyyyMMddHHmmss.fff)
                        string strDateYMDHms = string.Format("{0:yyyyMMddHHmmss.fff}", cDateTime);
                        //ピリオドを除外
                        strDateYMDHms = strDateYMDHms.Replace(".", "");
                        // 年月日(yyMMdd)・・ファイル名でのみ使用
                        string strDateYMDfilename = string.Format("{0:yyMMdd}", cDateTime);

                        Denno = denno;
                        // Header data for the group, including date and slip number, comes from
                        // ArrYakureki at the group's first index i.
                        SinryoData data = (SinryoData)this.ArrYakureki[i];

                        // When Sryymd is set, both date forms switch from today to that treatment
                        // date; an empty Sryymd keeps today's date. DateTime.Parse follows the
                        // current culture and throws on a value it cannot parse.
                        if (data.Sryymd != "")
                        {
                            DateTime cSryDate = DateTime.Parse(data.Sryymd);
                            // 年月日(yyyyMMdd)
                            strDateYMD = cSryDate.ToString("yyyyMMdd");
                            strDateYMDfilename = cSryDate.ToString("yyMMdd");
                            //現在の伝票番号15桁作成
                            //方法　＝＞　　診療日yyMMdd + 伝票番号（右から7桁、０埋め＝＞計13桁）+ 01(移動先ソース)
                        }

                        //現在の伝票番号15桁作成(13桁目までを日付(yymmdd)と送信Noの右7桁)
                        string strDenText = data.DenpyoNo.ToString();
                        // Only the last seven characters of the slip number are kept, so DenpyoNo
                        // 123456789 keeps 3456789. A shorter one is zero-padded, so 42 becomes
                        // 0000042. Adding the six-digit yyMMdd prefix and the "01" suffix gives a
                        // 15-character slip field.
                        if (strDenText.Length > 7)
                        {
                            strDenText = strDenText.Substring(strDenText.Length - 7);
                        }
                        strDenText = strDateYMDfilename + strDenText.PadLeft(7, '0') + "01";
                        if (strDenText.Length > 15)
                        {
                            strDenText = strDenText.Substring(strDenText.Length - 15);
                        }
                        else
                        {
                            strDenText = strDenText.PadLeft(15, '0');
                        }
                        //ORCとRXR送る現在の伝票番号(15桁以下を)
                        //Write時と同じ生成方法で作成
                        string sDenpyoNo13 = strDenText.Substring(strDenText.Length - 13);

                        /************************ファイル作成****************************************/

                        // 患者ID
                        string sPatientNo1 = CurrentPatientID;
                        // The same padding rules as the diagnosis builders, applied again for each
                        // group.
                        string sPatientNo2 = CurrentPatientID;
                        if (setdoc.appSettings.isZero == 1)//ゼロ埋めを使う場合
                        {
                            if (sPatientNo1.Length < setdoc.appSettings.Keta)
                            {
                                char[] cZero = setdoc.appSettings.Zeroume.ToCharArray();
                                if (setdoc.appSettings.ZeroPlace == 0)
                                    sPatientNo1 = sPatientNo1.PadLeft(setdoc.appSettings.Keta, cZero[0]);
                                else
                                    sPatientNo1 = sPatientNo1.PadRight(setdoc.appSettings.Keta, cZero[0]);
                            }
                            sPatientNo2 = sPatientNo1;

                        }
                        //一時ファイルへ薬歴ファイルを作成する
                        string filename = sPatientNo2 + "_" + strDateYMD + "_OMP-01_" + strDenText + "_" + strDateYMDHms + "_-_1";

                        StreamWriter wSend;

                        // Each group gets its own temp file. It is written, output and deleted
                        // before the next group starts.
                        string sFullPath = System.IO.Path.GetTempPath() + @"\" + filename;
                        wSend = new StreamWriter(sFullPath, false, cSendEncode);

                        //*************************************************************
                        // データラインを作成
                        //一行目MSH作成


                        string retline = CreateMSH(strDateYMD, "RDE^O11^RDE_O11", cDateTime);
                        // MSH uses message type RDE^O11^RDE_O11 and the group's date. PID and then
                        // PV1 follow, once per file.
                        if (retline != "")
                        {
                            this.WriteLine(wSend, retline);
                        }
                        else
                        {
                            if (this.bNowAutoMode)
                            {
                                this.frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            this.toolStripStatusLabel1.Text = "";
                            return;
                        }


                        //PID作成   
                        retline = CreatePID();
                        if (retline != "")
                        {
                            this.WriteLine(wSend, retline);
                        }
                        else
                        {
                            if (this.bNowAutoMode)
                            {
                                this.frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("PIDの作成に失敗しました");
                            }
                            this.toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //PV1作成   
                        retline = CreatePV1();
                        if (retline != "")
                        {
                            this.WriteLine(wSend, retline);
                        }
                        else
                        {
                            if (this.bNowAutoMode)
                            {
                                this.frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("PV1の作成に失敗しました");
                            }
                            this.toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //***********************データ行作成本体　伝票番号でまとめて送信（retline初期化）
                        for (int j = i; j < ArrYakuCheck.Count; j++)
                        {
                            // The inner loop starts at the group's first index and stops at the
                            // first different slip number or at the end of the list. Each entry
                            // adds ORC, RXE, TQ1 and RXR in that order. ORC receives the
                            // 13-character slip value; the other builders get only the index.
                            if (denno != int.Parse(this.ArrYakuCheck[j].ToString()))
                                break;
                            retline = CreateORC(j, sDenpyoNo13);

                            if (retline != "")
                            {
                                this.WriteLine(wSend, retline);
                            }
                            else
                            {
                                if (this.bNowAutoMode)
                                {
                                    this.frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");
                                }
                                this.toolStripStatusLabel1.Text = "";
                                return;
                            }

                            retline = CreateRXE(j);
                            if (retline != "")
                            {
                                this.WriteLine(wSend, retline);
                            }
                            else
                            {
                                if (this.bNowAutoMode)
                                {
                                    this.frmLog.SetInfo("RXEの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("RXEの作成に失敗しました");
                                }
                                this.toolStripStatusLabel1.Text = "";
                                return;
                            }

                            retline = CreateTQ1(j);
                            if (retline != "")
                            {
                                this.WriteLine(wSend, retline);
                            }
                            else
                            {
                                if (this.bNowAutoMode)
                                {
                                    this.frmLog.SetInfo("TQ1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("TQ1の作成に失敗しました");
                                }
                                this.toolStripStatusLabel1.Text = "";
                                return;
                            }

                            retline = CreateRXR(j);
                            if (retline != "")
                            {
                                this.WriteLine(wSend, retline);
                            }
                            else
                            {
                                if (this.bNowAutoMode)
                                {
                                    this.frmLog.SetInfo("RXRの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("RXRの作成に失敗しました");
                                }
                                this.toolStripStatusLabel1.Text = "";
                                return;
                            }
                        }
                        // The closing character 28 plus carriage return is written once per group
                        // file when fscr is 1.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            wSend.Write((char)28 + "\r");
                        }


                        wSend.Close();

                        // Matches share patient, date, OMP-01 and the full slip field. Only
                        // earlier files of this same group are therefore renamed to _2.
                        string oldName = sPatientNo2 + "_" + strDateYMD + "_OMP-01_" + strDenText + "_*";

                        bool fileflag = true;

                        #region ファイル作成周りの処理
                        if (fileflag == true)
                        {
                            //トランザクションreplace継続モードの場合＝＞設定NG、nullの場合は通常モードで稼動
                            if (this.setdoc.appSettings.isTransaction == 1)
                            {
                                // For orders, lOrderNO is padded to 13 digits and "01" is
                                // appended, giving 15 characters: 42 becomes 000000000004201. The
                                // header's date field holds strDateYMD instead of "-".
                                string sOrderNO = string.Format("{0:D13}", lOrderNO) + "01";
                                string strFolder = "#SSMIX,2.00," + this.setdoc.appSettings.HospID + "," + sPatientNo2 + "," + strDateYMD + ",OMP-01," + sOrderNO + ",INS," + this.setdoc.appSettings.SinryoKa + "," + strDateYMDHms;
                                this.MargeTransaction(sFullPath, strFolder);
                                frmLog.SetInfo("薬歴オーダー情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {
                                string sFolder = this.setdoc.appSettings.OutFolder + "\\";
                                if (this.setdoc.appSettings.isSubFolder == 1)
                                {
                                    sFolder = sFolder + strDateYMD;
                                    if (System.IO.Directory.Exists(sFolder) == false)
                                    {
                                        System.IO.Directory.CreateDirectory(sFolder);
                                    }
                                }
                                // This tree uses the real yyyyMMdd date as its fourth level
                                // (sDir4), not "-", and OMP-01 as its fifth.
                                if (this.setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    string sDir1, sDir2, sDir3, sDir4;
                                    sDir1 = sPatientNo2.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : sPatientNo2.PadRight(6).Substring(0, 3).Trim();
                                    sDir2 = sPatientNo2.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : sPatientNo2.PadRight(6).Substring(3, 3).Trim();
                                    sDir3 = "OMP-01";
                                    sDir4 = strDateYMD;

                                    sFolder = sFolder + "\\" + sDir1;
                                    if (System.IO.Directory.Exists(sFolder) == false)
                                    {
                                        System.IO.Directory.CreateDirectory(sFolder);
                                    }

                                    sFolder = sFolder + "\\" + sDir2;
                                    if (System.IO.Directory.Exists(sFolder) == false)
                                    {
                                        System.IO.Directory.CreateDirectory(sFolder);
                                    }

                                    sFolder = sFolder + "\\" + sPatientNo2;
                                    if (System.IO.Directory.Exists(sFolder) == false)
                                    {
                                        System.IO.Directory.CreateDirectory(sFolder);
                                    }
                                    sFolder = sFolder + "\\" + sDir4;
                                    if (System.IO.Directory.Exists(sFolder) == false)
                                    {
                                        System.IO.Directory.CreateDirectory(sFolder);
                                    }

                                    sFolder = sFolder + "\\" + sDir3;
                                    if (System.IO.Directory.Exists(sFolder) == false)
                                    {
                                        System.IO.Directory.CreateDirectory(sFolder);
                                    }
                                }
                                // Only the top level of the final folder is searched, as in the
                                // diagnosis builders.
                                string[] arFiles = Directory.GetFiles(
                                        sFolder,
                                        oldName,
                                        System.IO.SearchOption.TopDirectoryOnly);

                                foreach (string fileName in arFiles)
                                {
                                    if (fileName.LastIndexOf("_1") > 0)
                                    {
                                        File.Move(fileName,
                                            fileName.Substring(0, fileName.LastIndexOf("_1")) + "_2");
                                    }
                                }

                                // The new _1 file is copied in after older versions have been
                                // renamed; an existing file with the same name makes File.Copy
                                // throw.
                                System.IO.File.Copy(sFullPath, sFolder + @"\" + filename);
                                //薬歴オーダー情報を出力しました。
                                frmLog.SetInfo("薬歴オーダー情報ファイル作成：" + filename);
                            }

                            //FTP出力する
                            {
                                string strAction = "OMP-01";
                                // FTP receives the group date; unlike the diagnosis builders, this
                                // date is never replaced by "-".
                                FTPFileCopy(sFullPath, sPatientNo2, strDateYMD, strAction);
                            }
                        }
                        #endregion
                        // The delete runs once per group inside the loop, after that group's
                        // output steps.
                        System.IO.File.Delete(sFullPath);
                    }
                }
                bRenameFlg = false;
                // The status label is cleared only after every group has been processed.
                toolStripStatusLabel1.Text = "";
            }
            catch (System.Exception EX)
            {
                // An exception in one group ends the method, so any later groups are not written.
                toolStripStatusLabel1.Text = "";

                WriteLog(1, "CreateYakurekiFile エラー", EX.Message);
            }
        }
        #endregion
    }
}
