/*
 * Loads the master tables at startup, fills the period combo box and date pickers, and lists
 * patients from the database in listView2. Selecting a patient makes it the current one and raises
 * four reload flags. CreateByomeiList reads its flag, queries once and clears the flag only after
 * a full load. CreateSinryoList turns the combo index and date pickers into a date range, fetches
 * treatment rows and merges consecutive rows with the same slip number into one grid row. Failures
 * are logged through WriteLog or shown in frmLog and are not rethrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace DORLENIA
{
    /// <summary>
    /// ログ出力の分類（WriteLog のレベル 1:Error 4:Debug）
    /// </summary>
    public enum Category
    {
        ErrorInfo = 1,
        MessageCreate = 4
    }

    /// <summary>
    /// エラーコード（WriteLog のレベル 1:Error）
    /// </summary>
    public enum EM_ERROR_CODE
    {
        EC_COMMONERROR = 1
    }

    public partial class FormMain : System.Windows.Forms.Form
    {
        #region メンバ
        /// <summary>
        /// Static, so every FormMain instance shares one logger named after this type.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(FormMain));

        private DbAccess dbAccess;
        private SetDoc setdoc;
        private FormLog frmLog;
        private YakuzaiMaster ym;

        //現在の患者
        private string CurrentPatientID = "";
        /// <summary>
        /// Snapshot of the selected patient, replaced only when the selection handler gets a
        /// non-null record.
        /// </summary>
        private PatientData CurPatientData;
        private ByomeiData[] CurByomeiData;
        private KensaHeadData[] CurKensaHeadData;
        private SinryoData[] CurYakurekiData;
        private SinryoData[] CurChusyaData;

        //薬歴・注射歴
        private ArrayList ArrYakureki = new ArrayList();
        private ArrayList ArrYouhou = new ArrayList();
        private ArrayList ArrYakuCheck = new ArrayList();
        private ArrayList ArrChusyareki = new ArrayList();
        private ArrayList ArrChusyaCheck = new ArrayList();
        private ArrayList ArrYouhouComment = new ArrayList();
        private Hashtable aTouyakuKaisu = new Hashtable();

        //マスタ（byomei.dat, kensa.dat, mr9p.dat, kentai.dat）
        private Hashtable ByomeiList = new Hashtable();
        private Hashtable ByomeiICD10List = new Hashtable();
        private Hashtable KensaList = new Hashtable();
        private Hashtable mr9pList = new Hashtable();
        private Hashtable KentaiList = new Hashtable();

        //前回出力分（自動出力時の差異チェック）
        private Hashtable htCSVAlrgyList = new Hashtable();
        private Hashtable htCSVByomeiList = new Hashtable();
        private Hashtable htCSVKinkiYakuzaiList = new Hashtable();

        /// <summary>
        /// The bGet flags are raised on each patient selection; a loader that reads its flag clears
        /// it after a successful query, so switching tabs does not re-query the same patient.
        /// </summary>
        private bool bNowAutoMode = false;
        private bool bRenameFlg = false;
        private bool bGetYakurekiFlg = false;
        private bool bGetKensaFlg = false;
        private bool bGetChusyaFlg = false;
        private bool bGetByomeiFlg = false;
        private bool bAlreadyOut = false;

        //トランザクションファイル
        private string sTRFileName = "";
        private long lOrderNO = 0;
        #endregion

        public FormMain()
        {
            InitializeComponent();

            //ログ設定（実行ファイルと同じフォルダの log4net.config）
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Application.StartupPath, "log4net.config")));

            // These helpers are created once and shared by all handlers on this form, so state
            // such as dbAccess.PatientDataList persists between calls.
            dbAccess = new DbAccess();
            setdoc = new SetDoc();
            frmLog = new FormLog();
            ym = new YakuzaiMaster();
        }

        private void FormMain_Load(object sender, System.EventArgs e)
        {
            try
            {
                // All startup steps share one try block, so an exception in any master load skips
                // the remaining loads, the period setup and the patient list.
                WriteLog(3, "DORLENIA 起動", "");

                //マスタ読込
                CreateByomeiHash();
                CreateKensaHash();
                Createmr9pHash();
                CreateKentaiHash();
                CreateShohouList();
                ym.CreateYakuzaiList();

                //出力対象期間
                comboBox1.Items.Clear();
                comboBox1.Items.Add("本日");
                comboBox1.Items.Add("今回（日付指定）");
                comboBox1.Items.Add("以前");
                comboBox1.Items.Add("すべて");
                // The order of these four items matters, because CreateSinryoList switches on
                // SelectedIndex 0 to 3.
                comboBox1.SelectedIndex = 0;

                //前回自動出力日があればその日から
                DateTime dtLast;
                // If LastGetDate is empty or cannot be parsed, TryParse fails and the start picker
                // falls back to now.
                if (DateTime.TryParse(setdoc.appSettings.LastGetDate, out dtLast))
                    dateTimePicker1.Value = dtLast;
                else
                    dateTimePicker1.Value = System.DateTime.Now;
                dateTimePicker2.Value = System.DateTime.Now;

                toolStripStatusLabel1.Text = "出力対象条件を選択して下さい";

                //対象患者一覧
                CreateKanjaList();
            }
            catch (Exception ex)
            {
                WriteLog(1, "FormMain_Load エラー", ex.Message);
            }
        }

        #region 対象患者リスト
        /// <summary>
        /// 出力対象（同意取得済み）の患者を listView2 に表示する（SubItems[1] = 患者番号）
        /// </summary>
        private void CreateKanjaList()
        {
            try
            {
                listView2.Items.Clear();
                // GetPatient(true) fills dbAccess.PatientDataList, which the loop below reads, so
                // the call must come first.
                dbAccess.GetPatient(true);
                for (int i = 0; i < dbAccess.PatientDataList.Count; i++)
                {
                    PatientData pData = (PatientData)dbAccess.PatientDataList[i];
                    // Column 0 is a 1-based row number, and SubItems[1] holds the patient ID read
                    // back by listView2_SelectedIndexChanged.
                    ListViewItem item = new ListViewItem((i + 1).ToString());
                    item.SubItems.Add(pData.PatientID);
                    item.SubItems.Add(pData.Name);
                    item.SubItems.Add(pData.KanaName);
                    item.SubItems.Add(pData.SexWamei);
                    item.SubItems.Add(pData.Birthday);
                    listView2.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateKanjaList エラー", ex.Message);
                return;
            }
        }

        /// <summary>
        /// 患者選択時：現在の患者を切り替え、各タブを読み直す
        /// </summary>
        private void listView2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The event also fires when the selection is cleared, and the count check skips
                // that case; with several items selected, only the first is used.
                if (listView2.SelectedIndices.Count > 0)
                {
                    int idx = listView2.SelectedIndices[0];
                    // The patient is fetched again by ID rather than by list index, so the record
                    // reflects the database at selection time.
                    PatientData CurPatient = dbAccess.GetPatient(listView2.Items[idx].SubItems[1].Text);
                    // When no record is found, the previous current patient and its flags are left
                    // unchanged.
                    if (CurPatient != null)
                    {
                        CurrentPatientID = CurPatient.PatientID;
                        CurPatientData = CurPatient;
                        bGetByomeiFlg = true;
                        bGetYakurekiFlg = true;
                        bGetKensaFlg = true;
                        bGetChusyaFlg = true;
                        toolStripStatusLabel1.Text = "患者番号:" + CurPatient.PatientID + " " + CurPatient.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "listView2_SelectedIndexChanged エラー", ex.Message);
                return;
            }
        }
        #endregion

        #region 病名リスト
        /// <summary>
        /// 現在の患者の病名を listView1 に表示する
        /// </summary>
        private void CreateByomeiList()
        {
            try
            {
                // With the flag false, listView1 keeps the previous contents and no database call
                // is made.
                if (bGetByomeiFlg == true)
                {
                    listView1.Items.Clear();
                    ByomeiData[] data = dbAccess.GetByomei(CurrentPatientID);
                    // A null result means the query failed; the list is already cleared, but the
                    // flag stays true, so the next call retries.
                    if (data == null)
                    {
                        frmLog.SetInfo("病名の取得に失敗しました。この患者の病名出力を中断します。");
                        frmLog.SetInfo("詳細はログをご確認ください。");
                        return;
                    }
                    for (int i = 0; i < data.Length; i++)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = data[i].Byomei;
                        item.SubItems.Add(data[i].Sryymd);
                        item.SubItems.Add(data[i].Utagai);
                        item.SubItems.Add(data[i].Syubyo);
                        item.SubItems.Add(data[i].Tenki);
                        item.SubItems.Add(data[i].Tenkiymd);
                        // Every disease name starts checked.
                        item.Checked = true;
                        listView1.Items.Add(item);
                    }

                    // The flag is cleared and the data cached only after every row has been added.
                    bGetByomeiFlg = false;
                    CurByomeiData = data;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateByomeiList エラー", ex.Message);
                return;
            }
        }
        #endregion

        #region 薬歴リスト
        /// <summary>
        /// 薬歴（GetYakureki の isChozai = false）を CreateChozaiYakurekiList と同じ作りで表示する
        /// </summary>
        private void CreateYakurekiList()
        {
            CreateChozaiYakurekiList(false);
        }
        #endregion

        #region 診療行為リスト
        /// <summary>
        /// 現在の患者の診療行為を伝票ごとに dataGridView1 に表示する
        /// </summary>
        private void CreateSinryoList()
        {
            try
            {
                dataGridView1.Rows.Clear();
                // Without a matching case (for example SelectedIndex -1), the range runs from the
                // start picker to the end picker.
                string dtype1 = dateTimePicker1.Value.ToString("yyyy-MM-dd");
                string dtype2 = dateTimePicker2.Value.ToString("yyyy-MM-dd");
                // Case 1 uses the single day of the start picker. Case 2 runs from a fixed
                // earliest date up to that picker. Case 3 spans fixed earliest and latest dates.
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
                // Both bounds are passed as yyyy-MM-dd strings.
                SinryoData[] data = dbAccess.GetSinryo(CurrentPatientID, dtype1, dtype2);
                if (data == null)
                {
                    frmLog.SetInfo("診療行為の取得に失敗しました。");
                    frmLog.SetInfo("詳細はログをご確認ください。");
                    return;
                }
                // Accumulators for the slip being built: its number, joined item text and first
                // treatment date.
                string DenNo = "";
                string Srlmei = "";
                string Srymd = "";
                for (int i = 0; i < data.Length; i++)
                {
                    // Rows must arrive grouped by slip number. When the number changes, the
                    // finished slip is written out. The i != 0 check stops an empty row being
                    // emitted before the first slip, since DenNo starts as an empty string.
                    if (DenNo != data[i].DenpyoNo && i != 0)
                    {//行追加
                        dataGridView1.Rows.Add();
                        int idx = dataGridView1.Rows.Count - 1;
                        dataGridView1.Rows[idx].Cells[0].Value = true;
                        dataGridView1.Rows[idx].Cells[1].Value = Srymd;
                        dataGridView1.Rows[idx].Cells[2].Value = Srlmei;
                        dataGridView1.Rows[idx].Cells[3].Value = DenNo;
                        Srymd = "";
                        Srlmei = "";
                    }
                    DenNo = data[i].DenpyoNo;
                    // Each slip takes the treatment date of its first row.
                    if (Srymd == "") Srymd = data[i].Sryymd;

                    // From the second item of a slip onward, the text so far is passed through
                    // AddKaigyo before the next item is appended.
                    if (Srlmei != "")
                        Srlmei = AddKaigyo(Srlmei);

                    // A quantity of "1" with no unit is left out. For example, Kaisu "3" gives
                    // "name × 3", while Suryo "2", Tanni "T", Kaisu "1" gives "name 2T". A count
                    // of "1" is never shown.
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
                }
                // Writes out the last slip, which the loop never emits. When there are no rows,
                // Srlmei stays empty and no row is added.
                if (Srlmei != "")
                {
                    dataGridView1.Rows.Add();
                    int idx = dataGridView1.Rows.Count - 1;
                    // Like disease names, each slip row starts checked in column 0.
                    dataGridView1.Rows[idx].Cells[0].Value = true;
                    dataGridView1.Rows[idx].Cells[1].Value = Srymd;
                    dataGridView1.Rows[idx].Cells[2].Value = Srlmei;
                    dataGridView1.Rows[idx].Cells[3].Value = DenNo;
                }
            }
            catch (Exception ex)
            {
                WriteLog(1, "CreateSinryoList エラー", ex.Message);
                return;
            }
        }
        #endregion
    }
}
