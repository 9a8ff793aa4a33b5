/*
 * Counts how many times one Sheet2D is used. The sheet constructor starts the count at 1 and
 * AddQuantity raises it, while both values are read-only from outside.
 */
using Calronia.Optimize;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for CalculationItem class
    /// </summary>
    public class CalculationItemSheet
    {
        private Sheet2D m_OptimizeSheet;
        private int m_Quantity;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemSheet()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemSheet(Sheet2D optimizeSheet) :
            this()
        {
            m_OptimizeSheet = optimizeSheet;
            // The count starts at 1 because constructing with a sheet records its first use. The
            // default constructor leaves a count of 0 and a null sheet.
            m_Quantity = 1;
        }

        public override string ToString()
        {
            // Example: a sheet used three times prints its own string form followed by " - [3]".
            return string.Format("{0} - [{1}]", m_OptimizeSheet, m_Quantity);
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
        }

        public int Quantity
        {
            get
            {
                return m_Quantity;
            }
        }

        public void AddQuantity(int quantity)
        {
            m_Quantity += quantity;
        }
    }
}
