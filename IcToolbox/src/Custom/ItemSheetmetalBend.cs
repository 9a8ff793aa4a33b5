/*
 * Holds the angle of one sheet-metal bend and sorts it into one of four BendAngleType groups by
 * range.
 */
using System;
using IcToolbox.Enumeration;

namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for ItemSheetmetalBend class
    /// </summary>
    public class ItemSheetmetalBend
    {
        private double m_BendAngle;

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemSheetmetalBend()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemSheetmetalBend(int bendId, double bendAngle) :
            this()
        {
            m_BendAngle = bendAngle;
        }

        public double BendAngle
        {
            get
            {
                return m_BendAngle;
            }
            set
            {
                throw new NotImplementedException("Set BendAngle not implemented");
            }
        }

        public BendAngleType BendAngleType
        {
            get
            {
                // The branches are tested in order and the first match wins, so an angle of
                // exactly 90 gives OpenLarge. Examples: 30 gives OpenSmall and 120 gives
                // ClosedSmall. An angle of 135 or more gives ClosedLarge, and so does 0 or any
                // negative angle.
                if (m_BendAngle > 0 && m_BendAngle < 45)
                {
                    return BendAngleType.OpenSmall;
                }
                else if (m_BendAngle >= 45 && m_BendAngle <= 90)
                {
                    return BendAngleType.OpenLarge;
                }
                else if (m_BendAngle >= 90 && m_BendAngle < 135)
                {
                    return BendAngleType.ClosedSmall;
                }
                else
                {
                    return BendAngleType.ClosedLarge;
                }
            }
            set
            {
                throw new NotImplementedException("Set BendAngleType not implemented");
            }
        }
    }
}
