namespace DalbeZo
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panelScreenViewer = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBack = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonForward = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.testGoogleEarthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDefaultCropYear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxDefaultCropYears = new System.Windows.Forms.ToolStripComboBox();
            this.newMainFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wPFControlsTestingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filteredFileCopyToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapsControl2TestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiKMZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.welsaRexWPFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.welsaRexBuilderWPFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qualeVexWPFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cropRecordsConferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goProFilePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testLoggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.documentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutCropRecordsClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnosticsWPFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryLeakTestingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detectBindingErrorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.liveLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.x600ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x768ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x768ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelScreenViewer
            // 
            this.panelScreenViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScreenViewer.Location = new System.Drawing.Point(0, 0);
            this.panelScreenViewer.Name = "panelScreenViewer";
            this.panelScreenViewer.Size = new System.Drawing.Size(1228, 666);
            this.panelScreenViewer.TabIndex = 1;
            this.panelScreenViewer.Paint += new System.Windows.Forms.PaintEventHandler(this.panelScreenViewer_Paint);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBack,
            this.toolStripButtonForward,
            this.toolStripButton1,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.toolStripDropDownButton3});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(292, 39);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.MouseEnter += new System.EventHandler(this.toolStrip1_MouseEnter);
            // 
            // toolStripButtonBack
            // 
            this.toolStripButtonBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBack.Image = global::DalbeZo.Properties.Resources.LeftArrow32;
            this.toolStripButtonBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBack.Name = "toolStripButtonBack";
            this.toolStripButtonBack.Size = new System.Drawing.Size(32, 32);
            this.toolStripButtonBack.Text = "Back";
            this.toolStripButtonBack.Click += new System.EventHandler(this.toolStripButtonBack_Click);
            // 
            // toolStripButtonForward
            // 
            this.toolStripButtonForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonForward.Image = global::DalbeZo.Properties.Resources.RightArrow32;
            this.toolStripButtonForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonForward.Name = "toolStripButtonForward";
            this.toolStripButtonForward.Size = new System.Drawing.Size(32, 32);
            this.toolStripButtonForward.Text = "Forward";
            this.toolStripButtonForward.Click += new System.EventHandler(this.toolStripButtonForward_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::DalbeZo.Properties.Resources.UpArrow32;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(32, 32);
            this.toolStripButton1.Text = "toolStripButtonUp";
            this.toolStripButton1.ToolTipText = "Up One Level";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testGoogleEarthToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemDefaultCropYear,
            this.newMainFormToolStripMenuItem,
            this.wPFControlsTestingToolStripMenuItem,
            this.filteredFileCopyToolToolStripMenuItem,
            this.mapsControl2TestToolStripMenuItem,
            this.multiKMZToolStripMenuItem,
            this.welsaRexWPFToolStripMenuItem,
            this.welsaRexBuilderWPFToolStripMenuItem,
            this.qualeVexWPFToolStripMenuItem,
            this.cropRecordsConferenceToolStripMenuItem,
            this.goProFilePropertiesToolStripMenuItem,
            this.testLoggingToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(47, 36);
            this.toolStripDropDownButton1.Text = "Tools";
            this.toolStripDropDownButton1.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // testGoogleEarthToolStripMenuItem
            // 
            this.testGoogleEarthToolStripMenuItem.Name = "testGoogleEarthToolStripMenuItem";
            this.testGoogleEarthToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.testGoogleEarthToolStripMenuItem.Text = "Test Google Earth";
            this.testGoogleEarthToolStripMenuItem.Visible = false;
            this.testGoogleEarthToolStripMenuItem.Click += new System.EventHandler(this.testGoogleEarthToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // toolStripMenuItemDefaultCropYear
            // 
            this.toolStripMenuItemDefaultCropYear.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxDefaultCropYears});
            this.toolStripMenuItemDefaultCropYear.Name = "toolStripMenuItemDefaultCropYear";
            this.toolStripMenuItemDefaultCropYear.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItemDefaultCropYear.Text = "Default CropYear";
            this.toolStripMenuItemDefaultCropYear.Click += new System.EventHandler(this.toolStripMenuItemDefaultCropYear_Click);
            // 
            // toolStripComboBoxDefaultCropYears
            // 
            this.toolStripComboBoxDefaultCropYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxDefaultCropYears.Name = "toolStripComboBoxDefaultCropYears";
            this.toolStripComboBoxDefaultCropYears.Size = new System.Drawing.Size(121, 23);
            this.toolStripComboBoxDefaultCropYears.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxDefaultCropYears_SelectedIndexChanged);
            // 
            // newMainFormToolStripMenuItem
            // 
            this.newMainFormToolStripMenuItem.Name = "newMainFormToolStripMenuItem";
            this.newMainFormToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.newMainFormToolStripMenuItem.Text = "New Main Form";
            this.newMainFormToolStripMenuItem.Visible = false;
            this.newMainFormToolStripMenuItem.Click += new System.EventHandler(this.newMainFormToolStripMenuItem_Click);
            // 
            // wPFControlsTestingToolStripMenuItem
            // 
            this.wPFControlsTestingToolStripMenuItem.Name = "wPFControlsTestingToolStripMenuItem";
            this.wPFControlsTestingToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.wPFControlsTestingToolStripMenuItem.Text = "WPF Controls Testing";
            this.wPFControlsTestingToolStripMenuItem.Visible = false;
            this.wPFControlsTestingToolStripMenuItem.Click += new System.EventHandler(this.wPFControlsTestingToolStripMenuItem_Click);
            // 
            // filteredFileCopyToolToolStripMenuItem
            // 
            this.filteredFileCopyToolToolStripMenuItem.Name = "filteredFileCopyToolToolStripMenuItem";
            this.filteredFileCopyToolToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.filteredFileCopyToolToolStripMenuItem.Text = "Filtered File Copy Tool";
            this.filteredFileCopyToolToolStripMenuItem.Click += new System.EventHandler(this.filteredFileCopyToolToolStripMenuItem_Click);
            // 
            // mapsControl2TestToolStripMenuItem
            // 
            this.mapsControl2TestToolStripMenuItem.Name = "mapsControl2TestToolStripMenuItem";
            this.mapsControl2TestToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.mapsControl2TestToolStripMenuItem.Text = "Maps Control 2 Test";
            this.mapsControl2TestToolStripMenuItem.Visible = false;
            this.mapsControl2TestToolStripMenuItem.Click += new System.EventHandler(this.mapsControl2TestToolStripMenuItem_Click);
            // 
            // multiKMZToolStripMenuItem
            // 
            this.multiKMZToolStripMenuItem.Name = "multiKMZToolStripMenuItem";
            this.multiKMZToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.multiKMZToolStripMenuItem.Text = "Multi KMZ Export";
            this.multiKMZToolStripMenuItem.Visible = false;
            this.multiKMZToolStripMenuItem.Click += new System.EventHandler(this.multiKMZToolStripMenuItem_Click);
            // 
            // welsaRexWPFToolStripMenuItem
            // 
            this.welsaRexWPFToolStripMenuItem.Name = "welsaRexWPFToolStripMenuItem";
            this.welsaRexWPFToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.welsaRexWPFToolStripMenuItem.Text = "WelsaRex";
            this.welsaRexWPFToolStripMenuItem.Visible = false;
            this.welsaRexWPFToolStripMenuItem.Click += new System.EventHandler(this.WelsaRexWPFToolStripMenuItem_Click);
            // 
            // welsaRexBuilderWPFToolStripMenuItem
            // 
            this.welsaRexBuilderWPFToolStripMenuItem.Name = "welsaRexBuilderWPFToolStripMenuItem";
            this.welsaRexBuilderWPFToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.welsaRexBuilderWPFToolStripMenuItem.Text = "WelsaRex Builder";
            this.welsaRexBuilderWPFToolStripMenuItem.Visible = false;
            this.welsaRexBuilderWPFToolStripMenuItem.Click += new System.EventHandler(this.welsaRexBuilderWPFToolStripMenuItem_Click);
            // 
            // qualeVexWPFToolStripMenuItem
            // 
            this.qualeVexWPFToolStripMenuItem.Name = "qualeVexWPFToolStripMenuItem";
            this.qualeVexWPFToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.qualeVexWPFToolStripMenuItem.Text = "QualeVex";
            this.qualeVexWPFToolStripMenuItem.Visible = false;
            this.qualeVexWPFToolStripMenuItem.Click += new System.EventHandler(this.QualeVexWPFToolStripMenuItem_Click);
            // 
            // cropRecordsConferenceToolStripMenuItem
            // 
            this.cropRecordsConferenceToolStripMenuItem.Name = "cropRecordsConferenceToolStripMenuItem";
            this.cropRecordsConferenceToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.cropRecordsConferenceToolStripMenuItem.Text = "Crop Records Conference";
            this.cropRecordsConferenceToolStripMenuItem.Visible = false;
            this.cropRecordsConferenceToolStripMenuItem.Click += new System.EventHandler(this.cropRecordsConferenceToolStripMenuItem_Click);
            // 
            // goProFilePropertiesToolStripMenuItem
            // 
            this.goProFilePropertiesToolStripMenuItem.Name = "goProFilePropertiesToolStripMenuItem";
            this.goProFilePropertiesToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.goProFilePropertiesToolStripMenuItem.Text = "GoPro File Properties";
            this.goProFilePropertiesToolStripMenuItem.Visible = false;
            this.goProFilePropertiesToolStripMenuItem.Click += new System.EventHandler(this.goProFilePropertiesToolStripMenuItem_Click);
            // 
            // testLoggingToolStripMenuItem
            // 
            this.testLoggingToolStripMenuItem.Name = "testLoggingToolStripMenuItem";
            this.testLoggingToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.testLoggingToolStripMenuItem.Text = "TestLogging";
            this.testLoggingToolStripMenuItem.Visible = false;
            this.testLoggingToolStripMenuItem.Click += new System.EventHandler(this.testLoggingToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.documentationToolStripMenuItem,
            this.aboutCropRecordsClientToolStripMenuItem,
            this.supportToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.advancedToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.systemToolStripMenuItem,
            this.releaseNotesToolStripMenuItem,
            this.errorLogsToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(45, 36);
            this.toolStripDropDownButton2.Text = "Help";
            this.toolStripDropDownButton2.Click += new System.EventHandler(this.toolStripDropDownButton2_Click);
            // 
            // documentationToolStripMenuItem
            // 
            this.documentationToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.help2_16x16;
            this.documentationToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.documentationToolStripMenuItem.Name = "documentationToolStripMenuItem";
            this.documentationToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.documentationToolStripMenuItem.Text = "View Online Help";
            this.documentationToolStripMenuItem.Click += new System.EventHandler(this.documentationToolStripMenuItem_Click);
            // 
            // aboutCropRecordsClientToolStripMenuItem
            // 
            this.aboutCropRecordsClientToolStripMenuItem.Name = "aboutCropRecordsClientToolStripMenuItem";
            this.aboutCropRecordsClientToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.aboutCropRecordsClientToolStripMenuItem.Text = "About JalmeDor";
            this.aboutCropRecordsClientToolStripMenuItem.Click += new System.EventHandler(this.aboutCropRecordsClientToolStripMenuItem_Click);
            // 
            // supportToolStripMenuItem
            // 
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            this.supportToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.supportToolStripMenuItem.Text = "Support";
            this.supportToolStripMenuItem.Click += new System.EventHandler(this.supportToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check For Updates ...";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diagnosticsWPFToolStripMenuItem,
            this.memoryLeakTestingToolStripMenuItem,
            this.detectBindingErrorsToolStripMenuItem,
            this.liveLogsToolStripMenuItem});
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.advancedToolStripMenuItem.Text = "Advanced";
            // 
            // diagnosticsWPFToolStripMenuItem
            // 
            this.diagnosticsWPFToolStripMenuItem.Name = "diagnosticsWPFToolStripMenuItem";
            this.diagnosticsWPFToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.diagnosticsWPFToolStripMenuItem.Text = "Diagnostics";
            this.diagnosticsWPFToolStripMenuItem.Click += new System.EventHandler(this.diagnosticsWPFToolStripMenuItem_Click);
            // 
            // memoryLeakTestingToolStripMenuItem
            // 
            this.memoryLeakTestingToolStripMenuItem.Name = "memoryLeakTestingToolStripMenuItem";
            this.memoryLeakTestingToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.memoryLeakTestingToolStripMenuItem.Text = "Memory Leak Testing";
            this.memoryLeakTestingToolStripMenuItem.Visible = false;
            this.memoryLeakTestingToolStripMenuItem.Click += new System.EventHandler(this.memoryLeakTestingToolStripMenuItem_Click);
            // 
            // detectBindingErrorsToolStripMenuItem
            // 
            this.detectBindingErrorsToolStripMenuItem.Name = "detectBindingErrorsToolStripMenuItem";
            this.detectBindingErrorsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.detectBindingErrorsToolStripMenuItem.Text = "Detect Binding Errors";
            this.detectBindingErrorsToolStripMenuItem.Click += new System.EventHandler(this.detectBindingErrorsToolStripMenuItem_Click);
            // 
            // liveLogsToolStripMenuItem
            // 
            this.liveLogsToolStripMenuItem.Name = "liveLogsToolStripMenuItem";
            this.liveLogsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.liveLogsToolStripMenuItem.Text = "Live Logs";
            this.liveLogsToolStripMenuItem.Click += new System.EventHandler(this.liveLogsToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // systemToolStripMenuItem
            // 
            this.systemToolStripMenuItem.Name = "systemToolStripMenuItem";
            this.systemToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.systemToolStripMenuItem.Text = "System";
            this.systemToolStripMenuItem.Click += new System.EventHandler(this.systemToolStripMenuItem_Click);
            // 
            // releaseNotesToolStripMenuItem
            // 
            this.releaseNotesToolStripMenuItem.Name = "releaseNotesToolStripMenuItem";
            this.releaseNotesToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.releaseNotesToolStripMenuItem.Text = "Release Notes";
            this.releaseNotesToolStripMenuItem.Click += new System.EventHandler(this.releaseNotesToolStripMenuItem_Click);
            // 
            // errorLogsToolStripMenuItem
            // 
            this.errorLogsToolStripMenuItem.Name = "errorLogsToolStripMenuItem";
            this.errorLogsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.errorLogsToolStripMenuItem.Text = "Error Logs";
            this.errorLogsToolStripMenuItem.Click += new System.EventHandler(this.errorLogsToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.x600ToolStripMenuItem,
            this.x768ToolStripMenuItem,
            this.x768ToolStripMenuItem1,
            this.pToolStripMenuItem,
            this.pToolStripMenuItem1});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(58, 36);
            this.toolStripDropDownButton3.Text = "Display";
            // 
            // x600ToolStripMenuItem
            // 
            this.x600ToolStripMenuItem.Name = "x600ToolStripMenuItem";
            this.x600ToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.x600ToolStripMenuItem.Text = "1024x600";
            this.x600ToolStripMenuItem.Click += new System.EventHandler(this.WSVGAToolStripMenuItem_Click);
            // 
            // x768ToolStripMenuItem
            // 
            this.x768ToolStripMenuItem.Name = "x768ToolStripMenuItem";
            this.x768ToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.x768ToolStripMenuItem.Text = "1024x768";
            this.x768ToolStripMenuItem.Click += new System.EventHandler(this.XGAToolStripMenuItem_Click);
            // 
            // x768ToolStripMenuItem1
            // 
            this.x768ToolStripMenuItem1.Name = "x768ToolStripMenuItem1";
            this.x768ToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.x768ToolStripMenuItem1.Text = "1280x768";
            this.x768ToolStripMenuItem1.Click += new System.EventHandler(this.WXGAToolStripMenuItem1_Click);
            // 
            // pToolStripMenuItem
            // 
            this.pToolStripMenuItem.Name = "pToolStripMenuItem";
            this.pToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.pToolStripMenuItem.Text = "1920x1080";
            this.pToolStripMenuItem.Click += new System.EventHandler(this.HD1080ToolStripMenuItem_Click);
            // 
            // pToolStripMenuItem1
            // 
            this.pToolStripMenuItem1.Name = "pToolStripMenuItem1";
            this.pToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.pToolStripMenuItem1.Text = "2560x1440";
            this.pToolStripMenuItem1.Click += new System.EventHandler(this.HD1440PToolStripMenuItem1_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelScreenViewer);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1228, 666);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1228, 705);
            this.toolStripContainer1.TabIndex = 4;
            this.toolStripContainer1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.TopToolStripPanel.MouseEnter += new System.EventHandler(this.toolStripContainer1_TopToolStripPanel_MouseEnter);
            this.toolStripContainer1.MouseEnter += new System.EventHandler(this.toolStripContainer1_MouseEnter);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1228, 705);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Text = "JalmeDor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripMenuItem welsaRexBuilderWPFToolStripMenuItem;
        private System.Windows.Forms.Panel panelScreenViewer;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonBack;
        private System.Windows.Forms.ToolStripButton toolStripButtonForward;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem aboutCropRecordsClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem x600ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem x768ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem x768ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem supportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testGoogleEarthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem memoryLeakTestingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDefaultCropYear;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxDefaultCropYears;
        private System.Windows.Forms.ToolStripMenuItem newMainFormToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem releaseNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wPFControlsTestingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filteredFileCopyToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mapsControl2TestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multiKMZToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cropRecordsConferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detectBindingErrorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goProFilePropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem welsaRexWPFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLoggingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem liveLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diagnosticsWPFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem errorLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qualeVexWPFToolStripMenuItem;
    }
}
