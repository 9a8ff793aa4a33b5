/*
 * Describes one board with its size in millimetres, a quantity and a price, and derives an area
 * cost. Length and Width are returned in metres rounded to two places, and Total multiplies the
 * price by both.
 */
using System;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for ItemSheet class
    /// </summary>
    public class ItemSheet
    {
        private string m_Sheet;

        /// <summary>
        /// Length and width are kept in millimetres; their getters divide by 1000.
        /// </summary>
        private decimal m_Length;

        private decimal m_Width;

        private int m_Quantity;

        private decimal m_Price;

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemSheet()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemSheet(string sheet, decimal length, decimal width, int quantity, decimal price) :
            this()
        {
            m_Sheet = sheet;
            m_Length = length;
            m_Width = width;
            m_Quantity = quantity;
            m_Price = price;
        }

        /// <summary>
        /// Property Sheet
        /// </summary>
        public string Sheet
        {
            get
            {
                return m_Sheet;
            }
            set
            {
                throw new NotImplementedException("Set Sheet not implemented");
            }
        }

        /// <summary>
        /// Property Length
        /// </summary>
        public decimal Length
        {
            get
            {
                // Example: 2800 mm gives 2.80. Because each side is rounded before Total
                // multiplies them, the area uses the rounded metre values.
                return Math.Round(m_Length / 1000, 2);
            }
            set
            {
                throw new NotImplementedException("Set Length not implemented");
            }
        }

        /// <summary>
        /// Property Width
        /// </summary>
        public decimal Width
        {
            get
            {
                return Math.Round(m_Width / 1000, 2);
            }
            set
            {
                throw new NotImplementedException("Set Width not implemented");
            }
        }

        /// <summary>
        /// Property Quantity
        /// </summary>
        public decimal Quantity
        {
            get
            {
                // The int quantity is widened to decimal here. Total leaves it out.
                return m_Quantity;
            }
            set
            {
                throw new NotImplementedException("Set Width not implemented");
            }
        }

        /// <summary>
        /// Property Price
        /// </summary>
        public decimal Price
        {
            get
            {
                return m_Price;
            }
            set
            {
                throw new NotImplementedException("Set Price not implemented");
            }
        }

        /// <summary>
        /// Property Total
        /// </summary>
        public decimal Total
        {
            get
            {
                // Example: price 10, length 2800 mm and width 2070 mm give 10 * 2.80 * 2.07 =
                // 57.96.
                return Math.Round(Price * Length * Width, 2);
            }
            set
            {
                throw new NotImplementedException("Set Total not implemented");
            }
        }
    }
}
