namespace IcToolbox
{
    partial class FormIcOptimize
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox grpSheetList;
        private System.Windows.Forms.DataGridView dgvSheetList;
        private System.Windows.Forms.BindingSource bsSheetList;
        private System.Windows.Forms.Label lblQuantity;
        private System.Windows.Forms.NumericUpDown nudQuantity;
        private System.Windows.Forms.Button btnOptimize;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grpOptimizedSheets;
        private System.Windows.Forms.DataGridView dgvOptimizedSheets;
        private System.Windows.Forms.GroupBox grpNotOptimizedParts;
        private System.Windows.Forms.DataGridView dgvNotOptimizedParts;
        private System.Windows.Forms.GroupBox grpSummary;
        private System.Windows.Forms.DataGridView dgvSummary;
        private System.Windows.Forms.GroupBox grpLayout;
        private System.Windows.Forms.PictureBox picLayout;
        private System.Windows.Forms.GroupBox grpCalculation;
        private System.Windows.Forms.DataGridView dgvCalculation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCalculation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTotal;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary> Clean up any resources being used. </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> Required method for Designer support. </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIcOptimize));
            this.grpSheetList = new System.Windows.Forms.GroupBox();
            this.dgvSheetList = new System.Windows.Forms.DataGridView();
            this.bsSheetList = new System.Windows.Forms.BindingSource(this.components);
            this.lblQuantity = new System.Windows.Forms.Label();
            this.nudQuantity = new System.Windows.Forms.NumericUpDown();
            this.btnOptimize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpOptimizedSheets = new System.Windows.Forms.GroupBox();
            this.dgvOptimizedSheets = new System.Windows.Forms.DataGridView();
            this.grpNotOptimizedParts = new System.Windows.Forms.GroupBox();
            this.dgvNotOptimizedParts = new System.Windows.Forms.DataGridView();
            this.grpSummary = new System.Windows.Forms.GroupBox();
            this.dgvSummary = new System.Windows.Forms.DataGridView();
            this.grpLayout = new System.Windows.Forms.GroupBox();
            this.picLayout = new System.Windows.Forms.PictureBox();
            this.grpCalculation = new System.Windows.Forms.GroupBox();
            this.dgvCalculation = new System.Windows.Forms.DataGridView();
            this.colCalculation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.grpSheetList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheetList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSheetList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudQuantity)).BeginInit();
            this.grpOptimizedSheets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOptimizedSheets)).BeginInit();
            this.grpNotOptimizedParts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotOptimizedParts)).BeginInit();
            this.grpSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSummary)).BeginInit();
            this.grpLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLayout)).BeginInit();
            this.grpCalculation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCalculation)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSheetList
            // 
            resources.ApplyResources(this.grpSheetList, "grpSheetList");
            this.grpSheetList.Controls.Add(this.dgvSheetList);
            this.grpSheetList.Name = "grpSheetList";
            this.grpSheetList.TabStop = false;
            // 
            // dgvSheetList
            // 
            this.dgvSheetList.AllowUserToAddRows = false;
            this.dgvSheetList.DataSource = this.bsSheetList;
            this.dgvSheetList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSheetList.Name = "dgvSheetList";
            // 
            // lblQuantity
            // 
            resources.ApplyResources(this.lblQuantity, "lblQuantity");
            this.lblQuantity.Name = "lblQuantity";
            // 
            // nudQuantity
            // 
            resources.ApplyResources(this.nudQuantity, "nudQuantity");
            this.nudQuantity.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudQuantity.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudQuantity.Name = "nudQuantity";
            this.nudQuantity.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnOptimize
            // 
            resources.ApplyResources(this.btnOptimize, "btnOptimize");
            this.btnOptimize.Image = global::IcToolbox.Properties.Resources.IconOptimize;
            this.btnOptimize.Name = "btnOptimize";
            this.btnOptimize.Text = global::IcToolbox.Properties.Resources.Optimize;
            this.btnOptimize.UseVisualStyleBackColor = true;
            this.btnOptimize.Click += new System.EventHandler(this.btnOptimize_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpOptimizedSheets
            // 
            resources.ApplyResources(this.grpOptimizedSheets, "grpOptimizedSheets");
            this.grpOptimizedSheets.Controls.Add(this.dgvOptimizedSheets);
            this.grpOptimizedSheets.Name = "grpOptimizedSheets";
            this.grpOptimizedSheets.TabStop = false;
            this.grpOptimizedSheets.Text = global::IcToolbox.Properties.Resources.OptimizedSheets;
            // 
            // dgvOptimizedSheets
            // 
            this.dgvOptimizedSheets.AllowUserToAddRows = false;
            this.dgvOptimizedSheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOptimizedSheets.MultiSelect = false;
            this.dgvOptimizedSheets.Name = "dgvOptimizedSheets";
            this.dgvOptimizedSheets.ReadOnly = true;
            this.dgvOptimizedSheets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOptimizedSheets.SelectionChanged += new System.EventHandler(this.dgvOptimizedSheets_SelectionChanged);
            // 
            // grpNotOptimizedParts
            // 
            resources.ApplyResources(this.grpNotOptimizedParts, "grpNotOptimizedParts");
            this.grpNotOptimizedParts.Controls.Add(this.dgvNotOptimizedParts);
            this.grpNotOptimizedParts.Name = "grpNotOptimizedParts";
            this.grpNotOptimizedParts.TabStop = false;
            this.grpNotOptimizedParts.Text = global::IcToolbox.Properties.Resources.NotOptimizedParts;
            // 
            // dgvNotOptimizedParts
            // 
            this.dgvNotOptimizedParts.AllowUserToAddRows = false;
            this.dgvNotOptimizedParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNotOptimizedParts.Name = "dgvNotOptimizedParts";
            this.dgvNotOptimizedParts.ReadOnly = true;
            // 
            // grpSummary
            // 
            resources.ApplyResources(this.grpSummary, "grpSummary");
            this.grpSummary.Controls.Add(this.dgvSummary);
            this.grpSummary.Name = "grpSummary";
            this.grpSummary.TabStop = false;
            this.grpSummary.Text = global::IcToolbox.Properties.Resources.OptimizeSummary;
            // 
            // dgvSummary
            // 
            this.dgvSummary.AllowUserToAddRows = false;
            this.dgvSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSummary.Name = "dgvSummary";
            this.dgvSummary.ReadOnly = true;
            // 
            // grpLayout
            // 
            resources.ApplyResources(this.grpLayout, "grpLayout");
            this.grpLayout.Controls.Add(this.picLayout);
            this.grpLayout.Name = "grpLayout";
            this.grpLayout.TabStop = false;
            this.grpLayout.Text = global::IcToolbox.Properties.Resources.OptimizeResult;
            // 
            // picLayout
            // 
            this.picLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLayout.Name = "picLayout";
            this.picLayout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLayout.TabStop = false;
            // 
            // grpCalculation
            // 
            resources.ApplyResources(this.grpCalculation, "grpCalculation");
            this.grpCalculation.Controls.Add(this.dgvCalculation);
            this.grpCalculation.Name = "grpCalculation";
            this.grpCalculation.TabStop = false;
            this.grpCalculation.Text = global::IcToolbox.Properties.Resources.Calculation;
            this.grpCalculation.Visible = false;
            // 
            // dgvCalculation
            // 
            this.dgvCalculation.AllowUserToAddRows = false;
            this.dgvCalculation.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCalculation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colCalculation, this.colTotal });
            this.dgvCalculation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCalculation.Name = "dgvCalculation";
            this.dgvCalculation.ReadOnly = true;
            this.dgvCalculation.RowHeadersVisible = false;
            // 
            // colCalculation
            // 
            this.colCalculation.FillWeight = 200F;
            this.colCalculation.HeaderText = global::IcToolbox.Properties.Resources.Calculation;
            this.colCalculation.Name = "colCalculation";
            // 
            // colTotal
            // 
            this.colTotal.HeaderText = global::IcToolbox.Properties.Resources.Total;
            this.colTotal.Name = "colTotal";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // FormIcOptimize
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.grpCalculation);
            this.Controls.Add(this.grpLayout);
            this.Controls.Add(this.grpSummary);
            this.Controls.Add(this.grpNotOptimizedParts);
            this.Controls.Add(this.grpOptimizedSheets);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOptimize);
            this.Controls.Add(this.nudQuantity);
            this.Controls.Add(this.lblQuantity);
            this.Controls.Add(this.grpSheetList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormIcOptimize";
            this.Load += new System.EventHandler(this.FormIcOptimize_Load);
            this.grpSheetList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheetList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSheetList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudQuantity)).EndInit();
            this.grpOptimizedSheets.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOptimizedSheets)).EndInit();
            this.grpNotOptimizedParts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotOptimizedParts)).EndInit();
            this.grpSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSummary)).EndInit();
            this.grpLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLayout)).EndInit();
            this.grpCalculation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCalculation)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
