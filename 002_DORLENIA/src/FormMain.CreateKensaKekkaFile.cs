/*
 * Builds one OUL^R22 lab-result message file for each row of the current patient's exam header
 * list. Each file holds MSH, PID and PV1 segments, then an SPM, OBR and ORC block for each
 * material group, then one OBX per detail row. Detail rows come from dbAccess.GetKensaDetail, take
 * a three-character material code from KensaList, and are sorted so rows of one group sit
 * together. Each message is written to the system temp folder first. It is then merged into a
 * transaction file under an #SSMIX header or copied into the output folder, passed to FTPFileCopy
 * and deleted; a failed segment or any exception stops the whole method.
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
        /// OUL_R22作成
        /// </summary>
        private void CreateKensaKekkaFile()
        {
            // Everything below runs inside one try, so an exception on any row ends the method in
            // the catch at the bottom and skips every remaining row. Such exceptions include a
            // date that DateTime.Parse rejects or a failing file move.
            try
            {
                bGetKensaFlg = true;
                // The header list is rebuilt before anything else. Later steps read listView3 rows
                // and CurKensaHeadData by the same index i, so both must describe the same rows in
                // the same order.
                CreateKensaHeadList();

                // With no header rows the method returns before setting the status text or the
                // rename flag, and no file is written.
                if (listView3.Items.Count <= 0)
                {
                    return;
                }

                toolStripStatusLabel1.Text = "検査結果情報の作成中．．．";

                // エンコード
                Encoding Enc;
                // Encode selects the writer encoding: "utf8" gives UTF-8, "sjis" gives Shift-JIS,
                // and any other value falls through to ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        // Encoding.GetEncoding("UTF-8") makes StreamWriter write a byte order
                        // mark, while UTF8Encoding(false) does not, so BOM == 1 means the file is
                        // written without one.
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

                // リネーム対象取得
                bRenameFlg = true;

                // Each header row becomes its own message file, with its own timestamp taken
                // inside the loop.
                for (int i = 0; i < listView3.Items.Count; ++i)
                {
                    // 日時取得
                    DateTime dt = DateTime.Now;
                    string sDay = string.Format("{0:yyyyMMdd}", dt);
                    string sTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                    // Removing the dot leaves 17 digits: eight for the date, six for the time and
                    // three for milliseconds. This stamp goes into the file name and the
                    // transaction header.
                    sTime = sTime.Replace(".", "");

                    // 変数
                    string _検査日 = listView3.Items[i].SubItems[1].Text;
                    // Column 6 keys the detail lookup and the grouping test below, while column 7
                    // feeds only the message id.
                    string _予約検開始日時 = listView3.Items[i].SubItems[6].Text;
                    string _予約検査開始日時 = listView3.Items[i].SubItems[7].Text;

                    // 日付のあるファイル名にするので再定義
                    DateTime ss;
                    // An empty exam date keeps today's date in sDay. Otherwise the file name and
                    // folders use the exam date, parsed with the current culture.
                    if (_検査日 != "")
                    {
                        ss = DateTime.Parse(_検査日);
                        sDay = ss.ToString("yyyyMMdd");
                    }

                    // The message id is left-padded with zeros to 15 characters and, when longer,
                    // cut to its last 15, so "12345" becomes "000000000012345".
                    string sMsgId = _予約検査開始日時.ToString().PadLeft(15, '0');
                    if (sMsgId.Length > 15)
                    {
                        sMsgId = sMsgId.Substring(sMsgId.Length - 15);
                    }

                    // 患者ＩＤ
                    string r_出力PtID = CurrentPatientID;

                    // ゼロ埋め
                    string r_出力else = CurrentPatientID;
                    // When isZero is 1 and the ID is shorter than Keta, it is padded with the
                    // first character of Zeroume: on the left when ZeroPlace is 0, on the right
                    // otherwise. ID "123" with Keta 6 and Zeroume "0" becomes "000123" or
                    // "123000". Both variables end with the same value, and IDs of Keta characters
                    // or more stay as they are.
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
                    string sFileName = r_出力else + "_" + sDay + "_OML-11_" + sMsgId + "_" + sTime + "_-_1";

                    // ファイル書き換え作業フォルダ取得
                    string sFile = System.IO.Path.GetTempPath() + "\\" + sFileName;
                    // The message is built in the system temp folder first; append set to false
                    // replaces any file of the same name there.
                    StreamWriter sw = new StreamWriter(sFile, false, Enc);

                    //-----------------------------------------------------
                    // MSH作成
                    string MSH = CreateMSH(sDay, "OUL^R22^OUL_R22", dt);
                    // Each segment builder signals failure with an empty string. The method then
                    // reports it, clears the status text and returns, so no later row is processed
                    // either.
                    if (MSH != "")
                    {
                        WriteLine(sw, MSH);
                    }
                    else
                    {
                        // In auto mode the failure goes to the log form instead of a blocking
                        // message box.
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("MSHの作成に失敗しました。この患者の検査結果情報出力を中断します。");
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
                    // PID and PV1 follow the same write-or-abort pattern as MSH and take no
                    // per-row arguments.
                    if (PID != "")
                    {
                        WriteLine(sw, PID);
                    }
                    else
                    {
                        if (bNowAutoMode)
                        {
                            frmLog.SetInfo("PIDの作成に失敗しました。この患者の検査結果情報出力を中断します。");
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
                            frmLog.SetInfo("PV1の作成に失敗しました。この患者の検査結果情報出力を中断します。");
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

                    // sOldORC starts empty, so the first detail row opens a group whenever column
                    // 6 is not empty, even if that row's material code is empty too.
                    sOldORC = "";

                    // 検査ヘッダーから詳細リスト取得
                    KensaDetailData[] arr;
                    // Details are fetched with the unpadded CurrentPatientID, not the zero-filled
                    // ID used in file names and folders.
                    arr = dbAccess.GetKensaDetail(_検査日, CurrentPatientID, _予約検開始日時);

                    // 材料群分けに必要なデータを配列にセットする
                    for (int j = 0; j < arr.Length; j++)
                    {
                        string sKenCode = arr[j].EditKensaCode;
                        string sZairyoCode = (string) KensaList[sKenCode];
                        // Detail codes missing from KensaList keep whatever ZairyoCode the query
                        // gave them. Found entries contribute characters 9 to 11 of their value,
                        // so a value shorter than 12 characters throws into the catch.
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
                    // w_iorder is never changed in this method, so every OBR written here receives
                    // 1. w_icomment numbers the OBX rows inside a group.
                    int w_iorder = 1;
                    int w_icomment = 1;
                    for (int j = 0; j < arr.Length; j++)
                    {
                        // A new SPM, OBR and ORC block starts whenever the material code differs
                        // from the previous row's. The second test only matters on the first row,
                        // because sOldORC takes the row-constant column 6 value once a block is
                        // written. Sorted rows A, A, B give SPM, OBR, ORC, OBX 1, OBX 2, then SPM,
                        // OBR, ORC, OBX 1.
                        if (sBefZairyoCode != arr[j].ZairyoCode ||
                            sOldORC != _予約検開始日時)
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
                                    frmLog.SetInfo("SPMの作成に失敗しました。この患者の検査結果情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("SPMの作成に失敗しました");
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
                                    frmLog.SetInfo("OBRの作成に失敗しました。この患者の検査結果情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("OBRの作成に失敗しました");
                                }

                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                            //					ORC
                            string ORC = CreateKensaORC(arr[j]);
                            if (ORC != "")
                            {
                                WriteLine(sw, ORC);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("ORCの作成に失敗しました。この患者の検査結果情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");
                                }

                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                            // Recording the group's material code and column 6 value here stops
                            // the next row of the same group from opening another block. Resetting
                            // w_icomment makes OBX numbering start again at 1 in each group.
                            sBefZairyoCode = arr[j].ZairyoCode;
                            sOldORC = _予約検開始日時;
                            iMsg++;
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
                                frmLog.SetInfo("OBXの作成に失敗しました。この患者の検査結果情報出力を中断します。");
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

                    // When fscr is 1 the message ends with character 0x1C followed by a carriage
                    // return, written after all segments.
                    if (setdoc.appSettings.fscr == 1)
                    {
                        sw.Write((char)0x1C + "\r");
                    }

                    // Closing the writer here flushes its contents before the temp file is merged
                    // or copied below.
                    sw.Close();

                    // OutFolder等
                    string sFileOML11 = r_出力else + "_" + sDay + "_OML-11_" + sMsgId + "_*";
                    string OutFolder = setdoc.appSettings.OutFolder;

                    // ファイルを出力先フォルダにもコピー
                    bool suru = true;
                    // suru is set to true just above, so this branch always runs.
                    if (suru)
                    {
                        // トランザクションファイル作成用
                        if (setdoc.appSettings.isTransaction == 1)
                        {
                            // The header is one comma-separated line: #SSMIX, 2.00, hospital id,
                            // padded patient ID, day, OML-11, lOrderNO zero-padded to 15 digits,
                            // INS, SinryoKa and the 17-digit stamp. For example, lOrderNO 42
                            // becomes 000000000000042.
                            string tmpno = String.Format("{0:D15}", lOrderNO);
                            string TRheder = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + r_出力PtID + "," + sDay + ",OML-11," +
                                              tmpno + ",INS," + setdoc.appSettings.SinryoKa + "," + sTime;

                            // MargeTransaction receives the temp file and this header. The log
                            // line then reports sTRFileName, a member this method does not set.
                            MargeTransaction(sFile, TRheder);
                            frmLog.SetInfo("検査結果情報ファイル作成：" + sTRFileName);
                        }
                        else
                        {   // 個別ファイル作成

                            // 常に出力先に移動
                            string newFilename = OutFolder + @"\";

                            // With isSubFolder set to 1, files go under a folder named for sDay
                            // inside OutFolder, created if missing.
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
                                // For the SSMIX2 layout the padded ID is right-padded with spaces
                                // to six characters and split into its first three and next three
                                // characters. Each part is trimmed and replaced by "-" when blank,
                                // so "1234567" gives 123 and 456, and "12" gives 12 and -. The
                                // path then adds the full ID, the day and the OML-11 folder,
                                // creating each level when missing.
                                string useCode = (r_出力PtID.PadRight(6).Substring(0, 3)).Trim() == "" ? "-" : (r_出力PtID.PadRight(6).Substring(0, 3)).Trim(); ;
                                string KaCode = (r_出力PtID.PadRight(6).Substring(3, 3)).Trim() == "" ? "-" : (r_出力PtID.PadRight(6).Substring(3, 3)).Trim(); ;
                                string[] SubFolder = new string[] {"OML-11"};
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

                            // Each existing file that matches the pattern has its name cut at its
                            // last "_1" and ended with "_2", so a name ending "_-_1" becomes
                            // "_-_2". The new copy is then the only one ending in _1. A rename
                            // onto a name that already exists throws into the catch.
                            string[] strFiles = System.IO.Directory.GetFiles(newFilename, sFileOML11, System.IO.SearchOption.TopDirectoryOnly);
                            foreach (string strFile in strFiles)
                            {
                                if (strFile.LastIndexOf("_1") > 0)
                                {
                                    System.IO.File.Move(strFile, strFile.Substring(0, strFile.LastIndexOf("_1")) + "_2");
                                }
                            }

                            // File.Copy is called without overwrite, so an existing file of the
                            // same name throws into the catch.
                            System.IO.File.Copy(sFile, newFilename + @"\" + sFileName);
                            frmLog.SetInfo("検査結果情報ファイル作成：" + sFileName);
                        }

                        string FTPFileType = "OML-11";
                        // FTPFileCopy runs after either branch and reads the temp file, so it must
                        // come before the delete below.
                        FTPFileCopy(sFile, r_出力PtID, sDay, FTPFileType);
                    }
                    // The temp file is removed only after it has been merged or copied and handed
                    // to FTPFileCopy.
                    File.Delete(sFile);
                }

                // Reached only when every row completes; the early returns and the catch leave
                // bRenameFlg set to true.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // Only the exception message is logged, at level 1, and no remaining row is
                // processed.
                WriteLog(1, "CreateKensaKekkaiFile エラー", ex.Message);
            }
        }
    }
}
