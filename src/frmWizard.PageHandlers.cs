/*
 * Runs the pages of a wizard that builds one question record: a picture is picked or scanned on
 * the load page, then turned, zoomed, gray-adjusted, erased and cropped on the crop page, touched
 * up on the edit page, and saved with its field values. Page buttons move through tvexNavigator by
 * selecting a node, focusing the tree and calling SwitchPageByNode, and mark finished steps with
 * setPageDone. The crop and edit previews each keep their own zoom step and erase list, but share
 * the drag start point, end point and live rectangle. Processed pictures come in through
 * SendKeepColorImg (into the edit preview, clearing its erases) and SendRemoveGrayImg (into the
 * crop preview, enabling the wizard again). Saving writes a JPEG with the edit erases painted in,
 * then inserts a row into form.TableNameWQ through form's SQLite connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DrariRen
{
    public partial class frmWizard : Form
    {
        /// <summary>
        /// Rebuilds dgvReAddRecList for answers. Rows are cleared before columns to empty the grid,
        /// then a name column, two check columns, a date column and copy, delete and edit image
        /// columns are added in that order, which is the order each Rows.Add value list below must
        /// follow.
        /// </summary>
        private void LayoutWQDGV_AnswerList()
        {
            dgvReAddRecList.Rows.Clear();
            dgvReAddRecList.Columns.Clear();
            // Shared pixel width for the two check columns and the three image columns.
            int iWidth_DelEditCopy = 60;

            dgvReAddRecList.Columns.Add("colAnswerName", "正解名称");
            dgvReAddRecList.Columns["colAnswerName"].Width = 100;
            
            DataGridViewCheckBoxColumn colChkPic= new DataGridViewCheckBoxColumn();
            colChkPic.Width = iWidth_DelEditCopy;
            colChkPic.Name = "colChkPic";
            colChkPic.HeaderText = "图";
            dgvReAddRecList.Columns.Add(colChkPic);

            DataGridViewCheckBoxColumn colChkTxt = new DataGridViewCheckBoxColumn();
            colChkTxt.Width = iWidth_DelEditCopy;
            colChkTxt.Name = "colChkTxt";
            colChkTxt.HeaderText = "答案";
            dgvReAddRecList.Columns.Add(colChkTxt);

            dgvReAddRecList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
            dgvReAddRecList.Columns["colCreateDate"].Width = 150;

            DataGridViewImageColumn colBtnCopy = new DataGridViewImageColumn();
            colBtnCopy.Image = global::DrariRen.Properties.Resources.Copys;
            colBtnCopy.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnCopy.Width = iWidth_DelEditCopy;
            colBtnCopy.Name = "colCopy";
            colBtnCopy.HeaderText = "";
            dgvReAddRecList.Columns.Add(colBtnCopy);

            DataGridViewImageColumn colBtnDel = new DataGridViewImageColumn();
            colBtnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            colBtnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnDel.Width = iWidth_DelEditCopy;
            colBtnDel.Name = "colDel";
            colBtnDel.HeaderText = "";
            dgvReAddRecList.Columns.Add(colBtnDel);

            DataGridViewImageColumn colBtnEdit = new DataGridViewImageColumn();
            colBtnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            colBtnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnEdit.Width = iWidth_DelEditCopy;
            colBtnEdit.Name = "colEdit";
            colBtnEdit.HeaderText = "";
            dgvReAddRecList.Columns.Add(colBtnEdit);

            dgvReAddRecList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
            dgvReAddRecList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            dgvReAddRecList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            // With the grid read-only, the check boxes show their starting true/false values and
            // cannot be toggled by clicking.
            dgvReAddRecList.ReadOnly = true;


            // Each of the four starter rows takes the next number from fCurrAnswerSNo by
            // post-increment: with the counter at 1 the rows are numbered 1 to 4 and the counter
            // is left at 5, so a later call continues from there. Values are name, picture
            // checked, answer unchecked, today as yyyy-MM-dd, then null for the three image
            // columns.
            for (int i = 0; i < 4; i++)
                dgvReAddRecList.Rows.Add(FormMain.m_ResLang.GetString("MAIN_GENERAL_WQANSWER") + Convert.ToString(fCurrAnswerSNo++), true, false, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null);
        }
        /// <summary>
        /// Same grid as the answer layout, rebuilt for concept points. Only the name header and the
        /// second check header differ, and the rows draw on their own counter, fCurrConceptSNo.
        /// </summary>
        private void LayoutWQDGV_ConceptList()
        {
            dgvReAddRecList.Rows.Clear();
            dgvReAddRecList.Columns.Clear();
            int iWidth_DelEditCopy = 60;

            dgvReAddRecList.Columns.Add("colConceptName", FormMain.m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT") + FormMain.m_ResLang.GetString("MAIN_DGV_NAME"));
            dgvReAddRecList.Columns["colConceptName"].Width = 100;

            DataGridViewCheckBoxColumn colChkPic = new DataGridViewCheckBoxColumn();
            colChkPic.Width = iWidth_DelEditCopy;
            colChkPic.Name = "colChkPic";
            colChkPic.HeaderText = "图";
            dgvReAddRecList.Columns.Add(colChkPic);

            DataGridViewCheckBoxColumn colChkTxt = new DataGridViewCheckBoxColumn();
            colChkTxt.Width = iWidth_DelEditCopy;
            colChkTxt.Name = "colChkTxt";
            colChkTxt.HeaderText = "文字";
            dgvReAddRecList.Columns.Add(colChkTxt);

            dgvReAddRecList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
            dgvReAddRecList.Columns["colCreateDate"].Width = 150;

            DataGridViewImageColumn colBtnCopy = new DataGridViewImageColumn();
            colBtnCopy.Image = global::DrariRen.Properties.Resources.Copys;
            colBtnCopy.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnCopy.Width = iWidth_DelEditCopy;
            colBtnCopy.Name = "colCopy";
            colBtnCopy.HeaderText = "";
            dgvReAddRecList.Columns.Add(colBtnCopy);

            DataGridViewImageColumn colBtnDel = new DataGridViewImageColumn();
            colBtnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            colBtnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnDel.Width = iWidth_DelEditCopy;
            colBtnDel.Name = "colDel";
            colBtnDel.HeaderText = "";
            dgvReAddRecList.Columns.Add(colBtnDel);

            DataGridViewImageColumn colBtnEdit = new DataGridViewImageColumn();
            colBtnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            colBtnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnEdit.Width = iWidth_DelEditCopy;
            colBtnEdit.Name = "colEdit";
            colBtnEdit.HeaderText = "";
            dgvReAddRecList.Columns.Add(colBtnEdit);

            dgvReAddRecList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
            dgvReAddRecList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            dgvReAddRecList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgvReAddRecList.ReadOnly = true;


            // As in the answer layout, four rows are numbered on from fCurrConceptSNo, with seven
            // values matching the seven columns.
            for (int i = 0; i < 4; i++)
                dgvReAddRecList.Rows.Add("要点" + Convert.ToString(fCurrConceptSNo++), true, false, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null);
        }
        /// <summary>
        /// Lays out dgvSimilarRecList with a name column, a date column and the three image
        /// columns, with no check columns. It does not clear the grid, so it expects a grid with no
        /// columns yet.
        /// </summary>
        private void LayoutWQDGV_SimilarList()
        {
            int iWidth_DelEditCopy = 60;

            dgvSimilarRecList.Columns.Add("colSimilarName", "类题名称");
            dgvSimilarRecList.Columns["colSimilarName"].Width = 100;

            dgvSimilarRecList.Columns.Add("colCreateDate", FormMain.m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
            dgvSimilarRecList.Columns["colCreateDate"].Width = 150;

            DataGridViewImageColumn colBtnCopy = new DataGridViewImageColumn();
            colBtnCopy.Image = global::DrariRen.Properties.Resources.Copys;
            colBtnCopy.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnCopy.Width = iWidth_DelEditCopy;
            colBtnCopy.Name = "colCopy";
            colBtnCopy.HeaderText = "";
            dgvSimilarRecList.Columns.Add(colBtnCopy);

            DataGridViewImageColumn colBtnDel = new DataGridViewImageColumn();
            colBtnDel.Image = global::DrariRen.Properties.Resources.ic_delete_48x48_normal;
            colBtnDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnDel.Width = iWidth_DelEditCopy;
            colBtnDel.Name = "colDel";
            colBtnDel.HeaderText = "";
            dgvSimilarRecList.Columns.Add(colBtnDel);

            DataGridViewImageColumn colBtnEdit = new DataGridViewImageColumn();
            colBtnEdit.Image = global::DrariRen.Properties.Resources.Edit_copy;
            colBtnEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colBtnEdit.Width = iWidth_DelEditCopy;
            colBtnEdit.Name = "colEdit";
            colBtnEdit.HeaderText = "";
            dgvSimilarRecList.Columns.Add(colBtnEdit);

            dgvSimilarRecList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
            dgvSimilarRecList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            dgvSimilarRecList.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgvSimilarRecList.ReadOnly = true;

            // Five values per row: a name numbered from fCurrSimilarSNo, which advances by four
            // per call, today's date, and null for the copy, delete and edit columns.
            for (int i = 0; i < 4; i++)
                dgvSimilarRecList.Rows.Add("类题" + Convert.ToString(fCurrSimilarSNo++),  DateTime.Now.ToString("yyyy-MM-dd"), null, null, null);
        }
        
        /// <summary>
        /// Puts a processed crop into the edit preview, writes a JPEG copy of it to
        /// form.m_szTmpPath and sizes the preview box to its panel. Both branches run the same
        /// steps.
        /// </summary>
        public void SendKeepColorImg(Image img)
        {
            // A new crop takes the place of the edited picture: the earlier picture's erases go.
            m_ListEraseRect_Edit.Clear();
            // InvokeRequired is read on form, and the work is marshalled through form.Invoke,
            // which blocks until the block has run on form's UI thread.
            if (form.InvokeRequired)
            {
                form.Invoke(new MethodInvoker(() =>
                {
                    // The old image is cleared before the new one is set. It is not disposed here.
                    PB_PicEditPreview.Image = null;
                    PB_PicEditPreview.Image = img;

                    FileInfo FI = new FileInfo(Path.Combine(form.m_szTmpPath, "RemoveGrayTemp_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg"));
                    FileStream FS = FI.Create();
                    // A quality of 100 is the highest JPEG encoder setting, and GetEncoder
                    // supplies the JPEG codec. The same pair is used for every JPEG this file
                    // writes.
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    myEncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, Convert.ToInt64(100));
                    img.Save(FS, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
                    FS.Close();

                    // getGoodSize is given the panel size and the image size, and its result
                    // becomes the preview box size.
                    PB_PicEditPreview.Size = getGoodSize(panPicEditPreview.Size, img.Size);
                }));
            }
            else
            {
                PB_PicEditPreview.Image = null;
                PB_PicEditPreview.Image = img;

                FileInfo FI = new FileInfo(Path.Combine(form.m_szTmpPath, "RemoveGrayTemp_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg"));
                FileStream FS = FI.Create();
                EncoderParameters myEncoderParameters = new EncoderParameters(1);
                myEncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, Convert.ToInt64(100));
                img.Save(FS, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
                FS.Close();

                PB_PicEditPreview.Size = getGoodSize(panPicEditPreview.Size, img.Size);
            }
        }
        /// <summary>
        /// Scans the list from ImageCodecInfo.GetImageDecoders for the entry whose FormatID equals
        /// the requested format's Guid. Returns null when no entry matches. Its result is the codec
        /// passed to Image.Save for each JPEG write here.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                    return codec;
            }
            return null;
        }
        /// <summary>
        /// Shows the gray-removed page on the crop preview and enables the wizard again, which
        /// reverses the disable that tbarPicCropGrayLevel_MouseCaptureChanged applies before
        /// calling form.RemoveGray. When called off the UI thread, it is marshalled through
        /// form.Invoke.
        /// </summary>
        public void SendRemoveGrayImg(Image img)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new MethodInvoker(() =>
                {
                    PB_CropPreview.Image = null;
                    PB_CropPreview.Image = img;
                    this.Enabled = true;
                }));
            }
            else
            {
                PB_CropPreview.Image = null;
                PB_CropPreview.Image = img;
                this.Enabled = true;
            }
        }
        
        /// <summary>
        /// Opens the load page, the first child of the first navigator node. Selecting the node,
        /// focusing the tree and then calling SwitchPageByNode is the sequence every page button
        /// here uses.
        /// </summary>
        private void btnWQStartNext_Click(object sender, EventArgs e)
        {
            tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[0];
            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
        }
        /// <summary>
        /// Maps the combo index to a ListView view: 0 large icons, 1 small icons, 2 list, 3
        /// details. Any other index leaves the view as it is.
        /// </summary>
        private void cboxPicLoadViewType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cboxPicLoadViewType.SelectedIndex)
            {
                case 0:
                    lvPicLoadFileList.View = View.LargeIcon;
                    break;
                case 1:
                    lvPicLoadFileList.View = View.SmallIcon;
                    break;
                case 2:
                    lvPicLoadFileList.View = View.List;
                    break;
                case 3:
                    lvPicLoadFileList.View = View.Details;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Clicking the sorted column flips it between ascending and descending. Clicking another
        /// column moves the sort there and keeps the current direction.
        /// </summary>
        private void lvPicLoadFileList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is 
            // being sorted.
            if (e.Column == sorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (sorter.SortOrder == System.Windows.Forms.SortOrder.Ascending)
                {
                    sorter.SortOrder = System.Windows.Forms.SortOrder.Descending;
                }
                else if (sorter.SortOrder == System.Windows.Forms.SortOrder.Descending)
                {
                    sorter.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                }
                else
                {
                    // A column whose order is SortOrder.None stays unsorted, because the handler
                    // returns before ListView.Sort.
                    return;
                }
            }
            else
            {
                // Set the column number that is to be sorted.
                sorter.SortColumn = e.Column;
            }

            // Perform the sort with these new sort options.
            lvPicLoadFileList.Sort();
        }
        /// <summary>
        /// Opens the selected file for cropping. The scanner must be online; when it is offline, a
        /// message is shown and nothing loads.
        /// </summary>
        private void lvPicLoadFileList_DoubleClick(object sender, EventArgs e)
        {
            if (!form.bDeviceOnline)
            {
                MessageBox.Show("扫描仪已脱机，将导致部份功能无法使用，请重新连接/启用扫描仪", FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return;
            }

            ListView lvThisListView = (ListView)sender;

            if (lvThisListView.Items.Count <= 0)
                return;
            if (lvThisListView.SelectedItems.Count <= 0)
                return;
            // Each item's Tag holds a file name relative to PIC_FOLDER. When several items are
            // selected, only the first selected index is used.
            string szPic = System.IO.Path.Combine(PIC_FOLDER, lvThisListView.Items[lvThisListView.SelectedIndices[0]].Tag.ToString());
            LoadPageForCrop(szPic);
        }

        /// <summary>
        /// Leaves the crop page only when URect.m_Rect has a nonzero width and height. The
        /// keep-color box is passed to getCropImg, the edit page (Nodes[0].Nodes[2]) is shown and
        /// page 2 is marked done, and Refresh redraws the navigator with the new done mark.
        /// </summary>
        private void btnPicCropNext_Click(object sender, EventArgs e)
        {
            if (!form.bDeviceOnline)
            {
                MessageBox.Show("扫描仪已脱机，将导致部份功能无法使用，请重新连接/启用扫描仪", FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return;
            }


            if (URect.m_Rect.Width != 0 && URect.m_Rect.Height != 0)
            {
                URect.getCropImg(chkPicCropKeepColor.Checked);
                tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[2];
                tvexNavigator.Focus();
                tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
                tvexNavigator.setPageDone(2, true);
                tvexNavigator.Refresh();
            }
            else
                MessageBox.Show("请先框选欲撷取之题目范围", "提示", MessageBoxButtons.OK);
        }
        /// <summary>
        /// Moves from the edit page to the field-setting page and marks page 3 done. The edited
        /// picture is not checked here.
        /// </summary>
        private void btnPicEditNext_Click(object sender, EventArgs e)
        {
            tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[3];
            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
            tvexNavigator.setPageDone(3, true);
            tvexNavigator.Refresh();
        }

        /// <summary>
        /// When fNavigatorSimple is 1, the record is saved first and the wizard moves to top-level
        /// node 1, and a cancelled or failed save keeps the user on this page. Otherwise the wizard
        /// moves to top-level node 5 without saving. In both cases page 4 is marked done.
        /// </summary>
        private void btnFieldSetNext_Click(object sender, EventArgs e)
        {
            if (fNavigatorSimple == 1)
            {
                if (! savePic())
                        return;
                tvexNavigator.SelectedNode = tvexNavigator.Nodes[1];
            }
            else
                tvexNavigator.SelectedNode = tvexNavigator.Nodes[5];



            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
            tvexNavigator.setPageDone(4, true);
            tvexNavigator.Refresh();
        }
        /// <summary>
        /// Saves the edited picture and its database row. Returns false with a message when the
        /// edit preview has no image, and false when the user answers No to the confirmation.
        /// Otherwise it returns true only if the insert reports at least one affected row.
        /// </summary>
        private bool savePic()
        {
            if (PB_PicEditPreview.Image == null)
            {
                MessageBox.Show("此笔错题未建立原图资讯，无法储存！", FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return false;
            }
            if (MessageBox.Show("确认储存此笔错题纪录？", FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                return false;
            }

            // The save time is kept in m_SavePicDT and names the file: WQ_ followed by that time
            // and .jpg, inside form.m_szSavePath.
            m_SavePicDT = DateTime.Now;
            string szSavePath = Path.Combine(form.m_szSavePath, "WQ_" + m_SavePicDT.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg");

            // The picture is written before the row is inserted, and the row stores only the file
            // name of this path.
            ExportWQPic(szSavePath);//储存图档至save目录
            if (sqlInsertRecordNew2(szSavePath) > 0)
            {
                MessageBox.Show("错题纪录已储存！", FormMain.m_ResLang.GetString("MAIN_GENERAL_SAVE"), MessageBoxButtons.OK);
                return true;
            }
            else
            {
                MessageBox.Show("错题纪录储存失敗！", FormMain.m_ResLang.GetString("MAIN_GENERAL_SAVE"), MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Writes the edit preview to szSavePath as a JPEG with the erased areas filled white.
        /// Drawing happens on a Bitmap copy, so neither the preview's own image nor the erase list
        /// changes. The copy and the stream are released after the save.
        /// </summary>
        private void ExportWQPic(string szSavePath)
        {
            FileStream FS = null;
            Bitmap bmp = new Bitmap(PB_PicEditPreview.Image);
            // The areas erased on the edit page are painted white into the saved picture, each
            // mapped from the preview box onto the picture as the picture editor does.
            Graphics g = Graphics.FromImage(bmp);
            foreach (Rectangle R2 in m_ListEraseRect_Edit)
                g.FillRectangle(Brushes.White, frmImageEditor.BoxToImage(PB_PicEditPreview, R2));
            g.Dispose();
            // FileInfo.Create makes the file, or truncates an existing file with the same name.
            FileInfo FI = new FileInfo(szSavePath);
            FS = FI.Create();
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, Convert.ToInt64(100));
            bmp.Save(FS, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
            FS.Close();
            bmp.Dispose();
            FS = null;


        }
        /// <summary>
        /// Inserts one row into form.TableNameWQ from the field-setting controls and returns
        /// ExecuteNonQuery's affected-row count. Values go in as named parameters; only the table
        /// name is joined into the SQL text.
        /// </summary>
        private int sqlInsertRecordNew2(string szSavePath)
        {
            FormMain.EXAMRECORD2s ER2;
            ER2 = new FormMain.EXAMRECORD2s();

            SQLiteCommand SQ = form.sqlite_conn.CreateCommand();
            ER2.fUser = form.labUser.Text;
            // A combo box with no items gives an empty string. Otherwise its current Text is
            // stored. The same rule applies to each combo below.
            ER2.fGrade = cboxGrade.Items.Count>0? cboxGrade.Text : "";
            ER2.fSubject = cboxSubject.Items.Count>0? cboxSubject.Text : "";
            ER2.fWQPic = Path.GetFileName(szSavePath);
            // The date and time columns come from dateTimePicker1, formatted as yyyy-MM-dd and
            // HH:mm:ss, not from the save time used in the file name.
            ER2.fCreateDate = dateTimePicker1.Value.ToString("yyyy-MM-dd");
            ER2.fCreateTime = dateTimePicker1.Value.ToString("HH:mm:ss");
            ER2.fPicTag = rtboxPictureTag.Text;
            ER2.fWQSource = cboxWQSource.Items.Count>0? cboxWQSource.Text : "";
            ER2.fWQTopic = cboxWQTopic.Items.Count>0? cboxWQTopic.Text : "";
            ER2.fWQReason = cboxWQReason.Items.Count>0? cboxWQReason.Text : "";
            // Importance and mastery are stored as the track-bar integers, which the star-box
            // MouseUp handlers below also set.
            ER2.fWQImportance = tbarImportance.Value;
            ER2.fWQMastery = tbarMastery.Value;
            ER2.fWQType =cboxWQType.Items.Count>0? cboxWQType.Text : "";
            ER2.fWQKind = cboxWQStyle.Items.Count>0? cboxWQStyle.Text : "";


            // The :name placeholders are SQLite named parameters, and each Parameters.Add below
            // matches one of them by name.
            SQ.CommandText = "INSERT INTO " + form.TableNameWQ + " (User, Grade, Subject, WQPic, CreateDate, CreateTime, PicTag, WQSource, WQTopic,  WQReason, WQImportance, WQMastery, WQType, WQKind)  VALUES (:fUser, :fGrade,:fSubject,:fWQPic,:fCreateDate,:fCreateTime,:fPicTag, :fWQSource, :fWQTopic,:fWQReason, :fWQImportance,:fWQMastery,:fWQType,:fWQKind)";
            SQ.Parameters.Add("fUser", DbType.String).Value = ER2.fUser;
            SQ.Parameters.Add("fGrade", DbType.String).Value = ER2.fGrade;
            SQ.Parameters.Add("fSubject", DbType.String).Value = ER2.fSubject;
            SQ.Parameters.Add("fWQPic", DbType.String).Value = ER2.fWQPic;
            SQ.Parameters.Add("fCreateDate", DbType.String).Value = ER2.fCreateDate;
            SQ.Parameters.Add("fCreateTime", DbType.String).Value = ER2.fCreateTime;
            SQ.Parameters.Add("fPicTag", DbType.String).Value = ER2.fPicTag;
            SQ.Parameters.Add("fWQSource", DbType.String).Value = ER2.fWQSource;
            SQ.Parameters.Add("fWQTopic", DbType.String).Value = ER2.fWQTopic;
            SQ.Parameters.Add("fWQReason", DbType.String).Value = ER2.fWQReason;
            SQ.Parameters.Add("fWQImportance", DbType.Int32).Value = ER2.fWQImportance;
            SQ.Parameters.Add("fWQMastery", DbType.Int32).Value = ER2.fWQMastery;
            SQ.Parameters.Add("fWQType", DbType.String).Value = ER2.fWQType;
            SQ.Parameters.Add("fWQKind", DbType.String).Value = ER2.fWQKind;

            // The using block disposes the command once the insert has run, whether it returns or
            // throws.
            using (SQ)
                return SQ.ExecuteNonQuery();
        }

        /// <summary>
        /// Turns the crop preview a quarter turn counter-clockwise (Rotate270) and rewrites
        /// m_szPicNow with the turned picture at JPEG quality 100, so the turn is kept in the file.
        /// URect.setCropButtonUnChecked is called first, as with every crop-page view change here.
        /// </summary>
        private void btnPicCropL90_Click(object sender, EventArgs e)
        {
            if (PB_CropPreview.Image == null)
                return;
            URect.setCropButtonUnChecked();
            // A fresh copy is turned: libgdiplus crashes turning a bitmap it has already drawn.
            PB_CropPreview.Image = (Bitmap)PB_CropPreview.Image.Clone();
            PB_CropPreview.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, Convert.ToInt64(100));
            PB_CropPreview.Image.Save(m_szPicNow, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
            PB_CropPreview.Refresh();
        }
        /// <summary>
        /// Same as the left turn, but clockwise (Rotate90), and m_szPicNow is rewritten as well.
        /// </summary>
        private void btnPicCropR90_Click(object sender, EventArgs e)
        {
            if (PB_CropPreview.Image == null)
                return;
            URect.setCropButtonUnChecked();
            // A fresh copy is turned: libgdiplus crashes turning a bitmap it has already drawn.
            PB_CropPreview.Image = (Bitmap)PB_CropPreview.Image.Clone();
            PB_CropPreview.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, Convert.ToInt64(100));
            PB_CropPreview.Image.Save(m_szPicNow, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
            PB_CropPreview.Refresh();
        }
        /// <summary>
        /// Zoom steps run from 1 to 4, and each step in doubles the box's width and height, so step
        /// 4 is eight times the step-1 size. A click at step 4 undoes the increment and returns,
        /// and reaching 4 disables the button.
        /// </summary>
        private void btnPicCropZoomIn_Click(object sender, EventArgs e)
        {
            if (PB_CropPreview.Image == null)
                return;
            URect.setCropButtonUnChecked();
            m_zoomRatio_Crop++;

            if (m_zoomRatio_Crop > 4)
            {
                m_zoomRatio_Crop--;
                return;
            }
            PB_CropPreview.Width = PB_CropPreview.Width * 2;
            PB_CropPreview.Height = PB_CropPreview.Height * 2;

            if (m_zoomRatio_Crop == 4)
                btnPicCropZoomIn.Enabled = false;
            else
                btnPicCropZoomIn.Enabled = true;

            btnPicCropZoomOut.Enabled = true;
            labPicCropZoomRate.Text = m_zoomRatio_Crop.ToString() + "x";
        }
        /// <summary>
        /// Reverse of zoom in: halves the box size with integer division and stops at step 1, where
        /// the out button is disabled. Zoom in is enabled again.
        /// </summary>
        private void btnPicCropZoomOut_Click(object sender, EventArgs e)
        {
            if (PB_CropPreview.Image == null)
                return;
            URect.setCropButtonUnChecked();
            m_zoomRatio_Crop--;

            if (m_zoomRatio_Crop < 1)
            {
                m_zoomRatio_Crop++;
                return;
            }
            PB_CropPreview.Width = PB_CropPreview.Width / 2;
            PB_CropPreview.Height = PB_CropPreview.Height / 2;

            if (m_zoomRatio_Crop == 1)
                btnPicCropZoomOut.Enabled = false;
            else
                btnPicCropZoomOut.Enabled = true;

            btnPicCropZoomIn.Enabled = true;
            labPicCropZoomRate.Text = m_zoomRatio_Crop.ToString() + "x";
        }
        /// <summary>
        /// Returns to step 1 by calling the zoom-out handler once per step above 1, so from step 3
        /// it is called twice. The count is fixed from the ratio at entry, because each call lowers
        /// m_zoomRatio_Crop.
        /// </summary>
        private void btnPicCropFitWin_Click(object sender, EventArgs e)
        {
            if (m_zoomRatio_Crop == 1)
                return;

            URect.setCropButtonUnChecked();
            for (int i = m_zoomRatio_Crop, ii = 0; ii < i - 1; ii++)
                btnPicCropZoomOut_Click(null, null);
        }

        /// <summary>
        /// Starts an erase drag on the crop preview, but only with erase mode on, the left button
        /// and a loaded image. m_PtEraseStart, m_PtEraseEnd and m_EraseRect are shared with the
        /// edit preview's handlers.
        /// </summary>
        private void PB_CropPreview_MouseDown(object sender, MouseEventArgs e)
        {
            if (!chkPicCropErase.Checked || e.Button != MouseButtons.Left || PB_CropPreview.Image == null)
                return;
            bMousedown_Crop = true;
            m_PtEraseStart = e.Location;
        }
        /// <summary>
        /// During a drag, m_EraseRect is the rectangle between the start point and the mouse,
        /// clipped to the box and repainted live. For a box 100 wide, start X 80 and mouse X 130
        /// give X 80 and width 50, and since 80 + 50 &gt; 100 the width becomes 20. Dragging from X
        /// 30 to X -10 gives X 0 and width 30.
        /// </summary>
        private void PB_CropPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (!chkPicCropErase.Checked || e.Button != MouseButtons.Left || PB_CropPreview.Image == null)
                return;

            if (bMousedown_Crop)
            {
                m_PtEraseEnd = e.Location;
                int iX = Math.Min(m_PtEraseEnd.X, m_PtEraseStart.X);
                int iY = Math.Min(m_PtEraseEnd.Y, m_PtEraseStart.Y);
                int iW = Math.Abs(m_PtEraseEnd.X - m_PtEraseStart.X);
                int iH = Math.Abs(m_PtEraseEnd.Y - m_PtEraseStart.Y);


                if (iX < 0)
                {
                    iX = 0;
                    iW = m_PtEraseEnd.X < 0 ? m_PtEraseStart.X : m_PtEraseEnd.X;
                }
                if (iX + (Math.Abs(m_PtEraseStart.X - m_PtEraseEnd.X)) > PB_CropPreview.Width)
                {
                    iW = PB_CropPreview.Width - iX;
                }

                if (iY < 0)
                {
                    iY = 0;
                    iH = m_PtEraseEnd.Y < 0 ? m_PtEraseStart.Y : m_PtEraseEnd.Y;
                }

                if (iY + (Math.Abs(m_PtEraseStart.Y - m_PtEraseEnd.Y)) > PB_CropPreview.Height)
                {
                    iH = PB_CropPreview.Height - iY;
                }


                m_EraseRect = new Rectangle(iX, iY, iW, iH);
                PB_CropPreview.Refresh();
            }
        }
        /// <summary>
        /// Ends the drag. The live rectangle is cleared, and the final rectangle, clipped as in
        /// MouseMove, is appended to m_ListEraseRect_Crop in preview-box coordinates.
        /// </summary>
        private void PB_CropPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (!chkPicCropErase.Checked || e.Button != MouseButtons.Left || PB_CropPreview.Image == null)
                return;
            m_PtEraseEnd = e.Location;
            m_EraseRect = new Rectangle(0, 0, 0, 0);


            bMousedown_Crop = false;
            int iX = Math.Min(m_PtEraseEnd.X, m_PtEraseStart.X);
            int iY = Math.Min(m_PtEraseEnd.Y, m_PtEraseStart.Y);
            int iW = Math.Abs(m_PtEraseEnd.X - m_PtEraseStart.X);
            int iH = Math.Abs(m_PtEraseEnd.Y - m_PtEraseStart.Y);


            if (iX < 0)
            {
                iX = 0;
                iW = m_PtEraseEnd.X < 0 ? m_PtEraseStart.X : m_PtEraseEnd.X;
            }
            if (iX + (Math.Abs(m_PtEraseStart.X - m_PtEraseEnd.X)) > PB_CropPreview.Width)
            {
                iW = PB_CropPreview.Width - iX;
            }


            if (iY < 0)
            {
                iY = 0;
                iH = m_PtEraseEnd.Y < 0 ? m_PtEraseStart.Y : m_PtEraseEnd.Y;
            }

            if (iY + (Math.Abs(m_PtEraseStart.Y - m_PtEraseEnd.Y)) > PB_CropPreview.Height)
            {
                iH = PB_CropPreview.Height - iY;
            }

            m_ListEraseRect_Crop.Add(new Rectangle(iX, iY, iW, iH));

        }
        /// <summary>
        /// Paints the erases in white over the picture, but only while erase mode is checked: the
        /// live drag rectangle, which is empty outside a drag, and every stored rectangle.
        /// Unchecking the mode hides them from view without removing them from the list.
        /// </summary>
        private void PB_CropPreview_Paint(object sender, PaintEventArgs e)
        {
            if (!chkPicCropErase.Checked || PB_CropPreview.Image == null)
                return;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillRectangle(Brushes.White, m_EraseRect);

            foreach (Rectangle R2 in m_ListEraseRect_Crop)
                e.Graphics.FillRectangle(Brushes.White, R2);
        }
        /// <summary>
        /// In erase mode the cursor is the eraser icon; when the mode is off, the default cursor
        /// returns.
        /// </summary>
        private void chkPicCropErase_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPicCropErase.Checked == true)
            {
                PB_CropPreview.Cursor = new Cursor(global::DrariRen.Properties.Resources.icoEraser2_20x20.Handle);
            }
            else
            {
                PB_CropPreview.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Removes the most recent crop erase. With none stored, it does nothing.
        /// </summary>
        private void btnPicCropUndo_Click(object sender, EventArgs e)
        {
            if (m_ListEraseRect_Crop.Count > 0)
            {
                m_ListEraseRect_Crop.RemoveAt(m_ListEraseRect_Crop.Count - 1);
                PB_CropPreview.Refresh();
            }
        }

        /// <summary>
        /// Edit-preview counterpart of the crop erase handlers. The rectangles kept in
        /// m_ListEraseRect_Edit are the ones ExportWQPic paints into the saved file, whether or not
        /// erase mode is still on.
        /// </summary>
        private void PB_PicEditPreview_MouseDown(object sender, MouseEventArgs e)
        {
            if (!chkPicEditErase.Checked || e.Button != MouseButtons.Left || PB_PicEditPreview.Image == null)
                return;
            bMousedown_Edit = true;
            m_PtEraseStart = e.Location;
        }
        /// <summary>
        /// Uses the same clipping as the crop preview, measured against PB_PicEditPreview's size.
        /// </summary>
        private void PB_PicEditPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (!chkPicEditErase.Checked || e.Button != MouseButtons.Left || PB_PicEditPreview.Image == null)
                return;

            if (bMousedown_Edit)
            {
                m_PtEraseEnd = e.Location;
                int iX = Math.Min(m_PtEraseEnd.X, m_PtEraseStart.X);
                int iY = Math.Min(m_PtEraseEnd.Y, m_PtEraseStart.Y);
                int iW = Math.Abs(m_PtEraseEnd.X - m_PtEraseStart.X);
                int iH = Math.Abs(m_PtEraseEnd.Y - m_PtEraseStart.Y);


                if (iX < 0)
                {
                    iX = 0;
                    iW = m_PtEraseEnd.X < 0 ? m_PtEraseStart.X : m_PtEraseEnd.X;
                }
                if (iX + (Math.Abs(m_PtEraseStart.X - m_PtEraseEnd.X)) > PB_PicEditPreview.Width)
                {
                    iW = PB_PicEditPreview.Width - iX;
                }

                if (iY < 0)
                {
                    iY = 0;
                    iH = m_PtEraseEnd.Y < 0 ? m_PtEraseStart.Y : m_PtEraseEnd.Y;
                }

                if (iY + (Math.Abs(m_PtEraseStart.Y - m_PtEraseEnd.Y)) > PB_PicEditPreview.Height)
                {
                    iH = PB_PicEditPreview.Height - iY;
                }


                m_EraseRect = new Rectangle(iX, iY, iW, iH);
                PB_PicEditPreview.Refresh();
            }
        }
        /// <summary>
        /// Appends the finished, clipped rectangle to m_ListEraseRect_Edit. SendKeepColorImg
        /// empties this list when a new crop arrives.
        /// </summary>
        private void PB_PicEditPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (!chkPicEditErase.Checked || e.Button != MouseButtons.Left || PB_PicEditPreview.Image == null)
                return;
            m_PtEraseEnd = e.Location;
            m_EraseRect = new Rectangle(0, 0, 0, 0);


            bMousedown_Edit = false;
            int iX = Math.Min(m_PtEraseEnd.X, m_PtEraseStart.X);
            int iY = Math.Min(m_PtEraseEnd.Y, m_PtEraseStart.Y);
            int iW = Math.Abs(m_PtEraseEnd.X - m_PtEraseStart.X);
            int iH = Math.Abs(m_PtEraseEnd.Y - m_PtEraseStart.Y);


            if (iX < 0)
            {
                iX = 0;
                iW = m_PtEraseEnd.X < 0 ? m_PtEraseStart.X : m_PtEraseEnd.X;
            }
            if (iX + (Math.Abs(m_PtEraseStart.X - m_PtEraseEnd.X)) > PB_PicEditPreview.Width)
            {
                iW = PB_PicEditPreview.Width - iX;
            }


            if (iY < 0)
            {
                iY = 0;
                iH = m_PtEraseEnd.Y < 0 ? m_PtEraseStart.Y : m_PtEraseEnd.Y;
            }

            if (iY + (Math.Abs(m_PtEraseStart.Y - m_PtEraseEnd.Y)) > PB_PicEditPreview.Height)
            {
                iH = PB_PicEditPreview.Height - iY;
            }

            m_ListEraseRect_Edit.Add(new Rectangle(iX, iY, iW, iH));

        }
        /// <summary>
        /// As on the crop page, the edit erases are drawn only in erase mode.
        /// </summary>
        private void PB_PicEditPreview_Paint(object sender, PaintEventArgs e)
        {
            if (!chkPicEditErase.Checked || PB_PicEditPreview.Image == null)
                return;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillRectangle(Brushes.White, m_EraseRect);

            foreach (Rectangle R2 in m_ListEraseRect_Edit)
                e.Graphics.FillRectangle(Brushes.White, R2);
        }
        private void chkPicEditErase_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPicEditErase.Checked == true)
            {
                PB_PicEditPreview.Cursor = new Cursor(global::DrariRen.Properties.Resources.icoEraser2_20x20.Handle);
            }
            else
            {
                PB_PicEditPreview.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Undo removes only the last edit erase.
        /// </summary>
        private void btnPicEditUndo_Click(object sender, EventArgs e)
        {
            if (m_ListEraseRect_Edit.Count > 0)
            {
                m_ListEraseRect_Edit.RemoveAt(m_ListEraseRect_Edit.Count - 1);
                PB_PicEditPreview.Refresh();
            }
        }
        /// <summary>
        /// The edit preview holds the processed crop, not a file of its own, so it is turned in
        /// memory only; the source scan file that the crop rotation rewrites is left alone.
        /// </summary>
        private void btnPicEditL90_Click(object sender, EventArgs e)
        {
            if (PB_PicEditPreview.Image == null)
                return;
            // A fresh copy is turned: libgdiplus crashes turning a bitmap it has already drawn.
            PB_PicEditPreview.Image = (Bitmap)PB_PicEditPreview.Image.Clone();
            PB_PicEditPreview.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            PB_PicEditPreview.Refresh();
        }
        /// <summary>
        /// Clockwise counterpart of the left turn above, also done in memory only.
        /// </summary>
        private void btnPicEditR90_Click(object sender, EventArgs e)
        {
            if (PB_PicEditPreview.Image == null)
                return;
            // A fresh copy is turned: libgdiplus crashes turning a bitmap it has already drawn.
            PB_PicEditPreview.Image = (Bitmap)PB_PicEditPreview.Image.Clone();
            PB_PicEditPreview.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            PB_PicEditPreview.Refresh();
        }
        /// <summary>
        /// Uses the same 1-to-4 doubling steps as the crop zoom, kept in m_zoomRatio_Edit.
        /// </summary>
        private void btnPicEditZoomIn_Click(object sender, EventArgs e)
        {
            if (PB_PicEditPreview.Image == null)
                return;
            m_zoomRatio_Edit++;

            if (m_zoomRatio_Edit > 4)
            {
                m_zoomRatio_Edit--;
                return;
            }
            PB_PicEditPreview.Width = PB_PicEditPreview.Width * 2;
            PB_PicEditPreview.Height = PB_PicEditPreview.Height * 2;

            if (m_zoomRatio_Edit == 4)
                btnPicEditZoomIn.Enabled = false;
            else
                btnPicEditZoomIn.Enabled = true;

            btnPicEditZoomOut.Enabled = true;
            labPicEditZoomRate.Text = m_zoomRatio_Edit.ToString() + "x";
        }
        /// <summary>
        /// Halves the edit preview once per step, down to step 1.
        /// </summary>
        private void btnPicEditZoomOut_Click(object sender, EventArgs e)
        {
            if (PB_PicEditPreview.Image == null)
                return;
            m_zoomRatio_Edit--;

            if (m_zoomRatio_Edit < 1)
            {
                m_zoomRatio_Edit++;
                return;
            }
            PB_PicEditPreview.Width = PB_PicEditPreview.Width / 2;
            PB_PicEditPreview.Height = PB_PicEditPreview.Height / 2;

            if (m_zoomRatio_Edit == 1)
                btnPicEditZoomOut.Enabled = false;
            else
                btnPicEditZoomOut.Enabled = true;

            btnPicEditZoomIn.Enabled = true;
            labPicEditZoomRate.Text = m_zoomRatio_Edit.ToString() + "x";
        }
        /// <summary>
        /// Calls the edit zoom-out once per step above 1, with the count fixed at entry.
        /// </summary>
        private void btnPicEditFitWin_Click(object sender, EventArgs e)
        {
            if (m_zoomRatio_Edit == 1)
                return;

            for (int i = m_zoomRatio_Edit, ii = 0; ii < i - 1; ii++)
                btnPicEditZoomOut_Click(null, null);
        }

        /// <summary>
        /// Goes back from the crop page to the load page.
        /// </summary>
        private void btnPicCropPrev_Click(object sender, EventArgs e)
        {
            tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[0];
            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
        }
        /// <summary>
        /// Goes back from the edit page to the crop page.
        /// </summary>
        private void btnPicEditPrev_Click(object sender, EventArgs e)
        {
            tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[1];
            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
        }
        /// <summary>
        /// Goes back from field setting to the edit page.
        /// </summary>
        private void btnFieldSetPrev_Click(object sender, EventArgs e)
        {
            tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[2];
            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
        }
        /// <summary>
        /// Another question starts again at the load step, with no step marked done.
        /// </summary>
        private void btnNewWQAddNew_Click(object sender, EventArgs e)
        {
            // Clears the done flag on each page counted by getWQPageCount before returning to the
            // load page.
            for (int i = 0; i < tvexNavigator.getWQPageCount(); i++)
                tvexNavigator.setPageDone(i, false);
            tvexNavigator.SelectedNode = tvexNavigator.Nodes[0].Nodes[0];
            tvexNavigator.Focus();
            tvexNavigator.SwitchPageByNode(tvexNavigator.SelectedNode);
            tvexNavigator.Refresh();
        }
        /// <summary>
        /// Closes the wizard form. The start page's exit button below does the same.
        /// </summary>
        private void btnNewWQGoMain_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void btnWQStartExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Scanning goes through the main form; while the wizard is open the main form hands each
        /// scanned page to LoadPageForCrop.
        /// </summary>
        private void btnPicLoadScan_Click(object sender, EventArgs e)
        {
            form.btnScan_Click(sender, e);
        }

        /// <summary>
        /// Leaving crop mode resets URect's crop button and the cursor on its picture box. This is
        /// skipped while URect has no picture box, and checking the box does nothing here.
        /// </summary>
        private void chkPicCropCrop_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkPicCropCrop.Checked && URect.mPictureBox != null)
            {
                URect.setCropButtonUnChecked();
                URect.mPictureBox.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// On a left press, opens ctmsRtbMenu at the mouse's screen position.
        /// </summary>
        private void btnPicCropSelColor_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point ptLowerLeft = Control.MousePosition;
                ctmsRtbMenu.Show(ptLowerLeft);
            }
        }

        /// <summary>
        /// Level 0 shows the loaded page again; any other level has the main form remove the gray
        /// from the loaded page, and SendRemoveGrayImg shows the result and enables the wizard
        /// again.
        /// </summary>
        private void tbarPicCropGrayLevel_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (PB_CropPreview.Image == null)
            {
                // With no page loaded, the bar snaps back to 0.
                tbarPicCropGrayLevel.Value = 0;
                return;
            }

            // The level is read when the bar loses mouse capture, which happens once a click or
            // drag on it ends.
            int nGrayLevel = tbarPicCropGrayLevel.Value;

            if (nGrayLevel == 0)
            {
                CB_PicCropGrayLevel.Checked = false;
                // The page is reloaded from m_szFileOrg and copied into a new Bitmap, so the
                // preview does not depend on the stream that the using blocks close.
                using (FileStream wFileStream = new FileStream(m_szFileOrg, FileMode.Open, FileAccess.Read))
                using (Image wRead = new Bitmap(wFileStream))
                    PB_CropPreview.Image = new Bitmap(wRead);
            }
            else
            {
                CB_PicCropGrayLevel.Checked = true;
                // The wizard stays disabled until SendRemoveGrayImg delivers the result.
                this.Enabled = false;
                form.RemoveGray(nGrayLevel, 1, m_szFileOrg);
            }
        }

        /// <summary>
        /// A left press on the importance stars starts a rating gesture. The StarMousedown flag is
        /// shared with the mastery stars.
        /// </summary>
        private void pboxWQImportance_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StarMousedown = true;
                StarStartpoint = e.Location;
            }
        }
        private void pboxWQImportance_MouseMove(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// On release, the rate bar's value is doubled, truncated and placed in the track bar, with
        /// 1 as the floor: a rating of 3.5 gives 7, and 0.4 gives 1.
        /// </summary>
        private void pboxWQImportance_MouseUp(object sender, MouseEventArgs e)
        {
            if (StarMousedown)
            {
                StarEndpoint = e.Location;
                StarMousedown = false;
                tbarImportance.Value = Math.Max(1, (int)(m_rbarImportance.GetRateValue() * 2));
            }
        }
        private void pboxWQMastery_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StarMousedown = true;
                StarStartpoint = e.Location;
            }
        }
        private void pboxWQMastery_MouseMove(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Same mapping for mastery, where a rating of 2 gives 4.
        /// </summary>
        private void pboxWQMastery_MouseUp(object sender, MouseEventArgs e)
        {
            if (StarMousedown)
            {
                StarEndpoint = e.Location;
                StarMousedown = false;
                tbarMastery.Value = Math.Max(1, (int)(m_rbarMastery.GetRateValue() * 2));
            }
        }
        private void tbarImportance_ValueChanged(object sender, EventArgs e)
        {
        }
        private void tbarMastery_ValueChanged(object sender, EventArgs e)
        {
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
