/*
 * Defines the shared vocabulary for the JSON messages exchanged with the upload manager: its
 * window class and executable names, category name strings, the dwData tags that separate requests
 * from responses, and the enums and data classes that Json.NET serializes. UploadConnector builds
 * RequestParam objects from this class and reads ResponseParam objects back.
 */
using System;
using System.Collections.Generic;

namespace DrariRen
{
    class UploadParam
    {
        public static String UPLOAD_MANAGER_CLASS_NAME = "Belmeza Upload Manager";
        public static String UPLOAD_MANAGER_APP_NAME = "UploadMgr.exe";
        public static String UPLOAD_EMAIL_CATEGORY_NAME = "Email";
        public static String UPLOAD_DROPBOX_CATEGORY_NAME = "DropBox";
        public static String UPLOAD_GDRIVE_CATEGORY_NAME = "GoogleDrive";
        public static String UPLOAD_PRINT_CATEGORY_NAME = "Print";
        public static String UPLOAD_EVERNOTE_CATEGORY_NAME = "Evernote";
        public static String UPLOAD_FTP_CATEGORY_NAME = "FTP";

        /// <summary>
        /// Placed in COPYDATASTRUCT.dwData; UploadConnector sends 1 and accepts replies only when
        /// the tag is 2.
        /// </summary>
        public static int UPLOAD_REQUEST = 1;
        public static int UPLOAD_RESPONSE = 2;

        /// <summary>
        /// Json.NET writes enums as their integer values by default, so member order defines the
        /// wire format: UPLOAD_REQ_ADD_FILE is 7 and UPLOAD_REQ_CLOSE_UPLOADMGR is 12, and
        /// inserting a member shifts every later value.
        /// </summary>
        public enum ENUM_UPLOAD_REQ_TYPE
        {
            UPLOAD_REQ_CATEGORY_LIST,
            UPLOAD_REQ_CONFIGURATION_LIST,
            UPLOAD_REQ_LAUNCH_CONFIGURATION,
            UPLOAD_REQ_START_PROCESS,
            UPLOAD_REQ_STOP_PROCESS,
            UPLOAD_REQ_PAUSE_PROCESS,
            UPLOAD_REQ_RESUME_PROCESS,
            UPLOAD_REQ_ADD_FILE,

            UPLOAD_REQ_NOTIFY_LAST,

            UPLOAD_REQ_TOKEN_STATUS,  //token账户验证

            UPLOAD_REQ_LOGIN_ACCOUNT,  //万能服务器账户登录

            UPLOAD_REQ_CHANGE_ACCOUNT,  //账户变更

            UPLOAD_REQ_CLOSE_UPLOADMGR  //关闭扫描服务
        }

        /// <summary>
        /// The same ordinal rule applies here: UPLOAD_RSP_CHECK_ACCOUNT is 7, and UploadConnector
        /// dispatches on these numbers after deserializing.
        /// </summary>
        public enum ENUM_UPLOAD_RSP_TYPE
        {
            UPLOAD_RSP_CATEGORY_LIST,
            UPLOAD_RSP_CONFIGURATION_LIST,
            UPLOAD_RSP_NOTIFY_CONFIGURATION_CHANGED,
            UPLOAD_RSP_PROCESS_STATUS,

            UPLOAD_RSP_TOKEN_STATUS,  //token账户状态

            UPLOAD_RSP_LOGIN_ACCOUNT,   //登录账户状态

            UPLOAD_RSP_CHANGE_ACCOUNT,   //账户变更状态

            UPLOAD_RSP_CHECK_ACCOUNT  //账户状态 
        }

        /// <summary>
        /// PROGRESS_STATUS_ALL_DONE is 0, the enum's default, so a reply whose enStatus is absent
        /// from the JSON reads as all done.
        /// </summary>
        public enum ENUM_PROGRESS_STATUS
        {
            PROGRESS_STATUS_ALL_DONE,
            PROGRESS_STATUS_GOING,
            PROGRESS_STATUS_UPLOADED,
            PROGRESS_STATUS_ERROR,
        }
        /// <summary>
        /// Forwarded to the callback as (int)enCode, so ERROR_CODE_PRINT_FAIL reaches it as 3.
        /// </summary>
        public enum ENUM_ERROR_CODE
        {
            ERROR_CODE_SUCCESS,
            ERROR_CODE_NO_PDF_TOOL,
            ERROR_CODE_NO_PRINTER_DRIVER,
            ERROR_CODE_PRINT_FAIL,
        }

        /// <summary>
        /// Property names become JSON keys, so renaming one changes the request format;
        /// szFilePathName holds UTF-16 bytes and is serialized as base64.
        /// </summary>
        public class RequestParam
        {
            public string szClassName { get; set; }
            public ENUM_UPLOAD_REQ_TYPE enReqType { get; set; }
            public string szCategory { get; set; }
            public string szConfiguration { get; set; }
            public byte[] szFilePathName { get; set; }
        }

        /// <summary>
        /// Deserialized from the reply text; properties missing from the JSON keep their defaults,
        /// such as false, 0 or null.
        /// </summary>
        public class ResponseParam
        {
            public ENUM_UPLOAD_RSP_TYPE enRspType { get; set; }
            public string szCurrCategory { get; set; }
            public string szCurrConfiguration { get; set; }
            public IList<string> listProfiles { get; set; }
            public ENUM_PROGRESS_STATUS enStatus { get; set; }
            public string szCurrFileName { get; set; }
            public int nParam { get; set; }
            public int nIndex { get; set; }
            public ENUM_ERROR_CODE enCode { get; set; }
            public string szMessage { get; set; }

            public bool bCheckToken {get; set;}  //token状态、用来判断是否添加token账户

            public bool bLogin { get; set; }    //检查扫描服务器账户登录

            public bool bChangeAccount { get; set; }  //账户是否变更
        }
    }
}
