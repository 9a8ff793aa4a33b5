/*
 * Bundles the outcome of a one-dimensional run: the cut bars, the parts placed on them, the parts
 * that could not be placed, and optional cost settings. Summary groups the bars by raw material
 * and totals usage, cutting length and part counts for each group. Only when cost settings were
 * given does it go on to derive cutting time and costs. Enumerating the result walks the bar list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Calronia.Optimize
{
    public class Result1D : IEnumerable
    {
        private OptimizeBarList1D m_OptimizeBarList;
        private OptimizePartList1D m_PartListOptimized;
        private OptimizePartList1D m_PartListNotOptimized;
        private CostPriceSettings m_CostPriceSettings;

        /// <summary>
        /// Keeps the passed references as they are; costPriceSettings may be null, in which case
        /// Summary skips every cost figure.
        /// </summary>
        public Result1D(OptimizeBarList1D OptimizeBarList, OptimizePartList1D partListOptimized, OptimizePartList1D partListNotOptimized, CostPriceSettings costPriceSettings)
        {
            m_OptimizeBarList = OptimizeBarList;
            m_PartListOptimized = partListOptimized;
            m_PartListNotOptimized = partListNotOptimized;
            m_CostPriceSettings = costPriceSettings;
        }

        public OptimizeBarList1D OptimizeBarList
        {
            get { return m_OptimizeBarList; }
        }

        public OptimizePartList1D PartListOptimized
        {
            get { return m_PartListOptimized; }
        }

        public OptimizePartList1D PartListNotOptimized
        {
            get { return m_PartListNotOptimized; }
        }

        /// <summary>
        /// Get a summary per raw material with quantity, usage, cutting time and costs
        /// </summary>
        public List<OptimizeSummary1D> Summary()
        {
            List<OptimizeSummary1D> summary = new List<OptimizeSummary1D>();
            OptimizeSummary1D oSummary = new OptimizeSummary1D();
            bool add = false;

            // First pass: each bar either joins an existing group or opens a new one, so groups
            // appear in the order they first occur.
            for (int i = 0; i < OptimizeBarList.List.Count; i++)
            {
                add = false;

                for (int j = 0; j < summary.Count; j++)
                {
                    // The first test compares RawMaterial references, so only bars that share the
                    // same RawMaterial object are grouped together; the dimension tests then
                    // compare rounded sizes.
                    if (OptimizeBarList.List[i].RawMaterial == summary[j].Bar.RawMaterial && //Same material
                        OptimizeBarList.List[i].RawMaterial.Length == summary[j].Bar.RawMaterial.Length && //Same length
                        OptimizeBarList.List[i].RawMaterial.Width == summary[j].Bar.RawMaterial.Width && //Same width
                        OptimizeBarList.List[i].RawMaterial.Thickness == summary[j].Bar.RawMaterial.Thickness)
                    {
                        // oSummary is used after this inner loop, so it must point at the matched
                        // group before the totals below are added.
                        oSummary = summary[j];
                        oSummary.Quantity += 1;
                        add = true;
                        break;
                    }
                }

                if (add == false)
                {
                    oSummary = new OptimizeSummary1D();
                    summary.Add(oSummary);
                    oSummary.Bar = OptimizeBarList.List[i];
                    oSummary.Quantity = 1;
                }

                // Summed here and divided by Quantity in the second pass, which gives the average
                // per bar.
                oSummary.NetUsage = oSummary.NetUsage + (decimal)OptimizeBarList.List[i].SurfaceCovered;
                oSummary.CuttingLength = oSummary.CuttingLength + (decimal)OptimizeBarList.List[i].CuttingLength;
                oSummary.PartsOptimized += OptimizeBarList.List[i].OptimizePartList.List.Count;
                // Assigned rather than added: every group gets the total count of unplaced parts,
                // not a share for its own material.
                oSummary.PartsNotOptimized = this.PartListNotOptimized.List.Count;
            }

            decimal cuttingTime = 0;
            for (int i = 0; i < summary.Count; i++)
            {
                // Each group has a Quantity of at least 1, so this average never divides by zero.
                summary[i].NetUsage = summary[i].NetUsage / summary[i].Quantity;
                if (m_CostPriceSettings != null)
                {
                    //Calculate price only if setting entered
                    cuttingTime = (decimal)(m_CostPriceSettings.SetupTimeSheet * summary[i].Quantity);
                    // Setup time per bar times the bar count, plus cutting length over speed times
                    // 60, all taken as minutes and then divided by 60. For example, setup 5 with 3
                    // bars gives 15, length 12 at speed 6 gives 120, total 135, so CuttingTime is
                    // 2.25 and CuttingCosts is 2.25 times CostRate.
                    cuttingTime += summary[i].CuttingLength / (decimal)m_CostPriceSettings.CuttingSpeed * 60;//minutes
                    summary[i].CuttingTime = cuttingTime / 60;
                    summary[i].CuttingCosts = (cuttingTime / 60) * m_CostPriceSettings.CostRate;
                    // Adds the cost of one raw material per group, because the group has just been
                    // built; the MaterialCosts setter multiplies it by Quantity.
                    summary[i].MaterialCosts += summary[i].Bar.RawMaterial.Costs;
                }
            }
            return summary;
        }

        public bool AllPartsOptimize
        {
            get
            {
                // A null list counts the same as an empty one; both report that every part was
                // placed.
                if (m_PartListNotOptimized == null || m_PartListNotOptimized.List.Count == 0)
                    return true;

                return false;
            }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumerating the result walks through the cut bars.
            return m_OptimizeBarList.GetEnumerator();
        }

        #endregion IEnumerable Members
    }
}
