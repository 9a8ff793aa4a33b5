using System.IO ;
using interop.ICApiIronCAD;
using IcToolbox.Configuration;
using IcToolbox.Enumeration;
using IcToolbox.Utilities;

namespace IcToolbox.Custom  
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary> Cnc barcode properties file information. </summary>
    ///-------------------------------------------------------------------------------------------------
    internal class CncBarcodePropertiesFileInfo
    {

        /// <summary> Name of the file. </summary>
        private string m_FileName = string.Empty;
        /// <summary> Directory of the directory. </summary>
        private string m_DirectoryName = string.Empty;

        ///-------------------------------------------------------------------------------------------------
        /// <summary> Constructor. </summary>
        ///
        /// <param name="izDoc"> Information describing the IZ document. </param>
        ///-------------------------------------------------------------------------------------------------
        public CncBarcodePropertiesFileInfo(IZDoc izDoc)
        {
            // The document name is taken as a full path; a name without a folder gives a directory
            // relative to the working directory.
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(izDoc.Name);
            // Strips the extension. Example: "C:\Jobs\Cab.ics" gives "Cab"; a name without
            // extension stays whole.
            m_FileName = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
            // Null when the path has no parent, such as a drive root.
            m_DirectoryName = fileInfo.DirectoryName;
        }

        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }

        public string Directory
        {
            get
            {
                return m_DirectoryName;
            }
        }
    }
}
