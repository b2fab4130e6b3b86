using System;
using System.Runtime.InteropServices;

namespace HID
{
    /// <summary>
    /// user32 calls the linked-program timer uses to find the program in front.
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
    }
}
