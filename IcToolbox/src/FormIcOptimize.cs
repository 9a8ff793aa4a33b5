/*
 * Optimizes the cutting parts of the active scene on stock sheets. When the form loads, the sheet
 * list gets one row per material of the parts to optimize, filled from the default sheet (or sheet
 * metal) settings; the user can edit it. A click on the optimize button hands the scene's elements,
 * the sheet list and the quantity to Utilities.Optimize.Run, which blocks until its results event.
 * The results show the used sheets with the selected sheet's layout, the parts not optimized and
 * the summary. Opened with the calculation enabled, the form then builds the cost calculation of
 * the document and, per the settings, writes it as XML beside the layouts and shows its totals.
 */
using Calronia.Optimize;
using Calronia.Optimize.Enumeration;
using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Properties;
using IcToolbox.Utilities;
using interop.ICApiIronCAD;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IcToolbox
{
    public partial class FormIcOptimize : Form
    {
        //- Variables

        /// <summary> IZBaseApp object. </summary>
        private IZBaseApp m_IZBaseApp;

        /// <summary> Common configuration object; null when the configuration could not be read. </summary>
        private CommonConfiguration m_CommonConfiguration;

        /// <summary> Builds the calculation after an optimisation. </summary>
        private bool m_EnableCalculation;

        /// <summary> The sheet list, read by Optimize.Run by column index. </summary>
        private DataTable m_SheetTable;

        /// <summary> Results of the last run. </summary>
        private List<Result2D> m_Results;

        //- Constructor

        public FormIcOptimize()
        {
            // Builds the designer's controls, including the sheet list grid that the other
            // constructor binds to the table below.
            this.InitializeComponent();
        }

        /// <summary>
        /// The three arguments are only stored. Nothing is read from the scene until the form
        /// loads, so a document opened in between is still picked up.
        /// </summary>
        public FormIcOptimize(IZBaseApp izBaseApp, CommonConfiguration commonConfiguration, bool enableCalculation)
            : this()
        {
            this.m_IZBaseApp = izBaseApp;
            // A null configuration is allowed here. The Load handler then disables the optimize
            // button and skips the rest of the setup, because every later step reads
            // OptimizeConfiguration from it.
            this.m_CommonConfiguration = commonConfiguration;
            this.m_EnableCalculation = enableCalculation;

            // Columns 0-8 as GetOptimizationSheets reads them; 7 is not read.
            m_SheetTable = new DataTable();
            // The column order is part of the contract with Optimize.Run and with the Rows.Add
            // call in the Load handler, which passes its values by position. Inserting or
            // reordering a column shifts every index after it.
            m_SheetTable.Columns.Add("Material", typeof(string));
            m_SheetTable.Columns.Add("Length", typeof(decimal));
            m_SheetTable.Columns.Add("Width", typeof(decimal));
            m_SheetTable.Columns.Add("Thickness", typeof(decimal));
            m_SheetTable.Columns.Add("Quantity", typeof(int));
            m_SheetTable.Columns.Add("Manual", typeof(int));
            m_SheetTable.Columns.Add("Price", typeof(decimal));
            // Kept only to hold index 7 in place; every row stores DBNull here and the grid hides
            // the column.
            m_SheetTable.Columns.Add("Unused", typeof(object));
            m_SheetTable.Columns.Add("Type", typeof(RawMaterialType));
            // The grid edits the table through this binding source, and the same binding source is
            // what btnOptimize_Click hands to Optimize.Run.
            this.bsSheetList.DataSource = m_SheetTable;
        }

        /// <summary> The elements of the active scene, or null without one. </summary>
        private List<IZElement> GetElements()
        {
            // A document that is not a scene, or no document at all, gives null, and callers must
            // handle it.
            IZSceneDoc izSceneDoc = m_IZBaseApp.ActiveDoc as IZSceneDoc;
            return izSceneDoc == null ? null : Utility.GetElementList(izSceneDoc, false, false, m_CommonConfiguration);
        }

        private void FormIcOptimize_Load(object sender, EventArgs e)
        {
            // Without configuration no defaults exist to fill the sheet list, so the form stays
            // usable only for closing.
            if (m_CommonConfiguration == null)
            {
                this.btnOptimize.Enabled = false;
                return;
            }

            this.grpSummary.Visible = m_CommonConfiguration.OptimizeConfiguration.ShowOptimizeSummary;
            this.grpCalculation.Visible = m_EnableCalculation && m_CommonConfiguration.OptimizeConfiguration.CreateCalculationSummary;
            if (this.grpCalculation.Visible)
            {
                // The calculation group sits beside the other controls, so the form grows by that
                // group's width plus a 6-pixel margin instead of overlapping it.
                this.Width += this.grpCalculation.Width + 6;
            }
            // Index 7 is the placeholder column, which has no meaning for the user.
            this.dgvSheetList.Columns[7].Visible = false;

            // The table keeps the type as its number; the user picks it by name.
            this.dgvSheetList.Columns.RemoveAt(8);
            // Added after column 8 is removed, so the new combo column is appended at index 8 and
            // keeps the table's column positions.
            this.dgvSheetList.Columns.Add(new DataGridViewComboBoxColumn
            {
                DataPropertyName = "Type",
                HeaderText = "Type",
                DataSource = Enum.GetValues(typeof(RawMaterialType)).Cast<RawMaterialType>().Select(t => new { Value = (int)t, Name = t.ToString() }).ToList(),
                ValueMember = "Value",
                DisplayMember = "Name"
            });

            // Each row's defaults come from these settings, chosen per element as sheet or sheet
            // metal.
            OptimizeConfiguration cfg = m_CommonConfiguration.OptimizeConfiguration;
            // With no scene the list stays empty instead of failing.
            foreach (IZElement izElement in GetElements() ?? new List<IZElement>())
            {
                // The material is read before the filter below, because the duplicate check needs
                // it.
                string material = Utility.GetMaterial(izElement, m_CommonConfiguration);
                // Only the first optimizable element of each material adds a row. Its thickness
                // and its sheet or sheet-metal defaults then stand for every later element of that
                // material. Example: a 19 part and then an 18 part, both of material A, give one
                // row of thickness 19.
                if (!Utility.IsOptimizeElement(izElement, cfg.CalroniaCuttingIds, m_CommonConfiguration) || m_SheetTable.Select().Any(r => (string)r[0] == material))
                {
                    continue;
                }

                // Any element type other than sheet metal gets the wood sheet defaults and the
                // SheetWood type.
                bool sheetMetal = izElement.Type == eZElementType.eZElementType_SheetMetal;
                // Values follow columns 0-8: Manual starts at 0, and the thickness is the third
                // value of the element's size box, cast to decimal.
                m_SheetTable.Rows.Add(
                    material,
                    sheetMetal ? cfg.DefaultSheetmetalLength : cfg.DefaultSheetLength,
                    sheetMetal ? cfg.DefaultSheetmetalWidth : cfg.DefaultSheetWidth,
                    (decimal)Utility.CalculateSizeBoxes(izElement, false)[2],
                    sheetMetal ? cfg.DefaultSheetmetalQuantity : cfg.DefaultSheetQuantity,
                    0,
                    sheetMetal ? cfg.DefaultSheetmetalCost : cfg.DefaultSheetCost,
                    DBNull.Value,
                    sheetMetal ? RawMaterialType.SheetMetal : RawMaterialType.SheetWood);
            }
        }

        private void btnOptimize_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited, so the check below and Optimize.Run see the value
            // the user typed.
            this.dgvSheetList.EndEdit();

            // A list without any sheet in stock has nothing to cut from.
            if (m_SheetTable.Rows.Count > 0 && !m_SheetTable.Select().Any(r => r[4] is int && (int)r[4] > 0))
            {
                // Reached only when rows exist and none has an int quantity above 0. A cleared
                // quantity cell holds DBNull and fails the `is int` test, so rows with quantities
                // 0 and empty trigger this warning. An empty list passes the check.
                MessageBox.Show(Resources.ValidSheetQuantity, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Cleared first so that a run which never raises its event shows empty results instead
            // of the previous run's.
            m_Results = null;
            IcToolbox.Utilities.Optimize optimize = new IcToolbox.Utilities.Optimize();
            // The handler is attached only for this one call and detached once Run returns, so
            // results reach m_Results only from this run.
            optimize.ProcessOptimizeResultsEvent += Optimize_ProcessOptimizeResultsEvent;
            // The numeric box's decimal value is cast to int, which drops any fraction before it
            // becomes the batch quantity.
            optimize.Run(GetElements(), this.bsSheetList, m_CommonConfiguration, (int)this.nudQuantity.Value);
            optimize.ProcessOptimizeResultsEvent -= Optimize_ProcessOptimizeResultsEvent;

            // Runs after Run returns, when m_Results holds whatever the event delivered.
            ShowResults();
        }

        private void Optimize_ProcessOptimizeResultsEvent(object sender, IcToolbox.Utilities.Optimize.OptimisationProcessResultEventArgs e)
        {
            // Replaces rather than merges, so only the last event of a run counts.
            m_Results = e.result;
        }

        private void ShowResults()
        {
            // Null results become an empty list, which clears every grid instead of failing.
            List<Result2D> results = m_Results ?? new List<Result2D>();
            // The sheets of all results are flattened into one list, which feeds the sheet grid
            // and the calculation alike.
            List<Sheet2D> sheets = results.SelectMany(r => r.OptimizeSheetList.List).ToList();

            // Cleared before rebinding, so no stale layout stays visible if the new list selects
            // no row.
            this.picLayout.Image = null;
            this.dgvOptimizedSheets.DataSource = sheets;
            if (this.dgvOptimizedSheets.Columns.Contains("Layout"))
            {
                // The layout image is shown in the picture box rather than as a grid column.
                this.dgvOptimizedSheets.Columns["Layout"].Visible = false;
            }
            // Each part left over becomes a five-column row of name, material, length, width and
            // the quantity that could not be placed.
            this.dgvNotOptimizedParts.DataSource = results.SelectMany(r => r.PartListNotOptimized.List)
                .Select(p => new { Part = p.Part.PartName, p.Part.Material, p.Part.Length, p.Part.Width, Quantity = p.OptimizeQuantity }).ToList();
            this.dgvSummary.DataSource = results.SelectMany(r => r.Summary()).ToList();
            // Called directly because binding need not raise SelectionChanged, and the first
            // sheet's layout should show at once.
            dgvOptimizedSheets_SelectionChanged(this, EventArgs.Empty);

            OptimizeConfiguration cfg = m_CommonConfiguration.OptimizeConfiguration;
            // Shows the output folder only when sheets exist and layouts are written to disk.
            // CreateCalculation may overwrite this text below.
            this.toolStripStatusLabel1.Text = sheets.Count > 0 && cfg.ResultLayoutToDisk ? Resources.ResultSavedTo + " " + cfg.ResultOutputFolder : string.Empty;
            // Requires at least one used sheet, so an empty run never builds a calculation.
            if (m_EnableCalculation && sheets.Count > 0 && (cfg.CreateCalculationXml || cfg.CreateCalculationSummary))
            {
                CreateCalculation(sheets);
            }

            // The warning comes after the grids are refreshed, so they are already cleared behind
            // the message box.
            if (sheets.Count == 0)
            {
                MessageBox.Show(Resources.NoPartsOptimized, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds the calculation of the optimised document: the sheet and optimize items from the
        /// used sheets, the other items from the document's elements, each counted for every
        /// visible linked instance and the batch quantity.
        /// </summary>
        private void CreateCalculation(List<Sheet2D> sheets)
        {
            OptimizeConfiguration cfg = m_CommonConfiguration.OptimizeConfiguration;
            // The same batch quantity that Run received, read again from the numeric box.
            int quantity = (int)this.nudQuantity.Value;

            List<CalculationItemSheet> sheetItems = new List<CalculationItemSheet>();
            foreach (Sheet2D sheet in sheets)
            {
                // Used sheets are grouped by raw material. The first sheet of a material creates
                // the item and each further one adds 1. Example: sheets A, A, B give two items,
                // with A raised once.
                CalculationItemSheet sheetItem = sheetItems.Find(s => s.OptimizeSheet.RawMaterial == sheet.RawMaterial);
                if (sheetItem == null)
                {
                    sheetItems.Add(new CalculationItemSheet(sheet));
                }
                else
                {
                    sheetItem.AddQuantity(1);
                }
            }

            List<CalculationItemEdgband> edgebandItems = new List<CalculationItemEdgband>();
            List<CalculationItemCnc> cncItems = new List<CalculationItemCnc>();
            List<CalculationItemPurchase> purchaseItems = new List<CalculationItemPurchase>();
            List<CalculationItemProduction> productionItems = new List<CalculationItemProduction>();
            List<CalculationItemSheetmetal> sheetmetalItems = new List<CalculationItemSheetmetal>();
            OKEQuery.OKEQuery okeQuery = new OKEQuery.OKEQuery();
            // Reached only when sheets exist, which means the scene gave elements to Run.
            foreach (IZElement izElement in GetElements())
            {
                // Each element counts once per linked instance times the batch. Example: 2
                // instances and quantity 5 give 10.
                int count = Utility.GetLinkedQuantity(izElement) * quantity;
                bool assembly = izElement.Type == eZElementType.eZElementType_Assembly;
                // Any element that is not an assembly is read as a part for its BOM fields.
                string partNumber = assembly ? ((IZAssembly)izElement).BOMPartNumber : ((IZPart)izElement).BOMPartNumber;
                string description = assembly ? ((IZAssembly)izElement).BOMDescription : ((IZPart)izElement).BOMDescription;

                if (Utility.IsEdgeBandElement(izElement, cfg.CalroniaEdgebandingIds, m_CommonConfiguration))
                {
                    // L1 and L2 run along the part's length, W1 and W2 along its width; the length
                    // is switched as Optimize.Run switches it.
                    double[] boxes = Utility.CalculateSizeBoxes(izElement, false);
                    // Only the text "true", in any letter case, counts as switched.
                    bool switchLW = string.Equals(Utility.GetCustomParameter(izElement, Enumeration.Material.ictb_SwitchLW.ToString()), "true", StringComparison.OrdinalIgnoreCase);
                    List<EdgeBandItem> edgeBands = Utility.GetEdgeBand(izElement);
                    for (int i = 0; i < edgeBands.Count; i++)
                    {
                        string code = edgeBands[i].EdgeBand;
                        if (string.IsNullOrEmpty(code))
                        {
                            continue;
                        }

                        // Edges 0-1 use box value 0 and edges 2-3 use value 1; switching swaps
                        // them. Example: boxes 600 by 400 and count 10 give 6000 for L1 and 4000
                        // for W1, or 4000 and 6000 when switched.
                        double length = boxes[(i < 2) != switchLW ? 0 : 1] * count;
                        // Lengths are summed per edge band code across all elements.
                        CalculationItemEdgband edgebandItem = edgebandItems.Find(x => x.Material == code);
                        if (edgebandItem == null)
                        {
                            edgebandItems.Add(new CalculationItemEdgband(code, string.Empty, length, 0));
                        }
                        else
                        {
                            edgebandItem.Add(length);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(Utility.GetCustomParameter(izElement, Enumeration.Processes.ictb_Cnc.ToString())))
                {
                    // Counted once per element and shared by all its instances.
                    int featureCount = Utility.GetCncFeatureCount(izElement, okeQuery);
                    // One item per counted instance, so a count of 10 adds 10 equal CNC items.
                    for (int i = 0; i < count; i++)
                    {
                        cncItems.Add(new CalculationItemCnc(izElement, featureCount));
                    }
                }

                // An element is either purchased or produced, never both. The purchase test wins
                // when both apply.
                if (Utility.IsPurchaselement(izElement, m_CommonConfiguration))
                {
                    // Purchase items merge only when both part number and description match.
                    CalculationItemPurchase purchaseItem = purchaseItems.Find(x => x.PartNumber == partNumber && x.PartDiscription == description);
                    if (purchaseItem == null)
                    {
                        // New purchase items get the configured default price.
                        purchaseItems.Add(new CalculationItemPurchase(partNumber, description, count, cfg.DefaultPurchasePrice));
                    }
                    else
                    {
                        purchaseItem.AddQuantity(count);
                    }
                }
                else if (!string.IsNullOrEmpty(Utility.GetCustomParameter(izElement, Enumeration.Processes.ictb_CalroniaProduct.ToString())))
                {
                    // A product made in house; no setting holds its price.
                    CalculationItemProduction productionItem = productionItems.Find(x => x.PartNumber == partNumber && x.PartDiscription == description);
                    if (productionItem == null)
                    {
                        productionItems.Add(new CalculationItemProduction(partNumber, description, count, 0));
                    }
                    else
                    {
                        productionItem.AddQuantity(count);
                    }
                }

                // Checked independently of the branches above, with one item per element and no
                // merging.
                if (izElement.Type == eZElementType.eZElementType_SheetMetal)
                {
                    sheetmetalItems.Add(new CalculationItemSheetmetal(izElement.Name, Utility.GetMaterial(izElement, m_CommonConfiguration), count));
                }
            }

            // Optimize items are built one per sheet without grouping, unlike the sheet items
            // above.
            Calculation calculation = new Calculation(m_IZBaseApp.ActiveDoc.Name, quantity, m_CommonConfiguration, edgebandItems, cncItems, purchaseItems, productionItems,
                sheets.Select(s => new CalculationItemOptimize(s)).ToList(), sheetItems, sheetmetalItems);

            if (cfg.CreateCalculationXml)
            {
                // The file name comes from the calculation's description, with characters invalid
                // in file names replaced, plus "_Calculation.xml".
                string path = Path.Combine(cfg.ResultOutputFolder, Utility.ReplaceInvalidCharactersFileName(calculation.Description) + "_Calculation.xml");
                // Creates the output folder if it is missing; an existing folder is left as it is.
                Directory.CreateDirectory(cfg.ResultOutputFolder);
                Serializer.Save(calculation, path);
                // Replaces the folder text set in ShowResults with the full file path.
                this.toolStripStatusLabel1.Text = Resources.ResultSavedTo + " " + path;
            }

            if (cfg.CreateCalculationSummary)
            {
                // Cleared so repeated runs do not stack rows.
                this.dgvCalculation.Rows.Clear();
                // Each row is a label and a value, and the order here is the order shown.
                this.dgvCalculation.Rows.Add(Resources.Date, calculation.Date);
                this.dgvCalculation.Rows.Add(Resources.User, calculation.User);
                this.dgvCalculation.Rows.Add(Resources.TimeCutting, calculation.CuttingTimeTotal);
                this.dgvCalculation.Rows.Add(Resources.CostsCutting, calculation.CuttingCosts);
                this.dgvCalculation.Rows.Add(Resources.CostsCuttingMaterial, calculation.CuttingCostsMaterial);
                this.dgvCalculation.Rows.Add(Resources.TotalCostsCutting, calculation.CuttingCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimeSheetmetalCutting, calculation.SheetmetalCuttingTimeTotal);
                this.dgvCalculation.Rows.Add(Resources.CostsSheetmetalCutting, calculation.SheetmetalCuttingCosts);
                this.dgvCalculation.Rows.Add(Resources.CostsSheetmetalCuttingMaterial, calculation.SheetmetalCostsCuttingMaterial);
                this.dgvCalculation.Rows.Add(Resources.TotalCostsSheetmetalCutting, calculation.SheetmetalCuttingCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimeEdgebanding, calculation.EdgebandingTimeTotal);
                this.dgvCalculation.Rows.Add(Resources.CostsEdgebanding, calculation.CostsEdgebanding);
                this.dgvCalculation.Rows.Add(Resources.CostsEdgebandingMaterial, calculation.EdgebandingCostsMaterial);
                this.dgvCalculation.Rows.Add(Resources.TotalCostsEdgebanding, calculation.EdgebandingCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimeCnc, calculation.CncTimeTotal);
                this.dgvCalculation.Rows.Add(Resources.CostsCnc, calculation.CncCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimeSheetmetalBending, calculation.SheetmetalBendingTimeTotal);
                this.dgvCalculation.Rows.Add(Resources.CostsSheetmetalBending, calculation.SheetmetalBendingCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimeAssembly, calculation.AssemblyTimeTotal);
                this.dgvCalculation.Rows.Add(Resources.CostsAssembly, calculation.AssemblyCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TotalPurchageItemCosts, calculation.PurchaseItemsCostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimeTotal, calculation.TimeTotal);
                this.dgvCalculation.Rows.Add(Resources.TotalCosts, calculation.CostsTotal);
                this.dgvCalculation.Rows.Add(Resources.TimePerItem, calculation.TimeTotalPerItem);
                this.dgvCalculation.Rows.Add(Resources.CostsPerItem, calculation.CostsTotalPerItem);
            }
        }

        private void dgvOptimizedSheets_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty, and then the picture is cleared.
            Sheet2D sheet = this.dgvOptimizedSheets.CurrentRow == null ? null : this.dgvOptimizedSheets.CurrentRow.DataBoundItem as Sheet2D;
            this.picLayout.Image = sheet == null ? null : sheet.Layout;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes the form without further action, whether or not a run took place.
            this.Close();
        }
    }
}
