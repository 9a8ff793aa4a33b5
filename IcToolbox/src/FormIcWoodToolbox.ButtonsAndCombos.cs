/*
 * Handles the toolbox form's button and combo box events: swapping one material for another on a
 * model element, looking up edge bands and materials in an external database, adding typed-in
 * custom materials and edge bands, and refreshing the info text. Items from a lookup or from typed
 * text are added as one shared object to each related combo box, in the same order every time, so
 * an index in one combo names the same item in the others; CmbEdgeBandAll_SelectedIndexChanged
 * relies on that. The two lookup handlers set the shared m_Populating flag while they fill combos,
 * and the combo TextChanged and DropDown handlers and the remark KeyUp handlers do nothing while
 * it is set. m_CustomMaterial and m_CustomEdgeband carry text typed into a combo from its
 * TextChanged handler to its DropDown handler, where an unknown entry becomes a new item.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using interop.ICApiIronCAD;
using Microsoft.Win32;
using OKEQuery;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using IcToolbox.Properties;
using IcToolbox.Utilities;
using static IcToolbox.Enumeration.Material;

namespace IcToolbox
{
    public partial class FormIcWoodToolbox : Form
    {
        /// <summary>
        /// Swaps oldMaterialValue for a new material on one element, matching by exact,
        /// case-sensitive string equality and ignoring empty values. The BOM description receives
        /// newMaterialValue.Material, while the custom parameters receive the item currently
        /// selected in cmbMaterialNew. The main material and the top and bottom laminate parameters
        /// are each checked on their own. Example: old "MDF19", ictb_Material "MDF19" and laminate
        /// top "HPL": material, description and grain are rewritten, and the laminate top is left
        /// as it is.
        /// </summary>
        private void ReplaceMaterial(IZElement izElement, MaterialItem oldMaterialValue,
            MaterialItem newMaterialValue)
        {
            // Read Material and  Material Description from IZElement.

            string materialValue = Utility.GetCustomParameter(
                izElement, ictb_Material.ToString());
            // With a positive SaMaterialProcessId, an element that has no ictb_Material value is
            // matched by its NameShort parameter instead.
            if (m_CommonConfiguration.IcToolboxConfiguration.SaMaterialProcessId > 0 &&
                string.IsNullOrEmpty(materialValue))
                materialValue = Utility.GetCustomParameter(
                    izElement, "NameShort");
            string materialDescriptionValue = Utility.GetCustomParameter(
                izElement, ictb_MaterialDescription.ToString());

            // The laminate values are read before any write, so a later change to the main
            // material cannot affect which laminates match.
            string materialLaminateTopValue = Utility.GetCustomParameter(
                izElement, ictb_MaterialLaminateTop.ToString());
            string materialLaminateBottomValue = Utility.GetCustomParameter(
                izElement, ictb_MaterialLaminateBottom.ToString());

            // Only the Material text of the two items is used here, both for matching and for the
            // BOM write.
            string oldMaterial = oldMaterialValue.Material;
            string newMaterial = newMaterialValue.Material;

            if (izElement != null && izElement.Type == eZElementType.eZElementType_Assembly)
            {
                IZAssembly izAssembly = izElement as IZAssembly;

                // A SaMaterialProcessId of -1 makes the BOM description the value that is matched,
                // replacing what was read above. That same value also decides the custom-parameter
                // rewrite further down.
                if (m_CommonConfiguration.IcToolboxConfiguration.SaMaterialProcessId == -1)
                    materialValue = izAssembly.BOMDescription;

                if (materialValue == oldMaterial && !string.IsNullOrEmpty(materialValue))
                    izAssembly.BOMDescription = newMaterial;
            }
            else if (izElement != null && (izElement.Type == eZElementType.eZElementType_Part ||
                                           izElement.Type == eZElementType.Unknown))
            {
                IZPart izPart = izElement as IZPart;

                if (m_CommonConfiguration.IcToolboxConfiguration.SaMaterialProcessId == -1)
                    materialValue = izPart.BOMDescription;

                if (materialValue == oldMaterial && !string.IsNullOrEmpty(materialValue))
                    izPart.BOMDescription = newMaterial;
            }

            // The custom parameters take their values from this combo item, not from
            // newMaterialValue.
            MaterialItem materialItem = (MaterialItem)cmbMaterialNew.SelectedItem;

            // Replace material  with new materialString and materialDescriptionString for izElement
            if (materialValue == oldMaterial && !string.IsNullOrEmpty(materialValue))
            {
                Utility.SetCustomParameter(izElement,
                    ictb_Material.ToString(),
                    materialItem.Material);
                Utility.SetCustomParameter(izElement,
                    ictb_MaterialDescription.ToString(),
                    materialItem.Description);
                Utility.SetCustomParameter(izElement,
                    ictb_Grain.ToString(),
                    materialItem.Grain);

                // Only elements that the OKE query classifies as a side or a panel get the
                // Paraflex material update. A positive Thickness also resizes the panel; a
                // thickness of zero or less leaves it alone.
                if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                {
                    OKEQuery.OKEQuery.OikemaElementType type = 0;
                    type = m_OKEQuery.getOikemaElementType(izElement);

                    if (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE ||
                        type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL)
                    {
                        OKEUtility.UpdateParaflexMaterial(
                            m_OKEQuery, m_CommonConfiguration, izElement,
                            materialItem, null, false);
                        if (materialItem.Thickness > 0)
                            OKEUtility.UpdatePanelThickness(izElement, materialItem.Thickness);
                    }
                }
            }

            // The value written for a laminate is the selected item's ToString, not its Material
            // property. Its grain is written alongside it.
            if (materialLaminateTopValue == oldMaterial && !string.IsNullOrEmpty(materialLaminateTopValue))
            {
                Utility.SetCustomParameter(izElement,
                    ictb_MaterialLaminateTop.ToString(),
                    cmbMaterialNew.SelectedItem.ToString());
                Utility.SetCustomParameter(izElement,
                    ictb_GrainLaminateTop.ToString(),
                    materialItem.Grain);
            }

            // The bottom laminate follows the same rule as the top one, independently of it and of
            // the main material.
            if (materialLaminateBottomValue == oldMaterial && !string.IsNullOrEmpty(materialLaminateBottomValue))
            {
                Utility.SetCustomParameter(izElement,
                    ictb_MaterialLaminateBottom.ToString(),
                    cmbMaterialNew.SelectedItem.ToString());
                Utility.SetCustomParameter(izElement,
                    ictb_GrainLaminateBottom.ToString(),
                    materialItem.Grain);
            }
        }

        // Button Events
        #region Edge Buttons

        private void ChkCnc_Click(object sender, EventArgs e)
        {
            // Each checkbox handler applies its setting first and then rebuilds the info text. A
            // null result from UpdateLabelInfo clears the box.
            SetCnc();
            StringBuilder sb = UpdateLabelInfo();
            txtInfo.Text = sb?.ToString() ?? string.Empty;
        }

        private void chkPurchase_Click(object sender, EventArgs e)
        {
            SetPurchase();
            StringBuilder sb = UpdateLabelInfo();
            txtInfo.Text = sb?.ToString() ?? string.Empty;
        }

        private void ChkCuting_Click(object sender, EventArgs e)
        {
            // Cutting re-applies the material after the cutting setting has changed.
            SetCutting();
            SetMaterial();
            StringBuilder sb = UpdateLabelInfo();
            txtInfo.Text = sb?.ToString() ?? string.Empty;
        }

        private void chkSwitchLW_Click(object sender, EventArgs e)
        {
            SwitchLW();
            StringBuilder sb = UpdateLabelInfo();
            txtInfo.Text = sb?.ToString() ?? string.Empty;
        }

        private void chkRotateCnc180_Click(object sender, EventArgs e)
        {
            Rotate180cnc();
            StringBuilder sb = UpdateLabelInfo();
            txtInfo.Text = sb?.ToString() ?? string.Empty;
        }

        #endregion
        #region Database lookup buttons

        /// <summary>
        /// Lets the user pick an edge band from the configured database. A code that is not yet
        /// listed is added to every edge band combo and selected in cmbEdgeBandAll.
        /// </summary>
        private void BtnBrowseDbEdgeband_Click(object sender, EventArgs e)
        {
            // Kept set for the whole handler, so that combo events raised while items are added
            // and selected are not taken as typed custom text. It is reset after the dialog is
            // disposed.
            m_Populating = true;

            FormIcDbLookup form = null;

            // The constructor arguments depend on DbApplicationType. CuteRite passes the
            // configured select statement. Ardis chooses the edge band or the material data file,
            // depending on whether the lower-cased file name contains "edg".
            if (m_CommonConfiguration.IcToolboxConfiguration.DbApplicationType ==
                DbApplicationType.CuteRite)
                form = new FormIcDbLookup(
                    m_CommonConfiguration.IcToolboxConfiguration.DbApplicationType,
                    m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFullFileName,
                    m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandSelectStatement,
                    m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFilterStatement);
            else if (m_CommonConfiguration.IcToolboxConfiguration.DbApplicationType ==
                     DbApplicationType.Ardis)
                if (m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFullFileName.ToLower().Contains("edg"))
                    form = new FormIcDbLookup(
                        m_CommonConfiguration.IcToolboxConfiguration.DbApplicationType,
                        m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFullFileName,
                        ArdisDataFile.Edgeband,
                        m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFilterStatement);
                else
                    form = new FormIcDbLookup(
                        m_CommonConfiguration.IcToolboxConfiguration.DbApplicationType,
                        m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFullFileName,
                        ArdisDataFile.Material,
                        m_CommonConfiguration.IcToolboxConfiguration.DbEdgebandFilterStatement);

            form.ShowInTaskbar = false;

            // After OK, the form exposes five slots, m_DbValue1 to m_DbValue5. Each slot is read
            // as [0] for the value and [1] for the column name, and a field is taken from the
            // first slot whose column name matches case-insensitively.
            if (form.ShowDialog() == DialogResult.OK)
            {
                bool found = false;
                string code = string.Empty;
                string description = string.Empty;
                string grain = string.Empty;
                string thickness = string.Empty;
                string coreTrim = string.Empty;
                string cost = string.Empty;

                // Searches for a listed edge band whose text equals the returned edgecode. When
                // the combo is empty, the loop never runs and the code counts as new.
                for (int i = 0; i < cmbEdgeBandAll.Items.Count; i++)
                {
                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgecode")
                        code = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgecode")
                        code = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgecode")
                        code = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgecode")
                        code = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgecode")
                        code = form.m_DbValue5[0];

                    // Text comparison is ordinal and case-sensitive, so "ABS-2" and "abs-2" count
                    // as different edge bands.
                    if (cmbEdgeBandAll.Items[i].ToString().Equals(code))
                    {
                        found = true;
                        break;
                    }
                }

                // Only a code that is not yet listed becomes a new item. An existing match is not
                // selected; only the buttons are refreshed below.
                if (!found)
                {
                    decimal numThickness;
                    decimal numCoreTrim;
                    decimal numCost;

                    code = string.Empty;
                    description = string.Empty;
                    grain = string.Empty;
                    thickness = string.Empty;
                    coreTrim = string.Empty;
                    cost = string.Empty;

                    // Each field comes from the slot labelled with its own column name. A field
                    // with no such column stays empty.
                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgecode")
                        code = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgecode")
                        code = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgecode")
                        code = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgecode")
                        code = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgecode")
                        code = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgedescription")
                        description = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgedescription")
                        description = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgedescription")
                        description = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgedescription")
                        description = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgedescription")
                        description = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgegrain")
                        grain = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgegrain")
                        grain = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgegrain")
                        grain = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgegrain")
                        grain = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgegrain")
                        grain = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgethickness")
                        thickness = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgethickness")
                        thickness = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgethickness")
                        thickness = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgethickness")
                        thickness = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgethickness")
                        thickness = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgecoretrim")
                        coreTrim = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgecoretrim")
                        coreTrim = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgecoretrim")
                        coreTrim = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgecoretrim")
                        coreTrim = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgecoretrim")
                        coreTrim = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "edgecosts")
                        cost = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "edgecosts")
                        cost = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "edgecosts")
                        cost = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "edgecosts")
                        cost = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "edgecosts")
                        cost = form.m_DbValue5[0];
                    // Swaps dots and commas through placeholder letters before parsing with the
                    // library culture. For example, "0.8" becomes "0,8" and "1,234.5" becomes
                    // "1.234,5".
                    string s_thickness = thickness.Replace(".", "T");
                    s_thickness = s_thickness.Replace(",", "D");
                    s_thickness = s_thickness.Replace("T", ",");
                    s_thickness = s_thickness.Replace("D", ".");
                    string s_coreTrim = coreTrim.Replace(".", "T");
                    s_coreTrim = s_coreTrim.Replace(",", "D");
                    s_coreTrim = s_coreTrim.Replace("T", ",");
                    s_coreTrim = s_coreTrim.Replace("D", ".");
                    string s_cost = cost.Replace(".", "T")
                        .Replace(",", "D")
                        .Replace("T", ",")
                        .Replace("D", ".");
                    // A value that fails to parse leaves its number at 0, because TryParse assigns
                    // 0 on failure. The results are not checked.
                    decimal.TryParse(s_thickness,
                        m_LibraryNumberStyle,
                        m_LibraryNumberCulture,
                        out numThickness);
                    decimal.TryParse(s_coreTrim,
                        m_LibraryNumberStyle,
                        m_LibraryNumberCulture,
                        out numCoreTrim);
                    decimal.TryParse(s_cost, 
                        m_LibraryNumberStyle,
                        m_LibraryNumberCulture, 
                        out numCost);
                    // The third constructor argument is fixed at 0, and the grain read above is
                    // not passed.
                    EdgeBandItem edgeBand = new EdgeBandItem(
                        code, description, 0, numThickness, numCoreTrim, numCost);

                    // The same instance goes into all seven edge band combos in the same order,
                    // which keeps their indexes aligned.
                    cmbEdgeBandL1.Items.Add(edgeBand);
                    cmbEdgeBandL2.Items.Add(edgeBand);
                    cmbEdgeBandW1.Items.Add(edgeBand);
                    cmbEdgeBandW2.Items.Add(edgeBand);
                    cmbEdgeBandNew.Items.Add(edgeBand);
                    cmbEdgeBandOriginal.Items.Add(edgeBand);
                    // Setting the selection raises CmbEdgeBandAll_SelectedIndexChanged, which
                    // spreads the new index to the side combos or refreshes the buttons.
                    int index = cmbEdgeBandAll.Items.Add(edgeBand);
                    cmbEdgeBandAll.SelectedIndex = index;
                }

                // Runs whether or not a new item was added.
                UpdateEdgeBandButtons();
            }

            // A dialog shown modally is only hidden when it closes, so it is disposed here.
            form.Dispose();
            m_Populating = false;
        }

        /// <summary>
        /// Lets the user pick a material from the configured database. A code that is not yet
        /// listed is added to the five material combos and may be selected in cmbMaterial.
        /// </summary>
        private void BtnBrowseDbMaterial_Click(object sender, EventArgs e)
        {
            m_Populating = true;

            // Unlike the edge band lookup, this always passes the material select statement,
            // whatever the DbApplicationType is.
            FormIcDbLookup form = new FormIcDbLookup(
                m_CommonConfiguration.IcToolboxConfiguration.DbApplicationType,
                m_CommonConfiguration.IcToolboxConfiguration.DbMaterialFullFileName,
                m_CommonConfiguration.IcToolboxConfiguration.DbMaterialSelectStatement,
                m_CommonConfiguration.IcToolboxConfiguration.DbMaterialFilterStatement)
            { ShowInTaskbar = false };

            int newIndex = -1;

            if (form.ShowDialog() == DialogResult.OK)
            {
                bool found = false;
                string code = string.Empty;
                string description = string.Empty;
                string grain = string.Empty;
                string thickness = string.Empty;
                string picture = string.Empty;

                // Same search as for edge bands, using the materialscode column. With an empty
                // cmbMaterial, any code counts as new.
                for (int i = 0; i < cmbMaterial.Items.Count; i++)
                {
                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "materialscode")
                        code = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "materialscode")
                        code = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "materialscode")
                        code = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "materialscode")
                        code = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "materialscode")
                        code = form.m_DbValue5[0];

                    if (cmbMaterial.Items[i].ToString().Equals(code))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    code = string.Empty;
                    description = string.Empty;
                    grain = string.Empty;
                    thickness = string.Empty;
                    picture = string.Empty;

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "materialscode")
                        code = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "materialscode")
                        code = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "materialscode")
                        code = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "materialscode")
                        code = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "materialscode")
                        code = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "materialsdescription")
                        description = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "materialsdescription")
                        description = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "materialsdescription")
                        description = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "materialsdescription")
                        description = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "materialsdescription")
                        description = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "materialsgrain")
                        grain = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "materialsgrain")
                        grain = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "materialsgrain")
                        grain = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "materialsgrain")
                        grain = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "materialsgrain")
                        grain = form.m_DbValue5[0];

                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "materialsthickness")
                        thickness = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "materialsthickness")
                        thickness = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "materialsthickness")
                        thickness = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "materialsthickness")
                        thickness = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "materialsthickness")
                        thickness = form.m_DbValue5[0];

                    // The picture file name is taken as returned and is not checked here.
                    if (!string.IsNullOrEmpty(form.m_DbValue1[1]) &&
                        form.m_DbValue1[1].ToLower() == "materialspicturefilename")
                        picture = form.m_DbValue1[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue2[1]) &&
                             form.m_DbValue2[1].ToLower() == "materialspicturefilename")
                        picture = form.m_DbValue2[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue3[1]) &&
                             form.m_DbValue3[1].ToLower() == "materialspicturefilename")
                        picture = form.m_DbValue3[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue4[1]) &&
                             form.m_DbValue4[1].ToLower() == "materialspicturefilename")
                        picture = form.m_DbValue4[0];
                    else if (!string.IsNullOrEmpty(form.m_DbValue5[1]) &&
                        form.m_DbValue5[1].ToLower() == "materialspicturefilename")
                        picture = form.m_DbValue5[0];
                    
                    string s_thickness = string.Empty;

                    // The dot/comma swap happens only when the current culture uses a comma
                    // decimal separator and the last comma, if any, sits before index 3. Examples:
                    // "18.5" (no comma, -1) becomes "18,5"; "2,5" (comma at 1) becomes "2.5";
                    // "1234,5" (comma at 4) is kept.
                    if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                    {
                        if (thickness.LastIndexOf(",") < 3)
                        {
                            s_thickness = thickness.Replace(".", "T");
                            s_thickness = s_thickness.Replace(",", "D");
                            s_thickness = s_thickness.Replace("T", ",");
                            s_thickness = s_thickness.Replace("D", ".");
                        }
                        else
                        {
                            s_thickness = thickness;
                        }
                    }
                    else
                    {
                        s_thickness = thickness;
                    }

                    // The thickness stays 0 when parsing fails.
                    double numThickness = 0;
                    Double.TryParse(s_thickness,
                        m_LibraryNumberStyle,
                        m_LibraryNumberCulture, out numThickness);

                    // All three hatch angles start at 0.
                    double[] hatchAngles = new double[3];

                    MaterialItem material = new MaterialItem(
                        code, description, grain, numThickness, hatchAngles, picture,
                        MaterialType.SheetWood);

                    // The index from cmbMaterial is kept for selection. The other four combos
                    // receive the same instance in the same order.
                    newIndex = cmbMaterial.Items.Add(material);
                    cmbMaterialNew.Items.Add(material);
                    cmbMaterialOriginal.Items.Add(material);
                    cmbMaterialLaminateTop.Items.Add(material);
                    cmbMaterialLaminateBottom.Items.Add(material);

                    // The new material is selected only when no elements are selected or
                    // AutoSelectNewMaterial is on. Otherwise it is only added, and cmbMaterial
                    // keeps its current selection.
                    if (IzSelectedElementList == null || IzSelectedElementList.Count == 0 ||
                        m_CommonConfiguration.IcToolboxConfiguration.AutoSelectNewMaterial)
                        cmbMaterial.SelectedIndex = newIndex;
                }

                // Runs on every OK, even when the code was already listed. The two replace combos
                // are enabled as soon as cmbMaterial holds any item.
                cmbMaterialOriginal.Enabled =
                    cmbMaterialNew.Enabled = cmbMaterial.Items.Count > 0;
            }

            form.Dispose();
            m_Populating = false;
        }

        #endregion
        #region ComboBox events

        /// <summary>
        /// Opening the list turns text stored by CmbMaterial_TextChanged into a new material when
        /// no listed item's text matches it exactly.
        /// </summary>
        private void CmbMaterial_DropDown(object sender, EventArgs e)
        {
            if (m_Populating || string.IsNullOrEmpty(m_CustomMaterial))
                return;

            bool found = false;

            for (int i = 0; i < cmbMaterial.Items.Count; i++)
            {
                if (cmbMaterial.Items[i].ToString().Equals(m_CustomMaterial))
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // Asks whether the custom material has grain. Yes stores "1" and No stores "0".
                // Cancel leaves without adding anything or refreshing the form status, and
                // m_CustomMaterial is kept for the next drop-down.
                DialogResult result =
                    MessageBox.Show(
                        string.Format(CultureInfo.CurrentCulture,
                            Resources.HasGrain, m_CustomMaterial),
                        Resources.SelectGrain,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Cancel)
                    return;

                string grain = result == DialogResult.Yes ? "1" : "0";

                double[] hatchAngles = new double[3];

                // A typed material has no description, a thickness of 0 and no picture.
                MaterialItem material = new MaterialItem(
                    m_CustomMaterial, string.Empty, grain, 0, hatchAngles, string.Empty,
                    MaterialType.SheetWood);

                int index = cmbMaterial.Items.Add(material);
                cmbMaterialNew.Items.Add(material);
                cmbMaterialOriginal.Items.Add(material);
                cmbMaterialLaminateTop.Items.Add(material);
                cmbMaterialLaminateBottom.Items.Add(material);

                // Selecting the item changes the combo text and raises TextChanged, which stores
                // that text as custom again. Clearing m_CustomMaterial after the selection leaves
                // it empty.
                cmbMaterial.SelectedIndex = index;

                m_CustomMaterial = string.Empty;
            }

            // Also runs when the typed text matched an existing item.
            SetFormStatus();
        }

        /// <summary>
        /// Same flow as for materials, but with no grain prompt. m_CustomEdgeband is not cleared
        /// here.
        /// </summary>
        private void CmbEdgeBandAll_DropDown(object sender, EventArgs e)
        {
            if (m_Populating || string.IsNullOrEmpty(m_CustomEdgeband))
                return;

            bool found = false;

            for (int i = 0; i < cmbEdgeBandAll.Items.Count; i++)
            {
                if (cmbEdgeBandAll.Items[i].ToString().Equals(m_CustomEdgeband))
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // All numeric fields of a typed edge band are 0.
                EdgeBandItem edgeBand = new EdgeBandItem(
                    m_CustomEdgeband, string.Empty, 0, 0, 0, 0);

                cmbEdgeBandL1.Items.Add(edgeBand);
                cmbEdgeBandL2.Items.Add(edgeBand);
                cmbEdgeBandW1.Items.Add(edgeBand);
                cmbEdgeBandW2.Items.Add(edgeBand);
                cmbEdgeBandNew.Items.Add(edgeBand);
                cmbEdgeBandOriginal.Items.Add(edgeBand);
                // Adding the item to cmbEdgeBandAll last and then selecting it lets the
                // SelectedIndexChanged handler find the same index in every side combo.
                int selectedIndex = cmbEdgeBandAll.Items.Add(edgeBand);

                cmbEdgeBandAll.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// Stores typed text for CmbMaterial_DropDown and refreshes the form status. Text changes
        /// made while populating are ignored.
        /// </summary>
        private void CmbMaterial_TextChanged(object sender, EventArgs e)
        {
            if (!m_Populating)
            {
                m_CustomMaterial = cmbMaterial.Text;
                SetFormStatus();
            }
        }

        /// <summary>
        /// The edge band counterpart of CmbMaterial_TextChanged, feeding CmbEdgeBandAll_DropDown.
        /// </summary>
        private void CmbEdgeBandAll_TextChanged(object sender, EventArgs e)
        {
            if (!m_Populating)
            {
                m_CustomEdgeband = cmbEdgeBandAll.Text;
                SetFormStatus();
            }
        }

        /// <summary>
        /// With no selection list at all (null) and a valid index, the chosen index is copied to
        /// the L1, L2, W1 and W2 combos. This works because every combo holds the same items in the
        /// same order. A non-null list, even an empty one, or an index of -1 refreshes the edge
        /// band buttons instead.
        /// </summary>
        private void CmbEdgeBandAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedElements = IzSelectedElementList;
            if (selectedElements == null && cmbEdgeBandAll.SelectedIndex != -1)
            {
                cmbEdgeBandL1.SelectedIndex = cmbEdgeBandAll.SelectedIndex;
                cmbEdgeBandL2.SelectedIndex = cmbEdgeBandAll.SelectedIndex;
                cmbEdgeBandW1.SelectedIndex = cmbEdgeBandAll.SelectedIndex;
                cmbEdgeBandW2.SelectedIndex = cmbEdgeBandAll.SelectedIndex;
            }
            else
            {
                UpdateEdgeBandButtons();
            }

            // Only the first selected element is classified, and the result decides whether the
            // chosen edge band is sent to Paraflex.
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled &&
                selectedElements != null && selectedElements.Count > 0)
            {
                OKEQuery.OKEQuery.OikemaElementType type = 0;
                try
                {
                    type = m_OKEQuery.getOikemaElementType(selectedElements[0]);
                }
                catch (Exception)
                {
                    // If classification throws, a warning is shown and the Paraflex update is
                    // skipped for this change.
                    MessageBox.Show(Resources.SingleInstanceWarning, @"Northwind IC Toolbox",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE ||
                    type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL)
                {
                    // No element or material is passed, only the selected edge band.
                    var edgeBand = ((EdgeBandItem)cmbEdgeBandAll.SelectedItem);
                    OKEUtility.UpdateParaflexMaterial(m_OKEQuery,
                        m_CommonConfiguration, null, null, edgeBand, false);
                }
            }
        }

        private void ChkEdge_EnabledChanged(object sender, EventArgs e)
        {
            // The five edge checkboxes follow chkCutting's enabled state, and then the info text
            // is rebuilt. UpdateLabelInfo is called a second time when the first result is not
            // null.
            chkAll.Enabled = chkL1.Enabled = chkL2.Enabled = chkW1.Enabled = chkW2.Enabled = chkCutting.Enabled;
            txtInfo.Text = UpdateLabelInfo() == null ? string.Empty : UpdateLabelInfo().ToString();
        }

        private void TxtRemarks1_KeyUp(object sender, KeyEventArgs e)
        {
            if (!m_Populating)
            {
                // Marks the remark as edited and restarts the wait timer. Turning it off and on
                // again restarts its interval, so it fires only after key releases pause for one
                // full interval.
                m_Edit_Remarks1 = true;
                m_Remarks1WaitTimer.Enabled = false;
                m_Remarks1WaitTimer.Enabled = true;
            }
        }

        private void txtRemarks2_KeyUp(object sender, KeyEventArgs e)
        {
            if (!m_Populating)
            {
                // Same edit flag and timer restart as for the first remark, using the second
                // remark's own flag and timer.
                m_Edit_Remarks2 = true;
                m_Remarks2WaitTimer.Enabled = false;
                m_Remarks2WaitTimer.Enabled = true;
            }
        }

        private void FormIcWoodToolbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 116 is F5, which refreshes the info text; with nothing selected
            // UpdateLabelInfo returns null and the text is cleared.
            if (e.KeyValue == (int)Keys.F5)
            {
                txtInfo.Text = UpdateLabelInfo()?.ToString() ?? string.Empty;
            }
        }
        #endregion
    }
}
