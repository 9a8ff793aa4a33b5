/*
 * Wraps an IronCAD element together with a feature count as a read-only entry for CNC
 * calculations. Both values are fixed by the two-argument constructor and only read back through
 * the properties.
 */
using System;
using interop.ICApiIronCAD;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for CalculationItem class
    /// </summary>
    public class CalculationItemCnc
    {
        private IZElement m_IZElement;

        private int m_FeatureCount;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemCnc()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationItemCnc(interop.ICApiIronCAD.IZElement izElement, int featureCount) :
            this()
        {
            m_IZElement = izElement;
            m_FeatureCount = featureCount;
        }

        /// <summary>
        /// XmlSerializer skips this property, so serialized output carries the name and feature
        /// count but not the COM element itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IZElement IZElement
        {
            get
            {
                return m_IZElement;
            }
        }
        /// <summary>
        /// Property Name
        /// </summary>
        public string Name
        {
            get
            {
                // The name is read from the element on each call rather than stored, so it follows
                // later renames. It needs the element supplied through the two-argument
                // constructor.
                return m_IZElement.Name;
            }
            set
            {
                throw new NotImplementedException("Set Name not implemented");
            }
        }

        public int FeatureCount
        {
            get
            {
                return m_FeatureCount;
            }
            set
            {
                throw new NotImplementedException("Set Material not implemented");
            }
        }
    }
}
