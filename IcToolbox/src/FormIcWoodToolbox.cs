/*
 * Keeps the wood toolbox form in step with the CAD application's active document and selection. It
 * fills the edgeband, material, laminate, product label and saw template controls from the custom
 * parameters of the selected elements. Static timers shared by all instances debounce five kinds
 * of event: document switches, selection changes, remarks typing, delayed edge texture updates and
 * hover highlights of one panel edge. Each tick handler disables its own timer so it runs once per
 * start. The selection is re-read through IzSelectedElementList, and m_Populating is raised while
 * controls are being refilled.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;
using interop.ICApiIronCAD;
using OKEQuery;
using IcToolbox.Configuration;
using IcToolbox.Utilities;
using IcToolbox.Enumeration;
using IcToolbox.Custom;

namespace IcToolbox
{
  #region public class FormIcWoodToolbox : Form
  /// <summary>
  /// This class represents the wood toolbox form
  /// </summary>
  public partial class FormIcWoodToolbox : Form
  {
    #region Private Variables
    private IZBaseApp m_IZBaseApp;
    private DDEventsObj m_IDDocEvents;
    private IZDoc m_currentDoc;
    private ZIronCADApp m_ZIronCADApp;
    /// <summary>
    /// Set by the IzSelectedElementList getter to the list reference it held before the read, not a
    /// copy; when the active document is not a scene the getter clears that same list in place, so
    /// this field is emptied too.
    /// </summary>
    private List<IZElement> m_IzSelectedElementListPrevious;
    private List<IZElement> m_IzSelectedElementList;
    /// <summary>
    /// Raised at the start of construction and again while a scene switch rebuilds the combo lists
    /// or UpdateSawTemplateInfo runs; those two paths lower it when they finish.
    /// </summary>
    private bool m_Populating;
    private string m_CustomMaterial = string.Empty;
    private string m_CustomEdgeband = string.Empty;
    /// <summary>
    /// The edgebands currently active on the four panel edges, read through the read-only
    /// ActiveEdgeBandItem properties.
    /// </summary>
    private EdgeBandItem m_ActiveEdgeBandItemL1;
    private EdgeBandItem m_ActiveEdgeBandItemL2;
    private EdgeBandItem m_ActiveEdgeBandItemW1;
    private EdgeBandItem m_ActiveEdgeBandItemW2;
    /// <summary>
    /// Copied from configuration in the constructor; only when it is true does a document switch
    /// write entries to the event log.
    /// </summary>
    private bool m_LogDebugEvents;
    /// <summary>
    /// When set, the matching remarks timer writes the text box into its remarks slot on its next
    /// tick and then clears the flag, so one edit is written only once.
    /// </summary>
    private bool m_Edit_Remarks1;
    private bool m_Edit_Remarks2;
    private OKEQuery.OKEQuery m_OKEQuery;
    private string m_AssemblyVersion = string.Empty;
    private EventLog m_EventLog;
    private CommonConfiguration m_CommonConfiguration;
    private int debugCounter = 0;
    /// <summary>
    /// Each flag is set when the hover timer for that edge highlights it and put back to false if
    /// the highlight throws; while a flag is true, that edge's hover tick does nothing.
    /// </summary>
    private bool m_ShowL1Arrow = false;
    private bool m_ShowL2Arrow = false;
    private bool m_ShowW1Arrow = false;
    private bool m_ShowW2Arrow = false;
    #endregion Private Variables

    #region Private Form Controls
    private System.ComponentModel.IContainer components;
    private GroupBox groupBox1;
    private GroupBox grpInfo;
    private ComboBox cmbEdgeBandAll;
    private Button btnOK;
    private CheckBox chkAll;
    private CheckBox chkW2;
    private CheckBox chkW1;
    private CheckBox chkL2;
    private CheckBox chkL1;
    private Button btnBrowseDbEdgeband;
    private ComboBox cmbEdgeBandW2;
    private ComboBox cmbEdgeBandW1;
    private ComboBox cmbEdgeBandL2;
    private ComboBox cmbEdgeBandL1;
    private GroupBox grpProcesses;
    private CheckBox chkCnc;
    private CheckBox chkCutting;
    private GroupBox grpEdgeband;
    private GroupBox grpReplaceEdgeband;
    private ComboBox cmbEdgeBandNew;
    private Button btnReplaceEdgeBand;
    private ComboBox cmbEdgeBandOriginal;
    private TextBox txtInfo;
    private ComboBox cmbMaterial;
    private Button btnBrowseDbMaterial;
    private GroupBox grpMaterial;
    private GroupBox grpReplaceMaterial;
    private ComboBox cmbMaterialNew;
    private Button btnReplaceMaterial;
    private ComboBox cmbMaterialOriginal;
    private StatusStrip statusStrip1;
    private GroupBox groupBox4;
    private TextBox txtRemarks1;
    private GroupBox groupBox6;
    private TextBox txtRemarks2;
    private CheckBox chkSwitchLW;
    private GroupBox grpOptions;
    private TextBox txtProductLabel;
    private CheckBox chkProductLabel;
    private GroupBox grpLaminate;
    private ComboBox cmbMaterialLaminateBottom;
    private ComboBox cmbMaterialLaminateTop;
    private Label lblLaminateTop;
    private CheckBox chkLaminate;
    private Label lblLaminateBottom;
    private CheckBox chkSawTemplate;
    private TextBox txtSawTemplate;
    private CheckBox chkPurchase;
    private CheckBox chkRotateCnc180;
    private Button btnRegisterForEvents;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private ToolStripProgressBar toolStripProgressBar1;
    #endregion Private Form Controls
    #region Constructors

    /// <summary>
    /// Constructs a new instance
    /// </summary>
    public FormIcWoodToolbox()
    {
      // Resources are looked up in the culture that is used for formatting, instead of the culture
      // of the display language.
      System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
      // Raised before InitializeComponent and not lowered by either constructor; a later populate
      // step lowers it.
      this.m_Populating = true;
      this.InitializeComponent();
      // Both lists start empty so that the getter and the tick handlers have a list before the
      // first selection query.
      this.m_IzSelectedElementListPrevious = new List<IZElement>();
      this.m_IzSelectedElementList = new List<IZElement>();
      this.chkRotateCnc180.Visible = true;
      this.chkPurchase.Visible = true;
      this.chkPurchase.Enabled = true;
      this.m_OKEQuery = new OKEQuery.OKEQuery();
    }

    /// <summary>
    /// Constructs a new FormIcWoodToolbox for the specified application
    /// </summary>
    /// <param name="izBaseApp"></param>
    /// <param name="commonConfiguration">Configuration info</param>
    public FormIcWoodToolbox(IZBaseApp izBaseApp, CommonConfiguration commonConfiguration)
      : this()
    {
      // The parameterless constructor has already run through the chained this() call, so controls
      // and lists exist before the configuration is read.
      this.m_IZBaseApp = izBaseApp;
      this.m_EventLog = Utility.CreateEventLog();
      this.m_CommonConfiguration = commonConfiguration;
      this.m_CommonConfiguration.IcToolboxConfiguration.ValidateConfiguration(this.m_CommonConfiguration.IcToolboxConfiguration, false);
      // The Proteus section is optional and is validated only when it is present.
      if (this.m_CommonConfiguration.ProteusConfiguration != null)
      {
        this.m_CommonConfiguration.ProteusConfiguration.ValidateConfiguration(this.m_CommonConfiguration.ProteusConfiguration);
      }
      this.m_LogDebugEvents = this.m_CommonConfiguration.IcToolboxConfiguration.LogDebugEvents;
      // The wait timers are static and shared by every instance of this form, so each constructor
      // call adds another Tick handler to the same timers; FormClosing takes them off again.
      FormIcWoodToolbox.m_SwitchTabWaitTimer.Interval = this.m_CommonConfiguration.IcToolboxConfiguration.SwitchTabUpdateDelay;
      FormIcWoodToolbox.m_SwitchTabWaitTimer.Tick += new System.EventHandler(this.M_SwitchTabWaitTimer_Tick);
      FormIcWoodToolbox.m_SwitchTabWaitTimer.Enabled = false; // only used to determine if a timer is set

      // Both remarks timers use the same RemarksDelay interval.
      FormIcWoodToolbox.m_Remarks1WaitTimer.Interval = this.m_CommonConfiguration.IcToolboxConfiguration.RemarksDelay;
      FormIcWoodToolbox.m_Remarks1WaitTimer.Tick += new System.EventHandler(this.M_Remarks1WaitTimer_Tick);
      FormIcWoodToolbox.m_Remarks1WaitTimer.Enabled = false; // only used to determine if a timer is set
      FormIcWoodToolbox.m_Remarks2WaitTimer.Interval = this.m_CommonConfiguration.IcToolboxConfiguration.RemarksDelay;
      FormIcWoodToolbox.m_Remarks2WaitTimer.Tick += new System.EventHandler(this.M_Remarks2WaitTimer_Tick);
      FormIcWoodToolbox.m_Remarks2WaitTimer.Enabled = false; // only used to determine if a timer is set
      this.debugCounter++;
      // SelectionDelay sets how long a selection change waits before SelectionChangedTimer is run.
      FormIcWoodToolbox.m_SelectionWaitTimer.Interval = this.m_CommonConfiguration.IcToolboxConfiguration.SelectionDelay;
      FormIcWoodToolbox.m_SelectionWaitTimer.Tick += new System.EventHandler(this.M_SelectionWaitTimer_Tick);
      FormIcWoodToolbox.m_SelectionWaitTimer.Enabled = false; // only used to determine if a timer is set
      // The hover and Paraflex timers get a handler from this instance only when the integration
      // is enabled; otherwise they are never started with a handler from this form.
      if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
      {
        FormIcWoodToolbox.m_HoverL1WaitTimer.Tick += new System.EventHandler(this.M_HoverL1WaitTimer_Tick);
        FormIcWoodToolbox.m_ParaflexL1WaitTimer.Tick += new System.EventHandler(this.M_ParaflexL1WaitTimer_Tick);
        FormIcWoodToolbox.m_HoverL2WaitTimer.Tick += new System.EventHandler(this.M_HoverL2WaitTimer_Tick);
        FormIcWoodToolbox.m_ParaflexL2WaitTimer.Tick += new System.EventHandler(this.M_ParaflexL2WaitTimer_Tick);
        FormIcWoodToolbox.m_HoverW1WaitTimer.Tick += new System.EventHandler(this.M_HoverW1WaitTimer_Tick);
        FormIcWoodToolbox.m_ParaflexW1WaitTimer.Tick += new System.EventHandler(this.M_ParaflexW1WaitTimer_Tick);
        FormIcWoodToolbox.m_HoverW2WaitTimer.Tick += new System.EventHandler(this.M_HoverW2WaitTimer_Tick);
        FormIcWoodToolbox.m_ParaflexW2WaitTimer.Tick += new System.EventHandler(this.M_ParaflexW2WaitTimer_Tick);
        // A delay of zero or less is written back to the configuration as 0 and the hover
        // intervals are left as they were; for example, 250 sets all four hover timers to 250 ms,
        // while -50 stores 0.
        if (this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay <= 0)
        {
          this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay = 0;
        }
        else
        {
          FormIcWoodToolbox.m_HoverW2WaitTimer.Interval = FormIcWoodToolbox.m_HoverW1WaitTimer.Interval = FormIcWoodToolbox.m_HoverL2WaitTimer.Interval = FormIcWoodToolbox.m_HoverL1WaitTimer.Interval = this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandPreviewDelay;
        }
        // The four texture timers for L1, L2, W1 and W2 always share one interval.
        FormIcWoodToolbox.m_ParaflexW1WaitTimer.Interval = FormIcWoodToolbox.m_ParaflexW2WaitTimer.Interval = FormIcWoodToolbox.m_ParaflexL2WaitTimer.Interval = FormIcWoodToolbox.m_ParaflexL1WaitTimer.Interval = this.m_CommonConfiguration.IcToolboxConfiguration.ParaflexEdgebandTextureUpdateDelay;
        FormIcWoodToolbox.m_HoverL1WaitTimer.Enabled = FormIcWoodToolbox.m_HoverL2WaitTimer.Enabled = FormIcWoodToolbox.m_HoverW1WaitTimer.Enabled = FormIcWoodToolbox.m_HoverW2WaitTimer.Enabled = false;
        FormIcWoodToolbox.m_ParaflexL1WaitTimer.Enabled = FormIcWoodToolbox.m_ParaflexL2WaitTimer.Enabled = FormIcWoodToolbox.m_ParaflexW1WaitTimer.Enabled = FormIcWoodToolbox.m_ParaflexW2WaitTimer.Enabled = false; // only used to determine if a timer is set

        // Any exception raised by the cast to a scene document, the child count or the element
        // type query on the first child shows the SingleInstanceWarning message instead of
        // stopping construction.
        try
        {
          IZSceneDoc doc = (IZSceneDoc)this.m_IZBaseApp.ActiveDoc;
          if (doc.GetChildrenElementsCount() > 0)
          {
            IZElement topLevel = doc.GetFirstChild();
            m_OKEQuery.getOikemaElementType(topLevel);
          }
        }
        catch (Exception)
        {
          MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }
    }
    #endregion Constructors
    #region Events
    /// <summary>
    /// Stops itself, then applies the edgeband only when none of the other three texture timers is
    /// still pending, so a burst of edits on several edges ends in one update by the last timer to
    /// fire. For example, if L1 and W2 are both started, L1 fires first, sees W2 enabled and does
    /// nothing; W2 then finds no timer pending and applies once.
    /// </summary>
    private void M_ParaflexL1WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_ParaflexL1WaitTimer.Stop();
      FormIcWoodToolbox.m_ParaflexL1WaitTimer.Enabled = false;
      if (!FormIcWoodToolbox.m_ParaflexL2WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexW1WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexW2WaitTimer.Enabled)
      {
        // The edgeband is written first, then the border texture, and the info box is rebuilt
        // last; a null result from UpdateLabelInfo blanks the box.
        this.SetEdgBand();
        this.ApplyBorderTexture();
        var borderInfo = this.UpdateLabelInfo();
        this.txtInfo.Text = borderInfo == null ? string.Empty : borderInfo.ToString();
      }
    }
    /// <summary>
    /// Highlights one edge of the first selected element after the hover delay, passing 2 for L1.
    /// It needs at least one selected element, because the index is read outside the try block. The
    /// flag is set before the call so that a second tick cannot repeat the highlight, and it is
    /// cleared on any exception so that a later hover can try again.
    /// </summary>
    private void M_HoverL1WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_HoverL1WaitTimer.Stop();
      FormIcWoodToolbox.m_HoverL1WaitTimer.Enabled = false;
      if (!this.m_ShowL1Arrow)
      {
        this.m_ShowL1Arrow = true;
        OKEUtility.SetOkeNOT(this.m_IzSelectedElementList[0]);
        try
        {
          this.m_OKEQuery.HighlightOikemaPanelBorder(this.m_IzSelectedElementList[0], 2);
        }
        catch (ApplicationException)
        {
          this.m_ShowL1Arrow = false;
        }
        catch
        {
          this.m_ShowL1Arrow = false;
        }
      }
    }
    /// <summary>
    /// Same debounce as the L1 texture tick: it acts only when the L1, W1 and W2 texture timers are
    /// all idle.
    /// </summary>
    private void M_ParaflexL2WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_ParaflexL2WaitTimer.Stop();
      FormIcWoodToolbox.m_ParaflexL2WaitTimer.Enabled = false;
      if (!FormIcWoodToolbox.m_ParaflexL1WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexW1WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexW2WaitTimer.Enabled)
      {
        this.SetEdgBand();
        this.ApplyBorderTexture();
        var borderInfo = this.UpdateLabelInfo();
        this.txtInfo.Text = borderInfo == null ? string.Empty : borderInfo.ToString();
      }
    }
    /// <summary>
    /// Same pattern as the L1 hover tick, passing 4 for L2 and guarded by m_ShowL2Arrow.
    /// </summary>
    private void M_HoverL2WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_HoverL2WaitTimer.Stop();
      FormIcWoodToolbox.m_HoverL2WaitTimer.Enabled = false;
      if (!this.m_ShowL2Arrow)
      {
        this.m_ShowL2Arrow = true;
        OKEUtility.SetOkeNOT(this.m_IzSelectedElementList[0]);
        try
        {
          this.m_OKEQuery.HighlightOikemaPanelBorder(this.m_IzSelectedElementList[0], 4);
        }
        catch (ApplicationException)
        {
          this.m_ShowL2Arrow = false;
        }
        catch
        {
          this.m_ShowL2Arrow = false;
        }
      }
    }
    /// <summary>
    /// Same debounce as the L1 texture tick: it acts only when the L1, L2 and W2 texture timers are
    /// all idle.
    /// </summary>
    private void M_ParaflexW1WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_ParaflexW1WaitTimer.Stop();
      FormIcWoodToolbox.m_ParaflexW1WaitTimer.Enabled = false;
      if (!FormIcWoodToolbox.m_ParaflexL1WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexL2WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexW2WaitTimer.Enabled)
      {
        this.SetEdgBand();
        this.ApplyBorderTexture();
        var borderInfo = this.UpdateLabelInfo();
        this.txtInfo.Text = borderInfo == null ? string.Empty : borderInfo.ToString();
      }
    }
    /// <summary>
    /// Same pattern as the L1 hover tick, passing 1 for W1 and guarded by m_ShowW1Arrow.
    /// </summary>
    private void M_HoverW1WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_HoverW1WaitTimer.Stop();
      FormIcWoodToolbox.m_HoverW1WaitTimer.Enabled = false;
      if (!this.m_ShowW1Arrow)
      {
        this.m_ShowW1Arrow = true;
        OKEUtility.SetOkeNOT(this.m_IzSelectedElementList[0]);
        try
        {
          this.m_OKEQuery.HighlightOikemaPanelBorder(this.m_IzSelectedElementList[0], 1);
        }
        catch (ApplicationException)
        {
          this.m_ShowW1Arrow = false;
        }
        catch
        {
          this.m_ShowW1Arrow = false;
        }
      }
    }
    /// <summary>
    /// Same debounce as the L1 texture tick: it acts only when the L1, L2 and W1 texture timers are
    /// all idle.
    /// </summary>
    private void M_ParaflexW2WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_ParaflexW2WaitTimer.Stop();
      FormIcWoodToolbox.m_ParaflexW2WaitTimer.Enabled = false;
      if (!FormIcWoodToolbox.m_ParaflexL1WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexL2WaitTimer.Enabled && !FormIcWoodToolbox.m_ParaflexW1WaitTimer.Enabled)
      {
        this.SetEdgBand();
        this.ApplyBorderTexture();
        var borderInfo = this.UpdateLabelInfo();
        this.txtInfo.Text = borderInfo == null ? string.Empty : borderInfo.ToString();
      }
    }
    /// <summary>
    /// Same pattern as the L1 hover tick, passing 3 for W2 and guarded by m_ShowW2Arrow.
    /// </summary>
    private void M_HoverW2WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_HoverW2WaitTimer.Stop();
      FormIcWoodToolbox.m_HoverW2WaitTimer.Enabled = false;
      if (!this.m_ShowW2Arrow)
      {
        this.m_ShowW2Arrow = true;
        OKEUtility.SetOkeNOT(this.m_IzSelectedElementList[0]);
        try
        {
          this.m_OKEQuery.HighlightOikemaPanelBorder(this.m_IzSelectedElementList[0], 3);
        }
        catch (ApplicationException)
        {
          this.m_ShowW2Arrow = false;
        }
        catch
        {
          this.m_ShowW2Arrow = false;
        }
      }
    }
    /// <summary>
    /// Setting Enabled to false stops the timer, so the text is written only once after typing
    /// pauses for the remarks delay.
    /// </summary>
    private void M_Remarks1WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_Remarks1WaitTimer.Enabled = false;
      if (this.m_Edit_Remarks1)
      {
        this.SetRemarks(1, this.txtRemarks1.Text);
        this.m_Edit_Remarks1 = false;
      }
    }
    private void M_Remarks2WaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_Remarks2WaitTimer.Enabled = false;
      if (this.m_Edit_Remarks2)
      {
        this.SetRemarks(2, this.txtRemarks2.Text);
        this.m_Edit_Remarks2 = false;
      }
    }
    /// <summary>
    /// One-shot: the selection work runs once, after the selection delay has passed without a
    /// restart.
    /// </summary>
    private void M_SelectionWaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_SelectionWaitTimer.Enabled = false;
      this.SelectionChangedTimer();
    }
    /// <summary>
    /// Runs once after a tab switch. It returns at once when there is no active document.
    /// </summary>
    private void M_SwitchTabWaitTimer_Tick(object sender, EventArgs e)
    {
      FormIcWoodToolbox.m_SwitchTabWaitTimer.Stop();
      FormIcWoodToolbox.m_SwitchTabWaitTimer.Enabled = false;
      IZDoc newIZDoc = null;
      if (null == (newIZDoc = this.m_IZBaseApp.ActiveDoc))
      {
        return;
      }
      try
      {
        // A scene document is always handled. A drawing is handled only when a previous document
        // is known and its name differs, so reactivating the drawing that is already current does
        // nothing. Other document types are ignored.
        if ((eZDocType.eZDocType_SceneDoc == newIZDoc.Type)
          || ((eZDocType.eZDocType_DrawingDoc == newIZDoc.Type)
          && (null != this.m_currentDoc)
          && (m_currentDoc.Name != newIZDoc.Name)))
        {
          if (this.m_LogDebugEvents)
          {
            // Reading the old document's name can throw a COM exception when that document has
            // already been closed, so the entry is logged with "None" instead, as it is when no
            // document was known yet.
            try
            {
              this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "Event documentChanged [{0}] from [{1}] to [{2}]", "eventIronCADApp_ActiveDocChanged", this.m_currentDoc?.Name ?? "None", newIZDoc.Name), EventLogEntryType.Information, 1560);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
              this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "Event documentChanged [{0}] from [{1}] to [{2}]", "eventIronCADApp_ActiveDocChanged", "None", newIZDoc.Name), EventLogEntryType.Information, 1560);
            }
          }
          // The handlers are taken off the new document before they are registered again, so a
          // document that was already hooked does not get a second set. The old document is
          // unhooked before m_currentDoc is replaced.
          this.UnRegisterEvents(newIZDoc);
          this.UnRegisterEvents(this.m_currentDoc);
          this.m_currentDoc = newIZDoc;
          this.RegisterEvents(newIZDoc);
          // Refreshes the selection state for the newly hooked document.
          this.IDDocEvents_SelectionChanged();
          if (eZDocType.eZDocType_SceneDoc == newIZDoc.Type)
          {
            // The combos are disabled and repainted before the slow rebuild so they show greyed
            // out during the wait, with m_Populating raised for the whole refill.
            this.m_Populating = true;
            Cursor.Current = Cursors.WaitCursor;
            this.cmbMaterial.Enabled = false;
            this.cmbEdgeBandAll.Enabled = false;
            this.cmbMaterial.Refresh();
            this.cmbEdgeBandAll.Refresh();
            this.cmbEdgeBandAll.Items.Clear();
            this.cmbEdgeBandL1.Items.Clear();
            this.cmbEdgeBandL2.Items.Clear();
            this.cmbEdgeBandW1.Items.Clear();
            this.cmbEdgeBandW2.Items.Clear();
            this.cmbEdgeBandOriginal.Items.Clear();
            // The editable combos also get SelectedIndex -1 and empty Text, because Items.Clear
            // alone leaves typed text behind.
            this.cmbEdgeBandOriginal.SelectedIndex = -1;
            this.cmbEdgeBandOriginal.Text = string.Empty;
            this.cmbEdgeBandNew.Items.Clear();
            this.cmbEdgeBandNew.SelectedIndex = -1;
            this.cmbEdgeBandNew.Text = string.Empty;
            this.cmbMaterial.Items.Clear();
            this.cmbMaterialLaminateBottom.Items.Clear();
            this.cmbMaterialLaminateTop.Items.Clear();
            this.cmbMaterialNew.Items.Clear();
            this.cmbMaterialNew.SelectedIndex = -1;
            this.cmbMaterialNew.Text = string.Empty;
            this.cmbMaterialOriginal.Items.Clear();
            this.cmbMaterialOriginal.SelectedIndex = -1;
            this.cmbMaterialOriginal.Text = string.Empty;
            // The lists are refilled from the new scene; m_Populating, the enabled state and the
            // cursor are restored only after both lists are rebuilt.
            this.UpdateEdgeBandList();
            this.UpdateMaterialList();
            this.m_Populating = false;
            this.cmbMaterial.Enabled = true;
            this.cmbEdgeBandAll.Enabled = true;
            this.cmbMaterial.Refresh();
            this.cmbEdgeBandAll.Refresh();
            Cursor.Current = Cursors.Default;
          }
        }
      }
      catch (System.Runtime.InteropServices.COMException)
      {
        if (this.m_LogDebugEvents)
        {
          this.m_EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "Event documentChange [{0}] from [{1}] to [{2}]", "eventIronCADApp_ActiveDocChanged", "closed document", newIZDoc.Name), EventLogEntryType.Information, 1561);
        }
        this.UnRegisterEvents(newIZDoc);
        this.m_currentDoc = newIZDoc;
        this.RegisterEvents(newIZDoc);
        this.IDDocEvents_SelectionChanged();
      }
    }
    #endregion Events
    #region Properties
    /// <summary>
    /// Returns the IZBaseApp object this object is hooked up to
    /// </summary>
    private IZBaseApp IZBaseApp
    {
      get { return this.m_IZBaseApp; }
    }
    /// <summary>
    /// Gets the active Edgeband Item
    /// </summary>
    private IcToolbox.Custom.EdgeBandItem ActiveEdgeBandItemL1
    {
      get { return this.m_ActiveEdgeBandItemL1; }
    }
    private IcToolbox.Custom.EdgeBandItem ActiveEdgeBandItemL2
    {
      get { return this.m_ActiveEdgeBandItemL2; }
    }
    private IcToolbox.Custom.EdgeBandItem ActiveEdgeBandItemW1
    {
      get { return this.m_ActiveEdgeBandItemW1; }
    }
    private IcToolbox.Custom.EdgeBandItem ActiveEdgeBandItemW2
    {
      get { return this.m_ActiveEdgeBandItemW2; }
    }
#pragma warning disable IDE1006 // Naming Styles
    private List<IZElement> IzSelectedElementList
#pragma warning restore IDE1006 // Naming Styles
    {
      get
      {
        // Each read is a fresh query with side effects: the current list reference is recorded as
        // the previous one before the selection is fetched again, so callers that read this
        // property several times query the document each time.
        this.IzSelectedElementListPrevious = this.m_IzSelectedElementList;

        // An active document is required, because its Type is read without a null check.
        if (this.IZBaseApp.ActiveDoc.Type != eZDocType.eZDocType_SceneDoc)
        {
          if (this.m_IzSelectedElementList != null)
            this.m_IzSelectedElementList.Clear();
        }
        else
        {
          IZSceneDoc sceneDoc = (IZSceneDoc)this.IZBaseApp.ActiveDoc;
          this.m_IzSelectedElementList = Utility.GetSelectedElementList(sceneDoc, false, true, this.m_CommonConfiguration);
        }

        return this.m_IzSelectedElementList;
      }
    }
#pragma warning disable IDE1006 // Naming Styles
    private List<IZElement> IzSelectedElementListPrevious
#pragma warning restore IDE1006 // Naming Styles
    {
      get
      { return this.m_IzSelectedElementListPrevious; }
      set { this.m_IzSelectedElementListPrevious = value; }
    }
    /// <summary>
    /// Counts through Utility.ElementCount on the active document; the cast to a scene document is
    /// not used for the result.
    /// </summary>
    private int Elementcount
    {
      get
      {
        IZSceneDoc sceneDoc = (IZSceneDoc)this.IZBaseApp.ActiveDoc;
        return Utility.ElementCount(this.IZBaseApp.ActiveDoc);
      }
    }
    #endregion Properties
    #region Methods
    /// <summary>
    /// This method updates all the button controls
    /// </summary>
    private void UpdateFormButtons(bool clear)
    {
      // These three updates read the selection on their own before the list below is fetched.
      this.UpdateEdgeBandButtons();
      this.UpdateProcessButtons();
      this.UpdateLaminateStatus();

      List<IZElement> selElementList = this.IzSelectedElementList;

      // When clear is true the label info is not computed at all and the info box is blanked.
      StringBuilder borderInfo = clear ? null : this.UpdateLabelInfo();
      this.txtInfo.Text = borderInfo == null ? string.Empty : borderInfo.ToString();
      this.UpdateRemarks();
      this.UpdateProductLabelInfo();
      this.UpdateSawTemplateInfo();
    }
    private void UpdateProductLabelInfo()
    {
      // The handler is taken off while Checked and CheckState are set, so filling the control does
      // not fire chkProductLabel_CheckStateChanged; it is attached again at the end. An empty list
      // matches no branch and leaves the controls as they were.
      this.chkProductLabel.CheckStateChanged -= new System.EventHandler(this.chkProductLabel_CheckStateChanged);
      List<IZElement> elements = this.IzSelectedElementList;
      if (elements == null)
      {
        this.txtProductLabel.Text = string.Empty;
        this.chkProductLabel.Checked = false;
        this.chkProductLabel.CheckState = CheckState.Unchecked;
      }
      else if (elements.Count == 1)
      {
        // The text shown is the element's name in upper case, and only when the product label
        // parameter is non-empty; for example, an element named Side with the parameter set shows
        // SIDE.
        this.txtProductLabel.Text = string.IsNullOrEmpty(Utility.GetCustomParameter(elements[0], Processes.ictb_ProductLabel.ToString())) ? string.Empty : elements[0].Name.ToUpper();
        this.chkProductLabel.Checked = !string.IsNullOrEmpty(this.txtProductLabel.Text);
        this.chkProductLabel.CheckState = (this.chkProductLabel.Checked ? CheckState.Checked : CheckState.Unchecked);
      }
      else if (elements.Count > 1)
      {
        // Each label is compared with the first, and the loop stops at the first mismatch.
        bool same = true;
        string commonProductLabel = string.IsNullOrEmpty(Utility.GetCustomParameter(elements[0], Processes.ictb_ProductLabel.ToString())) ? string.Empty : elements[0].Name.ToUpper();
        for (int i = 1; i < elements.Count; i++)
        {
          string currentProductLabel = string.IsNullOrEmpty(Utility.GetCustomParameter(elements[i], Processes.ictb_ProductLabel.ToString())) ? string.Empty : elements[i].Name.ToUpper();
          if (commonProductLabel != currentProductLabel)
          {
            same = false;
            // If the first label is empty and the mismatching one is not, the common label takes
            // the mismatching value, so the check becomes Indeterminate instead of Unchecked. For
            // example, labels "" and TOP give an empty text box and Indeterminate, A and A give A
            // with Checked, "" and "" give Unchecked, and A and B give Indeterminate.
            commonProductLabel = (string.IsNullOrEmpty(commonProductLabel) && !string.IsNullOrEmpty(currentProductLabel)) ? currentProductLabel : commonProductLabel;
            break;
          }
        }
        if (same)
          this.txtProductLabel.Text = commonProductLabel;
        else
          this.txtProductLabel.Text = string.Empty;
        if (commonProductLabel == string.Empty)
          this.chkProductLabel.CheckState = CheckState.Unchecked;
        else if ((commonProductLabel != string.Empty) && same)
          this.chkProductLabel.CheckState = CheckState.Checked;
        else
          this.chkProductLabel.CheckState = CheckState.Indeterminate;
      }
      this.chkProductLabel.CheckStateChanged += new System.EventHandler(this.chkProductLabel_CheckStateChanged);
    }
    /// <summary>
    /// The saw template controls are enabled only when every selected element is an assembly, the
    /// parent from which Generate reads the template of its parts; an empty selection leaves them
    /// enabled.
    /// </summary>
    private void UpdateSawTemplateInfo()
    {
      // A null list only makes the text box read-only and returns, without raising m_Populating.
      List<IZElement> elements = this.IzSelectedElementList;
      if (elements == null)
      {
        this.txtSawTemplate.ReadOnly = true;
        return;
      }
      string sawTemplate = string.Empty;

      this.m_Populating = true;
      bool multipleSelection = true;
      // The flag stays true only if every element is an assembly; an empty list keeps it true.
      for (int i = 0; i < elements.Count; i++)
      {
        if (elements[i].Type != eZElementType.eZElementType_Assembly)
        {
          multipleSelection = false;
          break;
        }
      }
      this.chkSawTemplate.Enabled = this.txtSawTemplate.Enabled = multipleSelection;
      if (elements.Count == 1)
      {
        // With one element, the check follows whether the template is non-empty, and the text box
        // is editable only while it is checked.
        sawTemplate = Utility.GetCustomParameter(elements[0], Processes.ictb_SawTemplate.ToString());
        this.chkSawTemplate.Checked = !string.IsNullOrEmpty(sawTemplate);
        this.txtSawTemplate.Text = sawTemplate;
        chkSawTemplate.CheckState = (chkSawTemplate.Checked ? CheckState.Checked : CheckState.Unchecked);
        this.txtSawTemplate.ReadOnly = !chkSawTemplate.Checked;
      }
      else if (elements.Count > 1)
      {
        bool same = true;
        string commonLabel = Utility.GetCustomParameter(elements[0], Processes.ictb_SawTemplate.ToString());
        string currentLabel = string.Empty;
        bool someChecked = !string.IsNullOrEmpty(commonLabel);
        // someChecked is tested before the break, so at a mismatch it already counts the differing
        // value. For example, "" and T1 give Indeterminate with an empty read-only box; T1 and T1
        // give Checked and editable; all empty gives Unchecked but an editable, empty box.
        for (int i = 1; i < elements.Count; i++)
        {
          currentLabel = Utility.GetCustomParameter(elements[i], Processes.ictb_SawTemplate.ToString());
          if (!someChecked && (!string.IsNullOrEmpty(currentLabel)))
            someChecked = true;
          if (commonLabel != currentLabel)
          {
            same = false;
            break;
          }
        }
        if (!someChecked)
          this.chkSawTemplate.CheckState = CheckState.Unchecked;
        else if (same)
          this.chkSawTemplate.CheckState = CheckState.Checked;
        else
          this.chkSawTemplate.CheckState = CheckState.Indeterminate;
        if (same)
        {
          this.txtSawTemplate.ReadOnly = false;
          this.txtSawTemplate.Text = commonLabel;
        }
        else
        {
          this.txtSawTemplate.ReadOnly = true;
          this.txtSawTemplate.Text = string.Empty;
        }
      }
      this.m_Populating = false;
    }
    private void UpdateLaminateStatus()
    {
      List<IZElement> elements = this.IzSelectedElementList;
      // A null list clears the check and both combo selections and returns.
      if (elements == null)
      {
        this.chkLaminate.Checked = false;
        this.chkLaminate.CheckState = CheckState.Unchecked;
        this.cmbMaterialLaminateTop.SelectedIndex = -1;
        this.cmbMaterialLaminateBottom.SelectedIndex = -1;
        return;
      }

      string materialLaminateTop = string.Empty;
      string materialLaminateBottom = string.Empty;
      if (elements.Count == 1)
      {
        materialLaminateTop = Utility.GetCustomParameter(elements[0], Material.ictb_MaterialLaminateTop.ToString());
        materialLaminateBottom = Utility.GetCustomParameter(elements[0], Material.ictb_MaterialLaminateBottom.ToString());
        // The check is set when either laminate is non-empty, and both combos are enabled only
        // then. FindString selects the first item that starts with the stored name, ignoring case,
        // or -1 when none matches.
        this.chkLaminate.Checked = (!string.IsNullOrEmpty(materialLaminateTop) || !string.IsNullOrEmpty(materialLaminateBottom));
        this.chkLaminate.CheckState = (this.chkLaminate.Checked ? CheckState.Checked : CheckState.Unchecked);
        this.cmbMaterialLaminateTop.Enabled = this.cmbMaterialLaminateBottom.Enabled = this.chkLaminate.Checked;
        if (!string.IsNullOrEmpty(materialLaminateTop))
          this.cmbMaterialLaminateTop.SelectedIndex = this.cmbMaterialLaminateTop.FindString(materialLaminateTop);
        else
          this.cmbMaterialLaminateTop.SelectedIndex = -1;
        if (!string.IsNullOrEmpty(materialLaminateBottom))
          this.cmbMaterialLaminateBottom.SelectedIndex = this.cmbMaterialLaminateBottom.FindString(materialLaminateBottom);
        else
          this.cmbMaterialLaminateBottom.SelectedIndex = -1;
      }
      else if (elements.Count > 1)
      {
        // Top and bottom are compared across the selection separately; the check is Indeterminate
        // unless both agree on every element.
        bool sameMaterialTop = true;
        bool sameMaterialBottom = true;
        string commonMaterialLaminateTop = materialLaminateTop = Utility.GetCustomParameter(elements[0], Material.ictb_MaterialLaminateTop.ToString());
        for (int i = 1; i < elements.Count; i++)
        {
          if (commonMaterialLaminateTop != Utility.GetCustomParameter(elements[i], Material.ictb_MaterialLaminateTop.ToString()))
          {
            sameMaterialTop = false;
            break;
          }
        }
        // The same variable is reused to hold the first element's bottom laminate.
        commonMaterialLaminateTop = materialLaminateBottom = Utility.GetCustomParameter(elements[0], Material.ictb_MaterialLaminateBottom.ToString());
        for (int i = 1; i < elements.Count; i++)
        {
          if (commonMaterialLaminateTop != Utility.GetCustomParameter(elements[i], Material.ictb_MaterialLaminateBottom.ToString()))
          {
            sameMaterialBottom = false;
            break;
          }
        }
        // Checked is worked out from the first element's top and bottom values only; CheckState,
        // set next, is what marks a disagreement. For example, tops OAK and OAK with bottoms ""
        // and WHITE give Indeterminate.
        this.chkLaminate.Checked = (!string.IsNullOrEmpty(materialLaminateTop) || !string.IsNullOrEmpty(materialLaminateBottom));
        this.chkLaminate.CheckState = !(sameMaterialTop && sameMaterialBottom) ? CheckState.Indeterminate : (this.chkLaminate.Checked ? CheckState.Checked : CheckState.Unchecked);
        // When the elements disagree, both combos are cleared and disabled so that no single value
        // is shown or applied; when they agree, they show the shared laminates as for one element.
        if (this.chkLaminate.CheckState == CheckState.Indeterminate)
        {
          this.cmbMaterialLaminateTop.SelectedIndex = -1;
          this.cmbMaterialLaminateBottom.SelectedIndex = -1;
          this.cmbMaterialLaminateTop.Enabled = false;
          this.cmbMaterialLaminateBottom.Enabled = false;
        }
        else
        {
          this.cmbMaterialLaminateTop.Enabled = this.cmbMaterialLaminateBottom.Enabled = this.chkLaminate.Checked;
          this.cmbMaterialLaminateTop.SelectedIndex = string.IsNullOrEmpty(materialLaminateTop) ? -1 : this.cmbMaterialLaminateTop.FindString(materialLaminateTop);
          this.cmbMaterialLaminateBottom.SelectedIndex = string.IsNullOrEmpty(materialLaminateBottom) ? -1 : this.cmbMaterialLaminateBottom.FindString(materialLaminateBottom);
        }
      }
    }
    #endregion Methods
  }
  #endregion Class FormIcWoodToolbox
}
