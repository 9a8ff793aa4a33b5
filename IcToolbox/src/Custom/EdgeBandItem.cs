/*
 * Represents one edgeband entry for a cost list. It stores the length in millimetres together with
 * thickness, edge core trim and a price, and derives metres, a rounded total and an overlength
 * from them. Every value comes from the six-argument constructor and is read through getters that
 * round to two places.
 */
using System;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for Edgeband class
    /// </summary>
    public class EdgeBandItem
    {
        private string m_EdgeBand;

        private string m_Discription;

        /// <summary>
        /// Stored in millimetres; the Length getter converts the value to metres.
        /// </summary>
        private decimal m_Length;

        private decimal m_Price;

        private decimal m_Thickness;

        /// <summary>
        /// Stored unrounded; Overlength subtracts the thickness from it.
        /// </summary>
        private decimal m_EdgeCoreTrim;

        /// <summary>
        /// Constructor
        /// </summary>
        public EdgeBandItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EdgeBandItem(string edgeband, string discription, decimal length,
            decimal thickness, decimal edgeCoreTrim, decimal price) :
            this()
        {
            m_EdgeBand = edgeband;
            m_Discription = discription;
            m_Length = length;
            m_Thickness = thickness;
            m_Price = price;
            m_EdgeCoreTrim = edgeCoreTrim;
        }

        public override string ToString()
        {
            // ToString returns only the edgeband code, so any list that shows the item displays
            // just the code.
            return m_EdgeBand;
        }

        /// <summary>
        /// Property EdgeBand
        /// </summary>
        public string EdgeBand
        {
            get
            {
                return m_EdgeBand;
            }
            set
            {
                throw new NotImplementedException("Set EdgeBand not implemented");
            }
        }

        public string Discription
        {
            get
            {
                return m_Discription;
            }
            set
            {
                throw new NotImplementedException("Set EdgeBand not implemented");
            }
        }

        /// <summary>
        /// Property Length
        /// </summary>
        public decimal Length
        {
            get
            {
                // Millimetres to metres, rounded to two places. Example: 2345 mm gives 2.34
                // (Math.Round on decimal rounds half to even).
                return Math.Round(m_Length / 1000, 2);
            }
            set
            {
                throw new NotImplementedException("Set Length not implemented");
            }
        }

        public decimal Thickness
        {
            get
            {
                // Thickness is returned in its given unit and only rounded, unlike Length, which
                // is also divided by 1000.
                return Math.Round(m_Thickness, 2);
            }
            set
            {
                throw new NotImplementedException("Set Length not implemented");
            }
        }

        /// <summary>
        /// Property Price
        /// </summary>
        public decimal Price
        {
            get
            {
                return Math.Round(m_Price, 2);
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
                // Both factors are already rounded. For example, price 1.25 and 2345 mm give 1.25
                // * 2.34 = 2.925, which rounds half to even to 2.92.
                return Math.Round(Price * Length, 2);
            }
            set
            {
                throw new NotImplementedException("Set Total not implemented");
            }
        }

        public decimal Overlength
        {
            get
            {
                // Example: a trim of 3 and a thickness of 2 give 1.00. A trim smaller than the
                // thickness gives a negative result.
                return Math.Round(m_EdgeCoreTrim - m_Thickness, 2);
            }
            set
            {
                throw new NotImplementedException("Set Overlength not implemented");
            }
        }
    }
}
