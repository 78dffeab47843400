// Stand-in for the scanner SDK, which this machine lacks: the SDK's structs and enums, declared
// only as far as the program uses them (member names as the callers write them; the names of the
// nested struct types and all numeric values are the stand-in's own). They pass through
// Marshal.SizeOf/StructureToPtr/PtrToStructure in the callers, so every one marshals.
using System;
using System.Runtime.InteropServices;

namespace DrariRen
{
    public enum ENUM_AVISP_STATUS
    {
        AVISP_STATUS_OK = 0,
        AVISP_STATUS_SUCCESS = 0,
        AVISP_SUCCESS = 0,
        AVISP_STATUS_FAILED = 1
    }

    public enum ENUM_AVISP_NOTIFY_CODE
    {
        AVISP_NOTIFY_IP_IMAGE_DONE = 1,
        AVISP_NOTIFY_IP_END = 2
    }

    public enum ENUM_AVIIP_EXCEPTION_CODE
    {
    }

    public enum ENUM_AVIIP_EXC_OPT
    {
    }

    public enum ENUM_AVIWRAPPERIP_PREVIEW_EXC_OPT
    {
    }

    public enum EVENT_ID_EX
    {
        EVENTID_EX_Button = 1,
        EVENTID_EX_PaperDetected = 2
    }

    public enum EVENT_RETID
    {
        EVENTRET_Stop = 0
    }

    public enum AVISCANAPI_STATUS_CODE
    {
        AVISCANAPI_STATUS_NO_CALIBRATION_DATA = 1
    }

    // Index into ST_DEVICE_CAPABILITY.pSourceCaps (0..4); no value is named by the program.
    public enum ENUM_AVISP_SCAN_SOURCE
    {
    }

    public enum ENUM_AVISP_INIT_MODE
    {
        AVISP_MODE_DRIVER = 0
    }

    public enum ENUM_DUPLEX
    {
        AVISP_DUPLEX_FRONT = 0
    }

    public enum ENUM_AVISP_SCAN_MODE
    {
        AVISP_SCAN_MODE_AUTO = 0,
        AVISP_SCAN_MODE_COLOR = 1
    }

    public enum ENUM_AVIIP_IMG_FORMAT
    {
        AVIIP_IMG_FORMAT_JPEG = 0
    }

    public enum ENUM_FILE_RULE_TYPE
    {
        AVISP_FILE_RULE_DATE = 0,
        AVISP_FILE_RULE_CUSTOM = 1
    }

