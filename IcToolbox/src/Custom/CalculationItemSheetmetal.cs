/*
 * Collects one sheet-metal part with its material, quantity and list of bends. The three-argument
 * constructor creates an empty bend list, and AddSheetMetalBend appends bends to it one at a time
 * in call order.
 */
using System;
using System.Collections.Generic;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for CalculationItem class
    /// </summary>
    public class CalculationItemSheetmetal
    {
        /// <summary>
        /// Created only by the three-argument constructor. After the default constructor it stays
        /// null, and AddSheetMetalBend would then throw NullReferenceException.
        /// </summary>
        private List<ItemSheetmetalBend> m_ItemSheetmetalBendList;
        private string m_Part;
        private string m_Material;
        private int m_Quantity;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemSheetmetal()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemSheetmetal(string part, string material, int quantity) :
            this()
        {
            m_ItemSheetmetalBendList = new List<ItemSheetmetalBend>();
            m_Material = material;
            m_Part = part;
            m_Quantity = quantity;
        }

        /// <summary>
        /// Property Part
        /// </summary>
        public string Part
        {
            get
            {
                return m_Part;
            }
            set
            {
                throw new NotImplementedException("Set Material not implemented");
            }
        }

        public string Material
        {
            get
            {
                return m_Material;
            }
            set
            {
                throw new NotImplementedException("Set Material not implemented");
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

        public List<ItemSheetmetalBend> ItemSheetmetalBendList
        {
            get
            {
                // Returns the live list, not a copy, so callers can add or remove bends directly
                // without going through AddSheetMetalBend.
                return m_ItemSheetmetalBendList;
            }
            set
            {
                throw new NotImplementedException("Set ItemSheetmetalBendList not implemented");
            }
        }

        public void AddSheetMetalBend(ItemSheetmetalBend sheetmetalBend)
        {
            // Duplicates are kept, so adding the same bend twice counts it twice.
            m_ItemSheetmetalBendList.Add(sheetmetalBend);
        }
    }
}
