/*
 * Drives the detail grids of the search-result form: hover previews, the output list, and the
 * attachment, answer, concept and similar-item lists tied to one record's WQID. Double-clicking an
 * output row fills the edit controls and calls the Load*ListFromDB methods, which fill the detail
 * grids for that WQID. Each detail grid shows its picture and text when the selection changes. Its
 * copy, delete and edit buttons change only the grid rows. The sql* helpers write insert, delete
 * and update changes to the SQLite tables through sqlite_conn, and copy or delete picture files
 * under _F1.m_szSavePath.
 */
namespace DrariRen
{
    #region DEFINE
    
    #endregion END

    
    #region USING
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Data.SQLite;
    using System.IO;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    #endregion END


    #region frmSearchResult
    public partial class frmSearchResult : Form
    {

        #region RunTime Events

        /// <summary>
        /// Attached to column-added events but does nothing, so adding columns has no side effect
        /// here.
        /// </summary>
        private void dgv_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
        }

        /// <summary>
        /// Shows a half-size preview of the hovered row's picture in a floating panel near the
        /// mouse pointer; dgv_CellMouseLeave hides it again.
        /// </summary>
        private void dgv_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            //得到实际的控件
            DataGridView dgvwq = sender as DataGridView;
            // The preview runs only while the CB_ShowView box is checked; the partial and
            // indeterminate states still show it, because only Unchecked returns.
            if (CB_ShowView.CheckState == CheckState.Unchecked)
            {
                return;
            }
            // Header cells (RowIndex -1) and empty grids are ignored before any cell is indexed.
            if (dgvwq.Rows.Count <= 0 || e.RowIndex < 0) return;
            if (dgvwq.Rows[e.RowIndex].Cells[1].Value == null) return;
            // The picture is stored as a file name relative to the save folder, joined with
            // Path.Combine below.
            string sCellName = dgvwq.Rows[e.RowIndex].Cells["WQPic"].Value.ToString();
            string sImagePath = Path.Combine(_F1.m_szSavePath, sCellName);

