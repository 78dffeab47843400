/*
 * Exports the records listed in CurrOutputWQID to Word (.docx, through NPOI) and to PDF (through
 * iTextSharp), and holds a few menu handlers of the main form. Each export reads its layout, field
 * mask, picture size, spacing and file-naming settings from the INI file. For every WQID it looks
 * up picture paths and text in the SQLite tables WQAttach, WQAnswer and WQConcept through
 * findDataByWQID. The Word exports stack one borderless one-column table per record, separated by
 * blank paragraphs, while the PDF exports add paragraphs and scaled images to the page flow.
 * ExportDoc picks the exam-and-answer or exam-only variant, opens the output folder and, when
 * GoogleDrive is "1", also builds the PDF in the temp folder and queues it on m_UploadConnector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel.Design;
using System.Diagnostics;

using System.Net.NetworkInformation;
using System.Net.Mail;

using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using iTextSharp.text.html.simpleparser;

using System.Data.SQLite;

using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HPSF;
using NPOI.Util;
using NPOI.XWPF.UserModel;
using NPOI.XWPF;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.OpenXmlFormats.Dml.WordProcessing;



namespace DrariRen
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Builds a .docx in the configured output folder with one table per WQID, holding the
        /// chosen mix of WQID line, attachment picture, answer picture and text, and concept
        /// picture and text, then returns the full path it wrote.
        /// </summary>
        private string ExportToWordExamAnswer()
        {
            IniManager cf = new IniManager(m_szINIPath);
            // The output folder falls back to m_szDocPath when the INI has no OutputPath; Layout
            // "0" means portrait and any other value landscape.
            string szPath = cf.ReadIniFile("ExportCommon", "OutputPath", m_szDocPath);
            string szLayout = cf.ReadIniFile("ExportCommon", "Layout", "0");
            // OutputField is a 4-bit mask written as binary and padded to four digits, so
            // output[0] is the 8 bit (concept), output[1] the 4 bit (answer), output[2] the 2 bit
            // (attachment picture) and output[3] the 1 bit (WQID line). For example, 6 gives
            // "0110": attachment picture and answer only. The default 15 gives "1111", which
            // selects every field.
            char[] output = Convert.ToString(Convert.ToInt32(cf.ReadIniFile("ExportEA", "OutputField", "15")), 2).PadLeft(4, '0').ToCharArray();
            // nPicPercent goes to InsertCellPic to size pictures; nBlankLine is the number of
            // empty paragraphs added after each record's table.
            int nPicPercent = Convert.ToInt32(cf.ReadIniFile("ExportEA", "PicPercent", "50"));
            int nBlankLine = Convert.ToInt32(cf.ReadIniFile("ExportEA", "BlankLine", "1"));
            string szFName1 = cf.ReadIniFile("ExportEA", "OutputFName1", "Handout");
            string szFName2 = cf.ReadIniFile("ExportEA", "OutputFName2", "1");
            string szFName = "";

            // OutputFName2 "0" picks the first unused numbered name in the folder, and "1" stamps
            // the name with the current local date and time down to the second.
            switch (szFName2)
            {
                case "0":
                    int method0file = 1;
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        // With no base name the files are numbered 001.docx, 002.docx and so on;
                        // the pre-increment moves to the next number before each existence check.
                        szFName = Path.Combine(szPath, method0file.ToString("D3") + ".docx");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(szPath, (++method0file).ToString("D3") + ".docx");
                        }
                    }
                    else
                    {
                        // With a base name the plain name is tried first, for example
                        // Handout.docx. The post-increment then makes the first fallback
                        // Handout-001.docx, then Handout-002.docx, until a free name turns up.
                        szFName = Path.Combine(szPath, szFName1 + ".docx");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(szPath, szFName1 + "-" + (method0file++).ToString("D3") + ".docx");
                        }
                    }
                    break;
                case "1":
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        // An export within the same second as an earlier one gets the same name,
                        // and FileMode.Create below then replaces that file.
                        szFName = Path.Combine(szPath, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".docx");
                    }
                    else
                    {
                        szFName = Path.Combine(szPath, szFName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".docx");
                    }
                    break;
                default:
                    break;
            }

            
            //new a docx file 
            XWPFDocument xdoc = new XWPFDocument();
            // A fresh section-properties element is attached to the body so the page size and
            // margins below apply to the whole document.
            xdoc.Document.body.sectPr = new CT_SectPr();
            CT_SectPr srcPr = xdoc.Document.body.sectPr;

            //設定排版
            if (szLayout == "0") //直式 A4
            {
                // 11906 × 16838 twips is A4 (210 × 297 mm) upright; the landscape branch swaps the
                // two values.
                srcPr.pgSz.w = 11906;
                srcPr.pgSz.h = 16838;
            }
            else  //橫式 A4
            {
                srcPr.pgSz.w = 16838;
                srcPr.pgSz.h = 11906;
            }
            //ST_TwipsMeasure
            srcPr.pgMar.left = 400;
            // In twips, 400 gives 20 pt margins at the sides and 500 gives 25 pt at top and
            // bottom.
            srcPr.pgMar.right = 400;
            srcPr.pgMar.top = "500";
            srcPr.pgMar.bottom = "500";

            // The loop stops at the first empty ID, so CurrOutputWQID must hold an empty string
            // after the last real entry, or the index runs past the end of the array.
            for (int i = 0; CurrOutputWQID[i].Length > 0; i++)
            {
                string szAttachPicPath = "";
                string szAnswerPicPath = "";
                string szConceptPicPath = "";

                // Each lookup returns one string per matching row, but only the first row of each
                // is used for the record.
                ArrayList alAttachPicPath = findDataByWQID(CurrOutputWQID[i], "WQAttach", "AttachPic");
                ArrayList alAnswerPicPath = findDataByWQID(CurrOutputWQID[i], "WQAnswer", "AnswerPic");

                if ((alAttachPicPath.Count != 0) && (alAttachPicPath[0] != null) && !string.IsNullOrEmpty(alAttachPicPath[0].ToString()))
                {
                    // The stored path is appended straight onto m_szSavePath with no separator
                    // added, so the two must join into a valid path as they stand.
                    szAttachPicPath = m_szSavePath + alAttachPicPath[0].ToString();
                }
                if ((alAnswerPicPath.Count != 0) && (alAnswerPicPath[0] != null) && !string.IsNullOrEmpty(alAnswerPicPath[0].ToString()))
                {
                    szAnswerPicPath = m_szSavePath + alAnswerPicPath[0].ToString();
                }
                ArrayList alAnswerText = findDataByWQID(CurrOutputWQID[i], "WQAnswer", "AnswerText");

                ArrayList alConceptPicPath = findDataByWQID(CurrOutputWQID[i], "WQConcept", "ConceptPic");
                if ((alConceptPicPath.Count != 0) && (alConceptPicPath[0] != null) && !string.IsNullOrEmpty(alConceptPicPath[0].ToString()))
                {
                    szConceptPicPath = m_szSavePath + alConceptPicPath[0].ToString();
                }
                ArrayList alConceptText = findDataByWQID(CurrOutputWQID[i], "WQConcept", "ConceptText");
                // nCellRow must equal the number of rows filled below, or GetRow would run past
                // the table. For example, mask "0011" with an answer picture on disk but no answer
                // text gives 2 rows: the WQID line and the attachment.
                int nCellRow = 0;
                if(output[0]=='1' && File.Exists(szConceptPicPath))
                {
                    nCellRow++;
                }
                if (output[0] == '1' && alConceptText.Count>0 && alConceptText[0]!=null && !string.IsNullOrEmpty(alConceptText[0].ToString()))
                {
                    nCellRow++;
                }
                if (output[1] == '1' && File.Exists(szAnswerPicPath))
                {
                    nCellRow++;
                }
                if (output[1] == '1' && alAnswerText.Count > 0 && alAnswerText[0] != null && !string.IsNullOrEmpty(alAnswerText[0].ToString()))
                {
                    nCellRow++;
                }
                // The attachment row is counted whether or not its file exists; InsertCellPic then
                // leaves that cell empty, so the record still shows a blank row there.
                if(output[2] == '1')
                {
                    nCellRow++;
                }
                if(output[3] == '1')
                {
                    nCellRow++;
                }

                //render create new table
                XWPFTable xwpftable = xdoc.CreateTable(nCellRow, 1);
                // All outer borders and the inner horizontal lines are set to NONE, so the rows
                // read as plain stacked blocks rather than a grid.
                xwpftable.Width = 4500;
                xwpftable.SetTopBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetBottomBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetLeftBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetRightBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetInsideHBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");

                // Rows are filled top-down in the order WQID, attachment, answer picture, answer
                // text, concept picture, concept text, which differs from the counting order above
                // but uses the same conditions, so the totals agree.
                int nCurrOutput = 0;
                if (output[3] == '1')
                {
                    xwpftable.GetRow(nCurrOutput++).GetCell(0).SetText("WQID：" + CurrOutputWQID[i].ToString());
                }
                if (output[2] == '1')
                {
                    // Only the attachment picture passes isFirst true, which makes InsertCellPic
                    // set its drawing id to 1000.
                    InsertCellPic(szAttachPicPath, xwpftable, xwpftable.GetRow(nCurrOutput++).GetCell(0), true, nPicPercent);
                }

                if (output[1] == '1' && File.Exists(szAnswerPicPath))
                {
                    InsertCellPic(szAnswerPicPath, xwpftable, xwpftable.GetRow(nCurrOutput++).GetCell(0), false, nPicPercent);
                }
                if (output[1] == '1' && alAnswerText.Count > 0 && alAnswerText[0] != null && !string.IsNullOrEmpty(alAnswerText[0].ToString()))
                {
                    xwpftable.GetRow(nCurrOutput++).GetCell(0).SetText(alAnswerText[0].ToString());
                }

                if (output[0] == '1' && File.Exists(szConceptPicPath))
                {
                    InsertCellPic(szConceptPicPath, xwpftable, xwpftable.GetRow(nCurrOutput++).GetCell(0), false, nPicPercent);
                }

                if (output[0] == '1' && alConceptText.Count > 0 && alConceptText[0] != null && !string.IsNullOrEmpty(alConceptText[0].ToString()))
                {
                    // Concept text is always the last row when present, so nCurrOutput is read
                    // without the increment the earlier rows use.
                    xwpftable.GetRow(nCurrOutput).GetCell(0).SetText(alConceptText[0].ToString());
                }
                //插入N行換行
                for (int nBL = 0; nBL < nBlankLine; nBL++)
                {
                     // Each empty paragraph with an empty run adds one blank line between record
                     // tables; a BlankLine of 0 places the tables directly after one another.
                     xdoc.CreateParagraph().CreateRun();
                }
            }

            //格式化word
            using (FileStream sw = new FileStream( szFName, FileMode.Create))
            {
                // FileMode.Create replaces any file already at szFName, and the using block closes
                // the stream once the document is written.
                xdoc.Write(sw);
            }

            // ExportDoc uses the returned path to open its folder.
            return szFName;
        }

        /// <summary>
        /// Builds the PDF counterpart of ExportToWordExamAnswer in m_szTmpPath rather than the
        /// output folder, using the same mask, naming rules and field conditions, and returns the
        /// path it wrote.
        /// </summary>
        private string ExportToWordExamAnswer_PDF()
        {
            IniManager cf = new IniManager(m_szINIPath);
            string szLayout = cf.ReadIniFile("ExportCommon", "Layout", "0");
            char[] output = Convert.ToString(Convert.ToInt32(cf.ReadIniFile("ExportEA", "OutputField", "15")), 2).PadLeft(4, '0').ToCharArray();
            int nPicPercent = Convert.ToInt32(cf.ReadIniFile("ExportEA", "PicPercent", "50"));
            int nBlankLine = Convert.ToInt32(cf.ReadIniFile("ExportEA", "BlankLine", "1"));
            string szFName1 = cf.ReadIniFile("ExportEA", "OutputFName1", "Handout");
            string szFName2 = cf.ReadIniFile("ExportEA", "OutputFName2", "1");
            string szFName = "";

            switch (szFName2)
            {
                case "0":
                    int method0file = 1;
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        szFName = Path.Combine(m_szTmpPath, method0file.ToString("D3") + ".pdf");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(m_szTmpPath, (++method0file).ToString("D3") + ".pdf");
                        }
                    }
                    else
                    {
                        szFName = Path.Combine(m_szTmpPath, szFName1 + ".pdf");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(m_szTmpPath, szFName1 + "-" + (method0file++).ToString("D3") + ".pdf");
                        }
                    }
                    break;
                case "1":
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        szFName = Path.Combine(m_szTmpPath, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".pdf");
                    }
                    else
                    {
                        szFName = Path.Combine(m_szTmpPath, szFName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".pdf");
                    }
                    break;
                default:
                    break;
            }

            // The file is created before any content is written, and PdfWriter.GetInstance below
            // writes into this stream.
            FileStream fs = new FileStream(szFName, FileMode.Create);

            //設定排版
            iTextSharp.text.Rectangle pagesize;
            if (szLayout == "0") //直式 A4
            {
                pagesize = PageSize.A4;
            }
            else  //橫式 A4
            {
                // 842 × 595 points is A4 turned on its side; PageSize.A4 is the upright 595 × 842.
                pagesize = new iTextSharp.text.Rectangle(842, 595);
            }
            
            using (iTextSharp.text.Document document = new iTextSharp.text.Document(pagesize))
            {
                // Every picture gets the same width as a share of the full page width: 50% of 595
                // pt upright gives 297.5 pt, and 50% of 842 pt landscape gives 421 pt.
                float percentage = (nPicPercent / 100.0f) * pagesize.Width;

                using (iTextSharp.text.pdf.PdfWriter wr = iTextSharp.text.pdf.PdfWriter.GetInstance(document, fs))
                {
                    // Open the Document for writing
                    document.Open();

                    // The ",1" suffix selects the second face inside the mingliu.ttc collection
                    // from the Windows fonts folder, and IDENTITY_H lets the text use Unicode CJK
                    // glyphs; NOT_EMBEDDED leaves the font out of the file.
                    BaseFont bfChinese = iTextSharp.text.pdf.BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "mingliu.ttc") + ",1", iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED);
                    iTextSharp.text.Font font12 = new iTextSharp.text.Font(bfChinese, 12, iTextSharp.text.Font.NORMAL);

                    for (int i = 0; CurrOutputWQID[i].Length > 0; i++)
                    {
                        string szAttachPicPath = "";
                        string szAnswerPicPath = "";
                        string szConceptPicPath = "";

                        ArrayList alAttachPicPath = findDataByWQID(CurrOutputWQID[i], "WQAttach", "AttachPic");
                        ArrayList alAnswerPicPath = findDataByWQID(CurrOutputWQID[i], "WQAnswer", "AnswerPic");

                        if ((alAttachPicPath.Count != 0) && (alAttachPicPath[0] != null) && !string.IsNullOrEmpty(alAttachPicPath[0].ToString()))
                        {
                            szAttachPicPath = m_szSavePath + alAttachPicPath[0].ToString();
                        }
                        if ((alAnswerPicPath.Count != 0) && (alAnswerPicPath[0] != null) && !string.IsNullOrEmpty(alAnswerPicPath[0].ToString()))
                        {
                            szAnswerPicPath = m_szSavePath + alAnswerPicPath[0].ToString();
                        }
                        ArrayList alAnswerText = findDataByWQID(CurrOutputWQID[i], "WQAnswer", "AnswerText");

                        ArrayList alConceptPicPath = findDataByWQID(CurrOutputWQID[i], "WQConcept", "ConceptPic");
                        if ((alConceptPicPath.Count != 0) && (alConceptPicPath[0] != null) && !string.IsNullOrEmpty(alConceptPicPath[0].ToString()))
                        {
                            szConceptPicPath = m_szSavePath + alConceptPicPath[0].ToString();
                        }
                        ArrayList alConceptText = findDataByWQID(CurrOutputWQID[i], "WQConcept", "ConceptText");

                        if (output[3] == '1')
                        {
                            // 30f is the line leading in points, which spaces each text paragraph
                            // well apart from the pictures around it.
                            Paragraph p = new Paragraph(30f, "WQID：" + CurrOutputWQID[i].ToString(), font12)
                            {
                                Alignment = Element.ALIGN_LEFT
                            };
                            document.Add(p);
                        }
                        // Unlike the Word version, the PDF adds the attachment only when its file
                        // exists, so a missing picture leaves no gap.
                        if (output[2] == '1' && File.Exists(szAttachPicPath))
                        {
                            iTextSharp.text.Image img0 = iTextSharp.text.Image.GetInstance(szAttachPicPath);
                            // The height is scaled by the same ratio as the width to keep the
                            // aspect: an 800 × 600 image at 297.5 pt wide comes out 297.5 × 223.1
                            // pt.
                            img0.ScaleAbsolute(percentage, (img0.Height * percentage) / img0.Width);
                            document.Add(img0);
                        }



                        // The PDF keeps the same sequence as the Word table: WQID, attachment,
                        // answer picture and text, then concept picture and text.
                        if (output[1] == '1')
                        {
                            if (File.Exists(szAnswerPicPath))
                            {
                                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(szAnswerPicPath);
                                img.ScaleAbsolute(percentage, (img.Height * percentage) / img.Width);
                                document.Add(img);
                            }
                            if (alAnswerText.Count > 0 && alAnswerText[0] != null && !string.IsNullOrEmpty(alAnswerText[0].ToString()))
                            {
                                Paragraph p = new Paragraph(30f, alAnswerText[0].ToString(), font12)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };
                                document.Add(p);
                            }
                        }

                        if (output[0] == '1')
                        {
                            if (File.Exists(szConceptPicPath))
                            {
                                iTextSharp.text.Image img2 = iTextSharp.text.Image.GetInstance(szConceptPicPath);
                                img2.ScaleAbsolute(percentage, (img2.Height * percentage) / img2.Width);
                                document.Add(img2);
                            }

                            if (alConceptText.Count > 0 && alConceptText[0] != null && !string.IsNullOrEmpty(alConceptText[0].ToString()))
                            {
                                Paragraph p = new Paragraph(30f, alConceptText[0].ToString(), font12)
                                {
                                    Alignment = Element.ALIGN_LEFT
                                };
                                document.Add(p);
                            }
                        }

                    }
                    // Closing the document ends the last page and writes the PDF structure before
                    // the writer is disposed.
                    document.Close();
                }
            }
            return szFName;
        }
        /// <summary>
        /// Adds the picture at szPath to the first paragraph of cell, sized from nPicPercent, and
        /// does nothing when the file is missing.
        /// </summary>
        private void InsertCellPic(string szPath, XWPFTable xwpftable, XWPFTableCell cell, bool isFirst, int nPicPercent)
        {
            // Units.ToEMU converts points to EMU at 12700 per point, so a nPicPercent of 50 means
            // 500 pt, or 6,350,000 EMU.
            double EMU = Units.ToEMU(nPicPercent * 10);
            double EMU_Limit = Units.ToEMU(750);
            if (File.Exists(szPath))
            {
                //建立流，读入图片
                XWPFRun run = cell.Paragraphs[0].CreateRun();
                // This stream supplies the picture bytes to AddPicture, while a separate Bitmap
                // reads only the pixel size.
                using (FileStream fs = new FileStream(szPath, FileMode.Open, FileAccess.Read))
                {
                    int nWidth=100;
                    int nHeight=100;
                    // The Bitmap is disposed straight after its size is read; the 100 × 100
                    // starting values are always overwritten when the file loads.
                    using (Bitmap imageOrigin = new Bitmap(szPath))
                    {
                        nWidth = imageOrigin.Width;
                        nHeight = imageOrigin.Height;
                    }
                    double dWidth = Units.ToEMU(nWidth);
                    double dHeight = Units.ToEMU(nHeight);

                    // The pixel width, counted as points, is scaled to two thirds of the target
                    // width, so every picture ends up (nPicPercent × 10) × 2/3 points wide
                    // whatever its size. At 50%, a 1000 × 500 px image becomes about 333.3 × 166.7
                    // pt.
                    double scaler = EMU / dWidth / 3 * 2; 

                    dWidth *= scaler;
                    dHeight *= scaler;
                    
                    //插入图片，（流，类型，图片名称，宽度，高度）
                    run.AddPicture(fs, (int)NPOI.XWPF.UserModel.PictureType.JPEG, Path.GetFileName(szPath), (int)dWidth, (int)dHeight);
                    // The drawing AddPicture placed first in this run gets its docPr id set to
                    // 1000.
                    if (isFirst)
                    {
                        ((NPOI.OpenXmlFormats.Dml.WordProcessing.CT_Drawing)run.GetCTR().Items[0]).inline[0].docPr.id = 1000;
                    }

                }
            }
        }

        /// <summary>
        /// Builds a .docx with only the WQID line and the attachment picture of each record,
        /// controlled by a 2-bit mask, and returns the written path; its naming and page setup
        /// match ExportToWordExamAnswer but read the ExportEO section.
        /// </summary>
        private string ExportToWordExamOnly()
        {
            IniManager cf = new IniManager(m_szINIPath);
            string szPath = cf.ReadIniFile("ExportCommon", "OutputPath", m_szDocPath);
            string szLayout = cf.ReadIniFile("ExportCommon", "Layout", "0");
            // PadLeft keeps two digits, so output[0] is the 2 bit (picture) and output[1] the 1 bit
            // (WQID line): the default 3 gives "11" and 1 gives "01".
            char[] output = Convert.ToString(Convert.ToInt32(cf.ReadIniFile("ExportEO", "OutputField", "3")), 2).PadLeft(2, '0').ToCharArray();
            // PicPercent goes to InsertCellPic; BlankLine sets how many empty paragraphs follow
            // each record.
            int nPicPercent = Convert.ToInt32(cf.ReadIniFile("ExportEO", "PicPercent", "50"));
            int nBlankLine = Convert.ToInt32(cf.ReadIniFile("ExportEO", "BlankLine", "1"));
            string szFName1 = cf.ReadIniFile("ExportEO", "OutputFName1", "WQ");
            string szFName2 = cf.ReadIniFile("ExportEO", "OutputFName2", "1");
            string szFName = "";

            switch (szFName2)
            {
                case "0":
                    int method0file = 1;
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        szFName = Path.Combine(szPath, method0file.ToString("D3") + ".docx");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(szPath, (++method0file).ToString("D3") + ".docx");
                        }
                    }
                    else
                    {
                        szFName = Path.Combine(szPath, szFName1 + ".docx");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(szPath, szFName1 + "-" + (method0file++).ToString("D3") + ".docx");
                        }
                    }
                    break;
                case "1":
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        szFName = Path.Combine(szPath, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".docx");
                    }
                    else
                    {
                        szFName = Path.Combine(szPath, szFName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".docx");
                    }
                    break;
                default:
                    break;
            }


            //new a docx file 
            XWPFDocument xdoc = new XWPFDocument();
            xdoc.Document.body.sectPr = new CT_SectPr();
            CT_SectPr srcPr = xdoc.Document.body.sectPr;

            //設定排版
            if (szLayout == "0") //直式 A4
            {
                srcPr.pgSz.w = 11906;
                srcPr.pgSz.h = 16838;
            }
            else  //橫式 A4
            {
                srcPr.pgSz.w = 16838;
                srcPr.pgSz.h = 11906;
            }
            //ST_TwipsMeasure
            srcPr.pgMar.left = 400;
            srcPr.pgMar.right = 400;
            srcPr.pgMar.top = "500";
            srcPr.pgMar.bottom = "500";

            for (int i = 0; CurrOutputWQID[i].Length > 0; i++)
            {
                string szAttachPicPath = "";

                ArrayList alAttachPicPath = findDataByWQID(CurrOutputWQID[i], "WQAttach", "AttachPic");

                if ((alAttachPicPath.Count != 0) && (alAttachPicPath[0] != null) && !string.IsNullOrEmpty(alAttachPicPath[0].ToString()))
                {
                    szAttachPicPath = m_szSavePath + alAttachPicPath[0].ToString();
                }
                
                // One row for each set bit: mask 3 gives two rows, mask 1 or 2 gives one.
                int nCellRow = 0;
                if (output[1] == '1')
                {
                    nCellRow++;
                }
                if (output[0] == '1')
                {
                    nCellRow++;
                }
                
                //render create new table
                XWPFTable xwpftable = xdoc.CreateTable(nCellRow, 1);
                xwpftable.Width = 4500;
                xwpftable.SetTopBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetBottomBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetLeftBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetRightBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");
                xwpftable.SetInsideHBorder(XWPFTable.XWPFBorderType.NONE, 0, 0, "");

                int nCurrOutput = 0;
                if (output[1] == '1')
                {
                    xwpftable.GetRow(nCurrOutput++).GetCell(0).SetText("WQID：" + CurrOutputWQID[i].ToString());
                }
                if (output[0] == '1')
                {
                    // The picture is always the last row, so nCurrOutput needs no increment; a
                    // missing file leaves the cell empty.
                    InsertCellPic(szAttachPicPath, xwpftable, xwpftable.GetRow(nCurrOutput).GetCell(0), true, nPicPercent);
                }
                
                //插入N行換行
                for (int nBL = 0; nBL < nBlankLine; nBL++)
                {
                    // These empty paragraphs are the only spacing between one record's table and
                    // the next.
                    xdoc.CreateParagraph().CreateRun();
                }
            }

            //格式化word
            using (FileStream sw = new FileStream(szFName, FileMode.Create))
            {
                xdoc.Write(sw);
            }

            // The caller opens this file's folder.
            return szFName;
        }

        /// <summary>
        /// Writes the edited blank exam page, which the image editor leaves in the temp folder as
        /// BlankExamTemp_Edited.jpg, as the only content of fname.docx in the Word output folder,
        /// fitted to an A4 page in the chosen orientation, and keeps the file's path in oFilePath.
        /// </summary>
        private void ExportToWordBlankExam(string fname, bool IsLandscape)
        {
            IniManager cf = new IniManager(m_szINIPath);
            string szPath = cf.ReadIniFile("ExportCommon", "OutputPath", m_szDocPath);
            // The image path is fixed, so this method reads whatever edited image is in the temp
            // folder at call time; FileMode.Open below throws if that file is absent.
            string szImgPath = m_szTmpPath + "BlankExamTemp_Edited.jpg";
            // A4 in twips: 11906 × 16838 upright, swapped when IsLandscape is true.
            ulong nPageW = IsLandscape ? 16838UL : 11906UL;
            ulong nPageH = IsLandscape ? 11906UL : 16838UL;

            XWPFDocument xdoc = new XWPFDocument();
            xdoc.Document.body.sectPr = new CT_SectPr();
            CT_SectPr srcPr = xdoc.Document.body.sectPr;
            srcPr.pgSz.w = nPageW;
            srcPr.pgSz.h = nPageH;
            srcPr.pgMar.left = 400;
            srcPr.pgMar.right = 400;
            srcPr.pgMar.top = "500";
            srcPr.pgMar.bottom = "500";

            // The page less its margins, in points (20 twips each), bounds the picture.
            double dMaxW = (nPageW - 800) / 20.0;
            // Upright this gives (11906 − 800) / 20 = 555.3 pt wide and (16838 − 1000) / 20 − 20 =
            // 771.9 pt tall, so the height keeps a further 20 pt of room.
            double dMaxH = (nPageH - 1000) / 20.0 - 20;
            XWPFRun run = xdoc.CreateParagraph().CreateRun();
            using (FileStream fs = new FileStream(szImgPath, FileMode.Open, FileAccess.Read))
            {
                double dScale;
                using (Bitmap img = new Bitmap(szImgPath))
                {
                    // The smaller ratio fits both sides while keeping the aspect: a 1000 × 1500 px
                    // image upright gives min(0.555, 0.515) = 0.515, or about 514.6 × 771.9 pt.
                    dScale = Math.Min(dMaxW / img.Width, dMaxH / img.Height);
                    run.AddPicture(fs, (int)NPOI.XWPF.UserModel.PictureType.JPEG, Path.GetFileName(szImgPath),
                        (int)Units.ToEMU(img.Width * dScale), (int)Units.ToEMU(img.Height * dScale));
                }
            }

            // The output path is kept in oFilePath for other code to use, and an existing file of
            // that name is replaced below.
            oFilePath = Path.Combine(szPath, fname + ".docx");
            using (FileStream sw = new FileStream(oFilePath.ToString(), FileMode.Create))
            {
                xdoc.Write(sw);
            }
        }

        /// <summary>
        /// PDF counterpart of ExportToWordExamOnly, written to m_szTmpPath under the same ExportEO
        /// naming rules, returning the path it wrote.
        /// </summary>
        private string ExportToWordExamOnly_PDF()
        {
            IniManager cf = new IniManager(m_szINIPath);
            string szLayout = cf.ReadIniFile("ExportCommon", "Layout", "0");
            char[] output = Convert.ToString(Convert.ToInt32(cf.ReadIniFile("ExportEO", "OutputField", "3")), 2).PadLeft(2, '0').ToCharArray();
            int nPicPercent = Convert.ToInt32(cf.ReadIniFile("ExportEO", "PicPercent", "50"));
            int nBlankLine = Convert.ToInt32(cf.ReadIniFile("ExportEO", "BlankLine", "1"));
            string szFName1 = cf.ReadIniFile("ExportEO", "OutputFName1", "WQ");
            string szFName2 = cf.ReadIniFile("ExportEO", "OutputFName2", "1");
            string szFName = "";

            switch (szFName2)
            {
                case "0":
                    int method0file = 1;
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        szFName = Path.Combine(m_szTmpPath, method0file.ToString("D3") + ".pdf");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(m_szTmpPath, (++method0file).ToString("D3") + ".pdf");
                        }
                    }
                    else
                    {
                        szFName = Path.Combine(m_szTmpPath, szFName1 + ".pdf");
                        while (File.Exists(szFName))
                        {
                            szFName = Path.Combine(m_szTmpPath, szFName1 + "-" + (method0file++).ToString("D3") + ".pdf");
                        }
                    }
                    break;
                case "1":
                    if (string.IsNullOrEmpty(szFName1))
                    {
                        szFName = Path.Combine(m_szTmpPath, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".pdf");
                    }
                    else
                    {
                        szFName = Path.Combine(m_szTmpPath, szFName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".pdf");
                    }
                    break;
                default:
                    break;
            }

            FileStream fs = new FileStream(szFName, FileMode.Create);

            //設定排版
            iTextSharp.text.Rectangle pagesize;
            if (szLayout == "0") //直式 A4
            {
                pagesize = PageSize.A4;
            }
            else  //橫式 A4
            {
                pagesize = new iTextSharp.text.Rectangle(842, 595);
            }

            using (iTextSharp.text.Document document = new iTextSharp.text.Document(pagesize))
            {
                // As in the answer PDF, every attachment is drawn at this share of the page width,
                // with the height following the image's aspect.
                float percentage = (nPicPercent / 100.0f) * pagesize.Width;

                using (iTextSharp.text.pdf.PdfWriter wr = iTextSharp.text.pdf.PdfWriter.GetInstance(document, fs))
                {
                    // Open the Document for writing
                    document.Open();
                    // With no field chosen (OutputField 0) the file still gets its one blank page.
                    wr.PageEmpty = false;

                    BaseFont bfChinese = iTextSharp.text.pdf.BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "mingliu.ttc") + ",1", iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED);
                    iTextSharp.text.Font font12 = new iTextSharp.text.Font(bfChinese, 12, iTextSharp.text.Font.NORMAL);

                    for (int i = 0; CurrOutputWQID[i].Length > 0; i++)
                    {
                        string szAttachPicPath = "";

                        ArrayList alAttachPicPath = findDataByWQID(CurrOutputWQID[i], "WQAttach", "AttachPic");

                        if ((alAttachPicPath.Count != 0) && (alAttachPicPath[0] != null) && !string.IsNullOrEmpty(alAttachPicPath[0].ToString()))
                        {
                            szAttachPicPath = m_szSavePath + alAttachPicPath[0].ToString();
                        }

                        // output[1] is the 1 bit of the mask, which selects the WQID line.
                        if (output[1] == '1')
                        {
                            Paragraph p = new Paragraph(30f, "WQID：" + CurrOutputWQID[i].ToString(), font12)
                            {
                                Alignment = Element.ALIGN_LEFT
                            };
                            document.Add(p);
                        }
                        
                        // output[0] is the 2 bit, which selects the attachment picture; nothing is
                        // added when the file is not on disk.
                        if (output[0] == '1')
                        {
                            if ((alAttachPicPath.Count != 0) && (alAttachPicPath[0] != null) && !string.IsNullOrEmpty(alAttachPicPath[0].ToString()))
                            {
                                szAttachPicPath = m_szSavePath + alAttachPicPath[0].ToString();
                            }
                            if (File.Exists(szAttachPicPath))
                            {
                                iTextSharp.text.Image img0 = iTextSharp.text.Image.GetInstance(szAttachPicPath);
                                img0.ScaleAbsolute(percentage, (img0.Height * percentage) / img0.Width);
                                document.Add(img0);
                            }
                        }
                    }
                    // Closing finishes the pages and writes out the file before the writer is
                    // disposed.
                    document.Close();
                }
            }
            return szFName;
        }
        /// <summary>
        /// Returns the keyword column of every row in table type whose WQID matches, each as a
        /// string, in the order the query yields them; an empty keyword returns an empty list
        /// without querying.
        /// </summary>
        private ArrayList findDataByWQID(string wqid, string type,  string keyword)
        {
            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            DataTable dt = new DataTable();
            ArrayList retvalue = new ArrayList();
            if (!string.IsNullOrEmpty(keyword))
            {
                // Column and table names are joined into the SQL text, since parameters can only
                // carry values, while the WQID is bound as @wqid; in this file both names always
                // come from string literals.
                cmd.CommandText = "SELECT " + keyword + " From " + type + " Where WQID=@wqid";
                cmd.Parameters.AddWithValue("@wqid", wqid);
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                cmd.ExecuteNonQuery();
                using (dt)
                {

                    da.Fill(dt);
                }
                // Only column 0 is read, and a database NULL becomes an empty string through
                // ToString, which the callers treat as absent.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    retvalue.Add(dt.Rows[i][0].ToString());
                }
            }
            return retvalue;
        }
        /// <summary>
        /// Builds a multi-line, labelled summary of one record from the WQ table, or returns "" for
        /// an unsupported type, a missing row or a read error.
        /// </summary>
        private string findWQDataByWQID(string wqid, string type)
        {
            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            DataTable dt = new DataTable();
            ArrayList retvalue = new ArrayList();
            string keyword = "";
            string retstr = "";
            // "WQAnswer" is the only type with a column list; any other value returns at once.
            switch (type)
            {
                case "WQAnswer":
                    keyword = "CreateDate, WQType, WQSource, Grade, Subject, WQKind, WQReason";
                    break;
                default:
                    return "";
                    
            }
            {
                cmd.CommandText = "SELECT " + keyword + " From WQ Where WQID=@wqid";
                cmd.Parameters.AddWithValue("@wqid", wqid);
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                cmd.ExecuteNonQuery();
                using (dt)
                {

                    da.Fill(dt);
                }
                // No matching record gives an empty string rather than an exception.
                if (dt.Rows.Count == 0)
                {
                    return "";
                }
                // The columns are read by position, so the order of the SELECT list must match the
                // labels: date, type, source, grade, subject, kind, reason.
                try {
                    if (type == "WQAnswer")
                    {
                        retstr = "WQID：" + wqid + "\r\n日期：" + dt.Rows[0][0].ToString() + "\r\n题目类型：" + dt.Rows[0][1].ToString() + "\r\n错题来源：" + dt.Rows[0][2].ToString() +"\r\n年級：" + dt.Rows[0][3].ToString() + "\r\n科目：" + dt.Rows[0][4].ToString() + "\r\n初步歸類：" + dt.Rows[0][5].ToString() + "\r\n原因分類：" + dt.Rows[0][6].ToString();
                    }
                }
                catch {
                    return "";
                }
                return retstr;
            }
        }

        /// <summary>
        /// The export button always takes the exam-and-answer path.
        /// </summary>
        public void btnExport_Click(object sender, EventArgs e)
        {
            ExportDoc(0);
        }

        /// <summary>
        /// Runs one export, with idx 1 for exam only and anything else for exam and answer, opens
        /// the folder of the .docx, and with GoogleDrive set to "1" also builds the PDF and uploads
        /// it.
        /// </summary>
        public void ExportDoc(int idx)
        {
            // An empty first ID means nothing is selected, so the user gets an alert and no file
            // is made.
            if (CurrOutputWQID[0].Length <= 0)
            {
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT7"), m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.OK);
                return;
            }
            string ansfn = "";
            string ansfnpdf = "";
            IniManager cf = new IniManager(m_szINIPath);
            string szGoogleDrive = cf.ReadIniFile("ExportCommon", "GoogleDrive", "0");
            // default shares the case 0 branch, so any unknown idx falls back to the
            // exam-and-answer export.
            switch (idx)
            {
                case 0:
                default:
                    ansfn = this.ExportToWordExamAnswer();
                    if (szGoogleDrive == "1")
                    {
                        ansfnpdf = this.ExportToWordExamAnswer_PDF();
                    }
                    break;
                case 1:
                    ansfn = this.ExportToWordExamOnly();
                    if (szGoogleDrive == "1")
                    {
                        ansfnpdf = this.ExportToWordExamOnly_PDF();
                    }
                    break;
            }
            // The folder is opened before the upload starts, so it still opens when the Google
            // Drive login fails.
            ShellOpen(Path.GetDirectoryName(ansfn));

            // The upload runs only when the PDF was actually written.
            if (szGoogleDrive == "1" && File.Exists(ansfnpdf))
            {
                // The connector calls go in this order: start the upload process, check or log in
                // to the account, add the file to the "Default" target, then call itsLast.
                m_UploadConnector.startUploadProcess();
                bool acctstatus = m_UploadConnector.GetAccountStatus("GoogleDrive");
                if (!acctstatus)
                {
                    acctstatus = m_UploadConnector.LogIn("GoogleDrive");
                }
                // A failed login shows a message and skips the upload; the .docx and the PDF stay
                // on disk.
                if (!acctstatus) { MessageBox.Show("Google Drive Log in fail."); return; }
                m_UploadConnector.addFile(ansfnpdf, "GoogleDrive", "Default");
                m_UploadConnector.itsLast("GoogleDrive");
            }
        }

        /// <summary>
        /// The items made in CreateKeepColorMenu do not set CheckOnClick, so each click flips
        /// Checked here; the red and blue handlers below do the same for their items.
        /// </summary>
        private void tsmKeepBlack_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                (sender as ToolStripMenuItem).Checked = false;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = true;
            }
        }
        /// <summary>
        /// Flips the blue item's check mark the same way as the black handler.
        /// </summary>
        private void tsmKeepBlue_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                (sender as ToolStripMenuItem).Checked = false;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = true;
            }
        }

        /// <summary>
        /// Flips the red item's check mark the same way.
        /// </summary>
        private void tsmKeepRed_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                (sender as ToolStripMenuItem).Checked = false;
            }
            else
            {
                (sender as ToolStripMenuItem).Checked = true;
            }
        }

        /// <summary>
        /// 建立下拉式選單  (2013/8/26 )
        /// </summary>
        private void CreateKeepColorMenu()
        {
            // tsmRtbMenu needs three slots. Black starts checked, while red and blue start
            // unchecked.
            this.tsmRtbMenu[0] = new System.Windows.Forms.ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_KEEPCOLOR_BLK"), null, new System.EventHandler(this.tsmKeepBlack_Click));
            // Each item gets its own click handler, which flips its check mark.
            this.tsmRtbMenu[0].Checked = true;
            this.tsmRtbMenu[1] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_KEEPCOLOR_RED"), null, new System.EventHandler(this.tsmKeepRed_Click));
            this.tsmRtbMenu[2] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_KEEPCOLOR_BLUE"), null, new System.EventHandler(this.tsmKeepBlue_Click));

            // Each call builds a new strip from the three items, replacing the one ctmsRtbMenu
            // held before.
            ctmsRtbMenu = new ContextMenuStrip();
            ctmsRtbMenu.Items.AddRange(tsmRtbMenu);
        }
        /// <summary>
        /// 按下滑鼠才會拉出選單列
        /// </summary>       
        private void btnKeepColor_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button opens the menu; other buttons are ignored.
            if (e.Button == MouseButtons.Left)
            {
                // The menu appears at the cursor's current screen position.
                Point ptLowerLeft = Control.MousePosition;
                ctmsRtbMenu.Show(ptLowerLeft);
            }
        }
        /// <summary>
        /// 登入的選單
        /// </summary>     
        private void tsmLogin_Click(object sender, EventArgs e)
        {
            // The login form gets this main form and is shown modally, so the main form waits
            // until it closes.
            frmLogin f = new frmLogin(this);
            f.ShowDialog();
        }

        /// <summary>
        /// 更改密碼的選單
        /// </summary>     
        private void tsmChangePWD_Click(object sender, EventArgs e)
        {
            // The signed-in account is taken from the text of labUser.
            string acctnumber = labUser.Text;
            string password = "";
            // With no one signed in, the empty label text makes the handler return without showing
            // the dialog.
            if (acctnumber.Length <= 0) { return; }
            frmChangePwd f = new frmChangePwd(this);
            // The password is passed as an empty string; only the account name comes from the
            // form.
            f.SetUserInfo(acctnumber, password);
            f.ShowDialog();
        }

        private void tsmUserMgr_Click(object sender, EventArgs e)
        {
            // Opens the user manager modally with no link to this form.
            frmUserMgr f = new frmUserMgr();
            f.ShowDialog();
        }
    }
    
}
