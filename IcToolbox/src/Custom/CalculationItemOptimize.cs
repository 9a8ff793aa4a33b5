/*
 * Wraps one optimized Sheet2D so that it can be listed with the number of parts placed on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calronia.Optimize;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for CalculationItem class
    /// </summary>
    public class CalculationItemOptimize
    {
        private Sheet2D m_OptimizeSheet;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemOptimize()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemOptimize(Sheet2D optimizeSheet) :
            this()
        {
            m_OptimizeSheet = optimizeSheet;
        }

        public override string ToString()
        {
            // Shows the sheet's own string form followed by the count of entries in its
            // OptimizePartList, for example "sheetText - [12]". The sheet must come from the
            // one-argument constructor, because the default constructor leaves it null.
            return string.Format("{0} - [{1}]", m_OptimizeSheet, m_OptimizeSheet.OptimizePartList.List.Count);
        }

        /// <summary>
        /// Property Sheet
        /// </summary>
        public Sheet2D OptimizeSheet
        {
            get
            {
                return m_OptimizeSheet;
            }
            set
            {
                throw new NotImplementedException("Set OptimizeSheet not implemented");
            }
        }
    }
}
