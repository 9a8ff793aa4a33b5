/*
 * Loads the stock side of a one-dimensional job into the wrapped Cut1DX. CreateRepository sums the
 * quantities of raw materials of the chosen material, sets that as the repository count, then
 * writes one repository piece per unit with length, cost, priority and Id. Optimize1D later looks
 * the Id back up to find the RawMaterial behind each used bar.
 */
namespace Calronia.Optimize
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("{ToString()}")]
    class OptimalRepository1D
    {
        private interop.optimal1dx.Cut1DX m_Optimization;

        private OptimizeSettings m_OptimizeSettings;

        internal OptimalRepository1D(interop.optimal1dx.Cut1DX optimization, OptimizeSettings optimizeSettings)
        {
            this.m_Optimization = optimization;
            this.m_OptimizeSettings = optimizeSettings;
        }

        internal void CreateRepository(RawMaterialList rawMaterialList, String materialToOptimize)
        {
            Int32 rawMaterialCount = 0;

            foreach (RawMaterial myRawMaterial in rawMaterialList)
            {
                if (myRawMaterial.Material == materialToOptimize)
                {
                    // Entries of other materials add nothing; two bars with quantities 4 and 1
                    // give 5.
                    rawMaterialCount = rawMaterialCount + myRawMaterial.Quantity;
                }
            }

            // The count is set before the pieces are written, matching indices 0 to count-1 below.
            m_Optimization.NumberOfRepositoryPieces = rawMaterialCount;

            Int32 rawMaterialIndex = 0;

            foreach (RawMaterial myRawMaterial in rawMaterialList)
            {
                if (myRawMaterial.Material == materialToOptimize)
                {
                    // A quantity of 0 or less writes no piece for that entry; the decimal cost is
                    // converted to double for Cut1DX.
                    for (int i = 0; i < myRawMaterial.Quantity; i++)
                    {
                        // The length is scaled to hundredths before the cast, like the part
                        // lengths, so its fraction is kept.
                        m_Optimization.SetRepositoryPiece2(rawMaterialIndex, (Int32)(myRawMaterial.Length * 100), Convert.ToDouble(myRawMaterial.Costs), myRawMaterial.Priority, myRawMaterial.Id);
                        // The index runs on across all matching entries, so a second entry
                        // continues where the first stopped.
                        rawMaterialIndex++;
                    }
                }
            }

        }
    }
}
