/*
 * Turns the parts of the active IronCAD scene into export files from this dialog. A click on the
 * generate button resets the CNC sequence counter and calls GenerateExport. GenerateExport
 * collects the scene elements and asks CreateCsvRow for a cutting, purchase and Proteus line per
 * active element. It then creates the export folders, removes old output, writes the CSV files,
 * runs the CNC step export and hands the cutting lines to the Excel utility. The export path
 * properties normalise the configured folders, and each step appends a timestamped line to the
 * progress text box. State shared between the methods is the configuration object, the nudQuantity
 * value and m_ParaFlexCncSequenceNumber, which CreateCsvRow increments.
 */
using interop.ICApiIronCAD;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using IcToolbox.Utilities;
using IcToolbox.Configuration;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace IcToolbox
{
    public partial class FormIcGenerate : Form
    {
        //- Variables

        /// <summary> Number style. </summary>
        private static System.Globalization.NumberStyles m_LibraryNumberStyle = NumberStyles.Number;

        /// <summary> Number culture. </summary>
        private static System.Globalization.CultureInfo m_LibraryNumberCulture = CultureInfo.CreateSpecificCulture("en-GB");

        /// <summary> IZBaseApp object. </summary>
        private IZBaseApp m_IZBaseApp;

        /// <summary> Common configuration object. </summary>
        private CommonConfiguration m_CommonConfiguration;

        /// <summary> OKEQuery object. </summary>
        private OKEQuery.OKEQuery m_OKEQuery;

        /// <summary> Status of populating database. </summary>
        private bool m_Populating;

        /// <summary> Current ParaFlex CNC sequence number. </summary>
        private int m_ParaFlexCncSequenceNumber;

        //- Constructor

        /// <summary>   Default constructor. </summary>
        ///-------------------------------------------------------------------------------------------------

        public FormIcGenerate()
        {
            // InitializeComponent loads texts through a ComponentResourceManager, which reads the
            // current UI culture, so the UI culture must be set first for the dialog to follow the
            // user's regional culture.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;

            //Initialize fields
            this.InitializeComponent();
        }

        //- Constructor

        /// <summary>   Constructor. </summary>
        ///
        /// <param name="izBaseApp">    The iz base application. </param>
        ///-------------------------------------------------------------------------------------------------

        public FormIcGenerate(IZBaseApp izBaseApp, CommonConfiguration commonConfiguration)
            : this()
        {
            //  Get the IronCAD Base API
            this.m_IZBaseApp = izBaseApp;

            // Get common configuration
            this.m_CommonConfiguration = commonConfiguration;

            // Create OKEQuery object
            m_OKEQuery = new OKEQuery.OKEQuery();
        }

        /// <summary> Gets the iz base application. </summary>
        private IZBaseApp IZBaseApp { get { return this.m_IZBaseApp; } }

        /// <summary> Gets the full pathname of the export file cutting. </summary>
        private string ExportPathCutting
        {
            get
            {
                // An empty or null setting yields an empty string; the check also keeps the
                // Substring below from running on an empty string, where Length - 1 would be
                // negative.
                if (string.IsNullOrEmpty(m_CommonConfiguration.IcToolboxConfiguration.ExportPathCutting)) { return string.Empty; }

                // Exactly one trailing backslash is removed, e.g. "D:\Export\" becomes
                // "D:\Export", so the "{0}\\{1}\\" format in GenerateExport produces a single
                // separator; a value without one is returned unchanged.
                if (m_CommonConfiguration.IcToolboxConfiguration.ExportPathCutting.Substring(m_CommonConfiguration.IcToolboxConfiguration.ExportPathCutting.Length - 1, 1) == "\\")
                {
                    return m_CommonConfiguration.IcToolboxConfiguration.ExportPathCutting.Substring(0, m_CommonConfiguration.IcToolboxConfiguration.ExportPathCutting.Length - 1);
                }
                else
                {
                    return m_CommonConfiguration.IcToolboxConfiguration.ExportPathCutting;
                }
            }
        }

        /// <summary> Gets the subfolder. </summary>
        private string Subfolder
        {
            get
            {
                // FileInfo only parses the document name here and does not require the file to
                // exist.
                FileInfo fileInfo = new FileInfo(IZBaseApp.ActiveDoc.Name);
                // Cuts the extension off the file name, e.g. a name "Cabinet" plus extension
                // ".abc" gives "Cabinet"; a name without an extension is returned whole because
                // Extension is then empty.
                return fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
            }
        }

        /// <summary> Gets the full pathname of the export file cnc. </summary>
        private string ExportPathCnc
        {
            get
            {
                // Same normalisation as ExportPathCutting, applied to the CNC folder setting:
                // empty gives empty, and one trailing backslash is dropped.
                if (string.IsNullOrEmpty(m_CommonConfiguration.IcToolboxConfiguration.ExportPathCnc)) { return string.Empty; }

                string path = string.Empty;

                // Only the last character is tested, so a setting ending in two backslashes keeps
                // one of them.
                if (m_CommonConfiguration.IcToolboxConfiguration.ExportPathCnc.Substring(m_CommonConfiguration.IcToolboxConfiguration.ExportPathCnc.Length - 1, 1) == "\\")
                {
                    path = m_CommonConfiguration.IcToolboxConfiguration.ExportPathCnc.Substring(0, m_CommonConfiguration.IcToolboxConfiguration.ExportPathCnc.Length - 1);
                }
                else
                {
                    path = m_CommonConfiguration.IcToolboxConfiguration.ExportPathCnc;
                }

                return path;
            }
        }

        /// <summary> Gets the full pathname of the export file purchase. </summary>
        private string ExportPathPurchase
        {
            get
            {
                // Same normalisation as the cutting path, for the purchase folder setting.
                if (string.IsNullOrEmpty(m_CommonConfiguration.IcToolboxConfiguration.ExportPathPurchase)) { return string.Empty; }

                if (m_CommonConfiguration.IcToolboxConfiguration.ExportPathPurchase.Substring(m_CommonConfiguration.IcToolboxConfiguration.ExportPathPurchase.Length - 1, 1) == "\\")
                {
                    return m_CommonConfiguration.IcToolboxConfiguration.ExportPathPurchase.Substring(0, m_CommonConfiguration.IcToolboxConfiguration.ExportPathPurchase.Length - 1);
                }
                else
                {
                    return m_CommonConfiguration.IcToolboxConfiguration.ExportPathPurchase;
                }
            }
        }

        /// <summary> Gets the full pathname of the export file proteus. </summary>
        private string ExportPathProteus
        {
            get
            {
                // ProteusConfiguration may be absent; then this path is empty instead of throwing
                // on the null reference.
                if ((m_CommonConfiguration.ProteusConfiguration == null) || string.IsNullOrEmpty(m_CommonConfiguration.ProteusConfiguration.ExportPath)) { return string.Empty; }

                // One trailing backslash is removed so the path combines cleanly with the
                // subfolder format used in GenerateExport.
                if (m_CommonConfiguration.ProteusConfiguration.ExportPath.Substring(m_CommonConfiguration.ProteusConfiguration.ExportPath.Length - 1, 1) == "\\")
                {
                    return m_CommonConfiguration.ProteusConfiguration.ExportPath.Substring(0, m_CommonConfiguration.ProteusConfiguration.ExportPath.Length - 1);
                }
                else
                {
                    return m_CommonConfiguration.ProteusConfiguration.ExportPath;
                }
            }
        }

        /// <summary>
        /// Generates the selected export files.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event arguments.</param>
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            // Handles the whole export run; IOExceptions are handled inside GenerateExport, and
            // every other exception from it or from CreateCsvRow ends in the catch below.
            try
            {
                // The wait cursor stays until one of the two paths below resets it.
                Cursor = Cursors.WaitCursor;

                // GenerateExport runs only when at least one output is chosen; with none checked,
                // only the completion line is written.
                if (chkCutting.Checked || chkPurchase.Checked || chkCnc.Checked)
                {
                    // Define ParaFlex CNC sequence number
                    m_ParaFlexCncSequenceNumber = 1;

                    // Generate export
                    GenerateExport(m_CommonConfiguration);
                    // Refresh forces an immediate repaint, because the UI thread was busy during
                    // the export and queued paint messages have not run yet.
                    txtProgress.Refresh();
                }

                // The completion line is appended to whatever GenerateExport left in the box, with
                // a 24-hour hh:mm:ss stamp padded to two digits.
                txtProgress.Text += Environment.NewLine;
                txtProgress.Text += string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ExportDataCreated);
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The error line carries the exception message on a tab-indented second line
                // beneath the timestamped heading.
                txtProgress.Text += Environment.NewLine;
                txtProgress.Text += string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}\r\n\t{4}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ErrorExportData, ex.Message);
                // Filling the bar marks the run as finished even though it stopped early.
                toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Generate export file.
        /// </summary>
        /// <param name="commonConfiguration">The common configuration.</param>
        /// <returns>The cutting, purchase and Proteus lines, or null when nothing was exported.</returns>
        private List<StringBuilder> GenerateExport(CommonConfiguration commonConfiguration)
        {
            #region Definitions

            // File-name suffixes for the three outputs, filled from the active configuration only
            // when the matching Use flag is set; they stay empty otherwise.
            string configurationAddName = string.Empty;
            string configurationAddNameCnc = string.Empty;
            string configurationAddNamePurchase = string.Empty;

            // Collects the timestamped progress log; the text box is refreshed from it after each
            // step, so each assignment shows the full log so far.
            StringBuilder progressColumnsBuilderValues = new StringBuilder();
            StringBuilder cuttingRows = new StringBuilder();
            StringBuilder purchaseRows = new StringBuilder();
            StringBuilder proteusRows = new StringBuilder();

            // Index 0 is the cutting list, 1 the purchase list and 2 the Proteus list; the list
            // holds the same builders that are filled below, so the returned list carries all
            // appended rows.
            List<StringBuilder> exportRows = new List<StringBuilder>();
            exportRows.Add(cuttingRows);
            exportRows.Add(purchaseRows);
            exportRows.Add(proteusRows);

            // Get IronCAD scene
            IZSceneDoc IZSceneDoc = (IZSceneDoc)IZBaseApp.ActiveDoc;

            // Get currently open IronCAD document
            if (IZSceneDoc == null)
            {
                // A missing active document gives null here and ends the export before the
                // progress box is touched; a document that is not a scene document throws at the
                // cast instead.
                return null;
            }

            #endregion

            if (chkCutting.Checked || chkPurchase.Checked || chkCnc.Checked)
            {
                /// Clear trackbox
                progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.GeneratingData));
                // Assignment rather than appending replaces any text left from an earlier run.
                this.txtProgress.Text = progressColumnsBuilderValues.ToString();

                this.toolStripProgressBar1.Value = 0;

                #region Get element list

                // TotalizeLinkedParts picks the full traversal list, otherwise the unique list;
                // CreateCsvRow also reads the same flag when it counts linked copies.
                List<IZElement> elementList = new List<IZElement>();
                if (this.m_CommonConfiguration.IcToolboxConfiguration.TotalizeLinkedParts)
                {
                    // Get element list using traverse
                    elementList = IcToolbox.Utilities.Utility.GetElementList(IZSceneDoc, false, false, this.m_CommonConfiguration);
                }
                else
                {
                    // Get element list using traverse
                    elementList = IcToolbox.Utilities.Utility.GetElementListUnique(IZSceneDoc, false, false, this.m_CommonConfiguration);
                }

                // An empty element list ends the run before any folder or file is created or
                // deleted.
                if (elementList.Count < 1) { return null; }

                // Check configuration parameters
                if (
                        this.m_CommonConfiguration.IcToolboxConfiguration.UseConfigurationName ||
                        this.m_CommonConfiguration.IcToolboxConfiguration.UseConfigurationNamePurchase ||
                        this.m_CommonConfiguration.IcToolboxConfiguration.UseConfigurationNameCnc
                   )
                {
                    // Get configuration name
                    IZConfiguration configuration = IZSceneDoc.ConfigurationMgr.ActiveConfiguration;

                    // Each suffix is "_" plus the active configuration name, e.g. configuration
                    // "Var A" gives "_Var A", which is then passed through the file-name character
                    // replacement.
                    configurationAddName = this.m_CommonConfiguration.IcToolboxConfiguration.UseConfigurationName == true ? "_" + configuration.Name : string.Empty;
                    configurationAddNameCnc = this.m_CommonConfiguration.IcToolboxConfiguration.UseConfigurationNameCnc == true ? "_" + configuration.Name : string.Empty; ;
                    configurationAddNamePurchase = this.m_CommonConfiguration.IcToolboxConfiguration.UseConfigurationNamePurchase == true ? "_" + configuration.Name : string.Empty; ;

                    configurationAddName = IcToolbox.Utilities.Utility.ReplaceInvalidCharactersFileName(configurationAddName);
                    configurationAddNameCnc = IcToolbox.Utilities.Utility.ReplaceInvalidCharactersFileName(configurationAddNameCnc);
                    configurationAddNamePurchase = IcToolbox.Utilities.Utility.ReplaceInvalidCharactersFileName(configurationAddNamePurchase);
                }

                // Initialize tool strip progress bar
                this.toolStripProgressBar1.Maximum = elementList.Count;

                // Get ConfiguarationElementInfo
                CncBarcodePropertiesFileInfo cncBarcodePropertiesFileInfo = new CncBarcodePropertiesFileInfo(IZBaseApp.ActiveDoc);

                // Get file name
                string fileName = cncBarcodePropertiesFileInfo.FileName;

                // Variable product equals fileName
                string product = fileName ?? "";

                // Variable project equals fileName & configurationAddName
                string project = fileName + configurationAddName;

                // Pads the cutting list with blank lines so the first data row lands on
                // CsvStartRow, e.g. a value of 3 adds two empty lines; 1 or less adds nothing.
                if (this.m_CommonConfiguration.IcToolboxConfiguration.CsvStartRow > 1)
                {
                    for (int r = 0; r < this.m_CommonConfiguration.IcToolboxConfiguration.CsvStartRow - 1; r++)
                    {
                        cuttingRows.AppendLine();
                    }
                }

                // Same padding for the purchase list, driven by its own start-row setting.
                if (this.m_CommonConfiguration.IcToolboxConfiguration.CsvStartRowPurchase > 1)
                {
                    for (int r = 0; r < this.m_CommonConfiguration.IcToolboxConfiguration.CsvStartRowPurchase - 1; r++)
                    {
                        purchaseRows.AppendLine();
                    }
                }

                // The Proteus list is padded only when a ProteusConfiguration exists, since
                // StartRow lives on it.
                if ((this.m_CommonConfiguration.ProteusConfiguration != null) && (this.m_CommonConfiguration.ProteusConfiguration.StartRow > 1))
                {
                    for (int r = 0; r < this.m_CommonConfiguration.ProteusConfiguration.StartRow - 1; r++)
                    {
                        proteusRows.AppendLine();
                    }
                }

                // Holds the three lines from CreateCsvRow for the current element.
                string[] elementRows = new string[3];
                elementRows[0] = string.Empty;
                elementRows[1] = string.Empty;
                elementRows[2] = string.Empty;

                // A CNC-only run skips row building entirely, leaving the three builders with just
                // their padding lines.
                if (chkCutting.Checked || chkPurchase.Checked)
                {
                    // Current element, used for error reporting
                    IZElement IZElement = null;

                    // IZElement is kept outside the loop so the catch can name the element that
                    // failed.
                    try
                    {
                        // The progress bar maximum was set to the element count, and each element,
                        // active or not, advances it by one.
                        for (int i = 0; i < elementList.Count; i++)
                        {
                            // Set IZElement
                            IZElement = elementList[i];

                            // Update ToolStripProgressBar value
                            this.toolStripProgressBar1.Value += 1;

                            // Create CSV row
                            if (!elementList[i].GetStateStatus(eZElementState.IZStateInactive))
                            {
                                // Create CSV Create columns
                                elementRows = this.CreateCsvRow(elementList[i], product, project, cncBarcodePropertiesFileInfo);

                                // Empty slots are skipped, so an element without a cutting or purchase
                                // parameter adds no line to that list.
                                if (!string.IsNullOrEmpty(elementRows[0])) { cuttingRows.AppendLine(elementRows[0]); }
                                if (!string.IsNullOrEmpty(elementRows[1])) { purchaseRows.AppendLine(elementRows[1]); }
                                if (!string.IsNullOrEmpty(elementRows[2])) { proteusRows.AppendLine(elementRows[2]); }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // Logs the failing element's name, restores the cursor and rethrows so
                        // btnGenerate_Click writes the general error message as well.
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\tError on element [{3}]", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), IZElement.Name));
                        this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                        Cursor = Cursors.Default;
                        throw;
                    }
                }
                #endregion Get element list

                #region Export files

                // Receives the CNC step export's message, shown after the log at the end of the
                // run.
                string message = string.Empty;

                // Creating output folder
                progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.CreatingExportfile));
                this.txtProgress.Text = progressColumnsBuilderValues.ToString();

                // Get folder paths (Cutting is the default output folder)
                string fullPathCutting = string.Format(CultureInfo.CurrentCulture, "{0}", this.ExportPathCutting);
                // These first values are overwritten just below; only the four lines after the
                // format string decide the folders.
                string fullPathCnc = string.Format(CultureInfo.CurrentCulture, "{0}", this.ExportPathCnc);
                string fullPathPurchase = string.Format(CultureInfo.CurrentCulture, "{0}", this.ExportPathPurchase);
                string fullPathProteus = string.Format(CultureInfo.CurrentCulture, "{0}", this.ExportPathProteus);
                // With CreateSubFolder each output gets its own subfolder named after the
                // document, e.g. "D:\Export" and "Cabinet" give "D:\Export\Cabinet\"; without it
                // the folder is "D:\Export\".
                string frontPartfolderpathpart = this.m_CommonConfiguration.IcToolboxConfiguration.CreateSubFolder == true ? "{0}\\{1}\\" : "{0}\\";

                // Each folder path ends in a backslash so the file name can be appended directly.
                fullPathCutting = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, this.ExportPathCutting, fileName);
                fullPathPurchase = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, this.ExportPathPurchase, fileName);
                fullPathCnc = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, this.ExportPathCnc, fileName);
                fullPathProteus = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, this.ExportPathProteus, fileName);

                // Define fronPart
                frontPartfolderpathpart = "{0}{1}{2}{3}";

                // Get folder path for file (Cutting is the default output folder)
                string folderpathCutting = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, fullPathCutting, fileName, configurationAddName.Trim(), ".csv");
                // Purchase files use the purchase suffix, while the Proteus file reuses the
                // cutting suffix; e.g. folder "D:\Export\Cabinet\", name "Cabinet" and suffix
                // "_Var A" give "D:\Export\Cabinet\Cabinet_Var A.csv".
                string folderpathPurchase = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, fullPathPurchase, fileName, configurationAddNamePurchase.Trim(), ".csv");
                string folderpathProteus = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, fullPathProteus, fileName, configurationAddName.Trim(), ".csv");

                // Save full path
                commonConfiguration.IcToolboxConfiguration.ExportFileCuttingExcel = string.Format(CultureInfo.CurrentCulture, frontPartfolderpathpart, fullPathCutting, fileName, configurationAddName, commonConfiguration.IcToolboxConfiguration.ExportFileCuttingExcelExtension);

                // The Excel output path stored just above on the passed configuration uses the
                // untrimmed cutting suffix and the configured Excel extension, and it is set
                // before any folder or file work.
                try
                {
                    // Create cutting folder
                    if (chkCutting.Checked && !Directory.Exists(fullPathCutting))
                    {
                        // Folders are created only for checked outputs that do not exist yet, and
                        // each creation logs a message line plus the path.
                        Directory.CreateDirectory(fullPathCutting);
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.CuttingFolderCreated));
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), fullPathCutting));
                        this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                    }

                    // Create CNC folder
                    if (chkCnc.Checked && !Directory.Exists(fullPathCnc))
                    {
                        Directory.CreateDirectory(fullPathCnc);
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.CncFolderCreated));
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), fullPathCnc));
                        this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                    }

                    // Create purchase folder
                    if (chkPurchase.Checked && !Directory.Exists(fullPathPurchase))
                    {
                        Directory.CreateDirectory(fullPathPurchase);
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.PurchaseFolderCreated));
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), fullPathPurchase));
                        this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                    }

                    // Create Proteus folder
                    if ((chkPurchase.Checked || chkCutting.Checked) && m_CommonConfiguration.ProteusConfiguration != null)
                    {
                        // The Proteus folder is created for a cutting or purchase run when a
                        // ProteusConfiguration is present.
                        if (!Directory.Exists(fullPathProteus))
                        {
                            Directory.CreateDirectory(fullPathProteus);
                            progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ProteusFolderCreated));
                            progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), fullPathProteus));
                            this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                        }
                    }

                    // Delete cutting file
                    if (chkCutting.Checked && File.Exists(folderpathCutting))
                    {
                        // An existing cutting file is removed first so the log can report that it
                        // is being replaced.
                        File.Delete(folderpathCutting);
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ReplacingCuttingFile));
                        this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                    }

                    // Delete CNC file
                    if (chkCnc.Checked && Directory.Exists(fullPathCnc))
                    {
                        // Every file in the CNC folder is deleted, not only earlier step files;
                        // without CreateSubFolder that folder is the configured CNC root itself.
                        string[] files = Directory.GetFiles(fullPathCnc);
                        foreach (string filePath in files)
                        {
                            // One replace message is logged per deleted file.
                            File.Delete(filePath);
                            progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ReplacingCncFiles));
                            this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                        }
                    }

                    // Delete purchase file
                    if (chkPurchase.Checked && File.Exists(folderpathPurchase))
                    {
                        // Removes the previous purchase file, so a failed write later does not
                        // leave old data under the new name.
                        File.Delete(folderpathPurchase);
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ReplacingPurchaseFile));
                        this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                    }

                    // Delete Proteus file
                    if ((chkCutting.Checked || chkPurchase.Checked) && m_CommonConfiguration.ProteusConfiguration != null)
                    {
                        // The old Proteus file is removed before the new one is written.
                        if (File.Exists(folderpathProteus))
                        {
                            File.Delete(folderpathProteus);
                            progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ReplacingProteusFile));
                            this.txtProgress.Text = progressColumnsBuilderValues.ToString();
                        }
                    }

                    // Create cutting export file
                    if (chkCutting.Checked)
                    {
                        // File.Create makes a new file and the using block disposes the stream
                        // once Utility.AddText has written the whole cutting list.
                        using (FileStream fs = File.Create(folderpathCutting))
                        {
                            // Add some text to file
                            Utility.AddText(fs, cuttingRows.ToString());
                        }

                        // Two log lines follow each written file: the message, then the full file
                        // path.
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.CuttinglistCreated));
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), folderpathCutting));
                    }

                    // Create purchase export file
                    if (chkPurchase.Checked)
                    {
                        // Writes the purchase list, including its padding lines, in one call.
                        using (FileStream fs = File.Create(folderpathPurchase))
                        {
                            // Add some text to file
                            Utility.AddText(fs, purchaseRows.ToString());
                        }

                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.PurchaselistCreated));
                        progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), folderpathPurchase));
                    }

                    // Create cnc export file
                    if (chkCnc.Checked)
                    {
                        // The step export gets the whole element list, the CNC folder and its own
                        // suffix; its returned text is shown under the log at the end.
                        message = Utility.ExportElementsToStepfile(m_IZBaseApp, elementList.ToList(), fullPathCnc, configurationAddNameCnc, this.m_CommonConfiguration.IcToolboxConfiguration);
                    }

                    // Create Proteus export file
                    if (chkCutting.Checked || chkPurchase.Checked)
                    {
                        // The Proteus file is written only with a ProteusConfiguration.
                        if (m_CommonConfiguration.ProteusConfiguration != null)
                        {
                            using (FileStream fs = File.Create(folderpathProteus))
                            {
                                // Add some text to file
                                Utility.AddText(fs, proteusRows.ToString());
                            }

                            progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), Properties.Resources.ProteusExportCreated));
                            progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), folderpathProteus));
                        }
                    }

                    // Repaints the progress box now, since the export keeps the UI thread busy.
                    this.txtProgress.Refresh();
                }
                catch (IOException iox)
                {
                    // A file or folder IOException is logged and shown in a message box, and the
                    // method returns null instead of throwing, so the click handler still appends
                    // its completion line.
                    progressColumnsBuilderValues.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), iox.Message));
                    this.txtProgress.Text = progressColumnsBuilderValues.ToString();

                    Cursor = Cursors.Default;
                    MessageBox.Show(iox.Message, Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return null;
                }
                #endregion Export files

                // Write progress and CNC export message to progress window
                this.txtProgress.Text = progressColumnsBuilderValues.ToString() + "\r\n" + message;

            }

            // Check if Excel template file is filled in
            if (exportRows[0] != null && !string.IsNullOrEmpty(m_CommonConfiguration.IcToolboxConfiguration.ExcelTemplateFile))
            {
                // The Excel cutting list is built from the same cutting builder that went into the
                // CSV, padding lines included; it runs only when a template file is configured.
                ExcelUtility excelUtility = new ExcelUtility();
                excelUtility.CreateExcelCuttingListOutput(exportRows[0], m_CommonConfiguration);
            }

            // Returns the three builders in cutting, purchase, Proteus order.
            return exportRows;
        }

        /// <summary>
        /// Creates the CSV row.
        /// </summary>
        /// <param name="izElement">The iz element.</param>
        /// <param name="product">The product.</param>
        /// <param name="project">The project.</param>
        /// <param name="cncBarcodePropertiesFileInfo">The configuration element information.</param>
        /// <returns>The cutting, purchase and Proteus lines for the element.</returns>
        internal string[] CreateCsvRow(IZElement izElement, string product, string project, CncBarcodePropertiesFileInfo cncBarcodePropertiesFileInfo)
        {
            // Definitions
            string[] returnValue = new string[3]; returnValue[0] = string.Empty; returnValue[1] = string.Empty; returnValue[2] = string.Empty;
            // CreateCsvRow returns three strings: the cutting row, the purchase row and the
            // Proteus row, each empty when not produced. It reads the element's custom parameters
            // and sizes, cleans every text value, computes the quantity, places each value in the
            // configured 1-based column and joins the columns. The cast throws for an element that
            // is not a scene element, and a null element returns the three empty strings.
            IZSceneElement IZSceneElement = (IZSceneElement)izElement;
            // Writes each element name to the console output as the rows are built.
            Console.WriteLine(izElement.Name);

            if (IZSceneElement == null)
            {
                return returnValue;
            }

            // Validate project and product
            project = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? project : project.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            // When ReplaceCRLF is set, CRLF pairs in text are swapped for it so a value cannot
            // break the CSV row across lines; the same rule is applied to every text value below.
            product = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? product : product.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);

            // Custom parameters
            string ictbCutting = Utility.GetCustomParameter(izElement, Processes.ictb_Cutting.ToString());
            // The cutting and purchase parameters decide which rows are returned; their values
            // only matter as empty or not.
            string ictbPurchase = Utility.GetCustomParameter(izElement, Processes.ictb_Purchase.ToString());

            // Nothing found
            if (string.IsNullOrEmpty(ictbCutting) && string.IsNullOrEmpty(ictbPurchase)) { return returnValue; }
            // An element with neither parameter returns three empty strings, even if it has a CNC
            // parameter; the CNC parameter only affects the Remarks3 column.
            string ictbCnc = Utility.GetCustomParameter(izElement, Processes.ictb_Cnc.ToString());

            // Saw template
            string sawTemplate = string.Empty;

            string cuttingRow = string.Empty;
            // Each list has 35 slots, so the configured column numbers must be 1 to 35; 0 leaves a
            // column out and a number above 35 throws IndexOutOfRangeException.
            string[] cuttingList = new string[35];

            string purchaseRow = string.Empty;
            string[] purchaseList = new string[35];

            string proteusRow = string.Empty;
            string[] proteusList = new string[35];

            // Slots start as empty strings so unused columns join as empty fields instead of
            // nulls.
            for (int i = 0; i < cuttingList.Length; i++) { cuttingList[i] = string.Empty; }

            for (int i = 0; i < purchaseList.Length; i++) { purchaseList[i] = string.Empty; }

            for (int i = 0; i < proteusList.Length; i++) { proteusList[i] = string.Empty; }

            // Get quantity
            decimal quantity = nudQuantity.Value;

            // Extract size of element
            double[] sizesArray = new double[3];
            // The size array is read as length, width and thickness in positions 0, 1 and 2.
            sizesArray = Utility.CalculateSizeBoxes(izElement, false);

            // Add fixed over dimension when the surface reaches the configured minimum
            if (m_CommonConfiguration.IcToolboxConfiguration.FixedOverDimension != 0 && Math.Round(sizesArray[0] * sizesArray[1]) >= m_CommonConfiguration.IcToolboxConfiguration.MinumumSurfaceFixedOverDimension)
            {
                // When FixedOverDimension is non-zero and the rounded surface reaches the minimum,
                // it is added to length and width only, e.g. 600 x 400 gives 240000; with a
                // minimum of 100000 and an over dimension of 2 the sizes become 602 x 402,
                // thickness unchanged.
                sizesArray[0] += m_CommonConfiguration.IcToolboxConfiguration.FixedOverDimension;
                sizesArray[1] += m_CommonConfiguration.IcToolboxConfiguration.FixedOverDimension;
            }

            // Define CSV data
            string ictbMaterial = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_Material.ToString());
            // Delimiter characters inside text are replaced by the CsvDecimal string so they
            // cannot split a column, e.g. delimiter ";" and decimal "," turn "Oak;Matt" into
            // "Oak,Matt".
            ictbMaterial = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbMaterial : ictbMaterial.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbMaterial = ictbMaterial.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);
            // With MaterialCapitals set the material code is upper-cased using the current
            // culture.
            ictbMaterial = m_CommonConfiguration.IcToolboxConfiguration.MaterialCapitals == true ? ictbMaterial.ToUpper() : ictbMaterial;

            // The material description is not used in the cutting or purchase rows; it fills the
            // Proteus description column for cutting parts.
            string ictbMaterialDescription = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_MaterialDescription.ToString());
            ictbMaterialDescription = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbMaterialDescription : ictbMaterialDescription.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbMaterialDescription = ictbMaterialDescription.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string ictbGrain = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_Grain.ToString());
            ictbGrain = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbGrain : ictbGrain.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbGrain = ictbGrain.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);
            // A numeric grain value is mapped to the configured characters: 1 becomes GrainChar, 0
            // becomes NonGrainChar, and any other number or text is kept as cleaned.
            if (Int32.TryParse(ictbGrain, out int n))
            {
                // Use values for Grain and NonGrain optimizer legacy schema
                if (n == 1)
                {
                    ictbGrain = this.m_CommonConfiguration.IcToolboxConfiguration.GrainChar;
                }
                else if (n == 0)
                {
                    ictbGrain = this.m_CommonConfiguration.IcToolboxConfiguration.NonGrainChar;

                }
            }
            // switch length/width
            string ictbSwitchLW = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_SwitchLW.ToString());
            // Only the text "true", in any letter case, swaps length and width; an empty or other
            // value keeps the measured order.
            bool switchLengthWidth = (!string.IsNullOrEmpty(ictbSwitchLW) && (ictbSwitchLW.ToLower() == "true"));

            string sizesX = string.Empty;
            string sizesY = string.Empty;
            string sizesZ = string.Empty;

            // switch LW
            if (!switchLengthWidth)
            {
                // The en-GB culture gives "." as decimal point, e.g. 1234.567 rounds to 1234.57
                // and formats as "1234.57"; any delimiter character in the result is first marked
                // as "#".
                sizesX = string.Format(m_LibraryNumberCulture, "{0}", Math.Round(sizesArray[0], 2)).Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, "#");
                sizesY = string.Format(m_LibraryNumberCulture, "{0}", Math.Round(sizesArray[1], 2)).Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, "#");
            }
            else
            {
                sizesX = string.Format(m_LibraryNumberCulture, "{0}", Math.Round(sizesArray[1], 2)).Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, "#");
                sizesY = string.Format(m_LibraryNumberCulture, "{0}", Math.Round(sizesArray[0], 2)).Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, "#");
            }

            // Thickness is never swapped.
            sizesZ = string.Format(m_LibraryNumberCulture, "{0}", Math.Round(sizesArray[2], 2)).Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, "#");

            // Commas and "#" marks are removed and the point becomes CsvDecimal, e.g. "1234.57"
            // with CsvDecimal "," gives "1234,57".
            sizesX = sizesX.Replace(",", "");
            sizesX = sizesX.Replace("#", "");
            sizesX = sizesX.Replace(".", this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            sizesY = sizesY.Replace(",", "");
            sizesY = sizesY.Replace("#", "");
            sizesY = sizesY.Replace(".", this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            sizesZ = sizesZ.Replace(",", "");
            sizesZ = sizesZ.Replace("#", "");
            sizesZ = sizesZ.Replace(".", this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // Laminate values are cleaned like the material code, including optional upper-casing.
            string ictbMaterialLaminateTop = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_MaterialLaminateTop.ToString());
            ictbMaterialLaminateTop = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbMaterialLaminateTop : ictbMaterialLaminateTop.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbMaterialLaminateTop = ictbMaterialLaminateTop.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);
            ictbMaterialLaminateTop = m_CommonConfiguration.IcToolboxConfiguration.MaterialCapitals == true ? ictbMaterialLaminateTop.ToUpper() : ictbMaterialLaminateTop;

            // A top-laminate grain replaces the element's own grain below whenever it is not
            // empty.
            string ictbGrainLaminateTop = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_GrainLaminateTop.ToString());
            ictbGrainLaminateTop = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbGrainLaminateTop : ictbGrainLaminateTop.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbGrainLaminateTop = ictbGrainLaminateTop.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string ictbMaterialLaminateBottom = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_MaterialLaminateBottom.ToString());
            ictbMaterialLaminateBottom = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbMaterialLaminateBottom : ictbMaterialLaminateBottom.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbMaterialLaminateBottom = ictbMaterialLaminateBottom.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);
            ictbMaterialLaminateBottom = m_CommonConfiguration.IcToolboxConfiguration.MaterialCapitals == true ? ictbMaterialLaminateBottom.ToUpper() : ictbMaterialLaminateBottom;

            string ictbGrainLaminateBottom = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Material.ictb_GrainLaminateTop.ToString());
            ictbGrainLaminateBottom = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbGrainLaminateBottom : ictbGrainLaminateBottom.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbGrainLaminateBottom = ictbGrainLaminateBottom.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // The override happens after the numeric mapping above, so a top-laminate grain of "1"
            // is written as is, not as GrainChar.
            if(!string.IsNullOrEmpty(ictbGrainLaminateTop))
            {
                ictbGrain = ictbGrainLaminateTop;
            }

            // The four edge codes are only written to their columns when non-empty, so an empty
            // code leaves the column empty.
            string ictbEdgeL1 = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Edges.ictb_L1.ToString());
            ictbEdgeL1 = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbEdgeL1 : ictbEdgeL1.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbEdgeL1 = ictbEdgeL1.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string ictbEdgeL2 = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Edges.ictb_L2.ToString());
            ictbEdgeL2 = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbEdgeL2 : ictbEdgeL2.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbEdgeL2 = ictbEdgeL2.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string ictbEdgeW1 = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Edges.ictb_W1.ToString());
            ictbEdgeW1 = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbEdgeW1 : ictbEdgeW1.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbEdgeW1 = ictbEdgeW1.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string ictbEdgeW2 = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Edges.ictb_W2.ToString());
            ictbEdgeW2 = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbEdgeW2 : ictbEdgeW2.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbEdgeW2 = ictbEdgeW2.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // The cutting remark feeds Remarks1 in the cutting and purchase rows and two Proteus
            // columns; the edging remark feeds Remarks2 and Proteus Info2.
            string ictbRemarksCutting = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Processes.ictb_CuttingRemarks.ToString());
            ictbRemarksCutting = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbRemarksCutting : ictbRemarksCutting.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbRemarksCutting = ictbRemarksCutting.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string ictbRemarksEdging = Utility.GetCustomParameter(izElement, IcToolbox.Enumeration.Processes.ictb_EdgingRemarks.ToString());
            ictbRemarksEdging = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? ictbRemarksEdging : ictbRemarksEdging.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            ictbRemarksEdging = ictbRemarksEdging.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // The row's quantity; without TotalizeLinkedParts it starts at 1 and is only
            // multiplied by the dialog quantity.
            int rowQuantity = 1;
            if (this.m_CommonConfiguration.IcToolboxConfiguration.TotalizeLinkedParts)
            {
                rowQuantity = 0;
                int inactiveItemsCount = 0;

                // A count of 0 or 1 means the element is not linked to others and counts once.
                if (IZSceneElement.GetInternallyLinkedElementsCount() > 1)
                {
                    // Each linked copy adds one, and the walk below takes one back if the copy
                    // sits under an inactive ancestor.
                    foreach (IZElement linkedElement in (System.Array)IZSceneElement.GetInternallyLinkedElements())
                    {
                        inactiveItemsCount++;

                        IZElement currentElement = linkedElement;
                        while (currentElement != null)
                        {
                            // The walk up the parents stops at the first element of type
                            // eZElementType_Document, so inactivity above that level is not checked.
                            if (currentElement.Type == eZElementType.eZElementType_Document) { break; }
                            if (currentElement.GetStateStatus(eZElementState.IZStateInactive))
                            {
                                // Only one is subtracted per copy, and the break ends the walk at
                                // the first inactive ancestor.
                                inactiveItemsCount = inactiveItemsCount - 1;
                                break;
                            }

                            currentElement = currentElement.GetParent();
                        }
                    }

                    // E.g. four linked copies, one of them under an inactive assembly, give 3.
                    rowQuantity = inactiveItemsCount;
                }
                else
                {
                    rowQuantity = 1;
                }
            }


            // The dialog quantity multiplies the count, e.g. 3 and quantity 2 give 6; quantity
            // 0 gives 0.
            rowQuantity = rowQuantity * decimal.ToInt32(quantity);


            // The quantity text is formatted in the current culture and any delimiter in it is
            // replaced like other values.
            string quantityText = string.Format(CultureInfo.CurrentCulture, "{0}", rowQuantity).Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            string label = string.Empty;
            string bom = string.Empty;

            string sawTemplateSequence = string.Empty;
            // The saw template is read from the direct parent only, and only when that parent is
            // an assembly.
            IZElement parentElement = izElement.GetParent();

            // Check if part is child of an assembly
            if (parentElement != null && (parentElement.Type == eZElementType.eZElementType_Assembly))
            {
                sawTemplate = Utility.GetCustomParameter(parentElement, IcToolbox.Enumeration.Processes.ictb_SawTemplate.ToString());
                sawTemplate = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? sawTemplate : sawTemplate.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
                sawTemplate = sawTemplate.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);
                // An empty template on the parent leaves the saw template column empty.
                if (!string.IsNullOrEmpty(sawTemplate))
                {
                    // Get quantity of linked items; an unlinked parent (count 0) counts once
                    int linkedItemsQuantity = Math.Max(1, ((IZSceneElement)parentElement).GetInternallyLinkedElementsCount());

                    // Receives each child from the COM array before it is cast to IZElement.
                    object o = null;

                    // Get number of child elements
                    int count = 0;
                    IZElement childElement = null;
                    // Children are read in the parent's own order, which gives the element's
                    // position j.
                    IZArray children = parentElement.GetChildrenZArray();
                    children.Count(out count);

                    // Loop through child elements
                    for (int j = 0; j < count; j++)
                    {
                        // Get element
                        children.Get(j, out o);
                        // Non-element children are skipped; the matching child is found by Id.
                        childElement = o as IZElement;

                        // Check if child is given element
                        if (childElement != null && childElement.Id == izElement.Id)
                        {
                            // Loop linked items
                            for (int k = 0; k < ((decimal)(rowQuantity / linkedItemsQuantity) / Math.Max(quantity, 1)); k++)
                            {
                                // Add index
                                sawTemplateSequence = string.Format(CultureInfo.CurrentCulture, "{0} {1}", sawTemplateSequence, (j + k + 1)).Trim();
                            }

                            // Build IctbSawTemplate
                            sawTemplate = string.Format(CultureInfo.CurrentCulture, "{0}:{1}:0", sawTemplate, sawTemplateSequence);
                            // The sequence lists one 1-based position per copy, from j + 1 upward:
                            // the loop runs (rowQuantity / linkedItemsQuantity) / quantity times, with
                            // integer division first. E.g. rowQuantity = 6, three linked parents and
                            // quantity 2 give one pass, and j = 2 gives template value + ":3:0".
                            // Quantity 0 gives no pass and an empty sequence.
                            break;
                        }
                    }
                }
            }

            // The product column receives this label, built from the element and the
            // configuration.
            label = Utility.GetProductLabel(izElement, m_CommonConfiguration.IcToolboxConfiguration);

            bom = string.Empty;
            string partNumber = string.Empty;

            // BOM description and part number come only from assembly or part documents; other
            // element types leave both empty.
            if (izElement.Type == eZElementType.eZElementType_Assembly)
            {
                IZAssembly z = izElement as IZAssembly;

                if (z != null)
                {
                    bom = z.BOMDescription;
                    partNumber = z.BOMPartNumber;
                }
            }
            else if (izElement.Type == eZElementType.eZElementType_Part)
            {
                IZPart z = izElement as IZPart;

                if (z != null)
                {
                    bom = z.BOMDescription;
                    partNumber = z.BOMPartNumber;
                }
            }

            // BOM description and part number are cleaned the same way as the other text values.
            bom = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? bom : bom.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            bom = bom.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            partNumber = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? partNumber : partNumber.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            partNumber = partNumber.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // The delimiter is replaced both before and after the CRLF step, so a delimiter inside
            // the ReplaceCRLF text is also removed from the name.
            string partName = izElement.Name.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);
            partName = string.IsNullOrEmpty(this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? partName : partName.Replace("\r\n", this.m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);
            partName = partName.Replace(this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // Get CnC barcode element information
            CncBarCodePropertiesElementInfo cncElementInfo = new CncBarCodePropertiesElementInfo(izElement, this.m_CommonConfiguration, rowQuantity);

            // The barcode element info gets the final rowQuantity, after linked copies and the
            // dialog quantity.
            string ictbCncBarcode = IcToolbox.Utilities.Utility.CreateCncBarcode(izElement, this.m_CommonConfiguration.IcToolboxConfiguration, cncBarcodePropertiesFileInfo, cncElementInfo);


            // -------------------------------- Build cutting and purchase list
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrProject > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrProject - 1] = project; }
            // Each column number from the configuration is 1-based and 0 disables the column; two
            // settings with the same number leave the later assignment in the slot.
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrProduct > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrProduct - 1] = label; }
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrPart > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrPart - 1] = partName; }
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrMaterial > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrMaterial - 1] = ictbMaterial; }
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrGrain > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrGrain - 1] = ictbGrain; }

            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrLaminateTop > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrLaminateTop - 1] = ictbMaterialLaminateTop; }
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrLaminateBottom > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrLaminateBottom - 1] = ictbMaterialLaminateBottom; }

            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrLength > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrLength - 1] = sizesX; }
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrWidth > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrWidth - 1] = sizesY; }
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrThickness > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrThickness - 1] = sizesZ; }
            // The same quantity text goes to the cutting, purchase and Proteus rows.
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrQuantity > 0) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrQuantity - 1] = quantityText; }

            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrL1 > 0) && !string.IsNullOrEmpty(ictbEdgeL1)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrL1 - 1] = ictbEdgeL1; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrL2 > 0) && !string.IsNullOrEmpty(ictbEdgeL2)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrL2 - 1] = ictbEdgeL2; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrW1 > 0) && !string.IsNullOrEmpty(ictbEdgeW1)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrW1 - 1] = ictbEdgeW1; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrW2 > 0) && !string.IsNullOrEmpty(ictbEdgeW2)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrW2 - 1] = ictbEdgeW2; }

            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks1 > 0) && !string.IsNullOrEmpty(ictbRemarksCutting)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks1 - 1] = ictbRemarksCutting; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks2 > 0) && !string.IsNullOrEmpty(ictbRemarksEdging)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks2 - 1] = ictbRemarksEdging; }
            // With ParaFlexCncSequenceNumber on, each cutting row that has a CNC parameter gets
            // the next two-digit number, e.g. 1 gives "01" and 100 gives "100"; the counter is
            // shared across the run and reset to 1 on each click.
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaFlexCncSequenceNumber == true)
            {
                // The counter advances only when the Remarks3 column is configured and the element
                // has a CNC parameter.
                if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks3 > 0) && !string.IsNullOrEmpty(ictbCnc)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks3 - 1] = string.Format("{0:00}", m_ParaFlexCncSequenceNumber++); }
            }
            else
            {
                // Without sequence numbers the Remarks3 column carries the fixed text "CNC" for
                // elements with a CNC parameter.
                if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks3 > 0) && !string.IsNullOrEmpty(ictbCnc)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks3 - 1] = "CNC"; }
            }

            // The saw template column is filled only when the parent assembly supplied a template.
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrCncBarcode > 0) && !string.IsNullOrEmpty(ictbCncBarcode)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrCncBarcode - 1] = ictbCncBarcode; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrSawTemplate > 0) && !string.IsNullOrEmpty(sawTemplate)) { cuttingList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrSawTemplate - 1] = sawTemplate; }


            // -------------------------------- Build purchase list
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrQuantityPurchase > 0) { purchaseList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrQuantityPurchase - 1] = quantityText; }
            // The purchase row always carries quantity and part name; description, part number and
            // remarks only when non-empty.
            if (m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrPartPurchase > 0) { purchaseList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrPartPurchase - 1] = partName; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrDescriptionPurchase > 0) && !string.IsNullOrEmpty(bom)) { purchaseList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrDescriptionPurchase - 1] = bom; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrPartnumberPurchase > 0) && !string.IsNullOrEmpty(partNumber)) { purchaseList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrPartnumberPurchase - 1] = partNumber; }

            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks1Purchase > 0) && !string.IsNullOrEmpty(ictbRemarksCutting)) { purchaseList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks1Purchase - 1] = ictbRemarksCutting; }
            if ((m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks2Purchase > 0) && !string.IsNullOrEmpty(ictbRemarksEdging)) { purchaseList[m_CommonConfiguration.IcToolboxConfiguration.CsvColumnNrRemarks2Purchase - 1] = ictbRemarksEdging; }

            // -------------------------------- Build proteus list
            if (this.m_CommonConfiguration.ProteusConfiguration != null)
            {
                // Proteus columns use the same 1-based numbering; item columns are filled for
                // elements with a purchase parameter, spec columns for elements with a cutting
                // parameter.
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineItemAlias > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineItemAlias - 1] = bom; }
                // Column values are conditioned on the element's parameters, so an element with
                // only a cutting parameter leaves the item columns empty.
                if ((m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineItemSpecial > 0)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineItemSpecial - 1] = !string.IsNullOrEmpty(ictbPurchase) ? partNumber : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineDescription > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineDescription - 1] = !string.IsNullOrEmpty(ictbPurchase) ? partName : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineQuantity > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineQuantity - 1] = !string.IsNullOrEmpty(ictbPurchase) ? quantityText : string.Empty; }
                // When ColumnSalesOrderLineDescription is set, this assignment decides its final
                // value: the material description for elements with a cutting parameter, the part
                // name for others.
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineDescription > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderLineDescription - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbMaterialDescription : partName; }
                // The spec columns below stay empty for elements without a cutting parameter.
                if ((m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecAmark > 0)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecAmark - 1] = !string.IsNullOrEmpty(ictbCutting) ? partName : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecDescription > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecDescription - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbRemarksCutting : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecGrain > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecGrain - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbGrain : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecQuantity > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecQuantity - 1] = !string.IsNullOrEmpty(ictbCutting) ? quantityText : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecXDimSize > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecXDimSize - 1] = !string.IsNullOrEmpty(ictbCutting) ? sizesX : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecYDimSize > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecYDimSize - 1] = !string.IsNullOrEmpty(ictbCutting) ? sizesY : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecZDimSize > 0) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecZDimSize - 1] = !string.IsNullOrEmpty(ictbCutting) ? sizesZ : string.Empty; }
                // Edge and laminate columns are written only when the code is non-empty, and then
                // only for cutting elements.
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecX1EdgeCode > 0 && !string.IsNullOrEmpty(ictbEdgeL1)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecX1EdgeCode - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbEdgeL1 : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecX2EdgeCode > 0 && !string.IsNullOrEmpty(ictbEdgeL2)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecX2EdgeCode - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbEdgeL2 : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecY1EdgeCode > 0 && !string.IsNullOrEmpty(ictbEdgeW1)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecY1EdgeCode - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbEdgeW1 : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecY2EdgeCode > 0 && !string.IsNullOrEmpty(ictbEdgeW2)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecY2EdgeCode - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbEdgeW2 : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecZ1EdgeCode > 0 && !string.IsNullOrEmpty(ictbMaterialLaminateTop)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecZ1EdgeCode - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbMaterialLaminateTop : string.Empty; }
                if (m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecZ2EdgeCode > 0 && !string.IsNullOrEmpty(ictbMaterialLaminateBottom)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecZ2EdgeCode - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbMaterialLaminateBottom : string.Empty; }
                // Info columns take the two remarks, again only for elements with a cutting
                // parameter.
                if ((m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecInfo1 > 0) && !string.IsNullOrEmpty(ictbRemarksCutting)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecInfo1 - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbRemarksCutting : string.Empty; }
                if ((m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecInfo2 > 0) && !string.IsNullOrEmpty(ictbRemarksEdging)) { proteusList[m_CommonConfiguration.ProteusConfiguration.ColumnSalesOrderSpecInfo2 - 1] = !string.IsNullOrEmpty(ictbCutting) ? ictbRemarksEdging : string.Empty; }
            }

            // -------------------------------- Merge / Create line
            // Cutting
            cuttingRow = cuttingList[0];
            // Joins all 35 slots with the delimiter, so every row has 34 delimiters even when most
            // columns are empty.
            for (int i = 1; i < cuttingList.Length; i++)
            {
                cuttingRow = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", cuttingRow, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, cuttingList[i]);
            }

            // Purchase
            purchaseRow = purchaseList[0];
            // The purchase row is joined the same way with the cutting CSV delimiter.
            for (int i = 1; i < purchaseList.Length; i++)
            {
                purchaseRow = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", purchaseRow, this.m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter, purchaseList[i]);
            }

            // Proteus
            if (this.m_CommonConfiguration.ProteusConfiguration != null)
            {
                // The Proteus row uses the delimiter from ProteusConfiguration, which can differ
                // from the CSV delimiter used when cleaning values.
                proteusRow = proteusList[0];
                for (int i = 1; i < proteusList.Length; i++)
                {
                    proteusRow = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", proteusRow, this.m_CommonConfiguration.ProteusConfiguration.Delimiter, proteusList[i]);
                }
            }

            // A row is returned only when its parameter is present; the Proteus row is returned
            // whenever a ProteusConfiguration exists, even if most columns are empty.
            returnValue[0] = !string.IsNullOrEmpty(ictbCutting) ? cuttingRow.ToString() : string.Empty;
            returnValue[1] = !string.IsNullOrEmpty(ictbPurchase) ? purchaseRow.ToString() : string.Empty;
            returnValue[2] = m_CommonConfiguration.ProteusConfiguration != null ? proteusRow.ToString() : string.Empty;

            return returnValue;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close ends the dialog before the form is disposed.
            this.Close();
            base.Dispose();
        }

        private void FormIcGenerate_Load(object sender, EventArgs e)
        {
            string verInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            string build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.MinorRevision.ToString();
            this.Text = this.Text + " [v" + verInfo + " build " + build + "]";

            // The configuration is validated once when the dialog loads; on success the populating
            // flag is cleared and the status text emptied.
            if (m_CommonConfiguration.IcToolboxConfiguration.ValidateConfiguration(m_CommonConfiguration.IcToolboxConfiguration, false))
            {
                this.m_Populating = false;
                this.statusStrip1.Text = string.Empty;
            }
            else
            {
                // An invalid configuration closes and disposes the dialog and then calls
                // Application.Exit, which ends the message loops of the running application.
                this.Close();
                base.Dispose();
                Application.Exit();
            }
        }
    }
}
