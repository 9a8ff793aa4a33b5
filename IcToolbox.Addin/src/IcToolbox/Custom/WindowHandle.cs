/*
 * Wraps a raw native window handle as an IWin32Window, so WinForms calls that take an owner window
 * can accept it.
 */
using System;
using System.Windows.Forms;

namespace IcToolbox.Custom
{
    public class WindowHandle : IWin32Window
    {
        private IntPtr m_WindowHandle;

        #region Constructors (1)
        public WindowHandle(IntPtr handle)
        {
            this.m_WindowHandle = handle;
        }
        #endregion

        #region Properties (1)
        public IntPtr Handle
        {
            get { return this.m_WindowHandle; }
        }
        #endregion
    }
}
