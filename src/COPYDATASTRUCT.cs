using System;
using System.Runtime.InteropServices;

namespace DrariRen
{
    /// <summary>
    /// The data that WM_COPYDATA carries: a tag, the byte count and the data. UploadConnector puts
    /// its JSON text in lpData as a single-byte string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
