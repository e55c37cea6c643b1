using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DalbeZo.Properties;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog : Form
    {

        public CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog() : base()
        {
            base.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        // Diese Prozedur ist für die Windows Form-Designer-Unterstützung erforderlich
        // Das Verändern kann mit dem Windows Form-Designer vorgenommen werden.  
        // Verändern Sie es nicht mit dem Code-Editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            splitContainerTopBottom = new SplitContainer();
            comboBoxRateUnit = new ComboBox();
            comboBoxTotalQuantityUnit = new ComboBox();
            labelTotalQuantityUnit = new Label();
            textBoxTotalRequired = new TextBox();
            labelTotalRequired = new Label();
            labelRateUnit = new Label();
            textBoxRate = new TextBox();
            labelRate = new Label();
            buttonUpdate = new Button();
            labelPickCrop = new Label();
            textBoxFertilizer = new TextBox();
            buttonCancel = new Button();
            buttonAdd = new Button();
            listViewPickFertilizer = new ListView();
            ((ISupportInitialize)splitContainerTopBottom).BeginInit();
            splitContainerTopBottom.Panel1.SuspendLayout();
            splitContainerTopBottom.Panel2.SuspendLayout();
            splitContainerTopBottom.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainerTopBottom
            // 
            splitContainerTopBottom.Dock = DockStyle.Fill;
            splitContainerTopBottom.FixedPanel = FixedPanel.Panel1;
            splitContainerTopBottom.IsSplitterFixed = true;
            splitContainerTopBottom.Location = new Point(0, 0);
            splitContainerTopBottom.Name = "splitContainerTopBottom";
            splitContainerTopBottom.Orientation = Orientation.Horizontal;
            // 
            // splitContainerTopBottom.Panel1
            // 
            splitContainerTopBottom.Panel1.Controls.Add(comboBoxRateUnit);
            splitContainerTopBottom.Panel1.Controls.Add(comboBoxTotalQuantityUnit);
            splitContainerTopBottom.Panel1.Controls.Add(labelTotalQuantityUnit);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxTotalRequired);
            splitContainerTopBottom.Panel1.Controls.Add(labelTotalRequired);
            splitContainerTopBottom.Panel1.Controls.Add(labelRateUnit);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxRate);
            splitContainerTopBottom.Panel1.Controls.Add(labelRate);
            splitContainerTopBottom.Panel1.Controls.Add(buttonUpdate);
            splitContainerTopBottom.Panel1.Controls.Add(labelPickCrop);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxFertilizer);
            splitContainerTopBottom.Panel1.Controls.Add(buttonCancel);
            splitContainerTopBottom.Panel1.Controls.Add(buttonAdd);
            // 
            // splitContainerTopBottom.Panel2
            // 
            splitContainerTopBottom.Panel2.Controls.Add(listViewPickFertilizer);
            splitContainerTopBottom.Size = new Size(779, 400);
            splitContainerTopBottom.SplitterDistance = 110;
            splitContainerTopBottom.TabIndex = 0;
            // 
            // comboBoxRateUnit
            // 
            comboBoxRateUnit.FormattingEnabled = true;
            // 
            // comboBoxTotalQuantityUnit
            // 
            comboBoxTotalQuantityUnit.Location = new Point(304, 68);
            comboBoxTotalQuantityUnit.Name = "comboBoxTotalQuantityUnit";
            comboBoxTotalQuantityUnit.Size = new Size(100, 20);
            comboBoxTotalQuantityUnit.TabIndex = 12;
            comboBoxTotalQuantityUnit.SelectedIndexChanged += TotalQuantityUnitChanged;
            // 
            // labelTotalQuantityUnit
            // 
            labelTotalQuantityUnit.AutoSize = true;
            labelTotalQuantityUnit.Location = new Point(203, 71);
            labelTotalQuantityUnit.Name = "labelTotalQuantityUnit";
            labelTotalQuantityUnit.Size = new Size(99, 13);
            labelTotalQuantityUnit.TabIndex = 11;
            labelTotalQuantityUnit.Text = "Total Required Unit";
            // 
            // textBoxTotalRequired
            // 
            textBoxTotalRequired.Location = new Point(99, 68);
            textBoxTotalRequired.Name = "textBoxTotalRequired";
            textBoxTotalRequired.Size = new Size(100, 20);
            textBoxTotalRequired.TabIndex = 10;
            // 
            // labelTotalRequired
            // 
            labelTotalRequired.AutoSize = true;
            labelTotalRequired.Location = new Point(21, 71);
            labelTotalRequired.Name = "labelTotalRequired";
            labelTotalRequired.Size = new Size(77, 13);
            labelTotalRequired.TabIndex = 9;
            labelTotalRequired.Text = "Total Required";
            // 
            // labelRateUnit
            // 
            labelRateUnit.AutoSize = true;
            labelRateUnit.Location = new Point(205, 45);
            labelRateUnit.Name = "labelRateUnit";
            labelRateUnit.Size = new Size(52, 13);
            labelRateUnit.TabIndex = 7;
            labelRateUnit.Text = "Rate Unit";
            // 
            // textBoxRate
            // 
            textBoxRate.Location = new Point(99, 42);
            textBoxRate.Name = "textBoxRate";
            textBoxRate.Size = new Size(100, 20);
            textBoxRate.TabIndex = 6;
            textBoxRate.TextChanged += TextBoxRateChanged;
            // 
            // labelRate
            // 
            labelRate.AutoSize = true;
            labelRate.Location = new Point(21, 45);
            labelRate.Name = "labelRate";
            labelRate.Size = new Size(71, 13);
            labelRate.TabIndex = 5;
            labelRate.Text = "Fertilizer Rate";
            // 
            // buttonUpdate
            // 
            buttonUpdate.Image = Resources.disk;
            buttonUpdate.Location = new Point(461, 13);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new Size(75, 34);
            buttonUpdate.TabIndex = 4;
            buttonUpdate.Text = "Update";
            buttonUpdate.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += buttonUpdate_Click;
            // 
            // labelPickCrop
            // 
            labelPickCrop.AutoSize = true;
            labelPickCrop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelPickCrop.Location = new Point(3, 97);
            labelPickCrop.Name = "labelPickCrop";
            labelPickCrop.Size = new Size(84, 13);
            labelPickCrop.TabIndex = 3;
            labelPickCrop.Text = "Pick Fertilizer";
            // 
            // textBoxFertilizer
            // 
            textBoxFertilizer.Location = new Point(24, 13);
            textBoxFertilizer.Name = "textBoxFertilizer";
            textBoxFertilizer.ReadOnly = true;
            textBoxFertilizer.Size = new Size(357, 20);
            textBoxFertilizer.TabIndex = 2;
            // 
            // buttonCancel
            // 
            buttonCancel.Image = Resources.cross;
            buttonCancel.Location = new Point(542, 13);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 34);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonAdd
            // 
            buttonAdd.Image = Resources.plus1;
            buttonAdd.Location = new Point(461, 13);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(75, 34);
            buttonAdd.TabIndex = 0;
            buttonAdd.Text = "Add";
            buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += buttonAdd_Click;
            // 
            // listViewPickFertilizer
            // 
            listViewPickFertilizer.Dock = DockStyle.Fill;
            listViewPickFertilizer.Location = new Point(0, 0);
            listViewPickFertilizer.Name = "listViewPickFertilizer";
            listViewPickFertilizer.Size = new Size(779, 286);
            listViewPickFertilizer.TabIndex = 0;                                       
            listViewPickFertilizer.UseCompatibleStateImageBehavior = false;
            listViewPickFertilizer.View = View.List;
            listViewPickFertilizer.SelectedIndexChanged += listView1_SelectedIndexChanged;
            // 
            // comboBoxRateUnit
            // 
            comboBoxRateUnit.FormattingEnabled = true;
            comboBoxRateUnit.Location = new Point(304, 41);
            comboBoxRateUnit.Name = "comboBoxRateUnit";
            comboBoxRateUnit.Size = new Size(100, 21);
            comboBoxRateUnit.TabIndex = 13;
            comboBoxRateUnit.SelectedIndexChanged += RateUnitChanged;

            // 
            // CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(779, 400);
            Controls.Add(splitContainerTopBottom);
            Name = "CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog";
            Text = "Fertilizer(with seed)";
            splitContainerTopBottom.Panel1.ResumeLayout(false);
            splitContainerTopBottom.Panel1.PerformLayout();
            splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerTopBottom).EndInit();
            splitContainerTopBottom.ResumeLayout(false);
            ResumeLayout(false);

        }

        private SplitContainer splitContainerTopBottom;
        private Button buttonCancel;
        private Button buttonAdd;
        private TextBox textBoxFertilizer;
        private ListView listViewPickFertilizer;
        private Label labelPickCrop;
        private Button buttonUpdate;
        private Label labelRateUnit;
        private TextBox textBoxRate;
        private Label labelRate;
        private ComboBox comboBoxTotalQuantityUnit;
        private Label labelTotalQuantityUnit;
        private TextBox textBoxTotalRequired;
        private Label labelTotalRequired;
        private ComboBox comboBoxRateUnit;
    }
}
