namespace DalbeZo.Views
{
    partial class WeedObservationViewer2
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeedObservationViewer2));
            this.panelObservation = new System.Windows.Forms.Panel();
            this.textBoxCropStage3 = new System.Windows.Forms.TextBox();
            this.textBoxCrop3 = new System.Windows.Forms.TextBox();
            this.textBoxCropStage2 = new System.Windows.Forms.TextBox();
            this.textBoxCrop2 = new System.Windows.Forms.TextBox();
            this.textBoxCropStage1 = new System.Windows.Forms.TextBox();
            this.textBoxCrop1 = new System.Windows.Forms.TextBox();
            this.labelCropStages = new System.Windows.Forms.Label();
            this.textBoxObservationDate = new System.Windows.Forms.TextBox();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.textBoxVolunteerRating = new System.Windows.Forms.TextBox();
            this.textBoxWeedRating = new System.Windows.Forms.TextBox();
            this.textBoxReportType = new System.Windows.Forms.TextBox();
            this.labelCrops = new System.Windows.Forms.Label();
            this.labelNotes = new System.Windows.Forms.Label();
            this.labelVolunteerRating = new System.Windows.Forms.Label();
            this.labelWeedRating = new System.Windows.Forms.Label();
            this.labelReportType = new System.Windows.Forms.Label();
            this.labelObservationDate = new System.Windows.Forms.Label();
            this.listViewDetails = new System.Windows.Forms.ListView();
            this.columnHeaderIcon = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderObservation = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStage = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSeverity = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDistribution = new System.Windows.Forms.ColumnHeader();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelWeedObservations = new System.Windows.Forms.Panel();
            this.buttonPickWeedObservations = new System.Windows.Forms.Button();
            this.labelWeedObservations = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelObservation.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelWeedObservations.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelObservation
            // 
            this.panelObservation.AutoScroll = true;
            this.panelObservation.BackColor = System.Drawing.Color.White;
            this.panelObservation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelObservation.Controls.Add(this.textBoxCropStage3);
            this.panelObservation.Controls.Add(this.textBoxCrop3);
            this.panelObservation.Controls.Add(this.textBoxCropStage2);
            this.panelObservation.Controls.Add(this.textBoxCrop2);
            this.panelObservation.Controls.Add(this.textBoxCropStage1);
            this.panelObservation.Controls.Add(this.textBoxCrop1);
            this.panelObservation.Controls.Add(this.labelCropStages);
            this.panelObservation.Controls.Add(this.textBoxObservationDate);
            this.panelObservation.Controls.Add(this.textBoxNotes);
            this.panelObservation.Controls.Add(this.textBoxVolunteerRating);
            this.panelObservation.Controls.Add(this.textBoxWeedRating);
            this.panelObservation.Controls.Add(this.textBoxReportType);
            this.panelObservation.Controls.Add(this.labelCrops);
            this.panelObservation.Controls.Add(this.labelNotes);
            this.panelObservation.Controls.Add(this.labelVolunteerRating);
            this.panelObservation.Controls.Add(this.labelWeedRating);
            this.panelObservation.Controls.Add(this.labelReportType);
            this.panelObservation.Controls.Add(this.labelObservationDate);
            this.panelObservation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelObservation.Location = new System.Drawing.Point(0, 76);
            this.panelObservation.Name = "panelObservation";
            this.panelObservation.Size = new System.Drawing.Size(972, 109);
            this.panelObservation.TabIndex = 2;
            // 
            // textBoxCropStage3
            // 
            this.textBoxCropStage3.BackColor = System.Drawing.Color.White;
            this.textBoxCropStage3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCropStage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCropStage3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxCropStage3.Location = new System.Drawing.Point(194, 82);
            this.textBoxCropStage3.Name = "textBoxCropStage3";
            this.textBoxCropStage3.ReadOnly = true;
            this.textBoxCropStage3.Size = new System.Drawing.Size(133, 13);
            this.textBoxCropStage3.TabIndex = 20;
            this.textBoxCropStage3.Text = "cropstage3";
            // 
            // textBoxCrop3
            // 
            this.textBoxCrop3.BackColor = System.Drawing.Color.White;
            this.textBoxCrop3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCrop3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCrop3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxCrop3.Location = new System.Drawing.Point(7, 82);
            this.textBoxCrop3.Name = "textBoxCrop3";
            this.textBoxCrop3.ReadOnly = true;
            this.textBoxCrop3.Size = new System.Drawing.Size(181, 13);
            this.textBoxCrop3.TabIndex = 19;
            this.textBoxCrop3.Text = "crop3";
            // 
            // textBoxCropStage2
            // 
            this.textBoxCropStage2.BackColor = System.Drawing.Color.White;
            this.textBoxCropStage2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCropStage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCropStage2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxCropStage2.Location = new System.Drawing.Point(194, 62);
            this.textBoxCropStage2.Name = "textBoxCropStage2";
            this.textBoxCropStage2.ReadOnly = true;
            this.textBoxCropStage2.Size = new System.Drawing.Size(133, 13);
            this.textBoxCropStage2.TabIndex = 18;
            this.textBoxCropStage2.Text = "cropstage2";
            // 
            // textBoxCrop2
            // 
            this.textBoxCrop2.BackColor = System.Drawing.Color.White;
            this.textBoxCrop2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCrop2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCrop2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxCrop2.Location = new System.Drawing.Point(7, 62);
            this.textBoxCrop2.Name = "textBoxCrop2";
            this.textBoxCrop2.ReadOnly = true;
            this.textBoxCrop2.Size = new System.Drawing.Size(181, 13);
            this.textBoxCrop2.TabIndex = 17;
            this.textBoxCrop2.Text = "crop2";
            // 
            // textBoxCropStage1
            // 
            this.textBoxCropStage1.BackColor = System.Drawing.Color.White;
            this.textBoxCropStage1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCropStage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCropStage1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxCropStage1.Location = new System.Drawing.Point(194, 42);
            this.textBoxCropStage1.Name = "textBoxCropStage1";
            this.textBoxCropStage1.ReadOnly = true;
            this.textBoxCropStage1.Size = new System.Drawing.Size(133, 13);
            this.textBoxCropStage1.TabIndex = 16;
            this.textBoxCropStage1.Text = "cropstage1";
            // 
            // textBoxCrop1
            // 
            this.textBoxCrop1.BackColor = System.Drawing.Color.White;
            this.textBoxCrop1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCrop1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCrop1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxCrop1.Location = new System.Drawing.Point(7, 42);
            this.textBoxCrop1.Name = "textBoxCrop1";
            this.textBoxCrop1.ReadOnly = true;
            this.textBoxCrop1.Size = new System.Drawing.Size(181, 13);
            this.textBoxCrop1.TabIndex = 15;
            this.textBoxCrop1.Text = "crop1";
            // 
            // labelCropStages
            // 
            this.labelCropStages.AutoSize = true;
            this.labelCropStages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCropStages.Location = new System.Drawing.Point(191, 22);
            this.labelCropStages.Name = "labelCropStages";
            this.labelCropStages.Size = new System.Drawing.Size(66, 13);
            this.labelCropStages.TabIndex = 14;
            this.labelCropStages.Text = "CropStage";
            // 
            // textBoxObservationDate
            // 
            this.textBoxObservationDate.BackColor = System.Drawing.Color.White;
            this.textBoxObservationDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxObservationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxObservationDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxObservationDate.Location = new System.Drawing.Point(57, 4);
            this.textBoxObservationDate.Name = "textBoxObservationDate";
            this.textBoxObservationDate.ReadOnly = true;
            this.textBoxObservationDate.Size = new System.Drawing.Size(237, 13);
            this.textBoxObservationDate.TabIndex = 12;
            this.textBoxObservationDate.Text = "observation date";
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.BackColor = System.Drawing.Color.White;
            this.textBoxNotes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNotes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxNotes.Location = new System.Drawing.Point(400, 61);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ReadOnly = true;
            this.textBoxNotes.Size = new System.Drawing.Size(391, 30);
            this.textBoxNotes.TabIndex = 11;
            this.textBoxNotes.Text = "Notes";
            // 
            // textBoxVolunteerRating
            // 
            this.textBoxVolunteerRating.BackColor = System.Drawing.Color.White;
            this.textBoxVolunteerRating.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxVolunteerRating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxVolunteerRating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxVolunteerRating.Location = new System.Drawing.Point(458, 42);
            this.textBoxVolunteerRating.Name = "textBoxVolunteerRating";
            this.textBoxVolunteerRating.ReadOnly = true;
            this.textBoxVolunteerRating.Size = new System.Drawing.Size(148, 13);
            this.textBoxVolunteerRating.TabIndex = 10;
            this.textBoxVolunteerRating.Text = "volunteer rating";
            // 
            // textBoxWeedRating
            // 
            this.textBoxWeedRating.BackColor = System.Drawing.Color.White;
            this.textBoxWeedRating.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxWeedRating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxWeedRating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxWeedRating.Location = new System.Drawing.Point(458, 23);
            this.textBoxWeedRating.Name = "textBoxWeedRating";
            this.textBoxWeedRating.ReadOnly = true;
            this.textBoxWeedRating.Size = new System.Drawing.Size(148, 13);
            this.textBoxWeedRating.TabIndex = 9;
            this.textBoxWeedRating.Text = "weed rating";
            // 
            // textBoxReportType
            // 
            this.textBoxReportType.BackColor = System.Drawing.Color.White;
            this.textBoxReportType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxReportType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxReportType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBoxReportType.Location = new System.Drawing.Point(458, 6);
            this.textBoxReportType.Name = "textBoxReportType";
            this.textBoxReportType.ReadOnly = true;
            this.textBoxReportType.Size = new System.Drawing.Size(148, 13);
            this.textBoxReportType.TabIndex = 8;
            this.textBoxReportType.Text = "report type";
            // 
            // labelCrops
            // 
            this.labelCrops.AutoSize = true;
            this.labelCrops.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCrops.Location = new System.Drawing.Point(4, 22);
            this.labelCrops.Name = "labelCrops";
            this.labelCrops.Size = new System.Drawing.Size(33, 13);
            this.labelCrops.TabIndex = 5;
            this.labelCrops.Text = "Crop";
            // 
            // labelNotes
            // 
            this.labelNotes.AutoSize = true;
            this.labelNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNotes.Location = new System.Drawing.Point(325, 60);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(44, 13);
            this.labelNotes.TabIndex = 4;
            this.labelNotes.Text = "Notes:";
            // 
            // labelVolunteerRating
            // 
            this.labelVolunteerRating.AutoSize = true;
            this.labelVolunteerRating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVolunteerRating.Location = new System.Drawing.Point(325, 42);
            this.labelVolunteerRating.Name = "labelVolunteerRating";
            this.labelVolunteerRating.Size = new System.Drawing.Size(110, 13);
            this.labelVolunteerRating.TabIndex = 3;
            this.labelVolunteerRating.Text = "Volunteer Rating: ";
            // 
            // labelWeedRating
            // 
            this.labelWeedRating.AutoSize = true;
            this.labelWeedRating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWeedRating.Location = new System.Drawing.Point(325, 23);
            this.labelWeedRating.Name = "labelWeedRating";
            this.labelWeedRating.Size = new System.Drawing.Size(85, 13);
            this.labelWeedRating.TabIndex = 2;
            this.labelWeedRating.Text = "Weed Rating:";
            // 
            // labelReportType
            // 
            this.labelReportType.AutoSize = true;
            this.labelReportType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReportType.Location = new System.Drawing.Point(325, 4);
            this.labelReportType.Name = "labelReportType";
            this.labelReportType.Size = new System.Drawing.Size(81, 13);
            this.labelReportType.TabIndex = 1;
            this.labelReportType.Text = "Report Type:";
            // 
            // labelObservationDate
            // 
            this.labelObservationDate.AutoSize = true;
            this.labelObservationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelObservationDate.Location = new System.Drawing.Point(4, 4);
            this.labelObservationDate.Name = "labelObservationDate";
            this.labelObservationDate.Size = new System.Drawing.Size(38, 13);
            this.labelObservationDate.TabIndex = 0;
            this.labelObservationDate.Text = "Date:";
            // 
            // listViewDetails
            // 
            this.listViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIcon,
            this.columnHeaderObservation,
            this.columnHeaderStage,
            this.columnHeaderSeverity,
            this.columnHeaderDistribution});
            this.listViewDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDetails.FullRowSelect = true;
            this.listViewDetails.Location = new System.Drawing.Point(0, 185);
            this.listViewDetails.Name = "listViewDetails";
            this.listViewDetails.Size = new System.Drawing.Size(972, 314);
            this.listViewDetails.TabIndex = 3;
            this.listViewDetails.UseCompatibleStateImageBehavior = false;
            this.listViewDetails.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderIcon
            // 
            this.columnHeaderIcon.Text = "";
            this.columnHeaderIcon.Width = 20;
            // 
            // columnHeaderObservation
            // 
            this.columnHeaderObservation.Text = "Observation";
            this.columnHeaderObservation.Width = 180;
            // 
            // columnHeaderStage
            // 
            this.columnHeaderStage.Text = "Stage";
            this.columnHeaderStage.Width = 150;
            // 
            // columnHeaderSeverity
            // 
            this.columnHeaderSeverity.Text = "Severity";
            this.columnHeaderSeverity.Width = 150;
            // 
            // columnHeaderDistribution
            // 
            this.columnHeaderDistribution.Text = "Distribution";
            this.columnHeaderDistribution.Width = 150;
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelHeader.Controls.Add(this.panelWeedObservations);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(972, 76);
            this.panelHeader.TabIndex = 4;
            // 
            // panelWeedObservations
            // 
            this.panelWeedObservations.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelWeedObservations.Controls.Add(this.buttonPickWeedObservations);
            this.panelWeedObservations.Controls.Add(this.labelWeedObservations);
            this.panelWeedObservations.Location = new System.Drawing.Point(343, 8);
            this.panelWeedObservations.Name = "panelWeedObservations";
            this.panelWeedObservations.Size = new System.Drawing.Size(286, 60);
            this.panelWeedObservations.TabIndex = 4;
            // 
            // buttonPickWeedObservations
            // 
            this.buttonPickWeedObservations.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPickWeedObservations.Location = new System.Drawing.Point(5, 21);
            this.buttonPickWeedObservations.Name = "buttonPickWeedObservations";
            this.buttonPickWeedObservations.Size = new System.Drawing.Size(275, 36);
            this.buttonPickWeedObservations.TabIndex = 3;
            this.buttonPickWeedObservations.UseVisualStyleBackColor = true;
            this.buttonPickWeedObservations.Click += new System.EventHandler(this.buttonPickWeedObservations_Click);
            // 
            // labelWeedObservations
            // 
            this.labelWeedObservations.AutoSize = true;
            this.labelWeedObservations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWeedObservations.Location = new System.Drawing.Point(82, 5);
            this.labelWeedObservations.Name = "labelWeedObservations";
            this.labelWeedObservations.Size = new System.Drawing.Size(118, 13);
            this.labelWeedObservations.TabIndex = 0;
            this.labelWeedObservations.Text = "Weed Observations";
            this.labelWeedObservations.Click += new System.EventHandler(this.labelWeedObservations_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "bug16x16.gif");
            this.imageList1.Images.SetKeyName(1, "Disease16x16.gif");
            this.imageList1.Images.SetKeyName(2, "Plant16x16b.gif");
            this.imageList1.Images.SetKeyName(3, "Plant16x16bGray.gif");
            this.imageList1.Images.SetKeyName(4, "RedCross16x16.gif");
            this.imageList1.Images.SetKeyName(5, "RedCross16x16b.gif");
            // 
            // WeedObservationViewer2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.listViewDetails);
            this.Controls.Add(this.panelObservation);
            this.Controls.Add(this.panelHeader);
            this.Name = "WeedObservationViewer2";
            this.Size = new System.Drawing.Size(972, 499);
            this.panelObservation.ResumeLayout(false);
            this.panelObservation.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelWeedObservations.ResumeLayout(false);
            this.panelWeedObservations.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelObservation;
        private System.Windows.Forms.TextBox textBoxCropStage3;
        private System.Windows.Forms.TextBox textBoxCrop3;
        private System.Windows.Forms.TextBox textBoxCropStage2;
        private System.Windows.Forms.TextBox textBoxCrop2;
        private System.Windows.Forms.TextBox textBoxCropStage1;
        private System.Windows.Forms.TextBox textBoxCrop1;
        private System.Windows.Forms.Label labelCropStages;
        private System.Windows.Forms.TextBox textBoxObservationDate;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.TextBox textBoxVolunteerRating;
        private System.Windows.Forms.TextBox textBoxWeedRating;
        private System.Windows.Forms.TextBox textBoxReportType;
        private System.Windows.Forms.Label labelCrops;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.Label labelVolunteerRating;
        private System.Windows.Forms.Label labelWeedRating;
        private System.Windows.Forms.Label labelReportType;
        private System.Windows.Forms.Label labelObservationDate;
        private System.Windows.Forms.ListView listViewDetails;
        private System.Windows.Forms.ColumnHeader columnHeaderIcon;
        private System.Windows.Forms.ColumnHeader columnHeaderObservation;
        private System.Windows.Forms.ColumnHeader columnHeaderStage;
        private System.Windows.Forms.ColumnHeader columnHeaderSeverity;
        private System.Windows.Forms.ColumnHeader columnHeaderDistribution;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelWeedObservations;
        private System.Windows.Forms.Panel panelWeedObservations;
        private System.Windows.Forms.Button buttonPickWeedObservations;
        private System.Windows.Forms.ImageList imageList1;
    }
}
