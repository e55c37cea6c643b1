namespace DalbeZo.Views
{
    partial class GeneralFarmReport_View
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panelContent = new System.Windows.Forms.Panel();
            splitContainerLeftRight = new System.Windows.Forms.SplitContainer();
            listViewReports = new System.Windows.Forms.ListView();
            columnHeaderReportDate = new System.Windows.Forms.ColumnHeader();
            columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            toolStripReports = new System.Windows.Forms.ToolStrip();
            toolStripButtonAddReport = new System.Windows.Forms.ToolStripButton();
            toolStripButtonDeleteReport = new System.Windows.Forms.ToolStripButton();
            panelSelectedReport = new System.Windows.Forms.Panel();
            generalFarmReport_RTF_Editor1 = new GeneralFarmReport_RTF_Editor();
            panelSelectedReportTop = new System.Windows.Forms.Panel();
            textBoxCreatedBy = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            textBoxFax = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            textBoxReportDate = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            textBoxDescription = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            textBoxAttention = new System.Windows.Forms.TextBox();
            labelAttention = new System.Windows.Forms.Label();
            splitterLeftRight = new System.Windows.Forms.Splitter();
            panelHeader = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            toolStripButtonPrintAsMe = new System.Windows.Forms.ToolStripButton();
            panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerLeftRight).BeginInit();
            splitContainerLeftRight.Panel1.SuspendLayout();
            splitContainerLeftRight.Panel2.SuspendLayout();
            splitContainerLeftRight.SuspendLayout();
            toolStripReports.SuspendLayout();
            panelSelectedReport.SuspendLayout();
            panelSelectedReportTop.SuspendLayout();
            toolStrip1.SuspendLayout();
            panelHeader.SuspendLayout();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(splitContainerLeftRight);
            panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            panelContent.Location = new System.Drawing.Point(0, 25);
            panelContent.Name = "panelContent";
            panelContent.Size = new System.Drawing.Size(1062, 522);
            panelContent.TabIndex = 1;
            // 
            // splitContainerLeftRight
            // 
            splitContainerLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerLeftRight.Location = new System.Drawing.Point(0, 0);
            splitContainerLeftRight.Name = "splitContainerLeftRight";
            // 
            // splitContainerLeftRight.Panel1
            // 
            splitContainerLeftRight.Panel1.Controls.Add(listViewReports);
            splitContainerLeftRight.Panel1.Controls.Add(toolStripReports);
            // 
            // splitContainerLeftRight.Panel2
            // 
            splitContainerLeftRight.Panel2.Controls.Add(panelSelectedReport);
            splitContainerLeftRight.Panel2.Controls.Add(splitterLeftRight);
            splitContainerLeftRight.Size = new System.Drawing.Size(1062, 522);
            splitContainerLeftRight.SplitterDistance = 354;
            splitContainerLeftRight.TabIndex = 0;
            // 
            // listViewReports
            // 
            listViewReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderReportDate, columnHeaderDescription });
            listViewReports.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewReports.FullRowSelect = true;
            listViewReports.HideSelection = false;
            listViewReports.Location = new System.Drawing.Point(0, 25);
            listViewReports.Name = "listViewReports";
            listViewReports.Size = new System.Drawing.Size(354, 497);
            listViewReports.TabIndex = 1;
            listViewReports.UseCompatibleStateImageBehavior = false;
            listViewReports.View = System.Windows.Forms.View.Details;
            listViewReports.SelectedIndexChanged += listViewReports_SelectedIndexChanged;
            // 
            // columnHeaderReportDate
            // 
            columnHeaderReportDate.Text = "Report Date";
            columnHeaderReportDate.Width = 200;
            // 
            // columnHeaderDescription
            // 
            columnHeaderDescription.Text = "Description";
            columnHeaderDescription.Width = 120;
            // 
            // toolStripReports
            // 
            toolStripReports.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStripReports.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonAddReport, toolStripButtonDeleteReport });
            toolStripReports.Location = new System.Drawing.Point(0, 0);
            toolStripReports.Name = "toolStripReports";
            toolStripReports.Size = new System.Drawing.Size(354, 25);
            toolStripReports.TabIndex = 0;
            toolStripReports.Text = "toolStrip1";
            // 
            // toolStripButtonAddReport
            // 
            toolStripButtonAddReport.Image = Properties.Resources.plus1;
            toolStripButtonAddReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonAddReport.Name = "toolStripButtonAddReport";
            toolStripButtonAddReport.Size = new System.Drawing.Size(49, 22);
            toolStripButtonAddReport.Text = "Add";
            toolStripButtonAddReport.Click += toolStripButtonAddReport_Click;
            // 
            // toolStripButtonDeleteReport
            // 
            toolStripButtonDeleteReport.Enabled = false;
            toolStripButtonDeleteReport.Image = Properties.Resources.cross;
            toolStripButtonDeleteReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonDeleteReport.Name = "toolStripButtonDeleteReport";
            toolStripButtonDeleteReport.Size = new System.Drawing.Size(60, 22);
            toolStripButtonDeleteReport.Text = "Delete";
            toolStripButtonDeleteReport.Click += toolStripButtonDeleteReport_Click;
            // 
            // panelSelectedReport
            // 
            panelSelectedReport.Controls.Add(generalFarmReport_RTF_Editor1);
            panelSelectedReport.Controls.Add(panelSelectedReportTop);
            panelSelectedReport.Dock = System.Windows.Forms.DockStyle.Fill;
            panelSelectedReport.Location = new System.Drawing.Point(3, 0);
            panelSelectedReport.Name = "panelSelectedReport";
            panelSelectedReport.Size = new System.Drawing.Size(701, 522);
            panelSelectedReport.TabIndex = 1;
            // 
            // generalFarmReport_RTF_Editor1
            // 
            generalFarmReport_RTF_Editor1.Dock = System.Windows.Forms.DockStyle.Fill;
            generalFarmReport_RTF_Editor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            generalFarmReport_RTF_Editor1.Location = new System.Drawing.Point(0, 132);
            generalFarmReport_RTF_Editor1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            generalFarmReport_RTF_Editor1.Name = "generalFarmReport_RTF_Editor1";
            generalFarmReport_RTF_Editor1.NeedsSaved = false;
            generalFarmReport_RTF_Editor1.Size = new System.Drawing.Size(701, 390);
            generalFarmReport_RTF_Editor1.TabIndex = 1;
            generalFarmReport_RTF_Editor1.Load += generalFarmReport_RTF_Editor1_Load;
            generalFarmReport_RTF_Editor1.Leave += generalFarmReport_RTF_Editor1_Leave;
            // 
            // panelSelectedReportTop
            // 
            panelSelectedReportTop.Controls.Add(textBoxCreatedBy);
            panelSelectedReportTop.Controls.Add(label5);
            panelSelectedReportTop.Controls.Add(textBoxFax);
            panelSelectedReportTop.Controls.Add(label4);
            panelSelectedReportTop.Controls.Add(textBoxReportDate);
            panelSelectedReportTop.Controls.Add(label3);
            panelSelectedReportTop.Controls.Add(textBoxDescription);
            panelSelectedReportTop.Controls.Add(label2);
            panelSelectedReportTop.Controls.Add(toolStrip1);
            panelSelectedReportTop.Controls.Add(textBoxAttention);
            panelSelectedReportTop.Controls.Add(labelAttention);
            panelSelectedReportTop.Dock = System.Windows.Forms.DockStyle.Top;
            panelSelectedReportTop.Location = new System.Drawing.Point(0, 0);
            panelSelectedReportTop.Name = "panelSelectedReportTop";
            panelSelectedReportTop.Size = new System.Drawing.Size(701, 132);
            panelSelectedReportTop.TabIndex = 0;
            // 
            // textBoxCreatedBy
            // 
            textBoxCreatedBy.Location = new System.Drawing.Point(401, 54);
            textBoxCreatedBy.Name = "textBoxCreatedBy";
            textBoxCreatedBy.ReadOnly = true;
            textBoxCreatedBy.Size = new System.Drawing.Size(253, 20);
            textBoxCreatedBy.TabIndex = 10;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(335, 57);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(59, 13);
            label5.TabIndex = 9;
            label5.Text = "Created By";
            // 
            // textBoxFax
            // 
            textBoxFax.Location = new System.Drawing.Point(380, 106);
            textBoxFax.Name = "textBoxFax";
            textBoxFax.Size = new System.Drawing.Size(134, 20);
            textBoxFax.TabIndex = 8;
            textBoxFax.Validated += textBoxFax_Validated;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(338, 109);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(27, 13);
            label4.TabIndex = 7;
            label4.Text = "Fax:";
            // 
            // textBoxReportDate
            // 
            textBoxReportDate.Location = new System.Drawing.Point(69, 54);
            textBoxReportDate.Name = "textBoxReportDate";
            textBoxReportDate.ReadOnly = true;
            textBoxReportDate.Size = new System.Drawing.Size(253, 20);
            textBoxReportDate.TabIndex = 6;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 57);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(30, 13);
            label3.TabIndex = 5;
            label3.Text = "Date";
            // 
            // textBoxDescription
            // 
            textBoxDescription.Location = new System.Drawing.Point(69, 80);
            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.Size = new System.Drawing.Size(253, 20);
            textBoxDescription.TabIndex = 4;
            textBoxDescription.Validated += textBoxDescription_Validated;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 83);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 13);
            label2.TabIndex = 3;
            label2.Text = "Description";
            // 
            // toolStrip1
            // 
            toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonPrint, toolStripButtonPrintAsMe });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(701, 39);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonPrint
            // 
            toolStripButtonPrint.Image = Properties.Resources.Printer10;
            toolStripButtonPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonPrint.Name = "toolStripButtonPrint";
            toolStripButtonPrint.Size = new System.Drawing.Size(172, 36);
            toolStripButtonPrint.Text = "Print with creators name";
            toolStripButtonPrint.Click += toolStripButtonPrint_Click;
            // 
            // textBoxAttention
            // 
            textBoxAttention.Location = new System.Drawing.Point(69, 106);
            textBoxAttention.Name = "textBoxAttention";
            textBoxAttention.Size = new System.Drawing.Size(253, 20);
            textBoxAttention.TabIndex = 1;
            textBoxAttention.Validated += textBoxAttention_Validated;
            // 
            // labelAttention
            // 
            labelAttention.AutoSize = true;
            labelAttention.Location = new System.Drawing.Point(3, 109);
            labelAttention.Name = "labelAttention";
            labelAttention.Size = new System.Drawing.Size(29, 13);
            labelAttention.TabIndex = 0;
            labelAttention.Text = "Attn:";
            // 
            // splitterLeftRight
            // 
            splitterLeftRight.Location = new System.Drawing.Point(0, 0);
            splitterLeftRight.Name = "splitterLeftRight";
            splitterLeftRight.Size = new System.Drawing.Size(3, 522);
            splitterLeftRight.TabIndex = 0;
            splitterLeftRight.TabStop = false;
            // 
            // panelHeader
            // 
            panelHeader.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
            panelHeader.Controls.Add(label1);
            panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            panelHeader.Location = new System.Drawing.Point(0, 0);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new System.Drawing.Size(1062, 25);
            panelHeader.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(5, 5);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(124, 13);
            label1.TabIndex = 0;
            label1.Text = "General Farm Report";
            // 
            // toolStripButtonPrintAsMe
            // 
            toolStripButtonPrintAsMe.Image = Properties.Resources.Printer10;
            toolStripButtonPrintAsMe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripButtonPrintAsMe.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonPrintAsMe.Name = "toolStripButtonPrintAsMe";
            toolStripButtonPrintAsMe.Size = new System.Drawing.Size(147, 36);
            toolStripButtonPrintAsMe.Text = "Print with my name";
            toolStripButtonPrintAsMe.Click += toolStripButtonPrintAsMe_Click;
            // 
            // GeneralFarmReport_View
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panelContent);
            Controls.Add(panelHeader);
            Name = "GeneralFarmReport_View";
            Size = new System.Drawing.Size(1062, 547);
            panelContent.ResumeLayout(false);
            splitContainerLeftRight.Panel1.ResumeLayout(false);
            splitContainerLeftRight.Panel1.PerformLayout();
            splitContainerLeftRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerLeftRight).EndInit();
            splitContainerLeftRight.ResumeLayout(false);
            toolStripReports.ResumeLayout(false);
            toolStripReports.PerformLayout();
            panelSelectedReport.ResumeLayout(false);
            panelSelectedReportTop.ResumeLayout(false);
            panelSelectedReportTop.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.SplitContainer splitContainerLeftRight;
        private System.Windows.Forms.ListView listViewReports;
        private System.Windows.Forms.ColumnHeader columnHeaderReportDate;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.ToolStrip toolStripReports;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddReport;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteReport;
        private System.Windows.Forms.Panel panelSelectedReport;
        private System.Windows.Forms.Panel panelSelectedReportTop;
        private System.Windows.Forms.TextBox textBoxAttention;
        private System.Windows.Forms.Label labelAttention;
        private System.Windows.Forms.Splitter splitterLeftRight;
        private GeneralFarmReport_RTF_Editor generalFarmReport_RTF_Editor1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.TextBox textBoxReportDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxFax;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintAsMe;
    }
}
