/*
 * Stand-in for the upload manager, <exe dir>\UploadMgr\UploadMgr.exe: in the real product a separate
 * program that uploads files to Google Drive and other services once the user has signed in. This
 * one answers UploadConnector's requests as UploadParam.cs defines them, through a window of class
 * UploadParam.UPLOAD_MANAGER_CLASS_NAME (MessageReceiver, served by the user32 stand-in), and
 * "uploads" each added file by copying it into the folder named by the environment variable
 * DRARIREN_UPLOAD_DIR (default: ~/DrariRenUpload). Signing in always succeeds and lasts until the
 * program ends; CLOSE_UPLOADMGR ends it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace DrariRen
{
    static class UploadMgr
    {
        private static MessageReceiver m_MsgRecv;
        private static ManualResetEvent m_Closed = new ManualResetEvent(false);
        private static bool m_bLogin;
        private static int m_nIndex;

        static void Main()
        {
            m_MsgRecv = new MessageReceiver(UploadParam.UPLOAD_MANAGER_CLASS_NAME);
            m_MsgRecv.m_wnd_custom_delegate = MsgRecv_WndProc;

            m_Closed.WaitOne();
            m_MsgRecv.Dispose();
        }

        /// <summary>
        /// Runs on the listening thread of the window: as a window procedure does, it answers each
        /// request before it returns, so the answer arrives while the connector's SendMessage is
        /// still running; CLOSE_UPLOADMGR ends Main.
        /// </summary>
        private static IntPtr MsgRecv_WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            if (msg == MessageReceiver.WM_COPYDATA)
            {
                COPYDATASTRUCT CDS = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
                if (CDS.dwData == (IntPtr)UploadParam.UPLOAD_REQUEST)
                {
                    UploadParam.RequestParam req = JsonConvert.DeserializeObject<UploadParam.RequestParam>(CDS.lpData);
                    if (req.enReqType == UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CLOSE_UPLOADMGR)
                    {
                        m_Closed.Set();
                    }
                    else
                    {
                        HandleRequest(req);
                    }
                }
            }
            return IntPtr.Zero;
        }

        private static void HandleRequest(UploadParam.RequestParam req)
        {
            UploadParam.ResponseParam rsp = new UploadParam.ResponseParam();
            rsp.szCurrCategory = req.szCategory;
            rsp.szCurrConfiguration = req.szConfiguration;
            switch (req.enReqType)
            {
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CATEGORY_LIST:
                    rsp.enRspType = UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_CATEGORY_LIST;
                    rsp.listProfiles = new List<string> { UploadParam.UPLOAD_GDRIVE_CATEGORY_NAME };
                    break;
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CONFIGURATION_LIST:
                    rsp.enRspType = UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_CONFIGURATION_LIST;
                    rsp.listProfiles = new List<string> { "Default" };
                    break;
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_TOKEN_STATUS:
                    rsp.enRspType = UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_TOKEN_STATUS;
                    rsp.bCheckToken = m_bLogin;
                    break;
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_LOGIN_ACCOUNT:
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CHANGE_ACCOUNT:
                    m_bLogin = true;
                    rsp.enRspType = UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_CHECK_ACCOUNT;
                    rsp.bCheckToken = rsp.bLogin = rsp.bChangeAccount = true;
                    break;
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_ADD_FILE:
                    string szFile = Encoding.Unicode.GetString(req.szFilePathName);
                    rsp.enRspType = UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_PROCESS_STATUS;
                    rsp.szCurrFileName = szFile;
                    try
                    {
                        string szDir = Environment.GetEnvironmentVariable("DRARIREN_UPLOAD_DIR");
                        if (string.IsNullOrEmpty(szDir))
                        {
                            szDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "DrariRenUpload");
                        }
                        Directory.CreateDirectory(szDir);
                        File.Copy(szFile, Path.Combine(szDir, Path.GetFileName(szFile.Replace('\\', '/'))), true);
                        rsp.enStatus = UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_UPLOADED;
                        rsp.nIndex = m_nIndex++;
                    }
                    catch (Exception ex)
                    {
                        rsp.enStatus = UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_ERROR;
                        rsp.szMessage = ex.Message;
                    }
                    break;
                case UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_NOTIFY_LAST:
                    rsp.enRspType = UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_PROCESS_STATUS;
                    rsp.enStatus = UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_ALL_DONE;
                    rsp.nParam = m_nIndex;
                    break;
                default:
                    // Start, stop, pause, resume and launch need no answer: files are copied at once.
                    return;
            }

            IntPtr hnd = MessageReceiver.FindWindow(req.szClassName, null);
            if (hnd == IntPtr.Zero)
            {
                return;
            }
            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_RESPONSE;
            // Non-ASCII is escaped so that the character count in cbData is also the byte count.
            CDS.lpData = JsonConvert.SerializeObject(rsp, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii });
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);
            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);
            Marshal.DestroyStructure(ptr, typeof(COPYDATASTRUCT));
            Marshal.FreeCoTaskMem(ptr);
        }
    }
}
