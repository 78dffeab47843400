/*
 * Reprocesses a scanned page through the scanner device wrapper to strip its background, drives
 * the guide windows and the flashing toolbar groups that point the user at each step, and stores
 * the results. RemoveGray fills the shared m_stScanProperty, marshals it to the device and has the
 * device write a numbered output file into the temp folder. setRemoveGrayImg saves a finished
 * image beside the original and rewrites that entry of m_arScanList. SetFlashButtonType chooses
 * one of three button groups and starts timer1, whose ticks flip fFlashButton so the matching
 * FlashButtonType method alternates between a highlighted and a plain look.
 * sqlInsertWQAnswerByGenie copies up to three images from m_arGeniePath into the save folder, then
 * inserts one question row and, when their images exist, an attachment row and an answer row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net.Sockets;

using Ionic.Zip;

using System.Reflection.Emit;
using System.Data.Common;

using NPOI.HSSF.Record;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Diagnostics;

using System.Runtime.Serialization.Formatters.Binary;

using System.Drawing.Printing;

namespace DrariRen
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Sets up the device's image processing for background removal and runs it on one image
        /// file. nIDx picks the gray threshold and nformType picks the output file prefix. For
        /// nformType 0, the image path comes from the list selection and the argument is ignored.
        /// For nformType 1, the caller's path is used. For any other value, the prefix stays empty
        /// and the caller's path is used.
        /// </summary>
        public void RemoveGray(int nIDx, int nformType, String szImgPath)
        {
            // The prefix becomes the custom file name rule below, and it also filters the temp
            // folder scan that finds the next free number.
            String szFilePrefix = "";
            switch (nformType)
            {
                case 0:
                    szFilePrefix = "RemoveGrayTemp_Done_";
                    // The loop keeps overwriting this index, so the last selected item wins. With
                    // nothing selected, it stays 0 and the first entry is used.
                    int lvImgIdx = 0;
                    foreach (ListViewItem item in lvScanList.Items)
                    {
                        if (item.Selected)
                            lvImgIdx = item.Index;
                    }
                    // Each m_arScanList entry is comma separated, and its first field is the
                    // original image path.
                    szImgPath = m_arScanList[lvImgIdx].Split(',')[0];
                    // The whole form is disabled here and is not re-enabled anywhere in this
                    // method.
                    this.Enabled = false;
                    break;
                case 1:
                    szFilePrefix = "RemoveGrayTemp_Wizard_";
                    break;
            }

            // SET VARIABLES for Scan Properity
            m_stScanProperty.bAutoScan = 0;
            m_stScanProperty.enScanMode = ENUM_AVISP_SCAN_MODE.AVISP_SCAN_MODE_AUTO;		/// 掃瞄器共有16種解析度模式
            //---------------------------------------
            for (int i = 0; i < 3; i++)	/// 一次數位分離0-2三種解析度參數
            {
                // The same settings go into all three stIPProperty slots. Auto crop, deskew and
                // border fill are turned off, while enhancement, brightness, contrast, gamma,
                // sharpening and colour removal are turned on.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoCrop = 0;		/// 自動正裁切
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoDeskew = 0;	/// 自動校正
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nEnable = 0;		 			/// 裁邊留白
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoEnhance.nEnable = 1; 					/// 自動影像增強
                m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nEnable = 1;         		    /// 亮度     
                m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nEnable = 1;           				/// 對比      
                m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.nEnable = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nEnable = 1;         				/// 銳利化       
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 1;    		/// 除彩色背景前影像
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nIsRemoving = 1;		/// 除彩色背景前影像
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.fSensitivity = 1.0f;	/// 除彩色敏感度   
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 16; 		/// 彩色去背的模式
                // The threshold falls by 10 per step of nIDx: 0 gives 50, 1 gives 40 and 3 gives
                // 20. Convert.ToByte throws an OverflowException once the result leaves 0 to 255,
                // so nIDx above 5 (for example 6, giving -10) throws before anything reaches the
                // device.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.byGrayThd = Convert.ToByte(50 - nIDx * 10);	/// 彩色去背的濾除範圍(越大越淡)                              
            }
            //-----------------------------------------

            // -- SET FILE RULE ---
            m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_CUSTOM;
            m_stScanProperty.stOtherConfig.stFileNameRule.szFileName = szFilePrefix;

            // Output names are the prefix followed by a three digit counter.
            m_stScanProperty.stOtherConfig.stFileNameRule.nDigitalCount = 3;	// 名字後面多幾位數字 ex: TEMP000.bmp
            int nDirIndex = 0;
            // Finds the highest number already used by this prefix, so that new output does not
            // reuse a name in the temp folder.
            foreach (string file in System.IO.Directory.GetFileSystemEntries(m_szTmpPath, szFilePrefix + "*.jpg"))
            {
                // Every non digit is stripped from the base name before parsing. For example,
                // "RemoveGrayTemp_Done_007" becomes "007", which parses to 7.
                int nIndex = Convert.ToInt32(Regex.Replace(Path.GetFileNameWithoutExtension(file), "[^0-9]", ""));
                if (nDirIndex < nIndex)
                    nDirIndex = nIndex;
            }
            // The next number is one past the highest found. With files 001 and 007 present it is
            // 8, and with no matching files it is 1.
            nDirIndex++;
            m_stScanProperty.stOtherConfig.stFileNameRule.nBeginNumericalOrder = nDirIndex; // 名字後面起始的號碼, 最大只能999 (ex: TEMP000.bmp)?			
            // Rotation is switched off only for slot 2 and only for this run. It is set back after
            // the device call.
            m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 0;		    // 第三張掃描圖關閉影像旋轉
            // -------------------

            // 通知掃描器Scan Properity設定值
            IntPtr ptrScanProperty = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));
            // StructureToPtr copies the managed structure into the unmanaged buffer, so later
            // changes to m_stScanProperty do not reach the device's copy.
            Marshal.StructureToPtr(m_stScanProperty, ptrScanProperty, false);		// 區分32位元/64位元             
            // The notify callback and this window's handle are passed along with the properties.
            // They have to be set before the read call below.
            DeviceWrapper.AviSP_SetScanProperty(m_hAviScanHnd, ptrScanProperty, m_CBNotify, this.Handle);

            // 開始進行去背          
            int nRet = DeviceWrapper.AviSP_ReadImageAndIPProcess(m_hAviScanHnd, szImgPath);
            // The unmanaged buffer is released only after both device calls have returned.
            Marshal.FreeHGlobal(ptrScanProperty);

            // This always writes 1, whatever value slot 2 held before the call.
            m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 1;			// 第三張掃描圖還原影像旋轉
        }

        //----------------------------------------- Redo 移除背景 ----------------------------------
        private void btnWizard_Click(object sender, EventArgs e)
        {
            // Only one guide window exists at a time. Clicks are ignored until FreeGenie closes it
            // and clears frmGenie.
            if (frmGenie == null)
            {
                frmGenie = new FormGenie(this);
                frmGenie.TopMost = true;
                m_bGenieDlg = true;
                frmGenie.Show();
                // Sets the layout back to style 0 and repaints, then disables the main buttons
                // while the guide window is open.
                fUIStyle = 0;
                SwitchUIProportion();
                this.Refresh();
                setBtnEnable(false);
            }

        }

        /// <summary>
        /// ShowDialog blocks until the wizard closes, so m_bWizardDlg is true only while the wizard
        /// is on screen. The reference is cleared afterwards.
        /// </summary>
        private void TSB_Wizard_Click(object sender, EventArgs e)
        {
            m_frmWizardWindow = new frmWizard(this);
            m_bWizardDlg = true;
            m_frmWizardWindow.ShowDialog();
            m_bWizardDlg = false;
            m_frmWizardWindow = null;
        }

        // Send image to Picture box
        public void SendImage2Picturebox(int imgid, Image imgtmp)
        {
            // imgid picks which picture box receives the image and which editor opens. Values
            // other than 1 to 4 do nothing.
            switch (imgid)
            {
                case 1: // Crop	
                    // The crop image is copied into a new Bitmap and cloned, so the picture box
                    // holds its own copy and the temporary Bitmap can be disposed. imgtmp is
                    // copied the same way.
                    Bitmap imgCrp = new Bitmap(URect.m_CropImgTmp);
                    PB_CropPicture.Image = (Image)imgCrp.Clone();
                    imgCrp.Dispose();
                    // Add Attachment image  
                    Bitmap imgAtt = new Bitmap(imgtmp);
                    PB_WQAttach.Image = (Image)imgAtt.Clone();
                    imgAtt.Dispose();
                    //
                    tabControlWQ.SelectedIndex = 1;     // force to change to attachment image panel
                    // Calling the click handler directly opens the attachment editor on the image
                    // that was just set.
                    btnWQAttachEdit_Click(null, null);  // force to open photo editor
                    break;
                case 2: // Attachment  2:2013/12/18
                    // Cases 2 to 4 put the caller's image object into the box directly, without
                    // copying it.
                    PB_WQAttach.Image = imgtmp;
                    tabControlWQ.SelectedIndex = 1;     // force to change to attachment image panel
                    btnWQAttachEdit_Click(null, null);  // force to open photo editor
                    break;
                case 3: // Answer 1 3:2013/12/18
                    PB_AnswerPic.Image = imgtmp;
                    tabControlWQ.SelectedIndex = 2;
                    btnAnswerPic1Edit_Click(null, null);
                    break;
                case 4: // Concept 4:2013/12/18
                    PB_ConceptPic.Image = imgtmp;
                    tabControlWQ.SelectedIndex = 3;
                    btnConceptPicEdit_Click(null, null);
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Reports whether the toolbar crop toggle is checked.
        /// </summary>
        public bool getCropButtonCheckedState()
        {
            return TSCB_Crop.Checked;
        }

        /// <summary>
        /// Writes a processed image as a new JPEG beside the original, points the selected list
        /// entry at it and refreshes the list. This method disposes ImgDoneCopy, so the caller must
        /// not use the image afterwards.
        /// </summary>
        private void setRemoveGrayImg(Image ImgDoneCopy)
        {
            // select one picture from photo list
            int lvImgIdx = 0;
            // The last selected item wins. With nothing selected, entry 0 is updated.
            foreach (ListViewItem item in lvScanList.Items)
            {
                if (item.Selected)
                    lvImgIdx = item.Index;
            }

            String[] item_name = m_arScanList[lvImgIdx].Split(',');

            // cp - sav old one and save new one
            String newfile;
            String strfolder = Path.GetDirectoryName(item_name[0]);

            // The new name is a timestamp in the original's folder, and it keeps the original's
            // extension even though the data is always JPEG encoded.
            newfile = System.IO.Path.Combine(strfolder, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + Path.GetExtension(item_name[0]));

            FileInfo F = new FileInfo(newfile);
            FileStream fStream;
            EncoderParameters ep = new EncoderParameters(1);
            // Quality 100 is the top of the JPEG encoder's 0 to 100 scale.
            ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100)); //100L
            // FileInfo.Create overwrites any existing file with the same name.
            fStream = F.Create();
            ImgDoneCopy.Save(fStream, GetEncoder(ImageFormat.Jpeg), ep);
            fStream.Close();
            ImgDoneCopy.Dispose();

            // The entry becomes three fields: the original path, the new file and the current gray
            // level slider value.
            m_arScanList[lvImgIdx] = item_name[0] + "," + newfile + "," + tbarPicCropGrayLevel.Value.ToString();

            RefreshScanList(false, false);

        }

        /// <summary>
        /// Walks the codecs from GetImageDecoders and returns the first one whose FormatID matches
        /// the format's Guid, or null when none matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    // When the loop ends without a match, the method returns null.
                    return codec;
                }
            }
            return null;
        }
        #region New Setting Deal

        public Panel GetRatingBarParent()
        {
            return panel2;
        }
        #endregion        

        /// <summary>
        /// Each tick flips fFlashButton between 0 and 1 and redraws the group chosen by fFlashType.
        /// Any fFlashType other than 1 to 3 leaves the buttons unchanged.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            fFlashButton = 1 - fFlashButton;
            switch (fFlashType)
            {
                case 1: FlashButtonType1(fFlashButton); break;
                case 2: FlashButtonType2(fFlashButton); break;
                case 3: FlashButtonType3(fFlashButton); break;
            }
        }

        /// <summary>
        /// Closing the window and clearing the field lets btnWizard_Click create a new guide window
        /// on its next click.
        /// </summary>
        public void FreeGenie()
        {
            if (frmGenie != null)
            {
                frmGenie.Close();
                frmGenie = null;
            }
        }

        /// <summary>
        /// Stops the flashing and draws all three groups in their plain state. For stype 0 it
        /// re-enables the buttons, and for 1 to 3 it restarts timer1 on the new group. Any other
        /// value leaves the timer stopped.
        /// </summary>
        public void SetFlashButtonType(int stype)
        {
            fFlashType = stype;
            timer1.Enabled = false;
            // FlashButtonType3 runs last, so its enabled and checked states are the ones left in
            // place until setBtnEnable or the next tick changes them.
            FlashButtonType1(0); FlashButtonType2(0); FlashButtonType3(0);
            switch (stype)
            {
                case 0: setBtnEnable(true); break;    // free timmer
                case 1:
                case 2:
                case 3: timer1.Enabled = true; break;
            }
        }

        /// <summary>
        /// Asks for confirmation only when a crop picture is loaded, and answering No leaves
        /// everything as it was. After resetting the record and the layout, the buttons are
        /// re-enabled only if a device is listed.
        /// </summary>
        private void btnRecordReset_Click(object sender, EventArgs e)
        {
            if (PB_CropPicture.Image != null)
            {
                if (MessageBox.Show(m_ResLang.GetString("MAIN_ALERT20"), m_ResLang.GetString("MAIN_GENERAL_NAME"), MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            ResetCurrentRecord(1);
            fUIStyle = 0;
            SwitchUIProportion();
            if (COMBO_DEVICE_LIST.Items.Count > 0)
            {
                setBtnEnable(true);
            }
            m_nAddtoMode = 0;
        }

        private void btnSaveMenu_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Same toggle as timer1_Tick_1: fFlashButton alternates 0, 1, 0 and so on, and the group
        /// chosen by fFlashType is drawn to match.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            fFlashButton = 1 - fFlashButton;
            switch (fFlashType)
            {
                case 1: FlashButtonType1(fFlashButton); break;
                case 2: FlashButtonType2(fFlashButton); break;
                case 3: FlashButtonType3(fFlashButton); break;
            }
        }

        /// <summary>
        /// Group 1 is load and scan. It enables only those two buttons, disables rotate, zoom, fit
        /// and keep colour, and unchecks both crop toggles. When onoff is 1, the two buttons get a
        /// 3 pixel yellow flat border and the toolbar items get a light cyan background. When onoff
        /// is 0, they go back to a standard look.
        /// </summary>
        private void FlashButtonType1(int onoff)
        {
            btnScan.Enabled = true;
            btnLoadPic.Enabled = true;            
            btnL90.Enabled = false;
            btnR90.Enabled = false;
            btnZoomIn.Enabled = false;
            btnZoomOut.Enabled = false;
            btnFitWin.Enabled = false;
            ckboxKeepColor.Enabled = false;
            btnKeepColor.Enabled = false;

            TSB_LoadPic.Enabled = true;
            TSB_Scan.Enabled = true;

            TSB_L90.Enabled = false;
            TSB_R90.Enabled = false;
            TSB_ZoomIn.Enabled = false;
            TSB_ZoomOut.Enabled = false;
            TSB_FitWin.Enabled = false;
            
            chkboxCrop.CheckState = CheckState.Unchecked;
            TSCB_Crop.CheckState = CheckState.Unchecked;

            if (onoff == 1)
            {
                btnScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnScan.FlatAppearance.BorderColor = Color.Yellow;
                btnScan.FlatAppearance.BorderSize = 3;
                btnLoadPic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnLoadPic.FlatAppearance.BorderColor = Color.Yellow;
                btnLoadPic.FlatAppearance.BorderSize = 3;

                TSB_LoadPic.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
                TSB_Scan.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
            }
            else
            {
                btnScan.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnScan.FlatAppearance.BorderColor = Color.White;
                btnScan.FlatAppearance.BorderSize = 1;
                btnLoadPic.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnLoadPic.FlatAppearance.BorderColor = Color.White;
                btnLoadPic.FlatAppearance.BorderSize = 1;

                TSB_LoadPic.BackColor = SystemColors.Control;
                TSB_Scan.BackColor = SystemColors.Control;
            }
        }
        #region ListView Right-click Controller
        /// <summary>
        /// A right click opens the picture menu only when at least one item is selected.
        /// Control.MousePosition is in screen coordinates, which is what Show(Point) takes.
        /// </summary>
        private void lvScanList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (lvScanList.SelectedItems.Count > 0)
                {
                    // lvScanList right click context menu
                    Point pt = Control.MousePosition;
                    this.ctmsScanPicMenu.Show(pt);
                }
            }
        }
        #endregion

        /// <summary>
        /// The box shows a localized prompt as a placeholder, and the first click clears it only
        /// while the text still equals that prompt.
        /// </summary>
        private void rtboxPictureTag_MouseClick(object sender, MouseEventArgs e)
        {
            if (rtboxPictureTag.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_TXT_KEYWORD"))
            {
                rtboxPictureTag.Text = "";
            }
        }

        /// <summary>
        /// Group 2 is rotate and zoom. It enables those buttons and fit-to-window, disables load,
        /// scan and keep colour, and unchecks crop. The highlight is drawn the same way as in group
        /// 1.
        /// </summary>
        private void FlashButtonType2(int onoff)
        {
            btnScan.Enabled = false;
            btnLoadPic.Enabled = false;
            btnL90.Enabled = true;
            btnR90.Enabled = true;
            btnZoomIn.Enabled = true;
            btnZoomOut.Enabled = true;
            btnFitWin.Enabled = true;
            ckboxKeepColor.Enabled = false;
            btnKeepColor.Enabled = false;

            chkboxCrop.CheckState = CheckState.Unchecked;
            TSCB_Crop.CheckState = CheckState.Unchecked;

            TSB_LoadPic.Enabled = false;
            TSB_Scan.Enabled = false;

            TSB_L90.Enabled = true;
            TSB_R90.Enabled = true;
            TSB_ZoomIn.Enabled = true;
            TSB_ZoomOut.Enabled = true;
            TSB_FitWin.Enabled = true;

            if (onoff == 1)
            {
                btnL90.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnL90.FlatAppearance.BorderColor = Color.Yellow;
                btnL90.FlatAppearance.BorderSize = 3;
                btnR90.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnR90.FlatAppearance.BorderColor = Color.Yellow;
                btnR90.FlatAppearance.BorderSize = 3;
                btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnZoomIn.FlatAppearance.BorderColor = Color.Yellow;
                btnZoomIn.FlatAppearance.BorderSize = 3;
                btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnZoomOut.FlatAppearance.BorderColor = Color.Yellow;
                btnZoomOut.FlatAppearance.BorderSize = 3;
                btnFitWin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnFitWin.FlatAppearance.BorderColor = Color.Yellow;
                btnFitWin.FlatAppearance.BorderSize = 3;

                TSB_L90.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
                TSB_R90.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
                TSB_ZoomIn.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
                TSB_ZoomOut.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
                TSB_FitWin.BackColor = Color.FromArgb(0xC0, 0xFF, 0xFF);
            }
            else
            {
                btnL90.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnL90.FlatAppearance.BorderColor = Color.White;
                btnL90.FlatAppearance.BorderSize = 1;
                btnR90.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnR90.FlatAppearance.BorderColor = Color.White;
                btnR90.FlatAppearance.BorderSize = 1;
                btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnZoomIn.FlatAppearance.BorderColor = Color.White;
                btnZoomIn.FlatAppearance.BorderSize = 1;
                btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnZoomOut.FlatAppearance.BorderColor = Color.White;
                btnZoomOut.FlatAppearance.BorderSize = 1;
                btnFitWin.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnFitWin.FlatAppearance.BorderColor = Color.White;
                btnFitWin.FlatAppearance.BorderSize = 1;

                TSB_L90.BackColor = SystemColors.Control;
                TSB_R90.BackColor = SystemColors.Control;
                TSB_ZoomIn.BackColor = SystemColors.Control;
                TSB_ZoomOut.BackColor = SystemColors.Control;
                TSB_FitWin.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Group 3 is keep colour. Everything else is disabled, and both crop toggles are checked
        /// instead of unchecked.
        /// </summary>
        private void FlashButtonType3(int onoff)
        {
            btnScan.Enabled = false;
            btnLoadPic.Enabled = false;
            btnL90.Enabled = false;
            btnR90.Enabled = false;
            btnZoomIn.Enabled = false;
            btnZoomOut.Enabled = false;
            btnFitWin.Enabled = false;
            ckboxKeepColor.Enabled = true;
            btnKeepColor.Enabled = true;

            chkboxCrop.CheckState = CheckState.Checked;
            TSCB_Crop.CheckState = CheckState.Checked;

            TSB_LoadPic.Enabled = false;
            TSB_Scan.Enabled = false;
            TSB_L90.Enabled = false;
            TSB_R90.Enabled = false;
            TSB_ZoomIn.Enabled = false;
            TSB_ZoomOut.Enabled = false;
            TSB_FitWin.Enabled = false;

            if (onoff == 1)
            {
                ckboxKeepColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                ckboxKeepColor.FlatAppearance.BorderColor = Color.Yellow;
                ckboxKeepColor.FlatAppearance.BorderSize = 3;
                btnKeepColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnKeepColor.FlatAppearance.BorderColor = Color.Yellow;
                btnKeepColor.FlatAppearance.BorderSize = 3;
            }
            else
            {
                ckboxKeepColor.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                ckboxKeepColor.FlatAppearance.BorderColor = Color.White;
                ckboxKeepColor.FlatAppearance.BorderSize = 1;
                btnKeepColor.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnKeepColor.FlatAppearance.BorderColor = Color.White;
                btnKeepColor.FlatAppearance.BorderSize = 1;
            }
        }

        /// <summary>
        /// The answer box uses the same placeholder pattern: clear the prompt on click, and put it
        /// back on leave if the box was left empty.
        /// </summary>
        private void rtboxAnswerText1_MouseClick(object sender, MouseEventArgs e)
        {
            if (rtboxAnswerText1.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER"))
            {
                rtboxAnswerText1.Text = "";
            }
        }

        private void rtboxAnswerText1_Leave(object sender, EventArgs e)
        {
            if (rtboxAnswerText1.Text == "")
            {
                rtboxAnswerText1.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER");
            }
        }

        /// <summary>
        /// The concept box uses the same clear and restore pattern with its own prompt.
        /// </summary>
        private void rtboxConceptText_Click(object sender, EventArgs e)
        {
            if (rtboxConceptText.Text == m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT"))
            {
                rtboxConceptText.Text = "";
            }
        }

        private void rtboxConceptText_Leave(object sender, EventArgs e)
        {
            if (rtboxConceptText.Text == "")
            {
                rtboxConceptText.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT");
            }
        }

        private void btnCropPictureEdit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing when there is no image. Otherwise it opens a non-modal editor in mode 2 and
        /// replaces the stored m_frmImageEditorWindow reference.
        /// </summary>
        private void btnWQAttachEdit_Click(object sender, EventArgs e)
        {
            if (PB_WQAttach.Image == null)
                return;

            m_frmImageEditorWindow = new frmImageEditor(this, PB_WQAttach.Image, 2, null);
            m_frmImageEditorWindow.Show();
        }

        private void btnAnswerPic1Edit_Click(object sender, EventArgs e)
        {
            if (PB_AnswerPic.Image == null)
                return;

            // Same as the attachment editor, but opened in mode 3 on the answer picture.
            m_frmImageEditorWindow = new frmImageEditor(this, PB_AnswerPic.Image, 3, null);
            m_frmImageEditorWindow.Show();
        }

        private void btnConceptPicEdit_Click(object sender, EventArgs e)
        {
            if (PB_ConceptPic.Image == null)
                return;

            // Same again, opened in mode 5 on the concept picture.
            m_frmImageEditorWindow = new frmImageEditor(this, PB_ConceptPic.Image, 5, null);
            m_frmImageEditorWindow.Show();
        }

        #region A new setting menu UI

        // Setting menu on ToolBar
        private void toolStrip1_Resize(object sender, EventArgs e)
        {
            // The separator's width is used as the gap between section labels, and iMargin adds 6
            // pixels of padding.
            int iMargin = 6, iMarginSep = toolStripSeparator8.Width;

            // label1 spans the panel's full width just below the toolbar, and the four section
            // labels are laid over it.
            label1.Location = new Point(0, toolStrip1.Height);
            label1.Size = new Size(panel1.ClientSize.Width, labToolSec1.Height);

            //label title 1
            labToolSec1.Location = new Point(0, toolStrip1.Height);
            // Section 1 sits at x 0 and spans the load and scan buttons plus a separator and the
            // margin.
            labToolSec1.Size = new Size(TSB_LoadPic.Width + TSB_Scan.Width + iMarginSep + iMargin, labToolSec1.Height);
            labToolSec1.Text = "1. " + m_ResLang.GetString("MAIN_LB_STEP1");

            //label title 2
            labToolSec2.Location = new Point(labToolSec1.Width, toolStrip1.Height);
            labToolSec2.Size = new Size(TSB_L90.Width + TSB_R90.Width + iMarginSep + TSB_ZoomIn.Width + LSB_ZoomRatio.Width + TSB_ZoomOut.Width + TSB_FitWin.Width + iMarginSep + TSB_Delete.Width + iMargin, labToolSec1.Height);
            labToolSec2.Text = "2. " + m_ResLang.GetString("MAIN_LB_STEP2");

            //label title 3
            labToolSec3.Location = new Point(labToolSec2.Location.X + labToolSec2.Width, toolStrip1.Height);
            labToolSec3.Size = new Size(TSCB_Crop.Width + iMarginSep, labToolSec1.Height);
            labToolSec3.Text = "3. " + m_ResLang.GetString("MAIN_LB_STEP3");

            //label titie 4
            labToolSec4.Location = new Point(panel1.ClientSize.Width - iMarginSep - TSB_Search.Width - iMarginSep - TSB_ExportEntire.Width - iMarginSep - TSDDB_Setting.Width, toolStrip1.Height);
            labToolSec4.Size = new Size(iMarginSep + TSB_Search.Width + iMarginSep + TSB_ExportEntire.Width + iMarginSep, labToolSec1.Height);
            labToolSec4.Text = "4. " + m_ResLang.GetString("MAIN_LB_STEP4");
        }
        #endregion

        /// <summary>
        /// Returns false when either dimension of the crop rectangle is zero. Any other size,
        /// including a negative one, counts as a crop.
        /// </summary>
        public bool isURectCropSomething()
        {
            if (URect.m_Rect.Height == 0 || URect.m_Rect.Width == 0)
                return false;
            else
                return true;
        }

        private void cboxWQKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the localized custom entry opens the kind and reason settings handler.
            if (cboxWQKind.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_CUSTOM"))
            {
                this.Setting_TSMI_KindReason_Click(null, null);
            }

        }

        private void cboxWQReason_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboxWQReason.SelectedItem.ToString() == m_ResLang.GetString("MAIN_CB_CUSTOM"))
            {
                this.Setting_TSMI_KindReason_Click(null, null);
            }
        }

        // Call Register Tool 
        private void TSB_LicenseRegister_Click(object sender, EventArgs e)
        {
            // Expects the register tool to sit in the same folder as the running assembly.
            string szLicenseAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\LicenseRegister.exe";

            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(szLicenseAppPath);
            startInfo.Arguments = "ExamHelper";

            using (System.Diagnostics.Process exeProcess = new System.Diagnostics.Process())
            {
                exeProcess.StartInfo = startInfo;
                // WaitForExit blocks the UI thread until the tool closes, so the license check
                // below sees whatever the tool wrote.
                exeProcess.Start();
                if (exeProcess != null)
                {
                    exeProcess.WaitForExit();
                }
            }

            VerifyLicense();
            
            RefreshDevice();
        }

        // start 教學影片
        private void TSB_Video_Click(object sender, EventArgs e)
        {
            // The link is read from the DemoVideo section of the INI file under a key chosen by
            // culture. The literal is used as the default when the key is missing.
            IniManager mIni = new IniManager(m_szINIPath);
            switch (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName)
            {
                case "en":
                    ShellOpen(mIni.ReadIniFile("DemoVideo", "en", "https://www.vendor.example/tw/solutions/study/video.php"));
                    break;
                case "zh":
                    // Chinese cultures whose name contains "TW" use the zhTW key, and all other
                    // Chinese cultures use zhCN. Languages other than English and Chinese open
                    // nothing.
                    if (Thread.CurrentThread.CurrentCulture.Name.Contains("TW"))
                        ShellOpen(mIni.ReadIniFile("DemoVideo", "zhTW", "https://www.vendor.example/tw/solutions/study/video.php"));
                    else
                        ShellOpen(mIni.ReadIniFile("DemoVideo", "zhCN", "http://www.vendor-cn.example/chn/solutions/study/video.php"));
                    break;
                default:
                    break;
            }            
        }



        /// <summary>
        /// Returns the number of rows inserted. With all three images present this is 3, and with
        /// only the question image it is 1.
        /// </summary>
        public Int32 sqlInsertWQAnswerByGenie()
        {
            Int32 nRecordAdded = 0;
            // Slot 0 is the question image, slot 1 the attachment and slot 2 the answer picture.
            // Each existing file is copied into m_szSavePath under a prefix and a timestamp.
            for (int i = 0; i < 3; i++)
            {
                String szDateName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss") + ".jpg";
                if (File.Exists(m_arGeniePath[i]))
                {
                    // The save path is joined by plain concatenation, so m_szSavePath has to end
                    // with a directory separator.
                    String szNewPath = m_szSavePath;
                    /*5~3 modify*/
                    switch (i)
                    {
                        case 0: szNewPath = szNewPath + "WQ_" + szDateName; break;
                        case 1: szNewPath = szNewPath + "WQAttach_" + szDateName; break;
                        case 2: szNewPath = szNewPath + "AnsPic1_" + szDateName; break;
                    }

                    // Copies only when the target name is free. If it is taken, the slot keeps
                    // pointing at the source file.
                    if (!File.Exists(szNewPath))
                    {
                        File.Copy(m_arGeniePath[i], szNewPath);
                        m_arGeniePath[i] = szNewPath;
                    }

                }
                else
                {
                    // A missing source file clears its slot, which later skips the matching
                    // attachment or answer insert.
                    m_arGeniePath[i] = "";
                }
            }

            String ccDate = DateTime.Now.ToString("yyyy-MM-dd");
            SQLiteCommand sqlCommand;
            sqlCommand = sqlite_conn.CreateCommand();
            // The question row gets the current user, date and time and the image file name. The
            // text fields are empty strings, and importance and mastery are both set to 1.
            sqlCommand.CommandText = "INSERT INTO " + TableNameWQ + " (User, Grade, Subject, WQPic, CreateDate, CreateTime, PicTag, WQSource, WQTopic,  WQReason, WQImportance, WQMastery, WQType, WQKind)  VALUES (:fUser, :fGrade,:fSubject,:fWQPic,:fCreateDate,:fCreateTime,:fPicTag, :fWQSource, :fWQTopic,:fWQReason, :fWQImportance,:fWQMastery,:fWQType,:fWQKind)";
            sqlCommand.Parameters.Add("fWQPic", DbType.String).Value = Path.GetFileName(m_arGeniePath[0]);
            sqlCommand.Parameters.Add("fCreateDate", DbType.String).Value = ccDate;
            sqlCommand.Parameters.Add("fCreateTime", DbType.String).Value = DateTime.Now.ToString("HH:mm:ss");
            sqlCommand.Parameters.Add("fUser", DbType.String).Value = labUser.Text;
            sqlCommand.Parameters.Add("fGrade", DbType.String).Value = "";
            sqlCommand.Parameters.Add("fSubject", DbType.String).Value = "";
            sqlCommand.Parameters.Add("fPicTag", DbType.String).Value = "";
            sqlCommand.Parameters.Add("fWQSource", DbType.String).Value = "";
            sqlCommand.Parameters.Add("fWQTopic", DbType.String).Value = "";
            sqlCommand.Parameters.Add("fWQReason", DbType.String).Value = "";
            sqlCommand.Parameters.Add("fWQImportance", DbType.Int32).Value = 1;
            sqlCommand.Parameters.Add("fWQMastery", DbType.Int32).Value = 1;
            sqlCommand.Parameters.Add("fWQType", DbType.String).Value = "";	// 1:12/20 字串 should not be number 0
            sqlCommand.Parameters.Add("fWQKind", DbType.String).Value = "";
            nRecordAdded += sqlCommand.ExecuteNonQuery();

            // Step 2, Insert pictures
            if (nRecordAdded > 0)
            {
                // The child rows use the new question's ID, so they are inserted only after the
                // question row succeeds.
                Int32 nWQID = sqlGetNewWQID();
                if (!String.IsNullOrEmpty(m_arGeniePath[1]))
                {
                    // The same command object is reused, with its earlier parameters cleared.
                    sqlCommand.Parameters.Clear();
                    sqlCommand.CommandText = "INSERT INTO " + TabNameAttach + " (AttachName, AttachPic, CreateDate, WQID)  VALUES (:fAttachName,:fAttachPic,:fCreateDate,:fWQID)";
                    // A fixed label is stored as the attachment name.
                    sqlCommand.Parameters.Add("fAttachName", DbType.String).Value = "附图1";
                    sqlCommand.Parameters.Add("fAttachPic", DbType.String).Value = Path.GetFileName(m_arGeniePath[1]);
                    sqlCommand.Parameters.Add("fCreateDate", DbType.String).Value = ccDate;
                    sqlCommand.Parameters.Add("fWQID", DbType.Int32).Value = nWQID;
                    nRecordAdded += sqlCommand.ExecuteNonQuery();
                }

                if (!String.IsNullOrEmpty(m_arGeniePath[2]))
                {
                    sqlCommand.Parameters.Clear();
                    sqlCommand.CommandText = "INSERT INTO " + TabNameAnswer + " (AnswerName, AnswerPic, AnswerText, CreateDate, WQID)  VALUES (:fAnswerName, :fAnswerPic, :fAnswerText, :fCreateDate, :fWQID)";
                    // A fixed label is stored as the answer name, and the answer text is left
                    // empty.
                    sqlCommand.Parameters.Add("fAnswerName", DbType.String).Value = "正解1";
                    sqlCommand.Parameters.Add("fAnswerPic", DbType.String).Value = Path.GetFileName(m_arGeniePath[2]);
                    sqlCommand.Parameters.Add("fAnswerText", DbType.String).Value = "";
                    sqlCommand.Parameters.Add("fCreateDate", DbType.String).Value = ccDate;
                    sqlCommand.Parameters.Add("fWQID", DbType.Int32).Value = nWQID;
                    nRecordAdded += sqlCommand.ExecuteNonQuery();
                }
            }

            return nRecordAdded;
        }
        
        /// <summary>
        /// Runs the blank exam export, then opens the file named by oFilePath and its containing
        /// folder.
        /// </summary>
        public void ExportBlankExamWrapper(String fname, bool IsLandscape)
        {

            ExportToWordBlankExam( fname, IsLandscape);

            ShellOpen(oFilePath.ToString());
            ShellOpen(System.IO.Path.GetDirectoryName(oFilePath.ToString()));

        }

        /// <summary>
        /// Hands a folder, document or address to the desktop. Mono's shell execute never reaches
        /// xdg-open on Linux, so it is called by name there.
        /// </summary>
        private static void ShellOpen(string szTarget)
        {
            // The target is wrapped in quotes so that a path with spaces reaches xdg-open as a
            // single argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + szTarget + "\"");
            else
                Process.Start(szTarget);
        }
    }//end class
}//end namespace
