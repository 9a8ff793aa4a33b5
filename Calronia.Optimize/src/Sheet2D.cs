/*
 * Represents one cut sheet: the raw material it came from, the parts placed on it, the covered
 * surface, the rendered layout bitmap and the cutting length. Display properties format or round
 * the stored values on each read, and enumerating a sheet walks its parts.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Calronia.Optimize
{
    public class Sheet2D : IEnumerable
    {
        private RawMaterial m_RawMaterial;
        private OptimizePartList2D m_OptimizePartList;
        private double m_SurfaceCovered;
        private System.Drawing.Bitmap m_layout;
        private double m_CuttingLength;
        /// <summary>
        /// Leaves every field at its default; only the full constructor fills them in.
        /// </summary>
        public Sheet2D()
        {
        }

        /// <summary>
        /// Keeps the passed part list itself, so Add below appends to the caller's list as well.
        /// </summary>
        public Sheet2D(RawMaterial rawMaterial, OptimizePartList2D OptimizePartList, double surfaceCovered, System.Drawing.Bitmap layout, double cuttingLength) : this()
        {
            this.m_RawMaterial = rawMaterial;
            this.m_SurfaceCovered = surfaceCovered;
            this.m_layout = layout;

            this.m_OptimizePartList = OptimizePartList;
            this.m_CuttingLength = cuttingLength;
        }

        public override string ToString()
        {
            // Puts the raw material's Id in brackets in front of its text, e.g. "[3] Oak
            // 2800x2070x19mm".
            return String.Format("[{0}] {1}", m_RawMaterial.Id, m_RawMaterial.ToString());
        }

        #region Properties

        [Browsable(false)]
        public OptimizePartList2D OptimizePartList
        {
            get
            {
                return this.m_OptimizePartList;
            }
        }

        [Browsable(false)]
        public RawMaterial RawMaterial
        {
            get
            {
                return this.m_RawMaterial;
            }
        }
        #endregion

        #region Access Properties
        //Access to properties
        public string Material
        {
            get { return m_RawMaterial.Material; }
        }

        public string Grain
        {
            get
            {
                // Any nonzero grain value reads as Yes, not only 1.
                if (this.m_RawMaterial.Grain != 0) return "Yes";
                return "No";
            }
        }

        public decimal Price
        {
            get
            {
                return this.m_RawMaterial.Price;
            }
        }

        public string Dimension
        {
            get
            {
                // The 0 format rounds each already rounded dimension to a whole number, e.g.
                // 2799.7 shows as 2800.
                return String.Format("{0:0}x{1:0}x{2:0}mm", m_RawMaterial.Length, m_RawMaterial.Width, m_RawMaterial.Thickness);
            }
        }
        #endregion
        #region Layout properties

        public double SurfaceCovered
        {
            get
            {
                // Rounded to two places on every read; the stored value stays exact.
                return Math.Round(this.m_SurfaceCovered, 2);
            }
        }
        public System.Drawing.Bitmap Layout
        {
            get
            {
                return this.m_layout;
            }
        }

        public double CuttingLength
        {
            get
            {
                // Divides by 1000 before rounding, so 12345.678 becomes 12.35.
                return Math.Round(m_CuttingLength / 1000, 2);
            }
        }

        public void Add(OptimizePart2D optimizePart)
        {
            m_OptimizePartList.Add(optimizePart);
        }

        #endregion Layout properties

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_OptimizePartList.GetEnumerator();
        }

        #endregion IEnumerable Members
    }
}