    public enum ENUM_PERMISSION_DATA_TYPE
    {
        AVISP_DATA_TYPE_REGINFO = 0
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_LOGIN_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szIP;
        public int nPort;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szAccount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szPassword;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_DEVICE_ID
    {
        public ushort wVID;
        public ushort wPID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ST_DEVICE_INFO
    {
        public ST_DEVICE_ID stDeviceId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szFriendlyName;
        public bool fActive;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_DEVICE_CAPABILITY
    {
        // Pointers to SCANAPI_SOURCE_CAPABILITY, one slot per scan source; IntPtr.Zero when absent.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public IntPtr[] pSourceCaps;
    }

    // Opaque to the program: only declared, marshalled and passed by ref.
    [StructLayout(LayoutKind.Sequential)]
    public struct ST_DEVICE_EXT_CAPABILITY
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_TWAIN_CAPABILITY
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_SCAN_CAPS
    {
        public int BackwardEjectPaper;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_XY_SIZE
    {
        public double x;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_LENS_INFO
    {
        public ST_XY_SIZE xyMaxScanSize;    // inch
        public double dbMaxPaperLength;     // inch
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SCANAPI_SOURCE_CAPABILITY
    {
        public ST_SCAN_CAPS scan_caps;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public ST_LENS_INFO[] lensinfo;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_SCAN_AREA
    {
        public double dInch_Left;
        public double dInch_Top;
        public double dInch_Right;
        public double dInch_Bottom;
    }

    // The small switches and values of the image-process tree.
    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_ENABLE
    {
        public int nEnable;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_INT_VALUE
    {
        public int nEnable;
        public int nValue;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_DOUBLE_VALUE
    {
        public int nEnable;
        public double dValue;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_RGB
    {
        public int nRed;
        public int nGreen;
        public int nBlue;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_COLOR_RANGE
    {
        public ST_IP_RGB stMinDetectColor;
        public ST_IP_RGB stMaxDetectColor;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_AUTO_CROP_DESKEW
    {
        public int nEnableAutoCrop;
        public int nEnableAutoDeskew;
        public ST_IP_COLOR_RANGE ColorDetectRange;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_BORDER_FILL
    {
        public int nEnable;
        public int nAutoColorFill;
        public double fReduce;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_SHARPEN
    {
        public int nEnable;
        public int nWeight;
        public int nRadius;
    }

    // nColorFlag bits: 1 black, 2 red, 8 blue (the program's colour menu items in order), 16 gray.
    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_COLOR_REMOVE_REMAIN
    {
        public int nEnable;
        public int nIsRemoving;     // 0 keep the flagged colours, 1 remove them
        public double fSensitivity;
        public int nColorFlag;
        public byte byGrayThd;      // gray lighter than this becomes white
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_ADVANCED_CONFIG
    {
        public ST_IP_AUTO_CROP_DESKEW AutoCropAndDeskew;
        public ST_IP_BORDER_FILL BorderFill;
        public ST_IP_INT_VALUE DetectBlankPage;
        public ST_IP_ENABLE AutoEnhance;
        public ST_IP_SHARPEN Sharpen;
        public ST_IP_COLOR_REMOVE_REMAIN ColorRemoveRemain;
        public ST_IP_DOUBLE_VALUE Rotate;   // dValue in degrees, clockwise
        public ST_IP_ENABLE Barcode;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_BASIC_CONFIG
    {
        public ST_IP_INT_VALUE Brightness;
        public ST_IP_INT_VALUE Contrast;
        public ST_IP_DOUBLE_VALUE Gamma;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ST_IP_SAVE
    {
        public int nEnable;
        public ENUM_AVIIP_IMG_FORMAT enImgFormat;
        public int unCompress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPath;
        public ST_IP_ENABLE Recognition;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_GENERAL_CONFIG
    {
        public ST_IP_SAVE Save;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_IP_PROPERTY
    {
        public ST_IP_GENERAL_CONFIG stGeneralConfig;
        public ST_IP_BASIC_CONFIG stBasicConfig;
        public ST_IP_ADVANCED_CONFIG stAdvancedConfig;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ST_FILE_NAME_RULE
    {
        public ENUM_FILE_RULE_TYPE enFileRuleType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szFileName;
        public int nDigitalCount;
        public int nBeginNumericalOrder;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_OTHER_CONFIG
    {
        public ST_FILE_NAME_RULE stFileNameRule;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ST_SCAN_PROPERTY
    {
        public ENUM_AVISP_SCAN_SOURCE enScanSource;
        public ENUM_DUPLEX enDuplex;
        public byte bEjectDirection;
        public ST_SCAN_AREA stScanArea;
        public int unDetectPaperSec;
        public ENUM_AVISP_SCAN_MODE enScanMode;
        public int unScanCount;
        public int unBottomUp;
        public int bAutoScan;
        public int bIDAlign;
        public int wCaptureType;
        public int bSingleID;
        public int unDpi;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public ST_IP_PROPERTY[] stIPProperty;
        public ST_OTHER_CONFIG stOtherConfig;

        public static ST_SCAN_PROPERTY Create()
        {
            ST_SCAN_PROPERTY stProperty = new ST_SCAN_PROPERTY();
            stProperty.stIPProperty = new ST_IP_PROPERTY[3];
            return stProperty;
        }
    }
}
