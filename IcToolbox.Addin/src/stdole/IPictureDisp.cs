/*
 * Declares the COM dispatch interface for OLE pictures; Handle, at dispatch ID 0, returns the
 * picture's native handle.
 */
using System;
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Reflection.DefaultMember("Handle"), Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    public interface IPictureDisp
    {
        [DispId(0)]
        int Handle { get; }
    }
}
