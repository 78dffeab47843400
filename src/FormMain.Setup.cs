/*
 * Part of the main form that connects a scanner and prepares the window. When a device is picked
 * in the device list, the handler closes the current device, opens the chosen one through
 * DeviceWrapper, reads its capabilities and builds one ST_SCAN_PROPERTY with fixed defaults for
 * three image-processing slots. It then copies that struct to unmanaged memory and sends it to the
 * driver twice. SetUILanguage fills all captions, tooltips and combo items from m_ResLang, and
 * InitialVariable sets up drawing surfaces, drag-and-drop, menus, grids and rating bars;
 * InitialVariable selects index 0 in combos that SetUILanguage fills, so SetUILanguage has to run
 * first. InitINI copies a default Setting.ini next to the executable into place, and the
 * LayoutWQDGV methods build the grid columns.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NPOI.SS.Formula.Functions;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Reflection;
using System.Resources;
using DrariRen.Properties;
using System.Data;


namespace DrariRen
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Runs on every selection change in the device list: it reconnects the scanner handle
        /// m_hAviScanHnd to the chosen device and pushes a complete scan configuration, so a
        /// failure at any step leaves the new device only partly set up and logs the status code to
        /// the console.
        /// </summary>
        private void COMBO_DEVICE_LIST_SelectedIndexChanged(object sender, EventArgs e)
        {
            //重複選擇
            if (m_szCurrentDevice == COMBO_DEVICE_LIST.SelectedItem.ToString())
            {
                return;
            }

            //關閉目前裝置
            m_szCurrentDevice = COMBO_DEVICE_LIST.SelectedItem.ToString();
            // m_szCurrentDevice is updated before CloseDevice, so if the close leads to this
            // handler running again, the early-return check above already sees the new name.
            CloseDevice();

            //開啟選取裝置
            m_nCurrentDevice = COMBO_DEVICE_LIST.SelectedIndex;
            // Starting from a fresh ST_SCAN_PROPERTY means no setting from the previously opened
            // device carries over to this one.
            m_stScanProperty = ST_SCAN_PROPERTY.Create();

            ENUM_AVISP_STATUS enStatus = ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;

            // The managed struct is what goes to AviSP_OpenDevice by ref.
            var stDevice = m_listActiveDeviceInfo[m_nCurrentDevice];

            enStatus = ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
            // The handle is passed by ref so the driver can fill it; m_CBEvent and the form Handle
            // are given so the driver can report events back to this form.
            enStatus = DeviceWrapper.AviSP_OpenDevice(ref m_hAviScanHnd, ref stDevice, m_CBEvent, Handle);
            if (enStatus != ENUM_AVISP_STATUS.AVISP_STATUS_SUCCESS)
            {
                // A failed open returns here, before the capability query and the scan properties.
                Console.WriteLine("AviSP_OpenDevice [Fail] : " + (int)enStatus);
                return;
            }
            Console.WriteLine("AviSP_OpenDevice [Success]");

            enStatus = ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
            // Fills the three capability structs and the button type; the scan-source loop and the
            // area setup below read m_stDeviceCap, so this must succeed before they run.
            enStatus = DeviceWrapper.AviSP_GetDeviceCapability(m_hAviScanHnd, ref m_stDeviceCap, ref m_stDeviceExtCap, ref m_stTwainCap, out m_enaButtonType);
            if (enStatus != ENUM_AVISP_STATUS.AVISP_STATUS_SUCCESS)
            {
                Console.WriteLine("AviSP_GetDeviceCapability [Fail] : " + (int)enStatus);
                return;
            }
            else
            {
                Console.WriteLine("AviSP_GetDeviceCapability [Success]");
            }


            //Init Scan Source
            for (int i = 0; i < 5; i++)
            {
                // Later indexes overwrite earlier ones, so the highest supported source wins: with
                // pSourceCaps[0] and [2] non-zero the scan source becomes 2; if all five are zero,
                // the value from Create() stays.
                if (m_stDeviceCap.pSourceCaps[i] != IntPtr.Zero)
                {
                    m_stScanProperty.enScanSource = (ENUM_AVISP_SCAN_SOURCE)i;
                }
            }

            //====================SetProperty
            m_stScanProperty.enDuplex = ENUM_DUPLEX.AVISP_DUPLEX_FRONT;

            // 文件來源能力
            var stSourceCap = (SCANAPI_SOURCE_CAPABILITY)Marshal.PtrToStructure(m_stDeviceCap.pSourceCaps[(int)m_stScanProperty.enScanSource], typeof(SCANAPI_SOURCE_CAPABILITY));
            // The selected source's capability record is copied out of unmanaged memory once, and
            // its BackwardEjectPaper flag is narrowed to a byte for the eject direction.
            m_stScanProperty.bEjectDirection = (Byte)stSourceCap.scan_caps.BackwardEjectPaper;

            m_stScanProperty.stScanArea.dInch_Left = 0;             // 掃描範圍 左 Inch
            m_stScanProperty.stScanArea.dInch_Top = 0;              // 掃描範圍 上 Inch
            // Right and bottom come from the first lens entry only, so the default area is the
            // full width and the longest paper that lens reports, starting at the top-left corner.
            m_stScanProperty.stScanArea.dInch_Right = stSourceCap.lensinfo[0].xyMaxScanSize.x;  //<---單位是吋  // 掃描範圍 右 Inch
            m_stScanProperty.stScanArea.dInch_Bottom = stSourceCap.lensinfo[0].dbMaxPaperLength; // 掃描範圍 下 Inch

            m_stScanProperty.unDetectPaperSec = 0;                  // 偵測紙張時間(豪秒)
            m_stScanProperty.enScanMode = ENUM_AVISP_SCAN_MODE.AVISP_SCAN_MODE_COLOR; // 掃描彩色/灰階/黑白 (文理掃描器只支援彩色)
            m_stScanProperty.unScanCount = 0;                       // 掃描張數，若為0時則偵測不到紙張才停止
            m_stScanProperty.unBottomUp = 0;                        // 上進紙匣紙張進紙結束後由下至上進紙
            m_stScanProperty.bAutoScan = 0;                         // 自動掃描。開啟後會持續監測紙匣是否有進紙
            m_stScanProperty.bIDAlign = 1;                        // 身分證自動校正。true開啟，false關閉
            m_stScanProperty.wCaptureType = 0;                      // 決定現在進紙之類型，0預設後送機，1平台掃描
            m_stScanProperty.bSingleID = 1;                        // 開啟單面身分證功能，掃描一張紙後，若偵測為身分證，則掃描停止
            m_stScanProperty.unDpi = 300;                           // 掃描影像解析度(這影響到自動裁邊、文件判讀等功能) 

            // 配置影像流程配置
            for (int i = 0; i < 3; i++)
            {
                /**************************進階配置*************************************/
                //// 自動裁邊活化
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoCrop = 1;

                //// 自動裁邊，校正偏斜活化
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.nEnableAutoDeskew = 1;

                //// 自動裁邊範圍(顔色規則)
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.ColorDetectRange.stMinDetectColor.nRed = 0;                      // 紅色最小門檻
                // Together with the zero minimums, the crop colour window is 0 to 90 in each of
                // red, green and blue.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.ColorDetectRange.stMinDetectColor.nGreen = 0;                    // 綠色最小門檻 
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.ColorDetectRange.stMinDetectColor.nBlue = 0;                     // 藍色最小門檻

                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.ColorDetectRange.stMaxDetectColor.nRed = 90;                    // 紅色最大門檻
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.ColorDetectRange.stMaxDetectColor.nGreen = 90;                  // 綠色最大門檻 
                // The same RGB limits are written to all three processing slots, so front, back
                // and the third slot crop alike.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoCropAndDeskew.ColorDetectRange.stMaxDetectColor.nBlue = 90;                   // 藍色最大門檻 

                //// 自動裁邊後的背景填滿
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nEnable = 1;                                           // 背景填空活化
                // Automatic colour choice is enabled along with the border fill itself, so no
                // fixed fill colour is set here.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.nAutoColorFill = 1;
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.BorderFill.fReduce = 0.01;                                           // 自動裁邊後自動縮減影像範圍  值域0~1，0為不縮減， 1 為縮減 1%

                ////  空白頁判讀
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.DetectBlankPage.nEnable = 1;                                      // 空白頁雜訊比例判讀
                // A value of 0 is combined with detection enabled; per the range stated here, 0
                // sits at the pure-black end of the scale.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.DetectBlankPage.nValue = 0;                                       // 雜訊比例 0~100 , 0為純黑影像, 100純白影像

                /**************************一般配置*************************************/
                //// 掃描影像輸出功能
                m_stScanProperty.stIPProperty[i].stGeneralConfig.Save.nEnable = 1;                                                  // 活化影像輸出功能
                // Every slot saves JPEG files into m_szTmpPath, so that folder has to exist before
                // a scan starts.
                m_stScanProperty.stIPProperty[i].stGeneralConfig.Save.enImgFormat = ENUM_AVIIP_IMG_FORMAT.AVIIP_IMG_FORMAT_JPEG;   // JPG輸出
                // A value of 0 is written here; per the range comment it only takes effect for
                // JPEG output.
                m_stScanProperty.stIPProperty[i].stGeneralConfig.Save.unCompress = 0;                                               // 壓縮比例， 取值0~100，當圖檔為JPG格式時有效。
                m_stScanProperty.stIPProperty[i].stGeneralConfig.Save.szPath = m_szTmpPath;          // 影像要儲存之路徑
                // Barcode recognition filtering on save is off in every slot; the separate Barcode
                // flag on slot 2 is handled after the loop.
                m_stScanProperty.stIPProperty[i].stGeneralConfig.Save.Recognition.nEnable = 0;                                      //// 條碼辨識過濾功能關閉

                //// 顏色增強
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.AutoEnhance.nEnable = 0;

                //// 亮度調整
                m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nEnable = 0;

                //// 對比調整
                m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nEnable = 0;

                //// Gamma 調整
                m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.nEnable = 0;

                //// 影像銳化
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nEnable = 0;

                //// 亮度調整範圍
                m_stScanProperty.stIPProperty[i].stBasicConfig.Brightness.nValue = 0;               // 值域 -10 ~ 10 ,  0為正常，負為暗1~10，正為亮1~10

                //// 對比調整範圍
                m_stScanProperty.stIPProperty[i].stBasicConfig.Contrast.nValue = 0;                 // 值域 -10 ~ 10 ,  0為正常，負為暗1~10，正為亮1~10

                //// Gamma 調整範圍
                m_stScanProperty.stIPProperty[i].stBasicConfig.Gamma.dValue = 1.0;                  // 值域 0.6-1.3   值越大越亮

                //// 影像銳化範圍
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nWeight = 5;              // 值域 0-20 , 不建議設定為0
                // Radius and weight are set even though sharpening is disabled above, so turning
                // nEnable on later uses 5 and 5.
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.Sharpen.nRadius = 5;              // 值域 0-20 , 不建議設定為0


                //// 彩色去背功能關閉
                m_stScanProperty.stIPProperty[i].stAdvancedConfig.ColorRemoveRemain.nEnable = 0;

                //// 影像旋轉功能
                if (COMBO_DEVICE_LIST.Text == "Plustek ePhoto A3")
                {
                    // This branch always writes slot 2, whatever i is, so across the three passes
                    // it sets the same rotation three times; only a device whose displayed name
                    // matches this exact string gets a 270-degree turn.
                    m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 1;
                    m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.dValue = 270.0;
                }
                else
                {
                    // Every other device has rotation in slot 2 turned off explicitly, which
                    // matters if a matching device was configured earlier.
                    m_stScanProperty.stIPProperty[2].stAdvancedConfig.Rotate.nEnable = 0;
                }
            }

            // Output file names are built by the date rule.
            m_stScanProperty.stOtherConfig.stFileNameRule.enFileRuleType = ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_DATE;
            int sz = Marshal.SizeOf(typeof(ST_SCAN_PROPERTY));

            // The first send to the driver carries the barcode flag on slot 2; only this call's
            // result decides m_bSerialNum.
            m_stScanProperty.stIPProperty[2].stAdvancedConfig.Barcode.nEnable = 1;
            enStatus = ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
            // This buffer is reused by both calls and freed after the second.
            IntPtr pScanProperty = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ST_SCAN_PROPERTY)));
            // Passing false for fDeleteOld fits the first write, because AllocHGlobal returns
            // memory that holds no earlier structure.
            Marshal.StructureToPtr(m_stScanProperty, pScanProperty, false);
            // m_CBNotify and the form Handle go along with the struct so the driver can send
            // notifications back to the form.
            enStatus = DeviceWrapper.AviSP_SetScanProperty(m_hAviScanHnd, pScanProperty, m_CBNotify, Handle);
            if (enStatus != ENUM_AVISP_STATUS.AVISP_STATUS_SUCCESS)
            {
                // A non-success here does not stop the method; it only records the result in
                // m_bSerialNum and continues to the second send.
                m_bSerialNum = true;
            }

            // The barcode flag is cleared again, so the configuration that remains with the driver
            // is the one from the second call.
            m_stScanProperty.stIPProperty[2].stAdvancedConfig.Barcode.nEnable = 0;
            enStatus = ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
            // The same buffer is overwritten in place with the updated struct instead of
            // allocating a second block.
            Marshal.StructureToPtr(m_stScanProperty, pScanProperty, false);
            enStatus = DeviceWrapper.AviSP_SetScanProperty(m_hAviScanHnd, pScanProperty, m_CBNotify, Handle);
            // The buffer is freed before the status check, so the early return below cannot skip
            // the release.
            Marshal.FreeHGlobal(pScanProperty);
            if (enStatus != ENUM_AVISP_STATUS.AVISP_STATUS_SUCCESS)
            {
                Console.WriteLine("AviSP_SetScanProperty [Fail] : " + (int)enStatus);
                return;
            }
            else
            {
                Console.WriteLine("AviSP_SetScanProperty [Success]");
            }
        }

        /// <summary>
        /// Reads every visible caption from m_ResLang, so calling it again after a language change
        /// refreshes the whole form. Combo lists are cleared and refilled, which drops their
        /// current selections.
        /// </summary>
        private void SetUILanguage()
        {
            // set text to current language
            //mainform
            this.Text = m_ResLang.GetString("MAIN_TITLE");
            //toolstrip buttom
            toolTip1.SetToolTip(btnWizard, m_ResLang.GetString("MAIN_BTN_WIZARD"));
            // Each toolbar button and its matching TSB_ menu item below get the same resource key,
            // so the tooltip and the menu text stay in step.
            toolTip1.SetToolTip(btnLoadPic, m_ResLang.GetString("MAIN_BTN_LOADPIC"));
            toolTip1.SetToolTip(btnScan, m_ResLang.GetString("MAIN_BTN_SCAN"));
            toolTip1.SetToolTip(btnL90, m_ResLang.GetString("MAIN_BTN_L90"));
            toolTip1.SetToolTip(btnR90, m_ResLang.GetString("MAIN_BTN_R90"));
            toolTip1.SetToolTip(btnZoomIn, m_ResLang.GetString("MAIN_BTN_ZOOM_IN"));
            toolTip1.SetToolTip(btnZoomOut, m_ResLang.GetString("MAIN_BTN_ZOOM_OUT"));
            toolTip1.SetToolTip(btnFitWin, m_ResLang.GetString("MAIN_BTN_FIT_WIN"));
            toolTip1.SetToolTip(btnDelete, m_ResLang.GetString("MAIN_BTN_DELETE"));

            toolTip1.SetToolTip(ckboxKeepColor, m_ResLang.GetString("MAIN_BTN_KEEP_COLOR"));
            // The checkbox and its button share one key, as do the crop level combo and track bar
            // and both save buttons.
            toolTip1.SetToolTip(btnKeepColor, m_ResLang.GetString("MAIN_BTN_KEEP_COLOR"));

            toolTip1.SetToolTip(chkboxCrop, m_ResLang.GetString("MAIN_BTN_CROP"));
            toolTip1.SetToolTip(CB_PicCropGrayLevel, m_ResLang.GetString("MAIN_BTN_PIC_CROP_GRAY_LEVEL"));
            toolTip1.SetToolTip(tbarPicCropGrayLevel, m_ResLang.GetString("MAIN_BTN_PIC_CROP_GRAY_LEVEL"));

            toolTip1.SetToolTip(tboxSearch, m_ResLang.GetString("MAIN_TXTBOX_SEARCH"));
            toolTip1.SetToolTip(btnSearch, m_ResLang.GetString("MAIN_BTN_SEARCH"));

            toolTip1.SetToolTip(btnExport, m_ResLang.GetString("MAIN_BTN_SAVE"));
            toolTip1.SetToolTip(btnSaveMenu, m_ResLang.GetString("MAIN_BTN_SAVE"));
            toolTip1.SetToolTip(btnSetting, m_ResLang.GetString("MAIN_BTN_SETTING"));

            //toolstrip menu
            TSB_Wizard.Text = m_ResLang.GetString("MAIN_BTN_WIZARD");
            TSB_LoadPic.Text = m_ResLang.GetString("MAIN_BTN_LOADPIC");
            TSB_Scan.Text = m_ResLang.GetString("MAIN_BTN_SCAN");
            TSB_L90.Text = m_ResLang.GetString("MAIN_BTN_L90");
            TSB_R90.Text = m_ResLang.GetString("MAIN_BTN_R90");
            TSB_ZoomIn.Text = m_ResLang.GetString("MAIN_BTN_ZOOM_IN");
            TSB_ZoomOut.Text = m_ResLang.GetString("MAIN_BTN_ZOOM_OUT");
            TSB_FitWin.Text = m_ResLang.GetString("MAIN_BTN_FIT_WIN");
            TSB_Delete.Text = m_ResLang.GetString("MAIN_BTN_DELETE");
            TSCB_Crop.Text = m_ResLang.GetString("MAIN_BTN_CROP");
            TSB_Search.Text = m_ResLang.GetString("MAIN_BTN_SEARCH");
            TSDDB_Export.Text = m_ResLang.GetString("MAIN_BTN_SAVE");
            Export_TSMI1.Text = m_ResLang.GetString("MAIN_MENU_EXPORT_BLANKEXAM");
            TSB_ExportEntire.Text = m_ResLang.GetString("MAIN_MENU_EXPORT_BLANKEXAM");
            TSB_LicenseRegister.Text = m_ResLang.GetString("MAIN_MENU_LICENSE_REGISTER");
            TSB_Video.Text = m_ResLang.GetString("MAIN_MENU_VIDEO");
            TSDDB_Setting.Text = m_ResLang.GetString("MAIN_BTN_SETTING");
            Setting_TSMI_About.Text = m_ResLang.GetString("MAIN_MENU_SETTING_ABOUT");
            Setting_TSMI_Subject.Text = m_ResLang.GetString("MAIN_MENU_SETTING_SUBJECT");
            Setting_TSMI_KindReason.Text = m_ResLang.GetString("MAIN_MENU_SETTING_REASONKIND");

            // set tabpage value
            tabControlWQ.TabPages[0].Text = m_ResLang.GetString("MAIN_GENERAL_WQ");
            // This assumes tabControlWQ has at least five tab pages; with fewer, the indexer
            // throws.
            tabControlWQ.TabPages[1].Text = m_ResLang.GetString("MAIN_GENERAL_WQATTACH");
            tabControlWQ.TabPages[2].Text = m_ResLang.GetString("MAIN_GENERAL_WQANSWER");
            tabControlWQ.TabPages[3].Text = m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT");
            tabControlWQ.TabPages[4].Text = m_ResLang.GetString("MAIN_GENERAL_WQSIMILAR");

            // Combined prompts are built by joining two resource strings with no separator, so any
            // spacing must be inside the resources themselves.
            rtboxPictureTag.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_TXT_KEYWORD");
            btnCropPictureSave.Text = m_ResLang.GetString("MAIN_GENERAL_FINISHTHISWQ");
            btnRecordReset.Text = m_ResLang.GetString("MAIN_GENERAL_RESET");

            rtboxAnswerText1.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER");
            rtboxConceptText.Text = m_ResLang.GetString("MAIN_TXT_KEYIN") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT");

            //cb item
            //wqsource
            cboxWQSource.Items.Clear();
            // Clearing first keeps repeated calls from appending duplicates; the order of the Add
            // calls defines the item index, and item 0 is the one InitialVariable selects.
            cboxWQSource.Items.Add(m_ResLang.GetString("MAIN_CB_SOURCE"));
            cboxWQSource.Items.Add(m_ResLang.GetString("MAIN_CB_SOURCE1"));
            cboxWQSource.Items.Add(m_ResLang.GetString("MAIN_CB_SOURCE2"));
            cboxWQSource.Items.Add(m_ResLang.GetString("MAIN_CB_SOURCE3"));
            cboxWQSource.Items.Add(m_ResLang.GetString("MAIN_CB_SOURCE4"));
            cboxWQSource.Items.Add(m_ResLang.GetString("MAIN_CB_SOURCE5"));

            labImportance.Text = m_ResLang.GetString("MAIN_GENERAL_IMPORTANCE");
            labMastery.Text = m_ResLang.GetString("MAIN_GENERAL_MASTERY");


            //wqkind
            cboxWQKind.Items.Clear();
            // Thirteen kinds, from MAIN_CB_WQKIND to MAIN_CB_WQKIND12, are listed in key order, so
            // the index of a kind equals its numeric suffix plus one, and the unsuffixed key sits
            // at index 0.
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND1"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND2"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND3"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND4"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND5"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND6"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND7"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND8"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND9"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND10"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND11"));
            cboxWQKind.Items.Add(m_ResLang.GetString("MAIN_CB_WQKIND12"));


            //wqtype
            cboxWQType.Items.Clear();
            // Four type entries and, below, eight reason entries follow the same index rule.
            cboxWQType.Items.Add(m_ResLang.GetString("MAIN_CB_WQTYPE"));
            cboxWQType.Items.Add(m_ResLang.GetString("MAIN_CB_WQTYPE1"));
            cboxWQType.Items.Add(m_ResLang.GetString("MAIN_CB_WQTYPE2"));
            cboxWQType.Items.Add(m_ResLang.GetString("MAIN_CB_WQTYPE3"));

            //wqreason
            cboxWQReason.Items.Clear();
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON1"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON2"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON3"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON4"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON5"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON6"));
            cboxWQReason.Items.Add(m_ResLang.GetString("MAIN_CB_WQREASON7"));


            //add buttons
            btnAddWQAttach.Text = m_ResLang.GetString("MAIN_BTN_ADD") + m_ResLang.GetString("MAIN_GENERAL_WQATTACH");
            btnAddAnswer.Text = m_ResLang.GetString("MAIN_BTN_ADD") + m_ResLang.GetString("MAIN_GENERAL_WQANSWER");
            btnConceptAdd.Text = m_ResLang.GetString("MAIN_BTN_ADD") + m_ResLang.GetString("MAIN_GENERAL_WQCONCEPT");
            // The similar-item button gets only the generic add text, unlike the other three,
            // which append their section name.
            btnAddSimilar.Text = m_ResLang.GetString("MAIN_BTN_ADD");

            //picturebox
            toolTip1.SetToolTip(btnCropPictureEdit, m_ResLang.GetString("MAIN_BTN_EDIT_IMG"));
            // The four picture areas use the same edit, add and delete tooltips, one key per
            // action.
            toolTip1.SetToolTip(btnWQAttachEdit, m_ResLang.GetString("MAIN_BTN_EDIT_IMG"));
            toolTip1.SetToolTip(btnAnswerPic1Edit, m_ResLang.GetString("MAIN_BTN_EDIT_IMG"));
            toolTip1.SetToolTip(btnConceptPicEdit, m_ResLang.GetString("MAIN_BTN_EDIT_IMG"));

            toolTip1.SetToolTip(btnCropPictureAdd, m_ResLang.GetString("MAIN_GENERAL_ADDTOPICTURE"));
            toolTip1.SetToolTip(btnWQAttachAdd, m_ResLang.GetString("MAIN_GENERAL_ADDTOPICTURE"));
            toolTip1.SetToolTip(btnAnswerPic1Add, m_ResLang.GetString("MAIN_GENERAL_ADDTOPICTURE"));
            toolTip1.SetToolTip(btnConceptPicAdd, m_ResLang.GetString("MAIN_GENERAL_ADDTOPICTURE"));

            toolTip1.SetToolTip(btnCropPictureDel, m_ResLang.GetString("MAIN_BTN_DELETE_IMG"));
            toolTip1.SetToolTip(btnWQAttachDel, m_ResLang.GetString("MAIN_BTN_DELETE_IMG"));
            toolTip1.SetToolTip(btnAnswerPic1Del, m_ResLang.GetString("MAIN_BTN_DELETE_IMG"));
            toolTip1.SetToolTip(btnConceptPicDel, m_ResLang.GetString("MAIN_BTN_DELETE_IMG"));

            Search_TSMI_Export.Text = m_ResLang.GetString("MAIN_MENU_SEARCH_EXPORT");
            Search_TSMI_Import.Text = m_ResLang.GetString("MAIN_MENU_SEARCH_IMPORT");
        }
        /// <summary>
        /// Each call appends the six fixed search terms; nothing clears SearchRecordList first.
        /// </summary>
        private void CreateDefaultSearchList()
        {
            SearchRecordList.Add("試題");
            SearchRecordList.Add("試題評量");
            SearchRecordList.Add("學期");
            SearchRecordList.Add("學期試題");
            SearchRecordList.Add("期中");
            SearchRecordList.Add("期中考試");
        }

        private void panPreview_MouseWheel(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Writes the user name to the label and then shows the form, so the form becomes visible
        /// only once a user is set.
        /// </summary>
        public void UpdateUser(string user)
        {
            labUser.Text = user;
            this.Show();
        }

        /// <summary>
        /// One-time setup of form state, and it depends on order: the combo items must already be
        /// filled by SetUILanguage, since setting SelectedIndex to 0 on an empty combo throws, and
        /// the grid and rating bars are positioned from controls that are already laid out.
        /// </summary>
        private void InitialVariable()
        {
            for (int i = 0; i < MAX_OUTPUT_COUNT; i++)
            {
                // Every output slot up to MAX_OUTPUT_COUNT starts as an empty string instead of
                // null.
                CurrOutputWQID[i] = "";
            }

            // The off-screen bitmap takes PB_Main's size at this moment; g draws into that bitmap,
            // while gform draws straight onto the control.
            bmsave = new Bitmap(PB_Main.Width, PB_Main.Height);
            g = Graphics.FromImage(bmsave);
            gform = PB_Main.CreateGraphics();

            ImgRatioW = 0.0;
            ImgRatioH = 0.0;

            imageList2.ImageSize = new Size(200, 50);
            imageList2.ColorDepth = ColorDepth.Depth32Bit;

            // The search-history combo is placed exactly over the search text box.
            cboxSearchList.Location = tboxSearch.Location;
            cboxWQSource.SelectedIndex = 0;
            cboxWQReason.SelectedIndex = 0;
            cboxWQType.SelectedIndex = 0;
            cboxWQKind.SelectedIndex = 0;
            cboxWQConcept.Visible = false;

            // All four picture boxes share Items_DragDrop and Items_DragEnter, so those handlers
            // must tell the target apart by sender.
            PB_CropPicture.AllowDrop = true;
            PB_CropPicture.DragDrop += new DragEventHandler(this.Items_DragDrop);
            PB_CropPicture.DragEnter += new DragEventHandler(this.Items_DragEnter);
            PB_WQAttach.AllowDrop = true;
            PB_WQAttach.DragDrop += new DragEventHandler(this.Items_DragDrop);
            PB_WQAttach.DragEnter += new DragEventHandler(this.Items_DragEnter);
            PB_AnswerPic.AllowDrop = true;
            PB_AnswerPic.DragDrop += new DragEventHandler(this.Items_DragDrop);
            PB_AnswerPic.DragEnter += new DragEventHandler(this.Items_DragEnter);
            PB_ConceptPic.AllowDrop = true;
            PB_ConceptPic.DragDrop += new DragEventHandler(this.Items_DragDrop);
            PB_ConceptPic.DragEnter += new DragEventHandler(this.Items_DragEnter);

            chkboxCrop.Checked = true;
            TSCB_Crop.Checked = true;
            // Setting Checked raises CheckedChanged only when the value changes, so the handler is
            // also called directly to make sure the crop state is applied even if the box was
            // already checked.
            chkboxCrop_CheckedChanged(null, null);

            CreateKeepColorMenu();
            CreateUserMenu();
            CreateSaveMenu();
            CreateSettingMenu();
            CreateScanPicMenu();
            CreateDefaultSearchList();

            ShowWQPanel();
            ResetCurrentRecord((int)OPMODE.IDLE_MODE);
            SwitchUIProportion();

            // A zero-size rectangle at 10,10 is passed to UserRect along with this form.
            URect = new UserRect(new Rectangle(10, 10, 0, 0), 0, this);
            // Adds the grid columns, so it must run only once; a second call would append another
            // set.
            LayoutWQDGV();

            for (int i = 0; i < 4; i++)
            {
                // Four export file slots are reset to empty strings.
                m_expfiles[i] = "";
            }

            // Each rating bar is placed directly under its label, at the label's X and at its Y
            // plus its height, and starts at a rating of 1.
            m_rbarImportant = new RatingBar(1, this, null, labImportance.Location.X, labImportance.Location.Y + labImportance.Height);
            m_rbarImportant.SetRateValue(1);
            m_rbarImportant.Show();
            m_rbarMastery = new RatingBar(1, this, null, labMastery.Location.X, labMastery.Location.Y + labMastery.Height);
            m_rbarMastery.SetRateValue(1);
            m_rbarMastery.Show();
        }

        /// <summary>
        /// Installs the default settings file only when none exists yet: a user's existing file at
        /// m_szINIPath is never replaced, and nothing happens if the default beside the executable
        /// is missing.
        /// </summary>
        private void InitINI()
        {
            // The default is looked up in the folder of the running assembly, not the working
            // directory.
            string szPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            szPath = Path.Combine(szPath, "Setting.ini");
            if (!File.Exists(m_szINIPath) && File.Exists(szPath))
            {
                // The overwrite flag is true, but this line runs only when the target is absent.
                File.Copy(szPath, m_szINIPath, true);
            }

        }

        /// <summary>
        /// Exposes MAX_OUTPUT_COUNT to callers outside the form.
        /// </summary>
        public int getMAX_OUTPUT_COUNT()
        {
            return MAX_OUTPUT_COUNT;
        }


        /// <summary>
        /// Builds the columns of the four grids in a fixed order; each sub-method adds columns and
        /// does not clear any.
        /// </summary>
        private void LayoutWQDGV()
        {
            LayoutWQDGV_WQAttachList();
            LayoutWQDGV_AnswerList();
            LayoutWQDGV_ConceptList();
            LayoutWQDGV_SimilarList();

        }

        /// <summary>
        /// Columns end in this order: name, creation date, three 60-pixel icon columns for copy,
        /// delete and edit, and a hidden picture column that holds the file without showing it.
        /// Headers are read once here, so SetUILanguage does not update them.
        /// </summary>
        private void LayoutWQDGV_WQAttachList()
        {
            int size = 60;
            dgvAttachList.Columns.Add("colAttachName", m_ResLang.GetString("MAIN_GENERAL_WQATTACH") + m_ResLang.GetString("MAIN_DGV_NAME"));
            // Width is set through the column name right after adding it, so the name passed to
            // Add must match this lookup exactly.
            dgvAttachList.Columns["colAttachName"].Width = 100;
            dgvAttachList.Columns.Add("colCreateDate", m_ResLang.GetString("MAIN_GENERAL_BUILD_DATE"));
            dgvAttachList.Columns["colCreateDate"].Width = 150;
            DataGridViewImageColumn colCopy = new DataGridViewImageColumn();
            colCopy.Image = Resources.Copys;
            // Zoom scales each 48-pixel-style icon to fit the 60-pixel cell while keeping its
            // aspect ratio.
            colCopy.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colCopy.Width = size;
            colCopy.Name = "colCopy";
            colCopy.HeaderText = "";
            dgvAttachList.Columns.Add(colCopy);
            DataGridViewImageColumn colDel = new DataGridViewImageColumn();
            colDel.Image = Resources.ic_delete_48x48_normal;
            colDel.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colDel.Width = size;
            colDel.Name = "colDel";
            colDel.HeaderText = "";
            dgvAttachList.Columns.Add(colDel);
            DataGridViewImageColumn colEdit = new DataGridViewImageColumn();
            colEdit.Image = Resources.Edit_copy;
            colEdit.ImageLayout = DataGridViewImageCellLayout.Zoom;
            colEdit.Width = size;
            colEdit.Name = "colEdit";
            colEdit.HeaderText = "";
            dgvAttachList.Columns.Add(colEdit);
            dgvAttachList.Columns.Add("colPic", m_ResLang.GetString("MAIN_GENERAL_PICFILE"));
            // The picture column stays in the grid so its cell values remain reachable by name
            // even though users never see it.
            dgvAttachList.Columns["colPic"].Visible = false;

            // Rows alternate between light grey and white, and cell borders are removed so the
            // alternating colours alone separate the rows.
            dgvAttachList.RowsDefaultCellStyle.BackColor = Color.Gainsboro;
            dgvAttachList.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            dgvAttachList.CellBorderStyle = DataGridViewCellBorderStyle.None;
        }














    }
}
