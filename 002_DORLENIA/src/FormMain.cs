/*
 * Builds the history grids and lists for one patient on the main form from database queries, and
 * handles the form's tab switches, select-all buttons, logging and the start of automatic output.
 * Each history builder runs only while its fetch flag (bGetYakurekiFlg, bGetChusyaFlg or
 * bGetKensaFlg) is true. It turns the date pickers and comboBox1 into a yyyy-MM-dd range and
 * fetches rows for CurrentPatientID through dbAccess, and only after a full build does it clear
 * the flag and keep the rows in CurYakurekiData, CurChusyaData or CurKensaHeadData. The drug and
 * injection builders group rows by slip number into one checked grid row each, and collect drug
 * rows in parallel lists whose indexes line up with usage rows and grid-row numbers. Most methods
 * catch their own exceptions and log them through WriteLog at Error level.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using log4net;
using System.IO;

#pragma warning disable 0168
namespace DORLENIA
{
	#region FormMain クラス
	/// <summary>
	///  FormMain クラスの概要の説明です。
	/// </summary>
	public partial class FormMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Rebuilds dataGridView2 and the drug lists from dispensing history, and passes isChozai
        /// unchanged to dbAccess.GetYakureki. ArrYakureki gets each drug row (code starting with
        /// "6") and ArrYakuCheck gets the grid-row number of that drug's slip as a string. At the
        /// same index, ArrYouhou gets the first non-drug row that follows the drug within its slip,
        /// or null if none does. Example: one slip of drug X, drug Y, usage U, drug Z gives
        /// ArrYakureki [X, Y, Z], ArrYouhou [U, U, null] and ArrYakuCheck ["0", "0", "0"].
        /// </summary>
        private void CreateChozaiYakurekiList(bool isChozai = true)
        {
            try
            {
                // While the flag is false, the grid and lists from the last full build are left as
                // they are.
                if (bGetYakurekiFlg == true)
                {
                    // All five targets are cleared together so that indexes in the parallel lists
                    // start again at zero and match the new grid rows.
                    dataGridView2.Rows.Clear();
                    ArrYakureki.Clear();
                    ArrYouhou.Clear();
                    ArrYouhouComment.Clear();
                    ArrYakuCheck.Clear();
                    // Both ends are formatted as yyyy-MM-dd strings, the form in which dbAccess
                    // receives the range.
                    string dtype1 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                    string dtype2 = dateTimePicker2.Value.ToString("yyyy-MM-dd");
                    // Index 0 means today only, 1 the picker1 day, 2 from 1980-01-01 up to
                    // picker1, and 3 every date from 1980-01-01 on. Any other index uses picker1
                    // to picker2.
                    switch (comboBox1.SelectedIndex)
                    {
                        case 0://本日
                            dtype1 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            dtype2 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            break;
                        case 1://今回（日付指定）
                            dtype2 = dtype1;
                            break;
                        case 2://以前
                            dtype1 = "1980-01-01";
                            dtype2 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                            break;
                        case 3://すべて
                            dtype1 = "1980-01-01";
                            dtype2 = "9999-12-31";
                            break;
                        default:
                            break;
                    }
                    // A null result means the fetch failed. The grid was already cleared above, so
                    // it stays empty, and the flag stays true so the next call tries again.
                    SinryoData[] data = dbAccess.GetYakureki(CurrentPatientID, dtype1, dtype2, isChozai);
                    if (data == null)
                    {
                        frmLog.SetInfo("薬歴情報の取得に失敗しました。この患者の薬歴出力を中断します。");
                        frmLog.SetInfo("詳細はログをご確認ください。");
                        return;
                    }
                    // Running state for the slip being gathered: DenNo is its number, Srlmei its
                    // joined item text, Srymd the date of its first row, and lineCount the index
                    // of the grid row it will become.
                    string DenNo = "";
                    string Srlmei = "";
                    string Srymd = "";
                    int lineCount = 0;
                    for (int i = 0; i < data.Length; i++)
                    {
                        // A new slip number closes the previous slip as a grid row, and i != 0
                        // keeps the starting empty DenNo from producing a blank row. The rows of
                        // each slip must arrive next to each other; otherwise one slip is split
                        // into several grid rows.
                        if (DenNo != data[i].DenpyoNo && i != 0)
                        {//行追加
                            dataGridView2.Rows.Add();
                            // idx is the row just added, which is the last row in the grid.
                            int idx = dataGridView2.Rows.Count - 1;
                            // Column 0 is the output check box and starts checked; columns 1 to 3
                            // hold the date, the item text and the slip number.
                            dataGridView2.Rows[idx].Cells[0].Value = true;
                            dataGridView2.Rows[idx].Cells[1].Value = Srymd;
                            dataGridView2.Rows[idx].Cells[2].Value = Srlmei;
                            dataGridView2.Rows[idx].Cells[3].Value = DenNo;
                            // Drugs of the closing slip that still have no usage row get null
                            // here, so ArrYouhou is as long as ArrYakureki again.
                            for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                                ArrYouhou.Add(null);
                            Srymd = "";
                            Srlmei = "";
                            // lineCount now equals the index of the next grid row, which the drug
                            // rows of the next slip record in ArrYakuCheck.
                            lineCount++;
                        }
                        DenNo = data[i].DenpyoNo;
                        // Only the first row of a slip sets its date.
                        if (Srymd == "") Srymd = data[i].Sryymd;

                        // Every item after the first goes on its own line through AddKaigyo.
                        if (Srlmei != "")
                            Srlmei = AddKaigyo(Srlmei);

                        // A quantity of "1" with no unit is left out, and a count of "1" drops the
                        // " × " part. Example: name A, Suryo "2", Tanni "mg" and Kaisu "3" give "A
                        // 2mg × 3", while Suryo "1", Tanni "" and Kaisu "1" give just "A".
                        if (data[i].Suryo == "1" && data[i].Tanni == "")
                        {
                            if (data[i].Kaisu == "1")
                                Srlmei += data[i].Srymei;
                            else
                                Srlmei += data[i].Srymei + " × " + data[i].Kaisu;
                        }
                        else if (data[i].Kaisu == "1")
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni;
                        else
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni + " × " + data[i].Kaisu;

                        // A row whose code does not start with "6" is taken as a usage row and
                        // attached to every drug added since the last attachment; drugs that
                        // already have one keep it.
                        if (data[i].Srycd.Substring(0, 1) != "6")
                        {//内服薬 
                            for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                                ArrYouhou.Add(data[i]);
                        }
                        else
                        {//調剤薬
                            // Drug rows go into the parallel lists, and ArrYakuCheck keeps the
                            // grid-row index as a string.
                            ArrYakureki.Add(data[i]);
                            ArrYakuCheck.Add(lineCount.ToString());
                        }
                    }
                    // No later slip number closes the last slip, so it is written here. An empty
                    // data array adds no row.
                    if (Srlmei != "")
                    {
                        dataGridView2.Rows.Add();
                        int idx = dataGridView2.Rows.Count - 1;
                        dataGridView2.Rows[idx].Cells[0].Value = true;
                        dataGridView2.Rows[idx].Cells[1].Value = Srymd;
                        dataGridView2.Rows[idx].Cells[2].Value = Srlmei;
                        dataGridView2.Rows[idx].Cells[3].Value = DenNo;
                        for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                            ArrYouhou.Add(null);
                    }

                    // The flag is cleared only after a complete build, so an exception above
                    // leaves it true and the next call rebuilds.
                    bGetYakurekiFlg = false;
                    CurYakurekiData = data;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged at Error level and not rethrown, and rows added before the
                // failure stay in the grid.
                WriteLog(1, "CreateChozaiYakurekiList エラー", ex.Message);
                return;
            }
        }

        /// <summary>
        /// Uses the same grouping and parallel lists as CreateChozaiYakurekiList, but builds from
        /// dbAccess.GetInnaiYakureki and writes a Debug-level log entry on every call, even when
        /// the flag is false.
        /// </summary>
        private void CreateInnaiYakurekiList()
        {
            try
            {
                WriteLog(4, "院内薬歴リスト作成", "");
                if (bGetYakurekiFlg == true)
                {
                    // Clearing all five together keeps the indexes of the parallel lists in step
                    // with the new grid rows.
                    dataGridView2.Rows.Clear();
                    ArrYakureki.Clear();
                    ArrYouhou.Clear();
                    ArrYouhouComment.Clear();
                    ArrYakuCheck.Clear();
                    string dtype1 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                    string dtype2 = dateTimePicker2.Value.ToString("yyyy-MM-dd");
                    // Picks the range the same way as CreateChozaiYakurekiList.
                    switch (comboBox1.SelectedIndex)
                    {
                        case 0://本日
                            dtype1 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            dtype2 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            break;
                        case 1://今回（日付指定）
                            dtype2 = dtype1;
                            break;
                        case 2://以前
                            dtype1 = "1980-01-01";
                            dtype2 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                            break;
                        case 3://すべて
                            dtype1 = "1980-01-01";
                            dtype2 = "9999-12-31";
                            break;
                        default:
                            break;
                    }
                    // Unlike GetYakureki, this query takes no isChozai argument.
                    SinryoData[] data = dbAccess.GetInnaiYakureki(CurrentPatientID, dtype1, dtype2);
                    // On failure the flag stays true so the next call fetches again.
                    if (data == null)
                    {
                        frmLog.SetInfo("薬歴情報の取得に失敗しました。この患者の薬歴出力を中断します。");
                        frmLog.SetInfo("詳細はログをご確認ください。");
                        return;
                    }
                    string DenNo = "";
                    string Srlmei = "";
                    string Srymd = "";
                    int lineCount = 0;
                    for (int i = 0; i < data.Length; i++)
                    {
                        // A change of slip closes the previous grid row, as in
                        // CreateChozaiYakurekiList.
                        if (DenNo != data[i].DenpyoNo && i != 0)
                        {//行追加
                            dataGridView2.Rows.Add();
                            int idx = dataGridView2.Rows.Count - 1;
                            dataGridView2.Rows[idx].Cells[0].Value = true;
                            dataGridView2.Rows[idx].Cells[1].Value = Srymd;
                            dataGridView2.Rows[idx].Cells[2].Value = Srlmei;
                            dataGridView2.Rows[idx].Cells[3].Value = DenNo;
                            // Pads the closing slip's drugs that have no usage row with null.
                            for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                                ArrYouhou.Add(null);
                            Srymd = "";
                            Srlmei = "";
                            lineCount++;
                        }
                        DenNo = data[i].DenpyoNo;
                        if (Srymd == "") Srymd = data[i].Sryymd;

                        if (Srlmei != "")
                            Srlmei = AddKaigyo(Srlmei);

                        // Item text is formatted the same way as in the dispensing version.
                        if (data[i].Suryo == "1" && data[i].Tanni == "")
                        {
                            if (data[i].Kaisu == "1")
                                Srlmei += data[i].Srymei;
                            else
                                Srlmei += data[i].Srymei + " × " + data[i].Kaisu;
                        }
                        else if (data[i].Kaisu == "1")
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni;
                        else
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni + " × " + data[i].Kaisu;

                        // The first code character splits drug rows from usage rows, as in the
                        // dispensing version.
                        if (data[i].Srycd.Substring(0, 1) != "6")
                        {//内服薬 
                            for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                                ArrYouhou.Add(data[i]);
                        }
                        else
                        {//調剤薬
                            ArrYakureki.Add(data[i]);
                            ArrYakuCheck.Add(lineCount.ToString());
                        }
                    }
                    // Writes the last slip, which no later slip number closes.
                    if (Srlmei != "")
                    {
                        dataGridView2.Rows.Add();
                        int idx = dataGridView2.Rows.Count - 1;
                        dataGridView2.Rows[idx].Cells[0].Value = true;
                        dataGridView2.Rows[idx].Cells[1].Value = Srymd;
                        dataGridView2.Rows[idx].Cells[2].Value = Srlmei;
                        dataGridView2.Rows[idx].Cells[3].Value = DenNo;
                        for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                            ArrYouhou.Add(null);
                    }

                    // Cleared only after a full build.
                    bGetYakurekiFlg = false;
                    CurYakurekiData = data;
                }
            }
            catch (Exception ex)
            {
                // Logged at Error level and not rethrown.
                WriteLog(1, "CreateInnaiYakurekiList エラー", ex.Message);
                return;
            }
        }

        /// <summary>
        /// Does the same build as CreateChozaiYakurekiList, with rows from
        /// dbAccess.GetIngaiYakureki and no log entry on entry.
        /// </summary>
        private void CreateIngaiYakurekiList()
        {
            try
            {
                if (bGetYakurekiFlg == true)
                {
                    // The grid and the four lists are reset together so their indexes line up
                    // again.
                    dataGridView2.Rows.Clear();
                    ArrYakureki.Clear();
                    ArrYouhou.Clear();
                    ArrYouhouComment.Clear();
                    ArrYakuCheck.Clear();
                    string dtype1 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                    string dtype2 = dateTimePicker2.Value.ToString("yyyy-MM-dd");
                    switch (comboBox1.SelectedIndex)
                    {
                        case 0://本日
                            dtype1 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            dtype2 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            break;
                        case 1://今回（日付指定）
                            dtype2 = dtype1;
                            break;
                        case 2://以前
                            dtype1 = "1980-01-01";
                            dtype2 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                            break;
                        case 3://すべて
                            dtype1 = "1980-01-01";
                            dtype2 = "9999-12-31";
                            break;
                        default:
                            break;
                    }
                    // A null result stops the build and leaves the flag true.
                    SinryoData[] data = dbAccess.GetIngaiYakureki(CurrentPatientID, dtype1, dtype2);
                    if (data == null)
                    {
                        frmLog.SetInfo("薬歴情報の取得に失敗しました。この患者の薬歴出力を中断します。");
                        frmLog.SetInfo("詳細はログをご確認ください。");
                        return;
                    }
                    string DenNo = "";
                    string Srlmei = "";
                    string Srymd = "";
                    int lineCount = 0;
                    for (int i = 0; i < data.Length; i++)
                    {
                        // A change of slip closes the previous grid row and pads its unmatched
                        // drugs with null.
                        if (DenNo != data[i].DenpyoNo && i != 0)
                        {//行追加
                            dataGridView2.Rows.Add();
                            int idx = dataGridView2.Rows.Count - 1;
                            dataGridView2.Rows[idx].Cells[0].Value = true;
                            dataGridView2.Rows[idx].Cells[1].Value = Srymd;
                            dataGridView2.Rows[idx].Cells[2].Value = Srlmei;
                            dataGridView2.Rows[idx].Cells[3].Value = DenNo;
                            for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                                ArrYouhou.Add(null);
                            Srymd = "";
                            Srlmei = "";
                            lineCount++;
                        }
                        DenNo = data[i].DenpyoNo;
                        if (Srymd == "") Srymd = data[i].Sryymd;

                        if (Srlmei != "")
                            Srlmei = AddKaigyo(Srlmei);

                        if (data[i].Suryo == "1" && data[i].Tanni == "")
                        {
                            if (data[i].Kaisu == "1")
                                Srlmei += data[i].Srymei;
                            else
                                Srlmei += data[i].Srymei + " × " + data[i].Kaisu;
                        }
                        else if (data[i].Kaisu == "1")
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni;
                        else
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni + " × " + data[i].Kaisu;

                        // A code not starting with "6" is a usage row for the drugs gathered so
                        // far in this slip.
                        if (data[i].Srycd.Substring(0, 1) != "6")
                        {//内服薬 
                            for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                                ArrYouhou.Add(data[i]);
                        }
                        else
                        {//調剤薬
                            ArrYakureki.Add(data[i]);
                            ArrYakuCheck.Add(lineCount.ToString());
                        }
                    }
                    // Writes the final slip.
                    if (Srlmei != "")
                    {
                        dataGridView2.Rows.Add();
                        int idx = dataGridView2.Rows.Count - 1;
                        dataGridView2.Rows[idx].Cells[0].Value = true;
                        dataGridView2.Rows[idx].Cells[1].Value = Srymd;
                        dataGridView2.Rows[idx].Cells[2].Value = Srlmei;
                        dataGridView2.Rows[idx].Cells[3].Value = DenNo;
                        for (int j = ArrYouhou.Count; j < ArrYakureki.Count; j++)
                            ArrYouhou.Add(null);
                    }

                    // The flag is cleared only after the loop completes.
                    bGetYakurekiFlg = false;
                    CurYakurekiData = data;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateIngaiYakurekiList エラー", ex.Message);
                return;
            }
        }

        /// <summary>
        /// Builds dataGridView3 from injection history, grouping rows by slip like the drug
        /// builders but attaching usage by bundle. A row counts as a drug only when its code starts
        /// with "6" and is at least five characters long; any other row's name becomes the bundle's
        /// pending non-drug name. When a bundle ends with a non-drug row, its drugs get that row in
        /// ArrYouhou and the earlier non-drug names, joined by "、", in ArrYouhouComment. Otherwise
        /// both lists get null for those drugs.
        /// </summary>
        private void CreateChusyaList()
        {
            try
            {
                if (bGetChusyaFlg == true)
                {
                    // The drug builders also clear ArrYouhou and ArrYouhouComment, so after this
                    // call they line up with ArrChusyareki, not ArrYakureki.
                    dataGridView3.Rows.Clear();
                    ArrChusyareki.Clear();
                    ArrChusyaCheck.Clear();
                    ArrYouhou.Clear();
                    ArrYouhouComment.Clear();
                    string dtype1 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                    string dtype2 = dateTimePicker2.Value.ToString("yyyy-MM-dd");
                    switch (comboBox1.SelectedIndex)
                    {
                        case 0://本日
                            dtype1 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            dtype2 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            break;
                        case 1://今回（日付指定）
                            dtype2 = dtype1;
                            break;
                        case 2://以前
                            dtype1 = "1980-01-01";
                            dtype2 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                            break;
                        case 3://すべて
                            dtype1 = "1980-01-01";
                            dtype2 = "9999-12-31";
                            break;
                        default:
                            break;
                    }
                    // Uses the same range choice as the drug builders; a null result stops the
                    // build and leaves bGetChusyaFlg true.
                    SinryoData[] data = dbAccess.GetChusya(CurrentPatientID, dtype1, dtype2);
                    if (data == null)
                    {
                        frmLog.SetInfo("注射歴情報の取得に失敗しました。この患者の注射歴出力を中断します。");
                        frmLog.SetInfo("詳細はログをご確認ください。");
                        return;
                    }
                    string DenNo = "";
                    string Srlmei = "";
                    string Srymd = "";
                    // Bundle tracks the current bundle key, YakCha the previous row's name when
                    // that row was a non-drug, and ChuName the non-drug names gathered from
                    // earlier rows of the bundle.
                    string Bundle = "";
                    string ChuName = "";
                    string YakCha = "";
                    int lineCount = 0;
                    for (int i = 0; i < data.Length; i++)
                    {
                        // A change of slip writes the previous slip as a grid row. Unlike in the
                        // drug builders, no list padding happens here, because padding follows
                        // bundle boundaries.
                        if (DenNo != data[i].DenpyoNo && i != 0)
                        {//行追加
                            dataGridView3.Rows.Add();
                            int idx = dataGridView3.Rows.Count - 1;
                            dataGridView3.Rows[idx].Cells[0].Value = true;
                            dataGridView3.Rows[idx].Cells[1].Value = Srymd;
                            dataGridView3.Rows[idx].Cells[2].Value = Srlmei;
                            dataGridView3.Rows[idx].Cells[3].Value = DenNo;
                            Srymd = "";
                            Srlmei = "";
                            lineCount++;
                        }
                        // A change of bundle closes the previous bundle; this is checked after the
                        // slip, so a row that starts both closes both. Example: a bundle of drug
                        // D, non-drug N1 and non-drug N2, followed by a new bundle, gives D the N2
                        // row in ArrYouhou and "N1" in ArrYouhouComment.
                        if (Bundle != data[i].Bundle && i != 0)
                        {
                            if (YakCha != "")
                            {
                                for (int j = ArrYouhou.Count; j < ArrChusyareki.Count; j++)
                                    ArrYouhou.Add(data[i - 1]);
                                for (int j = ArrYouhouComment.Count; j < ArrChusyareki.Count; j++)
                                    ArrYouhouComment.Add(ChuName);
                            }
                            else
                            {
                                // The bundle ended on a drug row, so its drugs get no usage row
                                // and no comment.
                                for (int j = ArrYouhou.Count; j < ArrChusyareki.Count; j++)
                                    ArrYouhou.Add(null);
                                for (int j = ArrYouhouComment.Count; j < ArrChusyareki.Count; j++)
                                    ArrYouhouComment.Add(null);
                            }
                            ChuName = "";
                        }
                        else
                        {
                            // Within a bundle, the previous row's non-drug name joins ChuName. The
                            // bundle's last name is therefore never in ChuName and is reached
                            // through the usage row instead; on i == 0, YakCha is still empty.
                            if (ChuName != "")
                                ChuName += "、";
                            ChuName += YakCha;
                        }

                        DenNo = data[i].DenpyoNo;
                        Bundle = data[i].Bundle;
                        // YakCha is reset for every row, so it is non-empty at the next row only
                        // if the current row turns out to be a non-drug.
                        YakCha = "";
                        if (Srymd == "") Srymd = data[i].Sryymd;

                        if (Srlmei != "")
                            Srlmei = AddKaigyo(Srlmei);

                        if (data[i].Suryo == "1" && data[i].Tanni == "")
                        {
                            if (data[i].Kaisu == "1")
                                Srlmei += data[i].Srymei;
                            else
                                Srlmei += data[i].Srymei + " × " + data[i].Kaisu;
                        }
                        else if (data[i].Kaisu == "1")
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni;
                        else
                            Srlmei += data[i].Srymei + " " + data[i].Suryo + data[i].Tanni + " × " + data[i].Kaisu;

                        // Codes shorter than five characters count as non-drug even when they
                        // start with "6".
                        if (data[i].Srycd.Substring(0, 1) != "6" || data[i].Srycd.Length < 5)
                        {
                            //薬剤以外
                            YakCha = data[i].Srymei;
                        }
                        else
                        {
                            //薬剤
                            ArrChusyareki.Add(data[i]);
                            // Drug rows record the grid-row index of their slip, as in the drug
                            // builders.
                            ArrChusyaCheck.Add(lineCount.ToString());
                        }
                    }
                    // Closes the last slip and its last bundle, using the final row of data as the
                    // usage row when that row was a non-drug.
                    if (Srlmei != "")
                    {
                        dataGridView3.Rows.Add();
                        int idx = dataGridView3.Rows.Count - 1;
                        dataGridView3.Rows[idx].Cells[0].Value = true;
                        dataGridView3.Rows[idx].Cells[1].Value = Srymd;
                        dataGridView3.Rows[idx].Cells[2].Value = Srlmei;
                        dataGridView3.Rows[idx].Cells[3].Value = DenNo;
                        if (YakCha != "")
                        {
                            for (int j = ArrYouhou.Count; j < ArrChusyareki.Count; j++)
                                ArrYouhou.Add(data[data.Length - 1]);
                            for (int j = ArrYouhouComment.Count; j < ArrChusyareki.Count; j++)
                                ArrYouhouComment.Add(ChuName);
                        }
                        else
                        {
                            for (int j = ArrYouhou.Count; j < ArrChusyareki.Count; j++)
                                ArrYouhou.Add(null);
                            for (int j = ArrYouhouComment.Count; j < ArrChusyareki.Count; j++)
                                ArrYouhouComment.Add(null);
                        }
                    }

                    // Cleared only after a full build, and CurChusyaData keeps the fetched rows.
                    bGetChusyaFlg = false;
                    CurChusyaData = data;
                }
            }
            catch (Exception ex)
            {
                // Logged at Error level and not rethrown.
                WriteLog(1, "CreateChusyaList エラー", ex.Message);
                return;
            }
        }

        /// <summary>
        /// Fills listView3 with one test-request header per fetched row and shows the details of
        /// the first header in listView4. Subitem positions matter: listView3_SelectedIndexChanged
        /// reads the reception date from subitem 1 and the request id from subitem 6.
        /// </summary>
        private void CreateKensaHeadList()
        {
            try
            {
                if (bGetKensaFlg == true)
                {
                    // Both lists are cleared, so an empty or failed fetch leaves no stale details.
                    listView3.Items.Clear();
                    listView4.Items.Clear();
                    string dtype1 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                    string dtype2 = dateTimePicker2.Value.ToString("yyyy-MM-dd");
                    switch (comboBox1.SelectedIndex)
                    {
                        case 0://本日
                            dtype1 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            dtype2 = System.DateTime.Now.ToString("yyyy-MM-dd");
                            break;
                        case 1://今回（日付指定）
                            dtype2 = dtype1;
                            break;
                        case 2://以前
                            dtype1 = "1980-01-01";
                            dtype2 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                            break;
                        case 3://すべて
                            dtype1 = "1980-01-01";
                            dtype2 = "9999-12-31";
                            break;
                        default:
                            break;
                    }
                    // Picks the range as the drug builders do; a null result stops the build and
                    // leaves bGetKensaFlg true.
                    KensaHeadData[] data= dbAccess.GetKensaHead(CurrentPatientID, dtype1, dtype2);

                    if (data == null)
                    {
                        frmLog.SetInfo("検査歴情報の取得に失敗しました。この患者の検査歴出力を中断します。");
                        frmLog.SetInfo("詳細はログをご確認ください。");
                        return;
                    }
                    for (int i = 0; i < data.Length; i++)
                    {
                        // Item text is left empty, and the header values start at subitem 1.
                        ListViewItem item = new ListViewItem();

                        item.SubItems.Add(data[i].Ukebi);
                        
                        // TosekiKbn "1" and "2" show as before- and after-dialysis labels; any
                        // other value leaves the column blank.
                        if (data[i].TosekiKbn == "1")
                            item.SubItems.Add("透析前");
                        else if (data[i].TosekiKbn == "2")
                            item.SubItems.Add("透析後");
                        else
                            item.SubItems.Add("");
                        
                        item.SubItems.Add(data[i].SyokujiKbn);
                        item.SubItems.Add(data[i].NinsinKbn);
                        item.SubItems.Add(data[i].KensaPlace);
                        item.SubItems.Add(data[i].Iraiid);
                        // Subitem 7 holds EditIraiid, while the detail lookup uses the unedited
                        // Iraiid in subitem 6.
                        item.SubItems.Add(data[i].EditIraiid);

                        listView3.Items.Add(item);
                    }

                    // With no headers, the detail list stays empty.
                    if (listView3.Items.Count > 0)
                    {
                        // Selects the first header and loads its details from the same subitems
                        // that the selection handler reads.
                        listView3.SelectedIndices.Add(0);
                        string Ukebi = listView3.Items[0].SubItems[1].Text;
                        string iraiID = listView3.Items[0].SubItems[6].Text;
                        CreateKensaDetailList(Ukebi, CurrentPatientID,iraiID);
                    }

                    // Cleared after the headers are built, even if loading the details failed
                    // inside CreateKensaDetailList.
                    bGetKensaFlg = false;
                    CurKensaHeadData = data;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateKensaHeadList エラー", ex.Message);
                return;
            }
        }

        /// <summary>
        /// Shows the results of one test request in listView4, one item per result: name, the LH
        /// value and result joined by a space, unit, and reference display. No flag guards it, so
        /// every call queries the database again.
        /// </summary>
        private void CreateKensaDetailList(string ukebi, string patientID , string iraiID)
        {
            try
            {
                // Cleared first, so a failed fetch leaves the list empty instead of showing the
                // previous request.
                listView4.Items.Clear();
                KensaDetailData[] data = dbAccess.GetKensaDetail(ukebi, patientID, iraiID);

                if (data == null)
                {
                    frmLog.SetInfo("検査詳細の取得に失敗しました。この患者の検査詳細取得を中断します。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }

                for (int i = 0; i < data.Length; i++)
                {
                    ListViewItem item = new ListViewItem();

                    item.Text = data[i].KensaName;
                    // Example: LH "H" and Kekkachi "7.2" display as "H 7.2".
                    item.SubItems.Add(data[i].LH + " " + data[i].Kekkachi);
                    item.SubItems.Add(data[i].Tani);
                    item.SubItems.Add(data[i].KijunchiDisp1);
                    listView4.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateKensaDetailList エラー", ex.Message);
                return;
            }
        }
        #region tabpage変更時
        /// <summary>
        /// タブページ変更時に呼ばれる
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tabs 1 to 4 call the builder for that tab, and tab 0 or any other index does
            // nothing. CreateKensaHeadList returns at once unless bGetKensaFlg is true, so
            // revisiting the test tab keeps the earlier contents.
            try
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 1://病名リスト
                        CreateByomeiList();
                        break;

                    case 2://薬歴リスト
                        CreateYakurekiList();
                        break;

                    case 3://検査歴リスト
                        CreateKensaHeadList();
                        break;

                    case 4://診療行為リスト
                        CreateSinryoList();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "tabControl1_SelectedIndexChanged エラー", ex.Message);
                return;
            } 
        }
        #endregion

        #region WriteLog
        /// <summary>
        /// ログに書き込む
        /// </summary>
        /// <param name="LogLevel"></param>
        /// <param name="sLogMessage"></param>
        /// <param name="sExceptionMessage"></param>
        public void WriteLog(int LogLevel, string sLogMessage, string sExceptionMessage)
        {
            // Levels 0 to 4 map to Fatal, Error, Warn, Info and Debug on logger, and any other
            // level writes nothing. A non-empty exception text is added in brackets, so
            // WriteLog(1, "X エラー", "boom") logs "X エラー [boom]". Failures while logging are
            // swallowed and do not reach the caller.
            try
            {
                #region ログ出力
                if (sExceptionMessage != "")
                    sExceptionMessage = " [" + sExceptionMessage + "]";

                switch (LogLevel)
                {
                    case 0://Fatal
                        logger.Fatal(sLogMessage + sExceptionMessage);
                        break;

                    case 1://Error
                        logger.Error(sLogMessage + sExceptionMessage);
                        break;

                    case 2://Warn
                        logger.Warn(sLogMessage + sExceptionMessage);
                        break;

                    case 3://Info
                        logger.Info(sLogMessage + sExceptionMessage);
                        break;

                    case 4://Debug
                        logger.Debug(sLogMessage + sExceptionMessage);
                        break;

                    default:
                        break;
                }
                #endregion
            }
            catch
            { }
        }
        #endregion

        private void listView3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // With nothing selected, for example while the selection is being cleared, the
                // detail list keeps its current items. Subitems 1 and 6 must match where
                // CreateKensaHeadList stores the date and the request id.
                if (listView3.SelectedIndices.Count > 0)
                {
                    int idx = listView3.SelectedIndices[0];
                    string Ukebi = listView3.Items[idx].SubItems[1].Text;
                    string iraiID = listView3.Items[idx].SubItems[6].Text;
                CreateKensaDetailList(Ukebi, CurrentPatientID,iraiID);
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "listView3_SelectedIndexChanged エラー", ex.Message);
                return;
            } 
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Checks every item of listView1; button4_Click unchecks them.
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    listView1.Items[i].Checked = true;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button3_Click エラー", ex.Message);
                return;
            } 
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Unchecks every item of listView1.
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    listView1.Items[i].Checked = false;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button4_Click エラー", ex.Message);
                return;
            } 
        }

        private void button8_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Checks every test header in listView3; button7_Click unchecks them.
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    listView3.Items[i].Checked = true;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button8_Click エラー", ex.Message);
                return;
            } 
        }

        private void button7_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Unchecks every test header in listView3.
                for (int i = 0; i < listView3.Items.Count; i++)
                {
                    listView3.Items[i].Checked = false;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button7_Click エラー", ex.Message);
                return;
            } 
        }

        private void button6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Sets column 0, the check box that the drug builders start as true, on every
                // dataGridView2 row.
                for (int i = 0; i < dataGridView2.RowCount; i++)
                {
                    dataGridView2[0, i].Value = true;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button6_Click エラー", ex.Message);
                return;
            } 
        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears column 0 on every dataGridView2 row.
                for (int i = 0; i < dataGridView2.RowCount; i++)
                {
                    dataGridView2[0, i].Value = false;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button5_Click エラー", ex.Message);
                return;
            } 
        }

        private void button10_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Sets the check-box column 0 on every dataGridView1 row.
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    dataGridView1[0, i].Value = true;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button10_Click エラー", ex.Message);
                return;
            } 
        }

        private void button9_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears column 0 on every dataGridView1 row.
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    dataGridView1[0, i].Value = false;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "button9_Click エラー", ex.Message);
                return;
            } 
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            // Checks the settings, then starts the automatic-output timers and locks the controls
            // that choose dates and patients. Each failed check shows a message and returns before
            // any timer or control changes, so the form stays in manual mode.
            try
            {
                // An empty folder setting stops the start before any folder check.
                if (setdoc.appSettings.OutFolder == "")
                {
                    MessageBox.Show("出力先フォルダを指定してください");
                    return;
                }

                // A missing folder is created only after the user answers Yes; a No or a failed
                // create stops the start.
                if (Directory.Exists(setdoc.appSettings.OutFolder) == false)
                {
                    DialogResult res;

                    res = MessageBox.Show("出力先フォルダが存在しません\r\n新たに作成しますか？", "", MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        try
                        {
                            Directory.CreateDirectory(setdoc.appSettings.OutFolder);

                        }
                        catch (Exception ex)
                        {
                            // The exception text is shown to the user here instead of being
                            // logged.
                            MessageBox.Show("出力先フォルダの作成に失敗しました。 出力を中止します。\r\n出力先フォルダの設定を確認してください。\r\n\r\n" + ex.Message);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("出力を中止します。\r\n出力先フォルダの設定を確認してください");
                        return;
                    }
                }

                // The four FTP settings are checked only when isFTP is 1, and each must be
                // non-blank after trimming.
                if (setdoc.appSettings.isFTP == 1)
                {
                    //FTPHostチェック
                    if (setdoc.appSettings.FTPHost.ToString().Trim() == "")
                    {
                        MessageBox.Show("FTPファイル転送用のFTPホストが設定されていません。\r\nFTPホストを設定してください。");
                        return;
                    }

                    //FTPPortチェック
                    if (setdoc.appSettings.FTPPort.ToString().Trim() == "")
                    {
                        MessageBox.Show("FTPファイル転送用のFTPポートが設定されていません。\r\nFTPポートを設定してください。");
                        return;
                    }

                    //FTPUserチェック
                    if (setdoc.appSettings.FTPUser.ToString().Trim() == "")
                    {
                        MessageBox.Show("FTPファイル転送用のFTPユーザーが設定されていません。\r\nFTPユーザーを設定してください。");
                        return;
                    }
                    //FTPPassチェック
                    if (setdoc.appSettings.FTPPass.ToString().Trim() == "")
                    {
                        MessageBox.Show("FTPファイル転送用のFTPパスワードが設定されていません。\r\nFTPパスワードを設定してください。");
                        return;
                    }
                }

                // AutoMode 0 fires timer1 every UpTime minutes; for example, UpTime 5 gives 5 × 60
                // × 1000 = 300000 ms. AutoMode 1 polls with timer2 every 5 seconds. Each mode
                // turns the other timer off, while any other AutoMode value leaves both timers as
                // they were and still puts the form in the waiting state below.
                if (setdoc.appSettings.AutoMode == 0)
                {
                    timer1.Interval = setdoc.appSettings.UpTime * 60 * 1000;
                    timer1.Enabled = true;
                    timer2.Enabled = false;
                }
                else if (setdoc.appSettings.AutoMode == 1)
                {
                    timer2.Interval = 5000;
                    timer2.Enabled = true;
                    timer1.Enabled = false;
                }

                // From here the form is in automatic mode: dbAccess is marked as running
                // unattended, button12 replaces button2, and the date, range and list controls are
                // disabled.
                dbAccess.isAuto = true;
                toolStripStatusLabel1.Text = "出力待機中...";
                frmLog.SetInfo("自動出力待機中．．．");
                listView2.Enabled = false;
                button12.Visible = true;
                button2.Visible = false;
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
                label10.Enabled = false;
                panel3.Enabled = false;
                comboBox1.Enabled = false;
                button14.Enabled = false;
                // bNowAutoMode records that the automatic mode has started.
                bNowAutoMode = true;

            }
            catch (Exception ex)
            {
                // Logged at Error level; the controls stay as they were if the exception came
                // before the changes above.
                WriteLog(1, "button2_Click エラー", ex.Message);
                return;
            } 
        }
	}
	#endregion
}
