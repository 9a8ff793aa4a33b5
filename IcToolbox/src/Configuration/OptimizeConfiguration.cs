/*
 * Holds the settings for optimization, for drawing result layouts, for result output and for the
 * time and cost rates, and stores them as an XML file in a configuration folder. Colors, pens and
 * fonts are excluded from XML and travel through string companion properties that convert them to
 * text and back. An instance built with the location constructor holds only zeros, nulls and false
 * until ReadConfigurationFile runs. That method loads the file, first writing the parameterless
 * constructor's defaults if the file is missing, and copies the loaded values into the instance
 * through SetConfiguration. SaveConfigurationFile writes the instance back unless the file is
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using IcToolbox.Enumeration;
using Calronia.Optimize.Enumeration;
using IcToolbox.Utilities;

namespace IcToolbox.Configuration
{
  /// <summary>
  /// Instances come in two kinds: those from the parameterless constructor, which carry the
  /// defaults, and those from the location constructor, which know the file path and are the only
  /// ones that can save or read it.
  /// </summary>
  public class OptimizeConfiguration
  {
    #region Constructor

    /// <summary>
    /// Sets every default. ReadConfigurationFile writes an instance built here when no file exists
    /// yet, so these are the values a fresh file starts with. The three font brushes set here are
    /// replaced by black in SetConfiguration whenever a configuration is saved or read.
    /// </summary>
    public OptimizeConfiguration()
    {
      // Pen widths 3, 1 and 2 reach the XML as the number after the last comma of the pen strings,
      // e.g. Black, 3.
      m_PenSheetBorder = new Pen(Color.Black, 3);
      m_PenCuttingLine = new Pen(Color.Black, 1);
      m_PenHatchLine = new Pen(Color.Black, 2);
      m_ColorSheet = Color.White;
      m_ColorOptimizedPart = Color.BurlyWood;
      m_ColorWaste = Color.LightSlateGray;
      m_ColorRest = Color.PowderBlue;
      // Offsets are plain integers with no range check, so a negative value such as the -10 text
      // offset is kept as given.
      m_OffsetBitmap = 10;
      m_OffsetSheetText = -10;
      // The Font objects live only in memory; the XML holds them as FontConverter text through the
      // Xml font properties.
      m_FontSheet = new Font("Calibri", 24, FontStyle.Bold);
      m_FontPartSize = new Font("Calibri", 24, FontStyle.Bold);
      m_FontPartName = new Font("Calibri", 20, FontStyle.Regular);
      m_ColorFontSheet = Brushes.Aqua;
      m_ColorFontPartSize = Brushes.Black;
      m_ColorFontPartName = Brushes.Black;
      
      // Blade width, trims and remnant limits each come as a plain value and a Sheetmetal value,
      // with separate defaults.
      BladeWidth = 5;
      BladeWidthSheetmetal = 1;
      OptimizationLevel = 50;
      RandomSeed = 1;
      OptimizeType=OptimizeType.GuillotineMultiStage;

      TrimSheetTop = 15;
      TrimSheetBottom = 15;
      TrimSheetLeft = 15;
      TrimSheetRight = 15;
      TrimSheetTopSheetmetal = 5;
      TrimSheetBottomSheetmetal = 5;
      TrimSheetLeftSheetmetal = 5;
      TrimSheetRightSheetmetal = 5;
      ReminantMinimumLength = 1200;
      ReminantMinimumWidth = 600;
      // The surface minimums go through the rounding setters, so 1.2 and 0.5 are stored unchanged.
      ReminantMinimumSurface = 1.2m;
      ReminantMinimumLengthSheetmetal = 600;
      ReminantMinimumWidthSheetmetal = 300;
      ReminantMinimumSurfaceSheetmetal = 0.5m;

      // Nothing in this class ties the two timeouts together; the default sheet timeout of 10 is
      // simply below the total of 30.
      TimeOutSheet = 10;
      TimeOutTotal = 30;

      UseAlternativeSheetSize = false;
      UseAlternativeSheetSizeSelfCreated = false;

      ResultLayoutToDisk = true;
      // Defaults to the user's Personal (My Documents) folder. If the stored folder does not exist
      // when the file is read, ValidateConfiguration offers a dialog to pick another.
      OutputFolderOptimize = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

      m_ShowOptimizeSummary = true;
      m_CreateCalculationExcel = false;
      m_CreateCalculationXml = false;
      m_CreateCalculationSummary = false;
      m_MultiLevel = true;

      m_CuttingSpeed = 20;
      m_CuttingSetupTime = 300;
      m_CuttingSetupTimeSheet = 120;
      m_CuttingCostRate = 2;

      m_SheetmetalCuttingSpeed = 10;
      m_SheetmetalCuttingSetupTime = 120;
      m_SheetmetalCuttingSetupTimeSheet = 40;
      m_SheetmetalCuttingCostRate = 2;

      m_EdgebandingSpeed = 2;
      m_EdgebandingSetupTime = 300;
      m_EdgebandingSetupTimePerEdgeband = 90;
      m_EdgebandingCostRate = 1;

      m_CncSetupTime = 300;
      m_CncSetupTimePerPanel = 30;
      m_CncTimePerFeaure = 5;
      m_CncCostRate = 2;

      m_SheetmetalBendingSetupTime = 600;
      m_SheetmetalBendingTimePerPart = 300;
      m_SheetmetalBendingComplexityCount = 5;
      m_SheetmetalBendingComplexityFactor = 1.33m;
      m_SheetmetalBendingTimeBendOpenSmall = 2;
      m_SheetmetalBendingTimeBendOpenLarge = 4;
      m_SheetmetalBendingTimeBendClosedSmall = 6;
      m_SheetmetalBendingTimeBendClosedLarge = 8;
      m_SheetmetalBendingCostRate = 0.89m;

      m_AssemblySetupTime = 300;
      m_AssemblyTimeOptimizeItem = 90;
      m_AssemblyTimePurchateItem = 90;
      m_AssemblyCostRate = 1;

      // Stock defaults are plain values, e.g. sheets of 2800 by 2100 at 9.95 with quantity 999; no
      // rule here links them to UnlimitedStock.
      m_UnlimitedStock = true;
      m_DefaultSheetLength = 2800;
      m_DefaultSheetWidth = 2100;
      m_DefaultSheetCost = 9.95m;
      m_DefaultSheetQuantity = 999;
      m_DefaultSheetmetalLength = 3000;
      m_DefaultSheetmetalWidth = 1500;
      m_DefaultSheetmetalCost = 9.95m;
      m_DefaultSheetmetalQuantity = 999;
      m_DefaultEdgebandCost = 0.5m;
      m_DefaultPurchasePrice = 9.99m;
      // Both ID lists start empty, so a fresh configuration reports CalculationMethode.IcToolBox.
      m_CalroniaCuttingIds = new List<int>();
      m_CalroniaEdgebandingIds = new List<int>();
    }
    /// <summary>
    /// Records only the location and the file path. It does not chain to the parameterless
    /// constructor, so every setting stays at zero, null or false, with pens, fonts and ID lists
    /// null, until ReadConfigurationFile copies loaded values in. Call ReadConfigurationFile before
    /// using other members.
    /// </summary>
    public OptimizeConfiguration(ConfigurationLocation configurationLocation)
    {
      m_ConfigurationLocation = configurationLocation;
      // Path.Combine adds a separator when the folder lacks one, so a folder Config gives
      // Config\OptimizeConfiguration.xml.
      m_ConfigurationFile = new FileInfo(Path.Combine(configurationLocation.ConfigurationFolder, "OptimizeConfiguration.xml"));
    }

    #endregion

    #region Property

    /// <summary>
    /// Read-only and never copied by SetConfiguration; null on instances from the parameterless
    /// constructor.
    /// </summary>
    public ConfigurationLocation ConfigurationLocation { get { return m_ConfigurationLocation; }}
    /// <summary>
    /// The Color is excluded from XML; XmlColorSheet carries it as text, and Browsable(false) keeps
    /// that text form out of property grids.
    /// </summary>
    [XmlIgnore]
    public Color ColorSheet
    {
      get { return m_ColorSheet; }
      set { m_ColorSheet = value; }
    }
    [Browsable(false)]
    public string XmlColorSheet
    {
      // ColorConverter writes a named color by its name, e.g. White, and an unnamed one as
      // comma-separated numbers; it reads the same invariant form back. A string it cannot parse
      // makes the setter throw.
      get { return TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_ColorSheet); }
      set { m_ColorSheet = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value); }
    }
    /// <summary>
    /// Same Color and text pairing as ColorSheet.
    /// </summary>
    [XmlIgnore]
    public Color ColorWaste
    {
      get { return m_ColorWaste; }
      set { m_ColorWaste = value; }
    }
    [Browsable(false)]
    public string XmlColorWaste
    {
      get { return TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_ColorWaste); }
      set { m_ColorWaste = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value); }
    }
    /// <summary>
    /// Same Color and text pairing as ColorSheet.
    /// </summary>
    [XmlIgnore]
    public Color ColorRest
    {
      get { return m_ColorRest; }
      set { m_ColorRest = value; }
    }
    [Browsable(false)]
    public string XmlColorRest
    {
      get { return TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_ColorRest); }
      set { m_ColorRest = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value); }
    }
    /// <summary>
    /// Same Color and text pairing as ColorSheet.
    /// </summary>
    [XmlIgnore]
    public Color ColorOptimizedPart
    {
      get { return m_ColorOptimizedPart; }
      set { m_ColorOptimizedPart = value; }
    }
    [Browsable(false)]
    public string XmlColorOptimizedPart
    {
      get { return TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_ColorOptimizedPart); }
      set { m_ColorOptimizedPart = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value); }
    }
    /// <summary>
    /// Excluded from XML; XmlPenSheetBorder stores the pen as color text and width. Setting this
    /// replaces the reference; the previous Pen is not disposed here.
    /// </summary>
    [XmlIgnore]
    public Pen PenSheetBorder
    {
      get { return m_PenSheetBorder; }
      set { m_PenSheetBorder = value; }
    }
    [Browsable(false)]
    public string XmlPenSheetBorder
    {
      // Writes the color text, a comma and a space, then the width, so the default black pen of
      // width 3 gives Black, 3.
      get { return string.Format("{0}, {1}", TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_PenSheetBorder.Color), m_PenSheetBorder.Width); }
      set
      {
        // Splits at the last comma because the color part may contain commas itself: 255, 0, 0, 2
        // gives color 255, 0, 0 and width 2. A string with no comma makes LastIndexOf return -1,
        // and Substring then throws.
        var color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value.Substring(0, value.LastIndexOf(",")));
        // The width text keeps its leading space, which float.TryParse accepts by default; if
        // parsing fails, width stays 0 and the new pen gets width 0.
        float.TryParse(value.Substring(value.LastIndexOf(",") + 1, value.Length - (value.LastIndexOf(",") + 1)), out var width);
        // A new Pen is built on every set, so the pen held before is replaced rather than changed.
        m_PenSheetBorder = new Pen(color, width);
      }
    }
    [XmlIgnore]
    public Pen PenCuttingLine
    {
      get { return m_PenCuttingLine; }
      set { m_PenCuttingLine = value; }
    }
    /// <summary>
    /// Same format and parsing as XmlPenSheetBorder, applied to the cutting line pen.
    /// </summary>
    [Browsable(false)]
    public string XmlPenCuttingLiner
    {
      get { return string.Format("{0}, {1}", TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_PenCuttingLine.Color), m_PenCuttingLine.Width); }
      set
      {
        var color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value.Substring(0, value.LastIndexOf(",")));
        float.TryParse(value.Substring(value.LastIndexOf(",") + 1, value.Length - (value.LastIndexOf(",") + 1)), out var width);
        m_PenCuttingLine = new Pen(color, width);
      }
    }

    [XmlIgnore]
    public Pen PenHatchLine
    {
      get { return m_PenHatchLine; }
      set { m_PenHatchLine = value; }
    }
    /// <summary>
    /// Same format and parsing as XmlPenSheetBorder, applied to the hatch line pen.
    /// </summary>
    [Browsable(false)]
    public string XmlPenHatchLine
    {
      get { return string.Format("{0}, {1}", TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(m_PenHatchLine.Color), m_PenHatchLine.Width); }
      set
      {
        var color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(value.Substring(0, value.LastIndexOf(",")));
        float.TryParse(value.Substring(value.LastIndexOf(",") + 1, value.Length - (value.LastIndexOf(",") + 1)), out var width);
        m_PenHatchLine = new Pen(color, width);
      }
    }
    public int OffsetBitmap
    {
      get { return m_OffsetBitmap; }
      set { m_OffsetBitmap = value; }
    }
    public int OffsetSheetText
    {
      get { return m_OffsetSheetText; }
      set { m_OffsetSheetText = value; }
    }
    /// <summary>
    /// Excluded from XML; XmlFontSheet holds the FontConverter text in its place.
    /// </summary>
    [XmlIgnore]
    public Font FontSheet
    {
      get { return m_FontSheet; }
      set { m_FontSheet = value; }
    }
    [Browsable(false)]
    public string XmlFontSheet
    {
      // The text holds family, size and style. On reading, the as cast leaves the font null if the
      // converter returns anything but a Font.
      get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(m_FontSheet); }
      set { m_FontSheet = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value) as Font; }
    }
    [XmlIgnore]
    public Font FontPartSize
    {
      get { return m_FontPartSize; }
      set { m_FontPartSize = value; }
    }
    [Browsable(false)]
    public string XmlFontPartSize
    {
      // Same conversion as XmlFontSheet, including the null result when the converter does not
      // return a Font.
      get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(m_FontPartSize); }
      set { m_FontPartSize = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value) as Font; }
    }
    [XmlIgnore]
    public Font FontPartName
    {
      get { return m_FontPartName; }
      set { m_FontPartName = value; }
    }
    [Browsable(false)]
    public string XmlFontPartName
    {
      // Same conversion as XmlFontSheet, including the null result when the converter does not
      // return a Font.
      get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(m_FontPartName); }
      set { m_FontPartName = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value) as Font; }
    }
    /// <summary>
    /// The three font brushes have no text companion, so they are never stored. SetConfiguration
    /// sets all of them to Brushes.Black, so the constructor's Aqua for the sheet font lasts only
    /// until the first save or read.
    /// </summary>
    [XmlIgnore]
    public Brush ColorFontSheet
    {
      get { return m_ColorFontSheet; }
      set { m_ColorFontSheet = value; }
    }
    [XmlIgnore]
    public Brush ColorFontPartSize
    {
      get { return m_ColorFontPartSize; }
      set { m_ColorFontPartSize = value; }
    }
    [XmlIgnore]
    public Brush ColorFontPartName
    {
      get { return m_ColorFontPartName; }
      set { m_ColorFontPartName = value; }
    }

    /// <summary>
    /// Any integer is accepted, zero and negative values included.
    /// </summary>
    public int BladeWidth
    {
      get { return m_BladeWidth; }
      set { m_BladeWidth = value; }
    }
    public int BladeWidthSheetmetal
    {
      get { return m_BladeWidthSheetmetal; }
      set { m_BladeWidthSheetmetal = value; }
    }
    /// <summary>
    /// Stored as given with no clamping; the default is 50.
    /// </summary>
    public int OptimizationLevel
    {
      get { return m_OptimizationLevel; }
      set { m_OptimizationLevel = value; }
    }
    public int RandomSeed
    {
      get { return m_RandomSeed; }
      set { m_RandomSeed = value; }
    }
    /// <summary>
    /// Default GuillotineMultiStage, set in the parameterless constructor.
    /// </summary>
    public OptimizeType OptimizeType
    {
      get { return m_OptimizeType; }
      set { m_OptimizeType = value; }
    }

    /// <summary>
    /// Four independent trims per material kind; each plain default is 15 and each Sheetmetal
    /// default is 5.
    /// </summary>
    public int TrimSheetTop
    {
      get { return m_TrimSheetTop; }
      set { m_TrimSheetTop = value; }
    }
    public int TrimSheetBottom
    {
      get { return m_TrimSheetBottom; }
      set { m_TrimSheetBottom = value; }
    }
    public int TrimSheetLeft
    {
      get { return m_TrimSheetLeft; }
      set { m_TrimSheetLeft = value; }
    }
    public int TrimSheetRight
    {
      get { return m_TrimSheetRight; }
      set { m_TrimSheetRight = value; }
    }
    public int TrimSheetTopSheetmetal
    {
      get { return m_TrimSheetTopSheetmetal; }
      set { m_TrimSheetTopSheetmetal = value; }
    }
    public int TrimSheetBottomSheetmetal
    {
      get { return m_TrimSheetBottomSheetmetal; }
      set { m_TrimSheetBottomSheetmetal = value; }
    }
    public int TrimSheetLeftSheetmetal
    {
      get { return m_TrimSheetLeftSheetmetal; }
      set { m_TrimSheetLeftSheetmetal = value; }
    }
    public int TrimSheetRightSheetmetal
    {
      get { return m_TrimSheetRightSheetmetal; }
      set { m_TrimSheetRightSheetmetal = value; }
    }
    /// <summary>
    /// Remnant limits keep length, width and surface apart, each separately for the plain and
    /// Sheetmetal cases.
    /// </summary>
    public int ReminantMinimumLength
    {
      get { return m_ReminantMinimumLength; }
      set { m_ReminantMinimumLength = value; }
    }
    public int ReminantMinimumWidth
    {
      get { return m_ReminantMinimumWidth; }
      set { m_ReminantMinimumWidth = value; }
    }
    /// <summary>
    /// Rounds to two decimals with Math.Round's default banker's rounding: 1.234 gives 1.23, 1.235
    /// gives 1.24 and 1.225 gives 1.22. Constructor and SetConfiguration both write through here.
    /// </summary>
    public decimal ReminantMinimumSurface
    {
      get { return m_ReminantMinimumSurface; }
      set { m_ReminantMinimumSurface = Math.Round(value, 2); }
    }
    public int ReminantMinimumLengthSheetmetal
    {
      get { return m_ReminantMinimumLengthSheetmetal; }
      set { m_ReminantMinimumLengthSheetmetal = value; }
    }
    public int ReminantMinimumWidthSheetmetal
    {
      get { return m_ReminantMinimumWidthSheetmetal; }
      set { m_ReminantMinimumWidthSheetmetal = value; }
    }
    public decimal ReminantMinimumSurfaceSheetmetal
    {
      get { return m_ReminantMinimumSurfaceSheetmetal; }
      // Same two-decimal rounding as ReminantMinimumSurface.
      set { m_ReminantMinimumSurfaceSheetmetal = Math.Round(value, 2); }
    }

    /// <summary>
    /// Base folder for results. ResultOutputFolder derives the actual path from it, and
    /// ValidateConfiguration replaces it when it does not exist at read time.
    /// </summary>
    public string OutputFolderOptimize
    {
      get { return m_OutputFolderOptimize; }
      set { m_OutputFolderOptimize = value; }
    }
    /// <summary>
    /// Set by neither constructor and not copied by SetConfiguration, so it stays null until
    /// assigned on this instance, and a read leaves it as it was.
    /// </summary>
    public string ResultOutputSubFolder
    {
      get { return m_ResultOutputSubFolder;  }
      set { m_ResultOutputSubFolder = value; }
    }
    /// <summary>
    /// Computed on each read and never stored.
    /// </summary>
    public string ResultOutputFolder
    {
      get
      {
        string targetPath = OutputFolderOptimize;

        // Drops exactly one trailing backslash, so D:\Out\ becomes D:\Out; a forward slash is left
        // in place. An empty base folder makes Substring throw, and so does a null one.
        if (OutputFolderOptimize.Substring(OutputFolderOptimize.Length - 1, 1) == @"\")
          targetPath = OutputFolderOptimize.Substring(0, OutputFolderOptimize.Length - 1);

        // With sub folder Job1 the result is D:\Out\Job1; with a null or empty sub folder it is
        // D:\Out.
        if (string.IsNullOrEmpty(ResultOutputSubFolder))
          return targetPath;
        else
          return $@"{targetPath}\{ResultOutputSubFolder}";
      }
    }
    /// <summary>
    /// Default true.
    /// </summary>
    public bool ResultLayoutToDisk
    {
      get { return m_ResultLayoutToDisk;  }
      set { m_ResultLayoutToDisk = value; }
    }
    public int TimeOutTotal
    {
      get { return m_TimeOutTotal; }
      set { m_TimeOutTotal = value; }
    }
    public int TimeOutSheet
    {
      get { return m_TimeOutSheet; }
      set { m_TimeOutSheet = value; }
    }
    /// <summary>
    /// Both alternative-size flags default to false and are stored without any link between them.
    /// </summary>
    public bool UseAlternativeSheetSize
    {
      get { return m_UseAlternativeSheetSize; }
      set { m_UseAlternativeSheetSize = value; }
    }
    public bool UseAlternativeSheetSizeSelfCreated
    {
      get { return m_UseAlternativeSheetSizeSelfCreated; }
      set { m_UseAlternativeSheetSizeSelfCreated = value; }
    }

    /// <summary>
    /// Summary display defaults to true; the three calculation outputs default to false.
    /// </summary>
    public bool ShowOptimizeSummary
    {
      get { return m_ShowOptimizeSummary; }
      set { m_ShowOptimizeSummary = value; }
    }
    public bool CreateCalculationExcel
    {
      get { return m_CreateCalculationExcel; }
      set { m_CreateCalculationExcel = value; }
    }
    public bool CreateCalculationXml
    {
      get { return m_CreateCalculationXml; }
      set { m_CreateCalculationXml = value; }
    }
    public bool CreateCalculationSummary
    {
      get { return m_CreateCalculationSummary; }
      set { m_CreateCalculationSummary = value; }
    }
    public bool MultiLevel
    {
      get { return m_MultiLevel; }
      set { m_MultiLevel = value; }
    }
    /// <summary>
    /// Property names in this group often differ from the fields they wrap, e.g. CuttingTimeSetup
    /// wraps m_CuttingSetupTime, so search by both names when tracing a value.
    /// </summary>
    public int CuttingSpeed
    {
      get { return m_CuttingSpeed; }
      set { m_CuttingSpeed = value; }
    }
    public int CuttingTimeSetup
    {
      get { return m_CuttingSetupTime; }
      set { m_CuttingSetupTime = value; }
    }
    /// <summary>
    /// Wraps m_CuttingSetupTimeSheet.
    /// </summary>
    public int CuttingSheetChangeTimeSetup
    {
      get { return m_CuttingSetupTimeSheet; }
      set { m_CuttingSetupTimeSheet = value; }
    }
    public decimal CuttingCostRate
    {
      get { return m_CuttingCostRate; }
      set { m_CuttingCostRate = value; }
    }
    public int SheetmetalCuttingSpeed
    {
      get { return m_SheetmetalCuttingSpeed; }
      set { m_SheetmetalCuttingSpeed = value; }
    }
    public int SheetmetalCuttingTimeSetup
    {
      get { return m_SheetmetalCuttingSetupTime; }
      set { m_SheetmetalCuttingSetupTime = value; }
    }
    /// <summary>
    /// Wraps m_SheetmetalCuttingSetupTimeSheet.
    /// </summary>
    public int SheetmetalCuttingSheetChangeTimeSetup
    {
      get { return m_SheetmetalCuttingSetupTimeSheet; }
      set { m_SheetmetalCuttingSetupTimeSheet = value; }
    }
    public decimal SheetmetalCuttingCostRate
    {
      get { return m_SheetmetalCuttingCostRate; }
      set { m_SheetmetalCuttingCostRate = value; }
    }
    public int EdgebandingSpeed
    {
      get { return m_EdgebandingSpeed; }
      set { m_EdgebandingSpeed = value; }
    }
    public int EdgebandingTimeSetup
    {
      get { return m_EdgebandingSetupTime; }
      set { m_EdgebandingSetupTime = value; }
    }
    /// <summary>
    /// Wraps m_EdgebandingSetupTimePerEdgeband.
    /// </summary>
    public int EdgebandChangeTimeSetup
    {
      get { return m_EdgebandingSetupTimePerEdgeband; }
      set { m_EdgebandingSetupTimePerEdgeband = value; }
    }
    public decimal EdgebandingCostRate
    {
      get { return m_EdgebandingCostRate; }
      set { m_EdgebandingCostRate = value; }
    }
    public int CncSetupTime
    {
      get { return m_CncSetupTime; }
      set { m_CncSetupTime = value; }
    }
    /// <summary>
    /// Wraps m_CncSetupTimePerPanel.
    /// </summary>
    public int CncTimePanelChange
    {
      get { return m_CncSetupTimePerPanel; }
      set { m_CncSetupTimePerPanel = value; }
    }
    /// <summary>
    /// Wraps m_CncTimePerFeaure, spelled as it stands.
    /// </summary>
    public int CncTimePerFeature
    {
      get { return m_CncTimePerFeaure; }
      set { m_CncTimePerFeaure = value; }
    }
    public decimal CncCostRate
    {
      get { return m_CncCostRate; }
      set { m_CncCostRate = value; }
    }
    /// <summary>
    /// This class only stores the bending values; nothing here combines the complexity count and
    /// factor or the four bend times.
    /// </summary>
    public int SheetmetalBendingTimeSetup
    {
      get { return m_SheetmetalBendingSetupTime; }
      set { m_SheetmetalBendingSetupTime = value; }
    }
    public int SheetmetalBendingTimePerPart
    {
      get { return m_SheetmetalBendingTimePerPart; }
      set { m_SheetmetalBendingTimePerPart = value; }
    }
    public int SheetmetalBendingComplexityCount
    {
      get { return m_SheetmetalBendingComplexityCount; }
      set { m_SheetmetalBendingComplexityCount = value; }
    }
    /// <summary>
    /// Decimal, default 1.33, stored without rounding, unlike the remnant surfaces.
    /// </summary>
    public decimal SheetmetalBendingComplexityFactor
    {
      get { return m_SheetmetalBendingComplexityFactor; }
      set { m_SheetmetalBendingComplexityFactor = value; }
    }
    public int SheetmetalBendingTimeBendOpenSmall
    {
      get { return m_SheetmetalBendingTimeBendOpenSmall; }
      set { m_SheetmetalBendingTimeBendOpenSmall = value; }
    }
    public int SheetmetalBendingTimeBendOpenLarge
    {
      get { return m_SheetmetalBendingTimeBendOpenLarge; }
      set { m_SheetmetalBendingTimeBendOpenLarge = value; }
    }
    public int SheetmetalBendingTimeBendClosedSmall
    {
      get { return m_SheetmetalBendingTimeBendClosedSmall; }
      set { m_SheetmetalBendingTimeBendClosedSmall = value; }
    }
    public int SheetmetalBendingTimeBendClosedLarge
    {
      get { return m_SheetmetalBendingTimeBendClosedLarge; }
      set { m_SheetmetalBendingTimeBendClosedLarge = value; }
    }
    public decimal SheetmetalBendingCostRate
    {
      get { return m_SheetmetalBendingCostRate; }
      set { m_SheetmetalBendingCostRate = value; }
    }
    public int AssemblyTimeSetup
    {
      get { return m_AssemblySetupTime; }
      set { m_AssemblySetupTime = value; }
    }
    /// <summary>
    /// Wraps m_AssemblyTimeOptimizeItem.
    /// </summary>
    public int AssemblyTimePerOptimizelItem
    {
      get { return m_AssemblyTimeOptimizeItem; }
      set { m_AssemblyTimeOptimizeItem = value; }
    }
    /// <summary>
    /// Wraps m_AssemblyTimePurchateItem.
    /// </summary>
    public int AssemblyTimePerPurchaseItem
    {
      get { return m_AssemblyTimePurchateItem; }
      set { m_AssemblyTimePurchateItem = value; }
    }
    public decimal AssemblyCostRate
    {
      get { return m_AssemblyCostRate; }
      set { m_AssemblyCostRate = value; }
    }
    /// <summary>
    /// Default true.
    /// </summary>
    public bool UnlimitedStock
    {
      get { return m_UnlimitedStock; }
      set { m_UnlimitedStock = value; }
    }
    public int DefaultSheetLength
    {
      get { return m_DefaultSheetLength; }
      set { m_DefaultSheetLength = value; }
    }
    public int DefaultSheetWidth
    {
      get { return m_DefaultSheetWidth; }
      set { m_DefaultSheetWidth = value; }
    }
    public decimal DefaultSheetCost
    {
      get { return m_DefaultSheetCost; }
      set { m_DefaultSheetCost = value; }
    }
    public int DefaultSheetmetalLength
    {
      get { return m_DefaultSheetmetalLength; }
      set { m_DefaultSheetmetalLength = value; }
    }
    public int DefaultSheetmetalWidth
    {
      get { return m_DefaultSheetmetalWidth; }
      set { m_DefaultSheetmetalWidth = value; }
    }
    public decimal DefaultSheetmetalCost
    {
      get { return m_DefaultSheetmetalCost; }
      set { m_DefaultSheetmetalCost = value; }
    }
    public int DefaultSheetmetalQuantity
    {
      get { return m_DefaultSheetmetalQuantity; }
      set { m_DefaultSheetmetalQuantity = value; }
    }
    public decimal DefaultEdgebandCost
    {
      get { return m_DefaultEdgebandCost; }
      set { m_DefaultEdgebandCost = value; }
    }
    public decimal DefaultPurchasePrice
    {
      get { return m_DefaultPurchasePrice; }
      set { m_DefaultPurchasePrice = value; }
    }
    public int DefaultSheetQuantity
    {
      get { return m_DefaultSheetQuantity; }
      set { m_DefaultSheetQuantity = value; }
    }
    
    /// <summary>
    /// The setter stores the list reference itself, so after SetConfiguration the loaded object and
    /// this instance share one list and a change through either shows in both. A non-empty list
    /// switches CalculationMethode to SceneAnalyzer.
    /// </summary>
    public List<int> CalroniaCuttingIds
    {
      get { return m_CalroniaCuttingIds; }
      set { m_CalroniaCuttingIds = value; }
    }
    /// <summary>
    /// Stored and copied like CalroniaCuttingIds but not consulted by CalculationMethode.
    /// </summary>
    public List<int> CalroniaEdgebandingIds
    {
      get { return m_CalroniaEdgebandingIds; }
      set { m_CalroniaEdgebandingIds = value; }
    }
    /// <summary>
    /// Computed on each read from the cutting IDs alone: a list holding one ID gives SceneAnalyzer,
    /// an empty one gives IcToolBox. A null list, as on a location instance before
    /// ReadConfigurationFile, throws NullReferenceException.
    /// </summary>
    public CalculationMethode CalculationMethode
    {
      get
      {
        if (CalroniaCuttingIds.Count > 0)
          return CalculationMethode.SceneAnalyzer;

        return CalculationMethode.IcToolBox;
      }
    }
    #endregion

    #region Method
    /// <summary>
    /// Writes this instance to the configuration file and returns true, or shows an error box and
    /// returns false when anything throws. A read-only file is skipped silently and still counts as
    /// success.
    /// </summary>
    public bool SaveConfigurationFile()
    {
      try
      {
        // A new FileInfo is made for each check so the read-only state reflects the file at save
        // time.
        var fileInfoConfiguration = new FileInfo(m_ConfigurationFile.FullName);
        if (!fileInfoConfiguration.IsReadOnly)
          Serializer.Save(this, m_ConfigurationFile.FullName);

        // Copies this instance onto itself: the values stay the same, but the three font brushes
        // become Brushes.Black, matching what a read produces.
        SetConfiguration(this);
        return true;
      }
      catch (Exception exception)
      {
        // The caption is ToString(), which this class does not override, so it shows the type
        // name.
        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to save the configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, exception.Message), ToString(),  MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return false;
    }
    /// <summary>
    /// Loads the file into a temporary instance, writes it back, copies its values into this
    /// instance and checks the output folder, returning true on success. Every failure shows an
    /// error box and returns false. A failure during the load or the write-back leaves this
    /// instance unchanged, since SetConfiguration runs only after both succeed.
    /// </summary>
    public bool ReadConfigurationFile() 
    {
      try
      {
        // Defaults from the parameterless constructor; they are written out only when the file
        // does not exist yet, so the first read creates a complete file.
        var optimizeConfiguration = new OptimizeConfiguration();
        if (!File.Exists(m_ConfigurationFile.FullName))
          Serializer.Save(optimizeConfiguration, m_ConfigurationFile.FullName);
        
        // Checked again because the save above may not have produced the file.
        if (File.Exists(m_ConfigurationFile.FullName))
        {
          try
          {
            try
            {
              // If loading passes a color, pen or font string the converters reject to an Xml
              // setter, the setter throws and the catch below reports it.
              optimizeConfiguration = Serializer.Load<OptimizeConfiguration>(m_ConfigurationFile.FullName);
              var fileInfoConfiguration = new FileInfo(m_ConfigurationFile.FullName);
              // Writes the loaded values straight back unless the file is read-only, so the file
              // then holds the current set of properties.
              if (!fileInfoConfiguration.IsReadOnly)
                Serializer.Save(optimizeConfiguration, m_ConfigurationFile.FullName);

              // SetConfiguration must run before ValidateConfiguration: a chosen folder is saved
              // through SaveConfigurationFile, which writes this instance, and before the copy
              // this instance would still hold zeros and nulls.
              SetConfiguration(optimizeConfiguration);
              ValidateConfiguration(optimizeConfiguration);
              return true;
            }
            catch (Exception exception)
            {
              // Clearing the local has no effect outside this method; control falls through to
              // return false.
              optimizeConfiguration = null;
              MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the optimize configuration\n\n{0}]", exception.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
          catch (NullReferenceException nullReferenceException)
          {
            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the optimize configuration file [{0}\n\n{1}]", m_ConfigurationFile.FullName, nullReferenceException.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        else
        {
          // Reached only when the file is still missing after the save attempt above.
          MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Cannot find optimize configuration file [{0}]", m_ConfigurationFile.FullName), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

      }
      catch (Exception exception)
      {
        // Catches anything thrown outside the inner block, such as the first save of the defaults.
        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Error trying to read the optimize configuration\n\n{0}]", exception.Message), ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      return false;
    }
    /// <summary>
    /// Called only after a successful load and copy. A null or empty folder also counts as missing,
    /// since Directory.Exists returns false for them.
    /// </summary>
    private void ValidateConfiguration(OptimizeConfiguration configuration)
    {
      if (!Directory.Exists(configuration.OutputFolderOptimize))
      {
        // Only a chosen existing folder replaces the stored one; a cancelled or empty dialog keeps
        // the stored folder, which the optimizer creates when it writes the layouts.
        string outputFolder = Utilities.Utility.FolderDialogBrowser("Select output folder for optimization list");
        if (!string.IsNullOrEmpty(outputFolder) && Directory.Exists(outputFolder))
        {
          // Sets the folder on both this instance and the loaded object, then saves this instance,
          // which already holds the other loaded values. A failed save shows its own error box but
          // does not change the true result of ReadConfigurationFile.
          OutputFolderOptimize = configuration.OutputFolderOptimize = outputFolder;
          SaveConfigurationFile();
        }
      }
    }
    /// <summary>
    /// Copies the settings from the given instance into this one through the setters. Pens, fonts
    /// and the ID lists are shared by reference, not duplicated. A new setting must be added here
    /// too, or it is saved but never reaches this instance on read. ResultOutputSubFolder and the
    /// location and file fields are not copied.
    /// </summary>
    private void SetConfiguration(OptimizeConfiguration optimizeConfiguration)
    {
      ColorSheet = optimizeConfiguration.ColorSheet;
      ColorWaste = optimizeConfiguration.ColorWaste;
      ColorRest = optimizeConfiguration.ColorRest;
      ColorOptimizedPart = optimizeConfiguration.ColorOptimizedPart;
      // Each font brush is forced to Brushes.Black on both objects, whatever either held before.
      ColorFontSheet = optimizeConfiguration.ColorFontSheet=Brushes.Black;
      ColorFontPartName = optimizeConfiguration.ColorFontPartName = Brushes.Black;
      ColorFontPartSize = optimizeConfiguration.ColorFontPartSize = Brushes.Black;
      PenSheetBorder = optimizeConfiguration.PenSheetBorder;
      PenCuttingLine = optimizeConfiguration.PenCuttingLine;
      PenHatchLine = optimizeConfiguration.PenHatchLine;
      OffsetBitmap = optimizeConfiguration.OffsetBitmap;
      OffsetSheetText = optimizeConfiguration.OffsetSheetText;
      FontSheet = optimizeConfiguration.FontSheet;
      FontPartSize = optimizeConfiguration.FontPartSize;
      FontPartName = optimizeConfiguration.FontPartName;
      
      BladeWidth = optimizeConfiguration.BladeWidth;
      BladeWidthSheetmetal = optimizeConfiguration.BladeWidthSheetmetal;
      OptimizationLevel = optimizeConfiguration.OptimizationLevel;
      RandomSeed = optimizeConfiguration.RandomSeed;
      OptimizeType = optimizeConfiguration.OptimizeType;
      TrimSheetTop = optimizeConfiguration.TrimSheetTop;
      TrimSheetBottom = optimizeConfiguration.TrimSheetBottom;
      TrimSheetLeft = optimizeConfiguration.TrimSheetLeft;
      TrimSheetRight = optimizeConfiguration.TrimSheetRight;
      TrimSheetTopSheetmetal = optimizeConfiguration.TrimSheetTopSheetmetal;
      TrimSheetBottomSheetmetal = optimizeConfiguration.TrimSheetBottomSheetmetal;
      TrimSheetLeftSheetmetal = optimizeConfiguration.TrimSheetLeftSheetmetal;
      TrimSheetRightSheetmetal = optimizeConfiguration.TrimSheetRightSheetmetal;

      // Copied before ValidateConfiguration runs, so a folder that does not exist is still taken
      // over here and only replaced if the dialog yields one.
      OutputFolderOptimize = optimizeConfiguration.OutputFolderOptimize;
      ResultLayoutToDisk = optimizeConfiguration.ResultLayoutToDisk;
      TimeOutTotal = optimizeConfiguration.TimeOutTotal;
      TimeOutSheet = optimizeConfiguration.TimeOutSheet;
      UseAlternativeSheetSize = optimizeConfiguration.UseAlternativeSheetSize;
      UseAlternativeSheetSizeSelfCreated = optimizeConfiguration.UseAlternativeSheetSizeSelfCreated;
      ResultLayoutToDisk = optimizeConfiguration.ResultLayoutToDisk;

      

      CuttingCostRate = optimizeConfiguration.CuttingCostRate;
      CuttingSpeed = optimizeConfiguration.CuttingSpeed;
      CuttingTimeSetup = optimizeConfiguration.CuttingTimeSetup;
      CuttingSheetChangeTimeSetup = optimizeConfiguration.CuttingSheetChangeTimeSetup;

      SheetmetalCuttingCostRate = optimizeConfiguration.SheetmetalCuttingCostRate;
      SheetmetalCuttingSpeed = optimizeConfiguration.SheetmetalCuttingSpeed;
      SheetmetalCuttingTimeSetup = optimizeConfiguration.SheetmetalCuttingTimeSetup;
      SheetmetalCuttingSheetChangeTimeSetup = optimizeConfiguration.SheetmetalCuttingSheetChangeTimeSetup;

      EdgebandingCostRate = optimizeConfiguration.EdgebandingCostRate;
      EdgebandingSpeed = optimizeConfiguration.EdgebandingSpeed;
      EdgebandingTimeSetup = optimizeConfiguration.EdgebandingTimeSetup;
      EdgebandChangeTimeSetup = optimizeConfiguration.EdgebandChangeTimeSetup;

      CncCostRate = optimizeConfiguration.CncCostRate;
      CncSetupTime = optimizeConfiguration.CncSetupTime;
      CncTimePanelChange = optimizeConfiguration.CncTimePanelChange;
      CncTimePerFeature = optimizeConfiguration.CncTimePerFeature;

      SheetmetalBendingTimeSetup = optimizeConfiguration.SheetmetalBendingTimeSetup;
      SheetmetalBendingTimePerPart = optimizeConfiguration.SheetmetalBendingTimePerPart;
      // Reads the field directly, which holds the same value the property returns.
      SheetmetalBendingComplexityCount = optimizeConfiguration.m_SheetmetalBendingComplexityCount;
      SheetmetalBendingComplexityFactor = optimizeConfiguration.SheetmetalBendingComplexityFactor;
      SheetmetalBendingTimeBendOpenSmall = optimizeConfiguration.SheetmetalBendingTimeBendOpenSmall;
      SheetmetalBendingTimeBendOpenLarge = optimizeConfiguration.SheetmetalBendingTimeBendOpenLarge;
      SheetmetalBendingTimeBendClosedSmall = optimizeConfiguration.SheetmetalBendingTimeBendClosedSmall;
      SheetmetalBendingTimeBendClosedLarge = optimizeConfiguration.SheetmetalBendingTimeBendClosedLarge;
      SheetmetalBendingCostRate = optimizeConfiguration.SheetmetalBendingCostRate;

      AssemblyTimeSetup = optimizeConfiguration.AssemblyTimeSetup;
      AssemblyTimePerOptimizelItem = optimizeConfiguration.AssemblyTimePerOptimizelItem;
      AssemblyTimePerPurchaseItem = optimizeConfiguration.AssemblyTimePerPurchaseItem;
      AssemblyCostRate = optimizeConfiguration.AssemblyCostRate;

      DefaultSheetLength = optimizeConfiguration.DefaultSheetLength;
      DefaultSheetWidth = optimizeConfiguration.DefaultSheetWidth;
      DefaultSheetCost = optimizeConfiguration.DefaultSheetCost;
      DefaultSheetQuantity = optimizeConfiguration.DefaultSheetQuantity;
      DefaultEdgebandCost = optimizeConfiguration.DefaultEdgebandCost;
      DefaultSheetmetalLength = optimizeConfiguration.DefaultSheetmetalLength;
      DefaultSheetmetalWidth = optimizeConfiguration.DefaultSheetmetalWidth;
      DefaultSheetmetalCost = optimizeConfiguration.DefaultSheetmetalCost;
      DefaultSheetmetalQuantity = optimizeConfiguration.DefaultSheetmetalQuantity;

      ReminantMinimumLength = optimizeConfiguration.ReminantMinimumLength;
      ReminantMinimumWidth = optimizeConfiguration.ReminantMinimumWidth;
      // Goes through the rounding setter again, which leaves an already rounded value unchanged.
      ReminantMinimumSurface = optimizeConfiguration.ReminantMinimumSurface;
      ReminantMinimumLengthSheetmetal = optimizeConfiguration.ReminantMinimumLengthSheetmetal;
      ReminantMinimumWidthSheetmetal = optimizeConfiguration.ReminantMinimumWidthSheetmetal;
      ReminantMinimumSurfaceSheetmetal = optimizeConfiguration.ReminantMinimumSurfaceSheetmetal;

      // Assigns the list references, so this instance and the source then share both lists.
      CalroniaCuttingIds = optimizeConfiguration.CalroniaCuttingIds;
      CalroniaEdgebandingIds = optimizeConfiguration.CalroniaEdgebandingIds;

      DefaultPurchasePrice = optimizeConfiguration.DefaultPurchasePrice;

      CreateCalculationExcel = optimizeConfiguration.CreateCalculationExcel;
      CreateCalculationXml = optimizeConfiguration.CreateCalculationXml;
      CreateCalculationSummary = optimizeConfiguration.CreateCalculationSummary;
      MultiLevel = optimizeConfiguration.MultiLevel;
      UnlimitedStock = optimizeConfiguration.UnlimitedStock;
      ShowOptimizeSummary = optimizeConfiguration.ShowOptimizeSummary;
    }

    #endregion

    #region Privat Member

    /// <summary>
    /// Set only by the location constructor; null on instances from the parameterless one.
    /// </summary>
    private ConfigurationLocation m_ConfigurationLocation;
    /// <summary>
    /// Path of OptimizeConfiguration.xml in the configuration folder; both SaveConfigurationFile
    /// and ReadConfigurationFile read its FullName.
    /// </summary>
    private FileInfo m_ConfigurationFile;

    private int m_BladeWidth;
    private int m_BladeWidthSheetmetal;
    private int m_OptimizationLevel;
    private int m_RandomSeed;
    private int m_TrimSheetTop;
    private int m_TrimSheetBottom;
    private int m_TrimSheetLeft;
    private int m_TrimSheetRight;
    private int m_TrimSheetTopSheetmetal;
    private int m_TrimSheetBottomSheetmetal;
    private int m_TrimSheetLeftSheetmetal;
    private int m_TrimSheetRightSheetmetal;
    /// <summary>
    /// The decimal surfaces always hold values rounded to two decimals, since only their rounding
    /// setters write them.
    /// </summary>
    private decimal m_ReminantMinimumSurface;
    private int m_ReminantMinimumWidth;
    private int m_ReminantMinimumLength;
    private decimal m_ReminantMinimumSurfaceSheetmetal;
    private int m_ReminantMinimumWidthSheetmetal;
    private int m_ReminantMinimumLengthSheetmetal;

    private OptimizeType m_OptimizeType;

    private string m_OutputFolderOptimize;
    private string m_ResultOutputSubFolder;

    private int m_TimeOutSheet;
    private int m_TimeOutTotal;

    private bool m_UseAlternativeSheetSize;
    private bool m_UseAlternativeSheetSizeSelfCreated;
    private bool m_ResultLayoutToDisk;

    /// <summary>
    /// The drawing objects live here; only colors, pen widths and font text are stored, through the
    /// Xml properties.
    /// </summary>
    private Pen m_PenSheetBorder;
    private Pen m_PenCuttingLine;
    private Pen m_PenHatchLine;
    private Color m_ColorSheet;
    private Color m_ColorWaste;
    private Color m_ColorRest;
    private Color m_ColorOptimizedPart;
    private int m_OffsetBitmap;
    private int m_OffsetSheetText;
    private Font m_FontSheet;
    private Font m_FontPartSize;
    private Font m_FontPartName;
    /// <summary>
    /// Never stored, and set to Brushes.Black by SetConfiguration.
    /// </summary>
    private Brush m_ColorFontSheet;
    private Brush m_ColorFontPartSize;
    private Brush m_ColorFontPartName;

    private bool m_ShowOptimizeSummary;
    private bool m_CreateCalculationExcel;
    private bool m_CreateCalculationXml;
    private bool m_CreateCalculationSummary;
    private bool m_MultiLevel;
    private int m_CuttingSpeed;
    private int m_CuttingSetupTime;
    private int m_CuttingSetupTimeSheet;
    private decimal m_CuttingCostRate;
    private int m_SheetmetalCuttingSpeed;
    private int m_SheetmetalCuttingSetupTime;
    private int m_SheetmetalCuttingSetupTimeSheet;
    private decimal m_SheetmetalCuttingCostRate;
    private int m_EdgebandingSpeed;
    private int m_EdgebandingSetupTime;
    private int m_EdgebandingSetupTimePerEdgeband;
    private decimal m_EdgebandingCostRate;
    private int m_CncSetupTime;
    private int m_CncSetupTimePerPanel;
    private int m_CncTimePerFeaure;
    private decimal m_CncCostRate;
    private int m_SheetmetalBendingSetupTime;
    private int m_SheetmetalBendingTimePerPart;
    private int m_SheetmetalBendingComplexityCount;
    private decimal m_SheetmetalBendingComplexityFactor;
    private int m_SheetmetalBendingTimeBendOpenSmall;
    private int m_SheetmetalBendingTimeBendOpenLarge;
    private int m_SheetmetalBendingTimeBendClosedSmall;
    private int m_SheetmetalBendingTimeBendClosedLarge;
    private decimal m_SheetmetalBendingCostRate;
    private int m_AssemblySetupTime;
    private int m_AssemblyTimeOptimizeItem;
    private int m_AssemblyTimePurchateItem;
    private decimal m_AssemblyCostRate;

    private bool m_UnlimitedStock;
    
    private int m_DefaultSheetLength;
    private int m_DefaultSheetWidth;
    private decimal m_DefaultSheetCost;
    private int m_DefaultSheetQuantity;
    private int m_DefaultSheetmetalLength;
    private int m_DefaultSheetmetalWidth;
    private decimal m_DefaultSheetmetalCost;
    private int m_DefaultSheetmetalQuantity;
    private decimal m_DefaultEdgebandCost;

    private decimal m_DefaultPurchasePrice;

    /// <summary>
    /// Created empty by the parameterless constructor and replaced by reference in
    /// SetConfiguration.
    /// </summary>
    private List<int> m_CalroniaCuttingIds;
    private List<int> m_CalroniaEdgebandingIds;



    #endregion
  }
}
