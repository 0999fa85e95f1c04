/*
 * Builds J-SSMIX2 injection files for the current patient: an order file (OMP-02, HL7 message type
 * RDE^O11) and an administration file (OMP-12, RAS^O17). Each method calls CreateChusyaList, then
 * walks ArrChusyaCheck and ArrChusyareki in parallel by index, so both lists must stay aligned. It
 * writes one temporary file for each run of adjacent entries that share an order number. Segments
 * are assembled from helper builders in a fixed order: MSH, PID and PV1, then ORC-led groups. The
 * finished file goes either into a merged transaction file or into the output folder tree, is also
 * passed to FTPFileCopy, and is then deleted from the temp folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using System.Text;



namespace DORLENIA
{
    /// <summary>
    /// FormMain の概要の説明です。
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form
    {
        //**************************************************
        // Ｊ−ＳＳＭＩＸ２用の注射歴ファイル作成
        //*************************************************
        private void QuarivoCreateChusyaFile()
        {
            // Writes the injection order file, one file per order number. Any builder that returns
            // an empty string stops the whole method, so orders later in the list are not written.
            // In auto mode the failure is logged through frmLog; otherwise it is shown in a
            // message box.
            try
            {
                toolStripStatusLabel1.Text = "注射歴情報の作成中．．．";

                // Both fields are set before CreateChusyaList runs, so the list is built from a
                // cleared aTouyakuKaisu with bGetChusyaFlg on.
                aTouyakuKaisu.Clear();
                bGetChusyaFlg = true;

                CreateChusyaList();

                // No entries means no file is written and bRenameFlg is not touched.
                if (ArrChusyaCheck.Count == 0)
                {
                    return;
                }

                System.Text.Encoding enc;

                // Picks the output encoding from the Encode setting: "utf8", "sjis", or anything
                // else (an unknown or empty value included), which falls through to ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = System.Text.Encoding.GetEncoding("UTF-8");
                    // Encoding.GetEncoding("UTF-8") makes StreamWriter write a byte order mark.
                    // When BOM is 1, the code switches to a UTF8Encoding built with false, which
                    // writes none.
                    if (setdoc.appSettings.BOM == 1)
                        enc = new System.Text.UTF8Encoding(false);

                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = System.Text.Encoding.GetEncoding("Shift-JIS");

                }
                else
                {
                    enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }


                // Holds the order number of the group already written. -1 lets the first entry
                // always start a group, provided no real order number is -1.
                int iRireki = -1;

                // Stays true while files are being produced and is reset to false only after the
                // loop finishes normally.
                bRenameFlg = true;

                //オーダー番号でFOR
                for (var x = 0; x < ArrChusyaCheck.Count; x++)
                {
                    // The entry at index x of ArrChusyaCheck belongs to the SinryoData at the same
                    // index in ArrChusyareki. Both lists must have the same order and length.
                    var i = int.Parse(ArrChusyaCheck[x].ToString());

                    //注射明細は複数あるため、１件目だけ用
                    if (iRireki != i)
                    {

                        // A new file starts only when the order number changes. Entries of one
                        // order must therefore be adjacent; if a number comes back after a
                        // different one, it gets a second file.
                        var dt = System.DateTime.Now;
                        string dt1 = String.Format("{0:yyyyMMdd}", dt);
                        string dtCope = String.Format("{0:yyyyMMddHHmmss.fff}", dt);
                        // Removing the dot leaves a 17-digit timestamp that ends in milliseconds.
                        // It makes each file name unique and is also used as the transaction time.
                        dtCope = dtCope.Replace(".", "");
                        string yyMMdd = String.Format("{0:yyMMdd}", dt);

                        iRireki = i;

                        // The first record of the group supplies the date and the voucher number
                        // for the whole file.
                        SinryoData r = (SinryoData)ArrChusyareki[x];
                        if (r.Sryymd != "")
                        {
                            // A non-empty Sryymd replaces the date parts of the name and the DNo
                            // prefix, parsed with DateTime.Parse under the current culture. dtCope
                            // and the dt passed to CreateMSH still hold the current time.
                            var dtDelay = DateTime.Parse(r.Sryymd);

                            dt1 = dtDelay.ToString("yyyyMMdd");
                            yyMMdd = dtDelay.ToString("yyMMdd");

                        }

                        // Only the last 7 digits of DenpyoNo are kept. For example, 123456789
                        // becomes "3456789" and 123 stays "123".
                        var DNo = r.DenpyoNo.ToString();
                        if (DNo.Length > 7)
                            DNo = DNo.Substring(DNo.Length - 7);

                        // Six date digits, the voucher padded to 7 digits, and "02" give 15
                        // characters. For example, voucher 123 gives the date digits followed by
                        // "000012302".
                        DNo = yyMMdd + DNo.PadLeft(7, '0') + "02";

                        // With a six-digit date the result is already 15 characters. This step
                        // only forces the length to exactly 15 by cutting from the left or padding
                        // with zeros.
                        if (DNo.Length > 15)
                            DNo = DNo.Substring(DNo.Length - 15);
                        else
                            DNo = DNo.PadLeft(15, '0');

                        // DNo2 is the last 13 characters: the final four date digits, the 7-digit
                        // voucher and "02". It is what the ORC segment receives.
                        var DNo2 = DNo.Substring(DNo.Length - 13);

                        string ptId = CurrentPatientID;
                        string inPtId = CurrentPatientID;
                        // Optional padding of the patient ID up to Keta characters with the first
                        // character of Zeroume. With Keta 10, Zeroume "0" and ID "1234", ZeroPlace
                        // 0 gives "0000001234" and any other ZeroPlace gives "1234000000". IDs
                        // already Keta long or longer are left as they are.
                        if (setdoc.appSettings.isZero == 1)
                        {
                            if (ptId.Length < setdoc.appSettings.Keta)
                            {
                                var zeroS = setdoc.appSettings.Zeroume.ToCharArray();

                                if (setdoc.appSettings.ZeroPlace == 0)
                                    ptId = ptId.PadLeft(setdoc.appSettings.Keta, zeroS[0]);
                                else
                                    ptId = ptId.PadRight(setdoc.appSettings.Keta, zeroS[0]);

                                inPtId = ptId;
                            }
                        }

                        // The name is patient, date, category, DNo, timestamp, then "_-_1". The
                        // trailing "_1" is what the rename step later turns into "_2".
                        var filename = inPtId + "_" + dt1 + "_OMP-02_" + DNo + "_" + dtCope + "_-_1";   //注射歴

                        var tf = Path.GetTempPath() + "\\" + filename;

                        // Passing false overwrites any existing temp file of the same name instead
                        // of appending to it.
                        var fs = new System.IO.StreamWriter(tf, false, enc);

                        //MSH
                        var sMSH = CreateMSH(dt1, "RDE^O11^RDE_O11", dt);
                        // The MSH gets the file date, the HL7 message type RDE^O11^RDE_O11 and the
                        // current time.
                        if (sMSH != "")
                        {
                            WriteLine(fs, sMSH);
                        }
                        else
                        {

                            // The return leaves the whole method, not just this patient's order,
                            // so the remaining order numbers are skipped.
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("MSHの作成に失敗しました。この患者の注射歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("MSHの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }


                        //PID
                        var sPID = QuarivoCreatePID();
                        // The order file uses the Quarivo variants of the PID and PV1 builders.
                        // The administration file below uses CreatePID and CreatePV1.
                        if (sPID != "")
                        {
                            WriteLine(fs, sPID);
                        }
                        else
                        {
                            if (bNowAutoMode)
                            {
                                frmLog.SetInfo("PIDの作成に失敗しました。この患者の注射歴情報出力を中断します。");
                            }
                            else
                            {
                                MessageBox.Show("PIDの作成に失敗しました");
                            }
                            toolStripStatusLabel1.Text = "";
                            return;
                        }

                        //PV1
                        var sPV1 = QuarivoCreatePV1();
                        if (sPV1 != "")
                        {
                            WriteLine(fs, sPV1);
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

                        //ORC
                        int RxeCopeNo = 0;
                        // preOrcChu suppresses repeated identical ORC segments. preRxrChu and
                        // preRxrSonota control how often each kind of RXR is written. RxeCopeNo
                        // numbers the RXC segments under the current ORC.
                        string preOrcChu = "";
                        string preRxrChu = "";
                        string preRxrSonota = "";
                        // Starts at x and stops at the first entry with a different order number.
                        // The outer loop then skips the rest of this group because iRireki still
                        // equals i.
                        for (var j = x; j < ArrChusyaCheck.Count; j++)
                        {
                            if (i != int.Parse(ArrChusyaCheck[j].ToString()))
                                break;

                            // Every detail row builds an ORC from its own index, but the ORC is
                            // written only when its text differs from the last one written.
                            var sORC = CreateChuORC(j, DNo2);
                            if (sORC != "")
                            {
                                if (sORC != preOrcChu)
                                {
                                    WriteLine(fs, sORC);
                                    preOrcChu = sORC;

                                    // The RXC counter restarts at 0 for each new ORC, so numbering
                                    // is local to the ORC group.
                                    RxeCopeNo = 0;

                                    //RXE
                                    var sRXE = CreateChuRXE();
                                    // CreateChuRXE takes no index, so it uses whatever state the
                                    // earlier builder calls left behind. It must run after
                                    // CreateChuORC for the same row.
                                    if (sRXE != "")
                                    {
                                        WriteLine(fs, sRXE);
                                    }
                                    else
                                    {

                                        if (bNowAutoMode)
                                        {
                                            frmLog.SetInfo("RXEの作成に失敗しました。この患者の注射歴情報出力を中断します。");
                                        }
                                        else
                                        {
                                            MessageBox.Show("RXEの作成に失敗しました");
                                        }
                                        toolStripStatusLabel1.Text = "";
                                        return;
                                    }

                                    //TQ1
                                    var sTQ1 = CreateChuTQ1(j);
                                    // Each new ORC is always followed by exactly one RXE and one
                                    // TQ1, in that order, before any RXR or RXC for its rows.
                                    if (sTQ1 != "")
                                    {
                                        WriteLine(fs, sTQ1);
                                    }
                                    else
                                    {

                                        if (bNowAutoMode)
                                        {
                                            frmLog.SetInfo("TQ1の作成に失敗しました。この患者の注射歴情報出力を中断します。");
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

                                // An empty ORC aborts the method even when the same ORC text was
                                // already written for an earlier row.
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


                            // The first character of Srycd decides the segment. "1" rows add a
                            // route (RXR) and "6" rows add a component (RXC). Rows starting with
                            // anything else add nothing beyond the ORC handling above.
                            var sc = (SinryoData)ArrChusyareki[j];
                            if (sc.Srycd.Substring(0, 1) == "1")
                            {

                                // Only one RXR is written until an RXC clears preRxrChu. For
                                // example, two "1" rows in a row produce one RXR, but a "1", "6",
                                // "1" sequence produces two.
                                if (preRxrChu == "")
                                {
                                    var sRXR = CreateChuRXR(j);
                                    if (sRXR != "")
                                    {
                                        WriteLine(fs, sRXR);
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
                                    preRxrChu = sRXR;
                                    // Setting preRxrSonota here also means the CreateChuRXR_sonota
                                    // route is not written later in this file, because an RXR
                                    // already exists.
                                    preRxrSonota = sRXR;
                                }

                            }
                            else if (sc.Srycd.Substring(0, 1) == "6")
                            {

                                // The fallback route is written at most once per file, and only if
                                // no "1" row has written an RXR first.
                                if (preRxrSonota == "")
                                {
                                    var sRXR2 = CreateChuRXR_sonota();
                                    if (sRXR2 != "")
                                    {
                                        WriteLine(fs, sRXR2);
                                    }
                                    // If the builder returns an empty string, nothing is written
                                    // and preRxrSonota stays empty, so the next "6" row tries
                                    // again. An empty result here does not abort.
                                    preRxrSonota = sRXR2;
                                }

                                // RxeCopeNo goes up after each successful RXC. The rows under one
                                // ORC are therefore numbered 0, 1, 2 and so on.
                                var sRXC = CreateRXC(j, RxeCopeNo);
                                if (sRXC != "")
                                {
                                    WriteLine(fs, sRXC);

                                    RxeCopeNo++;

                                    // Clearing preRxrChu lets the next "1" row write a fresh RXR
                                    // after this component.
                                    preRxrChu = "";

                                }
                                else
                                {

                                    if (bNowAutoMode)
                                    {
                                        frmLog.SetInfo("RXCの作成に失敗しました。この患者の注射歴情報出力を中断します。");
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

                        // When fscr is 1, the file ends with the ASCII 28 file separator followed
                        // by a carriage return.
                        if (setdoc.appSettings.fscr == 1)
                        {
                            fs.Write((char)28 + "\r");      //FS CR
                        }

                        // The writer must be closed before the temp file is merged, copied or
                        // deleted, so that all content is flushed and the file handle is released.
                        fs.Close();

                        //ファイル名を規定の形に変更
                        string pattern = inPtId + "_" + dt1 + "_OMP-02_" + DNo + "_*";
                        string outFolderName = setdoc.appSettings.OutFolder;

                        DateTime defaultDate = new DateTime(1800, 1, 1);

                        bool isCopyOk = true;

                        if (isCopyOk)
                        {

                            // In transaction mode the file is not copied into the folder tree.
                            // Instead it is passed to MargeTransaction with a header line of
                            // comma-separated fields.
                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                // lOrderNO is written as 15 digits padded with zeros, for example
                                // 42 becomes "000000000000042".
                                var sbOrder = String.Format("{0:D15}", lOrderNO);

                                var sTransa = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + inPtId + ","
                                                    + dt1 + ",OMP-02," + sbOrder + ",INS,"
                                                    + setdoc.appSettings.SinryoKa + "," + dtCope;

                                // The log afterwards reports sTRFileName rather than this file's
                                // own name.
                                MargeTransaction(tf, sTransa);

                                frmLog.SetInfo("注射歴オーダー情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {
                                // Without subfolders, the file goes directly into OutFolder.
                                // isSubFolder adds a folder named after the eight-digit date.
                                var destDir = setdoc.appSettings.OutFolder + "\\";

                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    destDir += dt1;

                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }
                                }


                                // Builds the nested SSMIX2 path: first three ID characters, next
                                // three, full ID, date, then category. Each level is created if it
                                // is missing.
                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    // The ID is padded to 6 characters and split into two
                                    // 3-character parts, and a blank part becomes "-".
                                    // "0000001234" gives "000" and "000". "12" gives "12" and "-".
                                    var SSMIXfolder = (inPtId.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : inPtId.PadRight(6).Substring(0, 3).Trim();
                                    var patGroup = (inPtId.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : inPtId.PadRight(6).Substring(3, 3).Trim();
                                    var fileCat = "OMP-02";

                                    destDir = destDir + "\\" + SSMIXfolder;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + patGroup;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + inPtId;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + dt1;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + fileCat;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                }



                                // Finds files with the same patient, date, category and DNo but
                                // any timestamp, which are earlier versions of this order. This
                                // runs before the new file is copied, so the new file is not
                                // renamed.
                                String[] fileList = Directory.GetFiles(destDir, pattern, SearchOption.TopDirectoryOnly);
                                foreach (string srcFile in fileList)
                                {
                                    // LastIndexOf finds the final "_1", which is the suffix of
                                    // "_-_1". For example, "..._-_1" becomes "..._-_2". Names
                                    // already ending in "_2" match too, and are renamed from their
                                    // last "_1" onward if they contain one.
                                    if (srcFile.LastIndexOf("_1") > 0)
                                        File.Move(srcFile, srcFile.Substring(0, srcFile.LastIndexOf("_1")) + "_2");
                                }

                                // The copy keeps the temp file, because FTPFileCopy still needs it
                                // below.
                                File.Copy(tf, destDir + "\\" + filename);

                                frmLog.SetInfo("注射歴オーダー情報ファイル作成：" + filename);

                            }

                            string catChu = "OMP-02";
                            // FTP forwarding runs in both transaction and folder mode, with the
                            // category passed along for the remote path.
                            FTPFileCopy(tf, inPtId, dt1, catChu);
                        }

                        // The temp file is deleted only after the merge or copy and the FTP step
                        // have finished with it.
                        File.Delete(tf);






                    }

                }

                // Reached only when every order was written. Any early return or exception skips
                // this reset.
                bRenameFlg = false;

                toolStripStatusLabel1.Text = "";
            }
            catch (Exception ex)
            {
                // Any exception, whether from parsing, I/O or a builder, ends the method here. It
                // clears the status text and logs the message at level 1, and no further orders
                // are written.
                toolStripStatusLabel1.Text = "";
                WriteLog(1, "QuarivoCreateChusyaFile エラー", ex.Message);
            }

        }

        //**************************************************
        // Ｊ−ＳＳＭＩＸ２用の実施歴ファイル作成
        //*************************************************
        private void CreateJissiChusyaFile()
        {
            // Writes the injection administration file (OMP-12). The grouping, naming and output
            // are the same as for the order file, but the body differs. An ORC is written for each
            // change of Bundle, RXA segments are written at once, and each RXR is held back and
            // written after the RXA segments it goes with.
            try
            {

                toolStripStatusLabel1.Text = "注射歴情報の作成中．．．";

                aTouyakuKaisu.Clear();
                bGetChusyaFlg = true;

                // Rebuilds the same injection list as the order file, so it does not depend on an
                // earlier call to QuarivoCreateChusyaFile.
                CreateChusyaList();

                if (ArrChusyaCheck.Count == 0)
                {
                    return;
                }

                System.Text.Encoding enc;

                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = System.Text.Encoding.GetEncoding("UTF-8");
                    if (setdoc.appSettings.BOM == 1)
                        enc = new System.Text.UTF8Encoding(false);

                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    enc = System.Text.Encoding.GetEncoding("Shift-JIS");

                }
                else
                {
                    enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }




                // Same group sentinel as in the order file: -1 forces the first entry to open a
                // file.
                int iRireki = -1;

                bRenameFlg = true;

                //オーダー番号でFOR
                for (var x = 0; x < ArrChusyaCheck.Count; x++)
                {
                    var i = int.Parse(ArrChusyaCheck[x].ToString());

                    //注射明細は複数あるため、１件目だけ用
                    if (iRireki != i)
                    {

                        var dt = System.DateTime.Now;
                        string dt1 = String.Format("{0:yyyyMMdd}", dt);
                        string dtCope = String.Format("{0:yyyyMMddHHmmss.fff}", dt);
                        dtCope = dtCope.Replace(".", "");
                        string yyMMdd = String.Format("{0:yyMMdd}", dt);

                        iRireki = i;

                        SinryoData r = (SinryoData)ArrChusyareki[x];
                        if (r.Sryymd != "")
                        {
                            var dtDelay = DateTime.Parse(r.Sryymd);

                            dt1 = dtDelay.ToString("yyyyMMdd");
                            yyMMdd = dtDelay.ToString("yyMMdd");

                        }

                        var DNo = r.DenpyoNo.ToString();
                        if (DNo.Length > 7)
                            DNo = DNo.Substring(DNo.Length - 7);

                        // The suffix "12" instead of "02" keeps the administration DNo different
                        // from the order DNo for the same voucher and date.
                        DNo = yyMMdd + DNo.PadLeft(7, '0') + "12";

                        if (DNo.Length > 15)
                            DNo = DNo.Substring(DNo.Length - 15);
                        else
                            DNo = DNo.PadLeft(15, '0');

                        var DNo2 = DNo.Substring(DNo.Length - 13);

                        string ptId = CurrentPatientID;
                        string inPtId = CurrentPatientID;
                        if (setdoc.appSettings.isZero == 1)
                        {
                            if (ptId.Length < setdoc.appSettings.Keta)
                            {
                                var zeroS = setdoc.appSettings.Zeroume.ToCharArray();

                                if (setdoc.appSettings.ZeroPlace == 0)
                                    ptId = ptId.PadLeft(setdoc.appSettings.Keta, zeroS[0]);
                                else
                                    ptId = ptId.PadRight(setdoc.appSettings.Keta, zeroS[0]);

                                inPtId = ptId;
                            }
                        }


                        // The category OMP-12 in the name also drives the rename pattern, the
                        // transaction header and the SSMIX2 folder below.
                        var filename = inPtId + "_" + dt1 + "_OMP-12_" + DNo + "_" + dtCope + "_-_1";   //注射歴

                        var tf = Path.GetTempPath() + "\\" + filename;


                        var fs = new System.IO.StreamWriter(tf, false, enc);


                        //MSH
                        var sMSH = CreateMSH(dt1, "RAS^O17^RAS_O17", dt);
                        // Message type RAS^O17^RAS_O17 marks this as an administration message
                        // rather than an order message.
                        if (sMSH != "")
                        {
                            WriteLine(fs, sMSH);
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
                            return;
                        }


                        //PID
                        var sPID = CreatePID();
                        // Uses CreatePID and CreatePV1, not the Quarivo variants used for the
                        // order file.
                        if (sPID != "")
                        {
                            WriteLine(fs, sPID);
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

                        //PV1
                        var sPV1 = CreatePV1();
                        if (sPV1 != "")
                        {
                            WriteLine(fs, sPV1);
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


                        //ORC
                        string preOrcChu = "";
                        // preRxrChu holds a built RXR that has not been written yet, and preRxaChu
                        // records that at least one RXA has been written since. The RXR is flushed
                        // only when both are set, or at the end of the group.
                        string preRxaChu = "";
                        string preRxrChu = "";

                        //bundle毎にorcを出力する
                        var sBandorOld = "";
                        // sBandorOld remembers the Bundle of the previous row. A new ORC is
                        // considered only when the Bundle changes, not on every row.
                        var sBandle = "";
                        for (var j = x; j < ArrChusyaCheck.Count; j++)
                        {
                            if (i != int.Parse(ArrChusyaCheck[j].ToString()))
                                break;

                            // A repeated Bundle value on adjacent rows keeps them under one ORC. A
                            // Bundle that comes back after a different one gets a new ORC, unless
                            // its ORC text matches the last one written.
                            SinryoData c1 = (SinryoData)ArrChusyareki[j];
                            sBandle = c1.Bundle;

                            //bundle毎にorcを作成
                            if (sBandle != sBandorOld)
                            {
                                sBandorOld = sBandle;

                                var sORC = CreateChuORC(j, DNo2);
                                if (sORC != "")
                                {
                                    if (sORC != preOrcChu)
                                    {

                                        // Before a new ORC, a pending RXR that already has RXA
                                        // segments is written, so it stays in the previous ORC
                                        // group.
                                        if (preRxrChu != "" && preRxaChu != "")
                                        {
                                            WriteLine(fs, preRxrChu);
                                            preRxrChu = "";
                                            preRxaChu = "";
                                        }

                                        WriteLine(fs, sORC);
                                        preOrcChu = sORC;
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

                            var sc = (SinryoData)ArrChusyareki[j];
                            // A "1" row supplies the route. If the previous route already has RXA
                            // segments, that route is written first, so each RXR follows its own
                            // RXA segments.
                            if (sc.Srycd.Substring(0, 1) == "1")
                            {
                                if (preRxrChu != "" && preRxaChu != "")
                                {
                                    WriteLine(fs, preRxrChu);
                                    preRxrChu = "";
                                    preRxaChu = "";
                                }

                                // If an RXR is pending but no RXA has been written yet, the
                                // existing RXR is kept and this row builds no new one. For
                                // example, "1", "1", "6" yields one RXA followed by the first
                                // row's RXR.
                                if (preRxrChu == "")
                                {
                                    var sRXR = CreateChuRXR(j);
                                    if (sRXR != "")
                                    {
                                        preRxrChu = sRXR;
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
                            else if (sc.Srycd.Substring(0, 1) == "6")
                            {
                                // "6" rows write their RXA immediately and mark that the pending
                                // RXR now has segments to follow.
                                var sRXA = CreateChuRXA(j);
                                if (sRXA != "")
                                {
                                    WriteLine(fs, sRXA);
                                    preRxaChu = sRXA;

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

                        // Writes any RXR still pending at the end of the group, including one that
                        // no RXA followed.
                        if (preRxrChu != "")
                        {
                            WriteLine(fs, preRxrChu);
                        }

                        if (setdoc.appSettings.fscr == 1)
                        {
                            fs.Write((char)28 + "\r");      //FS CR
                        }

                        fs.Close();


                        //ファイル名を規定の形に変更
                        string pattern = inPtId + "_" + dt1 + "_OMP-12_" + DNo + "_*";
                        string outFolderName = setdoc.appSettings.OutFolder;

                        DateTime defaultDate = new DateTime(1800, 1, 1);

                        bool isCopyOk = true;


                        if (isCopyOk)
                        {

                            if (setdoc.appSettings.isTransaction == 1)
                            {
                                // The transaction header matches the order file's except for the
                                // category OMP-12.
                                var sbOrder = String.Format("{0:D15}", lOrderNO);

                                var sTransa = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + inPtId + ","
                                                    + dt1 + ",OMP-12," + sbOrder + ",INS,"
                                                    + setdoc.appSettings.SinryoKa + "," + dtCope;

                                MargeTransaction(tf, sTransa);

                                frmLog.SetInfo("注射歴実施情報ファイル作成：" + sTRFileName);
                            }
                            else
                            {
                                var destDir = setdoc.appSettings.OutFolder + "\\";

                                if (setdoc.appSettings.isSubFolder == 1)
                                {
                                    destDir += dt1;

                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }
                                }

                                if (setdoc.appSettings.isSSMIX2Folder == 1)
                                {
                                    // Same 3 + 3 character split of the padded patient ID as in
                                    // the order file, with "-" standing in for a blank part.
                                    var SSMIXfolder = (inPtId.PadRight(6).Substring(0, 3).Trim() == "") ? "-" : inPtId.PadRight(6).Substring(0, 3).Trim();
                                    var patGroup = (inPtId.PadRight(6).Substring(3, 3).Trim() == "") ? "-" : inPtId.PadRight(6).Substring(3, 3).Trim();
                                    var fileCat = "OMP-12";

                                    destDir = destDir + "\\" + SSMIXfolder;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + patGroup;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + inPtId;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + dt1;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                    destDir = destDir + "\\" + fileCat;
                                    if (!Directory.Exists(destDir))
                                    {
                                        DirectoryInfo di2 = Directory.CreateDirectory(destDir);
                                    }

                                }

                                // Earlier OMP-12 files for the same patient, date and DNo are
                                // renamed from "_1" to "_2" before the new file is copied in next
                                // to them.
                                String[] fileList = Directory.GetFiles(destDir, pattern, SearchOption.TopDirectoryOnly);
                                foreach (string srcFile in fileList)
                                {
                                    if (srcFile.LastIndexOf("_1") > 0)
                                        File.Move(srcFile, srcFile.Substring(0, srcFile.LastIndexOf("_1")) + "_2");
                                }


                                File.Copy(tf, destDir + "\\" + filename);


                                frmLog.SetInfo("注射歴実施情報ファイル作成：" + filename);

                            }

                            string catChu = "OMP-12";
                            // As in the order file, FTP forwarding happens in both output modes
                            // and must come before the temp file is deleted.
                            FTPFileCopy(tf, inPtId, dt1, catChu);

                        }

                        // An abort earlier in this group returns before this line, so only
                        // completed files reach the delete here.
                        File.Delete(tf);

                    }

                }

                bRenameFlg = false;

                toolStripStatusLabel1.Text = "";

            }
            catch (Exception ex)
            {
                toolStripStatusLabel1.Text = "";
                // Exceptions end the whole run at this point. The status text is cleared, the
                // message is logged at level 1, and bRenameFlg keeps the value it had when the
                // exception occurred.
                WriteLog(1, "CreateJissiChusyaFile エラー", ex.Message);
            }
        }

    }
}
