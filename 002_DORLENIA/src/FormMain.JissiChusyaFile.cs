/*
 * Writes RAS^O17 administration messages, stored under type OMP-12, for the current patient's
 * injection history, one file per consecutive run of entries sharing a slip number.
 * CreateChusyaList fills ArrChusyaCheck with slip numbers and ArrChusyareki with SinryoData at
 * matching indexes. The outer loop starts a file at the first entry of each run, and an inner loop
 * walks that run to write ORC, RXA and RXR segments after MSH, PID and PV1. RXA segments are
 * written at once for codes starting "6", while an RXR for codes starting "1" is held until after
 * the RXAs. The finished temp file is merged into a transaction file or copied into the output
 * folder, passed to FTPFileCopy and deleted.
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
        /// 実施オーダーファイル作成
        /// </summary>
        private void QuarivoCreateJissiChusyaFile()
        {
            // An exception anywhere in the loops, including a slip number or date that fails to
            // parse, lands in the catch and ends the run.
            try
            {
                toolStripStatusLabel1.Text = "注射歴情報の作成中．．．";

                // aTouyakuKaisu is cleared at the start of every call, before the list is rebuilt.
                aTouyakuKaisu.Clear();

                bGetChusyaFlg = true;
                // The loops below read ArrChusyaCheck and ArrChusyareki by the same index, so the
                // two must line up entry for entry.
                CreateChusyaList();

                // With no entries the method returns and writes no file.
                if (ArrChusyaCheck.Count == 0)
                {
                    return;
                }

                // エンコード
                Encoding Enc;
                // "utf8" means UTF-8, "sjis" means Shift-JIS, and any other setting falls back to
                // ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                    {
                        // UTF8Encoding(false) suppresses the byte order mark that StreamWriter
                        // writes for GetEncoding("UTF-8"), so BOM == 1 gives UTF-8 files without
                        // one.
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

                // _DenpyoNoDisp holds the slip number of the last file started; starting at -1
                // makes the first entry start a file.
                int _DenpyoNoDisp = -1;

                bRenameFlg = true;

                for (int i = 0; i < ArrChusyaCheck.Count; ++i)
                {
                    // Each entry must parse as an int, or int.Parse throws into the catch. Only
                    // the first entry of a run of equal slip numbers starts a file, and the inner
                    // loop covers the rest of the run. Runs are consecutive, so slips 5, 5, 7, 5
                    // give three files: rows 0 and 1, row 2, and row 3.
                    int _w_DenpyoNoDisp = int.Parse(ArrChusyaCheck[i].ToString());

                    // 電票番号ではじく
                    if (_DenpyoNoDisp != _w_DenpyoNoDisp)
                    {
                        // 日時取得
                        DateTime dt = DateTime.Now;
                        string sDay = string.Format("{0:yyyyMMdd}", dt);
                        string sTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                        sTime = sTime.Replace(".", "");
                        // Despite its name, sSryyyyMMdd holds a six-digit yyMMdd date; it starts
                        // as today and feeds the message control ID.
                        string sSryyyyMMdd = string.Format("{0:yyMMdd}", dt);   // 診療日

                        _DenpyoNoDisp = _w_DenpyoNoDisp;
                        SinryoData dat = (SinryoData)ArrChusyareki[i];

                        // A non-empty Sryymd replaces both date strings. It is parsed with the
                        // current culture and throws into the catch if unreadable.
                        if (dat.Sryymd != "")
                        {
                            DateTime ss = DateTime.Parse(dat.Sryymd);           // 診療日
                            sDay = ss.ToString("yyyyMMdd");                     // ファイル名用
                            sSryyyyMMdd = ss.ToString("yyMMdd");                // メッセージコントロールID用
                        }


                        // メッセージコントロールID作成
                        string tmpstr = dat.DenpyoNo.ToString();
                        // The slip number keeps at most its last seven characters and is
                        // zero-padded to seven, so 123 becomes 0000123.
                        if (tmpstr.Length > 7)
                        {
                            tmpstr = tmpstr.Substring(tmpstr.Length - 7);
                        }

                        // Six date digits, seven slip digits and the fixed "12" always total 15
                        // characters, so the length checks below leave the value as it is. tmpstr
                        // names the file and forms the search pattern.
                        tmpstr = sSryyyyMMdd + tmpstr.PadLeft(7, '0') + "12";
                        if (tmpstr.Length > 15)
                        {
                            tmpstr = tmpstr.Substring(tmpstr.Length - 15);
                        }
                        else
                        {
                            tmpstr = tmpstr.PadLeft(15, '0');
                        }
                        // sMsgId drops the first two characters, the year digits, leaving 13:
                        // month, day, the seven slip digits and 12. CreateChuORC receives this
                        // shorter id.
                        string sMsgId = tmpstr.Substring(tmpstr.Length - 13);

                        // 患者ＩＤ
                        string r_出力PtID = CurrentPatientID;

                        // ゼロ埋め
                        string r_出力else = CurrentPatientID;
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
                        string sFileName = r_出力else + "_" + sDay + "_OMP-12_" + tmpstr + "_" + sTime + "_-_1";

                        // ファイル書き換え作業フォルダ取得
                        string sFile = System.IO.Path.GetTempPath() + "\\" + sFileName;
                        // The message is assembled in the temp folder, replacing any earlier file
                        // there with the same name.
                        StreamWriter sw = new StreamWriter(sFile, false, Enc);

                        // MSH作成
                        string MSH = CreateMSH(sDay, "RAS^O17^RAS_O17", dt);
                        if (MSH != "")
                        {
                            WriteLine(sw, MSH);
                        }
                        else
                        {
                            // Auto mode sends the failure to the log form; otherwise a message box
                            // is shown, and either way the method returns.
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。");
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
                        // PID and PV1 take no per-entry arguments and abort the method when they
                        // come back empty.
                        if (PID != "")
                        {
                            WriteLine(sw, PID);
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
                                frmLog.SetInfo("PV1の作成に失敗しました。この患者の注射歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("PV1の作成に失敗しました");
                            }

                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        // ORC作成
                        string kORC, kPreORC, kRXA, RXA;
                        // kPreORC keeps the last ORC written and kRXA the last RXA written. RXA
                        // holds an RXR segment waiting to be written. All three start empty for
                        // each file.
                        kPreORC = kRXA = RXA = "";

                        // The inner loop starts at i and stops at the first entry with a different
                        // slip number. The outer loop then passes over those entries because their
                        // slip number equals _DenpyoNoDisp.
                        for (int j = i; j < ArrChusyaCheck.Count; ++j)
                        {
                            if (_w_DenpyoNoDisp != int.Parse(ArrChusyaCheck[j].ToString())) break;

                            // CreateChuORC gets the entry index and the 13-character id; an empty
                            // result aborts the whole method.
                            kORC = CreateChuORC(j, sMsgId);
                            if (kORC != "")
                            {
                                // Entries producing the same ORC text as the previous one share a
                                // single ORC. Before a new ORC, a held RXR is written only if an
                                // RXA has come out since it was held. Otherwise it stays held and
                                // is written later, after the new ORC.
                                if (kORC != kPreORC)
                                {
                                    if (RXA != "" && kRXA != "")
                                    {
                                        WriteLine(sw, RXA);
                                        RXA = "";
                                        kRXA = "";
                                    }
                                    WriteLine(sw, kORC);
                                    kPreORC = kORC;
                                }

                                // RXR、RXAの作成
                                // 内服の場合は、ORCの後にRXRを作成
                                // 注射の場合は、ORCの後にRXA、RXRも作成
                                SinryoData data = (SinryoData)ArrChusyareki[j];

                                // The first character of Srycd chooses what follows the ORC: "1"
                                // holds an RXR, "6" writes an RXA at once, and any other value
                                // adds nothing. An empty Srycd throws into the catch.
                                if (data.Srycd.Substring(0, 1) == "1")
                                {   // 内服
                                    // Flushing only when an RXA has been written since the RXR was
                                    // held keeps each RXR after its RXAs.
                                    if (RXA != "" && kRXA != "")
                                    {
                                        WriteLine(sw, RXA);
                                        RXA = "";
                                        kRXA = "";
                                    }

                                    // While an RXR is still held, later code-1 entries do not
                                    // build their own. Consecutive code-1 entries with no RXA
                                    // between them therefore yield only the first entry's RXR.
                                    if (RXA == "")
                                    {
                                        string kRXR = CreateChuRXR(j);

                                        if (kRXR != "")
                                        {
                                            // The RXR text is stored in the variable named RXA and
                                            // is written later, not here.
                                            RXA = kRXR;
                                        }
                                        else
                                        {
                                            if (bNowAutoMode)
                                            {
                                                frmLog.SetInfo("RXRの作成に失敗しました。この患者の注射歴情報出力を中断します。");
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
                                else if (data.Srycd.Substring(0, 1) == "6")
                                {   // 注射
                                    // RXA segments are written immediately, and kRXA remembers the
                                    // last one so a held RXR may follow it. Entries coded 1, 6, 6
                                    // under one ORC give ORC, RXA, RXA, RXR.
                                    kRXA = CreateChuRXA(j);
                                    if (kRXA != "")
                                    {
                                        WriteLine(sw, kRXA);
                                    }
                                    else
                                    {
                                        if (bNowAutoMode)
                                        {
                                            frmLog.SetInfo("RXAの作成に失敗しました。この患者の注射歴情報出力を中断します。");
                                        }
                                        else
                                        {
                                            MessageBox.Show("RXAの作成に失敗しました");
                                        }

                                        toolStripStatusLabel1.Text = "";
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    frmLog.SetInfo("ORCの作成に失敗しました。この患者の注射歴情報出力を中断します。");
                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");
                                }

                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                        }

                        // An RXR still held when the run ends is written last, after its RXAs.
                        if (RXA != "") WriteLine(sw, RXA);

                        // With fscr set to 1, character 0x1C and a carriage return end the
                        // message.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            sw.Write((char)0x1C + "\r");
                        }

                        // Closing flushes the writer so the merge or copy below sees the complete
                        // file.
                        sw.Close();

                        // OutFolder等
                        string sFileOMP12 = r_出力else + "_" + sDay + "_OMP-12_" + tmpstr + "_*";
                        string OutFolder = setdoc.appSettings.OutFolder;

                        // ファイルを出力先フォルダにもコピー
                        bool suru = true;
                        // suru is set to true just above, so the output step always runs.
                        if (suru)
                        {
                            // トランザクションファイル作成用
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                // The header joins #SSMIX, 2.00, hospital id, padded ID, day,
                                // OMP-12, lOrderNO zero-padded to 15 digits, INS, SinryoKa and the
                                // 17-digit stamp with commas.
                                string tmpno = String.Format("{0:D15}", lOrderNO);
                                string TRheder = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + r_出力PtID + "," + sDay + ",OMP-12," +
                                                  tmpno + ",INS," + setdoc.appSettings.SinryoKa + "," + sTime;

                                // MargeTransaction takes the temp file and header; the log line
                                // reports sTRFileName, which is not assigned in this method.
                                MargeTransaction(sFile, TRheder);
                                frmLog.SetInfo("注射歴実施情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {   // 個別ファイル作成

                                // 常に出力先に移動
                                string newFilename = OutFolder + @"\";

                                // isSubFolder set to 1 puts files under a folder named for sDay in
                                // OutFolder, created if missing.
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
                                    // The padded ID, right-padded with spaces to six characters,
                                    // gives two trimmed three-character slices for the first two
                                    // levels, "-" when blank. For example, "1234567" gives 123 and
                                    // 456. The full ID, the day and OMP-12 follow as deeper
                                    // levels.
                                    string useCode = (r_出力PtID.PadRight(6).Substring(0, 3)).Trim() == "" ? "-" : (r_出力PtID.PadRight(6).Substring(0, 3)).Trim(); ;
                                    string KaCode = (r_出力PtID.PadRight(6).Substring(3, 3)).Trim() == "" ? "-" : (r_出力PtID.PadRight(6).Substring(3, 3)).Trim(); ;
                                    string[] SubFolder = new string[] {"OMP-12"};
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

                                // Every earlier file matching the pattern is renamed by cutting at
                                // its last "_1" and appending "_2", so only the new copy ends in
                                // _1. A rename onto an existing name throws into the catch.
                                string[] strFiles = System.IO.Directory.GetFiles(newFilename, sFileOMP12, System.IO.SearchOption.TopDirectoryOnly);
                                foreach (string strFile in strFiles)
                                {
                                    if (strFile.LastIndexOf("_1") > 0)
                                    {
                                        System.IO.File.Move(strFile, strFile.Substring(0, strFile.LastIndexOf("_1")) + "_2");
                                    }
                                }

                                // Without overwrite, an existing target name makes File.Copy throw
                                // into the catch.
                                System.IO.File.Copy(sFile, newFilename + @"\" + sFileName);
                                frmLog.SetInfo("注射歴実施情報ファイル作成：" + sFileName);
                            }

                            string FTPFileType = "OMP-12";
                            // FTPFileCopy reads the temp file, so it has to come before the delete
                            // that follows.
                            FTPFileCopy(sFile, r_出力PtID, sDay, FTPFileType);
                        }
                        // The temp file is deleted after it has been merged or copied and sent on.
                        System.IO.File.Delete(sFile);
                    }
                }
                // Only a run that completes all entries reaches this point; early returns and the
                // catch leave bRenameFlg set to true.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";
            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // The catch logs just the exception message at level 1, and no further entries are
                // processed.
                WriteLog(1, "QuarivoCreateJissiChusyaFile エラー", ex.Message);
            }
        }
    }
}
