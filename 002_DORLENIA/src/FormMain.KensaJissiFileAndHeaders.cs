/*
 * Writes laboratory result messages for the patient in CurrentPatientID as pipe-delimited HL7 v2.5
 * segments, one temporary file per row that CreateKensaHeadList puts into listView3. For each row,
 * CreateKensaJissiFile096 or QuarivoCreateKensaJissiFile writes MSH, PID and PV1, then walks the
 * sorted detail rows from dbAccess.GetKensaDetail and emits SPM, OBR, ORC and OBX segments; the
 * two differ only in when a new SPM/OBR/ORC group opens. A completed file either goes through
 * MargeTransaction or is copied into OutFolder, where earlier files with the same name prefix are
 * renamed from "_1" to "_2", and it is then handed to FTPFileCopy and deleted. The segment
 * builders read the shared CurPatientData and setdoc.appSettings and signal failure by returning
 * "", which stops the run. The EVN and PID variants build other layouts from the same shared data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using Microsoft.VisualBasic;



namespace DORLENIA
{
    public partial class FormMain : Form
    {
        #region 検査結果通知情報ファイル作成
        /// <summary>
        /// Builds one result file per row in listView3 and passes each to the output folder or the
        /// transaction file, then to FTPFileCopy. Any builder returning "" stops the whole run at
        /// that row, and later rows are not processed.
        /// </summary>
        private void CreateKensaJissiFile096()
        {
            // Any exception from parsing, database access, file IO or folder creation ends the
            // whole run in the catch below. Files already copied or merged for earlier rows stay
            // where they are, because nothing here undoes them.
            try
            {
                // Set before CreateKensaHeadList runs, and never cleared in this method.
                bGetKensaFlg = true;
                CreateKensaHeadList();
                // CreateKensaHeadList fills listView3 and CurKensaHeadData. Row i of the list is
                // read together with CurKensaHeadData[i] below, so both must stay in the same
                // order.
                if (listView3.Items.Count <= 0)
                {
                    // With no rows, the method leaves before the status text or bRenameFlg are
                    // touched, so nothing changes on screen.
                    return;
                }
                // The status text stays visible for the whole loop, and every exit below clears it
                // again, including each early return and the catch.
                toolStripStatusLabel1.Text = "検査結果通知情報の作成中．．．";

                //出力ファイル作成
                System.Text.Encoding enc;
                // The encoding is chosen once and shared by every file in the run. The comparison
                // is exact and case-sensitive, so "UTF8" or "SJIS" take the ISO-2022-JP branch.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = System.Text.Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        // With BOM == 1 the encoding is built with encoderShouldEmitUTF8Identifier
                        // = false. The StreamWriter then writes no byte order mark, while
                        // GetEncoding("UTF-8") does write one.
                        enc = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = System.Text.Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    // Any Encode value other than "utf8" or "sjis" falls back to ISO-2022-JP,
                    // which matches the "~ISO IR87" character set declared in MSH.
                    enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }
                // Raised before the first file is built and held for all rows, across every rename
                // and copy in the loop.
                bRenameFlg = true;
                // Each pass builds one file for the same patient; only the test date, test ID and
                // order column taken from the row change between passes.
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    //成功仕様ファイル名規定日付
                    DateTime dt = DateTime.Now;
                    // dt is read once per row and also passed to CreateMSH, so the file name
                    // stamp, MSH-7 and the MSH control ID all describe the same instant.
                    string sDate1 = String.Format("{0:yyyyMMdd}", dt);
                    string sDate2 = String.Format("{0:yyyyMMddHHmmss.fff}", dt);
                    // Removing the dot leaves a 17-digit stamp, for example 14:03:07.250 becomes
                    // ...140307250. It keeps file names unique when two files are built in the
                    // same second.
                    sDate2 = sDate2.Replace(".", "");
                    //検査情報から選択
                    string kensaday = listView3.Items[i].SubItems[1].Text;
                    // Columns 1, 6 and 7 of the row feed kensaday, kenskaid and saisyudate. A row
                    // with fewer sub-items throws here, and the catch ends the run.
                    string kenskaid = listView3.Items[i].SubItems[6].Text;
                    string saisyudate = listView3.Items[i].SubItems[7].Text;
                    if(kensaday !="")
                    {
                     // A non-empty test date replaces today's date in sDate1, which sets the file
                     // name, the folder and the transaction header. DateTime.Parse throws on an
                     // unparsable text, and the outer catch then ends the whole run.
                     DateTime dt2 = DateTime.Parse(kensaday);
                     sDate1 = dt2.ToString("yyyyMMdd");
                    }

                    // Fixes the field at 15 characters. "12345" becomes "000000000012345", and a
                    // 17-character value keeps only its last 15.
                    string wh15 = saisyudate.ToString().PadLeft(15, '0');
                    if  (wh15.Length > 15){wh15 = wh15.Substring(wh15.Length -15);}

                    // strPatID feeds the folder names and the transaction header, and strPatID2
                    // the file name and the search pattern. Both receive the same padded value, so
                    // they are always equal.
                    string strPatID = CurrentPatientID;
                    string strPatID2 =  CurrentPatientID;
                    // Padding happens only when the ID is shorter than Keta, and the ID is never
                    // cut. Only the first character of Zeroume is used, so an empty Zeroume throws
                    // when c[0] is read.
                    if (setdoc.appSettings.isZero == 1 && strPatID.Length < setdoc.appSettings.Keta)
                    {
                        //ゼロ埋め処理
                        char[] c = setdoc.appSettings.Zeroume.ToCharArray();
                        if (setdoc.appSettings.ZeroPlace == 0)
                        {
                            // With Keta 6 and Zeroume "0", ZeroPlace 0 turns "123" into "000123".
                            // Any other ZeroPlace value pads on the right and gives "123000".
                            strPatID = strPatID.PadLeft(setdoc.appSettings.Keta, c[0]);
                        }
                        else
                        {
                            strPatID = strPatID.PadRight(setdoc.appSettings.Keta, c[0]);
                        }
                        strPatID2 = strPatID;
                    }

                    // The name is patientID_date_OML-11_order15_stamp17_-_1. The trailing "_1"
                    // marks the current version and is what the rename step below looks for.
                    string strFile = strPatID2 + "_" + sDate1 + "_OML-11_" + wh15 + "_" + sDate2 + "_-_1";
                    
                    // GetTempPath already ends with a separator, so the path holds a doubled
                    // backslash, which Windows accepts. The later LastIndexOf("\\") + 1 still
                    // extracts the bare file name.
                    strFile = System.IO.Path.GetTempPath() + "\\" + strFile;

                    // Append is false, so an existing temp file with the same name is overwritten.
                    // The writer is opened before any segment is built and stays open until the
                    // last segment is written.
                    StreamWriter sw = new StreamWriter(strFile, false, enc);

                    //MSH
                    string TempString = CreateMSH(sDate1, "OUL^R22^OUL_R22", dt);
                    // The segment builders swallow their own exceptions and return "", so an empty
                    // string is the only failure signal.
                    if (TempString != "")
                    {
                        // Segments go through the class's WriteLine helper, in the order MSH, PID,
                        // PV1, and then the SPM/OBR/ORC/OBX groups.
                        WriteLine(sw, TempString);
                    }
                    else
                    {
                        // bNowAutoMode decides where the failure is reported: the log form in
                        // automatic runs, a blocking message box otherwise.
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

                    //PID
                    TempString = CreatePID();
                    if (TempString != "")
                    {
                        WriteLine(sw, TempString);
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

                    //PV1
                    TempString = CreatePV1();
                    if (TempString != "")
                    {
                        WriteLine(sw, TempString);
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

                    //-------

                    int nSpmID = 1;
                    // Holds the test ID of the last OBR written. It starts empty, and the OrderID
                    // == 1 test below still forces the first OBR when kenskaid itself is empty.
                    string strBefKenSID = "";
                    //SPM、OBX用検査データ取得
                    KensaDetailData[] KData = dbAccess.GetKensaDetail(kensaday, CurrentPatientID, kenskaid);

                    // When GetKensaDetail returns no rows, both loops are skipped, and the file
                    // still holds MSH, PID and PV1 and is output as usual.
                    for (int j = 0; j < KData.Length; j++)
                    {
                        string strKensaCode = KData[j].EditKensaCode;
                        // KensaList maps an edited test code to a longer code, and characters 9 to
                        // 11 of that code become the material code. A mapped code shorter than 12
                        // characters throws here.
                        string NewKensaCode = (string)KensaList[strKensaCode];
                        // A code missing from KensaList yields null here, and that detail row
                        // keeps the ZairyoCode GetKensaDetail returned.
                        if (NewKensaCode != null)
                        {
                            KData[j].ZairyoCode = NewKensaCode.ToString().Substring(9, 3);
                        }
                    }
                    //ここでID順に並び替える必要あり
                    Array.Sort(KData);

                    // Sorting uses KensaDetailData's own comparison. The grouping below opens a
                    // new SPM whenever ZairyoCode differs from the previous row, so equal material
                    // codes that the sort does not place next to each other produce repeated SPM
                    // segments.
                    string strBefZairyo = "";
                    int OrderID = 1;
                    int ObxId = 1;
                    for (int j = 0; j < KData.Length; j++)
                    {
                        //SPM作成
                        if (strBefZairyo != KData[j].ZairyoCode || nSpmID == 1)
                        {
                            // nSpmID == 1 forces an SPM before the first detail row even when its
                            // ZairyoCode is "". Rows with materials A, A, B give SPM 1 before the
                            // first row and SPM 2 before the third.
                            TempString = CreateSPM(KData[j], nSpmID, CurKensaHeadData[i].SaisyuDay);
                            if (TempString != "")
                            {
                                WriteLine(sw, TempString);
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
                            strBefZairyo = KData[j].ZairyoCode;

                            // Clearing strBefKenSID and setting OrderID to 1 forces the OBR/ORC
                            // pair below to follow every new SPM.
                            strBefKenSID = "";
                            nSpmID++;
                            //spmでidが変わったらOBRの設定もリセットしてOK
                            OrderID = 1;
                            
                        }

                        //OBR、ORC作成（オーダー単位）
                        if (strBefKenSID != kenskaid || OrderID == 1)
                        {
                            // kenskaid is the same for every detail row of a file, so after the
                            // first OBR this condition is true only after an SPM resets it. The
                            // OBR/ORC pair therefore appears once per SPM, always with OrderID 1.
                            // Materials A, A, B give SPM1, OBR1, ORC, OBX1, OBX2, SPM2, OBR1, ORC,
                            // OBX1.
                            TempString = CreateOBR(KData[j], OrderID, CurKensaHeadData[i].SaisyuDay, kensaday);
                            if (TempString != "")
                            {
                                WriteLine(sw, TempString);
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
                            // CreateKensaORC receives only the detail row, so its content does not
                            // depend on OrderID or the header data.
                            TempString = CreateKensaORC(KData[j]);
                            if (TempString != "")
                            {
                                WriteLine(sw, TempString);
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
                            strBefKenSID = kenskaid;
                            OrderID++;
                            // OBX numbering restarts at 1 under each OBR.
                            ObxId = 1;
                        }

                        //OBX作成　検査単位
                        TempString = CreateOBX(KData[j], ObxId, CurKensaHeadData[i].SaisyuDay);
                        // CreateOBX gets the running ObxId and the SaisyuDay of header row i,
                        // which must still be the row that matches listView3 row i.
                        if (TempString != "")
                        {
                            WriteLine(sw, TempString);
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
                        // Incremented after every detail row, so within one OBR the OBX set IDs
                        // run 1, 2, 3 in sorted order.
                        ObxId++;
                    }

                    //-------

                    //Ver0.6より追加
                    if (setdoc.appSettings.fscr == 1)
                    {
                        // When fscr is 1, the file ends with the 0x1C file separator followed by a
                        // carriage return, written after the last segment and before Close.
                        sw.Write("" + (char)0x1C + "\r");
                    }
                    // The file must be closed here, because it is then read by MargeTransaction or
                    // File.Copy and finally deleted.
                    sw.Close();

                    //同じ患者IDを持つ古いファイルを「_2」に変える
                    string kokyakustring = strPatID2 + "_" + sDate1 + "_OML-11_" + wh15 + "_*";
                    
                    //成功仕様ファイル格納先取得
                    string strOutFolder = setdoc.appSettings.OutFolder;
                    DateTime dtChkLastZaiko = new DateTime(1800, 1, 1);
                    bool CopyResult = true;
                    //XMLの作成フラグ
                    bool xmlflg = false;
                    // xmlflg is always true, so the output block below always runs.
                    xmlflg = true;

                    if (xmlflg == true)
                    {
                        // With isTransaction 1, the file is merged through MargeTransaction, and
                        // no output folder is created, searched or renamed. The log then shows
                        // sTRFileName rather than the temp file's name.
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            //1ファイル送信
                            string orderstring0 = string.Format("{0:D15}", lOrderNO);
                            // The transaction header lists the format tag, version, hospital ID,
                            // padded patient ID, date, message type, 15-digit order number, INS,
                            // department and the 17-digit stamp. lOrderNO 42 gives
                            // 000000000000042.
                            string transdinfo = "#SSMIX," + "2.00" + "," + setdoc.appSettings.HospID + "," + strPatID + "," + sDate1 + "," + "OML-11" +
									    "," + orderstring0 + ",INS," + setdoc.appSettings.SinryoKa + "," + sDate2;
                            // MargeTransaction receives the closed temp file and the header line,
                            // before FTPFileCopy and before the Delete below.
                            MargeTransaction(strFile, transdinfo);
                            frmLog.SetInfo("検査結果通知情報ファイル作成：" + sTRFileName);

                        }
                        else
                        {
                            // The trailing backslash stays when neither folder option is set, so
                            // the search and the copy target OutFolder directly.
                            string strOutFolder2 = strOutFolder + "\\";
                                // With isSubFolder set, the date folder is created under
                                // OutFolder, and the SSMIX2 tree below is built inside it.
                                if (setdoc.appSettings.isSubFolder == 1)
                            {
                                // sDate1 holds the test date when the row has one, so files land
                                // in the folder for that date, not in today's.
                                strOutFolder2 += sDate1;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                            }
                            //SSMIX2フォルダに出力が指示されているか確認
                            if (setdoc.appSettings.isSSMIX2Folder == 1)
                            {
                                // PadRight(6) lets Substring work on IDs shorter than 6
                                // characters, and a blank part becomes "-". "12" gives folders
                                // "12" and "-", and "1234567" gives "123" and "456".
                                string first3 = (strPatID.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : strPatID.PadRight(6).Substring(0, 3).Trim();
                                string second3 = (strPatID.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : strPatID.PadRight(6).Substring(3, 3).Trim();
                                string TransType = "OML-11";


                                // The tree built here is first3\second3\patientID\date\OML-11, and
                                // each level is created only if missing.
                                strOutFolder2 = strOutFolder2 + "\\" + first3;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + second3;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                // The padded ID names the patient level, so the same setting gives
                                // the same folder for every file of that patient.
                                strOutFolder2 = strOutFolder2 + "\\" + strPatID;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + sDate1;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + TransType;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                            }

                            //出力先の検査結果ファイルに…_*を取得する
                            string[] files =
										System.IO.Directory.GetFiles(strOutFolder2, kokyakustring,
											System.IO.SearchOption.TopDirectoryOnly);
                            //出力ファイルに存在する同じ患者IDで登録されたファイル名の「_1」を「_2」に変更する
                            foreach (string f in files)
                            {
                                // Renaming runs before the new file is copied in, so only older
                                // versions get "_2". The match uses the last "_1" in the full
                                // path, and everything after it is replaced by "_2".
                                if (f.LastIndexOf("_1") > 0)
                                {
                                    // File.Move throws when a file with the target name already
                                    // exists, and the catch then ends the run before the new file
                                    // is copied.
                                    System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                }
                            }
                            //出力ファイルにメインファイルをコピー
                            System.IO.File.Copy(strFile, strOutFolder2 + "\\" + strFile.Substring(strFile.LastIndexOf("\\") + 1));
                            // Only the bare file name is logged, not the destination folder.
                            frmLog.SetInfo("検査結果通知情報ファイル作成：" + strFile.Substring(strFile.LastIndexOf("\\") + 1));
                        }

                        string xmlname = "\\";
                        // The value passed to FTPFileCopy is always "OML-11"; the first assignment
                        // is overwritten at once.
                        xmlname = "OML-11";
                        // The temporary file is also passed to FTPFileCopy, so this call must come
                        // before the Delete below.
                        FTPFileCopy(strFile, strPatID, sDate1, xmlname);
                    }


                    // The temporary file is removed only on this path. The early returns above
                    // leave it in the temp folder.
                    System.IO.File.Delete(strFile);



                }
                // bRenameFlg is reset only when every row finishes. A return or an exception
                // leaves it true.
                bRenameFlg = false;
                // Reached only when every row has been output, deleted and forwarded.
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception ex)
            {
                // Only ex.Message goes to WriteLog, at level 1, so the stack trace is not kept.
                toolStripStatusLabel1.Text = "";
                //回避不能エラーログ
                WriteLog(1, "CreateKensaJissiFile096 エラー", ex.Message);
            }
        }
        #endregion

        #region 検査結果通知情報ファイル作成
        /// <summary>
        /// Variant of CreateKensaJissiFile096 with the same file naming, output and forwarding. It
        /// differs only in how the SPM, OBR and ORC segments are grouped.
        /// </summary>
        private void QuarivoCreateKensaJissiFile()
        {
            try
            {
                // Same preparation as CreateKensaJissiFile096: the header list is rebuilt, and row
                // i of listView3 pairs with CurKensaHeadData[i].
                bGetKensaFlg = true;
                CreateKensaHeadList();
                if (listView3.Items.Count <= 0)
                {
                    return;
                }
               
                toolStripStatusLabel1.Text = "検査結果通知情報の作成中．．．";

                //出力ファイル作成             　
                System.Text.Encoding enc;
                // Encoding choice, BOM handling and ISO-2022-JP fallback match
                // CreateKensaJissiFile096.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = System.Text.Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        enc = new UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = System.Text.Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }
                bRenameFlg = true;
                // Per-row naming, date override, 15-digit order field and ID padding below repeat
                // CreateKensaJissiFile096 step for step, so a change to one belongs in both.
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    //成功仕様ファイル名規定日付
                    DateTime dt = DateTime.Now;
                    string sDate1 = String.Format("{0:yyyyMMdd}", dt);
                    string sDate2 = String.Format("{0:yyyyMMddHHmmss.fff}", dt);
                    sDate2 = sDate2.Replace(".", "");
                    //検査情報から選択
                    string kensaday = listView3.Items[i].SubItems[1].Text;
                    string kenskaid = listView3.Items[i].SubItems[6].Text;
                    string saisyudate = listView3.Items[i].SubItems[7].Text;
                    if(kensaday !="")
                    {
                        // An unparsable test date throws, and the catch ends the run for all
                        // remaining rows.
                        DateTime dt2 = DateTime.Parse(kensaday);
                        sDate1 = dt2.ToString("yyyyMMdd");
                    }
                    
                    string wh15 = saisyudate.ToString().PadLeft(15, '0');
                    if  (wh15.Length > 15){wh15 = wh15.Substring(wh15.Length -15);}

                    string strPatID = CurrentPatientID;
                    string strPatID2 =  CurrentPatientID;
                    if (setdoc.appSettings.isZero == 1 && strPatID.Length < setdoc.appSettings.Keta)
                    {
                        //ゼロ埋め処理
                        char[] c = setdoc.appSettings.Zeroume.ToCharArray();
                        if (setdoc.appSettings.ZeroPlace == 0)
                        {
                            strPatID = strPatID.PadLeft(setdoc.appSettings.Keta, c[0]);
                        }
                        else
                        {
                            strPatID = strPatID.PadRight(setdoc.appSettings.Keta, c[0]);
                        }
                        strPatID2 = strPatID;
                    }
                    string strFile = strPatID2 + "_" + sDate1 + "_OML-11_" + wh15 + "_" + sDate2 + "_-_1";
                    
                    strFile = System.IO.Path.GetTempPath() + "\\" + strFile;

                    // As in the other variant, the temp file is overwritten if it exists and stays
                    // open until every segment is written.
                    StreamWriter sw = new StreamWriter(strFile, false, enc);

                    //MSH
                    string TempString = CreateMSH(sDate1, "OUL^R22^OUL_R22", dt);
                    if (TempString != "")
                    {
                        WriteLine(sw, TempString);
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

                    //PID
                    TempString = CreatePID();
                    if (TempString != "")
                    {
                        WriteLine(sw, TempString);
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

                    //PV1
                    TempString = CreatePV1();
                    if (TempString != "")
                    {
                        WriteLine(sw, TempString);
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

                    //-------

                    int nSpmID = 1;
                    string strBefKenSID = "";
                    //SPM、OBX用検査データ取得
                    KensaDetailData[] KData = dbAccess.GetKensaDetail(kensaday, CurrentPatientID, kenskaid);

                    for (int j = 0; j < KData.Length; j++)
                    {
                        string strKensaCode = KData[j].EditKensaCode;
                        // Characters 9 to 11 of the mapped code become the material code; a mapped
                        // code shorter than 12 characters throws.
                        string NewKensaCode = (string)KensaList[strKensaCode];
                        if(NewKensaCode != null)
                        {
                        KData[j].ZairyoCode = NewKensaCode.ToString().Substring(9, 3);
                        }
                    }
                    //ここでID順に並び替える必要あり
                    Array.Sort(KData);

                    string strBefZairyo = "";
                    int OrderID = 1;
                    int ObxId = 1;
                    for (int j = 0; j < KData.Length; j++)
                    {
                        //SPM,OBR作成
                        if (strBefZairyo != KData[j].ZairyoCode || strBefKenSID != kenskaid)
                        {
                            // Here SPM, OBR and ORC always come together, so the first row's group
                            // opens with SPM 1. Materials A, A, B give SPM1, OBR1, ORC, OBX1,
                            // OBX2, SPM2, OBR1, ORC, OBX1. With no nSpmID == 1 test, a first row
                            // whose ZairyoCode and kenskaid are both "" opens no group, and its
                            // OBX follows PV1 directly.
                            TempString = CreateSPM(KData[j], nSpmID, CurKensaHeadData[i].SaisyuDay);
                            if (TempString != "")
                            {
                                WriteLine(sw, TempString);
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
                            // OrderID is not incremented in this variant, so every OBR here
                            // receives 1.
                            TempString = CreateOBR(KData[j], OrderID, CurKensaHeadData[i].SaisyuDay, kensaday);
                            if (TempString != "")
                            {
                                WriteLine(sw, TempString);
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
                            TempString = CreateKensaORC(KData[j]);
                            if (TempString != "")
                            {
                                WriteLine(sw, TempString);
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
                            strBefZairyo = KData[j].ZairyoCode;
                            // kenskaid is fixed for the file, so after the first group only a
                            // change of ZairyoCode opens another.
                            strBefKenSID = kenskaid;
                            nSpmID++;
                            // OBX numbering restarts at 1 after each SPM/OBR/ORC group.
                            ObxId = 1;


                        }
                        //OBX作成
                        TempString = CreateOBX(KData[j], ObxId, CurKensaHeadData[i].SaisyuDay);
                        if (TempString != "")
                        {
                            WriteLine(sw, TempString);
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
                        ObxId++;
                    }

                    //-------

                    //Ver0.6より追加
                    if (setdoc.appSettings.fscr == 1)
                    {
                        // The 0x1C separator and carriage return follow the last segment when fscr
                        // is 1, as in the other variant.
                        sw.Write("" + (char)0x1C + "\r");
                    }
                    // Closing here flushes the file before it is merged or copied.
                    sw.Close();

                    //同じ患者IDを持つ古いファイルを「_2」に変える
                    string kokyakustring = strPatID2 + "_" + sDate1 + "_OML-11_" + wh15 + "_*";
                    //成功仕様ファイル格納先取得
                    string strOutFolder = setdoc.appSettings.OutFolder;
                    DateTime dtChkLastZaiko = new DateTime(1800, 1, 1);
                    bool CopyResult = true;
                    // Always true, so the output block always runs.
                    bool xmlflg = true;

                    if (xmlflg == true)
                    {
                        // With isTransaction 1 the file is only merged; otherwise it is copied
                        // into the folder tree below.
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            //1ファイル送信
                            string orderstring0 = string.Format("{0:D15}", lOrderNO);
                            string transdinfo = "#SSMIX," + "2.00" + "," + setdoc.appSettings.HospID + "," + strPatID + "," + sDate1 + "," + "OML-11" +
									    "," + orderstring0 + ",INS," + setdoc.appSettings.SinryoKa + "," + sDate2;
                            MargeTransaction(strFile, transdinfo);
                            frmLog.SetInfo("検査結果通知情報ファイル作成：" + sTRFileName);

                        }
                        else
                        {
                            string strOutFolder2 = strOutFolder + "\\";
                            if (setdoc.appSettings.isSubFolder == 1)
                            {
                                strOutFolder2 += sDate1;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                            }
                            //SSMIX2フォルダに出力が指示されているか確認
                            if (setdoc.appSettings.isSSMIX2Folder == 1)
                            {
                                // As in the other variant, short IDs are padded to six characters
                                // before splitting, and a blank part becomes "-".
                                string first3 = (strPatID.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : strPatID.PadRight(6).Substring(0, 3).Trim();
                                string second3 = (strPatID.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : strPatID.PadRight(6).Substring(3, 3).Trim();
                                string TransType = "OML-11";
                                   

                                strOutFolder2 = strOutFolder2 + "\\" + first3;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + second3;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + strPatID;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + sDate1;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }
                                strOutFolder2 = strOutFolder2 + "\\" + TransType;
                                if (!System.IO.Directory.Exists(strOutFolder2))
                                {
                                    System.IO.Directory.CreateDirectory(strOutFolder2);
                                }

                            }

                            //出力先の検査結果ファイルに…_*を取得する
                            string[] files =
										System.IO.Directory.GetFiles(strOutFolder2, kokyakustring,
											System.IO.SearchOption.TopDirectoryOnly);
                            //出力ファイルに存在する同じ患者IDで登録されたファイル名の「_1」を「_2」に変更する
                            foreach (string f in files)
                            {
                                if (f.LastIndexOf("_1") > 0)
                                {
                                    // Older files matching the name prefix are renamed before the
                                    // new copy lands, so only the newest keeps "_1".
                                    System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                }
                            }
                            //出力ファイルにメインファイルをコピー
                            System.IO.File.Copy(strFile, strOutFolder2 + "\\" + strFile.Substring(strFile.LastIndexOf("\\") + 1));
                            frmLog.SetInfo("検査結果通知情報ファイル作成：" + strFile.Substring(strFile.LastIndexOf("\\") + 1));
                        }
                        string xmlname = "\\";

                        xmlname = "OML-11";

                        // FTPFileCopy reads the temp file, so it must run before the Delete.
                        FTPFileCopy(strFile, strPatID, sDate1, xmlname);
                    }


                    // Reached only when every segment was written and the file was forwarded.
                    System.IO.File.Delete(strFile);

                    

                }
                // Cleared only after the last row; an early return or an exception leaves it true.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception ex)
            {
                // The run ends here on any exception, and later rows are not built.
                toolStripStatusLabel1.Text = "";
               //回避不能エラーログ
                WriteLog(1, "QuarivoCreateKensaJissiFile エラー", ex.Message);
            }
        }
        #endregion

        
        #region CreateMSH MSHセグメント作成
        /// <summary>
        /// strDate is not used, and the message time comes from the time argument. The segment is
        /// empty only if building it throws.
        /// </summary>
        private string CreateMSH(string strDate, string msg, DateTime time)
        {
            string strLine = "";
            try
            {
                // MSH-7 keeps the dot, as in 20xx...HHmmss.fff. The control ID below uses the same
                // moment without the dot, so it matches sDate2 of the file name.
                string sDate = string.Format("{0:yyyyMMddHHmmss.fff}", time);
                // Both strings come from the same DateTime, so MSH-7 and MSH-10 differ only by the
                // dot.
                string sDate2 = string.Format("{0:yyyyMMddHHmmssfff}", time);
                //見出し
                strLine = "MSH|^~\\&|DORLENIA|SEND|GW|RCV|";
                //時間
                strLine += sDate.ToString();
                // The empty field is MSH-8, and msg becomes the message type in MSH-9.
                strLine += "||";
                strLine += msg;
                //Uniqueメッセージ
                strLine = strLine + "|" + sDate2.ToString();
                //プロセスID
                strLine += "|P|2.5||||||~ISO IR87||ISO 2022-1994";
                //Ver1.1.2以降、SS-MIX2準拠ではない場合以外は出力項目を追加
                if (setdoc.appSettings.isQuarivo == 0)
                {
                    //SS-MIXバージョン
                    strLine += "|SS-MIX2_1.20^SS-MIX2^1.2.392.200250.2.1.100.1.2.120^ISO|";
                }
            }
            catch
            {
            }
            // Callers treat "" as failure, but an exception after strLine has been assigned
            // returns the text built so far.
            return strLine;
        }
        #endregion

        #region CreatePID PIDセグメント作成
        /// <summary>
        /// Builds the PID line from CurPatientData. The patient ID is padded by the same rule used
        /// for the file name, so the two stay equal.
        /// </summary>
        private string CreatePID()
        {
            string strLine = "";
            try
            {
                string strPatID = CurPatientData.PatientID.ToString();
                // Same padding rule as the file name: Keta 6, Zeroume "0", ZeroPlace 0 turn "45"
                // into "000045".
                if (setdoc.appSettings.isZero == 1 && strPatID.Length < setdoc.appSettings.Keta )
                {
                    //ゼロ埋め処理
                    char[] c = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                    {
                        strPatID = strPatID.PadLeft(setdoc.appSettings.Keta, c[0]);
                    }
                    else
                    {
                        strPatID = strPatID.PadRight(setdoc.appSettings.Keta, c[0]);
                    }
                }

                string strKNAME = "";
                try
                {
                    // 0x411 is the Japanese locale ID, and the conversion turns half-width kana
                    // into full-width. If it fails, the kana name is used unchanged.
                    strKNAME = Strings.StrConv(CurPatientData.KanaName, VbStrConv.Wide, 0x411);
                }
                catch
                {
                    strKNAME = CurPatientData.KanaName;
                }
                //見出し
                strLine = "PID|0001||";
                //患者番号
                strLine = strLine + strPatID.ToString() + "^^^^PI";
                strLine += "||";
                //患者氏名
                strLine = strLine + GetWideStr(CurPatientData.Name.ToString().Trim()) + "^^^^^^L^I~";
                    strLine = strLine + GetWideStr(strKNAME.Trim()) + "^^^^^^L^P||";
                //患者誕生日
                strLine += CurPatientData.BirthSeireki.ToString();
                //患者性別
                strLine = strLine + "|" + CurPatientData.Sex.ToString() + "|||";
                //患者郵便番号
                strLine = strLine + "^^^^" + CurPatientData.ZipCode + "^JPN^H^" + CurPatientData.Address + "||";
                //電話番号
                //Ver0.7L不明であったため対応
                strLine = strLine + "^PRN^PH^^^^^^^^^" + CurPatientData.Tel + "|";

                // Nineteen empty fields place the current timestamp at the last-update position of
                // PID.
                strLine = strLine + "|||||||||||||||||||" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "|";
            }
            catch
            {
            }
            // As in CreateMSH, a failure partway through returns the text built so far, not "".
            return strLine;
        }

        /// <summary>
        /// Variant of CreatePID that splits the names into family and given parts and puts
        /// CurPatientData.UpDate after the sex field.
        /// </summary>
        private string QuarivoCreatePID()
        {
            string strLine = "";
            try
            {
                //患者番号
                string strPatID = CurPatientData.PatientID.ToString();
                if (setdoc.appSettings.isZero == 1 && strPatID.Length < setdoc.appSettings.Keta)
                {
                    //ゼロ埋め処理
                    char[] c = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                    {
                        strPatID = strPatID.PadLeft(setdoc.appSettings.Keta, c[0]);
                    }
                    else
                    {
                        strPatID = strPatID.PadRight(setdoc.appSettings.Keta, c[0]);
                    }
                }

                string strKNAME = "";
                try
                {
                    // Same half-width to full-width conversion as CreatePID, with the unconverted
                    // kana name kept if it fails.
                    strKNAME = Strings.StrConv(CurPatientData.KanaName, VbStrConv.Wide, 0x411);
                }
                catch
                {
                    strKNAME = CurPatientData.KanaName;
                }

                string strPatName = GetWideStr(CurPatientData.Name.ToString().Trim());
                string strPatKana = GetWideStr(strKNAME.Trim());



                //見出し
                strLine = "PID|0001||";
                //患者番号
                strLine = strLine + strPatID.ToString() + "^^^^PI";
                strLine += "||";
                //患者氏名(空白削除)
                int x = strPatName.IndexOf('　');
                int y = strPatName.IndexOf(' ');
                if (x > 0 || y > 0)
                {
                    string strF = "";
                    string strL = "";
                    if (x > 0)
                    {
                        // The part from the space on, space included, becomes the second
                        // component: "AB CD" gives "AB" and " CD".
                        strF = strPatName.Substring(0, x);
                        strL = strPatName.Substring(x);
                    }
                    else
                    {
                        strF = strPatName.Substring(0, y);
                        strL = strPatName.Substring(y);
                    }
                    strLine = strLine + strF + "^" + strL + "^^^^^L^I~";
                }
                else
                {
                    strLine = strLine + strPatName + "^^^^^^L^I~";
                }

                x = strPatKana.IndexOf('　');
                y = strPatKana.IndexOf(' ');
                if (x > 0 || y > 0)
                {
                    string strF = "";
                    string strL = "";
                    if (x > 0)
                    {
                        strF = strPatKana.Substring(0, x);
                        strL = strPatKana.Substring(x);
                    }
                    else
                    {
                        strF = strPatKana.Substring(0, y);
                        strL = strPatKana.Substring(y);
                    }
                    // The kana name is split by the same rule and sent as the phonetic (P)
                    // repetition.
                    strLine = strLine + strF + "^" + strL + "^^^^^L^P||";
                }
                else
                {
                    strLine = strLine + strPatKana + "^^^^^^L^P||";
                }

                

                //患者誕生日
                strLine += CurPatientData.BirthSeireki.ToString();
                //患者性別
                strLine = strLine + "|" + CurPatientData.Sex.ToString() + "|||||||||||||||||||||||||";
                //更新年月
                strLine = strLine + CurPatientData.UpDate + "|";
                //患者郵便番号
                strLine = strLine + "^^^^" + CurPatientData.ZipCode + "^JPN^H^" + CurPatientData.Address + "||";

                //電話番号
                //Ver0.7L不明であったため対応
                strLine = strLine + "^PRN^PH^^^^^^^^^" + CurPatientData.Tel + "|";

                // The last-update timestamp ends the segment, the same as in CreatePID.
                strLine = strLine + "|||||||||||||||||||" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "|";
            }
            catch
            {
            }
            return strLine;
        }

        /// <summary>
        /// The EVN time is precise to the minute, and "SEND" sits in the seventh field.
        /// </summary>
        private string CreateEVN()
        {
            string strLine = "";
            try
            {
                
                string sDate = "";
               
                        // Twelve digits, minute precision, read from the clock when the segment is
                        // built, so it can differ from the time in MSH-7.
                        sDate = System.DateTime.Now.ToString("yyyyMMddHHmm");
                        strLine = "EVN||" + sDate + "|||||SEND";
               
               
                
            }
            catch
            {
            }
            return strLine;
        }
        /// <summary>
        /// Unlike CreateEVN, only the date is sent and nothing follows it.
        /// </summary>
        private string QuarivoCreateEVN()
        {
            string strLine = "";
            try
            {
                string sDate = "";

                // Eight digits, date only, in EVN-2, with no fields after it.
                sDate = System.DateTime.Now.ToString("yyyyMMdd");
                
                strLine = "EVN||" + sDate;
            }
            catch
            {
            }
            return strLine;
        }

        /// <summary>
        /// Fixed EVN with empty fields only. It holds no date.
        /// </summary>
        private string QuarivoCreateAllergyEVN()
        {
            string strLine = "";
            try
            {
                // Assigning a literal cannot throw, so this builder never returns "".
                strLine = "EVN|||";
                
            }
            catch
            {
            }
            return strLine;
        }
        #endregion
    }

}
