/*
 * Dialog in which the caller picks between creating a new document and opening an existing one for
 * a patient, together with the type (0 紹介状, 1 診断書), title, subtitle, issue date and XML flag. The
 * caller sets pPatientID before showing the form and reads the public fields after it closes.
 * Loading enables the open button only when the patient has DOCUMENT rows. Checking a type radio
 * button reloads the title list from DOCUMENT_TITLE. Creating a document adds a title that is not
 * yet in the list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 文書作成選択（新規作成か既存文書を開くか、文書種別・タイトル・発行日）
    /// </summary>
    public partial class Form49 : Form
    {
        /// <summary>
        /// Must be set before the form loads, because the load handler counts this patient's
        /// documents with it.
        /// </summary>
        public string pPatientID = "";
        //0:新規作成 1:既存文書を開く -1:何もしない（×で閉じた場合も）
        public int iMode = -1;
        /// <summary>
        /// Only the new-document button sets these result fields; opening an existing document sets
        /// just bCreateXml, so the others keep their defaults.
        /// </summary>
        public DateTime PrintingDate = DateTime.Today;
        public string DocTitle = "";
        public string DocSubTitle = "";
        //0:紹介状 1:診断書
        public int iDocType = 0;
        public bool bCreateXml = false;

        private SetDoc sd = new SetDoc();

        private string _connectionString = Program.sConnectionString;

        public Form49()
        {
            InitializeComponent();
        }

        private void Form49_Load(object sender, EventArgs e)
        {
            sd.ReLoad();
            dateTimePicker1.Value = DateTime.Today;
            // The XML option can only be ticked when the XMLFlg setting is on.
            checkBox1.Enabled = sd.appSettings.XMLFlg;

            //既存文書がなければ「既存文書を開く」は押せない
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM DOCUMENT WHERE PTID = @PTID", conn);
                    cmd.Parameters.AddWithValue("@PTID", pPatientID);
                    // Any count above zero enables opening; a query error disables it instead.
                    button2.Enabled = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("文書件数取得エラー", ex);
                button2.Enabled = false;
            }

            //種別の選択でタイトル一覧を読み込む
            radioButton1.Checked = true;
        }

        /// <summary>
        /// 文書種別のタイトル一覧（DOCUMENT_TITLE）をコンボに読み込む
        /// </summary>
        private void SetTitleList()
        {
            // Type 1 when 診断書 is chosen, otherwise 0; the same value filters DOCUMENT_TITLE and
            // picks the default title.
            int iType = radioButton2.Checked ? 1 : 0;

            comboBox1.Items.Clear();
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbDataAdapter da = new FbDataAdapter("SELECT TITLE FROM DOCUMENT_TITLE WHERE \"TYPE\" = @TYPE ORDER BY ID", conn);
                    da.SelectCommand.Parameters.AddWithValue("@TYPE", iType);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    foreach (DataRow row in dt.Rows)
                    {
                        comboBox1.Items.Add(row["TITLE"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("文書タイトル取得エラー", ex);
            }

            //既定のタイトルは設定の紹介状・診断書タイトル
            comboBox1.Text = (iType == 1) ? sd.appSettings.SindansyoTitle : sd.appSettings.SyokaijoTitle;
        }

        /// <summary>
        /// Only radioButton1 is wired, but checking either radio button changes radioButton1's
        /// state, so every switch reloads the list; setting it checked in Load triggers the first
        /// load.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            SetTitleList();
        }

        private void button1_Click(object sender, EventArgs e)    // 新規作成
        {
            iDocType = radioButton2.Checked ? 1 : 0;
            DocTitle = comboBox1.Text.Trim();
            DocSubTitle = textBox1.Text;
            PrintingDate = dateTimePicker1.Value.Date;
            bCreateXml = checkBox1.Checked;

            //新しいタイトルは一覧に登録する
            if (DocTitle != "" && !comboBox1.Items.Contains(DocTitle))
            {
                try
                {
                    using (FbConnection conn = new FbConnection(_connectionString))
                    {
                        conn.Open();
                        FbCommand cmd = new FbCommand("INSERT INTO DOCUMENT_TITLE (ID, \"TYPE\", TITLE, UPDATETIME) VALUES (GEN_ID(DOCUMENT_TITLE_SEQ, 1), @TYPE, @TITLE, CURRENT_TIMESTAMP)", conn);
                        cmd.Parameters.AddWithValue("@TYPE", iDocType);
                        cmd.Parameters.AddWithValue("@TITLE", DocTitle);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.Write("文書タイトル登録エラー", ex);
                }
            }

            // Mode 0 tells the caller to create a new document with the fields set above.
            iMode = 0;
            Close();
        }

        private void button2_Click(object sender, EventArgs e)    // 既存文書を開く
        {
            bCreateXml = checkBox1.Checked;
            iMode = 1;
            Close();
        }

        private void button3_Click(object sender, EventArgs e)    // キャンセル
        {
            // Also reached with Esc, because this button is the CancelButton; closing with ×
            // leaves iMode at its initial -1.
            iMode = -1;
            Close();
        }

        #region Windows フォーム デザイナーで生成されたコード

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter act as 新規作成.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.label4 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.checkBox1 = new CheckBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Text = "文書種別";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new Point(110, 18);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "紹介状";
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new Point(230, 18);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "診断書";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Text = "タイトル";
            // 
            // comboBox1
            // 
            this.comboBox1.Location = new Point(110, 52);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(300, 23);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(16, 92);
            this.label3.Name = "label3";
            this.label3.Text = "サブタイトル";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(110, 88);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(300, 23);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(16, 128);
            this.label4.Name = "label4";
            this.label4.Text = "文書発行日";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new Point(110, 124);
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(160, 23);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(110, 160);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "XMLを作成する";
            // 
            // button1
            // 
            this.button1.Location = new Point(16, 200);
            this.button1.Name = "button1";
            this.button1.Size = new Size(120, 36);
            this.button1.Text = "新規作成";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(150, 200);
            this.button2.Name = "button2";
            this.button2.Size = new Size(130, 36);
            this.button2.Text = "既存文書を開く";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new Point(294, 200);
            this.button3.Name = "button3";
            this.button3.Size = new Size(116, 36);
            this.button3.Text = "キャンセル";
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // Form49
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button3;
            this.ClientSize = new Size(430, 252);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form49";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "文書作成選択";
            this.Load += new EventHandler(this.Form49_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private Label label2;
        private ComboBox comboBox1;
        private Label label3;
        private TextBox textBox1;
        private Label label4;
        private DateTimePicker dateTimePicker1;
        private CheckBox checkBox1;
        private Button button1;
        private Button button2;
        private Button button3;
    }
}
