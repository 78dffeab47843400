/*
 * Sends a listed scan file back through the scanner library's image processing with a fixed
 * property set, builds the setting and scan-picture context menus, and keeps the grade, subject,
 * topic and concept combo boxes filled from SQLite tables. The cascade shares DataTables (dtGrade,
 * dtSubject, dtSubjectID, dtTopic, dtConcept) and the fSQLQuerying flag; the selection handlers
 * check the flag, so a combo whose selection is set in code does not start a query of its own.
 * Each sqlSelect method clears its combo and rebuilds it as a header entry, the rows, then a
 * custom entry, and picking the custom entry in any of the four cascade combos opens the subject
 * setting dialog. The picture add buttons record which export slot a crop goes to and switch the
 * form into crop mode, and ReturnEditedPicture puts an edited image into a picture box chosen by
 * number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Microsoft.Win32;
using DrariRen;

namespace DrariRen
{
    public partial class FormMain : Form
    {

        /// <summary>
        /// tsmSettingMenu must already hold at least two slots; the items are bound to their
        /// handlers here, and btnSetting_MouseDown shows this menu at the cursor.
        /// </summary>
        private void CreateSettingMenu()
        {
            tsmSettingMenu[0] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_SETTING_ABOUT"), null, tsmAbout_Click);
            tsmSettingMenu[1] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_SETTING_SUBJECT"), null, tsmSubjectSetting_Click);
            ctmsSettingMenu = new ContextMenuStrip();
            ctmsSettingMenu.Items.AddRange(tsmSettingMenu);
        }
        /// <summary>
        /// tsmScanPicMenu must already hold at least one slot; its single item starts the blank
        /// exam export for the file selected in lvScanList.
        /// </summary>
        private void CreateScanPicMenu()
        {
            tsmScanPicMenu[0] = new ToolStripMenuItem(m_ResLang.GetString("MAIN_MENU_EXPORT_BLANKEXAM"), null, tsmExportBlankExam_Click);
            ctmsScanPicMenu = new ContextMenuStrip();
            ctmsScanPicMenu.Items.AddRange(tsmScanPicMenu);
        }

        /// <summary>
        /// Runs the selected scan file through AviSP_ReadImageAndIPProcess with auto crop, deskew
        /// and border fill off and enhancement on, writing numbered BlankExamTemp_Done_ output.
        /// m_nReadImgCnt is raised before the read, and the guard at the top returns while it is
        /// above zero, so a second read cannot start over a pending one.
        /// </summary>
        private void tsmExportBlankExam_Click(object sender, EventArgs e)
        {
            if (lvScanList.SelectedItems.Count == 0 || m_nReadImgCnt > 0) return;
            // The list item's Tag carries the full path of the scanned image.
            string path = lvScanList.SelectedItems[0].Tag.ToString();

            if (!File.Exists(path)) return;
            m_stScanProperty.bAutoScan = 0;
            m_stScanProperty.enScanMode = ENUM_AVISP_SCAN_MODE.AVISP_SCAN_MODE_AUTO;
            // The same settings go into each of the three stIPProperty entries, indices 0 to 2.
            for (int i = 0; i < 3; i++) { 
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoCrop = 0;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoDeskew = 0;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nEnable = 0; 
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoEnhance.nEnable = 1; 
                m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nEnable = 1;
                m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nEnable = 1;
                m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.nEnable = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nEnable = 1;
                // Colour removal stays on only when Keep Color is ticked and at least one of the
                // three colour menu items is checked.
                if (ckboxKeepColor.Checked == true && (tsmRtbMenu[0].Checked == true || tsmRtbMenu[1].Checked == true || tsmRtbMenu[2].Checked == true ))
                { 
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 1;
                }
                else
                { 
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 0;
                }
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nIsRemoving = 0;  
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.fSensitivity = 1.0;
                // nColorFlag is the sum of one bit per checked item: item 0 gives 1, item 1 gives
                // 2, item 2 gives 8. For example, items 0 and 2 checked gives 9. When none is
                // checked, no branch runs and the flag keeps its earlier value.
                if (tsmRtbMenu[0].Checked == true && tsmRtbMenu[1].Checked == true && tsmRtbMenu[2].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 8 + 2 + 1;
                }
                else if (tsmRtbMenu[0].Checked == true && tsmRtbMenu[1].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 2 + 1;
                }
                else if (tsmRtbMenu[0].Checked == true && tsmRtbMenu[2].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 8 + 1;
                }
                else if (tsmRtbMenu[1].Checked == true && tsmRtbMenu[2].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 8 + 2;
                }
                else if (tsmRtbMenu[0].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 1;
                }
                else if (tsmRtbMenu[1].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 2;
                }
                else if (tsmRtbMenu[2].Checked == true)
                {
                    m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 8;
                }
            }

            // The custom rule names the output files with this prefix and a three-digit counter,
            // starting at nBeginNumericalOrder.
            m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_CUSTOM;
            m_stScanProperty.stOtherConfig.stFileNameRule.szFileName = "BlankExamTemp_Done_";
            m_stScanProperty.stOtherConfig.stFileNameRule.nDigitalCount = 3;
            int indx = 0;
            // Finds the highest counter already in m_szTmpPath. For BlankExamTemp_Done_004.jpg,
            // stripping every non-digit leaves "004", which gives 4. The prefix itself has no
            // digits, so only the counter survives.
            foreach (string filename in System.IO.Directory.GetFileSystemEntries(m_szTmpPath, "BlankExamTemp_Done_*.jpg"))
            {
                int k = Convert.ToInt32(Regex.Replace(Path.GetFileNameWithoutExtension(filename), @"[^0-9]", ""));
                if (indx < k)
                {
                    indx = k;
                }
            }
            // The next file takes the following number, so 4 leads to 5. With no matching files
            // indx stays 0 and numbering starts at 1.
            indx = indx + 1;
            m_stScanProperty.stOtherConfig.stFileNameRule.nBeginNumericalOrder = indx; 
            // Rotation on entry 2 is switched off only for this read and turned back on at the end
            // of the method, so later scans keep rotating.
            m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 0;

            // The library takes the property struct through unmanaged memory. The buffer is
            // released after the read call.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));
            Marshal.StructureToPtr(m_stScanProperty, ptr, false);
            // m_CBNotify and the form handle are passed along with the properties so the library
            // can report back to this form.
            DeviceWrapper.AviSP_SetScanProperty(m_hAviScanHnd, ptr, m_CBNotify, this.Handle);

            m_nReadImgCnt++;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;  
            DeviceWrapper.AviSP_ReadImageAndIPProcess(m_hAviScanHnd, path);
            Marshal.FreeHGlobal(ptr);
            m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 1;
        }
        /// <summary>
        /// Puts the placeholder hint back when the tag box is left empty.
        /// </summary>
        private void rtboxPictureTag_Leave(object sender, EventArgs e)
        {
            if ("" == rtboxPictureTag.Text)
            {
                rtboxPictureTag.Text = m_ResLang.GetString("MAIN_TXT_KEYIN")+ m_ResLang.GetString("MAIN_TXT_KEYWORD");
            }
        }
        private void btnAddTagHint_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Clicking the preview moves keyboard focus onto panMain.
        /// </summary>
        private void panPreview_Click(object sender, EventArgs e)
        {
            panMain.Focus();
        }
        private void pboxPreview_Click(object sender, EventArgs e)
        {
            panMain.Focus();
        }
        /// <summary>
        /// The tooltip text follows the check state of Keep Color.
        /// </summary>
        private void ckboxKeepColor_CheckedChanged(object sender, EventArgs e)
        {
            if (ckboxKeepColor.Checked == true)
            {
                toolTip1.SetToolTip(ckboxKeepColor, m_ResLang.GetString("MAIN_CB_KEEPCOLOR_YES") );
            }
            else
            {
                toolTip1.SetToolTip(ckboxKeepColor, m_ResLang.GetString("MAIN_CB_KEEPCOLOR_NO"));
            }
        }
        /// <summary>
        /// The save menu opens at the cursor's screen position on a left press only.
        /// </summary>
        private void btnSaveMenu_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point ptClick = Control.MousePosition;
                this.ctmsSaveMenu.Show(ptClick);
            }
        }

        /// <summary>
        /// Appends a non-empty string to SearchRecordList only if no entry compares equal under
        /// CompareTo's culture-sensitive comparison, so the history holds no duplicates.
        /// </summary>
        private void AddSearchList(string str)   
        {
            int cnt = 0;
            if (str.Length <= 0) return;
            foreach (string item in SearchRecordList)
            {
                if (str.CompareTo(item) == 0)
                    cnt++;
            }
            if (cnt == 0)
                SearchRecordList.Add(str);
        }
        /// <summary>
        /// Runs the search for the picked history entry, then records it. Assigning tboxSearch.Text
        /// fires tboxSearch_TextChanged whenever the text changes, and that handler rebuilds this
        /// combo's item list.
        /// </summary>
        private void cboxSearchList_SelectedValueChanged(object sender, EventArgs e)
        {
            string szSearchRecord = "";
            // btnSearch_Click searches the toolbar box's text, so the picked entry goes there too.
            TSTB_Search.Text = tboxSearch.Text = cboxSearchList.SelectedItem.ToString();
            btnSearch_Click(null, null);
            szSearchRecord = tboxSearch.Text;
            if (szSearchRecord.Length <= 0) return;
            AddSearchList(szSearchRecord);
        }
        /// <summary>
        /// Return runs the search on the typed text and closes the dropdown that
        /// tboxSearch_TextChanged opened.
        /// </summary>
        private void rtboxSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (tboxSearch.Text.Length <= 0) return;
            if (e.KeyCode == Keys.Return)
            {
                TSTB_Search.Text = tboxSearch.Text;
                btnSearch_Click(null, null);
                cboxSearchList.DroppedDown = false;
            }
             
        }
        /// <summary>
        /// Each text change is added to the history, so typing "abc" records "a", "ab" and "abc".
        /// The dropdown then lists only the entries that contain the current text, compared
        /// case-sensitively.
        /// </summary>
        private void tboxSearch_TextChanged(object sender, EventArgs e)
        {
            string szSearchRecord = tboxSearch.Text;
            if (szSearchRecord.Length <= 0) return; 
            AddSearchList(szSearchRecord);
            cboxSearchList.Items.Clear();
            foreach (string item in SearchRecordList)
            {
                if (item.Contains(szSearchRecord))
                    cboxSearchList.Items.Add(item);
            } 
            cboxSearchList.DroppedDown = true;
        }
        /// <summary>
        /// The setting menu opens at the cursor's screen position on a left press only.
        /// </summary>
        private void btnSetting_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point ptClick = Control.MousePosition;
                this.ctmsSettingMenu.Show(ptClick);
            }
        }
        /// <summary>
        /// Column 1 is displayed as asterisks, one per character, so "abc" shows as "***". Only the
        /// formatted value changes; the cell's stored value does not.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                if (e.Value != null && e.Value.ToString().Length > 0)
                {
                    e.Value = new string('*', e.Value.ToString().Length);
                }
            }
        }

        /// <summary>
        /// A real grade reloads the subject list and selects its header. fSQLQuerying is held true
        /// meanwhile, so cboxSubject_SelectedIndexChanged, fired by that selection, runs no query.
        /// </summary>
        private void cboxGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboxGrade.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_CUSTOM"))
            {
                this.tsmSubjectSetting_Click(null, null);
                return;
            }
            // The flag is also checked on entry, so a grade change made by code that already holds
            // the flag does not query again.
            if (fSQLQuerying == false)
            {
                fSQLQuerying = true;
                sqlSelectSubjectByNationGrade(fCurrNation, cboxGrade.Text);
                if (cboxSubject.Items.Count > 0)
                    cboxSubject.SelectedIndex = 0;
                fSQLQuerying = false;
            }
        }

        /// <summary>
        /// A real subject reloads the topic list for the current grade and subject and selects its
        /// header, with the flag held so the topic handler stays idle.
        /// </summary>
        private void cboxSubject_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboxSubject.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_CUSTOM"))  
            {
                this.tsmSubjectSetting_Click(null, null);
                return;
            }
            if (fSQLQuerying == false)
            {
                fSQLQuerying = true;
                sqlSelectTopicByGradeSubject(cboxGrade.Text, cboxSubject.Text);
                if (cboxWQTopic.Items.Count > 0)
                    cboxWQTopic.SelectedIndex = 0;
                fSQLQuerying = false;
            }
        }

        /// <summary>
        /// A real topic loads the concepts whose topic matches it.
        /// </summary>
        private void cboxWQTopic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboxWQTopic.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_CUSTOM"))
            {
                this.tsmSubjectSetting_Click(null, null);
                return; 
            }
            // The alert entry appears only when no subject id was found. Selecting it sends the
            // selection back to the header at index 0, so it cannot stay chosen.
            if (cboxWQTopic.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_TOPIC_ALERT"))  
            {
                cboxWQTopic.SelectedIndex = 0;
                return;
            }
            if (fSQLQuerying == false)
            {
                fSQLQuerying = true;
                sqlSelectConceptByTopic(cboxWQTopic.Text);
                fSQLQuerying = false;
            }
        }

        /// <summary>
        /// Shows the picture and text stored for the chosen concept.
        /// </summary>
        private void cboxWQConcept_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboxWQConcept.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_CUSTOM"))  
            {
                this.tsmSubjectSetting_Click(null, null);
                return;
            }
            if (dtConcept == null || dtConcept.Rows.Count <= 0) return;
            // Item 0 is the header, so the combo index runs one ahead of the row. For example,
            // SelectedIndex 3 reads dtConcept row 2, and the header gives -1 and returns.
            int nRow = cboxWQConcept.SelectedIndex - 1;
            if (nRow < 0 || nRow >= dtConcept.Rows.Count) return;
            if (fSQLQuerying == false)
            {
                // Column 1 is ConceptPic and column 2 is ConceptText, following the select order
                // in sqlSelectConceptByTopic. The path is m_szSavePath joined to the stored name
                // with no separator added, so the stored value must supply any separator itself.
                if (File.Exists(m_szSavePath + dtConcept.Rows[nRow][1].ToString()))
                {
                    FileStream fs = new FileStream(m_szSavePath + dtConcept.Rows[nRow][1].ToString(), FileMode.Open, FileAccess.Read);
                    // The picture keeps a copy of the file in memory, as it still reads its stream
                    // after fs is closed.
                    Image iTmp = new Bitmap(new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length)));
                    this.PB_ConceptPic.Image = iTmp;
                    fs.Close(); 
                }
                else
                {
                    // When the stored picture file is missing, a built-in placeholder image is
                    // shown.
                    this.PB_ConceptPic.Image = Properties.Resources.PasteArea3;
                }

                // An empty concept text is replaced by the keyin hint.
                this.rtboxConceptText.Text = string.IsNullOrEmpty(dtConcept.Rows[nRow][2].ToString()) ? (m_ResLang.GetString("MAIN_TXT_KEYIN")  + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT")) : dtConcept.Rows[nRow][2].ToString();     
            }
        }
        private void btnRecordSaveReset_Click(object sender, EventArgs e)
        {
            ResetCurrentRecord((int)OPMODE.IDLE_MODE); 
        }
        /// <summary>
        /// Lists the distinct grades for a nation. The table name is joined into the SQL text,
        /// while the nation value is bound as a parameter. With grades G1 and G2 the combo gets
        /// four items: header, G1, G2, custom. With no rows it gets only header and custom.
        /// </summary>
        private void sqlSelectGradeByNation( string fNation)
        { 
            SQLiteCommand command = sqlite_conn.CreateCommand();
            command.CommandText = "Select DISTINCT Grade From " + TabNameSubject + " where  Nation=@Nation  ;";
            command.Parameters.AddWithValue("@Nation", fNation);
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command);
            dtGrade.Clear();
            reader.Fill(dtGrade);
            cboxGrade.Items.Clear(); 
            cboxGrade.Items.Add(m_ResLang.GetString("MAIN_CB_GRADE"));
            if (dtGrade.Rows.Count <= 0)
            {
                cboxGrade.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                return;
            } 
            for (int i = 0; i < dtGrade.Rows.Count; i++)
            {
                cboxGrade.Items.Add(dtGrade.Rows[i][0].ToString());
            }
            cboxGrade.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
        }

        /// <summary>
        /// Lists the distinct subjects matching both nation and grade, in the same header, rows,
        /// custom layout as the grade list.
        /// </summary>
        private void sqlSelectSubjectByNationGrade(string fNation, string fGrade) 
        {
            SQLiteCommand command = sqlite_conn.CreateCommand();
            command.CommandText = "Select DISTINCT Subject  From " + TabNameSubject + " where  Nation=@Nation and Grade=@Grade ;";
            command.Parameters.AddWithValue("@Nation", fNation);
            command.Parameters.AddWithValue("@Grade", fGrade);
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command);
            dtSubject.Clear();
            reader.Fill(dtSubject);
            cboxSubject.Items.Clear();
            cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_SUBJECT"));
            if (dtSubject.Rows.Count <= 0)
            {
                cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                return;
            } 
            for (int i = 0; i < dtSubject.Rows.Count; i++)
            {
                cboxSubject.Items.Add(dtSubject.Rows[i][0].ToString());
            }
            cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
        }
        /// <summary>
        /// Works in two steps. It first looks up SubjectID rows for the grade and subject and keeps
        /// only the first id, then lists that id's distinct topics in alphabetical order.
        /// </summary>
        private void sqlSelectTopicByGradeSubject(string fGrade, string fSubject)
        {
            SQLiteCommand command = sqlite_conn.CreateCommand();
            command.CommandText = "Select SubjectID From " + TabNameSubject + " where  Grade=@Grade and Subject=@Subject  ;";
            command.Parameters.AddWithValue("@Grade", fGrade);
            command.Parameters.AddWithValue("@Subject", fSubject);
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command);
            dtSubjectID.Clear();
            reader.Fill(dtSubjectID);
            cboxWQTopic.Items.Clear();
            cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_TOPIC"));
            // With no subject id, the list becomes header, custom and the topic alert entry, and
            // the concept table is left as it was.
            if ( dtSubjectID.Rows.Count <= 0)
            {
                cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_TOPIC_ALERT"));
                return;
            }
            string fSubjectID = dtSubjectID.Rows[0][0].ToString();
            SQLiteCommand command2 = sqlite_conn.CreateCommand();
            command2.CommandText = "Select DISTINCT Topic From " + TabNameConcept + " where  SubjectID=@SubjectID ORDER BY Topic ;";
            command2.Parameters.AddWithValue("@SubjectID", fSubjectID);
            SQLiteDataAdapter reader2 = new SQLiteDataAdapter(command2);
            dtTopic.Clear();
            reader2.Fill(dtTopic);
            // The list is cleared a second time because the header was already added above;
            // without the clear, the header would appear twice.
            cboxWQTopic.Items.Clear();
            cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_TOPIC"));
            if (dtTopic.Rows.Count <= 0)
            {
                cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                return;
            }
            for (int i = 0; i < dtTopic.Rows.Count; i++)
            {
                cboxWQTopic.Items.Add(dtTopic.Rows[i][0].ToString());
            }
            cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
        }
        /// <summary>
        /// The topic is wrapped in % for LIKE, so "Frac" also matches "Fractions", and concepts
        /// from several topics can appear together. The column order here fixes the indexes read in
        /// cboxWQConcept_SelectedIndexChanged.
        /// </summary>
        private void sqlSelectConceptByTopic(string fTopic)
        {
            SQLiteCommand command = sqlite_conn.CreateCommand();
            command.CommandText = "Select Concept, ConceptPic, ConceptText  From " + TabNameConcept + " where  Topic like @Topic  ;";
            command.Parameters.AddWithValue("@Topic", "%" + fTopic + "%");
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command);
            dtConcept.Clear();
            reader.Fill(dtConcept);
            cboxWQConcept.Items.Clear();
            // The concept header is the literal "Concept", not a resource string.
            cboxWQConcept.Items.Add("Concept");
            if (dtConcept.Rows.Count <= 0)
            {
                cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                return;
            }
            for (int i = 0; i < dtConcept.Rows.Count; i++)
            {
                cboxWQConcept.Items.Add(dtConcept.Rows[i][0].ToString());
            }
            cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
        }
        /// <summary>
        /// Lists every kind name. The adapter is built from the command text and the connection, so
        /// the command object serves only to hold the SQL text.
        /// </summary>
        private void sqlSelectKind( )
        {
            DbCommand command = sqlite_conn.CreateCommand();
            command.CommandText = "Select Name From " + TabNameKind + " ;";
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command.CommandText, sqlite_conn);
            dtKind.Clear();
            reader.Fill(dtKind);
            cboxWQKind.Items.Clear();
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND"));
            if (dtKind.Rows.Count <= 0)
            {
                cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                return;
            }
            for (int i = 0; i < dtKind.Rows.Count; i++)
            {
                cboxWQKind.Items.Add(dtKind.Rows[i][0].ToString());
            }
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
        }
        /// <summary>
        /// Lists every reason name, built the same way as the kind list.
        /// </summary>
        private void sqlSelectReason( )
        {
            DbCommand command = sqlite_conn.CreateCommand();
            command.CommandText = "Select Name From " + TabNameReason + " ;";
            SQLiteDataAdapter reader = new SQLiteDataAdapter(command.CommandText, sqlite_conn);
            dtReason.Clear();
            reader.Fill(dtReason);
            cboxWQReason.Items.Clear();
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON"));
            if (dtReason.Rows.Count <= 0)
            {
                cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                return;
            }
            for (int i = 0; i < dtReason.Rows.Count; i++)
            {
                cboxWQReason.Items.Add(dtReason.Rows[i][0].ToString());
            }
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
        }
        private void PB_CropPicture_DoubleClick(object sender, EventArgs e)
        { 
        }
        /// <summary>
        /// Reloads the kind and reason lists and selects each header, with fSQLQuerying held true
        /// until both are done.
        /// </summary>
        public void RefreshKindReasonAsInit( )
        {
            fSQLQuerying = true;
            sqlSelectKind();
            if (cboxWQKind.Items.Count > 0)
                cboxWQKind.SelectedIndex = 0;
            sqlSelectReason();
            if (cboxWQReason.Items.Count > 0)
                cboxWQReason.SelectedIndex = 0;
            fSQLQuerying = false;
        }
        
        /// <summary>
        /// Walks down the cascade, selecting index 0 at each level and querying the next level with
        /// the text of that selected item. Because every sqlSelect method leaves at least a header
        /// and a custom entry, the combo filled just above is never empty when its count is
        /// checked.
        /// </summary>
        public void RefreshGradeSubjectTopicConceptAsInit(string fNation)  
        {
            fSQLQuerying = true;
            sqlSelectGradeByNation(fNation);      
            if (cboxGrade.Items.Count > 0)
            {
                cboxGrade.SelectedIndex = 0;
                sqlSelectSubjectByNationGrade(fNation, cboxGrade.Text);
                if (cboxSubject.Items.Count > 0)
                {
                    cboxSubject.SelectedIndex = 0;
                    sqlSelectTopicByGradeSubject(cboxGrade.Text, cboxSubject.Text);
                    if (cboxWQTopic.Items.Count > 0)
                    {
                        cboxWQTopic.SelectedIndex = 0;
                        sqlSelectConceptByTopic(cboxWQTopic.Text);
                        if (cboxWQConcept.Items.Count > 0)
                            cboxWQConcept.SelectedIndex = 0;
                        else
                        {
                            // Fallback that gives the concept combo a header and a custom entry
                            // and selects the header.
                            cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CONCEPT")); 
                            cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                            cboxWQConcept.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // Fallback that gives the topic and concept combos a header and a custom
                        // entry and selects each header.
                        cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_TOPIC"));
                        cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                        cboxWQTopic.SelectedIndex = 0;
                        cboxWQConcept.Items.Clear();
                        cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CONCEPT"));
                        cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                        cboxWQConcept.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Fallback that resets subject, topic and concept to a header and a custom
                    // entry each.
                    cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_SUBJECT"));
                    cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                    cboxSubject.SelectedIndex = 0;
                    cboxWQTopic.Items.Clear();
                    cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_TOPIC"));
                    cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                    cboxWQTopic.SelectedIndex = 0;
                    cboxWQConcept.Items.Clear();
                    cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CONCEPT"));
                    cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                    cboxWQConcept.SelectedIndex = 0;
                }
            }
            else
            {
                // Fallback that adds the header and custom entries to the grade combo and resets
                // every lower level the same way.
                cboxGrade.Items.Add(m_ResLang.GetString("MAIN_CB_GRADE"));
                cboxGrade.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                cboxGrade.SelectedIndex = 0;
                cboxSubject.Items.Clear();
                cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_SUBJECT"));
                cboxSubject.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                cboxSubject.SelectedIndex = 0;
                cboxWQTopic.Items.Clear();
                cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_TOPIC"));
                cboxWQTopic.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                cboxWQTopic.SelectedIndex = 0;
                cboxWQConcept.Items.Clear();
                cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CONCEPT"));
                cboxWQConcept.Items.Add(m_ResLang.GetString("MAIN_CB_CUSTOM"));
                cboxWQConcept.SelectedIndex = 0;
            }
            fSQLQuerying = false;
        }
        /// <summary>
        /// Rebuilds all four lists from the given values instead of from the combos' current text.
        /// Each list is cleared and refilled, and no item is selected here.
        /// </summary>
        public void RefreshGradeSubjectTopicConcept(string fNation, string fGrade, string fSubject, string fTopic)
        {
            fSQLQuerying = true;
            sqlSelectGradeByNation(fNation);
            sqlSelectSubjectByNationGrade(fNation, fGrade);
            sqlSelectTopicByGradeSubject(fGrade, fSubject);
            sqlSelectConceptByTopic(fTopic);
            fSQLQuerying = false;
        }

        /// <summary>
        /// Clears the concept picture together with its export path, so nothing is exported for
        /// that slot.
        /// </summary>
        private void btnConceptPicDel_Click(object sender, EventArgs e)
        {
            PB_ConceptPic.Image = null;
            m_expfiles[(int)EXPID.EXP_ConceptPic] = "";
        }

        private void btnAnswerPic1Del_Click(object sender, EventArgs e)
        { 
            PB_AnswerPic.Image = null;
            m_expfiles[(int)EXPID.EXP_AnswerPic] = "";
        }

        /// <summary>
        /// Clears both the crop picture and the attachment, along with both export paths; the
        /// attachment delete button below does the same.
        /// </summary>
        private void btnCropPictureDel_Click(object sender, EventArgs e)
        {
            PB_CropPicture.Image = null;
            m_expfiles[(int)EXPID.EXP_CropExplanationPic] = "";
            PB_WQAttach.Image = null;
            m_expfiles[(int)EXPID.EXP_WQAttachment] = "";
        }

        /// <summary>
        /// Has the same effect as btnCropPictureDel_Click: both picture slots are emptied.
        /// </summary>
        private void btnWQAttachDel_Click(object sender, EventArgs e)
        {
            PB_CropPicture.Image = null;
            m_expfiles[(int)EXPID.EXP_CropExplanationPic] = "";
            PB_WQAttach.Image = null;
            m_expfiles[(int)EXPID.EXP_WQAttachment] = "";
        }
        /// <summary>
        /// Returns the chosen .jpg path, or an empty string when the dialog is cancelled. The
        /// dialog starts in the folder of the running executable.
        /// </summary>
        private string LoadPicture()
        {
            string expPicfile = "";
            OpenFileDialog chooseFileDialog = new OpenFileDialog();
            chooseFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            chooseFileDialog.Filter = "jpg files (*.jpg)|*.jpg";
            chooseFileDialog.FilterIndex = 1;
            chooseFileDialog.RestoreDirectory = true;
            if (chooseFileDialog.ShowDialog() == DialogResult.OK)
            {  
                expPicfile = chooseFileDialog.FileName;
            }
            chooseFileDialog.Dispose();
            return expPicfile;
        }
        /// <summary>
        /// Needs an image in PB_Main. Each add button sets add mode 1 and the target export slot,
        /// ticks crop in both the checkbox and the toolbar, enables the buttons and switches to
        /// layout style 0; the four add handlers differ only in the slot.
        /// </summary>
        private void btnAnswerPic1Add_Click(object sender, EventArgs e)
        {
            if (PB_Main.Image == null) return;
            m_nAddtoMode = 1;
            m_nAddPictoIdx = (int)EXPID.EXP_AnswerPic;
            chkboxCrop.Checked = true;
            TSCB_Crop.Checked = true;
            setBtnEnable(true);
            fUIStyle = 0;
            SwitchUIProportion();
        }
        private void btnConceptPicAdd_Click(object sender, EventArgs e)
        {
            if (PB_Main.Image == null) return;
            m_nAddtoMode = 1;
            m_nAddPictoIdx = (int)EXPID.EXP_ConceptPic;
            chkboxCrop.Checked = true;
            TSCB_Crop.Checked = true;
            setBtnEnable(true);
            fUIStyle = 0;
            SwitchUIProportion();
        }
        private void btnCropPictureAdd_Click(object sender, EventArgs e)
        {
            if (PB_Main.Image == null) return;
            m_nAddtoMode = 1;
            m_nAddPictoIdx = (int)EXPID.EXP_CropExplanationPic;
            chkboxCrop.Checked = true;
            TSCB_Crop.Checked = true;
            setBtnEnable(true);
            fUIStyle = 0;
            SwitchUIProportion();
        }
        private void btnWQAttachAdd_Click(object sender, EventArgs e)
        {
            if (PB_Main.Image == null) return;
            m_nAddtoMode = 1;
            m_nAddPictoIdx = (int)EXPID.EXP_WQAttachment;
            chkboxCrop.Checked = true;
            TSCB_Crop.Checked = true;
            setBtnEnable(true);
            fUIStyle = 0;
            SwitchUIProportion();
        }

        /// <summary>
        /// Ends a drag that began with StarMousedown set, storing the release point.
        /// </summary>
        private void pboxWQMastery_MouseUp(object sender, MouseEventArgs e)
        {
            if (StarMousedown == true)
            {
                StarEndpoint = e.Location;
                StarMousedown = false;
            }
        }
        /// <summary>
        /// Copies the image into a new Bitmap, so the picture box does not hold the caller's image.
        /// Id 1 goes to the crop picture, 2 to the attachment, 3 to the answer picture and 5 to the
        /// concept picture; 4 and any other id change nothing.
        /// </summary>
        public void ReturnEditedPicture(Image pictmp, int picid)
        {
            if (pictmp == null) return;
            Image tmp = new Bitmap(pictmp);
            switch (picid)
            {
                case 1:
                    PB_CropPicture.Image = tmp;
                    break;
                case 2:
                    PB_WQAttach.Image = tmp; 
                    break;
                case 3:
            PB_AnswerPic.Image = tmp;
                    break;
                case 4:
                    break;
                case 5:
           PB_ConceptPic.Image = tmp;              
                    break;
            }
        }

        /// <summary>
        /// Sizes panMain for the current fUIStyle and gives the rest of the client width to
        /// panCropPicture.
        /// </summary>
        private void SwitchUIProportion()
        {
            float tmpratio = 0;
               
            if (fUIStyle == 0)
            {
               // Height is the form height minus the toolbar, label1, the scan preview and the
               // caption. Width is the client width less the pull button, so a 1200-pixel client
               // with a 48-pixel button gives 1152.
               panMain.Size = new System.Drawing.Size(this.ClientSize.Width - btnPullWQMenu.Width, this.Height - toolStrip1.Height - label1.Height - panScanPreview.Height - SystemInformation.CaptionHeight);
                btnPullWQMenu.BackgroundImage = Properties.Resources.EditInfo_48x48_normal;
            }
            else
            {
                // The width is the client width times tmpratio percent; with tmpratio left at 0 as
                // set above, this gives a width of 0.
                panMain.Size = new System.Drawing.Size((int)(this.ClientSize.Width * tmpratio / 100.0), this.Height - toolStrip1.Height - label1.Height - panScanPreview.Height - SystemInformation.CaptionHeight);
                btnPullWQMenu.BackgroundImage = null;
                btnPullWQMenu.Enabled = false;
            }
            panScanPreview.Size = new System.Drawing.Size(panMain.Width, panScanPreview.Height);
            // The crop panel starts where panMain ends and takes the remaining width; in the 1152
            // example, that is 48 pixels.
            panCropPicture.Location = new System.Drawing.Point(panMain.Location.X + panMain.Width, panCropPicture.Location.Y);
            panCropPicture.Size = new System.Drawing.Size(this.ClientSize.Width - panMain.Width, panCropPicture.Height); 
            // The crop button is reset only when URect exists.
            if(URect != null) URect.setCropButtonUnChecked( );
            // Reruns the scan-list selection handler so the preview is redrawn at the new size.
            lvScanList_SelectedIndexChanged(null, null);
        }
    }
}
