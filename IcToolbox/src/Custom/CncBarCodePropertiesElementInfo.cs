/*
 * Gathers the values printed on a CNC barcode label for one IronCAD element: name, CAD id,
 * quantity, BOM description and part number, product label and material. The constructor copies
 * the name and id from the element and then calls SetPartInfo. SetPartInfo reads the BOM fields
 * according to the element type and cleans the material text using the common configuration. Once
 * construction ends, the properties only read these values back.
 */
using System;
using interop.ICApiIronCAD;
using IcToolbox.Configuration;
using IcToolbox.Enumeration;
using IcToolbox.Utilities;

namespace IcToolbox.Custom  
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary> Cnc barcode properties element information. </summary>
    ///-------------------------------------------------------------------------------------------------
    class CncBarCodePropertiesElementInfo
    {

        /// <summary> Information describing the IZ element. </summary>
        private IZElement m_IZElement;
        /// <summary> Name of the part. </summary>
        private string m_PartName = string.Empty;
        /// <summary> Information describing the bom. </summary>
        private string m_BomDescription = string.Empty;
        /// <summary>
        /// Stays empty unless the element is an assembly or a part whose cast succeeds in
        /// SetPartInfo.
        /// </summary>
        private string m_BomPartNumber = string.Empty;
        /// <summary> Information describing the product. </summary>
        private string m_ProductLabel = string.Empty;
        /// <summary> The material. </summary>
        private string m_Material = string.Empty;
        /// <summary> The cad Id. </summary>
        private int m_CadId;
        /// <summary> The quantity. </summary>
        private decimal m_Quantity;
        /// <summary> The common configuration. </summary>
        private CommonConfiguration m_CommonConfiguration;

        ///-------------------------------------------------------------------------------------------------
        /// <summary> Constructor. </summary>
        ///
        /// <param name="izElement">          Information describing the IZ element. </param>
        /// <param name="commonConfiguration"> The common configuration. </param>
        /// <param name="quantity">           The quantity. </param>
        ///-------------------------------------------------------------------------------------------------
        public CncBarCodePropertiesElementInfo(IZElement izElement, 
            CommonConfiguration commonConfiguration, decimal quantity)
        {
            m_CommonConfiguration = commonConfiguration ;
            m_IZElement = izElement;
            m_PartName = izElement.Name;
            m_CadId = izElement.Id ;
            m_Quantity = quantity ;
            // SetPartInfo must run after m_IZElement and m_CommonConfiguration are assigned,
            // because it reads both.
            SetPartInfo();
        }

        public string PartName
        {
            get
            {
                return m_PartName;
            }
        }

        public string BomDescription
        {
            get
            {
                return m_BomDescription;
            }
        }

        public string ProductLabel
        {
            get
            {
                return m_ProductLabel;
            }
        }

        public string Material
        {
            get
            {
                return m_Material;
            }
        }

        public string BomPartNumber
        {
            get
            {
                return m_BomPartNumber;
            }
        }

        public int CadId
        {
            get { return m_CadId; }
        }

        public decimal Quantity
        {
            get { return m_Quantity; }
        }

        internal void SetPartInfo()
        {
            // Only assemblies and parts supply BOM fields. Any other element type, or a cast that
            // returns null, leaves both BOM strings empty.
            if (m_IZElement.Type == eZElementType.eZElementType_Assembly)
            {
                IZAssembly Assem = m_IZElement as IZAssembly;
                if (Assem != null)
                {
                    m_BomDescription = Assem.BOMDescription;
                    m_BomPartNumber = Assem.BOMPartNumber;
                }
            }
            else if (m_IZElement.Type == eZElementType.eZElementType_Part)
            {
                IZPart Part = m_IZElement as IZPart;
                if (Part != null)
                {
                    m_BomDescription = Part.BOMDescription;
                    m_BomPartNumber = Part.BOMPartNumber;
                }
            }

            // The product label is fetched for every element type, not only for assemblies and
            // parts.
            m_ProductLabel = Utility.GetProductLabel(m_IZElement, m_CommonConfiguration.IcToolboxConfiguration);

            // The material is read from the custom parameter whose name is the ictb_Material enum
            // member's text. The steps below then apply in a fixed order: line breaks are replaced
            // first, then the CSV delimiter, then the case is changed. Only the "\r\n" pair is
            // replaced, so a lone line feed stays in the text.
            string material = Utility.GetCustomParameter(m_IZElement
                , IcToolbox.Enumeration.Material.ictb_Material.ToString());
            //  Check for replacement text for CR/LF
            material = string.IsNullOrEmpty(m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF) ? material : 
                material.Replace("\r\n", m_CommonConfiguration.IcToolboxConfiguration.ReplaceCRLF);

            // Replace delimiter in output
            material = material.Replace(m_CommonConfiguration.IcToolboxConfiguration.CsvDelimiter,
                 m_CommonConfiguration.IcToolboxConfiguration.CsvDecimal);

            // Convert material in capitals
            material = m_CommonConfiguration.IcToolboxConfiguration.MaterialCapitals ? material.ToUpper() : material;

            // Example: with ReplaceCRLF " ", CsvDelimiter ";", CsvDecimal "," and capitals on,
            // "oak;\r\nveneer" becomes "oak; veneer", then "oak, veneer", then "OAK, VENEER".
            m_Material = material;

        }
    }
}
