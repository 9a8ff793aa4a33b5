/*
 * Holds one purchased part as part number, description, quantity and unit price, and lets the
 * quantity grow when the same part appears again. All values come from the four-argument
 * constructor. Only AddQuantity changes them afterwards.
 */
using System;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for CalculationItem class
    /// </summary>
    public class CalculationItemPurchase
    {
        /// <summary>
        /// Price is stored per item as passed in; no total price is derived here from price and
        /// quantity.
        /// </summary>
        private decimal m_Price;
        private int m_Quantity;
        private string m_PartNumber;
        private string m_PartDiscription;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemPurchase()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemPurchase(string partNumber, string partDiscription, int quantity, decimal price) :
            this()
        {
            m_PartNumber = partNumber;
            m_PartDiscription = partDiscription;
            m_Quantity = quantity;
            m_Price = price;
        }

        /// <summary>
        /// Property PartNumber
        /// </summary>
        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                throw new NotImplementedException("Set OptimizeSheet not implemented");
            }
        }

        public string PartDiscription
        {
            get
            {
                return m_PartDiscription;
            }
            set
            {
                throw new NotImplementedException("Set PartDiscription not implemented");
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
        /// Property Quantity
        /// </summary>
        public int Quantity
        {
            get
            {
                return m_Quantity;
            }
            set
            {
                throw new NotImplementedException("Set Quantity not implemented");
            }
        }

        public void AddQuantity(int quantity)
        {
            // Increases the count by the given amount, so 4 plus AddQuantity(1) gives 5. A
            // negative argument lowers it. An int overflow wraps in the default unchecked context.
            m_Quantity += quantity;
        }
    }
}
