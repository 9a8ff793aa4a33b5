/*
 * Loads the demand side of a one-dimensional cut job into the wrapped Cut1DX. CreatePieces keeps
 * only parts of the chosen material, sets the demand count from their summed quantities, then
 * writes one demand piece per unit in list order. m_PartList is filled in step, so entry k is the
 * part behind demand index k. Optimize1D reads that list back when it works out leftovers.
 */
namespace Calronia.Optimize
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections;

    [DebuggerDisplay("{ToString()}")]
    internal class OptimalPieces1D:IEnumerable
    {
        private interop.optimal1dx.Cut1DX m_Optimization;

        private List<Part1D> m_PartList;

        internal OptimalPieces1D(interop.optimal1dx.Cut1DX optimization)
        {
            this.m_Optimization = optimization;
            this.m_PartList = new List<Part1D>();
        }

        public Int32 Count
        {
            // Read from Cut1DX rather than from m_PartList, so it matches PartList.Count only
            // after CreatePieces has run through this wrapper.
            get { return m_Optimization.NumberOfDemandPieces; }
        }

        public List<Part1D> PartList
        {
            get
            {
                return m_PartList;
            }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_PartList.GetEnumerator();
        }

        #endregion

        internal void CreatePieces(PartList1D partList, String materialToOptimize)
        {
            // Both the count and the list are cleared first, so calling CreatePieces again for
            // another material starts from an empty job.
            m_Optimization.NumberOfDemandPieces = 0;
            m_PartList.Clear();

            // die Anzahl der zu cutzenden Teile herausfinden.
            foreach (Part1D part in partList)
            {
                if (part.Material == materialToOptimize)
                {
                    // The full count is set before any piece is written, so the indices 0 to
                    // count-1 used below are all declared; quantities 2 and 3 in this material
                    // give 5.
                    m_Optimization.NumberOfDemandPieces = m_Optimization.NumberOfDemandPieces + part.QuantityRequired;
                }
            }

            Int32 pieceIndex = 0;
            foreach (Part1D part in partList)
            {
                if (part.Material == materialToOptimize)
                {
                    for (int i = 0; i < part.QuantityRequired; i++)
                    {
                        // Length goes over in hundredths, scaled before the cast (1234.56 becomes
                        // 123456); angles are cut to whole numbers, and the part Id rides along so
                        // results map back to parts.
                        m_Optimization.SetDemandPiece(pieceIndex, (Int32)(part.Length * 100), (Int32)part.AngleStart, (Int32)part.AngleEnd, part.Id);
                        // One entry per unit keeps the list index equal to pieceIndex.
                        m_PartList.Add(part);
                        pieceIndex++;
                    }
                }
            }
        }
    }
}
