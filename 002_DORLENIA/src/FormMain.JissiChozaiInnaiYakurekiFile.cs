using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using log4net;

namespace DORLENIA
{
    /// <summary>
    /// MIレセ連携インタフェースのメイン画面
    /// </summary>
    public partial class FormMain: Form
    {
        /// <summary>
        /// 薬歴情報ファイル作成
        /// </summary>
        private void CreateJissiYakurekiFile()
        {
            // Everything runs inside one try, so a parse failure, a file or folder error, or an
            // out-of-range index lands in the catch at the end; the group being written and all
            // later groups then get no file.
            try
            {
                // Only this method of the three writes a start entry to the log, at level 4.
                WriteLog(4, "実施薬歴作成 開始", "");
                toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
                // Cleared before the list is rebuilt so that entries from an earlier run are gone
                // before CreateInnaiYakurekiList runs.
                aTouyakuKaisu.Clear();

                // 薬歴情報を取得
                bGetYakurekiFlg = true;

                // Expected to fill ArrYakuCheck and ArrYakureki, which the loop below reads at the
                // same index i; the same builder feeds CreateInnaiYakurekiFile, but this method
                // writes every group and adds RXE and TQ1 segments.
                CreateInnaiYakurekiList();

                
                // With nothing in ArrYakuCheck no file is written, no temp file is created and
                // bRenameFlg is left as it was.
                if (ArrYakuCheck.Count == 0)
                {
                    return;
                }

                // 設定で指定されたエンコーディングを取得する
                Encoding EncSh;

                // Encode takes "utf8" or "sjis"; any other value, including an empty one, falls
                // through to ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    // The encoding returned for "UTF-8" carries a byte order mark as its preamble,
                    // so a StreamWriter built on it starts the file with a BOM.
                    EncSh = Encoding.GetEncoding("UTF-8");		// UTF-8

                    if (setdoc.appSettings.BOM==1)
                    {
                        // BOM set to 1 swaps in UTF8Encoding(false), which writes no byte order
                        // mark; any other BOM value keeps the BOM from the line above.
                        EncSh = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    EncSh = Encoding.GetEncoding("Shift-JIS");		// Shift-JIS

                }
                else
                {
                    // ISO-2022-JP is picked by its "csISO2022JP" alias name.
                    EncSh =  Encoding.GetEncoding("csISO2022JP");	// ISO-2022-JP
                }
               
                // ArrYakuCheck values are parsed as row numbers, and -1 does not match any of
                // them, so the first entry always opens a group.
                int iDenpNo = -1;
                // bRenameFlg stays true while the groups are written and is set back to false only
                // after the loop ends normally.
                bRenameFlg = true;

                // Each ArrYakuCheck entry holds a row number; consecutive entries with the same
                // number are one group and one file. Only the first entry of a group passes the
                // check below, and an equal number that comes again after a different one opens a
                // second file.
                for (int i = 0; i < ArrYakuCheck.Count; i++)
                {
                    // Entries are converted through ToString and int.Parse, so a non-numeric entry
                    // throws and ends the run through the catch.
                    int iOyaIndex = int.Parse(ArrYakuCheck[i].ToString());
                    if (iDenpNo != iOyaIndex)
                    {
                        // The time is taken fresh for each group, so every file of this method
                        // gets its own timestamp and MSH time.
                        DateTime dtNow = DateTime.Now;
                        string sDateNow = string.Format("{0:yyyyMMdd}", dtNow);
                        // Formatting as yyyyMMddHHmmss.fff and then removing the dot gives a
                        // 17-digit stamp down to the millisecond, which is used in the file name
                        // and in the #SSMIX header.
                        string sDateTimeNow = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
                        sDateTimeNow = sDateTimeNow.Replace(".", "");
                        // Six-digit yyMMdd value that is used as the prefix of the filler number.
                        string sSryym6 = string.Format("{0:yyMMdd}", dtNow);
                        iDenpNo = iOyaIndex;

                        // Reads the SinryoData at the first row of the group; its Sryymd and
                        // DenpyoNo stand for the whole group.
                        SinryoData obj = (SinryoData)ArrYakureki[i];

                        // An empty Sryymd keeps the current date; otherwise DateTime.Parse reads
                        // it with the current culture, and text it can't read throws.
                        if (obj.Sryymd != "")
                        {
                            DateTime dt = DateTime.Parse(obj.Sryymd);
                            sDateNow = dt.ToString("yyyyMMdd");
                            sSryym6 = dt.ToString("yyMMdd");
                        }

                        // The filler number uses at most the last seven characters of DenpyoNo:
                        // 123456789 becomes "3456789" and 42 becomes "0000042" after the padding
                        // below.
                        string sORCFillerNo = obj.DenpyoNo.ToString();

                        if (sORCFillerNo.Length > 7)
                        {
                            sORCFillerNo = sORCFillerNo.Substring(sORCFillerNo.Length - 7);
                        }
                        // Result is yyMMdd + seven digits + "11", which is 6 + 7 + 2 = 15
                        // characters, so the length check below sees exactly 15 and changes
                        // nothing.
                        sORCFillerNo = sSryym6 + sORCFillerNo.PadLeft(7, '0') + "11";

                        if (sORCFillerNo.Length > 15)
                        {
                            sORCFillerNo = sORCFillerNo.Substring(sORCFillerNo.Length - 15);
                        }
                        else
                        {
                            sORCFillerNo = sORCFillerNo.PadLeft(15, '0');
                        }

                        // The last 13 characters drop the two-digit year and leave MMdd + seven
                        // digits + "11"; every ORC of the group gets this same value.
                        string sORCFillerNo2 = sORCFillerNo.Substring(sORCFillerNo.Length - 13);

                        // Both IDs start as CurrentPatientID, and the padding below sets both, so
                        // they stay equal; sPatientId2 goes into the file name and filter, and
                        // sPatientId goes into the header, the folders and FTPFileCopy.
                        string sPatientId2 = CurrentPatientID;

                        string sPatientId = CurrentPatientID;

                        // With isZero set to 1, an ID shorter than Keta is padded out to Keta
                        // characters; a longer ID is left as is and never cut. Example: "123" with
                        // Keta 8 and Zeroume "0" gives "00000123" when ZeroPlace is 0, otherwise
                        // "12300000".
                        if(setdoc.appSettings.isZero == 1)
                        {
                            if (sPatientId.Length < setdoc.appSettings.Keta)
                            {
                                // Only the first character of Zeroume is used as the pad
                                // character; an empty Zeroume makes zu[0] throw, which ends the
                                // run through the catch.
                                char[] zu = setdoc.appSettings.Zeroume.ToCharArray();
                                if (setdoc.appSettings.ZeroPlace == 0)
                                {
                                    sPatientId = sPatientId.PadLeft(setdoc.appSettings.Keta, zu[0]);
                                }
                                else
                                {
                                    sPatientId = sPatientId.PadRight(setdoc.appSettings.Keta, zu[0]);
                                }

                                sPatientId2 = sPatientId;
                            }
                        }

                        // Name layout is ID_date_OMP-11_filler_stamp_-_1; the trailing "_1" is
                        // what the rename step looks for when a newer file for the same key
                        // arrives.
                        string sFileName = sPatientId2 + "_" + sDateNow + "_OMP-11_" + sORCFillerNo + "_" + sDateTimeNow + "_-_1";

                        // The file is built in the user temp folder first and reaches the output
                        // location only after it is complete and closed.
                        string sPathName = System.IO.Path.GetTempPath() + "\\" + sFileName;

                        // append is false, so an existing temp file with the same name is
                        // overwritten.
                        StreamWriter sw = new StreamWriter(sPathName, false, EncSh);

                        // MSH comes first and gets the message type and dtNow, so its time matches
                        // the stamp in the file name.
                        string sTemp = CreateMSH(sDateNow, "RAS^O17^RAS_O17", dtNow);

                        // For every segment builder in this loop, an empty string means failure.
                        if (sTemp != "")
                        {
                            WriteLine(sw, sTemp);
                        }
                        else
                        {
                            // In auto mode the failure goes to the log form rather than a modal
                            // message box, so an unattended run is not blocked.
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            // This return ends the whole method, not just this group: later groups
                            // get no file, and the copy, FTP, temp delete and bRenameFlg reset are
                            // skipped.
                            return;
                        }

                        //PID
                        {
                            // CreatePID and CreatePV1 take no row index, so their content comes
                            // from shared state such as the current patient and is the same for
                            // every group.
                            string sPatientData = CreatePID();

                            if (sPatientData != "")
                            {
                                WriteLine(sw, sPatientData);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("PIDの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                        }

                        //PV1	
                        {
                            // PV1 is the last segment written once per file; everything after it
                            // repeats per row.
                            string sPV1 = CreatePV1();
                            if (sPV1 != "")
                            {
                                WriteLine(sw, sPV1);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("PV1の作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                        }

                        // Walks the rows of this group, starting at i, and stops at the first
                        // different row number. The outer loop then moves on from i + 1 and skips
                        // these rows because their number still equals iDenpNo.
                        for (int j = i; j < ArrYakuCheck.Count; j++)
                        {
                            int iOyaIndex2 = int.Parse(ArrYakuCheck[j].ToString());

                            if (iDenpNo != iOyaIndex2)
                            {
                                break;                              
                            }

                            //ORC
                            {
                                // Each row writes six segments in fixed order: ORC, RXE, TQ1, RXR,
                                // RXA, RXR. Each ORC gets the row index j and the group's shared
                                // 13-character filler number.
                                string sTemp_ORC = CreateORC(j, sORCFillerNo2);

                                if (sTemp_ORC != "")
                                {
                                    WriteLine(sw, sTemp_ORC);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("ORCの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }
                            //RXE
                            {
                                // CreateRXE and the builders below take the row index j, the same
                                // position used in ArrYakuCheck and ArrYakureki.
                                string sRXE = CreateRXE(j);

                                if (sRXE != "")
                                {
                                    WriteLine(sw, sRXE);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXEの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("RXEの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            //TQ1
                            {
                                string sTemp_TQ1 = CreateTQ1(j);

                                if (sTemp_TQ1 != "")
                                {
                                    WriteLine(sw, sTemp_TQ1); 
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("TQ1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("TQ1の作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            //RXR（コメント）
                            {
                                // CreateRXR is called here and again after RXA with the same j, so
                                // each row gets two RXR segments, one before and one after its
                                // RXA.
                                string sTemp_RXRComment = CreateRXR(j);

                                if (sTemp_RXRComment != "")
                                {
                                    WriteLine(sw, sTemp_RXRComment);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXRの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("RXRの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            // RXA
                            {
                                // RXA is built from the same row; this method puts it between the
                                // two RXR segments.
                                string sRXE = CreateRXA(j);

                                if (sRXE != "")
                                {
                                    WriteLine(sw, sRXE);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXAの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("RXAの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            //RXR
                            {
                                // Second call for the same row; an empty result here also stops
                                // the run, as it does for the first call.
                                string sTemp_RXR = CreateRXR(j);

                                if (sTemp_RXR != "")
                                {
                                    WriteLine(sw, sTemp_RXR);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXRの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("RXRの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }
                        
                        }

                        // fscr set to 1 ends the file with 0x1C followed by a carriage return, the
                        // end-of-block framing used by HL7 MLLP.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            sw.Write((char)0x1c + "\r");
                        }

                        // Closing flushes the writer and releases the temp file, which must happen
                        // before the merge, the copy and FTPFileCopy read it.
                        sw.Close();

                        string sFilePath = setdoc.appSettings.OutFolder + "\\";

                        // The filter matches earlier files of the same ID, date, data type and
                        // filler number with any timestamp, because it repeats sFileName up to the
                        // filler and ends in a wildcard.
                        string sFilter = sPatientId2 + "_" + sDateNow + "_OMP-11_" + sORCFillerNo + "_*";

                        bool b = true;

                        if (b == true)
                        {
                            // isTransaction set to 1 skips the folder copy and passes the file and
                            // a header line to MargeTransaction; the log then shows the shared
                            // sTRFileName field, not sFileName.
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                // lOrderNO is written as 13 zero-padded digits followed by "11":
                                // 42 gives "0000000000042" + "11" = "000000000004211", which is 15
                                // characters as long as lOrderNO fits in 13 digits.
                                string sHDNo = string.Format("{0:D13}", lOrderNO) + "11";

                                // Header fields separated by commas: "#SSMIX", "2.00", HospID,
                                // padded patient ID, date, data type, order number, "INS",
                                // SinryoKa and the 17-digit stamp.
                                string sHDData = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sPatientId + "," + sDateNow + ",OMP-11," + sHDNo + ",INS," + setdoc.appSettings.SinryoKa + "," + sDateTimeNow;

                                MargeTransaction(sPathName, sHDData);
                                frmLog.SetInfo("薬歴実施情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {
                                // Folder names use the padded ID, so the same patient keeps the
                                // same folder whatever length CurrentPatientID has.
                                string sPatientId3 = sPatientId;

                                sFilePath = setdoc.appSettings.OutFolder + "\\";

                                // isSubFolder adds a yyyyMMdd folder under OutFolder and creates
                                // it if missing.
                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    sFilePath += sDateNow;

                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }
                                }

                                // The first two levels come from the ID padded to six characters
                                // and split into two halves of three: "00000123" gives "000" and
                                // "001", so the path ends ...\000\001\00000123\date\OMP-11. A
                                // short ID such as "12" gives "12" and "-". With isSubFolder also
                                // set, the date appears twice in the path.
                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    //レセプト番号
                                    string sReceeNo1 = (sPatientId3.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : sPatientId3.PadRight(6).Substring(0, 3).Trim();
                                    // A blank half becomes "-" so that no level of the folder name
                                    // is empty.
                                    string sReceeNo2 = (sPatientId3.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : sPatientId3.PadRight(6).Substring(3, 3).Trim();

                                    //送信区分
                                    string sReceType = "OMP-11";

                                    // Each level is checked and created in turn; the final
                                    // sFilePath is the folder that the rename and the copy below
                                    // use.
                                    sFilePath = sFilePath + "\\" + sReceeNo1;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sReceeNo2;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sPatientId3;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sDateNow;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sReceType;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }
                                }

                                // Only the target folder itself is searched, not its subfolders.
                                string[] al = Directory.GetFiles(sFilePath, sFilter, System.IO.SearchOption.TopDirectoryOnly);

                                foreach (string f in al)
                                {
                                    // The part of the path from the last "_1" on is replaced with
                                    // "_2", so an earlier "..._-_1" file becomes "..._-_2".
                                    // Renaming before the copy leaves the new file as the only
                                    // "_1" for this key; File.Move throws if the new name already
                                    // exists.
                                    if (f.LastIndexOf("_1") > 0)
                                    {
                                        System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                    }
                                }
                                // File.Copy does not overwrite here and throws on an existing
                                // name; the millisecond stamp normally makes the name unique.
                                System.IO.File.Copy(sPathName, sFilePath + "\\" + sFileName);

                                frmLog.SetInfo("薬歴実施情報ファイル作成：" + sFileName);
                            }

                            //FTP送信
                            {
                                string sSendType = "OMP-11";
                                // FTPFileCopy runs after either branch and reads the temp file
                                // with the padded ID, date and data type, so the temp file must
                                // still exist at this point.
                                FTPFileCopy(sPathName, sPatientId, sDateNow, sSendType);
                            }
                        }
                        // The temp file is deleted only after the merge or copy and the FTP step
                        // have read it.
                        System.IO.File.Delete(sPathName);
                    }
                }

                // Reached only when every group has been written without an early return or
                // exception.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (System.Exception e)
            {
                toolStripStatusLabel1.Text = "";
                // Only the exception message is logged, under the name "CreateYakurekiFile".
                WriteLog(1, "CreateYakurekiFile エラー", e.Message);
            }
        }

        /// <summary>
        /// 調剤薬歴情報ファイル作成
        /// </summary>
        private void CreateChozaiYakurekiFile()
        {
            // As in the method above, any exception ends the run and is logged in the catch at the
            // end; groups after the failing one get no file.
            try
            {
                toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
                // Cleared before CreateChozaiYakurekiList runs, so that entries from an earlier
                // run are gone.
                aTouyakuKaisu.Clear();

                // 薬歴情報を取得
                bGetYakurekiFlg = true;

                // Uses the dispensing list builder instead of CreateInnaiYakurekiList;
                // ArrYakuCheck and ArrYakureki are again read at the same index below.
                CreateChozaiYakurekiList();

                // Nothing selected means no file and no change to bRenameFlg.
                if (ArrYakuCheck.Count == 0)
                {
                    return;
                }
                // 設定で指定されたエンコーディングを取得する
                Encoding EncSh;

                // Same choice as above: "utf8" with a BOM unless BOM is 1, "sjis", otherwise
                // ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    EncSh = Encoding.GetEncoding("UTF-8");		// UTF-8

                    if (setdoc.appSettings.BOM == 1)
                    {
                        // UTF8Encoding(false) writes no byte order mark at the start of the file.
                        EncSh = new UTF8Encoding(false);
                    }

                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    EncSh = Encoding.GetEncoding("Shift-JIS");		// Shift-JIS

                }
                else
                {
                    EncSh =  Encoding.GetEncoding("csISO2022JP");	// ISO-2022-JP
                }
               
                // The timestamp is taken again for each group below, so each file gets its own
                // timestamp and MSH time.
                DateTime dtNow = DateTime.Now;
                string sDateNow = string.Format("{0:yyyyMMdd}", dtNow);
                string sDateTimeNow = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
                sDateTimeNow = sDateTimeNow.Replace(".", "");
                string sSryym6 = string.Format("{0:yyMMdd}", dtNow);

                // -1 matches no parsed row number, so the first entry always opens a group.
                int iDenpNo = -1;
                // Set for the length of the loop and reset only after it finishes normally.
                bRenameFlg = true;

                // Groups are runs of consecutive equal row numbers in ArrYakuCheck; only the first
                // entry of a run writes a file.
                for (int i = 0; i < ArrYakuCheck.Count; i++)
                {
                    int iOyaIndex = int.Parse(ArrYakuCheck[i].ToString());
                    if (iDenpNo != iOyaIndex)
                    {
                        iDenpNo = iOyaIndex;
                        // A new timestamp is taken for each group, so each file's name stamp and
                        // MSH time are its own.
                        dtNow = DateTime.Now;
                        sDateNow = string.Format("{0:yyyyMMdd}", dtNow);
                        sDateTimeNow = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow).Replace(".", "");
                        sSryym6 = string.Format("{0:yyMMdd}", dtNow);

                        // The first row of the group supplies the date and DenpyoNo for the whole
                        // file.
                        SinryoData obj = (SinryoData)ArrYakureki[i];

                        // sDateNow and sSryym6 are set again for each group. A group whose
                        // treatment date is empty uses the current date.
                        if (obj.Sryymd != "")
                        {
                            DateTime dt = DateTime.Parse(obj.Sryymd);
                            sDateNow = dt.ToString("yyyyMMdd");
                            sSryym6 = dt.ToString("yyMMdd");
                        }

                        // Same filler layout as the other methods, but the suffix here is "01":
                        // DenpyoNo 42 gives yyMMdd + "0000042" + "01", 15 characters in all.
                        string sORCFillerNo = obj.DenpyoNo.ToString();

                        if (sORCFillerNo.Length > 7)
                        {
                            sORCFillerNo = sORCFillerNo.Substring(sORCFillerNo.Length - 7);
                        }
                        sORCFillerNo = sSryym6 + sORCFillerNo.PadLeft(7, '0') + "01";

                        if (sORCFillerNo.Length > 15)
                        {
                            sORCFillerNo = sORCFillerNo.Substring(sORCFillerNo.Length - 15);
                        }
                        else
                        {
                            sORCFillerNo = sORCFillerNo.PadLeft(15, '0');
                        }

                        // The last 13 characters (MMdd + seven digits + "01") go to every ORC of
                        // the group.
                        string sORCFillerNo2 = sORCFillerNo.Substring(sORCFillerNo.Length - 13);

                        string sPatientId2 = CurrentPatientID;

                        string sPatientId = CurrentPatientID;

                        // Same padding as above: only when isZero is 1 and the ID is shorter than
                        // Keta, using the first character of Zeroume on the side set by ZeroPlace.
                        if (setdoc.appSettings.isZero == 1)
                        {

                            if (sPatientId.Length < setdoc.appSettings.Keta)
                            {
                                char[] zu = setdoc.appSettings.Zeroume.ToCharArray();
                                if (setdoc.appSettings.ZeroPlace == 0)
                                {
                                    sPatientId = sPatientId.PadLeft(setdoc.appSettings.Keta, zu[0]);
                                }
                                else
                                {
                                    sPatientId = sPatientId.PadRight(setdoc.appSettings.Keta, zu[0]);
                                }

                                sPatientId2 = sPatientId;
                            }
                        }

                        // Unlike the OMP-11 files, this name has "-" where the filler number would
                        // be: ID_date_OMP-01A_-_stamp_-_1.
                        string sFileName = sPatientId2 + "_" + sDateNow + "_OMP-01A_-_" + sDateTimeNow + "_-_1";

                        string sPathName = System.IO.Path.GetTempPath() + "\\" + sFileName;

                        StreamWriter sw = new StreamWriter(sPathName, false, EncSh);

                        // MSH here carries the RDE^O11 message type and the group's dtNow.
                        string sTemp = CreateMSH(sDateNow, "RDE^O11^RDE_O11", dtNow);

                        if (sTemp != "")
                        {
                            WriteLine(sw, sTemp);
                        }
                        else
                        {
                            // In auto mode the message goes to the log form; otherwise a message
                            // box is shown.
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            // Returning ends the whole method; later groups are not written and
                            // bRenameFlg is not reset.
                            return;
                        }

                        //PID
                        {
                            // PID and PV1 are built without a row index, so they are the same for
                            // every group of this run.
                            string sPatientData = CreatePID();

                            if (sPatientData != "")
                            {
                                WriteLine(sw, sPatientData);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("PIDの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                        }

                        //PV1	
                        {
                            string sPV1 = CreatePV1();
                            if (sPV1 != "")
                            {
                                WriteLine(sw, sPV1);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("PV1の作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                        }

                        // Each row of the group writes four segments: ORC, RXE, TQ1 and RXR; this
                        // method writes no RXA.
                        for (int j = i; j < ArrYakuCheck.Count; j++)
                        {
                            int iOyaIndex2 = int.Parse(ArrYakuCheck[j].ToString());

                            if (iDenpNo != iOyaIndex2)
                            {
                                break;
                            }

                            //ORC
                            {
                                // The ORC gets the row index and the shared "01" filler number of
                                // the group.
                                string sTemp_ORC = CreateORC(j, sORCFillerNo2);

                                if (sTemp_ORC != "")
                                {
                                    WriteLine(sw, sTemp_ORC);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("ORCの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }
                            //RXE
                            {
                                // An empty RXE stops the run the same way an empty ORC does.
                                string sRXE = CreateRXE(j);

                                if (sRXE != "")
                                {
                                    WriteLine(sw, sRXE);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXEの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("RXEの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            //TQ1
                            {
                                // TQ1 is built for the same row j as the ORC and RXE before it.
                                string sTemp_TQ1 = CreateTQ1(j);

                                if (sTemp_TQ1 != "")
                                {
                                    WriteLine(sw, sTemp_TQ1);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("TQ1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("TQ1の作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            //RXR（コメント）
                            {
                                // A single RXR per row; an empty result counts as failure here.
                                string sTemp_RXRComment = CreateRXR(j);

                                if (sTemp_RXRComment != "")
                                {
                                    WriteLine(sw, sTemp_RXRComment);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXRの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("RXRの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }
                        }

                        // fscr set to 1 adds the 0x1C end-of-block byte and a carriage return at
                        // the end of the file.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            sw.Write((char)0x1c + "\r");
                        }

                        // The writer must be closed before the file is merged, copied or sent.
                        sw.Close();

                        // The filter has no filler number, so it matches every earlier OMP-01A
                        // file of this ID and date, including files written for earlier groups of
                        // this same run; those are renamed to _2 when the next group's file is
                        // copied.
                        string sFilter = sPatientId2 + "_" + sDateNow + "_OMP-01A_-_*";

                        string sFilePath = setdoc.appSettings.OutFolder + "\\";

                        bool b = true;

                        if (b == true)
                        {
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                // lOrderNO is padded to 15 digits with no suffix: 42 gives
                                // "000000000000042".
                                string sHDNo = string.Format("{0:D15}", lOrderNO);

                                // Same header layout as the OMP-11 files, with OMP-01A as the data
                                // type.
                                string sHDData = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sPatientId + "," + sDateNow + ",OMP-01A," + sHDNo + ",INS," + setdoc.appSettings.SinryoKa + "," + sDateTimeNow;

                                MargeTransaction(sPathName, sHDData);
                                frmLog.SetInfo("薬歴情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {
                                string sPatientId3 = sPatientId;

                                sFilePath = setdoc.appSettings.OutFolder + "\\";

                                // isSubFolder puts the file under a yyyyMMdd folder, created if
                                // missing.
                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    sFilePath += sDateNow;

                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }
                                }

                                // SS-MIX2-style path from the padded ID: two three-character
                                // halves ("-" when blank), the full ID, the date, then OMP-01A.
                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    //レセプト番号
                                    string sReceeNo1 = (sPatientId3.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : sPatientId3.PadRight(6).Substring(0, 3).Trim();
                                    string sReceeNo2 = (sPatientId3.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : sPatientId3.PadRight(6).Substring(3, 3).Trim();

                                    //送信区分
                                    string sReceType = "OMP-01A";

                                    // Each level is created only if it is not there yet.
                                    sFilePath = sFilePath + "\\" + sReceeNo1;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sReceeNo2;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sPatientId3;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sDateNow;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }

                                    sFilePath = sFilePath + "\\" + sReceType;
                                    if (Directory.Exists(sFilePath) == false)
                                    {
                                        Directory.CreateDirectory(sFilePath);
                                    }
                                }

                                // Searches only the final target folder for files matching the
                                // filter.
                                string[] al = Directory.GetFiles(sFilePath, sFilter, System.IO.SearchOption.TopDirectoryOnly);

                                foreach (string f in al)
                                {
                                    // Cuts each matching path at its last "_1" and adds "_2", so
                                    // "..._-_1" becomes "..._-_2" before the new file is copied
                                    // in.
                                    if (f.LastIndexOf("_1") > 0)
                                    {
                                        System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                    }
                                }
                                // The copy does not overwrite; an existing file with the same name
                                // throws and ends the run.
                                System.IO.File.Copy(sPathName, sFilePath + "\\" + sFileName);

                                frmLog.SetInfo("薬歴情報ファイル作成：" + sFileName);
                            }
                            //FTP送信
                            {
                                string sSendType = "OMP-01A";
                                // Sent with data type OMP-01A after either the merge or the copy.
                                FTPFileCopy(sPathName, sPatientId, sDateNow, sSendType);
                            }
                        }
                        // The temp file is removed last, once every step that reads it is done.
                        System.IO.File.Delete(sPathName);
                    }
                }
                // Reached only when all groups have been written.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (System.Exception e)
            {
                toolStripStatusLabel1.Text = "";
                // Only e.Message is logged, under the name "CreateChozaiYakurekiFile".
                WriteLog(1, "CreateChozaiYakurekiFile エラー", e.Message);
            }
        }

        /// <summary>
        /// 入院時薬剤情報ファイル作成
        /// </summary>
        private void CreateInnaiYakurekiFile()
        {
            // Any exception ends the run and is logged in the catch at the end.
            try
            {
                toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
                // Cleared before the list is rebuilt, so that entries from an earlier run are
                // gone.
                aTouyakuKaisu.Clear();

                // 薬歴情報を取得
                bGetYakurekiFlg = true;

                // Same builder as CreateJissiYakurekiFile; this method differs in skipping
                // unchecked groups and in the segments it writes.
                CreateInnaiYakurekiList();

                // An empty list means no file is written.
                if (ArrYakuCheck.Count == 0)
                {
                    return;
                }

                // 設定で指定されたエンコーディングを取得する
                Encoding EncSh;

                // Same encoding choice as the two methods above.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    EncSh = Encoding.GetEncoding("UTF-8");		// UTF-8

                    if (setdoc.appSettings.BOM == 1)
                    {
                        EncSh = new UTF8Encoding(false);
                    }

                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    EncSh = Encoding.GetEncoding("Shift-JIS");		// Shift-JIS

                }
                else
                {
                    // Used for any Encode value other than "utf8" and "sjis".
                    EncSh =  Encoding.GetEncoding("csISO2022JP");	// ISO-2022-JP
                }

                // Taken once for the whole run: dtNow and sDateTimeNow are not refreshed per
                // group, so every file of this call shares the same name stamp and MSH time, and
                // file names differ only by ID, date and filler number.
                DateTime dtNow = DateTime.Now;
                string sDateNow = string.Format("{0:yyyyMMdd}", dtNow);
                string sDateTimeNow = string.Format("{0:yyyyMMddHHmmss.fff}", dtNow);
                sDateTimeNow = sDateTimeNow.Replace(".", "");
                string sSryym6 = string.Format("{0:yyMMdd}", dtNow);

                // -1 matches no row number, so the first checked row opens a group.
                int iDenpNo = -1;
                // Held true while files are written and reset only after a normal finish.
                bRenameFlg = true;

                for (int i = 0; i < ArrYakuCheck.Count; i++)
                {
                    // Row number of the group; it is also used as the row index into dataGridView2
                    // below.
                    int iOyaIndex = int.Parse(ArrYakuCheck[i].ToString());

                    // The value in column 0 of row iOyaIndex must be a bool; an unchecked row
                    // skips the whole group, and a null value fails the cast and ends the run
                    // through the catch.
                    if ((bool)dataGridView2[0, iOyaIndex].Value)  //入院時薬剤ごとのチェック状態をみる
                    {
                        if (iDenpNo != iOyaIndex)
                        {
                            iDenpNo = iOyaIndex;
                            // The date pieces are reset from the run's time for each group, so a
                            // Sryymd from an earlier group does not carry over into a group whose
                            // date is empty.
                            sDateNow = string.Format("{0:yyyyMMdd}", dtNow);
                            sSryym6 = string.Format("{0:yyMMdd}", dtNow);

                            // The first row of the group supplies Sryymd and DenpyoNo.
                            SinryoData obj = (SinryoData)ArrYakureki[i];

                            // An empty treatment date uses the current date.
                            if (obj.Sryymd != "")
                            {
                                DateTime dt = DateTime.Parse(obj.Sryymd);
                                sDateNow = dt.ToString("yyyyMMdd");
                                sSryym6 = dt.ToString("yyMMdd");
                            }

                            // Same 15-character filler as CreateJissiYakurekiFile: yyMMdd + the
                            // last seven digits of DenpyoNo, zero-padded, + "11".
                            string sORCFillerNo = obj.DenpyoNo.ToString();

                            if (sORCFillerNo.Length > 7)
                            {
                                sORCFillerNo = sORCFillerNo.Substring(sORCFillerNo.Length - 7);
                            }
                            sORCFillerNo = sSryym6 + sORCFillerNo.PadLeft(7, '0') + "11";

                            if (sORCFillerNo.Length > 15)
                            {
                                sORCFillerNo = sORCFillerNo.Substring(sORCFillerNo.Length - 15);
                            }
                            else
                            {
                                sORCFillerNo = sORCFillerNo.PadLeft(15, '0');
                            }

                            // The last 13 characters, without the year, go to each ORC.
                            string sORCFillerNo2 = sORCFillerNo.Substring(sORCFillerNo.Length - 13);

                            string sPatientId2 = CurrentPatientID;

                            string sPatientId = CurrentPatientID;

                            // Pads a short ID to Keta characters with the first Zeroume character,
                            // on the left when ZeroPlace is 0 and on the right otherwise.
                            if (setdoc.appSettings.isZero == 1)
                            {
                                if (sPatientId.Length < setdoc.appSettings.Keta)
                                {
                                    char[] zu = setdoc.appSettings.Zeroume.ToCharArray();
                                    if (setdoc.appSettings.ZeroPlace == 0)
                                    {
                                        sPatientId = sPatientId.PadLeft(setdoc.appSettings.Keta, zu[0]);
                                    }
                                    else
                                    {
                                        sPatientId = sPatientId.PadRight(setdoc.appSettings.Keta, zu[0]);
                                    }

                                    sPatientId2 = sPatientId;
                                }
                            }


                            // These names have the same layout as those of
                            // CreateJissiYakurekiFile, so either method's rename filter also
                            // matches the other's files for the same ID, date and filler number in
                            // the same folder.
                            string sFileName = sPatientId2 + "_" + sDateNow + "_OMP-11_" + sORCFillerNo + "_" + sDateTimeNow + "_-_1";

                            string sPathName = System.IO.Path.GetTempPath() + "\\" + sFileName;

                            // Overwrites any temp file that has the same name.
                            StreamWriter sw = new StreamWriter(sPathName, false, EncSh);

                            // Same RAS^O17 message type as CreateJissiYakurekiFile.
                            string sTemp = CreateMSH(sDateNow, "RAS^O17^RAS_O17", dtNow);

                            if (sTemp != "")
                            {
                                WriteLine(sw, sTemp);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("MSHの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                // Returning ends the whole method, so later checked groups are not
                                // written.
                                return;
                            }

                            //PID
                            {
                                // PID and PV1 do not depend on the group and are written once per
                                // file.
                                string sPatientData = CreatePID();

                                if (sPatientData != "")
                                {
                                    WriteLine(sw, sPatientData);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("PIDの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            //PV1	
                            {
                                string sPV1 = CreatePV1();
                                if (sPV1 != "")
                                {
                                    WriteLine(sw, sPV1);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                    }
                                    else
                                    {
                                        MessageBox.Show("PV1の作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            // temp_ORC holds the last ORC written in this file; temp_RXR holds the
                            // RXR of the latest row, which is written late.
                            string temp_ORC = "";
                            string temp_RXR = "";

                            // Walks the rows of this group until the row number changes.
                            for (int j = i; j < ArrYakuCheck.Count; j++)
                            {
                                int iOyaIndex2 = int.Parse(ArrYakuCheck[j].ToString());

                                if (iDenpNo != iOyaIndex2)
                                {
                                    break;
                                }

                                //ORC
                                {
                                    // The ORC is still built for every row, but it is only written
                                    // when it differs from the previous one.
                                    string sTemp_ORC = CreateORC(j, sORCFillerNo2);

                                    if (sTemp_ORC != "")
                                    {
                                        // Runs of identical ORC text share one ORC, and before
                                        // each new ORC the RXR left pending from the previous run
                                        // is written. Rows A, A, B give ORC A, RXA 1, RXA 2, RXR
                                        // 2, ORC B, RXA 3, and then RXR 3 after the loop. Only the
                                        // previous ORC is compared, so A, B, A writes three ORCs.
                                        if (sTemp_ORC != temp_ORC)
                                        {
                                            // No RXR is pending before the first ORC of the file,
                                            // so nothing is written ahead of it.
                                            if (temp_ORC != "")
                                            {
                                                if (temp_RXR != "")
                                                {
                                                    WriteLine(sw, temp_RXR);
                                                }
                                            }
                                            WriteLine(sw, sTemp_ORC);
                                            temp_ORC = sTemp_ORC;
                                        }
                                    }
                                    else
                                    {
                                        if (bNowAutoMode)
                                        {
                                            frmLog.SetInfo("ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                        }
                                        else
                                        {
                                            MessageBox.Show("ORCの作成に失敗しました");
                                        }
                                        toolStripStatusLabel1.Text = "";
                                        return;
                                    }
                                }
                                //RXA
                                {
                                    // Every row writes an RXA; this method writes no RXE or TQ1.
                                    string sRXE = CreateRXA(j);

                                    if (sRXE != "")
                                    {
                                        WriteLine(sw, sRXE);
                                    }
                                    else
                                    {
                                        if (bNowAutoMode)
                                        {
                                            frmLog.SetInfo("RXAの作成に失敗しました。この患者の薬歴情報出力を中断します。");
                                        }
                                        else
                                        {
                                            MessageBox.Show("RXAの作成に失敗しました");
                                        }
                                        toolStripStatusLabel1.Text = "";
                                        return;
                                    }
                                }

                                //RXR
                                {
                                    // Replaces the pending RXR with this row's; an empty result is
                                    // not treated as failure and simply writes nothing later.
                                    temp_RXR = CreateRXR(j);
                                }
                            }

                            // Writes the RXR of the last row, which closes the final ORC run.
                            if (temp_RXR != "")
                            {
                                WriteLine(sw, temp_RXR);
                            }

                            // fscr set to 1 adds the 0x1C byte and a carriage return at the end of
                            // the file.
                            if (setdoc.appSettings.fscr == 1)
                            {
                                sw.Write((char)0x1c + "\r");
                            }

                            // Must be closed before the merge, copy or FTP step reads the file.
                            sw.Close();

                            // Matches earlier OMP-11 files with the same ID, date and filler
                            // number, whatever their timestamp.
                            string sFilter = sPatientId2 + "_" + sDateNow + "_OMP-11_" + sORCFillerNo + "_*";

                            string sFilePath = setdoc.appSettings.OutFolder + "\\";

                            bool b = true;

                            if (b == true)
                            {
                                if (setdoc.appSettings.isTransaction == 1)
                                {
                                    // lOrderNO is padded to 15 digits here, with no "11" suffix as
                                    // CreateJissiYakurekiFile adds.
                                    string sHDNo = string.Format("{0:D15}", lOrderNO);

                                    // Same header layout as the other methods: SSMIX marker and
                                    // version, hospital, ID, date, OMP-11, order number, INS,
                                    // department value, stamp.
                                    string sHDData = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sPatientId + "," + sDateNow + ",OMP-11," + sHDNo + ",INS," + setdoc.appSettings.SinryoKa + "," + sDateTimeNow;

                                    MargeTransaction(sPathName, sHDData);
                                    // Logs the shared sTRFileName field, not sFileName.
                                    frmLog.SetInfo("薬歴情報ファイル作成：" + sTRFileName);
                                }
                                else
                                {
                                    //１ファイル毎にフォルダを作成対応
                                    string sPatientId3 = sPatientId;

                                    // Starts again from OutFolder for the folder branch.
                                    sFilePath = setdoc.appSettings.OutFolder + "\\";

                                    // isSubFolder adds a yyyyMMdd level, created if missing.
                                    if (setdoc.appSettings.isSubFolder == 1)
                                    {
                                        sFilePath += sDateNow;

                                        if (Directory.Exists(sFilePath) == false)
                                        {
                                            Directory.CreateDirectory(sFilePath);
                                        }
                                    }

                                    // SS-MIX2-style levels from the padded ID: two three-character
                                    // halves ("-" when blank), the full ID, the date and OMP-11.
                                    if (setdoc.appSettings.isSSMIX2Folder == 1)
                                    {
                                        //レセプト番号
                                        string sReceeNo1 = (sPatientId3.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : sPatientId3.PadRight(6).Substring(0, 3).Trim();
                                        string sReceeNo2 = (sPatientId3.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : sPatientId3.PadRight(6).Substring(3, 3).Trim();

                                        //送信区分
                                        string sReceType = "OMP-11";

                                        // Each level is created only if it is missing.
                                        sFilePath = sFilePath + "\\" + sReceeNo1;
                                        if (Directory.Exists(sFilePath) == false)
                                        {
                                            Directory.CreateDirectory(sFilePath);
                                        }

                                        sFilePath = sFilePath + "\\" + sReceeNo2;
                                        if (Directory.Exists(sFilePath) == false)
                                        {
                                            Directory.CreateDirectory(sFilePath);
                                        }

                                        sFilePath = sFilePath + "\\" + sPatientId3;
                                        if (Directory.Exists(sFilePath) == false)
                                        {
                                            Directory.CreateDirectory(sFilePath);
                                        }

                                        sFilePath = sFilePath + "\\" + sDateNow;
                                        if (Directory.Exists(sFilePath) == false)
                                        {
                                            Directory.CreateDirectory(sFilePath);
                                        }

                                        sFilePath = sFilePath + "\\" + sReceType;
                                        if (Directory.Exists(sFilePath) == false)
                                        {
                                            Directory.CreateDirectory(sFilePath);
                                        }
                                    }



                                    // Only the final folder is searched, not its subfolders.
                                    string[] al = Directory.GetFiles(sFilePath, sFilter, System.IO.SearchOption.TopDirectoryOnly);

                                    foreach (string f in al)
                                    {
                                        // "..._-_1" is renamed to "..._-_2" before the new file
                                        // arrives; File.Move throws if the new name already
                                        // exists.
                                        if (f.LastIndexOf("_1") > 0)
                                        {
                                            System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                        }
                                    }
                                    // The copy does not overwrite, and since all files of one run
                                    // share a stamp, two groups with the same filler number would
                                    // collide here.
                                    System.IO.File.Copy(sPathName, sFilePath + "\\" + sFileName);

                                    frmLog.SetInfo("薬歴情報ファイル作成：" + sFileName);
                                }
                                //FTP送信
                                {
                                    // Sent with data type OMP-11 and the padded ID.
                                    string sSendType = "OMP-11";
                                    FTPFileCopy(sPathName, sPatientId, sDateNow, sSendType);
                                }
                            }
                            // Deleted after the merge or copy and the FTP step, which both read
                            // it.
                            System.IO.File.Delete(sPathName);
                        }
                    }
                }
                // Reached only when every checked group has been written.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (System.Exception e)
            {
                toolStripStatusLabel1.Text = "";
                // Only the message is logged, under the name "CreateInnaiYakurekiFile".
                WriteLog(1, "CreateInnaiYakurekiFile エラー", e.Message);
            }
        }
    }
}
