/*
 * Holds the outcome of a two-dimensional run: the sheets used, the placed parts, the unplaced
 * parts and optional cost settings. Summary groups sheets that share a RawMaterial object and have
 * matching rounded dimensions, then sums cutting length, covered surface and placed-part counts
 * for each group. When cost settings exist, it turns cutting length into time and costs, with
 * separate setup time, speed and rate for sheet metal. Enumerating the result walks the sheets.
 */
using System.Collections;
using System.Collections.Generic;
using Calronia.Optimize.Enumeration;

namespace Calronia.Optimize
{
    public class Result2D : IEnumerable
    {
        private OptimizeSheetList2D m_OptimizeSheetList;
        private OptimizePartList2D m_PartListOptimized;
        private OptimizePartList2D m_PartListNotOptimized;
        private CostPriceSettings m_CostPriceSettings;

        /// <summary>
        /// Stores the references as passed; a null costPriceSettings turns off every cost
        /// calculation in Summary.
        /// </summary>
        public Result2D(OptimizeSheetList2D OptimizeSheetList, OptimizePartList2D partListOptimized, OptimizePartList2D partListNotOptimized, CostPriceSettings costPriceSettings)
        {
            m_OptimizeSheetList = OptimizeSheetList;
            m_PartListOptimized = partListOptimized;
            m_PartListNotOptimized = partListNotOptimized;
            m_CostPriceSettings = costPriceSettings;
        }

        public OptimizeSheetList2D OptimizeSheetList
        {
            get { return m_OptimizeSheetList; }
        }

        public OptimizePartList2D PartListOptimized
        {
            get { return m_PartListOptimized; }
        }

        public OptimizePartList2D PartListNotOptimized
        {
            get { return m_PartListNotOptimized; }
        }

        public List<OptimizeSummary2D> Summary()
        {
            List<OptimizeSummary2D> summary = new List<OptimizeSummary2D>();
            OptimizeSummary2D oSummary = new OptimizeSummary2D();
            bool add = false;

            // Each sheet is checked against every existing group, and groups keep the order in
            // which they first occur.
            for (int i = 0; i < this.OptimizeSheetList.List.Count; i++)
            {
                add = false;

                for (int j = 0; j < summary.Count; j++)
                {
                    // Grouping needs the very same RawMaterial object as well as equal rounded
                    // length, width and thickness.
                    if (OptimizeSheetList.List[i].RawMaterial == summary[j].Sheet.RawMaterial && //Same material
                        OptimizeSheetList.List[i].RawMaterial.Length == summary[j].Sheet.RawMaterial.Length && //Same length
                        OptimizeSheetList.List[i].RawMaterial.Width == summary[j].Sheet.RawMaterial.Width && //Same width
                        OptimizeSheetList.List[i].RawMaterial.Thickness == summary[j].Sheet.RawMaterial.Thickness)
                    {
                        oSummary = summary[j];
                        oSummary.Quantity += 1;
                        add = true;
                        break;
                    }
                }

                if (add == false)
                {
                    oSummary = new OptimizeSummary2D();
                    summary.Add(oSummary);
                    oSummary.Sheet = OptimizeSheetList.List[i];
                    oSummary.Quantity = 1;
                }

                // Sheet2D.CuttingLength is already divided by 1000 and rounded to two places, so
                // this sum adds rounded per-sheet values.
                oSummary.CuttingLength = oSummary.CuttingLength + (decimal)OptimizeSheetList.List[i].CuttingLength;
                // SurfaceCovered is also rounded to two places for each sheet before it is summed.
                oSummary.NetUsage = oSummary.NetUsage + (decimal)OptimizeSheetList.List[i].SurfaceCovered;
                oSummary.PartsOptimized += OptimizeSheetList.List[i].OptimizePartList.List.Count;
                // Assigned rather than added, so every group shows the total number of unplaced
                // parts.
                oSummary.PartsNotOptimized = this.PartListNotOptimized.List.Count;
            }

            decimal cuttingTime = 0;
            for (int i = 0; i < summary.Count; i++)
            {
                // The summed surface covered of the group becomes its average per sheet.
                summary[i].NetUsage = summary[i].NetUsage / summary[i].Quantity;
                if (m_CostPriceSettings != null)
                {
                    //Calculate price only if setting entered; a sheet-metal sheet has its own rates
                    bool sheetMetal = summary[i].Sheet.RawMaterial.RawMaterialType == RawMaterialType.SheetMetal;
                    // Sheet metal is detected from the group's first sheet; every other kind,
                    // Unknown included, uses the general setup time, speed and rate.
                    cuttingTime = (decimal)((sheetMetal ? m_CostPriceSettings.SetupTimeSheetSheetMetal : m_CostPriceSettings.SetupTimeSheet) * summary[i].Quantity);
                    // Example: setup 4 with 2 sheets gives 8, and 25 of cutting length at
                    // sheet-metal speed 10 adds 25 / 10 * 60 = 150, total 158 minutes, so
                    // CuttingTime is about 2.63.
                    cuttingTime += summary[i].CuttingLength / (decimal)(sheetMetal ? m_CostPriceSettings.CuttingSpeedSheetmetal : m_CostPriceSettings.CuttingSpeed) * 60; //minutes
                    summary[i].CuttingTime = cuttingTime / 60;
                    // Costs use the same division from minutes to hours and the rate that matches
                    // the chosen kind.
                    summary[i].CuttingCosts = (cuttingTime / 60) * (sheetMetal ? m_CostPriceSettings.CostRateSheetMetal : m_CostPriceSettings.CostRate);
                    // Adds the cost of one sheet's raw material per group; the MaterialCosts
                    // setter multiplies it by Quantity.
                    summary[i].MaterialCosts += summary[i].Sheet.RawMaterial.Costs;
                }
            }
            return summary;
        }

        public bool AllPartsOptimize
        {
            get
            {
                // A null list is treated like an empty one, so both report that every part was
                // placed.
                if (m_PartListNotOptimized == null || m_PartListNotOptimized.List.Count == 0)
                    return true;

                return false;
            }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_OptimizeSheetList.GetEnumerator();
        }

        #endregion IEnumerable Members
    }
}
