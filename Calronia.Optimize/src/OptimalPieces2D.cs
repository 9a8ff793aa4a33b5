/*
 * Loads the demand side of a two-dimensional cut job into the wrapped Cut2DX. CreatePieces keeps
 * only parts of the chosen material, sums their quantities into the demand count, then writes one
 * demand piece per unit in list order. m_PartList gains the part once per unit in the same order,
 * so list entry k matches demand index k. Count reports the value stored in Cut2DX.
 */
namespace Calronia.Optimize
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections;

    [DebuggerDisplay("{ToString()}")]
    internal class OptimalPieces2D:IEnumerable
    {
        private interop.optimal2dx.Cut2DX m_Optimization;

        private List<Part2D> m_PartList;

        internal OptimalPieces2D(interop.optimal2dx.Cut2DX optimization)
        {
            this.m_Optimization = optimization;
            this.m_PartList = new List<Part2D>();
        }

        public Int32 Count
        {
			// This can differ from PartList.Count if the Cut2DX count was changed elsewhere after
			// CreatePieces.
			get { return m_Optimization.NumberOfDemandPieces; }
        }

        public List<Part2D> PartList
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

        internal void CreatePieces(PartList2D partList, String materialToOptimize)
        {
            // Resetting count and list first means a second call for another material does not
            // keep the previous pieces.
            m_Optimization.NumberOfDemandPieces = 0;
            m_PartList.Clear();

            // die Anzahl der zu cutzenden Teile herausfinden.
            foreach (Part2D part in partList)
            {
                if (part.Material == materialToOptimize)
                {
                    // Quantities are summed before writing, e.g. parts needing 4 and 2 give 6
                    // demand pieces at indices 0 to 5.
                    m_Optimization.NumberOfDemandPieces = m_Optimization.NumberOfDemandPieces + part.QuantityRequired;
                }
            }

            Int32 pieceIndex = 0;
            foreach (Part2D part in partList)
            {
                if (part.Material == materialToOptimize)
                {
                    for (int i = 0; i < part.QuantityRequired; i++)
                    {
                        // Length and width both go in hundredths, so 600.5 x 300 becomes 60050 x
                        // 30000; grain and Id pass unchanged and the last argument is 0 for every
                        // piece.
                        m_Optimization.SetDemandPiece(pieceIndex, (Int32)(part.Length * 100), (Int32)(part.Width * 100), part.Grain, part.Id, 0);
                        m_PartList.Add(part);
                        pieceIndex++;
                    }
                }
            }
        }
    }

}
