/*
 * Saves a captured wrong-question record and restores or backs up the whole data set, all through
 * the shared SQLite connection sqlite_conn. A save starts at btnCropPictureSave_Click and goes to
 * CropPictureSave. That method pushes the answer, attach and concept panes into their lists and
 * writes the cropped picture as a JPEG through ExportWQPic. It then inserts the main row, reads
 * back the newest WQID and inserts each list's rows under that id. The order matters because the
 * main row stores the JPEG file name that ExportWQPic leaves in m_expfiles, and the child rows
 * need the id that exists only after the main insert. Backup zips the database file and the save
 * folder. Restore closes the connection, extracts over the database folder, merges the pictures
 * and calls InitialSQL.
 */
namespace DrariRen
{
    using Ionic.Zip;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using Newtonsoft.Json;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Json;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Runtime.CompilerServices;
    using System.Data.SQLite;

    public partial class FormMain : Form
    {

        /// <summary>
        /// Deletes every row of TableNameWQ, then every .jpg directly in the output folder under
        /// the startup path, and returns the row count that ExecuteNonQuery reports. The attach,
        /// answer, concept and similar tables are not touched here. The rows are gone before the
        /// file step starts, so a missing folder still leaves the table empty.
        /// </summary>
        int ResetDB()
        {
            int Result = 0;
            DbCommand cmd = sqlite_conn.CreateCommand();
            cmd.CommandText = "DELETE  FROM " + TableNameWQ;
            Result = cmd.ExecuteNonQuery();


            // The path is built with backslashes. Only DirectoryNotFoundException is caught below,
            // so any other failure while deleting a file propagates to the caller.
            string szOutJpgPath = Application.StartupPath + "\\output\\";
            try
            {
                foreach (string Files in Directory.GetFiles(szOutJpgPath, "*.jpg"))
                {
                    File.Delete(Files);
                }
                // The success message is reached only when the whole delete loop finishes without
                // an exception.
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT8"), m_ResLang.GetString("MAIN_GENERAL_NAME"));
            }
            catch (DirectoryNotFoundException ex)
            {
                MessageBox.Show(ex.Message, m_ResLang.GetString("MAIN_GENERAL_NAME"));
            }
            return Result;
        }

        /// <summary>
        /// Only an explicit Yes runs ResetDB. The initial Yes is overwritten by the dialog result,
        /// so closing the box never counts as consent.
        /// </summary>
        private void tsmResetDB_Click(object sender, EventArgs e)
        {
            DialogResult MBoxResult = DialogResult.Yes;
            MBoxResult = MessageBox.Show(m_ResLang.GetString("MAIN_ALERT9"), m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (MBoxResult == DialogResult.Yes)
            {
                ResetDB(); //刪除現有資料庫中的所有資料
            }
        }

        /// <summary>
        /// Fills the three slots of tsmUserMenu and wraps them in a new context menu. This must run
        /// before btnUser_MouseDown, which shows ctmsUserMenu.
        /// </summary>
        private void CreateUserMenu()
        {
            tsmUserMenu[0] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_USER_SWITCH"), null, new EventHandler(tsmLogin_Click));
            tsmUserMenu[1] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_USER_PWD"), null, new EventHandler(tsmChangePWD_Click));
            tsmUserMenu[2] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_USER_MGR"), null, new EventHandler(tsmUserMgr_Click));

            ctmsUserMenu = new ContextMenuStrip();
            ctmsUserMenu.Items.AddRange(tsmUserMenu);
        }

        private void btnUser_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // MousePosition is in screen coordinates, which is what
                // ContextMenuStrip.Show(Point) expects, so the menu opens at the cursor.
                Point pt = MousePosition;
                ctmsUserMenu.Show(pt);
            }
        }

