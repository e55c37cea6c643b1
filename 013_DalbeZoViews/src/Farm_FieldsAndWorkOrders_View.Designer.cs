namespace DalbeZo.Views
{
    partial class Farm_FieldsAndWorkOrders_View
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
            this.panelHeader = new System.Windows.Forms.Panel();
            this.checkBoxSoilTesting = new System.Windows.Forms.CheckBox();
            this.checkBoxScouting = new System.Windows.Forms.CheckBox();
            this.checkBoxHarvest = new System.Windows.Forms.CheckBox();
            this.checkBoxVariableRate = new System.Windows.Forms.CheckBox();
            this.checkBoxFieldWork = new System.Windows.Forms.CheckBox();
            this.checkBoxFertilize = new System.Windows.Forms.CheckBox();
            this.checkBoxSpray = new System.Windows.Forms.CheckBox();
            this.checkBoxSeed = new System.Windows.Forms.CheckBox();
            this.checkBoxCrops = new System.Windows.Forms.CheckBox();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.checkBoxSoilTesting);
            this.panelHeader.Controls.Add(this.checkBoxScouting);
            this.panelHeader.Controls.Add(this.checkBoxHarvest);
            this.panelHeader.Controls.Add(this.checkBoxVariableRate);
            this.panelHeader.Controls.Add(this.checkBoxFieldWork);
            this.panelHeader.Controls.Add(this.checkBoxFertilize);
            this.panelHeader.Controls.Add(this.checkBoxSpray);
            this.panelHeader.Controls.Add(this.checkBoxSeed);
            this.panelHeader.Controls.Add(this.checkBoxCrops);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(893, 43);
            this.panelHeader.TabIndex = 0;
            // 
            // checkBoxSoilTesting
            // 
            this.checkBoxSoilTesting.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSoilTesting.Location = new System.Drawing.Point(574, 4);
            this.checkBoxSoilTesting.Name = "checkBoxSoilTesting";
            this.checkBoxSoilTesting.Size = new System.Drawing.Size(75, 36);
            this.checkBoxSoilTesting.TabIndex = 15;
            this.checkBoxSoilTesting.Text = "Soil Testing";
            this.checkBoxSoilTesting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxSoilTesting.UseVisualStyleBackColor = true;
            this.checkBoxSoilTesting.Visible = false;
            // 
            // checkBoxScouting
            // 
            this.checkBoxScouting.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxScouting.Location = new System.Drawing.Point(493, 4);
            this.checkBoxScouting.Name = "checkBoxScouting";
            this.checkBoxScouting.Size = new System.Drawing.Size(75, 36);
            this.checkBoxScouting.TabIndex = 14;
            this.checkBoxScouting.Text = "Scouting";
            this.checkBoxScouting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxScouting.UseVisualStyleBackColor = true;
            this.checkBoxScouting.CheckedChanged += new System.EventHandler(this.checkBoxScouting_CheckedChanged);
            // 
            // checkBoxHarvest
            // 
            this.checkBoxHarvest.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxHarvest.Location = new System.Drawing.Point(412, 4);
            this.checkBoxHarvest.Name = "checkBoxHarvest";
            this.checkBoxHarvest.Size = new System.Drawing.Size(75, 36);
            this.checkBoxHarvest.TabIndex = 13;
            this.checkBoxHarvest.Text = "Harvesting";
            this.checkBoxHarvest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxHarvest.UseVisualStyleBackColor = true;
            this.checkBoxHarvest.CheckStateChanged += new System.EventHandler(this.checkBoxHarvest_CheckStateChanged);
            // 
            // checkBoxVariableRate
            // 
            this.checkBoxVariableRate.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxVariableRate.Location = new System.Drawing.Point(657, 4);
            this.checkBoxVariableRate.Name = "checkBoxVariableRate";
            this.checkBoxVariableRate.Size = new System.Drawing.Size(75, 36);
            this.checkBoxVariableRate.TabIndex = 12;
            this.checkBoxVariableRate.Text = "Variable Rate";
            this.checkBoxVariableRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxVariableRate.UseVisualStyleBackColor = true;
            this.checkBoxVariableRate.Visible = false;
            this.checkBoxVariableRate.CheckStateChanged += new System.EventHandler(this.checkBoxVariableRate_CheckStateChanged);
            // 
            // checkBoxFieldWork
            // 
            this.checkBoxFieldWork.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFieldWork.Location = new System.Drawing.Point(331, 3);
            this.checkBoxFieldWork.Name = "checkBoxFieldWork";
            this.checkBoxFieldWork.Size = new System.Drawing.Size(75, 36);
            this.checkBoxFieldWork.TabIndex = 11;
            this.checkBoxFieldWork.Text = "Field Work";
            this.checkBoxFieldWork.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxFieldWork.UseVisualStyleBackColor = true;
            this.checkBoxFieldWork.CheckStateChanged += new System.EventHandler(this.checkBoxFieldWork_CheckStateChanged);
            // 
            // checkBoxFertilize
            // 
            this.checkBoxFertilize.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFertilize.Location = new System.Drawing.Point(250, 3);
            this.checkBoxFertilize.Name = "checkBoxFertilize";
            this.checkBoxFertilize.Size = new System.Drawing.Size(75, 36);
            this.checkBoxFertilize.TabIndex = 10;
            this.checkBoxFertilize.Text = "Fertilizing";
            this.checkBoxFertilize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxFertilize.UseVisualStyleBackColor = true;
            this.checkBoxFertilize.CheckStateChanged += new System.EventHandler(this.checkBoxFertilize_CheckStateChanged);
            // 
            // checkBoxSpray
            // 
            this.checkBoxSpray.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSpray.Location = new System.Drawing.Point(169, 3);
            this.checkBoxSpray.Name = "checkBoxSpray";
            this.checkBoxSpray.Size = new System.Drawing.Size(75, 36);
            this.checkBoxSpray.TabIndex = 9;
            this.checkBoxSpray.Text = "Spraying";
            this.checkBoxSpray.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxSpray.UseVisualStyleBackColor = true;
            this.checkBoxSpray.CheckStateChanged += new System.EventHandler(this.checkBoxSpray_CheckStateChanged);
            // 
            // checkBoxSeed
            // 
            this.checkBoxSeed.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxSeed.Location = new System.Drawing.Point(88, 3);
            this.checkBoxSeed.Name = "checkBoxSeed";
            this.checkBoxSeed.Size = new System.Drawing.Size(75, 36);
            this.checkBoxSeed.TabIndex = 8;
            this.checkBoxSeed.Text = "Seeding";
            this.checkBoxSeed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxSeed.UseVisualStyleBackColor = true;
            this.checkBoxSeed.CheckedChanged += new System.EventHandler(this.checkBoxSeed_CheckedChanged);
            this.checkBoxSeed.CheckStateChanged += new System.EventHandler(this.checkBoxSeed_CheckStateChanged);
            // 
            // checkBoxCrops
            // 
            this.checkBoxCrops.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxCrops.Location = new System.Drawing.Point(7, 3);
            this.checkBoxCrops.Name = "checkBoxCrops";
            this.checkBoxCrops.Size = new System.Drawing.Size(75, 36);
            this.checkBoxCrops.TabIndex = 7;
            this.checkBoxCrops.Text = "Crops";
            this.checkBoxCrops.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxCrops.UseVisualStyleBackColor = true;
            this.checkBoxCrops.CheckStateChanged += new System.EventHandler(this.checkBoxCrops_CheckStateChanged);
            // 
            // panelContent
            // 
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(0, 43);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(893, 584);
            this.panelContent.TabIndex = 1;
            // 
            // Farm_FieldsAndWorkOrders_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelHeader);
            this.Name = "Farm_FieldsAndWorkOrders_View";
            this.Size = new System.Drawing.Size(893, 627);
            this.panelHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.CheckBox checkBoxCrops;
        private System.Windows.Forms.CheckBox checkBoxSeed;
        private System.Windows.Forms.CheckBox checkBoxHarvest;
        private System.Windows.Forms.CheckBox checkBoxVariableRate;
        private System.Windows.Forms.CheckBox checkBoxFieldWork;
        private System.Windows.Forms.CheckBox checkBoxFertilize;
        private System.Windows.Forms.CheckBox checkBoxSpray;
        private System.Windows.Forms.CheckBox checkBoxSoilTesting;
        private System.Windows.Forms.CheckBox checkBoxScouting;
    }
}
