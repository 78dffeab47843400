/*
 * Drives a separate upload manager process through Win32 WM_COPYDATA messages that carry JSON
 * text. Each public request finds the manager's window, launching the executable under currPath if
 * needed. It then serializes an UploadParam.RequestParam tagged UPLOAD_REQUEST, sends it
 * synchronously and frees the native buffer. Replies tagged UPLOAD_RESPONSE come back through
 * MsgRecv_WndProc, which stores lists and account flags in fields or forwards progress to the
 * constructor's callback. The query methods clear their field before sending, then block while a
 * helper thread polls that field until it is set or a fixed number of sleeps runs out.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace DrariRen
{
    public class UploadConnector
    {
        /// <summary>
        /// The callback receives a state code from the UPLOAD_STATE_* fields, and the meaning of
        /// val and msg depends on it: a progress value, the uploaded file's index, or the error
        /// code cast to int, as MsgRecv_WndProc chooses.
        /// </summary>
        public delegate void UPLOADER_CALLBACK(int state, int val, string msg);

        /// <summary>
        /// The same value is passed to the MessageReceiver as its name and sent as szClassName in
        /// every request built by createRequestParam, so changing it changes both.
        /// </summary>
        public static String MY_CLASS_NAME = "DAII_PLUS_UPLOAD_CONNECTOR";

        /// <summary>
        /// These state codes go in the callback's first argument; they are static fields rather
        /// than constants, so they cannot be used as switch case labels.
        /// </summary>
        public static int UPLOAD_STATE_FILE_PROGRESSING = 0;
        public static int UPLOAD_STATE_FILE_UPLOADED = 1;
        public static int UPLOAD_STATE_ALL_DONE = 2;
        public static int UPLOAD_STATE_CONFIG_CHANGED = 3;
        public static int UPLOAD_STATE_ERROR = 4;


        /// <summary>
        /// May be null; every use in MsgRecv_WndProc checks it first, and a reply that would be
        /// forwarded is dropped when it is null.
        /// </summary>
        private UPLOADER_CALLBACK m_cbUploadState;

        /// <summary>
        /// Field initializers run before the constructor body, and statics are set before any
        /// instance exists, so MY_CLASS_NAME already holds its value when this receiver is built.
        /// </summary>
        private MessageReceiver m_MsgRecv = new MessageReceiver(MY_CLASS_NAME);

        /// <summary>
        /// Only MsgRecv_WndProc fills these, from CATEGORY_LIST and CONFIGURATION_LIST replies;
        /// getCategoryList and getConfigList null them before sending and poll for a non-null
        /// value, so null means no reply yet.
        /// </summary>
        private string[] szCategoryList;
        private string[] szConfigList;

        /// <summary>
        /// MsgRecv_WndProc writes these reply flags, and GetAccountStatus, LogIn and ChangeAccount
        /// poll them; m_bReceiveMsg records that a token status reply arrived at all, which lets a
        /// false status end the wait early.
        /// </summary>
        private bool m_bTokenStatus;
        private bool m_bLogin;
        private bool m_bChangeAccount;
        public bool m_bReceiveMsg;

        /// <summary>
        /// The directory prefix is joined to the manager's file name by plain concatenation, so it
        /// needs a trailing separator; the empty default resolves the name against the working
        /// directory.
        /// </summary>
        public string currPath = "";


        /// <summary>
        /// Hooks MsgRecv_WndProc into the receiver so replies reach this instance; cb may be null.
        /// </summary>
        public UploadConnector(UPLOADER_CALLBACK cb)
        {
            m_cbUploadState = cb;

            m_MsgRecv.m_wnd_custom_delegate = new MessageReceiver.WndProc(MsgRecv_WndProc);
        }

        /// <summary>
        /// Handles only WM_COPYDATA messages tagged UPLOAD_RESPONSE: the JSON text is deserialized,
        /// and its enRspType selects which field to set or which callback state to raise. Every
        /// message, handled or not, returns zero.
        /// </summary>
        private IntPtr MsgRecv_WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            if (msg == MessageReceiver.WM_COPYDATA)
            {
                COPYDATASTRUCT CDS = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));

                // The tag is cast to IntPtr because dwData is pointer-sized, so this compares
                // numbers and not pointers.
                if (CDS.dwData == (IntPtr)UploadParam.UPLOAD_RESPONSE)
                {
                    UploadParam.ResponseParam responseParam = JsonConvert.DeserializeObject<UploadParam.ResponseParam>(CDS.lpData);

                    // Replies of type LOGIN_ACCOUNT or CHANGE_ACCOUNT match none of the branches
                    // below and are ignored.
                    if (responseParam.enRspType == UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_CATEGORY_LIST)
                    {
                        // Assigning a non-null array here is what ends the polling loop in
                        // getCategoryList.
                        szCategoryList = responseParam.listProfiles.ToArray();
                    }
                    else if (responseParam.enRspType == UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_CONFIGURATION_LIST)
                    {
                        szConfigList = responseParam.listProfiles.ToArray();
                    }
                    else if (responseParam.enRspType == UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_NOTIFY_CONFIGURATION_CHANGED)
                    {
                        if (m_cbUploadState != null)
                        {
                            m_cbUploadState(UploadConnector.UPLOAD_STATE_CONFIG_CHANGED, 0, "");
                        }
                    }
                    else if (responseParam.enRspType == UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_PROCESS_STATUS)
                    {
                        if (m_cbUploadState != null)
                        {
                            // Example of the mapping: an UPLOADED status calls back with state 1
                            // and nIndex as val, while an ERROR status with PRINT_FAIL calls back
                            // with state 4 and val 3.
                            if (responseParam.enStatus == UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_GOING)
                            {
                                m_cbUploadState(UploadConnector.UPLOAD_STATE_FILE_PROGRESSING, responseParam.nParam, responseParam.szMessage);
                            }
                            else if (responseParam.enStatus == UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_UPLOADED)
                            {
                                m_cbUploadState(UploadConnector.UPLOAD_STATE_FILE_UPLOADED, responseParam.nIndex, responseParam.szMessage);
                            }
                            else if (responseParam.enStatus == UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_ALL_DONE)
                            {
                                m_cbUploadState(UploadConnector.UPLOAD_STATE_ALL_DONE, responseParam.nParam, responseParam.szMessage);
                            }
                            else if (responseParam.enStatus == UploadParam.ENUM_PROGRESS_STATUS.PROGRESS_STATUS_ERROR)
                            {
                                m_cbUploadState(UploadConnector.UPLOAD_STATE_ERROR, (int)responseParam.enCode, responseParam.szMessage);
                            }
                        }
                    }
                    else if (responseParam.enRspType == UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_TOKEN_STATUS)
                    {
                        // m_bReceiveMsg is set even when bCheckToken is false, so GetAccountStatus
                        // stops waiting on either answer.
                        m_bReceiveMsg = true;
                        m_bTokenStatus = responseParam.bCheckToken;
                    }
                    else if (responseParam.enRspType == UploadParam.ENUM_UPLOAD_RSP_TYPE.UPLOAD_RSP_CHECK_ACCOUNT)
                    {
                        // Both flags come from bCheckToken, so a false value leaves LogIn and
                        // ChangeAccount polling until their limits run out.
                        m_bLogin = responseParam.bCheckToken;
                        m_bChangeAccount = responseParam.bCheckToken;
                    }
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the manager's window handle, or IntPtr.Zero when no window is found. If the
        /// window is absent and the executable exists, it starts the process and looks for the
        /// window every 100 ms; i runs from 0 to 30, so there are at most 31 checks, about 3.1 s. A
        /// failure to start the process is caught and also yields IntPtr.Zero.
        /// </summary>
        private IntPtr getUploadMgrHnd()
        {
            IntPtr hnd = MessageReceiver.FindWindow(UploadParam.UPLOAD_MANAGER_CLASS_NAME, null);
            if (hnd == IntPtr.Zero)
            {
                if (System.IO.File.Exists(currPath + UploadParam.UPLOAD_MANAGER_APP_NAME))
                {
                    try
                    {
                        Process.Start(currPath + UploadParam.UPLOAD_MANAGER_APP_NAME);

                        for (int i = 0; ; i++)
                        {
                            Thread.Sleep(100);
                            hnd = MessageReceiver.FindWindow(UploadParam.UPLOAD_MANAGER_CLASS_NAME, null);
                            if (hnd != IntPtr.Zero)
                            {
                                break;
                            }

                            if (i == 30)
                            {
                                break;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }

            return hnd;
        }

        /// <summary>
        /// Every request starts with this instance's class name, an empty category and
        /// configuration, and no file path; callers overwrite only the fields their request uses.
        /// </summary>
        private UploadParam.RequestParam createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE type)
        {
            return new UploadParam.RequestParam()
            {
                szClassName = UploadConnector.MY_CLASS_NAME,
                enReqType = type,
                szCategory = "",
                szConfiguration = "",
                szFilePathName = null
            };
        }

        /// <summary>
        /// Returns null when the manager cannot be reached or when no category list arrives within
        /// 30 polls of 100 ms, about 3 s.
        /// </summary>
        public String[] getCategoryList()
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return null;
            }

            // Cleared before SendMessage, so a reply that arrives during the call is kept and the
            // poll below ends at once.
            szCategoryList = null;

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            // Requests are tagged UPLOAD_REQUEST (1), and MsgRecv_WndProc accepts replies only
            // when they are tagged UPLOAD_RESPONSE (2).
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CATEGORY_LIST);

            // Indented formatting only adds whitespace to the JSON text, and cbData follows the
            // string's character count.
            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            // The struct is copied into unmanaged memory because SendMessage takes its address as
            // lParam; the buffer is freed only after the reply wait.
            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            // SendMessage does not return until the receiving window procedure has processed the
            // message, so the buffer has to stay allocated until this call returns.
            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);


            // The calling thread blocks on the event while a worker thread polls; the event has no
            // timeout of its own, so the wait lasts exactly as long as the worker's loop.
            ManualResetEvent mre = new ManualResetEvent(false);
            new Thread(() =>
            {
                var waitCount = 0;
                // waitCount++ < 30 allows at most 30 sleeps; a non-null list short-circuits the
                // test before the counter moves.
                while (szCategoryList == null && waitCount++ < 30)
                {
                    System.Threading.Thread.Sleep(100);
                }
                mre.Set();
            }).Start();

            mre.WaitOne();
            mre.Dispose();

            Marshal.FreeCoTaskMem(ptr);

            // Null if no reply came in time; otherwise the array copied from listProfiles.
            return szCategoryList;
        }


        /// <summary>
        /// Same flow as getCategoryList with szCategoryIn added to the request, but the poll sleeps
        /// 1 s up to 10 times, so it waits about 10 s for the configuration list.
        /// </summary>
        public String[] getConfigList(String szCategoryIn)
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return null;
            }

            szConfigList = null;

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CONFIGURATION_LIST);
            param.szCategory = szCategoryIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);


            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            ManualResetEvent mre = new ManualResetEvent(false);
            new Thread(() =>
            {
                var waitCount = 0;
                while (szConfigList == null && waitCount++ < 10)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                mre.Set();
            }).Start();

            mre.WaitOne();
            mre.Dispose();

            Marshal.FreeCoTaskMem(ptr);

            return szConfigList;
        }

        /// <summary>
        /// Sends the category and configuration to launch and returns without waiting for any
        /// reply; it does nothing when the manager cannot be found or started.
        /// </summary>
        public void launchConfig(String szCategoryIn, String szConfigIn)
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_LAUNCH_CONFIGURATION);
            param.szCategory = szCategoryIn;
            param.szConfiguration = szConfigIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }

        /// <summary>
        /// Sends only the request type and returns as soon as SendMessage does; no reply is awaited
        /// here.
        /// </summary>
        public void startUploadProcess()
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_START_PROCESS);

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }

        /// <summary>
        /// Same shape as startUploadProcess, differing only in the request type; the pause and
        /// resume methods below follow the same pattern.
        /// </summary>
        public void stopUploadProcess()
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_STOP_PROCESS);

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }

        /// <summary>
        /// Releases only the message receiver; the class does not implement IDisposable, so callers
        /// have to invoke this explicitly.
        /// </summary>
        public void Dispose()
        {
            m_MsgRecv.Dispose();
        }


        public void pauseUploadProcess()
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_PAUSE_PROCESS);

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }

        public void resumeUploadProcess()
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_RESUME_PROCESS);

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }

        /// <summary>
        /// Sends one file path with its category and configuration, then returns without waiting;
        /// it does nothing if the manager is unreachable.
        /// </summary>
        public void addFile(String szFileName, String szCategoryIn, String szConfigIn)
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_ADD_FILE);
            // The path becomes UTF-16 bytes, which Json.NET writes as a base64 string, so the JSON
            // carries base64 text rather than the path itself.
            param.szFilePathName = Encoding.Unicode.GetBytes(szFileName);
            param.szCategory = szCategoryIn;
            param.szConfiguration = szConfigIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }

        /**
         * 指定哪一个Category是最后一个文件的提交者
         */
        public void itsLast(String szCategoryIn)
        {
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            // Only the category is filled in; the configuration stays empty from
            // createRequestParam.
            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_NOTIFY_LAST);
            param.szCategory = szCategoryIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }


        /**
         * token账户状态
         */
        public bool GetAccountStatus(String szCategoryIn)
        {
            // Returns true only when a TOKEN_STATUS reply with bCheckToken true arrives within 50
            // polls of 100 ms, about 5 s; an unreachable manager, a false reply or no reply all
            // give false.
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return false;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_TOKEN_STATUS);
            param.szCategory = szCategoryIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            // Cleared before sending, as a reply can arrive while SendMessage is still running.
            m_bReceiveMsg = false;
            m_bTokenStatus = false;

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            ManualResetEvent mre = new ManualResetEvent(false);
            new Thread(() =>
            {
                var waitCount = 0;
                // A false reply ends the loop through m_bReceiveMsg rather than m_bTokenStatus;
                // the loop also stops when either flag is set or after 50 sleeps.
                while (!m_bTokenStatus && waitCount++ < 50 && !m_bReceiveMsg)
                {
                    System.Threading.Thread.Sleep(100);
                }
                mre.Set();
            }).Start();

            mre.WaitOne();
            mre.Dispose();


            Marshal.FreeCoTaskMem(ptr);

            return m_bTokenStatus;
        }


        /**
       * Login
       */
        public bool LogIn(String szCategoryIn)
        {
            // Waits up to 120 polls of 1 s, about 2 minutes, for a CHECK_ACCOUNT reply with
            // bCheckToken true. A false reply does not end the wait, so a failed login returns
            // false only after the full time.
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return false;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_LOGIN_ACCOUNT);
            param.szCategory = szCategoryIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            // Reset before sending so that a reply arriving during SendMessage is kept;
            // CHECK_ACCOUNT replies also set m_bChangeAccount at the same time.
            m_bLogin = false;

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            ManualResetEvent mre = new ManualResetEvent(false);
            new Thread(() =>
            {
                var waitCount = 0;
                while ( !m_bLogin && waitCount++ < 120)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                mre.Set();
            }).Start();

            mre.WaitOne();
            mre.Dispose();


            Marshal.FreeCoTaskMem(ptr);

            return m_bLogin;
        }


        /**
       * ChangeAccount
       */
        public bool ChangeAccount(String szCategoryIn)
        {
            // Same pattern as LogIn with a 60 s limit, and it is ended by the same CHECK_ACCOUNT
            // reply, which sets m_bLogin and m_bChangeAccount together.
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return false;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CHANGE_ACCOUNT);
            param.szCategory = szCategoryIn;

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            m_bChangeAccount = false;

            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            ManualResetEvent mre = new ManualResetEvent(false);
            new Thread(() =>
            {
                var waitCount = 0;
                while (!m_bChangeAccount && waitCount++ < 60)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                mre.Set();
            }).Start();

            mre.WaitOne();
            mre.Dispose();

            Marshal.FreeCoTaskMem(ptr);

            return m_bChangeAccount;
        }

        /**
         * 关闭服务
         */
        public void CloseUpload()
        {
            // If the manager is not running, getUploadMgrHnd starts it before this request is
            // sent.
            IntPtr hnd = getUploadMgrHnd();
            if (hnd == IntPtr.Zero)
            {
                return;
            }

            COPYDATASTRUCT CDS = new COPYDATASTRUCT();
            CDS.dwData = (IntPtr)UploadParam.UPLOAD_REQUEST;

            UploadParam.RequestParam param = createRequestParam(UploadParam.ENUM_UPLOAD_REQ_TYPE.UPLOAD_REQ_CLOSE_UPLOADMGR);

            CDS.lpData = JsonConvert.SerializeObject(param, Formatting.Indented);
            CDS.cbData = CDS.lpData.Length + 1;

            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(CDS));
            Marshal.StructureToPtr(CDS, ptr, false);

            // No reply is awaited; the method returns once the manager's window procedure has
            // handled the message.
            MessageReceiver.SendMessage(hnd, MessageReceiver.WM_COPYDATA, IntPtr.Zero, ptr);

            Marshal.FreeCoTaskMem(ptr);
        }
    }
}