            if (File.Exists(sImagePath))
            {
                // The file is read fully into memory before the Bitmap is built, so the Bitmap
                // does not keep a handle open on the file on disk.
                MemoryStream FsBImage = new MemoryStream(File.ReadAllBytes(sImagePath));
                Image image = new Bitmap(FsBImage);
                // The previous preview image is disposed before it is replaced, so hovering over
                // many rows does not keep one GDI bitmap alive per row.
                pictureBoxRecPreview.BackgroundImage?.Dispose();
                pictureBoxRecPreview.BackgroundImage = image;
                // Panel and picture box are both set to half the image size; an 800x600 picture
                // gives a 400x300 preview.
                panelRecPreview.Size = new Size((pictureBoxRecPreview.BackgroundImage.Width) /2, (pictureBoxRecPreview.BackgroundImage.Height) / 2);
                pictureBoxRecPreview.Size = new Size((pictureBoxRecPreview.BackgroundImage.Width) / 2, (pictureBoxRecPreview.BackgroundImage.Height) / 2);
                // Control.MousePosition is in screen coordinates; PointToClient converts it to
                // this form's client area, where the panel is placed.
                panelRecPreview.Location = this.PointToClient(Control.MousePosition);

                panelRecPreview.Show();

            }
        }

        /// <summary>
        /// Hides the preview as soon as the pointer leaves any cell, whatever the check box state.
        /// </summary>
        private void dgv_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            panelRecPreview.Hide();
        }

        #endregion RunTime Events

        /// <summary>
        /// Reloads the review list for the first selected record in dgvRecord; with no row
        /// selected, SelectedRows[0] throws.
        /// </summary>
        private void btnReviewAddReview_Click(object sender, EventArgs e)
        {
            string tsWQID = dgvRecord.SelectedRows[0].Cells["WQID"].Value.ToString();
            LoadWQReviewListFromDB(tsWQID);
        }

        #region 對output list做設定

       
        /// <summary>
        /// Rebuilds dgvOutputList with the same columns as dgvRecord, plus its own "IsSelected"
        /// check box column and a select-all check box drawn over that column's header.
        /// </summary>
        private void InitialOutputView()
        {
            DataGridView dgv = dgvOutputList;
            // Rows are cleared before columns, and both are cleared, so a repeated call does not
            // stack duplicate columns.
            dgv.Rows.Clear();
            dgv.Columns.Clear();

            
            foreach (DataGridViewColumn item in dgvRecord.Columns)
            {
                // The source grid's own "IsSelected" column is skipped, because a new check box
                // column with that name is inserted below.
                if (item.Name != "IsSelected")
                {
                    // Each cloned column gets a plain text-box cell template, so every copied
                    // column shows its value as text whatever its type was in dgvRecord.
                    DataGridViewColumn col = item.Clone() as DataGridViewColumn;
                    DataGridViewCell cell = new DataGridViewTextBoxCell();
                    col.CellTemplate = cell;
                    dgv.Columns.Add(col);
                }

            }
            
            labTotalOutput.Text = FormMain.m_ResLang.GetString("GENERAL_TC_SEARCH_1");
            dgv.ClearSelection();

            // All copied columns become read-only here, before the check box column is inserted,
            // so the check box column stays editable.
            int cCnt = dgv.ColumnCount;
            for (int i = 0; i < cCnt; i++)
            {
                dgv.Columns[i].ReadOnly = true;

            }

            //make the select all checkbox in
            DataGridViewCheckBoxColumn checkboxCol = new DataGridViewCheckBoxColumn();
            checkboxCol.HeaderText = " " + FormMain.m_ResLang.GetString("MAIN_GENERAL_SELECT_ALL");
            checkboxCol.Name = "IsSelected";
            checkboxCol.Width = 100;
            checkboxCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            checkboxCol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCheckBoxCell checkboxCell = new DataGridViewCheckBoxCell();
            checkboxCol.CellTemplate = checkboxCell;
            // Inserting at index 0 puts the check box column first; the header rectangle below is
            // read for column 0 for that reason.
            dgv.Columns.Insert(0, checkboxCol);
            for (int i = 0; i < dgv.RowCount; i++)
            {
                dgv.Rows[i].Cells["IsSelected"].Value = false;
            }
            // Row index -1 asks for the header cell's rectangle of column 0.
            Rectangle rect2 = dgv.GetCellDisplayRectangle(0, -1, true);
            // The 18x18 box is placed with its centre 9 pixels from the chosen point: a quarter of
            // the way across and halfway down the header. For a header at (0,0) sized 100x30 this
            // gives X=16, Y=6.
            rect2.X = rect2.Location.X + rect2.Width / 4 - 9;
            rect2.Y = rect2.Location.Y + (rect2.Height / 2 - 9);
            cbHeaderOutputlist = new CheckBox();
            cbHeaderOutputlist.Name = "checkboxHeaderOut";
            cbHeaderOutputlist.Size = new Size(18, 18);
            cbHeaderOutputlist.Location = rect2.Location;
            // The header box is a child control of the grid, and its clicks go to
            // cbHeaderOutputlist_Click.
            cbHeaderOutputlist.Click += new EventHandler(cbHeaderOutputlist_Click);
            dgv.Controls.Add(cbHeaderOutputlist);
        }
       

        /// <summary>
        /// Loads the double-clicked output row into the edit controls and all detail lists, then
        /// switches to the detail tab.
        /// </summary>
        private void dgvOutputList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Returns when more than one row is selected, and for header double-clicks (RowIndex
            // -1).
            if (((DataGridView)sender).SelectedRows.Count > 1) return;
            if (e.RowIndex < 0) return;
            CurrRowIndex = e.RowIndex;
            // Double-clicking an empty cell does nothing; the row header opens the row. The row
            // index is still stored in CurrRowIndex before this check.
            if (e.ColumnIndex >= 0 && dgvOutputList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Length == 0)
                return;

            // tsGcheck is reused as scratch for each value that is looked up in a combo box or
            // parsed below.
            string tsGcheck = "";
            string tsGrade = dgvOutputList.Rows[e.RowIndex].Cells["Grade"].Value.ToString();
            string tsSubject = dgvOutputList.Rows[e.RowIndex].Cells["Subject"].Value.ToString();
            string tsWQTopic = dgvOutputList.Rows[e.RowIndex].Cells["WQTopic"].Value.ToString();
            string tsID = dgvOutputList.Rows[e.RowIndex].Cells["WQID"].Value.ToString();
            // The grade, subject and topic lists are refreshed first, so that the items matched by
            // FindStringInComboBox below exist before their indexes are looked up.
            RefreshGradeSubjectTopicConcept(_F1.fCurrNation, tsGrade, tsSubject, tsWQTopic);


            tsGcheck = tsGrade;
            cboxGrade.SelectedIndex = FindStringInComboBox(cboxGrade, tsGcheck);


            tsGcheck = tsSubject;
            cboxSubject.SelectedIndex = FindStringInComboBox(cboxSubject, tsGcheck);

            tsGcheck = tsWQTopic;
            cboxWQTopic.SelectedIndex = FindStringInComboBox(cboxWQTopic, tsGcheck);

            tsGcheck = dgvOutputList.Rows[e.RowIndex].Cells["WQSource"].Value.ToString();
            cboxWQSource.SelectedIndex = FindStringInComboBox(cboxWQSource, tsGcheck);

            tsGcheck = dgvOutputList.Rows[e.RowIndex].Cells["WQType"].Value.ToString();
            cboxWQType.SelectedIndex = FindStringInComboBox(cboxWQType, tsGcheck);

            tsGcheck = dgvOutputList.Rows[e.RowIndex].Cells["WQKind"].Value.ToString();
            cboxWQKind.SelectedIndex = FindStringInComboBox(cboxWQKind, tsGcheck);

            tsGcheck = dgvOutputList.Rows[e.RowIndex].Cells["WQReason"].Value.ToString();
            cboxWQReason.SelectedIndex = FindStringInComboBox(cboxWQReason, tsGcheck);

            // The rating bars are set only if they exist; float.Parse throws if the cell text is
            // not a number in the current culture.
            if (m_rbarWQEditImportant != null)
                m_rbarWQEditImportant.SetRateValue(float.Parse(dgvOutputList.Rows[e.RowIndex].Cells["ShowImportance"].Value.ToString()));
            if (m_rbarWQEditMastery != null)
                m_rbarWQEditMastery.SetRateValue(float.Parse(dgvOutputList.Rows[e.RowIndex].Cells["ShowMastery"].Value.ToString()));

            rtboxPictureTag.Text = dgvOutputList.Rows[e.RowIndex].Cells["PicTag"].Value.ToString();


            tsGcheck = dgvOutputList.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();
            // DateTime.Parse uses the current culture and throws a FormatException on text it
            // cannot read.
            dateTimePicker1.Value = DateTime.Parse(tsGcheck);

            //Image Part
            tsGcheck = _F1.m_szSavePath + dgvOutputList.Rows[e.RowIndex].Cells["WQPic"].Value.ToString();
            // Here the path is built with plain string joining, and a missing file shows the
            // PasteArea3 resource picture instead.
            if (File.Exists(tsGcheck))
            {
                MemoryStream FsBImage = new MemoryStream(File.ReadAllBytes(tsGcheck));
                Image image = new Bitmap(FsBImage);
                PB_CropPicture.Image = image;
            }
            else
            {
                PB_CropPicture.Image = DrariRen.Properties.Resources.PasteArea3;
            }
            // The answer and concept panes are cleared before their lists load, so a record with
            // no entries shows nothing left over from the previous record.
            PB_AnswerPic.Image = null;
            rtboxAnswerText.Text = "";

            PB_ConceptPic.Image = null;
            rtboxConceptText.Text = "";

            //20141220.Attach pict must be load before
            PB_WQAttach.Image = null;
            LoadWQAttachListFromDB(tsID);


            // Every detail list is loaded by the same WQID read from the row's "WQID" cell.
            LoadWQAnswerListFromDB(tsID);
            LoadWQConceptListFromDB(tsID);
            LoadWQReviewListFromDB(tsID);
            LoadWQSimilarListFromDB(tsID);

            // The record counter is 1-based; double-clicking row index 0 of a 5-row list shows "1
            // / 5".
            labRecCount.Text = (e.RowIndex + 1).ToString() + " / " + dgvOutputList.RowCount.ToString();

            tabControl1.SelectedIndex = 2;
            tabControl2.SelectedIndex = 0;


            // After a double-click, m_nRecordType is 1 and the edit, save and delete buttons are
            // hidden.
            m_nRecordType = 1;
            btnEdit.Visible = false;
            btnSave.Visible = false;
            btnDelete.Visible = false;
        }


        #endregion

        #region WQAttach 處理
        /// <summary>
        /// Copies an attachment picture under a new free name and inserts an attachment row for
        /// wqid that points at the copy; returns the rows inserted, or 0 with no file copy and no
        /// insert when the source file is missing.
        /// </summary>
        private int sqlCopyInsertWQAttachByWQID(string tname, string tpic, string wqid)
        {
            int tResult = 0;
            string searchFile = Path.Combine(_F1.m_szSavePath, tpic);
            if (File.Exists(searchFile))
            {
                // Free-name search: for "a.png" it tries "a-copy.png", then "a-copy-1.png",
                // "a-copy-2.png" and so on. nIdx++ is a post-increment, so the first numbered try
                // uses 1.
                string dstFile = Path.Combine(_F1.m_szSavePath, Path.GetFileNameWithoutExtension(searchFile) + "-copy" + Path.GetExtension(searchFile));
                int nIdx = 1;
                while (File.Exists(dstFile))
                {
                    dstFile = Path.Combine(_F1.m_szSavePath, Path.GetFileNameWithoutExtension(searchFile) + "-copy-" + (nIdx++) + Path.GetExtension(searchFile));
                }

                File.Copy(searchFile, dstFile);

                FormMain.WQATTACHs insRec = new FormMain.WQATTACHs();
                SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
                insRec.fAttachName = tname;
                // Only the copy's file name is stored, not its folder, matching how the grids join
                // names with m_szSavePath.
                insRec.fAttachPic = Path.GetFileName(dstFile);
                insRec.fCreateDate = DateTime.Now.ToString("yyyy-MM-dd");
                // Convert.ToInt32 throws if wqid is not a whole number; at that point the file has
                // already been copied.
                insRec.fWQID = Convert.ToInt32(wqid);
                sql_cmd.CommandText = "INSERT INTO " + DBTableWQAttach + " (AttachName, AttachPic, CreateDate, WQID) " + " VALUES (:fAttachName, :fAttachPic,:fCreateDate,:fWQID)";

                sql_cmd.Parameters.Add("fAttachName", DbType.String).Value = insRec.fAttachName;
                sql_cmd.Parameters.Add("fAttachPic", DbType.String).Value = insRec.fAttachPic;
                sql_cmd.Parameters.Add("fCreateDate", DbType.String).Value = insRec.fCreateDate;
                sql_cmd.Parameters.Add("fWQID", DbType.Int32).Value = insRec.fWQID;
                tResult = sql_cmd.ExecuteNonQuery();
            }
            return tResult;
        }

        /// <summary>
        /// Deletes one attachment row by ATTID, and deletes its picture file only when the delete
        /// removed at least one row.
        /// </summary>
        private int sqlDeleteWQAttachByWQID(string tid, string tpic)
        {
            int tResult = 0;
            int iC = dgvAttachList.Rows.Count;
            // With one row or fewer in dgvAttachList it returns 0 and runs no SQL; for example
            // Rows.Count 1 gives 0 <= 0.
            if (iC - 1 <= 0) return tResult;
            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            sql_cmd.CommandText = "DELETE From " + DBTableWQAttach + " Where ATTID=:fATTID";
            sql_cmd.Parameters.Add("fATTID", DbType.String).Value = tid;
            tResult = sql_cmd.ExecuteNonQuery();  //delete record 的隔數 

            if (tResult != 0)
            {
                string tsWQPic = Path.Combine(_F1.m_szSavePath, tpic);
                if (File.Exists(tsWQPic))
                {
                    File.Delete(tsWQPic);
                }
            }
            return tResult;
        }

        /// <summary>
        /// Renames one attachment by ATTID; only AttachName is written, under the same row-count
        /// guard as the delete.
        /// </summary>
        private int sqlUpdateWQAttachByWQID(string tid, string tname, string tpic, string wqid)
        {
            int tResult = 0;
            int iC = dgvAttachList.Rows.Count;
            if (iC - 1 <= 0) return tResult;

            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            sql_cmd.CommandText = "Update  " + DBTableWQAttach + " SET AttachName=:fAttachName  Where ATTID=:fATTID";
            sql_cmd.Parameters.Add("fAttachName", DbType.String).Value = tname;
            sql_cmd.Parameters.Add("fATTID", DbType.String).Value = tid;
            tResult = sql_cmd.ExecuteNonQuery();

            return tResult;
        }


        /// <summary>
        /// Shows the current attachment row's picture, disposing the previous one; a missing file
        /// leaves the box empty.
        /// </summary>
        private void dgvAttachList_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.CurrentCell == null) return;
            int tsIdx = dgv.CurrentCell.RowIndex;
            string tsPic = dgv.Rows[tsIdx].Cells["AttachPic"].Value.ToString();
            if (File.Exists(_F1.m_szSavePath + tsPic))
            {
                MemoryStream FsBImage = new MemoryStream(File.ReadAllBytes(_F1.m_szSavePath + tsPic));
                Image image = new Bitmap(FsBImage);
                PB_WQAttach.Image?.Dispose();
                PB_WQAttach.Image = image;
            }
            else
            {
                PB_WQAttach.Image = null;
            }
        }

        /// <summary>
        /// Handles the per-row copy, delete and edit buttons of the attachment grid. These change
        /// the grid only; this handler issues no SQL.
        /// </summary>
        private void dgvAttachList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // A header click, or a click on a row with an empty first cell, does nothing.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || dgv.Rows[e.RowIndex].Cells[0].Value == null) return;

            // Every cell value is read before the button is checked, so a row with a null in any
            // of these cells throws even for the edit button.
            string tid = dgv.Rows[e.RowIndex].Cells["ATTID"].Value.ToString();   //ATTID
            string tname = dgv.Rows[e.RowIndex].Cells["AttachName"].Value.ToString();   //AttachName
            string tpic = dgv.Rows[e.RowIndex].Cells["AttachPic"].Value.ToString();   //AttachPic
            string tspic = Path.Combine(_F1.m_szSavePath, dgv.Rows[e.RowIndex].Cells["AttachPic"].Value.ToString());   //AttachPic

            string tcdate = dgv.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();    //CreateDate
            string twqid = dgv.Rows[e.RowIndex].Cells["WQID"].Value.ToString();    //WQID

            // The clicked button column is found by comparing the clicked cell with the row's cell
            // of each button column.
            if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colCopy"])
            {
                if(File.Exists(tspic))
                {
                    // Uses the same free-name search as sqlCopyInsertWQAttachByWQID, but in the
                    // source file's own folder.
                    string dstFile = Path.Combine(Path.GetDirectoryName(tspic), Path.GetFileNameWithoutExtension(tspic) + "-copy" + Path.GetExtension(tspic));
                    int nIdx = 1;
                    while (File.Exists(dstFile))
                    {
                      dstFile = Path.Combine(Path.GetDirectoryName(tspic), Path.GetFileNameWithoutExtension(tspic) + "-copy-" + (nIdx++) + Path.GetExtension(tspic));
                    }

                    File.Copy(tspic, dstFile);
                    // The new row has the same cell values as the clicked row, including its ATTID
                    // and picture name.
                    dgv.Rows.Add(new object[] { tid, tname,tpic, tcdate, twqid });
                }
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colDel"])
            {
                dgv.Rows.Remove(dgv.Rows[e.RowIndex]);
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colEdit"])
            {
                // Turns on editing for the whole grid and starts an edit on the name cell;
                // dgvAttachList_CellBeginEdit limits edits to that column.
                dgv.ReadOnly = false;
                dgv.Focus();
                dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells["AttachName"];
                dgv.BeginEdit(true);
            }

        }

        /// <summary>
        /// Allows editing only in the AttachName column, saving the value from before the edit in
        /// fPrevCellValue. Any other edit is cancelled and the grid is set read-only again.
        /// </summary>
        private void dgvAttachList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex].Name == "AttachName")
            {
                fPrevCellValue = dgv.Rows[e.RowIndex].Cells["AttachName"].Value.ToString();
            }
            else
            {
                e.Cancel = true;
                dgv.ReadOnly = true;
            }
        }
        #endregion
        #region WQAnswer 處理
        /// <summary>
        /// Like the attachment copy, but also stores the answer text; returns 0 with nothing copied
        /// or inserted when the picture file is missing.
        /// </summary>
        private int sqlCopyInsertWQAnswerByWQID(string tname, string tpic, string ttxt, string wqid)
        {
            int tResult = 0;
            string searchFile = Path.Combine(_F1.m_szSavePath, tpic);
            if (File.Exists(searchFile))
            {
                string dstFile = Path.Combine(_F1.m_szSavePath, Path.GetFileNameWithoutExtension(searchFile) + "-copy" + Path.GetExtension(searchFile));
                int nIdx = 1;
                while (File.Exists(dstFile))
                {
                    dstFile = Path.Combine(_F1.m_szSavePath, Path.GetFileNameWithoutExtension(searchFile) + "-copy-" + (nIdx++) + Path.GetExtension(searchFile));
                }

                File.Copy(searchFile, dstFile);

                FormMain.WQANSWERs insRec = new FormMain.WQANSWERs();
                SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
                insRec.fAnswerName = tname;
                insRec.fAnswerPic = Path.GetFileName(dstFile);
                insRec.fAnswerText = ttxt;
                insRec.fCreateDate = DateTime.Now.ToString("yyyy-MM-dd");
                insRec.fWQID = Convert.ToInt32(wqid);
                sql_cmd.CommandText = "INSERT INTO " + DBTableWQAnswer + " (AnswerName, AnswerPic, AnswerText, CreateDate, WQID) " + " VALUES (:fAnswerName, :fAnswerPic, :fAnswerText, :fCreateDate, :fWQID)";

                sql_cmd.Parameters.Add("fAnswerName", DbType.String).Value = insRec.fAnswerName;
                sql_cmd.Parameters.Add("fAnswerPic", DbType.String).Value = insRec.fAnswerPic;
                sql_cmd.Parameters.Add("fAnswerText", DbType.String).Value = insRec.fAnswerText;
                sql_cmd.Parameters.Add("fCreateDate", DbType.String).Value = insRec.fCreateDate;
                sql_cmd.Parameters.Add("fWQID", DbType.Int32).Value = insRec.fWQID;
                tResult = sql_cmd.ExecuteNonQuery();
            }
            return tResult;
        }

        /// <summary>
        /// Deletes one answer row by ANSID and then its picture file, with the same row-count guard
        /// and the same check on rows deleted as the attachment delete.
        /// </summary>
        private int sqlDeleteWQAnswerByWQID(string tid, string tpic)
        {
            int tResult = 0;
            int iC = dgvAnswerList.Rows.Count;
            if (iC - 1 <= 0) return tResult;
            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            sql_cmd.CommandText = "DELETE From " + DBTableWQAnswer + " Where ANSID=:fANSID";
            sql_cmd.Parameters.Add("fANSID", DbType.String).Value = tid;
            tResult = sql_cmd.ExecuteNonQuery();  //delete record 的隔數 

            if (tResult != 0)
            {
                string tsWQPic = Path.Combine(_F1.m_szSavePath, tpic);
                if (File.Exists(tsWQPic))
                {
                    File.Delete(tsWQPic);
                }
            }
            return tResult;
        }

        /// <summary>
        /// Writes only AnswerName for the row with this ANSID; returns 0 without SQL when the grid
        /// has one row or fewer.
        /// </summary>
        private int sqlUpdateWQAnswerByWQID(string tid, string tname, string tpic, string ttxt, string wqid)
        {
            int tResult = 0;
            int iC = dgvAnswerList.Rows.Count;
            if (iC - 1 <= 0) return tResult;

            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            sql_cmd.CommandText = "Update  " + DBTableWQAnswer + " SET AnswerName=:fAnswerName  Where ANSID=:fANSID";
            sql_cmd.Parameters.Add("fAnswerName", DbType.String).Value = tname;
            sql_cmd.Parameters.Add("fANSID", DbType.String).Value = tid;
            tResult = sql_cmd.ExecuteNonQuery();

         
            return tResult;
        }
        
        /// <summary>
        /// Shows the current answer row's picture and text; the previous image is replaced without
        /// being disposed here.
        /// </summary>
        private void dgvAnswerList_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.CurrentCell == null) return;
            int tsIdx = dgv.CurrentCell.RowIndex;
            string tsPic = dgv.Rows[tsIdx].Cells["AnswerPic"].Value.ToString();
            string tsText = dgv.Rows[tsIdx].Cells["AnswerText"].Value.ToString();
            if (File.Exists(_F1.m_szSavePath + tsPic))
            {
                MemoryStream FsBImage = new MemoryStream(File.ReadAllBytes(_F1.m_szSavePath + tsPic));
                Image image = new Bitmap(FsBImage);
                PB_AnswerPic.Image = image;
            }
            else
            {
                PB_AnswerPic.Image = null;
            }
            rtboxAnswerText.Text = tsText;
        }

        /// <summary>
        /// Per-row copy, delete and edit buttons for answers, working like the attachment grid's
        /// handler; it changes grid rows only.
        /// </summary>
        private void dgvAnswerList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || dgv.Rows[e.RowIndex].Cells[0].Value == null) return;

            string tid = dgv.Rows[e.RowIndex].Cells["ANSID"].Value.ToString();   //ANSID
            string tname = dgv.Rows[e.RowIndex].Cells["AnswerName"].Value.ToString();   //AnswerName
            string tpic = dgv.Rows[e.RowIndex].Cells["AnswerPic"].Value.ToString();   //AnswerPic
            string ttext = dgv.Rows[e.RowIndex].Cells["AnswerText"].Value.ToString();   //AnswerText

            string tcdate = dgv.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();    //CreateDate
            string twqid = dgv.Rows[e.RowIndex].Cells["WQID"].Value.ToString();    //WQID

            string tpicFullPath = Path.Combine(_F1.m_szSavePath, tpic);

            if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colCopy"])
            {
                if(File.Exists(tpicFullPath))
                {
                    string dstFile = Path.Combine(Path.GetDirectoryName(tpicFullPath), Path.GetFileNameWithoutExtension(tpicFullPath) + "-copy" + Path.GetExtension(tpicFullPath));
                    int nIdx = 1;
                    while (File.Exists(dstFile))
                    {
                        dstFile = Path.Combine(Path.GetDirectoryName(tpicFullPath), Path.GetFileNameWithoutExtension(tpicFullPath) + "-copy-" + (nIdx++) + Path.GetExtension(tpicFullPath));
                    }

                    File.Copy(tpicFullPath, dstFile);
                    // The copied row holds the clicked row's values in grid column order: id,
                    // name, picture, text, date, WQID.
                    dgv.Rows.Add(new object[] { tid, tname, tpic, ttext, tcdate, twqid });
                }

            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colDel"])
            {
                dgv.Rows.Remove(dgv.Rows[e.RowIndex]);
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colEdit"])
            {
                dgv.ReadOnly = false;
                dgv.Focus();
                dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells["AnswerName"];
                dgv.BeginEdit(true);
            }
        }

        /// <summary>
        /// Only the answer name can be edited. Other edits are cancelled and the grid is set
        /// read-only again; the old name is kept in fPrevCellValue.
        /// </summary>
        private void dgvAnswerList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) // only answer name can be modified.
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex].Name == "AnswerName")
            {
                fPrevCellValue = dgv.Rows[e.RowIndex].Cells["AnswerName"].Value.ToString();
            }
            else
            {
                e.Cancel = true;
                dgv.ReadOnly = true;
            }
        }
        #endregion
        #region WQConcept 處理
        /// <summary>
        /// Shows the current concept row's picture and text; a missing file clears the picture but
        /// still shows the text.
        /// </summary>
        private void dgvConceptList_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.CurrentCell == null) return;
            int tsIdx = dgv.CurrentCell.RowIndex;
            string tsPic = dgv.Rows[tsIdx].Cells["ConceptPic"].Value.ToString();
            string tsText = dgv.Rows[tsIdx].Cells["ConceptText"].Value.ToString();
            if (File.Exists(_F1.m_szSavePath + tsPic))
            {
                MemoryStream FsBImage = new MemoryStream(File.ReadAllBytes(_F1.m_szSavePath + tsPic));
                Image image = new Bitmap(FsBImage);
                PB_ConceptPic.Image = image;
            }
            else
            {
                PB_ConceptPic.Image = null;
            }
            rtboxConceptText.Text = tsText;
        }

        /// <summary>
        /// Per-row copy, delete and edit buttons for concepts, the same as the answer grid but
        /// keyed by CONID.
        /// </summary>
        private void dgvConceptList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || dgv.Rows[e.RowIndex].Cells[0].Value == null) return;

            string tid = dgv.Rows[e.RowIndex].Cells["CONID"].Value.ToString();   //CONID
            string tname = dgv.Rows[e.RowIndex].Cells["ConceptName"].Value.ToString();   //ConceptName
            string tpic = dgv.Rows[e.RowIndex].Cells["ConceptPic"].Value.ToString();   //ConceptPic
            string ttext = dgv.Rows[e.RowIndex].Cells["ConceptText"].Value.ToString();   //ConceptText

            string tcdate = dgv.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();    //CreateDate
            string twqid = dgv.Rows[e.RowIndex].Cells["WQID"].Value.ToString();    //WQID

            string tpicFullPath = Path.Combine(_F1.m_szSavePath, tpic);

            if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colCopy"])
            {
                if (File.Exists(tpicFullPath))
                {
                    string dstFile = Path.Combine(Path.GetDirectoryName(tpicFullPath), Path.GetFileNameWithoutExtension(tpicFullPath) + "-copy" + Path.GetExtension(tpicFullPath));
                    int nIdx = 1;
                    while (File.Exists(dstFile))
                    {
                        dstFile = Path.Combine(Path.GetDirectoryName(tpicFullPath), Path.GetFileNameWithoutExtension(tpicFullPath) + "-copy-" + (nIdx++) + Path.GetExtension(tpicFullPath));
                    }

                    File.Copy(tpicFullPath, dstFile);
                    dgv.Rows.Add(new object[] { tid, tname, tpic, ttext, tcdate, twqid });
                }
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colDel"])
            {
                dgv.Rows.Remove(dgv.Rows[e.RowIndex]);
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colEdit"])
            {
                dgv.ReadOnly = false;
                dgv.Focus();
                dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells["ConceptName"];
                dgv.BeginEdit(true);
            }
        }

        /// <summary>
        /// Concept edits are limited to ConceptName, using the same cancel and read-only reset as
        /// the other grids.
        /// </summary>
        private void dgvConceptList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) // only concept name can be modified.
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex].Name == "ConceptName")
            {
                fPrevCellValue = dgv.Rows[e.RowIndex].Cells["ConceptName"].Value.ToString();
            }
            else
            {
                e.Cancel = true;
                dgv.ReadOnly = true;
            }
        }
        #endregion
        #region Similar WQ處理
        /// <summary>
        /// Inserts a link from wqid to another item's WQID; no file is involved, and the rows
        /// inserted are returned directly. Either ID that is not numeric throws in Convert.ToInt32
        /// before the insert.
        /// </summary>
        private int sqlCopyInsertWQSimilarByWQID(string tname, string tswqid, string wqid)
        {
            FormMain.WQSIMILARs insRec = new FormMain.WQSIMILARs();
            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            insRec.fSimilarName = tname;
            insRec.fSimilarWQID = Convert.ToInt32(tswqid);
            insRec.fCreateDate = DateTime.Now.ToString("yyyy-MM-dd");
            insRec.fWQID = Convert.ToInt32(wqid);
            sql_cmd.CommandText = "INSERT INTO " + DBTableWQSimilar + " (SimilarName, SimilarWQID, CreateDate, WQID) " + " VALUES (:fSimilarName, :fSimilarWQID, :fCreateDate, :fWQID)";

            sql_cmd.Parameters.Add("fSimilarName", DbType.String).Value = insRec.fSimilarName;
            sql_cmd.Parameters.Add("fSimilarWQID", DbType.Int32).Value = insRec.fSimilarWQID;
            sql_cmd.Parameters.Add("fCreateDate", DbType.String).Value = insRec.fCreateDate;
            sql_cmd.Parameters.Add("fWQID", DbType.Int32).Value = insRec.fWQID;
            return sql_cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes one similar-item row by SIMID, with no file to remove; returns 0 without SQL
        /// when dgvSimilarList has one row or fewer.
        /// </summary>
        private int sqlDeleteWQSimilarByWQID(string tid)
        {
            int tResult = 0;
            int iC = dgvSimilarList.Rows.Count;
            if (iC - 1 <= 0) return tResult;
            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            sql_cmd.CommandText = "DELETE From " + DBTableWQSimilar + " Where SIMID=:fSIMID";
            sql_cmd.Parameters.Add("fSIMID", DbType.String).Value = tid;
            tResult = sql_cmd.ExecuteNonQuery();  //delete record 的隔數 

            return tResult;
        }

        /// <summary>
        /// Writes only SimilarName for the row with this SIMID, under the same row-count guard.
        /// </summary>
        private int sqlUpdateWQSimilarByWQID(string tid, string tname, string tswqid, string wqid)
        {
            int tResult = 0;
            int iC = dgvSimilarList.Rows.Count;
            if (iC - 1 <= 0) return tResult;

            SQLiteCommand sql_cmd = sqlite_conn.CreateCommand();
            sql_cmd.CommandText = "Update  " + DBTableWQSimilar + " SET SimilarName=:fSimilarName  Where SIMID=:fSIMID";
            sql_cmd.Parameters.Add("fSimilarName", DbType.String).Value = tname;
            sql_cmd.Parameters.Add("fSIMID", DbType.String).Value = tid;
            tResult = sql_cmd.ExecuteNonQuery();

            return tResult;
        }



        /// <summary>
        /// Per-row copy, delete and edit buttons for similar items; the copy adds a grid row
        /// without touching any file.
        /// </summary>
        private void dgvSimilarList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.CurrentCell == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (dgv.Rows[e.RowIndex].Cells[0].Value == null) return;
            // Also ignores the last row; with 3 rows, a click on index 2 returns before any cell
            // is read.
            if (e.RowIndex >= dgv.Rows.Count - 1) return;

            string tid = dgv.Rows[e.RowIndex].Cells["SIMID"].Value.ToString();   //SIMID
            string tname = dgv.Rows[e.RowIndex].Cells["SimilarName"].Value.ToString();   //SimilarName
            string tswqid = dgv.Rows[e.RowIndex].Cells["SimilarWQID"].Value.ToString();   //SimilarWQID

            string tcdate = dgv.Rows[e.RowIndex].Cells["CreateDate"].Value.ToString();    //CreateDate
            string twqid = dgv.Rows[e.RowIndex].Cells["WQID"].Value.ToString();    //WQID

            if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colCopy"])
            {
                dgv.Rows.Add(new object[] { tid, tname, tswqid, tcdate, twqid });
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colDel"])
            {
                dgv.Rows.Remove(dgv.Rows[e.RowIndex]);
            }
            else if (dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgv.Rows[e.RowIndex].Cells["colEdit"])
            {
                dgv.ReadOnly = false;
                dgv.Focus();
                dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells["SimilarName"];
                dgv.BeginEdit(true);
            }
        }

        #endregion
    }
    #endregion

}
