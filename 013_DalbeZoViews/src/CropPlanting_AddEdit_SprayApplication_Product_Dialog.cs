/*
 * Adds or edits one product row of a spray application and saves it as a FieldOperationProduct
 * record. SetFieldOperationProduct stores the ids and acres, hands the app to both pickers, and
 * RefreshData fills the form from the stored row or with blank defaults. Picking a product loads
 * its Herbicide, fills the name, group and rain-fast fields, then opens the rate picker for that
 * herbicide. The rate picker and the totals calculator write their results back into the text
 * boxes. Add or Update then builds the record from the text boxes. _HerbicideID is shared by the
 * product picker, the rate picker and saving.
 */
using CropRecordsClientDB;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    /// <summary>
    /// Dialog that adds or edits one product row on a spray application, as the spray work order
    /// product dialog does for a work order. Call SetFieldOperationProduct before showing it; the
    /// product, rate and totals pickers are child controls laid over the form and hidden until
    /// needed.
    /// </summary>
    public class CropPlanting_AddEdit_SprayApplication_Product_Dialog : Form
    {
        /// <summary>
        /// Spray application that owns the row; while Empty, Add and Update close without saving.
        /// </summary>
        private Guid _FieldOperationID = Guid.Empty;

        /// <summary>
        /// Row being edited; Empty means add mode, which decides the buttons, the title and which
        /// save path runs.
        /// </summary>
        private Guid _FieldOperationProductID = Guid.Empty;

        /// <summary>
        /// Area shown read-only and passed to the totals calculator.
        /// </summary>
        private double _Acres;

        /// <summary>
        /// Planting whose crop text is shown; Empty skips the lookup.
        /// </summary>
        private Guid _CropPlantingID = Guid.Empty;

        /// <summary>
        /// Herbicide behind the product text, set by the product picker or by the loaded row; the
        /// rate picker reads it and saving may clear it.
        /// </summary>
        private Guid _HerbicideID = Guid.Empty;

        /// <summary>
        /// Null until SetFieldOperationProduct runs. The picker handlers check it for null, but
        /// RefreshData and the save paths use it directly.
        /// </summary>
        private CropRecordsApp _App;

        private IContainer components = null;

        private Button buttonUpdate;

        private Button buttonCancel;

        private Button buttonAdd;

        private Panel panel1;

        private TextBox textBoxRate;

        private Button buttonPickRate;

        private Button buttonSelectProduct;

        private TextBox textBoxProduct;

        private TextBox textBoxAcres;

        private Label labelRate;

        private Label labelAcres;

        private Label label1;

        private TextBox textBoxCrop;

        private Label labelTotalRequired;

        private Label labelCrop;

        private TextBox textBoxTotalRequired;

        private Button buttonCalculateTotals;

        private Label label2;

        private TextBox textBoxNote;

        private TextBox textBoxTotalQuantityUnit;

        private Label label5;

        private ComboBox comboBoxRateUnit;

        private Label label3;

        private Label label11;

        private TextBox textBoxHerbicideGroup;

        private TextBox textBoxHoursRainFast;

        private Label label10;

        private Rate_Selector rate_Selector1;

        private RecommendedHerbicideTotalsCalculator recommendedHerbicideTotalsCalculator1;

        private Product_Selector product_Selector1;

        public CropPlanting_AddEdit_SprayApplication_Product_Dialog()
        {
            InitializeComponent();
            // CenterParent centres the dialog over its owner when it is opened with ShowDialog.
            StartPosition = FormStartPosition.CenterParent;

            // The three overlay controls report back only through these events, so each handler
            // below is where their results reach the form.
            product_Selector1.OnNextButtonPressed += new Product_Selector.OnNextButtonPressedHandler(product_Selector1_OnNextButtonPressed);
            rate_Selector1.OnNextButtonPressed += new Rate_Selector.OnNextButtonPressedHandler(rate_Selector1_OnNextButtonPressed);
            recommendedHerbicideTotalsCalculator1.OnOkClicked += new RecommendedHerbicideTotalsCalculator.OnOkClickedHandler(recommendedHerbicideTotalsCalculator1_OnOkClicked);
        }

        /// <summary>
        /// Total and unit are always replaced; rate and rate unit change only when UpdateRate is
        /// set. "0.###" keeps at most three decimals, so 12.34567 shows as 12.346 and 5 shows as 5.
        /// </summary>
        private void recommendedHerbicideTotalsCalculator1_OnOkClicked(double Rate, string RateUnit, double TotalRequired, string TotalUnit, bool UpdateRate)
        {
            textBoxTotalRequired.Text = TotalRequired.ToString("0.###");
            textBoxTotalQuantityUnit.Text = TotalUnit;

            if (UpdateRate)
            {
                comboBoxRateUnit.Text = RateUnit;
                textBoxRate.Text = Rate.ToString("0.###");
            }
        }

        /// <summary>
        /// Loads the rate chosen in the picker and copies its value and unit into the form. With no
        /// app, both fields are cleared rather than left unchanged.
        /// </summary>
        private void rate_Selector1_OnNextButtonPressed()
        {
            string Rate = "";
            string RateUnit = "";

            if (_App != null)
            {
                HerbicideRate Hr = new HerbicideRate(_App.NavigationState.dbinfo, rate_Selector1.HerbicideRateID);
                Rate = Hr.Rate.ToString();
                RateUnit = Hr.HerbicideRateUnit;
            }

            textBoxRate.Text = Rate;
            comboBoxRateUnit.Text = RateUnit;

            rate_Selector1.Visible = false;
        }

        private void product_Selector1_OnNextButtonPressed()
        {
            // Assigned first because SelectRate, called below, hands this id to the rate picker.
            _HerbicideID = product_Selector1.HerbicideID;


            string ProductName = "";
            string HerbicideGroup = "";
            string HoursRainFast = "";

            if (_App != null)
            {
                Herbicide Hb = new Herbicide(_App.NavigationState.dbinfo, _HerbicideID);
                ProductName = Hb.Name;
                HerbicideGroup = Hb.HerbicideGroup;
                HoursRainFast = Hb.HoursRainFast;
            }            

            textBoxProduct.Text = ProductName;
            textBoxHoursRainFast.Text = HoursRainFast;
            textBoxHerbicideGroup.Text = HerbicideGroup;
            product_Selector1.Visible = false;

            // Opens the rate picker straight after a product is chosen, so a rate for the new
            // herbicide is offered at once.
            SelectRate();

            // A non-empty product name now enables Add or Update.
            UpdateButtonStates();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Must be called before the dialog is shown, since RefreshData and saving read _App.
        /// Passing Guid.Empty as FieldOperationProductID opens it in add mode.
        /// </summary>
        public void SetFieldOperationProduct(CropRecordsApp App, Guid FieldOperationID, Guid FieldOperationProductID, Guid CropPlantingID, double Acres)
        {

            _App = App;
            _FieldOperationID = FieldOperationID;
            _FieldOperationProductID = FieldOperationProductID;
            _Acres = Acres;
            _CropPlantingID = CropPlantingID;
            product_Selector1.SetApp(App);
            rate_Selector1.SetApp(App);

            RefreshData();
        }

        /// <summary>
        /// Can be called again to reload; in edit mode it overwrites any unsaved edits with the
        /// stored row.
        /// </summary>
        public void RefreshData()
        {
            // With an Empty planting id the crop box keeps whatever text it already had.
            if (_CropPlantingID != Guid.Empty)
            {
                CropPlanting Cp = new CropPlanting(_App.NavigationState.dbinfo, _CropPlantingID);
                textBoxCrop.Text = Cp.CropsAndVarietiesPlantedString();
            }

            textBoxAcres.Text = _Acres.ToString("0.###");

            if (_FieldOperationProductID != Guid.Empty)
            {
                FieldOperationProduct Crow = new FieldOperationProduct(_App.NavigationState.dbinfo, _FieldOperationProductID);

                textBoxProduct.Text = Crow.HerbicideName;
                textBoxRate.Text = Crow.Rate;
                comboBoxRateUnit.Text = Crow.RateType;
                textBoxTotalRequired.Text = Crow.TotalQuantityOfProduct.ToString("0.###");
                textBoxTotalQuantityUnit.Text = Crow.TotalQuantityUnit;
                textBoxNote.Text = Crow.Notes;
                textBoxHoursRainFast.Text = Crow.HoursRainFast;
                textBoxHerbicideGroup.Text = Crow.HerbicideGroup;
                _HerbicideID = Crow.HerbicideID;
            }
            else
            {
                textBoxProduct.Text = "";
                textBoxRate.Text = "0";
                comboBoxRateUnit.Text = "";
                textBoxTotalRequired.Text = "0";
                textBoxTotalQuantityUnit.Text = "";
                textBoxNote.Text = "";
                textBoxHoursRainFast.Text = "";
                textBoxHerbicideGroup.Text = "";
                _HerbicideID = Guid.Empty;
            }

            UpdateButtonStates();
        }

        /// <summary>
        /// Add and Update sit at the same spot, so exactly one is visible, chosen by the mode.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (_FieldOperationProductID == Guid.Empty)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                this.Text = "Add Spray Application Product";

            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                this.Text = "Update Spray Application Product";

            }

            // The only check before saving is a non-empty product name. A typed name counts as
            // well as a picked one.
            if (textBoxProduct.Text == "")
            {
                buttonAdd.Enabled = false;
                buttonUpdate.Enabled = false;
            }
            else
            {
                buttonAdd.Enabled = true;
                buttonUpdate.Enabled = true;
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Saves only when the dialog was opened for a new row on a known spray application.
            // Either way it closes with OK, so the caller should refresh its list.
            if ((_FieldOperationID != Guid.Empty) && (_FieldOperationProductID == Guid.Empty))
            {

                FieldOperationProduct Crow = new FieldOperationProduct(_App.NavigationState.dbinfo);

                Crow.FieldOperationID = _FieldOperationID;
                Crow.HerbicideName = textBoxProduct.Text;
                Crow.HerbicideID = _HerbicideID;

                // Looks up the herbicide by id to compare names. If the product text was typed or
                // edited after picking, the names differ and the row keeps the typed name with no
                // herbicide link.
                Herbicide Hb = new Herbicide(_App.NavigationState.dbinfo, _HerbicideID);

                if (Hb.Name != Crow.HerbicideName)
                {
                    _HerbicideID = Guid.Empty;
                    Crow.HerbicideID = Guid.Empty;
                }

                // A failed TryParse leaves Rate at 0. Rate is stored as text with three decimals:
                // "1.23456" becomes "1.235" and "abc" becomes "0".
                double Rate = 0;
                if (textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out Rate);
                }
                Crow.Rate = Rate.ToString("0.###");
                Crow.RateType = comboBoxRateUnit.Text;

                double TotalRequired = 0;
                if (textBoxTotalRequired.Text != "")
                {
                    double.TryParse(textBoxTotalRequired.Text, out TotalRequired);
                }
                // The total is stored as a double without the three-decimal rounding applied to
                // the rate.
                Crow.TotalQuantityOfProduct = TotalRequired;

                Crow.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;
                Crow.Notes = textBoxNote.Text;
                Crow.HoursRainFast = textBoxHoursRainFast.Text;
                Crow.HerbicideGroup = textBoxHerbicideGroup.Text;
                Crow.Save();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // Saves only when editing an existing row on a known spray application. Like Add, it always
            // closes with OK.
            if ((_FieldOperationID != Guid.Empty) && (_FieldOperationProductID != Guid.Empty))
            {
                // Starts from the stored row and then overwrites every field the form shows.
                FieldOperationProduct Crow = new FieldOperationProduct(_App.NavigationState.dbinfo, _FieldOperationProductID);
                Crow.FieldOperationID = _FieldOperationID;
                Crow.HerbicideName = textBoxProduct.Text;
                Crow.HerbicideID = _HerbicideID;

                Herbicide Hb = new Herbicide(_App.NavigationState.dbinfo, _HerbicideID);

                // Same name check as Add: an edited product name drops the herbicide link.
                if (Hb.Name != Crow.HerbicideName)
                {
                    _HerbicideID = Guid.Empty;
                    Crow.HerbicideID = Guid.Empty;
                }

                double Rate = 0;
                if (textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out Rate);
                }
                Crow.Rate = Rate.ToString("0.###");
                Crow.RateType = comboBoxRateUnit.Text;

                double TotalRequired = 0;
                if (textBoxTotalRequired.Text != "")
                {
                    double.TryParse(textBoxTotalRequired.Text, out TotalRequired);
                }
                Crow.TotalQuantityOfProduct = TotalRequired;

                Crow.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;
                Crow.Notes = textBoxNote.Text;
                Crow.HoursRainFast = textBoxHoursRainFast.Text;
                Crow.HerbicideGroup = textBoxHerbicideGroup.Text;
                Crow.Save();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Stretches the picker over the whole client area and brings it to the front, covering the
        /// panel and buttons. The position and size set in InitializeComponent are not used.
        /// </summary>
        private void SelectProduct()
        {
            product_Selector1.Location = new Point(0, 0);
            product_Selector1.Size = ClientSize;
            product_Selector1.Visible = true;
            product_Selector1.BringToFront();


        }

        private void SelectRate()
        {
            // Passes the current herbicide, which is Empty if none was picked or the row had none.
            rate_Selector1.HerbicideID = _HerbicideID;
            rate_Selector1.Location = new Point(0, 0);
            rate_Selector1.Size = ClientSize;
            rate_Selector1.Visible = true;
            rate_Selector1.BringToFront();
        }

        private void buttonSelectProduct_Click(object sender, EventArgs e)
        {
            SelectProduct();
        }

        private void buttonPickRate_Click(object sender, EventArgs e)
        {
            SelectRate();
        }

        /// <summary>
        /// Both parses run even on empty text; any failure sends 0 to the calculator. The
        /// calculator gets the acres and the current rate and total with their units, and answers
        /// through OnOkClicked.
        /// </summary>
        private void OpenRateCalculator()
        {
            double Rate = 0;
            double.TryParse(textBoxRate.Text, out Rate);
            double TotalRequired = 0;
            double.TryParse(textBoxTotalRequired.Text, out TotalRequired);

            recommendedHerbicideTotalsCalculator1.SetFieldInfo(_Acres, Rate, comboBoxRateUnit.Text, TotalRequired, textBoxTotalQuantityUnit.Text);

            recommendedHerbicideTotalsCalculator1.Location = new Point(0, 0);
            recommendedHerbicideTotalsCalculator1.Size = ClientSize;
            recommendedHerbicideTotalsCalculator1.Visible = true;
            recommendedHerbicideTotalsCalculator1.BringToFront();
        }

        private void buttonCalculateTotals_Click(object sender, EventArgs e)
        {
            OpenRateCalculator();
        }

        /// <summary>
        /// A typed product name enables the save button only after focus leaves the box, when
        /// Validated fires.
        /// </summary>
        private void textBoxProduct_Validated(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel of fields and the three overlay controls. The overlays start hidden at
        /// their designer positions; SelectProduct, SelectRate and OpenRateCalculator move them to
        /// the origin and resize them to the client area before showing them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_AddEdit_SprayWorkOrder_Product_Dialog));
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.buttonPickRate = new System.Windows.Forms.Button();
            this.buttonSelectProduct = new System.Windows.Forms.Button();
            this.textBoxProduct = new System.Windows.Forms.TextBox();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.labelAcres = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxCrop = new System.Windows.Forms.TextBox();
            this.labelTotalRequired = new System.Windows.Forms.Label();
            this.labelCrop = new System.Windows.Forms.Label();
            this.textBoxTotalRequired = new System.Windows.Forms.TextBox();
            this.buttonCalculateTotals = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.textBoxTotalQuantityUnit = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxRateUnit = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxHerbicideGroup = new System.Windows.Forms.TextBox();
            this.textBoxHoursRainFast = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.rate_Selector1 = new Rate_Selector();
            this.recommendedHerbicideTotalsCalculator1 = new RecommendedHerbicideTotalsCalculator();
            this.product_Selector1 = new Product_Selector();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Image = global::DalbeZo.Properties.Resources.disk;
            this.buttonUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUpdate.Location = new System.Drawing.Point(520, 277);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 34);
            this.buttonUpdate.TabIndex = 6;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.Location = new System.Drawing.Point(601, 277);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 34);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Image = global::DalbeZo.Properties.Resources.plus1;
            this.buttonAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAdd.Location = new System.Drawing.Point(520, 277);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 34);
            this.buttonAdd.TabIndex = 7;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.textBoxRate);
            this.panel1.Controls.Add(this.buttonPickRate);
            this.panel1.Controls.Add(this.buttonSelectProduct);
            this.panel1.Controls.Add(this.textBoxProduct);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelRate);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBoxCrop);
            this.panel1.Controls.Add(this.labelTotalRequired);
            this.panel1.Controls.Add(this.labelCrop);
            this.panel1.Controls.Add(this.textBoxTotalRequired);
            this.panel1.Controls.Add(this.buttonCalculateTotals);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBoxNote);
            this.panel1.Controls.Add(this.textBoxTotalQuantityUnit);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.comboBoxRateUnit);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.textBoxHerbicideGroup);
            this.panel1.Controls.Add(this.textBoxHoursRainFast);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(684, 243);
            this.panel1.TabIndex = 57;
            // 
            // textBoxRate
            // 
            this.textBoxRate.Location = new System.Drawing.Point(121, 78);
            this.textBoxRate.Name = "textBoxRate";
            this.textBoxRate.Size = new System.Drawing.Size(162, 20);
            this.textBoxRate.TabIndex = 59;
            // 
            // buttonPickRate
            // 
            this.buttonPickRate.Image = global::DalbeZo.Properties.Resources.application_view_list;
            this.buttonPickRate.Location = new System.Drawing.Point(285, 73);
            this.buttonPickRate.Name = "buttonPickRate";
            this.buttonPickRate.Size = new System.Drawing.Size(32, 32);
            this.buttonPickRate.TabIndex = 58;
            this.buttonPickRate.UseVisualStyleBackColor = true;
            this.buttonPickRate.Click += new System.EventHandler(this.buttonPickRate_Click);
            // 
            // buttonSelectProduct
            // 
            this.buttonSelectProduct.Image = global::DalbeZo.Properties.Resources.application_view_list;
            this.buttonSelectProduct.Location = new System.Drawing.Point(285, 35);
            this.buttonSelectProduct.Name = "buttonSelectProduct";
            this.buttonSelectProduct.Size = new System.Drawing.Size(32, 32);
            this.buttonSelectProduct.TabIndex = 57;
            this.buttonSelectProduct.UseVisualStyleBackColor = true;
            this.buttonSelectProduct.Click += new System.EventHandler(this.buttonSelectProduct_Click);
            // 
            // textBoxProduct
            // 
            this.textBoxProduct.Location = new System.Drawing.Point(121, 41);
            this.textBoxProduct.Name = "textBoxProduct";
            this.textBoxProduct.Size = new System.Drawing.Size(162, 20);
            this.textBoxProduct.TabIndex = 56;
            this.textBoxProduct.Validated += new System.EventHandler(this.textBoxProduct_Validated);
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(429, 9);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.ReadOnly = true;
            this.textBoxAcres.Size = new System.Drawing.Size(114, 20);
            this.textBoxAcres.TabIndex = 55;
            // 
            // labelRate
            // 
            this.labelRate.AutoSize = true;
            this.labelRate.Location = new System.Drawing.Point(13, 77);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(30, 13);
            this.labelRate.TabIndex = 5;
            this.labelRate.Text = "Rate";
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(337, 12);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 54;
            this.labelAcres.Text = "Acres";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Rate Unit";
            // 
            // textBoxCrop
            // 
            this.textBoxCrop.Location = new System.Drawing.Point(121, 9);
            this.textBoxCrop.Name = "textBoxCrop";
            this.textBoxCrop.ReadOnly = true;
            this.textBoxCrop.Size = new System.Drawing.Size(162, 20);
            this.textBoxCrop.TabIndex = 53;
            // 
            // labelTotalRequired
            // 
            this.labelTotalRequired.AutoSize = true;
            this.labelTotalRequired.Location = new System.Drawing.Point(12, 145);
            this.labelTotalRequired.Name = "labelTotalRequired";
            this.labelTotalRequired.Size = new System.Drawing.Size(77, 13);
            this.labelTotalRequired.TabIndex = 9;
            this.labelTotalRequired.Text = "Total Required";
            // 
            // labelCrop
            // 
            this.labelCrop.AutoSize = true;
            this.labelCrop.Location = new System.Drawing.Point(13, 12);
            this.labelCrop.Name = "labelCrop";
            this.labelCrop.Size = new System.Drawing.Size(29, 13);
            this.labelCrop.TabIndex = 52;
            this.labelCrop.Text = "Crop";
            // 
            // textBoxTotalRequired
            // 
            this.textBoxTotalRequired.Location = new System.Drawing.Point(121, 138);
            this.textBoxTotalRequired.Name = "textBoxTotalRequired";
            this.textBoxTotalRequired.Size = new System.Drawing.Size(162, 20);
            this.textBoxTotalRequired.TabIndex = 10;
            // 
            // buttonCalculateTotals
            // 
            this.buttonCalculateTotals.Image = ((System.Drawing.Image)(resources.GetObject("buttonCalculateTotals.Image")));
            this.buttonCalculateTotals.Location = new System.Drawing.Point(285, 131);
            this.buttonCalculateTotals.Name = "buttonCalculateTotals";
            this.buttonCalculateTotals.Size = new System.Drawing.Size(32, 32);
            this.buttonCalculateTotals.TabIndex = 51;
            this.buttonCalculateTotals.UseVisualStyleBackColor = true;
            this.buttonCalculateTotals.Click += new System.EventHandler(this.buttonCalculateTotals_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Total Required Unit";
            // 
            // textBoxNote
            // 
            this.textBoxNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNote.Location = new System.Drawing.Point(121, 207);
            this.textBoxNote.MaxLength = 50;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(162, 20);
            this.textBoxNote.TabIndex = 50;
            // 
            // textBoxTotalQuantityUnit
            // 
            this.textBoxTotalQuantityUnit.Location = new System.Drawing.Point(121, 170);
            this.textBoxTotalQuantityUnit.Name = "textBoxTotalQuantityUnit";
            this.textBoxTotalQuantityUnit.Size = new System.Drawing.Size(162, 20);
            this.textBoxTotalQuantityUnit.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(14, 210);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 49;
            this.label5.Text = "Note:";
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(121, 109);
            this.comboBoxRateUnit.MaxDropDownItems = 16;
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(162, 21);
            this.comboBoxRateUnit.TabIndex = 48;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Product";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(337, 81);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(84, 13);
            this.label11.TabIndex = 47;
            this.label11.Text = "Herbicide Group";
            // 
            // textBoxHerbicideGroup
            // 
            this.textBoxHerbicideGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHerbicideGroup.Location = new System.Drawing.Point(429, 78);
            this.textBoxHerbicideGroup.Name = "textBoxHerbicideGroup";
            this.textBoxHerbicideGroup.Size = new System.Drawing.Size(114, 20);
            this.textBoxHerbicideGroup.TabIndex = 46;
            // 
            // textBoxHoursRainFast
            // 
            this.textBoxHoursRainFast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHoursRainFast.Location = new System.Drawing.Point(429, 45);
            this.textBoxHoursRainFast.Name = "textBoxHoursRainFast";
            this.textBoxHoursRainFast.Size = new System.Drawing.Size(114, 20);
            this.textBoxHoursRainFast.TabIndex = 44;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(337, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 13);
            this.label10.TabIndex = 45;
            this.label10.Text = "Hours RainFast";
            // 
            // rate_Selector1
            // 
            this.rate_Selector1.HerbicideID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.rate_Selector1.HerbicideRateID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.rate_Selector1.Location = new System.Drawing.Point(12, 277);
            this.rate_Selector1.Name = "rate_Selector1";
            this.rate_Selector1.Size = new System.Drawing.Size(491, 399);
            this.rate_Selector1.TabIndex = 61;
            this.rate_Selector1.Visible = false;
            // 
            // recommendedHerbicideTotalsCalculator1
            // 
            this.recommendedHerbicideTotalsCalculator1.BackColor = System.Drawing.Color.White;
            this.recommendedHerbicideTotalsCalculator1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.recommendedHerbicideTotalsCalculator1.Location = new System.Drawing.Point(17, 78);
            this.recommendedHerbicideTotalsCalculator1.Name = "recommendedHerbicideTotalsCalculator1";
            this.recommendedHerbicideTotalsCalculator1.Size = new System.Drawing.Size(681, 225);
            this.recommendedHerbicideTotalsCalculator1.TabIndex = 62;
            this.recommendedHerbicideTotalsCalculator1.Visible = false;
            // 
            // product_Selector1
            // 
            this.product_Selector1.HerbicideID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.product_Selector1.Location = new System.Drawing.Point(17, 261);
            this.product_Selector1.Name = "product_Selector1";
            this.product_Selector1.Size = new System.Drawing.Size(219, 117);
            this.product_Selector1.TabIndex = 63;
            this.product_Selector1.Visible = false;
            // 
            // CropPlanting_AddEdit_SprayApplication_Product_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 323);
            this.Controls.Add(this.product_Selector1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.recommendedHerbicideTotalsCalculator1);
            this.Controls.Add(this.rate_Selector1);
            this.Name = "CropPlanting_AddEdit_SprayApplication_Product_Dialog";
            this.Text = "Spray Job Product";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
