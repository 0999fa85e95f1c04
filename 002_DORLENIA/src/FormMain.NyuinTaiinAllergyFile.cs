/*
 * Builds HL7 v2 ADT message files for the patient in CurrentPatientID and delivers them. The
 * message types are admission (ADT^A01), discharge (ADT^A03) and two allergy variants (ADT^A60)
 * that call different EVN and PID builders. Each method loads data through dbAccess into shared
 * fields such as CurPatientData before the segment builders are called, then writes the segments
 * into a file in the system temp folder. The closed file goes either to MargeTransaction or, after
 * older copies are renamed, into the configured output folder, and then to FTPFileCopy before it
 * is deleted. bRenameFlg is raised around the save and transfer steps, and exceptions are caught
 * and logged through WriteLog.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using log4net;
using System.Text;
using System.IO;      //Fileクラスで必要

/*
  管理番号：02-018
　クラス名  ：FormMain.cs
  処理概要  ：AIMサーバーCANデータ送信機能のメインクラス
   VB.NET版からの修正の経緯は以下の通りです。
   >> ポスト発行日 : 2008/05/12 >>　2008/05/15  ３項目の対応
   >> ポスト発行日 : 2008/05/15 >>  2008/05/30
   　～２項目の対応
   >> ポスト発行日 : 2008/05/19 >> 2008/05/30
   　～４項目の対応
   >> ポスト発行日 : 2008/06/2　>> 　2008/05/30  ６項目の対応
   >> ポスト発行日 : 2008/06/9　>>   2008/06/11 ９項目の対応
   >> ポスト発行日 : 2008/06/13　>>   2008/06/04  11項目の対応
   >> ポスト発行日 : 2008/06/18　>>   2008/06/20  14項目の対応
   >> ポスト発行日 : 2008/06/25　>>   2008/06/26  16項目の対応
   >> ポスト発行日 : 2008/07/09　>>   2008/07/15  17項目の対応
   >> ポスト発行日 : 2008/07/22　>>   2008/07/25  18,19項目の対応
   >> ポスト発行日 : 2008/07/30　>>   2008/07/31  22項目の対応
   >> ポスト発行日 : 2008/08/20　>>   2008/08/22  23項目の対応
   >> ポスト発行日 : 2008/09/08　>>   2008/09/08  25項目の対応
   >> ポスト発行日 : 2008/09/14　>>   2008/09/14  29,30項目の対応
   >> ポスト発行日 : 2008/09/29　>>   2008/10/03  33,35項目の対応
   >> ポスト発行日 : 2008/10/03　>>   2008/10/17  38項目の対応
   >> ポスト発行日 : 2008/10/27　>>   2008/10/31  42項目の対応
   >> ポスト発行日 : 2008/10/29　>>   2008/10/31  44項目の対応
   >> ポスト発行日 : 2008/11/04　>>   2008/11/07  48項目の対応
   >> ポスト発行日 : 2008/11/10　>>   2008/11/11  49項目の対応
   >> ポスト発行日 : 2008/11/25　>>   2008/11/25  55項目の対応
   >> ポスト発行日 : 2008/11/25　>>   2008/11/25  58項目の対応

   >> ポスト発行日 : 2008/12/11　>>   2008/12/11  57項目の対応
   >> ポスト発行日 : 2008/12/16　>>   2008/12/17  59項目の対応
   >> ポスト発行日 : 2008/12/19　>>   2008/12/20  63項目の対応
   >> ポスト発行日 : 2009/01/08　>>   2009/01/08  70項目の対応

   >> ポスト発行日 : 2009/06/24　>>   2009/07/09  07-018-AIM分-6項目の対応
   >> ポスト発行日 : 2009/09/07　>>   2009/09/09  07-018-AIM分-8項目の対応
   >> ポスト発行日 : 2009/09/07　>>   2009/09/10  07-018-AIM分-9項目の対応
   >> ポスト発行日 : 2009/10/13　>>   2009/10/15  07-018-AIM分-14項目の対応
   >> ポスト発行日 : 2009/11/25　>>   2009/11/26  07-018-AIM分-15項目の対応
   >> ポスト発行日 : 2009/12/09　>>   2009/12/10  07-018-AIM分-18項目の対応
   >> ポスト発行日 : 2009/12/14　>>   2009/12/15  07-018-AIM分-19項目の対応
   >> ポスト発行日 : 2009/12/21　>>   2009/12/22  07-018-AIM分-20項目の対応
   >> ポスト発行日 : 2010/01/19　>>   2010/01/21  07-018-AIM分-23項目の対応

   >> ポスト発行日 : 2010/05/28　>>   2010/05/29  29項目の対応

  作成日  ：2007/04/23
  バージョン：1.0.0.0

   >> ポスト発行日 : 2007/08/16 >>   2007/08/16 19項目の対応
   >> ポスト発行日 : 2008/07/15 >>   2008/07/15 20項目の対応
   >> ポスト発行日 : 2008/10/06 >>   2008/09/30 21,22項目の対応
   >> ポスト発行日 : 2008/10/15 >>   2008/10/16 23項目の対応
   >> ポスト発行日 : 2008/11/13 >>   2008/11/14 24項目の対応

   >> ポスト発行日 : 2008/12/11 >>   2008/12/11 25項目の対応
   >> ポスト発行日 : 2008/12/16 >>   2008/12/17 26項目の対応

   >> ポスト発行日 : 2009/01/28 >>   2009/01/28 28項目の対応
   >> ポスト発行日 : 2009/02/10 >>   2009/02/10 29項目の対応
   >> ポスト発行日 : 2009/03/12 >>   2009/03/12 30項目の対応

   >> ポスト発行日 : 2009/07/07 >>   2009/07/09   07-018-AIM分-8,9項目の対応
   >> ポスト発行日 : 2009/09/09 >>   2009/09/10 07-018-AIM分-10p.項目の対応
   >> ポスト発行日 : 2009/10/13 >>   2009/10/15 07-018-AIM分-14項目の対応
   >> ポスト発行日 : 2010/01/21 >>   2010/01/21 07-018-AIM分-23,31項目の対応
   >> ポスト発行日 : 2010/04/22 >>   2010/04/23 07-018-AIM分-24,25項目の対応
   >> ポスト発行日 : 2010/05/28 >>   2010/05/29 07-018-AIM分-26項目の対応
   >> ポスト発行日 : 2010/12/06 >>   2010/12/06 07-018-AIM分-27項目の対応
   >> ポスト発行日 : 2010/12/16 >>   2010/12/17 07-018-AIM分-28項目の対応

   >> ポスト発行日 : 2012/02/27　>>   2012/02/28 07-018-AIM分-29項目の対応

--１次対応----------------------------------
>> ポスト発行日 : 2017-12-13　>>  2017/12/15
　～No.1　の対応
　～No.2　の対応
　～No.3　の対応
　～No.4　の対応
　～No.5　の対応
　～No.7　の対応
　～No.9　の対応
　～No.10  の対応
　～No.11  の対応
　～No.12  の対応
　～No.13  の対応
　～No.14  の対応
　～No.15  の対応
--２次対応----------------------------------
   >> ポスト発行日 : 2017-12-21 >>  2017/12/21
　～No.4　の対応 　～No.5　の対応 　～No.6　の対応

      */
