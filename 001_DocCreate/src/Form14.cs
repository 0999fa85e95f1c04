/*
 * Edits, saves and prints one referral letter or medical certificate, and also serves as the entry
 * point for patient label printing and for the Form3 record views. The caller fills the public p
 * fields and then shows the form. Load then branches on pDocType: 3 prints one label and closes, 2
 * and 4 open Form3 and close, and any other value fills the header, reads the stored document when
 * iSelID > 0 and sets the section headings. Saving inserts or updates the DOCUMENT row and then
 * writes the output files. Printing builds printLines lazily inside the PrintPage handler;
 * SetPrintLines and AddPrintLine wrap the text to the page width, and the PDF writer reuses the
 * same lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace DocCreate
{
    /// <summary>
    /// 文書作成（紹介状・診断書の編集、保存、印刷）
    /// pDocType 3 は患者ラベルの発行（文書は作らない）、
    /// 2（単回）と 4（時系列）は文書ではないので診療情報（Form3）を開く
    /// </summary>
    public partial class Form14 : Form
    {
        /// <summary>
        /// The caller sets these public fields before the form is shown. They feed the header
        /// labels, the print lines, the XML output and the label text.
        /// </summary>
        public string pPatientID = "";
        public string pPatientName = "";
        public string pPatientKana = "";
        public string pPatientBirth = "";
        public string pPatientAge = "";
        public string pPatientSex = "";
        public string pLoginUser = "";
        public int pLoginUserID = 0;
        public string pLoginUserName = "";
        public string pLoginUserRenkei = "";
        public bool bDouiFlg = false;
        public DateTime PrintingDate = DateTime.Today;
        public string pDocTitle = "";
        public string pDocSubTitle = "";
        //0:紹介状 1:診断書 2:単回 3:患者ラベル 4:時系列
        public int pDocType = 0;
        //開いた文書のID（0は新規）
        public int iSelID = 0;
        public string sDocPtID = "";
        /// <summary>
        /// Gates XML output in WriteDocumentFiles.
        /// </summary>
        public bool bAddXML = false;

        /// <summary>
        /// Reloaded on Load. Supplies the folders, default titles, fonts and the label for the
        /// destination.
        /// </summary>
        private SetDoc sd = new SetDoc();

        /// <summary>
        /// The connection string is copied once, when the form is constructed.
        /// </summary>
        private string _connectionString = Program.sConnectionString;

        //本文（COMMENT1～7）の入力欄と見出し
        private TextBox[] txtComment;
        private Label[] lblComment;
        /// <summary>
        /// Seven referral headings. The index matches txtComment and the COMMENT1..7 columns.
        /// </summary>
        private static readonly string[] SyokaijoMidashi = { "傷病名", "紹介目的", "既往歴及び家族歴", "症状経過及び検査結果", "治療経過", "現在の処方", "備考" };

        //診療情報の取り込み先（最後に入力していた本文）
        private TextBox txtActive;

        //印刷する行（文字列、フォント、配置）と次に印刷する行
        private List<object[]> printLines;
        /// <summary>
        /// Kept across PrintPage calls so that each new page resumes where the previous page
        /// stopped.
        /// </summary>
        private int printLine;

        /// <summary>
        /// The array order fixes the mapping to COMMENT1..7. Enter records the last body field the
        /// user focused, and it defaults to the first field.
        /// </summary>
        public Form14()
        {
            InitializeComponent();

            txtComment = new TextBox[] { textBox3, textBox4, textBox5, textBox6, textBox7, textBox8, textBox9 };
            lblComment = new Label[] { label5, label6, label7, label8, label9, label10, label11 };
            foreach (TextBox t in txtComment)
            {
                t.Enter += new EventHandler(txtComment_Enter);
            }
            txtActive = textBox3;
        }

        private void Form14_Load(object sender, EventArgs e)
        {
            // Refreshes the settings so that each opening of the form sees the current
            // configuration.
            sd.ReLoad();

            //患者ラベルの発行
            if (pDocType == 3)
            {
                // Close is posted with BeginInvoke, so it runs after Load returns rather than
                // inside Load.
                PrintLabel();
                BeginInvoke(new MethodInvoker(Close));
                return;
            }

            //詳細データの読込（診療情報で使う）
            Program.dr.GetData(pPatientID);

            //単回・時系列は診療情報を開く
            if (pDocType == 2 || pDocType == 4)
            {
                // Form3 is modal, and iMode receives the type (2 or 4).
                Form3 f = new Form3();
                f.pPatientID = pPatientID;
                f.iMode = pDocType;
                f.ShowDialog();
                f.Dispose();
                BeginInvoke(new MethodInvoker(Close));
                return;
            }

            label1.Text = pPatientID + "　" + pPatientName + "（" + pPatientKana + "）";
            label2.Text = pPatientBirth + "　" + pPatientAge + "　" + pPatientSex;

            textBox1.Text = pDocTitle;
            textBox2.Text = pDocSubTitle;
            dateTimePicker1.Value = PrintingDate;

            // ReadDocument may replace the title, the date and pDocType with the stored values, so
            // the headings below follow the stored type.
            if (iSelID > 0)
            {
                ReadDocument();
            }
            // The configured default title is used only when neither the caller nor the stored
            // document supplied one.
            if (textBox1.Text == "")
            {
                textBox1.Text = (pDocType == 1) ? sd.appSettings.SindansyoTitle : sd.appSettings.SyokaijoTitle;
            }
            this.Text = textBox1.Text;

            for (int i = 0; i < lblComment.Length; i++)
            {
                // Type 0 gets the fixed referral headings. Every other type gets numbered headings
                // from 1 to 7.
                lblComment[i].Text = (pDocType == 0) ? SyokaijoMidashi[i] : "コメント" + (i + 1).ToString();
            }

            SetDestination();
        }

        /// <summary>
        /// 文書（DOCUMENT）の読込
        /// </summary>
        private void ReadDocument()
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbDataAdapter da = new FbDataAdapter("SELECT * FROM DOCUMENT WHERE ID = @ID", conn);
                    da.SelectCommand.Parameters.AddWithValue("@ID", iSelID);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    // When no row matches, the fields keep whatever the caller supplied.
                    if (dt.Rows.Count == 0)
                    {
                        return;
                    }
                    DataRow row = dt.Rows[0];

                    textBox1.Text = row["TITLE"].ToString();
                    textBox2.Text = row["SUB_TITLE"].ToString();
                    if (row["DOCYMD"] != DBNull.Value)
                    {
                        dateTimePicker1.Value = Convert.ToDateTime(row["DOCYMD"]);
                    }
                    if (row["DOCTYPE"] != DBNull.Value)
                    {
                        // The stored type overrides the type passed in by the caller.
                        pDocType = Convert.ToInt32(row["DOCTYPE"]);
                    }
                    //本文は UTF-8 のバイト列（DORLENIA も同じく読む）
                    for (int i = 0; i < txtComment.Length; i++)
                    {
                        object o = row["COMMENT" + (i + 1).ToString()];
                        // Decodes the UTF-8 bytes written by SaveDocument. A NULL column gives an
                        // empty field.
                        txtComment[i].Text = (o == DBNull.Value) ? "" : Encoding.UTF8.GetString((byte[])o);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("文書読込エラー", ex);
                MessageBox.Show("文書の読込に失敗しました\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 紹介先（診療情報で選択）の表示
        /// </summary>
        private void SetDestination()
        {
            label4.Text = "";
            // An empty hospital name leaves label4 blank. SetPrintLines prints label4 only when it
            // is non-empty.
            if (Program.sSendSelHosp != "")
            {
                label4.Text = Program.sSendSelHosp + "　" + sd.appSettings.HospKeisyo + "\r\n" + Program.sSendSelKa + "　" + sd.appSettings.DoctorKeisyo;
            }
        }

        private void txtComment_Enter(object sender, EventArgs e)
        {
            // Remembers the target field, because clicking button1 moves focus away from the body
            // field.
            txtActive = (TextBox)sender;
        }

        private void button1_Click(object sender, EventArgs e)    // 診療情報
        {
            Form3 f = new Form3();
            f.pPatientID = pPatientID;
            f.PrintingDate = dateTimePicker1.Value;
            f.bDocument = true;
            // SelectedText replaces the current selection, or inserts at the caret, in the last
            // focused body field.
            if (f.ShowDialog() == DialogResult.OK)
            {
                //選択した項目を入力中の本文へ
                txtActive.SelectedText = f.pResult;
            }
            // The date is copied back whatever the dialog result, because Form3 receives the date
            // and may change it.
            dateTimePicker1.Value = f.PrintingDate;
            f.Dispose();

            // Rebuilt after the dialog so that any change to the shared destination values shows.
            SetDestination();
        }

        private void button2_Click(object sender, EventArgs e)    // 保存
        {
            if (SaveDocument())
            {
                lblMes.Text = "保存しました";
            }
        }

        /// <summary>
        /// 文書の保存（新規は DOCUMENT_SEQ から ID を取って追加、開いた文書は更新）
        /// </summary>
        private bool SaveDocument()
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    FbCommand cmd;
                    // An existing document is updated. A new one gets its ID from the generator
                    // first.
                    if (iSelID > 0)
                    {
                        cmd = new FbCommand("UPDATE DOCUMENT SET DOCYMD = @DOCYMD, DOCTYPE = @DOCTYPE, TITLE = @TITLE, CREATERID = @CREATERID, " +
                            "COMMENT1 = @COMMENT1, COMMENT2 = @COMMENT2, COMMENT3 = @COMMENT3, COMMENT4 = @COMMENT4, COMMENT5 = @COMMENT5, COMMENT6 = @COMMENT6, COMMENT7 = @COMMENT7, " +
                            "SUB_TITLE = @SUB_TITLE, UPDATE_YMD = @UPDATE_YMD WHERE ID = @ID", conn);
                    }
                    else
                    {
                        FbCommand gen = new FbCommand("SELECT GEN_ID(DOCUMENT_SEQ, 1) FROM RDB$DATABASE", conn);
                        // iSelID is set before the INSERT runs, so from here on the form treats
                        // the document as existing and later saves take the UPDATE branch.
                        iSelID = Convert.ToInt32(gen.ExecuteScalar());
                        cmd = new FbCommand("INSERT INTO DOCUMENT (ID, PTID, DOCYMD, DOCTYPE, TITLE, CREATERID, COMMENT1, COMMENT2, COMMENT3, COMMENT4, COMMENT5, COMMENT6, COMMENT7, SUB_TITLE, UPDATE_YMD) " +
                            "VALUES (@ID, @PTID, @DOCYMD, @DOCTYPE, @TITLE, @CREATERID, @COMMENT1, @COMMENT2, @COMMENT3, @COMMENT4, @COMMENT5, @COMMENT6, @COMMENT7, @SUB_TITLE, @UPDATE_YMD)", conn);
                        // PTID is only written on insert, so an update never moves a document to
                        // another patient.
                        cmd.Parameters.AddWithValue("@PTID", pPatientID);
                    }
                    cmd.Parameters.AddWithValue("@ID", iSelID);
                    cmd.Parameters.AddWithValue("@DOCYMD", dateTimePicker1.Value.Date);
                    cmd.Parameters.AddWithValue("@DOCTYPE", pDocType);
                    cmd.Parameters.AddWithValue("@TITLE", textBox1.Text);
                    cmd.Parameters.AddWithValue("@CREATERID", pLoginUserID);
                    for (int i = 0; i < txtComment.Length; i++)
                    {
                        // Stored as binary UTF-8, matching ReadDocument. An empty field becomes a
                        // zero-length array, not NULL.
                        cmd.Parameters.Add("@COMMENT" + (i + 1).ToString(), FbDbType.Binary).Value = Encoding.UTF8.GetBytes(txtComment[i].Text);
                    }
                    cmd.Parameters.AddWithValue("@SUB_TITLE", textBox2.Text);
                    cmd.Parameters.AddWithValue("@UPDATE_YMD", DateTime.Today);
                    cmd.ExecuteNonQuery();
                    // Runs on the same connection after the row is written. Exceptions from
                    // writing the files reach the catch below, which makes SaveDocument return
                    // false.
                    WriteDocumentFiles(conn);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Write("文書保存エラー", ex);
                MessageBox.Show("文書の保存に失敗しました\r\n" + ex.Message);
                return false;
            }
        }

        private void button3_Click(object sender, EventArgs e)    // 印刷
        {
            try
            {
                // Reset so that PrintPage rebuilds the lines from the current text using the
                // printer's Graphics.
                printLines = null;
                printDocument1.DocumentName = textBox1.Text;
                // Print raises PrintPage once per page until HasMorePages is false.
                printDocument1.Print();
                lblMes.Text = "印刷しました";
            }
            catch (Exception ex)
            {
                ErrorLog.Write("文書印刷エラー", ex);
                MessageBox.Show("印刷に失敗しました\r\n" + ex.Message);
            }
        }

        private void button4_Click(object sender, EventArgs e)    // 閉じる
        {
            Close();
        }

        #region 印刷

        /// <summary>
        /// 印刷する行を作る（長い行は用紙の幅で折り返す）
        /// </summary>
        private void SetPrintLines(Graphics g, float fWidth)
        {
            // Font family and size come from the certificate settings for type 1 and from the
            // referral settings for every other type.
            string sFont = (pDocType == 1) ? sd.appSettings.SindansyoFont : sd.appSettings.SyokiajoFont;
            int iSize = (pDocType == 1) ? sd.appSettings.SindansyoFontSize : sd.appSettings.SyokaijoFontSize;
            Font fBody = new Font(sFont, iSize);
            // The title is 1.6 times the body size and bold. For example, a 10pt body gives a 16pt
            // title.
            Font fTitle = new Font(sFont, iSize * 1.6f, FontStyle.Bold);
            Font fSub = new Font(sd.appSettings.SubTitleFont, sd.appSettings.SubTitleFontSize, FontStyle.Bold);

            printLines = new List<object[]>();
            AddPrintLine(g, fWidth, textBox1.Text, fTitle, StringAlignment.Center);
            if (textBox2.Text != "")
            {
                AddPrintLine(g, fWidth, textBox2.Text, fSub, StringAlignment.Center);
            }
            // The issue date is right aligned in the Japanese era format produced by DateConv.
            AddPrintLine(g, fWidth, DateConv.GetWarekiFormat(dateTimePicker1.Value, "ggy年M月d日"), fBody, StringAlignment.Far);

            //紹介先
            if (label4.Text != "")
            {
                AddPrintLine(g, fWidth, label4.Text, fBody, StringAlignment.Near);
            }

            //自院情報
            if (sd.appSettings.JiinJoho)
            {
                // A failure here is only logged, and the page is printed without the hospital
                // lines.
                try
                {
                    using (FbConnection conn = new FbConnection(_connectionString))
                    {
                        conn.Open();
                        FbDataAdapter da = new FbDataAdapter("SELECT * FROM HOSPITAL ORDER BY ID", conn);
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        // Only the row with the lowest ID is used.
                        if (dt.Rows.Count > 0)
                        {
                            DataRow row = dt.Rows[0];
                            AddPrintLine(g, fWidth, row["NAME"].ToString(), fBody, StringAlignment.Far);
                            AddPrintLine(g, fWidth, "〒" + row["POST"].ToString() + "　" + row["ADRS1"].ToString() + row["ADRS2"].ToString(), fBody, StringAlignment.Far);
                            AddPrintLine(g, fWidth, "TEL " + row["TEL"].ToString() + "　FAX " + row["FAX"].ToString(), fBody, StringAlignment.Far);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.Write("自院情報取得エラー", ex);
                }
            }
            if (pLoginUserName != "")
            {
                AddPrintLine(g, fWidth, "医師　" + pLoginUserName, fBody, StringAlignment.Far);
            }

            //患者
            AddPrintLine(g, fWidth, "", fBody, StringAlignment.Near);
            AddPrintLine(g, fWidth, "患者氏名　" + pPatientName + "（" + pPatientKana + "）　" + pPatientSex, fBody, StringAlignment.Near);
            AddPrintLine(g, fWidth, "生年月日　" + pPatientBirth + "　" + pPatientAge, fBody, StringAlignment.Near);
            AddPrintLine(g, fWidth, "患者ID　" + pPatientID, fBody, StringAlignment.Near);

            //本文
            for (int i = 0; i < txtComment.Length; i++)
            {
                // A referral prints a blank line and a bracketed heading for every section, even
                // an empty one. Other types skip empty fields and print no heading.
                if (pDocType == 0)
                {
                    AddPrintLine(g, fWidth, "", fBody, StringAlignment.Near);
                    AddPrintLine(g, fWidth, "【" + lblComment[i].Text + "】", fSub, StringAlignment.Near);
                }
                else if (txtComment[i].Text == "")
                {
                    continue;
                }
                AddPrintLine(g, fWidth, txtComment[i].Text, fBody, StringAlignment.Near);
            }
        }

        /// <summary>
        /// Each paragraph, split at line breaks, is wrapped by shrinking the character count until
        /// the prefix fits fWidth. At least one character is taken each round, so the loop always
        /// ends even when a single character is wider than fWidth. An empty paragraph still adds
        /// one empty line, because do-while runs once.
        /// </summary>
        private void AddPrintLine(Graphics g, float fWidth, string sText, Font f, StringAlignment align)
        {
            foreach (string sLine in sText.Replace("\r\n", "\n").Split('\n'))
            {
                string s = sLine;
                do
                {
                    //用紙の幅に入る文字数
                    int n = s.Length;
                    // Trims one character at a time and re-measures. For a string that measures
                    // 150 against a width of 100, n drops until the prefix fits, and the rest goes
                    // to the next round.
                    while (n > 1 && g.MeasureString(s.Substring(0, n), f).Width > fWidth)
                    {
                        n--;
                    }
                    printLines.Add(new object[] { s.Substring(0, n), f, align });
                    s = s.Substring(n);
                } while (s.Length > 0);
            }
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Label printing reuses printDocument1, so PrintPage branches on the type.
            if (pDocType == 3)
            {
                PrintLabelPage(e);
                return;
            }

            //位置と大きさはポイントで指定する（MarginBounds は 1/100 インチ）
            e.Graphics.PageUnit = GraphicsUnit.Point;
            // MarginBounds is in hundredths of an inch, and multiplying by 0.72 converts to
            // points, so 100 becomes 72pt.
            RectangleF r = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
            // Only the first page builds the list. Later pages continue from printLine.
            if (printLines == null)
            {
                SetPrintLines(e.Graphics, r.Width);
                printLine = 0;
            }

            float y = r.Top;
            while (printLine < printLines.Count)
            {
                string s = (string)printLines[printLine][0];
                Font f = (Font)printLines[printLine][1];
                float h = f.GetHeight(e.Graphics);
                // Breaks the page when the line would pass the bottom margin, except at the top of
                // a page, so a line taller than the page is still drawn and printing moves on.
                if (y + h > r.Bottom && y > r.Top)
                {
                    e.HasMorePages = true;
                    return;
                }
                StringFormat sf = new StringFormat();
                sf.Alignment = (StringAlignment)printLines[printLine][2];
                e.Graphics.DrawString(s, f, Brushes.Black, new RectangleF(r.Left, y, r.Width, h), sf);
                y += h;
                printLine++;
            }
            e.HasMorePages = false;
            // Cleared after the last page so that the next print starts from fresh text.
            printLines = null;
        }

        #endregion

        #region 患者ラベル

        //ラベルの設定（LABEL_SETTING）と印刷位置（LABEL_PRINT、1から）
        private DataRow labelSetting;
        /// <summary>
        /// Both positions are 1-based and are overwritten by PrintLabel before printing.
        /// </summary>
        private int labelCol = 1;
        private int labelRowNo = 1;

        /// <summary>
        /// 患者ラベルを1枚印刷し、次の印刷位置を保存する
        /// </summary>
        private void PrintLabel()
        {
            try
            {
                using (FbConnection conn = new FbConnection(_connectionString))
                {
                    conn.Open();
                    //表示中の設定（なければ ID=1）
                    FbDataAdapter da = new FbDataAdapter("SELECT * FROM LABEL_SETTING WHERE HYOJI = 1 OR ID = 1 ORDER BY HYOJI DESC, ID", conn);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        MessageBox.Show("ラベル印刷設定がありません");
                        return;
                    }
                    labelSetting = dt.Rows[0];
                    int iCol = Convert.ToInt32(labelSetting["COL"]);
                    int iRow = Convert.ToInt32(labelSetting["ROW"]);

                    // The saved next position is keyed by the sheet layout (columns × rows). ROW
                    // is written as a quoted identifier.
                    FbCommand cmd = new FbCommand("SELECT PRINT_COL, PRINT_ROW FROM LABEL_PRINT WHERE COL = @COL AND \"ROW\" = @ROW", conn);
                    cmd.Parameters.AddWithValue("@COL", iCol);
                    cmd.Parameters.AddWithValue("@ROW", iRow);
                    bool bExist = false;
                    using (FbDataReader rd = cmd.ExecuteReader())
                    {
                        if (rd.Read())
                        {
                            bExist = true;
                            labelCol = rd.GetInt32(0);
                            labelRowNo = rd.GetInt32(1);
                        }
                    }
                    // A position outside the current layout, or one never loaded, restarts at the
                    // top-left label.
                    if (labelCol < 1 || labelCol > iCol || labelRowNo < 1 || labelRowNo > iRow)
                    {
                        labelCol = 1;
                        labelRowNo = 1;
                    }

                    if (labelSetting["PRINTER"].ToString() != "")
                    {
                        printDocument1.PrinterSettings.PrinterName = labelSetting["PRINTER"].ToString();
                    }
                    printDocument1.DocumentName = "患者ラベル " + pPatientID;
                    // Print synchronously calls PrintLabelPage, which reads labelSetting, labelCol
                    // and labelRowNo set above.
                    printDocument1.Print();

                    //次の印刷位置
                    int iNextCol = labelCol + 1;
                    int iNextRow = labelRowNo;
                    if (iNextCol > iCol)
                    {
                        iNextCol = 1;
                        iNextRow++;
                    }
                    if (iNextRow > iRow)
                    {
                        iNextRow = 1;
                    }
                    // Updates the row read earlier, or creates it on the first label for this
                    // layout.
                    if (bExist)
                    {
                        cmd = new FbCommand("UPDATE LABEL_PRINT SET PRINT_COL = @PRINT_COL, PRINT_ROW = @PRINT_ROW, UPDATETIME = CURRENT_TIMESTAMP WHERE COL = @COL AND \"ROW\" = @ROW", conn);
                    }
                    else
                    {
                        cmd = new FbCommand("INSERT INTO LABEL_PRINT (COL, \"ROW\", PRINT_COL, PRINT_ROW, UPDATETIME) VALUES (@COL, @ROW, @PRINT_COL, @PRINT_ROW, CURRENT_TIMESTAMP)", conn);
                    }
                    cmd.Parameters.AddWithValue("@COL", iCol);
                    cmd.Parameters.AddWithValue("@ROW", iRow);
                    cmd.Parameters.AddWithValue("@PRINT_COL", iNextCol);
                    cmd.Parameters.AddWithValue("@PRINT_ROW", iNextRow);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write("患者ラベル印刷エラー", ex);
                MessageBox.Show("患者ラベルの印刷に失敗しました\r\n" + ex.Message);
            }
        }

        private void PrintLabelPage(PrintPageEventArgs e)
        {
            //LABEL_SETTING の寸法は mm、印刷はポイントで指定する
            e.Graphics.PageUnit = GraphicsUnit.Point;
            // Points per millimetre, about 2.835.
            float mm = 72f / 25.4f;
            float w = Convert.ToSingle(labelSetting["SIZE_W"]) * mm;
            float h = Convert.ToSingle(labelSetting["SIZE_H"]) * mm;
            // x = (margin + start offset) + (column − 1) × (label width + gap). With margin 5,
            // start 0, width 60, gap 2 and column 3, x = 5 + 2 × 62 = 129mm, about 365.7pt.
            float x = (Convert.ToSingle(labelSetting["MARGIN_L"]) + Convert.ToSingle(labelSetting["START_L"])) * mm + (labelCol - 1) * (w + Convert.ToSingle(labelSetting["INT_W"]) * mm);
            float y = (Convert.ToSingle(labelSetting["MARGIN_T"]) + Convert.ToSingle(labelSetting["START_T"])) * mm + (labelRowNo - 1) * (h + Convert.ToSingle(labelSetting["INT_H"]) * mm);

            Font f = new Font(labelSetting["FONT"].ToString(), Convert.ToSingle(labelSetting["FONT_SIZE"]));
            string s = pPatientID + "\r\n" + pPatientName + "\r\n" + pPatientKana + "\r\n" + pPatientBirth + "　" + pPatientAge + "　" + pPatientSex;
            // The text is inset by 2mm on each side of the label cell.
            e.Graphics.DrawString(s, f, Brushes.Black, new RectangleF(x + 2 * mm, y + 2 * mm, w - 4 * mm, h - 4 * mm));
            e.HasMorePages = false;
        }

        #endregion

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
        /// Designer layout. The seven body label and text box pairs are stacked 124 pixels apart
        /// inside the scrolling panel1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label12 = new Label();
            this.textBox1 = new TextBox();
            this.label13 = new Label();
            this.textBox2 = new TextBox();
            this.label14 = new Label();
            this.dateTimePicker1 = new DateTimePicker();
            this.label3 = new Label();
            this.label4 = new Label();
            this.panel1 = new Panel();
            this.label5 = new Label();
            this.textBox3 = new TextBox();
            this.label6 = new Label();
            this.textBox4 = new TextBox();
            this.label7 = new Label();
            this.textBox5 = new TextBox();
            this.label8 = new Label();
            this.textBox6 = new TextBox();
            this.label9 = new Label();
            this.textBox7 = new TextBox();
            this.label10 = new Label();
            this.textBox8 = new TextBox();
            this.label11 = new Label();
            this.textBox9 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.lblMes = new Label();
            this.printDocument1 = new PrintDocument();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            this.label1.Location = new Point(12, 10);
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 34);
            this.label2.Name = "label2";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(12, 64);
            this.label12.Name = "label12";
            this.label12.Text = "タイトル";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(110, 60);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(300, 23);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(12, 94);
            this.label13.Name = "label13";
            this.label13.Text = "サブタイトル";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(110, 90);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(300, 23);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(430, 64);
            this.label14.Name = "label14";
            this.label14.Text = "文書発行日";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new Point(520, 60);
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(160, 23);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(430, 94);
            this.label3.Name = "label3";
            this.label3.Text = "紹介先";
            // 
            // label4
            // 
            this.label4.Location = new Point(520, 94);
            this.label4.Name = "label4";
            this.label4.Size = new Size(240, 40);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.textBox4);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.textBox5);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.textBox6);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.textBox7);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.textBox8);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.textBox9);
            this.panel1.Location = new Point(12, 140);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(756, 470);
            // 
            // label5～11, textBox3～9（本文1～7）
            // 
            Label[] lbl = { this.label5, this.label6, this.label7, this.label8, this.label9, this.label10, this.label11 };
            TextBox[] txt = { this.textBox3, this.textBox4, this.textBox5, this.textBox6, this.textBox7, this.textBox8, this.textBox9 };
            for (int i = 0; i < 7; i++)
            {
                lbl[i].AutoSize = true;
                lbl[i].Location = new Point(0, i * 124);
                lbl[i].Name = "label" + (i + 5).ToString();
                txt[i].AcceptsReturn = true;
                txt[i].Location = new Point(0, i * 124 + 20);
                txt[i].Multiline = true;
                txt[i].Name = "textBox" + (i + 3).ToString();
                txt[i].ScrollBars = ScrollBars.Vertical;
                txt[i].Size = new Size(730, 100);
            }
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button1.Location = new Point(12, 620);
            this.button1.Name = "button1";
            this.button1.Size = new Size(110, 40);
            this.button1.Text = "診療情報";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Location = new Point(430, 620);
            this.button2.Name = "button2";
            this.button2.Size = new Size(110, 40);
            this.button2.Text = "保存";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button3.Location = new Point(544, 620);
            this.button3.Name = "button3";
            this.button3.Size = new Size(110, 40);
            this.button3.Text = "印刷";
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button4.Location = new Point(658, 620);
            this.button4.Name = "button4";
            this.button4.Size = new Size(110, 40);
            this.button4.Text = "閉じる";
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // lblMes
            // 
            this.lblMes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblMes.AutoSize = true;
            this.lblMes.ForeColor = Color.Blue;
            this.lblMes.Location = new Point(140, 632);
            this.lblMes.Name = "lblMes";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // Form14
            // 
            this.ClientSize = new Size(780, 672);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.lblMes);
            this.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.Name = "Form14";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "文書作成";
            this.Load += new EventHandler(this.Form14_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// textBox1 holds the title, textBox2 the subtitle and label4 the destination. textBox3 to
        /// textBox9 with label5 to label11 are the body fields.
        /// </summary>
        private Label label1;
        private Label label2;
        private Label label12;
        private TextBox textBox1;
        private Label label13;
        private TextBox textBox2;
        private Label label14;
        private DateTimePicker dateTimePicker1;
        private Label label3;
        private Label label4;
        private Panel panel1;
        private Label label5;
        private TextBox textBox3;
        private Label label6;
        private TextBox textBox4;
        private Label label7;
        private TextBox textBox5;
        private Label label8;
        private TextBox textBox6;
        private Label label9;
        private TextBox textBox7;
        private Label label10;
        private TextBox textBox8;
        private Label label11;
        private TextBox textBox9;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        private Label lblMes;
        private PrintDocument printDocument1;
    }
}
