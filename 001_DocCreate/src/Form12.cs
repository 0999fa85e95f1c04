using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 患者の作成済み文書一覧（DOCUMENT）から開く文書を選ぶ
    /// </summary>
    public partial class Form12 : Form
    {
        public string pPatientID = "";
        public string pPatientName = "";
        public string pPatientKana = "";
        public string pPatientBirth = "";
        public string pPatientAge = "";
        public string pPatientSex = "";

        //選択された文書（0は未選択）
        public int iSelID = 0;
        public string sSelPTID = "";
        public int iDocType = 0;

        private string _connectionString = Program.sConnectionString;

        public Form12()
        {
            InitializeComponent();
        }

        private void Form12_Load(object sender, EventArgs e)
        {
            label1.Text = pPatientID + "　" + pPatientName + "（" + pPatientKana + "）";
            label2.Text = pPatientBirth + "　" + pPatientAge + "　" + pPatientSex;

            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbDataAdapter da = new FbDataAdapter("SELECT ID, PTID, DOCYMD, DOCTYPE, TITLE, SUB_TITLE, CREATERID, UPDATE_YMD FROM DOCUMENT WHERE PTID = @PTID ORDER BY DOCYMD DESC, ID DESC", conn);
                    da.SelectCommand.Parameters.AddWithValue("@PTID", pPatientID);
                    DataTable dt = new DataTable();
                    da.Fill(dt);

                    dataGridView1.Rows.Clear();
                    foreach (DataRow row in dt.Rows)
                    {
                        string sType = row["DOCTYPE"].ToString();
                        if (sType == "0") sType = "紹介状";
                        else if (sType == "1") sType = "診断書";

                        string sYmd = row["DOCYMD"] == DBNull.Value ? "" : Convert.ToDateTime(row["DOCYMD"]).ToString("yyyy/MM/dd");
                        string sUpd = row["UPDATE_YMD"] == DBNull.Value ? "" : Convert.ToDateTime(row["UPDATE_YMD"]).ToString("yyyy/MM/dd");
                        int i = dataGridView1.Rows.Add(row["ID"].ToString(), sYmd, sType, row["TITLE"].ToString(), row["SUB_TITLE"].ToString(), sUpd);
                        dataGridView1.Rows[i].Tag = row;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("文書一覧取得エラー", ex);
                MessageBox.Show("文書一覧の取得に失敗しました\r\n" + ex.Message);
            }
        }

        private void button1_Click(object sender, EventArgs e)    // 開く
        {
            if (dataGridView1.SelectedRows.Count <= 0)
            {
                return;
            }

            DataRow row = (DataRow)dataGridView1.SelectedRows[0].Tag;
            iSelID = Convert.ToInt32(row["ID"]);
            sSelPTID = row["PTID"].ToString();
            iDocType = row["DOCTYPE"] == DBNull.Value ? 0 : Convert.ToInt32(row["DOCTYPE"]);
            Close();
        }

        private void button2_Click(object sender, EventArgs e)    // 閉じる
        {
            iSelID = 0;
            Close();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            button1_Click(sender, e);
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

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.button1 = new Button();
            this.button2 = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 38);
            this.label2.Name = "label2";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.Column1,
                this.Column2,
                this.Column3,
                this.Column4,
                this.Column5,
                this.Column6});
            this.dataGridView1.Location = new Point(12, 64);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(660, 330);
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "ID";
            this.Column1.Name = "Column1";
            this.Column1.Visible = false;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "文書日付";
            this.Column2.Name = "Column2";
            this.Column2.Width = 100;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "種別";
            this.Column3.Name = "Column3";
            this.Column3.Width = 70;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "タイトル";
            this.Column4.Name = "Column4";
            this.Column4.Width = 200;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "サブタイトル";
            this.Column5.Name = "Column5";
            this.Column5.Width = 170;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "更新日";
            this.Column6.Name = "Column6";
            this.Column6.Width = 100;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(456, 404);
            this.button1.Name = "button1";
            this.button1.Size = new Size(104, 36);
            this.button1.Text = "開く";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(568, 404);
            this.button2.Name = "button2";
            this.button2.Size = new Size(104, 36);
            this.button2.Text = "閉じる";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // Form12
            // 
            this.CancelButton = this.button2;
            this.ClientSize = new Size(684, 452);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.MinimizeBox = false;
            this.Name = "Form12";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "作成済み文書";
            this.Load += new EventHandler(this.Form12_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label1;
        private Label label2;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private Button button1;
        private Button button2;
    }
}