        /// <summary>
        /// Writes the cropped picture at JPEG quality 100 into the save folder. The caller must set
        /// m_SavePicDT first, because the file name is built from it.
        /// </summary>
        private void ExportWQPic()
        {

            FileStream fileoStream = null;

            // store the quality setting in the imagecodecinfo class with a parameter value
            Bitmap BmpCrop = new Bitmap(PB_CropPicture.Image);
            // The full path is kept in m_expfiles at EXP_CropExplanationPic, and
            // sqlInsertRecordNew2 later stores only its file-name part. The picture is copied into
            // a new Bitmap above, so the control's own image is neither locked nor disposed here.
            m_expfiles[(int)EXPID.EXP_CropExplanationPic] = m_szSavePath + "WQ_" + m_SavePicDT.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg";
            FileInfo oFileInfo = new FileInfo(m_expfiles[(int)EXPID.EXP_CropExplanationPic]);
            fileoStream = oFileInfo.Create();

            // One encoder parameter holding Quality 100, the top of the 0–100 JPEG quality range.
            EncoderParameters imgEncoderParameters = new EncoderParameters(1);
            imgEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));

            BmpCrop.Save(fileoStream, GetEncoder(ImageFormat.Jpeg), imgEncoderParameters);

            fileoStream.Close();
            BmpCrop.Dispose();
            fileoStream = null;
        }

        /// <summary>
        /// Writes one of four pane pictures into the temp folder and records its path in m_expfiles
        /// at the slot index pictype. The returned nCount is -1 on every path, including a
        /// successful write.
        /// </summary>
        private int ExportWQPicByType(int pictype)
        {
            int nCount = -1;

            // Rejects a pictype below 0 or at or above PA_TOTAL_PART before m_expfiles is indexed.
            // For example, pictype equal to PA_TOTAL_PART returns -1 at once.
            if (pictype < 0 || pictype >= ((int)(PartType.PA_TOTAL_PART)))
            {
                return nCount;
            }

            FileInfo oFileInfo = null;
            FileStream fileoStream = null;


            System.Drawing.Image imgOutput = null;

            // The slot is cleared first. A pictype that matches none of the four cases, or an
            // empty attach pane, leaves it empty, and the write step below is then skipped.
            m_expfiles[pictype] = "";

            if (pictype == ((int)(PartType.PA_WQCROP_PIC)))
            {

                // These names use DateTime.Now and m_szTmpPath, unlike ExportWQPic, which uses
                // m_SavePicDT and the save folder.
                m_expfiles[pictype] = m_szTmpPath + "WQ_" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg";
                oFileInfo = new FileInfo(m_expfiles[pictype]);
                imgOutput = new Bitmap(PB_CropPicture.Image);

            }
            else if (pictype == ((int)(PartType.PA_WQATTACH_PIC)))
            {
                // The attach branch is the only one that checks its pane for an image before
                // copying it.
                if (PB_WQAttach.Image != null)
                {

                    m_expfiles[pictype] = m_szTmpPath + "WQAttach_" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg";
                    oFileInfo = new FileInfo(m_expfiles[pictype]);
                    imgOutput = new Bitmap(PB_WQAttach.Image);

                }
            }
            else if (pictype == ((int)(PartType.PA_ANSPIC1_PIC)))
            {

                m_expfiles[pictype] = m_szTmpPath + "AnsPic1_" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg";
                oFileInfo = new FileInfo(m_expfiles[pictype]);
                imgOutput = new Bitmap(PB_AnswerPic.Image);

            }
            else if (pictype == ((int)(PartType.PA_CONCEPTPIC_PIC)))
            {

                m_expfiles[pictype] = m_szTmpPath + "ConceptPic_" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg";
                oFileInfo = new FileInfo(m_expfiles[pictype]);
                imgOutput = new Bitmap(PB_ConceptPic.Image);

            }

            // A non-empty path means oFileInfo and imgOutput were set too, because every branch
            // that sets the path also sets both.
            if (!string.IsNullOrEmpty(m_expfiles[pictype]))
            {
                fileoStream = oFileInfo.Create();
                EncoderParameters imgEncoderParameters = new EncoderParameters(1);
                imgEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
                imgOutput.Save(fileoStream, GetEncoder(ImageFormat.Jpeg), imgEncoderParameters);
                fileoStream.Close();
                imgOutput.Dispose();
            }

            return nCount;
        }

        /// <summary>
        /// Builds the main record from the form controls and inserts one row, returning the
        /// affected-row count, which is 1 on success. ExportWQPic must run first, since fWQPic is
        /// read from m_expfiles.
        /// </summary>
        private int sqlInsertRecordNew2()
        {
            EXAMRECORD2s ei2 = default(EXAMRECORD2s);

            SQLiteCommand cmd = sqlite_conn.CreateCommand();

            //賦值
            ei2.fUser = labUser.Text;
            // A combo box with no items contributes "" rather than its Text.
            ei2.fGrade = (cboxGrade.Items.Count > 0) ? cboxGrade.Text : "";
            ei2.fSubject = (cboxSubject.Items.Count > 0) ? cboxSubject.Text : "";
            ei2.fWQPic = Path.GetFileName(m_expfiles[(int)EXPID.EXP_CropExplanationPic]);
            ei2.fCreateDate = dateTimePicker1.Value.ToString("yyyy-MM-dd");
            ei2.fCreateTime = dateTimePicker1.Value.ToString("HH:mm:ss");
            ei2.fPicTag = rtboxPictureTag.Text;
            ei2.fWQSource = (cboxWQSource.Items.Count > 0) ? cboxWQSource.Text : "";
            ei2.fWQTopic = (cboxWQTopic.Items.Count > 0) ? cboxWQTopic.Text : "";
            ei2.fWQReason = (cboxWQReason.Items.Count > 0) ? cboxWQReason.Text : "";
            // The rating is doubled and truncated to an int. A rating of 2.5 stores 5, and the
            // reset default of 1.0 stores 2.
            ei2.fWQImportance = (int)(m_rbarImportant.GetRateValue()*2);
            ei2.fWQMastery = (int)(m_rbarMastery.GetRateValue() * 2);
            ei2.fWQType = (cboxWQType.Items.Count > 0) ? cboxWQType.Text : "";
            ei2.fWQKind = (cboxWQKind.Items.Count > 0) ? cboxWQKind.Text : "";


            // The table name is concatenated because SQL identifiers cannot be bound as
            // parameters. Every value goes through the :f placeholders, which are bound by the
            // parameter names added below.
            cmd.CommandText = "INSERT INTO " + TableNameWQ + " (" + "User, Grade, Subject, WQPic, CreateDate, CreateTime, PicTag, WQSource, WQTopic, "
                                                            + " WQReason, WQImportance, WQMastery, WQType, WQKind) " +
                              " VALUES (:fUser, :fGrade,:fSubject,:fWQPic,:fCreateDate,:fCreateTime,:fPicTag, :fWQSource, :fWQTopic," +
                              ":fWQReason, :fWQImportance,:fWQMastery,:fWQType,:fWQKind)";

            
            cmd.Parameters.Add("fUser", System.Data.DbType.String).Value = ei2.fUser;
            cmd.Parameters.Add("fGrade", System.Data.DbType.String).Value = ei2.fGrade;
            cmd.Parameters.Add("fSubject", System.Data.DbType.String).Value = ei2.fSubject;
            cmd.Parameters.Add("fWQPic", System.Data.DbType.String).Value = ei2.fWQPic;
            cmd.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = ei2.fCreateDate;
            cmd.Parameters.Add("fCreateTime", System.Data.DbType.String).Value = ei2.fCreateTime;
            cmd.Parameters.Add("fPicTag", System.Data.DbType.String).Value = ei2.fPicTag;
            cmd.Parameters.Add("fWQSource", System.Data.DbType.String).Value = ei2.fWQSource;
            cmd.Parameters.Add("fWQTopic", System.Data.DbType.String).Value = ei2.fWQTopic;
            cmd.Parameters.Add("fWQReason", System.Data.DbType.String).Value = ei2.fWQReason;
            cmd.Parameters.Add("fWQImportance", System.Data.DbType.Int32).Value = ei2.fWQImportance;
            cmd.Parameters.Add("fWQMastery", System.Data.DbType.Int32).Value = ei2.fWQMastery;
            cmd.Parameters.Add("fWQType", System.Data.DbType.String).Value = ei2.fWQType;
            cmd.Parameters.Add("fWQKind", System.Data.DbType.String).Value = ei2.fWQKind;
            return cmd.ExecuteNonQuery();
        }

        //更新資料
        public int sqlUpdateRecord(SQLiteCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }



        //重設目前作業頁所有欄位值
        private void ResetCurrentRecord(int mode)
        {
            if (mode == ((int)(OPMODE.IDLE_MODE))) //是新增模式才需要重設，修改模式不需要重設
            {
                rtboxPictureTag.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_TXT_KEYWORD");
                RefreshGradeSubjectTopicConceptAsInit(fCurrNation);
                RefreshKindReasonAsInit();
                dateTimePicker1.Value = DateTime.Now;
                // Setting SelectedIndex to 0 requires each of these combo boxes to hold at least
                // one item. On an empty list it throws ArgumentOutOfRangeException.
                cboxWQSource.SelectedIndex = 0;
                cboxWQReason.SelectedIndex = 0;
                cboxWQType.SelectedIndex = 0;
                cboxWQKind.SelectedIndex = 0;
                cboxWQReason.SelectedIndex = 0;
                // Each rating is reset to 1.0, which sqlInsertRecordNew2 stores as 2. The null
                // checks let this run before the rating bars exist.
                if (m_rbarImportant != null) { m_rbarImportant.SetRateValue(1.0f); }
                if (m_rbarMastery != null) { m_rbarMastery.SetRateValue(1.0f); }
            }
            PB_CropPicture.Image = null;
            PB_WQAttach.Image = null;
            dgvAttachList.Rows.Clear();
            PB_AnswerPic.Image = null;
            dgvAnswerList.Rows.Clear();
            PB_ConceptPic.Image = null;
            dgvConceptList.Rows.Clear();
            // These texts become the current pane content. CropPictureSave compares that content
            // with the list Tags to decide whether to add the pane again.
            rtboxAnswerText1.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER");
            rtboxConceptText.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT");
            tabControlWQ.SelectedIndex = 0;
        }

        //取得加入後的編號ID
        private int sqlGetNewWQID()
        {
            int Result = -1;
            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            cmd.CommandText = "Select MAX(WQID) From " + TableNameWQ + ";";
            if (cmd.ExecuteScalar() != null)
            {
                Result = Convert.ToInt32(cmd.ExecuteScalar().ToString());
            }
            return Result;
        }

        /// <summary>
        /// For each attach row, copies the picture into the save folder, then inserts a row holding
        /// only the file name and wqid. Returns the total rows inserted, or 0 for an empty list.
        /// Every cell read here must be non-null, or ToString throws.
        /// </summary>
        private int sqlInsertWQAttachByWQID(int wqid)
        {
            int Result = 0; //resutl of insertion
            if (dgvAttachList.Rows.Count <= 0) { return Result; }


            WQATTACHs wqa = default(WQATTACHs);

            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            for (int i = 0; i < dgvAttachList.Rows.Count; i++)
            {
                string szFrom = dgvAttachList.Rows[i].Cells["colPic"].Value.ToString();
                string szPicName = Path.GetFileName(szFrom);
                string szTo = Path.Combine(m_szSavePath, szPicName);
                // An existing file with the same name in the save folder is kept, not overwritten.
                // For example, a row whose colPic is D:\tmp\a.jpg stores "a.jpg" even when a
                // different a.jpg is already there.
                if (File.Exists(szFrom) && (!File.Exists(szTo)))
                {
                    File.Copy(szFrom, szTo);
                }

                wqa.fAttachName = dgvAttachList.Rows[i].Cells["colAttachName"].Value.ToString();
                wqa.fAttachPic = szPicName;
                wqa.fCreateDate = dgvAttachList.Rows[i].Cells["colCreateDate"].Value.ToString();
                wqa.fWQID = wqid;

                cmd.CommandText = "INSERT INTO " + TabNameAttach + " (" + "AttachName, AttachPic, CreateDate, WQID) " +
                              " VALUES (:fAttachName, :fAttachPic,:fCreateDate,:fWQID)";
                // One command is reused for every row. Clearing the parameters stops a second row
                // from adding the same names again.
                cmd.Parameters.Clear();
                cmd.Parameters.Add("fAttachName", System.Data.DbType.String).Value = wqa.fAttachName;
                cmd.Parameters.Add("fAttachPic", System.Data.DbType.String).Value = wqa.fAttachPic;
                cmd.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = wqa.fCreateDate;
                cmd.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = wqa.fWQID;
                Result += cmd.ExecuteNonQuery();

            }
            return Result;
        }

        /// <summary>
        /// Follows the same pattern as the attach insert, adding the answer text from colTxt.
        /// Returns the number of rows inserted.
        /// </summary>
        private int sqlInsertWQAnswerByWQID(int wqid)
        {
            int Result = 0; //resutl of insertion
            if (dgvAnswerList.Rows.Count <= 0) { return Result; }


            WQANSWERs wqa = default(WQANSWERs);

            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            for (int i = 0; i < dgvAnswerList.Rows.Count; i++)
            {
                string szFrom = dgvAnswerList.Rows[i].Cells["colPic"].Value.ToString();
                string szPicName = Path.GetFileName(szFrom);
                string szTo = Path.Combine(m_szSavePath, szPicName);
                if (File.Exists(szFrom) && (!File.Exists(szTo)))
                {
                    File.Copy(szFrom, szTo);
                }

                wqa.fAnswerName = dgvAnswerList.Rows[i].Cells["colAnswerName"].Value.ToString();
                wqa.fAnswerPic = szPicName;
                wqa.fAnswerText = dgvAnswerList.Rows[i].Cells["colTxt"].Value.ToString();
                wqa.fCreateDate = dgvAnswerList.Rows[i].Cells["colCreateDate"].Value.ToString();
                wqa.fWQID = wqid;

                cmd.CommandText = "INSERT INTO " + TabNameAnswer + " (" + "AnswerName, AnswerPic, AnswerText, CreateDate, WQID) " +
                              " VALUES (:fAnswerName, :fAnswerPic, :fAnswerText, :fCreateDate, :fWQID)";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("fAnswerName", System.Data.DbType.String).Value = wqa.fAnswerName;
                cmd.Parameters.Add("fAnswerPic", System.Data.DbType.String).Value = wqa.fAnswerPic;
                cmd.Parameters.Add("fAnswerText", System.Data.DbType.String).Value = wqa.fAnswerText;
                cmd.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = wqa.fCreateDate;
                cmd.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = wqa.fWQID;
                Result += cmd.ExecuteNonQuery();
            }
            return Result;
        }

        /// <summary>
        /// Follows the same pattern as the answer insert, for the concept list and its table.
        /// </summary>
        private int sqlInsertWQConceptByWQID(int wqid)
        {
            int Result = 0; //resutl of insertion
            if (dgvConceptList.Rows.Count <= 0) { return Result; }


            WQCONCEPTs wqa = default(WQCONCEPTs);

            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            for (int i = 0; i < dgvConceptList.Rows.Count; i++)
            {
                string szFrom = dgvConceptList.Rows[i].Cells["colPic"].Value.ToString();
                string szPicName = Path.GetFileName(szFrom);
                string szTo = Path.Combine(m_szSavePath, szPicName);
                if (File.Exists(szFrom) && (!File.Exists(szTo)))
                {
                    File.Copy(szFrom, szTo);
                }

                wqa.fConceptName = dgvConceptList.Rows[i].Cells["colConceptName"].Value.ToString();
                wqa.fConceptPic = szPicName;
                wqa.fConceptText = dgvConceptList.Rows[i].Cells["colTxt"].Value.ToString();
                wqa.fCreateDate = dgvConceptList.Rows[i].Cells["colCreateDate"].Value.ToString();
                wqa.fWQID = wqid;

                cmd.CommandText = "INSERT INTO " + TabNameConceptList + " (" + "ConceptName, ConceptPic, ConceptText, CreateDate, WQID) " +
                              " VALUES (:fConceptName, :fConceptPic, :fConceptText, :fCreateDate, :fWQID)";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("fConceptName", System.Data.DbType.String).Value = wqa.fConceptName;
                cmd.Parameters.Add("fConceptPic", System.Data.DbType.String).Value = wqa.fConceptPic;
                cmd.Parameters.Add("fConceptText", System.Data.DbType.String).Value = wqa.fConceptText;
                cmd.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = wqa.fCreateDate;
                cmd.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = wqa.fWQID;
                Result += cmd.ExecuteNonQuery();
            }
            return Result;
        }


        /// <summary>
        /// Similar rows copy no file. They only link this record to another WQID.
        /// </summary>
        private int sqlInsertWQSimilarByWQID(int wqid)
        {
            int Result = 0; //resutl of insertion
            if (dgvSimilarList.Rows.Count <= 0) { return Result; }


            WQSIMILARs wqa = default(WQSIMILARs);

            SQLiteCommand cmd = sqlite_conn.CreateCommand();
            for (int i = 0; i < dgvSimilarList.Rows.Count; i++)
            {
                wqa.fSimilarName = dgvSimilarList.Rows[i].Cells["colSimilarName"].Value.ToString();
                // The id cell is parsed with Convert.ToInt32, so a non-numeric value throws
                // FormatException and stops the loop. Rows already inserted stay in the table.
                wqa.fSimilarWQID = Convert.ToInt32(dgvSimilarList.Rows[i].Cells["colSimilarWQID"].Value.ToString());
                wqa.fCreateDate = dgvSimilarList.Rows[i].Cells["colCreateDate"].Value.ToString();
                wqa.fWQID = wqid;

                cmd.CommandText = "INSERT INTO " + TabNameSimilar + " (" + "SimilarName, SimilarWQID, CreateDate, WQID) " +
                              " VALUES (:fSimilarName, :fSimilarWQID, :fCreateDate, :fWQID)";
                cmd.Parameters.Clear();
                cmd.Parameters.Add("fSimilarName", System.Data.DbType.String).Value = wqa.fSimilarName;
                cmd.Parameters.Add("fSimilarWQID", System.Data.DbType.Int32).Value = wqa.fSimilarWQID;
                cmd.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = wqa.fCreateDate;
                cmd.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = wqa.fWQID;
                Result += cmd.ExecuteNonQuery();

            }
            return Result;
        }



        //儲存記錄
        private void btnCropPictureSave_Click(object sender, EventArgs e)
        {
            DialogResult MBoxResult = DialogResult.Yes;

            // Without a cropped picture nothing is saved, since ExportWQPic and the main row both
            // depend on it.
            if (PB_CropPicture.Image == null)
            {
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT10"), m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return;
            }

            MBoxResult = MessageBox.Show(m_ResLang.GetString("MAIN_ALERT11"), m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo);

            // Declining the confirmation leaves the form exactly as it was.
            if (MBoxResult == DialogResult.No) return;
            //存檔動作
            CropPictureSave();
            // After a save the layout goes back to style 0 and a tab's pending Add is dropped. The
            // buttons are enabled only when a device is listed.
            m_nAddtoMode = 0;
            fUIStyle = 0;
            SwitchUIProportion();
            if (COMBO_DEVICE_LIST.Items.Count > 0) { setBtnEnable(true); }
        }

        //截圖內容存檔
        private int CropPictureSave()
        {

            // These add-button handlers run first so that the content shown in a pane is pushed
            // into its list before the lists are saved, unless the list has rows and its Tag holds
            // what the pane showed when last added or picked from the list (then it is a row).
            if (dgvAttachList.Rows.Count == 0 || dgvAttachList.Tag != PB_WQAttach.Image) btnAddWQAttach_Click(null, null);
            // Tuple.Equals compares each item with Equals. The image therefore matches only when
            // it is the same object, and the text matches by value. The same picture with edited
            // text counts as new content and is added again.
            if (dgvAnswerList.Rows.Count == 0 || !Tuple.Create(PB_AnswerPic.Image, rtboxAnswerText1.Text).Equals(dgvAnswerList.Tag)) btnAddAnswer_Click(null, null);
            if (dgvConceptList.Rows.Count == 0 || !Tuple.Create(PB_ConceptPic.Image, rtboxConceptText.Text).Equals(dgvConceptList.Tag)) btnConceptAdd_Click(null, null);
            

            // The timestamp is set just before ExportWQPic, which names the file from it.
            m_SavePicDT = DateTime.Now;
            ExportWQPic();
            int newWQID = -1;
            // The child lists are inserted only when the main insert reports a row. The JPEG has
            // already been written either way.
            if (sqlInsertRecordNew2() > 0)
            {
                newWQID = sqlGetNewWQID();
                sqlInsertWQAttachByWQID(newWQID);
                sqlInsertWQAnswerByWQID(newWQID);
                sqlInsertWQConceptByWQID(newWQID);
                sqlInsertWQSimilarByWQID(newWQID);

                //存檔完成後跳出提示訊息
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT12"), m_ResLang.GetString("MAIN_GENERAL_SAVE"), MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT13"), m_ResLang.GetString("MAIN_GENERAL_SAVE"), MessageBoxButtons.OK);
            }

            // The form is reset and 1 is returned whether the insert succeeded or failed.
            ResetCurrentRecord(1);//重設目前作學習管家頁資料
            return 1;
        }


        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The bottom bar's button searches the bottom box's text, as Enter there does.
            if (sender == btnSearch) TSTB_Search.Text = tboxSearch.Text;
            // A new result window replaces the field on each search. ShowDialog blocks until the
            // user closes it.
            frmSearchResultWindow = new frmSearchResult(this, TSTB_Search.Text, 1);
            frmSearchResultWindow.ShowDialog();
        }

        private void Search_TSMI_Export_Click(object sender, EventArgs e)
        {
            // Runs only on Yes. The archive goes to the desktop and the folder holding it is
            // opened afterwards.
            if (MessageBox.Show(m_ResLang.GetString("MAIN_ALERT25"), m_ResLang.GetString("MAIN_ALERT27"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string szBackupPath = Path.Combine(m_szTmpPath, "MyeCoachData");
                if (!Directory.Exists(szBackupPath))
                {
                    Directory.CreateDirectory(szBackupPath);
                }
                else
                {
                    // Only files directly inside the existing staging folder are deleted. Its
                    // subfolders are left alone.
                    DirectoryInfo info = new DirectoryInfo(szBackupPath);
                    foreach (FileInfo fi in info.GetFiles())
                    {
                        fi.Delete();
                    }
                }

                // Zip File
                string szZipFileTo = Path.Combine(Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)).FullName, "MyeCoachData-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".bak");
                // Directory.CreateDirectory returns the desktop folder whether or not it already
                // existed, which supplies FullName. The seconds in the name make a clash unlikely,
                // and an old archive of the same name is deleted first.
                if (File.Exists(szZipFileTo)) { File.Delete(szZipFileTo); }

                // The archive keeps the database at its root and the pictures under imgs.
                // Search_TSMI_Import_Click relies on this layout when it extracts into the
                // database folder and then reads imgs.
                using (ZipFile zip = new ZipFile())
                {
                    // add the database file into the root of the zip archive
                    zip.AddFile(m_szDBPath, "");
                    // add the saved pictures into the "imgs" directory in the archive
                    DirectoryInfo info = new DirectoryInfo(m_szSavePath);
                    // Only files directly in the save folder are added. Subfolders are not walked.
                    foreach (FileInfo fi in info.GetFiles())
                    {
                        zip.AddFile(fi.FullName, "imgs\\");
                    }
                    zip.Save(szZipFileTo);
                }

                MessageBox.Show(m_ResLang.GetString("MAIN_ALERT28") + " " + szZipFileTo, m_ResLang.GetString("MAIN_ALERT30"), MessageBoxButtons.OK);
                ShellOpen(Path.GetDirectoryName(szZipFileTo)); // i.e. "C:\Mydocuments\Pictures"

            }

        }

        private void Search_TSMI_Import_Click(object sender, EventArgs e)
        {
            // The connection is closed before the file dialog opens, so an extracted database can
            // overwrite the open file.
            if (MessageBox.Show(m_ResLang.GetString("MAIN_ALERT26"), m_ResLang.GetString("MAIN_ALERT27"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {                
                //close sql connect
                if ((sqlite_conn != null) && (sqlite_conn.State != ConnectionState.Closed))
                {
                    sqlite_conn.Close();
                }

                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                openFileDialog1.Filter = "backup files (*.bak)|*.bak";
                openFileDialog1.FilterIndex = 1;
                openFileDialog1.RestoreDirectory = true;

                // Cancelling, or picking a file whose name lacks MyeCoachData, skips the restore.
                // The connection still stays closed and InitialSQL still runs below.
                if (openFileDialog1.ShowDialog() == DialogResult.OK && openFileDialog1.FileName.Contains("MyeCoachData"))
                {
                    using (ZipFile zip1 = ZipFile.Read(openFileDialog1.FileName))
                    {

                        foreach (ZipEntry e2 in zip1)
                        {
                            // Entries that would resolve outside the database folder are skipped
                            // rather than extracted.
                            if (!IsEntryInsideFolder(Path.GetDirectoryName(m_szDBPath), e2.FileName))
                            {
                                continue;
                            }
                            // Existing files, the database included, are overwritten without
                            // asking.
                            e2.Extract(Path.GetDirectoryName(m_szDBPath), ExtractExistingFileAction.OverwriteSilently);
                        }

                    }

                    // A backup made with no saved pictures has no imgs folder, so an empty one is
                    // made. Pictures are moved into the save folder only when no file of that name
                    // exists there. An existing picture with the same name is kept, and the
                    // archived copy is dropped with the folder.
                    DirectoryInfo info3 = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(m_szDBPath), "imgs"));
                    foreach (FileInfo fi2 in info3.GetFiles())
                    {
                        if (!File.Exists(Path.Combine(m_szSavePath, fi2.Name)))
                        {
                            fi2.MoveTo(Path.Combine(m_szSavePath, fi2.Name));
                        }
                    }
                    DeleteDir(Path.Combine(Path.GetDirectoryName(m_szDBPath), "imgs"));
                    MessageBox.Show(m_ResLang.GetString("MAIN_ALERT29"), m_ResLang.GetString("MAIN_ALERT30"), MessageBoxButtons.OK);
                }

                // Repeats the earlier check, so InitialSQL always starts from a closed connection.
                if ((sqlite_conn != null) && (sqlite_conn.State != ConnectionState.Closed))
                {
                    sqlite_conn.Close();
                }
                InitialSQL();
            }
        }

        /// <summary>
        /// Resolves entryName against baseDir and accepts it only when the full result still begins
        /// with that folder. A null or empty baseDir means the current directory.
        /// </summary>
        private static bool IsEntryInsideFolder(string baseDir, string entryName)
        {
            try
            {
                string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                string target = Path.GetFullPath(Path.Combine(root, entryName));
                // Path.Combine returns a rooted entry unchanged, so an absolute entry also fails
                // here unless it lies under the root. Any exception from invalid path characters
                // is treated as outside.
                return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the files in the folder and then the folder itself, recursively. Every exception
        /// is swallowed. An empty path fails on the index and leaves nothing deleted.
        /// </summary>
        public void DeleteDir(string aimPath)
        {
            try
            {
                // 加上反斜杠
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                    aimPath += Path.DirectorySeparatorChar;
                // 刪除檔案
                foreach (string fileName in Directory.GetFiles(aimPath))
                {
                    // 删除目錄
                    if (Directory.Exists(fileName))
                    {
                        // Directory.GetFiles lists files only, so the recursive Directory.Delete
                        // below is what removes any subfolders.
                        DeleteDir(aimPath + Path.GetFileName(fileName));
                    }
                    // 否則直接Delete檔案
                    else
                    {
                        File.Delete(aimPath + Path.GetFileName(fileName));
                    }
                }

                //刪除檔案夾
                Directory.Delete(aimPath, true);
            }

            catch (Exception) // 異常處理
            {
            }
        }

        //按下[return] 鍵執行[搜尋]
        private void rtboxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Passing TSB_Search as the sender skips the tboxSearch copy in btnSearch_Click, so
            // the search uses TSTB_Search as typed.
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(TSB_Search, null);
            }
        }

        //尋找index的文字在Combobox中是第幾個
        int FindStringInComboBox(ComboBox cbox, string findstr)
        {
            int Result = -1;

            for (int i = 0; i < cbox.Items.Count; i++)
            {
                if (String.Compare(cbox.Items[i].ToString(), findstr) == 0)
                {
                    Result = i;
                }
            }

            return Result;
        }

        void tabPage2_Enter(object sender, EventArgs e)
        {
        }

        void tabPage1_Enter(object sender, EventArgs e)
        {
        }

        private void tsmSetOutputType_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Builds a one-item save menu wired to an empty handler. Select() only highlights that
        /// item. This must run before ctmsSaveMenu is shown.
        /// </summary>
        void CreateSaveMenu()
        {
            tsmSaveMenu[0] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_SAVE_ANSWER"), null, new EventHandler(tsmSetOutputType_Click));
            tsmSaveMenu[0].Select();

            ctmsSaveMenu = new ContextMenuStrip();
            ctmsSaveMenu.Items.AddRange(tsmSaveMenu);
        }

        private void tsmOnlineRegister_Click(object sender, EventArgs e)
        {
            //未啟動網路線上註冊功能
        }

        /// <summary>
        /// Each of these setting handlers opens a modal dialog that is handed this form.
        /// </summary>
        private void tsmSubjectSetting_Click(object sender, EventArgs e)
        {
            frmSubjectSet frmSS = new frmSubjectSet(this);
            frmSS.ShowDialog();
        }

        private void Setting_TSMI_KindReason_Click(object sender, EventArgs e)
        {
            frmKindReasonSet frmKS = new frmKindReasonSet(this);
            frmKS.ShowDialog();
        }

        private void tsmOutputSetting_Click(object sender, EventArgs e)
        {
            frmOutputProfileSet frmOS = new frmOutputProfileSet(this);
            frmOS.ShowDialog();
        }

        private void tsmSavePathSetting_Click(object sender, EventArgs e)
        {
            frmOutputPathSet frmOP = new frmOutputPathSet(this);
            frmOP.ShowDialog();
        }





        #region 選取掃描照片
        /// <summary>
        /// When the list has at least one selected item, copies every item's file, selected or not,
        /// from the path in its Tag into the scan folder, overwriting existing files. Nothing is
        /// copied when no item is selected.
        /// </summary>
        private void tsmScanPicSave_Click(object sender, EventArgs e)

        {
            if (lvScanList.Items.Count <= 0) { return; }


            string szFrom = "";
            string szTo = "";


            if (lvScanList.SelectedItems.Count > 0)
            {
                // All copies share one timestamp, which uses the 12-hour hh, and are told apart by
                // a four-digit index. The item at index 3 becomes ScanPic_<time>_0003.jpg.
                string szTempPicName = System.DateTime.Now.ToString("yyyy-MM-dd-hh-mm-sss");

                for (int i = 0; i < lvScanList.Items.Count; i++)
                {
                    szFrom = lvScanList.Items[i].Tag.ToString();
                    // A missing source file is skipped but still uses up its index, so the
                    // numbering can have gaps.
                    if (File.Exists(szFrom))
                    {

                        szTo = OutputPathScanPic + "\\ScanPic_" + szTempPicName + "_" + String.Format("{0:D4}", i) + ".jpg";
                        File.Copy(szFrom, szTo, true);
                    }
                }
            }

            // Opens the folder only when at least one copy happened. szTo then holds the path of
            // the last file copied.
            if (!string.IsNullOrEmpty(szTo))
            {
                ShellOpen(Path.GetDirectoryName(szTo)); // i.e. "C:\Mydocuments\Pictures"
            }

        }
        #endregion


        #region 關於
        private void tsmAbout_Click(object sender, EventArgs e)
        {
            // The package text is shown only when both the version and build keys are non-empty. A
            // version of 2.1 and a build of 15 give " V.2.1 build 15".
            string IniFile = "C:\\Windows\\B85U.ini";
            string p_VersionTxt = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            string p_PackageTxt = "";
            if (File.Exists(IniFile))
            {
                IniManager ini = new IniManager(IniFile);
                string Versionstr = ini.ReadIniFile("ScanfxSystem", "Package_Version", "");
                string Buildstr = ini.ReadIniFile("ScanfxSystem", "Package_Build", "");
                if (!string.IsNullOrEmpty(Versionstr)  && !string.IsNullOrEmpty(Buildstr))
                {                    
                    p_PackageTxt = " V." + Versionstr + " build " + Buildstr;
                }            
            }

            // The assembly's file version always follows in parentheses on a second line, even
            // when no package text was found.
            MessageBox.Show(m_ResLang.GetString("MAIN_GENERAL_NAME") + p_PackageTxt + "\n(" + p_VersionTxt + ")", m_ResLang.GetString("MAIN_GENERAL_ABOUT"), MessageBoxButtons.OK);
        }

        #endregion




    }

}
