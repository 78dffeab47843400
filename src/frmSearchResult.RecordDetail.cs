/*
 * Shows and manages one record's details in the search result form, and keeps the set of checked
 * records. A double-click on a row of dgvRecord copies its cells into the edit controls, loads the
 * attachment, answer, concept, review and similar lists from SQLite by that row's WQID, and
 * switches tabControl1 to page 2. Ticking the IsSelected column adds or removes WQIDs in
 * alSelectedData, which the delete button then walks, and any column-header click empties it.
 * Every list loader replaces the shared sqlite_cmd field with a new command and disposes it before
 * returning. A close request on page 2 is cancelled unless m_bRealClose is set, as btnAdd_Click
 * does before it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Data.OleDb;

using System.Data.SQLite;

namespace DrariRen
{
    public partial class frmSearchResult : Form
    {
        /// <summary>
        /// Deletes every checked record after a Yes/No confirmation. Nothing happens when no row is
        /// checked or the answer is No. For each WQID, the rows of the five linked tables are
        /// deleted first and the main table row last. The current search then runs again.
        /// </summary>
        private void btnRecordDel_Click(object sender, EventArgs e)
        {
            if (alSelectedData.Count == 0)
            {
                return;
            }

            DialogResult dr = MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT18"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo
                                      , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            // TopMost is set as soon as the box returns, whichever answer was given, so it is also
            // set when the deletion is declined.
            this.TopMost = true;
            if (dr == DialogResult.No)
            {
                return;
            }

            // Each entry of alSelectedData is a WQID string, added when a row's IsSelected box is
            // checked; these checked rows are what get deleted.
            foreach (Object obj in alSelectedData)
            {
                // The third argument names the table's picture column; the similar and review
                // tables pass an empty string, and their SELECTs in this file list no picture
                // column.
                deleteDataByWQID(obj.ToString(), DBTableWQAttach, "AttachPic");
                deleteDataByWQID(obj.ToString(), DBTableWQAnswer, "AnswerPic");
                deleteDataByWQID(obj.ToString(), DBTableWQConcept, "ConceptPic");
                deleteDataByWQID(obj.ToString(), DBTableWQSimilar, "");
                deleteDataByWQID(obj.ToString(), DBTableWQReview, "");

                // The main record row goes last, after every row that refers to it through WQID
                // has been removed.
                deleteDataByWQID(obj.ToString(), DBTableWQ, "WQPic");                
            }

            // The search runs once with the text still in tboxSearch, after all deletions are
            // done, rather than once per record.
            sqlSelectRecordByKeyWord(tboxSearch.Text);
        }

        /// <summary>
        /// Decides whether a close request really closes the form. With m_bRealClose set, closing
        /// goes ahead untouched. Otherwise a close on page 2 of tabControl1 is cancelled, after a
        /// save prompt when edit mode is on, and page 0 is shown unless the prompt was cancelled. A
        /// close on page 0 or 1 goes ahead.
        /// </summary>
        private void frmSearchResult_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bRealClose)
            { }
            else
            {
                // On page 0 nothing below runs and the close goes ahead with no change of state.
                if (tabControl1.SelectedIndex == 1 || tabControl1.SelectedIndex == 2)
                {
                    // m_bJustDelete skips the save prompt for one close only, as it is cleared
                    // here; a close on page 2 is still turned into a return to page 0 below.
                    if (m_bJustDelete)
                    { m_bJustDelete = false; }
                    else
                    {
                        // The prompt appears only on page 2 while editing: Yes saves and then
                        // leaves edit mode, No leaves edit mode without saving, and Cancel keeps
                        // the form open on page 2 with the edit controls still enabled.
                        if (tabControl1.SelectedIndex == 2 && m_bEditMode)
                        {
                            DialogResult dr = MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT17"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME")
                                                              , MessageBoxButtons.YesNoCancel);
                            if (dr == DialogResult.Yes)
                            {
                                // btnSave_Click is called with null sender and args here, so any
                                // change to it must keep working without them.
                                btnSave_Click(null, null);
                                btnCopy.Enabled = false;
                                btnEdit.Enabled = true;
                                btnSave.Enabled = true;
                                setEditEnable(false);
                                // The close is cancelled and the form goes back to page 0; since
                                // the page is no longer 2, the check further down is skipped.
                                e.Cancel = true;
                                tabControl1.SelectedIndex = 0;
                                frmSearchResult_Resize(null, null);
                            }
                            else if (dr == DialogResult.No)
                            {
                                btnCopy.Enabled = false;
                                btnEdit.Enabled = true;
                                btnSave.Enabled = true;
                                setEditEnable(false);
                                e.Cancel = true;
                                tabControl1.SelectedIndex = 0;
                                frmSearchResult_Resize(null, null);
                            }
                            else if (dr == DialogResult.Cancel)
                            {
                                // Returning here skips the page-0 switch below, so the form stays
                                // on the detail page with edit mode on.
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                    // Reached on page 2 when edit mode is off, or when m_bJustDelete was set: the
                    // close is still cancelled and becomes a return to page 0.
                    if (tabControl1.SelectedIndex == 2)
                    {
                        e.Cancel = true;
                        tabControl1.SelectedIndex = 0;
                        frmSearchResult_Resize(null, null);
                        return;
                    }

                    // Reached on page 1, where the close goes ahead, and after a Yes or No answer,
                    // whose close was already cancelled above.
                    m_bRealClose = false;
                }
            }
        }

        /// <summary>
        /// Passes the first selected row's WQID to _F1.AddSimilarRecord and closes this form.
        /// m_bRealClose is set first so FormClosing lets the close through instead of cancelling
        /// it.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // With no selected row, or a row whose WQID cell is empty, nothing is passed on and
            // the form stays open.
            if (dgvRecord.SelectedRows == null || dgvRecord.SelectedRows.Count == 0)
            {
                return;
            }

            if (dgvRecord.SelectedRows[0].Cells["WQID"].Value.ToString().Length <= 0)
            {
                return;
            }

            // The WQID cell text is parsed as a whole number, so "42" becomes 42.
            int nWQID = Convert.ToInt32(dgvRecord.SelectedRows[0].Cells["WQID"].Value.ToString());

            _F1.AddSimilarRecord(nWQID);

            m_bRealClose = true;
            this.Close();
        }

        /// <summary>
        /// Fills dgvAttachList with the attachment rows of one WQID, ordered by ATTID. An empty
        /// wqid returns at once and leaves the grid as it was. The grid is rebuilt from nothing:
        /// one text column per selected field, named after it, so the column lookups by name
        /// further down depend on the SELECT list; then three image columns that are added hidden.
        /// </summary>
        private void LoadWQAttachListFromDB(String wqid)
        {
            if (wqid.Length <= 0)
            {
                return;
            }

            // DataSource is cleared before Rows and Columns, since the rows of a data-bound grid
            // cannot be cleared directly.
            dgvAttachList.DataSource = null;
            dgvAttachList.Rows.Clear();
            dgvAttachList.Columns.Clear();

            // The shared sqlite_cmd field is replaced here and disposed by the using block below,
            // so it refers to a disposed command once this method returns.
            sqlite_cmd = sqlite_conn.CreateCommand();
            // Only the table name is concatenated into the SQL; the WQID goes in as the @wqid
            // parameter.
            sqlite_cmd.CommandText = "Select ATTID, AttachName, AttachPic, CreateDate, WQID" +
                              " From " + DBTableWQAttach + 
                              " where   WQID=@wqid " +
                              " Order By ATTID " +
                              " ;";
            sqlite_cmd.Parameters.AddWithValue("@wqid", wqid);

            SQLiteDataAdapter DB = new SQLiteDataAdapter(sqlite_cmd);
            DataTable DT = new DataTable();

            // The using blocks dispose the command, adapter and table when filling ends, even when
            // an exception is thrown; the grid rows hold the cell values themselves.
            using (sqlite_cmd)
            using (DB)
            using (DT)
            {
                DB.Fill(DT);

                // Columns follow the SELECT order, so grid column i holds field i; the object
                // array below must list the fields in that same order.
                foreach (DataColumn DC in DT.Columns)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name =  DC.ColumnName;
                    dgvAttachList.Columns.Add(col);
                }

                foreach (DataRow DR in DT.Rows)
                {
                    // The row is filled before it is added, so SelectionChanged on the first row already
                    // reads its values (Mono's Rows.Add(values) adds the row first, then fills it).
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgvAttachList, new object[]{DR["ATTID"], DR["AttachName"], DR["AttachPic"], DR["CreateDate"], DR["WQID"]});
                    dgvAttachList.Rows.Add(row);
                }
            }

            // nWidth is the width, in pixels, of each of the three image columns.
            int nWidth = 60;
            // The ID, picture and WQID columns stay in the grid but hidden, so their values remain
            // in each row and can be read by column name.
            dgvAttachList.Columns["ATTID"].Visible = false;

            dgvAttachList.Columns["AttachName"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQATTACH") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME");
            dgvAttachList.Columns["AttachName"].Width = 100;

            dgvAttachList.Columns["AttachPic"].Visible = false;

            dgvAttachList.Columns["CreateDate"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE");
            dgvAttachList.Columns["CreateDate"].Width = 150;

            dgvAttachList.Columns["WQID"].Visible = false;

            // The copy, delete and edit image columns are added hidden; each shows its image
            // zoomed into the 60-pixel cell.
            DataGridViewImageColumn btnCopyAll = new DataGridViewImageColumn();
            btnCopyAll.Image = global::DrariRen.Properties.Resources.Copys;
            btnCopyAll.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnCopyAll.Width = nWidth;
            btnCopyAll.Name = "colCopy";
            btnCopyAll.HeaderText = "";
            btnCopyAll.Visible = false;
            dgvAttachList.Columns.Add(btnCopyAll);

            DataGridViewImageColumn btnDel = new DataGridViewImageColumn();
            btnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            btnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnDel.Width = nWidth;
            btnDel.Name = "colDel";
            btnDel.HeaderText = "";
            btnDel.Visible = false;
            dgvAttachList.Columns.Add(btnDel);

            DataGridViewImageColumn btnEdit = new DataGridViewImageColumn();
            btnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            btnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnEdit.Width = nWidth;
            btnEdit.Name = "colEdit";
            btnEdit.HeaderText = "";
            btnEdit.Visible = false;
            dgvAttachList.Columns.Add(btnEdit);

            // Rows alternate between gray and white, with no cell borders.
            dgvAttachList.RowsDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            dgvAttachList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            dgvAttachList.CellBorderStyle = DataGridViewCellBorderStyle.None;
        }

        /// <summary>
        /// Same rebuild as the attachment list, for the answer rows of one WQID ordered by ANSID.
        /// Unlike there, the picture and text columns stay visible with localized headers, and the
        /// first row is made current at the end.
        /// </summary>
        private void LoadWQAnswerListFromDB(String wqid)
        {
            if (wqid.Length <= 0)
            {
                return;
            }

            dgvAnswerList.DataSource = null;
            dgvAnswerList.Rows.Clear();
            dgvAnswerList.Columns.Clear();

            sqlite_cmd = sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "Select ANSID, AnswerName, AnswerPic, AnswerText, CreateDate, WQID" +
                              " From " + DBTableWQAnswer +
                              " where   WQID=@wqid " +
                              " Order By ANSID " +
                              " ;";
            sqlite_cmd.Parameters.AddWithValue("@wqid", wqid);

            SQLiteDataAdapter DB = new SQLiteDataAdapter(sqlite_cmd);
            DataTable DT = new DataTable();

            using (sqlite_cmd)
            using (DB)
            using (DT)
            {
                DB.Fill(DT);

                foreach (DataColumn DC in DT.Columns)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name =  DC.ColumnName;
                    dgvAnswerList.Columns.Add(col);
                }

                foreach (DataRow DR in DT.Rows)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgvAnswerList, new object[]{DR["ANSID"], DR["AnswerName"], DR["AnswerPic"], DR["AnswerText"], DR["CreateDate"], DR["WQID"]});
                    dgvAnswerList.Rows.Add(row);
                }
            }

            int nWidth = 60;
            dgvAnswerList.Columns["ANSID"].Visible = false;

            dgvAnswerList.Columns["AnswerName"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQANSWER") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME");
            dgvAnswerList.Columns["AnswerName"].Width = 100;

            dgvAnswerList.Columns["AnswerPic"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_PICFILE"); 

            dgvAnswerList.Columns["AnswerText"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_ANSWER");

            dgvAnswerList.Columns["CreateDate"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE");
            dgvAnswerList.Columns["CreateDate"].Width = 150;

            dgvAnswerList.Columns["WQID"].Visible = false;

            DataGridViewImageColumn btnCopyAll = new DataGridViewImageColumn();
            btnCopyAll.Image = global::DrariRen.Properties.Resources.Copys;
            btnCopyAll.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnCopyAll.Width = nWidth;
            btnCopyAll.Name = "colCopy";
            btnCopyAll.HeaderText = "";
            btnCopyAll.Visible = false;
            dgvAnswerList.Columns.Add(btnCopyAll);

            DataGridViewImageColumn btnDel = new DataGridViewImageColumn();
            btnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            btnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnDel.Width = nWidth;
            btnDel.Name = "colDel";
            btnDel.HeaderText = "";
            btnDel.Visible = false;
            dgvAnswerList.Columns.Add(btnDel);

            DataGridViewImageColumn btnEdit = new DataGridViewImageColumn();
            btnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            btnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnEdit.Width = nWidth;
            btnEdit.Name = "colEdit";
            btnEdit.HeaderText = "";
            btnEdit.Visible = false;
            dgvAnswerList.Columns.Add(btnEdit);

            dgvAnswerList.RowsDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            dgvAnswerList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            dgvAnswerList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            // A grid on a page not yet shown gets no current cell, so its first row is made
            // current here: SelectionChanged then shows it, and Save writes back what is shown.
            if (dgvAnswerList.CurrentCell == null && dgvAnswerList.Rows.Count > 0) dgvAnswerList.CurrentCell = dgvAnswerList.Rows[0].Cells["AnswerName"];
        }

        /// <summary>
        /// Same rebuild for the concept rows of one WQID, ordered by CONID; its name column is
        /// wider, at 135 pixels, and the picture and text columns stay visible.
        /// </summary>
        private void LoadWQConceptListFromDB(String wqid)
        {
            if (wqid.Length <= 0)
            {
                return;
            }

            dgvConceptList.DataSource = null;
            dgvConceptList.Rows.Clear();
            dgvConceptList.Columns.Clear();

            sqlite_cmd = sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "Select CONID, ConceptName, ConceptPic, ConceptText, CreateDate, WQID" +
                              " From " + DBTableWQConcept +
                              " where   WQID=@wqid " +
                              " Order By CONID " +
                              " ;";
            sqlite_cmd.Parameters.AddWithValue("@wqid", wqid);

            SQLiteDataAdapter DB = new SQLiteDataAdapter(sqlite_cmd);
            DataTable DT = new DataTable();

            using (sqlite_cmd)
            using (DB)
            using (DT)
            {
                DB.Fill(DT);

                foreach (DataColumn DC in DT.Columns)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name =  DC.ColumnName;
                    dgvConceptList.Columns.Add(col);
                }

                foreach (DataRow DR in DT.Rows)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgvConceptList, new object[]{DR["CONID"], DR["ConceptName"], DR["ConceptPic"], DR["ConceptText"], DR["CreateDate"], DR["WQID"]});
                    dgvConceptList.Rows.Add(row);
                }
            }

            int nWidth = 60;

            dgvConceptList.Columns["CONID"].Visible = false;

            dgvConceptList.Columns["ConceptName"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME");
            dgvConceptList.Columns["ConceptName"].Width = 135;

            dgvConceptList.Columns["ConceptPic"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_PICFILE"); 

            dgvConceptList.Columns["ConceptText"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_TXT");       

            dgvConceptList.Columns["CreateDate"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE");
            dgvConceptList.Columns["CreateDate"].Width = 150;

            dgvConceptList.Columns["WQID"].Visible = false;

            DataGridViewImageColumn btnCopyAll = new DataGridViewImageColumn();
            btnCopyAll.Image = global::DrariRen.Properties.Resources.Copys;
            btnCopyAll.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnCopyAll.Width = nWidth;
            btnCopyAll.Name = "colCopy";
            btnCopyAll.HeaderText = "";
            btnCopyAll.Visible = false;
            dgvConceptList.Columns.Add(btnCopyAll);

            DataGridViewImageColumn btnDel = new DataGridViewImageColumn();
            btnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            btnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnDel.Width = nWidth;
            btnDel.Name = "colDel";
            btnDel.HeaderText = "";
            btnDel.Visible = false;
            dgvConceptList.Columns.Add(btnDel);

            DataGridViewImageColumn btnEdit = new DataGridViewImageColumn();
            btnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            btnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnEdit.Width = nWidth;
            btnEdit.Name = "colEdit";
            btnEdit.HeaderText = "";
            btnEdit.Visible = false;
            dgvConceptList.Columns.Add(btnEdit);

            dgvConceptList.RowsDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            dgvConceptList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            dgvConceptList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            // A grid on a page not yet shown gets no current cell, so its first row is made
            // current here: SelectionChanged then shows it, and Save writes back what is shown.
            if (dgvConceptList.CurrentCell == null && dgvConceptList.Rows.Count > 0) dgvConceptList.CurrentCell = dgvConceptList.Rows[0].Cells["ConceptName"];
        }

        /// <summary>
        /// Same rebuild for the similar rows of one WQID, ordered by SIMID. Only the name and date
        /// columns are visible, and no current row is set at the end.
        /// </summary>
        private void LoadWQSimilarListFromDB(String wqid)
        {
            if (wqid.Length <= 0)
            {
                return;
            }

            dgvSimilarList.DataSource = null;
            dgvSimilarList.Rows.Clear();
            dgvSimilarList.Columns.Clear();

            sqlite_cmd = sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "Select SIMID, SimilarName, SimilarWQID, CreateDate, WQID" +
                              " From " + DBTableWQSimilar +
                              " where   WQID=@wqid " +
                              " Order By SIMID " +
                              " ;";
            sqlite_cmd.Parameters.AddWithValue("@wqid", wqid);

            SQLiteDataAdapter DB = new SQLiteDataAdapter(sqlite_cmd);
            DataTable DT = new DataTable();

            using (sqlite_cmd)
            using (DB)
            using (DT)
            {
                DB.Fill(DT);

                foreach (DataColumn DC in DT.Columns)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name =  DC.ColumnName;
                    dgvSimilarList.Columns.Add(col);
                }

                foreach (DataRow DR in DT.Rows)
                {
                    // Rows are added straight from value arrays here, listed in SELECT order.
                    dgvSimilarList.Rows.Add(new object[]{DR["SIMID"], DR["SimilarName"], DR["SimilarWQID"], DR["CreateDate"], DR["WQID"]});
                }
            }

            int nWidth = 60;

            dgvSimilarList.Columns["SIMID"].Visible = false;

            dgvSimilarList.Columns["SimilarName"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_WQSIMILAR") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME");
            dgvSimilarList.Columns["SimilarName"].Width = 120;

            dgvSimilarList.Columns["SimilarWQID"].Visible = false;

            dgvSimilarList.Columns["CreateDate"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE");
            dgvSimilarList.Columns["CreateDate"].Width = 150;

            dgvSimilarList.Columns["WQID"].Visible = false;

            DataGridViewImageColumn btnCopyAll = new DataGridViewImageColumn();
            btnCopyAll.Image = global::DrariRen.Properties.Resources.Copys;
            btnCopyAll.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnCopyAll.Width = nWidth;
            btnCopyAll.Name = "colCopy";
            btnCopyAll.HeaderText = "";
            btnCopyAll.Visible = false;
            dgvSimilarList.Columns.Add(btnCopyAll);

            DataGridViewImageColumn btnDel = new DataGridViewImageColumn();
            btnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            btnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnDel.Width = nWidth;
            btnDel.Name = "colDel";
            btnDel.HeaderText = "";
            btnDel.Visible = false;
            dgvSimilarList.Columns.Add(btnDel);

            DataGridViewImageColumn btnEdit = new DataGridViewImageColumn();
            btnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            btnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnEdit.Width = nWidth;
            btnEdit.Name = "colEdit";
            btnEdit.HeaderText = "";
            btnEdit.Visible = false;
            dgvSimilarList.Columns.Add(btnEdit);

            dgvSimilarList.RowsDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            dgvSimilarList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            dgvSimilarList.CellBorderStyle = DataGridViewCellBorderStyle.None;
        }

        /// <summary>
        /// Rebuilds the read-only review list for one WQID, ordered by REVID, and sets
        /// fCurrReviewSNo from its row count. The raw importance and mastery fields are hidden and
        /// two display columns are inserted before CreateDate for ConvertImpoMastShowValue. Unlike
        /// the other lists, the delete and edit image columns are visible and there is no copy
        /// column.
        /// </summary>
        private void LoadWQReviewListFromDB(String wqid)
        {
            if (wqid.Length <= 0)
            {
                return;
            }

            dgvReviewList.DataSource = null;
            dgvReviewList.Rows.Clear();
            dgvReviewList.Columns.Clear();

            sqlite_cmd = sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = "Select REVID, ReviewName, ReviewImportance, ReviewMastery, CreateDate, WQID" +
                                    " From " + DBTableWQReview +
                                    " where   WQID=@wqid " +
                                    " Order By REVID " +
                                    " ;";
            sqlite_cmd.Parameters.AddWithValue("@wqid", wqid);

            SQLiteDataAdapter DB = new SQLiteDataAdapter(sqlite_cmd);
            DataTable DT = new DataTable();

            using (sqlite_cmd)
            using (DB)
            using (DT)
            {
                DB.Fill(DT);

                // fCurrReviewSNo is one more than the number of reviews loaded: with 3 rows it
                // becomes 4, with none it becomes 1. An empty wqid returns before this line and
                // leaves the old value.
                fCurrReviewSNo = DT.Rows.Count + 1;

                foreach (DataColumn DC in DT.Columns)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name = DC.ColumnName;
                    dgvReviewList.Columns.Add(col);
                }

                foreach (DataRow DR in DT.Rows)
                {
                    dgvReviewList.Rows.Add(new object[] { DR["REVID"], DR["ReviewName"], DR["ReviewImportance"], DR["ReviewMastery"] 
                                                         , DR["CreateDate"], DR["WQID"] });
                }
            }

            int nWidth = 60;

            dgvReviewList.Columns["REVID"].Visible = false;

            dgvReviewList.Columns["ReviewName"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_REVIEW") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME");
            dgvReviewList.Columns["ReviewName"].Width = 100;

            // The raw values stay in hidden columns; the Show columns inserted below are the ones
            // displayed.
            dgvReviewList.Columns["ReviewImportance"].Visible = false;
            dgvReviewList.Columns["ReviewMastery"].Visible = false;

            dgvReviewList.Columns["CreateDate"].HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE");
            dgvReviewList.Columns["CreateDate"].Width = 150;

            dgvReviewList.Columns["WQID"].Visible = false;

            // A plain DataGridViewColumn has no cell template of its own, so one is set before the
            // column is inserted into the grid.
            DataGridViewColumn colShowImportance = new DataGridViewColumn();
            colShowImportance.Name = "ShowImportance";
            colShowImportance.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_REVIEW_A") + FormMain.m_ResLang.GetString("MAIN_GENERAL_IMPORTANCE");
            colShowImportance.Width = 150;
            DataGridViewCell cellShowImportance = new DataGridViewTextBoxCell();
            colShowImportance.CellTemplate = cellShowImportance;
            // Inserting at CreateDate's index places the column just before it. With REVID to WQID
            // at indexes 0 to 5, ShowImportance goes in at 4 and CreateDate moves to 5.
            dgvReviewList.Columns.Insert(dgvReviewList.Columns["CreateDate"].Index, colShowImportance);

            DataGridViewColumn colShowMastery = new DataGridViewColumn();
            colShowMastery.Name = "ShowMastery";
            colShowMastery.HeaderText = FormMain.m_ResLang.GetString("MAIN_GENERAL_REVIEW_A") + FormMain.m_ResLang.GetString("MAIN_GENERAL_MASTERY");
            colShowMastery.Width = 150;
            DataGridViewCell cellShowMastery = new DataGridViewTextBoxCell();
            colShowMastery.CellTemplate = cellShowMastery;
            // CreateDate's index is read again after the first insert, so ShowMastery goes in at
            // 5, giving the order ShowImportance, ShowMastery, CreateDate.
            dgvReviewList.Columns.Insert(dgvReviewList.Columns["CreateDate"].Index, colShowMastery);

            DataGridViewImageColumn btnDel = new DataGridViewImageColumn();
            btnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            btnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnDel.Width = nWidth;
            btnDel.Name = "colDel";
            btnDel.HeaderText = "";
            dgvReviewList.Columns.Add(btnDel);

            DataGridViewImageColumn btnEdit = new DataGridViewImageColumn();
            btnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            btnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            btnEdit.Width = nWidth;
            btnEdit.Name = "colEdit";
            btnEdit.HeaderText = "";
            dgvReviewList.Columns.Add(btnEdit);

            dgvReviewList.RowsDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            dgvReviewList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            dgvReviewList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            // The whole grid is read-only, so no cell can be edited in place.
            dgvReviewList.ReadOnly = true;

            // Runs last, once both Show columns exist and all rows are in the grid.
            ConvertImpoMastShowValue(dgvReviewList);
        }

        /// <summary>
        /// Opens the double-clicked result row on the detail page. The row's stored values are
        /// copied into the combo boxes, rating bars, picture tag, date picker and picture box, the
        /// five lists for its WQID are loaded, and the record counter shows its position. Header
        /// cells and multi-row selections are ignored.
        /// </summary>
        private void dgvRecord_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // e.RowIndex is -1 when the column header is double-clicked.
            if ((sender as DataGridView).SelectedRows.Count > 1 || e.RowIndex < 0)
            { return; }

            // CurrRowIndex is form state that stays set after this handler ends; the counter below
            // is built from it.
            CurrRowIndex = e.RowIndex;
            String szData = "";

            String szGradeM;
            String szSubjectM;
            String szWQTopicM;
            // WQID is read once and passed to each list loader below.
            String szWQID = dgvRecord.Rows[CurrRowIndex].Cells["WQID"].Value.ToString();

            szGradeM  = dgvRecord.Rows[CurrRowIndex].Cells["Grade"].Value.ToString();           
            szSubjectM = dgvRecord.Rows[CurrRowIndex].Cells["Subject"].Value.ToString();           
            szWQTopicM = dgvRecord.Rows[CurrRowIndex].Cells["WQTopic"].Value.ToString();
                      
            // Runs before the combo boxes are searched, with _F1.fCurrNation and the row's grade,
            // subject and topic.
            RefreshGradeSubjectTopicConcept(_F1.fCurrNation, szGradeM, szSubjectM, szWQTopicM);

            szData = szGradeM;
            // Each combo box gets the index FindStringInComboBox returns for the row's text.
            cboxGrade.SelectedIndex = FindStringInComboBox(cboxGrade, szData);

            szData = szSubjectM;
            cboxSubject.SelectedIndex = FindStringInComboBox(cboxSubject, szData);

            szData = szWQTopicM;
            cboxWQTopic.SelectedIndex = FindStringInComboBox(cboxWQTopic, szData);

            szData = dgvRecord.Rows[CurrRowIndex].Cells["WQSource"].Value.ToString();
            cboxWQSource.SelectedIndex = FindStringInComboBox(cboxWQSource, szData);

            szData = dgvRecord.Rows[CurrRowIndex].Cells["WQType"].Value.ToString();
            cboxWQType.SelectedIndex = FindStringInComboBox(cboxWQType, szData);

            szData = dgvRecord.Rows[CurrRowIndex].Cells["WQKind"].Value.ToString();
            cboxWQKind.SelectedIndex = FindStringInComboBox(cboxWQKind, szData);

            szData = dgvRecord.Rows[CurrRowIndex].Cells["WQReason"].Value.ToString();
            cboxWQReason.SelectedIndex = FindStringInComboBox(cboxWQReason, szData);
            
            // if has rating bar, then set rating value
            if (m_rbarWQEditImportant != null && dgvRecord.Rows[e.RowIndex].Cells["ShowImportance"].Value != null)
            {
                // The display column holds the rating as text, parsed with float.Parse under the
                // current culture.
                m_rbarWQEditImportant.SetRateValue(float.Parse((dgvRecord.Rows[e.RowIndex].Cells["ShowImportance"].Value.ToString())));
            }
            if (m_rbarWQEditMastery != null && dgvRecord.Rows[e.RowIndex].Cells["ShowMastery"].Value != null)
            {
                m_rbarWQEditMastery.SetRateValue(float.Parse((dgvRecord.Rows[e.RowIndex].Cells["ShowMastery"].Value.ToString())));
            }

            rtboxPictureTag.Text = dgvRecord.Rows[CurrRowIndex].Cells["PicTag"].Value.ToString();

            szData = dgvRecord.Rows[CurrRowIndex].Cells["CreateDate"].Value.ToString();
            // CreateDate is held as text in the row and parsed back with DateTime.Parse for the
            // picker.
            dateTimePicker1.Value = DateTime.Parse(szData);

            // WQPic is appended directly to m_szSavePath with no separator added, so the stored
            // value is taken as relative to that path.
            szData = _F1.m_szSavePath + dgvRecord.Rows[CurrRowIndex].Cells["WQPic"].Value.ToString();

            if (File.Exists(szData))
            {
                // The picture is read into memory, so the file is not held open while it is shown
                // and the bitmap keeps the stream it is drawn from.
                MemoryStream fs = new MemoryStream(File.ReadAllBytes(szData));
                Image img = new Bitmap(fs);

                PB_CropPicture.Image = img;
            }
            else
            {
                // A missing picture file shows the paste-area placeholder image instead.
                PB_CropPicture.Image = DrariRen.Properties.Resources.PasteArea3;
            }

            // The previews of the previous record are cleared before the lists below are loaded.
            PB_AnswerPic.Image = null;
            rtboxAnswerText.Text = "";
            PB_ConceptPic.Image = null;
            rtboxConceptText.Text = "";
            PB_WQAttach.Image = null;

            // Each loader clears and refills its own grid; the review loader also resets
            // fCurrReviewSNo.
            LoadWQAttachListFromDB(szWQID);
            LoadWQAnswerListFromDB(szWQID);
            LoadWQConceptListFromDB(szWQID);
            LoadWQReviewListFromDB(szWQID);
            LoadWQSimilarListFromDB(szWQID);

            // The counter is 1-based: row index 2 of 10 rows shows "3 / 10".
            labRecCount.Text = ((CurrRowIndex + 1).ToString() + " / " + dgvRecord.RowCount.ToString());

            // The tab pages switch only after every list has been loaded.
            tabControl1.SelectedIndex = 2;
            tabControl2.SelectedIndex = 1;
            m_nRecordType = 0;

            // The Save button is shown only in search mode 1. Edit is always hidden here. Delete
            // is shown again, since opening a record from the output list hides it.
            if (m_nSearchMode == 1)
            {
                btnEdit.Visible = false;
                btnSave.Visible = true;
                btnDelete.Visible = true;
            }
            else
            {
                btnEdit.Visible = false;
                btnSave.Visible = false;
            }
        }

        /// <summary>
        /// Keeps alSelectedData in step with the IsSelected checkboxes and updates the header
        /// checkbox. Changes made while a header click resets all rows, changes with no current
        /// cell, and grids without an IsSelected column are ignored.
        /// </summary>
        private void dgvRecord_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            if (m_bcbHeaderRecord_ClickIng 
                || dgv.CurrentCell == null 
                || !dgv.Columns.Contains("IsSelected") 
                || e.RowIndex == -1   //鎖唯一，把鍵盤移動排除掉
                || e.ColumnIndex == -1   //鎖唯一，把鍵盤移動排除掉
                || cbHeaderRecord == null 
                )
                return;

            // The WQID comes from the current row, not from e.RowIndex, so the current row is
            // taken as the one whose box changed.
            String szWQID = dgv.CurrentRow.Cells["WQID"].Value.ToString();

            if ((bool)dgv.CurrentRow.Cells["IsSelected"].Value)        //如chkBox為true  
            {
                // A linear scan keeps each WQID in the list at most once, even when the same box
                // is reported checked twice.
                bool bHas = false;
                foreach (Object obj in alSelectedData)
                {
                    if (obj.ToString() == szWQID)
                    {
                        bHas = true;
                        break;
                    }
                }

                if (!bHas)
                {
                    alSelectedData.Add(szWQID); 
                }
            }
            else   //false就去除
            {
                alSelectedData.Remove(szWQID);
            }

            // The header box is checked only when every row is checked; a null cell counts as
            // unchecked. With 3 rows of which 2 are checked it is cleared, and checking the third
            // sets it.
            bool bHasNotChecked = false;
            for (int i = 0; i < dgvRecord.RowCount; i++)
            {
                if (dgvRecord.Rows[i].Cells["IsSelected"].Value == null || (bool)dgvRecord.Rows[i].Cells["IsSelected"].Value == false)
                {
                    bHasNotChecked = true;
                }
            }

            if (bHasNotChecked)
            {
                cbHeaderRecord.Checked = false;
            }
            else
            {
                cbHeaderRecord.Checked = true;
            }           
        }

        /// <summary>
        /// Any column-header click clears the whole selection: every row's IsSelected box and the
        /// header box are unchecked and alSelectedData is emptied.
        /// </summary>
        private void dgvRecord_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // While this flag is set, dgvRecord_CellValueChanged returns at once, so the resets
            // below neither touch alSelectedData nor re-check the header; it is cleared again at
            // the end.
            m_bcbHeaderRecord_ClickIng = true;

            alSelectedData.Clear();

            for (int i = 0; i < dgvRecord.RowCount; i++)
            {
                dgvRecord.Rows[i].Cells["IsSelected"].Value = false;
            }

            cbHeaderRecord.Checked = false;
            // A header click also sorts the bound rows, which empties the display-only columns.
            ConvertImpoMastShowValue(dgvRecord);

            m_bcbHeaderRecord_ClickIng = false;
        }
    }
}
