/*
 * Holds one edgeband code with its description, price and a running length total, so repeated
 * edges of the same band can be summed into one row. The constructor sets the starting length and
 * Add grows it. The code, description and price stay as given.
 */
using System;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for CalculationItem class
    /// </summary>
    public class CalculationItemEdgband
    {
        private string m_EdgebandCode;

        private string m_Discription;

        private double m_Lenght;

        private decimal m_Price;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemEdgband()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemEdgband(string edgebandCode, string discription, double lenght, decimal price) :
            this()
        {
            m_EdgebandCode = edgebandCode;
            m_Discription = discription;
            m_Lenght = lenght;
            m_Price = price;
        }

        /// <summary>
        /// Property Material
        /// </summary>
        public string Material
        {
            get
            {
                // Material exposes the edgeband code, the same value that ToString prints first.
                return m_EdgebandCode;
            }
            set
            {
                throw new NotImplementedException("Set Material not implemented");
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
                throw new NotImplementedException("Set Discription not implemented");
            }
        }

        /// <summary>
        /// Property Length
        /// </summary>
        public double Length
        {
            get
            {
                return m_Lenght;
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
                return m_Price;
            }
            set
            {
                throw new NotImplementedException("Set Price not implemented");
            }
        }

        public void Add(double lenght)
        {
            // Adds to the stored total. For example, starting at 600 and adding 400 then 250 gives
            // 1250. No sign check is made, so a negative value lowers the total.
            m_Lenght += lenght;
        }

        public override string ToString()
        {
            // Example: code E1 with a total of 1250 gives "E1: [1250]mm". The double is formatted
            // with the current culture, since no format provider is passed.
            return string.Format("{0}: [{1}]mm", m_EdgebandCode, m_Lenght);
        }
    }
}
