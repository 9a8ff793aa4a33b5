/*
 * Holds one material record (category, group, name, texture, transparency value, thickness and
 * grain) as a read-only object. All seven values are set by the constructor.
 */
namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for ParaFlexMaterial.
    /// </summary>
    public class ParaFlexMaterial
    {
        private string m_MaterialCategory;

        private string m_MaterialGroup;

        private string m_MaterialName;

        private string m_Texture;

        private int m_Transparancy;

        private decimal m_Thickness;

        /// <summary>
        /// Grain is an int here, while MaterialItem keeps grain as a string, so moving a value
        /// between the two needs a conversion.
        /// </summary>
        private int m_Grain;

        /// <summary>
        /// Constructor
        /// </summary>
        public ParaFlexMaterial(string materialCategory, string materialGroup, 
            string MaterialName, string texture, int transparancy, decimal thickness, int grain)
        {
            m_MaterialCategory = materialCategory;
            m_MaterialGroup = materialGroup;
            m_MaterialName = MaterialName;
            m_Texture = texture;
            m_Transparancy = transparancy;
            m_Thickness = thickness;
            m_Grain = grain;
        }

        public string MaterialCategory
        {
            get
            {
                return m_MaterialCategory;
            }
        }

        public string MaterialGroup
        {
            get
            {
                return m_MaterialGroup;
            }
        }

        public string MaterialName
        {
            get
            {
                return m_MaterialName;
            }
        }

        public string Texture
        {
            get
            {
                return m_Texture;
            }
        }

        public int Transparacy
        {
            get
            {
                // The public name Transparacy returns the field m_Transparancy. Both spellings
                // refer to the same value, so search for either when tracing where it is used.
                return m_Transparancy;
            }
        }

        public decimal Thickness
        {
            get
            {
                return m_Thickness;
            }
        }

        public int Grain
        {
            get
            {
                return m_Grain;
            }
        }

    }
}
