/*
 * Holds every setting of the toolbox (database files and SQL text, export folders, CSV column
 * layouts for cutting and purchase lists, a barcode format, delays and library folders) and keeps
 * them in an XML file in a configured folder. ReadConfigurationFile builds a default instance,
 * writes it out when no file exists, loads the file into a second instance and copies that into
 * this one with SetConfiguration. It then imports an older key/value settings file once through
 * ConvertXmlSettings and LoadOldXmlSettings. Last, ValidateConfiguration asks the user through
 * dialogs for any path that does not exist and fills empty or non-positive settings with defaults,
 * saving after each change. Errors while reading or saving are shown in a message box and become a
 * false result instead of an exception.
 */
using IcToolbox.Properties;
using IcToolbox.Enumeration;
using IcToolbox.Utilities;
using Microsoft.Office.Interop.Excel;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace IcToolbox.Configuration
{
  /// <summary>
  /// An instance built with a ConfigurationLocation owns the settings file and is the live settings
  /// object; instances built with the parameterless constructor only carry values, either the
  /// defaults written to a new file or a loaded file's content that SetConfiguration then copies
  /// into the owning instance.
  /// </summary>
  public class IcToolboxConfiguration
  {
    #region Variables

    private ConfigurationLocation m_ConfigurationLocation = null;
    /// <summary>
    /// The settings file that ReadConfigurationFile and SaveConfigurationFile read and write. Only
    /// the ConfigurationLocation constructor sets it, so it stays null on instances made with the
    /// parameterless constructor, and ConvertXmlSettings skips the import while it is null.
    /// </summary>
    private FileInfo m_ConfigurationFile = null;

    /// <summary>
    /// Chooses which file filter ValidateConfiguration offers when a database file is missing: an
    /// Access .mdb filter for the constructor's default type, .std and .edg filters for the other
    /// handled type, and no dialog for any other value.
    /// </summary>
    private DbApplicationType m_DbApplicationType;
    private string m_DbMaterialFullFileName;
    private string m_DbEdgebandFullFileName;
    private string m_DbMaterialSelectStatement;
    private string m_DbEdgebandSelectStatement;
    private string m_DbMaterialFilterStatement;
    private string m_DbEdgebandFilterStatement;
    /// <summary>
    /// The three export folders start empty here; the parameterless constructor gives them a
    /// default folder, and ValidateConfiguration opens a folder dialog for each one that does not
    /// exist on disk.
    /// </summary>
    private string m_ExportPathCutting = string.Empty;
    private string m_ExportPathCnc = string.Empty;
    private string m_ExportPathPurchase = string.Empty;
    private bool m_AutoSelectNewMaterial = true;
    private bool m_ShowSyncButton;
    private bool m_LogDebugEvents;
    private bool m_SwitchEdgeband = false;
    private double m_FixedOverDimension = 0;
    private double m_MinimumSurfaceFixedOverDimension = 0;
    private bool m_CreateSubFolder = false;
    private string m_DefaultSaw = string.Empty;
    private bool m_CloseExportScene = true;
    private bool m_ProductLabelCncFiles;
    private bool m_TotalizeLinkedParts = true;
    private bool m_UseConfigurationName = false;
    private string m_CncBarCodeFormat = string.Empty; // the text format for cnc filename/barcode
    private bool m_UseConfigurationNameCnc = false;
    private bool m_UseConfigurationNamePurchase = false;
    /// <summary>
    /// These five names fill the slots of m_CncBarCodeFormat in order; when the format is empty,
    /// ValidateConfiguration seeds only the first three and leaves the fourth and fifth as they
    /// are.
    /// </summary>
    private string m_CncBarCodeFormatProperty1 = string.Empty; // the iPart/iAssembly documetn property - first level
    private string m_CncBarCodeFormatProperty2 = string.Empty; // the iPart/iAssembly documetn property - second level
    private string m_CncBarCodeFormatProperty3 = string.Empty; // the iPart/iAssembly documetn property - third level
    private string m_CncBarCodeFormatProperty4 = string.Empty; // the iPart/iAssembly documetn property - fourth level
    private string m_CncBarCodeFormatProperty5 = string.Empty; // the iPart/iAssembly documetn property - fifth level
    private string m_ExportFileCuttingExcel = string.Empty;
    private string m_ExcelTemplateFile = string.Empty;
    /// <summary>
    /// xlWQ1 acts as the 'not chosen yet' value: ValidateConfiguration replaces it with
    /// xlOpenXMLWorkbook and saves. There is no public property for this field, so it changes only
    /// through SetConfiguration and that check.
    /// </summary>
    private XlFileFormat m_ExcelFileFormat = XlFileFormat.xlWQ1;

    //Text files (csv files)
    string m_CsvDelimiter = ",";
    /// <summary>
    /// The decimal separator text used for cutting-list numbers; LoadOldXmlSettings puts "." back
    /// when the old file leaves it empty.
    /// </summary>
    string m_CsvDecimal = ".";
    /// <summary>
    /// Every row and column number below starts at -1. LoadOldXmlSettings also turns a missing or
    /// unreadable old value, which parses as 0, into -1 for most of them, so code that reads these
    /// numbers meets -1 rather than 0 when nothing was set.
    /// </summary>
    Int32 m_CsvStartRow = -1;
    Int32 m_CsvColumnNrProject = -1;
    Int32 m_CsvColumnNrProduct = -1;
    Int32 m_CsvColumnNrPart = -1;
    Int32 m_CsvColumnNrMaterial = -1;
    Int32 m_CsvColumnNrGrain = -1;
    Int32 m_CsvColumnNrLength = -1;
    Int32 m_CsvColumnNrWidth = -1;
    Int32 m_CsvColumnNrThickness = -1;
    Int32 m_CsvColumnNrQuantity = -1;
    Int32 m_CsvColumnNrL1 = -1;
    Int32 m_CsvColumnNrL2 = -1;
    Int32 m_CsvColumnNrW1 = -1;
    Int32 m_CsvColumnNrW2 = -1;
    Int32 m_CsvColumnNrRemarks1 = -1;
    Int32 m_CsvColumnNrRemarks2 = -1;
    Int32 m_CsvColumnNrRemarks3 = -1;
    Int32 m_CsvColumnNrRemarks4 = -1;
    Int32 m_CsvColumnNrRemarks5 = -1;
    Int32 m_CsvColumnNrSaw = -1;
    Int32 m_CsvColumnNrSawTemplate = -1;
    Int32 m_CsvColumnNrLaminateTop = -1;
    Int32 m_CsvColumnNrLaminateBottom = -1;
    Int32 m_CsvColumnNrCncBarcode = -1;
    /// <summary>
    /// Starts empty; ValidateConfiguration replaces an empty value with a single space and saves,
    /// so after validation it is never empty.
    /// </summary>
    string m_ReplaceCRLF = string.Empty;
    /// <summary>
    /// The characters written for grain and no grain; LoadOldXmlSettings falls back to these same
    /// "1" and "0" when the old keys are missing.
    /// </summary>
    string m_GrainChar = "1";
    string m_NonGrainChar = "0";
    bool m_MaterialCapitals = true;
    /// <summary>
    /// The purchase list has its own delimiter, decimal separator, start row and columns, set apart
    /// from the cutting list so the two files can use different layouts.
    /// </summary>
    string m_CsvDelimiterPurchase = ",";
    string m_CsvDecimalPurchase = ".";
    Int32 m_CsvStartRowPurchase = -1;
    Int32 m_CsvColumnNrPartPurchase = -1;
    Int32 m_CsvColumnNrPartnumberPurchase = -1;
    Int32 m_CsvColumnNrDescriptionPurchase = -1;
    Int32 m_CsvColumnNrQuantityPurchase = -1;
    Int32 m_CsvColumnNrRemarks1Purchase = -1;
    Int32 m_CsvColumnNrRemarks2Purchase = -1;
    Int32 m_CsvColumnNrRemarks3Purchase = -1;
    Int32 m_CsvColumnNrRemarks4Purchase = -1;
    Int32 m_CsvColumnNrRemarks5Purchase = -1;

    //Saw processes
    Int32 m_SaMaterialProcessId = -1;
    /// <summary>
    /// The process ids start at -1, and neither ValidateConfiguration nor LoadOldXmlSettings
    /// changes them; they are set only through their properties or a loaded file.
    /// </summary>
    Int32 m_SaEdgeBandProcessId = -1;
    Int32 m_SaCncProcessId = -1;

    //ParaFlex
    Boolean m_ParaflexProIntegrationEnabled = false;
    /// <summary>
    /// ValidateConfiguration asks for the material and edgeband library folders only while
    /// ParaflexProIntegrationEnabled is true.
    /// </summary>
    string m_ParaflexMaterialLibraryDirectory = string.Empty;
    string m_ParaflexMaterialLibraryFileTemplate = string.Empty;
    /// <summary>
    /// Empty by default; ValidateConfiguration fills both default colour texts with three
    /// comma-separated numbers when they are empty.
    /// </summary>
    string m_ParaflexMaterialDefaultRGB = string.Empty;
    string m_ParaflexEdgebandLibraryDirectory = string.Empty;
    string m_ParaflexEdgebandLibraryFileTemplate = string.Empty;
    string m_ParaflexEdgebandDefaultRGB = string.Empty;
    /// <summary>
    /// ValidateConfiguration sets the texture delay back to 600 when it is zero or negative; the
    /// preview delay is not checked there and keeps whatever was loaded.
    /// </summary>
    Int32 m_ParaflexEdgebandTextureUpdateDelay = 600;
    Int32 m_ParaflexEdgebandPreviewDelay = 1000;

    /// <summary>
    /// ValidateConfiguration resets these when zero or negative to 600, 250 and 100; for the last
    /// two those values differ from the 300 they start with here, so a fresh instance and a
    /// repaired one differ.
    /// </summary>
    Int32 m_SwitchTabUpdateDelay = 600;
    Int32 m_RemarksDelay = 300;
    Int32 m_SelectionDelay = 300;

    /// <summary>
    /// This setting is copied last in SetConfiguration like the others, so a loaded value reaches
    /// the owning instance.
    /// </summary>
    Boolean m_ParaFlexCncSequenceNumber = false;
    public Boolean ParaFlexCncSequenceNumber
    {
      get
      {
        return m_ParaFlexCncSequenceNumber;
      }

      set
      {
        m_ParaFlexCncSequenceNumber = value;
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// The properties below are plain get/set wrappers. Each persisted setting must also be copied
    /// in SetConfiguration, because ReadConfigurationFile loads into a separate instance and only
    /// the values copied there reach this one.
    /// </summary>
    public DbApplicationType DbApplicationType
    {
      get
      {
        return m_DbApplicationType;
      }
      set
      {
        m_DbApplicationType = value;
      }
    }
    public string DbMaterialFullFileName
    {
      get
      {
        return m_DbMaterialFullFileName;
      }
      set
      {
        m_DbMaterialFullFileName = value;
      }
    }
    /// <summary>
    /// Derived from the material file path and not stored: "D:\data\mat.mdb" gives "D:\data".
    /// FileInfo throws ArgumentNullException when the path is null, as it is on an instance built
    /// from a ConfigurationLocation before ReadConfigurationFile has run.
    /// </summary>
    public string DbMaterialDirectory
    {
      get
      {
        FileInfo fi = new FileInfo(m_DbMaterialFullFileName);
        return fi.DirectoryName;
      }
    }
    public string DbEdgebandFullFileName
    {
      get
      {
        return m_DbEdgebandFullFileName;
      }
      set
      {
        m_DbEdgebandFullFileName = value;
      }
    }
    /// <summary>
    /// Same derivation as DbMaterialDirectory, from the edgeband file path; a root path such as
    /// "D:\" has no parent and yields null.
    /// </summary>
    public string DbEdgebandDirectory
    {
      get
      {
        FileInfo fi = new FileInfo(m_DbEdgebandFullFileName);
        return fi.DirectoryName;
      }
    }
    /// <summary>
    /// Plain SQL selecting the material columns; the parameterless constructor supplies the default
    /// text, and the old settings import may replace it with whatever the old file holds.
    /// </summary>
    public string DbMaterialSelectStatement
    {
      get
      {
        return m_DbMaterialSelectStatement;
      }
      set
      {
        m_DbMaterialSelectStatement = value;
      }
    }
    /// <summary>
    /// Holds a {0} slot for the search text: formatting "MaterialsCode like '%{0}%'" with "ABC"
    /// gives "MaterialsCode like '%ABC%'", a filter matching codes that contain ABC.
    /// </summary>
    public string DbMaterialFilterStatement
    {
      get
      {
        return m_DbMaterialFilterStatement;
      }
      set
      {
        m_DbMaterialFilterStatement = value;
      }
    }
    public string DbEdgebandSelectStatement
    {
      get
      {
        return m_DbEdgebandSelectStatement;
      }
      set
      {
        m_DbEdgebandSelectStatement = value;
      }
    }
    public string DbEdgebandFilterStatement
    {
      get
      {
        return m_DbEdgebandFilterStatement;
      }
      set
      {
        m_DbEdgebandFilterStatement = value;
      }
    }
    public string ExportPathCutting
    {
      get
      {
        return m_ExportPathCutting;
      }
      set
      {
        m_ExportPathCutting = value;
      }
    }
    /// <summary>
    /// XmlSerializer skips members marked XmlIgnore, so this value is not written to or read from
    /// an XML settings file by it; SetConfiguration does not copy it either.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string ExportFileCuttingExcel
    {
      get
      {
        return m_ExportFileCuttingExcel;
      }
      set
      {
        m_ExportFileCuttingExcel = value;
      }
    }
    /// <summary>
    /// Read-only and taken from ExcelTemplateFile: "D:\tpl\cut.xlsx" gives ".xlsx" with its leading
    /// dot, and an empty or null template gives an empty string without touching the disk.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string ExportFileCuttingExcelExtension
    {
      get
      {
        if (!string.IsNullOrEmpty(this.ExcelTemplateFile))
        {
          var fileInfo = new FileInfo(this.ExcelTemplateFile);
          return fileInfo.Extension;
        }
        return string.Empty;
      }
    }
    public string ExportPathCnc
    {
      get
      {
        return m_ExportPathCnc;
      }
      set
      {
        m_ExportPathCnc = value;
      }
    }
    public string ExportPathPurchase
    {
      get
      {
        return m_ExportPathPurchase;
      }
      set
      {
        m_ExportPathPurchase = value;
      }
    }
    /// <summary>
    /// Drives ExportFileCuttingExcelExtension. An empty value is not given a default in
    /// ValidateConfiguration; it only causes another save.
    /// </summary>
    public string ExcelTemplateFile
    {
      get
      {
        return m_ExcelTemplateFile;
      }
      set
      {
        m_ExcelTemplateFile = value;
      }
    }
    /// <summary>
    /// The cutting list, CNC files and purchase list each have their own flag; LoadOldXmlSettings
    /// fills the first two from the same old key.
    /// </summary>
    public bool UseConfigurationName
    {
      get
      {
        return m_UseConfigurationName;
      }
      set
      {
        m_UseConfigurationName = value;
      }
    }
    public bool UseConfigurationNameCnc
    {
      get
      {
        return m_UseConfigurationNameCnc;
      }
      set
      {
        m_UseConfigurationNameCnc = value;
      }
    }
    public bool UseConfigurationNamePurchase
    {
      get
      {
        return m_UseConfigurationNamePurchase;
      }
      set
      {
        m_UseConfigurationNamePurchase = value;
      }
    }
    public bool CreateSubFolder
    {
      get
      {
        return m_CreateSubFolder;
      }
      set
      {
        m_CreateSubFolder = value;
      }
    }
    public bool CloseExportScene
    {
      get
      {
        return m_CloseExportScene;
      }
      set
      {
        m_CloseExportScene = value;
      }
    }
    public bool ProductLabelCncFiles
    {
      get
      {
        return m_ProductLabelCncFiles;
      }
      set
      {
        m_ProductLabelCncFiles = value;
      }
    }
    public bool TotalizeLinkedParts
    {
      get
      {
        return m_TotalizeLinkedParts;
      }
      set
      {
        m_TotalizeLinkedParts = value;
      }
    }
    public bool MaterialCapitals
    {
      get
      {
        return m_MaterialCapitals;
      }
      set
      {
        m_MaterialCapitals = value;
      }
    }
    public string ReplaceCRLF
    {
      get
      {
        return m_ReplaceCRLF;
      }
      set
      {
        m_ReplaceCRLF = value;
      }
    }
    public string GrainChar
    {
      get
      {
        return m_GrainChar;
      }
      set
      {
        m_GrainChar = value;
      }
    }
    public string NonGrainChar
    {
      get
      {
        return m_NonGrainChar;
      }
      set
      {
        m_NonGrainChar = value;
      }
    }
    public bool ShowSyncButton
    {
      get
      {
        return m_ShowSyncButton;
      }
      set
      {
        m_ShowSyncButton = value;
      }
    }
    public bool LogDebugEvents
    {
      get
      {
        return m_LogDebugEvents;
      }
      set
      {
        m_LogDebugEvents = value;
      }
    }
    public bool SwitchEdgeband
    {
      get
      {
        return m_SwitchEdgeband;
      }
      set
      {
        m_SwitchEdgeband = value;
      }
    }
    public bool AutoSelectNewMaterial
    {
      get
      {
        return m_AutoSelectNewMaterial;
      }
      set
      {
        m_AutoSelectNewMaterial = value;
      }
    }
    public double FixedOverDimension
    {
      get
      {
        return m_FixedOverDimension;
      }
      set
      {
        m_FixedOverDimension = value;
      }
    }
    /// <summary>
    /// The property name is spelled differently from its field; SetConfiguration reads the value
    /// through this property name.
    /// </summary>
    public double MinumumSurfaceFixedOverDimension
    {
      get
      {
        return m_MinimumSurfaceFixedOverDimension;
      }
      set
      {
        m_MinimumSurfaceFixedOverDimension = value;
      }
    }
    public string CsvDelimiter
    {
      get
      {
        return m_CsvDelimiter;
      }
      set
      {
        m_CsvDelimiter = value;
      }
    }
    public string CsvDecimal
    {
      get
      {
        return m_CsvDecimal;
      }
      set
      {
        m_CsvDecimal = value;
      }
    }
    /// <summary>
    /// -1 until set; LoadOldXmlSettings also maps an old value of 0 or an unreadable one to -1.
    /// </summary>
    public Int32 CsvStartRow
    {
      get
      {
        return m_CsvStartRow;
      }
      set
      {
        m_CsvStartRow = value;
      }
    }
    public Int32 CsvColumnNrProject
    {
      get
      {
        return m_CsvColumnNrProject;
      }
      set
      {
        m_CsvColumnNrProject = value;
      }
    }
    public Int32 CsvColumnNrProduct
    {
      get
      {
        return m_CsvColumnNrProduct;
      }
      set
      {
        m_CsvColumnNrProduct = value;
      }
    }
    public Int32 CsvColumnNrPart
    {
      get
      {
        return m_CsvColumnNrPart;
      }
      set
      {
        m_CsvColumnNrPart = value;
      }
    }
    public Int32 CsvColumnNrMaterial
    {
      get
      {
        return m_CsvColumnNrMaterial;
      }
      set
      {
        m_CsvColumnNrMaterial = value;
      }
    }
    public Int32 CsvColumnNrGrain
    {
      get
      {
        return m_CsvColumnNrGrain;
      }
      set
      {
        m_CsvColumnNrGrain = value;
      }
    }
    public Int32 CsvColumnNrLength
    {
      get
      {
        return m_CsvColumnNrLength;
      }
      set
      {
        m_CsvColumnNrLength = value;
      }
    }
    public Int32 CsvColumnNrWidth
    {
      get
      {
        return m_CsvColumnNrWidth;
      }
      set
      {
        m_CsvColumnNrWidth = value;
      }
    }
    public Int32 CsvColumnNrThickness
    {
      get
      {
        return m_CsvColumnNrThickness;
      }
      set
      {
        m_CsvColumnNrThickness = value;
      }
    }
    public Int32 CsvColumnNrQuantity
    {
      get
      {
        return m_CsvColumnNrQuantity;
      }
      set
      {
        m_CsvColumnNrQuantity = value;
      }
    }
    public Int32 CsvColumnNrL1
    {
      get
      {
        return m_CsvColumnNrL1;
      }
      set
      {
        m_CsvColumnNrL1 = value;
      }
    }
    public Int32 CsvColumnNrL2
    {
      get
      {
        return m_CsvColumnNrL2;
      }
      set
      {
        m_CsvColumnNrL2 = value;
      }
    }
    public Int32 CsvColumnNrW1
    {
      get
      {
        return m_CsvColumnNrW1;
      }
      set
      {
        m_CsvColumnNrW1 = value;
      }
    }
    public Int32 CsvColumnNrW2
    {
      get
      {
        return m_CsvColumnNrW2;
      }
      set
      {
        m_CsvColumnNrW2 = value;
      }
    }
    public Int32 CsvColumnNrRemarks1
    {
      get
      {
        return m_CsvColumnNrRemarks1;
      }
      set
      {
        m_CsvColumnNrRemarks1 = value;
      }
    }
    public Int32 CsvColumnNrRemarks2
    {
      get
      {
        return m_CsvColumnNrRemarks2;
      }
      set
      {
        m_CsvColumnNrRemarks2 = value;
      }
    }
    public Int32 CsvColumnNrRemarks3
    {
      get
      {
        return m_CsvColumnNrRemarks3;
      }
      set
      {
        m_CsvColumnNrRemarks3 = value;
      }
    }
    public Int32 CsvColumnNrRemarks4
    {
      get
      {
        return m_CsvColumnNrRemarks4;
      }
      set
      {
        m_CsvColumnNrRemarks4 = value;
      }
    }
    public Int32 CsvColumnNrRemarks5
    {
      get
      {
        return m_CsvColumnNrRemarks5;
      }
      set
      {
        m_CsvColumnNrRemarks5 = value;
      }
    }
    public Int32 CsvColumnNrSaw
    {
      get
      {
        return m_CsvColumnNrSaw;
      }
      set
      {
        m_CsvColumnNrSaw = value;
      }
    }
    public Int32 CsvColumnNrSawTemplate
    {
      get
      {
        return m_CsvColumnNrSawTemplate;
      }
      set
      {
        m_CsvColumnNrSawTemplate = value;
      }
    }
    public Int32 CsvColumnNrLaminateTop
    {
      get
      {
        return m_CsvColumnNrLaminateTop;
      }
      set
      {
        m_CsvColumnNrLaminateTop = value;
      }
    }
    public Int32 CsvColumnNrLaminateBottom
    {
      get
      {
        return m_CsvColumnNrLaminateBottom;
      }
      set
      {
        m_CsvColumnNrLaminateBottom = value;
      }
    }
    public Int32 CsvColumnNrCncBarcode
    {
      get
      {
        return m_CsvColumnNrCncBarcode;
      }
      set
      {
        m_CsvColumnNrCncBarcode = value;
      }
    }
    public string CsvDelimiterPurchase
    {
      get
      {
        return m_CsvDelimiterPurchase;
      }
      set
      {
        m_CsvDelimiterPurchase = value;
      }
    }
    public string CsvDecimalPurchase
    {
      get
      {
        return m_CsvDecimalPurchase;
      }
      set
      {
        m_CsvDecimalPurchase = value;
      }
    }
    public Int32 CsvStartRowPurchase
    {
      get
      {
        return m_CsvStartRowPurchase;
      }
      set
      {
        m_CsvStartRowPurchase = value;
      }
    }
    public Int32 CsvColumnNrPartPurchase
    {
      get
      {
        return m_CsvColumnNrPartPurchase;
      }
      set
      {
        m_CsvColumnNrPartPurchase = value;
      }
    }
    public Int32 CsvColumnNrPartnumberPurchase
    {
      get
      {
        return m_CsvColumnNrPartnumberPurchase;
      }
      set
      {
        m_CsvColumnNrPartnumberPurchase = value;
      }
    }
    public Int32 CsvColumnNrDescriptionPurchase
    {
      get
      {
        return m_CsvColumnNrDescriptionPurchase;
      }
      set
      {
        m_CsvColumnNrDescriptionPurchase = value;
      }
    }
    public Int32 CsvColumnNrQuantityPurchase
    {
      get
      {
        return m_CsvColumnNrQuantityPurchase;
      }
      set
      {
        m_CsvColumnNrQuantityPurchase = value;
      }
    }
    public Int32 CsvColumnNrRemarks1Purchase
    {
      get
      {
        return m_CsvColumnNrRemarks1Purchase;
      }
      set
      {
        m_CsvColumnNrRemarks1Purchase = value;
      }
    }
    public Int32 CsvColumnNrRemarks2Purchase
    {
      get
      {
        return m_CsvColumnNrRemarks2Purchase;
      }
      set
      {
        m_CsvColumnNrRemarks2Purchase = value;
      }
    }
    public Int32 CsvColumnNrRemarks3Purchase
    {
      get
      {
        return m_CsvColumnNrRemarks3Purchase;
      }
      set
      {
        m_CsvColumnNrRemarks3Purchase = value;
      }
    }
    public Int32 CsvColumnNrRemarks4Purchase
    {
      get
      {
        return m_CsvColumnNrRemarks4Purchase;
      }
      set
      {
        m_CsvColumnNrRemarks4Purchase = value;
      }
    }
    public Int32 CsvColumnNrRemarks5Purchase
    {
      get
      {
        return m_CsvColumnNrRemarks5Purchase;
      }
      set
      {
        m_CsvColumnNrRemarks5Purchase = value;
      }
    }
    /// <summary>
    /// A format string whose slots are filled from the five CncBarCodeFormatProperty names; the
    /// default that ValidateConfiguration puts in, "{0}\{1}_{2}", with "Cab", "Side" and "12" gives
    /// "Cab\Side_12".
    /// </summary>
    public string CncBarCodeFormat
    {
      get
      {
        return m_CncBarCodeFormat;
      }
      set
      {
        m_CncBarCodeFormat = value;
      }
    }
    public string CncBarCodeFormatProperty1
    {
      get
      {
        return m_CncBarCodeFormatProperty1;
      }
      set
      {
        m_CncBarCodeFormatProperty1 = value;
      }
    }
    public string CncBarCodeFormatProperty2
    {
      get
      {
        return m_CncBarCodeFormatProperty2;
      }
      set
      {
        m_CncBarCodeFormatProperty2 = value;
      }
    }
    public string CncBarCodeFormatProperty3
    {
      get
      {
        return m_CncBarCodeFormatProperty3;
      }
      set
      {
        m_CncBarCodeFormatProperty3 = value;
      }
    }
    public string CncBarCodeFormatProperty4
    {
      get
      {
        return m_CncBarCodeFormatProperty4;
      }
      set
      {
        m_CncBarCodeFormatProperty4 = value;
      }
    }
    public string CncBarCodeFormatProperty5
    {
      get
      {
        return m_CncBarCodeFormatProperty5;
      }
      set
      {
        m_CncBarCodeFormatProperty5 = value;
      }
    }
    /// <summary>
    /// Delays that ValidateConfiguration keeps above zero; a loaded value of 0 or less is reset and
    /// saved.
    /// </summary>
    public Int32 SwitchTabUpdateDelay
    {
      get
      {
        return m_SwitchTabUpdateDelay;
      }
      set
      {
        m_SwitchTabUpdateDelay = value;
      }
    }
    public Int32 RemarksDelay
    {
      get
      {
        return m_RemarksDelay;
      }
      set
      {
        m_RemarksDelay = value;
      }
    }
    public Int32 SelectionDelay
    {
      get
      {
        return m_SelectionDelay;
      }
      set
      {
        m_SelectionDelay = value;
      }
    }
    /// <summary>
    /// Starts at -1 and is not validated or defaulted anywhere in this class.
    /// </summary>
    public Int32 SaMaterialProcessId
    {
      get
      {
        return m_SaMaterialProcessId;
      }
      set
      {
        m_SaMaterialProcessId = value;
      }
    }
    public Int32 SaEdgeBandProcessId
    {
      get
      {
        return m_SaEdgeBandProcessId;
      }
      set
      {
        m_SaEdgeBandProcessId = value;
      }
    }
    public Int32 SaCncProcessId
    {
      get
      {
        return m_SaCncProcessId;
      }
      set
      {
        m_SaCncProcessId = value;
      }
    }

    /// <summary>
    /// Gates the two library folder checks in ValidateConfiguration; with it false those folders
    /// may stay missing without any dialog.
    /// </summary>
    public Boolean ParaflexProIntegrationEnabled
    {
      get
      {
        return m_ParaflexProIntegrationEnabled;
      }
      set
      {
        m_ParaflexProIntegrationEnabled = value;
      }
    }
    public string ParaflexMaterialLibraryDirectory
    {
      get
      {
        return m_ParaflexMaterialLibraryDirectory;
      }
      set
      {
        m_ParaflexMaterialLibraryDirectory = value;
      }
    }
    /// <summary>
    /// ValidateConfiguration fills an empty template text with "4"; the material and edgeband
    /// templates are handled the same way.
    /// </summary>
    public string ParaflexMaterialLibraryFileTemplate
    {
      get
      {
        return m_ParaflexMaterialLibraryFileTemplate;
      }
      set
      {
        m_ParaflexMaterialLibraryFileTemplate = value;
      }
    }
    /// <summary>
    /// Text of three comma-separated numbers when defaulted by ValidateConfiguration; it is kept as
    /// a string and not parsed here.
    /// </summary>
    public string ParaflexMaterialDefaultRGB
    {
      get
      {
        return m_ParaflexMaterialDefaultRGB;
      }
      set
      {
        m_ParaflexMaterialDefaultRGB = value;
      }
    }

    public string ParaflexEdgebandLibraryDirectory
    {
      get
      {
        return m_ParaflexEdgebandLibraryDirectory;
      }
      set
      {
        m_ParaflexEdgebandLibraryDirectory = value;
      }
    }
    public string ParaflexEdgebandLibraryFileTemplate
    {
      get
      {
        return m_ParaflexEdgebandLibraryFileTemplate;
      }
      set
      {
        m_ParaflexEdgebandLibraryFileTemplate = value;
      }
    }
    public string ParaflexEdgebandDefaultRGB
    {
      get
      {
        return m_ParaflexEdgebandDefaultRGB;
      }
      set
      {
        m_ParaflexEdgebandDefaultRGB = value;
      }
    }

    public Int32 ParaflexEdgebandTextureUpdateDelay
    {
      get
      {
        return m_ParaflexEdgebandTextureUpdateDelay;
      }
      set
      {
        m_ParaflexEdgebandTextureUpdateDelay = value;
      }
    }

    public Int32 ParaflexEdgebandPreviewDelay
    {
      get { return m_ParaflexEdgebandPreviewDelay; }
      set { m_ParaflexEdgebandPreviewDelay = value; }
    }

    #endregion
    #region Constructors

    /// <summary>
    /// Configuration constructor 
    /// </summary>
    public IcToolboxConfiguration()
    {
      //Define all default settings
      m_DbApplicationType = DbApplicationType.CuteRite;
      // These defaults are what ReadConfigurationFile writes to disk when no settings file exists
      // yet, so they form the first content of a new file.
      m_DbMaterialFullFileName = @"C:\v90\_WORK\DB\mmatv9.mdb";
      m_DbEdgebandFullFileName = @"C:\v90\_WORK\DB\medgev9.mdb";
      m_DbMaterialSelectStatement = "SELECT MaterialsCode, MaterialsDescription, MaterialsGrain, MaterialsThickness, MaterialsPictureFileName FROM Materials";
      m_DbEdgebandSelectStatement = "SELECT EdgeCode, EdgeDescription, EdgeThickness, EdgeCoreTrim FROM Edging";
      // The {0} stays in the text and is filled in when the filter is formatted with a search
      // value.
      m_DbMaterialFilterStatement = "MaterialsCode like '%{0}%'";
      m_DbEdgebandFilterStatement = "EdgeCode like '%{0}%'";
      // A default folder that may not exist; ValidateConfiguration asks for another one if it is
      // missing.
      m_ExportPathCutting = @"C:\output";
      m_ExportPathCnc = @"C:\output";
      m_ExportPathPurchase = @"C:\output";
      m_ShowSyncButton = true;
      m_LogDebugEvents = true;
      m_SwitchEdgeband = false;
      m_FixedOverDimension = 0;
      m_MinimumSurfaceFixedOverDimension = 0;

    }
    /// <summary>
    /// Configuration constructor 
    /// </summary>
    public IcToolboxConfiguration(ConfigurationLocation configurationLocation)
    {
      // Does not chain to the parameterless constructor, so the database paths and SQL texts stay
      // null and the export paths empty until ReadConfigurationFile copies a loaded configuration
      // in.
      m_ConfigurationLocation = configurationLocation;
      // The file name is fixed and only the folder comes from the location: a folder "D:\cfg"
      // gives "D:\cfg\IcToolboxConfiguration.xml".
      m_ConfigurationFile = new FileInfo(Path.Combine(configurationLocation.ConfigurationFolder, "IcToolboxConfiguration.xml"));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns true once the file was loaded, copied, converted and validated without an exception,
    /// whatever ValidateConfiguration itself returns; every failure shows a message box and returns
    /// false.
    /// </summary>
    public bool ReadConfigurationFile(bool addInStart)
    {
      try
      {
        // A default instance used twice: it is written out when the file is missing, and the
        // variable then receives the loaded configuration.
        IcToolboxConfiguration configuration = new IcToolboxConfiguration();
        // Writing the defaults first means the load below always finds a file on a fresh install;
        // if that write fails, the second existence check reports the missing file.
        if (!File.Exists(m_ConfigurationFile.FullName))
        {
          //try to create
          Serializer.Save(configuration, m_ConfigurationFile.FullName);
        }
        // Checked again because the save above may have failed to create the file.
        if (File.Exists(m_ConfigurationFile.FullName))
        {
          try
          {
            try
            {
              // The file is loaded into a separate instance, not into this one, so this instance
              // keeps its own settings file path while the loaded values are copied over.
              configuration = Serializer.Load<IcToolboxConfiguration>(m_ConfigurationFile.FullName);

              // Must run before ConvertXmlSettings, because the old settings import overwrites
              // fields of this instance and would otherwise be undone by this copy.
              SetConfiguration(configuration);

              //convert all from xml later:
              ConvertXmlSettings();

              // Validation gets the loaded instance; each path the user picks there is written
              // into both that instance and this one, and this one is what gets saved.
              ValidateConfiguration(configuration, addInStart);

              return true;

            }
            catch (Exception ex)
            {
              configuration = null;
              // Any load, copy, conversion or validation error ends here; the message shows the
              // file path and the exception text, and the method falls through to return false.
              System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to read the configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, ex.Message), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
          catch (NullReferenceException nullEx)
          {
            System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to read the configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, nullEx.Message), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        else
        {
          // Reached only when the file neither existed nor could be created by the default save.
          System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Cannot find the configuration file [{0}]", m_ConfigurationFile.FullName), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      catch (Exception ex)
      {
        // Catches errors raised outside the inner handlers, such as a failed default save when the
        // file did not exist.
        System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to read the configuration\n\n{0}]", ex.Message), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return false;
    }
    /// <summary>
    /// Writes this instance to the settings file unless the file is read-only; a skipped write
    /// still returns true, and only an exception gives false after an error message.
    /// </summary>
    public bool SaveConfigurationFile()
    {
      try
      {
        FileInfo fi = new FileInfo(m_ConfigurationFile.FullName);
        if (!fi.IsReadOnly)
        {
          // The whole instance is written on every call, so each default filled in by
          // ValidateConfiguration causes a full rewrite of the file.
          Serializer.Save(this, m_ConfigurationFile.FullName);
        }
        SetConfiguration(this);
        return true;
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Error trying to save the configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, ex.Message), this.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return false;
    }
    /// <summary>
    /// Copies every listed setting from the given instance into this one. The settings file path
    /// and location are not copied, so this instance keeps writing to its own file; a new setting
    /// needs a line here or its loaded value is lost.
    /// </summary>
    private void SetConfiguration(IcToolboxConfiguration configuration)
    {
      m_DbApplicationType = configuration.DbApplicationType;
      m_DbMaterialFullFileName = configuration.DbMaterialFullFileName;
      m_DbEdgebandFullFileName = configuration.DbEdgebandFullFileName;
      m_DbMaterialSelectStatement = configuration.DbMaterialSelectStatement;
      m_DbMaterialFilterStatement = configuration.DbMaterialFilterStatement;
      m_DbEdgebandSelectStatement = configuration.DbEdgebandSelectStatement;
      m_DbEdgebandFilterStatement = configuration.DbEdgebandFilterStatement;
      m_ExportPathCutting = configuration.ExportPathCutting;
      m_ExportPathCnc = configuration.ExportPathCnc;
      m_ExportPathPurchase = configuration.ExportPathPurchase;
      m_ExcelTemplateFile = configuration.ExcelTemplateFile;
      // Read from the private field directly, as this setting has no public property.
      m_ExcelFileFormat = configuration.m_ExcelFileFormat;
      m_LogDebugEvents = configuration.LogDebugEvents;
      m_ShowSyncButton = configuration.ShowSyncButton;
      m_UseConfigurationName = configuration.UseConfigurationName;
      m_UseConfigurationNameCnc = configuration.UseConfigurationNameCnc;
      m_UseConfigurationNamePurchase = configuration.UseConfigurationNamePurchase;
      // Read from the field here while most neighbours go through their properties; both give the
      // same value.
      m_CreateSubFolder = configuration.m_CreateSubFolder;
      m_CloseExportScene = configuration.CloseExportScene;
      m_AutoSelectNewMaterial = configuration.AutoSelectNewMaterial;
      m_FixedOverDimension = configuration.FixedOverDimension;
      m_MinimumSurfaceFixedOverDimension = configuration.MinumumSurfaceFixedOverDimension;
      m_CncBarCodeFormat = configuration.CncBarCodeFormat;
      // The barcode property names are copied field by field; the format and its five names must
      // stay together so the slots match.
      m_CncBarCodeFormatProperty1 = configuration.m_CncBarCodeFormatProperty1;
      m_CncBarCodeFormatProperty2 = configuration.m_CncBarCodeFormatProperty2;
      m_CncBarCodeFormatProperty3 = configuration.m_CncBarCodeFormatProperty3;
      m_CncBarCodeFormatProperty4 = configuration.m_CncBarCodeFormatProperty4;
      m_CncBarCodeFormatProperty5 = configuration.m_CncBarCodeFormatProperty5;
      m_ProductLabelCncFiles = configuration.ProductLabelCncFiles;
      m_TotalizeLinkedParts = configuration.TotalizeLinkedParts;
      m_MaterialCapitals = configuration.MaterialCapitals;
      m_ReplaceCRLF = configuration.ReplaceCRLF;
      m_GrainChar = configuration.GrainChar;
      m_NonGrainChar = configuration.NonGrainChar;
      m_SwitchEdgeband = configuration.SwitchEdgeband;
      m_CsvDelimiter = configuration.CsvDelimiter;
      m_CsvDecimal = configuration.CsvDecimal;
      m_CsvStartRow = configuration.CsvStartRow;
      m_CsvColumnNrProject = configuration.CsvColumnNrProject;
      m_CsvColumnNrProduct = configuration.CsvColumnNrProduct;
      m_CsvColumnNrPart = configuration.CsvColumnNrPart;
      m_CsvColumnNrMaterial = configuration.CsvColumnNrMaterial;
      m_CsvColumnNrGrain = configuration.CsvColumnNrGrain;
      m_CsvColumnNrLength = configuration.CsvColumnNrLength;
      m_CsvColumnNrWidth = configuration.CsvColumnNrWidth;
      m_CsvColumnNrThickness = configuration.CsvColumnNrThickness;
      m_CsvColumnNrQuantity = configuration.CsvColumnNrQuantity;
      m_CsvColumnNrL1 = configuration.CsvColumnNrL1;
      m_CsvColumnNrL2 = configuration.CsvColumnNrL2;
      m_CsvColumnNrW1 = configuration.CsvColumnNrW1;
      m_CsvColumnNrW2 = configuration.CsvColumnNrW2;
      m_CsvColumnNrRemarks1 = configuration.CsvColumnNrRemarks1;
      m_CsvColumnNrRemarks2 = configuration.CsvColumnNrRemarks2;
      m_CsvColumnNrRemarks3 = configuration.CsvColumnNrRemarks3;
      m_CsvColumnNrRemarks4 = configuration.CsvColumnNrRemarks4;
      m_CsvColumnNrRemarks5 = configuration.CsvColumnNrRemarks5;
      m_CsvColumnNrSaw = configuration.CsvColumnNrSaw;
      m_CsvColumnNrSawTemplate = configuration.CsvColumnNrSawTemplate;
      m_CsvColumnNrLaminateTop = configuration.CsvColumnNrLaminateTop;
      m_CsvColumnNrLaminateBottom = configuration.CsvColumnNrLaminateBottom;
      m_CsvColumnNrCncBarcode = configuration.CsvColumnNrCncBarcode;
      m_CsvDelimiterPurchase = configuration.CsvDelimiterPurchase;
      m_CsvDecimalPurchase = configuration.CsvDecimalPurchase;
      m_CsvStartRowPurchase = configuration.CsvStartRowPurchase;
      m_CsvColumnNrPartPurchase = configuration.CsvColumnNrPartPurchase;
      m_CsvColumnNrPartnumberPurchase = configuration.CsvColumnNrPartnumberPurchase;
      m_CsvColumnNrDescriptionPurchase = configuration.CsvColumnNrDescriptionPurchase;
      m_CsvColumnNrQuantityPurchase = configuration.CsvColumnNrQuantityPurchase;
      m_CsvColumnNrRemarks1Purchase = configuration.CsvColumnNrRemarks1Purchase;
      m_CsvColumnNrRemarks2Purchase = configuration.CsvColumnNrRemarks2Purchase;
      m_CsvColumnNrRemarks3Purchase = configuration.CsvColumnNrRemarks3Purchase;
      m_CsvColumnNrRemarks4Purchase = configuration.CsvColumnNrRemarks4Purchase;
      m_CsvColumnNrRemarks5Purchase = configuration.CsvColumnNrRemarks5Purchase;
      m_SwitchTabUpdateDelay = configuration.SwitchTabUpdateDelay;
      m_RemarksDelay = configuration.RemarksDelay;
      m_SelectionDelay = configuration.SelectionDelay;
      m_SaMaterialProcessId = configuration.SaMaterialProcessId;
      m_SaEdgeBandProcessId = configuration.SaEdgeBandProcessId;
      m_SaCncProcessId = configuration.SaCncProcessId;
      m_ParaflexProIntegrationEnabled = configuration.ParaflexProIntegrationEnabled;
      m_ParaflexMaterialLibraryDirectory = configuration.ParaflexMaterialLibraryDirectory;
      m_ParaflexMaterialLibraryFileTemplate = configuration.ParaflexMaterialLibraryFileTemplate;
      m_ParaflexMaterialDefaultRGB = configuration.ParaflexMaterialDefaultRGB;
      m_ParaflexEdgebandLibraryDirectory = configuration.ParaflexEdgebandLibraryDirectory;
      m_ParaflexEdgebandLibraryFileTemplate = configuration.ParaflexEdgebandLibraryFileTemplate;
      m_ParaflexEdgebandDefaultRGB = configuration.ParaflexEdgebandDefaultRGB;
      m_ParaflexEdgebandTextureUpdateDelay = configuration.ParaflexEdgebandTextureUpdateDelay;
      m_ParaflexEdgebandPreviewDelay = configuration.ParaflexEdgebandPreviewDelay;
      m_ParaFlexCncSequenceNumber = configuration.ParaFlexCncSequenceNumber;
    }

    /// <summary>
    /// Checks, in order, the material and edgeband database files, the three export folders, the
    /// library folders when enabled, and then fills defaults. A missing path clears valid and opens
    /// a file or folder dialog; a pick that exists is stored in both instances, saved, and sets
    /// valid back to true.
    /// </summary>
    public Boolean ValidateConfiguration(IcToolboxConfiguration configuration, bool addInStart)
    {
      Boolean valid = true;
      // Used only by the two database checks, and cleared before the second one so a saved
      // material pick does not cause a second save.
      bool mustSave = false;

      //check if material database file exists
      if (!File.Exists(configuration.DbMaterialFullFileName))
      {
        valid = false;

        // The file filter depends on the database type; for a type that matches neither branch no
        // dialog opens and the path stays missing.
        if(configuration.DbApplicationType == DbApplicationType.CuteRite)
        {
          //missing, we try to find the file
          this.DbMaterialFullFileName = configuration.DbMaterialFullFileName = IcToolbox.Utilities.Utility.FileDialogBrowser("Access Database|*.mdb", "Select material Database file");
          // The save happens only when the chosen name is non-empty and the file exists; an empty
          // or wrong pick leaves valid false and writes nothing.
          if (!string.IsNullOrEmpty(configuration.DbMaterialFullFileName) && File.Exists(configuration.DbMaterialFullFileName))
          {
            mustSave = true;
          }
        }
        else if (configuration.DbApplicationType == DbApplicationType.Ardis)
        {
          //missing, we try to find the file
          this.DbMaterialFullFileName = configuration.DbMaterialFullFileName = IcToolbox.Utilities.Utility.FileDialogBrowser("Material file|*.std", "Select material Database file");
          if (!string.IsNullOrEmpty(configuration.DbMaterialFullFileName) && File.Exists(configuration.DbMaterialFullFileName))
          {
            mustSave = true;
          }
        }
        // SaveConfigurationFile writes this instance, which the assignment above already updated
        // with the picked path.
        if (mustSave)
        {
          this.SaveConfigurationFile();
          valid = true;
        }
      }
      else
      {
        valid = valid ? true : false;
      }

      // Cleared so that the edgeband check decides its own save independently of the material
      // check.
      mustSave = false;
      //check if edgeband database file exists
      if (!File.Exists(configuration.DbEdgebandFullFileName))
      {
        valid = false;

        // Same pattern as the material check, with the edgeband file filters for each database
        // type.
        if (configuration.DbApplicationType == DbApplicationType.CuteRite)
        {
          //missing, we try to find the file
          this.DbEdgebandFullFileName = configuration.DbEdgebandFullFileName = IcToolbox.Utilities.Utility.FileDialogBrowser("Access Database|*.mdb", "Select edgeband Database file");
          if (!string.IsNullOrEmpty(configuration.DbEdgebandFullFileName) && File.Exists(configuration.DbEdgebandFullFileName))
          {
            mustSave = true;
          }
        }
        else if (configuration.DbApplicationType == DbApplicationType.Ardis)
        {
          //missing, we try to find the file
          this.DbEdgebandFullFileName = configuration.DbEdgebandFullFileName = IcToolbox.Utilities.Utility.FileDialogBrowser("Edgeband file|*.edg", "Select edgeband Database file");
          if (!string.IsNullOrEmpty(configuration.DbEdgebandFullFileName) && File.Exists(configuration.DbEdgebandFullFileName))
          {
            mustSave = true;
          }
        }
        if (mustSave)
        {
          this.SaveConfigurationFile();
          valid = true;
        }
      }
      else
      {
        valid = valid ? true : false;
      }

      //check if folder exists
      if (!Directory.Exists(configuration.ExportPathCutting))
      {
        // Folder checks open a dialog whatever the database type, and each successful pick is
        // saved at once.
        valid = false;

        //missing, we try to find the folder
        ExportPathCutting = configuration.ExportPathCutting = Utility.FolderDialogBrowser("Select output folder for cutting list");
        if (!string.IsNullOrEmpty(configuration.ExportPathCutting) && Directory.Exists(configuration.ExportPathCutting))
        {
          this.SaveConfigurationFile();
          valid = true;
        }
      }
      else
      {
        valid = valid ? true : false;
      }

      //check if folder exists
      if (!Directory.Exists(configuration.ExportPathCnc))
      {
        // Same pattern for the CNC output folder: ask, store in both instances, save if the folder
        // exists.
        valid = false;

        //missing, we try to find the folder
        ExportPathCnc = configuration.ExportPathCnc = Utility.FolderDialogBrowser("Select output folder for cnc (step) files");
        if (!string.IsNullOrEmpty(configuration.ExportPathCnc) && Directory.Exists(configuration.ExportPathCnc))
        {
          this.SaveConfigurationFile();
          valid = true;
        }
      }
      else
      {
        valid = valid ? true : false;
      }

      mustSave = false;
      //check if folder exists
      if (!Directory.Exists(configuration.ExportPathPurchase))
      {
        // Same pattern for the purchase-list output folder.
        valid = false;

        //missing, we try to find the folder
        ExportPathPurchase = configuration.ExportPathPurchase = Utility.FolderDialogBrowser("Select output folder for purchase list");
        if (!string.IsNullOrEmpty(configuration.ExportPathPurchase) && Directory.Exists(configuration.ExportPathPurchase))
        {
          this.SaveConfigurationFile();
          valid = true;
        }
      }
      else
      {
        valid = valid ? true : false;
      }

      //Paraflex Library
      if (ParaflexProIntegrationEnabled)
      {
        //check if folder exists
        if (!Directory.Exists(configuration.ParaflexMaterialLibraryDirectory))
        {
          // Reached only while ParaflexProIntegrationEnabled is set on this instance, which
          // SetConfiguration copied from the loaded one.
          valid = false;

          //missing, we try to find the folder
          ParaflexMaterialLibraryDirectory = configuration.ParaflexMaterialLibraryDirectory = Utility.FolderDialogBrowser("Select folder for ParaFlex Material Library");
          if (!string.IsNullOrEmpty(configuration.ParaflexMaterialLibraryDirectory) && Directory.Exists(configuration.ParaflexMaterialLibraryDirectory))
          {
            this.SaveConfigurationFile();
            valid = true;
          }
        }
        else
        {
          valid = valid ? true : false;
        }

        //check if folder exists
        if (!Directory.Exists(configuration.ParaflexEdgebandLibraryDirectory))
        {
          // Same check for the edgeband library folder, still inside the
          // ParaflexProIntegrationEnabled block.
          valid = false;

          //missing, we try to find the folder
          ParaflexEdgebandLibraryDirectory = configuration.ParaflexEdgebandLibraryDirectory = Utility.FolderDialogBrowser("Select folder for ParaFlex Edgeband Library");
          if (!string.IsNullOrEmpty(configuration.ParaflexEdgebandLibraryDirectory) && Directory.Exists(configuration.ParaflexEdgebandLibraryDirectory))
          {
            this.SaveConfigurationFile();
            valid = true;
          }
        }
        else
        {
          valid = valid ? true : false;
        }
      }

      //check if folder exists
      if (!Directory.Exists(configuration.ExportPathPurchase))
      {
        // A folder already picked in the earlier purchase check exists now, so this branch opens a
        // dialog only if that earlier pick failed.
        valid = false;

        //missing, we try to find the folder
        ExportPathPurchase = configuration.ExportPathPurchase = Utility.FolderDialogBrowser("Select output folder for purchase list");
        if (!string.IsNullOrEmpty(configuration.ExportPathPurchase) && Directory.Exists(configuration.ExportPathPurchase))
        {
          this.SaveConfigurationFile();
          valid = true;
        }
      }
      else
      {
        valid = valid ? true : false;
      }

      //Excel File formats
      if(m_ExcelFileFormat == XlFileFormat.xlWQ1)
      {
        // The field initializer's xlWQ1 is read as 'not chosen', so a file without a chosen format
        // gets xlOpenXMLWorkbook and is saved.
        m_ExcelFileFormat = XlFileFormat.xlOpenXMLWorkbook;
        this.SaveConfigurationFile();
      }

      //CSV: default value
      if (string.IsNullOrEmpty(CncBarCodeFormat))
      {
        // Seeds the default format with three slots and their three property names; the fourth and
        // fifth names are left as they are.
        m_CncBarCodeFormat = "{0}\\{1}_{2}";
        m_CncBarCodeFormatProperty1 = "filename";
        m_CncBarCodeFormatProperty2 = "partname";
        m_CncBarCodeFormatProperty3 = "cadid";
        this.SaveConfigurationFile();
      }

      //CSV: default value
      if (string.IsNullOrEmpty(ReplaceCRLF))
      {
        // An empty replacement text becomes a single space.
        m_ReplaceCRLF = " ";
        this.SaveConfigurationFile();
      }

      // Each delay of zero or less is reset separately and saved separately, so up to four writes
      // can happen here.
      if (m_ParaflexEdgebandTextureUpdateDelay <= 0)
      {
        m_ParaflexEdgebandTextureUpdateDelay = 600;
        this.SaveConfigurationFile();
      }
      if (m_SwitchTabUpdateDelay <= 0)
      {
        m_SwitchTabUpdateDelay = 600;
        this.SaveConfigurationFile();
      }
      if (m_RemarksDelay <= 0)
      {
        m_RemarksDelay = 250;
        this.SaveConfigurationFile();
      }
      if (m_SelectionDelay <= 0)
      {
        m_SelectionDelay = 100;
        this.SaveConfigurationFile();
      }

      if (string.IsNullOrEmpty(ParaflexEdgebandDefaultRGB))
      {
        // Both default colour texts get the same three numbers when empty, each followed by its
        // own save.
        m_ParaflexEdgebandDefaultRGB = "230,211,198";
        this.SaveConfigurationFile();
      }
      if (string.IsNullOrEmpty(m_ParaflexMaterialDefaultRGB))
      {
        m_ParaflexMaterialDefaultRGB = "230,211,198";
        this.SaveConfigurationFile();
      }
      if (string.IsNullOrEmpty(ParaflexMaterialLibraryFileTemplate))
      {
        // An empty template text is filled with "4" for the material and the edgeband library
        // alike.
        m_ParaflexMaterialLibraryFileTemplate = "4";
        this.SaveConfigurationFile();
      }
      if (string.IsNullOrEmpty(ParaflexEdgebandLibraryFileTemplate))
      {
        m_ParaflexEdgebandLibraryFileTemplate = "4";
        this.SaveConfigurationFile();
      }

      if (string.IsNullOrEmpty(m_ExcelTemplateFile))
      {
        // No value is filled in for an empty Excel template; the file is only written again.
        this.SaveConfigurationFile();
      }

      // valid reflects the path checks only; the default fills after them never change it.
      return valid;
    }

    /// <summary>
    /// Imports the older key/value settings file once: when it exists, this instance has a settings
    /// file and its dbApplication key is not "converted", the old values are loaded into this
    /// instance, saved, and both dbApplication and OutputFolder are marked "converted". Returns
    /// true only when that import happened.
    /// </summary>
    private Boolean ConvertXmlSettings()
    {
      try
      {
        string commonAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        // The old file sits under the machine-wide common application data folder, not the
        // per-user one.
        string settingsFile = string.Format("{0}\\CalroniaAddin\\IcToolBox\\IcToolboxSettings.Xml", commonAppData);
        Console.WriteLine(settingsFile);
        if (System.IO.File.Exists(settingsFile))
        {
          XMLSettingsLoader settings = new XMLSettingsLoader(settingsFile);
          // Instances without a settings file path cannot save the result, so the import is
          // skipped for them.
          if (m_ConfigurationFile != null)
          {
            // The "converted" marker makes the import run only once; the && order means
            // LoadOldXmlSettings runs only after the marker check passes.
            if (settings != null && settings.Fetch("dbApplication").ToLower() != "converted" && LoadOldXmlSettings(settings))
            {
              // The new file is saved before the old one is marked, so if saving throws, the old
              // file stays unmarked and the import runs again next time.
              this.SaveConfigurationFile();
              // These markers overwrite the old values, so later starts skip the import;
              // dbApplication is the key tested above.
              settings.Save("dbApplication", "converted");
              settings.Save("OutputFolder", "converted");

              return true;
            }

          }
        }
      }
      catch (System.Exception ex)
      {
        // Any error during the import is shown with the exception text and gives false; fields
        // already changed by LoadOldXmlSettings stay changed.
        MessageBox.Show(string.Format(Resources.XmlConvertError, ex.Message), Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      return false;
    }

    /// <summary>
    /// Reads each key of the old settings file into the fields of this instance. Boolean values are
    /// true only for "1" or "yes" in any case. Integer values that are missing or unreadable become
    /// 0, and most of them are then mapped to -1. An unknown dbApplication value shows an error and
    /// returns false before any field is changed; true is returned once every key is read.
    /// </summary>
    private Boolean LoadOldXmlSettings(XMLSettingsLoader settings)
    {
      Boolean retvalue = false;

      try
      {
        //define the keys of the old settings file
        string macFullFileName = "dbMaterialFullFileName";
        // Key names must match the old file exactly, and some differ from the property names, such
        // as csvRowStart for CsvStartRow and csvPurchaseDecimal for CsvDecimalPurchase.
        string medgFullFileName = "dbEdgebandFullFileName";
        string macSelectStatement = "dbMaterialSelectStatement";
        string macFilterStatement = "dbMaterialFilterStatement";
        string medgSelectStatement = "dbEdgebandSelectStatement";
        string medgFilterStatement = "dbEdgebandFilterStatement";
        string showSyncButton = "ShowSyncButton";
        string debugLogEvents = "DebugLogEvents";
        string outputFolder = "OutputFolder";
        string outputFolderCnc = "OutputFolderCnc";
        string useConfigurationName = "UseConfigurationName";
        string createSubFolder = "CreateSubfolder";
        string closeExportScene = "CloseExportScene";
        string defaultSaw = "DefaultSaw";
        string csvDelimiter = "csvDelimiter";
        string csvDecimal = "csvDecimal";
        string replaceCRLF = "ReplaceCRLF";
        string grainChar = "GrainChar";
        string noGrainChar = "NonGrainChar";
        string materialCapitals = "MaterialCapitals";
        string csvStartRow = "csvRowStart";
        string csvNrProjectColumn = "csvColumnNrProject";
        string csvNrProductColumn = "csvColumnNrProduct";
        string csvNrPartColumn = "csvColumnNrPart";
        string csvNrMaterialColumn = "csvColumnNrMaterial";
        string csvNrGrainColumn = "csvColumnNrGrain";
        string csvNrLenghtColumn = "csvColumnNrLength";
        string csvNrWidtColumn = "csvColumnNrWidth";
        string csvNrThicknessColumn = "csvColumnNrThickness";
        string csvNrQuantityColumn = "csvColumnNrQuantity";
        string csvNrEdgeL1Column = "csvColumnNrL1";
        string csvNrEdgeL2Column = "csvColumnNrL2";
        string csvNrEdgeW1Column = "csvColumnNrW1";
        string csvNrEdgeW2Column = "csvColumnNrW2";
        string csvNrRemarks1Column = "csvColumnNrRemarks1";
        string csvNrRemarks2Column = "csvColumnNrRemarks2";
        string csvNrRemarks3Column = "csvColumnNrRemarks3";
        string csvNrRemarks4Column = "csvColumnNrRemarks4";
        string csvNrRemarks5Column = "csvColumnNrRemarks5";
        string csvNrSawColumn = "csvColumnNrSaw";
        string csvNrSawTemplateColumn = "csvColumnNrSawTemplate";
        string csvNrLaminateTopColumn = "csvColumnNrLaminateTop";
        string csvNrLaminateBottomColumn = "csvColumnNrLaminateBottom";
        string outputFolderPurchase = "OutputFolderPurchase";
        string useConfigurationNamePurchase = "UseConfigurationNamePurchase";
        string csvDelimiterPurchase = "csvDelimiterPurchase";
        string csvDecimalPurchase = "csvPurchaseDecimal";
        string csvStartRowPurchase = "csvRowPurchaseStart";
        string csvNrPartPurchaseColumn = "csvColumnNrPartPurchase";
        string csvNrPartnumberPurchaseColumn = "csvColumnNrPurchasePartnumber";
        string csvNrDescriptionPurchaseColumn = "csvColumnNrPurchaseDescription";
        string csvNrQuantityPurchaseColumn = "csvColumnNrQuantityPurchase";
        string csvNrRemarks1PurchaseColumn = "csvColumnNrPurchaseRemarks1";
        string csvNrRemarks2PurchaseColumn = "csvColumnNrPurchaseRemarks2";
        string csvNrRemarks3PurchaseColumn = "csvColumnNrPurchaseRemarks3";
        string csvNrRemarks4PurchaseColumn = "csvColumnNrPurchaseRemarks4";
        string csvNrRemarks5PurchaseColumn = "csvColumnNrPurchaseRemarks5";

        string commonAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        // The existence of the old file is checked again here, independent of the loader that was
        // passed in.
        string settingsFile = string.Format("{0}\\CalroniaAddin\\IcToolBox\\ictoolboxsettings.xml", commonAppData);
        Console.WriteLine(settingsFile);
        if (System.IO.File.Exists(settingsFile))
        {
          // The comparison is case-insensitive through ToLower. The first two texts select the
          // constructor's default database type, the next selects the other type handled by
          // ValidateConfiguration, "converted" keeps the current type, and anything else aborts.
          if (settings.Fetch("dbApplication").ToLower() == "cuterite" || settings.Fetch("dbApplication").ToLower() == "schnittprofit")
          {
            this.m_DbApplicationType = DbApplicationType.CuteRite;
          }
          else if (settings.Fetch("dbApplication").ToLower() == "ardis")
          {
            this.m_DbApplicationType = DbApplicationType.Ardis;
          } 
          else if(settings.Fetch("dbApplication").ToLower() == "converted")
          {
            //nothing to see here, it's already joeover! It has been converted.
          }
          else
          {
            // Returns before any other field is read, so an unknown database text leaves this
            // instance unchanged.
            MessageBox.Show(Resources.UnknownDatabase, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }

          // Database paths and SQL texts are taken as fetched, with no default; missing database
          // files are then asked for by ValidateConfiguration.
          this.m_DbMaterialFullFileName = settings.Fetch(macFullFileName);
          this.m_DbEdgebandFullFileName = settings.Fetch(medgFullFileName);
          this.m_DbMaterialSelectStatement = settings.Fetch(macSelectStatement);
          this.m_DbMaterialFilterStatement = settings.Fetch(macFilterStatement);
          this.m_DbEdgebandSelectStatement = settings.Fetch(medgSelectStatement);
          this.m_DbEdgebandFilterStatement = settings.Fetch(medgFilterStatement);
          string localShowSyncButton = settings.Fetch(showSyncButton);
          if(string.IsNullOrEmpty(localShowSyncButton))
          {
            localShowSyncButton = "no";
          }
          // Only "1" and "yes" count as true, so "YES" gives true while "true" or "on" give false;
          // an empty value was turned into "no" above.
          this.m_ShowSyncButton = ((localShowSyncButton.ToLower() == "1" || localShowSyncButton.ToLower() == "yes"));

          string localDebugLogEvents = settings.Fetch(debugLogEvents);
          if (string.IsNullOrEmpty(localDebugLogEvents))
          {
            // An empty value defaults to "yes", so debug logging ends up on when the old key is
            // missing.
            localDebugLogEvents = "yes";
          }
          this.m_LogDebugEvents = ((localDebugLogEvents.ToLower() == "1" || localDebugLogEvents.ToLower() == "yes"));

          // Set here once the database type is known; the catch below sets it back to false if any
          // later read throws.
          retvalue = true;

          // For [bool] string values, the values "1" or "yes" (non-case sensitive) will be convert to true, otherwise false.

          //CSV Cut tab
          string localCreateSubFolder = settings.Fetch(createSubFolder);
          if (string.IsNullOrEmpty(localCreateSubFolder))
          {
            // A missing key means no sub folder, through the "no" default.
            localCreateSubFolder = "no";
          }
          this.m_CreateSubFolder = ((localCreateSubFolder.ToLower() == "1" || localCreateSubFolder.ToLower() == "yes"));

          string localCloseExportScene = settings.Fetch(closeExportScene);
          if (string.IsNullOrEmpty(localCloseExportScene))
          {
            // A missing key keeps closing the export scene, through the "yes" default.
            localCloseExportScene = "yes";
          }
          this.m_CloseExportScene = ((localCloseExportScene.ToLower() == "1" || localCloseExportScene.ToLower() == "yes"));

          // The saw name falls back to a fixed text when the old key is empty.
          this.m_DefaultSaw = settings.Fetch(defaultSaw);
          if (string.IsNullOrEmpty(this.m_DefaultSaw))
          {
            this.m_DefaultSaw = "DEFAULT SAW";
          }

          //CSV Cutting list
          string localUseConfigurationName = settings.Fetch(useConfigurationName);
          // Only null is replaced here; an empty string still gives false because it is neither
          // "1" nor "yes".
          if (localUseConfigurationName == null)
          {
            localUseConfigurationName = "no";
          }
          this.m_UseConfigurationName = ((localUseConfigurationName.ToLower() == "1" || localUseConfigurationName.ToLower() == "yes"));

          //CSV Cnc files
          string localUseConfigurationNameCnc = settings.Fetch(useConfigurationName);
          if (localUseConfigurationNameCnc == null)
          {
            localUseConfigurationNameCnc = "no";
          }
          this.m_UseConfigurationNameCnc = ((localUseConfigurationNameCnc.ToLower() == "1" || localUseConfigurationNameCnc.ToLower() == "yes"));

          //CSV Purchase part list
          string localUseConfigurationNamePurchase = settings.Fetch(useConfigurationNamePurchase);
          // The purchase flag has its own old key, with the same null default and the same
          // "1"/"yes" rule.
          if (localUseConfigurationNamePurchase == null)
          {
            localUseConfigurationNamePurchase = "no";
          }
          this.m_UseConfigurationNamePurchase = ((localUseConfigurationNamePurchase.ToLower() == "1" || localUseConfigurationNamePurchase.ToLower() == "yes"));

          //CSV: Replace CRLF strings
          this.m_ReplaceCRLF = settings.Fetch(replaceCRLF);
          // A null value becomes empty here, and ValidateConfiguration later turns empty into a
          // single space.
          if (this.m_ReplaceCRLF == null)
          {
            this.m_ReplaceCRLF = string.Empty;
          }

          //CSV: Grain chars
          this.m_GrainChar = settings.Fetch(grainChar);
          // Null falls back to "1", the same as the field initializer; an empty string is kept as
          // it is.
          if (this.m_GrainChar == null)
          {
            this.m_GrainChar = "1";
          }

          //CSV: No Grain chars
          this.m_NonGrainChar = settings.Fetch(noGrainChar);
          // Null falls back to "0", the same as the field initializer.
          if (this.m_NonGrainChar == null)
          {
            this.m_NonGrainChar = "0";
          }

          string localMaterialCapitals = settings.Fetch(materialCapitals);
          if (string.IsNullOrEmpty(localMaterialCapitals))
          {
            // A missing key keeps material names in capitals, through the "yes" default.
            localMaterialCapitals = "yes";
          }
          this.m_MaterialCapitals = (localMaterialCapitals.ToLower() == "1" || localMaterialCapitals.ToLower() == "yes");

          // Delimiters and decimal separators are taken raw here and replaced below when empty.
          this.m_CsvDelimiter = settings.Fetch(csvDelimiter);
          this.m_CsvDecimal = settings.Fetch(csvDecimal);
          this.m_CsvDelimiterPurchase = settings.Fetch(csvDelimiterPurchase);
          this.m_CsvDecimalPurchase = settings.Fetch(csvDecimalPurchase);

          //Ints: Default initialisation: -1
          Int32.TryParse(settings.Fetch(csvStartRow), out m_CsvStartRow);
          // TryParse writes straight into the field and leaves 0 when the text is missing or not a
          // number: "3" stays 3, while "" or "abc" give 0, which the checks below turn into -1.
          Int32.TryParse(settings.Fetch(csvStartRowPurchase), out m_CsvStartRowPurchase);
          Int32.TryParse(settings.Fetch(csvNrProjectColumn), out m_CsvColumnNrProject);
          Int32.TryParse(settings.Fetch(csvNrProductColumn), out m_CsvColumnNrProduct);
          Int32.TryParse(settings.Fetch(csvNrPartColumn), out m_CsvColumnNrPart);
          Int32.TryParse(settings.Fetch(csvNrMaterialColumn), out m_CsvColumnNrMaterial);
          Int32.TryParse(settings.Fetch(csvNrGrainColumn), out m_CsvColumnNrGrain);
          Int32.TryParse(settings.Fetch(csvNrLenghtColumn), out m_CsvColumnNrLength);
          Int32.TryParse(settings.Fetch(csvNrWidtColumn), out m_CsvColumnNrWidth);
          Int32.TryParse(settings.Fetch(csvNrThicknessColumn), out m_CsvColumnNrThickness);
          Int32.TryParse(settings.Fetch(csvNrQuantityColumn), out m_CsvColumnNrQuantity);
          Int32.TryParse(settings.Fetch(csvNrEdgeL1Column), out m_CsvColumnNrL1);
          Int32.TryParse(settings.Fetch(csvNrEdgeL2Column), out m_CsvColumnNrL2);
          Int32.TryParse(settings.Fetch(csvNrEdgeW1Column), out m_CsvColumnNrW1);
          Int32.TryParse(settings.Fetch(csvNrEdgeW2Column), out m_CsvColumnNrW2);
          Int32.TryParse(settings.Fetch(csvNrRemarks1Column), out m_CsvColumnNrRemarks1);
          Int32.TryParse(settings.Fetch(csvNrRemarks2Column), out m_CsvColumnNrRemarks2);
          Int32.TryParse(settings.Fetch(csvNrRemarks3Column), out m_CsvColumnNrRemarks3);
          Int32.TryParse(settings.Fetch(csvNrRemarks4Column), out m_CsvColumnNrRemarks4);
          Int32.TryParse(settings.Fetch(csvNrRemarks5Column), out m_CsvColumnNrRemarks5);
          Int32.TryParse(settings.Fetch(csvNrSawColumn), out m_CsvColumnNrSaw);
          Int32.TryParse(settings.Fetch(csvNrSawTemplateColumn), out m_CsvColumnNrSawTemplate);
          Int32.TryParse(settings.Fetch(csvNrLaminateTopColumn), out m_CsvColumnNrLaminateTop);
          Int32.TryParse(settings.Fetch(csvNrLaminateBottomColumn), out m_CsvColumnNrLaminateBottom);

          // The purchase-list columns are parsed the same way; the remarks columns follow after
          // the output folders.
          Int32.TryParse(settings.Fetch(csvNrPartPurchaseColumn), out m_CsvColumnNrPartPurchase);
          Int32.TryParse(settings.Fetch(csvNrPartnumberPurchaseColumn), out m_CsvColumnNrPartnumberPurchase);
          Int32.TryParse(settings.Fetch(csvNrDescriptionPurchaseColumn), out m_CsvColumnNrDescriptionPurchase);
          Int32.TryParse(settings.Fetch(csvNrQuantityPurchaseColumn), out m_CsvColumnNrQuantityPurchase);

          //Strings:
          this.m_ExportPathCutting = settings.Fetch(outputFolder);
          // Output folders are taken raw; ValidateConfiguration asks for any that do not exist.
          // The OutputFolder key is overwritten with "converted" after a successful import.
          this.m_ExportPathCnc = settings.Fetch(outputFolderCnc);
          this.m_ExportPathPurchase = settings.Fetch(outputFolderPurchase);

          Int32.TryParse(settings.Fetch(csvNrRemarks1PurchaseColumn), out m_CsvColumnNrRemarks1Purchase);
          Int32.TryParse(settings.Fetch(csvNrRemarks2PurchaseColumn), out m_CsvColumnNrRemarks2Purchase);
          Int32.TryParse(settings.Fetch(csvNrRemarks3PurchaseColumn), out m_CsvColumnNrRemarks3Purchase);
          Int32.TryParse(settings.Fetch(csvNrRemarks4PurchaseColumn), out m_CsvColumnNrRemarks4Purchase);
          Int32.TryParse(settings.Fetch(csvNrRemarks5PurchaseColumn), out m_CsvColumnNrRemarks5Purchase);

          // Empty separators fall back to the same "," and "." as the field initializers.
          if (string.IsNullOrEmpty(this.m_CsvDelimiter))
          {
            this.m_CsvDelimiter = ",";
          }
          if (string.IsNullOrEmpty(this.m_CsvDelimiterPurchase))
          {
            this.m_CsvDelimiterPurchase = ",";
          }
          if (string.IsNullOrEmpty(this.m_CsvDecimal))
          {
            this.m_CsvDecimal = ".";
          }
          if (string.IsNullOrEmpty(this.m_CsvDecimalPurchase))
          {
            this.m_CsvDecimalPurchase = ".";
          }
          // A start row of 0, whether read or from a failed parse, becomes -1: "0" and "abc" both
          // end as -1.
          if (this.m_CsvStartRow == 0)
          {
            this.m_CsvStartRow = -1;
          }
          if (this.m_CsvStartRowPurchase == 0)
          {
            this.m_CsvStartRowPurchase = -1;
          }

          // A real 0 in the old file cannot be told apart from a failed parse, so both are mapped
          // to -1 in each of the column checks below.
          if (this.m_CsvColumnNrProject == 0)
          {
            this.m_CsvColumnNrProject = -1;
          }
          if (this.m_CsvColumnNrProduct == 0)
          {
            this.m_CsvColumnNrProduct = -1;
          }
          if (this.m_CsvColumnNrPart == 0)
          {
            this.m_CsvColumnNrPart = -1;
          }
          if (this.m_CsvColumnNrMaterial == 0)
          {
            this.m_CsvColumnNrMaterial = -1;
          }
          if (this.m_CsvColumnNrGrain == 0)
          {
            this.m_CsvColumnNrGrain = -1;
          }
          if (this.m_CsvColumnNrLength == 0)
          {
            this.m_CsvColumnNrLength = -1;
          }
          if (this.m_CsvColumnNrWidth == 0)
          {
            this.m_CsvColumnNrWidth = -1;
          }
          if (this.m_CsvColumnNrThickness == 0)
          {
            this.m_CsvColumnNrThickness = -1;
          }
          if (this.m_CsvColumnNrQuantity == 0)
          {
            this.m_CsvColumnNrQuantity = -1;
          }
          if (this.m_CsvColumnNrL1 == 0)
          {
            this.m_CsvColumnNrL1 = -1;
          }
          if (this.m_CsvColumnNrL2 == 0)
          {
            this.m_CsvColumnNrL2 = -1;
          }
          if (this.m_CsvColumnNrW1 == 0)
          {
            this.m_CsvColumnNrW1 = -1;
          }
          if (this.m_CsvColumnNrW2 == 0)
          {
            this.m_CsvColumnNrW2 = -1;
          }
          if (this.m_CsvColumnNrRemarks1 == 0)
          {
            this.m_CsvColumnNrRemarks1 = -1;
          }
          if (this.m_CsvColumnNrRemarks2 == 0)
          {
            this.m_CsvColumnNrRemarks2 = -1;
          }
          if (this.m_CsvColumnNrRemarks3 == 0)
          {
            this.m_CsvColumnNrRemarks3 = -1;
          }
          if (this.m_CsvColumnNrRemarks4 == 0)
          {
            this.m_CsvColumnNrRemarks4 = -1;
          }
          if (this.m_CsvColumnNrRemarks5 == 0)
          {
            this.m_CsvColumnNrRemarks5 = -1;
          }
          if (this.m_CsvColumnNrSaw == 0)
          {
            this.m_CsvColumnNrSaw = -1;
          }
          if (this.m_CsvColumnNrSawTemplate == 0)
          {
            this.m_CsvColumnNrSawTemplate = -1;
          }
          if (this.m_CsvColumnNrLaminateTop == 0)
          {
            this.m_CsvColumnNrLaminateTop = -1;
          }
          if (this.m_CsvColumnNrLaminateBottom == 0)
          {
            this.m_CsvColumnNrLaminateBottom = -1;
          }
          // The purchase columns are mapped the same way as the cutting-list columns.
          if (this.m_CsvColumnNrDescriptionPurchase == 0)
          {
            this.m_CsvColumnNrDescriptionPurchase = -1;
          }
          if (this.m_CsvColumnNrPartnumberPurchase == 0)
          {
            this.m_CsvColumnNrPartnumberPurchase = -1;
          }
          if (this.m_CsvColumnNrQuantityPurchase == 0)
          {
            this.m_CsvColumnNrQuantityPurchase = -1;
          }
          if (this.m_CsvColumnNrRemarks1Purchase == 0)
          {
            this.m_CsvColumnNrRemarks1Purchase = -1;
          }
          if (this.m_CsvColumnNrRemarks2Purchase == 0)
          {
            this.m_CsvColumnNrRemarks2Purchase = -1;
          }
          if (this.m_CsvColumnNrRemarks3Purchase == 0)
          {
            this.m_CsvColumnNrRemarks3Purchase = -1;
          }
          if (this.m_CsvColumnNrRemarks4Purchase == 0)
          {
            this.m_CsvColumnNrRemarks4Purchase = -1;
          }
          if (this.m_CsvColumnNrRemarks5Purchase == 0)
          {
            this.m_CsvColumnNrRemarks5Purchase = -1;
          }
          // Reached only when every key was read without an exception.
          retvalue = true;
        }
        else
        {
          // Reached when the old file vanished between ConvertXmlSettings' check and this one; the
          // message names the expected path.
          MessageBox.Show(string.Format(Resources.NoXmlFile, settingsFile), Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
      }
      catch (System.Exception ex)
      {
        // Any read error shows its message and gives false; fields already assigned before the
        // error keep their new values.
        MessageBox.Show(ex.Message, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        retvalue = false;
      }
      return retvalue;
    }

    #endregion
  }
}
