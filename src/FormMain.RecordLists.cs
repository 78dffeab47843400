/*
 * These members drive the main form's collapsible question panel and its four record lists:
 * attachments, answers, concepts and similar questions. An add button for attachments, answers or
 * concepts exports the current picture through ExportWQPicByType. It reads the exported path back
 * from m_expfiles and appends a grid row named with a per-list serial counter. The matching
 * CellClick handler reads a row back, runs its copy, delete or edit button, then reloads that
 * row's picture from disk into the picture box and the grid's Tag. btnPullWQMenu_Click flips
 * fUIStyle between 0 and 1, settling any crop being edited first, and setBtnEnable locks or
 * unlocks the image-editing controls around that edit state. Smaller handlers insert a concept
 * into SQLite, apply or undo a gray level, owner-draw tabs and track a star-rating drag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;


namespace DrariRen
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Toggles the panel. Leaving state 1 with a crop picture pending asks Yes/No/Cancel: Yes
        /// saves, No discards via ResetCurrentRecord(1), and Cancel returns before anything
        /// changes. Leaving state 0 while m_nAddtoMode is 1 locks the editing buttons.
        /// </summary>
        private void btnPullWQMenu_Click(object sender, EventArgs e)
        {
            if (fUIStyle == 1)
            {
                // 当前是收缩状态，如果有未保存的记录，提示：是否保存？
                if (PB_CropPicture.Image != null)
                {
                    var mret = MessageBox.Show(m_ResLang.GetString("MAIN_ALERT17"), m_ResLang.GetString("MAIN_GENERAL_NAME"),
                        System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    if (mret == DialogResult.Yes)
                    {
                        // A return of 0 from CropPictureSave is handled like Cancel: the method
                        // returns before fUIStyle flips, so the panel and the record stay as they
                        // were.
                        if (CropPictureSave() == 0)
                        {
                            return;
                        }
                        else
                        {
                            // After a successful save the form leaves add-to mode and unlocks the
                            // editing buttons, the same end state as discarding in the No branch.
                            m_nAddtoMode = 0;
                            setBtnEnable(true); // 图片编辑显示所有按钮
                        }
                    }
                    else if (mret == DialogResult.No)
                    {
                        ResetCurrentRecord(1);  // 放弃当前正在编辑的记录
                        m_nAddtoMode = 0;
                        setBtnEnable(true); // 图片编辑显示所有按钮
                    }
                    else if (mret == DialogResult.Cancel)
                    {
                        return;
                    }

                }
            }
            else
            {
                // 当前是扩展状态，如果是正在编辑状态，置编辑按钮为不可用。
                if (fUIStyle == 0)
                {
                    if (m_nAddtoMode == 1)
                    {
                        // Entering state 1 while a record is being added locks the editing
                        // buttons, which the Yes and No branches above unlock on the way back.
                        setBtnEnable(false); // 图片编辑禁用按钮
                    }
                }
            }

            
            // For the values 0 and 1 this subtraction swaps them: 1 becomes 0 and 0 becomes 1.
            // SwitchUIProportion then lays out the form for the new value.
            fUIStyle = 1 - fUIStyle;
            SwitchUIProportion();
        }

        /// <summary>
        /// Forces state 1 and relayouts, skipping the save prompt and button changes that
        /// btnPullWQMenu_Click performs.
        /// </summary>
        public void SwitchUIProportionByOutside()
        {
            fUIStyle = 1 ;
            SwitchUIProportion();
        }


        /// <summary>
        /// Returns five slots but fills only the first two; slots 2 to 4 are always null.
        /// setOutputPathList reads back only those first two.
        /// </summary>
        public string[] getOutputPathList()
        {
            string[] sPath = new string[5];
            sPath[0] = OutputPathWord;
            sPath[1] = OutputPathScanPic;
            sPath[2] = null;
            sPath[3] = null;
            sPath[4] = null;
            return sPath;
        }
        /// <summary>
        /// Needs an array of at least two elements: a shorter one throws IndexOutOfRangeException,
        /// and a null one throws NullReferenceException. Elements past index 1 are ignored.
        /// </summary>
        public void setOutputPathList(string[] sPath)
        {
            OutputPathWord = sPath[0];
            OutputPathScanPic = sPath[1];
        }

        /// <summary>
        /// Runs a parameterized query on grade and subject and returns the first column of the
        /// first row as text. It returns an empty string when nothing matches, which
        /// sqlInsertConceptInWQ treats as not found. If several distinct IDs match, the query has
        /// no ORDER BY, so which one comes first is not fixed.
        /// </summary>
        private string sqlGetSubjectID(string grade, string subject)
        {
            string subjectid;
            subjectid = "";
            // 获取科目ID
            SQLiteCommand cmd;
            cmd = sqlite_conn.CreateCommand();
            cmd.CommandText = "Select DISTINCT SubjectID From " + TabNameSubject + " where  Grade=@grade and Subject=@subject  ;";
            cmd.Parameters.AddWithValue("@grade", grade);
            cmd.Parameters.AddWithValue("@subject", subject);
            SQLiteDataAdapter sqldata = new SQLiteDataAdapter(cmd);
            DataTable dt = new DataTable();
            dt.Clear();
            // Fill copies the result into dt, so the adapter and command can be disposed before
            // the rows are read.
            sqldata.Fill(dt);
            sqldata.Dispose();
            cmd.Dispose();
            if (dt.Rows.Count > 0)
            {
                subjectid = dt.Rows[0][0].ToString();
            }
            return subjectid;
        }

        /// <summary>
        /// Opens the query dialog modally with the current crop image. Without a crop image it does
        /// nothing.
        /// </summary>
        private void btnWQQuery_Click(object sender, EventArgs e)
        {
            if (PB_CropPicture.Image == null)
            {
                return;
            }

            frmWQQuery wqquery = new frmWQQuery(this, PB_CropPicture.Image);
            wqquery.ShowDialog();
        }

        /// <summary>
        /// Sets the answer picture and text together without exporting anything or adding a row;
        /// btnAddAnswer_Click turns them into a row later.
        /// </summary>
        public void setAns1PicText(Image pictmp, string txttmp)
        {
            PB_AnswerPic.Image = pictmp;
            rtboxAnswerText1.Text = txttmp;
        }

        /// <summary>
        /// Both star boxes write the same StarMousedown and StarStartpoint fields, so a left press
        /// on either starts one shared drag, which pboxWQImportance_MouseUp ends.
        /// </summary>
        private void pboxFilterImportance_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StarMousedown = true;
                StarStartpoint = e.Location;
            }
        }
        private void pboxFilterMastery_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StarMousedown = true;
                StarStartpoint = e.Location;
            }
        }
        /// <summary>
        /// Owner-draws each tab of tabControlWQ. The selected tab gets a white fill and black text,
        /// and the others get a transparent fill and the control's fore colour. The font, brush and
        /// string format are created on every call and disposed at the end.
        /// </summary>
        private void tabControl2_DrawItem(object sender, DrawItemEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            System.Drawing.Brush _textBrush;
            // Get the item from the collection.
            TabPage _tabPage = tabControlWQ.TabPages[e.Index];
            // Get the real bounds for the tab rectangle.
            System.Drawing.Rectangle _tabBounds = tabControlWQ.GetTabRect(e.Index);

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Draw a different background color, and don't paint a focus
                // rectangle.
                _textBrush = new System.Drawing.SolidBrush(Color.Black);
                g.FillRectangle(Brushes.White, e.Bounds);
            }
            else
            {
                _textBrush = new System.Drawing.SolidBrush(e.ForeColor);
                //paint the BG of all non selected tabs the same
                g.FillRectangle(Brushes.Transparent, e.Bounds);
            }
            // Use our own font.
            System.Drawing.Font _tabFont = new System.Drawing.Font("Microsoft JhengHei", (float)12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            // Draw string. Center the text.
            System.Drawing.StringFormat _stringFlags = new System.Drawing.StringFormat();
            // Centering on both axes places the tab caption in the middle of the rectangle
            // returned by GetTabRect.
            _stringFlags.Alignment = StringAlignment.Center;
            _stringFlags.LineAlignment = StringAlignment.Center;
            g.DrawString(_tabPage.Text, _tabFont, _textBrush, _tabBounds, _stringFlags);
            _stringFlags.Dispose();
            _tabFont.Dispose();
            _textBrush.Dispose();
        }

        /// <summary>
        /// Shows the chart dialog modally; nothing from this form is passed to it.
        /// </summary>
        private void btnChart_Click(object sender, EventArgs e)
        {
            frmChart fmc = new frmChart();
            fmc.ShowDialog();
        }

        /// <summary>
        /// Does nothing without an attachment picture. Otherwise it exports the picture, adds a row
        /// with the exported path from m_expfiles in its last cell, and keeps the image in the
        /// grid's Tag.
        /// </summary>
        private void btnAddWQAttach_Click(object sender, EventArgs e)
        {
            if (PB_WQAttach.Image == null)
            {
                return;
            }
            ExportWQPicByType((int)PartType.PA_WQATTACH_PIC);  // 导出图片
            // The serial is post-incremented: with fCurrAttachSNo at 3, the row gets suffix 3 and
            // the counter moves to 4. Deleting rows never lowers the counter, so numbers are not
            // reused.
            dgvAttachList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQATTACH") + Convert.ToString(fCurrAttachSNo++), DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, m_expfiles[(int)EXPID.EXP_WQAttachment]);
            dgvAttachList.Tag = PB_WQAttach.Image;
        }


        /// <summary>
        /// Every click on a data row runs the reload step at the end as well, whichever button was
        /// hit. The row's values are read into locals first, so that step still uses the path of a
        /// row just deleted.
        /// </summary>
        private void dgvAttachList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // -1 is the header row, or the row header column.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            // Rows whose first cell holds no value are skipped before any cell is read.
            if (dgvAttachList.Rows[e.RowIndex].Cells[0].Value == null)
            {
                return;
            }
            string attachnamecell = dgvAttachList.Rows[e.RowIndex].Cells["colAttachName"].Value.ToString(); // 附件名
            string attachdatecell = dgvAttachList.Rows[e.RowIndex].Cells["colCreateDate"].Value.ToString();// 建立日期
            string attachpiccell = dgvAttachList.Rows[e.RowIndex].Cells["colPic"].Value.ToString();// 附件路径


            // The button clicked is found by comparing the clicked cell object with the named
            // column's cell in the same row.
            if (dgvAttachList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvAttachList.Rows[e.RowIndex].Cells["colCopy"])
            {
                // 复制按钮
                if (File.Exists(attachpiccell))
                {
                    // 自动加个copy号
                    string copyfilename = Path.Combine(Path.GetDirectoryName(attachpiccell), Path.GetFileNameWithoutExtension(attachpiccell) + "-copy" + Path.GetExtension(attachpiccell));
                    // Copy naming tries name-copy.ext first, then name-copy-1.ext, name-copy-2.ext
                    // and so on. For a.jpg with a-copy.jpg already present, the copy becomes
                    // a-copy-1.jpg.
                    int icopyidx = 1;
                    while (File.Exists(copyfilename))
                    {
                        copyfilename = Path.Combine(Path.GetDirectoryName(attachpiccell), Path.GetFileNameWithoutExtension(attachpiccell) + "-copy-" + icopyidx++ + Path.GetExtension(attachpiccell));
                    }
                    File.Copy(attachpiccell, copyfilename);
                    // A copied attachment row keeps the source row's date, while answer and
                    // concept copies are stamped with today's date.
                    dgvAttachList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQATTACH") + Convert.ToString(fCurrAttachSNo++), attachdatecell, null, null, null, copyfilename);
                }
            }
            else if (dgvAttachList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvAttachList.Rows[e.RowIndex].Cells["colDel"])
            {
                // 删除按钮
                dgvAttachList.Rows.Remove(dgvAttachList.Rows[e.RowIndex]);
            }
            else if (dgvAttachList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvAttachList.Rows[e.RowIndex].Cells["colEdit"])
            {
                // 编辑按钮
                this.dgvAttachList.ReadOnly = false;
                // Editing needs ReadOnly cleared, focus, then the name cell made current.
                // BeginEdit(true) selects the cell's existing text. ReadOnly is not set back to
                // true here.
                this.dgvAttachList.Focus(); //必须有这一步，错误时会提示：当DataGridView的ReadOnly为falses时，Current不能设置为不可见单元格987
                this.dgvAttachList.CurrentCell = dgvAttachList.Rows[e.RowIndex].Cells["colAttachName"];
                this.dgvAttachList.BeginEdit(true);
            }

            if (File.Exists(attachpiccell))
            {
                // UI刷新
                FileStream fs = new FileStream(attachpiccell, FileMode.Open, FileAccess.Read);
                // The picture keeps a copy of the file in memory, as it still reads its stream
                // after fs is closed.
                System.Drawing.Image currentpic = new System.Drawing.Bitmap(new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length)));
                // Each click gives the picture box a new Bitmap built from the file's bytes.
                PB_WQAttach.Image = currentpic;
                fs.Close();
            }
            else
            {
                // 重现文件记录中找不到该文件，属于脏数据
                // 可能文件已经被删除;
                PB_WQAttach.Image = null;
            }
            // The Tag mirrors whatever the picture box now shows, which is null when the file was
            // not found.
            dgvAttachList.Tag = PB_WQAttach.Image;
        }


        /// <summary>
        /// The text box counts as empty while it shows the placeholder, which is MAIN_TXT_KEYIN
        /// followed by MAIN_GENERAL_WQANSWER. With no picture and only the placeholder, no row is
        /// added.
        /// </summary>
        private void btnAddAnswer_Click(object sender, EventArgs e)
        {
            if (PB_AnswerPic.Image == null && (rtboxAnswerText1.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER")))
            {
                return;
            }
            if (PB_AnswerPic.Image != null)
            {
                // The export places the answer picture's path in m_expfiles[EXP_AnswerPic], which
                // the row below stores in its path column.
                ExportWQPicByType((int)PartType.PA_ANSPIC1_PIC);  // 导出图片
            }
            else { m_expfiles[(int)EXPID.EXP_AnswerPic] = ""; }

            bool bImage, bText;
            // Without a picture the path is cleared above, so a text-only answer gets no picture.
            bImage = (String.IsNullOrEmpty(m_expfiles[(int)EXPID.EXP_AnswerPic])) ? false : true;
            bText = (rtboxAnswerText1.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER")) ? false : true;
            // The placeholder is stored as an empty string, so the CellClick handler can tell a
            // text-less row by IsNullOrEmpty and put the placeholder back.
            string answertxt = (rtboxAnswerText1.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER")) ? "" : rtboxAnswerText1.Text;
            // The row cells, in order, are: name with serial, picture flag, text flag, today's
            // date, three empty cells, picture path and answer text.
            dgvAnswerList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQANSWER") + Convert.ToString(fCurrAnswerSNo++), bImage, bText, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, m_expfiles[(int)EXPID.EXP_AnswerPic], answertxt);
            // Unlike the row, the Tag keeps the text box content unchanged, placeholder included.
            dgvAnswerList.Tag = Tuple.Create(PB_AnswerPic.Image, rtboxAnswerText1.Text);

        }

        /// <summary>
        /// Works like the attachment handler, and also keeps whether the source row has a picture
        /// path and text, copying both flags into any copy.
        /// </summary>
        private void dgvAnswerList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            if (dgvAnswerList.Rows[e.RowIndex].Cells[0].Value == null)
            {
                return;
            }
            string answernamecell = dgvAnswerList.Rows[e.RowIndex].Cells["colAnswerName"].Value.ToString(); // 解名 //5
            string answerdatecell = dgvAnswerList.Rows[e.RowIndex].Cells["colCreateDate"].Value.ToString();// 更新日期 //6
            string answerpiccell = dgvAnswerList.Rows[e.RowIndex].Cells["colPic"].Value.ToString();// 解路径
            string answertxtcell = dgvAnswerList.Rows[e.RowIndex].Cells["colTxt"].Value.ToString();// 解文字
            bool bAnsImg, bAnsTxt;
            // The flags depend only on the row's cells being non-empty, not on whether the picture
            // file still exists.
            bAnsImg = (String.IsNullOrEmpty(answerpiccell)) ? false : true;
            bAnsTxt = (String.IsNullOrEmpty(answertxtcell)) ? false : true;

            if (dgvAnswerList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvAnswerList.Rows[e.RowIndex].Cells["colCopy"])
            {
                // 复制按钮
                if (File.Exists(answerpiccell))
                {
                    // 自动加个copy号
                    string copyfilename;
                    copyfilename = Path.Combine(Path.GetDirectoryName(answerpiccell), Path.GetFileNameWithoutExtension(answerpiccell) + "-copy" + Path.GetExtension(answerpiccell));
                    int icopyidx = 1;
                    while (File.Exists(copyfilename))
                    {
                        copyfilename = Path.Combine(Path.GetDirectoryName(answerpiccell), Path.GetFileNameWithoutExtension(answerpiccell) + "-copy-" + icopyidx++ + Path.GetExtension(answerpiccell));
                    }
                    // 找到个空序号，取空序数
                    File.Copy(answerpiccell, copyfilename);
                    // The new row points at the copied file and repeats the source text, so the
                    // two rows can later be edited or deleted independently.
                    dgvAnswerList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQANSWER") + Convert.ToString(fCurrAnswerSNo++), bAnsImg, bAnsTxt, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, copyfilename, answertxtcell);
                }
                else
                {
                    // 备选解图片副本内容为空
                    dgvAnswerList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQANSWER") + Convert.ToString(fCurrAnswerSNo++), bAnsImg, bAnsTxt, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, "", answertxtcell);
                }
            }
            else if (dgvAnswerList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvAnswerList.Rows[e.RowIndex].Cells["colDel"])
            {
                // 删除按钮
                dgvAnswerList.Rows.Remove(dgvAnswerList.Rows[e.RowIndex]);
            }
            else if (dgvAnswerList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvAnswerList.Rows[e.RowIndex].Cells["colEdit"])
            {
                // 编辑按钮
                this.dgvAnswerList.ReadOnly = false;
                this.dgvAnswerList.Focus(); //必须有这一步，错误时会提示：当DataGridView的ReadOnly为falses时，Current不能设置为不可见单元格987
                this.dgvAnswerList.CurrentCell = dgvAnswerList.Rows[e.RowIndex].Cells["colAnswerName"];
                this.dgvAnswerList.BeginEdit(true);
            }

            if (File.Exists(answerpiccell))
            {
                // UI刷新
                FileStream fs = new FileStream(answerpiccell, FileMode.Open, FileAccess.Read);
                // The picture keeps a copy of the file in memory, as it still reads its stream
                // after fs is closed.
                System.Drawing.Image currentpic = new System.Drawing.Bitmap(new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length)));
                PB_AnswerPic.Image = currentpic;
                fs.Close();
            }
            else
            {
                // 重现文件记录中找不到该文件，属于脏数据
                // 可能文件已经被删除;
                PB_AnswerPic.Image = null;
            }

            // An empty stored text brings back the placeholder, so a later add sees the box as
            // empty.
            rtboxAnswerText1.Text = String.IsNullOrEmpty(answertxtcell) ? (m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER")) : answertxtcell;
            // The Tag gets the picture and text as now shown, matching what btnAddAnswer_Click
            // stores.
            dgvAnswerList.Tag = Tuple.Create(PB_AnswerPic.Image, rtboxAnswerText1.Text);
        }

        //插入全新的知识点
        private int sqlInsertConceptInWQ()
        {
            // The subject ID comes from the grade and subject combo boxes' text. An empty result
            // shows a message and returns -1; otherwise the method returns the row count from
            // ExecuteNonQuery.
            string sSubjectID;
            sSubjectID = sqlGetSubjectID(cboxGrade.Text, cboxSubject.Text);
            if (sSubjectID.Length <= 0)
            {
                MessageBox.Show("无此年级科目", m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return -1;
            }
            frmSubjectSet.TopicTabFields note1;
            note1 = new frmSubjectSet.TopicTabFields();
            SQLiteCommand cmd;
            cmd = sqlite_conn.CreateCommand();

            note1.fSubjectID = sSubjectID;
            note1.fTopic = cboxWQTopic.Text;
            note1.fConcept = cboxWQConcept.Text;
            // Only the file name of fCurrConceptPic is stored, not its directory.
            note1.fConceptPic = Path.GetFileName(fCurrConceptPic);
            // The concept placeholder is stored as an empty string, as the grid rows do.
            note1.fConceptText = rtboxConceptText.Text == (m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT")) ? "" : rtboxConceptText.Text;

            // The values are bound to the named parameters below rather than spliced into the SQL
            // text; only the table name is concatenated.
            cmd.CommandText = "INSERT INTO " + TabNameConcept + " (SubjectID, Topic, Concept, ConceptPic, ConceptText) VALUES (:fSubjectID, :fTopic, :fConcept, :fConceptPic, :fConceptText)";
            cmd.Parameters.Add("fSubjectID", DbType.String).Value = note1.fSubjectID;
            cmd.Parameters.Add("fTopic", DbType.String).Value = note1.fTopic;
            cmd.Parameters.Add("fConcept", DbType.String).Value = note1.fConcept;
            cmd.Parameters.Add("fConceptPic", DbType.String).Value = note1.fConceptPic;
            cmd.Parameters.Add("fConceptText", DbType.String).Value = note1.fConceptText;
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Mirrors btnAddAnswer_Click for concepts, using the MAIN_GENERAL_WQCONCEPT placeholder
        /// and the EXP_ConceptPic export slot.
        /// </summary>
        private void btnConceptAdd_Click(object sender, EventArgs e)
        {
            if (PB_ConceptPic.Image == null && rtboxConceptText.Text == (m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT")))
            {
                return;
            }
            if (PB_ConceptPic.Image != null)
            {
                // After the export, m_expfiles[EXP_ConceptPic] holds the concept picture's path.
                // When there is no picture the slot is cleared, so the row gets no picture.
                ExportWQPicByType((int)PartType.PA_CONCEPTPIC_PIC);  // 导出图片
            }
            else { m_expfiles[(int)EXPID.EXP_ConceptPic] = ""; }
            bool bImage, bText;
            bImage = (String.IsNullOrEmpty(m_expfiles[(int)EXPID.EXP_ConceptPic])) ? false : true;
            bText = (rtboxConceptText.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT")) ? false : true;
            // Row names use the short concept prefix from the resources, followed by
            // fCurrConceptSNo, which is post-incremented.
            dgvConceptList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT_ABBREV") + Convert.ToString(fCurrConceptSNo++),
                                        bImage, bText, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, m_expfiles[(int)EXPID.EXP_ConceptPic],
                                        rtboxConceptText.Text == (m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT")) ? "" : rtboxConceptText.Text);
            dgvConceptList.Tag = Tuple.Create(PB_ConceptPic.Image, rtboxConceptText.Text);
        }

        /// <summary>
        /// Same flow as the answer handler for concept rows, refreshing PB_ConceptPic and
        /// rtboxConceptText from the clicked row.
        /// </summary>
        private void dgvConceptList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            if (dgvConceptList.Rows[e.RowIndex].Cells[0].Value == null)
            {
                return;
            }
            string conceptnamecell = dgvConceptList.Rows[e.RowIndex].Cells["colConceptName"].Value.ToString(); // 知识点名
            string conceptdatecell = dgvConceptList.Rows[e.RowIndex].Cells["colCreateDate"].Value.ToString();// 建立日期
            string conceptpiccell = dgvConceptList.Rows[e.RowIndex].Cells["colPic"].Value.ToString();// 知识点图片路径
            string conceptnotecell = dgvConceptList.Rows[e.RowIndex].Cells["colTxt"].Value.ToString();// 知识点文字
            bool bConceptImg, bConceptTxt;
            bConceptImg = (String.IsNullOrEmpty(conceptpiccell)) ? false : true;
            bConceptTxt = (String.IsNullOrEmpty(conceptnotecell)) ? false : true;

            if (dgvConceptList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvConceptList.Rows[e.RowIndex].Cells["colCopy"])
            {
                // 复制按钮
                if (File.Exists(conceptpiccell))
                {
                    // 自动加个copy号
                    string copyfilename;
                    copyfilename = Path.Combine(Path.GetDirectoryName(conceptpiccell), Path.GetFileNameWithoutExtension(conceptpiccell) + "-copy" + Path.GetExtension(conceptpiccell));
                    int icopyidx = 1;
                    while (File.Exists(copyfilename))
                    {
                        copyfilename = Path.Combine(Path.GetDirectoryName(conceptpiccell), Path.GetFileNameWithoutExtension(conceptpiccell) + "-copy-" + icopyidx++ + Path.GetExtension(conceptpiccell));
                    }
                    File.Copy(conceptpiccell, copyfilename);
                    // Copied concept rows keep the source row's picture and text flags.
                    dgvConceptList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT_ABBREV") + Convert.ToString(fCurrConceptSNo++), bConceptImg, bConceptTxt, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, copyfilename, conceptnotecell);
                }
                else
                {
                    // With no source picture on disk, the copy row keeps the text and flags and
                    // gets an empty path.
                    dgvConceptList.Rows.Add(m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT_ABBREV") + Convert.ToString(fCurrConceptSNo++), bConceptImg, bConceptTxt, DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, "", conceptnotecell);
                }


            }
            else if (dgvConceptList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvConceptList.Rows[e.RowIndex].Cells["colDel"])
            {
                // 删除按钮
                dgvConceptList.Rows.Remove(dgvConceptList.Rows[e.RowIndex]);
            }
            else if (dgvConceptList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvConceptList.Rows[e.RowIndex].Cells["colEdit"])
            {
                // 编辑按钮
                this.dgvConceptList.ReadOnly = false;
                this.dgvConceptList.Focus(); //必须有这一步，错误时会提示：当DataGridView的ReadOnly为falses时，Current不能设置为不可见单元格987
                this.dgvConceptList.CurrentCell = dgvConceptList.Rows[e.RowIndex].Cells["colConceptName"];
                this.dgvConceptList.BeginEdit(true);
            }
            if (File.Exists(conceptpiccell))
            {
                // UI刷新
                FileStream fs = new FileStream(conceptpiccell, FileMode.Open, FileAccess.Read);
                // The picture keeps a copy of the file in memory, as it still reads its stream
                // after fs is closed.
                System.Drawing.Image currentpic = new System.Drawing.Bitmap(new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length)));
                PB_ConceptPic.Image = currentpic;
                fs.Close();
            }
            else
            {
                // 重现文件记录中找不到该文件，属于脏数据
                // 可能文件已经被删除;
                PB_ConceptPic.Image = null;
            }

            // An empty stored note brings back the concept placeholder, which btnConceptAdd_Click
            // treats as no text.
            rtboxConceptText.Text = String.IsNullOrEmpty(conceptnotecell) ? (m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT")) : conceptnotecell;
            dgvConceptList.Tag = Tuple.Create(PB_ConceptPic.Image, rtboxConceptText.Text);


        }

        /// <summary>
        /// Opens the search-result dialog modally, passing this form and the arguments "*" and 2.
        /// </summary>
        private void btnAddSimilar_Click(object sender, EventArgs e)
        {
            frmSearchResult fsr = new frmSearchResult(this, "*", 2);
            fsr.ShowDialog();
        }

        /// <summary>
        /// Appends a similar-question row that stores only the given ID with today's date. The name
        /// prefix is a fixed literal, not a resource string.
        /// </summary>
        public void AddSimilarRecord(int swqid)
        {
            dgvSimilarList.Rows.Add("类题" + Convert.ToString(fCurrSimilarSNo++), DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, swqid);
        }


        /// <summary>
        /// Similar rows have no picture or text, so this handler only copies, deletes or edits rows
        /// and shows nothing in a picture box.
        /// </summary>
        private void dgvSimilarList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            if (dgvSimilarList.Rows[e.RowIndex].Cells[0].Value == null)
            {
                return;
            }
            string similarnamecell = dgvSimilarList.Rows[e.RowIndex].Cells["colSimilarName"].Value.ToString(); 
            string similardatecell = dgvSimilarList.Rows[e.RowIndex].Cells["colCreateDate"].Value.ToString();
            string similarwqidcell = dgvSimilarList.Rows[e.RowIndex].Cells["colSimilarWQID"].Value.ToString();


            if (dgvSimilarList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvSimilarList.Rows[e.RowIndex].Cells["colCopy"])
            {
                // A copy keeps the ID cell's value as a string, while AddSimilarRecord stores it
                // as an int.
                dgvSimilarList.Rows.Add("类题" + Convert.ToString(fCurrSimilarSNo++), DateTime.Now.ToString("yyyy-MM-dd"), null, null, null, similarwqidcell);
            } 
            else if (dgvSimilarList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvSimilarList.Rows[e.RowIndex].Cells["colDel"])
            {
                // 删除按钮
                dgvSimilarList.Rows.Remove(dgvSimilarList.Rows[e.RowIndex]);
            }
            else if (dgvSimilarList.Rows[e.RowIndex].Cells[e.ColumnIndex] == dgvSimilarList.Rows[e.RowIndex].Cells["colEdit"])
            {
                // 编辑按钮
                this.dgvSimilarList.ReadOnly = false;
                this.dgvSimilarList.Focus(); //必须有这一步，错误时会提示：当DataGridView的ReadOnly为falses时，Current不能设置为不可见单元格987
                this.dgvSimilarList.CurrentCell = dgvSimilarList.Rows[e.RowIndex].Cells["colSimilarName"];
                this.dgvSimilarList.BeginEdit(true);
            }

        }


        /// <summary>
        /// Stores the flag in m_bBtnEnable, then runs the same body on the UI thread. Called from
        /// another thread, it uses Invoke, which blocks until the UI thread has finished. Both
        /// branches must stay identical.
        /// </summary>
        public void setBtnEnable(bool bEnable)
        {
            m_bBtnEnable = bEnable;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    // btnPullWQMenu is enabled on true but never disabled on false, so the panel
                    // can still be toggled while editing is locked.
                    if (bEnable)
                    {
                        ckboxKeepColor.Enabled = btnKeepColor.Enabled = true;
                        chkboxCrop.Enabled = true;
                        tbarPicCropGrayLevel.Enabled = true;
                        btnPullWQMenu.Enabled = true;
                        TSB_Wizard.Enabled = true;
                        btnWizard.Enabled = true;
                        TSB_LoadPic.Enabled = true;
                        TSB_Scan.Enabled = true;
                        TSB_L90.Enabled = true;
                        TSB_R90.Enabled = true;
                        // The zoom buttons return to the states saved when the controls were
                        // locked, not to true. Calling this with false twice in a row saves false
                        // over those states.
                        TSB_ZoomIn.Enabled = m_bZoomInBtn;
                        TSB_ZoomOut.Enabled = m_bZoomOutBtn;
                        TSB_FitWin.Enabled = true;
                        TSB_Delete.Enabled = true;
                        TSCB_Crop.Enabled = true;
                        LSB_ZoomRatio.Enabled = true;
                    }
                    else
                    {
                        ckboxKeepColor.Enabled = btnKeepColor.Enabled = false;
                        chkboxCrop.Enabled = false;
                        tbarPicCropGrayLevel.Enabled = false;
                        TSB_Wizard.Enabled = false;
                        btnWizard.Enabled = false;
                        TSB_LoadPic.Enabled = false;
                        TSB_Scan.Enabled = false;
                        TSB_L90.Enabled = false;
                        TSB_R90.Enabled = false;
                        m_bZoomInBtn = TSB_ZoomIn.Enabled; // 暂存按钮状态
                        m_bZoomOutBtn = TSB_ZoomOut.Enabled;
                        TSB_ZoomIn.Enabled = false;
                        TSB_ZoomOut.Enabled = false;
                        TSB_FitWin.Enabled = false;
                        TSB_Delete.Enabled = false;
                        TSCB_Crop.Enabled = false;
                        LSB_ZoomRatio.Enabled = false;
                    }
                }
                ));
            }
            else
            {
                if (bEnable)
                {
                    ckboxKeepColor.Enabled = btnKeepColor.Enabled = true;
                    chkboxCrop.Enabled = true;
                    tbarPicCropGrayLevel.Enabled = true;
                    btnPullWQMenu.Enabled = true;
                    TSB_Wizard.Enabled = true;
                    btnWizard.Enabled = true;
                    TSB_LoadPic.Enabled = true;
                    TSB_Scan.Enabled = true;
                    TSB_L90.Enabled = true;
                    TSB_R90.Enabled = true;
                    // Same restore as in the invoked branch: the zoom buttons get the saved
                    // m_bZoomInBtn and m_bZoomOutBtn states.
                    TSB_ZoomIn.Enabled = m_bZoomInBtn;
                    TSB_ZoomOut.Enabled = m_bZoomOutBtn;
                    TSB_FitWin.Enabled = true;
                    TSB_Delete.Enabled = true;
                    TSCB_Crop.Enabled = true;
                    // The zoom label is enabled and disabled like the buttons, on both paths.
                    LSB_ZoomRatio.Enabled = true;
                }
                else
                {
                    ckboxKeepColor.Enabled = btnKeepColor.Enabled = false;
                    chkboxCrop.Enabled = false;
                    tbarPicCropGrayLevel.Enabled = false;
                    TSB_Wizard.Enabled = false;
                    btnWizard.Enabled = false;
                    TSB_LoadPic.Enabled = false;
                    TSB_Scan.Enabled = false;
                    TSB_L90.Enabled = false;
                    TSB_R90.Enabled = false;
                    m_bZoomInBtn = TSB_ZoomIn.Enabled; // 暂存按钮状态
                    m_bZoomOutBtn = TSB_ZoomOut.Enabled;
                    TSB_ZoomIn.Enabled = false;
                    TSB_ZoomOut.Enabled = false;
                    TSB_FitWin.Enabled = false;
                    TSB_Delete.Enabled = false;
                    TSCB_Crop.Enabled = false;
                    LSB_ZoomRatio.Enabled = false;
                }
            }
        }


        // 灰度值调节
        private void tbarPicCropGrayLevel_MouseCaptureChanged(object sender, EventArgs e)
        {
            // Runs when the trackbar loses mouse capture, so the level is applied once per drag.
            // Without a main image the bar snaps back to 0.
            if (PB_Main.Image == null)
            {
                tbarPicCropGrayLevel.Value = 0;
                return;
            }

            int nGrayLevel = tbarPicCropGrayLevel.Value;

            // Level 0 undoes the effect instead of applying it.
            if (nGrayLevel == 0)
            {
                CB_PicCropGrayLevel.Checked = false; // 调节值为0时，不使用灰度值调整功能
                // 从文件目录中还原图片，取消灰度效果
                // 重新从文件目录中获取到这个文件，原来的文件，
                int idxnow = 0;
                // If several items are selected, the last one wins. If none is selected, index 0
                // is used.
                foreach (ListViewItem item in lvScanList.Items)
                {
                    if (item.Selected)
                    {
                        idxnow = item.Index;
                    }
                }
                // m_arScanList重置，从最早加入的目录文件中重新获取区域文件
                string[] earliestfile = m_arScanList[idxnow].Split(',');
                // 重新获取地址
                m_arScanList[idxnow] = earliestfile[0];  // 从任务目录文件中获取原始文件
                                                         // UI刷新
                RefreshScanList(false, false);
            }
            else
            {
                CB_PicCropGrayLevel.Checked = true; // 调节值不为0时，使用灰度值调整功能
                // Each nonzero level writes to the same temporary file name, so every call
                // overwrites the last result.
                string outputfilenametmp = Path.Combine(m_szTmpPath, "RemoveGrayTemp.jpg");
                RemoveGray(nGrayLevel, 0, outputfilenametmp);
            }


        }

        /// <summary>
        /// Relayouts with the current fUIStyle once a resize finishes, then repaints the whole
        /// form.
        /// </summary>
        private void FormMain_ResizeEnd(object sender, EventArgs e)
        {
            SwitchUIProportion();
            this.Refresh();
        }

        /// <summary>
        /// Only the importance box ends the drag. It records the release point and clears the
        /// shared flag, so a drag begun on the mastery box also ends here.
        /// </summary>
        private void pboxWQImportance_MouseUp(object sender, MouseEventArgs e)
        {
            if (StarMousedown)
            {
                StarEndpoint = e.Location;
                StarMousedown = false;
            }
        }


        /// <summary>
        /// The Shown event is handled, but nothing runs when the form first appears.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
        }






    }
}
