/*
 * Keeps track of the folder that holds the configuration files, storing that folder path in its
 * own XML file under the machine-wide common application data folder. The constructor derives both
 * the default folder and the XML file path from that special folder. ReadConfigurationFile creates
 * the file if it is absent, loads it, rewrites it when writable, copies the loaded folder into
 * this instance and asks the user for a folder when the stored one does not exist.
 * SaveConfigurationFile writes this instance back. Errors are shown in message boxes and reported
 * as a false return, not thrown.
 */
namespace IcToolbox.Configuration
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    using IcToolbox.Utilities;

    /// <summary>
    /// Location of the configuration files
    /// </summary>
    public class ConfigurationLocation
    {
        /// <summary>
        /// The config folder
        /// </summary>
        private string m_ConfigurationFolder;

        /// <summary>
        /// The configuration file.
        /// </summary>
        private string m_configFile;

        /// <summary>
        /// Gets or sets the configuration folder.
        /// </summary>
        /// <value>
        /// The configuration folder.
        /// </value>
        public string ConfigurationFolder
        {
            get
            {
                return m_ConfigurationFolder;
            }

            set
            {
                m_ConfigurationFolder = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationLocation" /> class.
        /// </summary>
        public ConfigurationLocation()
        {
            // Both paths are built by joining onto this folder with backslashes. For example,
            // "D:\Data" gives the folder "D:\Data\CalroniaAddIn\IcToolbox\", which ends in a
            // separator, and the file "D:\Data\CalroniaAddIn\IcToolbox\ConfigurationLocation.xml".
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            m_ConfigurationFolder = string.Format("{0}\\CalroniaAddIn\\IcToolbox\\", path);
            m_configFile = string.Format("{0}\\CalroniaAddIn\\IcToolbox\\{1}", path, "ConfigurationLocation.xml");
        }

        /// <summary>
        /// Saves the configuration file.
        /// </summary>
        /// <returns>fail or not</returns>
        public bool SaveConfigurationFile()
        {
            try
            {
                FileInfo info = new FileInfo(m_configFile);
                // A read-only file is skipped without a message, and the method still returns
                // true.
                if (!info.IsReadOnly)
                {
                    Serializer.Save<ConfigurationLocation>(this, m_configFile);
                }

                SetConfiguration(this);

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to save the configuration file [{0}\n\n{1}]", m_configFile, e.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached only after an exception has been shown to the user.
            return false;
        }

        /// <summary>
        /// Reads the configuration file.
        /// Return true if the file is OK
        /// </summary>
        /// <returns>successful or not</returns>
        public bool ReadConfigurationFile()
        {
            try
            {
                // A fresh instance carries the default folder from the constructor, so a file
                // created below stores that default path.
                ConfigurationLocation configuration = new ConfigurationLocation();
                if (!File.Exists(m_configFile))
                {
                    // Let's try to create the basic configuration file in the toolbox folder
                    Serializer.Save<ConfigurationLocation>(configuration, m_configFile);
                    FileInfo info = new FileInfo(m_configFile);
                    if (!info.IsReadOnly)
                    {
                        Serializer.Save<ConfigurationLocation>(configuration, m_configFile);
                    }
                }

                // Try and read the file one chance for this session
                if (File.Exists(m_configFile))
                {
                    try
                    {
                        try
                        {
                            // The loaded instance replaces the default one, so its folder value is
                            // the one used from here on.
                            configuration = Serializer.Load<ConfigurationLocation>(m_configFile);

                            FileInfo info = new FileInfo(m_configFile);
                            // After a successful load, the file is written back whenever it is
                            // writable.
                            if (!info.IsReadOnly)
                            {
                                Serializer.Save<ConfigurationLocation>(configuration, m_configFile);
                            }

                            // The loaded folder is copied into this instance before validation, so
                            // ConfigurationFolder matches the file even if validation then prompts
                            // the user.
                            SetConfiguration(configuration);

                            // Validation can open a folder dialog but has no result, so this
                            // method returns true whether or not the user picks a valid folder.
                            ValidateConfiguration(configuration);

                            return true;
                        }
                        catch (Exception error)
                        {
                            configuration = null;
                            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the configuration file [{0}\n\n{1}]", m_configFile, error.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (NullReferenceException exception)
                    {
                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the configuration file [{0}\n\n{1}]", m_configFile, exception.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Reached when the file is still missing after the attempt above to create it.
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Cannot find the configuration file [{0}]", m_configFile), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the configuration\n\n{0}]", exception.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        /// Validates the configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void ValidateConfiguration(ConfigurationLocation configuration)
        {
            if (!Directory.Exists(configuration.ConfigurationFolder))
            {
                // The dialog result is assigned to both the loaded copy and this instance before
                // any check. An empty or nonexistent choice therefore still replaces this
                // instance's folder, but it is not saved.
                ConfigurationFolder = configuration.ConfigurationFolder = Utility.FolderDialogBrowser("Select folder for configuration location.");

                if (!string.IsNullOrEmpty(configuration.ConfigurationFolder) && Directory.Exists(configuration.ConfigurationFolder))
                {
                    // Saving serializes this instance, which now holds the folder the user chose.
                    SaveConfigurationFile();
                }
            }
        }

        /// <summary>
        /// Sets the configuration for the configuration location
        /// </summary>
        /// <param name="configurationLocation">
        /// The configuration location.
        /// </param>
        private void SetConfiguration(ConfigurationLocation configurationLocation)
        {
            // Only the folder is copied. m_configFile stays as the constructor set it, so the XML
            // file itself never moves to the folder stored inside it.
            ConfigurationFolder = configurationLocation.ConfigurationFolder;
        }
    }
}
