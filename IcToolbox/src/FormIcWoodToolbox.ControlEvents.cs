/*
 * Handles control events on the toolbox form for the currently selected IronCAD elements. Changes
 * to the product-label and saw-template check boxes and text box loop over IzSelectedElementList
 * and write through SetProductLabel and SetSawTemplate; all of these writes are skipped while
 * m_Populating is set. The saw-template check box and text box trigger each other through their
 * change events. The laminate check box enables the two laminate combo boxes. Hover and leave on
 * the L1, L2, W1 and W2 check boxes restart or cancel a wait timer for each edge and clear the
 * border highlight, and the Enter handlers log focus changes to m_EventLog when m_LogDebugEvents
 * is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using interop.ICApiIronCAD;
using IcToolbox.Enumeration;
using IcToolbox.Custom;
using IcToolbox.Configuration;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZArray = interop.ICApiIronCAD.ZArray;

namespace IcToolbox
{
    public partial class FormIcWoodToolbox : Form
    {
        #region Private Methods

        #region Events
        private void FormIcWoodToolbox_FormClosed(object sender, FormClosedEventArgs e)
        {

        }
        #endregion

        #region Selected Checkbox

        #region ChkProductLabel
        /// <summary>
        /// Runs when chkSawTemplate changes between Checked, Unchecked and Indeterminate. Checked
        /// only unlocks txtSawTemplate and writes nothing to the elements, because the template
        /// value is written later by TxtSawTemplate_TextChanged as the user types. Unchecked locks
        /// the box, empties it and clears the template on every selected element. Indeterminate
        /// changes nothing.
        /// </summary>
        private void chkSawTemplate_CheckStateChanged(object sender, EventArgs e)
        {
            // When m_Populating is set, a change of state comes from code filling the form, so
            // nothing is written back to the selection.
            if (!m_Populating)
            {
                // The selection is read once into a local. When it is null, the handler does
                // nothing.
                List<IZElement> izSelectedElementList = this.IzSelectedElementList;
                if (izSelectedElementList != null)
                {
                    string emptySaw = string.Empty;
                    for (int intLoop = 0; intLoop < izSelectedElementList.Count; ++intLoop)
                    {
                        if (this.chkSawTemplate.CheckState == CheckState.Checked)
                            this.txtSawTemplate.ReadOnly = false;
                        else if (this.chkSawTemplate.CheckState == CheckState.Unchecked && this.chkSawTemplate.CheckState == CheckState.Unchecked)
                        {
                            // Locking the box stops further typing from re-applying a template
                            // after the user has opted out.
                            this.txtSawTemplate.ReadOnly = true;
                            // Setting Text raises TxtSawTemplate_TextChanged, and in the Unchecked
                            // state that handler also writes an empty template. The second write
                            // stores the same value, so the result is unchanged.
                            this.txtSawTemplate.Text = string.Empty;
                            this.SetSawTemplate(izSelectedElementList[intLoop], string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when chkProductLabel changes state. Checked marks each selected element with the
        /// label value "True", clears the label on each of its direct children, and resets the
        /// labels further down through CallRecursiveElement. Unchecked empties the text box and
        /// clears each element's label. Indeterminate writes nothing.
        /// </summary>
        private void chkProductLabel_CheckStateChanged(object sender, EventArgs e)
        {
            if (!m_Populating)
            {
                List<IZElement> izSelectedElementList = this.IzSelectedElementList;
                if (izSelectedElementList != null)
                {
                    string Prod_Name = string.Empty;
                    for (int intLoop = 0; intLoop < izSelectedElementList.Count; ++intLoop)
                    {
                        if (this.chkProductLabel.CheckState == CheckState.Checked)
                        {
                            // The default label is the element name in upper case.
                            Prod_Name = izSelectedElementList[intLoop].Name.ToUpper();
                            if (izSelectedElementList != null && izSelectedElementList.Count == 1)
                            {
                                // With exactly one element selected, text the user has already
                                // typed takes priority over the default. For example, an element
                                // named "Door" with an empty box shows "DOOR", while a box holding
                                // "Front" keeps "Front". With several elements selected the box is
                                // not changed.
                                Prod_Name = string.IsNullOrEmpty(this.txtProductLabel.Text) ? izSelectedElementList[intLoop].Name.ToUpper() : this.txtProductLabel.Text;
                                this.txtProductLabel.Text = Prod_Name;
                            }
                            // The label flag is stored as the string "True" rather than as a
                            // boolean.
                            this.SetProductLabel(izSelectedElementList[intLoop], "True");

                            int lCount = 0;
                            // The interop ZArray returns its count and its items through out
                            // parameters, so the children are read by index.
                            ZArray childrenZarray = izSelectedElementList[intLoop].GetChildrenZArray();
                            childrenZarray.Count(out lCount);
                            for (int lIndex = 0; lIndex < lCount; ++lIndex)
                            {
                                childrenZarray.Get(lIndex, out object objAny);
                                // Children that are not IZElement are skipped. Only element
                                // children have their label cleared.
                                if (objAny is IZElement izElement)
                                {
                                    this.SetProductLabel(izElement, string.Empty);
                                    // Clearing the label on the children keeps the selected
                                    // element as the only labelled item in its subtree.
                                    this.CallRecursiveElement(izElement, null, null, RecursiveType.ResetProductLabel);
                                }
                            }
                        }
                        else if (this.chkProductLabel.CheckState == CheckState.Unchecked)
                        {
                            // The box is cleared on every pass, and then each selected element's
                            // label is cleared in turn.
                            this.txtProductLabel.Text = string.Empty;
                            this.SetProductLabel(izSelectedElementList[intLoop], string.Empty);
                        }
                    }
                }
            }
        }
        #endregion

        #region ChkLaminate
        /// <summary>
        /// Click is used here because, for an auto-check check box, Checked already holds its new
        /// value when Click fires. Setting Checked from code does not raise Click, so the combo
        /// boxes do not follow changes made by code.
        /// </summary>
        private void ChkLaminate_Click(object sender, EventArgs e)
        {
            if (this.chkLaminate.Checked)
            {
                // The laminate combo boxes are enabled only when cmbMaterial has items. Their own
                // item lists are not checked, so an empty material list keeps both combo boxes
                // disabled even while the box is ticked.
                this.cmbMaterialLaminateTop.Enabled = this.cmbMaterial.Items.Count > 0;
                this.cmbMaterialLaminateBottom.Enabled = this.cmbMaterial.Items.Count > 0;
            }
            else
            {
                this.cmbMaterialLaminateTop.Enabled = false;
                this.cmbMaterialLaminateBottom.Enabled = false;
            }
        }
        #endregion

        #region TxtSawTemplate
        /// <summary>
        /// Writes the typed template text to every selected element when chkSawTemplate is Checked,
        /// and clears it when the box is Unchecked.
        /// </summary>
        private void TxtSawTemplate_TextChanged(object sender, EventArgs e)
        {
            if (!m_Populating)
            {
                List<IZElement> izSelectedElementList = this.IzSelectedElementList;
                if (izSelectedElementList != null)
                {
                    // With several elements selected, an Indeterminate check box means their
                    // templates differ. Typing here sets the box to Checked, so that the text is
                    // applied to all of them. Setting CheckState raises
                    // chkSawTemplate_CheckStateChanged, which unlocks the box. For example, with
                    // three elements selected and "A" typed, the state becomes Checked and all
                    // three receive "A". With one element and an Indeterminate box, nothing is
                    // written.
                    if (izSelectedElementList.Count > 1 && this.chkSawTemplate.CheckState == CheckState.Indeterminate)
                        this.chkSawTemplate.CheckState = CheckState.Checked;

                    for (int intLoop = 0; intLoop < izSelectedElementList.Count; ++intLoop)
                    {
                        if (this.chkSawTemplate.CheckState == CheckState.Checked)
                        {
                            this.SetSawTemplate(izSelectedElementList[intLoop], this.txtSawTemplate.Text);
                        }
                        else if (this.chkSawTemplate.CheckState == CheckState.Unchecked)
                        {
                            // Emptying Text inside its own TextChanged handler raises the event
                            // again. On that second call the text is already empty, so the
                            // recursion stops after one level.
                            this.txtSawTemplate.Text = string.Empty;
                            this.SetSawTemplate(izSelectedElementList[intLoop], string.Empty);
                        }
                    }
                }
            }
        }
        #endregion

        #region MouseHover_MouseLeave

        #region MouseHover
        /// <summary>
        /// Starts, or restarts, the wait before the L1 edge-band preview is shown. Calling Stop and
        /// then Start on a running Windows Forms timer restarts its countdown, so the interval is
        /// always measured from the last hover event.
        /// </summary>
        private void chkL1_MouseHover(object sender, EventArgs e)
        {
            // A delay of zero or less turns the hover preview off, and both hover and leave then
            // do nothing.
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                // Hover timer check
                if (m_HoverL1WaitTimer.Enabled)
                {
                    m_HoverL1WaitTimer.Stop();
                    m_HoverL1WaitTimer.Start();
                }
                else if (!m_HoverL1WaitTimer.Enabled)
                {
                    // Enabled = true already starts a Windows Forms timer, so the Start call that
                    // follows changes nothing.
                    m_HoverL1WaitTimer.Enabled = true;
                    m_HoverL1WaitTimer.Start();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as chkL1_MouseHover, using m_HoverL2WaitTimer.
        /// </summary>
        private void chkL2_MouseHover(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                // Hover timer check
                if (m_HoverL2WaitTimer.Enabled)
                {
                    m_HoverL2WaitTimer.Stop();
                    m_HoverL2WaitTimer.Start();
                }
                else if (!m_HoverL2WaitTimer.Enabled)
                {
                    m_HoverL2WaitTimer.Enabled = true;
                    m_HoverL2WaitTimer.Start();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as chkL1_MouseHover, using m_HoverW1WaitTimer.
        /// </summary>
        private void chkW1_MouseHover(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                // Hover timer check
                if (m_HoverW1WaitTimer.Enabled)
                {
                    m_HoverW1WaitTimer.Stop();
                    m_HoverW1WaitTimer.Start();
                }
                else if (!m_HoverW1WaitTimer.Enabled)
                {
                    m_HoverW1WaitTimer.Enabled = true;
                    m_HoverW1WaitTimer.Start();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as chkL1_MouseHover, using m_HoverW2WaitTimer.
        /// </summary>
        private void chkW2_MouseHover(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                // Hover timer check
                if (m_HoverW2WaitTimer.Enabled)
                {
                    m_HoverW2WaitTimer.Stop();
                    m_HoverW2WaitTimer.Start();
                }
                else if (!m_HoverW2WaitTimer.Enabled)
                {
                    m_HoverW2WaitTimer.Enabled = true;
                    m_HoverW2WaitTimer.Start();
                }
            }
        }
        #endregion

        #region MouseLeave
        /// <summary>
        /// When the L1 timer is still waiting, leaving the control only cancels it. Otherwise, if
        /// m_ShowL1Arrow is set, the flag is cleared and HighlightOikemaPanelBorder is called with
        /// 0 for the first selected element. Exactly one of these two branches runs on each leave.
        /// </summary>
        private void chkL1_MouseLeave(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                if (m_HoverL1WaitTimer.Enabled)
                {
                    m_HoverL1WaitTimer.Stop();
                    m_HoverL1WaitTimer.Enabled = false;
                }
                else if (m_ShowL1Arrow)
                {
                    m_ShowL1Arrow = false;
                    // Indexes m_IzSelectedElementList directly, so this branch requires the list
                    // to be non-null and to hold at least one element.
                    this.m_OKEQuery.HighlightOikemaPanelBorder(m_IzSelectedElementList[0], 0);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as chkL1_MouseLeave, using m_HoverL2WaitTimer and
        /// m_ShowL2Arrow, and the same requirement for a non-empty selection.
        /// </summary>
        private void chkL2_MouseLeave(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                if (m_HoverL2WaitTimer.Enabled)
                {
                    m_HoverL2WaitTimer.Stop();
                    m_HoverL2WaitTimer.Enabled = false;
                }
                else if (m_ShowL2Arrow)
                {
                    m_ShowL2Arrow = false;
                    this.m_OKEQuery.HighlightOikemaPanelBorder(m_IzSelectedElementList[0], 0);
                }

            }
        }

        /// <summary>
        /// Follows the same pattern as chkL1_MouseLeave, using m_HoverW1WaitTimer and
        /// m_ShowW1Arrow.
        /// </summary>
        private void chkW1_MouseLeave(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                if (m_HoverW1WaitTimer.Enabled)
                {
                    m_HoverW1WaitTimer.Stop();
                    m_HoverW1WaitTimer.Enabled = false;
                }
                else if (m_ShowW1Arrow)
                {
                    m_ShowW1Arrow = false;
                    this.m_OKEQuery.HighlightOikemaPanelBorder(m_IzSelectedElementList[0], 0);
                }

            }
        }

        /// <summary>
        /// Follows the same pattern as chkL1_MouseLeave, using m_HoverW2WaitTimer and
        /// m_ShowW2Arrow.
        /// </summary>
        private void chkW2_MouseLeave(object sender, EventArgs e)
        {
            if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay > 0)
            {
                if (m_HoverW2WaitTimer.Enabled)
                {
                    m_HoverW2WaitTimer.Stop();
                    m_HoverW2WaitTimer.Enabled = false;
                }
                else if (m_ShowW2Arrow)
                {
                    m_ShowW2Arrow = false;
                    this.m_OKEQuery.HighlightOikemaPanelBorder(m_IzSelectedElementList[0], 0);
                }

            }
        }
        #endregion
        #endregion
        #endregion

        #region Combobox Edge Band Original
        private void cmbEdgeBandAll_Validated(object sender, EventArgs e)
        {
        }

        private void cmbEdgeBandL1_EnabledChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region Dispose
        /// <summary>
        /// Uses the standard dispose pattern. Managed components are released only when disposing
        /// is true, not when the object is finalized, and the base class always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components can be null when the designer created no components, which is why the
                // null-conditional call is used.
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Debug Event Functions

        /// <summary>
        /// Each Enter handler writes its own name as an Information entry with a fixed event id,
        /// but only when m_LogDebugEvents is set.
        /// </summary>
        private void chkCutting_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                // The text contains no format items, so string.Format returns it unchanged. A
                // literal brace added to the text would make the call throw FormatException.
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkCutting_Enter"), EventLogEntryType.Information, 1701);
            }
        }

        private void chkSwitchLW_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkSwitchLW_Enter"), EventLogEntryType.Information, 1702);
            }
        }

        private void chkCnc_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkCnc_Enter"), EventLogEntryType.Information, 1703);
            }
        }

        private void chkRotateCnc180_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkRotateCnc180_Enter"), EventLogEntryType.Information, 1704);
            }
        }

        private void chkPurchase_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkPurchase_Enter"), EventLogEntryType.Information, 1705);
            }
        }

        /// <summary>
        /// Logs focus entering the L1 check box, using the same pattern as the other Enter
        /// handlers.
        /// </summary>
        private void chkL1_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkL1_Enter"), EventLogEntryType.Information, 1706);
            }
        }

        private void chkL2_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkL2_Enter"), EventLogEntryType.Information, 1707);
            }
        }

        private void chkW1_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkW1_Enter"), EventLogEntryType.Information, 1708);
            }
        }

        private void chkW2_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkW2_Enter"), EventLogEntryType.Information, 1710);
            }
        }

        private void chkAll_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkAll_Enter"), EventLogEntryType.Information, 1711);
            }
        }

        private void chkProductLabel_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkProductLabel_Enter"), EventLogEntryType.Information, 1712);
            }
        }

        private void chkSawTemplate_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkSawTemplate_Enter"), EventLogEntryType.Information, 1713);
            }
        }

        /// <summary>
        /// Logs focus entering chkLaminate. Focus changes do not change the state of the laminate
        /// combo boxes, which only ChkLaminate_Click sets.
        /// </summary>
        private void chkLaminate_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "chkLaminate_Enter"), EventLogEntryType.Information, 1714);
            }
        }

        private void btnBrowseDbMaterial_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "btnBrowseDbMaterial_Enter"), EventLogEntryType.Information, 1715);
            }
        }

        private void btnBrowseDbEdgeband_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "btnBrowseDbEdgeband_Enter"), EventLogEntryType.Information, 1716);
            }
        }

        private void cmbMaterialLaminateTop_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbMaterialLaminateTop_Enter"), EventLogEntryType.Information, 1717);
            }
        }

        private void cmbMaterialLaminateBottom_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbMaterialLaminateBottom_Enter"), EventLogEntryType.Information, 1718);
            }
        }

        private void cmbMaterialOriginal_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbMaterialOriginal_Enter"), EventLogEntryType.Information, 1719);
            }
        }

        private void btnReplaceEdgeBand_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "btnReplaceEdgeBand_Enter"), EventLogEntryType.Information, 1720);
            }
        }

        private void btnRegisterForEvents_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "btnRegisterForEvents_Enter"), EventLogEntryType.Information, 1721);
            }
        }

        /// <summary>
        /// The four edge combo boxes (L1, L2, W1 and W2) each log with their own event id, so each
        /// focus change can be traced to a single control.
        /// </summary>
        private void cmbEdgeBandL1_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandL1_Enter"), EventLogEntryType.Information, 1722);
            }
        }

        private void cmbEdgeBandL2_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandL2_Enter"), EventLogEntryType.Information, 1723);
            }
        }

        private void cmbEdgeBandW1_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandW1_Enter"), EventLogEntryType.Information, 1724);
            }
        }

        private void cmbEdgeBandW2_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandW2_Enter"), EventLogEntryType.Information, 1725);
            }
        }

        private void cmbEdgeBandAll_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandAll_Enter"), EventLogEntryType.Information, 1726);
            }
        }

        private void cmbEdgeBandOriginal_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandOriginal_Enter"), EventLogEntryType.Information, 1727);
            }
        }

        private void cmbEdgeBandNew_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbEdgeBandReplace_Enter"), EventLogEntryType.Information, 1728);
            }
        }

        private void cmbMaterial_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbMaterial_Enter"), EventLogEntryType.Information, 1729);
            }
        }

        private void cmbMaterialNew_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "cmbMaterialNew_Enter"), EventLogEntryType.Information, 1730);
            }
        }

        /// <summary>
        /// Logs focus entering the saw-template text box. Editing it writes to the elements only
        /// through TxtSawTemplate_TextChanged.
        /// </summary>
        private void txtSawTemplate_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "txtSawTemplate_Enter"), EventLogEntryType.Information, 1731);
            }
        }

        /// <summary>
        /// The two remarks boxes log with their own event ids, using the same pattern.
        /// </summary>
        private void txtRemarks1_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "txtRemarks1_Enter"), EventLogEntryType.Information, 1732);
            }
        }

        private void txtRemarks2_Enter(object sender, EventArgs e)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "txtRemarks2_Enter"), EventLogEntryType.Information, 1733);
            }
        }

        #endregion
        #endregion
    }
}
