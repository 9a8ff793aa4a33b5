using System;
using IcToolbox.Configuration;
using IcToolbox.Enumeration;

namespace IcToolbox.Custom
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary> Material item. </summary>
    ///-------------------------------------------------------------------------------------------------
    internal class MaterialItem
    {

        private string m_Material;
        /// <summary> The description. </summary>
        private string m_Description;
        /// <summary> The grain. </summary>
        private string m_Grain;
        /// <summary> The thickness. </summary>
        private double m_Thickness;
        /// <summary> Type of the material. </summary>
        private MaterialType m_MaterialType;
        /// <summary> The texture. </summary>
        private string m_Texture;

        /// <summary> The texture r red. </summary>
        private int m_TextureR;
        /// <summary> The texture g. </summary>
        private int m_TextureG;
        /// <summary> The texture blue. </summary>
        private int m_TextureB;
        /// <summary> Image of the texture. </summary>
        private string m_TextureImage;
        /// <summary> The overlength. </summary>
        private double[] m_Overlength;

        ///-------------------------------------------------------------------------------------------------
        /// <summary> Constructor. </summary>
        ///
        /// <param name="material">     The material. </param>
        /// <param name="description">  The description. </param>
        /// <param name="grain">        The grain. </param>
        /// <param name="thickness">    The thickness. </param>
        /// <param name="overlength">   The overlength. </param>
        /// <param name="texture">      The texture. </param>
        /// <param name="materialType"> Type of the material. </param>
        ///-------------------------------------------------------------------------------------------------
        public MaterialItem(string material, string description, string grain,
            double thickness, double[] overlength,
                    string texture, MaterialType materialType)
        {
            m_Material = material;
            m_Description = description;
            m_Grain = grain;
            m_Thickness = thickness;
            m_MaterialType = materialType;
            m_Texture = texture;

            // Minus one marks a channel as not set; TextureRGB returns an empty string unless all
            // three are set.
            m_TextureR = -1;
            m_TextureG = -1;
            m_TextureB = -1;
            m_TextureImage = string.Empty;

            // Always three entries; a non-null argument must have at least three, else
            // IndexOutOfRangeException, and only the first three are copied.
            m_Overlength = new double[3];
            if (overlength != null)
            {
                m_Overlength[0] = overlength[0];
                m_Overlength[1] = overlength[1];
                m_Overlength[2] = overlength[2];
            }
            else
            {
                m_Overlength[0] = 0;
                m_Overlength[1] = 0;
                m_Overlength[2] = 0;
            }
            // Parses the texture at construction, so the colour or image fields are ready before
            // first use.
            SetTexture();
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property Material
        /// </summary>
        ///
        /// <value> The material. </value>
        ///-------------------------------------------------------------------------------------------------
        public string Material
        {
            get
            {
                return m_Material;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property Description
        /// </summary>
        ///
        /// <value> The description. </value>
        ///-------------------------------------------------------------------------------------------------
        public string Description
        {
            get
            {
                return m_Description;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property Grain
        /// </summary>
        ///
        /// <value> The grain. </value>
        ///-------------------------------------------------------------------------------------------------
        public string Grain
        {
            get
            {
                return m_Grain;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property Thickness
        /// </summary>
        ///
        /// <value> The thickness. </value>
        ///-------------------------------------------------------------------------------------------------
        public double Thickness
        {
            get
            {
                return m_Thickness;
            }
            // Thickness and Overlength can change after construction; the Overlength setter takes
            // any array, null included, in place of the three-entry copy.
            set
            {
                m_Thickness = value;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property MaterialType
        /// </summary>
        ///
        /// <value> Type of the material. </value>
        ///-------------------------------------------------------------------------------------------------
        public MaterialType MaterialType
        {
            get
            {
                return m_MaterialType;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary> Converts to a string representation. </summary>
        ///
        /// <returns>
        /// The material.
        /// </returns>
        ///-------------------------------------------------------------------------------------------------
        public override string ToString()
        {
            return m_Material;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property TextureR
        /// </summary>
        ///
        /// <value> The texture r red. </value>
        ///-------------------------------------------------------------------------------------------------
        public int TextureR
        {
            get
            {
                return m_TextureR;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property TextureG
        /// </summary>
        ///
        /// <value> The texture g. </value>
        ///-------------------------------------------------------------------------------------------------
        public int TextureG
        {
            get
            {
                return m_TextureG;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property TextureB
        /// </summary>
        ///
        /// <value> The texture blue. </value>
        ///-------------------------------------------------------------------------------------------------
        public int TextureB
        {
            get
            {
                return m_TextureB;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property TextureImage
        /// </summary>
        ///
        /// <value> The texture image. </value>
        ///-------------------------------------------------------------------------------------------------
        public string TextureImage
        {
            get
            {
                return m_TextureImage;
            }
        }

        public string TextureRGB
        {
            get
            {
                if (m_TextureR > -1 && m_TextureG > -1 && m_TextureB > -1)
                {
                    // Example: R 255, G 128, B 0 gives "255,128,0".
                    return string.Format("{0},{1},{2}", m_TextureR, m_TextureG, m_TextureB);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Property Overlength
        /// </summary>
        ///
        /// <value> The overlength. </value>
        ///-------------------------------------------------------------------------------------------------
        public double[] Overlength
        {
            get
            {
                return m_Overlength;
            }
            set
            {
                m_Overlength = value;
            }
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary> Sets a texture. </summary>
        ///
        /// <param name="schnittTexture"> The schnitt texture. </param>
        ///-------------------------------------------------------------------------------------------------
        public void SetTexture(string schnittTexture)
        {
            // Colour and image from an earlier parse are cleared first, so a new texture of the
            // other kind, or an empty one, leaves no old values in place.
            m_Texture = schnittTexture;
            m_TextureR = -1;
            m_TextureG = -1;
            m_TextureB = -1;
            m_TextureImage = string.Empty;
            SetTexture();
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary> Sets a texture. </summary>
        ///-------------------------------------------------------------------------------------------------
        internal void SetTexture()
        {
            if (!string.IsNullOrEmpty(m_Texture))
            {
                if (m_Texture.Substring(0, 1).Equals("="))
                {
                    try
                    {
                        int Start = 1;
                        // A missing separator gives -1 and makes Substring throw; the catch then
                        // resets all three channels.
                        int Stop = m_Texture.IndexOf(";", Start);
                        // Each failed parse resets all channels so a half-parsed colour is never
                        // kept.
                        if (!int.TryParse(m_Texture.Substring(Start, Stop - Start), out m_TextureR))
                        {
                            m_TextureR = -1;
                            m_TextureG = -1;
                            m_TextureB = -1;
                            return;
                        }
                        Start = Stop + 1;
                        Stop = m_Texture.IndexOf(";", Start);
                        if (!int.TryParse(m_Texture.Substring(Start, Stop - Start), out m_TextureG))
                        {
                            m_TextureR = -1;
                            m_TextureG = -1;
                            m_TextureB = -1;
                            return;
                        }
                        Start = Stop + 1;
                        // The blue value must end with a colon, not a semicolon; without one the
                        // catch resets all channels.
                        Stop = m_Texture.IndexOf(":", Start);

                        if (!int.TryParse(m_Texture.Substring(Start, Stop - Start), out m_TextureB))
                        {
                            m_TextureR = -1;
                            m_TextureG = -1;
                            m_TextureB = -1;
                            return;
                        }


                    }
                    catch (Exception)
                    {
                        m_TextureR = -1;
                        m_TextureG = -1;
                        m_TextureB = -1;
                    }

                }
                else
                {
                    try
                    {
                        // Both name and extension must end with a colon; otherwise Substring
                        // throws and the image name is cleared.
                        int Stop = m_Texture.IndexOf(":", 0);
                        string Name = m_Texture.Substring(0, Stop);
                        int Start = Stop + 1;
                        Stop = m_Texture.IndexOf(":", Start);
                        string Extension = m_Texture.Substring(Start, Stop - Start);
                        m_TextureImage = Name + "." + Extension;
                    }
                    catch (Exception)
                    {
                        m_TextureImage = string.Empty;
                    }
                }
            }
        }

    }
}
