using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// Picture editor, opened from the main window for the attachment (mode 2), answer (3) and
    /// concept (5) pictures and for the blank exam page (6), and from the search window (2, 3).
    /// It has the wizard edit page's tools: erase a dragged area to white, keep colour and gray
    /// level through the scanner library, undo, zoom in, zoom out and fit. OK hands the picture
    /// back to the window that opened it, or in mode 6 exports it as a blank exam.
    /// </summary>
    public partial class frmImageEditor : Form
    {
        FormMain _F1;
        frmSearchResult _FS;
        int m_nMode;

        // The picture being edited; every change keeps the picture before it for undo.
        Image m_ImgEdit;
        List<Image> m_ListUndo = new List<Image>();

        int m_zoomRatio = 1;
        bool bMousedown = false;
        Point m_PtEraseStart;
        Rectangle m_EraseRect;

        public frmImageEditor(FormMain f, Image img, int nMode, frmSearchResult fs)
        {
            InitializeComponent();
            _F1 = f;
            _FS = fs;
            m_nMode = nMode;
            m_ImgEdit = new Bitmap(img);
            PB_Preview.Image = m_ImgEdit;
            PB_Preview.Size = getGoodSize(panPreview.ClientSize, m_ImgEdit.Size);

            this.Text = FormMain.m_ResLang.GetString("MAIN_BTN_EDIT_IMG");
            toolTip1.SetToolTip(btnKeepColor, FormMain.m_ResLang.GetString("MAIN_BTN_KEEP_COLOR"));
            toolTip1.SetToolTip(btnGrayLevel, FormMain.m_ResLang.GetString("MAIN_BTN_PIC_CROP_GRAY_LEVEL"));
            toolTip1.SetToolTip(btnZoomIn, FormMain.m_ResLang.GetString("MAIN_BTN_ZOOM_IN"));
            toolTip1.SetToolTip(btnZoomOut, FormMain.m_ResLang.GetString("MAIN_BTN_ZOOM_OUT"));
            toolTip1.SetToolTip(btnFitWin, FormMain.m_ResLang.GetString("MAIN_BTN_FIT_WIN"));

            // Only the blank exam asks for the Word file's name and orientation.
            panExport.Visible = (m_nMode == 6);
            tboxFileName.Text = "BlankExam_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-sss");
            chkLandscape.Checked = m_ImgEdit.Width > m_ImgEdit.Height;
        }

        /// <summary>
        /// Receives the keep colour or gray level result from the scanner library (the main
        /// window's notify callback, KeepColorTemp_Advance / KeepColorTemp_SearchResult_Advance).
        /// </summary>
        public void getProcessedImg(Image img)
        {
            SetEditImage(img);
            this.Cursor = Cursors.Default;
        }

        private void SetEditImage(Image img)
        {
            m_ListUndo.Add(m_ImgEdit);
            m_ImgEdit = img;
            PB_Preview.Image = m_ImgEdit;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_nMode == 6)
            {
                // ExportToWordBlankExam reads the edited page from this file.
                SaveJpeg(m_ImgEdit, _F1.m_szTmpPath + "BlankExamTemp_Edited.jpg");
                _F1.ExportBlankExamWrapper(tboxFileName.Text, chkLandscape.Checked);
            }
            else if (_FS != null)
            {
                _FS.ReturnEditedPicture(m_ImgEdit, m_nMode);
            }
            else
            {
                _F1.ReturnEditedPicture(m_ImgEdit, m_nMode);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            if (m_ListUndo.Count > 0)
            {
                m_ImgEdit = m_ListUndo[m_ListUndo.Count - 1];
                m_ListUndo.RemoveAt(m_ListUndo.Count - 1);
                PB_Preview.Image = m_ImgEdit;
            }
        }

        private void btnKeepColor_Click(object sender, EventArgs e)
        {
            ProcessByScanner(false);
        }

        private void btnGrayLevel_Click(object sender, EventArgs e)
        {
            ProcessByScanner(true);
        }

        /// <summary>
        /// Writes the picture to the temp folder and has the scanner library process it, as
        /// UserRect.getCropImg does for a crop: keep the colours ticked in the main window's keep
        /// colour menu, or (bRemoveGray) remove the gray below the threshold of the gray level
        /// track bar, as FormMain.RemoveGray does. The result comes back through getProcessedImg.
        /// </summary>
        private void ProcessByScanner(bool bRemoveGray)
        {
            string szName = (_FS == null) ? "KeepColorTemp_Advance_" : "KeepColorTemp_SearchResult_Advance_";
            string szInput = _F1.m_szTmpPath + szName.TrimEnd('_') + ".jpg";
            SaveJpeg(m_ImgEdit, szInput);

            _F1.m_stScanProperty.bAutoScan = 0;
            _F1.m_stScanProperty.enScanMode = ENUM_AVISP_SCAN_MODE.AVISP_SCAN_MODE_AUTO;
            for (int i = 0; i < 3; i++)
            {
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoCrop = 0;
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoDeskew = 0;
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nEnable = 0;
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoEnhance.nEnable = 1;
                _F1.m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nEnable = 1;
                _F1.m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nEnable = 1;
                _F1.m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.nEnable = 1;
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nEnable = 1;
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.fSensitivity = 1.0;
                if (bRemoveGray)
                {
                    // Threshold 50, 40 or 30 for the track bar's 0, 1 or 2.
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 1;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nIsRemoving = 1;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 16;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.byGrayThd = Convert.ToByte(50 - tbarGrayLevel.Value * 10);
                }
                else
                {
                    // Black 1, red 2, blue 8, summed as in the main window.
                    int nColorFlag = (_F1.tsmRtbMenu[0].Checked ? 1 : 0) + (_F1.tsmRtbMenu[1].Checked ? 2 : 0) + (_F1.tsmRtbMenu[2].Checked ? 8 : 0);
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = (nColorFlag > 0) ? 1 : 0;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nIsRemoving = 0;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = nColorFlag;
                }
            }

            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_CUSTOM;
            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.szFileName = szName;
            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.nDigitalCount = 3;
            // The next number is one past the highest among earlier results with this prefix.
            int nListbase = 0;
            foreach (string remainfile in Directory.GetFileSystemEntries(_F1.m_szTmpPath, szName + "*.jpg"))
            {
                int nTmp = Convert.ToInt32(Regex.Replace(Path.GetFileNameWithoutExtension(remainfile), "[^0-9]", ""));
                if (nListbase < nTmp)
                    nListbase = nTmp;
            }
            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.nBeginNumericalOrder = nListbase + 1;
            _F1.m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 0;

            IntPtr ptScanProperty = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));
            Marshal.StructureToPtr(_F1.m_stScanProperty, ptScanProperty, false);
            DeviceWrapper.AviSP_SetScanProperty(_F1.m_hAviScanHnd, ptScanProperty, _F1.m_CBNotify, _F1.Handle);

            // The callback lowers the count again when the result has been handed over.
            _F1.m_nReadImgCnt++;
            this.Cursor = Cursors.WaitCursor;
            DeviceWrapper.AviSP_ReadImageAndIPProcess(_F1.m_hAviScanHnd, szInput);
            _F1.m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 1;
        }

        private void SaveJpeg(Image img, string szPath)
        {
            Bitmap bmp = new Bitmap(img);
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
            FileStream FS = new FileInfo(szPath).Create();
            bmp.Save(FS, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
            FS.Close();
            bmp.Dispose();
        }

        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == format.Guid)
                    return codec;
            }
            return null;
        }

        /// <summary>
        /// Keeps the image's aspect ratio inside the UI area, as the wizard's getGoodSize does.
        /// </summary>
        private Size getGoodSize(Size sizeUI, Size sizeImg)
        {
            float yRatio = (float)sizeImg.Height / (float)sizeUI.Height;
            float xRatio = (float)sizeImg.Width / (float)sizeUI.Width;
            float ratio2View = yRatio > xRatio ? yRatio : xRatio;

            return new Size((int)(sizeImg.Width / ratio2View) - 2, (int)(sizeImg.Height / ratio2View) - 2);
        }

        /// <summary>
        /// Zoom doubles the picture box on each step, from 1x to 4x, as in the wizard.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            if (m_zoomRatio >= 4)
                return;
            m_zoomRatio++;
            PB_Preview.Width = PB_Preview.Width * 2;
            PB_Preview.Height = PB_Preview.Height * 2;
            btnZoomIn.Enabled = (m_zoomRatio < 4);
            btnZoomOut.Enabled = true;
            labZoomRate.Text = m_zoomRatio.ToString() + "x";
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            if (m_zoomRatio <= 1)
                return;
            m_zoomRatio--;
            PB_Preview.Width = PB_Preview.Width / 2;
            PB_Preview.Height = PB_Preview.Height / 2;
            btnZoomOut.Enabled = (m_zoomRatio > 1);
            btnZoomIn.Enabled = true;
            labZoomRate.Text = m_zoomRatio.ToString() + "x";
        }

        private void btnFitWin_Click(object sender, EventArgs e)
        {
            m_zoomRatio = 1;
            PB_Preview.Location = new Point(0, 0);
            PB_Preview.Size = getGoodSize(panPreview.ClientSize, m_ImgEdit.Size);
            btnZoomIn.Enabled = true;
            btnZoomOut.Enabled = false;
            labZoomRate.Text = "1x";
        }

        private void chkErase_CheckedChanged(object sender, EventArgs e)
        {
            PB_Preview.Cursor = chkErase.Checked ? Cursors.Cross : Cursors.Default;
        }

        private void PB_Preview_MouseDown(object sender, MouseEventArgs e)
        {
            if (!chkErase.Checked || e.Button != MouseButtons.Left)
                return;
            bMousedown = true;
            m_PtEraseStart = e.Location;
        }

        private void PB_Preview_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bMousedown)
                return;
            m_EraseRect = getEraseRect(m_PtEraseStart, e.Location);
            PB_Preview.Refresh();
        }

        /// <summary>
        /// The dragged area is painted white into the picture itself, so it is kept whatever the
        /// zoom, and the picture before it goes on the undo list.
        /// </summary>
        private void PB_Preview_MouseUp(object sender, MouseEventArgs e)
        {
            if (!bMousedown)
                return;
            bMousedown = false;
            m_EraseRect = new Rectangle(0, 0, 0, 0);

            Rectangle rcImg = BoxToImage(PB_Preview, getEraseRect(m_PtEraseStart, e.Location));
            if (rcImg.Width == 0 || rcImg.Height == 0)
            {
                PB_Preview.Refresh();
                return;
            }
            Bitmap bmp = new Bitmap(m_ImgEdit);
            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(Brushes.White, rcImg);
            g.Dispose();
            SetEditImage(bmp);
        }

        private void PB_Preview_Paint(object sender, PaintEventArgs e)
        {
            if (bMousedown)
                e.Graphics.FillRectangle(Brushes.White, m_EraseRect);
        }

        private Rectangle getEraseRect(Point pt1, Point pt2)
        {
            Rectangle rc = Rectangle.FromLTRB(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y));
            return Rectangle.Intersect(rc, PB_Preview.ClientRectangle);
        }

        /// <summary>
        /// Maps picture box pixels onto the pixels of the image it shows zoomed and centred (also
        /// the wizard's edit page).
        /// </summary>
        internal static Rectangle BoxToImage(PictureBox pb, Rectangle rc)
        {
            float ratio = Math.Min((float)pb.ClientSize.Width / pb.Image.Width, (float)pb.ClientSize.Height / pb.Image.Height);
            float offX = (pb.ClientSize.Width - pb.Image.Width * ratio) / 2;
            float offY = (pb.ClientSize.Height - pb.Image.Height * ratio) / 2;
            Rectangle rcImg = Rectangle.FromLTRB((int)Math.Floor((rc.Left - offX) / ratio), (int)Math.Floor((rc.Top - offY) / ratio),
                                                 (int)Math.Ceiling((rc.Right - offX) / ratio), (int)Math.Ceiling((rc.Bottom - offY) / ratio));
            return Rectangle.Intersect(rcImg, new Rectangle(0, 0, pb.Image.Width, pb.Image.Height));
        }
    }
}
