/*
 * Edge band, remark, product label and saw template values are written onto CAD elements as custom
 * parameters, driven by the form's checkboxes and combo boxes. SetEdgBand writes or clears each
 * edge for the selected elements. When ParaFlex Pro integration is on, it also sums the edge
 * overlengths into a three-slot array, stores it on the matching material combo item, and pushes
 * that material to cabinet and side elements. The two replace buttons walk every non-deleted
 * top-level element of the active scene document and descend through assemblies via
 * CallRecursiveElement, swapping one chosen edge band or material for another. ApplyBorderTexture
 * reads an element's edge bands back and sends them to ParaFlex, so it runs after the edge
 * parameters have been written.
 */
using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using IcToolbox.Properties;
using IcToolbox.Utilities;
using interop.ICApiIronCAD;
using OKEQuery;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IcToolbox
{
    public partial class FormIcWoodToolbox : Form
    {
        #region Private Methods

        /// <summary>
        /// Writes only the edges named by edge, or all four for ictb_All: a checked edge gets its
        /// active item's EdgeBand, an unchecked one is cleared to an empty string. The overlength
        /// totals further down add every checked edge, whatever edge is. Example: edge = ictb_L2,
        /// chkL1 checked, chkL2 unchecked gives L2 cleared and L1 left as it was, but L1's
        /// Overlength still counts in the ParaFlex array.
        /// </summary>
        void SetEdgBand(Edges edge)
        {
            List<IZElement> izElementList = IzSelectedElementList;

            decimal overWidth = 0;
            decimal overLength = 0;

            // Each selected element is handled on its own; the totals are reset at the start of
            // every pass so no element inherits another's sums.
            for (int i = 0; i < izElementList.Count; i++)
            {
                overWidth = 0;
                overLength = 0;

                IZElement izElement = izElementList[i];

                if (chkL1.Checked)
                {                    
                    if (edge == Edges.ictb_L1 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L1.ToString(), ActiveEdgeBandItemL1.EdgeBand);
                    }
                }
                else
                {
                    if (edge == Edges.ictb_L1 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L1.ToString(), string.Empty);
                    }
                }

                if (chkL2.Checked)
                {
                    if (edge == Edges.ictb_L2 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L2.ToString(), ActiveEdgeBandItemL2.EdgeBand);
                    }
                }
                else
                {
                    if (edge == Edges.ictb_L2 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L2.ToString(), string.Empty);
                    }
                }

                if (chkW1.Checked)
                {
                    if (edge == Edges.ictb_W1 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W1.ToString(), ActiveEdgeBandItemW1.EdgeBand);
                    }
                }
                else
                {
                    if (edge == Edges.ictb_W1 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W1.ToString(), string.Empty);
                    }
                }

                if (chkW2.Checked)
                {
                    if (edge == Edges.ictb_W2 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W2.ToString(), ActiveEdgeBandItemW2.EdgeBand);
                    }
                }
                else
                {
                    if (edge == Edges.ictb_W2 || edge == Edges.ictb_All)
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W2.ToString(), string.Empty);
                    }
                }

                // The ParaFlex step runs only when integration is enabled in the configuration;
                // without it only the edge parameters change.
                if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                {
                    overWidth = 0;
                    overLength = 0;

                    // Length edges L1 and L2 add into overLength, width edges W1 and W2 into
                    // overWidth. Example: L1 = 1.5 and L2 = 2 checked, W1 = 1 checked, W2
                    // unchecked gives overLength 3.5 and overWidth 1.
                    if (chkL1.Checked)
                    {
                        overLength = overLength + ActiveEdgeBandItemL1.Overlength;
                    }

                    if (chkL2.Checked)
                    {
                        overLength = overLength + ActiveEdgeBandItemL2.Overlength;
                    }

                    if (chkW1.Checked)
                    {
                        overWidth = overWidth + ActiveEdgeBandItemW1.Overlength;
                    }

                    if (chkW2.Checked)
                    {
                        overWidth = overWidth + ActiveEdgeBandItemW2.Overlength;
                    }

                    // Slot 0 holds the width total, slot 1 the length total and slot 2 is always
                    // zero; the decimal sums are converted to double for this array.
                    double[] overLengthOverWidht = new double[3];
                    overLengthOverWidht[0] = (double)overWidth;
                    overLengthOverWidht[1] = (double)overLength;
                    overLengthOverWidht[2] = 0;

                    MaterialItem mi = null;
                    string sMaterial = Utility.GetCustomParameter(izElement, Material.ictb_Material.ToString());
                    // The element's material is matched to a combo item ignoring case. The
                    // overlength array is stored on that shared item, so later reads of the item
                    // see this element's values. Without a match mi stays null and ParaFlex gets
                    // no material.
                    for (int j = 0; j < cmbMaterial.Items.Count; j++)
                    {
                        mi = (MaterialItem)cmbMaterial.Items[j];
                        if (sMaterial.ToLower() == mi.Material.ToLower())
                        {
                            mi.Overlength = overLengthOverWidht;

                            break;
                        }
                        mi = null;
                    }

                    // The element type is queried per element, and only cabinets and sides get
                    // their ParaFlex material updated; mi may be null here when no combo item
                    // matched.
                    OKEQuery.OKEQuery.OikemaElementType cabType = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                    cabType = m_OKEQuery.getOikemaElementType(izElement);

                    if (cabType == OKEQuery.OKEQuery.OikemaElementType.OikemaCabinet || cabType == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE)
                    {
                        OKEUtility.UpdateParaflexMaterial(m_OKEQuery, m_CommonConfiguration, izElement, mi, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the edge-specific overload with all four edges always written, so it
        /// behaves like passing ictb_All: every checked edge gets its active band and every
        /// unchecked edge is cleared.
        /// </summary>
        void SetEdgBand()
        {
            List<IZElement> izElementList = IzSelectedElementList;

            decimal overWidth = 0;
            decimal overLength = 0;

            for (int i = 0; i < izElementList.Count; i++)
            {
                overWidth = 0;
                overLength = 0;

                IZElement izElement = izElementList[i];

                if (chkL1.Checked)
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_L1.ToString(), ActiveEdgeBandItemL1.EdgeBand);
                }
                else
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_L1.ToString(), string.Empty);
                }

                if (chkL2.Checked)
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_L2.ToString(), ActiveEdgeBandItemL2.EdgeBand);
                }
                else
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_L2.ToString(), string.Empty);
                }

                if (chkW1.Checked)
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_W1.ToString(), ActiveEdgeBandItemW1.EdgeBand);
                }
                else
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_W1.ToString(), string.Empty);
                }

                if (chkW2.Checked)
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_W2.ToString(), ActiveEdgeBandItemW2.EdgeBand);
                }
                else
                {
                    Utility.SetCustomParameter(izElement, Edges.ictb_W2.ToString(), string.Empty);
                }

                // Overlength totals come from the checked edges only, with lengths and widths
                // summed separately, as in the other overload.
                if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                {
                    overWidth = 0;
                    overLength = 0;

                    if (chkL1.Checked)
                    {
                        overLength = overLength + ActiveEdgeBandItemL1.Overlength;
                    }

                    if (chkL2.Checked)
                    {
                        overLength = overLength + ActiveEdgeBandItemL2.Overlength;
                    }

                    if (chkW1.Checked)
                    {
                        overWidth = overWidth + ActiveEdgeBandItemW1.Overlength;
                    }

                    if (chkW2.Checked)
                    {
                        overWidth = overWidth + ActiveEdgeBandItemW2.Overlength;
                    }

                    // Width total in slot 0, length total in slot 1, slot 2 fixed at zero.
                    double[] overLengthOverWidht = new double[3];
                    overLengthOverWidht[0] = (double)overWidth;
                    overLengthOverWidht[1] = (double)overLength;
                    overLengthOverWidht[2] = 0;

                    MaterialItem mi = null;
                    string sMaterial = Utility.GetCustomParameter(izElement, Material.ictb_Material.ToString());
                    // Same case-insensitive lookup as above: the first matching combo item
                    // receives this element's overlength array, and mi is reset to null after each
                    // miss so it is null if nothing matches.
                    for (int j = 0; j < cmbMaterial.Items.Count; j++)
                    {
                        mi = (MaterialItem)cmbMaterial.Items[j];
                        if (sMaterial.ToLower() == mi.Material.ToLower())
                        {
                            mi.Overlength = overLengthOverWidht;

                            break;
                        }
                        mi = null;
                    }

                    // Only cabinet and side elements are passed on to the ParaFlex material
                    // update.
                    OKEQuery.OKEQuery.OikemaElementType cabType = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                    cabType = m_OKEQuery.getOikemaElementType(izElement);

                    if (cabType == OKEQuery.OKEQuery.OikemaElementType.OikemaCabinet || cabType == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE)
                    {
                        OKEUtility.UpdateParaflexMaterial(m_OKEQuery, m_CommonConfiguration, izElement, mi, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Works on the current selection. remarksNr 1 writes the cutting remarks and 2 the edging
        /// remarks; any other number leaves every element unchanged. A null or empty remarks value
        /// is stored as an empty string, so it clears the chosen field.
        /// </summary>
        void SetRemarks(int remarksNr, string remarks)
        {
            List<IZElement> izElementList = IzSelectedElementList;

            for (int i = 0; i < izElementList.Count; i++)
            {
                IZElement izElement = IzSelectedElementList[i];

                // Both branches pick the target field the same way; they differ only in writing
                // the given text or an empty string.
                if (!string.IsNullOrEmpty(remarks))
                {
                    if (remarksNr == 1)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_CuttingRemarks.ToString(), remarks);
                    }

                    if (remarksNr == 2)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_EdgingRemarks.ToString(), remarks);
                    }
                }
                else
                {
                    if (remarksNr == 1)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_CuttingRemarks.ToString(), string.Empty);
                    }

                    if (remarksNr == 2)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_EdgingRemarks.ToString(), string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the selection-based overload, applied to the list the caller passes in
        /// instead of the current selection.
        /// </summary>
        void SetRemarks(List<IZElement> izElementList, int remarksNr, string remarks)
        {
            for (int i = 0; i < izElementList.Count; i++)
            {
                IZElement izElement = izElementList[i];

                if (!string.IsNullOrEmpty(remarks))
                {
                    if (remarksNr == 1)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_CuttingRemarks.ToString(), remarks);
                    }

                    if (remarksNr == 2)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_EdgingRemarks.ToString(), remarks);
                    }
                }
                else
                {
                    if (remarksNr == 1)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_CuttingRemarks.ToString(), string.Empty);
                    }

                    if (remarksNr == 2)
                    {
                        Utility.SetCustomParameter(izElement, Processes.ictb_EdgingRemarks.ToString(), string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Writes nothing when the element is null or the product label checkbox is Indeterminate.
        /// Otherwise a non-empty label is stored and a null or empty one clears the parameter. The
        /// ResetProductLabel walk in CallRecursiveElement passes an empty string through here, so
        /// that reset is also skipped while the checkbox is Indeterminate.
        /// </summary>
        void SetProductLabel(IZElement izElement, String productLabel)
        {
            List<IZElement> izElementList = IzSelectedElementList;

            if (izElement != null && chkProductLabel.CheckState != CheckState.Indeterminate)
            {
                // Returning after the write keeps the clearing call below from overwriting the
                // label that was just set.
                if (!string.IsNullOrEmpty(productLabel))
                {
                    Utility.SetCustomParameter(izElement, Processes.ictb_ProductLabel.ToString(), productLabel);
                    return;
                }

                Utility.SetCustomParameter(izElement, Processes.ictb_ProductLabel.ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Same gate as SetProductLabel, driven by chkSawTemplate: nothing is written for a null
        /// element or an Indeterminate checkbox, and a null or empty template clears the parameter.
        /// </summary>
        void SetSawTemplate(IZElement izElement, String sawTemplate)
        {
            List<IZElement> izElementList = IzSelectedElementList;

            if (izElement != null && chkSawTemplate.CheckState != CheckState.Indeterminate)
            {
                if (!string.IsNullOrEmpty(sawTemplate))
                {
                    Utility.SetCustomParameter(izElement, Processes.ictb_SawTemplate.ToString(), sawTemplate);
                    return;
                }

                Utility.SetCustomParameter(izElement, Processes.ictb_SawTemplate.ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Enables the form controls from the current selection: the process checkboxes and remark
        /// boxes need at least one selected element. The edge checkboxes and edge combos also need
        /// cmbEdgeBandAll to have a selected index and non-empty text.
        /// </summary>
        private void SetFormStatus()
        {
            List<IZElement> izElementList = IzSelectedElementList;
            bool selectionActive = (izElementList != null && izElementList.Count > 0);

            chkCutting.Enabled = chkCnc.Enabled = chkRotateCnc180.Enabled = chkSwitchLW.Enabled = chkPurchase.Enabled = selectionActive;
            // The remark boxes follow chkCutting's enabled state, which was just set from the
            // selection.
            txtRemarks1.Enabled = txtRemarks2.Enabled = chkCutting.Enabled;
            chkAll.Enabled = chkL1.Enabled = chkL2.Enabled = chkW1.Enabled = chkW2.Enabled = selectionActive && cmbEdgeBandAll.SelectedIndex > -1 && !string.IsNullOrEmpty(cmbEdgeBandAll.Text);
            // The four edge combos are enabled exactly when the edge checkboxes are, because both
            // read chkAll.Enabled.
            cmbEdgeBandL1.Enabled = cmbEdgeBandL2.Enabled = cmbEdgeBandW1.Enabled = cmbEdgeBandW2.Enabled = chkAll.Enabled;
            // The sync button's visibility comes from configuration only, independent of the
            // selection.
            btnRegisterForEvents.Visible = m_CommonConfiguration.IcToolboxConfiguration.ShowSyncButton;
        }

        #endregion

        #region Form Methods

        private void FormIcWoodToolbox_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Stores the selected item as the active L1 edge band; a null selection keeps the previous
        /// active item instead of clearing it.
        /// </summary>
        private void CmbEdgeBandL1_SelectedIndexChanged(object sender, EventArgs e)
        {
            EdgeBandItem ebi = (EdgeBandItem)cmbEdgeBandL1.SelectedItem;
            if (ebi != null)
            {
                m_ActiveEdgeBandItemL1 = ebi;
            }
        }

        /// <summary>
        /// Same as the L1 handler, for the L2 combo and its active item.
        /// </summary>
        private void CmbEdgeBandL2_SelectedIndexChanged(object sender, EventArgs e)
        {
            EdgeBandItem ebi = (EdgeBandItem)cmbEdgeBandL2.SelectedItem;
            if (ebi != null)
            {
                m_ActiveEdgeBandItemL2 = ebi;
            }
        }

        /// <summary>
        /// Same as the L1 handler, for the W1 combo and its active item.
        /// </summary>
        private void CmbEdgeBandW1_SelectedIndexChanged(object sender, EventArgs e)
        {
            EdgeBandItem ebi = (EdgeBandItem)cmbEdgeBandW1.SelectedItem;
            if (ebi != null)
            {
                m_ActiveEdgeBandItemW1 = ebi;
            }
        }

        /// <summary>
        /// Same as the L1 handler, for the W2 combo and its active item.
        /// </summary>
        private void CmbEdgeBandW2_SelectedIndexChanged(object sender, EventArgs e)
        {
            EdgeBandItem ebi = (EdgeBandItem)cmbEdgeBandW2.SelectedItem;
            if (ebi != null)
            {
                m_ActiveEdgeBandItemW2 = ebi;
            }
        }

        /// <summary>
        /// An Indeterminate checkbox shows its combo with the ControlLight background; Checked and
        /// Unchecked both restore the Window color.
        /// </summary>
        private void ChkL1_CheckStateChanged(object sender, EventArgs e)
        {
            cmbEdgeBandL1.BackColor = chkL1.CheckState == CheckState.Indeterminate ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Does nothing unless ParaFlex integration is enabled. It takes the selected elements from
        /// the active document, cast to IZSceneDoc, and returns quietly if that list is null.
        /// </summary>
        private void ApplyBorderTexture()
        {
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
            {
                List<IZElement> izElementList = Utility.GetSelectedElementList((IZSceneDoc)IZBaseApp.ActiveDoc, false, true, m_CommonConfiguration);

                if (izElementList == null)
                {
                    return;
                }

                for (int i = 0; i < izElementList.Count; i++)
                {
                    ApplyBorderTexture(izElementList[i]);
                }
            }
        }

        /// <summary>
        /// Reads the element's edge bands, turns them into ParaFlex edge band entries using the
        /// configuration, and sends them to the element. It stops without changes when the element
        /// has no edge bands or the conversion returns null.
        /// </summary>
        private void ApplyBorderTexture(IZElement izElement)
        {
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
            {
                List<EdgeBandItem> edgeBandItemList = Utility.GetEdgeBand(izElement);

                if (edgeBandItemList == null || edgeBandItemList.Count == 0)
                {
                    return;
                }

                List<ParaFlexEdgeband> paraflexEdgebandList = Utility.CreateParaflexEdgeBandList(m_CommonConfiguration, edgeBandItemList);

                if (paraflexEdgebandList != null)
                {
                    OKEUtility.UpdateParaFlexEdge(m_OKEQuery, m_CommonConfiguration, izElement, paraflexEdgebandList);
                }
            }
        }

        /// <summary>
        /// Same background rule as the L1 checkbox handler, for L2.
        /// </summary>
        private void ChkL2_CheckStateChanged(object sender, EventArgs e)
        {
            cmbEdgeBandL2.BackColor = chkL2.CheckState == CheckState.Indeterminate ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Same background rule as the L1 checkbox handler, for W1.
        /// </summary>
        private void ChkW1_CheckStateChanged(object sender, EventArgs e)
        {
            cmbEdgeBandW1.BackColor = chkW1.CheckState == CheckState.Indeterminate ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Same background rule as the L1 checkbox handler, for W2.
        /// </summary>
        private void ChkW2_CheckStateChanged(object sender, EventArgs e)
        {
            cmbEdgeBandW2.BackColor = chkW2.CheckState == CheckState.Indeterminate ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Replaces one edge band with another across the whole active scene document. Each guard
        /// returns silently: both combos need a selection, the two bands must differ and be
        /// non-empty, and a scene document must be active.
        /// </summary>
        private void BtnReplaceEdgeband_Click(object sender, EventArgs e)
        {
            if (cmbEdgeBandNew.SelectedIndex < 0 || cmbEdgeBandOriginal.SelectedIndex < 0)
            {
                return;
            }

            EdgeBandItem ebiOriginal = (EdgeBandItem)cmbEdgeBandOriginal.SelectedItem;
            EdgeBandItem ebiNew = (EdgeBandItem)cmbEdgeBandNew.SelectedItem;

            // Equals is an ordinal, case-sensitive comparison, so bands that differ only in case
            // are treated as different and the replacement proceeds.
            if (ebiOriginal.EdgeBand.Equals(ebiNew.EdgeBand))
            {
                return;
            }

            if (string.IsNullOrEmpty(ebiOriginal.EdgeBand) || string.IsNullOrEmpty(ebiNew.EdgeBand))
            {
                return;
            }

            if (IZBaseApp == null || IZBaseApp.ActiveDoc?.Type != eZDocType.eZDocType_SceneDoc) // Only works in a part document
            {
                return;
            }

            IZDoc izDoc = IZBaseApp.ActiveDoc;

            if (izDoc == null)
            {
                return;
            }

            IZSceneDoc izSceneDoc = (IZSceneDoc)izDoc;

            if (izSceneDoc == null)
            {
                return;
            }

            // The wait cursor covers the walk over the document and is reset before the result
            // message is shown.
            this.Cursor = Cursors.WaitCursor;

            // Top-level elements are visited with GetFirstChild and GetNextChild. Each non-deleted
            // one gets its own edges replaced and its ParaFlex edges updated before its children
            // are walked.
            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {
                IZElement izElement = izSceneDoc.GetFirstChild();

                while (izElement != null)
                {
                    if (!izElement.GetStateStatus(eZElementState.zStateDeleted))
                    {
                        ReplaceEdgeband(izElement, ebiOriginal, ebiNew);
                        ApplyBorderTexture(izElement);
                        CallRecursiveElement(izElement, ebiOriginal, ebiNew);
                    }
                    izElement = izSceneDoc.GetNextChild();
                }
            }

            this.Cursor = Cursors.Default;

            // The message is formatted from the item objects themselves, so it shows their string
            // representation for the original and new band.
            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ReplaceEdgebandSuccesfully, ebiOriginal, ebiNew),
                Resources.ReplaceEdgeband, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Replaces one material with another across the active scene document, using the same
        /// guards as the edge band replacement. Unlike that path, it changes no cursor and sends no
        /// edge update to ParaFlex.
        /// </summary>
        private void BtnReplaceMaterial_Click(object sender, EventArgs e)
        {
            if (cmbMaterialNew.SelectedIndex < 0 || cmbMaterialOriginal.SelectedIndex < 0)
            {
                return;
            }

            RecursiveType recursiveType = RecursiveType.Material;

            MaterialItem miOriginal = (MaterialItem)cmbMaterialOriginal.SelectedItem;
            MaterialItem miNew = (MaterialItem)cmbMaterialNew.SelectedItem;

            // Ordinal, case-sensitive comparison: materials that differ only in case are not
            // treated as identical here.
            if (miOriginal.Material.Equals(miNew.Material))
            {
                return;
            }

            if (string.IsNullOrEmpty(miOriginal.Material) || string.IsNullOrEmpty(miNew.Material))
            {
                return;
            }

            if (IZBaseApp == null || IZBaseApp.ActiveDoc?.Type != eZDocType.eZDocType_SceneDoc) // Only works in a part document
            {
                return;
            }

            IZDoc izDoc = IZBaseApp.ActiveDoc;
            if (izDoc == null)
            {
                return;
            }

            IZSceneDoc izSceneDoc = (IZSceneDoc)izDoc;
            if (izSceneDoc == null)
            {
                return;
            }

            // Each non-deleted top-level element gets ReplaceMaterial first, then its descendants
            // through the Material walk.
            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {
                IZElement izElement = izSceneDoc.GetFirstChild();

                while (izElement != null)
                {
                    if (!izElement.GetStateStatus(eZElementState.zStateDeleted))
                    {
                        ReplaceMaterial(izElement, miOriginal, miNew);
                        CallRecursiveElement(izElement, miOriginal, miNew, recursiveType);
                    }
                    izElement = izSceneDoc.GetNextChild();
                }
            }

            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ReplaceMaterialSuccesfully, miOriginal, miNew),
                Resources.ReplaceMaterial, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only assemblies and parts are searched. Their children come from a ZArray, whose count
        /// and items are read through out parameters. Each non-deleted child gets a material
        /// replacement or a product label reset, depending on recursiveType; any other
        /// recursiveType changes nothing. Only assembly children are descended into, so the walk
        /// goes no deeper than the direct children of a part.
        /// </summary>
        void CallRecursiveElement(IZElement izElement, MaterialItem oldValue, MaterialItem newValue, RecursiveType recursiveType)
        {
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int itemCount = 0;
                object o;
                IZElement childIzElement;
                ZArray izChildArray = izElement.GetChildrenZArray();
                izChildArray.Count(out itemCount);
                for (int i = 0; i < itemCount; i++)
                {
                    izChildArray.Get(i, out o);
                    childIzElement = o as IZElement;

                    if (!childIzElement.GetStateStatus(eZElementState.zStateDeleted))
                    {
                        if (recursiveType == RecursiveType.Material)
                        {
                            ReplaceMaterial(childIzElement, oldValue, newValue);
                        }
                        else if (recursiveType == RecursiveType.ResetProductLabel)
                        {
                            SetProductLabel(childIzElement, string.Empty);
                        }

                        // Recursing only into assemblies keeps the walk to one level below each
                        // part reached this way.
                        if (childIzElement.Type == eZElementType.eZElementType_Assembly)
                        {
                            CallRecursiveElement(childIzElement, oldValue, newValue, recursiveType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edge band counterpart of the material walk: each non-deleted child of an assembly or
        /// part has its edges replaced and then its ParaFlex edges updated, and only assembly
        /// children are descended into.
        /// </summary>
        void CallRecursiveElement(IZElement izElement, EdgeBandItem oldValue, EdgeBandItem newValue)
        {
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int itemCount = 0;
                object o;
                IZElement childIzElement;
                ZArray izChildArray = izElement.GetChildrenZArray();
                izChildArray.Count(out itemCount);
                for (int i = 0; i < itemCount; i++)
                {
                    izChildArray.Get(i, out o);
                    childIzElement = o as IZElement;

                    if (!childIzElement.GetStateStatus(eZElementState.zStateDeleted))
                    {
                        ReplaceEdgeband(childIzElement, oldValue, newValue);
                        // The texture update follows the replacement so ParaFlex receives the edge
                        // bands just written.
                        ApplyBorderTexture(childIzElement);

                        if (childIzElement.Type == eZElementType.eZElementType_Assembly)
                        {
                            CallRecursiveElement(childIzElement, oldValue, newValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts on parts and custom elements; any other element type is left untouched. If the old
        /// band starts with "Id:", the element's EdgeBandingLength and EdgeBandingWidth parameters
        /// are compared with that prefix added. Otherwise the ictb_ edge parameters are compared
        /// directly. A match always writes the new band into the corresponding ictb_ parameter.
        /// Each of the four edges is checked independently, with exact case-sensitive comparison.
        /// </summary>
        void ReplaceEdgeband(IZElement izElement, EdgeBandItem oldValue, EdgeBandItem newValue)
        {
            if ((izElement != null && izElement.Type == eZElementType.eZElementType_Part) || izElement.Type == eZElementType.zTypeCustom)
            {
                // The length test keeps Substring(0, 3) from throwing on bands shorter than three
                // characters.
                if (oldValue.EdgeBand.Length > 2
                    && oldValue.EdgeBand.Substring(0, 3) == "Id:")
                {
                    // Example: old band "Id:42" and EdgeBandingLength1 = "42" give ebL1 = "Id:42",
                    // which matches, so ictb_L1 receives the new band.
                    string ebL1 = "Id:" + Utility.GetCustomParameter(izElement, "EdgeBandingLength1");
                    string ebL2 = "Id:" + Utility.GetCustomParameter(izElement, "EdgeBandingLength2");
                    string ebW1 = "Id:" + Utility.GetCustomParameter(izElement, "EdgeBandingWidth1");
                    string ebW2 = "Id:" + Utility.GetCustomParameter(izElement, "EdgeBandingWidth2");

                    if (ebL1 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebL1))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L1.ToString(), newValue.EdgeBand);
                    }

                    if (ebL2 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebL2))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L2.ToString(), newValue.EdgeBand);
                    }

                    if (ebW1 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebW1))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W1.ToString(), newValue.EdgeBand);
                    }

                    if (ebW2 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebW2))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W2.ToString(), newValue.EdgeBand);
                    }
                }
                else
                {
                    string ebL1 = Utility.GetCustomParameter(izElement, Edges.ictb_L1.ToString());
                    string ebL2 = Utility.GetCustomParameter(izElement, Edges.ictb_L2.ToString());
                    string ebW1 = Utility.GetCustomParameter(izElement, Edges.ictb_W1.ToString());
                    string ebW2 = Utility.GetCustomParameter(izElement, Edges.ictb_W2.ToString());

                    // The empty check stops an unset edge from counting as a match, so edges
                    // without a band stay empty.
                    if (ebL1 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebL1))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L1.ToString(), newValue.EdgeBand);
                    }

                    if (ebL2 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebL2))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_L2.ToString(), newValue.EdgeBand);
                    }

                    if (ebW1 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebW1))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W1.ToString(), newValue.EdgeBand);
                    }

                    if (ebW2 == oldValue.EdgeBand && !string.IsNullOrEmpty(ebW2))
                    {
                        Utility.SetCustomParameter(izElement, Edges.ictb_W2.ToString(), newValue.EdgeBand);
                    }
                }
            }
        }

        #endregion
    }
}
