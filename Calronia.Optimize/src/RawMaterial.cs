/*
 * Describes one stock item: its size, material, grain flag, stock quantity, priority, price and
 * kind, all set once by the constructor and only read afterwards. Dimensions are stored as given
 * but rounded to two decimals when read, and Size and Costs are derived from those rounded values.
 */
using Calronia.Optimize.Enumeration;
using System;
using System.Diagnostics;
using System.Globalization;

namespace Calronia.Optimize
{
    [DebuggerDisplay("{ToString()}")]
    public class RawMaterial
    {
        private decimal m_Length;
        private decimal m_Width;
        private decimal m_Thickness;
        private string m_Material;

        private int m_Grain;
        private int m_Quantity;
        private int m_Id;
        private int m_Priority;
        private decimal m_Price;
        private RawMaterialType m_RawMaterialType;

        /// <summary>
        /// No validation: zero or negative sizes, quantities and prices are stored as passed.
        /// </summary>
        public RawMaterial(int id, decimal length, decimal width, decimal thickness, string material, int grain, int quantity, int priority, decimal price, RawMaterialType rawMaterialType)
        {
            this.m_Length = length;
            this.m_Width = width;
            this.m_Thickness = thickness;
            this.m_Material = material;

            this.m_Grain = grain; //1 -> with grain, 0 -> without grain
            this.m_Quantity = quantity;
            this.m_Id = id;
            this.m_Priority = priority;
            this.m_Price = price;
            this.m_RawMaterialType = rawMaterialType;
        }

        public override string ToString()
        {
            // Uses the unrounded fields and the current culture, so 2800.5 prints as 2800,5 under
            // a culture that uses a decimal comma.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}x{2}x{3}mm", m_Material, m_Length, m_Width, m_Thickness);
        }

        #region Properties

        public int Id
        {
            get
            {
                return this.m_Id;
            }
        }

        public string Material
        {
            get
            {
                return this.m_Material;
            }
        }

        /// <summary>
        /// Rounds on each read with decimal.Round's round-half-to-even, so 2800.125 becomes
        /// 2800.12; the stored field keeps its exact value.
        /// </summary>
        public decimal Length
        {
            get
            {
                return decimal.Round(this.m_Length, 2);
            }
        }

        public decimal Width
        {
            get
            {
                return decimal.Round(this.m_Width, 2);
            }
        }

        public decimal Thickness
        {
            get
            {
                return decimal.Round(this.m_Thickness, 2);
            }
        }

        public int Grain
        {
            get
            {
                return this.m_Grain;
            }
        }

        public int Quantity
        {
            get
            {
                return m_Quantity;
            }
        }

        public int Priority
        {
            get
            {
                return m_Priority;
            }
        }

        /// <summary>
        /// Product of the rounded Length and Width, e.g. 2800 x 2070 gives 5796000.
        /// </summary>
        public decimal Size
        {
            get
            {
                return this.Length * this.Width;
            }
        }

        public decimal Price
        {
            get
            {
                return m_Price;
            }
        }

        /// <summary>
        /// Divides Size by 1,000,000, which turns square millimetres into square metres when
        /// lengths are in mm as ToString labels them, then multiplies by Price: 5796000 / 1000000 *
        /// 20 = 115.92.
        /// </summary>
        public decimal Costs
        {
            get
            {
                return ((this.Size / 1000000) * m_Price);
            }
        }

        public RawMaterialType RawMaterialType
        {
            get
            {
                return m_RawMaterialType;
            }
        }

        #endregion Properties
    }
}
