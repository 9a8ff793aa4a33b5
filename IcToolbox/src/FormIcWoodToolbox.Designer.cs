namespace IcToolbox
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml;
    using System.Linq;
    
    public partial class FormIcWoodToolbox : System.Windows.Forms.Form
    {
    	#region Variables

        //numberstyle
        private static System.Globalization.NumberStyles m_LibraryNumberStyle = System.Globalization.NumberStyles.Number;
        //cultureinfo
        private static System.Globalization.CultureInfo m_LibraryNumberCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");

        /// <summary>
        /// Shared static timers are created once per process, not once per form instance.
        /// </summary>
        private static System.Windows.Forms.Timer m_SwitchTabWaitTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer m_Remarks1WaitTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer m_Remarks2WaitTimer = new System.Windows.Forms.Timer();

        //selection updates
        private static System.Windows.Forms.Timer m_SelectionWaitTimer = new System.Windows.Forms.Timer();

        //event handler hover L1
        private static System.Windows.Forms.Timer m_HoverL1WaitTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer m_ParaflexL1WaitTimer = new System.Windows.Forms.Timer();

        //event handler hover L2
        private static System.Windows.Forms.Timer m_HoverL2WaitTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer m_ParaflexL2WaitTimer = new System.Windows.Forms.Timer();

        //event handler hover W1
        private static System.Windows.Forms.Timer m_HoverW1WaitTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer m_ParaflexW1WaitTimer = new System.Windows.Forms.Timer();

        //event handler hover W2
        private static System.Windows.Forms.Timer m_HoverW2WaitTimer = new System.Windows.Forms.Timer();
        private static System.Windows.Forms.Timer m_ParaflexW2WaitTimer = new System.Windows.Forms.Timer();
        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIcWoodToolbox));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.cmbEdgeBandW2 = new System.Windows.Forms.ComboBox();
            this.cmbEdgeBandW1 = new System.Windows.Forms.ComboBox();
            this.cmbEdgeBandL2 = new System.Windows.Forms.ComboBox();
            this.cmbEdgeBandL1 = new System.Windows.Forms.ComboBox();
            this.chkW2 = new System.Windows.Forms.CheckBox();
            this.chkW1 = new System.Windows.Forms.CheckBox();
            this.chkL2 = new System.Windows.Forms.CheckBox();
            this.chkL1 = new System.Windows.Forms.CheckBox();
            this.cmbEdgeBandAll = new System.Windows.Forms.ComboBox();
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.btnBrowseDbEdgeband = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpProcesses = new System.Windows.Forms.GroupBox();
            this.chkRotateCnc180 = new System.Windows.Forms.CheckBox();
            this.chkPurchase = new System.Windows.Forms.CheckBox();
            this.chkSwitchLW = new System.Windows.Forms.CheckBox();
            this.chkCnc = new System.Windows.Forms.CheckBox();
            this.chkCutting = new System.Windows.Forms.CheckBox();
            this.grpEdgeband = new System.Windows.Forms.GroupBox();
            this.grpReplaceEdgeband = new System.Windows.Forms.GroupBox();
            this.cmbEdgeBandNew = new System.Windows.Forms.ComboBox();
            this.btnReplaceEdgeBand = new System.Windows.Forms.Button();
            this.cmbEdgeBandOriginal = new System.Windows.Forms.ComboBox();
            this.btnBrowseDbMaterial = new System.Windows.Forms.Button();
            this.cmbMaterial = new System.Windows.Forms.ComboBox();
            this.grpMaterial = new System.Windows.Forms.GroupBox();
            this.grpReplaceMaterial = new System.Windows.Forms.GroupBox();
            this.cmbMaterialNew = new System.Windows.Forms.ComboBox();
            this.btnReplaceMaterial = new System.Windows.Forms.Button();
            this.cmbMaterialOriginal = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtRemarks1 = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtRemarks2 = new System.Windows.Forms.TextBox();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.txtSawTemplate = new System.Windows.Forms.TextBox();
            this.chkSawTemplate = new System.Windows.Forms.CheckBox();
            this.txtProductLabel = new System.Windows.Forms.TextBox();
            this.chkProductLabel = new System.Windows.Forms.CheckBox();
            this.grpLaminate = new System.Windows.Forms.GroupBox();
            this.lblLaminateBottom = new System.Windows.Forms.Label();
            this.lblLaminateTop = new System.Windows.Forms.Label();
            this.chkLaminate = new System.Windows.Forms.CheckBox();
            this.cmbMaterialLaminateBottom = new System.Windows.Forms.ComboBox();
            this.cmbMaterialLaminateTop = new System.Windows.Forms.ComboBox();
            this.btnRegisterForEvents = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.grpProcesses.SuspendLayout();
            this.grpEdgeband.SuspendLayout();
            this.grpReplaceEdgeband.SuspendLayout();
            this.grpMaterial.SuspendLayout();
            this.grpReplaceMaterial.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.grpLaminate.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkAll);
            this.groupBox1.Controls.Add(this.cmbEdgeBandW2);
            this.groupBox1.Controls.Add(this.cmbEdgeBandW1);
            this.groupBox1.Controls.Add(this.cmbEdgeBandL2);
            this.groupBox1.Controls.Add(this.cmbEdgeBandL1);
            this.groupBox1.Controls.Add(this.chkW2);
            this.groupBox1.Controls.Add(this.chkW1);
            this.groupBox1.Controls.Add(this.chkL2);
            this.groupBox1.Controls.Add(this.chkL1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkAll
            // 
            resources.ApplyResources(this.chkAll, "chkAll");
            this.chkAll.Image = global::IcToolbox.Properties.Resources.IconLLWW;
            this.chkAll.Name = "chkAll";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.Click += new System.EventHandler(this.ChkAll_Click);
            // 
            // cmbEdgeBandW2
            // 
            this.cmbEdgeBandW2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandW2, "cmbEdgeBandW2");
            this.cmbEdgeBandW2.Name = "cmbEdgeBandW2";
            this.cmbEdgeBandW2.Sorted = true;

            this.cmbEdgeBandW2.SelectedIndexChanged += new System.EventHandler(this.CmbEdgeBandW2_SelectedIndexChanged);
            // 
            // cmbEdgeBandW1
            // 
            this.cmbEdgeBandW1.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandW1, "cmbEdgeBandW1");
            this.cmbEdgeBandW1.Name = "cmbEdgeBandW1";
            this.cmbEdgeBandW1.Sorted = true;

            this.cmbEdgeBandW1.SelectedIndexChanged += new System.EventHandler(this.CmbEdgeBandW1_SelectedIndexChanged);
            // 
            // cmbEdgeBandL2
            // 
            this.cmbEdgeBandL2.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandL2, "cmbEdgeBandL2");
            this.cmbEdgeBandL2.Name = "cmbEdgeBandL2";
            this.cmbEdgeBandL2.Sorted = true;

            this.cmbEdgeBandL2.SelectedIndexChanged += new System.EventHandler(this.CmbEdgeBandL2_SelectedIndexChanged);
            // 
            // cmbEdgeBandL1
            // 
            this.cmbEdgeBandL1.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandL1, "cmbEdgeBandL1");
            this.cmbEdgeBandL1.Name = "cmbEdgeBandL1";
            this.cmbEdgeBandL1.Sorted = true;

            this.cmbEdgeBandL1.SelectedIndexChanged += new System.EventHandler(this.CmbEdgeBandL1_SelectedIndexChanged);
            this.cmbEdgeBandL1.EnabledChanged += new EventHandler(this.cmbEdgeBandL1_EnabledChanged);
            // 
            // chkW2
            // 
            this.chkW2.Image = global::IcToolbox.Properties.Resources.IconW2;
            resources.ApplyResources(this.chkW2, "chkW2");
            this.chkW2.Name = "chkW2";
            this.chkW2.UseVisualStyleBackColor = true;
            this.chkW2.CheckStateChanged += new System.EventHandler(this.ChkW2_CheckStateChanged);
            this.chkW2.Click += new System.EventHandler(this.ChkW2_Click);
            this.chkW2.MouseHover += new System.EventHandler(this.chkW2_MouseHover);
            this.chkW2.MouseLeave += new System.EventHandler(this.chkW2_MouseLeave);
            // 
            // chkW1
            // 
            this.chkW1.Image = global::IcToolbox.Properties.Resources.IconW1;
            resources.ApplyResources(this.chkW1, "chkW1");
            this.chkW1.Name = "chkW1";
            this.chkW1.UseVisualStyleBackColor = true;
            this.chkW1.CheckStateChanged += new System.EventHandler(this.ChkW1_CheckStateChanged);
            this.chkW1.Click += new System.EventHandler(this.ChkW1_Click);
            this.chkW1.MouseHover += new System.EventHandler(this.chkW1_MouseHover);
            this.chkW1.MouseLeave += new System.EventHandler(this.chkW1_MouseLeave);
            // 
            // chkL2
            // 
            this.chkL2.Image = global::IcToolbox.Properties.Resources.IconL2;
            resources.ApplyResources(this.chkL2, "chkL2");
            this.chkL2.Name = "chkL2";
            this.chkL2.UseVisualStyleBackColor = true;
            this.chkL2.CheckStateChanged += new System.EventHandler(this.ChkL2_CheckStateChanged);
            this.chkL2.Click += new System.EventHandler(this.ChkL2_Click);
            this.chkL2.MouseHover += new System.EventHandler(this.chkL2_MouseHover);
            this.chkL2.MouseLeave += new System.EventHandler(this.chkL2_MouseLeave);
            // 
            // chkL1
            // 
            this.chkL1.Image = global::IcToolbox.Properties.Resources.IconL1;
            resources.ApplyResources(this.chkL1, "chkL1");
            this.chkL1.Name = "chkL1";
            this.chkL1.UseVisualStyleBackColor = true;
            this.chkL1.CheckStateChanged += new System.EventHandler(this.ChkL1_CheckStateChanged);
            this.chkL1.Click += new System.EventHandler(this.ChkL1_Click);
            this.chkL1.MouseHover += new System.EventHandler(this.chkL1_MouseHover);
            this.chkL1.MouseLeave += new System.EventHandler(this.chkL1_MouseLeave);
            // 
            // cmbEdgeBandAll
            // 
            this.cmbEdgeBandAll.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandAll, "cmbEdgeBandAll");
            this.cmbEdgeBandAll.Name = "cmbEdgeBandAll";
            this.cmbEdgeBandAll.Sorted = true;
            this.cmbEdgeBandAll.DropDown += new System.EventHandler(this.CmbEdgeBandAll_DropDown);
            this.cmbEdgeBandAll.SelectedIndexChanged += new System.EventHandler(this.CmbEdgeBandAll_SelectedIndexChanged);
            this.cmbEdgeBandAll.TextChanged += new System.EventHandler(this.CmbEdgeBandAll_TextChanged);
            this.cmbEdgeBandAll.Validated += new System.EventHandler(this.cmbEdgeBandAll_Validated);
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.txtInfo);
            resources.ApplyResources(this.grpInfo, "grpInfo");
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.TabStop = false;
            // 
            // txtInfo
            // 
            resources.ApplyResources(this.txtInfo, "txtInfo");
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            // 
            // btnBrowseDbEdgeband
            // 
            this.btnBrowseDbEdgeband.Image = Properties.Resources.IconSearch;
            resources.ApplyResources(this.btnBrowseDbEdgeband, "btnBrowseDbEdgeband");
            this.btnBrowseDbEdgeband.Name = "btnBrowseDbEdgeband";
            this.btnBrowseDbEdgeband.UseVisualStyleBackColor = true;
            this.btnBrowseDbEdgeband.Click += new System.EventHandler(this.BtnBrowseDbEdgeband_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // grpProcesses
            // 
            this.grpProcesses.Controls.Add(this.chkRotateCnc180);
            this.grpProcesses.Controls.Add(this.chkPurchase);
            this.grpProcesses.Controls.Add(this.chkSwitchLW);
            this.grpProcesses.Controls.Add(this.chkCnc);
            this.grpProcesses.Controls.Add(this.chkCutting);
            resources.ApplyResources(this.grpProcesses, "grpProcesses");
            this.grpProcesses.Name = "grpProcesses";
            this.grpProcesses.TabStop = false;
            // 
            // chkRotateCnc180
            // 
            resources.ApplyResources(this.chkRotateCnc180, "chkRotateCnc180");
            this.chkRotateCnc180.Image = global::IcToolbox.Properties.Resources.IconRotate180;
            this.chkRotateCnc180.Name = "chkRotateCnc180";
            this.chkRotateCnc180.UseVisualStyleBackColor = true;
            this.chkRotateCnc180.Click += new System.EventHandler(this.chkRotateCnc180_Click);
            // 
            // chkPurchase
            // 
            resources.ApplyResources(this.chkPurchase, "chkPurchase");
            this.chkPurchase.Image = global::IcToolbox.Properties.Resources.IconPurchase;
            this.chkPurchase.Name = "chkPurchase";
            this.chkPurchase.UseVisualStyleBackColor = true;
            this.chkPurchase.Click += new System.EventHandler(this.chkPurchase_Click);
            // 
            // chkSwitchLW
            // 
            resources.ApplyResources(this.chkSwitchLW, "chkSwitchLW");
            this.chkSwitchLW.Image = global::IcToolbox.Properties.Resources.IconSwitchLW;
            this.chkSwitchLW.Name = "chkSwitchLW";
            this.chkSwitchLW.UseVisualStyleBackColor = true;
            this.chkSwitchLW.Click += new System.EventHandler(this.chkSwitchLW_Click);
            // 
            // chkCnc
            // 
            resources.ApplyResources(this.chkCnc, "chkCnc");
            this.chkCnc.Image = global::IcToolbox.Properties.Resources.IconCnc;
            this.chkCnc.Name = "chkCnc";
            this.chkCnc.UseVisualStyleBackColor = true;
            this.chkCnc.Click += new System.EventHandler(this.ChkCnc_Click);
            // 
            // chkCutting
            // 
            resources.ApplyResources(this.chkCutting, "chkCutting");
            this.chkCutting.Image = global::IcToolbox.Properties.Resources.IconCutting;
            this.chkCutting.Name = "chkCutting";
            this.chkCutting.UseVisualStyleBackColor = true;
            this.chkCutting.Click += new System.EventHandler(this.ChkCuting_Click);
            // 
            // grpEdgeband
            // 
            this.grpEdgeband.Controls.Add(this.btnBrowseDbEdgeband);
            this.grpEdgeband.Controls.Add(this.cmbEdgeBandAll);
            resources.ApplyResources(this.grpEdgeband, "grpEdgeband");
            this.grpEdgeband.Name = "grpEdgeband";
            this.grpEdgeband.TabStop = false;
            // 
            // grpReplaceEdgeband
            // 
            this.grpReplaceEdgeband.Controls.Add(this.cmbEdgeBandNew);
            this.grpReplaceEdgeband.Controls.Add(this.btnReplaceEdgeBand);
            this.grpReplaceEdgeband.Controls.Add(this.cmbEdgeBandOriginal);
            resources.ApplyResources(this.grpReplaceEdgeband, "grpReplaceEdgeband");
            this.grpReplaceEdgeband.Name = "grpReplaceEdgeband";
            this.grpReplaceEdgeband.TabStop = false;
            // 
            // cmbEdgeBandNew
            // 
            this.cmbEdgeBandNew.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandNew, "cmbEdgeBandNew");
            this.cmbEdgeBandNew.Name = "cmbEdgeBandNew";
            this.cmbEdgeBandNew.Sorted = true;
            // 
            // btnReplaceEdgeBand
            // 
            this.btnReplaceEdgeBand.Image = Properties.Resources.IconReplace;
            resources.ApplyResources(this.btnReplaceEdgeBand, "btnReplaceEdgeBand");
            this.btnReplaceEdgeBand.Name = "btnReplaceEdgeBand";
            this.btnReplaceEdgeBand.UseVisualStyleBackColor = true;
            this.btnReplaceEdgeBand.Click += new System.EventHandler(this.BtnReplaceEdgeband_Click);
            // 
            // cmbEdgeBandOriginal
            // 
            this.cmbEdgeBandOriginal.FormattingEnabled = true;
            resources.ApplyResources(this.cmbEdgeBandOriginal, "cmbEdgeBandOriginal");
            this.cmbEdgeBandOriginal.Name = "cmbEdgeBandOriginal";
            this.cmbEdgeBandOriginal.Sorted = true;
            // 
            // btnBrowseDbMaterial
            // 
            this.btnBrowseDbMaterial.Image = Properties.Resources.IconSearch;
            resources.ApplyResources(this.btnBrowseDbMaterial, "btnBrowseDbMaterial");
            this.btnBrowseDbMaterial.Name = "btnBrowseDbMaterial";
            this.btnBrowseDbMaterial.UseVisualStyleBackColor = true;
            this.btnBrowseDbMaterial.Click += new System.EventHandler(this.BtnBrowseDbMaterial_Click);
            // 
            // cmbMaterial
            // 
            this.cmbMaterial.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMaterial, "cmbMaterial");
            this.cmbMaterial.Name = "cmbMaterial";
            this.cmbMaterial.Sorted = true;
            this.cmbMaterial.DropDown += new System.EventHandler(this.CmbMaterial_DropDown);
            this.cmbMaterial.TextChanged += new System.EventHandler(this.CmbMaterial_TextChanged);
            // 
            // grpMaterial
            // 
            this.grpMaterial.Controls.Add(this.cmbMaterial);
            this.grpMaterial.Controls.Add(this.btnBrowseDbMaterial);
            resources.ApplyResources(this.grpMaterial, "grpMaterial");
            this.grpMaterial.Name = "grpMaterial";
            this.grpMaterial.TabStop = false;
            // 
            // grpReplaceMaterial
            // 
            this.grpReplaceMaterial.Controls.Add(this.cmbMaterialNew);
            this.grpReplaceMaterial.Controls.Add(this.btnReplaceMaterial);
            this.grpReplaceMaterial.Controls.Add(this.cmbMaterialOriginal);
            resources.ApplyResources(this.grpReplaceMaterial, "grpReplaceMaterial");
            this.grpReplaceMaterial.Name = "grpReplaceMaterial";
            this.grpReplaceMaterial.TabStop = false;
            // 
            // cmbMaterialNew
            // 
            this.cmbMaterialNew.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMaterialNew, "cmbMaterialNew");
            this.cmbMaterialNew.Name = "cmbMaterialNew";
            this.cmbMaterialNew.Sorted = true;
            // 
            // btnReplaceMaterial
            // 
            this.btnReplaceMaterial.Image = Properties.Resources.IconReplace;
            resources.ApplyResources(this.btnReplaceMaterial, "btnReplaceMaterial");
            this.btnReplaceMaterial.Name = "btnReplaceMaterial";
            this.btnReplaceMaterial.UseVisualStyleBackColor = true;
            this.btnReplaceMaterial.Click += new System.EventHandler(this.BtnReplaceMaterial_Click);
            // 
            // cmbMaterialOriginal
            // 
            this.cmbMaterialOriginal.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMaterialOriginal, "cmbMaterialOriginal");
            this.cmbMaterialOriginal.Name = "cmbMaterialOriginal";
            this.cmbMaterialOriginal.Sorted = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtRemarks1);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // txtRemarks1
            // 
            resources.ApplyResources(this.txtRemarks1, "txtRemarks1");
            this.txtRemarks1.Name = "txtRemarks1";
            this.txtRemarks1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TxtRemarks1_KeyUp);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.txtRemarks2);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // txtRemarks2
            // 
            resources.ApplyResources(this.txtRemarks2, "txtRemarks2");
            this.txtRemarks2.Name = "txtRemarks2";
            this.txtRemarks2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRemarks2_KeyUp);
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.txtSawTemplate);
            this.grpOptions.Controls.Add(this.chkSawTemplate);
            this.grpOptions.Controls.Add(this.txtProductLabel);
            this.grpOptions.Controls.Add(this.chkProductLabel);
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.TabStop = false;
            // 
            // txtSawTemplate
            // 
            resources.ApplyResources(this.txtSawTemplate, "txtSawTemplate");
            this.txtSawTemplate.Name = "txtSawTemplate";
            this.txtSawTemplate.ReadOnly = true;
            this.txtSawTemplate.TextChanged += new System.EventHandler(this.TxtSawTemplate_TextChanged);
            // 
            // chkSawTemplate
            // 
            resources.ApplyResources(this.chkSawTemplate, "chkSawTemplate");
            this.chkSawTemplate.Name = "chkSawTemplate";
            this.chkSawTemplate.UseVisualStyleBackColor = true;
            this.chkSawTemplate.CheckStateChanged += new System.EventHandler(this.chkSawTemplate_CheckStateChanged);
            // 
            // txtProductLabel
            // 
            resources.ApplyResources(this.txtProductLabel, "txtProductLabel");
            this.txtProductLabel.Name = "txtProductLabel";
            this.txtProductLabel.ReadOnly = true;
            // 
            // chkProductLabel
            // 
            resources.ApplyResources(this.chkProductLabel, "chkProductLabel");
            this.chkProductLabel.Name = "chkProductLabel";
            this.chkProductLabel.UseVisualStyleBackColor = true;
            this.chkProductLabel.CheckStateChanged += new System.EventHandler(this.chkProductLabel_CheckStateChanged);
            // 
            // grpLaminate
            // 
            this.grpLaminate.Controls.Add(this.lblLaminateBottom);
            this.grpLaminate.Controls.Add(this.lblLaminateTop);
            this.grpLaminate.Controls.Add(this.chkLaminate);
            this.grpLaminate.Controls.Add(this.cmbMaterialLaminateBottom);
            this.grpLaminate.Controls.Add(this.cmbMaterialLaminateTop);
            resources.ApplyResources(this.grpLaminate, "grpLaminate");
            this.grpLaminate.Name = "grpLaminate";
            this.grpLaminate.TabStop = false;
            // 
            // lblLaminateBottom
            // 
            resources.ApplyResources(this.lblLaminateBottom, "lblLaminateBottom");
            this.lblLaminateBottom.Name = "lblLaminateBottom";

            // 
            // lblLaminateTop
            // 
            resources.ApplyResources(this.lblLaminateTop, "lblLaminateTop");
            this.lblLaminateTop.Name = "lblLaminateTop";

            // 
            // chkLaminate
            // 
            resources.ApplyResources(this.chkLaminate, "chkLaminate");
            this.chkLaminate.Name = "chkLaminate";
            this.chkLaminate.UseVisualStyleBackColor = true;
            this.chkLaminate.Click += new System.EventHandler(this.ChkLaminate_Click);
            // 
            // cmbMaterialLaminateBottom
            // 
            this.cmbMaterialLaminateBottom.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMaterialLaminateBottom, "cmbMaterialLaminateBottom");
            this.cmbMaterialLaminateBottom.Name = "cmbMaterialLaminateBottom";
            this.cmbMaterialLaminateBottom.Sorted = true;
            // 
            // cmbMaterialLaminateTop
            // 
            this.cmbMaterialLaminateTop.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMaterialLaminateTop, "cmbMaterialLaminateTop");
            this.cmbMaterialLaminateTop.Name = "cmbMaterialLaminateTop";
            this.cmbMaterialLaminateTop.Sorted = true;
            // 
            // btnRegisterForEvents
            // 
            resources.ApplyResources(this.btnRegisterForEvents, "btnRegisterForEvents");
            this.btnRegisterForEvents.Name = "btnRegisterForEvents";
            this.btnRegisterForEvents.UseVisualStyleBackColor = true;
            this.btnRegisterForEvents.MouseCaptureChanged += new System.EventHandler(this.BtnRegisterForEventChanges);
            // 
            // FormIcWoodToolbox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.KeyPreview = true;
            this.Controls.Add(this.btnRegisterForEvents);
            this.Controls.Add(this.grpLaminate);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpReplaceMaterial);
            this.Controls.Add(this.grpMaterial);
            this.Controls.Add(this.grpProcesses);
            this.Controls.Add(this.grpReplaceEdgeband);
            this.Controls.Add(this.grpEdgeband);
            this.Controls.Add(this.grpInfo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIcWoodToolbox";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormIcWoodToolbox_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormIcWoodToolbox_FormClosed);
            this.Load += new System.EventHandler(this.FormIcWoodToolbox_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormIcWoodToolbox_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormIcWoodToolbox_MouseDown);
            this.groupBox1.ResumeLayout(false);
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.grpProcesses.ResumeLayout(false);
            this.grpEdgeband.ResumeLayout(false);
            this.grpReplaceEdgeband.ResumeLayout(false);
            this.grpMaterial.ResumeLayout(false);
            this.grpReplaceMaterial.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.grpLaminate.ResumeLayout(false);
            this.grpLaminate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
