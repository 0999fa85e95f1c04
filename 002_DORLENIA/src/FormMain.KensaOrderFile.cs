/*
 * Writes one HL7 v2 laboratory message file for each row of the exam header list, all for the
 * current patient. Each method first refills listView3 through CreateKensaHeadList and picks the
 * text encoding from settings. For each row it writes MSH, PID and PV1 segments to a file in the
 * temp folder, then SPM, ORC, OBR and OBX segments built from the records that
 * dbAccess.GetKensaDetail returns, grouped by a material code looked up in KensaList. The finished
 * file is either merged through MargeTransaction or copied into an output folder tree, then handed
 * to FTPFileCopy and deleted. CreateKensaOrderFile096 and QuarivoCreateKensaOrderFile write
 * OML^O33 order messages and group segments differently, while CreateKensaJissiFile writes OUL^R22
 * messages under the OML-11 label. A segment builder that returns an empty string ends the whole
 * method, and exceptions are logged through WriteLog rather than rethrown.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DORLENIA
{
    public partial class FormMain : Form
    {
        // MDCnet出力先振り分けモードのオーダ情報出力
        private void CreateKensaOrderFile096()
        {
            try
            {
                //検査ヘッダー情報一覧
                bGetKensaFlg = true;
                // CreateKensaHeadList refills listView3 with the header rows. The loop below reads
                // CurKensaHeadData with the same index i as listView3, so it must hold one entry
                // per listView3 row, in the same order.
                CreateKensaHeadList();
                // An empty list ends the method before the status text changes or any file is
                // created.
                if (listView3.Items.Count <= 0)
                    return;

                toolStripStatusLabel1.Text = "検査オーダー情報の作成中．．．";

                // Encode selects the writer's encoding: "utf8", "sjis", or any other value, which
                // falls through to ISO-2022-JP. With utf8, BOM equal to 1 swaps in a UTF8Encoding
                // built with false, which writes no byte order mark. The encoding from
                // GetEncoding("UTF-8") makes StreamWriter write one at the start of each new file.
                Encoding enc;
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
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
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                bRenameFlg = true;
                // Each listView3 row becomes one message file. Every row uses CurrentPatientID, so
                // all files written by one call belong to the same patient.
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    //検査依頼日時：latestOrderDate(yyyyMd)
                    DateTime dtNow = DateTime.Now;
                    string latestOrderDate = String.Format("{0:yyyyMMdd}", dtNow);
                    // The ".fff" fraction is formatted and the dot is then removed, giving a
                    // 17-digit stamp of date, time and milliseconds. For 13:05:09.042 the time
                    // part reads 130509042. The stamp keeps file names apart down to the
                    // millisecond and is repeated in the transaction keyword.
                    string Filetime = String.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
                    Filetime = Filetime.Replace(".", "");

                    // Column 1 is parsed as a date, column 6 is the order number passed to
                    // GetKensaDetail, and column 7 is the header number that forms the sequence
                    // part of the file name. When column 1 is empty, the file date stays at
                    // today's date taken from dtNow.
                    string KensaDate = listView3.Items[i].SubItems[1].Text;
                    string OutSideNo = listView3.Items[i].SubItems[6].Text;
                    string HeadNo = listView3.Items[i].SubItems[7].Text;
                    if (KensaDate != "")
                    {
                        // DateTime.Parse uses the current culture. Text it cannot read throws, and
                        // the outer catch then logs the error and ends the method, so the
                        // remaining rows are not written.
                        DateTime dt = DateTime.Parse(KensaDate);
                        latestOrderDate = dt.ToString("yyyyMMdd");
                    }
                    // The header number is left-padded with zeros to 15 characters, and a longer
                    // value keeps only its last 15. "123" becomes "000000000000123", while
                    // "12345678901234567" becomes "345678901234567".
                    string latestSeqNo = HeadNo.ToString().PadLeft(15, '0');
                    if (latestSeqNo.Length > 15)
                    {
                        latestSeqNo = latestSeqNo.Substring(latestSeqNo.Length - 15);
                    }

                    // ゼロ埋め
                    string ptId = CurrentPatientID;
                    string ptIdOld = CurrentPatientID;
                    // When isZero is 1 and the id is shorter than Keta, the id is padded to Keta
                    // with the first character of Zeroume. The padding goes on the left when
                    // ZeroPlace is 0 and on the right otherwise. With Keta 10 and Zeroume "0", id
                    // "1234" becomes "0000001234" or "1234000000". An id that is already Keta
                    // characters or longer is left unchanged, and an empty Zeroume makes zk[0]
                    // throw into the outer catch.
                    if (setdoc.appSettings.isZero == 1)
                    {
                        if (ptId.Length < setdoc.appSettings.Keta)
                        {
                            char[] zk = setdoc.appSettings.Zeroume.ToCharArray();
                            if (setdoc.appSettings.ZeroPlace == 0)
                            {
                                ptId = ptId.PadLeft(setdoc.appSettings.Keta, zk[0]);
                            }
                            else
                            {
                                ptId = ptId.PadRight(setdoc.appSettings.Keta, zk[0]);
                            }
                            // ptIdOld and ptId start equal and are updated together here. The file
                            // name, the existing-file pattern, the folder tree and the keyword
                            // therefore all use the same padded id.
                            ptIdOld = ptId;
                        }
                    }

                    // The name has the form id_date_OML-01_sequence_stamp_-_1. The trailing _1 is
                    // what the rename step below looks for when an earlier file for the same id,
                    // date and sequence is already in the output folder.
                    string fileName = ptIdOld + "_" + latestOrderDate + "_OML-01_" + latestSeqNo + "_" + Filetime + "_-_1";
                    string tempFile = Path.GetTempPath() + @"\" + fileName;
                    // The message is assembled in the temp folder and is copied or merged only
                    // once it is complete. The false argument truncates any file of the same name
                    // instead of appending to it.
                    StreamWriter sw = new StreamWriter(tempFile, false, enc);

                    //MSHの作成
                    string fMSH = CreateMSH(latestOrderDate, "OML^O33^OML_O33", dtNow);
                    // Segments go out in a fixed order: MSH, PID, PV1, then the specimen groups.
                    // CreateMSH receives the file date, the OML^O33 message type and the same
                    // dtNow used for the file stamp. WriteLine here is this class's own helper
                    // taking the writer.
                    if (fMSH != "")
                    {
                        WriteLine(sw, fMSH);
                    }
                    else
                    {
                        // An empty segment string means its builder failed. In automatic mode the
                        // message goes to frmLog; otherwise it appears in a message box. The
                        // return leaves the whole method, so later header rows are not processed.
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

                    //PIDの作成
                    string fPID = CreatePID();
                    if (fPID != "")
                    {
                        WriteLine(sw, fPID);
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

                    //PV1の作成
                    string fPV1 = CreatePV1();
                    if (fPV1 != "")
                    {
                        WriteLine(sw, fPV1);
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

                    //検査詳細情報取得
                    int iSPMCount = 1;
                    string strLastOutSideNo = "";
                    // Detail records are fetched by the date text from column 1, the unpadded
                    // CurrentPatientID and the row's order number. An empty result produces a file
                    // that holds only MSH, PID and PV1.
                    KensaDetailData[] theKensaDetailData = dbAccess.GetKensaDetail(KensaDate, CurrentPatientID, OutSideNo);
                    // 材料コード部位数分
                    for (int j = 0; j < theKensaDetailData.Length; j++)
                    {
                        string sEditKensaCode = theKensaDetailData[j].EditKensaCode;
                        // The KensaList entry for the edited exam code is turned into a string,
                        // and its characters at index 9 to 11 become the material code. A value
                        // shorter than 12 characters makes Substring throw. When the lookup gives
                        // null, the ZairyoCode already in the record is kept.
                        object objZairyoCode = KensaList[sEditKensaCode];
                        // 検査マスタに存在する
                        if (objZairyoCode != null)
                        {
                            theKensaDetailData[j].ZairyoCode = objZairyoCode.ToString().Substring(9, 3);
                        }
                    }
                    // 材料コードソート
                    Array.Sort(theKensaDetailData);
                    string strZairyoCode = "";
                    int iZairyoCount = 1;
                    int iKensaCount = 1;
                    // An SPM segment, numbered by iSPMCount, opens a new group each time the
                    // material code changes. The first record always opens one because iSPMCount
                    // is still 1. For sorted codes A, A, B the output is SPM 1, ORC, OBR 1, OBX 1,
                    // OBX 2, then SPM 2, ORC, OBR 1, OBX 1.
                    for (int j = 0; j < theKensaDetailData.Length; j++)
                    {
                        // SPM作成
                        if (strZairyoCode != theKensaDetailData[j].ZairyoCode || iSPMCount == 1)
                        {
                            // SaisyuDay is taken from the header entry at the same index as the
                            // current listView3 row.
                            string fSPM = CreateSPM(theKensaDetailData[j], iSPMCount, CurKensaHeadData[i].SaisyuDay);
                            if (fSPM != "")
                            {
                                WriteLine(sw, fSPM);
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
                            strZairyoCode = theKensaDetailData[j].ZairyoCode;
                            // Clearing strLastOutSideNo and resetting iZairyoCount to 1 makes the
                            // ORC and OBR block below run for the record that opened this group.
                            strLastOutSideNo = "";
                            // SPM番号
                            iSPMCount++;
                            iZairyoCount = 1;
                        }

                        // OBR作成
                        if (strLastOutSideNo != OutSideNo || iZairyoCount == 1)
                        {
                            //ORCの作成
                            string fORC = CreateKensaORC(theKensaDetailData[j]);
                            if (fORC != "")
                            {
                                WriteLine(sw, fORC);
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

                            // This method writes the ORC before the OBR; the other two methods
                            // write the OBR first.
                            string fOBR = CreateOBR(theKensaDetailData[j], iZairyoCount, CurKensaHeadData[i].SaisyuDay, KensaDate);
                            if (fOBR != "")
                            {
                                WriteLine(sw, fOBR);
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
                            // OutSideNo does not change inside this loop. Once it is stored here,
                            // the ORC and OBR block is skipped for the rest of the material group,
                            // so iZairyoCount only goes from 1 to 2 and each OBR is built with
                            // number 1.
                            strLastOutSideNo = OutSideNo;
                            iZairyoCount++;
                            // OBRの項番
                            iKensaCount = 1;
                        }

                        //OBXの作成
                        string fOBX = CreateOBX(theKensaDetailData[j], iKensaCount, CurKensaHeadData[i].SaisyuDay);
                        // OBX numbers restart at 1 after each OBR and count every detail record in
                        // that group, so the second A record in the trace above becomes OBX 2.
                        if (fOBX != "")
                        {
                            WriteLine(sw, fOBX);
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
                        // OBXの項番
                        iKensaCount++;
                    }
                    // When fscr is 1 the file ends with 0x1C and a carriage return, the MLLP
                    // end-of-block trailer. Otherwise the file ends after the last segment written
                    // by WriteLine.
                    if (setdoc.appSettings.fscr == 1)
                    {
                        sw.Write(@"" + (char)0x1c + "\r");
                    }
                    // The writer must be closed before the file is merged, copied or sent, so that
                    // all buffered text is on disk.
                    sw.Close();

                    // This wildcard pattern matches any earlier file for the same id, date and
                    // sequence, whatever its time stamp. It is used below to find files to rename.
                    string chk_temp_file_path = ptIdOld + "_" + latestOrderDate + "_" + "OML-01_" + latestSeqNo + "_*";

                    bool isOutput = true;

                    if (isOutput)
                    {

                        //ファイル出力
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            // The transaction keyword numbers the order with lOrderNO padded to 15
                            // digits, so 42 gives 000000000000042. This differs from the
                            // header-based latestSeqNo used in the file name. The keyword also
                            // carries HospID, the padded ptId, SinryoKa and the millisecond stamp.
                            String seqno = String.Format("{0:D15}", lOrderNO);
                            String keyword = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + ptId + "," + latestOrderDate
                                + ",OML-01,"
                                + seqno + ",INS,"
                                + setdoc.appSettings.SinryoKa + "," + Filetime;
                            // In transaction mode no output folder is built and no earlier file is
                            // renamed. The log line shows sTRFileName, not the temp file name.
                            MargeTransaction(tempFile, keyword);
                            frmLog.SetInfo("検査オーダー情報ファイル作成：" + sTRFileName);
                        }
                        else
                        {
                            // The path is built step by step from OutFolder: an optional date
                            // subfolder, then, when isSSMIX2Folder is 1, a five-level tree. Each
                            // level is created if it is absent before the next is appended.
                            string OutFile = setdoc.appSettings.OutFolder + @"\";
                            if (setdoc.appSettings.isSubFolder == 1)
                            {
                                OutFile = OutFile + latestOrderDate;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                            }
                            if (setdoc.appSettings.isSSMIX2Folder == 1)
                            {
                                // The id is padded with spaces to at least six characters. Its
                                // first three characters name the first level and the next three
                                // name the second, with "-" standing in for a blank part. Id
                                // "12345" gives 123 and 45; id "12" gives 12 and -. An id longer
                                // than six characters contributes only its first six here, while
                                // the third level holds the whole id.
                                string Folder1 = ptId.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : ptId.PadRight(6).Substring(0, 3).Trim();
                                string Folder2 = ptId.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : ptId.PadRight(6).Substring(3, 3).Trim();
                                string Folder3 = "OML-01";

                                // The tree is first three, next three, full id, date, then the
                                // OML-01 label. For id 12345 the file lands under 123, 45, 12345,
                                // the date and OML-01 inside the output folder.
                                OutFile = OutFile + @"\" + Folder1;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + Folder2;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + ptId;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + latestOrderDate;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + Folder3;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                            }
                            // Only the final folder is searched. Each earlier file for this order
                            // whose path contains _1 is renamed by cutting at the last _1 and
                            // appending _2, so a name ending in _-_1 ends in _-_2 afterwards.
                            // File.Move throws if that _2 name already exists.
                            string[] foundFile = System.IO.Directory.GetFiles(OutFile, chk_temp_file_path, SearchOption.TopDirectoryOnly);
                            foreach (string fpath in foundFile)
                            {
                                if (fpath.LastIndexOf("_1") > 0)
                                {
                                    System.IO.File.Move(fpath, fpath.Substring(0, fpath.LastIndexOf("_1")) + "_2");
                                }
                            }

                            // File.Copy is called without overwrite, so an existing file with the
                            // same millisecond-stamped name makes it throw. Copying rather than
                            // moving leaves the temp file in place for FTPFileCopy.
                            System.IO.File.Copy(tempFile, OutFile + @"\" + fileName);
                            frmLog.SetInfo("検査オーダー情報ファイル作成：" + fileName);
                        }

                        // MDCnet単独運用FTP受信対応
                        String devNo = "OML-01";
                        // FTPFileCopy runs in both output modes. It receives the temp path, the
                        // padded id, the date and the OML-01 label, and it has to run before the
                        // temp file is deleted below.
                        FTPFileCopy(tempFile, ptId, latestOrderDate, devNo);
                    }
                    // 一時ファイルは削除する
                    System.IO.File.Delete(tempFile);
                }
                // Reached only after every row has been written.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception e)
            {
                toolStripStatusLabel1.Text = "";
                // Any exception ends all remaining rows, whether it comes from parsing, Substring,
                // padding or file IO. Only e.Message is logged, at level 1, together with the
                // method name.
                WriteLog(1, "CreateKensaOrderFile096 エラー", e.Message);
                return;
            }
        }
        // ミカン基本版オーダ情報出力
        private void QuarivoCreateKensaOrderFile()
        {
            // Follows the same steps as CreateKensaOrderFile096 for the header list, encoding,
            // file naming, output and cleanup. It differs in using QuarivoCreatePID and in how
            // detail records are grouped into SPM, OBR and ORC segments.
            try
            {
                //検査ヘッダー情報一覧
                bGetKensaFlg = true;
                CreateKensaHeadList();
                if (listView3.Items.Count <= 0)
                    return;

                toolStripStatusLabel1.Text = "検査オーダー情報の作成中．．．";

                Encoding enc;
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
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
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                bRenameFlg = true;
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    //検査依頼日時：latestOrderDate(yyyyMd)
                    DateTime dtNow = DateTime.Now;
                    string latestOrderDate = String.Format("{0:yyyyMMdd}", dtNow);
                    string Filetime = String.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
                    Filetime = Filetime.Replace(".", "");

                    string KensaDate = listView3.Items[i].SubItems[1].Text;
                    string OutSideNo = listView3.Items[i].SubItems[6].Text;
                    string HeadNo = listView3.Items[i].SubItems[7].Text;
                    if (KensaDate != "")
                    {
                        DateTime dt = DateTime.Parse(KensaDate);
                        latestOrderDate = dt.ToString("yyyyMMdd");
                    }
                    string latestSeqNo = HeadNo.ToString().PadLeft(15, '0');
                    if (latestSeqNo.Length > 15)
                    {
                        latestSeqNo = latestSeqNo.Substring(latestSeqNo.Length - 15);
                    }

                    // ゼロ埋め
                    string ptId = CurrentPatientID;
                    string ptIdOld = CurrentPatientID;
                    if (setdoc.appSettings.isZero == 1)
                    {
                        if (ptId.Length < setdoc.appSettings.Keta)
                        {
                            char[] zk = setdoc.appSettings.Zeroume.ToCharArray();
                            if (setdoc.appSettings.ZeroPlace == 0)
                            {
                                ptId = ptId.PadLeft(setdoc.appSettings.Keta, zk[0]);
                            }
                            else
                            {
                                ptId = ptId.PadRight(setdoc.appSettings.Keta, zk[0]);
                            }
                            ptIdOld = ptId;
                        }
                    }

                    // The name layout, the trailing _1 and the millisecond stamp match
                    // CreateKensaOrderFile096, so the rename step treats files from both methods
                    // as the same order.
                    string fileName = ptIdOld + "_" + latestOrderDate + "_OML-01_" + latestSeqNo + "_" + Filetime + "_-_1";
                    string tempFile = Path.GetTempPath() + @"\" + fileName;
                    StreamWriter sw = new StreamWriter(tempFile, false, enc);

                    //MSHの作成
                    String fMSH = CreateMSH(latestOrderDate, "OML^O33^OML_O33", dtNow);
                    if (fMSH != "")
                    {
                        WriteLine(sw, fMSH);
                    }
                    else
                    {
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

                    //PIDの作成
                    String fPID = QuarivoCreatePID();
                    // PID comes from QuarivoCreatePID instead of CreatePID. MSH and PV1 use the
                    // same builders as the other methods.
                    if (fPID != "")
                    {
                        WriteLine(sw, fPID);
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

                    //PV1の作成
                    String fPV1 = CreatePV1();
                    if (fPV1 != "")
                    {
                        WriteLine(sw, fPV1);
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

                    //検査詳細情報取得
                    int iSPMCount = 1;
                    string strLastOutSideNo = "";
                    // The same query and the same empty-result behaviour as in
                    // CreateKensaOrderFile096.
                    KensaDetailData[] theKensaDetailData = dbAccess.GetKensaDetail(KensaDate, CurrentPatientID, OutSideNo);
                    // 材料コード部位数分
                    for (int j = 0; j < theKensaDetailData.Length; j++)
                    {
                        string sEditKensaCode = theKensaDetailData[j].EditKensaCode;
                        object objZairyoCode = KensaList[sEditKensaCode];
                        // 検査マスタに存在する
                        if (objZairyoCode != null)
                        {
                            // Characters at index 9 to 11 of the master value; a value shorter
                            // than 12 characters throws into the outer catch.
                            theKensaDetailData[j].ZairyoCode = objZairyoCode.ToString().Substring(9, 3);
                        }
                    }
                    // 材料コードソート
                    Array.Sort(theKensaDetailData);
                    string strZairyoCode = "";
                    int iZairyoCount = 1;
                    int iKensaCount = 1;
                    // A group opens when the material code changes or when strLastOutSideNo
                    // differs from OutSideNo. The second test is what opens the first group, since
                    // strLastOutSideNo starts empty. If OutSideNo is empty and the first record's
                    // code is also empty, neither test holds, and that record's OBX is written
                    // with no group segments before it.
                    for (int j = 0; j < theKensaDetailData.Length; j++)
                    {
                        // SPM作成
                        if (strZairyoCode != theKensaDetailData[j].ZairyoCode || strLastOutSideNo != OutSideNo)
                        {
                            // Each group writes SPM, then OBR, then ORC, all built from the record
                            // that opened it. For sorted codes A, A, B the output is SPM 1, OBR,
                            // ORC, OBX 1, OBX 2, SPM 2, OBR, ORC, OBX 1.
                            string fSPM = CreateSPM(theKensaDetailData[j], iSPMCount, CurKensaHeadData[i].SaisyuDay);
                            if (fSPM != "")
                            {
                                WriteLine(sw, fSPM);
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

                            // OBRの作成
                            string fOBR = CreateOBR(theKensaDetailData[j], iZairyoCount, CurKensaHeadData[i].SaisyuDay, KensaDate);
                            // iZairyoCount is never changed in this method, so every OBR is built
                            // with number 1.
                            if (fOBR != "")
                            {
                                WriteLine(sw, fOBR);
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

                            //ORCの作成
                            string fORC = CreateKensaORC(theKensaDetailData[j]);
                            if (fORC != "")
                            {
                                WriteLine(sw, fORC);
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
                            strZairyoCode = theKensaDetailData[j].ZairyoCode;
                            // OutSideNo is fixed for this row, so after the first group only a
                            // change of material code opens another one.
                            strLastOutSideNo = OutSideNo;
                            // SPM番号
                            iSPMCount++;
                            // OBX numbering restarts with each group.
                            iKensaCount = 1;
                        }

                        //OBXの作成
                        string fOBX = CreateOBX(theKensaDetailData[j], iKensaCount, CurKensaHeadData[i].SaisyuDay);
                        if (fOBX != "")
                        {
                            WriteLine(sw, fOBX);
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
                        // OBXの項番
                        iKensaCount++;
                    }

                    // The same optional 0x1C and carriage-return trailer as in the other methods.
                    if (setdoc.appSettings.fscr == 1)
                    {
                        sw.Write(@"" + (char)0x1c + "\r");
                    }
                    sw.Close();

                    string chk_temp_file_path = ptIdOld + "_" + latestOrderDate + "_" + "OML-01_" + latestSeqNo + "_*";

                    bool isOutput = true;

                    if (isOutput)
                    {
                        //ファイル出力
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            // The keyword layout matches CreateKensaOrderFile096, including the
                            // OML-01 label and the lOrderNO-based number.
                            String seqno = String.Format("{0:D15}", lOrderNO);
                            String keyword = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + ptId + "," + latestOrderDate
                                + ",OML-01,"
                                + seqno + ",INS,"
                                + setdoc.appSettings.SinryoKa + "," + Filetime;
                            MargeTransaction(tempFile, keyword);
                            frmLog.SetInfo("検査オーダー情報ファイル作成：" + sTRFileName);
                        }
                        else
                        {
                            string OutFile = setdoc.appSettings.OutFolder + @"\";
                            if (setdoc.appSettings.isSubFolder == 1)
                            {
                                OutFile = OutFile + latestOrderDate;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                            }
                            // MCSOMIX対応
                            if (setdoc.appSettings.isSSMIX2Folder == 1)
                            {
                                // The padded id is split into its first three and next three
                                // characters, as in CreateKensaOrderFile096.
                                string Folder1 = ptId.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : ptId.PadRight(6).Substring(0, 3).Trim();
                                string Folder2 = ptId.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : ptId.PadRight(6).Substring(3, 3).Trim();
                                string Folder3 = "OML-01";

                                OutFile = OutFile + @"\" + Folder1;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + Folder2;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + ptId;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + latestOrderDate;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + Folder3;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                            }
                            // Earlier _1 files for this order are renamed to _2 before the new
                            // file is copied in.
                            string[] foundFile = System.IO.Directory.GetFiles(OutFile, chk_temp_file_path, SearchOption.TopDirectoryOnly);
                            foreach (string fpath in foundFile)
                            {
                                if (fpath.LastIndexOf("_1") > 0)
                                {
                                    System.IO.File.Move(fpath, fpath.Substring(0, fpath.LastIndexOf("_1")) + "_2");
                                }
                            }

                            System.IO.File.Copy(tempFile, OutFile + @"\" + fileName);
                            frmLog.SetInfo("検査オーダー情報ファイル作成：" + fileName);
                        }
                        // MDCnet単独運用FTP受信対応
                        String devNo = "OML-01";
                        // The FTP hand-off reads the temp file, so it has to come before the
                        // delete.
                        FTPFileCopy(tempFile, ptId, latestOrderDate, devNo);
                    }
                    // 一時ファイルは削除する
                    System.IO.File.Delete(tempFile);
                }
                // Reached only after every row has been written.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception e)
            {
                toolStripStatusLabel1.Text = "";
                // Only e.Message is logged; rows after the failing one are not written.
                WriteLog(1, "QuarivoCreateKensaOrderFile エラー", e.Message);
                return;
            }
        }
        //検査結果通知情報ファイルの作成
        private void CreateKensaJissiFile()
        {
            // Builds result messages with the same loop, naming and output steps as the order
            // methods. It uses the message type OUL^R22^OUL_R22, the label OML-11 in the file
            // name, keyword and folder, and its own status and log texts.
            try
            {
                //検査ヘッダー情報一覧
                bGetKensaFlg = true;
                CreateKensaHeadList();
                if (listView3.Items.Count <= 0)
                    return;

                toolStripStatusLabel1.Text = "検査結果通知情報の作成中．．．";
                Encoding enc;
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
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
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                bRenameFlg = true;
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    //検査依頼日時：latestOrderDate(yyyyMd)
                    DateTime dtNow = DateTime.Now;
                    string latestOrderDate = String.Format("{0:yyyyMMdd}", dtNow);
                    string Filetime = String.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
                    Filetime = Filetime.Replace(".", "");
                    string KensaDate = listView3.Items[i].SubItems[1].Text;
                    string OutSideNo = listView3.Items[i].SubItems[6].Text;
                    string HeadNo = listView3.Items[i].SubItems[7].Text;

                    if (KensaDate != "")
                    {
                        DateTime dt = DateTime.Parse(KensaDate);
                        latestOrderDate = dt.ToString("yyyyMMdd");
                    }
                    string latestSeqNo = HeadNo.ToString().PadLeft(15, '0');
                    if (latestSeqNo.Length > 15)
                    {
                        latestSeqNo = latestSeqNo.Substring(latestSeqNo.Length - 15);
                    }

                    // ゼロ埋め
                    string ptId = CurrentPatientID;
                    string ptIdOld = CurrentPatientID;
                    if (setdoc.appSettings.isZero == 1)
                    {
                        if (ptId.Length < setdoc.appSettings.Keta)
                        {
                            char[] zk = setdoc.appSettings.Zeroume.ToCharArray();
                            if (setdoc.appSettings.ZeroPlace == 0)
                            {
                                ptId = ptId.PadLeft(setdoc.appSettings.Keta, zk[0]);
                            }
                            else
                            {
                                ptId = ptId.PadRight(setdoc.appSettings.Keta, zk[0]);
                            }
                            ptIdOld = ptId;
                        }
                    }

                    // The OML-11 label also appears in the existing-file pattern, the keyword, the
                    // last folder level and the FTP label, so all of them have to change together.
                    string fileName = ptIdOld + "_" + latestOrderDate + "_OML-11_" + latestSeqNo + "_" + Filetime + "_-_1";
                    string tempFile = Path.GetTempPath() + @"\" + fileName;
                    StreamWriter sw = new StreamWriter(tempFile, false, enc);

                    //MSHの作成
                    String fMSH = CreateMSH(latestOrderDate, "OUL^R22^OUL_R22", dtNow);
                    // CreateMSH receives OUL^R22^OUL_R22 here instead of the order type. PID and
                    // PV1 use the same builders as CreateKensaOrderFile096.
                    if (fMSH != "")
                    {
                        WriteLine(sw, fMSH);
                    }
                    else
                    {
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("MSHの作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("MSHの作成に失敗しました");
                        }
                        toolStripStatusLabel1.Text = "";
                        return;
                    }

                    //PIDの作成
                    String fPID = CreatePID();
                    if (fPID != "")
                    {
                        WriteLine(sw, fPID);
                    }
                    else
                    {
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("PIDの作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("PIDの作成に失敗しました");
                        }
                        toolStripStatusLabel1.Text = "";
                        return;
                    }

                    //PV1の作成
                    String fPV1 = CreatePV1();
                    if (fPV1 != "")
                    {
                        WriteLine(sw, fPV1);
                    }
                    else
                    {
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("PV1の作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                        }
                        else
                        {
                            MessageBox.Show("PV1の作成に失敗しました");
                        }
                        toolStripStatusLabel1.Text = "";
                        return;
                    }

                    //検査詳細情報取得
                    int iSPMCount = 1;
                    string strLastOutSideNo = "";
                    // The same detail query as the order methods, so a result file carries the
                    // same records that the order file for this row would.
                    KensaDetailData[] theKensaDetailData = dbAccess.GetKensaDetail(KensaDate, CurrentPatientID, OutSideNo);
                    // 材料コード部位数分
                    for (int j = 0; j < theKensaDetailData.Length; j++)
                    {
                        string sEditKensaCode = theKensaDetailData[j].EditKensaCode;
                        object objZairyoCode = KensaList[sEditKensaCode];
                        // 検査マスタに存在する
                        if (objZairyoCode != null)
                        {
                            theKensaDetailData[j].ZairyoCode = objZairyoCode.ToString().Substring(9, 3);
                        }
                    }
                    // 材料コードソート
                    Array.Sort(theKensaDetailData);
                    string strZairyoCode = "";
                    int iZairyoCount = 1;
                    int iKensaCount = 1;
                    // Grouping follows CreateKensaOrderFile096: a new SPM on each change of
                    // material code and for the first record, and one OBR and ORC pair per group.
                    for (int j = 0; j < theKensaDetailData.Length; j++)
                    {
                        // SPM作成
                        if (strZairyoCode != theKensaDetailData[j].ZairyoCode || iSPMCount == 1)
                        {
                            string fSPM = CreateSPM(theKensaDetailData[j], iSPMCount, CurKensaHeadData[i].SaisyuDay);
                            if (fSPM != "")
                            {
                                WriteLine(sw, fSPM);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("SPMの作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("SPMの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            strZairyoCode = theKensaDetailData[j].ZairyoCode;
                            // Resetting both values makes the OBR and ORC block run for the record
                            // that opened this group.
                            strLastOutSideNo = "";
                            iSPMCount++;
                            iZairyoCount = 1;
                        }

                        // OBR作成
                        if (strLastOutSideNo != OutSideNo || iZairyoCount == 1)
                        {
                            // Here the OBR comes before the ORC, the reverse of
                            // CreateKensaOrderFile096. For codes A, A, B the output is SPM 1, OBR
                            // 1, ORC, OBX 1, OBX 2, SPM 2, OBR 1, ORC, OBX 1.
                            string fOBR = CreateOBR(theKensaDetailData[j], iZairyoCount, CurKensaHeadData[i].SaisyuDay, KensaDate);
                            if (fOBR != "")
                            {
                                WriteLine(sw, fOBR);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("OBRの作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("OBRの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }


                            //ORCの作成
                            string fORC = CreateKensaORC(theKensaDetailData[j]);
                            if (fORC != "")
                            {
                                WriteLine(sw, fORC);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("ORCの作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            // Because OutSideNo is fixed for the row, this block runs once per
                            // group, and iZairyoCount is back at 1 for each new SPM.
                            strLastOutSideNo = OutSideNo;
                            iZairyoCount++;
                            iKensaCount = 1;
                        }

                        //OBXの作成
                        string fOBX = CreateOBX(theKensaDetailData[j], iKensaCount, CurKensaHeadData[i].SaisyuDay);
                        if (fOBX != "")
                        {
                            WriteLine(sw, fOBX);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("OBXの作成に失敗しました。この患者の検査結果通知情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("OBXの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }
                        iKensaCount++;
                    }
                    // The same optional 0x1C and carriage-return trailer as in the order methods.
                    if (setdoc.appSettings.fscr == 1)
                    {
                        sw.Write(@"" + (char)0x1c + "\r");
                    }
                    sw.Close();
                    // This pattern matches only earlier OML-11 files, so order files with the same
                    // id, date and sequence are never renamed by this method.
                    string chk_temp_file_path = ptIdOld + "_" + latestOrderDate + "_" + "OML-11_" + latestSeqNo + "_*";

                    bool isOutput = true;

                    if (isOutput)
                    {
                        //ファイル出力
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            String seqno = String.Format("{0:D15}", lOrderNO);
                            // The keyword carries OML-11 while the message type is OUL^R22, which
                            // keeps it in line with the file name and folder.
                            String keyword = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + ptId + "," + latestOrderDate
                                + ",OML-11,"
                                + seqno + ",INS,"
                                + setdoc.appSettings.SinryoKa + "," + Filetime;
                            MargeTransaction(tempFile, keyword);
                            frmLog.SetInfo("検査結果通知情報ファイル作成：" + sTRFileName);
                        }
                        else
                        {
                            string OutFile = setdoc.appSettings.OutFolder + @"\";
                            if (setdoc.appSettings.isSubFolder == 1)
                            {
                                OutFile = OutFile + latestOrderDate;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                            }
                            // MCSOMIX対応
                            if (setdoc.appSettings.isSSMIX2Folder == 1)
                            {
                                string Folder1 = ptId.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : ptId.PadRight(6).Substring(0, 3).Trim();
                                string Folder2 = ptId.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : ptId.PadRight(6).Substring(3, 3).Trim();
                                // The final folder level is OML-11, so result files sit beside the
                                // OML-01 order folder under the same date rather than inside it.
                                string Folder3 = "OML-11";
                                OutFile = OutFile + @"\" + Folder1;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + Folder2;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + ptId;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + latestOrderDate;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                                OutFile = OutFile + @"\" + Folder3;
                                if (!System.IO.Directory.Exists(OutFile))
                                {
                                    System.IO.Directory.CreateDirectory(OutFile);
                                }
                            }
                            // An earlier _1 result file for the same order is renamed to _2 before
                            // the new one is copied in.
                            string[] foundFile = System.IO.Directory.GetFiles(OutFile, chk_temp_file_path, SearchOption.TopDirectoryOnly);
                            foreach (string fpath in foundFile)
                            {
                                if (fpath.LastIndexOf("_1") > 0)
                                {
                                    System.IO.File.Move(fpath, fpath.Substring(0, fpath.LastIndexOf("_1")) + "_2");
                                }
                            }
                            // The copy is made without overwrite and leaves the temp file in place
                            // for the FTP hand-off.
                            System.IO.File.Copy(tempFile, OutFile + @"\" + fileName);
                            frmLog.SetInfo("検査結果通知情報ファイル作成：" + fileName);
                        }

                        // MDCnet単独運用FTP受信対応
                        String devNo = "OML-11";
                        // FTPFileCopy receives the OML-11 label here, and it has to run before the
                        // temp file is deleted.
                        FTPFileCopy(tempFile, ptId, latestOrderDate, devNo);
                    }
                    // 一時ファイルは削除する
                    System.IO.File.Delete(tempFile);
                }
                // Reached only after every row has been written.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception e)
            {
                toolStripStatusLabel1.Text = "";
                // Only e.Message is logged, together with the method name; rows after the failing
                // one are not written.
                WriteLog(1, "CreateKensaJissiFile エラー", e.Message);
                return;
            }
        }
    }
}
