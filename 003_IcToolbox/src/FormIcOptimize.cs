/*
 * Optimizes the cutting parts of the active scene on stock sheets. When the form loads, the sheet
 * list gets one row per material of the parts to optimize, filled from the default sheet (or sheet
 * metal) settings; the user can edit it. A click on the optimize button hands the scene's elements,
 * the sheet list and the quantity to Utilities.Optimize.Run, which blocks until its results event.
 * The results show the used sheets with the selected sheet's layout, the parts not optimized and
 * the summary.
 */
using Calronia.Optimize;
using Calronia.Optimize.Enumeration;
using IcToolbox.Configuration;
using IcToolbox.Properties;
using IcToolbox.Utilities;
using interop.ICApiIronCAD;
using System;
using System.Collections.Generic;
using System.Data;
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

        /// <summary> Kept for the calculation. </summary>
        private bool m_EnableCalculation;

        /// <summary> The sheet list, read by Optimize.Run by column index. </summary>
        private DataTable m_SheetTable;

        /// <summary> Results of the last run. </summary>
        private List<Result2D> m_Results;

        //- Constructor

        public FormIcOptimize()
        {
            this.InitializeComponent();
        }

        public FormIcOptimize(IZBaseApp izBaseApp, CommonConfiguration commonConfiguration, bool enableCalculation)
            : this()
        {
            this.m_IZBaseApp = izBaseApp;
            this.m_CommonConfiguration = commonConfiguration;
            this.m_EnableCalculation = enableCalculation;

            // Columns 0-8 as GetOptimizationSheets reads them; 7 is not read.
            m_SheetTable = new DataTable();
            m_SheetTable.Columns.Add("Material", typeof(string));
            m_SheetTable.Columns.Add("Length", typeof(decimal));
            m_SheetTable.Columns.Add("Width", typeof(decimal));
            m_SheetTable.Columns.Add("Thickness", typeof(decimal));
            m_SheetTable.Columns.Add("Quantity", typeof(int));
            m_SheetTable.Columns.Add("Manual", typeof(int));
            m_SheetTable.Columns.Add("Price", typeof(decimal));
            m_SheetTable.Columns.Add("Unused", typeof(object));
            m_SheetTable.Columns.Add("Type", typeof(RawMaterialType));
            this.bsSheetList.DataSource = m_SheetTable;
        }

        /// <summary> The elements of the active scene, or null without one. </summary>
        private List<IZElement> GetElements()
        {
            IZSceneDoc izSceneDoc = m_IZBaseApp.ActiveDoc as IZSceneDoc;
            return izSceneDoc == null ? null : Utility.GetElementList(izSceneDoc, false, false, m_CommonConfiguration);
        }

        private void FormIcOptimize_Load(object sender, EventArgs e)
        {
            if (m_CommonConfiguration == null)
            {
                this.btnOptimize.Enabled = false;
                return;
            }

            this.grpSummary.Visible = m_CommonConfiguration.OptimizeConfiguration.ShowOptimizeSummary;
            this.dgvSheetList.Columns[7].Visible = false;

            // The table keeps the type as its number; the user picks it by name.
            this.dgvSheetList.Columns.RemoveAt(8);
            this.dgvSheetList.Columns.Add(new DataGridViewComboBoxColumn
            {
                DataPropertyName = "Type",
                HeaderText = "Type",
                DataSource = Enum.GetValues(typeof(RawMaterialType)).Cast<RawMaterialType>().Select(t => new { Value = (int)t, Name = t.ToString() }).ToList(),
                ValueMember = "Value",
                DisplayMember = "Name"
            });

            OptimizeConfiguration cfg = m_CommonConfiguration.OptimizeConfiguration;
            foreach (IZElement izElement in GetElements() ?? new List<IZElement>())
            {
                string material = Utility.GetMaterial(izElement, m_CommonConfiguration);
                if (!Utility.IsOptimizeElement(izElement, cfg.CalroniaCuttingIds, m_CommonConfiguration) || m_SheetTable.Select().Any(r => (string)r[0] == material))
                {
                    continue;
                }

                bool sheetMetal = izElement.Type == eZElementType.eZElementType_SheetMetal;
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
            this.dgvSheetList.EndEdit();

            // A list without any sheet in stock has nothing to cut from.
            if (m_SheetTable.Rows.Count > 0 && !m_SheetTable.Select().Any(r => r[4] is int && (int)r[4] > 0))
            {
                MessageBox.Show(Resources.ValidSheetQuantity, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            m_Results = null;
            IcToolbox.Utilities.Optimize optimize = new IcToolbox.Utilities.Optimize();
            optimize.ProcessOptimizeResultsEvent += Optimize_ProcessOptimizeResultsEvent;
            optimize.Run(GetElements(), this.bsSheetList, m_CommonConfiguration, (int)this.nudQuantity.Value);
            optimize.ProcessOptimizeResultsEvent -= Optimize_ProcessOptimizeResultsEvent;

            ShowResults();
        }

        private void Optimize_ProcessOptimizeResultsEvent(object sender, IcToolbox.Utilities.Optimize.OptimisationProcessResultEventArgs e)
        {
            m_Results = e.result;
        }

        private void ShowResults()
        {
            List<Result2D> results = m_Results ?? new List<Result2D>();
            List<Sheet2D> sheets = results.SelectMany(r => r.OptimizeSheetList.List).ToList();

            this.picLayout.Image = null;
            this.dgvOptimizedSheets.DataSource = sheets;
            if (this.dgvOptimizedSheets.Columns.Contains("Layout"))
            {
                this.dgvOptimizedSheets.Columns["Layout"].Visible = false;
            }
            this.dgvNotOptimizedParts.DataSource = results.SelectMany(r => r.PartListNotOptimized.List)
                .Select(p => new { Part = p.Part.PartName, p.Part.Material, p.Part.Length, p.Part.Width, Quantity = p.OptimizeQuantity }).ToList();
            this.dgvSummary.DataSource = results.SelectMany(r => r.Summary()).ToList();
            dgvOptimizedSheets_SelectionChanged(this, EventArgs.Empty);

            OptimizeConfiguration cfg = m_CommonConfiguration.OptimizeConfiguration;
            this.toolStripStatusLabel1.Text = sheets.Count > 0 && cfg.ResultLayoutToDisk ? Resources.ResultSavedTo + " " + cfg.ResultOutputFolder : string.Empty;

            if (sheets.Count == 0)
            {
                MessageBox.Show(Resources.NoPartsOptimized, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dgvOptimizedSheets_SelectionChanged(object sender, EventArgs e)
        {
            Sheet2D sheet = this.dgvOptimizedSheets.CurrentRow == null ? null : this.dgvOptimizedSheets.CurrentRow.DataBoundItem as Sheet2D;
            this.picLayout.Image = sheet == null ? null : sheet.Layout;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
