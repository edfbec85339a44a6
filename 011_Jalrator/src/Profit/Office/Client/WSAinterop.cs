using System;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Winsock start-up, called again before a retry after a socket failure.
    /// </summary>
    public static class WSAinterop
    {
        private const short _winsockVersion22 = 0x0202;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct WSAData
        {
            public short Version;
            public short HighVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
            public string Description;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
            public string SystemStatus;
            public short MaxSockets;
            public short MaxUdpDg;
            public IntPtr VendorInfo;
        }

        [DllImport("ws2_32.dll", SetLastError = true)]
        private static extern int WSAStartup(short wVersionRequested, out WSAData wsaData);

        /// <summary>
        /// Winsock exists on Windows only; elsewhere sockets need no start-up.
        /// </summary>
        public static void SocketInitialize()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                WSAStartup(_winsockVersion22, out _);
            }
        }
    }
}
