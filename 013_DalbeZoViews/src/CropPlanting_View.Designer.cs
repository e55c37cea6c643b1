namespace DalbeZo.Views
{
	partial class CropPlanting_View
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_View));
			System.Windows.Forms.TreeNode nodeOverview = new System.Windows.Forms.TreeNode("Overview", 8, 8);
			System.Windows.Forms.TreeNode nodeSoilSurvey = new System.Windows.Forms.TreeNode("Soil Survey", 8, 8);
			System.Windows.Forms.TreeNode nodeFieldMaps = new System.Windows.Forms.TreeNode("Field Maps");
			System.Windows.Forms.TreeNode node3DFieldMaps = new System.Windows.Forms.TreeNode("3D Field Maps", 8, 8);
			System.Windows.Forms.TreeNode nodeFieldNotes = new System.Windows.Forms.TreeNode("Field Notes");
			System.Windows.Forms.TreeNode nodeFieldVRDefaults = new System.Windows.Forms.TreeNode("Field Variable Rate Defaults", 8, 8);
			System.Windows.Forms.TreeNode nodeVariableRatePrescriptions = new System.Windows.Forms.TreeNode("Variable Rate Prescriptions", 7, 7);
			System.Windows.Forms.TreeNode nodeFileSyncFiles = new System.Windows.Forms.TreeNode("Files", 9, 9);
			System.Windows.Forms.TreeNode nodeField = new System.Windows.Forms.TreeNode("Field", new System.Windows.Forms.TreeNode[] {
				nodeOverview,
				nodeSoilSurvey,
				nodeFieldMaps,
				node3DFieldMaps,
				nodeFieldNotes,
				nodeFieldVRDefaults,
				nodeVariableRatePrescriptions,
				nodeFileSyncFiles});
			System.Windows.Forms.TreeNode nodeCurrentCrops = new System.Windows.Forms.TreeNode("Current Crop", 3, 3);
			System.Windows.Forms.TreeNode nodeCropScouting = new System.Windows.Forms.TreeNode("Scout Field", 3, 3);
			System.Windows.Forms.TreeNode nodeCropHistory = new System.Windows.Forms.TreeNode("Crop History", 3, 3);
			System.Windows.Forms.TreeNode nodePlantStands = new System.Windows.Forms.TreeNode("Plant Stands", 3, 3);
			System.Windows.Forms.TreeNode nodeSwatMaps = new System.Windows.Forms.TreeNode("Swat Maps", 3, 3);
			System.Windows.Forms.TreeNode nodeBayMaps = new System.Windows.Forms.TreeNode("Bay Maps", 3, 3);
			System.Windows.Forms.TreeNode nodeMap3Ds = new System.Windows.Forms.TreeNode("3D Map", 3, 3);
			System.Windows.Forms.TreeNode nodeVRZones = new System.Windows.Forms.TreeNode("Variable Rate Zone Observations", 3, 3);
			System.Windows.Forms.TreeNode nodeCrops = new System.Windows.Forms.TreeNode("Crops", 3, 3, new System.Windows.Forms.TreeNode[] {
				nodeCurrentCrops,
				nodeCropScouting,
				nodeCropHistory,
				nodePlantStands,
				nodeSwatMaps,
				nodeBayMaps,
				nodeMap3Ds,
				nodeVRZones});
			System.Windows.Forms.TreeNode nodeJobHistory = new System.Windows.Forms.TreeNode("Job History", 3, 3);
			System.Windows.Forms.TreeNode nodeSeed = new System.Windows.Forms.TreeNode("Seeding");
			System.Windows.Forms.TreeNode nodeFertilizer = new System.Windows.Forms.TreeNode("Fertilizing");
			System.Windows.Forms.TreeNode nodeSpray = new System.Windows.Forms.TreeNode("Spraying", 2, 2);
			System.Windows.Forms.TreeNode nodeSprayRecommendations = new System.Windows.Forms.TreeNode("Spray Recommendations", 2, 2);
			System.Windows.Forms.TreeNode nodeFieldWork = new System.Windows.Forms.TreeNode("Field Work", 5, 5);
			System.Windows.Forms.TreeNode nodeHarvest = new System.Windows.Forms.TreeNode("Harvesting", 6, 6);
			System.Windows.Forms.TreeNode nodeScouting = new System.Windows.Forms.TreeNode("Scouting", 3, 3);
			System.Windows.Forms.TreeNode nodeJobs = new System.Windows.Forms.TreeNode("Jobs", new System.Windows.Forms.TreeNode[] {
				nodeJobHistory,
				nodeSeed,
				nodeFertilizer,
				nodeSpray,
				nodeSprayRecommendations,
				nodeFieldWork,
				nodeHarvest,
				nodeScouting});
			System.Windows.Forms.TreeNode nodeFieldHistoryReport = new System.Windows.Forms.TreeNode("Field History Report", 4, 4);
			System.Windows.Forms.TreeNode nodeFieldMapReport = new System.Windows.Forms.TreeNode("Field Map Report", 4, 4);
			System.Windows.Forms.TreeNode nodeFieldScoutingReport = new System.Windows.Forms.TreeNode("Field Scouting Report", 4, 4);
			System.Windows.Forms.TreeNode nodeSoilTestReports = new System.Windows.Forms.TreeNode("Soil Test Report", 4, 4);
			System.Windows.Forms.TreeNode nodeVariableRate = new System.Windows.Forms.TreeNode("Variable Rate Map Report", 4, 4);
			System.Windows.Forms.TreeNode nodeYPP = new System.Windows.Forms.TreeNode("Yield Analytics", 4, 4);
			System.Windows.Forms.TreeNode nodeReports = new System.Windows.Forms.TreeNode("Reports", 4, 4, new System.Windows.Forms.TreeNode[] {
				nodeFieldHistoryReport,
				nodeFieldMapReport,
				nodeFieldScoutingReport,
				nodeSoilTestReports,
				nodeVariableRate,
				nodeYPP});
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
			this.lblField = new System.Windows.Forms.Label();
			this.splitContainerLeftRight = new System.Windows.Forms.SplitContainer();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.toolStripShowHideTree = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonShowMenu = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
			this.splitContainerTopBottom.Panel1.SuspendLayout();
			this.splitContainerTopBottom.Panel2.SuspendLayout();
			this.splitContainerTopBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerLeftRight)).BeginInit();
			this.splitContainerLeftRight.Panel1.SuspendLayout();
			this.splitContainerLeftRight.SuspendLayout();
			this.toolStripShowHideTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "diamond_blue.ico");
			this.imageList1.Images.SetKeyName(1, "TestTube1.ico");
			this.imageList1.Images.SetKeyName(2, "water_drop_1.ico");
			this.imageList1.Images.SetKeyName(3, "plant-leaf.ico");
			this.imageList1.Images.SetKeyName(4, "x-office-document.ico");
			this.imageList1.Images.SetKeyName(5, "Tractor1.ico");
			this.imageList1.Images.SetKeyName(6, "HarvestIcon1.ico");
			this.imageList1.Images.SetKeyName(7, "Cubes.ico");
			this.imageList1.Images.SetKeyName(8, "diamond_orange.ico");
			this.imageList1.Images.SetKeyName(9, "folder_explore.png");
			// 
			// splitContainerTopBottom
			// 
			this.splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
			this.splitContainerTopBottom.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.splitContainerTopBottom.Name = "splitContainerTopBottom";
			this.splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainerTopBottom.Panel1
			// 
			this.splitContainerTopBottom.Panel1.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
			this.splitContainerTopBottom.Panel1.Controls.Add(this.lblField);
			// 
			// splitContainerTopBottom.Panel2
			// 
			this.splitContainerTopBottom.Panel2.Controls.Add(this.splitContainerLeftRight);
			this.splitContainerTopBottom.Size = new System.Drawing.Size(2859, 1662);
			this.splitContainerTopBottom.SplitterDistance = 55;
			this.splitContainerTopBottom.SplitterWidth = 10;
			this.splitContainerTopBottom.TabIndex = 1;
			// 
			// lblField
			// 
			this.lblField.AutoSize = true;
			this.lblField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblField.ForeColor = System.Drawing.Color.White;
			this.lblField.Location = new System.Drawing.Point(13, 12);
			this.lblField.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
			this.lblField.Name = "lblField";
			this.lblField.Size = new System.Drawing.Size(43, 17);
			this.lblField.TabIndex = 0;
			this.lblField.Text = "Field";
			// 
			// splitContainerLeftRight
			// 
			this.splitContainerLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerLeftRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainerLeftRight.Location = new System.Drawing.Point(0, 0);
			this.splitContainerLeftRight.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.splitContainerLeftRight.Name = "splitContainerLeftRight";
			// 
			// splitContainerLeftRight.Panel1
			// 
			this.splitContainerLeftRight.Panel1.Controls.Add(this.treeView1);
			this.splitContainerLeftRight.Panel1.Controls.Add(this.toolStripShowHideTree);
			this.splitContainerLeftRight.Panel1MinSize = 300;
			this.splitContainerLeftRight.Size = new System.Drawing.Size(2859, 1597);
			this.splitContainerLeftRight.SplitterDistance = 300;
			this.splitContainerLeftRight.SplitterWidth = 11;
			this.splitContainerLeftRight.TabIndex = 0;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(34, 0);
			this.treeView1.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.treeView1.Name = "treeView1";
			nodeOverview.ImageIndex = 8;
			nodeOverview.Name = "NodeOverview";
			nodeOverview.SelectedImageIndex = 8;
			nodeOverview.Text = "Overview";
			nodeSoilSurvey.ImageIndex = 8;
			nodeSoilSurvey.Name = "NodeSoilSurvey";
			nodeSoilSurvey.SelectedImageIndex = 8;
			nodeSoilSurvey.Text = "Soil Survey";
			nodeFieldMaps.ImageIndex = 8;
			nodeFieldMaps.Name = "NodeFieldMaps";
			nodeFieldMaps.SelectedImageKey = "diamond_orange.ico";
			nodeFieldMaps.Text = "Field Maps";
			node3DFieldMaps.ImageIndex = 8;
			node3DFieldMaps.Name = "Node3DFieldMaps";
			node3DFieldMaps.SelectedImageIndex = 8;
			node3DFieldMaps.Text = "3D Field Maps";
			nodeFieldNotes.ImageIndex = 8;
			nodeFieldNotes.Name = "NodeFieldNotes";
			nodeFieldNotes.SelectedImageKey = "diamond_orange.ico";
			nodeFieldNotes.Text = "Field Notes";
			nodeFieldVRDefaults.ImageIndex = 8;
			nodeFieldVRDefaults.Name = "NodeFieldVRDefaults";
			nodeFieldVRDefaults.SelectedImageIndex = 8;
			nodeFieldVRDefaults.Text = "Field Variable Rate Defaults";
			nodeVariableRatePrescriptions.ImageIndex = 7;
			nodeVariableRatePrescriptions.Name = "NodeVariableRatePrescriptions";
			nodeVariableRatePrescriptions.SelectedImageIndex = 7;
			nodeVariableRatePrescriptions.Text = "Variable Rate Prescriptions";
			nodeFileSyncFiles.ImageIndex = 9;
			nodeFileSyncFiles.Name = "NodeFileSyncFiles";
			nodeFileSyncFiles.SelectedImageIndex = 9;
			nodeFileSyncFiles.Text = "Files";
			nodeField.ImageIndex = 8;
			nodeField.Name = "NodeField";
			nodeField.SelectedImageKey = "diamond_orange.ico";
			nodeField.Text = "Field";
			nodeCurrentCrops.ImageIndex = 3;
			nodeCurrentCrops.Name = "NodeCurrentCrops";
			nodeCurrentCrops.SelectedImageIndex = 3;
			nodeCurrentCrops.Text = "Current Crop";
			nodeCropScouting.ImageIndex = 3;
			nodeCropScouting.Name = "NodeCropScouting";
			nodeCropScouting.SelectedImageIndex = 3;
			nodeCropScouting.Text = "Scout Field";
			nodeCropHistory.ImageIndex = 3;
			nodeCropHistory.Name = "NodeCropHistory";
			nodeCropHistory.SelectedImageIndex = 3;
			nodeCropHistory.Text = "Crop History";
			nodePlantStands.ImageIndex = 3;
			nodePlantStands.Name = "NodePlantStands";
			nodePlantStands.SelectedImageIndex = 3;
			nodePlantStands.Text = "Plant Stands";
			nodeSwatMaps.ImageIndex = 3;
			nodeSwatMaps.Name = "NodeSwatMaps";
			nodeSwatMaps.SelectedImageIndex = 3;
			nodeSwatMaps.Text = "Swat Maps";
			nodeBayMaps.ImageIndex = 3;
			nodeBayMaps.Name = "NodeBayMaps";
			nodeBayMaps.SelectedImageIndex = 3;
			nodeBayMaps.Text = "Bay Maps";
			nodeMap3Ds.ImageIndex = 3;
			nodeMap3Ds.Name = "NodeMap3Ds";
			nodeMap3Ds.SelectedImageIndex = 3;
			nodeMap3Ds.Text = "3D Map";
			nodeVRZones.ImageIndex = 3;
			nodeVRZones.Name = "NodeVRZones";
			nodeVRZones.SelectedImageIndex = 3;
			nodeVRZones.Text = "Variable Rate Zone Observations";
			nodeCrops.ImageIndex = 3;
			nodeCrops.Name = "NodeCrops";
			nodeCrops.SelectedImageIndex = 3;
			nodeCrops.Text = "Crops";
			nodeJobHistory.ImageIndex = 3;
			nodeJobHistory.Name = "NodeCropHistory";
			nodeJobHistory.SelectedImageIndex = 3;
			nodeJobHistory.Text = "Job History";
			nodeSeed.Name = "NodeSeed";
			nodeSeed.Text = "Seeding";
			nodeFertilizer.Name = "NodeFertilizer";
			nodeFertilizer.Text = "Fertilizing";
			nodeSpray.ImageIndex = 2;
			nodeSpray.Name = "NodeSpray";
			nodeSpray.SelectedImageIndex = 2;
			nodeSpray.Text = "Spraying";
			nodeSprayRecommendations.ImageIndex = 2;
			nodeSprayRecommendations.Name = "NodeSprayRecommendations";
			nodeSprayRecommendations.SelectedImageIndex = 2;
			nodeSprayRecommendations.Text = "Spray Recommendations";
			nodeFieldWork.ImageIndex = 5;
			nodeFieldWork.Name = "NodeFieldWork";
			nodeFieldWork.SelectedImageIndex = 5;
			nodeFieldWork.Text = "Field Work";
			nodeHarvest.ImageIndex = 6;
			nodeHarvest.Name = "NodeHarvest";
			nodeHarvest.SelectedImageIndex = 6;
			nodeHarvest.Text = "Harvesting";
			nodeScouting.ImageIndex = 3;
			nodeScouting.Name = "NodeScouting";
			nodeScouting.SelectedImageIndex = 3;
			nodeScouting.Text = "Scouting";
			nodeJobs.Name = "NodeJobs";
			nodeJobs.Text = "Jobs";
			nodeFieldHistoryReport.ImageIndex = 4;
			nodeFieldHistoryReport.Name = "NodeFieldHistoryReport";
			nodeFieldHistoryReport.SelectedImageIndex = 4;
			nodeFieldHistoryReport.Text = "Field History Report";
			nodeFieldMapReport.ImageIndex = 4;
			nodeFieldMapReport.Name = "NodeFieldMapReport";
			nodeFieldMapReport.SelectedImageIndex = 4;
			nodeFieldMapReport.Text = "Field Map Report";
			nodeFieldScoutingReport.ImageIndex = 4;
			nodeFieldScoutingReport.Name = "NodeFieldScoutingReport";
			nodeFieldScoutingReport.SelectedImageIndex = 4;
			nodeFieldScoutingReport.Text = "Field Scouting Report";
			nodeSoilTestReports.ImageIndex = 4;
			nodeSoilTestReports.Name = "NodeSoilTestReports";
			nodeSoilTestReports.SelectedImageIndex = 4;
			nodeSoilTestReports.Text = "Soil Test Report";
			nodeVariableRate.ImageIndex = 4;
			nodeVariableRate.Name = "NodeVariableRate";
			nodeVariableRate.SelectedImageIndex = 4;
			nodeVariableRate.Text = "Variable Rate Map Report";
			nodeYPP.ImageIndex = 4;
			nodeYPP.Name = "NodeYPP";
			nodeYPP.SelectedImageIndex = 4;
			nodeYPP.Text = "Yield Analytics";
			nodeReports.ImageIndex = 4;
			nodeReports.Name = "NodeReports";
			nodeReports.SelectedImageIndex = 4;
			nodeReports.Text = "Reports";
			this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				nodeField,
				nodeCrops,
				nodeJobs,
				nodeReports});
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(266, 1597);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterSelect += async (sender, e) => await this.treeView1_AfterSelect(sender, e);
			this.treeView1.DoubleClick += async (sender, e) => await this.treeView1_DoubleClick(sender, e);
			// 
			// toolStripShowHideTree
			// 
			this.toolStripShowHideTree.BackColor = System.Drawing.Color.FromArgb(50, 69, 100);
			this.toolStripShowHideTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolStripShowHideTree.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripShowHideTree.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStripShowHideTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripButtonShowMenu});
			this.toolStripShowHideTree.Location = new System.Drawing.Point(0, 0);
			this.toolStripShowHideTree.Name = "toolStripShowHideTree";
			this.toolStripShowHideTree.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.toolStripShowHideTree.Size = new System.Drawing.Size(34, 1597);
			this.toolStripShowHideTree.TabIndex = 1;
			this.toolStripShowHideTree.Text = "toolStrip1";
			// 
			// toolStripButtonShowMenu
			// 
			this.toolStripButtonShowMenu.BackColor = System.Drawing.Color.FromArgb(60, 79, 110);
			this.toolStripButtonShowMenu.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripButtonShowMenu.ForeColor = System.Drawing.Color.White;
			this.toolStripButtonShowMenu.Image = global::DalbeZo.Properties.Resources.tree1;
			this.toolStripButtonShowMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonShowMenu.Name = "toolStripButtonShowMenu";
			this.toolStripButtonShowMenu.Size = new System.Drawing.Size(23, 76);
			this.toolStripButtonShowMenu.Text = "Menu";
			this.toolStripButtonShowMenu.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
			this.toolStripButtonShowMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonShowMenu.Click += new System.EventHandler(this.toolStripButtonShowMenu_Click);
			this.toolStripButtonShowMenu.MouseEnter += new System.EventHandler(this.toolStripButtonShowMenu_MouseEnter);
			this.toolStripButtonShowMenu.MouseLeave += new System.EventHandler(this.toolStripButtonShowMenu_MouseLeave);
			// 
			// CropPlanting_View
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.splitContainerTopBottom);
			this.Margin = new System.Windows.Forms.Padding(11, 10, 11, 10);
			this.Name = "CropPlanting_View";
			this.Size = new System.Drawing.Size(2859, 1662);
			this.splitContainerTopBottom.Panel1.ResumeLayout(false);
			this.splitContainerTopBottom.Panel1.PerformLayout();
			this.splitContainerTopBottom.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
			this.splitContainerTopBottom.ResumeLayout(false);
			this.splitContainerLeftRight.Panel1.ResumeLayout(false);
			this.splitContainerLeftRight.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerLeftRight)).EndInit();
			this.splitContainerLeftRight.ResumeLayout(false);
			this.toolStripShowHideTree.ResumeLayout(false);
			this.toolStripShowHideTree.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.SplitContainer splitContainerTopBottom;
		private System.Windows.Forms.Label lblField;
		private System.Windows.Forms.SplitContainer splitContainerLeftRight;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStrip toolStripShowHideTree;
		private System.Windows.Forms.ToolStripButton toolStripButtonShowMenu;
	}
}