namespace DORLENIA
{
    /// <summary>
    /// FormMain の概要の説明です
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form
    {
        #region マイカンテーマナビで追加したメソッドの関数関係リスト

        /// <summary>
        /// マイカンテーマナビ入院実施通知ファイル作成
        /// </summary>
        /// <remarks>
        /// - 作成日 : 2007/04/23
        /// - 更新日 : 2009/08/25
        /// </remarks>
        private void QuarivoCreateKanjaNyuinFile()
        {
            // Everything below runs inside one try block. Any exception from the database, the
            // file system or a segment builder ends the method, and the catch only records it
            // through WriteLog. No dialog is shown for those errors, even in manual mode.
            try
            {
                //患者テーブルから、カレントIDの対応する患者情報を取得
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                // A null result from GetPatient stops the output before any file is opened. The
                // two log lines go to frmLog in both manual and automatic mode.
                if (CurPatientData == null)
                {
                    frmLog.SetInfo("患者情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者の入院実施通知出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                //入院患者でないなら出力しない。
                if (CurPatientData.IO != "入院")
                {
                    // A patient whose IO value is anything other than the exact string "入院" is
                    // skipped silently, with no log entry. Callers can therefore invoke this
                    // method for any patient, and only those matching that value produce a file.
                    return;
                }


                // The status label is set only after both checks pass. Each later early return
                // clears it, and so does the normal path once all segments are written.
                toolStripStatusLabel1.Text = "入院実施通知の作成中．．．";
                // The encoding is a three-way choice. Encode "utf8" gives UTF-8, which
                // StreamWriter writes with a byte order mark. "sjis" gives Shift-JIS. Any other
                // value, including an empty or unexpected one, falls through to the encoding named
                // csISO2022JP.
                System.Text.Encoding Enc;

                //CSVファイルのエンコード取得
                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = System.Text.Encoding.GetEncoding("UTF-8");

                    //20090423 BOM無しを指定した場合
                    if (setdoc.appSettings.BOM == 1)
                    {
                        // BOM set to 1 swaps in a UTF8Encoding with an empty preamble, so the file
                        // starts directly with the header bytes. BOM is consulted only when Encode
                        // is "utf8".
                        Enc = new System.Text.UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    Enc = System.Text.Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    Enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }

                // One DateTime.Now reading feeds the date folder name, the file-name stamp and
                // CreateMSH, so all three agree even if the call runs across midnight.
                System.DateTime nowdate = DateTime.Now;
                string currentdate = string.Format("{0:yyyyMMdd}", nowdate);
                // This format yields 14 digits, a dot and 3 millisecond digits. Removing the dot
                // leaves a 17-digit stamp; for example, a time of 13:05:09.042 ends the stamp with
                // 130509042.
                string messegedate = string.Format("{0:yyyyMMddHHmmss.fff}", nowdate);
                messegedate = messegedate.Replace(".", "");

                string SPatientID = CurrentPatientID; //左ゼロつめ変数
                //20080718 左ゼロつめ SPatientIDがCurrentPatinetIDのポインタだったため、
                //落ちていた。コーディング上ポインタで始まる変数に左ゼロを行うと、ポインタの値が変更されるため
                //つじつまを合わせるために格納しなおしています。5行下も同様に別名で参照できるようにしています。

                string sFileKanjaID = CurrentPatientID; //ファイル名用変数
                // Padding applies only when isZero is 1 and the ID is shorter than Keta. An ID
                // that is already Keta characters long, or longer, is used unchanged and never
                // truncated.
                if (setdoc.appSettings.isZero == 1 && SPatientID.Length < setdoc.appSettings.Keta)
                {
                    // Only the first character of Zeroume is used as the fill character; any
                    // further characters have no effect.
                    char[] cZeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                    {
                        // With ZeroPlace 0 the fill goes on the left. For example, ID "1234" with
                        // Keta 8 and Zeroume "0" becomes "00001234".
                        SPatientID = SPatientID.PadLeft(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }
                    else
                    {
                        // Any ZeroPlace other than 0 appends the fill on the right. For example,
                        // "1234" with Keta 8 and Zeroume "0" becomes "12340000".
                        SPatientID = SPatientID.PadRight(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }

                    // sFileKanjaID takes the padded value, so the file name, the duplicate search
                    // pattern and SPatientID all carry the same form of the ID whether or not
                    // padding happened.
                    sFileKanjaID = SPatientID;
                }

                // The name is the ID, then "_-_ADT-01_999999999999999_", the 17-digit stamp and
                // "_-_1". For example: "00001234_-_ADT-01_999999999999999_<stamp>_-_1". The
                // trailing _1 is what the duplicate handling later cuts at when it renames older
                // files to _2.
                string sFileout = sFileKanjaID + "_-_ADT-01" + "_999999999999999_" + messegedate + "_-_1";

                ////ファイル作成
                System.IO.StreamWriter objfile;
                // The file is written first under the system temp folder, with the same name it
                // will have in the output folder. The later copy only changes the directory, and
                // the file can still be handed to MargeTransaction or FTPFileCopy when no folder
                // copy happens.
                string outFilename_tmp = System.IO.Path.GetTempPath() + "\\" + sFileout;

                //20080718 左ゼロつめなら前に変数に上で入れたので、SPatientIDを使ってください

                #region MSH(メッセージヘッダ)

                //MSH(メッセージヘッダー)レコードを作成
                objfile = new System.IO.StreamWriter(outFilename_tmp, false, Enc);

                // CreateMSH receives the day string, the message type text and the same timestamp,
                // and an empty return marks failure. The writer above was opened with append set
                // to false, so an earlier temp file with this name is overwritten rather than
                // extended.
                string sMSH = this.CreateMSH(currentdate, "ADT^A01^ADT_A01", nowdate);

                if (sMSH != "")
                {
                    // Each segment is written as soon as it is built. A later failure leaves the
                    // earlier segments in the temp file, but the method returns before anything is
                    // copied out of it.
                    WriteLine(objfile, sMSH);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("MSHの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";

                    // Returning here skips saving, the FTP transfer and the bRenameFlg handling,
                    // so this call produces no delivered file for the patient.
                    return;
                }
                #endregion

                #region EVN(イベントタイプ)

                //EVN(イベントタイプ)レコードを作成
                string sEVN = QuarivoCreateEVN();

                // QuarivoCreateEVN is the same EVN builder the discharge method calls.
                // CreateAllergyFile uses CreateEVN instead. An empty string means failure, exactly
                // as for the header.
                if (sEVN != "")
                {
                    WriteLine(objfile, sEVN);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("EVNの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    // This is the same abort path as for the header: the status is cleared and
                    // nothing leaves the temp folder.
                    return;
                }
                #endregion

                #region PID(患者ID)

                //PID(患者ID)レコードを作成
                string sPID = QuarivoCreatePID();

                // QuarivoCreatePID is shared with the discharge method and
                // QuarivoCreateAllergyFile, while CreateAllergyFile calls CreatePID.
                if (sPID != "")
                {
                    WriteLine(objfile, sPID);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PIDの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                #region PV1(患者の現在の訪問情報 len=88bytes) ProviderNo追記（入院・退院では使われないらしい）
                //PV1(患者の現在の訪問情報)レコードを作成
                string sPV1 = QuarivoCreateNyuinPV1();

                // QuarivoCreateNyuinPV1 is specific to admission; the discharge method calls
                // QuarivoCreateTaiinPV1 at the same point. PV1 is the last segment of this
                // message.
                if (sPV1 != "")
                {
                    WriteLine(objfile, sPV1);
                }
                else
                {
                    // Automatic mode logs to frmLog instead of showing a modal dialog, as in the
                    // other segment failures.
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の入院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PV1の作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";

                    return;
                }
                #endregion

                // Reaching this point means all four segments were written. The label is cleared
                // before the save and transfer steps begin.
                toolStripStatusLabel1.Text = "";

                //ファイルの終端文字を出力
                if (setdoc.appSettings.fscr == 1)
                {
                    // When fscr is 1, the character with code 28 followed by a carriage return
                    // closes the file content. With any other value the file simply ends after the
                    // PV1 segment.
                    objfile.Write(("" + Convert.ToChar(28)) + "\r");
                }

                // The writer must be closed before the file is merged, copied or transferred
                // below. Closing flushes the buffered text to disk and releases the handle on the
                // temp file.
                objfile.Close();
                //ファイルのパスとファイル名終了



                //ファイルの重複チェック用文字列作成
                //20080718 SPatientIDは左ゼロの関係でポインタが変わってしまうため、
                //格納し置いたsFileKanjaIDを使ってください
                string FileDuplicateCrk = sFileKanjaID + "_-_ADT-01" + "_*";

                bool UtilityUseFlag = true;

                // bRenameFlg is a form-level flag raised for the save and FTP steps and lowered
                // once they finish. It is not read anywhere in this file.
                bRenameFlg = true;
                if (UtilityUseFlag)
                {
                    #region トランザクション形式
                    #region ファイル保存
                    //CURRENTテーブルに挿入し、
                    //このまま廃止するなら指定の格納フォルダに送るだけ
                    //トランザクションならば、MP6を含むファイル名　を作り　
                    //設定で指定されたトランザクションフォルダに格納ファずは移動
                    if (setdoc.appSettings.isTransaction == 1)
                    {
                        //設定見ないほうが戦略的に正しく、
                        //この送信先指定場所を見るのはFTP指定のほうだと考えます。


                        //トランザクションを作成します
                        string sOrderNO = string.Format("{0:D15}", lOrderNO);

                        // With isTransaction set to 1, the output folder is not used.
                        // MargeTransaction receives the temp file plus comma-separated text
                        // starting "#SSMIX,2.00,", followed by HospID, the padded ID, "-",
                        // "ADT-01", the order number, "INS", SinryoKa and the stamp. lOrderNO is
                        // zero-filled to 15 digits, so 42 becomes 000000000000042.
                        string sOutFileName = "#SSMIX,2.00,"
                            + setdoc.appSettings.HospID + ","
                            + SPatientID + ","
                            + "-" + ","
                            + "ADT-01" + ","
                            + sOrderNO + ","
                            + "INS" + ","
                            + setdoc.appSettings.SinryoKa + ","
                            + messegedate;

                        //sOutFileNameは付けたし用 7月から対策を取った時用
                        MargeTransaction(outFilename_tmp, sOutFileName);

                        // The logged name comes from the form field sTRFileName rather than from
                        // any local variable here. It shows that field's value as it stands after
                        // MargeTransaction returns.
                        frmLog.SetInfo("患者情報ファイル作成：" + sTRFileName);
                    }
                    else
                    {
                        //20090609 入院実施通知の送信形態が設定に合わないので、実装

                        //出力フォルダの作成
                        //フォルダ出力日付変数は左ゼロ現象の影響を受けた変数に与えられるため、
                        //サブフォルダ形ならばなくてもいいのでそのままでいいはず
                        string sOutFolder = setdoc.appSettings.OutFolder + "\\";
                        // With isSubFolder set to 1, a folder named after today's yyyyMMdd is
                        // created below OutFolder if missing. CreateDirectory also creates any
                        // missing parent folders, including OutFolder itself.
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            sOutFolder += currentdate;

                            //作成されていなければ作成する
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        // isSSMIX2Folder adds five more levels below the folder chosen so far: the
                        // first three ID characters, the next three, the full ID, "-" and
                        // "ADT-01". When isSubFolder is also 1, this tree sits under the date
                        // folder.
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            // The ID is right-padded with spaces to at least six characters, which
                            // keeps both Substring calls in range, and a blank part becomes "-".
                            // For example, "1234" gives "123" and "4", "12" gives "12" and "-",
                            // and "1234567" gives "123" and "456".
                            string Out2Folder1 = SPatientID.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(0, 3).Trim();
                            string Out2Folder2 = SPatientID.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(3, 3).Trim();
                            string Out2Folder3 = "ADT-01";
                            // currentdate is overwritten with "-" for the fourth level of this
                            // tree. FTPFileCopy further down also receives this "-" rather than
                            // the day string.
                            currentdate = "-";

                            sOutFolder = sOutFolder + "\\" + Out2Folder1;

                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder2;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            // The third level is the whole padded ID, so every patient gets a
                            // separate folder under the two prefix levels.
                            sOutFolder = sOutFolder + "\\" + SPatientID;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + currentdate;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            // Each level is checked and created in turn, so folders that already
                            // exist, along with files already in them, are left as they are.
                            sOutFolder = sOutFolder + "\\" + Out2Folder3;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        //ファイルの重複チェック
                        string[] strDuplXmlFile = System.IO.Directory.GetFiles(sOutFolder, FileDuplicateCrk, System.IO.SearchOption.TopDirectoryOnly);

                        // GetFiles looks only in the final folder, matching "ID_-_ADT-01_*", so it
                        // finds every earlier admission file for this patient whatever its stamp.
                        // This runs before the new file is copied in, so only older files are
                        // renamed and the newest file keeps its _1 suffix.
                        foreach (string DuplicateFilePath in strDuplXmlFile)
                        {
                            // Only paths containing "_1" somewhere after the first character are
                            // renamed, and the cut is made at the last occurrence.
                            if (DuplicateFilePath.LastIndexOf("_1") > 0)
                            {
                                // Everything from the last "_1" on is replaced by "_2", so
                                // "..._<stamp>_-_1" becomes "..._<stamp>_-_2". File.Move throws if
                                // the target already exists, which ends the method through the
                                // catch.
                                System.IO.File.Move(DuplicateFilePath, DuplicateFilePath.Substring(0, DuplicateFilePath.LastIndexOf("_1")) + "_2");
                            }
                        }

                        //TEMPフォルダから出力フォルダへ
                        System.IO.File.Copy(outFilename_tmp, sOutFolder + "\\" + sFileout);

                        // File.Copy above does not overwrite, so an existing file with exactly
                        // this name would throw. Only the bare file name is logged, not the folder
                        // it went into.
                        frmLog.SetInfo("入院実施通知ファイル作成：" + sFileout);
                    }
                    #endregion

                    #region FTP転送
                    string tuujityu = "ADT-01";
                    // FTPFileCopy runs after either the transaction branch or the folder branch,
                    // and always receives the temp file. It also gets the padded ID, currentdate
                    // (which is "-" after the SSMIX2 branch) and the message type.
                    FTPFileCopy(outFilename_tmp, SPatientID, currentdate, tuujityu);
                    #endregion
                    #endregion
                }

                // This is lowered on the normal path only, once both the save step and FTPFileCopy
                // have returned. The temp file is deleted straight after.
                bRenameFlg = false;

                System.IO.File.Delete(outFilename_tmp);
            }
            catch (System.Exception ex)
            {
                // WriteLog receives level 1, a fixed label naming this method and only ex.Message,
                // so the stack trace is not recorded.
                WriteLog(1, "QuarivoCreateKanjaNyuinFile エラー", ex.Message);
            }
        }
        /// <summary>
        /// マイカンテーマナビ退院実施通知ファイル作成
        /// </summary>
        /// <remarks>
        /// - 作成日 : 2007/04/23
        /// - 更新日 : 2009/08/25
        /// </remarks>
        private void QuarivoCreateKanjaTaiinFile()
        {
            // This method has the same structure as the admission method, but it is gated on a
            // recorded discharge date and tagged ADT-03 or ADT^A03 throughout. Errors are likewise
            // caught and only logged.
            try
            {
                //患者テーブルから、カレントIDの対応する患者情報を取得
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);

                // Without patient data nothing is written, and the reason goes to frmLog in every
                // mode.
                if (CurPatientData == null)
                {
                    frmLog.SetInfo("患者情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者の退院実施通知出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                //退院していないなら創らない
                if (CurPatientData.OutDate == "") { return; }


                // Only patients with a non-empty OutDate reach this point. The test compares
                // OutDate with the empty string, so a null OutDate does not stop the method there.
                toolStripStatusLabel1.Text = "退院実施通知の作成中．．．";
                System.Text.Encoding Enc;

                // The encoding choice mirrors the admission method: utf8 with or without a BOM,
                // sjis, or csISO2022JP for any other setting.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = System.Text.Encoding.GetEncoding("UTF-8");

                    //20090423 BOM無しを指定した場合
                    if (setdoc.appSettings.BOM == 1)
                    {
                        Enc = new System.Text.UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    Enc = System.Text.Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    Enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }

                //メッセージボディレコードを作成
                System.DateTime nowdate = DateTime.Now;
                // The day string is used for the date folder and the 17-digit stamp for the file
                // name, and both come from the same clock reading above.
                string currentdate = string.Format("{0:yyyyMMdd}", nowdate);
                string messegedate = string.Format("{0:yyyyMMddHHmmss.fff}", nowdate);
                messegedate = messegedate.Replace(".", "");

                string SPatientID = CurrentPatientID; //左ゼロつめ変数
                //20080718 左ゼロつめ SPatientIDがCurrentPatinetIDのポインタだったため、
                //落ちていた。コーディング上ポインタで始まる変数に左ゼロを行うと、ポインタの値が変更されるため
                //つじつまを合わせるために格納しなおしています。5行下も同様に別名で参照できるようにしています。

                string sFileKanjaID = CurrentPatientID; //ファイル名用変数
                // The fill rule matches the admission method: padding only below Keta, direction
                // set by ZeroPlace, and the first Zeroume character as fill. For example, "77"
                // with Keta 6 and fill "0" becomes "000077" or "770000".
                if (setdoc.appSettings.isZero == 1 && SPatientID.Length < setdoc.appSettings.Keta)
                {
                    char[] cZeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                    {
                        SPatientID = SPatientID.PadLeft(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }
                    else
                    {
                        SPatientID = SPatientID.PadRight(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }

                    sFileKanjaID = SPatientID;
                }

                // The name layout is the same with ADT-03 in place of ADT-01, for example
                // "000077_-_ADT-03_999999999999999_<stamp>_-_1". Admission and discharge files for
                // one patient therefore never match each other's duplicate pattern.
                string sFileout = sFileKanjaID + "_-_ADT-03" + "_999999999999999_" + messegedate + "_-_1";
                // ファイルのパスとファイル名


                //20090609 トランザクション更新のため格納場所が決まっていないので
                //ファイル名は最初に書いてある時に決める
                string outFilename_tmp = System.IO.Path.GetTempPath() + "\\" + sFileout;

                //20080718 左ゼロつめなら前に変数に上で入れたので、SPatientIDを使ってください

                //ファイル作成
                System.IO.StreamWriter objfile;


                #region MSH(メッセージヘッダ)

                //MSH(メッセージヘッダー)レコードを作成
                objfile = new System.IO.StreamWriter(outFilename_tmp, false, Enc);

                // The message type ADT^A03^ADT_A03 is the only header argument that differs from
                // the admission file.
                string sMSH = this.CreateMSH(currentdate, "ADT^A03^ADT_A03", nowdate);

                if (sMSH != "")
                {
                    WriteLine(objfile, sMSH);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("MSHの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";

                    // Returning here skips saving, FTP and the bRenameFlg handling for this
                    // patient.
                    return;
                }
                #endregion

                #region EVN(イベントタイプ)

                //EVN(イベントタイプ)レコードを作成
                string sEVN = QuarivoCreateEVN();

                // The EVN segment comes from the same QuarivoCreateEVN builder the admission
                // method calls.
                if (sEVN != "")
                {
                    WriteLine(objfile, sEVN);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("EVNの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";

                    return;
                }
                #endregion

                #region PID(患者ID)

                //PID(患者ID)レコードを作成
                string sPID = QuarivoCreatePID();

                // PID also comes from QuarivoCreatePID, so it matches the admission file's PID
                // builder.
                if (sPID != "")
                {
                    WriteLine(objfile, sPID);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PIDの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                #region PV1(患者の現在の訪問情報 len=88bytes) ProviderNo追記（入院・退院では使われないらしい）
                //PV1(患者の現在の訪問情報)レコードを作成
                string sPV1 = QuarivoCreateTaiinPV1();

                // QuarivoCreateTaiinPV1 replaces the admission PV1 builder. The failure handling
                // around it is unchanged.
                if (sPV1 != "")
                {
                    WriteLine(objfile, sPV1);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("PV1の作成に失敗しました。この患者の退院実施通知出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PV1の作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                // All four segments are in, so the status is cleared before the save steps.
                toolStripStatusLabel1.Text = "";

                //ファイルの終端文字を出力
                if (setdoc.appSettings.fscr == 1)
                {
                    // fscr set to 1 appends the code-28 character and a carriage return, as in all
                    // four methods here.
                    objfile.Write(("" + Convert.ToChar(28)) + "\r");
                }

                // Closing before the merge or copy ensures the buffered text is on disk and the
                // handle is released.
                objfile.Close();
                //ファイルのパスとファイル名終了



                //ファイルの重複チェック用文字列作成
                //20080718 SPatientIDは左ゼロ処理の関係でポインタが変わってしまうのと、
                //5行、16行しか使われていないので、格納し置いたsFileKanjaIDを使ってください
                string FileDuplicateCrk = sFileKanjaID + "_-_ADT-03" + "_*";

                bool UtilityUseFlag = true;

                // bRenameFlg brackets the save and FTP steps exactly as in the admission method.
                bRenameFlg = true;
                if (UtilityUseFlag)
                {
                    #region トランザクション形式
                    #region ファイル保存
                    //CURRENTテーブルに挿入し、
                    //このまま廃止するなら指定の格納フォルダに送るだけ
                    //トランザクションならば、MP6を含むファイル名　を作り　
                    //設定で指定されたトランザクションフォルダに格納ファずは移動
                    if (setdoc.appSettings.isTransaction == 1)
                    {
                        //設定見ないほうが戦略的に正しく、
                        //この送信先指定場所を見るのはFTP指定のほうだと考えます。


                        //トランザクションを作成します
                        string sOrderNO = string.Format("{0:D15}", lOrderNO);

                        // The transaction text differs from the admission one only in the message
                        // type field "ADT-03". The 15-digit order number comes from the same
                        // lOrderNO field, which nothing in these methods changes.
                        string sOutFileName = "#SSMIX,2.00,"
                            + setdoc.appSettings.HospID + ","
                            + SPatientID + ","
                            + "-" + ","
                            + "ADT-03" + ","
                            + sOrderNO + ","
                            + "INS" + ","
                            + setdoc.appSettings.SinryoKa + ","
                            + messegedate;

                        //sOutFileNameは付けたし用 7月から対策を取った時用
                        MargeTransaction(outFilename_tmp, sOutFileName);

                        // The log shows sTRFileName as it stands after MargeTransaction returns.
                        frmLog.SetInfo("患者情報ファイル作成：" + sTRFileName);
                    }
                    else
                    {
                        //20090609 入院実施通知の送信形態が設定に合わないので、実装

                        //出力フォルダの作成
                        //フォルダ出力日付変数は左ゼロ現象の影響を受けた変数に与えられるため、
                        //サブフォルダ形ならばなくてもいいのでそのままでいいはず
                        string sOutFolder = setdoc.appSettings.OutFolder + "\\";
                        // The date subfolder uses today's eight-digit yyyyMMdd string and is
                        // created if missing.
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            sOutFolder += currentdate;

                            //作成されていなければ作成する
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        // The SSMIX2 tree ends in ADT-03 here, so discharge files for a patient
                        // sit in a sibling folder of that patient's admission files under the same
                        // ID and "-" levels.
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            // For a six-character ID "123456", the levels are "123", "456",
                            // "123456", "-" and "ADT-03".
                            string Out2Folder1 = SPatientID.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(0, 3).Trim();
                            string Out2Folder2 = SPatientID.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(3, 3).Trim();
                            string Out2Folder3 = "ADT-03";
                            // From here on currentdate is "-", and FTPFileCopy later receives that
                            // value.
                            currentdate = "-";

                            sOutFolder = sOutFolder + "\\" + Out2Folder1;

                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder2;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + SPatientID;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + currentdate;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder3;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        //ファイルの重複チェック
                        string[] strDuplXmlFile = System.IO.Directory.GetFiles(sOutFolder, FileDuplicateCrk, System.IO.SearchOption.TopDirectoryOnly);

                        // Earlier ADT-03 files of this patient are renamed from _1 to _2 before
                        // the new file is copied in. Afterwards, the newest file in that folder is
                        // the one ending in _1.
                        foreach (string DuplicateFilePath in strDuplXmlFile)
                        {
                            if (DuplicateFilePath.LastIndexOf("_1") > 0)
                            {
                                System.IO.File.Move(DuplicateFilePath, DuplicateFilePath.Substring(0, DuplicateFilePath.LastIndexOf("_1")) + "_2");
                            }
                        }

                        //TEMPフォルダから出力フォルダへ
                        System.IO.File.Copy(outFilename_tmp, sOutFolder + "\\" + sFileout);

                        // Only the bare file name is logged.
                        frmLog.SetInfo("退院実施通知ファイル作成：" + sFileout);
                    }
                    #endregion

                    #region FTP転送
                    string tuujityu = "ADT-03";
                    // The FTP transfer is attempted after either branch, with the temp file, the
                    // padded ID and the tag ADT-03.
                    FTPFileCopy(outFilename_tmp, SPatientID, currentdate, tuujityu);
                    #endregion
                    #endregion
                }


                // bRenameFlg returns to false only when no exception occurred before this point.
                bRenameFlg = false;

                //20081217 テンポラリファイルを消す
                System.IO.File.Delete(outFilename_tmp);
            }
            catch (System.Exception ex)
            {
                // Failures are logged under this method's own label, with the message text only.
                WriteLog(1, "QuarivoCreateKanjaTaiinFile エラー", ex.Message);
            }
        }
        /// <summary>
        /// マイカンテーマナビアレルギー情報ファイル作成
        /// </summary>
        /// <remarks>
        /// - 作成日 : 2007/04/23
        /// - 更新日 : 2009/08/25
        /// </remarks>
        private void CreateAllergyFile()
        {
            // This writes the allergy message. In automatic mode it writes only when
            // CheckCSVAllergy or CheckCSVKinkiYakuzai returns true, and it records the data it
            // writes in htCSVAlrgyList and htCSVKinkiYakuzaiList.
            try
            {
                //20080623 禁忌からのアレルギー行為のみを行いたい禁忌の場合を考慮
                //患者テーブルから、カレントIDの対応する患者情報を取得
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                //アレルギー
                AllergyData CurAllergyData = dbAccess.GetAllergy(CurrentPatientID);    // アレルギー情報の取得

                //20080623 禁忌
                KinkiYakuzaiAllergyData[] objKinkiYakuzaiAllergy;    //禁忌医薬品アレルギー情報の取得
                // All three lookups run before any check. CurPatientData is refreshed even though
                // only the allergy result is null-checked below.
                objKinkiYakuzaiAllergy = dbAccess.GetKinkiYakuzaiAllergy(CurrentPatientID);

                //20081105 アレルギーファイルのテーブル管理追加
                //自動モードなら認識済みテーブル内に同じIDが存在するか検査し、していなければ挿入・いれば更新
                //それぞれの患者情報が変わらない限り更新できないように作り直し

                if (CurAllergyData == null)
                {
                    frmLog.SetInfo("アレルギー情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者のアレルギー情報出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                // Manual runs skip this block and go straight to writing the file. Automatic runs
                // need at least one of the two checks to return true.
                if (bNowAutoMode)
                {
                    //20082308 現在の禁忌とそれゆえにアレルギーができたかどうかのどっちかを見張る
                    //アレルギー情報をチェック
                    if (CheckCSVAllergy(CurAllergyData.PatientID, CurAllergyData))
                    {
                        //20081105 AIM　20081128 ＣＳＶ出力対象のチェックを行う
                        //条件の説明
                        // 1. 対象HashTableにIDが存在しない場合
                        // 2. 対象HashTableにIDが存在しかつ、存在PTが前回データと異なる場合
                        // 3. 対象HashTableにIDが存在しかつ、存在PTが同じで、存在ＰＴのデータが前回データと異なる場合

                        //HashTable自体にアレルギー外を突っ込む 20081110
                        htCSVAlrgyList.Add(CurAllergyData.PatientID, CurAllergyData);

                        // Even after the allergy check passes, the KinkiYakuzai data is recorded
                        // only if CheckCSVKinkiYakuzai also returns true for it.
                        if (CheckCSVKinkiYakuzai(CurrentPatientID, objKinkiYakuzaiAllergy))
                        {
                            // The array is copied element by element into a new ArrayList
                            // container, though the elements stored are the same objects dbAccess
                            // returned.
                            ArrayList arrCurPatientID = new ArrayList();

                            for (int i = 0; i < objKinkiYakuzaiAllergy.Length; i++)
                            { arrCurPatientID.Add(objKinkiYakuzaiAllergy[i]); }
                            // This list is keyed by CurrentPatientID, while htCSVAlrgyList above
                            // is keyed by CurAllergyData.PatientID.
                            htCSVKinkiYakuzaiList.Add(CurrentPatientID, arrCurPatientID);
                        }
                    }
                    else if (CheckCSVKinkiYakuzai(CurrentPatientID, objKinkiYakuzaiAllergy))
                    {
                        // This branch is reached when the allergy check returned false but the
                        // KinkiYakuzai check returned true. The file is still produced, and only
                        // the KinkiYakuzai list is updated.
                        ArrayList arrCurPatientID = new ArrayList();

                        for (int i = 0; i < objKinkiYakuzaiAllergy.Length; i++)
                        { arrCurPatientID.Add(objKinkiYakuzaiAllergy[i]); }
                        htCSVKinkiYakuzaiList.Add(CurrentPatientID, arrCurPatientID);
                    }
                    else
                    {
                        // Neither check returned true, so automatic mode writes nothing for this
                        // patient and logs nothing.
                        return;
                    }
                }

                toolStripStatusLabel1.Text = "アレルギー情報の作成中．．．";

                // KinkiCreateFlg starts true and becomes false only when CreateIAM returns an
                // empty string. It decides whether the written file is saved and transferred at
                // all.
                bool KinkiCreateFlg = true; //禁忌があってアレルギーファイルを作るけど、禁忌アレルギーを行わない場合に使う

                System.Text.Encoding Enc;

                // The encoding selection is the same three-way choice used by the admission and
                // discharge methods.
                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = System.Text.Encoding.GetEncoding("UTF-8");

                    //20090423 BOM無しを指定した場合
                    if (setdoc.appSettings.BOM == 1)
                    {
                        Enc = new System.Text.UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    Enc = System.Text.Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    Enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }

                //メッセージボディレコードを作成
                System.DateTime nowdate = DateTime.Now;
                string currentdate = string.Format("{0:yyyyMMdd}", nowdate);
                string messegedate = string.Format("{0:yyyyMMddHHmmss.fff}", nowdate);
                messegedate = messegedate.Replace(".", "");

                string SPatientID = CurrentPatientID; //左ゼロつめ変数
                //20080718 左ゼロつめ SPatientIDがCurrentPatinetIDのポインタだったため、
                //落ちていた。コーディング上ポインタで始まる変数に左ゼロを行うと、ポインタの値が変更されるため
                //つじつまを合わせるために格納しなおしています。5行下も同様に別名で参照できるようにしています。

                string sFileKanjaID = CurrentPatientID; //ファイル名用変数
                // The same optional padding of the ID applies here, so SPatientID and sFileKanjaID
                // agree.
                if (setdoc.appSettings.isZero == 1 && SPatientID.Length < setdoc.appSettings.Keta)
                {
                    char[] cZeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                    {
                        SPatientID = SPatientID.PadLeft(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }
                    else
                    {
                        SPatientID = SPatientID.PadRight(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }

                    sFileKanjaID = SPatientID;
                }

                // The tag ADT-61 is used in the file name, the duplicate pattern, the transaction
                // text and the SSMIX2 folder, while the header message type is ADT^A60^ADT_A60.
                string sFileout = sFileKanjaID + "_-_ADT-61" + "_999999999999999_" + messegedate + "_-_1";

                // ファイルのパスとファイル名
                //20090609 トランザクション更新のため格納場所が決まっていないので
                //ファイル名は最初に書いてある時に決める
                string outFilename_tmp = System.IO.Path.GetTempPath() + "\\" + sFileout;

                //ファイル作成
                System.IO.StreamWriter objfile;

                //20080718 左ゼロつめなら前に変数に上で入れたので、SPatientIDを使ってください

                #region MSH(メッセージヘッダ)

                //MSH(メッセージヘッダー)レコードを作成
                objfile = new System.IO.StreamWriter(outFilename_tmp, false, Enc);

                // The header type is identical to the one in QuarivoCreateAllergyFile.
                string sMSH = this.CreateMSH(currentdate, "ADT^A60^ADT_A60", nowdate);

                if (sMSH != "")
                {
                    WriteLine(objfile, sMSH);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者のアレルギー出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("MSHの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";

                    return;
                }
                #endregion

                #region EVN(イベントタイプ)
                //EVN(イベントタイプ)レコードを作成
                string sEVN = this.CreateEVN();

                // This method uses CreateEVN, not the Quarivo EVN builders that the other three
                // methods call.
                if (sEVN != "")
                {
                    WriteLine(objfile, sEVN);
                }
                else
                {

                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者のアレルギー出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("EVNの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                #region PID(患者ID)

                //PID(患者ID)レコードを作成　// SPatinetID 添字エラー　20080616　20081026
                string sPID = this.CreatePID();

                // CreatePID is likewise the non-Quarivo PID builder, unlike the other three
                // methods.
                if (sPID != "")
                {
                    WriteLine(objfile, sPID);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者のアレルギー出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PIDの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                #region IAM(マイカンテーマナビアレルギー情報IAMレコード CanConstを用いるように 関数名変数名フォーマットに対応)

                // IAM is the only segment whose failure does not abort the method. The header, EVN
                // and PID stay in the temp file, KinkiCreateFlg becomes false, and the save and
                // FTP steps are skipped without any log entry.
                string sIAM = this.CreateIAM();
                if (sIAM != "")
                {
                    WriteLine(objfile, sIAM);
                }
                else
                {

                    KinkiCreateFlg = false;
                }
                #endregion

                // The status label is cleared whether or not IAM was written.
                toolStripStatusLabel1.Text = "";

                //ファイルの終端文字を出力
                if (setdoc.appSettings.fscr == 1)
                {
                    // The end characters are written even when IAM failed, because this step runs
                    // before KinkiCreateFlg is consulted.
                    objfile.Write(("" + Convert.ToChar(28)) + "\r");
                }

                // The writer is closed in both IAM outcomes, so the temp file can be deleted at
                // the end.
                objfile.Close();
                //ファイルのパスとファイル名終了

                //ファイルの重複チェック用文字列作成
                //20080718 SPatientIDは左ゼロ処理の関係でポインタが変わってしまうのと、
                //5行、16行しか使われていないので、格納し置いたsFileKanjaIDを使ってください
                string FileDuplicateCrk = sFileKanjaID + "_-_ADT-61" + "_*";

                // bRenameFlg is raised even when KinkiCreateFlg is false, and in that case it is
                // lowered again straight away with nothing saved.
                bRenameFlg = true;
                // When this is false, only the temp-file deletion below runs for this call.
                if (KinkiCreateFlg)
                {
                    #region トランザクション形式
                    #region ファイル保存
                    //CURRENTテーブルに挿入し、
                    //このまま廃止するなら指定の格納フォルダに送るだけ
                    //トランザクションならば、MP6を含むファイル名　を作り　
                    //設定で指定されたトランザクションフォルダに格納ファずは移動

                    if (setdoc.appSettings.isTransaction == 1)
                    {
                        //設定見ないほうが戦略的に正しく、
                        //この送信先指定場所を見るのはFTP指定のほうだと考えます。


                        //トランザクションを作成します
                        string sOrderNO = string.Format("{0:D15}", lOrderNO);

                        // The transaction text uses message type ADT-61 and the current lOrderNO,
                        // so an order number of 7 becomes 000000000000007.
                        string sOutFileName = "#SSMIX,2.00,"
                            + setdoc.appSettings.HospID + ","
                            + SPatientID + ","
                            + "-" + ","
                            + "ADT-61" + ","
                            + sOrderNO + ","
                            + "INS" + ","
                            + setdoc.appSettings.SinryoKa + ","
                            + messegedate;

                        //sOutFileNameは付けたし用 7月から対策を取った時用
                        MargeTransaction(outFilename_tmp, sOutFileName);

                        // The entry is logged with the allergy label and the sTRFileName field.
                        frmLog.SetInfo("アレルギー情報ファイル作成：" + sTRFileName);
                    }
                    else
                    {
                        //20090609 入院実施通知の送信形態が設定に合わないので、実装

                        //出力フォルダの作成
                        //フォルダ出力日付変数は左ゼロ現象の影響を受けた変数に与えられるため、
                        //サブフォルダ形ならばなくてもいいのでそのままでいいはず
                        string sOutFolder = setdoc.appSettings.OutFolder + "\\";
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            sOutFolder += currentdate;

                            //作成されていなければ作成する
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        // The SSMIX2 path ends in ADT-61. For example, an unpadded ID "9" gives 9,
                        // -, 9, -, ADT-61 as the five levels below the base folder.
                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            string Out2Folder1 = SPatientID.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(0, 3).Trim();
                            string Out2Folder2 = SPatientID.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(3, 3).Trim();
                            string Out2Folder3 = "ADT-61";
                            // currentdate becomes "-" here too, so FTPFileCopy gets "-" instead of
                            // the day string.
                            currentdate = "-";

                            sOutFolder = sOutFolder + "\\" + Out2Folder1;

                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder2;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + SPatientID;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + currentdate;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder3;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        //ファイルの重複チェック
                        string[] strDuplXmlFile = System.IO.Directory.GetFiles(sOutFolder, FileDuplicateCrk, System.IO.SearchOption.TopDirectoryOnly);

                        // The pattern also matches ADT-61 files written by
                        // QuarivoCreateAllergyFile for this patient, because both methods build
                        // the same name, so those files are renamed as well.
                        foreach (string DuplicateFilePath in strDuplXmlFile)
                        {
                            if (DuplicateFilePath.LastIndexOf("_1") > 0)
                            {
                                System.IO.File.Move(DuplicateFilePath, DuplicateFilePath.Substring(0, DuplicateFilePath.LastIndexOf("_1")) + "_2");
                            }
                        }

                        //TEMPフォルダから出力フォルダへ
                        System.IO.File.Copy(outFilename_tmp, sOutFolder + "\\" + sFileout);

                        frmLog.SetInfo("アレルギー情報ファイル作成：" + sFileout);
                    }
                    #endregion

                    #region FTP転送
                    string tsuujityu = "ADT-61";
                    // The FTP transfer follows, with the tag ADT-61 and the temp file, which still
                    // exists at this point.
                    FTPFileCopy(outFilename_tmp, SPatientID, currentdate, tsuujityu);
                    #endregion
                    #endregion
                }

                // bRenameFlg is reset on the normal path whether or not a file was saved.
                bRenameFlg = false;

                //20081217 テンポラリファイルを消す
                System.IO.File.Delete(outFilename_tmp);
            }
            catch (System.Exception ex)
            {
                // Errors from any step, including directory creation, renaming and copying, end up
                // here and are logged with the message text only.
                WriteLog(1, "CreateAllergyFile エラー", ex.Message);
            }
        }

        /// <summary>
        /// マイカンテーマナビアレルギー情報ファイル作成
        /// </summary>
        /// <remarks>
        /// - 作成日 : 2007/04/23
        /// - 更新日 : 2009/08/25
        /// 禁忌アレルギーのみを送信したくないので
        /// </remarks>
        private void QuarivoCreateAllergyFile()
        {
            // This variant of CreateAllergyFile ignores KinkiYakuzai data. There is no
            // KinkiYakuzai lookup, and in automatic mode CheckCSVAllergy alone decides whether to
            // write.
            try
            {
                //患者テーブルから、カレントIDの対応する患者情報を取得
                CurPatientData = dbAccess.GetPatient(CurrentPatientID);
                //アレルギー
                AllergyData CurAllergyData = dbAccess.GetAllergy(CurrentPatientID);    // アレルギー情報の取得

                //20081105 アレルギーファイルのテーブル管理追加
                //自動モードなら認識済みテーブル内に同じIDが存在するか検査し、していなければ挿入・いれば更新
                //それぞれの患者情報が変わらない限り更新できないように作り直し

                if (CurAllergyData == null)
                {
                    frmLog.SetInfo("アレルギー情報の取得に失敗しました。患者番号[" + CurrentPatientID + "]の患者のアレルギー情報出力を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                // Automatic mode writes only when CheckCSVAllergy returns true; manual mode always
                // continues to the file.
                if (bNowAutoMode)
                {
                    //アレルギー情報をチェック
                    if (CheckCSVAllergy(CurAllergyData.PatientID, CurAllergyData))
                    {
                        //20081105 AIM　20081128 ＣＳＶ出力対象のチェックを行う
                        //条件の説明
                        // 1. 対象HashTableにIDが存在しない場合
                        // 2. 対象HashTableにIDが存在しかつ、存在PTが前回データと異なる場合
                        // 3. 対象HashTableにIDが存在しかつ、存在PTが同じで、存在ＰＴのデータが前回データと異なる場合

                        //HashTable自体にアレルギー外を突っ込む 20081110
                        htCSVAlrgyList.Add(CurAllergyData.PatientID, CurAllergyData);
                    }
                    else
                    {
                        // CheckCSVAllergy returned false, so automatic mode stops without any log
                        // line.
                        return;
                    }
                }
                toolStripStatusLabel1.Text = "アレルギー情報の作成中．．．";

                // KinkiCreateFlg has the same meaning as in CreateAllergyFile: it is cleared only
                // when CreateIAM returns an empty string.
                bool KinkiCreateFlg = true; //禁忌があってアレルギーファイルを作るけど、禁忌アレルギーを行わない場合に使う

                System.Text.Encoding Enc;

                if (setdoc.appSettings.Encode == "utf8")
                {
                    Enc = System.Text.Encoding.GetEncoding("UTF-8");

                    //20090423 BOM無しを指定した場合
                    if (setdoc.appSettings.BOM == 1)
                    {
                        Enc = new System.Text.UTF8Encoding(false);
                    }
                }
                else if (setdoc.appSettings.Encode == "sjis")
                {
                    Enc = System.Text.Encoding.GetEncoding("Shift-JIS");
                }
                else
                {
                    Enc = System.Text.Encoding.GetEncoding("csISO2022JP");
                }

                //メッセージボディレコードを作成
                System.DateTime nowdate = DateTime.Now;
                string currentdate = string.Format("{0:yyyyMMdd}", nowdate);
                string messegedate = string.Format("{0:yyyyMMddHHmmss.fff}", nowdate);
                messegedate = messegedate.Replace(".", "");

                string SPatientID = CurrentPatientID; //左ゼロつめ変数
                //20080718 左ゼロつめ SPatientIDがCurrentPatinetIDのポインタだったため、
                //落ちていた。コーディング上ポインタで始まる変数に左ゼロを行うと、ポインタの値が変更されるため
                //つじつまを合わせるために格納しなおしています。5行下も同様に別名で参照できるようにしています。

                string sFileKanjaID = CurrentPatientID; //ファイル名用変数
                // The padding rule is the same as in the other methods. For example, ID "5" with
                // Keta 3, fill "0" and ZeroPlace 0 gives "005".
                if (setdoc.appSettings.isZero == 1 && SPatientID.Length < setdoc.appSettings.Keta)
                {
                    char[] cZeroume = setdoc.appSettings.Zeroume.ToCharArray();
                    if (setdoc.appSettings.ZeroPlace == 0)
                    {
                        SPatientID = SPatientID.PadLeft(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }
                    else
                    {
                        SPatientID = SPatientID.PadRight(setdoc.appSettings.Keta, cZeroume[0]);//左詰め
                    }

                    sFileKanjaID = SPatientID;
                }

                // The ADT-61 name layout is the same as in CreateAllergyFile. Files from either
                // method share the duplicate pattern and, in the SSMIX2 tree, the same final
                // folder.
                string sFileout = sFileKanjaID + "_-_ADT-61" + "_999999999999999_" + messegedate + "_-_1";

                // ファイルのパスとファイル名
                //20090609 トランザクション更新のため格納場所が決まっていないので
                //ファイル名は最初に書いてある時に決める
                string outFilename_tmp = System.IO.Path.GetTempPath() + "\\" + sFileout;

                //ファイル作成
                System.IO.StreamWriter objfile;

                //20080718 左ゼロつめなら前に変数に上で入れたので、SPatientIDを使ってください

                #region MSH(メッセージヘッダ)

                //MSH(メッセージヘッダー)レコードを作成
                objfile = new System.IO.StreamWriter(outFilename_tmp, false, Enc);

                // The header is the same as in CreateAllergyFile. EVN and PID come from the Quarivo
                // builders.
                string sMSH = this.CreateMSH(currentdate, "ADT^A60^ADT_A60", nowdate);

                if (sMSH != "")
                {
                    WriteLine(objfile, sMSH);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("MSHの作成に失敗しました。この患者のアレルギー出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("MSHの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";

                    return;
                }
                #endregion

                #region EVN(イベントタイプ)
                //EVN(イベントタイプ)レコードを作成
                string sEVN = QuarivoCreateAllergyEVN();

                // QuarivoCreateAllergyEVN is used only by this method among the four.
                if (sEVN != "")
                {
                    WriteLine(objfile, sEVN);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("EVNの作成に失敗しました。この患者のアレルギー出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("EVNの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                #region PID(患者ID)

                //PID(患者ID)レコードを作成
                string sPID = QuarivoCreatePID();

                // QuarivoCreatePID is shared with the admission and discharge methods.
                if (sPID != "")
                {
                    WriteLine(objfile, sPID);
                }
                else
                {
                    //自動取込時にはメッセージが出ないようにする
                    if (bNowAutoMode)
                    {
                        frmLog.SetInfo("PIDの作成に失敗しました。この患者のアレルギー出力を中断します。");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("PIDの作成に失敗しました");
                    }

                    toolStripStatusLabel1.Text = "";
                    return;
                }
                #endregion

                #region IAM(マイカンテーマナビアレルギー情報IAMレコード CanConstを用いるように 関数名変数名フォーマットに対応)

                // CreateIAM is the same IAM builder CreateAllergyFile uses. An empty result again
                // cancels saving, without logging anything.
                string sIAM = CreateIAM();
                if (sIAM != "")
                {
                    WriteLine(objfile, sIAM);
                }
                else
                {

                    KinkiCreateFlg = false;
                }
                #endregion

                toolStripStatusLabel1.Text = "";

                //ファイルの終端文字を出力
                if (setdoc.appSettings.fscr == 1)
                {
                    objfile.Write(("" + Convert.ToChar(28)) + "\r");
                }

                // The writer is closed before the KinkiCreateFlg check, so the file is complete
                // whether it is then saved or only deleted.
                objfile.Close();
                //ファイルのパスとファイル名終了

                //ファイルの重複チェック用文字列作成
                //20080718 SPatientIDは左ゼロ処理の関係でポインタが変わってしまうのと、
                //5行、16行しか使われていないので、格納し置いたsFileKanjaIDを使ってください
                string FileDuplicateCrk = sFileKanjaID + "_-_ADT-61" + "_*";

                // bRenameFlg is set before the KinkiCreateFlg test, as in CreateAllergyFile.
                bRenameFlg = true;
                if (KinkiCreateFlg)
                {
                    #region トランザクション形式
                    #region ファイル保存
                    //CURRENTテーブルに挿入し、
                    //このまま廃止するなら指定の格納フォルダに送るだけ
                    //トランザクションならば、MP6を含むファイル名　を作り　
                    //設定で指定されたトランザクションフォルダに格納ファずは移動

                    if (setdoc.appSettings.isTransaction == 1)
                    {
                        //設定見ないほうが戦略的に正しく、
                        //この送信先指定場所を見るのはFTP指定のほうだと考えます。


                        //トランザクションを作成します
                        string sOrderNO = string.Format("{0:D15}", lOrderNO);

                        // The transaction text matches CreateAllergyFile's, with ADT-61 and the
                        // same lOrderNO field.
                        string sOutFileName = "#SSMIX,2.00,"
                            + setdoc.appSettings.HospID + ","
                            + SPatientID + ","
                            + "-" + ","
                            + "ADT-61" + ","
                            + sOrderNO + ","
                            + "INS" + ","
                            + setdoc.appSettings.SinryoKa + ","
                            + messegedate;

                        //sOutFileNameは付けたし用 7月から対策を取った時用
                        MargeTransaction(outFilename_tmp, sOutFileName);

                        frmLog.SetInfo("アレルギー情報ファイル作成：" + sTRFileName);
                    }
                    else
                    {
                        //20090609 入院実施通知の送信形態が設定に合わないので、実装

                        //出力フォルダの作成
                        //フォルダ出力日付変数は左ゼロ現象の影響を受けた変数に与えられるため、
                        //サブフォルダ形ならばなくてもいいのでそのままでいいはず
                        string sOutFolder = setdoc.appSettings.OutFolder + "\\";
                        // The date folder is OutFolder plus today's yyyyMMdd string, created if
                        // missing.
                        if (setdoc.appSettings.isSubFolder == 1)
                        {
                            sOutFolder += currentdate;

                            //作成されていなければ作成する
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        if (setdoc.appSettings.isSSMIX2Folder == 1)
                        {
                            // Padding to six characters keeps both prefix substrings in range for
                            // IDs shorter than six characters, and an empty prefix becomes "-".
                            string Out2Folder1 = SPatientID.PadRight(6).Substring(0, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(0, 3).Trim();
                            string Out2Folder2 = SPatientID.PadRight(6).Substring(3, 3).Trim() == "" ? "-" : SPatientID.PadRight(6).Substring(3, 3).Trim();
                            string Out2Folder3 = "ADT-61";
                            // currentdate is set to "-" for the fourth level of the tree and is
                            // later passed to FTPFileCopy in that form.
                            currentdate = "-";

                            sOutFolder = sOutFolder + "\\" + Out2Folder1;

                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder2;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + SPatientID;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + currentdate;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }

                            sOutFolder = sOutFolder + "\\" + Out2Folder3;
                            if (!System.IO.Directory.Exists(sOutFolder))
                            {
                                System.IO.Directory.CreateDirectory(sOutFolder);
                            }
                        }

                        //ファイルの重複チェック
                        string[] strDuplXmlFile = System.IO.Directory.GetFiles(sOutFolder, FileDuplicateCrk, System.IO.SearchOption.TopDirectoryOnly);

                        // The pattern "ID_-_ADT-61_*" also matches files produced by
                        // CreateAllergyFile for this patient, so those files are renamed to _2 as
                        // well.
                        foreach (string DuplicateFilePath in strDuplXmlFile)
                        {
                            if (DuplicateFilePath.LastIndexOf("_1") > 0)
                            {
                                System.IO.File.Move(DuplicateFilePath, DuplicateFilePath.Substring(0, DuplicateFilePath.LastIndexOf("_1")) + "_2");
                            }
                        }

                        //TEMPフォルダから出力フォルダへ
                        System.IO.File.Copy(outFilename_tmp, sOutFolder + "\\" + sFileout);

                        frmLog.SetInfo("アレルギー情報ファイル作成：" + sFileout);
                    }
                    #endregion

                    #region FTP転送
                    string tuujityu = "ADT-61";
                    // FTPFileCopy receives the temp file before it is deleted below.
                    FTPFileCopy(outFilename_tmp, SPatientID, currentdate, tuujityu);
                    #endregion
                    #endregion
                }

                bRenameFlg = false;

                //20081217 テンポラリファイルを消す
                System.IO.File.Delete(outFilename_tmp);
            }
            catch (System.Exception ex)
            {
                // Errors are logged under this method's own label, with the message text only.
                WriteLog(1, "QuarivoCreateAllergyFile エラー", ex.Message);
            }
        }
        #endregion

    }
}
