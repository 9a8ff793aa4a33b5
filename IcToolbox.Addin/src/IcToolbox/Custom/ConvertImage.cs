/*
 * Converts a System.Drawing image to an OLE IPictureDisp by reaching AxHost's protected static
 * GetIPictureDispFromPicture through a subclass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IcToolbox.Custom
{
    public class ConvertImage : AxHost
    {
        public ConvertImage() : base(String.Empty) { }

        public static stdole.IPictureDisp ImageToPictureDisp(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
