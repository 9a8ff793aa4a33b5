namespace IcToolbox.Configuration
{
    using System.Xml.Serialization;

    /// <summary>
    /// Common configuration class.
    /// </summary>
    public class CommonConfiguration
    {
        /// <summary>
        /// The m_license type
        /// </summary>
        private string m_LicenseType = string.Empty;

        /// <summary>
        /// IC toolbox configuration class.
        /// </summary>
        private IcToolboxConfiguration m_IcToolboxConfiguration;

        /// <summary>
        /// Optimize configuration class.
        /// </summary>
        private OptimizeConfiguration m_OptimizeConfiguration;

        /// <summary>
        /// Proteus configuration class.
        /// </summary>
        private ProteusConfiguration m_ProteusConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonConfiguration" /> class.
        /// </summary>
        public CommonConfiguration()
        {
        }

        /// <summary>
        /// Creates the Configuration
        /// </summary>
        /// <param name="icToolboxConfiguration">
        /// The IC toolbox Configuration.
        /// </param>
        /// <param name="optimizeConfiguration">
        /// The optimize configuration.
        /// </param>
        /// <param name="proteusConfiguration">
        /// The Proteus Configuration.
        /// </param>
        public CommonConfiguration(IcToolboxConfiguration icToolboxConfiguration, OptimizeConfiguration optimizeConfiguration, ProteusConfiguration proteusConfiguration)
            : this()
        {
            // References are stored as given; this class does not copy them or check them for
            // null.
            m_IcToolboxConfiguration = icToolboxConfiguration;
            m_OptimizeConfiguration = optimizeConfiguration;
            m_ProteusConfiguration = proteusConfiguration;
        }

        /// <summary>
        /// Gets or sets the license type.
        /// </summary>
        /// <value>
        /// The license type.
        /// </value>
        [XmlIgnore]
        public string LicenseType
        {
            // LicenseType is marked XmlIgnore, so it is never written to or read from the XML and
            // has to be set again on each run.
            get
            {
                return m_LicenseType;
            }

            set
            {
                m_LicenseType = value;
            }
        }

        /// <summary>
        /// Gets the IC toolbox configuration.
        /// </summary>
        /// <value>
        /// The IC toolbox configuration.
        /// </value>
        public IcToolboxConfiguration IcToolboxConfiguration
        {
            // These configuration properties are get-only, and XmlSerializer only writes public
            // read-write properties, so it skips them.
            get
            {
                return m_IcToolboxConfiguration;
            }
        }

        /// <summary>
        /// Gets the optimize configuration.
        /// </summary>
        /// <value>
        /// The optimize configuration.
        /// </value>
        public OptimizeConfiguration OptimizeConfiguration
        {
            get
            {
                return m_OptimizeConfiguration;
            }
        }

        /// <summary>
        /// Proteus configuration.
        /// </summary>
        /// <value>
        /// The proteus configuration.
        /// </value>
        public ProteusConfiguration ProteusConfiguration
        {
            get
            {
                return m_ProteusConfiguration;
            }
        }
    }
}
