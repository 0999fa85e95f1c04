/*
 * Form1's constructor and setup code: it builds the nine-column patient table, binds it to the
 * grid, and applies saved window geometry, list layout and menu states. The table's column order
 * fixes the grid column indexes that SetListSetting and SetListVisible address by number, so
 * columns must be added and bound before those run. The four public entry points each pass a
 * document type to CallPatientAutoCoop. That method looks up the patient in
 * Program.sCoopPatientID, reads the first match from _AutoCoopitem, and opens Form14 modally with
 * that patient's fields and the login fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    public partial class Form1 : Form
    {
        //設定
        private SetDoc sd = new SetDoc();
        //ORCA問い合わせ
        private ORCAConnect.OrcaCon oc;
        //DB接続
        private FbConnection conn;
        private string _connectionString = "DataSource=localhost;Database=" + _db_path + ";User=SYSDBA;Password=masterkey;Dialect=3;Character Set=UTF8";

        //患者一覧（0:No 1:マーク 2:患者番号 3:氏名 4:カナ 5:生年月日 6:年齢 7:性別 8:最終来院日）
        private DataTable data_table = new DataTable();
        //再表示中に一時的に表示する空の一覧
        private DataTable redraw_table;

        //ログインユーザー
        private string pLoginUser = "";
        /// <summary>
        /// The login fields start empty or zero; CallPatientAutoCoop passes the ID, name and renkei
        /// values, plus pLoginUser, to Form14.
        /// </summary>
        private int pLoginUserID = 0;
        private string pLoginUserName = "";
        private string pLoginUserRenkei = "";
        private string pLoginUserRoll = "";
        private string pLoginUserBackup = "";

        //選択行の太字
        private Font BoldFont;
        private bool bBold = false;
        //生年月日の表示（1:和暦短縮）
        private int iBirthType = 0;

        //他のプログラムからの起動時の患者
        private List<ListViewItem> _AutoCoopitem = new List<ListViewItem>();

        public Form1()
        {
            InitializeComponent();

            //患者一覧
            data_table.Columns.Add("NO", typeof(string));
            data_table.Columns.Add("MARK", typeof(string));
            data_table.Columns.Add("PTID", typeof(string));
            data_table.Columns.Add("NAME", typeof(string));
            data_table.Columns.Add("NAME_KANA", typeof(string));
            data_table.Columns.Add("BIRTH", typeof(DateTime));
            data_table.Columns.Add("AGE", typeof(int));
            data_table.Columns.Add("SEX", typeof(string));
            data_table.Columns.Add("LAST_SRYYMD", typeof(DateTime));
            // Clone copies only the schema, so it must run after the nine columns are added;
            // otherwise redraw_table would have no columns.
            redraw_table = data_table.Clone();
            // SetListSetting later indexes grid columns 0 to 8, so it depends on the grid having
            // these nine columns once the table is bound.
            dataGridView1.DataSource = data_table;

            BoldFont = new Font(dataGridView1.Font, FontStyle.Bold);
            //選択行の太字：Mono では行の書式を変えても描き直さないので、選択が変わったら描く前に Paint と同じ処理をする
            dataGridView1.SelectionChanged += delegate { dataGridView1_Paint(dataGridView1, null); };

            //画面の位置と大きさ
            if (sd.appSettings.w > 0 && sd.appSettings.h > 0)
            {
                // Manual start position is needed for the Left and Top values to take effect. The
                // block runs only when both saved sizes are positive, so a zero width or height
                // keeps the designer defaults.
                this.StartPosition = FormStartPosition.Manual;
                this.Width = sd.appSettings.w;
                this.Height = sd.appSettings.h;
                this.Left = sd.appSettings.x;
                this.Top = sd.appSettings.y;
            }

            //患者一覧の設定
            SetListSetting();

            //HL7出力
            if (sd.appSettings.DataOutHL7 == 1)
            {
                // Only a setting value of exactly 1 checks the HL7 menu item and shows button10;
                // any other value unchecks and hides them.
                hL7準拠出力ToolStripMenuItem.CheckState = CheckState.Checked;
                button10.Visible = true;
            }
            else
            {
                hL7準拠出力ToolStripMenuItem.CheckState = CheckState.Unchecked;
                button10.Visible = false;
            }

            //ラベル発行
            button21.Visible = sd.appSettings.IsLabelPrint;

            //起動時の更新チェック
            起動時に更新チェックをおこなうToolStripMenuItem.Checked = sd.appSettings.AutoCheck;

            InitButton(false);
        }

        /// <summary>
        /// 患者一覧の列幅・並び・表示、色、太字、生年月日の表示を設定ファイルから適用する
        /// </summary>
        private void SetListSetting()
        {
            //列幅
            int[] iWidth = { sd.appSettings.PatientListCol0w, sd.appSettings.PatientListCol1w, sd.appSettings.PatientListCol2w,
                             sd.appSettings.PatientListCol3w, sd.appSettings.PatientListCol4w, sd.appSettings.PatientListCol5w,
                             sd.appSettings.PatientListCol6w, sd.appSettings.PatientListCol7w, sd.appSettings.PatientListCol8w };
            // A saved width of 0 or less leaves that column at its current width, so only columns
            // with a stored width are resized.
            for (int i = 0; i < iWidth.Length; i++)
            {
                if (iWidth[i] > 0)
                {
                    dataGridView1.Columns[i].Width = iWidth[i];
                }
            }

            //並び・表示・色・太字・生年月日（患者一覧編集の後と同じ）
            ApplyListSetting();
        }

        /// <summary>
        /// 患者一覧の列の表示・非表示を設定ファイルから適用する（起動時と患者一覧編集の後）
        /// </summary>
        private void SetListVisible()
        {
            // The array has eight entries for grid columns 1 to 8, and column 0 (NO) is never
            // hidden. For example, i = 0 sets column 1 (MARK) from PatientListCol1v.
            bool[] bVisible = { sd.appSettings.PatientListCol1v, sd.appSettings.PatientListCol2v, sd.appSettings.PatientListCol3v, sd.appSettings.PatientListCol4v,
                                sd.appSettings.PatientListCol5v, sd.appSettings.PatientListCol6v, sd.appSettings.PatientListCol7v, sd.appSettings.PatientListCol8v };
            for (int i = 0; i < bVisible.Length; i++)
            {
                dataGridView1.Columns[i + 1].Visible = bVisible[i];
            }
        }

        /// <summary>
        /// 他のプログラムからの起動：紹介状
        /// </summary>
        public void CallPatientAutoCoopSyokai()
        {
            CallPatientAutoCoop(0);
        }

        /// <summary>
        /// 他のプログラムからの起動：診断書
        /// </summary>
        public void CallPatientAutoCoopSindan()
        {
            CallPatientAutoCoop(1);
        }

        /// <summary>
        /// 他のプログラムからの起動：単回
        /// </summary>
        public void CallPatientAutoCoopTankai()
        {
            CallPatientAutoCoop(2);
        }

        /// <summary>
        /// 他のプログラムからの起動：時系列
        /// </summary>
        public void CallPatientAutoCoopJikeiretsu()
        {
            // Type 3 is skipped here because the doc comment reserves it for labels.
            CallPatientAutoCoop(4);
        }

        /// <summary>
        /// 起動時に渡された患者番号の患者で文書作成画面（Form14）を開く
        /// </summary>
        /// <param name="iDocType">文書種別（0:紹介状 1:診断書 2:単回 4:時系列 ※3はラベル）</param>
        private void CallPatientAutoCoop(int iDocType)
        {
            //患者の検索（見つからなければORCAから取得）
            GetPatientAutoCoop(Program.sCoopPatientID);
            // When the lookup finds nothing, the method returns quietly and no dialog opens.
            if (_AutoCoopitem.Count <= 0)
            {
                return;
            }

            // Only the first match is used, even if the lookup added several items.
            ListViewItem item = _AutoCoopitem[0];

            // The shared hospital and department selections on Program are reset to empty before
            // each dialog opens.
            Program.sSendSelHosp = "";
            Program.sSendSelKa = "";

            Form14 f = new Form14();
            // Sub-items 1 to 7 hold ID, name, kana, birth date, age, sex and consent mark;
            // sub-item 0 is not read.
            f.pPatientID = item.SubItems[1].Text;
            f.pPatientName = item.SubItems[2].Text;
            f.pPatientKana = item.SubItems[3].Text;
            f.pPatientBirth = item.SubItems[4].Text;
            f.pPatientAge = item.SubItems[5].Text;
            f.pPatientSex = item.SubItems[6].Text;
            // Any non-empty text in sub-item 7 sets bDouiFlg. Empty text leaves the flag at its
            // default.
            if (item.SubItems[7].Text != "")
            {
                f.bDouiFlg = true;
            }
            f.pDocType = iDocType;
            f.pLoginUser = pLoginUser;
            f.pLoginUserID = pLoginUserID;
            f.pLoginUserName = pLoginUserName;
            f.pLoginUserRenkei = pLoginUserRenkei;
            // ShowDialog blocks until Form14 closes, so the call returns only after the document
            // screen is dismissed.
            f.ShowDialog();
        }
    }
}
