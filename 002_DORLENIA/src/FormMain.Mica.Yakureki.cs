/*
 * Writes the current patient's history rows as HL7 v2 segment files, one file per run of equal
 * order numbers, in three variants: QuarivoCreateJissiYakurekiFile and
 * QuarivoCreateIngaiYakurekiFile use type code OMP-11 and message type RAS^O17, and
 * CreateChusyaFile uses OMP-02 and RDE^O11. Each method first calls a list builder, then walks a
 * check list and a data list that share indexes. For each group it writes an MSH/PID/PV1 header
 * and the per-row segments to a temporary file and closes it. It then either merges the file into
 * a transaction file or copies it into an output folder tree, renaming earlier files for the same
 * order from _1 to _2. In both cases it passes the file to FTPFileCopy and deletes the temporary
 * copy. Settings in setdoc.appSettings choose the encoding, patient ID padding, the trailing
 * separator and the folder layout.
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
        /// Builds one file per run of equal values in ArrYakuCheck, reading row data from
        /// ArrYakureki at the same index. After one MSH/PID/PV1 header it writes ORC, RXE, TQ1, RXA
        /// and RXR for every row of the group. Any exception ends the whole run in the catch block
        /// at the bottom, including a parse error in a list value or date, a failed cast or an I/O
        /// failure. That block clears the status text and logs the message.
        /// </summary>
        private void QuarivoCreateJissiYakurekiFile()
        {
            try
            {
                WriteLog((int)Category.MessageCreate, "実施薬歴作成 開始", "");
                toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
                // aTouyakuKaisu is emptied before the list builder runs, so entries from an
                // earlier run are gone before this one starts.
                aTouyakuKaisu.Clear();

                // bGetYakurekiFlg is set before CreateInnaiYakurekiList is called and is not reset
                // anywhere in this method. ArrYakuCheck and ArrYakureki are read only after that
                // call.
                bGetYakurekiFlg = true;
                CreateInnaiYakurekiList();

                // With no rows there is nothing to group, so the method returns before choosing an
                // encoding or touching any file.
                if (ArrYakuCheck.Count == 0)
                {
                    return;
                }

                Encoding enc;

                // Encode selects the text encoding of every file written in this run. "utf8" and
                // "sjis" are matched exactly and case-sensitively. Any other value, including an
                // empty one, falls through to ISO-2022-JP, requested by its "csISO2022JP" alias.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
                    // GetEncoding("UTF-8") gives an encoding whose preamble is a byte order mark,
                    // and StreamWriter writes that mark at the start of a new file. When BOM
                    // equals 1, it is swapped for a UTF8Encoding constructed with false, so the
                    // file starts directly with the MSH text.
                    if (setdoc.appSettings.BOM == 1) enc = new System.Text.UTF8Encoding(false);
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                // -1 marks "no group yet", so the first row opens a file, provided no list value
                // parses to -1.
                int iBeforeDenpyoNo = -1;

                // bRenameFlg stays true for the whole loop and is set back to false only after the
                // loop finishes. The early returns and the catch block leave it true.
                bRenameFlg = true;
                // The outer loop visits every row, but only the first row of each run of equal
                // values does any work; the inner loop over ii handles the rest of that run.
                // Grouping compares only with the previous value, so a number that appears again
                // after a different one produces a second file.
                for (int i = 0; i < ArrYakuCheck.Count; i++)
                {
                    // int.Parse on the element's text throws FormatException for non-numeric
                    // content, which ends the whole run in the catch block.
                    int iDenpyoNo = int.Parse(ArrYakuCheck[i].ToString());

                    if (iBeforeDenpyoNo != iDenpyoNo)
                    {
                        // The clock is read once per group. dt feeds the MSH segment and the
                        // timestamp in the file name. YMD and YMD6 start from today and are
                        // replaced below by the row's own date when it has one.
                        DateTime dt = DateTime.Now;
                        string YMD = string.Format("{0:yyyyMMdd}", dt);
                        // Removing the dot leaves a 17-digit timestamp, year through milliseconds.
                        // File names written for the same order at different milliseconds
                        // therefore differ.
                        string strDenpyoDate = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                        strDenpyoDate = strDenpyoDate.Replace(".", "");
                        string YMD6 = string.Format("{0:yyMMdd}", dt);

                        iBeforeDenpyoNo = iDenpyoNo;
                        // Only the first row of the group supplies the date and the order number.
                        // The cast throws if the element at this index is not a SinryoData.
                        SinryoData wsin = (SinryoData)ArrYakureki[i];
                        DateTime dtWik;
                        // An empty Sryymd keeps the current date. A non-empty one must be readable
                        // by DateTime.Parse under the current culture, or the run stops in the
                        // catch block. A null value is not equal to "", so it also reaches Parse
                        // and throws.
                        if (wsin.Sryymd != "")
                        {
                            dtWik = DateTime.Parse(wsin.Sryymd);
                            YMD = dtWik.ToString("yyyyMMdd");
                            YMD6 = dtWik.ToString("yyMMdd");
                        }
                        string DenpyoNo = wsin.DenpyoNo.ToString();
                        // Worked example: DenpyoNo 12345 is padded to "0012345" and framed as YMD6
                        // + "0012345" + "11". A nine-digit 123456789 first keeps only its last
                        // seven digits, "3456789". Since YMD6 is always six digits, the composed
                        // value has 6 + 7 + 2 = 15 characters, and the length checks below leave
                        // it as it is.
                        if (DenpyoNo.Length > 7)
                        {
                            DenpyoNo = DenpyoNo.Substring(DenpyoNo.Length - 7);
                        }
                        DenpyoNo = YMD6 + DenpyoNo.PadLeft(7, '0') + "11";

                        if (DenpyoNo.Length > 15)
                        {
                            DenpyoNo = DenpyoNo.Substring(DenpyoNo.Length - 15);
                        }
                        else
                        {
                            DenpyoNo = DenpyoNo.PadLeft(15, '0');
                        }

                        // FileFillerOrderNo is the last 13 characters: the 15-character value
                        // without its first two, which are the two-digit year. It is passed to
                        // CreateORC for every row of the group.
                        string FileFillerOrderNo = DenpyoNo.Substring(DenpyoNo.Length - 13);

                        // This padded ID is used in the file name, the search pattern, the SSMIX2
                        // folders, the transaction header and the FTPFileCopy call, so all of them
                        // agree on the same text.
                        string sOutNoZero = CurrentPatientID.ToString();
                        //0を付加する設定がONの場合
                        if (setdoc.appSettings.isZero == 1)
                        {
                            // Padding applies only when isZero is 1 and the ID is shorter than
                            // Keta; longer IDs are kept whole. For ID "123", Keta 10 and Zeroume
                            // "0", ZeroPlace 0 gives "0000000123" and any other ZeroPlace gives
                            // "1230000000". Only the first character of Zeroume is used, and an
                            // empty Zeroume makes pad[0] throw.
                            if (sOutNoZero.Length < setdoc.appSettings.Keta)
                            {
                                //0文字指定 とりあえず今回は、進捗での詳細設定はなしね
                                char[] pad = setdoc.appSettings.Zeroume.ToCharArray();
                                if (setdoc.appSettings.ZeroPlace == 0)
                                {
                                    sOutNoZero = sOutNoZero.PadLeft(setdoc.appSettings.Keta, pad[0]);
                                }
                                else
                                {
                                    sOutNoZero = sOutNoZero.PadRight(setdoc.appSettings.Keta, pad[0]);
                                }
                            }
                        }

                        // The name is built from the padded ID, YMD, the fixed code OMP-11, the
                        // 15-character order value, the 17-digit timestamp and the suffix "_-_1".
                        // That final "_1" is what the rename loop below searches for in earlier
                        // files.
                        string sFileName = sOutNoZero + "_" + YMD + "_OMP-11_" + DenpyoNo + "_" + strDenpyoDate + "_-_1";
                        // The file is written first under the user's temp path and is only copied
                        // or merged to its destination after it is complete and closed.
                        string sTempFile = System.IO.Path.GetTempPath() + "\\" + sFileName;

                        // With append set to false, the writer starts a new file and replaces any
                        // temp file of the same name.
                        StreamWriter sw = new StreamWriter(sTempFile, false, enc);

                        string strWork;

                        // Segments go out in a fixed order: MSH, built from YMD, dt and the
                        // message type string "RAS^O17^RAS_O17", then PID, then PV1, then the
                        // per-row segments. Each builder signals failure by returning an empty
                        // string.
                        strWork = CreateMSH(YMD, "RAS^O17^RAS_O17", dt);
                        //MSH
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            // On a failed segment, auto mode writes the message to frmLog and
                            // interactive mode shows a message box. Either way the method returns,
                            // so no later group in the list is written.
                            if (bNowAutoMode)
                            {
                                string msg = "MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                frmLog.SetInfo(msg);
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //PID
                        strWork = CreatePID();
                        // CreatePID and CreatePV1 get no row index, unlike the per-row builders
                        // below, and are called once per file.
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                frmLog.SetInfo(msg);
                            }
                            else
                            {
                                MessageBox.Show("PIDの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //PV1
                        strWork = CreatePV1();
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                frmLog.SetInfo(msg);
                            }
                            else
                            {
                                MessageBox.Show("PV1の作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        // The inner loop starts at the group's first row and stops at the first
                        // row with a different number or at the end of the list. Each row in
                        // between gets ORC, RXE, TQ1, RXA and RXR in that order, and the first
                        // empty result stops the whole method.
                        for (int ii = i; ii < ArrYakuCheck.Count; ii++)
                        {
                            // The comparison is made on parsed integers, so list values "007" and
                            // "7" belong to the same group.
                            if (iDenpyoNo != int.Parse(ArrYakuCheck[ii].ToString()))
                            {
                                break;
                            }
                            //ORC 
                            strWork = CreateORC(ii, FileFillerOrderNo);
                            // Every row gets its own ORC here. QuarivoCreateIngaiYakurekiFile
                            // differs: it writes an ORC only when its text changes.
                            if (strWork != "")
                            {
                                WriteLine(sw, strWork);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    string msg = "ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);
                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            //RXE
                            strWork = CreateRXE(ii);
                            // CreateRXE, CreateTQ1, CreateRXA and CreateRXR all receive ii, the
                            // row's index in the shared lists, not the position within the group.
                            if (strWork != "")
                            {
                                WriteLine(sw, strWork);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    string msg = "RXEの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);
                                }
                                else
                                {
                                    MessageBox.Show("RXEの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            //TQ1
                            strWork = CreateTQ1(ii);
                            if (strWork != "")
                            {
                                WriteLine(sw, strWork);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    string msg = "TQ1の作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);
                                }
                                else
                                {
                                    MessageBox.Show("TQ1の作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            //RXA
                            strWork = CreateRXA(ii);
                            if (strWork != "")
                            {
                                WriteLine(sw, strWork);

                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    string msg = "RXAの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);
                                }
                                else
                                {
                                    MessageBox.Show("RXAの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            //RXR
                            strWork = CreateRXR(ii);
                            if (strWork != "")
                            {
                                WriteLine(sw, strWork);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    string msg = "RXRの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);
                                }
                                else
                                {
                                    MessageBox.Show("RXRの作成に失敗しました");
                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                        }

                        // With fscr set to 1, the file ends with the ASCII file separator (28)
                        // followed by a carriage return. It is written with Write, so no further
                        // line break follows.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            //最後にFSCRを書く
                            sw.Write((char)28 + "\r");
                        }

                        // Closing flushes the buffered text, and the temp file must be complete
                        // before it is merged or copied below.
                        sw.Close();

                        // The pattern matches any earlier file for the same padded ID, date, type
                        // code and 15-character order value, whatever its timestamp, so earlier
                        // outputs for this order are found.
                        string sSearch = sOutNoZero.ToString() + "_" + YMD + "_OMP-11_" + DenpyoNo + "_*";

                        string sOutFolder = setdoc.appSettings.OutFolder;

                        DateTime DefaultDateTime = new System.DateTime(1800, 01, 01);

                        //FTPのチェックボックスがONの場合
                        bool bFtpChkON = true;
                        if (bFtpChkON)
                        {
                            // When isTransaction is 1, the file goes through MargeTransaction with
                            // a header line instead of being placed in the folder tree. In that
                            // case no earlier file is renamed.
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                //トランザクションファイル作成

                                string sOrderNo = String.Format("{0:D15}", lOrderNO);
                                // #SSMIX,2.00,Tcd,Pid,OutDate,OMP-11,OrderNo,INS,Division,DenDate
                                string sTrFilter = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sOutNoZero + "," + YMD +
                                    ",OMP-11," + sOrderNo + ",INS," + setdoc.appSettings.SinryoKa + "," + strDenpyoDate;

                                // The header lists, comma-separated: the hospital code, padded ID,
                                // YMD, type code, lOrderNO formatted D15 (42 becomes
                                // 000000000000042), INS, SinryoKa and the 17-digit timestamp. The
                                // order number here comes from lOrderNO, not from the group's
                                // 15-character value.
                                MargeTransaction(sTempFile, sTrFilter);

                                // The log line names sTRFileName, not the temp file name.
                                frmLog.SetInfo("薬歴実施情報ファイル作成：" + sTRFileName);

                            }
                            else
                            {
                                // In the folder branch the path starts at OutFolder plus a
                                // backslash. It optionally gains a folder named by YMD and then
                                // optionally the SSMIX2 tree, and each level is created when it
                                // does not exist yet.
                                string sOutFolderWork = sOutFolder + "\\";

                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    sOutFolderWork = sOutFolderWork + YMD;

                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }
                                }
                                // The ID is padded with spaces to at least six characters and
                                // split into its first three and next three characters. Each part
                                // is trimmed and replaced by "-" if blank. ID "0000000123" gives
                                // "000" and "000", ID "12" gives "12" and "-", and longer IDs use
                                // only their first six characters for these two levels.
                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    //SSMIX2形式の場合、患者ID先頭3桁/次の3桁/患者ID/日付/データ種別のフォルダを作る
                                    string yakuzaSyubetu = (sOutNoZero.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : sOutNoZero.PadRight(6).Substring(0, 3).Trim();
                                    string yakudokuOisyu = (sOutNoZero.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : sOutNoZero.PadRight(6).Substring(3, 3).Trim();
                                    string shikibetsuID = "OMP-11";
                                    // The resulting path is base\first3\next3\ID\YMD\OMP-11. Each
                                    // level is checked and created in turn.
                                    sOutFolderWork = sOutFolderWork + "\\" + yakuzaSyubetu;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + yakudokuOisyu;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + sOutNoZero;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + YMD;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + shikibetsuID;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }
                                }

                                // Only the final folder is searched, not its subfolders.
                                string[] files = System.IO.Directory.GetFiles(sOutFolderWork, sSearch,
                                    System.IO.SearchOption.TopDirectoryOnly);
                                foreach (string f in files)
                                {
                                    // ファイル名の後ろに _1がついていた場合、_2に名前を変更
                                    if (f.LastIndexOf("_1") > 0)
                                    {
                                        // Each match with "_1" after its first character is cut at
                                        // its last "_1" and given "_2", so a name ending "_-_1"
                                        // becomes "_-_2". f is the full path, so the cut is taken
                                        // on the whole path. This runs before the copy, so earlier
                                        // outputs for this order are renamed before the new one
                                        // arrives.
                                        System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                    }
                                }

                                // File.Copy without overwrite throws IOException if the target
                                // name already exists. The millisecond timestamp in the name makes
                                // such a clash require the same order and the same millisecond.
                                System.IO.File.Copy(sTempFile, sOutFolderWork + "\\" + sFileName);
                                frmLog.SetInfo("薬歴実施情報ファイル作成：" + sFileName);
                            }

                            // FTPファイルを転送する
                            string g_syubetu = "OMP-11";
                            // FTPFileCopy runs in both branches with the temp file, padded ID, YMD
                            // and type code, and before the temp file is deleted.
                            FTPFileCopy(sTempFile, sOutNoZero, YMD, g_syubetu);
                        }
                        // テンポラリファイルを削除
                        System.IO.File.Delete(sTempFile);

                    }
                }
                // These resets run only after the loop finishes. The early returns skip them, and
                // the catch block resets only the status text.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";

            }
            catch (System.Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // The exception is not rethrown; only its message reaches the log, under this
                // method's name.
                WriteLog((int)Category.ErrorInfo, "QuarivoCreateJissiYakurekiFile エラー", ex.Message);
            }
        }

        /// <summary>
        /// 院外処方薬歴情報ファイルの作成
        /// </summary>
        private void QuarivoCreateIngaiYakurekiFile()
        {
            // Compared with QuarivoCreateJissiYakurekiFile, this method differs in three ways. A
            // group is written only when its grid row is checked. One timestamp serves every file
            // of the run. Per row it writes ORC only when the text changes, then RXA, and only one
            // RXR per ORC block, with no RXE or TQ1. No start message is logged here.
            try
            {
                toolStripStatusLabel1.Text = "薬歴情報の作成中．．．";
                // As in QuarivoCreateJissiYakurekiFile, aTouyakuKaisu is emptied and
                // bGetYakurekiFlg set before the list builder runs.
                aTouyakuKaisu.Clear();

                bGetYakurekiFlg = true;
                // CreateIngaiYakurekiList is called instead of CreateInnaiYakurekiList, and
                // ArrYakuCheck and ArrYakureki are read afterwards in the same way.
                CreateIngaiYakurekiList();

                // No rows means no file and no further work.
                if (ArrYakuCheck.Count == 0)
                {
                    return;
                }

                Encoding enc;

                // The encoding choice matches QuarivoCreateJissiYakurekiFile: UTF-8 with or
                // without the byte order mark, Shift-JIS, or ISO-2022-JP for any other value.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1) enc = new System.Text.UTF8Encoding(false);
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                // dt is read once before the loop, so the MSH time and the 17-digit file-name
                // timestamp are identical for every file of this run; the files are told apart by
                // their order value.
                DateTime dt = DateTime.Now;
                string YMD = string.Format("{0:yyyyMMdd}", dt);
                string strDenpyoDate = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                strDenpyoDate = strDenpyoDate.Replace(".", "");
                string YMD6 = string.Format("{0:yyMMdd}", dt);

                int iBeforeDenpyoNo = -1;

                // bRenameFlg is true for the loop and reset only after it completes.
                bRenameFlg = true;
                for (int i = 0; i < ArrYakuCheck.Count; i++)
                {

                    int iDenpyoNo = int.Parse(ArrYakuCheck[i].ToString());

                    // The parsed number is used directly as the row index into dataGridView2,
                    // column 0, whose value is cast to bool. A null or non-bool cell, or an index
                    // beyond the grid, throws and ends the run. An unchecked group leaves
                    // iBeforeDenpyoNo unchanged, so each of its later rows tests the same cell
                    // again and is skipped the same way.
                    if (((bool)dataGridView2[0, iDenpyoNo].Value == true) && iBeforeDenpyoNo != iDenpyoNo)
                    {
                        iBeforeDenpyoNo = iDenpyoNo;

                        SinryoData wsin = (SinryoData)ArrYakureki[i];
                        DateTime dtWik;
                        // YMD and YMD6 are reset from dt for every group, so a previous group's
                        // row date does not carry over when this group's Sryymd is empty.
                        YMD = string.Format("{0:yyyyMMdd}", dt);
                        YMD6 = string.Format("{0:yyMMdd}", dt);
                        if (wsin.Sryymd != "")
                        {
                            dtWik = DateTime.Parse(wsin.Sryymd);
                            YMD = dtWik.ToString("yyyyMMdd");
                            YMD6 = dtWik.ToString("yyMMdd");
                        }
                        string DenpyoNo = wsin.DenpyoNo.ToString();
                        if (DenpyoNo.Length > 7)
                        {
                            DenpyoNo = DenpyoNo.Substring(DenpyoNo.Length - 7);
                        }
                        // Same 15-character order value as the first method: YMD6, seven digits of
                        // DenpyoNo and "11". FileFillerOrderNo again keeps its last 13 characters.
                        DenpyoNo = YMD6 + DenpyoNo.PadLeft(7, '0') + "11";

                        if (DenpyoNo.Length > 15)
                        {
                            DenpyoNo = DenpyoNo.Substring(DenpyoNo.Length - 15);
                        }
                        else
                        {
                            DenpyoNo = DenpyoNo.PadLeft(15, '0');
                        }

                        string FileFillerOrderNo = DenpyoNo.Substring(DenpyoNo.Length - 13);

                        char[] pad;
                        //Pid
                        //先頭ゼロ詰め
                        string sOutNoZero = CurrentPatientID;
                        //0を付加する設定がONの場合
                        if (setdoc.appSettings.isZero == 1)
                        {
                            // The padding rule is the same as in the first method; here
                            // CurrentPatientID is taken without ToString.
                            if (sOutNoZero.Length < setdoc.appSettings.Keta)
                            {
                                //0文字指定 とりあえず今回は、進捗での詳細設定はなしね
                                pad = setdoc.appSettings.Zeroume.ToCharArray();
                                if (setdoc.appSettings.ZeroPlace == 0)
                                {
                                    sOutNoZero = sOutNoZero.PadLeft(setdoc.appSettings.Keta, pad[0]);
                                }
                                else
                                {
                                    sOutNoZero = sOutNoZero.PadRight(setdoc.appSettings.Keta, pad[0]);
                                }
                            }
                        }
                        // Same naming layout as the first method, with OMP-11 as the type code and
                        // the run-wide timestamp.
                        string sFileName = sOutNoZero + "_" + YMD + "_OMP-11_" + DenpyoNo + "_" + strDenpyoDate + "_-_1";
                        string sTempFile = System.IO.Path.GetTempPath() + "\\" + sFileName;

                        StreamWriter sw = new StreamWriter(sTempFile, false, enc);

                        string strWork;

                        //MSH
                        strWork = CreateMSH(YMD, "RAS^O17^RAS_O17", dt);
                        // The header is MSH with "RAS^O17^RAS_O17", followed by QuarivoCreatePID
                        // and QuarivoCreatePV1 instead of CreatePID and CreatePV1.
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            // A failed header segment aborts the whole run after the message,
                            // leaving later groups unwritten.
                            if (bNowAutoMode)
                            {
                                string msg = "MSHの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                frmLog.SetInfo(msg);
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //PID
                        strWork = QuarivoCreatePID();
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "PIDの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                frmLog.SetInfo(msg);
                            }
                            else
                            {
                                MessageBox.Show("PIDの作成に失敗しました");

                            }
                            toolStripStatusLabel1.Text = "";

                            return;
                        }

                        //PV1
                        strWork = QuarivoCreatePV1();
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "PV1の作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                frmLog.SetInfo(msg);

                            }
                            else
                            {
                                MessageBox.Show("PV1の作成に失敗しました");

                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        // beforORCWork holds the last ORC text written and beforeRXRWork the RXR
                        // built for the latest row. Both carry across the rows of one group and
                        // start empty for each file.
                        string beforORCWork = "";
                        string beforeRXRWork = "";

                        // Trace with three rows whose ORC texts are A, A, B and RXR texts R1, R2,
                        // R3. Row 1 writes A and its RXA. Row 2 writes only its RXA. Row 3 first
                        // writes R2, then B and its RXA. After the loop, R3 is written. Output: A,
                        // RXA1, RXA2, R2, B, RXA3, R3, so each ORC block ends with the RXR of its
                        // last row.
                        for (int ii = i; ii < ArrYakuCheck.Count; ii++)
                        {
                            int iwkeDenpyoNo = int.Parse(ArrYakuCheck[ii].ToString());
                            if ((iDenpyoNo != iwkeDenpyoNo)) break;

                            //ORC 
                            strWork = CreateORC(ii, FileFillerOrderNo);
                            if (strWork != "")
                            {
                                // An ORC identical to the previous one is not repeated, and the
                                // row joins the open order block.
                                if (strWork != beforORCWork)
                                {
                                    // Requiring a previous ORC keeps an RXR from appearing before
                                    // the first ORC. The RXR written here belongs to the block
                                    // that is ending.
                                    if (beforORCWork != "" && beforeRXRWork != "")
                                    {
                                        WriteLine(sw, beforeRXRWork);
                                    }
                                    WriteLine(sw, strWork);

                                    beforORCWork = strWork;
                                }
                            }
                            else
                            {

                                if (bNowAutoMode)
                                {
                                    string msg = "ORCの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);

                                }
                                else
                                {
                                    MessageBox.Show("ORCの作成に失敗しました");

                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }

                            //院外処方薬歴情報からは「RXE」「TQ1」は省く

                            //RXA
                            strWork = CreateRXA(ii);
                            // RXA is written for every row of the group, including rows whose ORC
                            // was suppressed as a repeat.
                            if (strWork != "")
                            {
                                WriteLine(sw, strWork);
                            }
                            else
                            {
                                if (bNowAutoMode)
                                {
                                    string msg = "RXAの作成に失敗しました。この患者の薬歴情報出力を中断します。";
                                    frmLog.SetInfo(msg);

                                }
                                else
                                {
                                    MessageBox.Show("RXAの作成に失敗しました");

                                }
                                toolStripStatusLabel1.Text = "";
                                return;
                            }
                            //RXR
                            beforeRXRWork = CreateRXR(ii);
                        }

                        // The last block's RXR is written after the loop. An empty RXR result is
                        // not treated as failure, neither here nor at the flush inside the loop;
                        // it is simply not written.
                        if (beforeRXRWork != "")
                        {
                            WriteLine(sw, beforeRXRWork);
                        }

                        // The optional ASCII 28 plus carriage return ending works as in the first
                        // method.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            //最後にFSCRを書く
                            sw.Write((char)28 + "\r");
                        }

                        sw.Close();

                        // The search pattern again ignores the timestamp, so every earlier file
                        // for this ID, date and order value is a rename candidate.
                        string sSearch = sOutNoZero + "_" + YMD + "_OMP-11_" + DenpyoNo + "_*";

                        string sOutFolder = setdoc.appSettings.OutFolder;

                        DateTime DefaultDateTime = new System.DateTime(1800, 01, 01);

                        //FTPのチェックボックスがONの場合
                        bool bFtpChkON = true;
                        if (bFtpChkON)
                        {
                            // Same choice as the first method between MargeTransaction with an
                            // SSMIX header line and the folder tree.
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                //トランザクションファイル作成
                                string sOrderNo = String.Format("{0:D15}", lOrderNO);
                                // #SSMIX,2.00,Tcd,Pid,OutDate,OMP-11,OrderNo,INS,Division,DenDate
                                string sTrFilter = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sOutNoZero + "," + YMD +
                                    ",OMP-11," + sOrderNo + ",INS," + setdoc.appSettings.SinryoKa + "," + strDenpyoDate;

                                MargeTransaction(sTempFile, sTrFilter);
                                // This log text differs from the first method's, and like it,
                                // names sTRFileName.
                                frmLog.SetInfo("薬歴情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {
                                // The folder path is OutFolder plus a backslash, then optionally
                                // YMD and the SSMIX2 levels.
                                string sOutFolderWork = sOutFolder + "\\";

                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    sOutFolderWork = sOutFolderWork + YMD;

                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }
                                }

                                // The SSMIX2 split is the same as in the first method: the first
                                // three and next three characters of the space-padded ID, "-" for
                                // a blank part, then ID, YMD and OMP-11.
                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    //SSMIX2形式の場合、患者ID先頭3桁/次の3桁/患者ID/日付/データ種別のフォルダを作る
                                    string yakuzaSyubetu = (sOutNoZero.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : sOutNoZero.PadRight(6).Substring(0, 3).Trim();
                                    string yakudokuOisyu = (sOutNoZero.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : sOutNoZero.PadRight(6).Substring(3, 3).Trim();
                                    string shikibetsuID = "OMP-11";
                                    sOutFolderWork = sOutFolderWork + "\\" + yakuzaSyubetu;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + yakudokuOisyu;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + sOutNoZero;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + YMD;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + shikibetsuID;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }
                                }

                                string[] files = System.IO.Directory.GetFiles(sOutFolderWork, sSearch,
                                    System.IO.SearchOption.TopDirectoryOnly);
                                foreach (string f in files)
                                {
                                    // ファイル名の後ろに _1がついていた場合、_2に名前を変更
                                    if (f.LastIndexOf("_1") > 0)
                                    {
                                        // Earlier files for this order lose their trailing "_1" in
                                        // favour of "_2" before the new file is copied in.
                                        System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                    }
                                }

                                // The copy does not overwrite; an existing file with the same name
                                // throws and ends the run.
                                System.IO.File.Copy(sTempFile, sOutFolderWork + "\\" + sFileName);
                                frmLog.SetInfo("薬歴情報ファイル作成：" + sFileName);
                            }

                            // FTPファイルを転送する
                            string g_syubetu = "OMP-11";
                            // The temp file is handed to FTPFileCopy whichever branch placed it.
                            FTPFileCopy(sTempFile, sOutNoZero, YMD, g_syubetu);
                        }
                        // テンポラリファイルを削除
                        System.IO.File.Delete(sTempFile);

                    }
                }
                // Reached only when the loop completes without an early return or exception.
                bRenameFlg = false;
                toolStripStatusLabel1.Text = "";

            }
            catch (System.Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // Only the exception message is logged, under this method's name.
                WriteLog((int)Category.ErrorInfo, "QuarivoCreateIngaiYakurekiFile エラー", ex.Message);
            }
        }

        /// <summary>
        /// 注射歴情報ファイルの作成
        /// </summary>
        private void CreateChusyaFile()
        {
            // Writes injection history. Groups come from ArrChusyaCheck, row data from
            // ArrChusyareki, and each file uses type code OMP-02, message type "RDE^O11^RDE_O11"
            // and suffix "02" in the order value. Within a group, an ORC, RXE and TQ1 header is
            // written when the row's Bundle changes and yields a new ORC text. Each row then adds
            // an RXR or an RXC depending on the first character of its Srycd.
            try
            {
                toolStripStatusLabel1.Text = "注射歴情報の作成中．．．";
                aTouyakuKaisu.Clear();

                // bGetChusyaFlg is set before CreateChusyaList, and ArrChusyaCheck and
                // ArrChusyareki are read only after that call.
                bGetChusyaFlg = true;
                CreateChusyaList();

                // An empty list returns before any encoding or file work.
                if (ArrChusyaCheck.Count == 0)
                {
                    return;
                }

                Encoding enc;

                // The encoding choice matches the two drug-history methods.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1) enc = new System.Text.UTF8Encoding(false);
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    enc = Encoding.GetEncoding("csISO2022JP");
                }

                // -1 again marks "no group yet" for the first row.
                int iBeforeDenpyoNo = -1;

                bRenameFlg = true;
                for (int i = 0; i < ArrChusyaCheck.Count; i++)
                {

                    int iDenpyoNo = int.Parse(ArrChusyaCheck[i].ToString());

                    if (iBeforeDenpyoNo != iDenpyoNo)
                    {
                        // As in QuarivoCreateJissiYakurekiFile, the clock is read per group, and
                        // the row's Sryymd, when not empty, replaces the date parts.
                        DateTime dt = DateTime.Now;
                        string YMD = string.Format("{0:yyyyMMdd}", dt);
                        string strDenpyoDate = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                        strDenpyoDate = strDenpyoDate.Replace(".", "");
                        string YMD6 = string.Format("{0:yyMMdd}", dt);
                        iBeforeDenpyoNo = iDenpyoNo;
                        // This first row of the group supplies the date and order number; inside
                        // the inner loop wsin is reassigned to each row in turn.
                        SinryoData wsin = (SinryoData)ArrChusyareki[i];
                        DateTime dtWik;
                        if (wsin.Sryymd != "")
                        {
                            dtWik = DateTime.Parse(wsin.Sryymd);
                            YMD = dtWik.ToString("yyyyMMdd");
                            YMD6 = dtWik.ToString("yyMMdd");
                        }
                        string DenpyoNo = wsin.DenpyoNo.ToString();
                        if (DenpyoNo.Length > 7)
                        {
                            DenpyoNo = DenpyoNo.Substring(DenpyoNo.Length - 7);
                        }
                        // Same 15-character layout as the drug files, ending in "02" instead of
                        // "11". DenpyoNo 12345 gives YMD6 + "0012345" + "02".
                        DenpyoNo = YMD6 + DenpyoNo.PadLeft(7, '0') + "02";

                        if (DenpyoNo.Length > 15)
                        {
                            DenpyoNo = DenpyoNo.Substring(DenpyoNo.Length - 15);
                        }
                        else
                        {
                            DenpyoNo = DenpyoNo.PadLeft(15, '0');
                        }
                        // FileFillerOrderNo, the value without its two-digit year, is passed to
                        // CreateChuORC.
                        string FileFillerOrderNo = DenpyoNo.Substring(DenpyoNo.Length - 13);

                        //Pid
                        //先頭ゼロ詰め
                        string sOutNoZero = CurrentPatientID;
                        //0を付加する設定がONの場合
                        if (setdoc.appSettings.isZero == 1)
                        {
                            // The padding rule is the same as in the drug methods, with the same
                            // setting fields.
                            if (sOutNoZero.Length < setdoc.appSettings.Keta)
                            {
                                //0文字指定 とりあえず今回は、進捗での詳細設定はなしね
                                char[] pad = setdoc.appSettings.Zeroume.ToCharArray();
                                if (setdoc.appSettings.ZeroPlace == 0)
                                {
                                    sOutNoZero = sOutNoZero.PadLeft(setdoc.appSettings.Keta, pad[0]);
                                }
                                else
                                {
                                    sOutNoZero = sOutNoZero.PadRight(setdoc.appSettings.Keta, pad[0]);
                                }
                            }
                        }
                        // Same naming as the drug files, with OMP-02 as the type code.
                        string sFileName = sOutNoZero.ToString() + "_" + YMD + "_OMP-02_" + DenpyoNo + "_" + strDenpyoDate + "_-_1";
                        string sTempFile = System.IO.Path.GetTempPath() + "\\" + sFileName;

                        StreamWriter sw = new StreamWriter(sTempFile, false, enc);

                        string strWork;

                        //MSH
                        strWork = CreateMSH(YMD, "RDE^O11^RDE_O11", dt);
                        // MSH here carries "RDE^O11^RDE_O11"; PID and PV1 come from the same
                        // CreatePID and CreatePV1 as the first method.
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "MSHの作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                frmLog.SetInfo(msg);
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";


                            return;
                        }

                        //PID
                        strWork = CreatePID();
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "PIDの作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                frmLog.SetInfo(msg);

                            }
                            else
                            {
                                MessageBox.Show("PIDの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //PV1
                        strWork = CreatePV1();
                        if (strWork != "")
                        {
                            WriteLine(sw, strWork);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                string msg = "PV1の作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                frmLog.SetInfo(msg);

                            }
                            else
                            {
                                MessageBox.Show("PV1の作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";

                            return;
                        }

                        // iSyujitsu counts the RXC segments written since the last ORC and is
                        // passed to CreateRXC. before_RXC_Txt holds the last ORC text written.
                        // sRXR holds the RXR written for the current stretch of rows.
                        // before_RXR_Txt records whether an RXR has been written in this file.
                        // before_Yakutyu holds the last Bundle seen.
                        int iSyujitsu = 0;
                        string before_RXC_Txt = "";
                        string sRXR = "";
                        string before_RXR_Txt = "";

                        string before_Yakutyu = "";

                        SinryoData wsData;
                        // The inner loop covers the rows of the group. wsData below reads the same
                        // element as wsin.
                        for (int ii = i; ii < ArrChusyaCheck.Count; ii++)
                        {

                            int iwkeDenpyoNo = int.Parse(ArrChusyaCheck[ii].ToString());
                            if ((iDenpyoNo != iwkeDenpyoNo)) break;
                            wsin = (SinryoData)ArrChusyareki[ii];

                            //この薬剤明細が、前と違う、つまり、ORCが発行されるとき
                            if (wsin.Bundle != before_Yakutyu)
                            {
                                // A header is considered only when Bundle differs from the
                                // previous row's. The first row qualifies unless its Bundle is
                                // empty, because before_Yakutyu starts as "".
                                before_Yakutyu = wsin.Bundle;
                                //ORC 
                                strWork = CreateChuORC(ii, FileFillerOrderNo);
                                if (strWork != "")
                                {
                                    // If the new Bundle yields the same ORC text as the last one
                                    // written, nothing is written and iSyujitsu keeps counting.
                                    // Otherwise ORC, RXE and TQ1 are written and the RXC counter
                                    // restarts at 0.
                                    if (strWork != before_RXC_Txt)
                                    {
                                        WriteLine(sw, strWork);
                                        before_RXC_Txt = strWork;
                                        iSyujitsu = 0;

                                        //RXE
                                        string sRXE = CreateChuRXE();
                                        // CreateChuRXE gets no row index, unlike CreateChuORC and
                                        // CreateChuTQ1, and a failed result aborts the run like
                                        // the other segments.
                                        if (sRXE != "")
                                        {
                                            WriteLine(sw, sRXE);
                                        }
                                        else
                                        {
                                            if (bNowAutoMode)
                                            {
                                                string msg = "RXEの作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                                frmLog.SetInfo(msg);
                                            }
                                            else
                                            {
                                                MessageBox.Show("RXEの作成に失敗しました");
                                            }
                                            toolStripStatusLabel1.Text = "";
                                            return;
                                        }

                                        //TQ1
                                        string sTQ1 = CreateChuTQ1(ii);
                                        if (sTQ1 != "")
                                        {
                                            WriteLine(sw, sTQ1);
                                        }
                                        else
                                        {
                                            if (bNowAutoMode)
                                            {
                                                string msg = "TQ1の作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                                frmLog.SetInfo(msg);
                                            }
                                            else
                                            {
                                                MessageBox.Show("TQ1の作成に失敗しました");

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
                                        string msg = "ORCの作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                        frmLog.SetInfo(msg);

                                    }
                                    else
                                    {
                                        MessageBox.Show("ORCの作成に失敗しました");

                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }

                            // Srycd needs at least one character; an empty value makes Substring
                            // throw and ends the run. Rows whose code starts with neither "1" nor
                            // "6" add nothing beyond any header already written.
                            wsData = (SinryoData)ArrChusyareki[ii];

                            //医薬識別コードが「1」で始まればRXR
                            if (wsData.Srycd.Substring(0, 1) == "1" && sRXR == "")
                            {
                                //RXR
                                sRXR = CreateChuRXR(ii);
                                // A "1" row writes its RXR only while sRXR is empty. sRXR is
                                // cleared after each RXC but not when a new ORC starts, so
                                // consecutive "1" rows with no "6" row between them produce one
                                // RXR.
                                if (sRXR != "")
                                {
                                    WriteLine(sw, sRXR);
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        string msg = "RXRの作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                        frmLog.SetInfo(msg);

                                    }
                                    else
                                    {
                                        MessageBox.Show("RXRの作成に失敗しました");
                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }

                                // before_RXR_Txt now shows that an RXR exists, so later "6" rows
                                // skip the CreateChuRXR_sonota segment.
                                before_RXR_Txt = sRXR;
                            }
                            else if (wsData.Srycd.Substring(0, 1) == "6")    //医薬識別コードが「6」で始まれば、注射器具
                            {
                                // For a "6" row, CreateChuRXR_sonota supplies an RXR only if none
                                // has been written yet in this file. An empty result is neither
                                // written nor treated as failure, and it leaves before_RXR_Txt
                                // empty, so the next "6" row tries again.
                                if (before_RXR_Txt == "")
                                {
                                    //RXR
                                    sRXR = CreateChuRXR_sonota();
                                    if (sRXR != "")
                                    {
                                        WriteLine(sw, sRXR);
                                    }

                                    before_RXR_Txt = sRXR;
                                }

                                //RXC
                                string sRXC = CreateRXC(ii, iSyujitsu);
                                // Trace for rows "1a", "1b", "6c", "1d", "6e" in one ORC block:
                                // RXR(1a), nothing for 1b, RXC(6c, 0), RXR(1d), RXC(6e, 1). The
                                // counter passed to CreateRXC is the number of RXCs already
                                // written since the last ORC.
                                if (sRXC != "")
                                {
                                    WriteLine(sw, sRXC);
                                    iSyujitsu++;
                                    sRXR = "";	//注射器具は点滴の次の行に時間指定して登録されるちう前提で行っているので、１行毎に、RXRを登録
                                }
                                else
                                {
                                    if (bNowAutoMode)
                                    {
                                        string msg = "RXCの作成に失敗しました。この患者の注射歴情報出力を中断します。";
                                        frmLog.SetInfo(msg);

                                    }
                                    else
                                    {
                                        MessageBox.Show("RXCの作成に失敗しました");

                                    }
                                    toolStripStatusLabel1.Text = "";
                                    return;
                                }
                            }
                        }

                        // As in the drug files, fscr 1 ends the file with ASCII 28 and a carriage
                        // return.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            //最後にFSCRを書く
                            sw.Write((char)28 + "\r");
                        }

                        // The file must be closed and flushed before it is merged or copied.
                        sw.Close();

                        // The pattern finds earlier OMP-02 files for this ID, date and order
                        // value, whatever their timestamp.
                        string sSearch = sOutNoZero.ToString() + "_" + YMD + "_OMP-02_" + DenpyoNo + "_*";

                        string sOutFolder = setdoc.appSettings.OutFolder;

                        DateTime DefaultDateTime = new System.DateTime(1800, 01, 01);

                        //FTPのチェックボックスがONの場合
                        bool bFtpChkON = true;
                        if (bFtpChkON)
                        {
                            // The transaction header matches the drug files' except for the OMP-02
                            // type code, and again uses lOrderNO in D15 form.
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                //トランザクションファイル作成
                                string sOrderNo = String.Format("{0:D15}", lOrderNO);
                                // #SSMIX,2.00,Tcd,Pid,OutDate,OMP-02,OrderNo,INS,Division,DenDate
                                string sTrFilter = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + sOutNoZero + "," + YMD +
                                    ",OMP-02," + sOrderNo + ",INS," + setdoc.appSettings.SinryoKa + "," + strDenpyoDate;
                                MargeTransaction(sTempFile, sTrFilter);
                                frmLog.SetInfo("注射歴オーダー情報ファイル作成：" + sTRFileName);

                            }
                            else
                            {
                                // The folder branch builds the same optional YMD and SSMIX2 levels
                                // as the drug files.
                                string sOutFolderWork = sOutFolder + "\\";

                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    sOutFolderWork = sOutFolderWork + YMD;

                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }
                                }

                                // SSMIX2 levels: first three and next three characters of the
                                // space-padded ID ("-" when blank), the ID, YMD, and OMP-02 as the
                                // last level.
                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    //SSMIX2形式の場合、患者ID先頭3桁/次の3桁/患者ID/日付/データ種別のフォルダを作る
                                    string yakuzaSyubetu = (sOutNoZero.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : sOutNoZero.PadRight(6).Substring(0, 3).Trim();
                                    string yakudokuOisyu = (sOutNoZero.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : sOutNoZero.PadRight(6).Substring(3, 3).Trim();
                                    string shikibetsuID = "OMP-02";
                                    sOutFolderWork = sOutFolderWork + "\\" + yakuzaSyubetu;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + yakudokuOisyu;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + sOutNoZero;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + YMD;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }

                                    sOutFolderWork = sOutFolderWork + "\\" + shikibetsuID;
                                    if (!System.IO.Directory.Exists(sOutFolderWork))
                                    {
                                        System.IO.Directory.CreateDirectory(sOutFolderWork);
                                    }
                                }

                                string[] files = System.IO.Directory.GetFiles(sOutFolderWork, sSearch,
                                    System.IO.SearchOption.TopDirectoryOnly);
                                foreach (string f in files)
                                {
                                    // ファイル名の後ろに _1がついていた場合、_2に名前を変更
                                    if (f.LastIndexOf("_1") > 0)
                                    {
                                        // Earlier files for this order are renamed from a trailing
                                        // "_1" to "_2" by cutting at the last "_1" in the full
                                        // path.
                                        System.IO.File.Move(f, f.Substring(0, f.LastIndexOf("_1")) + "_2");
                                    }
                                }

                                // The copy does not overwrite, so an existing target name throws
                                // and ends the run.
                                System.IO.File.Copy(sTempFile, sOutFolderWork + "\\" + sFileName);
                                frmLog.SetInfo("注射歴オーダー情報ファイル作成：" + sFileName);
                            }

                            // FTPファイルを転送する
                            string g_syubetu = "OMP-02";
                            // FTPFileCopy receives the OMP-02 code, and runs whichever branch
                            // placed the file.
                            FTPFileCopy(sTempFile, sOutNoZero, YMD, g_syubetu);
                        }
                        // テンポラリファイルを削除
                        System.IO.File.Delete(sTempFile);

                    }
                }
                // These resets run only when every group was written; early returns skip them.
                bRenameFlg = false;

                toolStripStatusLabel1.Text = "";

            }
            catch (System.Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // The exception is swallowed here after its message is logged with this method's
                // name.
                WriteLog((int)Category.ErrorInfo, "CreateChusyaFile エラー", ex.Message);
            }
        }

    }
}
