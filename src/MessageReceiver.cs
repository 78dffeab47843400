/*
 * Creates a hidden window through the Win32 API and routes every message sent to it through
 * CustomWndProc. That procedure first hands the message to an optional caller-supplied delegate,
 * then returns the DefWindowProcW result. The constructor registers a window class under the given
 * name and creates a zero-sized, style-less top-level window of that class. Dispose destroys the
 * window before unregistering the class. The static FindWindow and SendMessage imports serve the
 * sending side, which looks the window up by class name.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;

namespace DrariRen
{
    /// <summary>
    /// Owns one hidden message-only style window registered under the class name given to the
    /// constructor; other processes can find it with FindWindow by that name and send it messages,
    /// and Dispose destroys it and unregisters its class.
    /// </summary>
    public class MessageReceiver : IDisposable
    {
        // メッセージ定義
        static public int WM_ACTIVATE = 0x0006;
        static public int WM_CLOSE = 0x0010;
        /// <summary>
        /// For WM_COPYDATA, lParam points to a COPYDATASTRUCT, and its data is valid only while the
        /// SendMessage call is running.
        /// </summary>
        static public int WM_COPYDATA = 0x004A;

        #region SendMessage
        /// <summary>
        /// Returns IntPtr.Zero when no window matches the class or window name.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        public static extern IntPtr FindWindow(
            string lpClassName,
            string lpWindowName);

        /// <summary>
        /// Blocks until the window procedure on the receiving window's thread returns.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(
            IntPtr hWnd,
            int Msg,
            IntPtr wParam,
            IntPtr lParam);
        #endregion

        #region CreateWindow
        /// <summary>
        /// RegisterClassW fails with this error when the name is already registered. The
        /// constructor accepts that case and reuses the existing class.
        /// </summary>
        private const int ERROR_CLASS_ALREADY_EXISTS = 1410;

        public delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Field order and Unicode strings must match the native WNDCLASSW, because RegisterClassW
        /// reads it field by field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WNDCLASS
        {
            public uint style;
            public IntPtr lpfnWndProc;
            public int cbClsExtra;
            public int cbWndExtra;
            public IntPtr hInstance;
            public IntPtr hIcon;
            public IntPtr hCursor;
            public IntPtr hbrBackground;
            [MarshalAs(UnmanagedType.LPWStr)] public string lpszMenuName;
            [MarshalAs(UnmanagedType.LPWStr)] public string lpszClassName;
        }

        [DllImport("user32.dll", EntryPoint = "RegisterClassW", SetLastError = true)]
        private static extern ushort RegisterClassW([In] ref WNDCLASS lpWndClass);

        [DllImport("user32.dll", EntryPoint = "UnregisterClassW", SetLastError = true)]
        private static extern bool UnregisterClassW(
            [MarshalAs(UnmanagedType.LPWStr)] string lpClassName,
            IntPtr hInstance);

        [DllImport("user32.dll", EntryPoint = "CreateWindowExW", SetLastError = true)]
        private static extern IntPtr CreateWindowExW(
            uint dwExStyle,
            [MarshalAs(UnmanagedType.LPWStr)] string lpClassName,
            [MarshalAs(UnmanagedType.LPWStr)] string lpWindowName,
            uint dwStyle,
            int x,
            int y,
            int nWidth,
            int nHeight,
            IntPtr hWndParent,  // <-- IntPtr.Zero を渡す
            IntPtr hMenu,
            IntPtr hInstance,
            IntPtr lpParam);

        [DllImport("user32.dll", EntryPoint = "DefWindowProcW", SetLastError = true)]
        private static extern IntPtr DefWindowProcW(
            IntPtr hWnd,
            uint msg,
            IntPtr wParam,
            IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "DestroyWindow", SetLastError = true)]
        private static extern bool DestroyWindow(IntPtr hWnd);
        #endregion

        private bool m_disposed = false;
        private IntPtr m_hwnd;
        private string m_class_name;
        /// <summary>
        /// Kept in a field so the garbage collector cannot collect the delegate while native code
        /// still calls through its function pointer.
        /// </summary>
        private WndProc m_wnd_proc_delegate;
        /// <summary>
        /// Called for every message before default processing. Its return value is ignored.
        /// </summary>
        public WndProc m_wnd_custom_delegate;
        #region IDisposable 実装

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                // Set first, so a second Dispose call does nothing.
                m_disposed = true;

                if (m_hwnd != IntPtr.Zero)
                {
                    DestroyWindow(m_hwnd);
                    m_hwnd = IntPtr.Zero;
                }
                // Unregistered so that a later receiver of the same name registers its own
                // procedure instead of this instance's, which may be collected by then.
                UnregisterClassW(m_class_name, IntPtr.Zero);
            }
        }

        #endregion

        /// <summary>
        /// Rejects a null or empty name. The window is created at 0,0 with zero size and no style,
        /// so it is never shown, and it takes the class name as its title too.
        /// </summary>
        public MessageReceiver(string class_name)
        {
            if (class_name == null)
            {
                throw new Exception("class_name is null");
            }
            if (class_name == string.Empty)
            {
                throw new Exception("class_name is empty");
            }

            m_wnd_proc_delegate = CustomWndProc;
            m_class_name = class_name;

            WNDCLASS wind_class = new WNDCLASS();
            wind_class.lpszClassName = class_name;
            wind_class.lpfnWndProc =
                Marshal.GetFunctionPointerForDelegate(m_wnd_proc_delegate);

            ushort class_atom = RegisterClassW(ref wind_class);
            // Read straight after the call, since SetLastError = true keeps the error only until
            // the next marshalled call.
            int last_error = Marshal.GetLastWin32Error();

            // An atom of 0 with ERROR_CLASS_ALREADY_EXISTS is accepted. In that case the new
            // window uses the procedure of the class already registered, not this instance's
            // delegate.
            if (class_atom == 0 && last_error != ERROR_CLASS_ALREADY_EXISTS)
            {
                throw new Exception("Could not register window class");
            }

            // If creation fails, m_hwnd stays zero, and Dispose then skips DestroyWindow.
            m_hwnd = CreateWindowExW(
                0, class_name, class_name, 0, 0, 0, 0, 0,
                IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }


        private IntPtr CustomWndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            if(m_wnd_custom_delegate != null)
            {
                m_wnd_custom_delegate(hWnd, msg, wParam, lParam);
            }
            // Every message, handled or not, also gets default processing, and its result goes
            // back to the sender.
            return DefWindowProcW(hWnd, msg, wParam, lParam);
        }
    }
}
