namespace IcToolbox.Configuration
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    using IcToolbox.Utilities;

    /// <summary>
    /// Proteus Configuration
    /// </summary>
    public class ProteusConfiguration
    {
        /// <summary>
        /// The m_ configuration file
        /// </summary>
        private FileInfo m_ConfigurationFile;

        /// <summary>
        /// The m_configuration location
        /// </summary>
        private ConfigurationLocation m_ConfigurationLocation;

        /// <summary>
        /// The m_ export path
        /// </summary>
        private string m_ExportPath = string.Empty;

        /// <summary>
        /// The m_delimiter
        /// </summary>
        private string m_Delimiter;

        /// <summary>
        /// The m_csvdecimal
        /// </summary>
        private string m_Decimal;

        /// <summary>
        /// The start row
        /// </summary>
        private int m_StartRow;

        /// <summary>
        /// The m_ column sales order line item alias
        /// </summary>
        private int m_ColumnSalesOrderLineItemAlias;

        /// <summary>
        /// The m_ column sales order line item special
        /// </summary>
        private int m_ColumnSalesOrderLineItemSpecial;

        /// <summary>
        /// The m_ column sales order line description
        /// </summary>
        private int m_ColumnSalesOrderLineDescription;

        /// <summary>
        /// The m_ column sales order line quantity
        /// </summary>
        private int m_ColumnSalesOrderLineQuantity;

        /// <summary>
        /// The m_ column sales order spec amark
        /// </summary>
        private int m_ColumnSalesOrderSpecAmark;

        /// <summary>
        /// The m_ column sales order spec description
        /// </summary>
        private int m_ColumnSalesOrderSpecDescription;

        /// <summary>
        /// The m_ column sales order spec grain
        /// </summary>
        private int m_ColumnSalesOrderSpecGrain;

        /// <summary>
        /// The m_ column sales order spec quantity
        /// </summary>
        private int m_ColumnSalesOrderSpecQuantity;

        /// <summary>
        /// Dimension X
        /// </summary>
        private int m_ColumnSalesOrderSpecXDimSize;

        /// <summary>
        /// Dimension Y
        /// </summary>
        private int m_ColumnSalesOrderSpecYDimSize;

        /// <summary>
        /// Dimension Z
        /// </summary>
        private int m_ColumnSalesOrderSpecZDimSize;

        /// <summary>
        /// Edge codes
        /// </summary>
        private int m_ColumnSalesOrderSpecX1EdgeCode;

        /// <summary>
        /// The m_ column sales order spec x2 edge code
        /// </summary>
        private int m_ColumnSalesOrderSpecX2EdgeCode;

        /// <summary>
        /// The m_ column sales order spec y1 edge code
        /// </summary>
        private int m_ColumnSalesOrderSpecY1EdgeCode;

        /// <summary>
        /// The m_ column sales order spec y2 edge code
        /// </summary>
        private int m_ColumnSalesOrderSpecY2EdgeCode;

        /// <summary>
        /// The m_ column sales order spec z1 edge code
        /// </summary>
        private int m_ColumnSalesOrderSpecZ1EdgeCode;

        /// <summary>
        /// The m_ column sales order spec z2 edge code
        /// </summary>
        private int m_ColumnSalesOrderSpecZ2EdgeCode;

        /// <summary>
        /// The m_ column sales order spec milling code
        /// </summary>
        private int m_ColumnSalesOrderSpecMillingCode;

        /// <summary>
        /// BarCodes
        /// </summary>
        private int m_ColumnSalesOrderSpecBarCode1;

        /// <summary>
        /// The m_ column sales order spec bar code2
        /// </summary>
        private int m_ColumnSalesOrderSpecBarCode2;

        /// <summary>
        /// The m_ column sales order spec bar code3
        /// </summary>
        private int m_ColumnSalesOrderSpecBarCode3;

        /// <summary>
        /// Informations
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo1;

        /// <summary>
        /// The m_ column sales order spec information2
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo2;

        /// <summary>
        /// The m_ column sales order spec information3
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo3;

        /// <summary>
        /// The m_ column sales order spec information4
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo4;

        /// <summary>
        /// The m_ column sales order spec information5
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo5;

        /// <summary>
        /// The m_ column sales order spec information6
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo6;

        /// <summary>
        /// The m_ column sales order spec information7
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo7;

        /// <summary>
        /// The m_ column sales order spec information8
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo8;

        /// <summary>
        /// The m_ column sales order spec information9
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo9;

        /// <summary>
        /// The m_ column sales order spec information10
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo10;

        /// <summary>
        /// The m_ column sales order spec information11
        /// </summary>
        private int m_ColumnSalesOrderSpecInfo11;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProteusConfiguration" /> class.
        /// </summary>
        public ProteusConfiguration()
        {
            // The export path starts empty so that a fresh instance fails the Directory.Exists
            // check in ValidateConfiguration and the user is asked for a folder.
            m_ExportPath = string.Empty;

            // Semicolon is the default field separator written between exported columns until a
            // loaded file replaces it.
            m_Delimiter = ";";
            // The decimal mark defaults to a point, kept apart from the delimiter so numbers such
            // as 12.5 are not split across fields.
            m_Decimal = ".";

            // Export rows are counted from 1 by default; a loaded file may overwrite this with any
            // integer.
            m_StartRow = 1;

            // Every column index starts at -1, which marks the column as not mapped until the
            // configuration file assigns it a position.
            m_ColumnSalesOrderLineItemAlias = -1;
            m_ColumnSalesOrderLineItemSpecial = -1;
            m_ColumnSalesOrderLineDescription = -1;
            m_ColumnSalesOrderLineQuantity = -1;

            // Spec columns follow the same rule: -1 until the loaded file sets a position.
            m_ColumnSalesOrderSpecAmark = -1;
            m_ColumnSalesOrderSpecDescription = -1;
            m_ColumnSalesOrderSpecGrain = -1;
            m_ColumnSalesOrderSpecQuantity = -1;
            m_ColumnSalesOrderSpecXDimSize = -1;
            m_ColumnSalesOrderSpecYDimSize = -1;
            m_ColumnSalesOrderSpecZDimSize = -1;

            // The six edge code columns pair up per axis (X1/X2, Y1/Y2, Z1/Z2) and each starts
            // unmapped.
            m_ColumnSalesOrderSpecX1EdgeCode = -1;
            m_ColumnSalesOrderSpecX2EdgeCode = -1;
            m_ColumnSalesOrderSpecY1EdgeCode = -1;
            m_ColumnSalesOrderSpecY2EdgeCode = -1;
            m_ColumnSalesOrderSpecZ1EdgeCode = -1;
            m_ColumnSalesOrderSpecZ2EdgeCode = -1;
            m_ColumnSalesOrderSpecMillingCode = -1;

            // Bar code columns start unmapped like the rest.
            m_ColumnSalesOrderSpecBarCode1 = -1;
            m_ColumnSalesOrderSpecBarCode2 = -1;
            m_ColumnSalesOrderSpecBarCode3 = -1;

            // All eleven info columns start unmapped; a file that omits one of them leaves it at
            // -1.
            m_ColumnSalesOrderSpecInfo1 = -1;
            m_ColumnSalesOrderSpecInfo2 = -1;
            m_ColumnSalesOrderSpecInfo3 = -1;
            m_ColumnSalesOrderSpecInfo4 = -1;
            m_ColumnSalesOrderSpecInfo5 = -1;
            m_ColumnSalesOrderSpecInfo6 = -1;
            m_ColumnSalesOrderSpecInfo7 = -1;
            m_ColumnSalesOrderSpecInfo8 = -1;
            m_ColumnSalesOrderSpecInfo9 = -1;
            m_ColumnSalesOrderSpecInfo10 = -1;
            m_ColumnSalesOrderSpecInfo11 = -1;
        }

        /// <summary>
        /// Creates the Configuration
        /// </summary>
        /// <param name="configurationLocation">
        /// The configuration Location.
        /// </param>
        public ProteusConfiguration(ConfigurationLocation configurationLocation)
            : this()
        {
            // The location is kept so the instance knows which folder it was built for.
            m_ConfigurationLocation = configurationLocation;
            // The file name is fixed, so only the folder from the location decides where the
            // configuration is read and saved.
            m_ConfigurationFile = new FileInfo(Path.Combine(configurationLocation.ConfigurationFolder, "ProteusConfiguration.xml"));
        }


        /// <summary>
        /// Gets or sets the export path.
        /// </summary>
        /// <value>
        /// The export path.
        /// </value>
        public string ExportPath
        {
            get
            {
                return m_ExportPath;
            }

            set
            {
                m_ExportPath = value;
            }
        }


        /// <summary>
        /// Gets or sets the delimiter.
        /// </summary>
        /// <value>
        /// The delimiter.
        /// </value>
        public string Delimiter
        {
            get
            {
                return m_Delimiter;
            }

            set
            {
                m_Delimiter = value;
            }
        }
        /// <summary>
        /// Gets or sets the csv decimal.
        /// </summary>
        /// <value>
        /// The CSV decimal.
        /// </value>
        public string CsvDecimal
        {
            get
            {
                return m_Decimal;
            }

            set
            {
                m_Decimal = value;
            }
        }
        /// <summary>
        /// Gets or sets the start row.
        /// </summary>
        /// <value>
        /// The start row.
        /// </value>
        public int StartRow
        {
            get
            {
                return m_StartRow;
            }

            set
            {
                m_StartRow = value;
            }
        }
        /// <summary>
        /// Gets or sets the column sales order line item alias.
        /// </summary>
        /// <value>
        /// The column sales order line item alias.
        /// </value>
        public int ColumnSalesOrderLineItemAlias
        {
            get
            {
                return m_ColumnSalesOrderLineItemAlias;
            }

            set
            {
                m_ColumnSalesOrderLineItemAlias = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order line item special.
        /// </summary>
        /// <value>
        /// The column sales order line item special.
        /// </value>
        public int ColumnSalesOrderLineItemSpecial
        {
            get
            {
                return m_ColumnSalesOrderLineItemSpecial;
            }

            set
            {
                m_ColumnSalesOrderLineItemSpecial = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order line description.
        /// </summary>
        /// <value>
        /// The column sales order line description.
        /// </value>
        public int ColumnSalesOrderLineDescription
        {
            get
            {
                return m_ColumnSalesOrderLineDescription;
            }

            set
            {
                m_ColumnSalesOrderLineDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order line quantity.
        /// </summary>
        /// <value>
        /// The column sales order line quantity.
        /// </value>
        public int ColumnSalesOrderLineQuantity
        {
            get
            {
                return m_ColumnSalesOrderLineQuantity;
            }

            set
            {
                m_ColumnSalesOrderLineQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec amark.
        /// </summary>
        /// <value>
        /// The column sales order spec amark.
        /// </value>
        public int ColumnSalesOrderSpecAmark
        {
            get
            {
                return m_ColumnSalesOrderSpecAmark;
            }

            set
            {
                m_ColumnSalesOrderSpecAmark = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec description.
        /// </summary>
        /// <value>
        /// The column sales order spec description.
        /// </value>
        public int ColumnSalesOrderSpecDescription
        {
            get
            {
                return m_ColumnSalesOrderSpecDescription;
            }

            set
            {
                m_ColumnSalesOrderSpecDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec grain.
        /// </summary>
        /// <value>
        /// The column sales order spec grain.
        /// </value>
        public int ColumnSalesOrderSpecGrain
        {
            get
            {
                return m_ColumnSalesOrderSpecGrain;
            }

            set
            {
                m_ColumnSalesOrderSpecGrain = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec quantity.
        /// </summary>
        /// <value>
        /// The column sales order spec quantity.
        /// </value>
        public int ColumnSalesOrderSpecQuantity
        {
            get
            {
                return m_ColumnSalesOrderSpecQuantity;
            }

            set
            {
                m_ColumnSalesOrderSpecQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec x dim size.
        /// </summary>
        /// <value>
        /// The column sales order spec x dim size.
        /// </value>
        public int ColumnSalesOrderSpecXDimSize
        {
            get
            {
                return m_ColumnSalesOrderSpecXDimSize;
            }

            set
            {
                m_ColumnSalesOrderSpecXDimSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec y dim size.
        /// </summary>
        /// <value>
        /// The column sales order spec y dim size.
        /// </value>
        public int ColumnSalesOrderSpecYDimSize
        {
            get
            {
                return m_ColumnSalesOrderSpecYDimSize;
            }

            set
            {
                m_ColumnSalesOrderSpecYDimSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec z dim size.
        /// </summary>
        /// <value>
        /// The column sales order spec z dim size.
        /// </value>
        public int ColumnSalesOrderSpecZDimSize
        {
            get
            {
                return m_ColumnSalesOrderSpecZDimSize;
            }

            set
            {
                m_ColumnSalesOrderSpecZDimSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec x1 edge code.
        /// </summary>
        /// <value>
        /// The column sales order spec x1 edge code.
        /// </value>
        public int ColumnSalesOrderSpecX1EdgeCode
        {
            get
            {
                return m_ColumnSalesOrderSpecX1EdgeCode;
            }

            set
            {
                m_ColumnSalesOrderSpecX1EdgeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec x2 edge code.
        /// </summary>
        /// <value>
        /// The column sales order spec x2 edge code.
        /// </value>
        public int ColumnSalesOrderSpecX2EdgeCode
        {
            get
            {
                return m_ColumnSalesOrderSpecX2EdgeCode;
            }

            set
            {
                m_ColumnSalesOrderSpecX2EdgeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec y1 edge code.
        /// </summary>
        /// <value>
        /// The column sales order spec y1 edge code.
        /// </value>
        public int ColumnSalesOrderSpecY1EdgeCode
        {
            get
            {
                return m_ColumnSalesOrderSpecY1EdgeCode;
            }

            set
            {
                m_ColumnSalesOrderSpecY1EdgeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec y2 edge code.
        /// </summary>
        /// <value>
        /// The column sales order spec y2 edge code.
        /// </value>
        public int ColumnSalesOrderSpecY2EdgeCode
        {
            get
            {
                return m_ColumnSalesOrderSpecY2EdgeCode;
            }

            set
            {
                m_ColumnSalesOrderSpecY2EdgeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec z1 edge code.
        /// </summary>
        /// <value>
        /// The column sales order spec z1 edge code.
        /// </value>
        public int ColumnSalesOrderSpecZ1EdgeCode
        {
            get
            {
                return m_ColumnSalesOrderSpecZ1EdgeCode;
            }

            set
            {
                m_ColumnSalesOrderSpecZ1EdgeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec z2 edge code.
        /// </summary>
        /// <value>
        /// The column sales order spec z2 edge code.
        /// </value>
        public int ColumnSalesOrderSpecZ2EdgeCode
        {
            get
            {
                return m_ColumnSalesOrderSpecZ2EdgeCode;
            }

            set
            {
                m_ColumnSalesOrderSpecZ2EdgeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec milling code.
        /// </summary>
        /// <value>
        /// The column sales order spec milling code.
        /// </value>
        public int ColumnSalesOrderSpecMillingCode
        {
            get
            {
                return m_ColumnSalesOrderSpecMillingCode;
            }

            set
            {
                m_ColumnSalesOrderSpecMillingCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec bar code1.
        /// </summary>
        /// <value>
        /// The column sales order spec bar code1.
        /// </value>
        public int ColumnSalesOrderSpecBarCode1
        {
            get
            {
                return m_ColumnSalesOrderSpecBarCode1;
            }

            set
            {
                m_ColumnSalesOrderSpecBarCode1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec bar code2.
        /// </summary>
        /// <value>
        /// The column sales order spec bar code2.
        /// </value>
        public int ColumnSalesOrderSpecBarCode2
        {
            get
            {
                return m_ColumnSalesOrderSpecBarCode2;
            }

            set
            {
                m_ColumnSalesOrderSpecBarCode2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec bar code3.
        /// </summary>
        /// <value>
        /// The column sales order spec bar code3.
        /// </value>
        public int ColumnSalesOrderSpecBarCode3
        {
            get
            {
                return m_ColumnSalesOrderSpecBarCode3;
            }

            set
            {
                m_ColumnSalesOrderSpecBarCode3 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information1.
        /// </summary>
        /// <value>
        /// The column sales order spec information1.
        /// </value>
        public int ColumnSalesOrderSpecInfo1
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo1;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information2.
        /// </summary>
        /// <value>
        /// The column sales order spec information2.
        /// </value>
        public int ColumnSalesOrderSpecInfo2
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo2;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information3.
        /// </summary>
        /// <value>
        /// The column sales order spec information3.
        /// </value>
        public int ColumnSalesOrderSpecInfo3
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo3;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo3 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information4.
        /// </summary>
        /// <value>
        /// The column sales order spec information4.
        /// </value>
        public int ColumnSalesOrderSpecInfo4
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo4;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo4 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information5.
        /// </summary>
        /// <value>
        /// The column sales order spec information5.
        /// </value>
        public int ColumnSalesOrderSpecInfo5
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo5;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo5 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information6.
        /// </summary>
        /// <value>
        /// The column sales order spec information6.
        /// </value>
        public int ColumnSalesOrderSpecInfo6
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo6;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo6 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information7.
        /// </summary>
        /// <value>
        /// The column sales order spec information7.
        /// </value>
        public int ColumnSalesOrderSpecInfo7
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo7;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo7 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information8.
        /// </summary>
        /// <value>
        /// The column sales order spec information8.
        /// </value>
        public int ColumnSalesOrderSpecInfo8
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo8;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo8 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information9.
        /// </summary>
        /// <value>
        /// The column sales order spec information9.
        /// </value>
        public int ColumnSalesOrderSpecInfo9
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo9;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo9 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information10.
        /// </summary>
        /// <value>
        /// The column sales order spec information10.
        /// </value>
        public int ColumnSalesOrderSpecInfo10
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo10;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo10 = value;
            }
        }

        /// <summary>
        /// Gets or sets the column sales order spec information11.
        /// </summary>
        /// <value>
        /// The column sales order spec information11.
        /// </value>
        public int ColumnSalesOrderSpecInfo11
        {
            get
            {
                return m_ColumnSalesOrderSpecInfo11;
            }

            set
            {
                m_ColumnSalesOrderSpecInfo11 = value;
            }
        }

        /// <summary>
        /// Reads the configuration file.
        /// Return true if the file is OK
        /// </summary>
        /// <returns>Successful</returns>
        public bool ReadConfigurationFile()
        {
            // The outer try catches failures in File.Exists or FullName; the inner one catches
            // deserialization and validation errors, so each gets its own message.
            try
            {
                // A missing file is not reported to the user; the caller only gets false and the
                // defaults from the constructor stay in place.
                if (!File.Exists(m_ConfigurationFile.FullName))
                {
                    return false;
                }

                // A throwaway instance receives the loaded values so that this object is not
                // partly overwritten if loading fails.
                ProteusConfiguration configuration = new ProteusConfiguration();

                try
                {
                    // Loading goes through the parameterless constructor, so any field absent from
                    // the XML keeps its constructor default, for example -1 for a column.
                    configuration = Serializer.Load<ProteusConfiguration>(m_ConfigurationFile.FullName);

                    // Values are copied into this instance before validation, because validation
                    // may ask for a new export path and save this instance.
                    SetConfiguration(configuration);

                    // The result of validation is returned, so a cancelled folder dialog gives
                    // false.
                    return ValidateConfiguration(configuration);
                }
                catch (Exception error)
                {
                    configuration = null;
                    // Both file path and error text are shown so the user can find the broken
                    // file; the method then falls through and returns false.
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the Proteus configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, error.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the Proteus configuration\n\n{0}]", exception.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        /// Sets the configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void SetConfiguration(ProteusConfiguration configuration)
        {
            // This is a field-by-field copy; a new setting must be added here as well as to the
            // constructor, or reading will drop it.
            m_ExportPath = configuration.ExportPath;
            m_Delimiter = configuration.Delimiter;
            m_Decimal = configuration.CsvDecimal;
            m_StartRow = configuration.StartRow;
            m_ColumnSalesOrderLineItemAlias = configuration.ColumnSalesOrderLineItemAlias;
            m_ColumnSalesOrderLineItemSpecial = configuration.ColumnSalesOrderLineItemSpecial;
            m_ColumnSalesOrderLineDescription = configuration.m_ColumnSalesOrderLineDescription;
            m_ColumnSalesOrderLineQuantity = configuration.m_ColumnSalesOrderLineQuantity;
            m_ColumnSalesOrderSpecAmark = configuration.ColumnSalesOrderSpecAmark;
            m_ColumnSalesOrderSpecDescription = configuration.m_ColumnSalesOrderSpecDescription;
            m_ColumnSalesOrderSpecGrain = configuration.ColumnSalesOrderSpecGrain;
            m_ColumnSalesOrderSpecQuantity = configuration.ColumnSalesOrderSpecQuantity;
            m_ColumnSalesOrderSpecXDimSize = configuration.ColumnSalesOrderSpecXDimSize;
            m_ColumnSalesOrderSpecYDimSize = configuration.ColumnSalesOrderSpecYDimSize;
            m_ColumnSalesOrderSpecZDimSize = configuration.ColumnSalesOrderSpecZDimSize;
            m_ColumnSalesOrderSpecX1EdgeCode = configuration.ColumnSalesOrderSpecX1EdgeCode;
            m_ColumnSalesOrderSpecX2EdgeCode = configuration.ColumnSalesOrderSpecX2EdgeCode;
            m_ColumnSalesOrderSpecY1EdgeCode = configuration.ColumnSalesOrderSpecY1EdgeCode;
            m_ColumnSalesOrderSpecY2EdgeCode = configuration.ColumnSalesOrderSpecY2EdgeCode;
            m_ColumnSalesOrderSpecZ1EdgeCode = configuration.ColumnSalesOrderSpecZ1EdgeCode;
            m_ColumnSalesOrderSpecZ2EdgeCode = configuration.ColumnSalesOrderSpecZ2EdgeCode;
            m_ColumnSalesOrderSpecMillingCode = configuration.ColumnSalesOrderSpecMillingCode;
            m_ColumnSalesOrderSpecBarCode1 = configuration.ColumnSalesOrderSpecBarCode1;
            m_ColumnSalesOrderSpecBarCode2 = configuration.ColumnSalesOrderSpecBarCode2;
            m_ColumnSalesOrderSpecBarCode3 = configuration.ColumnSalesOrderSpecBarCode3;
            m_ColumnSalesOrderSpecInfo1 = configuration.ColumnSalesOrderSpecInfo1;
            m_ColumnSalesOrderSpecInfo2 = configuration.ColumnSalesOrderSpecInfo2;
            m_ColumnSalesOrderSpecInfo3 = configuration.ColumnSalesOrderSpecInfo3;
            m_ColumnSalesOrderSpecInfo4 = configuration.ColumnSalesOrderSpecInfo4;
            m_ColumnSalesOrderSpecInfo5 = configuration.ColumnSalesOrderSpecInfo5;
            m_ColumnSalesOrderSpecInfo6 = configuration.ColumnSalesOrderSpecInfo6;
            m_ColumnSalesOrderSpecInfo7 = configuration.ColumnSalesOrderSpecInfo7;
            m_ColumnSalesOrderSpecInfo8 = configuration.ColumnSalesOrderSpecInfo8;
            m_ColumnSalesOrderSpecInfo9 = configuration.ColumnSalesOrderSpecInfo9;
            m_ColumnSalesOrderSpecInfo10 = configuration.ColumnSalesOrderSpecInfo10;
            m_ColumnSalesOrderSpecInfo11 = configuration.ColumnSalesOrderSpecInfo11;
        }

        /// <summary>
        /// Saves the configuration file.
        /// </summary>
        /// <returns>Fail or not</returns>
        public bool SaveConfigurationFile()
        {
            try
            {
                // A read-only file is skipped silently and the method still reports success, so
                // the caller cannot tell that nothing was written.
                FileInfo info = new FileInfo(m_ConfigurationFile.FullName);
                if (!info.IsReadOnly)
                {
                    Serializer.Save<ProteusConfiguration>(this, m_ConfigurationFile.FullName);
                }

                // Here the argument is this instance, so the copy assigns each field its own
                // value.
                SetConfiguration(this);

                return true;
            }
            catch (Exception e)
            {
                // Any write error, such as a missing folder or access denied, is shown to the user
                // and turned into a false return.
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to save the configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, e.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        /// Validates the configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>managed to do it or not</returns>
        public bool ValidateConfiguration(ProteusConfiguration configuration)
        {
            // The result is true only when the export path exists at the end, either as loaded or
            // as chosen by the user.
            bool returnValue = false;

            // Validate the export path, ask the user for another one if it does not exist
            if (!Directory.Exists(configuration.ExportPath))
            {
                returnValue = false;

                // Both the passed configuration and this instance get the chosen path, so the
                // later save writes the new path from this instance.
                ExportPath = configuration.ExportPath = Utility.OpenFileDialog("Select output folder for Proteus export files", true);

                // An empty result, such as a cancelled dialog, is not saved, and the method
                // returns false.
                if (!string.IsNullOrEmpty(configuration.ExportPath) && Directory.Exists(configuration.ExportPath))
                {
                    SaveConfigurationFile();
                    returnValue = true;
                }
            }
            else
            {
                // An existing path is saved again right away, so every successful read rewrites
                // the file.
                SaveConfigurationFile();
                returnValue = true;
            }

            return returnValue;
        }        
    }
}
