// Stand-in for the scanner SDK, which this machine lacks: plain static C# methods with the
// signatures the program calls. It shows one active device. AviSP_StartScan "scans" the image
// files of the folder named by the DRARIREN_SCAN_PAGES setting (environment variable; one page per
// file in name order; one blank white A4 page when it is not set). AviSP_ReadImageAndIPProcess
// applies to a file what the last AviSP_SetScanProperty asked for (keep/remove colours, remove
// gray, rotate). Results are written as JPEG where the property's Save path and file-name rule
// say, and the notify callback is then delivered on the UI thread of the window whose handle was
// passed as user data (the program's callback touches controls directly). The licence query
// always refuses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DrariRen
{
    public static class DeviceWrapper
    {
        public delegate void AVISP_NOTIFY_CALLBACK(IntPtr hSPDevHndOut, ENUM_AVISP_NOTIFY_CODE enNotifyCodeOut, ENUM_AVIIP_EXCEPTION_CODE enExcCodeOut, ref ENUM_AVIIP_EXC_OPT enExcOpIn, string pImageDefParam1Out, string pImageDefParam2Out, IntPtr pUserDefParamOut, IntPtr pNewImgAttr1Out, IntPtr pNewImgAttr2Out, ENUM_AVIWRAPPERIP_PREVIEW_EXC_OPT enExcPreviewOut, IntPtr pResultConfig);
        public delegate EVENT_RETID AVISP_EVENT_NOTIFY_CALLBACK(EVENT_ID_EX iEvent, int iParam, IntPtr cbParam);
        public delegate void AVISP_SCAN_STATUS_CALLBACK(AVISCANAPI_STATUS_CODE cbCode, IntPtr cbData, IntPtr cbParam);

        public const string SCAN_PAGES_SETTING = "DRARIREN_SCAN_PAGES";
        // The callers set the three image-process slots alike except Rotate, which they set on
        // slot 2 only; the stand-in's one colour output follows slot 2.
        private const int IP_SLOT = 2;
        private const int BLANK_WIDTH = 1240, BLANK_HEIGHT = 1754;    // A4 at 150 dpi
        private const int WHITE = unchecked((int)0xFFFFFFFF);

        private static readonly IntPtr m_hDevice = new IntPtr(1);
        private static IntPtr m_pSourceCap = IntPtr.Zero;
        private static ST_SCAN_PROPERTY m_stProperty = ST_SCAN_PROPERTY.Create();
        private static AVISP_NOTIFY_CALLBACK m_cbNotify;
        private static IntPtr m_pUserParam = IntPtr.Zero;

        public static ENUM_AVISP_STATUS AviSP_InitEX(ENUM_AVISP_INIT_MODE enMode, ref ST_LOGIN_INFO stLoginInfo, string szAppName)
        {
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_DiscoverDevices(IntPtr pDeviceInfoList, ref int nNumDevices)
        {
            if (pDeviceInfoList != IntPtr.Zero)
            {
                ST_DEVICE_INFO stDevice = new ST_DEVICE_INFO();
                stDevice.szFriendlyName = "Stand-in Scanner";
                stDevice.fActive = true;
                Marshal.StructureToPtr(stDevice, pDeviceInfoList, false);
            }
            nNumDevices = 1;
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_OpenDevice(ref IntPtr hDevice, ref ST_DEVICE_INFO stDevice, AVISP_EVENT_NOTIFY_CALLBACK cbEvent, IntPtr pUserParam)
        {
            hDevice = m_hDevice;
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_CloseDevice(ref IntPtr hDevice)
        {
            hDevice = IntPtr.Zero;
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_GetDeviceCapability(IntPtr hDevice, ref ST_DEVICE_CAPABILITY stDeviceCap, ref ST_DEVICE_EXT_CAPABILITY stDeviceExtCap, ref ST_TWAIN_CAPABILITY stTwainCap, out IntPtr pButtonType)
        {
            if (m_pSourceCap == IntPtr.Zero)
            {
                SCANAPI_SOURCE_CAPABILITY stSourceCap = new SCANAPI_SOURCE_CAPABILITY();
                stSourceCap.lensinfo = new ST_LENS_INFO[1];
                stSourceCap.lensinfo[0].xyMaxScanSize.x = 8.27;
                stSourceCap.lensinfo[0].dbMaxPaperLength = 11.69;
                m_pSourceCap = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SCANAPI_SOURCE_CAPABILITY)));
                Marshal.StructureToPtr(stSourceCap, m_pSourceCap, false);
            }
            stDeviceCap.pSourceCaps = new IntPtr[5];
            stDeviceCap.pSourceCaps[0] = m_pSourceCap;
            pButtonType = IntPtr.Zero;
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_SetScanProperty(IntPtr hDevice, IntPtr pScanProperty, AVISP_NOTIFY_CALLBACK cbNotify, IntPtr pUserParam)
        {
            m_stProperty = (ST_SCAN_PROPERTY)Marshal.PtrToStructure(pScanProperty, typeof(ST_SCAN_PROPERTY));
            m_cbNotify = cbNotify;
            m_pUserParam = pUserParam;
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_StartScan(IntPtr hDevice, AVISP_SCAN_STATUS_CALLBACK cbStatus, IntPtr pUserParam)
        {
            ST_SCAN_PROPERTY stProperty = m_stProperty;
            AVISP_NOTIFY_CALLBACK cbNotify = m_cbNotify;
            IntPtr pNotifyParam = m_pUserParam;
            List<string> listPages = new List<string>();
            string szFolder = Environment.GetEnvironmentVariable(SCAN_PAGES_SETTING);
            if (!string.IsNullOrEmpty(szFolder))
            {
                string[] arFiles = Directory.GetFiles(szFolder);
                Array.Sort(arFiles, StringComparer.Ordinal);
                foreach (string szFile in arFiles)
                {
                    switch (Path.GetExtension(szFile).ToLowerInvariant())
                    {
                        case ".jpg": case ".jpeg": case ".png": case ".bmp": case ".gif": case ".tif": case ".tiff":
                            listPages.Add(szFile);
                            break;
                    }
                }
            }
            else
            {
                listPages.Add(null);
            }

            for (int i = 0; i < listPages.Count; i++)
            {
                Bitmap bmPage;
                if (listPages[i] == null)
                {
                    bmPage = new Bitmap(BLANK_WIDTH, BLANK_HEIGHT);
                    using (Graphics g = Graphics.FromImage(bmPage))
                    {
                        g.Clear(Color.White);
                    }
                }
                else
                {
                    bmPage = LoadImage(listPages[i]);
                }
                string szName = ProcessAndSave(bmPage, stProperty, i);
                Post(pNotifyParam, delegate () { Notify(cbNotify, pNotifyParam, ENUM_AVISP_NOTIFY_CODE.AVISP_NOTIFY_IP_IMAGE_DONE, szName); });
            }
            Post(pNotifyParam, delegate () { Notify(cbNotify, pNotifyParam, ENUM_AVISP_NOTIFY_CODE.AVISP_NOTIFY_IP_END, null); });
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static int AviSP_ReadImageAndIPProcess(IntPtr hDevice, string szImagePath)
        {
            if (!File.Exists(szImagePath))
            {
                return (int)ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
            }
            AVISP_NOTIFY_CALLBACK cbNotify = m_cbNotify;
            IntPtr pNotifyParam = m_pUserParam;
            string szName = ProcessAndSave(LoadImage(szImagePath), m_stProperty, 0);
            Post(pNotifyParam, delegate () { Notify(cbNotify, pNotifyParam, ENUM_AVISP_NOTIFY_CODE.AVISP_NOTIFY_IP_END, szName); });
            return (int)ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        public static ENUM_AVISP_STATUS AviSP_ECOControl(IntPtr hDevice, out uint nEnable, int nOperation)
        {
            nEnable = 0;
            return ENUM_AVISP_STATUS.AVISP_STATUS_OK;
        }

        // Licence stand-in: there is no registration data, so the query always fails.
        public static ENUM_AVISP_STATUS AviSP_GetCertificatePermission(StringBuilder sbData, out int nLength, ENUM_PERMISSION_DATA_TYPE enType)
        {
            nLength = 0;
            return ENUM_AVISP_STATUS.AVISP_STATUS_FAILED;
        }

        private static void Post(IntPtr pUserParam, MethodInvoker fn)
        {
            Control ctl = Control.FromHandle(pUserParam);
            if (ctl != null)
            {
                ctl.BeginInvoke(fn);
            }
            else
            {
                fn();
            }
        }

        private static void Notify(AVISP_NOTIFY_CALLBACK cbNotify, IntPtr pUserParam, ENUM_AVISP_NOTIFY_CODE enCode, string szName)
        {
            ENUM_AVIIP_EXC_OPT enExcOpt = 0;
            cbNotify(m_hDevice, enCode, 0, ref enExcOpt, szName, null, pUserParam, IntPtr.Zero, IntPtr.Zero, 0, IntPtr.Zero);
        }

        // Read through a stream (libgdiplus would open a path itself, past MONO_IOMAP) into a
        // 32 bpp copy, so the file is not left open.
        private static Bitmap LoadImage(string szPath)
        {
            using (FileStream fs = new FileStream(szPath, FileMode.Open, FileAccess.Read))
            using (Image img = Image.FromStream(fs))
            {
                return new Bitmap(img);
            }
        }

        // Applies slot IP_SLOT's processing, writes the JPEG and returns its name (no extension).
        private static string ProcessAndSave(Bitmap bmImage, ST_SCAN_PROPERTY stProperty, int nPage)
        {
            ST_IP_PROPERTY stIP = stProperty.stIPProperty[IP_SLOT];
            if (stIP.stAdvancedConfig.ColorRemoveRemain.nEnable == 1)
            {
                ColorRemoveRemain(bmImage, stIP.stAdvancedConfig.ColorRemoveRemain);
            }
            if (stIP.stAdvancedConfig.Rotate.nEnable == 1)
            {
                switch ((((int)stIP.stAdvancedConfig.Rotate.dValue % 360) + 360) % 360 / 90)
                {
                    case 1: bmImage.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                    case 2: bmImage.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                    case 3: bmImage.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                }
            }

            ST_FILE_NAME_RULE stRule = stProperty.stOtherConfig.stFileNameRule;
            string szName;
            if (stRule.enFileRuleType == ENUM_FILE_RULE_TYPE.AVISP_FILE_RULE_CUSTOM)
            {
                szName = stRule.szFileName + (stRule.nBeginNumericalOrder + nPage).ToString("D" + stRule.nDigitalCount);
            }
            else
            {
                szName = stRule.szFileName + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + (nPage + 1).ToString("D" + stRule.nDigitalCount);
            }

            ImageCodecInfo jpegCodec = null;
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == ImageFormat.Jpeg.Guid)
                {
                    jpegCodec = codec;
                }
            }
            EncoderParameters encoderParams = new EncoderParameters(1);
            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)(100 - stIP.stGeneralConfig.Save.unCompress));
            using (FileStream fs = new FileStream(stIP.stGeneralConfig.Save.szPath + szName + ".jpg", FileMode.Create))
            {
                bmImage.Save(fs, jpegCodec, encoderParams);
            }
            bmImage.Dispose();
            return szName;
        }

        // Each non-white pixel is neutral (black/gray ink, bits 1 and 16) or, when its chroma
        // reaches 48 / fSensitivity, a colour: red (bit 2), blue (bit 8) or another hue (no bit).
        // Keeping: pixels without a flagged bit become white. Removing: flagged colours become
        // white; with the gray bit, neutral pixels lighter than byGrayThd become white.
        private static void ColorRemoveRemain(Bitmap bmImage, ST_IP_COLOR_REMOVE_REMAIN stColor)
        {
            Rectangle rect = new Rectangle(0, 0, bmImage.Width, bmImage.Height);
            BitmapData data = bmImage.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] arPixels = new int[data.Stride / 4 * data.Height];
            Marshal.Copy(data.Scan0, arPixels, 0, arPixels.Length);
            for (int i = 0; i < arPixels.Length; i++)
            {
                int r = (arPixels[i] >> 16) & 0xFF, g = (arPixels[i] >> 8) & 0xFF, b = arPixels[i] & 0xFF;
                int nMax = Math.Max(r, Math.Max(g, b)), nMin = Math.Min(r, Math.Min(g, b));
                int nChroma = nMax - nMin;
                int nLight = (r * 299 + g * 587 + b * 114) / 1000;
                int nBits;
                if (nChroma * stColor.fSensitivity < 48)
                {
                    nBits = 1 | 16;
                }
                else
                {
                    double dHue;
                    if (nMax == r)
                        dHue = 60.0 * (g - b) / nChroma;
                    else if (nMax == g)
                        dHue = 60.0 * (b - r) / nChroma + 120;
                    else
                        dHue = 60.0 * (r - g) / nChroma + 240;
                    if (dHue < 0)
                        dHue += 360;
                    nBits = (dHue < 45 || dHue >= 300) ? 2 : (dHue >= 180 ? 8 : 0);
                }

                bool bWhite;
                if (stColor.nIsRemoving == 0)
                {
                    bWhite = (nBits & stColor.nColorFlag) == 0;
                }
                else
                {
                    bWhite = (nBits & stColor.nColorFlag & ~16) != 0 ||
                        ((nBits & stColor.nColorFlag & 16) != 0 && nLight > stColor.byGrayThd);
                }
                if (bWhite)
                {
                    arPixels[i] = WHITE;
                }
            }
            Marshal.Copy(arPixels, 0, data.Scan0, arPixels.Length);
            bmImage.UnlockBits(data);
        }
    }
}
