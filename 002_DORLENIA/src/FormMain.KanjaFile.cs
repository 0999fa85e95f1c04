/*
 * Builds HL7 v2 ADT message files for the patient in CurrentPatientID and delivers them. Each of
 * the four methods follows the same path: it reloads the patient into the shared CurPatientData
 * field, picks an encoding, derives a padded patient ID and a timestamped file name, and writes
 * segments to a file in the temp folder. It then either hands that file to MargeTransaction with
 * an SSMIX header line, or copies it into OutFolder (optionally a dated or SSMIX2-style subtree)
 * after renaming older files of the same kind. Finally it passes the file to FTPFileCopy and
 * deletes it. The message kinds are patient update ADT^A08 (two variants with different
 * EVN/PID/PV1 builders), admission ADT^A01 only for admitted patients, and discharge ADT^A03 only
 * when a discharge date is set.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using log4net;

namespace DORLENIA
{
    public partial class FormMain : Form
    {
        //患者情報の作成
        private void CreateKanjaFile()
        {
            // Any exception, including folder, copy, rename and FTP errors, is caught at the end
            // and written to the log with EC_COMMONERROR instead of being passed to the caller. A
            // segment builder that returns an empty string ends the run early through its own
            // branch below.
            try
            {
                // Refreshes the shared CurPatientData field first, so that it holds this patient
                // by the time the segment builders below run.
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                if (CurPatientData == null)
                {
                    // A null result stops the run before the status label changes and before any
                    // file is opened. The message goes to the log window in both auto and manual
                    // mode.
                    frmLog.SetInfo("患者情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者の患者情報出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                toolStripStatusLabel1.Text = "患者情報の作成中．．．";

                //出力ファイル名 患者番号_MSH-9.1-9.2_(encounter number)_-_日付時間_-_0_1(_2).trn
                Encoding enc = null;
                // The comparison is exact and case-sensitive. Any value other than "utf8" or
                // "sjis", including an empty or upper-case one, falls through to csISO2022JP, an
                // alias for ISO-2022-JP.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");

                    // StreamWriter writes the encoding's preamble at the start of a new file.
                    // GetEncoding("UTF-8") carries the UTF-8 byte order mark as its preamble,
                    // while new UTF8Encoding(false) carries none. So BOM = 1 gives a file without
                    // the mark, and any other value gives a file with it.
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

                // A single DateTime.Now reading feeds the date string, the file-name timestamp and
                // CreateMSH. All three therefore agree even if the clock ticks during the run.
                DateTime dt = DateTime.Now;
                string YmdTime = string.Format("{0:yyyyMMdd}", dt);
                // The "." in the format is a literal, so removing it leaves 17 digits. For
                // example, 09:05:03.007 gives yyyyMMdd followed by "090503007".
                string fullTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                fullTime = fullTime.Replace(".", "");
                // SsmixPID goes into the folder tree, the transaction header and FTPFileCopy.
                // FileName goes into the file name and the rename search pattern. Both stay the
                // raw ID unless the padding below applies.
                string SsmixPID = CurrentPatientID;
                string FileName = CurrentPatientID;
                //0付与処理
                if (setdoc.appSettings.isZero == 1 && CurrentPatientID.Length < setdoc.appSettings.Keta)
                {
                    // Padding applies only when isZero is 1 and the ID is shorter than Keta;
                    // longer IDs are left as they are. Only the first character of Zeroume is
                    // used, and an empty Zeroume makes Zeroume[0] throw, which the catch logs.
                    // Example: Keta 8, Zeroume "0", ID "12345" gives "00012345" when ZeroPlace is
                    // 0, and "12345000" for any other ZeroPlace.
                    char[] Zeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                        SsmixPID = SsmixPID.PadLeft(setdoc.appSettings.Keta, Zeroume[0]);
                    else
                        SsmixPID = SsmixPID.PadRight(setdoc.appSettings.Keta, Zeroume[0]);

                    FileName = SsmixPID;
                }

                // Gives, for example, "00012345_-_ADT-00_999999999999999_<17 digits>_-_1" with no
                // extension. The trailing "_1" is what the rename loop further down looks for in
                // older files.
                string fileName = FileName + "_-_ADT-00_999999999999999_" + fullTime + "_-_1";

                StreamWriter FileIO;

                //作業フォルダにファイル作成
                string tempFile = Path.GetTempPath() + "\\" + fileName;
                // With append set to false, a leftover temp file of the same name is overwritten.
                // The writer stays open until the Close call after the last segment.
                FileIO = new StreamWriter(tempFile, false, enc);

                //MSHセグメントの作成
                string msh = CreateMSH(YmdTime, "ADT^A08^ADT_A01", dt);
                // An empty string from a segment builder means failure. MSH receives the date
                // string, the HL7 trigger ADT^A08 (update patient information) and the same dt
                // used for the file name.
                if (msh != "")
                    WriteLine(FileIO, msh);
                else
                {
                    // In auto mode the failure is only logged, because MessageBox.Show is modal
                    // and would halt an unattended run until someone closes it.
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("MSHの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    // Returning here skips delivery entirely: nothing is copied to OutFolder,
                    // merged into a transaction or sent by FTP for this patient.
                    return;
                }

                //EVNセグメントの作成
                string evn = CreateEVN();
                // EVN, PID, PV1 and DB1 follow the same rule as MSH: each is mandatory, and an
                // empty result aborts the run.
                if (evn != "")
                    WriteLine(FileIO, evn);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("EVNの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PIDセグメントの作成
                string pid = CreatePID();
                if (pid != "")
                    WriteLine(FileIO, pid);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("PIDの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PV1セグメントの作成
                string pv1 = CreatePV1();
                if (pv1 != "")
                    WriteLine(FileIO, pv1);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("PV1の作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //DB1セグメントの作成
                string db1 = CreateDB1();
                if (db1 != "")
                    WriteLine(FileIO, db1);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("DB1の作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("DB1の作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //バイタルセグメントの作成
                string OBXText = CreateVitalOBX();
                // The vital-sign OBX, AL1 and IN1 are optional. An empty result simply leaves that
                // segment out and the run continues.
                if (OBXText != "")
                    WriteLine(FileIO, OBXText);

                //アレルギーがない場合はセグメントの作成  default:0 アレルギーがある:0　アレルギーがない:1
                if (setdoc.appSettings.allergy == 0)
                {
                    // CreateAL1 is not called at all when allergy is non-zero, so no AL1 line is
                    // written in that case.
                    string AL1Text = CreateAL1();
                    if (AL1Text != "")
                        WriteLine(FileIO, AL1Text);
                }

                //IN1セグメントの作成
                string IN1Text = CreateIN1();
                if (IN1Text != "")
                    WriteLine(FileIO, IN1Text);

                // The status text is cleared once all segments are written, before any delivery
                // work starts.
                toolStripStatusLabel1.Text = "";

                //終端キャラクタの出力
                if (setdoc.appSettings.fscr == 1)
                {
                    // FS (0x1C) followed by CR is the HL7 MLLP end-of-block pair. It is written
                    // after the last segment, before Close, and only when fscr is 1.
                    char c2 = (char)0x1c;
                    FileIO.Write(c2 + "\r");
                }

                // Close flushes the buffered text and releases the file, so that MargeTransaction,
                // File.Copy and FTPFileCopy can read it.
                FileIO.Close();

                // This pattern matches every earlier ADT-00 file for the same padded ID, whatever
                // its timestamp, whether it ends in _1 or _2.
                string searchFile = FileName + "_-_ADT-00_*";
                string dirPath = setdoc.appSettings.OutFolder;
                DateTime fileDate = new DateTime(1800, 1, 1);
                bool bExist = true;
                // bRenameFlg is a form field. It is raised for the whole delivery phase and
                // lowered just before the temp file is deleted.
                bRenameFlg = true;

                // bExist is set to true just above, so this block runs on every call that gets
                // this far.
                if (bExist == true)
                {
                    //感染症マーカーのトランザクションファイル化対応
                    if (setdoc.appSettings.isTransaction == 1)
                    {

                        //感染症マーカーのトランザクションファイル対応********START******
                        string countStr = string.Format("{0:D15}", lOrderNO);
                        // countStr is lOrderNO zero-padded to 15 digits; for example, 42 becomes
                        // "000000000000042". The result is
                        // "#SSMIX,2.00,<HospID>,00012345,-,ADT-00,000000000000042,INS,<SinryoKa>,<17-digit
                        // time>".
                        string opt = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + SsmixPID + ",-,ADT-00," + countStr + ",INS," + setdoc.appSettings.SinryoKa + "," + fullTime;
                        // In transaction mode the temp file and header go only to
                        // MargeTransaction. Neither the folder tree nor the _1/_2 renaming below
                        // is used.
                        MargeTransaction(tempFile, opt);
                        // The logged name is the form field sTRFileName, not the fileName built in
                        // this method.
                        frmLog.SetInfo("患者情報ファイル作成：" + sTRFileName);
                        //感染症マーカーのトランザクションファイル対応*********END******
                    }
                    else
                    {
                        //outフォルダにファイル作成（Moveの代わりにCpopy）
                        string destPath = setdoc.appSettings.OutFolder + "\\";
                        // With isSubFolder = 1 a folder named yyyyMMdd is created under OutFolder
                        // if it is missing. The SSMIX2 levels below are then nested inside it.
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            destPath += YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //ORCA2.0対応
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            // PadRight(6) keeps Substring(3, 3) inside the string for short IDs,
                            // and a part that trims to blank becomes "-". For "00012345" the parts
                            // are "000" and "123"; for "12" they are "12" and "-". Only the first
                            // six characters affect these two levels.
                            string path_SsmixPath = (SsmixPID.PadRight(6).Substring(0, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(0, 3)).Trim();
                            string path_encountredNumber = (SsmixPID.PadRight(6).Substring(3, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(3, 3)).Trim();
                            string path_messageUpdate = "ADT-00";
                            // YmdTime is overwritten only after the dated subfolder has used it.
                            // The date level of the tree therefore reads "-", and FTPFileCopy
                            // below also receives "-"; without SSMIX2 folders it receives the
                            // date.
                            YmdTime = "-";

                            //フォルダ構造：出力先/患者番号前3桁/患者番号次3桁/患者番号/-/ADT/
                            destPath += @"\" + path_SsmixPath;
                            // Each level is created if missing, giving for example
                            // OutFolder\000\123\00012345\-\ADT-00 beneath any dated folder.
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_encountredNumber;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + SsmixPID;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_messageUpdate;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }
                        //同一のファイルがdestPathにあったら改名する（_1を_2）
                        string[] FileList = Directory.GetFiles(destPath, searchFile, SearchOption.TopDirectoryOnly);
                        // Only files directly in destPath are examined, not subfolders. A match is
                        // moved only when "_1" occurs past the first character of its full path.
                        foreach (string FromFileName in FileList)
                        {
                            // The name is cut at its last "_1" and "_2" is appended, so "..._-_1"
                            // becomes "..._-_2". The new file is then the only one of its kind
                            // ending in _1.
                            if (FromFileName.LastIndexOf("_1") > 0)
                                File.Move(FromFileName, FromFileName.Substring(0, FromFileName.LastIndexOf("_1")) + "_2");
                        }

                        // File.Copy without overwrite throws if the target already exists; the
                        // millisecond timestamp keeps names distinct between runs. Copying rather
                        // than moving keeps tempFile available for FTPFileCopy.
                        File.Copy(tempFile, destPath + "\\" + fileName);

                        frmLog.SetInfo("患者情報ファイル作成：" + fileName);
                    }

                    //ORCA2.0対応
                    {
                        //FTP転送
                        string messageUpdate = "ADT-00";
                        // The FTP step runs in both transaction and folder mode. It gets the temp
                        // file, padded ID, YmdTime (either the date or "-") and the message kind.
                        FTPFileCopy(tempFile, SsmixPID, YmdTime, messageUpdate);
                    }
                }

                // The flag is lowered only on this normal path; the catch below does not touch it.
                bRenameFlg = false;

                // The temp file is deleted only after FTPFileCopy has used it. Deleting it any
                // earlier would leave the transfer with no source file.
                File.Delete(tempFile);
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged. Any output made before the failure, such as a renamed
                // _2 file or a copied message, stays as it is.
                WriteLog((int)EM_ERROR_CODE.EC_COMMONERROR, "CreateKanjaFile エラー", ex.Message);
            }
        }

        /// <summary>
        /// Same steps as CreateKanjaFile, but EVN, PID and PV1 come from the Quarivo builders, and
        /// AL1 does not depend on the allergy setting.
        /// </summary>
        private void QuarivoCreateKanjaFile()
        {
            // Produces the same ADT^A08 file name, delivery and FTP steps as CreateKanjaFile, so
            // the two write files with the same name pattern and rename each other's older files.
            try
            {
                // CurPatientData is reloaded here as well, so the Quarivo builders below see the
                // patient for CurrentPatientID.
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                if (CurPatientData == null)
                {
                    frmLog.SetInfo("患者情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者の患者情報出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                toolStripStatusLabel1.Text = "患者情報の作成中．．．";

                //出力ファイル名 患者番号_MSH-9.1-9.2_(encounter number)_-_日付時間_-_0_1(_2).trn
                Encoding enc = null;
                if (setdoc.appSettings.Encode == "utf8")
                {
                    enc = Encoding.GetEncoding("UTF-8");

                    // BOM = 1 again selects UTF-8 without a byte order mark, and any other value
                    // keeps the mark.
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

                DateTime dt = DateTime.Now;
                string YmdTime = string.Format("{0:yyyyMMdd}", dt);
                string fullTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);

                fullTime = fullTime.Replace(".", "");

                string SsmixPID = CurrentPatientID;
                string FileName = CurrentPatientID;

                //0付与処理
                if (setdoc.appSettings.isZero == 1 && CurrentPatientID.Length < setdoc.appSettings.Keta)
                {
                    char[] Zeroume = setdoc.appSettings.Zeroume.ToCharArray();

                    if (setdoc.appSettings.ZeroPlace == 0)
                        SsmixPID = SsmixPID.PadLeft(setdoc.appSettings.Keta, Zeroume[0]);
                    else
                        SsmixPID = SsmixPID.PadRight(setdoc.appSettings.Keta, Zeroume[0]);
                    FileName = SsmixPID;
                }

                string fileName = FileName + "_-_ADT-00_999999999999999_" + fullTime + "_-_1";

                StreamWriter FileIO;
                //作業フォルダにファイル作成
                string tempFile = Path.GetTempPath() + "\\" + fileName;
                FileIO = new StreamWriter(tempFile, false, enc);

                //MSHセグメントの作成
                string msh = CreateMSH(YmdTime, "ADT^A08^ADT_A01", dt);
                // MSH is built by the shared CreateMSH with the same A08 type, so only EVN, PID
                // and PV1 differ in content from the first method.
                if (msh != "")
                    WriteLine(FileIO, msh);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("MSHの作成に失敗しました");

                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //EVNセグメントの作成
                string evn = QuarivoCreateEVN();
                // The Quarivo EVN, PID and PV1 builders follow the same contract as the others: an
                // empty string means failure and aborts the run.
                if (evn != "")
                    WriteLine(FileIO, evn);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("EVNの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PIDセグメントの作成
                string pid = QuarivoCreatePID();
                if (pid != "")
                    WriteLine(FileIO, pid);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("PIDの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PV1セグメントの作成
                string pv1 = QuarivoCreatePV1();
                if (pv1 != "")
                    WriteLine(FileIO, pv1);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("PV1の作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //DB1セグメントの作成
                string db1 = CreateDB1();
                if (db1 != "")
                    WriteLine(FileIO, db1);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("DB1の作成に失敗しました。この患者の患者情報出力を中断します。");
                    else
                        MessageBox.Show("DB1の作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //バイタルセグメントの作成
                string OBXText = CreateVitalOBX();
                if (OBXText != "")
                    WriteLine(FileIO, OBXText);

                //AL1セグメントの作成
                string AL1Text = CreateAL1();
                // An empty AL1 result is skipped like OBX and IN1, so a patient without allergy
                // data still gets a file.
                if (AL1Text != "")
                    WriteLine(FileIO, AL1Text);

                //IN1セグメントの作成
                string IN1Text = CreateIN1();
                if (IN1Text != "")
                    WriteLine(FileIO, IN1Text);

                toolStripStatusLabel1.Text = "";

                //終端キャラクタの出力
                if (setdoc.appSettings.fscr == 1)
                {
                    // The terminator is written only when fscr is 1, after the IN1 line.
                    char c2 = (char)0x1c;
                    FileIO.Write(c2 + "\r");
                }

                FileIO.Close();

                string searchFile = FileName + "_-_ADT-00_*";
                string dirPath = setdoc.appSettings.OutFolder;
                DateTime fileDate = new DateTime(1800, 1, 1);
                bool bExist = true;
                // The delivery phase is the same as in CreateKanjaFile, including the ADT-00
                // search pattern, transaction header and folder names.
                bRenameFlg = true;

                if (bExist == true)
                {
                    //感染症マーカーのトランザクションファイル化対応
                    if (setdoc.appSettings.isTransaction == 1)
                    {

                        //感染症マーカーのトランザクションファイル対応********START******
                        string countStr = string.Format("{0:D15}", lOrderNO);
                        // The header uses the same ADT-00 kind and INS fields as the first method,
                        // so merged transactions cannot tell the two variants apart by this line.
                        string opt = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + SsmixPID + ",-,ADT-00," + countStr + ",INS," + setdoc.appSettings.SinryoKa + "," + fullTime;
                        MargeTransaction(tempFile, opt);
                        frmLog.SetInfo("患者情報ファイル作成：" + sTRFileName);
                        //感染症マーカーのトランザクションファイル対応*********END******
                    }
                    else
                    {
                        //outフォルダにファイル作成（Moveの代わりにCpopy）
                        string destPath = setdoc.appSettings.OutFolder + "\\";
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            destPath += YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //ORCA2.0対応
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            string path_SsmixPath = (SsmixPID.PadRight(6).Substring(0, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(0, 3)).Trim();
                            string path_encountredNumber = (SsmixPID.PadRight(6).Substring(3, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(3, 3)).Trim();
                            string path_messageUpdate = "ADT-00";
                            // As in the first method, "-" replaces the date both in the tree and
                            // in the FTP call.
                            YmdTime = "-";

                            //フォルダ構造：出力先/患者番号前3桁/患者番号次3桁/患者番号/-/ADT/
                            destPath += @"\" + path_SsmixPath;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_encountredNumber;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + SsmixPID;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_messageUpdate;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //同一のファイルがdestPathにあったら改名する（_1を_2）
                        string[] FileList = Directory.GetFiles(destPath, searchFile, SearchOption.TopDirectoryOnly);
                        // Older ADT-00 files from either A08 variant are renamed from _1 to _2
                        // here.
                        foreach (string FromFileName in FileList)
                        {
                            if (FromFileName.LastIndexOf("_1") > 0)
                                File.Move(FromFileName, FromFileName.Substring(0, FromFileName.LastIndexOf("_1")) + "_2");
                        }

                        File.Copy(tempFile, destPath + "\\" + fileName);

                        frmLog.SetInfo("患者情報ファイル作成：" + fileName);
                    }

                    //ORCA2.0対応
                    {
                        //FTP転送
                        string messageUpdate = "ADT-00";
                        // FTP again receives tempFile, which is deleted only after this call.
                        FTPFileCopy(tempFile, SsmixPID, YmdTime, messageUpdate);
                    }
                }

                bRenameFlg = false;

                File.Delete(tempFile);
            }
            catch (Exception ex)
            {
                // The log tag names this method, so failures can be told apart from
                // CreateKanjaFile in the log.
                WriteLog((int)EM_ERROR_CODE.EC_COMMONERROR, "QuarivoCreateKanjaFile エラー", ex.Message);
            }
        }

        //入院実施通知の作成
        private void CreateKanjaNyuinFile()
        {
            // Writes an HL7 ADT^A01 (admit) message with only MSH, EVN, PID and PV1, and delivers
            // it like the A08 files under the kind ADT-01.
            try
            {
                // The patient is reloaded first because the admission check below reads
                // CurPatientData.IO.
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                if (CurPatientData == null)
                {
                    frmLog.SetInfo("患者情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者の入院実施通知出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }
                // The comparison is exact, so any other value, including null or extra spaces,
                // returns here. Nothing is logged and the status label is unchanged.
                if (CurPatientData.IO != "入院")
                {
                    return; // 入院している場合のみ入院実施届生成
                }

                toolStripStatusLabel1.Text = "入院実施通知の作成中．．．";

                //出力ファイル名 患者番号_MSH-9.1-9.2_(encounter number)_-_日付時間_-_0_1(_2).trn
                Encoding enc = null;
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

                DateTime dt = DateTime.Now;
                string YmdTime = string.Format("{0:yyyyMMdd}", dt);
                string fullTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                fullTime = fullTime.Replace(".", "");
                string SsmixPID = CurrentPatientID;
                string FileName = CurrentPatientID;
                //0付与処理
                if (setdoc.appSettings.isZero == 1 && CurrentPatientID.Length < setdoc.appSettings.Keta)
                {
                    char[] Zeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                        SsmixPID = SsmixPID.PadLeft(setdoc.appSettings.Keta, Zeroume[0]);
                    else
                        SsmixPID = SsmixPID.PadRight(setdoc.appSettings.Keta, Zeroume[0]);

                    FileName = SsmixPID;
                }

                // The ADT-01 kind in the name keeps these files apart from A08 and A03 files in
                // the rename search.
                string fileName = FileName + "_-_ADT-01_999999999999999_" + fullTime + "_-_1";

                StreamWriter FileIO;
                //作業フォルダにファイル作成
                string tempFile = Path.GetTempPath() + "\\" + fileName;
                FileIO = new StreamWriter(tempFile, false, enc);

                //MSHセグメントの作成
                string msh = CreateMSH(YmdTime, "ADT^A01^ADT_A01", dt);
                // The message type is ADT^A01^ADT_A01; dt is the same timestamp as in the file
                // name.
                if (msh != "")
                    WriteLine(FileIO, msh);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    else
                        MessageBox.Show("MSHの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //EVNセグメントの作成
                string evn = CreateEVN();
                if (evn != "")
                    WriteLine(FileIO, evn);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    else
                        MessageBox.Show("EVNの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PIDセグメントの作成
                string pid = CreatePID();
                if (pid != "")
                    WriteLine(FileIO, pid);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    else
                        MessageBox.Show("PIDの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PV1セグメントの作成
                string pv1 = CreateNyuinPV1();
                // PV1 comes from CreateNyuinPV1 rather than CreatePV1, and an empty result aborts
                // the run as with the other mandatory segments.
                if (pv1 != "")
                    WriteLine(FileIO, pv1);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    else
                        MessageBox.Show("PV1の作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                // No DB1, OBX, AL1 or IN1 is written for this message; the status text is cleared
                // straight after PV1.
                toolStripStatusLabel1.Text = "";

                //終端キャラクタの出力
                if (setdoc.appSettings.fscr == 1)
                {
                    char c2 = (char)0x1c;
                    FileIO.Write(c2 + "\r");
                }

                FileIO.Close();

                // Only earlier ADT-01 files for the same padded ID match, so admission files are
                // renamed independently of patient-information files.
                string searchFile = FileName + "_-_ADT-01_*";
                string dirPath = setdoc.appSettings.OutFolder;
                DateTime fileDate = new DateTime(1800, 1, 1);
                bool bExist = true;
                bRenameFlg = true;

                if (bExist == true)
                {
                    //感染症マーカーのトランザクションファイル化対応
                    if (setdoc.appSettings.isTransaction == 1)
                    {

                        //感染症マーカーのトランザクションファイル対応********START******
                        string countStr = string.Format("{0:D15}", lOrderNO);
                        // The header is the same as for A08 except for the ADT-01 kind, and it
                        // reuses lOrderNO for the 15-digit count.
                        string opt = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + SsmixPID + ",-,ADT-01," + countStr + ",INS," + setdoc.appSettings.SinryoKa + "," + fullTime;
                        MargeTransaction(tempFile, opt);
                        frmLog.SetInfo("患者情報ファイル作成：" + sTRFileName);
                        //感染症マーカーのトランザクションファイル対応*********END******
                    }
                    else
                    {
                        //outフォルダにファイル作成（Moveの代わりにCpopy）
                        string destPath = setdoc.appSettings.OutFolder + "\\";
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            destPath += YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //ORCA2.0対応
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            string path_SsmixPath = (SsmixPID.PadRight(6).Substring(0, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(0, 3)).Trim();
                            string path_encountredNumber = (SsmixPID.PadRight(6).Substring(3, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(3, 3)).Trim();
                            // The last folder level is ADT-01, so admission files land beside, not
                            // inside, the ADT-00 folder of the same patient.
                            string path_messageUpdate = "ADT-01";
                            YmdTime = "-";

                            //フォルダ構造：出力先/患者番号前3桁/患者番号次3桁/患者番号/-/ADT/
                            destPath += @"\" + path_SsmixPath;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_encountredNumber;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + SsmixPID;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_messageUpdate;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //同一のファイルがdestPathにあったら改名する（_1を_2）
                        string[] FileList = Directory.GetFiles(destPath, searchFile, SearchOption.TopDirectoryOnly);
                        foreach (string FromFileName in FileList)
                        {
                            if (FromFileName.LastIndexOf("_1") > 0)
                                File.Move(FromFileName, FromFileName.Substring(0, FromFileName.LastIndexOf("_1")) + "_2");
                        }

                        File.Copy(tempFile, destPath + "\\" + fileName);

                        // The folder-mode log line uses the admission label, while the transaction
                        // branch above logs the patient-information label.
                        frmLog.SetInfo("入院実施通知ファイル作成：" + fileName);
                    }

                    //ORCA2.0対応
                    {
                        //FTP転送
                        string messageUpdate = "ADT-01";
                        // FTP gets "ADT-01" as the kind, with YmdTime already replaced by "-" if
                        // SSMIX2 folders are on.
                        FTPFileCopy(tempFile, SsmixPID, YmdTime, messageUpdate);
                    }
                }

                bRenameFlg = false;
                // The flag is lowered and the temp file deleted only after delivery and FTP have
                // both finished.
                File.Delete(tempFile);
            }
            catch (Exception ex)
            {
                WriteLog((int)EM_ERROR_CODE.EC_COMMONERROR, "CreateKanjaNyuinFile エラー", ex.Message);
            }
        }

        //退院実施通知の作成
        private void CreateKanjaTaiinFile()
        {
            // Writes an HL7 ADT^A03 (discharge) message with MSH, EVN, PID and PV1 only, under the
            // kind ADT-03.
            try
            {
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                if (CurPatientData == null)
                {
                    frmLog.SetInfo("患者情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者の退院実施通知出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }
                // Only an empty string stops the run here; a null OutDate is not equal to "" and
                // continues to build the message.
                if (CurPatientData.OutDate == "")
                {
                    return; // 退院日が未登録の場合 退院実施届生成しない
                }

                toolStripStatusLabel1.Text = "退院実施通知の作成中．．．";

                //出力ファイル名 患者番号_MSH-9.1-9.2_(encounter number)_-_日付時間_-_0_1(_2).trn
                Encoding enc = null;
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

                DateTime dt = DateTime.Now;
                string YmdTime = string.Format("{0:yyyyMMdd}", dt);
                string fullTime = string.Format("{0:yyyyMMddHHmmss.fff}", dt);
                fullTime = fullTime.Replace(".", "");
                string SsmixPID = CurrentPatientID;
                string FileName = CurrentPatientID;
                //0付与処理
                if (setdoc.appSettings.isZero == 1 && CurrentPatientID.Length < setdoc.appSettings.Keta)
                {
                    char[] Zeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                        SsmixPID = SsmixPID.PadLeft(setdoc.appSettings.Keta, Zeroume[0]);
                    else
                        SsmixPID = SsmixPID.PadRight(setdoc.appSettings.Keta, Zeroume[0]);

                    FileName = SsmixPID;
                }

                // The ADT-03 kind in the name keeps discharge files in their own rename group.
                string fileName = FileName + "_-_ADT-03_999999999999999_" + fullTime + "_-_1";

                StreamWriter FileIO;
                //作業フォルダにファイル作成
                string tempFile = Path.GetTempPath() + "\\" + fileName;
                FileIO = new StreamWriter(tempFile, false, enc);

                //MSHセグメントの作成
                string msh = CreateMSH(YmdTime, "ADT^A03^ADT_A03", dt);
                // The message type is ADT^A03^ADT_A03, and A03 uses its own message structure name
                // rather than ADT_A01.
                if (msh != "")
                    WriteLine(FileIO, msh);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    else
                        MessageBox.Show("MSHの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //EVNセグメントの作成
                string evn = CreateEVN();
                if (evn != "")
                    WriteLine(FileIO, evn);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    else
                        MessageBox.Show("EVNの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PIDセグメントの作成
                string pid = CreatePID();
                if (pid != "")
                    WriteLine(FileIO, pid);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    else
                        MessageBox.Show("PIDの作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                //PV1セグメントの作成
                string pv1 = CreateTaiinPV1();
                // PV1 comes from CreateTaiinPV1, and an empty result aborts the run before
                // delivery.
                if (pv1 != "")
                    WriteLine(FileIO, pv1);
                else
                {
                    if (bNowAutoMode == true)
                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    else
                        MessageBox.Show("PV1の作成に失敗しました");
                    toolStripStatusLabel1.Text = "";
                    return;
                }

                toolStripStatusLabel1.Text = "";

                //終端キャラクタの出力
                if (setdoc.appSettings.fscr == 1)
                {
                    char c2 = (char)0x1c;
                    FileIO.Write(c2 + "\r");
                }

                FileIO.Close();

                // Only earlier ADT-03 files for the same padded ID are matched and renamed from _1
                // to _2.
                string searchFile = FileName + "_-_ADT-03_*";
                string dirPath = setdoc.appSettings.OutFolder;
                DateTime fileDate = new DateTime(1800, 1, 1);
                bool bExist = true;
                bRenameFlg = true;

                if (bExist == true)
                {
                    //感染症マーカーのトランザクションファイル化対応
                    if (setdoc.appSettings.isTransaction == 1)
                    {

                        //感染症マーカーのトランザクションファイル対応********START******
                        string countStr = string.Format("{0:D15}", lOrderNO);
                        // The header carries the ADT-03 kind. The log line that follows reuses the
                        // patient-information label, not the discharge one.
                        string opt = "#SSMIX,2.00," + setdoc.appSettings.HospID + "," + SsmixPID + ",-,ADT-03," + countStr + ",INS," + setdoc.appSettings.SinryoKa + "," + fullTime;
                        MargeTransaction(tempFile, opt);
                        frmLog.SetInfo("患者情報ファイル作成：" + sTRFileName);
                        //感染症マーカーのトランザクションファイル対応*********END******
                    }
                    else
                    {
                        //outフォルダにファイル作成（Moveの代わりにCpopy）
                        string destPath = setdoc.appSettings.OutFolder + "\\";
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            destPath += YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //ORCA2.0対応
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            string path_SsmixPath = (SsmixPID.PadRight(6).Substring(0, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(0, 3)).Trim();
                            string path_encountredNumber = (SsmixPID.PadRight(6).Substring(3, 3)).Trim() == "" ? "-" : (SsmixPID.PadRight(6).Substring(3, 3)).Trim();
                            string path_messageUpdate = "ADT-03";
                            // "-" replaces the date both in the SSMIX2 tree and in the FTP call
                            // below, as in the other methods.
                            YmdTime = "-";

                            //フォルダ構造：出力先/患者番号前3桁/患者番号次3桁/患者番号/-/ADT/
                            destPath += @"\" + path_SsmixPath;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_encountredNumber;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + SsmixPID;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + YmdTime;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                            destPath += @"\" + path_messageUpdate;
                            if (Directory.Exists(destPath) == false)
                                Directory.CreateDirectory(destPath);
                        }

                        //同一のファイルがdestPathにあったら改名する（_1を_2）
                        string[] FileList = Directory.GetFiles(destPath, searchFile, SearchOption.TopDirectoryOnly);
                        foreach (string FromFileName in FileList)
                        {
                            if (FromFileName.LastIndexOf("_1") > 0)
                                File.Move(FromFileName, FromFileName.Substring(0, FromFileName.LastIndexOf("_1")) + "_2");
                        }

                        // The copy keeps tempFile in place for FTPFileCopy, which runs after this
                        // branch.
                        File.Copy(tempFile, destPath + "\\" + fileName);

                        frmLog.SetInfo("退院実施通知ファイル作成：" + fileName);
                    }

                    //ORCA2.0対応
                    {
                        //FTP転送
                        string messageUpdate = "ADT-03";
                        // FTP receives "ADT-03" as the kind, with the same temp file and padded
                        // ID.
                        FTPFileCopy(tempFile, SsmixPID, YmdTime, messageUpdate);
                    }
                }

                bRenameFlg = false;
                File.Delete(tempFile);
            }
            catch (Exception ex)
            {
                // The log tag is the literal "CreateKanjataiinFile"; search the log for that exact
                // text when tracing discharge failures.
                WriteLog((int)EM_ERROR_CODE.EC_COMMONERROR, "CreateKanjataiinFile エラー", ex.Message);
            }
        }

    }
}
