/*
 * Declares user32 functions that return the desktop window handle and show a native message box,
 * which returns the ID of the button pressed.
 */
using System;
using System.Runtime.InteropServices;

namespace IcToolbox.Custom
{
    public static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// MessageBox Program
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int MessageBox(IntPtr hwnd, string text, string title, uint type);
    }
}
