/*
 * Holds the license server's IP address and port and stores them as XML. ReadConfigurationFile
 * looks for a config file under the common application data folder. If the file is missing, it
 * writes one with a loopback address and the default port and returns false. Otherwise it loads
 * the file through Serializer, copies the address and port onto this instance and returns true.
 * Any error is shown in a message box and returns false. The address is kept as an IPAddress in
 * IpAddress and written to XML as text through XmlIPAddress.
 */
using System;
using System.Net;
using System.Windows.Forms;
using IcToolbox.Utilities;
using System.Reflection;
using System.Globalization;
using System.Xml.Serialization;

namespace IcToolbox.Configuration
{
    [Serializable]
    public class LicenseServerConfiguration
    {
        #region Properties (4)
        /// <summary>
        /// Left out of the XML; the address is written and read as text through XmlIPAddress.
        /// </summary>
        [XmlIgnore]
        public IPAddress IpAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the license server port.
        /// </summary>
        /// <value>The license server port.</value>
        public string Port
        {
            get;
            set;
        }

        /// <summary>
        /// Gets xml ip address.
        /// </summary>
        /// <value>The xml ip address.</value>
        public string XmlIPAddress
        {
            // Calls ToString on IpAddress, so IpAddress must be set before this is read.
            get { return this.IpAddress.ToString(); }
            set 
            {
                // Blank or whitespace text clears the address to null; other text is parsed, and
                // IPAddress.Parse throws FormatException if it is malformed.
                if (!String.IsNullOrWhiteSpace(value))
                {
                    this.IpAddress = System.Net.IPAddress.Parse(value);
                }
                else
                {
                    this.IpAddress = null;
                }
            }
        }
        #endregion

        #region Fields (1)
        private String m_AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        #endregion


        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseServerConfiguration"/> class.
        /// </summary>
        public LicenseServerConfiguration()
        {}
        #endregion


        [XmlIgnore]
        public String LicenseServerAddress
        {
            // Needs IpAddress to be set, the same as XmlIPAddress.
            get { return this.IpAddress.ToString(); }
        }

        [XmlIgnore]
        public int LicenseServerPort
        {
            get
            {
                // Any Port text that int.TryParse rejects falls back to 31337: "8080" gives 8080,
                // while null, "" or "abc" give 31337.
                int port = 31337;
                if (!int.TryParse(this.Port, out port))
                {
                    port = 31337;
                }
                return port;
            }
        }

        /// <summary>
        /// Reads the license configuration file.
        /// </summary>
        public bool ReadConfigurationFile()
        {
            try
            {
                // A separate instance receives what is read from the file, so only IpAddress and
                // Port are copied onto this one.
                LicenseServerConfiguration licenseConfiguration = new LicenseServerConfiguration();

                string localpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The file sits in a fixed subfolder of the common application data folder, which
                // is shared by all users.
                string path = String.Format(@"{0}\CalroniaAddIn\{1}", localpath, "LicenseConfig.config");

                // On first run a default file is written and false is returned, which tells the
                // caller that nothing was read. This instance is left unchanged.
                if (!System.IO.File.Exists(path))
                {
                    licenseConfiguration.XmlIPAddress = "127.0.0.1";
                    licenseConfiguration.Port = "31337";
                    Serializer.Save<LicenseServerConfiguration>(licenseConfiguration, path);

                    return false;
                }
                
                //
                // Try to read configuration file
                //
                if (System.IO.File.Exists(path))
                {
                    try
                    {
                        try
                        {
                            licenseConfiguration = Serializer.LoadReadOnly<LicenseServerConfiguration>(path);
                            // The text is parsed again from the loaded copy, so a bad or blank
                            // address throws here, before Port is copied.
                            this.IpAddress       = System.Net.IPAddress.Parse(licenseConfiguration.XmlIPAddress);
                            this.Port            = licenseConfiguration.Port;
                        }
                        catch (Exception e)
                        { 
                            licenseConfiguration = null;

                            // Any load or parse failure is shown with the exception message and
                            // returns false. IpAddress is the first field copied, so this instance
                            // is unchanged unless the failure came later.
                            MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to read the license configuration\n\n{0}]", e.Message),
                                            this.ToString(),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch(NullReferenceException ex)
                    {
                        MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to read the license configuration file [{0}\n\n{1}]", path, ex.Message),
                                        this.ToString(),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Cannot find license configuration file [{0}]", path),
                                    this.ToString(),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the load step, such as building the path or saving the
                // default file.
                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to read the license configuration\n\n{0}]", e.Message),
                                this.ToString(),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }

            // Reached only when the file existed and both the address and the port were copied.
            return true;
        }
    }
}
