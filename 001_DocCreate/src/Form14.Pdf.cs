/*
 * Writes the output files for a saved document: a PDF in a folder chosen by document type, and an
 * XML file in XMLFolder. Each file can optionally be opened in an external application.
 * SaveDocument calls WriteDocumentFiles with its open connection after the row is stored, so
 * iSelID already identifies the row. WritePdf fills the shared printLines through SetPrintLines
 * and clears it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace DocCreate
{
    /// <summary>
    /// 保存した文書のファイル（PDF設定：格納先フォルダの PDF、XML、署名アプリ）
    /// </summary>
    public partial class Form14
    {
        //PDF に埋め込む日本語フォント（フォントフォルダで最初に見つかったもの）
        private static readonly string[] PdfFontFiles = { "ipam.ttf", "ipag.ttf", "msmincho.ttc", "msgothic.ttc" };
        //印刷の配置（Near, Center, Far）の PDF での配置
        private static readonly int[] PdfAlign = { Element.ALIGN_LEFT, Element.ALIGN_CENTER, Element.ALIGN_RIGHT };

        /// <summary>
        /// 格納先フォルダ（種類ごとのフォルダ、なければ PdfFolder）があれば PDF を書いて DOC_PATH に入れ、
        /// XML 作成なら XMLFolder に同じ名前の XML を書く。設定により署名アプリをそのファイルで起動する
        /// </summary>
        private void WriteDocumentFiles(FbConnection conn)
        {
            // Type 1 uses SindansyoFolder and every other type uses SyokaijoFolder. An empty
            // string means the folder is not configured.
            string sFolder = (pDocType == 1) ? sd.appSettings.SindansyoFolder : sd.appSettings.SyokaijoFolder;
            if (sFolder == "")
            {
                sFolder = sd.appSettings.PdfFolder;
            }
            // The name is the patient ID, the issue date as yyyyMMdd and the document ID, joined
            // by underscores. Saving the same document again with the same date gives the same
            // name, and FileMode.Create replaces the earlier file.
            string sName = pPatientID + "_" + dateTimePicker1.Value.ToString("yyyyMMdd") + "_" + iSelID.ToString();
            if (sFolder != "")
            {
                string sPdf = Path.Combine(sFolder, sName + ".pdf");
                WritePdf(sPdf);
                // Reuses the caller's connection. It runs only after the PDF was written, because
                // an exception from WritePdf propagates to SaveDocument's catch first.
                FbCommand cmd = new FbCommand("UPDATE DOCUMENT SET DOC_PATH = @DOC_PATH WHERE ID = @ID", conn);
                cmd.Parameters.AddWithValue("@DOC_PATH", sPdf);
                cmd.Parameters.AddWithValue("@ID", iSelID);
                cmd.ExecuteNonQuery();
                if (sd.appSettings.PDFFlg)
                {
                    StartApli(sd.appSettings.PDFApli, (pDocType == 1) ? sd.appSettings.PDFSinParam : sd.appSettings.PDFSyoParam, sPdf);
                }
            }
            // The XML does not depend on the PDF folder, so it is written even when no PDF folder
            // is configured.
            if (bAddXML && sd.appSettings.XMLFolder != "")
            {
                string sXml = Path.Combine(sd.appSettings.XMLFolder, sName + ".xml");
                WriteXml(sXml);
                if (sd.appSettings.XMLFlg)
                {
                    StartApli(sd.appSettings.XMLApli, sd.appSettings.XMLParam, sXml);
                }
            }
        }

        /// <summary>
        /// 印刷と同じ行を A4（余白 72pt）の PDF に書く
        /// </summary>
        private void WritePdf(string sPdf)
        {
            // A 1×1 bitmap supplies a Graphics only for measuring text. Point units make the
            // widths match PDF points: the width passed is the A4 width minus the two 72pt
            // margins.
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.PageUnit = System.Drawing.GraphicsUnit.Point;
                SetPrintLines(g, PageSize.A4.Width - 144);
            }
            // Identity-H encoding with embedding lets Japanese text render. FindPdfFont throws
            // before the file is created when no font is found.
            BaseFont bf = BaseFont.CreateFont(FindPdfFont(), BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            Document doc = new Document(PageSize.A4, 72, 72, 72, 72);
            using (FileStream fs = new FileStream(sPdf, FileMode.Create))
            {
                PdfWriter.GetInstance(doc, fs);
                doc.Open();
                // Each entry is {text, System.Drawing.Font, StringAlignment}, as built by
                // AddPrintLine.
                foreach (object[] line in printLines)
                {
                    System.Drawing.Font f = (System.Drawing.Font)line[1];
                    string s = (string)line[0];
                    // Only size and bold are carried over; the family is replaced by bf. Empty
                    // spacer lines are written as a single space rather than an empty paragraph.
                    Paragraph p = new Paragraph(s == "" ? " " : s, new Font(bf, f.SizeInPoints, f.Bold ? iTextSharp.text.Font.BOLD : iTextSharp.text.Font.NORMAL));
                    // Near, Center and Far are 0, 1 and 2, which index PdfAlign.
                    p.Alignment = PdfAlign[(int)(System.Drawing.StringAlignment)line[2]];
                    doc.Add(p);
                }
                doc.Close();
            }
            // Cleared so that a later print rebuilds the lines with the printer's Graphics.
            printLines = null;
        }

        /// <summary>
        /// Tries the fonts in PdfFontFiles order and searches each directory recursively. The first
        /// match wins, and a TrueType collection gets the ",0" suffix that selects its first face.
        /// </summary>
        private static string FindPdfFont()
        {
            string[] dirs = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" };
            foreach (string sFile in PdfFontFiles)
            {
                foreach (string sDir in dirs)
                {
                    if (sDir != "" && Directory.Exists(sDir))
                    {
                        string[] found = Directory.GetFiles(sDir, sFile, SearchOption.AllDirectories);
                        if (found.Length > 0)
                        {
                            //TrueType コレクションは最初のフォント
                            return found[0] + (sFile.EndsWith(".ttc") ? ",0" : "");
                        }
                    }
                }
            }
            throw new FileNotFoundException("PDF に埋め込む日本語フォントが見つかりません");
        }

        /// <summary>
        /// 文書の項目（患者、種類、発行日、タイトル、見出しと本文）の XML
        /// </summary>
        private void WriteXml(string sXml)
        {
            // XmlWriter.Create overwrites an existing file of the same name.
            XmlWriterSettings xs = new XmlWriterSettings();
            xs.Indent = true;
            using (XmlWriter w = XmlWriter.Create(sXml, xs))
            {
                w.WriteStartElement("Document");
                w.WriteElementString("PatientID", pPatientID);
                w.WriteElementString("PatientName", pPatientName);
                w.WriteElementString("PatientKana", pPatientKana);
                w.WriteElementString("Birth", pPatientBirth);
                w.WriteElementString("Sex", pPatientSex);
                w.WriteElementString("Kind", (pDocType == 1) ? "診断書" : "紹介状");
                w.WriteElementString("Date", dateTimePicker1.Value.ToString("yyyy-MM-dd"));
                w.WriteElementString("Title", textBox1.Text);
                w.WriteElementString("SubTitle", textBox2.Text);
                // One Item per body field, using the heading texts set on Load.
                for (int i = 0; i < txtComment.Length; i++)
                {
                    w.WriteStartElement("Item");
                    w.WriteElementString("Heading", lblComment[i].Text);
                    w.WriteElementString("Text", txtComment[i].Text);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// 署名アプリをパラメタとファイルで起動する（Form1 の DataMonitor.exe と同じく、ないときは知らせる）
        /// </summary>
        private void StartApli(string sApli, string sParam, string sFile)
        {
            // Only an existing file path counts, so a bare program name that is not a file path is
            // reported as missing.
            if (File.Exists(sApli))
            {
                try
                {
                    // The file path is quoted so that spaces survive. Trim removes the leading
                    // space when sParam is empty, leaving just the quoted path.
                    Process.Start(sApli, (sParam + " \"" + sFile + "\"").Trim());
                }
                catch (Exception ex)
                {
                    // A launch failure is only shown; the saved row and the files stay in place.
                    MessageBox.Show("アプリケーションの起動に失敗しました。" + "\r\n" + ex.Message);
                }
            }
            else
            {
                MessageBox.Show(sApli + "が見つかりません");
            }
        }
    }
}
