/*
 * Holds one edgeband material record (category, group, name, texture, transparency value and
 * thickness). All of these are fixed by the constructor and exposed through read-only properties.
 */
namespace IcToolbox.Custom
{
    /// <summary>
    /// Summary description for ParaFlexEdgeband.
    /// </summary>
    public class ParaFlexEdgeband
    {
        private string m_MaterialCategory;

        private string m_MaterialGroup;

        private string m_MaterialName;

        private string m_Texture;

        private int m_Transparacy;

        /// <summary>
        /// The thickness is returned unrounded, while EdgeBandItem rounds its own thickness to two
        /// places.
        /// </summary>
        private decimal m_Thickness;

        /// <summary>
        /// Constructor
        /// </summary>
        public ParaFlexEdgeband(string materialCategory, string materialGroup, 
            string MaterialName, string texture, int transparancy, decimal thickness)
        {
            // There is no default constructor and no setter, so every instance is built with all
            // six arguments and never changes afterwards.
            m_MaterialCategory = materialCategory;
            m_MaterialGroup = materialGroup;
            m_MaterialName = MaterialName;
            m_Texture = texture;
            m_Transparacy = transparancy;
            m_Thickness = thickness;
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
                return m_Transparacy;
            }
        }

        public decimal Thickness
        {
            get
            {
                return m_Thickness;
            }
        }

    }
}
