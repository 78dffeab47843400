/*
 * Handles the search-result form's grid events, its export buttons, saving an edited question,
 * layout on resize and the cascading filter lists. To edit a name, the review grid's edit column
 * unlocks the grid and starts editing the name cell. CellBeginEdit stores the old text in
 * fPrevCellValue, which the review and similar grids share, and cancels edits on other columns.
 * CellEndEdit writes to the database and reloads the list only when the text changed. The export
 * buttons copy the ticked WQIDs into _F1.CurrOutputWQID before calling the main form's export.
 * Save writes the question and its related rows through _F1.sqlUpdateRecord, saves its pictures as
 * JPEG files and closes the form. While the header checkboxes set every row, a flag keeps
 * CellValueChanged from running for each row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Security.Policy;
using DrariRen;
using System.Data.SQLite;

namespace DrariRen
{
    public partial class frmSearchResult : Form
    {
        #region -- DataGridView Event --
        /// <summary>
        /// Only the SimilarName column may enter edit mode; its current text goes into
        /// fPrevCellValue so CellEndEdit can tell whether anything changed.
        /// </summary>
        private void dgvSimilarList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView theDGV = (DataGridView)sender;
            // 只有題目名稱欄位才允許修改，否則取消Edit動作。
            if ((theDGV.Columns[e.ColumnIndex].Name == "SimilarName") )
            {
                fPrevCellValue = theDGV.Rows[e.RowIndex].Cells["SimilarName"].Value.ToString();
            }
            else
            {
                e.Cancel = true;
                // Any other column cancels the edit and makes the whole grid read-only, so later
                // edits need the grid unlocked again.
                theDGV.ReadOnly = true;
            }
        }

        /// <summary>
        /// Reads the edited row's ids and name, then compares the name with the text saved at edit
        /// start before touching the database.
        /// </summary>
        private void dgvSimilarList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView theDGV = (DataGridView)sender;
            string fSIMID = theDGV.Rows[e.RowIndex].Cells["SIMID"].Value.ToString();
            string fSimilarName = theDGV.Rows[e.RowIndex].Cells["SimilarName"].Value.ToString();
            string fSimilarWQID = theDGV.Rows[e.RowIndex].Cells["SimilarWQID"].Value.ToString();
            string fWQID = theDGV.Rows[e.RowIndex].Cells["WQID"].Value.ToString();

            // For example, if the old name was "Q1" and the committed text is still "Q1", nothing
            // is written and the list is not reloaded.
            if (fPrevCellValue != fSimilarName)
            {
                sqlUpdateWQSimilarByWQID(fSIMID, fSimilarName, fSimilarWQID, fWQID);
                // Reloading the list for the row's WQID makes the grid show what the database now
                // holds after the update.
                LoadWQSimilarListFromDB(fWQID);
            }
        }
        /// <summary>
        /// for insertWQReviewByWQID
        /// </summary>
        private int sqlInsertWQReviewByWQID(string wqid)
        {
            int rc = 0;

            // An empty id returns 0 at once, and no command is run.
            if (wqid.Length <= 0)
                return rc;

            rc = sqlite_conn.CreateCommand().ExecuteNonQuery();
            return rc;
        }

        /// <summary>
        /// deleteWQReviewByWQID
        /// </summary>
        private int sqlDeleteWQReviewByWQID(string tid)
        {
            int rc = 0;

            // The code does not treat the grid's last row as a data row (the click handler skips
            // it too), so Count - 1 is the number of data rows. With one row or none, this returns
            // 0 and deletes nothing.
            if ((dgvReviewList.Rows.Count - 1) <= 0)
                return rc;

            SQLiteCommand command = sqlite_conn.CreateCommand();
            // Only the table name is joined into the SQL text; the REVID value is bound as the
            // :fREVID parameter. The row is matched on REVID alone.
            command.CommandText = "DELETE From " + DBTableWQReview + " Where REVID=:fREVID";
            command.Parameters.Add("fREVID", System.Data.DbType.String).Value = tid;
            rc = command.ExecuteNonQuery();
            return rc;
        }

        private int sqlUpdateWQReviewByWQID(string tid, string tname, string timpo, string tmast, string wqid)
        {
            int rc = 0;

            // Same guard as the delete: with no data rows the method returns 0 without running
            // SQL.
            if ((dgvReviewList.Rows.Count - 1) <= 0)
                return rc;

            SQLiteCommand command = sqlite_conn.CreateCommand();
            // Sets only ReviewName on the row whose REVID equals tid and returns the affected row
            // count.
            command.CommandText = "Update  " + DBTableWQReview + " SET ReviewName=:fReviewName" + "  Where REVID=:fREVID";
            command.Parameters.Add("fReviewName", System.Data.DbType.String).Value = tname;
            command.Parameters.Add("fREVID", System.Data.DbType.String).Value = tid;
            rc = command.ExecuteNonQuery();
            return rc;
        }

        /// <summary>
        /// Turns a click on the delete or edit button column of the review grid into a delete or an
        /// in-place rename.
        /// </summary>
        private void dgvReviewList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView theDGV = (DataGridView)sender;
            // 如果未點選任何欄位則離開
            if (theDGV.CurrentCell == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;

            // 沒有資料則離開
            if (theDGV.Rows[e.RowIndex].Cells[0].Value == null)
                return;

            // 點選最後一列時，直接離開。
            if (e.RowIndex >= (theDGV.Rows.Count - 1)) return;

            string fReviewID = theDGV.Rows[e.RowIndex].Cells["REVID"].Value.ToString();
            string fReviewName = theDGV.Rows[e.RowIndex].Cells["ReviewName"].Value.ToString();
            string fReviewImportance = theDGV.Rows[e.RowIndex].Cells["ReviewImportance"].Value.ToString();
            string fReviewMastery = theDGV.Rows[e.RowIndex].Cells["ReviewMastery"].Value.ToString();
            string fCreateDate = theDGV.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();
            string fWQID = theDGV.Rows[e.RowIndex].Cells["WQID"].Value.ToString();

            // The clicked cell is compared with the named cell of the same row to find which
            // button column was hit. For example, clicking colDel on a row deletes that row's
            // REVID.
            if (theDGV.Rows[e.RowIndex].Cells[e.ColumnIndex] == theDGV.Rows[e.RowIndex].Cells["colDel"])
            {
                //---- colDel ----
                sqlDeleteWQReviewByWQID(fReviewID);
                // The list is reloaded for the row's WQID so the deleted row disappears from the
                // grid.
                LoadWQReviewListFromDB(fWQID);
            }
            else if (theDGV.Rows[e.RowIndex].Cells[e.ColumnIndex] == theDGV.Rows[e.RowIndex].Cells["colEdit"])
            {
                //---- colEdit ----
                theDGV.ReadOnly = false;
                // ReadOnly must be cleared before BeginEdit, because a read-only cell will not
                // enter edit mode. Making ReviewName the current cell makes CellBeginEdit see that
                // column and keep the edit.
                theDGV.Focus();
                theDGV.CurrentCell = theDGV.Rows[e.RowIndex].Cells["ReviewName"];
                // BeginEdit(true) selects all of the cell's text in the editing control.
                theDGV.BeginEdit(true);
            }
        }

        /// <summary>
        /// Same rule as the similar grid: only ReviewName may be edited, and its old value is saved
        /// in the shared fPrevCellValue.
        /// </summary>
        private void dgvReviewList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView theDGV = (DataGridView)sender;
            // 只有題目名稱欄位才允許修改，否則取消Edit動作。
            if ((theDGV.Columns[e.ColumnIndex].Name == "ReviewName"))
            {
                fPrevCellValue = theDGV.Rows[e.RowIndex].Cells["ReviewName"].Value.ToString();
            }
            else
            {
                e.Cancel = true;
                // Cancelling on another column also locks the grid again, undoing the unlock done
                // by the edit button.
                theDGV.ReadOnly = true;
            }
        }

        private void tpageReview_Layout(object sender, LayoutEventArgs e)
        {
            // ConvertImpoMastShowValue is applied to dgvReviewList every time the review tab page
            // lays out.
            ConvertImpoMastShowValue(dgvReviewList);
        }

        /// <summary>
        /// Reads the edited review row and writes it back only if the name differs from the value
        /// stored at edit start.
        /// </summary>
        private void dgvReviewList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView theDGV = (DataGridView)sender;
            string fReviewID = theDGV.Rows[e.RowIndex].Cells["REVID"].Value.ToString();
            string fReviewName = theDGV.Rows[e.RowIndex].Cells["ReviewName"].Value.ToString();
            string fReviewImportance = theDGV.Rows[e.RowIndex].Cells["ReviewImportance"].Value.ToString();
            string fReviewMastery = theDGV.Rows[e.RowIndex].Cells["ReviewMastery"].Value.ToString();
            string fCreateDate = theDGV.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();
            string fWQID = theDGV.Rows[e.RowIndex].Cells["WQID"].Value.ToString();

            // An unchanged name skips both the update and the reload.
            if (fPrevCellValue != fReviewName)
            {
                sqlUpdateWQReviewByWQID(fReviewID, fReviewName, fReviewImportance, fReviewMastery, fWQID);
                LoadWQReviewListFromDB(fWQID);
            }
        }

        /// <summary>
        /// Clears every slot of _F1.CurrOutputWQID up to getMAX_OUTPUT_COUNT(), then packs the
        /// ticked rows' WQIDs into consecutive slots from 0 and runs the main form's export
        /// handler.
        /// </summary>
        private void btn_OutputExamAnswer_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            //先溝通出Output到Form1
            for (int i = 0; i < _F1.getMAX_OUTPUT_COUNT(); i++)
                _F1.CurrOutputWQID[i] = "";

            // Index only advances for ticked rows. For example, if rows 0 and 2 are ticked and row
            // 1 is not, slots 0 and 1 get their WQIDs and every later slot stays "".
            int Index = 0;
            for (int i = 0; i < this.dgvOutputList.Rows.Count; i++)
            {
                // Rows whose WQID cell is null are skipped before their IsSelected cell is read.
                if (dgvOutputList.Rows[i].Cells["WQID"].Value != null)
                {
                    // The IsSelected value is parsed from its text, so it must read as "True" or
                    // "False" for bool.Parse to succeed.
                    if (bool.Parse(dgvOutputList.Rows[i].Cells["IsSelected"].Value.ToString()))
                        _F1.CurrOutputWQID[Index++] = dgvOutputList.Rows[i].Cells["WQID"].Value.ToString();
                }
            }

            // The main form's export click handler is called directly, with null sender and
            // arguments.
            _F1.btnExport_Click(null, null);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills CurrOutputWQID exactly as the exam-and-answer button does, then calls
        /// _F1.ExportDoc(1) instead of the export click handler.
        /// </summary>
        private void btn_outputWQonly_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // 溝通 output 的 試題資料到 Main Form 中來
            for (int i = 0; i < _F1.getMAX_OUTPUT_COUNT(); i++)
                _F1.CurrOutputWQID[i] = "";

            int Index = 0;
            for (int i = 0; i < this.dgvOutputList.Rows.Count; i++)
            {
                if (dgvOutputList.Rows[i].Cells["WQID"].Value != null)
                {
                    if (bool.Parse(dgvOutputList.Rows[i].Cells["IsSelected"].Value.ToString()))
                        _F1.CurrOutputWQID[Index++] = dgvOutputList.Rows[i].Cells["WQID"].Value.ToString();
                }
            }

            // 執行 output 
            _F1.ExportDoc(1);
            this.Cursor = Cursors.Default;
        }

        private void pboxFilterImportance_MouseUp(object sender, MouseEventArgs e)
        {
            // A release only counts when StarMousedown was set by an earlier press. The release
            // point is kept in StarEndpoint and the flag is cleared, so a second release without a
            // press does nothing.
            if (StarMousedown)
            {
                StarEndpoint = e.Location;
                StarMousedown = false;
            }
        }

        private void pboxFilterMastery_MouseUp(object sender, MouseEventArgs e)
        {
            // Same as the importance picture: both pictures share StarMousedown and StarEndpoint.
            if (StarMousedown)
            {
                StarEndpoint = e.Location;
                StarMousedown = false;
            }
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds CurrOutputWQID from every row after rows are added. Unlike the export buttons,
        /// it ignores IsSelected and writes each WQID at its own row index.
        /// </summary>
        private void dgvOutputList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            //先溝通出Output到Form1
            for (int i = 0; i < _F1.getMAX_OUTPUT_COUNT(); i++)
                _F1.CurrOutputWQID[i] = "";

            for (int i = 0; i < this.dgvOutputList.Rows.Count; i++)
            {
                // A row with a null WQID leaves its slot "". For example, rows "12" and "15" plus
                // an empty last row fill slots 0 and 1 and leave slot 2 empty.
                if (dgvOutputList.Rows[i].Cells["WQID"].Value != null)
                    _F1.CurrOutputWQID[i] = dgvOutputList.Rows[i].Cells["WQID"].Value.ToString();
            }
        }

        /// <summary>
        /// Same rebuild after removal, so the slots shift up to match the rows that remain.
        /// </summary>
        private void dgvOutputList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            //先溝通出Output到Form1
            for (int i = 0; i < _F1.getMAX_OUTPUT_COUNT(); i++)
                _F1.CurrOutputWQID[i] = "";

            for (int i = 0; i < this.dgvOutputList.Rows.Count; i++)
            {
                if (dgvOutputList.Rows[i].Cells["WQID"].Value != null)
                    _F1.CurrOutputWQID[i] = dgvOutputList.Rows[i].Cells["WQID"].Value.ToString();
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the question shown in dgvRecord and its related rows. All later writes run only if
        /// the main UPDATE reports more than 0 rows. The form closes on both outcomes.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            btnCopy.Enabled = true;
            btnEdit.Enabled = true;
            btnDelete.Enabled = true;
            btnSave.Enabled = true;

            // Leaving edit mode clears m_bEditMode and disables the picture edit buttons before
            // anything is written.
            setEditEnable(false);

            // 取得目前顯示的試題 Table 編號
            int iWQID = Convert.ToInt32(dgvRecord.Rows[CurrRowIndex].Cells["WQID"].Value);

            //update 試題
            SQLiteCommand command = sqlite_conn.CreateCommand();
            // The question row is chosen by the WQID in dgvRecord at CurrRowIndex. The table name
            // is joined into the SQL and every value is bound as a parameter.
            command.CommandText = "UPDATE " + _F1.TableNameWQ + " SET Grade = :fGrade, Subject = :fSubject, PicTag = :fPicTag, WQSource = :fWQSource, WQTopic = :fWQTopic, WQReason = :fWQReason," +
                                                              " WQImportance = :fWQImportance, WQMastery = :fWQMastery, WQType = :fWQType, WQKind = :fWQKind WHERE WQID = :fWQID";
            // A combo gives its text only when it has items; an empty list writes "" to the
            // column.
            command.Parameters.Add("fGrade", System.Data.DbType.String).Value = (cboxGrade.Items.Count > 0) ? cboxGrade.Text : "";
            command.Parameters.Add("fSubject", System.Data.DbType.String).Value = (cboxSubject.Items.Count > 0) ? cboxSubject.Text : "";
            command.Parameters.Add("fPicTag", System.Data.DbType.String).Value = rtboxPictureTag.Text;
            command.Parameters.Add("fWQSource", System.Data.DbType.String).Value = (cboxWQSource.Items.Count > 0) ? cboxWQSource.Text : "";
            command.Parameters.Add("fWQTopic", System.Data.DbType.String).Value = (cboxWQTopic.Items.Count > 0) ? cboxWQTopic.Text : "";
            command.Parameters.Add("fWQReason", System.Data.DbType.String).Value = (cboxWQReason.Items.Count > 0) ? cboxWQReason.Text : "";
            // Rating bar values are doubled and then truncated to int: a rating of 3.5 stores 7,
            // and 2.25 stores 4 (from 4.5).
            command.Parameters.Add("fWQImportance", System.Data.DbType.Int32).Value = (int)((this.m_rbarWQEditImportant.GetRateValue()) * 2);
            command.Parameters.Add("fWQMastery", System.Data.DbType.Int32).Value = (int)((this.m_rbarWQEditMastery.GetRateValue()) * 2);
            command.Parameters.Add("fWQType", System.Data.DbType.String).Value = (cboxWQType.Items.Count > 0) ? cboxWQType.Text : "";
            command.Parameters.Add("fWQKind", System.Data.DbType.String).Value = (cboxWQKind.Items.Count > 0) ? cboxWQKind.Text : "";
            command.Parameters.Add("fWQID", System.Data.DbType.String).Value = iWQID.ToString();

            // The returned count decides the branch: more than 0 runs the related-row rewrites,
            // anything else only shows the failure message.
            int answer = _F1.sqlUpdateRecord(command);

            if (answer > 0)
            {
                //  update WQAttach
                // 先刪掉該題的 WQAttach
                command = sqlite_conn.CreateCommand();
                // Save rewrites the first attachment, answer and concept row (the one shown) by
                // deleting it and inserting it afresh under the same id, and every similar row by
                // deleting and inserting it again; the other rows stay as they are.
                command.CommandText = "DELETE FROM " + _F1.TabNameAttach + " WHERE WQID = :fWQID AND ATTID = :fATTID";
                command.Parameters.Add("fWQID", System.Data.DbType.String).Value = iWQID.ToString();
                // With an empty attachment grid, ATTID is bound as DBNull. In SQL, ATTID = NULL
                // matches no row, so the delete removes nothing.
                command.Parameters.Add("fATTID", System.Data.DbType.Int64).Value = (dgvAttachList.Rows.Count > 0) ? dgvAttachList.Rows[0].Cells["ATTID"].Value : DBNull.Value;
                answer = _F1.sqlUpdateRecord(command);

                //將pb_WQAttach.Image 存成檔名加 init + curr time，並給予一個AttachPic值，之後updateDB
                System.IO.FileStream opfs = null;
                EncoderParameters encoderParams = new EncoderParameters(1);
                // Quality 100 is used for all three JPEG writes below.
                encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
                string attachname = "";

                // An existing AttachPic name from the first row is reused, so saving overwrites
                // that same file. Otherwise, if a picture is shown, a new name is built from "WQ_"
                // and the current time formatted yyyy-MM-dd-HH-mm-ss. With neither, attachname
                // stays "".
                if (dgvAttachList.Rows.Count > 0 && !string.IsNullOrEmpty(dgvAttachList.Rows[0].Cells["AttachPic"].Value.ToString()))
                {
                    attachname = System.IO.Path.Combine(_F1.m_szSavePath, dgvAttachList.Rows[0].Cells["AttachPic"].Value.ToString());
                }
                else if (PB_WQAttach.Image != null)
                {
                    attachname = System.IO.Path.Combine(_F1.m_szSavePath, "WQ_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg");
                }

                // 建立新的 WQAttach in DB
                command.CommandText = "INSERT INTO " + _F1.TabNameAttach + " (ATTID, AttachName, AttachPic, CreateDate, WQID) " +
                                                                " VALUES (:fATTID, :fAttachName, :fAttachPic, :fCreateDate, :fWQID)";
                // Only the first row of each attachment, answer and concept grid is written back;
                // with no row, a new one is added.
                command.Parameters.Add("fAttachName", System.Data.DbType.String).Value = (dgvAttachList.Rows.Count > 0) ? dgvAttachList.Rows[0].Cells["AttachName"].Value.ToString() : "";
                // Only the file name is stored, not the save folder. With no picture the column
                // gets "", even if the grid row had a name.
                command.Parameters.Add("fAttachPic", System.Data.DbType.String).Value = (PB_WQAttach.Image == null) ? "" : System.IO.Path.GetFileName(attachname);
                command.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = (dgvAttachList.Rows.Count > 0) ? dgvAttachList.Rows[0].Cells["CreateDate"].Value.ToString() : "";
                command.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = iWQID;
                // fATTID is not added again because this is the same command object used for the
                // DELETE, so the ATTID bound there is reused by the INSERT.
                answer += _F1.sqlUpdateRecord(command);

                //  update WQAnswer
                command = sqlite_conn.CreateCommand();
                command.CommandText = "DELETE FROM " + _F1.TabNameAnswer + " WHERE WQID = :fWQID AND ANSID = :fANSID";
                command.Parameters.Add("fWQID", System.Data.DbType.String).Value = iWQID.ToString();
                // Same DBNull rule as the attachment: with no answer row, nothing is deleted.
                command.Parameters.Add("fANSID", System.Data.DbType.Int64).Value = (dgvAnswerList.Rows.Count > 0) ? dgvAnswerList.Rows[0].Cells["ANSID"].Value : DBNull.Value;
                answer = _F1.sqlUpdateRecord(command);

                // The attachment picture is written here, after the answer delete. The image is
                // copied into a new Bitmap and saved as JPEG to attachname; FileInfo.Create
                // creates the file or overwrites an existing one.
                if (PB_WQAttach.Image != null)
                {
                    Bitmap synimg = new Bitmap(PB_WQAttach.Image);
                    System.IO.FileInfo opfi = new System.IO.FileInfo(attachname);
                    opfs = opfi.Create();
                    synimg.Save(opfs, GetEncoder(ImageFormat.Jpeg), encoderParams);
                    // The stream is closed and the bitmap disposed after each write, before the
                    // next file is opened.
                    opfs.Close();
                    synimg.Dispose();
                    opfs = null;
                }

                command = sqlite_conn.CreateCommand();
                string answername1 = "";

                // The answer file name follows the same rule as the attachment, with the prefix
                // "AnsPic1_".
                if (dgvAnswerList.Rows.Count > 0 && !string.IsNullOrEmpty(dgvAnswerList.Rows[0].Cells["AnswerPic"].Value.ToString()))
                {
                    answername1 = System.IO.Path.Combine(_F1.m_szSavePath, dgvAnswerList.Rows[0].Cells["AnswerPic"].Value.ToString());
                }
                else if (PB_AnswerPic.Image != null)
                {
                    answername1 = System.IO.Path.Combine(_F1.m_szSavePath, "AnsPic1_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg");
                }

                // 建立新的答案 in DB
                command.CommandText = "INSERT INTO " + _F1.TabNameAnswer + " (ANSID, AnswerName, AnswerPic, AnswerText, CreateDate, WQID) " +
                                                    "VALUES (:fANSID, :fAnswerName, :fAnswerPic, :fAnswerText, :fCreateDate, :fWQID)";
                // The answer goes back in under the same ANSID read from the first row, or DBNull
                // when the grid is empty.
                command.Parameters.Add("fANSID", System.Data.DbType.Int64).Value = (dgvAnswerList.Rows.Count > 0) ? dgvAnswerList.Rows[0].Cells["ANSID"].Value : DBNull.Value;
                command.Parameters.Add("fAnswerName", System.Data.DbType.String).Value = (dgvAnswerList.Rows.Count > 0) ? dgvAnswerList.Rows[0].Cells["AnswerName"].Value.ToString() : "";
                command.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = (dgvAnswerList.Rows.Count > 0) ? dgvAnswerList.Rows[0].Cells["CreateDate"].Value.ToString() : "";
                command.Parameters.Add("fAnswerPic", System.Data.DbType.String).Value = (PB_AnswerPic.Image == null) ? "" : System.IO.Path.GetFileName(answername1);
                // The answer text comes from the rich text box, not from the grid row.
                command.Parameters.Add("fAnswerText", System.Data.DbType.String).Value = rtboxAnswerText.Text;
                command.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = iWQID;
                answer += _F1.sqlUpdateRecord(command);

                // 刪除目前WQID的ConceptList
                command = sqlite_conn.CreateCommand();
                command.CommandText = "DELETE FROM " + _F1.TabNameConceptList + " WHERE WQID = :fWQID AND CONID = :fCONID";
                command.Parameters.Add("fWQID", System.Data.DbType.String).Value = iWQID.ToString();
                // With no concept row, CONID is bound as DBNull and nothing is deleted.
                command.Parameters.Add("fCONID", System.Data.DbType.Int64).Value = (dgvConceptList.Rows.Count > 0) ? dgvConceptList.Rows[0].Cells["CONID"].Value : DBNull.Value;
                answer = _F1.sqlUpdateRecord(command);

                // The answer picture is written only when PB_AnswerPic shows an image; otherwise
                // no file is created.
                if (PB_AnswerPic.Image != null)
                {
                    Bitmap synimg = new Bitmap(PB_AnswerPic.Image);
                    System.IO.FileInfo opfi = new System.IO.FileInfo(answername1);
                    opfs = opfi.Create();
                    synimg.Save(opfs, GetEncoder(ImageFormat.Jpeg), encoderParams);
                    opfs.Close();
                    synimg.Dispose();
                    opfs = null;
                }

                // 建立新的WQID的ConceptList
                command = sqlite_conn.CreateCommand();
                string conceptname = "";

                // The concept file name follows the same rule, with the prefix "ConceptPic_".
                if (dgvConceptList.Rows.Count > 0 && !string.IsNullOrEmpty(dgvConceptList.Rows[0].Cells["ConceptPic"].Value.ToString()))
                {
                    conceptname = System.IO.Path.Combine(_F1.m_szSavePath, dgvConceptList.Rows[0].Cells["ConceptPic"].Value.ToString());
                }
                else if (PB_ConceptPic.Image != null)
                {
                    conceptname = System.IO.Path.Combine(_F1.m_szSavePath, "ConceptPic_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg");
                }

                // 建立新的 concept in DB
                command.CommandText = "INSERT INTO " + _F1.TabNameConceptList + " (CONID, ConceptName, ConceptPic, ConceptText, CreateDate, WQID) " +
                                                                " VALUES (:fCONID, :fConceptName, :fConceptPic, :fConceptText, :fCreateDate, :fWQID)";
                command.Parameters.Add("fCONID", System.Data.DbType.Int64).Value = (dgvConceptList.Rows.Count > 0) ? dgvConceptList.Rows[0].Cells["CONID"].Value : DBNull.Value;
                command.Parameters.Add("fConceptName", System.Data.DbType.String).Value = (dgvConceptList.Rows.Count > 0) ? dgvConceptList.Rows[0].Cells["ConceptName"].Value.ToString() : "";
                command.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = (dgvConceptList.Rows.Count > 0) ? dgvConceptList.Rows[0].Cells["CreateDate"].Value.ToString() : "";
                // As with the other two pictures, ConceptPic is "" when no image is shown.
                command.Parameters.Add("fConceptPic", System.Data.DbType.String).Value = (PB_ConceptPic.Image == null) ? "" : System.IO.Path.GetFileName(conceptname);
                command.Parameters.Add("fConceptText", System.Data.DbType.String).Value = rtboxConceptText.Text;
                command.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = iWQID;
                answer += _F1.sqlUpdateRecord(command);

                // 刪除目前WQID的 Similar WQ
                command = sqlite_conn.CreateCommand();
                // Unlike the three deletes above, this one removes every similar row of the
                // question, not just one id.
                command.CommandText = "DELETE FROM " + _F1.TabNameSimilar + " WHERE WQID = :fWQID";
                command.Parameters.Add("fWQID", System.Data.DbType.String).Value = iWQID.ToString();
                answer = _F1.sqlUpdateRecord(command);

                // The concept picture is written after the similar rows are deleted and before
                // they are inserted again.
                if (PB_ConceptPic.Image != null)
                {
                    Bitmap synimg = new Bitmap(PB_ConceptPic.Image);
                    System.IO.FileInfo opfi = new System.IO.FileInfo(conceptname);
                    opfs = opfi.Create();
                    synimg.Save(opfs, GetEncoder(ImageFormat.Jpeg), encoderParams);
                    opfs.Close();
                    synimg.Dispose();
                    opfs = null;
                }


                // 建立新的 dgvSimilarList 內容 to WQID
                command = sqlite_conn.CreateCommand();
                // Inserts one row for each grid row. SimilarWQID is converted from the cell's text
                // with Convert.ToInt32, which throws a FormatException on non-numeric text.
                for (int i = 0; i < dgvSimilarList.Rows.Count; i++)
                {
                    // 建立 dgvSimilarList into DB
                    command.CommandText = "INSERT INTO " + _F1.TabNameSimilar + " (SimilarName, SimilarWQID, CreateDate, WQID) " +
                                                                    " VALUES (:fSimilarName, :fSimilarWQID, :fCreateDate, :fWQID)";
                    command.Parameters.Add("fSimilarName", System.Data.DbType.String).Value = dgvSimilarList.Rows[i].Cells["SimilarName"].Value.ToString();
                    command.Parameters.Add("fSimilarWQID", System.Data.DbType.Int32).Value = Convert.ToInt32(dgvSimilarList.Rows[i].Cells["SimilarWQID"].Value.ToString());
                    command.Parameters.Add("fCreateDate", System.Data.DbType.String).Value = dgvSimilarList.Rows[i].Cells["CreateDate"].Value.ToString();
                    command.Parameters.Add("fWQID", System.Data.DbType.Int32).Value = iWQID;
                    answer += _F1.sqlUpdateRecord(command);

                }


                // reload Form 直接呼叫 search Button's Event
                MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT12"), FormMain.m_ResLang.GetString("MAIN_GENERAL_SAVE"), System.Windows.Forms.MessageBoxButtons.OK);
                // Rerunning the search handler refreshes the result list with the saved values.
                btnSearch_Click(null, null);
            }
            else
            {
                // The failure message is shown when the question UPDATE reported 0 rows; no
                // related rows are touched.
                MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT13"), FormMain.m_ResLang.GetString("MAIN_GENERAL_SAVE"), System.Windows.Forms.MessageBoxButtons.OK);
            }

            // m_bJustDelete is set and the form closes on both the success and the failure path.
            this.m_bJustDelete = true;
            this.Close();
        }

        /// <summary>
        /// Scans the codecs from ImageCodecInfo.GetImageDecoders for one whose FormatID equals the
        /// format's Guid, and returns null when none matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // While editing, Copy, Edit and Delete are disabled and only Save stays enabled, so
            // edit mode ends only through Save.
            btnCopy.Enabled = false;
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;
            btnSave.Enabled = true;

            setEditEnable(true);
        }

        /// <summary>
        /// Edit mode gates the picture-edit buttons, which also check m_bEditMode themselves.
        /// </summary>
        private void setEditEnable(bool bEnable)
        {
            m_bEditMode = bEnable;
            btnWQAttachEdit.Enabled = bEnable;
            btnAnswerPic1Edit.Enabled = bEnable;
            btnConceptPicEdit.Enabled = bEnable;
        }

        public System.Windows.Forms.Panel GetRatingBarParent(int nStyle)
        {
            // Style 3 gives panel2, 4 gives panel7, and any other value gives panel16. For
            // example, nStyle 0 returns panel16.
            return (nStyle == 3) ? this.panel2 : (nStyle == 4) ? this.panel7 : this.panel16;
        }

        /// <summary>
        /// Lays out the panels from top to bottom. Each step reads sizes set by earlier ones, so
        /// the order matters. The filter panel spans the tab width minus 15. panel19 fills the
        /// height below it and is split into two halves: panel17 for the record grid and panel18
        /// for the output grid.
        /// </summary>
        private void frmSearchResult_Resize(object sender, EventArgs e)
        {
            // ------ Container1 ------
            panel16.Size = new Size(this.tabpSearchResult.ClientSize.Width - 15, this.tboxSearch.Height + this.cboxFilterDateTime.Height + this.cboxFilterWQSource.Height + 15);
            // ------ panel19 ------
            panel19.Location = new Point(panel16.Location.X, panel16.Location.Y + panel16.Height);
            panel19.Width = panel16.Width;
            // panel19 takes the tab height left below the filter panel, minus a 3-pixel margin.
            panel19.Height = tabpSearchResult.ClientSize.Height - panel19.Location.Y - 3;
            // ------ Container2-1 ------
            panel17.Height = panel19.Height / 2;
            panel17.Width = panel19.Width;
            panel17.Location = new Point(0, 0);
            // ------ Container2-2 ------
            panel18.Height = panel19.Height / 2;
            panel18.Width = panel19.Width;
            panel18.Location = new Point(0, panel19.Height / 2);

            // ------ labTotalRec ------
            labTotalRec.Size = new Size(panel17.Width - btn_outputWQonly.Width - 50, 32);
            labTotalRec.Location = new Point(0, 0);
            // ------ Container2-1-1 ------
            dgvRecord.Size = new Size(labTotalRec.Width, panel17.Height - 32);
            // The grid starts one pixel above the label's bottom edge, and its height is the
            // half-panel height minus the 32-pixel label row.
            dgvRecord.Location = new Point(0, labTotalRec.Height-1);
            // ------ btnRecordDel ------
            btnRecordDel.Size = new Size(labTotalRec.Height, labTotalRec.Height);
            // The delete button is a square of label height, placed right of the grid with its
            // bottom level with the grid's bottom.
            btnRecordDel.Location = new Point(dgvRecord.Width, dgvRecord.Height + labTotalRec.Height - btnRecordDel.Height -1);

            // ------ CB_ShowView ------
            CB_ShowView.Location = new Point(dgvRecord.Width - CB_ShowView.Width, 0);
            // ------ labTotalOutput ------
            labTotalOutput.Size = new Size(panel18.Width - btn_outputWQonly.Width - 50, 32);
            labTotalOutput.Location = new Point(0, 0);
            // ------ Container2-1-2 ------
            dgvOutputList.Size = new Size(labTotalOutput.Width, panel18.Height - 32);
            // The output grid follows the same label-and-grid layout as the record grid in the
            // lower half.
            dgvOutputList.Location = new Point(0, labTotalOutput.Height - 1);
            // ------ btnOutputDelRec ------
            btnOutputDelRec.Size = new Size(labTotalOutput.Height, labTotalOutput.Height);
            btnOutputDelRec.Location = new Point(dgvOutputList.Width, dgvOutputList.Height + labTotalOutput.Height - btnOutputDelRec.Height -1);
            // ------ btnAddToOutput ------
            btnAddToOutput.Location = new Point(dgvRecord.Width + 15, labTotalRec.Height);
            // ------ btn_outputWQonly ------
            btn_outputWQonly.Location = new Point(dgvOutputList.Width + 15, labTotalOutput.Height);
            // ------ btn_OutputExamAnswer ------
            btn_OutputExamAnswer.Location = new Point(dgvOutputList.Width + 15, labTotalOutput.Height + btn_outputWQonly.Height + 5);

            // Each settings button sits just right of its output button, with their bottom edges
            // level.
            btn_outputWQonlySetting.Location = new Point(btn_outputWQonly.Location.X + btn_outputWQonly.Width, btn_outputWQonly.Location.Y + btn_outputWQonly.Height - btn_outputWQonlySetting.Height);

            btn_OutputExamAnswerSetting.Location = new Point(btn_OutputExamAnswer.Location.X + btn_OutputExamAnswer.Width, btn_OutputExamAnswer.Location.Y + btn_OutputExamAnswer.Height - btn_OutputExamAnswerSetting.Height);
        }

        /// <summary>
        /// A grade change reloads the subject list for the current nation and grade, then selects
        /// the first subject. That selection raises the subject handler, which in turn reloads the
        /// topic list.
        /// </summary>
        private void cboxFilterGrade_SelectedValueChanged(object sender, EventArgs e)
        {
            // 針對 年級 下拉選單 作動態取得該年度的所有試題科目下拉選單清單
            sqlSelectSubjectByNationGrade(_F1.fCurrNation, cboxFilterGrade.Text, cboxFilterSubject, true);
            // Setting index 0 is what cascades the change down to the topic list.
            cboxFilterSubject.SelectedIndex = 0;
        }

        private void cboxFilterSubject_SelectedValueChanged(object sender, EventArgs e)
        {
            // 針對 試題科目 作動態取得該年級科目的所有試題類別下拉選單清單
            sqlSelectTopicByGradeSubject(cboxFilterGrade.Text, cboxFilterSubject.Text, cboxFilterWQTopic, true);
            cboxFilterWQTopic.SelectedIndex = 0;
        }

        /// <summary>
        /// The same cascade for the edit-panel combos, called with false where the filter version
        /// passes true.
        /// </summary>
        private void cboxGrade_SelectedValueChanged(object sender, EventArgs e)
        {
            // 針對 年級 下拉選單 作動態取得該年度的所有試題科目下拉選單清單
            sqlSelectSubjectByNationGrade(_F1.fCurrNation, cboxGrade.Text, cboxSubject, false);
            cboxSubject.SelectedIndex = 0;
        }

        private void cboxSubject_SelectedValueChanged(object sender, EventArgs e)
        {
            // 針對 試題科目 作動態取得該年級科目的所有試題類別下拉選單清單
            sqlSelectTopicByGradeSubject(cboxGrade.Text, cboxSubject.Text, cboxWQTopic, false);
            cboxWQTopic.SelectedIndex = 0;
        }

        /// <summary>
        /// Any header click on the output grid unticks every row and empties alOutputList. The flag
        /// stops CellValueChanged from running once for each row.
        /// </summary>
        private void dgvOutputList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //  取消所有的 dgvOutputList CheckBox 勾選

            // 當 header 點擊中，不執行 cellValueChanged Event 中的工作。
            m_bcbHeaderOutputlist_ClickIng = true;

            alOutputList.Clear();

            for (int i = 0; i < dgvOutputList.RowCount; i++)
            {
                dgvOutputList.Rows[i].Cells["IsSelected"].Value = false;
            }

            // The header checkbox is cleared to match the now fully unticked rows.
            this.cbHeaderOutputlist.Checked = false;
            // 當 header 點擊完畢，恢復 cellValueChanged Event 中的工作。
            m_bcbHeaderOutputlist_ClickIng = false;
        }

        /// <summary>
        /// Copies the header checkbox state to every record row and rebuilds alSelectedData. For
        /// example, with three rows and the header ticked it holds all three WQIDs; when unticked
        /// it is empty.
        /// </summary>
        private void cbHeaderRecord_Click(object sender, EventArgs e)
        {
            //  改變所有的 dgvRecord CheckBox為相對所選 cbHeaderRecord 的狀態

            // 當 header 點擊中，不執行 cellValueChanged Event 中的工作。
            m_bcbHeaderRecord_ClickIng = true;
            // A row's tick clicked just before is still in its cell's edit: it ends here, before all are set.
            dgvRecord.EndEdit();

            bool cbChecked = cbHeaderRecord.Checked;
            
            // The list is rebuilt from scratch, so earlier single-row ticks do not leave
            // duplicates.
            alSelectedData.Clear();

            for (int i = 0; i < dgvRecord.RowCount; i++)
            {
                dgvRecord.Rows[i].Cells["IsSelected"].Value = cbChecked;

                if (cbChecked)
                    alSelectedData.Add(dgvRecord.Rows[i].Cells["WQID"].Value.ToString());
            }

            // 當 header 點擊完畢，恢復 cellValueChanged Event 中的工作。
            m_bcbHeaderRecord_ClickIng = false;
        }

        /// <summary>
        /// Same as the record header, for dgvOutputList and alOutputList.
        /// </summary>
        private void cbHeaderOutputlist_Click(object sender, EventArgs e)
        {
            //  改變所有的 dgvOutputList CheckBox為相對所選 cb_headerOutputlist 的狀態

            // 當 header 點擊中，不執行 cellValueChanged Event 中的工作。
            m_bcbHeaderOutputlist_ClickIng = true;
            // Commits a pending tick in the current cell before all rows are overwritten.
            dgvOutputList.EndEdit();

            bool cbChecked = cbHeaderOutputlist.Checked;
            alOutputList.Clear();

            for (int i = 0; i < dgvOutputList.RowCount; i++)
            {
                dgvOutputList.Rows[i].Cells["IsSelected"].Value = cbChecked;

                if(cbChecked)
                    alOutputList.Add( dgvOutputList.Rows[i].Cells["WQID"].Value.ToString());
            }
                
            // Sets the header again to the state read at the start, after the rows are updated.
            this.cbHeaderOutputlist.Checked = cbChecked;
            // 當 header 點擊完畢，恢復 cellValueChanged Event 中的工作。
            m_bcbHeaderOutputlist_ClickIng = false;
        }
        /// <summary>
        /// [CheckBox] --> 更動該筆資料到output对象，並更新 header CheckBox 狀態。
        /// </summary>
        private void dgvOutputList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Keeps alOutputList and the header checkbox in step with a single row's tick.
            DataGridView dgv = sender as DataGridView;

            // 如果沒有點選任何 cell，則不執行。
            if (m_bcbHeaderOutputlist_ClickIng || dgv.CurrentCell == null || !dgv.Columns.Contains("IsSelected") || e.RowIndex == -1 || e.ColumnIndex == -1 || cbHeaderOutputlist == null)
                return;

            // 增加或減少到 output 集合中
            string WQID = dgv.CurrentRow.Cells["WQID"].Value.ToString();

            // The row is taken from CurrentRow rather than e.RowIndex, so this relies on the
            // changed cell being in the current row, as it is when the user ticks it.
            if ((bool)dgv.CurrentRow.Cells["IsSelected"].Value)
            {
                bool isExist = false;
                // 重複的 WQID / 出題動作，不提出
                foreach (var item in this.alOutputList)
                {
                    if (item.ToString() == WQID)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                    alOutputList.Add(WQID);
            }
            else
                alOutputList.Remove(WQID);

            // set dgvOutputList headerCell
            bool bHasNotChecked = false;

            // The header ends up ticked only when every row is ticked; one unticked row clears it.
            for (int i = 0; i < dgvOutputList.RowCount; i++)
            {
                if (!bool.Parse(dgvOutputList.Rows[i].Cells["IsSelected"].Value.ToString()))
                {
                    bHasNotChecked = true;
                }
            }

            // Setting Checked from code does not raise Click, so cbHeaderOutputlist_Click is not
            // run again here.
            cbHeaderOutputlist.Checked = !bHasNotChecked;
        }
        private void rtboxPictureTag_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking clears the text only when it equals the placeholder, which is built from
            // two resource strings.
            if (rtboxPictureTag.Text == (FormMain.m_ResLang.GetString("MAIN_TXT_KEYIN") + FormMain.m_ResLang.GetString("MAIN_TXT_KEYWORD")))
            {
                rtboxPictureTag.Text = "";
            }
        }

        private void rtboxPictureTag_Leave(object sender, EventArgs e)
        {
            // Leaving an empty box puts the placeholder back. If the user typed nothing, this
            // placeholder is also what btnSave_Click writes to PicTag.
            if (rtboxPictureTag.Text == "")
            {
                rtboxPictureTag.Text = FormMain.m_ResLang.GetString("MAIN_TXT_KEYIN") + FormMain.m_ResLang.GetString("MAIN_TXT_KEYWORD");
            }
        }
        private void cboxFilterWQTopic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the alert entry snaps back to index 0 and stops. That change raises this
            // handler again, this time for index 0.
            if (cboxFilterWQTopic.SelectedItem.ToString() == FormMain.m_ResLang.GetString("MAIN_CB_TOPIC_ALERT"))
            {
                cboxFilterWQTopic.SelectedIndex = 0;
                return;
            }

            // The keyword search runs only once fDBInitDone is 1; before that, topic changes run
            // no query.
            if (fDBInitDone == 1)
                sqlSelectRecordByKeyWord(tboxSearch.Text);
        }
        private void btnWQAttachEdit_Click(object sender, EventArgs e)
        {
            // Needs edit mode and a shown picture. Mode 2 tells ReturnEditedPicture to put the
            // result back into PB_WQAttach.
            if (!m_bEditMode)
                return;

            // 檢查是否有圖片於PB內，如果有則開啟編輯視窗
            if (PB_WQAttach.Image == null)
                return;

            m_frmImageEditorWindow = new frmImageEditor(_F1, PB_WQAttach.Image, 2, this);
            // The editor is shown modeless, and the field keeps only the most recently opened
            // window.
            m_frmImageEditorWindow.Show();
        }
        private void btnAnswerPic1Edit_Click(object sender, EventArgs e)
        {
            // Same rules as the attachment editor; mode 3 routes the result to PB_AnswerPic.
            if (!m_bEditMode)
                return;

            // 檢查是否有圖片於PB內，如果有則開啟編輯視窗
            if (PB_AnswerPic.Image == null)
                return;

            m_frmImageEditorWindow = new frmImageEditor(_F1, PB_AnswerPic.Image, 3, this);
            m_frmImageEditorWindow.Show();
        }

        /// <summary>
        /// The image editor hands its result back here: 2 is the attachment, 3 the answer picture
        /// and 5 the concept picture, as in FormMain.ReturnEditedPicture.
        /// </summary>
        public void ReturnEditedPicture(Image img, int nMode)
        {
            // A null image is ignored. The image is copied into a new Bitmap so the PictureBox
            // does not hold the editor's own instance.
            if (img == null) return;
            Image tmp = new Bitmap(img);
            // Modes other than 2, 3 and 5 leave every picture box unchanged.
            switch (nMode)
            {
                case 2:
                    PB_WQAttach.Image = tmp;
                    break;
                case 3:
                    PB_AnswerPic.Image = tmp;
                    break;
                case 5:
                    PB_ConceptPic.Image = tmp;
                    break;
            }
        }
        #endregion
    }
}
