/*
 * Computes time and cost estimates for a batch of manufactured items from lists of calculation
 * items and shared configuration rates. The constructor stores the lists and the configuration,
 * and every other value is produced on read by getters that take rates, speeds and setup times
 * from CommonConfiguration.OptimizeConfiguration. Most processes (sheet cutting, sheet-metal
 * cutting, edge banding, CNC, bending) follow one pattern: a time getter sums a one-off setup,
 * per-item change times and run times, divides by 60 and rounds up, and a cost getter multiplies a
 * rate by that time and rounds to two places. TimeTotal and CostsTotal add the per-process
 * results, and the per-item variants divide them by Quantity. Every setter shown throws, and four
 * time getters keep their first nonzero result in a field and reuse it on later reads.
 */
using IcToolbox.Configuration;
using IcToolbox.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Security.Principal;
using System.Xml.Serialization;

using OptimizeEnumeration = Calronia.Optimize.Enumeration;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Holds one calculation: the inputs passed to the constructor plus the configuration, with
    /// every result computed in getters. Cached time totals are fixed after their first nonzero
    /// read, so changes to the shared lists or configuration after that point do not reach them,
    /// while the non-cached sums always reflect the current list contents.
    /// </summary>
    public class Calculation
    {
        #region Fields
        /// <summary>
        /// Source of every rate, setup time and speed used below; stored by reference from the
        /// constructor and never replaced afterwards.
        /// </summary>
        CommonConfiguration     m_CommonConfiguration;
        /// <summary>
        /// The item lists are stored as passed, not copied, so changes the caller later makes to
        /// them show up in every getter that does not cache its result.
        /// </summary>
        List<CalculationItemEdgband> m_CalculationItemEdgband;
        List<CalculationItemCnc> m_CalculationItemCnc;
        List<CalculationItemPurchase> m_CalculationItemPurchase;
        List<CalculationItemProduction> m_CalculationItemProduction;
        List<CalculationItemOptimize> m_CalculationItemOptimize;
        List<CalculationItemOptimize> m_CalculationItemSheetmetalOptimize;
        List<CalculationItemSheet> m_CalculationItemSheet;
        List<CalculationItemSheetmetal> m_CalculationItemSheetmetal;
        /// <summary>
        /// Divisor for the per-item totals; a value of zero makes TimeTotalPerItem and
        /// CostsTotalPerItem throw DivideByZeroException.
        /// </summary>
        int m_Quantity;
        string m_Description;

        /// <summary>
        /// Cache for CuttingTimeTotal: zero means not yet computed; after the first nonzero result
        /// it holds the unrounded value already divided by 60.
        /// </summary>
        decimal m_CuttingTimeTotal;
        /// <summary>
        /// Cache for SheetmetalCuttingTimeTotal, following the same zero-means-uncomputed rule.
        /// </summary>
        decimal m_SheetmetalCuttingTimeTotal;
        /// <summary>
        /// Cache for EdgebandingTimeTotal, following the same rule as the cutting caches.
        /// </summary>
        decimal m_TotalTimeEdgebanding;
        decimal m_EdgebandingTotalLength;   // in m
        decimal m_CncTimeTotal;
        /// <summary>
        /// Cache for SheetmetalBendingTimeTotal, following the same rule as the cutting caches.
        /// </summary>
        decimal m_SheetmetalBendingTimeTotal;
        /// <summary>
        /// Running sum for PurchaseItemsCostsTotal; the getter resets it to zero before summing, so
        /// nothing carries over between reads.
        /// </summary>
        decimal m_PurchaseItemsCostsTotal;
        /// <summary>
        /// Running sum for ProductionItemsCostsTotal, reset to zero at the start of each read.
        /// </summary>
        decimal m_ProductionItemsCostsTotal;
        /// <summary>
        /// Running sum for AssemblyOptimizelItemsTimeTotal, reset to zero at the start of each read
        /// and holding the value before division by 60.
        /// </summary>
        decimal m_AssemblyOptimizelItemsTimeTotal;
        /// <summary>
        /// Running sum for AssemblyPurchaseItemsTimeTotal, reset at the start of each read like the
        /// other scratch fields.
        /// </summary>
        decimal m_AssemblyPurchaseItemsTimeTotal;
        #endregion

        /// <summary>
        /// Leaves the configuration, lists, description and quantity unset, so on an instance built
        /// only with this constructor the getters that read the configuration or iterate a list
        /// throw NullReferenceException.
        /// </summary>
        public Calculation()
        {
            // Zero marks each time cache as not yet computed, which the cached getters test before
            // doing any work.
            m_CuttingTimeTotal       = 0;
            m_TotalTimeEdgebanding   = 0;
            m_CncTimeTotal           = 0;
            m_SheetmetalBendingTimeTotal = 0;
        }
        /// <summary>
        /// Runs the parameterless constructor first to reset the time caches, then stores each
        /// argument by reference without null checks; a null list makes the getters that iterate it
        /// throw.
        /// </summary>
        public Calculation(string description,
            int quantity, 
            CommonConfiguration commonConfiguration,  
            List<CalculationItemEdgband> calculationItemEdgband,
            List<CalculationItemCnc> calculationItemCnc,
            List<CalculationItemPurchase> calculationItemPurchase,
            List<CalculationItemProduction> calculationItemProduction,
            List<CalculationItemOptimize> calculationItemOptimize,
            List<CalculationItemSheet> calculationItemSheet,
            List<CalculationItemSheetmetal> calculationItemSheetmetalBend
            ) :this()
        {
            m_Description              = description;
            m_Quantity                 = quantity;    
            m_CommonConfiguration      = commonConfiguration;
            m_CalculationItemEdgband   = calculationItemEdgband;
            m_CalculationItemCnc       = calculationItemCnc;
            m_CalculationItemPurchase  = calculationItemPurchase;
            m_CalculationItemProduction  = calculationItemProduction;
            m_CalculationItemOptimize  = calculationItemOptimize;
            m_CalculationItemSheet     = calculationItemSheet;
            // The bend-list parameter becomes the bending input read by
            // SheetmetalBendingTimeTotal.
            m_CalculationItemSheetmetal = calculationItemSheetmetalBend;
        }

        #region CalculationData
        /// <summary>
        /// XmlSerializer writes only properties that have both a public getter and setter, so a
        /// throwing setter lets a value appear in serialized output while any assignment to it,
        /// deserialization included, throws NotImplementedException.
        /// </summary>
        public string  Description      { get { return m_Description; } set { throw new System.NotImplementedException("Set Description not implemented"); } }
        public int     Quantity         { get { return m_Quantity; } set { throw new System.NotImplementedException("Set Quantity not implemented"); } }
        /// <summary>
        /// Reads the Windows account name of the current identity on every access rather than
        /// storing it, so the value depends on who reads the calculation, not on who built it.
        /// </summary>
        public string  User             { get { return System.Security.Principal.WindowsIdentity.GetCurrent().Name; } set { throw new System.NotImplementedException("Set User not implemented"); } }
        /// <summary>
        /// Evaluated on every read from the local clock using the current culture's short date
        /// pattern; no date is stored with the calculation.
        /// </summary>
        public string  Date             { get { return DateTime.Now.ToShortDateString(); } set { throw new System.NotImplementedException("Set Date not implemented"); } }
        #endregion

        #region RepeatedPartItems
        /// <summary>
        /// XmlIgnore keeps this input list, the configuration and the optimize list out of XML
        /// output, while ItemsSheet, which has a setter, is written as a derived list.
        /// </summary>
        [XmlIgnore]
        public List<CalculationItemSheet>       CalculationItemSheet        { get { return m_CalculationItemSheet; } }
        [XmlIgnore]
        public CommonConfiguration              CommonConfiguration         { get { return m_CommonConfiguration; } }
        [XmlIgnore]
        public List<CalculationItemOptimize>    CalculationItemOptimize     { get { return m_CalculationItemOptimize; } }

        /// <summary>
        /// Builds a new list on each read, one ItemSheet per sheet item, so editing the returned
        /// list has no effect on the calculation.
        /// </summary>
        public List<ItemSheet> ItemsSheet
        {
            get
            {
                List<ItemSheet> itemsSheet = new List<ItemSheet>();

                // build items sheet
                for (int i = 0; i < m_CalculationItemSheet.Count; i++)
                {
                    // The sheet name is whatever the raw material's ToString returns.
                    string itemName = m_CalculationItemSheet[i].OptimizeSheet.RawMaterial.ToString();

                    // Length, width and price come from the raw material, while the quantity comes
                    // from the calculation item itself.
                    ItemSheet itemSheet = new ItemSheet(itemName, 
                        m_CalculationItemSheet[i].OptimizeSheet.RawMaterial.Length, m_CalculationItemSheet[i].OptimizeSheet.RawMaterial.Width, 
                        m_CalculationItemSheet[i].Quantity, m_CalculationItemSheet[i].OptimizeSheet.RawMaterial.Price);

                    itemsSheet.Add(itemSheet);
                }

                return itemsSheet;
            }
            set { throw new System.NotImplementedException("Set ItemsSheet not implemented"); }
        }     
        /// <summary>
        /// Setup values are read straight from the configuration on each access; only the computed
        /// time totals are cached.
        /// </summary>
        public decimal      CuttingTimeSetup                            { get { return m_CommonConfiguration.OptimizeConfiguration.CuttingTimeSetup; } set { throw new System.NotImplementedException("Set CuttingTimeSetup not implemented"); } }
        public decimal      CuttingSheetChangeTimeSetup                 { get { return m_CommonConfiguration.OptimizeConfiguration.CuttingSheetChangeTimeSetup; } set { throw new System.NotImplementedException("Set CuttingSheetChangeTimeSetup not implemented"); } }
        /// <summary>
        /// Sums the setup once, a change time and a run time per SheetWood item, divides by 60 and
        /// rounds up. With setup 600, change 120 and SheetWood items of CuttingLength 1200 and 600
        /// at speed 20: 120 + 3600 + 120 + 1800 + 600 = 6240, divided by 60 is 104, returned as
        /// 104.
        /// </summary>
        public decimal      CuttingTimeTotal
        {
            get
            {
                // A positive cached value skips the loop entirely, so later edits to the optimize
                // list or configuration are not seen; a computed total of zero is never cached and
                // is recomputed on every read.
                if (m_CuttingTimeTotal > 0)
                    return Math.Ceiling(m_CuttingTimeTotal);

                int setupTime = 0;
                // Only items whose raw material is SheetWood count. Each one adds a change time
                // plus its cutting time. For example, CuttingLength 1200 at speed 20 gives 1200 /
                // 20 * 60 = 3600.
                for (int i = 0; i < this.CalculationItemOptimize.Count; i++)
                {
                    var optimizeSheet = this.CalculationItemOptimize[i].OptimizeSheet;
                    if (optimizeSheet.RawMaterial.RawMaterialType == OptimizeEnumeration.RawMaterialType.SheetWood)
                    {
                        // The setup time is taken from the first SheetWood item only and is added
                        // once after the loop. If there are no SheetWood items, no setup time is
                        // added.
                        setupTime = setupTime == 0 ? m_CommonConfiguration.OptimizeConfiguration.CuttingTimeSetup : setupTime;
                        m_CuttingTimeTotal += (decimal)m_CommonConfiguration.OptimizeConfiguration.CuttingSheetChangeTimeSetup;
                        // A CuttingSpeed of zero makes this decimal division throw
                        // DivideByZeroException once any SheetWood item is present.
                        m_CuttingTimeTotal += ((decimal)optimizeSheet.CuttingLength / (decimal)m_CommonConfiguration.OptimizeConfiguration.CuttingSpeed * 60);
                    }
                }

                m_CuttingTimeTotal += setupTime;
                // Dividing in place means the cache holds the value after division, so the early
                // return above rounds up exactly the number this line produced.
                m_CuttingTimeTotal = m_CuttingTimeTotal / 60;

                return Math.Ceiling(m_CuttingTimeTotal);
            }
            set { throw new System.NotImplementedException("Set TotalTimeCutting not implemented"); }
        }
        public decimal      CuttingCostRate                             { get { return m_CommonConfiguration.OptimizeConfiguration.CuttingCostRate; } set { throw new System.NotImplementedException("Set CostRateCutting not implemented"); } }

        /// <summary>
        /// Multiplies the rate by the rounded-up time, so a partial unit is charged as a whole one:
        /// rate 1.25 and time 104 give 130.00.
        /// </summary>
        public decimal CuttingCosts { get { return Math.Round(this.CuttingCostRate * this.CuttingTimeTotal, 2); }
            set { throw new System.NotImplementedException("Set CuttingCosts not implemented"); } }
        /// <summary>
        /// Adds each SheetWood item's raw material Costs once, without multiplying by any quantity,
        /// and skips items of other types; sheets costing 45.10 and 30.25 give 75.35.
        /// </summary>
        public decimal CuttingCostsMaterial
        {
            get
            {
                decimal cuttingCostsMaterial = 0;
                for (int i = 0; i < m_CalculationItemOptimize.Count; i++)
                {
                    if (m_CalculationItemOptimize[i].OptimizeSheet.RawMaterial.RawMaterialType == OptimizeEnumeration.RawMaterialType.SheetWood)
                    {
                        cuttingCostsMaterial += m_CalculationItemOptimize[i].OptimizeSheet.RawMaterial.Costs;
                    }
                }
                // Math.Round with two digits uses banker's rounding by default, so a value of
                // 0.125 becomes 0.12 rather than 0.13.
                return Math.Round(cuttingCostsMaterial, 2);
            }
            set { throw new System.NotImplementedException("Set CuttingCostsMaterial not implemented"); }
        }
        /// <summary>
        /// Adds labour and material, each already rounded to two places, so the sum needs no
        /// further rounding.
        /// </summary>
        public decimal CuttingCostsTotal    { get { return CuttingCosts + CuttingCostsMaterial; } set { throw new System.NotImplementedException("Set CuttingCostsTotal not implemented"); } }
        #endregion

        #region OptimizeItemsSheetmetal
        [XmlIgnore]
        public List<CalculationItemOptimize>    CalculationItemSheetmetalOptimize               { get { return m_CalculationItemSheetmetalOptimize; } }
        public decimal                          SheetmetalCuttingTimeSetup                      { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingTimeSetup; } set { throw new System.NotImplementedException("Set SheetmetalCuttingTimeSetup not implemented"); } }
        public decimal                          SheetmetalCuttingSheetChangeTimeSetup           { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingSheetChangeTimeSetup; } set { throw new System.NotImplementedException("Set SheetmetalCuttingSheetChangeTimeSetup not implemented"); } }
        /// <summary>
        /// This uses the same caching and division by 60 as CuttingTimeTotal, but it selects
        /// SheetMetal raw materials from CalculationItemOptimize.
        /// m_CalculationItemSheetmetalOptimize is not read here.
        /// </summary>
        public decimal                          SheetmetalCuttingTimeTotal
        {
            get
            {
                // Uses the same cache rule as CuttingTimeTotal: a positive stored value is rounded
                // up and returned without rescanning the list.
                if (m_SheetmetalCuttingTimeTotal > 0)
                    return Math.Ceiling(m_SheetmetalCuttingTimeTotal);

                int setupTime = 0;
                // Scans the same optimize list as CuttingTimeTotal, so each item is counted by at
                // most one of the two totals, according to its raw material type.
                for (int i = 0; i < this.CalculationItemOptimize.Count; i++)
                {
                    var optimizeSheet = this.CalculationItemOptimize[i].OptimizeSheet;
                    if (optimizeSheet.RawMaterial.RawMaterialType == OptimizeEnumeration.RawMaterialType.SheetMetal)
                    {
                        // The setup time is taken from the first SheetMetal item and is added once
                        // after the loop. If there are no SheetMetal items, no setup time is added.
                        setupTime = setupTime == 0 ? m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingTimeSetup : setupTime;
                        m_SheetmetalCuttingTimeTotal += (decimal)m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingSheetChangeTimeSetup;
                        // For example, CuttingLength 900 at SheetmetalCuttingSpeed 30 adds 900 /
                        // 30 * 60 = 1800 before the final division by 60; a speed of zero throws
                        // DivideByZeroException.
                        m_SheetmetalCuttingTimeTotal += ((decimal)optimizeSheet.CuttingLength / (decimal)m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingSpeed * 60);
                    }
                }

                m_SheetmetalCuttingTimeTotal += setupTime;
                m_SheetmetalCuttingTimeTotal = m_SheetmetalCuttingTimeTotal / 60;

                return Math.Ceiling(m_SheetmetalCuttingTimeTotal);
            }
            set { throw new System.NotImplementedException("Set SheetmetalCuttingTimeTotal not implemented"); }
        }
        public decimal                          SheetmetalCuttingCostRate                       { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingCostRate; } set { throw new System.NotImplementedException("Set SheetmetalCostRateCutting not implemented"); } }
        /// <summary>
        /// Follows the same rate-times-rounded-time rule as CuttingCosts, using the sheet-metal
        /// rate and time.
        /// </summary>
        public decimal                          SheetmetalCuttingCosts                          { get { return Math.Round(this.SheetmetalCuttingCostRate * this.SheetmetalCuttingTimeTotal, 2); } set { throw new System.NotImplementedException("Set SheetmetalCuttingCosts not implemented"); } }
        /// <summary>
        /// This has the same rule as CuttingCostsMaterial, restricted to SheetMetal raw materials.
        /// </summary>
        public decimal                          SheetmetalCostsCuttingMaterial
        {
            get
            {
                decimal cuttingCostsMaterial = 0;
                for (int i = 0; i < m_CalculationItemOptimize.Count; i++)
                {
                    if (m_CalculationItemOptimize[i].OptimizeSheet.RawMaterial.RawMaterialType == OptimizeEnumeration.RawMaterialType.SheetMetal)
                    {
                        cuttingCostsMaterial += m_CalculationItemOptimize[i].OptimizeSheet.RawMaterial.Costs;
                    }
                }
                return Math.Round(cuttingCostsMaterial, 2);
            }
            set { throw new System.NotImplementedException("Set SheetmetalCostsCuttingMaterial not implemented"); }
        }
        /// <summary>
        /// Adds two values that are each already rounded to two places.
        /// </summary>
        public decimal                          SheetmetalCuttingCostsTotal                     { get { return SheetmetalCuttingCosts + SheetmetalCostsCuttingMaterial; } set { throw new System.NotImplementedException("Set SheetmetalCuttingCostsTotal not implemented"); } }
        #endregion

        #region EdgeBandingItems
        /// <summary>
        /// Returns the shared input list itself, not a copy.
        /// </summary>
        public List<CalculationItemEdgband> CalculationItemEdgband
        {
            get { return m_CalculationItemEdgband; }
            set { throw new System.NotImplementedException("Set CalculationItemEdgband not implemented"); }
        }
        /// <summary>
        /// Builds a fresh EdgeBandItem list on each read; each length is passed on as stored,
        /// without the division by 1000 used in the time and material sums.
        /// </summary>
        public List<EdgeBandItem> ItemsEdgeBand
        {
            get
            {
                // build items bands
                List<EdgeBandItem> itemsEdgeBand = new List<EdgeBandItem>();

                for (int i = 0; i < m_CalculationItemEdgband.Count; i++)
                {
                    // An item price of exactly zero falls back to DefaultEdgebandCost; Price 0
                    // with a default of 2.50 gives 2.50, while Price 1.80 is kept.
                    decimal Price = m_CalculationItemEdgband[i].Price == 0 ? m_CommonConfiguration.OptimizeConfiguration.DefaultEdgebandCost : m_CalculationItemEdgband[i].Price;

                    EdgeBandItem edgeBandItem = new EdgeBandItem(m_CalculationItemEdgband[i].Material, m_CalculationItemEdgband[i].Discription, (decimal)m_CalculationItemEdgband[i].Length, 0, 0, Price);
                    itemsEdgeBand.Add(edgeBandItem);
                }
                return itemsEdgeBand;
            }
            set { throw new System.NotImplementedException("Set EdgeBandItems not implemented"); }
        }
        public decimal      EdgebandingTimeSetup            { get { return m_CommonConfiguration.OptimizeConfiguration.EdgebandingTimeSetup; } set { throw new System.NotImplementedException("Set EdgebandingTimeSetup not implemented"); } }
        public decimal      EdgebandChangeTimeSetup { get { return m_CommonConfiguration.OptimizeConfiguration.EdgebandChangeTimeSetup; } set { throw new System.NotImplementedException("Set EdgebandChangeTimeSetup not implemented"); } }
        /// <summary>
        /// Sums the setup once, a change time per item and a run time per item, then divides by 60
        /// and rounds up. With setup 300, change 30, speed 10 and lengths 2000 and 1000: 300 + 60 +
        /// 12 + 6 = 378, divided by 60 is 6.3, returned as 7.
        /// </summary>
        public decimal      EdgebandingTimeTotal
        {
            get
            {
                // In the example above the cache holds 6.3, so repeat reads still return 7 without
                // rescanning.
                if (m_TotalTimeEdgebanding > 0)
                    return Math.Ceiling(m_TotalTimeEdgebanding);

                // The setup counts only when at least one item exists, so an empty list yields
                // zero time, which is never cached.
                m_TotalTimeEdgebanding = m_CalculationItemEdgband.Count > 0 ? (decimal)m_CommonConfiguration.OptimizeConfiguration.EdgebandingTimeSetup : 0;
                m_TotalTimeEdgebanding += (decimal)(m_CalculationItemEdgband.Count() * m_CommonConfiguration.OptimizeConfiguration.EdgebandChangeTimeSetup);

                for (int i = 0; i < m_CalculationItemEdgband.Count; i++)
                {
                    // Each length is divided by 1000 before the speed, so 2000 becomes 2 and then
                    // 2 / 10 * 60 = 12; a speed of zero yields a double infinity or NaN, and the
                    // cast to decimal then throws OverflowException.
                    m_TotalTimeEdgebanding += (decimal)(m_CalculationItemEdgband[i].Length / 1000d / m_CommonConfiguration.OptimizeConfiguration.EdgebandingSpeed * 60d);
                }
                m_TotalTimeEdgebanding = m_TotalTimeEdgebanding / 60;
                return Math.Ceiling(m_TotalTimeEdgebanding);
            }
            set { throw new System.NotImplementedException("Set TotalTimeEdgebanding not implemented"); }
        }
        public decimal      CostRateEdgebanding             { get { return m_CommonConfiguration.OptimizeConfiguration.EdgebandingCostRate; } set { throw new System.NotImplementedException("Set CostRateEdgebanding not implemented"); } }
        /// <summary>
        /// Multiplies the rate by the rounded-up edge-banding time and rounds to two places.
        /// </summary>
        public decimal      CostsEdgebanding                { get { return Math.Round(this.CostRateEdgebanding * this.EdgebandingTimeTotal, 2); } set { throw new System.NotImplementedException("Set CostsEdgebanding not implemented"); } }
        /// <summary>
        /// Prices every item at DefaultEdgebandCost per 1000 length units, regardless of the item's
        /// own Price; a length of 2500 at a default of 3.00 gives 7.50.
        /// </summary>
        public decimal      EdgebandingCostsMaterial
        {
            get 
            {
                decimal costs = 0;
                for (int i = 0; i < m_CalculationItemEdgband.Count; i++)
                {
                    m_EdgebandingTotalLength += (decimal)Math.Round(m_CalculationItemEdgband[i].Length / 1000d, 2);
                    costs += (decimal)(m_CalculationItemEdgband[i].Length / 1000d) * m_CommonConfiguration.OptimizeConfiguration.DefaultEdgebandCost;
                }
                return Math.Round(costs, 2); 
            } 
            set { throw new System.NotImplementedException("Set EdgebandingCostsMaterial not implemented"); } 
        }
       
        /// <summary>
        /// Recomputes the labour part instead of reading CostsEdgebanding, adds the material and
        /// rounds once; rate 40, time 7 and material 7.50 give 287.50.
        /// </summary>
        public decimal      EdgebandingCostsTotal           { get { return Math.Round(this.CostRateEdgebanding * this.EdgebandingTimeTotal + this.EdgebandingCostsMaterial, 2); } set { throw new System.NotImplementedException("Set TotalCostsEdgebanding not implemented"); } }    
        #endregion

        #region CncOperation
        [XmlIgnore]
        public List<CalculationItemCnc> CalculationItemCnc { get { return m_CalculationItemCnc; } }
        
        /// <summary>
        /// Each CNC calculation item counts as one panel, so this value is the list size.
        /// </summary>
        public int          CncPanelCount                   { get { return m_CalculationItemCnc.Count; } set { throw new System.NotImplementedException("Set CncPanelCount not implemented"); } }
        
        /// <summary>
        /// Sums FeatureCount across all CNC items; an empty list gives zero.
        /// </summary>
        public int CncFeatureCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < m_CalculationItemCnc.Count; i++)
                {
                    count += m_CalculationItemCnc[i].FeatureCount;
                }
                return count;
            }
            set { throw new System.NotImplementedException("Set CncFeatureCount not implemented"); }
        }
        public decimal      CncSetupTime                    { get { return m_CommonConfiguration.OptimizeConfiguration.CncSetupTime; } set { throw new System.NotImplementedException("Set CncSetupTime not implemented"); } }
        public decimal      CncTimePanelChange              { get { return m_CommonConfiguration.OptimizeConfiguration.CncTimePanelChange; } set { throw new System.NotImplementedException("Set CncTimePanelChange not implemented"); } }
        public decimal      CncTimePerFeature               { get { return m_CommonConfiguration.OptimizeConfiguration.CncTimePerFeature; } set { throw new System.NotImplementedException("Set CncTimePerFeature not implemented"); } }
        /// <summary>
        /// Adds the setup once when any item exists, a panel change per item and a per-feature
        /// time, then divides by 60 and rounds up. For three panels with 5, 10 and 0 features,
        /// setup 600, change 60 and 12 per feature: 600 + 180 + 180 = 960, divided by 60 is 16.
        /// </summary>
        public decimal      CncTimeTotal
        {
            get
            {
                if (m_CncTimeTotal > 0)
                    Math.Ceiling(m_CncTimeTotal);

                // With no CNC items the setup is skipped, so the panel and feature terms are zero
                // too and the result is zero.
                m_CncTimeTotal = m_CalculationItemCnc.Count > 0 ? (decimal)m_CommonConfiguration.OptimizeConfiguration.CncSetupTime : 0;
                m_CncTimeTotal += (decimal)(m_CalculationItemCnc.Count * m_CommonConfiguration.OptimizeConfiguration.CncTimePanelChange);
                for (int i = 0; i < m_CalculationItemCnc.Count; i++)
                {
                    m_CncTimeTotal += (decimal)(m_CalculationItemCnc[i].FeatureCount * m_CommonConfiguration.OptimizeConfiguration.CncTimePerFeature);
                }
                m_CncTimeTotal = m_CncTimeTotal / 60;

                return Math.Ceiling(m_CncTimeTotal);
            }
            set { throw new System.NotImplementedException("Set TotalTimeCnc not implemented"); }
        }
        public decimal      CncCostRate                     { get { return m_CommonConfiguration.OptimizeConfiguration.CncCostRate; } set { throw new System.NotImplementedException("Set CostRateCnc not implemented"); } }
        /// <summary>
        /// Multiplies the rate by the rounded-up CNC time and rounds to two places.
        /// </summary>
        public decimal      CncCostsTotal                   { get { return Math.Round(this.CncCostRate * this.CncTimeTotal, 2); } set { throw new System.NotImplementedException("Set CncCostsTotal not implemented"); } }
        #endregion

        #region SheetBending
        /// <summary>
        /// Bending input list, returned as the shared reference given to the constructor.
        /// </summary>
        public List<CalculationItemSheetmetal>  CalculationItemSheetmetal	{ get { return m_CalculationItemSheetmetal; } }
        public decimal              SheetmetalBendingTimeSetup              { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeSetup; } set { throw new System.NotImplementedException("Set SheetmetalBendingTimeSetup not implemented"); } }
        public decimal              SheetmetalBendingTimePerPart            { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimePerPart; } set { throw new System.NotImplementedException("Set SheetmetalBendingTimePerPart not implemented"); } }       
        public decimal              SheetmetalBendingTimeBendOpenSmall      { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendOpenSmall; } set { throw new System.NotImplementedException("Set SheetmetalBendingTimeBendOpenSmall not implemented"); } }
        public decimal              SheetmetalBendingTimeBendOpenLarge      { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendOpenLarge; } set { throw new System.NotImplementedException("Set SheetmetalBendingTimeBendOpenLarge not implemented"); } }
        public decimal              SheetmetalBendingTimeBendClosedSmall    { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendClosedSmall; } set { throw new System.NotImplementedException("Set SheetmetalBendingTimeBendClosedSmall not implemented"); } }
        public decimal              SheetmetalBendingTimeBendClosedLarge    { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendClosedLarge; } set { throw new System.NotImplementedException("Set SheetmetalBendingTimeBendClosedLarge not implemented"); } }
        /// <summary>
        /// Adds the setup once, then for each item a base time per part scaled by Quantity, raised
        /// by the complexity factor when the item has enough bends, plus a time per bend chosen by
        /// angle type and also scaled by Quantity. The sum is divided by 60 and rounded up.
        /// </summary>
        public decimal              SheetmetalBendingTimeTotal
        {
            get
            {
                if (m_SheetmetalBendingTimeTotal > 0)
                    return Math.Ceiling(m_SheetmetalBendingTimeTotal);

                // The setup counts only when at least one sheet-metal item exists, so an empty
                // list gives zero.
                m_SheetmetalBendingTimeTotal = m_CalculationItemSheetmetal.Count > 0 ? (decimal)m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeSetup : 0;

                for (int i = 0; i < m_CalculationItemSheetmetal.Count; i++)
                {
                    // The threshold is inclusive: with a complexity count of 3, an item with
                    // exactly 3 bends takes the factored branch.
                    if (m_CalculationItemSheetmetal[i].ItemSheetmetalBendList.Count >= m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingComplexityCount)
                    {
                       // For example, factor 1.5, quantity 2 and 60 per part add 1.5 * 2 * 60 =
                       // 180, against 120 in the plain branch.
                       m_SheetmetalBendingTimeTotal += m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingComplexityFactor * m_CalculationItemSheetmetal[i].Quantity * (decimal)m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimePerPart;
                    }
                    else
                    {
                        m_SheetmetalBendingTimeTotal += (decimal)(m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimePerPart * m_CalculationItemSheetmetal[i].Quantity);
                    }

                    // Each bend is timed once per unit of Quantity, so a part with two OpenSmall
                    // bends at 20 and quantity 2 adds 80.
                    for (int j = 0; j < m_CalculationItemSheetmetal[i].ItemSheetmetalBendList.Count; j++)
                    {
                        if (m_CalculationItemSheetmetal[i].ItemSheetmetalBendList[j].BendAngleType == Enumeration.BendAngleType.OpenSmall)
                        {
                            m_SheetmetalBendingTimeTotal += (decimal)(m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendOpenSmall * m_CalculationItemSheetmetal[i].Quantity);
                        }
                        else if (m_CalculationItemSheetmetal[i].ItemSheetmetalBendList[j].BendAngleType == Enumeration.BendAngleType.OpenLarge)
                        {
                            m_SheetmetalBendingTimeTotal += (decimal)(m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendOpenLarge * m_CalculationItemSheetmetal[i].Quantity);
                        }
                        else if (m_CalculationItemSheetmetal[i].ItemSheetmetalBendList[j].BendAngleType == Enumeration.BendAngleType.ClosedSmall)
                        {
                            m_SheetmetalBendingTimeTotal += (decimal)(m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendClosedSmall * m_CalculationItemSheetmetal[i].Quantity);
                        }
                        else
                        {
                            // Any angle type not matched by the three tests above falls into this
                            // branch and is timed as ClosedLarge.
                            m_SheetmetalBendingTimeTotal += (decimal)(m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingTimeBendClosedLarge * m_CalculationItemSheetmetal[i].Quantity);
                            
                        }
                    }
                }

                // Full trace: setup 600 + 180 from the factored base + 80 for two OpenSmall bends
                // + 80 for one ClosedLarge at 40 with quantity 2 = 940; divided by 60 this gives
                // about 15.67, returned as 16.
                m_SheetmetalBendingTimeTotal = m_SheetmetalBendingTimeTotal / 60;
                return Math.Ceiling(m_SheetmetalBendingTimeTotal);
            }
            set { throw new System.NotImplementedException("Set TotalTimeBending not implemented"); }
        }  
        public decimal              SheetmetalBendingCostRate               { get { return m_CommonConfiguration.OptimizeConfiguration.SheetmetalBendingCostRate; } set { throw new System.NotImplementedException("Set SheetmetalBendingCostRate not implemented"); } }

        public decimal SheetmetalBendingCostsTotal
        {
            get 
            { 
                // Multiplies the rate by the rounded-up bending time and rounds to two places.
                return Math.Round(this.SheetmetalBendingCostRate * this.SheetmetalBendingTimeTotal, 2); 
            }
            set 
            { 
                throw new System.NotImplementedException("Set SheetmetalBendingTotalCosts not implemented"); 
            } 
        }
        #endregion

        #region MaterialOrder/Purchase
        public List<CalculationItemPurchase> CalculationItemsPurchase { get { return m_CalculationItemPurchase; } set { throw new System.NotImplementedException("Set CalculationItemPurchase not implemented"); } }
        /// <summary>
        /// Recomputed on every read as the sum of quantity times unit price per item, then rounded;
        /// 4 at 2.50 plus 1 at 10.00 gives 20.00.
        /// </summary>
        public decimal      PurchaseItemsCostsTotal         {get { 
                m_PurchaseItemsCostsTotal = 0;
                for (int i = 0; i < m_CalculationItemPurchase.Count; i++)
                {
                    m_PurchaseItemsCostsTotal += m_CalculationItemPurchase[i].Quantity * m_CalculationItemPurchase[i].Price;   
                }
                return Math.Round(m_PurchaseItemsCostsTotal, 2);
            } 
            set { throw new System.NotImplementedException("Set TotalCostsPurchase not implemented"); } }
        #endregion

        #region Production
        public List<CalculationItemProduction> CalculationItemsProduction { get { return m_CalculationItemProduction; } set { throw new System.NotImplementedException("Set CalculationItemsProduction not implemented"); } }
        /// <summary>
        /// Follows the same quantity-times-price rule as the purchase total, applied to the
        /// production items.
        /// </summary>
        public decimal ProductionItemsCostsTotal
        {
            get
            {
                m_ProductionItemsCostsTotal = 0;
                for (int i = 0; i < m_CalculationItemProduction.Count; i++)
                {
                    m_ProductionItemsCostsTotal += m_CalculationItemProduction[i].Quantity * m_CalculationItemProduction[i].Price;
                }
                return Math.Round(m_ProductionItemsCostsTotal, 2);
            }
            set { throw new System.NotImplementedException("Set ProductionItemsCostsTotal not implemented"); }
        }
        #endregion

        #region Assembly
        /// <summary>
        /// Counts every part on every optimize sheet by its OptimizeQuantity, with no filter on raw
        /// material type, so wood and sheet-metal parts both count.
        /// </summary>
        public int          AssemblyOptimizeItemCount   { get
            {
                int OptimizeItemCount = 0;
                for (int i = 0; i < this.CalculationItemOptimize.Count(); i++)
                {
                    for (int j = 0; j < this.CalculationItemOptimize[i].OptimizeSheet.OptimizePartList.List.Count; j++)
                    {
                        OptimizeItemCount += this.CalculationItemOptimize[i].OptimizeSheet.OptimizePartList.List[j].OptimizeQuantity;
                    }

                }
                return OptimizeItemCount;
            } 
            set { throw new System.NotImplementedException("Set AssemblyOptimizeItemCount not implemented"); } 
        }
        /// <summary>
        /// Sums purchase quantities, so 4 of one item and 1 of another count as 5 units to
        /// assemble.
        /// </summary>
        public int          AssemblyPurchaseItemCount{ get 
            {
                int PuchaseItemCount = 0;
                for (int i = 0; i < m_CalculationItemPurchase.Count(); i++)
                {
                    PuchaseItemCount += m_CalculationItemPurchase[i].Quantity;                  
                }
                return PuchaseItemCount;
            }
            set { throw new System.NotImplementedException("Set AssemblyPurchaseItemCount not implemented"); } }
        public decimal      AssemblyTimeSetup { get { return m_CommonConfiguration.OptimizeConfiguration.AssemblyTimeSetup; } set { throw new System.NotImplementedException("Set AssemblyTimeSetup not implemented"); } }
        public decimal      AssemblyTimePerPurchaseItem {get { return m_CommonConfiguration.OptimizeConfiguration.AssemblyTimePerPurchaseItem; } set { throw new System.NotImplementedException("Set AssemblyTimePerPurchaseItem not implemented"); } }
        public decimal      AssemblyTimePerOptimizelItem { get { return m_CommonConfiguration.OptimizeConfiguration.AssemblyTimePerOptimizelItem; } set { throw new System.NotImplementedException("Set AssemblyTimePerOptimizelItem not implemented"); } }
        /// <summary>
        /// Multiplies the per-part assembly time over all optimize parts, divides by 60 and rounds
        /// to two places rather than up; 12 parts at 30 give 360 / 60 = 6.00.
        /// </summary>
        public decimal      AssemblyOptimizelItemsTimeTotal
        {
            get
            {
                m_AssemblyOptimizelItemsTimeTotal = 0;

                for (int i = 0; i < this.CalculationItemOptimize.Count(); i++)
                {
                    for (int j = 0; j < this.CalculationItemOptimize[i].OptimizeSheet.OptimizePartList.List.Count; j++)
                    {
                        m_AssemblyOptimizelItemsTimeTotal +=  (decimal)this.CalculationItemOptimize[i].OptimizeSheet.OptimizePartList.List[j].OptimizeQuantity * AssemblyTimePerOptimizelItem;
                    }

                }

                return Math.Round(m_AssemblyOptimizelItemsTimeTotal / 60, 2);
            }
            set { throw new System.NotImplementedException("Set TotalTimeAssemblyTimeOptimizelItems not implemented"); } 
        }
        /// <summary>
        /// Follows the same rule for purchase units: 8 units at 45 give 360 / 60 = 6.00.
        /// </summary>
        public decimal      AssemblyPurchaseItemsTimeTotal
        {
            get
            {
                m_AssemblyPurchaseItemsTimeTotal = 0;

                for (int i = 0; i < m_CalculationItemPurchase.Count(); i++)
                {
                    m_AssemblyPurchaseItemsTimeTotal += (decimal)m_CalculationItemPurchase[i].Quantity * AssemblyTimePerPurchaseItem;
                }

                return Math.Round(m_AssemblyPurchaseItemsTimeTotal / 60, 2);
            }
            set { throw new System.NotImplementedException("Set TotalTimeAssemblyTimePurchaseItems not implemented"); }           
        }
        /// <summary>
        /// Adds the setup divided by 60 to the two item totals and rounds to two places; setup 900
        /// with the examples above gives 15 + 6 + 6 = 27.00.
        /// </summary>
        public decimal      AssemblyTimeTotal           
        { 
            get 
            {
                return Math.Round(AssemblyTimeSetup / 60 + AssemblyPurchaseItemsTimeTotal + AssemblyOptimizelItemsTimeTotal, 2);
            } 
            set { throw new System.NotImplementedException("Set AssemblyTimeTotal not implemented"); } }
        public decimal      AssemblyCostRate            { get { return m_CommonConfiguration.OptimizeConfiguration.AssemblyCostRate; } set { throw new System.NotImplementedException("Set AssemblyCostRate not implemented"); } }
        public decimal      AssemblyCostsTotal          
        { 
            get 
            {
                // Multiplies the rate by the two-place assembly time, not a rounded-up one; rate
                // 35 and time 27.00 give 945.00.
                return Math.Round(AssemblyCostRate * AssemblyTimeTotal, 2);
            } 
            set { throw new System.NotImplementedException("Set TotalTimePerItem not implemented"); } }
        #endregion

        #region TotalTime&Costs
        /// <summary>
        /// This mixes whole-number totals for cutting, sheet-metal cutting, edge banding, CNC and
        /// bending with an assembly total rounded to 2 places.
        /// </summary>
        public decimal TimeTotal    { get { return Math.Round(this.CuttingTimeTotal + this.SheetmetalCuttingTimeTotal + this.EdgebandingTimeTotal + this.CncTimeTotal + this.AssemblyTimeTotal + this.SheetmetalBendingTimeTotal, 2); } set { throw new System.NotImplementedException("Set TotalTime not implemented"); } }
        /// <summary>
        /// Divides by Quantity, which throws DivideByZeroException when it is zero; a TimeTotal of
        /// 133 over quantity 4 gives 33.25.
        /// </summary>
        public decimal TimeTotalPerItem { get { return Math.Round(this.TimeTotal / (decimal)this.Quantity, 2); } set { throw new System.NotImplementedException("Set TimeTotalPerItem not implemented"); } }
        /// <summary>
        /// This sum includes purchase costs but not production item costs.
        /// </summary>
        public decimal CostsTotal   { get { return Math.Round(this.CuttingCostsTotal + this.SheetmetalCuttingCostsTotal + this.EdgebandingCostsTotal + this.CncCostsTotal + this.AssemblyCostsTotal + this.PurchaseItemsCostsTotal + this.SheetmetalBendingCostsTotal,2); } set { throw new System.NotImplementedException("Set CostsTotal not implemented"); } }
        /// <summary>
        /// Applies the same division to CostsTotal; reading it evaluates every cost getter, which
        /// fills any time caches that are still empty.
        /// </summary>
        public decimal CostsTotalPerItem { get { return Math.Round(this.CostsTotal / (decimal)this.Quantity, 2); } set { throw new System.NotImplementedException("Set CostsTotalPerItem not implemented"); } }
        #endregion    
    }
}
