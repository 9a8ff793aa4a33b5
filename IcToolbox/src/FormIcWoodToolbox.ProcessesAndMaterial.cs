/*
 * Writes the toolbox form's process, edge-band and material choices onto the elements selected in
 * the active IronCAD document, where each choice is stored as a custom parameter. Document-switch,
 * selection and edge checkbox events mostly just restart wait timers, so a burst of events leads
 * to one refresh later. When the active document changes, event subscriptions move from the old
 * document to the new one and a selection refresh is queued. Each Set method reads
 * IzSelectedElementList, returns at once when it is null, and writes "True" or an empty string per
 * element. When ParaflexProIntegrationEnabled is set, material and edge changes also go through
 * m_OKEQuery and OKEUtility for panel and side elements.
 */
using interop.ICApiIronCAD;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace IcToolbox
{
    public partial class FormIcWoodToolbox : Form
    {
        /// <summary>
        /// Moves document event handlers to the newly active document and queues a selection
        /// refresh. If a COMException is thrown while the previous document is read, the catch
        /// block rebinds only the new document. Its log entry calls this case a closed document.
        /// </summary>
        internal void eventIronCADApp_ActiveDocChanged(IZDoc izDoc)
        {
            try
            {
                // A scene document always triggers a refresh. An assembly triggers one only when it
                // differs by name from the current document, so reactivating the same assembly
                // does nothing.
                if (izDoc.Type == eZDocType.eZDocType_SceneDoc ||
                    (izDoc.Type == eZDocType.eZDocType_Assembly && m_currentDoc != null && m_currentDoc.Name != izDoc.Name))
                {
                    // Logging here only runs when m_LogDebugEvents is set. Entry id 1560 marks a
                    // normal switch and 1561 marks the switch handled in the catch block.
                    if (m_LogDebugEvents)
                    {
                        m_EventLog.WriteEntry(String.Format(CultureInfo.CurrentCulture, "Event documentChanged [{0}] from [{1}] to [{2}]",
                            "eventIronCADApp_ActiveDocChanged", m_currentDoc?.Name ?? "None", izDoc.Name), EventLogEntryType.Information, 1560);
                    }
                    // izDoc is unregistered before it is registered, so arriving at the same
                    // document again does not attach its handlers twice. The previous document's
                    // handlers are dropped next.
                    UnRegisterEvents(izDoc);
                    UnRegisterEvents(m_currentDoc);
                    // m_currentDoc must hold the new document before the next event arrives,
                    // because the assembly test above compares names against it.
                    m_currentDoc = izDoc;
                    RegisterEvents(izDoc);
                    // This call only restarts the selection timer, so the form itself is refreshed
                    // later, when that timer ticks.
                    IDDocEvents_SelectionChanged();
                }
            }
            catch (COMException e)
            {
                if (m_LogDebugEvents)
                {
                    m_EventLog.WriteEntry(String.Format(CultureInfo.CurrentCulture, "Event documentChange [{0}] from [{1}] to [{2}]",
                        "eventIronCADApp_ActiveDocChanged", "closed document", izDoc.Name), EventLogEntryType.Information, 1561);
                }
                // Unlike the try path, the previous document is not unregistered here. Only the
                // new one is rebound, and then the same refresh is queued.
                UnRegisterEvents(izDoc);
                m_currentDoc = izDoc;
                RegisterEvents(izDoc);
                IDDocEvents_SelectionChanged();
            }

        }

        /*
         * Event: when a user switch between active document, this event is raised bu IC.
         * Inside the eventIronCADApp_ActiveDocChanged method the form update all the custom
         * parameters.
         * Because IC raise that event twice, we need to create a timer to make that the process occurs once.
         */
        internal void eventIronCADApp_ActiveDocChangedTimer(IZDoc izDoc)
        {
            // While m_Populating is true the switch event is dropped, not deferred, so no timer is
            // started for it.
            if (m_Populating == true) { return; }
            // Setting Enabled and then calling Stop and Start restarts the countdown. A second
            // event inside the interval pushes the tick back, so both events lead to a single
            // tick.
            m_SwitchTabWaitTimer.Enabled = true;
            m_SwitchTabWaitTimer.Stop();
            m_SwitchTabWaitTimer.Start();
        }

        /// <summary>
        /// Restarts m_SelectionWaitTimer on each call, so a run of selection events ends in one
        /// timer tick after the last of them. Calls made while m_Populating is true are ignored.
        /// </summary>
        internal void IDDocEvents_SelectionChanged()
        {
            if (m_Populating == true) { return; }
            m_SelectionWaitTimer.Stop();
            m_SelectionWaitTimer.Start();
        }

        /// <summary>
        /// Refreshes the form for the current selection. With no active document it does nothing.
        /// With a document that is not a scene it only calls UpdateFormButtons(true) and returns.
        /// Otherwise it saves pending remarks edits, calls SetFormStatus, and sets the combo box
        /// styles and buttons according to whether a selection list came back.
        /// </summary>
        internal void SelectionChangedTimer()
        {
            IZDoc izDoc = IZBaseApp.ActiveDoc;
            if (izDoc == null) 
            { 
                return; 
            }
            if (izDoc.Type != eZDocType.eZDocType_SceneDoc)
            {
                UpdateFormButtons(true);
                return;
            }

            // GetSelectedElementList may return null. A null list is logged as zero elements and
            // is treated as no selection below.
            List<IZElement> izSelectedElementList = Utilities.Utility.GetSelectedElementList((IZSceneDoc)izDoc, false, true, m_CommonConfiguration);
            int izElementsNumber = izSelectedElementList == null ? 0 : izSelectedElementList.Count;
            if (m_LogDebugEvents)
            {
                m_EventLog.WriteEntry(String.Format(CultureInfo.CurrentCulture, "Event IDDocEvents_SelectionChanged [{0}] - Number of elements selected [{1}]", 
                    IZBaseApp.ActiveDoc.Name, izElementsNumber), EventLogEntryType.Information, 1581);
            }
            // Remarks typed for the earlier selection are written to
            // m_IzSelectedElementListPrevious, not to the new selection. Each flag is cleared
            // afterwards, so each edit is saved only once.
            if (m_Edit_Remarks1)
            {
                SetRemarks(m_IzSelectedElementListPrevious, 1, txtRemarks1.Text);
                m_Edit_Remarks1 = false;
            }
            if (m_Edit_Remarks2)
            {
                SetRemarks(m_IzSelectedElementListPrevious, 2, txtRemarks2.Text);
                m_Edit_Remarks2 = false;
            }

            SetFormStatus();
            // With a selection, both combo boxes become DropDownList and accept only listed items.
            // Without one they become DropDown, where the text can be typed freely.
            // UpdateFormButtons gets false here and true in the else branch, matching the
            // non-scene case above.
            if (izSelectedElementList != null)
            {
                cmbEdgeBandAll.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
                UpdateFormButtons(false);
            }
            else
            {
                cmbEdgeBandAll.DropDownStyle = ComboBoxStyle.DropDown;
                cmbMaterial.DropDownStyle = ComboBoxStyle.DropDown;
                UpdateFormButtons(true);
            }
        }
        #region Form
        /// <summary>
        /// When form closed
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Dispose follows Close, so this form instance cannot be shown again afterwards.
            Close();
            Dispose();
        }
        #endregion Form
        #region Edge banding
        /// <summary>
        /// Copies the "all" checkbox's checked and enabled state, selected index and text to the
        /// four edge controls. It also sets all four m_ActiveEdgeBandItem fields to the same item.
        /// These are all set before SetEdgBand, ApplyBorderTexture and UpdateLabelInfo run.
        /// </summary>
        private void ChkAll_Click(object sender, EventArgs e)
        {
            chkL1.Checked = chkL2.Checked = chkW1.Checked = chkW2.Checked = chkAll.Checked;
            chkL1.Enabled = chkL2.Enabled = chkW1.Enabled = chkW2.Enabled = chkAll.Enabled;
            cmbEdgeBandL1.SelectedIndex = cmbEdgeBandL2.SelectedIndex = cmbEdgeBandW1.SelectedIndex = cmbEdgeBandW2.SelectedIndex = cmbEdgeBandAll.SelectedIndex;
            // Text is copied after SelectedIndex so that typed text is carried over even when it
            // matches no list item. In DropDown style that case leaves SelectedIndex at -1.
            cmbEdgeBandL1.Text = cmbEdgeBandL2.Text = cmbEdgeBandW1.Text = cmbEdgeBandW2.Text = cmbEdgeBandAll.Text;
            // When cmbEdgeBandAll has nothing selected, SelectedItem is null, and all four active
            // items become null.
            m_ActiveEdgeBandItemL1 = m_ActiveEdgeBandItemL2 = m_ActiveEdgeBandItemW1 = m_ActiveEdgeBandItemW2 = (Custom.EdgeBandItem)cmbEdgeBandAll.SelectedItem;
            SetEdgBand();
            ApplyBorderTexture();
            StringBuilder izLabel = UpdateLabelInfo();
            // UpdateLabelInfo may return null, which is shown as empty text.
            txtInfo.Text = izLabel == null ? string.Empty : izLabel.ToString();
        }

        /// <summary>
        /// chkAll ends up checked only when all four edges are checked. With
        /// ParaflexProIntegrationEnabled, all four hover timers are stopped and the edge work is
        /// left to m_ParaflexL1WaitTimer, restarted as a debounce. Without it, the edge band and
        /// info text are updated immediately.
        /// </summary>
        private void ChkL1_Click(object sender, EventArgs e)
        {
            chkAll.Checked = chkL1.Checked && chkL2.Checked && chkW1.Checked && chkW2.Checked;
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
            {
                m_HoverL1WaitTimer.Enabled = false;
                m_HoverL1WaitTimer.Stop();
                m_HoverL2WaitTimer.Enabled = false;
                m_HoverL2WaitTimer.Stop();
                m_HoverW1WaitTimer.Enabled = false;
                m_HoverW1WaitTimer.Stop();
                m_HoverW2WaitTimer.Enabled = false;
                m_HoverW2WaitTimer.Stop();

                // A running timer is restarted so repeated clicks push the tick back. The second
                // test is then false because Enabled is still true, so only one of the two blocks
                // runs per click.
                if (m_ParaflexL1WaitTimer.Enabled)
                {
                    m_ParaflexL1WaitTimer.Stop();
                    m_ParaflexL1WaitTimer.Start();
                }
                if (!m_ParaflexL1WaitTimer.Enabled)
                {
                    // It's important to do a Start after the Stop, if not the timer will not raise the Click event
                    m_ParaflexL1WaitTimer.Enabled = true;
                    m_ParaflexL1WaitTimer.Start();
                }
            }
            else
            {
                SetEdgBand();

                StringBuilder izLabel = UpdateLabelInfo();
                txtInfo.Text = izLabel == null ? string.Empty : izLabel.ToString();
            }
        }

        /// <summary>
        /// Same flow as ChkL1_Click, but it restarts m_ParaflexL2WaitTimer for edge L2.
        /// </summary>
        private void ChkL2_Click(object sender, EventArgs e)
        {
            chkAll.Checked = chkL1.Checked && chkL2.Checked && chkW1.Checked && chkW2.Checked;
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
            {
                m_HoverL1WaitTimer.Enabled = false;
                m_HoverL1WaitTimer.Stop();
                m_HoverL2WaitTimer.Enabled = false;
                m_HoverL2WaitTimer.Stop();
                m_HoverW1WaitTimer.Enabled = false;
                m_HoverW1WaitTimer.Stop();
                m_HoverW2WaitTimer.Enabled = false;
                m_HoverW2WaitTimer.Stop();

                if (m_ParaflexL2WaitTimer.Enabled)
                {
                    m_ParaflexL2WaitTimer.Stop();
                    m_ParaflexL2WaitTimer.Start();
                }
                if (!m_ParaflexL2WaitTimer.Enabled)
                {
                    // It's important to do a Start after the Stop, if not the timer will not raise the Click event
                    m_ParaflexL2WaitTimer.Enabled = true;
                    m_ParaflexL2WaitTimer.Start();
                }
            }
            else
            {
                SetEdgBand();

                StringBuilder izLabel = UpdateLabelInfo();
                txtInfo.Text = izLabel == null ? string.Empty : izLabel.ToString();
            }
        }

        /// <summary>
        /// Same flow as ChkL1_Click, but it restarts m_ParaflexW1WaitTimer for edge W1.
        /// </summary>
        private void ChkW1_Click(object sender, EventArgs e)
        {
            chkAll.Checked = chkL1.Checked && chkL2.Checked && chkW1.Checked && chkW2.Checked;
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
            {
                m_HoverL1WaitTimer.Enabled = false;
                m_HoverL1WaitTimer.Stop();
                m_HoverL2WaitTimer.Enabled = false;
                m_HoverL2WaitTimer.Stop();
                m_HoverW1WaitTimer.Enabled = false;
                m_HoverW1WaitTimer.Stop();
                m_HoverW2WaitTimer.Enabled = false;
                m_HoverW2WaitTimer.Stop();

                if (m_ParaflexW1WaitTimer.Enabled)
                {
                    m_ParaflexW1WaitTimer.Stop();
                    m_ParaflexW1WaitTimer.Start();
                }
                if (!m_ParaflexW1WaitTimer.Enabled)
                {
                    // It's important to do a Start after the Stop, if not the timer will not raise the Click event
                    m_ParaflexW1WaitTimer.Enabled = true;
                    m_ParaflexW1WaitTimer.Start();
                }
            }
            else
            {
                SetEdgBand();

                StringBuilder izLabel = UpdateLabelInfo();
                txtInfo.Text = izLabel == null ? string.Empty : izLabel.ToString();
            }
        }

        /// <summary>
        /// Same flow as ChkL1_Click, but it restarts m_ParaflexW2WaitTimer for edge W2.
        /// </summary>
        private void ChkW2_Click(object sender, EventArgs e)
        {
            chkAll.Checked = chkL1.Checked && chkL2.Checked && chkW1.Checked && chkW2.Checked;
            if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
            {
                m_HoverL1WaitTimer.Enabled = false;
                m_HoverL1WaitTimer.Stop();
                m_HoverL2WaitTimer.Enabled = false;
                m_HoverL2WaitTimer.Stop();
                m_HoverW1WaitTimer.Enabled = false;
                m_HoverW1WaitTimer.Stop();
                m_HoverW2WaitTimer.Enabled = false;
                m_HoverW2WaitTimer.Stop();

                if (m_ParaflexW2WaitTimer.Enabled)
                {
                    m_ParaflexW2WaitTimer.Stop();
                    m_ParaflexW2WaitTimer.Start();
                }
                if (!m_ParaflexW2WaitTimer.Enabled)
                {
                    // It's important to do a Start after the Stop, if not the timer will not raise the Click event
                    m_ParaflexW2WaitTimer.Enabled = true;
                    m_ParaflexW2WaitTimer.Start();
                }
            }
            else
            {
                SetEdgBand();

                StringBuilder izLabel = UpdateLabelInfo();
                txtInfo.Text = izLabel == null ? string.Empty : izLabel.ToString();
            }
        }
        #endregion

        #region Processes
        /// <summary>
        /// Writes the cutting flag from chkCutting to every selected element. Turning cutting on
        /// clears Purchase on each element and on the form, so the two stay exclusive. It also
        /// works out chkSwitchLW's tri-state from each element's stored ictb_SwitchLW value.
        /// chkSwitchLW is enabled only if cutting was set on at least one element, so an empty list
        /// leaves it disabled.
        /// </summary>
        private void SetCutting()
        {
            List<IZElement> izSelectedElementList = IzSelectedElementList;
            bool cuttingSelected = false;
            string cuttingSelectedSwitch = string.Empty;
            string cuttingSelectedSwitchFirst = string.Empty;

            if (izSelectedElementList == null) { return; }
            for (int i = 0; i < izSelectedElementList.Count; i++)
            {
                IZElement izElement = izSelectedElementList[i];
                if (chkCutting.Checked)
                {
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Processes.ictb_Cutting.ToString(), "True");
                    cuttingSelected = true;
                    Utilities.Utility.SetCustomParameter(izElement,
                        Enumeration.Processes.ictb_Purchase.ToString(), string.Empty);
                    chkPurchase.Checked = false;
                }
                else
                {
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Processes.ictb_Cutting.ToString(), string.Empty);
                    // Turning cutting off unchecks the switch box on each pass. The stored
                    // ictb_SwitchLW value read next then sets it again.
                    chkSwitchLW.Checked = false;
                }
                cuttingSelectedSwitch = Utilities.Utility.GetCustomParameter(izSelectedElementList[i], Enumeration.Material.ictb_SwitchLW.ToString());
                // Each element's switch value is compared with the first element's. For values
                // "True", "True", "" the state goes Checked after the first element, Checked after
                // the second, then Indeterminate at the third, and it stays Indeterminate.
                cuttingSelectedSwitchFirst = (i == 0) ? cuttingSelectedSwitch : cuttingSelectedSwitchFirst;
                if (chkSwitchLW.CheckState != CheckState.Indeterminate)
                {
                    // Once Indeterminate, the state is never reset inside this loop. A mixed
                    // selection therefore stays mixed even if later elements agree with the first.
                    chkSwitchLW.CheckState = (i > 0 && cuttingSelectedSwitch != cuttingSelectedSwitchFirst) ? CheckState.Indeterminate : CheckState.Unchecked;
                }
                if (!String.IsNullOrEmpty(cuttingSelectedSwitch) && chkSwitchLW.CheckState != CheckState.Indeterminate)
                {
                    chkSwitchLW.CheckState = CheckState.Checked;
                }
            }
            chkSwitchLW.Enabled = cuttingSelected;
        }

        /// <summary>
        /// Writes the ictb_SwitchLW flag to each element and, when SwitchEdgeband is configured,
        /// moves the four edge parameters one place around the panel. Checked sets L1 from W2, W1
        /// from L1, L2 from W1 and W2 from L2; unchecked does the reverse, so switching on and then
        /// off restores the original edges. For example, L1="A", W1="", L2="B", W2="" becomes
        /// L1="", W1="A", L2="", W2="B".
        /// </summary>
        private void SwitchLW()
        {
            List<IZElement> izSelectedElementList = IzSelectedElementList;
            if (izSelectedElementList == null) { return; }
            for (int i = 0; i < izSelectedElementList.Count; i++)
            {
                IZElement izElement = izSelectedElementList[i];
                string grain = Utilities.Utility.GetCustomParameter(izElement, Enumeration.Material.ictb_Grain.ToString());
                bool SwitchLW = chkSwitchLW.Checked;

                string valueEdge1 = Utilities.Utility.GetCustomParameter(izElement, Enumeration.Edges.ictb_L1.ToString());
                string newValueEdge1 = string.Empty;
                int newIndexEdge1 = -1;
                string valueEdge2 = Utilities.Utility.GetCustomParameter(izElement, Enumeration.Edges.ictb_W1.ToString());
                string newValueEdge2 = string.Empty;
                int newIndexEdge2 = -1;
                string valueEdge3 = Utilities.Utility.GetCustomParameter(izElement, Enumeration.Edges.ictb_L2.ToString());
                string newValueEdge3 = string.Empty;
                int newIndexEdge3 = -1;
                string valueEdge4 = Utilities.Utility.GetCustomParameter(izElement, Enumeration.Edges.ictb_W2.ToString());
                string newValueEdge4 = string.Empty;
                int newIndexEdge4 = -1;
                if (SwitchLW)
                {
                    // Save value an index combobox
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_SwitchLW.ToString(), "True");
                    // Parameter Edge
                    newValueEdge1 = valueEdge4;
                    // The combo box index is taken from the box that shows the source edge, so the
                    // form's combos move with their values. These indexes come from the form, not
                    // from the element, so every element gets the same ones.
                    newIndexEdge1 = cmbEdgeBandW2.SelectedIndex;
                    newValueEdge2 = valueEdge1;
                    newIndexEdge2 = cmbEdgeBandL1.SelectedIndex;
                    newValueEdge3 = valueEdge2;
                    newIndexEdge3 = cmbEdgeBandW1.SelectedIndex;
                    newValueEdge4 = valueEdge3;
                    newIndexEdge4 = cmbEdgeBandL2.SelectedIndex;
                }
                else
                {
                    // Save value an index combobox
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_SwitchLW.ToString(), string.Empty);
                    // Parameter Edge                
                    newValueEdge1 = valueEdge2;
                    newIndexEdge1 = cmbEdgeBandW1.SelectedIndex;
                    newValueEdge2 = valueEdge3;
                    newIndexEdge2 = cmbEdgeBandL2.SelectedIndex;
                    newValueEdge3 = valueEdge4;
                    newIndexEdge3 = cmbEdgeBandW2.SelectedIndex;
                    newValueEdge4 = valueEdge1;
                    newIndexEdge4 = cmbEdgeBandL1.SelectedIndex;
                }
                // ParaflexProSync integration - Change panel material and grain
                if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled && 
                   (cmbMaterial.SelectedItem != null && !String.IsNullOrEmpty(cmbMaterial.SelectedItem.ToString())))
                {
                    string izMaterial = cmbMaterial.SelectedItem.ToString();
                    Custom.MaterialItem sourceMaterialItem = (Custom.MaterialItem)cmbMaterial.SelectedItem;
                    OKEQuery.OKEQuery.OikemaElementType oikemaElementType = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                    try
                    {
                        // If the type query throws, a warning is shown and break ends the whole
                        // loop. The current and remaining elements then get no material update and
                        // no edge rotation, although the current element's switch flag is already
                        // written.
                        oikemaElementType = m_OKEQuery.getOikemaElementType(izElement);
                    }
                    catch (Exception eoke)
                    {
                        MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    // Only elements the query reports as panel or side get their material updated
                    // to the selected cmbMaterial item.
                    if (oikemaElementType == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL || oikemaElementType == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE)
                    {
                        Utilities.OKEUtility.UpdateParaflexMaterial(m_OKEQuery, m_CommonConfiguration, izElement, sourceMaterialItem, null, false);
                    }
                }
                // Edgingband add in switch Length / Width
                if (m_CommonConfiguration.IcToolboxConfiguration.SwitchEdgeband)
                {
                    // Edge 1 "Length 1"
                    if (!string.IsNullOrEmpty(newValueEdge1))
                    {
                        // An empty source value clears the target parameter and unchecks its box,
                        // so an unbanded edge moves too. With several elements, the form's
                        // checkboxes end up showing the last element's result.
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_L1.ToString(), newValueEdge1);
                        cmbEdgeBandL1.SelectedIndex = newIndexEdge1;
                        chkL1.Checked = true;
                    }
                    else
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_L1.ToString(), string.Empty);
                        chkL1.Checked = false;
                    }
                    // Edge 2 "Width 1"
                    if (!string.IsNullOrEmpty(newValueEdge2))
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_W1.ToString(), newValueEdge2);
                        cmbEdgeBandW1.SelectedIndex = newIndexEdge2;
                        chkW1.Checked = true;
                    }
                    else
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_W1.ToString(), string.Empty);
                        chkW1.Checked = false;
                    }
                    // Edge 3 "Length 2"
                    if (!string.IsNullOrEmpty(newValueEdge3))
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_L2.ToString(), newValueEdge3);
                        cmbEdgeBandL2.SelectedIndex = newIndexEdge3;
                        chkL2.Checked = true;
                    }
                    else
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_L2.ToString(), string.Empty);
                        chkL2.Checked = false;
                    }
                    // Edge 4 "Width 2"
                    if (!string.IsNullOrEmpty(newValueEdge4))
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_W2.ToString(), newValueEdge4);
                        cmbEdgeBandW2.SelectedIndex = newIndexEdge4;
                        chkW2.Checked = true;
                    }
                    else
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Edges.ictb_W2.ToString(), string.Empty);
                        chkW2.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the CNC flag from chkCnc to every selected element. Turning CNC on clears
        /// Purchase on the element and the form and calls SetOkeNOT on elements that IsOikemaPanel
        /// accepts. Turning it off calls RemoveOkeNOT on those elements instead.
        /// </summary>
        private void SetCnc()
        {
            List<IZElement> izSelectedElementList = IzSelectedElementList;
            if (izSelectedElementList == null) { return; }
            bool cncSelected = false;
            for (int i = 0; i < izSelectedElementList.Count; i++)
            {
                IZElement izElement = izSelectedElementList[i];
                if (chkCnc.Checked)
                {
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Processes.ictb_Cnc.ToString(), "True");
                    cncSelected = true;
                    Utilities.Utility.SetCustomParameter(izElement, 
                        Enumeration.Processes.ictb_Purchase.ToString(), String.Empty);
                    chkPurchase.Checked = false;
                    if (Utilities.OKEUtility.IsOikemaPanel(m_OKEQuery, izElement))
                    {
                        Utilities.OKEUtility.SetOkeNOT(izElement);
                    }
                }
                else
                {
                    Utilities.Utility.SetCustomParameter(izElement, 
                        Enumeration.Processes.ictb_Cnc.ToString(), String.Empty);
                    if (Utilities.OKEUtility.IsOikemaPanel(m_OKEQuery, izElement))
                    {
                        Utilities.OKEUtility.RemoveOkeNOT(izElement);
                    }
                }
                // This is set on each pass but ends up enabled only if CNC was set on at least one
                // element. An empty list leaves chkRotateCnc180 as it was.
                chkRotateCnc180.Enabled = cncSelected;
            }

        }

        /// <summary>
        /// Copies chkRotateCnc180 to each element's ictb_Rotate180 parameter, writing "True" when
        /// checked and an empty string otherwise.
        /// </summary>
        private void Rotate180cnc()
        {
            List<IZElement> izSelectedElementList = IzSelectedElementList;
            if (izSelectedElementList == null) { return; }
            for (int i = 0; i < izSelectedElementList.Count; i++)
            {
                IZElement izElement = izSelectedElementList[i];
                if (chkRotateCnc180.Checked)
                {
                    Utilities.Utility.SetCustomParameter(izElement, 
                        Enumeration.Processes.ictb_Rotate180.ToString(), "True");
                }
                else
                {
                    Utilities.Utility.SetCustomParameter(izElement, 
                        Enumeration.Processes.ictb_Rotate180.ToString(), String.Empty);
                }
            }
        }


        /// <summary>
        /// Purchase excludes the other processes. Checking it clears Cutting, Cnc, Rotate180 and
        /// SwitchLW on each element and unchecks their boxes. Unchecking it clears only the
        /// Purchase flag and does not restore the others.
        /// </summary>
        private void SetPurchase()
        {
            List<IZElement> izSelectedElementList = IzSelectedElementList;
            if (izSelectedElementList == null) { return; }
            for (int i = 0; i < izSelectedElementList.Count; i++)
            {
                IZElement izElement = izSelectedElementList[i];
                if (chkPurchase.Checked)
                {
                    Utilities.Utility.SetCustomParameter(izElement, 
                        Enumeration.Processes.ictb_Purchase.ToString(), "True");
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Processes.ictb_Cutting.ToString(), String.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Processes.ictb_Cnc.ToString(), String.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Processes.ictb_Rotate180.ToString(), String.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_SwitchLW.ToString(), String.Empty);

                    chkCutting.Checked = false;
                    chkSwitchLW.Checked = false;
                    chkCnc.Checked = false;
                    chkRotateCnc180.Checked = false;

                }
                else
                {
                    Utilities.Utility.SetCustomParameter(izElement, 
                        Enumeration.Processes.ictb_Purchase.ToString(), String.Empty);
                }
            }
        }
        #endregion Processes
        #region Material
        /// <summary>
        /// Reads the material, grain and description from cmbMaterial, and reads the laminate top
        /// and bottom materials only when chkLaminate is checked. These values are written to each
        /// selected element whose cutting box is checked; when cutting is unchecked, every material
        /// parameter is cleared instead.
        /// </summary>
        private void SetMaterial()
        {
            string material = string.Empty;
            string grain = string.Empty;
            string materialDescription = string.Empty;
            Custom.MaterialItem materialItem = null;
            Custom.MaterialItem materialTopItem = null;
            if (cmbMaterial.SelectedItem != null && !String.IsNullOrEmpty(cmbMaterial.SelectedItem.ToString())) 
            {
                material = cmbMaterial.SelectedItem.ToString();
                materialItem = (Custom.MaterialItem)cmbMaterial.SelectedItem;
                grain = materialItem.Grain.ToString();
                materialDescription = materialItem.Description.ToString();
            }
            string materialLaminateTop = string.Empty;
            string materialLaminateBot = string.Empty;
            string grainLaminateTop = string.Empty;
            string grainLaminateBot = string.Empty;
            // With laminate unchecked, the four laminate values stay empty. The writes below then
            // clear any laminate already stored on the element.
            if (chkLaminate.Checked)
            {
                if (cmbMaterialLaminateTop.SelectedItem != null && !String.IsNullOrEmpty(cmbMaterialLaminateTop.SelectedItem.ToString()))
                {
                    materialLaminateTop = cmbMaterialLaminateTop.SelectedItem.ToString();
                    materialTopItem = (Custom.MaterialItem)cmbMaterialLaminateTop.SelectedItem;
                    grainLaminateTop = materialTopItem.Grain.ToString();
                }
                if (cmbMaterialLaminateBottom.SelectedItem != null && !String.IsNullOrEmpty(cmbMaterialLaminateBottom.SelectedItem.ToString()))
                {
                    materialLaminateBot = cmbMaterialLaminateBottom.SelectedItem.ToString();
                    grainLaminateBot = ((Custom.MaterialItem)cmbMaterialLaminateBottom.SelectedItem).Grain.ToString();
                }
            }
            List<IZElement> izSelectedElementList = IzSelectedElementList;
            if (izSelectedElementList == null) { return; }
            for (int i = 0; i < izSelectedElementList.Count; i++)
            {
                IZElement izElement = izSelectedElementList[i];
                // Material is kept only together with cutting. Assemblies and parts (including
                // ZTYPE_UNIQUE, cast as a part) also get their BOM description and material name
                // set to the material text.
                if (chkCutting.Checked)
                {
                    // Attribute material
                    if (izElement.Type == eZElementType.eZElementType_Assembly)
                    {
                        ((IZAssembly)izElement).BOMDescription = material;
                        ((IZAssemblyProperty)izElement).SetMaterialName(material, false);
                    }
                    else if (izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.ZTYPE_UNIQUE)
                    {
                        ((IZPart)izElement).BOMDescription = material;
                        ((IZPartProperty)izElement).SetMaterialName(material, false);
                    }

                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_Material.ToString(), material);
                    // The description is written only when non-empty, so an element keeps its old
                    // description if the new item has none. The else branch further down clears
                    // it.
                    if (!string.IsNullOrEmpty(materialDescription))
                    {
                        Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_MaterialDescription.ToString(), materialDescription);
                    }
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_Grain.ToString(), grain);

                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_MaterialLaminateTop.ToString(), materialLaminateTop);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_GrainLaminateTop.ToString(), grainLaminateTop);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_MaterialLaminateBottom.ToString(), materialLaminateBot);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_GrainLaminateBottom.ToString(), grainLaminateBot);
                    if (m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                    {
                        OKEQuery.OKEQuery.OikemaElementType oikemaElementType = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                        try
                        {
                            // A failed type query shows a warning and break ends the loop, so the
                            // remaining elements are left unchanged.
                            oikemaElementType = m_OKEQuery.getOikemaElementType(izElement);
                        }
                        catch (Exception eoke)
                        {
                            MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                        if (oikemaElementType == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL || oikemaElementType == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE)
                        {
                            // A panel or side gets the top laminate material when laminate is
                            // checked and a top item exists, and the main material otherwise. The
                            // main material is null when cmbMaterial has no selection.
                            if (chkLaminate.Checked && materialTopItem != null)
                            {
                                Utilities.OKEUtility.UpdateParaflexMaterial(m_OKEQuery, m_CommonConfiguration, izElement, materialTopItem, null, false);
                            }
                            else
                            {
                                Utilities.OKEUtility.UpdateParaflexMaterial(m_OKEQuery, m_CommonConfiguration, izElement, materialItem, null, false);
                            }
                            // Panel thickness changes only for a selected material whose Thickness
                            // is above zero; a zero thickness leaves the panel as it is.
                            if (materialItem != null && materialItem.Thickness > 0)
                            {
                                Utilities.OKEUtility.UpdatePanelThickness(izElement, materialItem.Thickness);
                            }
                        }
                    }
                }
                else
                {
                    // Attribute material
                    if (izElement.Type == eZElementType.eZElementType_Assembly)
                    {
                        ((IZAssembly)izElement).BOMDescription = string.Empty;
                        ((IZAssemblyProperty)izElement).SetMaterialName(string.Empty, false);
                    }
                    else if (izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.ZTYPE_UNIQUE)
                    {
                        ((IZPart)izElement).BOMDescription = string.Empty;
                        ((IZPartProperty)izElement).SetMaterialName(string.Empty, false);
                    }
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_Material.ToString(), string.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_MaterialDescription.ToString(), string.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_Grain.ToString(), string.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_MaterialLaminateTop.ToString(), string.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_GrainLaminateTop.ToString(), string.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_MaterialLaminateBottom.ToString(), string.Empty);
                    Utilities.Utility.SetCustomParameter(izElement, Enumeration.Material.ictb_GrainLaminateBottom.ToString(), string.Empty);
                }
            }
        }
        #endregion
    }
}
