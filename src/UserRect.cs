/*
 * Lets the user drag a selection box over a picture box, resize it with eight square handles or
 * move it, and then send the boxed region either to the scanner library's image processing or into
 * a picture slot on the main form. SetPictureBox hooks the picture box's mouse and paint events
 * and creates the overlay buttons, so it has to run before any mouse or drawing work. MouseDown
 * records the press, MouseMove grows the rubber band or edits m_Rect, MouseUp commits the first
 * box and sets fShowRect, and Draw paints the band, outline, handles and button positions. Both
 * send paths map the box from picture-box coordinates to image pixels through CopyImage, save the
 * crop as a temporary JPEG, fill _F1.m_stScanProperty, and pass a marshalled copy of it to
 * DeviceWrapper together with the JPEG path.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DrariRen
{
    /// <summary>
    /// Selection-box controller shared by two hosts: form type 0 works on FormMain.PB_Main, and
    /// form type 1 works on the wizard's PB_CropPreview, with the wizard taken from SetPictureBox's
    /// ctrl argument.
    /// </summary>
    public class UserRect
    {
        FormMain _F1;
        frmWizard _FW;

        /// <summary>
        /// Only 0 (main form) and 1 (wizard) are handled by the switches in this class; it picks
        /// the source image, the picture box used for scaling, and the crop file prefix.
        /// </summary>
        int m_formType = 0;

        /// <summary>
        /// Declaration order matters: GetNodeSelectable and Draw walk these values in this order,
        /// so where two handles overlap on a small box, the earlier value wins. None comes last and
        /// has an empty GetRect.
        /// </summary>
        enum PosSizableRect
        {
            UpMiddle,
            LeftMiddle,
            LeftBottom,
            LeftUp,
            RightUp,
            RightMiddle,
            RightBottom,
            BottomMiddle,
            None
        };

        /// <summary>
        /// Side length of each handle square in pixels; a handle is centred on its anchor point, so
        /// it reaches 5 pixels either side.
        /// </summary>
        int sizeNodeRect = 10;
        PosSizableRect nodeSelected = PosSizableRect.None;

        /// <summary>
        /// Loop count for InitSendToButton; it must match the four button fields, which the loop
        /// picks by index 0 to 3.
        /// </summary>
        int SendButtonCount = 4;//填充四個按鈕
        int btnWidth = 100;
        int btnHeight = 30;

        /// <summary>
        /// Location is set on a left press when no box is shown, and Width and Height are the mouse
        /// position minus that location, so both can be negative when dragging up or left; Draw
        /// normalises them before filling.
        /// </summary>
        Rectangle MouseRect = new Rectangle();//框選時用到的矩形，供mouse down 與 move 判斷框選時用到。
        

        public PictureBox mPictureBox;
        /// <summary>
        /// Selection in picture-box client coordinates, not image pixels. A zero width or height
        /// means there is no selection, and both crop methods return early in that case.
        /// </summary>
        public Rectangle m_Rect;
        /// <summary>
        /// When false, hitting the right or bottom edge of the picture box in TestIfRectInsideArea
        /// ends the current drag by clearing mIsClick.
        /// </summary>
        public bool allowDeformingDuringMovement;
        /// <summary>
        /// True from a handled mouse press until MouseUp. MouseMove does nothing while it is false,
        /// so a right-click that shows the buttons, which returns before setting it, never starts a
        /// drag.
        /// </summary>
        bool mIsClick = false;

        /// <summary>
        /// Visibility flag passed to ShowSendButton; a right-click on an existing box sets it, and
        /// any other handled press or a send clears it.
        /// </summary>
        bool mRBtnClick = false; // 由滑鼠右鍵觸發
        /// <summary>
        /// Set when the press lands inside m_Rect; only the default branch of MouseMove's switch
        /// reads it, so a handle grab takes priority over moving the whole box.
        /// </summary>
        bool mMove = false;
        /// <summary>
        /// Mouse position at the previous move event; each move applies the delta from here and
        /// then updates it.
        /// </summary>
        int m_oldX;
        int m_oldY;
        /// <summary>
        /// Press position, used by MouseUp with the last move position to build the first box.
        /// </summary>
        int m_startX;
        int m_startY;
        Bitmap mBmp;

        Button btnAddToWQ;
        Button btnAddToWQAttach;
        Button btnAddToAns1;
        Button btnAddToConcept;

        Button btnAddPicTo;

        // 記錄畫面擷取矩形區域
        bool fShowRect = false;
        bool bMousedown = false;
        System.Collections.Generic.List<Rectangle> m_ListEraseRect_Crop; //儲存那些需要橡皮擦實作的區域
        Point m_PtStart, m_PtEnd;
        Point m_PtEraseStart, m_PtEraseEnd;
        /// <summary>
        /// Latest crop made by getCropImg; it is disposed and replaced on the next call, so holders
        /// of this reference must not keep it across calls.
        /// </summary>
        public Image m_CropImgTmp;
        /// <summary>
        /// Set to 1 to 4 by which of the four send buttons was pressed, before getCropImg runs; any
        /// other sender leaves the previous value.
        /// </summary>
        public int m_picid;
        /// <summary>
        /// True while the first box is being rubber-banded; MouseMove stretches MouseRect only
        /// while it is set, and MouseUp clears it and empties MouseRect.
        /// </summary>
        private bool bMouseFirstDown =false;//判斷是否為按著mouse down 做矩陣繪圖

        /// <summary>
        /// Only stores the host and form type; no buttons or event handlers exist until
        /// SetPictureBox runs.
        /// </summary>
        public UserRect(Rectangle r, int nType, FormMain f)
        {
            m_Rect = r;
            m_formType = nType;
            _F1 = f;
            mIsClick = false;
        }
        /// <summary>
        /// Paints the rubber band every time, which draws nothing visible once MouseRect is empty,
        /// and paints the outline and handles only after MouseUp has committed a box. Example:
        /// MouseRect at (50,40) with width -30 and height 20 becomes a band at (20,40) sized 30x20.
        /// When a box is shown, this method also moves the overlay buttons, so it dereferences them
        /// and needs SetPictureBox to have run first.
        /// </summary>
        public void Draw(Graphics g)
        {
            // 畫一下滑鼠滑過去的矩陣
            int x = this.MouseRect.Location.X;
            int y = this.MouseRect.Location.Y;
            if (MouseRect.Width < 0)
            {
                x += MouseRect.Width;
            }
            if (MouseRect.Height < 0)
            {
                y += MouseRect.Height;
            }
            Rectangle r = new Rectangle(new Point(x, y), new Size(Math.Abs(this.MouseRect.Width), Math.Abs(this.MouseRect.Height)));
            using (SolidBrush brBand = new SolidBrush(Color.FromArgb(100, 0, 178, 255)))
                g.FillRectangle(brBand, r);

            // The buttons are repositioned on each paint, so they follow the box while it is moved
            // or resized.
            if (fShowRect)
            {
                using (Pen penRect = new Pen(Color.FromArgb(255, 0, 178, 255), 1f))
                    g.DrawRectangle(penRect, m_Rect);

                // The four send buttons are centred horizontally and stacked down from just inside
                // the top edge, each btnHeight (30) pixels below the previous one.
                btnAddToWQ.Location = new Point(m_Rect.Location.X + (m_Rect.Width - btnAddToWQ.Width) / 2, m_Rect.Location.Y + sizeNodeRect / 2 + 1);
                btnAddToWQAttach.Location = new Point(btnAddToWQ.Location.X, btnAddToWQ.Location.Y + btnHeight);
                btnAddToAns1.Location = new Point(btnAddToWQAttach.Location.X, btnAddToWQAttach.Location.Y + btnHeight);
                btnAddToConcept.Location = new Point(btnAddToAns1.Location.X, btnAddToAns1.Location.Y + btnHeight);

                // The single add-to-picture button takes the same spot as the first send button;
                // ShowSendButton shows only one of the two groups, depending on the add-to mode.
                btnAddPicTo.Location = new Point(m_Rect.Location.X + (m_Rect.Width - btnAddPicTo.Width) / 2, m_Rect.Location.Y + sizeNodeRect / 2 + 1);

                // Also walks None, whose GetRect is an empty rectangle at the origin, so that
                // entry paints nothing visible.
                foreach (PosSizableRect p in Enum.GetValues(typeof(PosSizableRect)).Cast<PosSizableRect>())
                {
                    using (SolidBrush brNode = new SolidBrush(Color.FromArgb(255, 0, 178, 255)))
                        g.FillRectangle(brNode, GetRect(p));
                    g.DrawRectangle(Pens.White, GetRect(p));
                }
            }
        }
        public void SetBitmapFile(string filename)
        {
            // A Bitmap built from a file path keeps that file open until the bitmap is disposed.
            mBmp = new Bitmap(filename);
        }
        public void SetBitmap(Bitmap bmp)
        {
            mBmp = bmp;
        }
        /// <summary>
        /// Wires the four handlers to the picture box and then creates the overlay buttons as its
        /// children. For form type 0, it stores on FormMain the image-to-box scale ratios, which
        /// needs the box to hold an image; for example, a 2000-pixel-wide image in a 500-pixel-wide
        /// box gives ImgRatioW = 4.0.
        /// </summary>
        public void SetPictureBox(System.Windows.Forms.Control ctrl,PictureBox p)
        {
            this.mPictureBox = p;
            mPictureBox.MouseDown += new MouseEventHandler(mPictureBox_MouseDown);
            mPictureBox.MouseUp += new MouseEventHandler(mPictureBox_MouseUp);
            mPictureBox.MouseMove += new MouseEventHandler(mPictureBox_MouseMove);
            mPictureBox.Paint += new PaintEventHandler(mPictureBox_Paint);

            switch (m_formType)
            {
                case 0:
                    _F1.ImgRatioW = (double)mPictureBox.Image.Width / (double)mPictureBox.Width;
                    _F1.ImgRatioH = (double)mPictureBox.Image.Height / (double)mPictureBox.Height;
                    break;
                case 1:
                    // For form type 1, ctrl must be the wizard form, since the crop reads its
                    // preview box, menu and keep-colour checkbox.
                    _FW = (frmWizard)ctrl;
                    break;
            }
            
            // No committed box at start, so the first left drag draws a new box instead of hitting
            // a handle.
            fShowRect = false;

            /////button for send to pingyin & keyin area
            InitSendToButton();
            // Both button sets are created here because each is parented to mPictureBox, which was
            // just assigned; ShowSendButton with false then hides whichever group the current mode
            // controls.
            InitSendPicToButton();
            ShowSendButton(mRBtnClick);
        }

        /// <summary>
        /// Shared MouseDown handler for the four send buttons. With no device selected in the
        /// device combo, it alerts and does nothing else. Otherwise it records which button fired,
        /// runs the crop and processing, hides the buttons, and repaints the box.
        /// </summary>
        private void btnSendPicToPicturebox_MouseDown(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(_F1.COMBO_DEVICE_LIST.Text))
            {
                MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT1"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return;
            }

            if ((sender as Button) == btnAddToWQ)
            {
                m_picid = 1;
            }
            else if ((sender as Button) == btnAddToWQAttach)
            {
                m_picid = 2;
            }
            else if ((sender as Button) == btnAddToAns1)
            {
                m_picid = 3;
            }
            else if ((sender as Button) == btnAddToConcept)
            {
                m_picid = 4;
            }

            // The main form's keep-colour checkbox is passed in, but getCropImg reads the checkbox
            // it picks for the form type, not this argument.
            getCropImg(_F1.ckboxKeepColor.Checked);

            mRBtnClick = false;
            ShowSendButton(mRBtnClick);
            // Draw is called directly and then Refresh forces a full repaint, so the hidden
            // buttons and the box outline are redrawn together.
            using (Graphics g = mPictureBox.CreateGraphics())
                Draw(g);
            mPictureBox.Refresh();            
        }

        void InitSendToButton()
        {
            Font f = new System.Drawing.Font("Microsoft JhengHei UI", 11f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            // This placeholder is replaced on the first loop pass; only the four field buttons are
            // styled and parented.
            Button b = new Button();

            btnAddToWQ = new Button();
            btnAddToWQAttach = new Button();
            btnAddToAns1 = new Button();
            btnAddToConcept = new Button();

            // Each pass picks the button field for index i, applies the same flat style, size and
            // handler, and then sets that button's own resource text, so index 0 to 3 maps to WQ,
            // attachment, answer and concept.
            for (int i = 0; i < SendButtonCount; i++)
            {
                //按鈕陣列
                if (i == 0)
                {
                    b = btnAddToWQ;
                }
                else if (i == 1)
                {
                    b = btnAddToWQAttach;
                }
                else if (i == 2)
                {
                    b = btnAddToAns1;
                }
                else if(i==3)
                {
                    b = btnAddToConcept;
                }
                //
                b.Parent = this.mPictureBox;
                b.Font = f;//Microsoft JhengHei UI
                b.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                b.ForeColor = Color.White;
                b.BackColor = Color.FromArgb(255, 0, 178, 255);
                b.FlatAppearance.BorderColor = Color.White;
                b.TextAlign = ContentAlignment.MiddleCenter;
                b.Size = new System.Drawing.Size(btnWidth, btnHeight);
                b.MouseDown += new MouseEventHandler(btnSendPicToPicturebox_MouseDown);

                if (i == 0)
                {
                    b.Text = FormMain.m_ResLang.GetString("MAIN_BTN_ADD_NEW_WORKSHEET");
                }
                else if (i == 1)
                {
                    b.Text = FormMain.m_ResLang.GetString("MAIN_MENU_SENDTO_WQATTACH");
                }
                else if (i == 2)
                {
                    b.Text = FormMain.m_ResLang.GetString("MAIN_MENU_SENDTO_WQANSWER");
                }
                else if (i == 3)
                {
                    b.Text = FormMain.m_ResLang.GetString("MAIN_MENU_SENDTO_WQCONCEPT");
                }
                
            }

        }

        /// <summary>
        /// Crops the selection, writes it to a fixed temp JPEG and hands that file to the scanner
        /// library for processing. The result arrives later through the form's notify callback.
        /// When bKeepColor is checked, marker colours chosen in tsmRtbMenu are kept.
        /// </summary>
        public void getCropImg(bool bKeepColor)
        {
            //boundary condition check
            if ((m_Rect.Width == 0) || (m_Rect.Height == 0))
            {
                // A zero width or height means there is no selection; the box is reset and nothing
                // is cropped, written or sent.
                m_Rect = new Rectangle(0, 0, 0, 0);
                return;
            }
            string szCropName = "";
            // The main form's menu and checkbox are the defaults; form type 1 swaps in the
            // wizard's own controls below.
            ToolStripMenuItem[] tsmRtbMenu = _F1.tsmRtbMenu;
            CheckBox ckboxKeepColor = _F1.ckboxKeepColor;
            // The previous crop is replaced below; SendImage2Picturebox only ever copies it.
            if (m_CropImgTmp != null)
                m_CropImgTmp.Dispose();
            switch (m_formType)
            {
                case 0:
                    // CopyImage gets the box's top-left and bottom-right corners in picture-box
                    // coordinates and converts them to image pixels.
                    m_CropImgTmp = this.CopyImage(_F1.PB_Main.Image, new Point(m_Rect.X, m_Rect.Y), new Point(m_Rect.X + m_Rect.Width, m_Rect.Y + m_Rect.Height));
                    szCropName = "KeepColorTemp_Done_";
                    break;
                case 1:
                    tsmRtbMenu = _FW.tsmRtbMenu;
                    ckboxKeepColor = _FW.chkPicCropKeepColor;
                    m_CropImgTmp = this.CopyImage(_FW.PB_CropPreview.Image, new Point(m_Rect.X, m_Rect.Y), new Point(m_Rect.X + m_Rect.Width, m_Rect.Y + m_Rect.Height));
                    szCropName = "KeepColorTemp_Wizard_";
                    break;
            }
            

            // CopyImage returns null when the box maps wholly outside the image, and then no file
            // is written and the library is not called.
            if (m_CropImgTmp == null)
            {
                return;
            }
            else
            {//首先產生檔名 同時在tmporary folder產生這個彩圖 這是一定要產生去進一步GrayConvert的
                // The crop is copied twice and saved as a quality-100 JPEG; both copies are
                // disposed once the file is closed, while m_CropImgTmp itself is kept.
                Bitmap bmTmp = new Bitmap(m_CropImgTmp);
                Image img = (Image)bmTmp.Clone();
                System.Drawing.Imaging.EncoderParameters encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
                encoderParams.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
                // The name is fixed, so each crop overwrites the previous one. The library reads
                // this exact path further down.
                //不要用亂數檔名，因為_F1會用檔名來區分圖檔是來自colormode還是grayone。
                using (FileStream fs = new FileInfo(_F1.m_szTmpPath + "KeepColorTemp.jpg").Create())
                    img.Save(fs, GetEncoder(ImageFormat.Jpeg), encoderParams);
                img.Dispose();
                bmTmp.Dispose();

                //保留彩色資訊的圖檔
                _F1.m_stScanProperty.bAutoScan = 0;//0 after 10, maybe 3 after 172
                _F1.m_stScanProperty.enScanMode = ENUM_AVISP_SCAN_MODE.AVISP_SCAN_MODE_AUTO;
                // Entries 0, 1 and 2 of stIPProperty all get the same settings: auto crop, deskew
                // and border fill off, enhancement, brightness, contrast, gamma and sharpen on.
                for (int i = 0; i < 3; i++)
                {
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoCrop = 0;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoDeskew = 0;

                    //以上是應用 “當裁切之後 為了display尺寸好看一點 會套用borderfill 這會導致用來做KeepColorMode的檔案會被加上黑色點 但是sendTowizard如果
                    //不去borderfill convert回來就會造成裁切出來的範圍是真正的超過摳圖出來的範圍”...仍然有待商榷><

                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nEnable = 0;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoEnhance.nEnable = 1;
                    _F1.m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nEnable = 1;
                    _F1.m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nEnable = 1;
                    _F1.m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.nEnable = 1;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nEnable = 1;
                    // Colour keeping is enabled only when the keep-colour box is checked and at
                    // least one of the first three menu items is ticked; every other combination
                    // disables it.
                    if (ckboxKeepColor.Checked)
                    {
                        if (tsmRtbMenu[0].Checked || tsmRtbMenu[1].Checked || tsmRtbMenu[2].Checked)//改用hilight tool或是underline tool來決定需要幾組顏色
                        {
                            _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 1;
                        }
                        else
                        {
                            _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 0;
                        }
                    }
                    else
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 0;
                    }

                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nIsRemoving = 0;
                    _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.fSensitivity = 1.0;

                    // The colour flag is a bit set: black 1, red 2, blue 8, as the menu items read.
                    // Combinations are their ORs, so black and red is 1|2 = 3, black and blue is
                    // 1|8 = 9, red and blue is 2|8 = 10, and all three is 11. The combined cases
                    // are tested first because
                    // the single-colour tests would also match them. When nothing is ticked,
                    // nColorFlag keeps whatever it held before.
                    if ((tsmRtbMenu[0].Checked) && (tsmRtbMenu[1].Checked) && (tsmRtbMenu[2].Checked))
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 11;
                    }
                    else if ((tsmRtbMenu[0].Checked) && (tsmRtbMenu[1].Checked))
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 3;
                    }
                    else if ((tsmRtbMenu[0].Checked) && (tsmRtbMenu[2].Checked))
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 9;
                    }
                    else if ((tsmRtbMenu[1].Checked) && (tsmRtbMenu[2].Checked))
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 10;
                    }
                    else if (tsmRtbMenu[0].Checked) //black scankeycolor_mod
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 1;
                    }
                    else if (tsmRtbMenu[1].Checked) //red
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 2;
                    }
                    else if (tsmRtbMenu[2].Checked) //blue
                    {
                        _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nColorFlag = 8;
                    }
                }

                // With the custom file rule, the library names its output from szCropName plus a
                // counter that is nDigitalCount digits wide and starts at nBeginNumericalOrder.
                _F1.m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_CUSTOM;
                //註冊給GrayOne去做二值化的檔名會有"_Gone出現，所以我想把這個temp檔的檔名設定成與GrayOne的檔名有所不同
                //避免問題產生
                _F1.m_stScanProperty.stOtherConfig.stFileNameRule.szFileName = szCropName;
                _F1.m_stScanProperty.stOtherConfig.stFileNameRule.nDigitalCount = 3;//3 after 10, maybe null after 172

                // Finds the highest counter already used in the temp folder so the next output
                // does not reuse a number. Every non-digit is stripped from each matching name, so
                // KeepColorTemp_Done_004.jpg gives 4 and the run starts at 5; with no match, it
                // starts at 1.
                int nListbase = 000;
                foreach (string remainfile in Directory.GetFileSystemEntries(_F1.m_szTmpPath, szCropName + "*.jpg"))
                {
                    int nTmp = Convert.ToInt32(Regex.Replace(Path.GetFileNameWithoutExtension(remainfile), "[^0-9]", ""));
                    if (nListbase < nTmp)
                        nListbase = nTmp;
                }
                _F1.m_stScanProperty.stOtherConfig.stFileNameRule.nBeginNumericalOrder = nListbase = nListbase + 1;//0 after 10, maybe null after 172//1 for write ourself rule

                // Rotation on entry 2 is turned off only for this one processing call and is set
                // back to 1 once the call returns.
                _F1.m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 0;

                // The managed settings struct is copied into unmanaged memory of its own
                // marshalled size; the buffer stays alive only across the two library calls and is
                // freed right after the read call returns.
                IntPtr ptScanProperty;
                ptScanProperty = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));

                Marshal.StructureToPtr(_F1.m_stScanProperty, ptScanProperty, false);//事實上在上面就執行正規化輸出
                // The notify callback and the form's window handle go with the settings, so
                // results come back through the form rather than from this method.
                DeviceWrapper.AviSP_SetScanProperty(_F1.m_hAviScanHnd, ptScanProperty, _F1.m_CBNotify, _F1.Handle);

                //這邊我決定處I/O的檔案 以fs的檔案為input 進行keep color的動作 接著將後處理(二值化 etc)的結果輸出
                DeviceWrapper.AviSP_ReadImageAndIPProcess(_F1.m_hAviScanHnd, _F1.m_szTmpPath + "KeepColorTemp.jpg"); //define varaibles and keep software get result.
                Marshal.FreeHGlobal(ptScanProperty);

                _F1.m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 1;//rotate property reset
            }

        }

        /// <summary>
        /// Returns the first installed decoder whose FormatID matches the format's Guid, or null
        /// when none matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps two picture-box points to an image subrectangle and returns a new cropped bitmap,
        /// or null if nothing of the image is covered. The maths treats the image as scaled by
        /// 1/maxratio and centred along the axis that has spare room. Example: a 2000x1000 image in
        /// a 500x500 box gives ratios 4 and 2, so maxratio is 4, and the image is shown 500x250
        /// with a vertical offset of (500-250)/2 = 125. A box from (100,200) to (300,300) then
        /// starts at pixel (400, (200-125)*4 = 300) and measures 201*4 x 101*4 = 804x404.
        /// </summary>
        private Image CopyImage(Image source, Point pt1, Point pt2)
        {
            if (source == null)
                return null;

            // The scaling box is chosen by form type, independently of the source passed in, so
            // source must be the image shown in that box for the mapping to hold.
            PictureBox picBox = _F1.PB_Main;
            switch (m_formType)
            {
                case 1:
                    picBox = _FW.PB_CropPreview;
                    break;
            }

            double w_deltaratio = (double)source.Width / (double)picBox.Size.Width;
            double h_deltaratio = (double)source.Height / (double)picBox.Size.Height;
            double maxratio = Math.Max(w_deltaratio, h_deltaratio);
            // The +1 counts both end points, so a box from x=100 to x=300 spans 201 box pixels
            // before scaling.
            Size sz = new Size(Math.Abs(pt1.X - pt2.X) + 1, Math.Abs(pt1.Y - pt2.Y) + 1);
            sz.Width = Convert.ToInt32(sz.Width * maxratio);
            sz.Height = Convert.ToInt32(sz.Height * maxratio);
            Point pt = new Point(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y));
            // The offset is subtracted only on the axis with the smaller ratio, the one where the
            // scaled image leaves empty bands on both sides.
            if (w_deltaratio > h_deltaratio)
            {
                int Offset = Convert.ToInt32((picBox.Size.Height - (source.Height / maxratio)) / 2.0f);
                pt.X = Convert.ToInt32(pt.X * maxratio);
                pt.Y = Convert.ToInt32((pt.Y - Offset) * maxratio);
            }
            else
            {
                int offset = Convert.ToInt32((picBox.Size.Width - (source.Width / maxratio)) / 2.0f);
                pt.X = Convert.ToInt32((pt.X - offset) * maxratio);
                pt.Y = Convert.ToInt32(pt.Y * maxratio);
            }
            // A start point that falls in the empty band maps to a negative pixel; it is moved to
            // 0, and the size shrinks by the same amount so the far edge stays put.
            if (pt.X < 0)
            {
                sz.Width += pt.X;
                pt.X = 0;
            }
            if (pt.Y < 0)
            {
                sz.Height += pt.Y;
                pt.Y = 0;
            }
            // Right and bottom overruns are trimmed to the image edge.
            if (pt.X + sz.Width > source.Width)
            {
                sz.Width = source.Width - pt.X;
            }
            if (pt.Y + sz.Height > source.Height)
            {
                sz.Height = source.Height - pt.Y;
            }
            // A start point past the image edge leaves a zero size, which the next check turns
            // into null.
            if (pt.X > source.Width)
            {
                pt.X = source.Width;
                sz.Width = 0;
            }

            if (pt.Y > source.Height)
            {
                pt.Y = source.Height;
                sz.Height = 0;
            }

            if ((sz.Width <= 0) || (sz.Height <= 0))
            {
                return null;
            }

            // The source is copied into a temporary bitmap that is disposed here; the clone
            // returned from it belongs to the caller.
            using (Bitmap bmp = new Bitmap(source))
            {
                return bmp.Clone(new Rectangle(pt, sz), bmp.PixelFormat);
            }           
        }

        /// <summary>
        /// MouseDown handler for the add-to-picture button used in add-to mode 1. It needs a
        /// selected device like the send buttons do. After adding the crop, it disables the form's
        /// buttons, switches the tab to the target slot, and puts the form back in mode 0, so the
        /// next ShowSendButton drives the four-button group.
        /// </summary>
        private void btnSendPicTo_MouseDown(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(_F1.COMBO_DEVICE_LIST.Text))
            {
                MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT1"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"));
                return;
            }

            AddCropImg();
            _F1.setBtnEnable(false);
            mRBtnClick = false;
            ShowSendButton(mRBtnClick);
            using (Graphics g = mPictureBox.CreateGraphics())
                Draw(g);
            mPictureBox.Refresh();            
            _F1.tabControlWQ.SelectedIndex = _F1.m_nAddPictoIdx;
            _F1.SwitchUIProportionByOutside();
            _F1.m_nAddtoMode = 0;
        }

        void InitSendPicToButton()
        {
            Font f = new System.Drawing.Font("Microsoft JhengHei UI", 11f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));

            this.btnAddPicTo = new Button();
            this.btnAddPicTo.Parent = this.mPictureBox;
            this.btnAddPicTo.Font = f;//Microsoft JhengHei UI
            this.btnAddPicTo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddPicTo.ForeColor = Color.White;
            this.btnAddPicTo.BackColor = Color.FromArgb(255, 0, 178, 255);
            this.btnAddPicTo.FlatAppearance.BorderColor = Color.White;
            this.btnAddPicTo.TextAlign = ContentAlignment.MiddleCenter;
            this.btnAddPicTo.Size = new System.Drawing.Size(btnWidth, btnHeight);
            this.btnAddPicTo.MouseDown += new MouseEventHandler(btnSendPicTo_MouseDown);
            this.btnAddPicTo.Visible = false;
            this.btnAddPicTo.Text = FormMain.m_ResLang.GetString("MAIN_GENERAL_ADDTOPICTURE");
        }

        /// <summary>
        /// Crops the box from PB_Main whatever the form type, adds it to the picture slot chosen by
        /// m_nAddPictoIdx, and then runs the crop through the library the same way getCropImg does,
        /// under a separate fixed file name with colour keeping turned off.
        /// </summary>
        public void AddCropImg()
        {
            //boundary condition check
            if ((m_Rect.Width == 0) || (m_Rect.Height == 0))
            {
                // A zero width or height means there is no selection; the box is reset and nothing
                // is added.
                m_Rect = new Rectangle(0, 0, 0, 0);
                return;
            }
            Image m_CropImg = this.CopyImage(_F1.PB_Main.Image, new Point(m_Rect.X, m_Rect.Y), new Point(m_Rect.X + m_Rect.Width, m_Rect.Y + m_Rect.Height));
            PictureBox pb = new PictureBox();
            FileStream fs;
            EncoderParameters encoderParams;
            IntPtr ptScanProperty;
            // A box wholly off the image gives no crop: nothing is written, in any slot.
            if (m_CropImg == null)
                return;
            switch (_F1.m_nAddPictoIdx) //被user選到的addtopi ctureindex指向pingyin area or keyin area
            {
                // Both ids share PB_CropPicture: the first crop becomes its image, and later crops
                // are stacked below what is already there.
                case (int)EXPID.EXP_CropExplanationPic:
                case (int)EXPID.EXP_WQAttachment:
                    pb = _F1.PB_CropPicture;

                    if (pb.Image == null)
                        pb.Image = new Bitmap(m_CropImg);
                    else
                    {
#region//將圖片合併
                        // If IL_MergeImage returns -1, this stays null and the box is left with no
                        // image after the old one is disposed.
                        Bitmap bmImage_Mergefile = null;
                        // The merge reads from fresh bitmap copies, so the box's current image is
                        // not locked while it is read and can be disposed right after.
                        using (Bitmap bmFront = new Bitmap(pb.Image))
                        using (Bitmap bmRear = new Bitmap(m_CropImg))
                            IL_MergeImage(bmFront, bmRear, 0, ref bmImage_Mergefile);

                        // The merged result is a new bitmap, so the old image is disposed before
                        // it is replaced.
                        pb.Image.Dispose();
                        pb.Image = bmImage_Mergefile;
				#endregion
                    }

                    pb = _F1.PB_WQAttach; //plus setting to attacched area
                    break;
                case (int)EXPID.EXP_AnswerPic:
                    pb = _F1.PB_AnswerPic;
                    break;
                case (int)EXPID.EXP_ConceptPic:
                    pb = _F1.PB_ConceptPic;
                    break;
            }

            //暫時轉為通用型通向scan property
            Bitmap bmTmp = new Bitmap(m_CropImg);
            Image img = (Image)bmTmp.Clone();
            // A fixed name, so each call overwrites the previous temporary file; the library reads
            // this same path below.
            fs = new FileInfo(_F1.m_szTmpPath  + "AddImgToTempBottom.jpg").Create();
            encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
            encoderParams.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Convert.ToInt64(100));
            using (fs)
                img.Save(fs, GetEncoder(ImageFormat.Jpeg), encoderParams);
            img.Dispose();
            bmTmp.Dispose();

            //保留最佳彩色資訊圖檔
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
                // Colour keeping is off for every entry here, unlike getCropImg; bAutoScan and
                // nColorFlag keep whatever values they last held.
                _F1.m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 0;
            }

            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_CUSTOM;
            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.szFileName = "AddImgToTempBottom_";
            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.nDigitalCount = 3;//3 after 10, maybe null after 172

            // Same numbering scheme as getCropImg: the highest counter among existing
            // AddImgToTempBottom_ files plus one, or 1 when there are none.
            int nListbase = 000;
            foreach (string remainfile in Directory.GetFileSystemEntries(_F1.m_szTmpPath, "AddImgToTempBottom_*.jpg"))
            {
                int nTmp = Convert.ToInt32(Regex.Replace(Path.GetFileNameWithoutExtension(remainfile), "[^0-9]", ""));
                if (nListbase < nTmp) 
                    nListbase = nTmp;
            }
            _F1.m_stScanProperty.stOtherConfig.stFileNameRule.nBeginNumericalOrder = nListbase = nListbase + 1;//0 after 10, maybe null after 172//1 for write ourself rule

            // Same marshalling as getCropImg: the buffer lives only across the set and read calls.
            ptScanProperty = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));
            Marshal.StructureToPtr(_F1.m_stScanProperty, ptScanProperty, false);//事實上在上面就執行正規化輸出
            DeviceWrapper.AviSP_SetScanProperty(_F1.m_hAviScanHnd, ptScanProperty, _F1.m_CBNotify, _F1.Handle);
            DeviceWrapper.AviSP_ReadImageAndIPProcess(_F1.m_hAviScanHnd, _F1.m_szTmpPath + "AddImgToTempBottom.jpg"); //define varaibles and keep software get result.
            Marshal.FreeHGlobal(ptScanProperty);

            //從這裡開始會進到{AviSP_CBNotify當中}
        }

        /// <summary>
        /// Stacks two images vertically into a new 24bpp bitmap, the front on top and the rear
        /// below, and returns 0; it returns -1 when a size check fails. The target width is the
        /// wider of the two and the height is their sum; columns beyond a narrower image's width
        /// are filled white. Example: a 300x200 front over a 400x100 rear gives 400x300, with the
        /// front rows white from column 300 onwards.
        /// </summary>
        internal static int
        IL_MergeImage( Bitmap ImageFront,  Bitmap ImageRear, int MergeType, ref Bitmap TarImage)
        {
            // Both sources are read into 24bpp byte buffers up front, and each buffer's row stride
            // is kept for indexing.
            byte[] ByteBufFront = null;
            int FrontStep = IL_GetBuffer(ImageFront, ref ByteBufFront);
            byte[] ByteBufRear = null;
            int RearStep = IL_GetBuffer(ImageRear, ref ByteBufRear);
            int TarWidth = 0;
            int TarHeight = 0;

            if (ImageFront == null || ImageRear == null)  //src image should not empty.
            {
                return -1;
            }

            //check size
            if (ImageFront.Width > ImageRear.Width)
                TarWidth = ImageFront.Width;
            else if (ImageFront.Width < ImageRear.Width)
                TarWidth = ImageRear.Width;
            else
            if ((ImageFront.Width == ImageRear.Width) && (ImageFront.Width > 0) && (ImageRear.Width > 0))
                TarWidth = ImageFront.Width;
            else
                return -1;
            // Equal widths have to be positive, and both heights have to be positive; otherwise -1
            // is returned and TarImage is left as it was.
            if ((ImageFront.Height > 0) && (ImageRear.Height > 0))
                TarHeight = ImageFront.Height + ImageRear.Height;
            else
                return -1;


            //creat target picture and buffer;
            PixelFormat ImgFormat = PixelFormat.Format24bppRgb;
            // The output is locked and its whole pixel buffer is copied out, edited in managed
            // memory, and copied back before unlocking.
            Bitmap bmImage_Mergefile = new Bitmap(TarWidth, TarHeight, ImgFormat);
            Rectangle rect = new Rectangle(0, 0, TarWidth, TarHeight);
            //derive the target picture
            BitmapData bmdst = bmImage_Mergefile.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            // The stride can exceed 3 bytes per pixel times width because rows are padded to 4
            // bytes; for example, width 401 gives 1203 bytes of pixels in a 1204-byte row.
            int bytesdst = Math.Abs(bmdst.Stride) * bmImage_Mergefile.Height;
            byte[] rgbValuesdst = new byte[bytesdst];
            System.IntPtr ptrdst = bmdst.Scan0;
            System.Runtime.InteropServices.Marshal.Copy(ptrdst, rgbValuesdst, 0, bytesdst);


            //the writing directions in the buffer are from left-top to right bottom、
            //so that the "i" and "j" are used as row and col index distinctly.
            //generate front picture of "Total picture".
            for (int i = 0; i < ImageFront.Height; i++)
            {
                // Target rows step by the target stride and source rows by the source stride,
                // because the two widths and their padding can differ.
                int dst_cursor = i * bmdst.Stride;
                int src_cursor = i * FrontStep;
                for (int j = 0; j < bmdst.Width; j++)
                {
                    // Each pixel is 3 bytes, and the three channel bytes are copied one by one at
                    // the same offsets, so the channel order is kept.
                    int FieldBase = 3 * j;
                    if (j < ImageFront.Width)
                    {
                        rgbValuesdst[dst_cursor + (FieldBase) + 2] = ByteBufFront[src_cursor + (FieldBase) + 2];
                        rgbValuesdst[dst_cursor + (FieldBase) + 1] = ByteBufFront[src_cursor + (FieldBase) + 1];
                        rgbValuesdst[dst_cursor + (FieldBase)] = ByteBufFront[src_cursor + (FieldBase)];
                    }
                    else
                    {
                        rgbValuesdst[dst_cursor + (FieldBase) + 2] = 255;
                        rgbValuesdst[dst_cursor + (FieldBase) + 1] = 255;
                        rgbValuesdst[dst_cursor + (FieldBase)] = 255;
                    }
                }
            }
            //generate attach picture on the "Total picture".

            for(int i = ImageFront.Height ; i < bmdst.Height; i++)
            {
                int dst_cursor = i * bmdst.Stride;
                // Rear rows start at target row ImageFront.Height, so the rear's row 0 lands
                // directly below the front's last row.
                int src_cursor = (i - ImageFront.Height) * RearStep;//up from the neat row after frontpic.

                for (int j = 0; j < bmdst.Width; j++)
                {
                    int FieldBase = 3 * j;
                    if (j < ImageRear.Width)
                    {
                        rgbValuesdst[dst_cursor + (FieldBase) + 2] = ByteBufRear[src_cursor + (FieldBase) + 2];
                        rgbValuesdst[dst_cursor + (FieldBase) + 1] = ByteBufRear[src_cursor + (FieldBase) + 1];
                        rgbValuesdst[dst_cursor + (FieldBase)] = ByteBufRear[src_cursor + (FieldBase)];
                    }
                    else
                    {
                        rgbValuesdst[dst_cursor + (FieldBase) + 2] = 255;
                        rgbValuesdst[dst_cursor + (FieldBase) + 1] = 255;
                        rgbValuesdst[dst_cursor + (FieldBase)] = 255;
                    }
                }
            }
            
            // Copy the RGB values back to the Total Merge Picture
            System.Runtime.InteropServices.Marshal.Copy(rgbValuesdst, 0, ptrdst, bytesdst);
            // The bytes were already copied back into the locked memory above, so unlocking
            // commits them; the caller then owns the returned bitmap.
            bmImage_Mergefile.UnlockBits(bmdst);
            TarImage = bmImage_Mergefile;
            return 0;
        }

        /// <summary>
        /// Copies a bitmap's pixels into a new byte array in 24bpp layout and returns the row
        /// stride that goes with that array.
        /// </summary>
        private static int IL_GetBuffer( Bitmap srcBmp, ref byte[] Buffer)
        {
            int _bmpWidth = srcBmp.Width;
            int _bmpHeight = srcBmp.Height;

            // Locking as 24bpp whatever the source format has GDI+ convert the pixels, so
            // IL_MergeImage can always read 3 bytes per pixel.
            PixelFormat format = PixelFormat.Format24bppRgb;
            Rectangle rect = new Rectangle(0, 0, _bmpWidth, _bmpHeight);
            BitmapData bmpData = srcBmp.LockBits(rect, ImageLockMode.ReadOnly, format);
            IntPtr ptr = bmpData.Scan0;
            int bytes = bmpData.Stride * _bmpHeight;
            byte[] rgbValues = new byte[bytes];
            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);
            int linestep = bmpData.Stride;
            // The lock is released as soon as the bytes are copied; the array is independent of
            // the bitmap afterwards.
            srcBmp.UnlockBits(bmpData);
            Buffer = rgbValues;
            return linestep;
        }

        /// <summary>
        /// Toggles only the button group for the current add-to mode. Mode 0 shows or hides the WQ
        /// button and always hides the other three; mode 1 shows or hides the add-to-picture
        /// button; any other mode changes nothing. The null checks let it run before the buttons
        /// have been created.
        /// </summary>
        private void ShowSendButton(bool pShow)
        {
            switch (_F1.m_nAddtoMode)
            {
                case 0:
                    if (btnAddToWQ != null)
                    {
                        btnAddToWQ.Visible = pShow;
                        btnAddToWQ.Refresh();
                    }

                    if (btnAddToWQAttach != null)
                    {
                        btnAddToWQAttach.Visible = false;
                        btnAddToWQAttach.Refresh();
                    }

                    if (btnAddToAns1 != null)
                    {
                        btnAddToAns1.Visible = false;
                        btnAddToAns1.Refresh();
                    }

                    if (btnAddToConcept != null)
                    {
                        btnAddToConcept.Visible = false;
                        btnAddToConcept.Refresh();
                    }
                    break;
                case 1:
                    if (this.btnAddPicTo != null)
                    {
                        this.btnAddPicTo.Visible = pShow;
                        this.btnAddPicTo.Refresh();
                    }
                    break;
            }
                        
        }

        /// <summary>
        /// Exceptions from Draw are written to the console, so a failed paint does not escape the
        /// paint event.
        /// </summary>
        private void mPictureBox_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Draw(e.Graphics);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Handles a press in a fixed order: a left click away from the box and its handles clears
        /// the selection; form type 0 without the crop tool stops; a left press with no box starts
        /// the rubber band; a right click on an existing box shows the buttons; anything else
        /// records the press for dragging.
        /// </summary>
        private void mPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            //picturebox本身的crop功能被取消就會消除矩陣
            if (fShowRect)
            {
                if(e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // A click on a handle that lies just outside the box still counts as on the
                    // box, so edges can be grabbed from outside.
                    if (!m_Rect.Contains(new Point(e.X, e.Y)) && GetNodeSelectable(e.Location) == PosSizableRect.None)//都不在框裡面，再把橡皮擦給取消
                    {
                        setCropButtonUnChecked();
                        return;
                    }
                }                
            }
            //滑鼠進入圖片區域時，就會出現橡皮擦的樣子
            if ((!fShowRect) && (_F1.TSCB_Crop.Checked))
            {                
                this.mPictureBox.Cursor = new Cursor(global::DrariRen.Properties.Resources.icoErasePicture3.Handle);
            }
            


            // Form type 0 needs the crop tool turned on before any drawing; form type 1 always
            // goes on.
            if ((m_formType == 0) && (!_F1.getCropButtonCheckedState()))
            {
                return;
            }
            

            if (!fShowRect)//還沒有按出矩陣尺寸時
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    bMouseFirstDown = true;
                    this.MouseRect.Location = e.Location;
                }
            }

            //已有矩陣時按下右鍵，顯示傳送按鈕
            if ((m_Rect.Height != 0) && (m_Rect.Width != 0) && (m_formType == 0) && (e.Button == System.Windows.Forms.MouseButtons.Right) && (!_F1.m_bGenieDlg))
            {
                // The right-click case returns before mIsClick is set, so showing the buttons
                // never starts a drag; it is skipped while m_bGenieDlg is set.
                mRBtnClick = true;
                ShowSendButton(mRBtnClick);
                return;
            }

            // Any other handled press hides the buttons until the next MouseUp shows them again.
            mRBtnClick = false;
            ShowSendButton(mRBtnClick);

            mIsClick = true;

            // The handle is found before the inside test, so a press on a handle inside the box
            // sets both; MouseMove's switch then resizes instead of moving.
            nodeSelected = PosSizableRect.None;
            nodeSelected = GetNodeSelectable(e.Location); //调整点击到的结点
            //如果在矩陣是在矩陣裡面的話
            if (m_Rect.Contains(new Point(e.X, e.Y)) == true)
            {
                mMove = true; //点中矩阵
            }
            // Start and last positions begin equal, so a press with no movement gives MouseUp a
            // zero-size box.
            m_startX = m_oldX = e.X;
            m_startY = m_oldY = e.Y;
        }

        /// <summary>
        /// During a press, stretches the rubber band and applies the mouse delta to m_Rect through
        /// the grabbed handle or by moving the whole box, then enforces the minimum size and the
        /// picture-box bounds and queues a repaint.
        /// </summary>
        private void mPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            #region//強迫某些項目無法照prototype來進行修改
            
            if ((m_formType == 0) && (!_F1.getCropButtonCheckedState()))
            {
                return;
            }
            #endregion

            #region //修改游標型態
            if (_F1.TSCB_Crop.Checked)
            {
                // A new cursor object is built from the resource on every move while the crop tool
                // is on.
                this.mPictureBox.Cursor = new Cursor(global::DrariRen.Properties.Resources.icoCross.Handle);
            }
            #endregion

            #region //繪製游標
            ChangeCursor(e.Location);
            #endregion

            #region//check任何一個滑鼠狀態，若沒有按下滑鼠，無法進行修改
            if (!mIsClick)
                return;
            #endregion

            #region//滑鼠中需要一直更新其數值，以便之後的修改
            if (this.bMouseFirstDown)
            {
                // The band follows the mouse only while the first box is being drawn; later drags
                // leave MouseRect empty.
                this.MouseRect.Width = e.X - this.MouseRect.Left;
                this.MouseRect.Height = e.Y - this.MouseRect.Top;
            }
            #endregion

            #region//暫時記錄過去的size，已經需要重新與此進行比較的矩形
            // Snapshot of the box before this event's change, used to roll the change back if it
            // makes the box too small.
            Rectangle rcOld = m_Rect;
            #endregion

            #region
            // Each case moves only the edges its handle owns and keeps the opposite edges fixed.
            // Example for LeftUp: box (100,100,200,150) and a move from (100,100) to (110,95)
            // gives dx 10 and dy -5, so X becomes 110, width 190, Y 95 and height 155, and the
            // bottom-right corner stays at (300,250).
            switch (nodeSelected)
            {
                case PosSizableRect.LeftUp:
                    m_Rect.X += e.X - m_oldX;
                    m_Rect.Width -= e.X - m_oldX;
                    m_Rect.Y += e.Y - m_oldY;
                    m_Rect.Height -= e.Y - m_oldY;
                    break;
                case PosSizableRect.LeftMiddle:
                    m_Rect.X += e.X - m_oldX;
                    m_Rect.Width -= e.X - m_oldX;
                    break;
                case PosSizableRect.LeftBottom:
                    m_Rect.Width -= e.X - m_oldX;
                    m_Rect.X += e.X - m_oldX;
                    m_Rect.Height += e.Y - m_oldY;
                    break;
                case PosSizableRect.BottomMiddle:
                    m_Rect.Height += e.Y - m_oldY;
                    break;
                case PosSizableRect.RightUp:
                    m_Rect.Width += e.X - m_oldX;
                    m_Rect.Y += e.Y - m_oldY;
                    m_Rect.Height -= e.Y - m_oldY;
                    break;
                case PosSizableRect.RightBottom:
                    m_Rect.Width += e.X - m_oldX;
                    m_Rect.Height += e.Y - m_oldY;
                    break;
                case PosSizableRect.RightMiddle:
                    m_Rect.Width += e.X - m_oldX;
                    break;
                case PosSizableRect.UpMiddle:
                    m_Rect.Y += e.Y - m_oldY;
                    m_Rect.Height -= e.Y - m_oldY;
                    break;
                default:
                    // Only a press inside the box with no handle moves it; a press outside both
                    // leaves m_Rect unchanged.
                    if (mMove)
                    {
                        m_Rect.X = m_Rect.X + e.X - m_oldX;
                        m_Rect.Y = m_Rect.Y + e.Y - m_oldY;
                    }
                    break;
            }
            #endregion

            #region//update一直移動的滑鼠位置
            // Updated before the size check, so a delta that is rolled back is dropped, not
            // carried into the next event.
            m_oldX = e.X;
            m_oldY = e.Y;
            #endregion

            #region//判斷矩陣長寬是否過小
            // The whole change from this event is undone, not just the offending side. Example: a
            // width of 7 dragged 4 pixels narrower gives 3, and the box goes back to width 7.
            if ((m_Rect.Width < 5) || (m_Rect.Height < 5))
            {
                m_Rect = rcOld; //如果矩陣的寬高不符合則會捕捉過去最近的一個矩陣做保留
            }
            #endregion

            #region//判斷矩陣是否超過picturebox原本範圍
            // The clamp runs after the minimum-size check, so trimming to the right or bottom edge
            // can still leave a box narrower or shorter than 5.
            TestIfRectInsideArea();
            #endregion

            #region//重繪畫面
            // Invalidate queues a Paint, which calls Draw with the new box and band.
            mPictureBox.Invalidate(); //done for right click cancellation
            #endregion
        }

        /// <summary>
        /// Ends a press: on the first box it builds m_Rect from the press and last move positions,
        /// rejects a box too small for a button, and otherwise marks the box as shown. In all
        /// accepted cases it shows the send buttons and clears the drag flags.
        /// </summary>
        private void mPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (_F1.TSCB_Crop.Checked)
            {
                this.mPictureBox.Cursor = new Cursor(global::DrariRen.Properties.Resources.icoCross.Handle);
            }
            //處理在點選完畢時，會出現候選矩陣，去操作成功畫一次矩陣並顯示正方型的node出來。

            if ((m_formType == 0) && (!_F1.getCropButtonCheckedState()))
            {
                
                return;
            }

            // Only a press recorded by MouseDown does anything here; a right-click that showed the
            // buttons skips straight to the resets.
            if (mIsClick)
            {
                if (bMouseFirstDown)
                {
                    bMouseFirstDown = false;
                    //畫完一個
                    //清除這個latest state mouse->draw rectangle 以免影響下一次的操作
                    this.MouseRect = new Rectangle();
                }
                if (this.fShowRect == false)
                {
                    // Normalises the drag so it works in any direction. Example: a press at
                    // (300,200) and a last move at (100,50) give location (100,50) and size
                    // 200x150. The last MouseMove position is used, not the release point.
                    m_Rect.Location = new Point(m_startX > m_oldX ? m_oldX : m_startX, m_startY > m_oldY ? m_oldY : m_startY);
                    m_Rect.Size = new Size(Math.Abs(m_oldX - m_startX), Math.Abs(m_oldY - m_startY));

                    // A box this small could not hold a send button. The user is told, and the box
                    // is dropped, as is the click, so no later move or right click revives it.
                    if (m_Rect.Height <= btnHeight || m_Rect.Width <= btnWidth) //避免矩陣畫得很小的條件限制
                    {
                        MessageBox.Show(FormMain.m_ResLang.GetString("MAIN_ALERT19"), FormMain.m_ResLang.GetString("MAIN_GENERAL_NAME"));
                        m_Rect.Size = new Size(0, 0);
                        mIsClick = false;
                        return;
                    }
                    // Once set, later presses move or resize this box instead of drawing a new
                    // one, until setCropButtonUnChecked clears it.
                    fShowRect = true;
                    using (Graphics g = mPictureBox.CreateGraphics())
                        this.Draw(g);
                }

                // Shows the buttons after every accepted release, including after a move or resize
                // of an existing box.
                this.ShowSendButton(true);
            }
            // Cleared on every release that gets past the form-type check, so the next MouseMove
            // does nothing until a new press.
            mIsClick = false;
            mMove = false;

            mPictureBox.Refresh();
        }

        /// <summary>
        /// Keeps m_Rect within the picture box. The left and top edges are pinned at 0 without
        /// changing the size, a zero or negative size becomes 1, and right or bottom overruns
        /// shrink the size to leave a 1-pixel margin. Example: in a 500-wide box, X 450 with width
        /// 80 becomes width 500 - 450 - 1 = 49.
        /// </summary>
        void TestIfRectInsideArea()
        {
            if ((m_Rect.X < 0))
            {
                m_Rect.X = 0;
            }
            if ((m_Rect.Y < 0))
            {
                m_Rect.Y = 0;
            }
            if ((m_Rect.Width <= 0))
            {
                m_Rect.Width = 1;
            }
            if ((m_Rect.Height <= 0))
            {
                m_Rect.Height = 1;
            }

            if (m_Rect.X + m_Rect.Width > this.mPictureBox.Width)
            {
                m_Rect.Width = this.mPictureBox.Width - m_Rect.X - 1;
                if (!allowDeformingDuringMovement)
                {
                    // Ending the drag here means that, when deforming is not allowed, the box
                    // stops growing or moving at the edge until the next press.
                    mIsClick = false;
                }
            }
            if (m_Rect.Y + m_Rect.Height > this.mPictureBox.Height)
            {
                m_Rect.Height = this.mPictureBox.Height - m_Rect.Y - 1;
                if (!allowDeformingDuringMovement)
                    mIsClick = false;
            }
        }

        /// <summary>
        /// Square of side sizeNodeRect centred on (x, y); for example, (100,100) gives
        /// (95,95,10,10).
        /// </summary>
        Rectangle CreateRectSizableNode(int x, int y)
        {
            return new Rectangle(x - sizeNodeRect / 2, y - sizeNodeRect / 2, sizeNodeRect, sizeNodeRect);
        }

        /// <summary>
        /// Anchor point of each handle on m_Rect, with middles using integer halves, so a height of
        /// 151 puts the side handles 75 pixels down.
        /// </summary>
        Rectangle GetRect(PosSizableRect p)
        {
            switch (p)
            {
                case PosSizableRect.LeftUp:
                    return CreateRectSizableNode(m_Rect.X, m_Rect.Y);
                case PosSizableRect.LeftMiddle:
                    return CreateRectSizableNode(m_Rect.X, m_Rect.Y + m_Rect.Height / 2);
                case PosSizableRect.LeftBottom:
                    return CreateRectSizableNode(m_Rect.X, m_Rect.Y + m_Rect.Height);
                case PosSizableRect.BottomMiddle:
                    return CreateRectSizableNode(m_Rect.X + m_Rect.Width / 2, m_Rect.Y + m_Rect.Height);
                case PosSizableRect.RightUp:
                    return CreateRectSizableNode(m_Rect.X + m_Rect.Width, m_Rect.Y);
                case PosSizableRect.RightBottom:
                    return CreateRectSizableNode(m_Rect.X + m_Rect.Width, m_Rect.Y + m_Rect.Height);
                case PosSizableRect.RightMiddle:
                    return CreateRectSizableNode(m_Rect.X + m_Rect.Width, m_Rect.Y + m_Rect.Height / 2);
                case PosSizableRect.UpMiddle:
                    return CreateRectSizableNode(m_Rect.X + m_Rect.Width / 2, m_Rect.Y);
                default:
                    return new Rectangle();
            }
        }

        /// <summary>
        /// Returns the first handle, in enum order, whose square contains the point. None's empty
        /// rectangle contains no point, so the fallback return is what reports no handle.
        /// </summary>
        PosSizableRect GetNodeSelectable(Point p)
        {
            foreach (PosSizableRect pr in Enum.GetValues(typeof(PosSizableRect)).Cast<PosSizableRect>())
            {
                if (GetRect(pr).Contains(p))
                {
                    return pr;
                }
            }

            return PosSizableRect.None;
        }

        void ChangeCursor(Point p)
        {
        }

        /// <summary>
        /// Maps each handle to the resize cursor for its direction: the diagonals pair LeftUp with
        /// RightBottom and LeftBottom with RightUp, and None gets the default cursor.
        /// </summary>
        Cursor GetCursor(PosSizableRect p)
        {
            switch (p)
            {
                case PosSizableRect.LeftUp:
                    return Cursors.SizeNWSE;
                case PosSizableRect.LeftMiddle:
                    return Cursors.SizeWE;
                case PosSizableRect.LeftBottom:
                    return Cursors.SizeNESW;
                case PosSizableRect.BottomMiddle:
                    return Cursors.SizeNS;
                case PosSizableRect.RightUp:
                    return Cursors.SizeNESW;
                case PosSizableRect.RightBottom:
                    return Cursors.SizeNWSE;
                case PosSizableRect.RightMiddle:
                    return Cursors.SizeWE;
                case PosSizableRect.UpMiddle:
                    return Cursors.SizeNS;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// Drops the current selection: it zeroes the box size, clears fShowRect so the next left
        /// press draws a new box, hides the buttons and repaints. It does nothing when there is no
        /// picture box or no image in it.
        /// </summary>
        public void setCropButtonUnChecked()
        {
            if (mPictureBox == null || mPictureBox.Image == null)
            {
                return;
            }

            // Only the size is cleared; the location is kept, but both crop paths treat a zero
            // size as no selection.
            this.m_Rect.Size = new System.Drawing.Size(0, 0);
            fShowRect = false; // make a signal for crop button releasing event.

            mRBtnClick = false; // 由滑鼠右鍵觸發
            ShowSendButton(mRBtnClick);

            using (Graphics g = mPictureBox.CreateGraphics())
                Draw(g);
            mPictureBox.Refresh();
        }


    }
}
