/*
 * Builds a new seeding field work order for the current crop planting and saves it together with
 * its seed rates, fertilizers and blends. RefreshData creates an unsaved FieldWorkOrder, copies
 * acres and field from the planting, and binds the grid to one seed-rate row per planted variety.
 * Grid handlers recompute each row's total required from rate, rate unit, the acres held in
 * _Acres, and a bushel weight or seed-unit factor; the fertilizer and blend dialogs add entries to
 * in-memory lists. CreateNewWorkOrder saves the order first and then saves each child record under
 * its ID. The inhibitevents and _IsUpdating flags stop handlers from reacting to values the code
 * writes itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using ElreRa.Models;

namespace DalbeZo.Views
{
    /// <summary>
    /// Every method reads _App, so one of the SetAPP overloads must run before the user can do
    /// anything on this view.
    /// </summary>
    public class CropPlanting_AddFieldWorkOrder_View : CropPlanting_UserControl
    {
        private Guid _FarmContactID = Guid.Empty;
        /// <summary>
        /// RefreshData replaces this with a fresh unsaved order on each call. The window-type,
        /// window-date, window-details and date-created handlers write straight into it, and
        /// CreateNewWorkOrder fills the remaining fields and saves it.
        /// </summary>
        private CropRecordsClientDB.FieldWorkOrder fieldworkorder;
        /// <summary>
        /// Copy of the order's window type, taken in RefreshFieldWorkOrderWindows to decide which
        /// date pickers are visible.
        /// </summary>
        private FieldWorkOrderWindowType seedwindowtype = FieldWorkOrderWindowType.Ready;
        /// <summary>
        /// Data source of the rates grid, holding one row per planted variety; CreateNewWorkOrder
        /// saves one FieldWorkOrderSeedRate for each entry.
        /// </summary>
        List<FieldWorkOrderSeedRateRow> fieldworkorderseedraterows = new List<FieldWorkOrderSeedRateRow>();

        /// <summary>
        /// Set while code fills controls, so the window-type, date and window-details handlers do
        /// not copy those programmatic values back into fieldworkorder.
        /// </summary>
        private bool inhibitevents;
        /// <summary>
        /// Fertilizers added through the dialog. They are kept only in memory until
        /// CreateNewWorkOrder saves them, and a non-empty list also marks the order as a fertilizer
        /// order.
        /// </summary>
        List<FieldWorkOrder_Fertilizer_Unsaved> fieldworkorderfertilizers = new List<FieldWorkOrder_Fertilizer_Unsaved>();
        /// <summary>
        /// Blends added through the dialog, held in memory and saved the same way as the
        /// fertilizers.
        /// </summary>
        List<FieldWorkOrder_Blend_Unsaved> fieldworkorderblends = new List<FieldWorkOrder_Blend_Unsaved>();
        /// <summary>
        /// Filled with the database seed-rate unit names in RefreshData, in the same order as the
        /// Rate Unit dropdown.
        /// </summary>
        List<string> SeedRateUnits = new List<string>();
        /// <summary>
        /// SetupDataGridViewRatesColumns configures these grid columns in code. The cell handlers
        /// look cells up by each column's Name, not by its index.
        /// </summary>
        DataGridViewTextBoxColumn ColumnVariety = new DataGridViewTextBoxColumn();
        DataGridViewTextBoxColumn ColumnRate = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Its items are the database seed-rate units, reloaded on each RefreshData.
        /// </summary>
        DataGridViewComboBoxColumn ColumnRateUnit = new DataGridViewComboBoxColumn();
        DataGridViewTextBoxColumn ColumnTotalRequired = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Holds the five fixed target units added in RefreshData; the unit chosen here selects the
        /// conversion branch in UpdateTotalRequired.
        /// </summary>
        DataGridViewComboBoxColumn ColumnTotalRequiredUnit = new DataGridViewComboBoxColumn();
        DataGridViewTextBoxColumn ColumnOriginalUnit = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Hidden base total. The cell-value handler sets it equal to the visible total, and the
        /// unit-combo handler passes it to UpdateTotalRequired without changing it, so later unit
        /// switches convert from the same figure.
        /// </summary>
        DataGridViewTextBoxColumn ColumnOriginalTotal = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Bushel weight for the row. The column is visible only while some row uses bushels, and
        /// an empty or zero value is filled from GetBushelRate.
        /// </summary>
        DataGridViewTextBoxColumn ColumnBushelRate = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Seed-unit factor for the row. The column is visible only while some row uses seeds, and
        /// an empty or zero value is filled from GetSeedRate.
        /// </summary>
        DataGridViewTextBoxColumn ColumnSeedRate = new DataGridViewTextBoxColumn();
        /// <summary>
        /// Supplies the navigation state (database, farm contact, crop planting), the main form as
        /// dialog owner, and navigation between screens.
        /// </summary>
        private CropRecordsApp _App;
        /// <summary>
        /// When true, the crop planting comes from the variable-rate prescription, and Save and
        /// Cancel raise OnCreateSeedWorkOrderDone instead of returning to the seeding screen.
        /// </summary>
        private bool _DialogMode;
        /// <summary>
        /// Starts true, so OkToLeave prompts even when nothing was edited. Only the Save and Cancel
        /// handlers clear it.
        /// </summary>
        private bool _UnsavedChangesExist = true;
        /// <summary>
        /// Read by RefreshData only in dialog mode, to load the prescription whose crop planting
        /// the order uses.
        /// </summary>
        private Guid _VariableRatePrescriptionID = Guid.Empty;
        /// <summary>
        /// Reentrancy guard. Writing cells from the grid handlers raises CellValueChanged again,
        /// and this flag makes those nested calls return at once.
        /// </summary>
        private bool _IsUpdating;
        /// <summary>
        /// Stays Guid.Empty until CreateNewWorkOrder saves, so a Cancel in dialog mode before any
        /// save reports Guid.Empty.
        /// </summary>
        private Guid _FieldWorkOrderID = Guid.Empty;
        private bool _ShowSeedUnits;
        private bool _ShowBushelWeights;
        /// <summary>
        /// Acres used in every total calculation. RefreshData sets it from the planting, and the
        /// Acres text box updates it whenever its text parses, so unparsable text keeps the last
        /// good value.
        /// </summary>
        private double _Acres;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridViewRates;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.Label labelFieldWorkOrder;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelRates;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ListView listViewFertilizerWithSeed;
        private System.Windows.Forms.ColumnHeader columnHeaderProduct;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.Label labelFertilizerWithSeed;
        private System.Windows.Forms.Label labelFertilizerBlend;
        private System.Windows.Forms.ListView listViewFertilizerBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendRate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.ComboBox comboBoxSeedingWindowType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelWindowEnd;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.Label label4;
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizerBlend;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalBlendsRequired;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalFertilizerRequired;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.GroupBox groupBoxApprovals;
        private System.Windows.Forms.RadioButton radioButtonApproveLater;
        /// <summary>
        /// Checked by default in the designer; CreateNewWorkOrder reads it to decide whether to set
        /// the approval flags.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonApproveNow;
        private System.Windows.Forms.Button buttonEditDateCreated;

        /// <summary>
        /// Only creates the controls; no data is loaded until SetAPP is called.
        /// </summary>
        public CropPlanting_AddFieldWorkOrder_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Signature of the completion callback used in dialog mode: the saved order's ID, or
        /// Guid.Empty if nothing was saved, plus OK or Cancel.
        /// </summary>
        public delegate void OnCreateSeedWorkOrderDoneHandler(Guid FieldWorkOrderID, DialogResult dialogresult);
        public event OnCreateSeedWorkOrderDoneHandler OnCreateSeedWorkOrderDone;
        /// <summary>
        /// Raises the event only when a handler is attached, so a host that never subscribes gets
        /// no callback.
        /// </summary>
        private void CallOnCreateSeedWorkOrderDone(DialogResult dialogresult)
        {
            if (this.OnCreateSeedWorkOrderDone != null)
                this.OnCreateSeedWorkOrderDone(this._FieldWorkOrderID, dialogresult);
        }

        /// <summary>
        /// Dialog-capable entry point. It stores the mode and prescription ID before calling
        /// RefreshData, because RefreshData reads both to choose the crop planting.
        /// </summary>
        public void SetAPP(CropRecordsApp App, bool DialogMode, Guid VariableRatePrescriptionID)
        {
            this._DialogMode = DialogMode;
            this._VariableRatePrescriptionID = VariableRatePrescriptionID;
            this._App = App;
            
            this.RefreshData();
        }

        /// <summary>
        /// Normal screen entry point. It resets dialog mode and the prescription ID, so the crop
        /// planting comes from navigation state.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            this._DialogMode = false;
            this._VariableRatePrescriptionID = Guid.Empty;
            this._App = App;

            this.RefreshData();
        }

        /// <summary>
        /// With unsaved changes, a voluntary leave asks OK/Cancel and stays on Cancel. A required
        /// close asks Yes/No, saves on Yes, and returns true either way. With no unsaved changes it
        /// returns true without asking.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            bool oktoleave = false;
            if (this._UnsavedChangesExist)
            {
                if (!RequireClose)
                {
                    if (MessageBox.Show(this._App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        oktoleave = true;
                }
                else
                {
                    // Answering No still lets the close go ahead, and the unsaved order is
                    // dropped.
                    if (MessageBox.Show(this._App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        this.CreateNewWorkOrder();

                    oktoleave = true;
                }
            }
            else
            {
                oktoleave = true;
            }

            return oktoleave;
        }

        /// <summary>
        /// Stores navigation state and then shows the seeding sub-screen. Returns true without
        /// checking _UnsavedChangesExist itself.
        /// </summary>
        public override bool UpButtonPressed()
        {
            this._App.SaveNavigationState();
            this._App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Seeding.ToString());

            return true;
        }

        /// <summary>
        /// Clears the unsaved flag before leaving, so any later OkToLeave call returns true without
        /// a prompt.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this._UnsavedChangesExist = false;

            if (!this._DialogMode)
            {
                this._App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Seeding.ToString());
            }
            else
            {
                // In dialog mode, reports Cancel along with whatever _FieldWorkOrderID holds,
                // which is Guid.Empty unless an earlier save ran.
                this.CallOnCreateSeedWorkOrderDone(DialogResult.Cancel);
            }
        }

        /// <summary>
        /// Rebuilds the whole form from a new unsaved order. inhibitevents stays set throughout, so
        /// filling the window controls does not write back into the order. Because each call
        /// replaces fieldworkorder, changes made to the previous instance are discarded.
        /// </summary>
        public override void RefreshData()
        {
            this.inhibitevents = true;
            DBInfo dbinfo = this._App.NavigationState.dbinfo;
            Guid UserID = this._App.NavigationState.UserID;
            Guid FarmID = this._App.NavigationState.FarmID;
            Guid CropPlantingID = this._App.NavigationState.CropPlantingID;
            Guid FarmContactID = this._App.NavigationState.FarmContactID;

            // In dialog mode the prescription decides which crop planting is used, replacing the
            // CropPlantingID from navigation state.
            if (this._DialogMode)
            {
                VariableRatePrescription vrp = new VariableRatePrescription(dbinfo, this._VariableRatePrescriptionID);
                CropPlantingID = vrp.CropPlantingID;
            }

            // The list views are still empty at this point, so each is sized to 25 + 0 + 10 = 35
            // pixels.
            this.ResizeListViewToFit(this.listViewFertilizerWithSeed);
            this.ResizeListViewToFit(this.listViewFertilizerBlend);
            // The column objects are fields that survive across calls, so their dropdown item
            // lists are cleared right after this and refilled.
            this.SetupDataGridViewRatesColumns();
           
            ColumnRateUnit.Items.Clear();
            ColumnTotalRequiredUnit.Items.Clear();
            SeedRateUnits = new List<string>();

            List<SeedRateUnit> seedrateunits = Common.SeedRateUnits(dbinfo);

            // The target-unit choices are fixed. UpdateTotalRequired matches these strings after
            // passing them through ParseUnit.
            ColumnTotalRequiredUnit.Items.Add("lbs");
            ColumnTotalRequiredUnit.Items.Add("kg");
            ColumnTotalRequiredUnit.Items.Add("tons");
            ColumnTotalRequiredUnit.Items.Add("tonnes");
            ColumnTotalRequiredUnit.Items.Add("units");
            // The rate-unit dropdown holds exactly the database units, in database order.
            foreach (SeedRateUnit s in seedrateunits)
            {
                this.SeedRateUnits.Add(s.Unit);
                ColumnRateUnit.Items.Add(s.Unit);
            }

            // A new order bound to this database and flagged as a seed work order; its contact and
            // planting come from the values read above.
            fieldworkorder = new FieldWorkOrder(dbinfo);
            this.fieldworkorder.IsSeedWorkOrder = true;

            this.fieldworkorder.FarmContactID = FarmContactID;
            this.fieldworkorder.CropPlantingID = CropPlantingID;

            // Without a crop planting, no rows are built, the grid is not bound here, and the
            // acres box shows whatever _Acres already held.
            if (this.fieldworkorder.CropPlantingID != Guid.Empty)
            {
                CropPlanting cp = this.fieldworkorder.CropPlanting;


                // Acres are copied both into the order and into _Acres, which the grid
                // calculations use.
                this.fieldworkorder.Acres = cp.Acres;
                this._Acres = cp.Acres;
                this.fieldworkorder.FieldID = cp.FieldID;
                this.fieldworkorder.FieldRegionID = cp.FieldRegionID;

                // The list object is cleared and refilled in place, so it remains the same object
                // the grid is bound to.
                this.fieldworkorderseedraterows.Clear();

                List<CropPlantingVariety> plists = CropPlantingManager.Varieties(cp);
                foreach (CropPlantingVariety cpv in plists)
                {
                    FieldWorkOrderSeedRateRow cr = new FieldWorkOrderSeedRateRow();
                    cr.Crop = cpv.CropAndVarietyPlantedString;
                    // The display text doubles as the variety name that CreateNewWorkOrder saves.
                    cr.CropVarietyName = cr.Crop;
                    cr.CropVarietyID = cpv.CropVariety.CropVarietyID;
                    cr.CropPlantingVarietyID = cpv.CropPlantingVarietyID;
                    
                    cr.Rate = cpv.Rate;
                    // A variety with no unit shows the second database unit from the Rate Unit
                    // dropdown, while its original unit is recorded as lbs. This requires at least
                    // two units to be loaded.
                    if (cpv.RateUnit == "")
                    {
                        cr.RateUnit = this.ColumnRateUnit.Items[1].ToString();
                        cr.OriginalUnit = "lbs";
                    }
                    else
                    {
                        cr.RateUnit = cpv.RateUnit;
                        // ParseUnit reduces the stored unit text to the base name that the
                        // switches in this file compare against.
                        string parsedUnit = RateUnitStrings.ParseUnit(cpv.RateUnit);
                        cr.OriginalUnit = parsedUnit;
                    }

                    // Rate × acres, or 0 when either is zero or negative. For example, rate 2 on
                    // 100 acres gives 200.
                    double TotalRequired = this.CalculateTotalRequired(this.fieldworkorder, cr);

                    switch(cr.OriginalUnit)
                    {
                        // Bushel rows divide by the crop's bushel weight. With a Wheat weight of
                        // 60, 200 / 60 ≈ 3.33; an unknown crop has weight 0 and totals 0. Column
                        // visibility is only switched on here, never off.
                        case "bushels":
                            this.ColumnBushelRate.Visible = true; 
                            double bushelRate = this.GetBushelRate(cpv.CropAndVarietyPlantedString);
                            TotalRequired = (bushelRate > 0) ? TotalRequired / bushelRate : 0;
                            break;
                        // Seed rows divide by GetSeedRate's factor, which is nonzero only for
                        // names containing Alfalfa or Barley, so other crops total 0.
                        case "seeds":
                            this.ColumnSeedRate.Visible = true;
                            double seedRate = this.GetSeedRate(cpv.CropAndVarietyPlantedString);
                            TotalRequired = (seedRate > 0) ? TotalRequired / seedRate : 0;
                            break;
                        default:
                            break;
                    }
                    
                    // The visible total and the hidden base total start out equal.
                    cr.TotalRequired = TotalRequired;
                    cr.OriginalTotal = TotalRequired;
                    this.fieldworkorderseedraterows.Add(cr);
                }

                // Turning off auto-generation keeps the grid to the configured columns, which bind
                // to row properties through DataPropertyName.
                this.dataGridViewRates.AutoGenerateColumns = false;
                this.dataGridViewRates.DataSource = fieldworkorderseedraterows;
            }

            this.comboBoxWindowDetails.Items.Clear();
            // Window-detail text used before for this farm contact fills the suggestion list.
            List<string> al = FieldWorkOrder_Manager.WindowDetailsHistory(this.fieldworkorder.DBInfo, this._App.NavigationState.FarmContactID);
            foreach (string s in al)
            {
                this.comboBoxWindowDetails.Items.Add(s);
            }

            // Shows the order's creation date and time in local long format;
            // buttonEditDateCreated_Click rebuilds the same text.
            this.textBoxDateCreated.Text = this.fieldworkorder.WorkOrderDateLocal.ToLongDateString() + " " + this.fieldworkorder.WorkOrderDateLocal.ToLongTimeString();
            this.textBoxAcres.Text = this._Acres.ToString();
            this.textBoxCreatedBy.Text = this.fieldworkorder.FarmContact.Contact.FullName;

            // Runs while events are still inhibited, so setting the pickers and the type combo
            // does not write back into the order.
            this.RefreshFieldWorkOrderWindows();

            this.inhibitevents = false;
        }

        /// <summary>
        /// Configures nine grid columns and replaces the grid's column set with them in display
        /// order. The Name strings are the keys every cell lookup in this file uses, so renaming
        /// one changes those lookups.
        /// </summary>
        private void SetupDataGridViewRatesColumns()
        {
            // 
            // ColumnVariety
            // 
            ColumnVariety.DataPropertyName = "Crop";
            ColumnVariety.HeaderText = "Crop";
            ColumnVariety.Name = "ColumnVariety";
            ColumnVariety.ReadOnly = true;

            // 
            // ColumnRate
            // 
            ColumnRate.DataPropertyName = "Rate";
            ColumnRate.HeaderText = "Rate";
            ColumnRate.Name = "ColumnRate";

            // 
            // ColumnRateUnit
            // 
            ColumnRateUnit.DataPropertyName = "RateUnit";
            ColumnRateUnit.HeaderText = "Rate Unit";
            ColumnRateUnit.MaxDropDownItems = 20;
            ColumnRateUnit.Name = "ColumnRateUnit";
            ColumnRateUnit.Resizable = DataGridViewTriState.True;
            ColumnRateUnit.SortMode = DataGridViewColumnSortMode.Automatic;

            // 
            // ColumnBushelRate
            // 
            ColumnBushelRate.DataPropertyName = "BushelRate";
            ColumnBushelRate.HeaderText = "Bushel Weight";
            ColumnBushelRate.Name = "ColumnBushelRate";
            // Hidden at setup; RefreshData and the unit handlers show it once a row uses bushels.
            ColumnBushelRate.Visible = false;

            // 
            // ColumnSeedRate
            // 
            ColumnSeedRate.DataPropertyName = "SeedRate";
            ColumnSeedRate.HeaderText = "Seed Units";
            ColumnSeedRate.Name = "ColumnSeedRate";
            // Hidden at setup; shown once a row uses seeds.
            ColumnSeedRate.Visible = false;

            // 
            // ColumnTotalRequired
            // 
            ColumnTotalRequired.DataPropertyName = "TotalRequired";
            ColumnTotalRequired.HeaderText = "Total Required";
            ColumnTotalRequired.Name = "ColumnTotalRequired";
            ColumnTotalRequired.Width = 120;
            // N1 shows one decimal place, while the bound value keeps full double precision.
            ColumnTotalRequired.DefaultCellStyle.Format = "N1";

            // 
            // ColumnTotalRequiredUnit
            // 
            ColumnTotalRequiredUnit.DataPropertyName = "TotalRequiredUnit";
            ColumnTotalRequiredUnit.HeaderText = "Total Required Unit";
            ColumnTotalRequiredUnit.Name = "ColumnTotalRequiredUnit";
            // A row with no target unit shows "Select Unit" instead of an empty cell.
            ColumnTotalRequiredUnit.DefaultCellStyle.NullValue = "Select Unit";

            ColumnRateUnit.Resizable = DataGridViewTriState.True;
            ColumnRateUnit.SortMode = DataGridViewColumnSortMode.Automatic;

            // 
            // ColumnOriginalUnit
            // 
            ColumnOriginalUnit.DataPropertyName = "OriginalUnit";
            ColumnOriginalUnit.HeaderText = "Original Unit";
            ColumnOriginalUnit.Name = "ColumnOriginalUnit";
            // The hidden columns still hold cell values that the handlers read, such as
            // OriginalTotal.
            ColumnOriginalUnit.Visible = false;

            // 
            // ColumnOriginalTotal
            // 
            ColumnOriginalTotal.DataPropertyName = "OriginalTotal";
            ColumnOriginalTotal.HeaderText = "Original Total";
            ColumnOriginalTotal.Name = "ColumnOriginalTotal";
            ColumnOriginalTotal.Visible = false;

            // Clearing first lets RefreshData run again with the same column objects; a column
            // that already belongs to a grid cannot be added to it a second time.
            this.dataGridViewRates.Columns.Clear();
            this.dataGridViewRates.Columns.AddRange(new DataGridViewColumn[] { ColumnVariety, ColumnRate, ColumnRateUnit, ColumnBushelRate, ColumnSeedRate, ColumnTotalRequired, ColumnTotalRequiredUnit, 
                                                                ColumnOriginalUnit, ColumnOriginalTotal });
        }

        /// <summary>
        /// Copies the order's window type and dates into the controls, converting the stored UTC
        /// dates to local time, then shows only the pickers that type uses and sets the type
        /// combo's text.
        /// </summary>
        private void RefreshFieldWorkOrderWindows()
        {
            this.seedwindowtype = this.fieldworkorder.FieldWorkOrderWindowType;
            this.dateTimePickerWindowStart.Value2 = this.fieldworkorder.WindowStart.ToLocalTime();
            this.dateTimePickerWindowEnd.Value2 = this.fieldworkorder.WindowEnd.ToLocalTime();

            // DateRange shows both pickers, Ready shows neither, BeforeEndDate shows only the end,
            // and AfterStartDate shows only the start. Any value not listed leaves visibility and
            // text unchanged.
            switch (this.seedwindowtype)
            {
                case FieldWorkOrderWindowType.DateRange:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxSeedingWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    this.dateTimePickerWindowStart.Visible = false;
                    this.dateTimePickerWindowEnd.Visible = false;
                    this.labelWindowStart.Visible = false;
                    this.labelWindowEnd.Visible = false;
                    this.comboBoxSeedingWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    this.dateTimePickerWindowStart.Visible = false;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = false;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxSeedingWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = false;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = false;
                    this.comboBoxSeedingWindowType.Text = "After Start Date";
                    break;
                // Unknown shows as "Date Range", the same as DateRange.
                case FieldWorkOrderWindowType.Unknown:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxSeedingWindowType.Text = "Date Range";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves first and only then clears the unsaved flag and leaves. If saving throws, the flag
        /// stays set and the view stays where it is.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.CreateNewWorkOrder();
            this._UnsavedChangesExist = false;

            if (!this._DialogMode)
            {
                this._App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Seeding.ToString());
            }
            else
            {
                // In dialog mode, reports OK with the ID assigned by the save.
                this.CallOnCreateSeedWorkOrderDone(DialogResult.OK);
            }
        }

        /// <summary>
        /// Copies the form fields into the order, saves it, and then saves one child record per
        /// seed-rate row, fertilizer and blend. Each child takes the order's FieldWorkOrderID as it
        /// stands after Save.
        /// </summary>
        private void CreateNewWorkOrder()
        {
            DBInfo dbinfo = this._App.NavigationState.dbinfo;
            double d = 0;
            // Text that does not parse is saved as 0 acres, although the row totals were computed
            // with the last good _Acres.
            double.TryParse(this.textBoxAcres.Text, out d);

            this.fieldworkorder.Acres = d;
            this.fieldworkorder.Notes = this.textBoxNotes.Text;
            this.fieldworkorder.Description = this.textBoxDescription.Text;
            FarmContact c = this.fieldworkorder.FarmContact;
            // Approve Now sets each approval flag the contact qualifies for, so a contact who is
            // both consultant and farmer approves both ways. Approve Later leaves both flags
            // unchanged.
            if (this.radioButtonApproveNow.Checked == true)
            {
                if (c.IsConsultant == true)
                    this.fieldworkorder.ApprovedByConsultant = true;

                if (c.IsFarmer == true)
                    this.fieldworkorder.ApprovedByFarmer = true;
            }

            // Any fertilizer or blend also marks the order as a fertilizer order; IsSeedWorkOrder
            // stays set either way.
            if (this.fieldworkorderfertilizers.Count > 0 || this.fieldworkorderblends.Count > 0)
                this.fieldworkorder.IsFertilizerWorkOrder = true;

            this.fieldworkorder.Save();
            // Recorded so the dialog-mode completion event can report the new order.
            this._FieldWorkOrderID = this.fieldworkorder.FieldWorkOrderID;
            // Values are taken from the bound row objects, not read back from the grid cells.
            foreach (FieldWorkOrderSeedRateRow cr in this.fieldworkorderseedraterows)
            {
                FieldWorkOrderSeedRate frf = new FieldWorkOrderSeedRate(this._App.NavigationState.dbinfo);
                frf.FieldWorkOrderID = this.fieldworkorder.FieldWorkOrderID;
                frf.CropPlantingVarietyID = cr.CropPlantingVarietyID;
                frf.CropVarietyID = cr.CropVarietyID;
                frf.CropVarietyName = cr.CropVarietyName;
                frf.Rate = cr.Rate;
                frf.RateUnit = cr.RateUnit;
                frf.TotalRequired = cr.TotalRequired;
                frf.TotalRequiredUnit = cr.TotalRequiredUnit;
                frf.Save();
            }

            // Each in-memory fertilizer becomes a saved FieldWorkOrderFertilizer linked to the
            // order.
            foreach (FieldWorkOrder_Fertilizer_Unsaved f in this.fieldworkorderfertilizers)
            {
                FieldWorkOrderFertilizer frf = new FieldWorkOrderFertilizer(dbinfo);
                frf.FieldWorkOrderID = this.fieldworkorder.FieldWorkOrderID;
                frf.FertilizerID = f.FertilizerID;
                frf.Rate = f.Rate;
                frf.RateUnit = f.RateUnit;
                frf.TotalQuantityOfProduct = f.TotalQuantityOfProduct;
                frf.TotalQuantityUnit = f.TotalQuantityUnit;
                frf.Save();

            }

            // Each in-memory blend becomes a saved FieldWorkOrderBlend linked to the order.
            foreach (FieldWorkOrder_Blend_Unsaved f in this.fieldworkorderblends)
            {
                FieldWorkOrderBlend fwob = new FieldWorkOrderBlend(dbinfo);
                fwob.FieldWorkOrderID = this.fieldworkorder.FieldWorkOrderID;
                fwob.BlendID = f.BlendID;
                fwob.Rate = f.Rate;
                fwob.RateUnit = f.RateUnit;
                fwob.TotalQuantityOfProduct = f.TotalQuantityOfProduct;
                fwob.TotalQuantityUnit = f.TotalQuantityUnit;
                fwob.Save();
            }
        }

        private void CropPlanting_AddFieldWorkOrder_View_Load(object sender, EventArgs e)
        {

        }

        private void labelFertilizerWithSeed_Click(object sender, EventArgs e)
        {

        }

        private void labelFertilizerBlend_Click(object sender, EventArgs e)
        {

        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void dataGridViewRates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Updates _Acres only when the text parses, so half-typed or blank text keeps the last
        /// value. Existing row totals are not recalculated until that row's cells change.
        /// </summary>
        private void textBox_AcresChanged(object sender, EventArgs e)
        {
            double acres;
            if (double.TryParse(this.textBoxAcres.Text, out acres))
                this._Acres = acres;
        }

        /// <summary>
        /// InitializeComponent wires this to the grid's CellValueChanged. After a cell edit it
        /// recomputes that row's total from rate, rate unit and acres, fills a missing bushel
        /// weight or seed factor, and writes the result to both the visible and hidden totals.
        /// </summary>
        private void dataGridViewRates_SelectionChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Returns at once for the cell writes made by this method and by the combo handler,
            // since those writes raise CellValueChanged again.
            if (this._IsUpdating) 
                return;

            try
            {
                this._IsUpdating = true;
                string rateUnit = this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnRateUnit"].Value != null ?
                        this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnRateUnit"].Value.ToString() : string.Empty;
                string seed = this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnVariety"].Value != null ?
                        this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnVariety"].Value.ToString() : string.Empty;
                // Cell values are converted through ToString and double.Parse, and an empty (null)
                // cell counts as 0.
                double rate = this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnRate"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnRate"].Value.ToString()) : 0;
                double origTotal = this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnOriginalTotal"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnOriginalTotal"].Value.ToString()) : 0;
                double bushelRate = this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnBushelRate"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnBushelRate"].Value.ToString()) : 0;
                double seedRate = this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnSeedRate"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnSeedRate"].Value.ToString()) : 0;
                double TotalRequired = 0.0;
                string parsedUnit = RateUnitStrings.ParseUnit(rateUnit);
                // A rate of zero or less, or any unit other than lbs, bushels or seeds (kg
                // included), leaves the total at 0.
                if (rate > 0)
                {
                    switch (parsedUnit)
                    {
                        case "lbs":
                            // For example, 2 lbs per acre on 100 acres gives 200.
                            TotalRequired = rate * this._Acres;
                            break;
                        case "bushels":
                            // An existing positive bushel weight is kept, so a value typed into
                            // that cell is used; only an empty or zero weight is looked up by crop
                            // name.
                            if (bushelRate <= 0)
                            {
                                bushelRate = this.GetBushelRate(seed);
                            }
                            // This write raises CellValueChanged again, and the _IsUpdating guard
                            // makes that nested call return.
                            this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnBushelRate"].Value = bushelRate;
                            // If the lookup also returns 0 for an unknown crop, the total is 0.
                            // The seeds branch below behaves the same way.
                            TotalRequired = (bushelRate > 0) ? (rate * this._Acres) / bushelRate : 0;
                            break;
                        case "seeds":
                            if (seedRate <= 0)
                            {
                                seedRate = this.GetSeedRate(seed);
                            }
                            this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnSeedRate"].Value = seedRate;
                            TotalRequired = (seedRate > 0) ? (rate * this._Acres) / seedRate : 0;
                            break;

                    }
                }
                // Both totals are overwritten with the plain figure, replacing any target-unit
                // conversion shown earlier for this row.
                this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnTotalRequired"].Value = TotalRequired;
                this.dataGridViewRates.Rows[e.RowIndex].Cells["ColumnOriginalTotal"].Value = TotalRequired;
            }
            finally
            {
                // Resets the guard even when double.Parse throws on non-numeric cell text.
                this._IsUpdating = false;
            }
        }

        /// <summary>
        /// The grid reuses one editing combo box across cells. Removing the handler before adding
        /// it keeps exactly one subscription however often editing starts in the two unit columns.
        /// </summary>
        private void dataGridViewRates_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Check if the current column is a ComboBox column
            if (dataGridViewRates.CurrentCell.ColumnIndex == dataGridViewRates.Columns["ColumnRateUnit"].Index ||
                dataGridViewRates.CurrentCell.ColumnIndex == dataGridViewRates.Columns["ColumnTotalRequiredUnit"].Index)
            {
                // Cast the EditingControl to a ComboBox
                ComboBox comboBox = e.Control as ComboBox;

                if (comboBox != null)
                {
                    // Detach any existing event handlers to avoid duplicates
                    comboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;

                    // Attach the SelectedIndexChanged event handler
                    comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// Runs on each dropdown choice in a unit column. It commits the choice, reads the row,
        /// adjusts the bushel and seed factor cells when the rate unit changes, and writes a new
        /// Total Required from UpdateTotalRequired.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                // Skips selection changes caused by the handler's own cell writes.
                if (this._IsUpdating) 
                    return;

                try
                { 
                    this._IsUpdating = true;

                    // Committing while _IsUpdating is set means the CellValueChanged raised by the
                    // commit returns at once and does not overwrite the total computed below.
                    this.dataGridViewRates.CommitEdit(DataGridViewDataErrorContexts.Commit); // Commit the combo-box change to the cell if needed

                    // Get the current column and row indexes
                    int columnIndex = dataGridViewRates.CurrentCell.ColumnIndex;
                    int rowIndex = dataGridViewRates.CurrentCell.RowIndex;

                    // Get the new value from the ComboBox
                    object selectedValue = comboBox.SelectedItem;

                    string rateUnit = "";
                    string toUnit = "";
                    string seed = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnVariety"].Value != null ?
                        this.dataGridViewRates.Rows[rowIndex].Cells["ColumnVariety"].Value.ToString() : string.Empty;
                    double rate = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnRate"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[rowIndex].Cells["ColumnRate"].Value.ToString()) : 0;
                    double origTotal = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnOriginalTotal"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[rowIndex].Cells["ColumnOriginalTotal"].Value.ToString()) : 0;
                    double bushelRate = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnBushelRate"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[rowIndex].Cells["ColumnBushelRate"].Value.ToString()) : 0;
                    double seedRate = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnSeedRate"].Value != null ?
                        double.Parse(this.dataGridViewRates.Rows[rowIndex].Cells["ColumnSeedRate"].Value.ToString()) : 0;


                    // A new rate unit is converted to the target unit already chosen in the same
                    // row, if any.
                    if (columnIndex == this.dataGridViewRates.Columns["ColumnRateUnit"].Index)
                    {
                        rateUnit = RateUnitStrings.ParseUnit(selectedValue.ToString());
                        toUnit = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnTotalRequiredUnit"].Value != null ?
                            RateUnitStrings.ParseUnit(this.dataGridViewRates.Rows[rowIndex].Cells["ColumnTotalRequiredUnit"].Value.ToString()) : string.Empty;
                        // Sets column visibility from the other rows; if this row uses bushels or
                        // seeds, UpdateTotalRequired switches the matching column back on.
                        this.CheckForSeedsOrBushels(rowIndex);


                        // Weight units zero both factors. Bushels or seeds zero the other factor
                        // and look up this one by crop name when it is empty or zero.
                        switch (rateUnit)
                        {
                            case "lbs":
                            case "kg":
                                this.dataGridViewRates.Rows[rowIndex].Cells["ColumnBushelRate"].Value = 0;
                                this.dataGridViewRates.Rows[rowIndex].Cells["ColumnSeedRate"].Value = 0;
                                break;
                            case "bushels":
                                this.dataGridViewRates.Rows[rowIndex].Cells["ColumnSeedRate"].Value = 0;
                                if (bushelRate <= 0)
                                {
                                    bushelRate = this.GetBushelRate(seed);
                                }
                                this.dataGridViewRates.Rows[rowIndex].Cells["ColumnBushelRate"].Value = bushelRate;
                                break;
                            case "seeds":
                                this.dataGridViewRates.Rows[rowIndex].Cells["ColumnBushelRate"].Value = 0;
                                if (seedRate <= 0)
                                {
                                    seedRate = this.GetSeedRate(seed);
                                }
                                this.dataGridViewRates.Rows[rowIndex].Cells["ColumnSeedRate"].Value = seedRate;
                                break;

                        }

                    }
                    else if (columnIndex == this.dataGridViewRates.Columns["ColumnTotalRequiredUnit"].Index)
                    {
                        // A new target unit is paired with the row's current rate unit.
                        toUnit = RateUnitStrings.ParseUnit(selectedValue.ToString());
                        rateUnit = this.dataGridViewRates.Rows[rowIndex].Cells["ColumnRateUnit"].Value != null ?
                            RateUnitStrings.ParseUnit(this.dataGridViewRates.Rows[rowIndex].Cells["ColumnRateUnit"].Value.ToString()) : string.Empty;
                    }

                    // Only the visible total changes; the hidden base total keeps its value, so
                    // repeated unit switches convert from the same base.
                    this.dataGridViewRates.Rows[rowIndex].Cells["ColumnTotalRequired"].Value = UpdateTotalRequired(rowIndex, seed, rate, rateUnit, origTotal, toUnit, bushelRate, seedRate);
                }
                finally
                {
                    this._IsUpdating = false;
                }
            }
        }

        private void dataGridViewRateUnit_SelectedValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGridViewTotalRequiredUnit_SelectedValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }
        
        /// <summary>
        /// Computes a row's total in two stages. First it uses rate × acres for lbs, or that
        /// product divided by the factor for bushels or seeds. Then, if a target unit is given, it
        /// converts a weight built from the rate unit. rowIndex and crop are not used.
        /// </summary>
        private double UpdateTotalRequired(int rowIndex, string crop, double rate, string rateUnit, double totalRequired, string totalRequiredUnit, double bushelRate, double seedRate)
        {
            double newTotalRequired = 0;

            switch (rateUnit)
            {
                case "lbs":
                    // kg and other rate units get no first-stage value; they depend on the
                    // conversion below, or the total stays 0.
                    newTotalRequired = rate * this._Acres;
                    break;
                case "bushels":
                    // For bushels, rate × acres is divided by the bushel weight. Example: 2 × 100
                    // / 60 = 3.33. A weight of 0 leaves the result at 0 instead of dividing.
                    if (bushelRate > 0)
                        newTotalRequired = rate * this._Acres / bushelRate;
                    this.ColumnBushelRate.Visible = true;
                    break;
                case "seeds":
                    if (seedRate > 0)
                        newTotalRequired = rate * this._Acres / seedRate;
                    this.ColumnSeedRate.Visible = true;
                    break;
            }

            // With no target unit, the first-stage value is returned as is.
            if (totalRequiredUnit != "")
            {
                // For bushels and seeds the conversion base becomes rate × acres in place of the
                // passed base total, and CreateNewRateUnit treats it as pounds. For example, 2 ×
                // 100 = 200 lbs, which is then converted to the chosen unit.
                if(rateUnit == "bushels" || rateUnit == "seeds")
                { 
                    totalRequired = rate * this._Acres;
                }

                // If the unit matches no case in CreateNewRateUnit, this is a Weight made by the
                // parameterless constructor.
                Weight newRateUnit = new Weight();
                newRateUnit = this.CreateNewRateUnit(rateUnit, totalRequired);
                switch (totalRequiredUnit)
                {
                    case "lbs":
                        newTotalRequired = (QuantityManager.ConvertToNewUnits(newRateUnit, new Lbs())).Value;
                        break;
                    case "kg":
                        newTotalRequired = (QuantityManager.ConvertToNewUnits(newRateUnit, new Kilograms())).Value;
                        break;
                    case "tons":
                        newTotalRequired = (QuantityManager.ConvertToNewUnits(newRateUnit, new Tons())).Value;
                        break;
                    case "tonnes":
                        newTotalRequired = (QuantityManager.ConvertToNewUnits(newRateUnit, new Tonnes())).Value;
                        break;
                    // "units" divides rate × acres by the bushel weight, or by the seed factor if
                    // there is no weight. For example, 2 × 100 / 60 ≈ 3.33. With neither factor,
                    // the first-stage value stands.
                    case "units":
                        if (bushelRate > 0)
                        {
                            newTotalRequired = rate * this._Acres / bushelRate;
                        }
                        else if (seedRate > 0)
                        {
                            newTotalRequired = rate * this._Acres / seedRate;
                        }

                        break;
                    // Any other target unit also keeps the first-stage value.
                    default:
                        break;
                }
            }

            return newTotalRequired;
        }

        /// <summary>
        /// Shows the bushel and seed columns only while some row other than rowIndex uses that
        /// unit. The edited row is skipped because its new unit is handled by the caller and by
        /// UpdateTotalRequired.
        /// </summary>
        private void CheckForSeedsOrBushels(int rowIndex)
        {
            bool unitBushels = false;
            bool unitSeeds = false;
            foreach (DataGridViewRow row in this.dataGridViewRates.Rows)
            {
                if (rowIndex != row.Index)
                {
                    string rateUnit = row.Cells["ColumnRateUnit"].Value.ToString();
                    if (rateUnit != null)
                    {
                        switch (RateUnitStrings.ParseUnit(rateUnit))
                        {
                            case "bushels":
                                unitBushels = true;
                                break;
                            case "seeds":
                                unitSeeds = true;
                                break;
                            default:
                                break;

                        }
                    }
                }
            }

            // Both flags are applied even when false, so a column disappears once no other row
            // uses its unit.
            this.ColumnBushelRate.Visible = unitBushels;
            this.ColumnSeedRate.Visible = unitSeeds;
        }

        /// <summary>
        /// Rate × the order's acres, or 0 if either is not positive. For example, 1.5 × 80 = 120.
        /// Used only while RefreshData builds the rows.
        /// </summary>
        private double CalculateTotalRequired(FieldWorkOrder order, FieldWorkOrderSeedRateRow field)
        {
            double TotalRequired = 0.0;
            
            if (order.Acres > 0 && field.Rate > 0)
            {
                TotalRequired = field.Rate *  order.Acres;
            }

            return TotalRequired;
        }

        /// <summary>
        /// Wraps a total in a Weight of the matching unit. Bushels and seeds totals are treated as
        /// pounds, and an unmatched unit returns a Weight from the parameterless constructor.
        /// </summary>
        private CropRecordsPCL.Weight CreateNewRateUnit(string originalUnit, double originalTotal)
        {
            Weight newRateUnit = new Weight();
            switch (originalUnit)
            {
                case "bushels":
                case "seeds":
                case "lbs":
                    newRateUnit = new Weight(new Lbs(), originalTotal);
                    break;
                case "kg":
                    newRateUnit = new Weight(new Kilograms(), originalTotal);
                    break;
                case "tons":
                    newRateUnit = new Weight(new Tons(), originalTotal);
                    break;
                case "tonnes":
                    newRateUnit = new Weight(new Tonnes(), originalTotal);
                    break;
                default:
                    break;
            }

            return newRateUnit;
        }

        /// <summary>
        /// Maps a crop string to the bushel weight used as a divisor, and the first matching case
        /// wins. Exact cases match only the whole string, and Contains is case-sensitive, so "Sudan
        /// grass" reaches its own case instead of the Grass case. "Grass, Timothy" gets 45 before
        /// the general Grass case (14), and a null name matches nothing. Unknown crops return 0,
        /// which callers treat as no conversion.
        /// </summary>
        private double GetBushelRate(string seed)
        {
            double rate = 0;
            switch (seed)
            {
                case "Alfalfa":
                case string s when s.Contains("Clover"):
                case "Cowpeas":
                case "Flax":
                case "Rape":
                case "Soybeans":
                case "Trefoil, Birdsfoot":
                case "Vetch":
                case "Wheat":
                    rate = 60;
                    break;
                case string s when s.Contains("Corn"):
                    rate = 70;
                    break;
                case string s when s.Contains("Barley"):
                    rate = 48;
                    break;
                case string s when s.Contains("Corn") || s.Contains("Rye"):
                case "Sorghum, grain":
                    rate = 56;
                    break;
                case "Cotton":
                    rate = 32;
                    break;
                case "Grass, Timothy":
                    rate = 45;
                    break;
                case string s when s.Contains("Grass"):
                    rate = 14;
                    break;
                case "Lespedeza":
                    rate = 45;
                    break;
                case "Millet":
                case "Sorghum, forage":
                    rate = 50;
                    break;
                case "Oats":
                    rate = 32;
                    break;
                case "Sudan grass":
                case "Sunflower (oil type)":
                    rate = 28;
                    break;
                default:
                    rate = 0;
                    break;
            }
            return rate;
        }

        /// <summary>
        /// Only names containing Alfalfa (60) or Barley (48) get a factor, checked in that order. A
        /// null name or any other crop returns 0, which makes seed totals 0.
        /// </summary>
        private double GetSeedRate(string seed)
        {
            double rate = 0;
            if (seed != null && seed.Contains("Alfalfa"))
            {
                rate = 60;
            }
            else if (seed != null && seed.Contains("Barley"))
            {
                rate = 48;
            }
            else
            {
                rate = 0;
            }
            return rate;
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Wired to the window-details combo's Validated event. It copies the combo's text into the
        /// order unless the form is being filled.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (this.inhibitevents == false)
                this.fieldworkorder.Window = this.comboBoxWindowDetails.Text;
        }

        /// <summary>
        /// Sets the height to the first item's top offset, plus item count × item height, plus 10
        /// pixels of padding. For example, 25 + 3 × 17 + 10 = 86. An empty list uses 25 and 16
        /// instead, giving 35.
        /// </summary>
        private void ResizeListViewToFit(ListView listview)
        {
            
            var numItems = listview.Items.Count;
            var contentHeight = 25;
            var itemHeight = 16;
            if (listview.Items.Count > 0)
            {
                itemHeight = listview.GetItemRect(0).Height;
                contentHeight = listview.GetItemRect(0).Top;
            }

            var totalHeight = contentHeight + (numItems * itemHeight) + 10;

            listview.Height = totalHeight;

        }

        /// <summary>
        /// Rebuilds the list from fieldworkorderfertilizers, loading each fertilizer by ID to get
        /// its name. Entries with an empty ID stay in the backing list but are not shown. Each
        /// item's Tag holds its entry so edit and delete can find it.
        /// </summary>
        private void RefreshSeedWorkFertilizersWithSeed()
        {
            this.listViewFertilizerWithSeed.Items.Clear();
            foreach (FieldWorkOrder_Fertilizer_Unsaved fs in this.fieldworkorderfertilizers)
            {
                if (fs.FertilizerID != Guid.Empty)
                {
                    Fertilizer fert = new Fertilizer(this._App.NavigationState.dbinfo, fs.FertilizerID);
                    ListViewItem lvi = new ListViewItem(fert.FertilizerName);
                    lvi.Tag = fs;

                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fs.Rate.ToString() + " " + fs.RateUnit));
                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fs.TotalQuantityOfProduct.ToString() + " " + fs.TotalQuantityUnit));
                    this.listViewFertilizerWithSeed.Items.Add(lvi);
                }
            }
            this.ResizeListViewToFit(this.listViewFertilizerWithSeed);
        }

        /// <summary>
        /// Rebuilds the blend list the same way, using the blend's Description as the item text and
        /// its entry as the Tag.
        /// </summary>
        private void RefreshSeedWorkFertilizersBlend()
        {
            this.listViewFertilizerBlend.Items.Clear();
            foreach (FieldWorkOrder_Blend_Unsaved fb in this.fieldworkorderblends)
            {
                if (fb.BlendID != Guid.Empty)
                {
                    Blend blend = new Blend(this._App.NavigationState.dbinfo, fb.BlendID);
                    ListViewItem lvi = new ListViewItem(blend.Description);
                    lvi.Tag = fb;

                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fb.Rate.ToString() + " " + fb.RateUnit));
                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fb.TotalQuantityOfProduct.ToString() + " " + fb.TotalQuantityUnit));
                    this.listViewFertilizerBlend.Items.Add(lvi);
                }
            }
            this.ResizeListViewToFit(this.listViewFertilizerBlend);
        }

        /// <summary>
        /// Passes the current _Acres to the dialog. On OK, the dialog's fertilizer is appended to
        /// the in-memory list and the list view is redrawn.
        /// </summary>
        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog dialog = new CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog();
            dialog.SetFieldWorkOrderFertilizer(this._App, true, this._Acres);
            if (dialog.ShowDialog(this._App.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                this.fieldworkorderfertilizers.Add(dialog.fertilizer);
                this.inhibitevents = true;
                this.RefreshSeedWorkFertilizersWithSeed();
                this.inhibitevents = false;
            }
        }

        /// <summary>
        /// On OK the entry is not replaced, so the redraw shows whatever state the same entry
        /// object now has after the dialog was given it.
        /// </summary>
        private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
        {
            if (this.listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                FieldWorkOrder_Fertilizer_Unsaved fws = (FieldWorkOrder_Fertilizer_Unsaved)this.listViewFertilizerWithSeed.SelectedItems[0].Tag;
                CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog dialog = new CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog();
                dialog.fertilizer = fws;
                dialog.SetFieldWorkOrderFertilizer(this._App, false, this._Acres);
                if (dialog.ShowDialog(this._App.MainForm) == System.Windows.Forms.DialogResult.OK)
                {
                    this.inhibitevents = true;
                    this.RefreshSeedWorkFertilizersWithSeed();
                    this.inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Double-clicking a row opens the same edit flow, which does nothing when no item is
        /// selected.
        /// </summary>
        private void listViewFertilizerWithSeed_DoubleClick(object sender, EventArgs e)
        {
            this.toolStripButtonEditFertilizer_Click(sender, e);
        }

        /// <summary>
        /// Removes the entry from the backing list and then rebuilds the view from that list, which
        /// also resizes it.
        /// </summary>
        private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
        {
            if (this.listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                ListViewItem lvi = this.listViewFertilizerWithSeed.SelectedItems[0];
                FieldWorkOrder_Fertilizer_Unsaved fws = (FieldWorkOrder_Fertilizer_Unsaved)lvi.Tag;
                this.fieldworkorderfertilizers.Remove(fws);
                this.listViewFertilizerWithSeed.Items.Remove(lvi);
                this.RefreshSeedWorkFertilizersWithSeed();
            }
        }

        /// <summary>
        /// Same add flow as for fertilizers, using the blend dialog and fieldworkorderblends.
        /// </summary>
        private void toolStripButtonAddFertilizerBlend_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog dialog = new CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog();
            dialog.SetFieldWorkOrderBlend(this._App, true, this._Acres);
            if (dialog.ShowDialog(this._App.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                this.fieldworkorderblends.Add(dialog.blend);
                this.inhibitevents = true;
                this.RefreshSeedWorkFertilizersBlend();
                this.inhibitevents = false;
            }
        }

        /// <summary>
        /// Same edit flow as for fertilizers: the selected blend entry goes to the dialog and is
        /// redrawn after OK.
        /// </summary>
        private void toolStripButtonEditFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (this.listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                FieldWorkOrder_Blend_Unsaved fb = (FieldWorkOrder_Blend_Unsaved)this.listViewFertilizerBlend.SelectedItems[0].Tag;
                CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog dialog = new CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog();
                dialog.blend = fb;
                dialog.SetFieldWorkOrderBlend(this._App, false, this._Acres);
                if (dialog.ShowDialog(this._App.MainForm) == System.Windows.Forms.DialogResult.OK)
                {
                    this.inhibitevents = true;
                    this.RefreshSeedWorkFertilizersBlend();
                    this.inhibitevents = false;
                }
            }
        }

        private void listViewFertilizerBlend_DoubleClick(object sender, EventArgs e)
        {
            this.toolStripButtonEditFertilizerBlend_Click(sender, e);
        }

        /// <summary>
        /// Removes the blend entry from the backing list and rebuilds the view from it.
        /// </summary>
        private void toolStripButtonDeleteFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (this.listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                ListViewItem lvi = this.listViewFertilizerBlend.SelectedItems[0];
                FieldWorkOrder_Blend_Unsaved fb = (FieldWorkOrder_Blend_Unsaved)lvi.Tag;
                this.fieldworkorderblends.Remove(fb);
                this.listViewFertilizerBlend.Items.Remove(lvi);
                this.RefreshSeedWorkFertilizersBlend();
            }
        }

        /// <summary>
        /// Opens the date dialog on the order's WorkOrderDate with the local time zone. On OK it
        /// stores the chosen date in the order and refreshes the text through WorkOrderDateLocal.
        /// </summary>
        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            Farm_Desktop f = this.fieldworkorder.CropPlanting.Farm;
            DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();

            dialog.SetDate(this.fieldworkorder.WorkOrderDate, TimeZoneInfo.Local);


            DialogResult dres = dialog.ShowDialog(this._App.MainForm);
            if (dres == DialogResult.OK)
            {
                DateTime date = dialog.SelectedDate;
                this.fieldworkorder.WorkOrderDate = date;
                this.textBoxDateCreated.Text = this.fieldworkorder.WorkOrderDateLocal.ToLongDateString() + " " + this.fieldworkorder.WorkOrderDateLocal.ToLongTimeString();
            }
        }

        /// <summary>
        /// Maps the chosen text to a window type, with DateRange as the starting value when no case
        /// matches, and passes it to SetWindowType. It then redraws the window controls with events
        /// inhibited, so the picker values set there are not written back.
        /// </summary>
        private void comboBoxSeedingWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.inhibitevents == false)
            {
                CropPlanting cropplanting = this.fieldworkorder.CropPlanting;
                FieldWorkOrderWindowType seedingwindow = FieldWorkOrderWindowType.DateRange;
                switch (this.comboBoxSeedingWindowType.Text)
                {
                    case "Ready":
                        seedingwindow = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        seedingwindow = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        seedingwindow = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        seedingwindow = FieldWorkOrderWindowType.DateRange;
                        break;
                }

                this.fieldworkorder.SetWindowType(seedingwindow);

                this.inhibitevents = true;
                this.RefreshFieldWorkOrderWindows();
                this.inhibitevents = false;

            }

        }

        /// <summary>
        /// The picker shows local time, and the order stores the value in UTC.
        /// </summary>
        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (this.inhibitevents == false)
            {
                DateTime utc = dateTimePickerWindowStart.Value2.ToUniversalTime();
                this.fieldworkorder.WindowStart = utc;
            }
        }

        /// <summary>
        /// Same conversion for the window end: local time in the picker, UTC in the order.
        /// </summary>
        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (this.inhibitevents == false)
            {
                DateTime utc = dateTimePickerWindowEnd.Value2.ToUniversalTime();
                this.fieldworkorder.WindowEnd = utc;
            }
        }

        /// <summary>
        /// Disposes the designer component container when called with disposing true, then lets the
        /// base control dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an 11-row table holding the header buttons, the form panel, the Rates label,
        /// the grid, and the two fertilizer sections with their toolbars. It also wires the
        /// handlers in this class, including the grid's CellValueChanged to
        /// dataGridViewRates_SelectionChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_AddFieldWorkOrder_View));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelFieldWorkOrder = new System.Windows.Forms.Label();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEditDateCreated = new System.Windows.Forms.Button();
            this.groupBoxApprovals = new System.Windows.Forms.GroupBox();
            this.radioButtonApproveLater = new System.Windows.Forms.RadioButton();
            this.radioButtonApproveNow = new System.Windows.Forms.RadioButton();
            this.comboBoxSeedingWindowType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelWindowEnd = new System.Windows.Forms.Label();
            this.dateTimePickerWindowEnd = new CRDateTimePicker();
            this.labelWindowStart = new System.Windows.Forms.Label();
            this.dateTimePickerWindowStart = new CRDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxWindowDetails = new SuggestComboBox();
            this.textBoxDateCreated = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelNotes = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.labelRates = new System.Windows.Forms.Label();
            this.listViewFertilizerBlend = new System.Windows.Forms.ListView();
            this.columnHeaderBlend = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalBlendsRequired = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewRates = new System.Windows.Forms.DataGridView();
            this.labelFertilizerBlend = new System.Windows.Forms.Label();
            this.labelFertilizerWithSeed = new System.Windows.Forms.Label();
            this.listViewFertilizerWithSeed = new System.Windows.Forms.ListView();
            this.columnHeaderProduct = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalFertilizerRequired = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn7 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRates)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip4, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip3, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelRates, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerBlend, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.dataGridViewRates, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerBlend, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerWithSeed, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerWithSeed, 0, 7);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 802);
            this.tableLayoutPanel1.TabIndex = 18;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Controls.Add(this.labelFieldWorkOrder);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(668, 39);
            this.panel2.TabIndex = 19;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.Location = new System.Drawing.Point(539, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(76, 40);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Image = global::DalbeZo.Properties.Resources.disk;
            this.buttonSave.Location = new System.Drawing.Point(469, 0);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(64, 40);
            this.buttonSave.TabIndex = 11;
            this.buttonSave.Text = "Save";
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelFieldWorkOrder
            // 
            this.labelFieldWorkOrder.AutoSize = true;
            this.labelFieldWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldWorkOrder.Location = new System.Drawing.Point(0, 0);
            this.labelFieldWorkOrder.Name = "labelFieldWorkOrder";
            this.labelFieldWorkOrder.Size = new System.Drawing.Size(106, 13);
            this.labelFieldWorkOrder.TabIndex = 2;
            this.labelFieldWorkOrder.Text = "New Seeding Job";
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizerBlend,
            this.toolStripButtonEditFertilizerBlend,
            this.toolStripButtonDeleteFertilizerBlend});
            this.toolStrip4.Location = new System.Drawing.Point(0, 739);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(680, 25);
            this.toolStrip4.TabIndex = 19;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripButtonAddFertilizerBlend
            // 
            this.toolStripButtonAddFertilizerBlend.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFertilizerBlend.Name = "toolStripButtonAddFertilizerBlend";
            this.toolStripButtonAddFertilizerBlend.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddFertilizerBlend.Text = "Add";
            this.toolStripButtonAddFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonAddFertilizerBlend_Click);
            // 
            // toolStripButtonEditFertilizerBlend
            // 
            this.toolStripButtonEditFertilizerBlend.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFertilizerBlend.Image")));
            this.toolStripButtonEditFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFertilizerBlend.Name = "toolStripButtonEditFertilizerBlend";
            this.toolStripButtonEditFertilizerBlend.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditFertilizerBlend.Text = "Edit";
            this.toolStripButtonEditFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonEditFertilizerBlend_Click);
            // 
            // toolStripButtonDeleteFertilizerBlend
            // 
            this.toolStripButtonDeleteFertilizerBlend.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFertilizerBlend.Name = "toolStripButtonDeleteFertilizerBlend";
            this.toolStripButtonDeleteFertilizerBlend.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteFertilizerBlend.Text = "Delete";
            this.toolStripButtonDeleteFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonDeleteFertilizerBlend_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStrip3.Location = new System.Drawing.Point(0, 591);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(680, 25);
            this.toolStrip3.TabIndex = 16;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButtonAddFertilizer
            // 
            this.toolStripButtonAddFertilizer.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFertilizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFertilizer.Name = "toolStripButtonAddFertilizer";
            this.toolStripButtonAddFertilizer.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddFertilizer.Text = "Add";
            this.toolStripButtonAddFertilizer.Click += new System.EventHandler(this.toolStripButtonAddFertilizer_Click);
            // 
            // toolStripButtonEditFertilizer
            // 
            this.toolStripButtonEditFertilizer.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFertilizer.Image")));
            this.toolStripButtonEditFertilizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFertilizer.Name = "toolStripButtonEditFertilizer";
            this.toolStripButtonEditFertilizer.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditFertilizer.Text = "Edit";
            this.toolStripButtonEditFertilizer.Click += new System.EventHandler(this.toolStripButtonEditFertilizer_Click);
            // 
            // toolStripButtonDeleteFertilizer
            // 
            this.toolStripButtonDeleteFertilizer.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFertilizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFertilizer.Name = "toolStripButtonDeleteFertilizer";
            this.toolStripButtonDeleteFertilizer.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteFertilizer.Text = "Delete";
            this.toolStripButtonDeleteFertilizer.Click += new System.EventHandler(this.toolStripButtonDeleteFertilizer_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEditDateCreated);
            this.panel1.Controls.Add(this.groupBoxApprovals);
            this.panel1.Controls.Add(this.comboBoxSeedingWindowType);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.labelWindowEnd);
            this.panel1.Controls.Add(this.dateTimePickerWindowEnd);
            this.panel1.Controls.Add(this.labelWindowStart);
            this.panel1.Controls.Add(this.dateTimePickerWindowStart);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.comboBoxWindowDetails);
            this.panel1.Controls.Add(this.textBoxDateCreated);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.labelCreatedBy);
            this.panel1.Controls.Add(this.textBoxCreatedBy);
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.labelNotes);
            this.panel1.Controls.Add(this.labelDescription);
            this.panel1.Controls.Add(this.textBoxDescription);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Location = new System.Drawing.Point(3, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 271);
            this.panel1.TabIndex = 3;
            // 
            // buttonEditDateCreated
            // 
            this.buttonEditDateCreated.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditDateCreated.Location = new System.Drawing.Point(635, 0);
            this.buttonEditDateCreated.Name = "buttonEditDateCreated";
            this.buttonEditDateCreated.Size = new System.Drawing.Size(33, 28);
            this.buttonEditDateCreated.TabIndex = 25;
            this.buttonEditDateCreated.UseVisualStyleBackColor = true;
            this.buttonEditDateCreated.Click += new System.EventHandler(this.buttonEditDateCreated_Click);
            // 
            // groupBoxApprovals
            // 
            this.groupBoxApprovals.Controls.Add(this.radioButtonApproveLater);
            this.groupBoxApprovals.Controls.Add(this.radioButtonApproveNow);
            this.groupBoxApprovals.Location = new System.Drawing.Point(6, 29);
            this.groupBoxApprovals.Name = "groupBoxApprovals";
            this.groupBoxApprovals.Size = new System.Drawing.Size(247, 47);
            this.groupBoxApprovals.TabIndex = 24;
            this.groupBoxApprovals.TabStop = false;
            this.groupBoxApprovals.Text = "Approvals";
            // 
            // radioButtonApproveLater
            // 
            this.radioButtonApproveLater.AutoSize = true;
            this.radioButtonApproveLater.Location = new System.Drawing.Point(121, 19);
            this.radioButtonApproveLater.Name = "radioButtonApproveLater";
            this.radioButtonApproveLater.Size = new System.Drawing.Size(99, 19);
            this.radioButtonApproveLater.TabIndex = 1;
            this.radioButtonApproveLater.Text = "Approve Later";
            this.radioButtonApproveLater.UseVisualStyleBackColor = true;
            // 
            // radioButtonApproveNow
            // 
            this.radioButtonApproveNow.AutoSize = true;
            this.radioButtonApproveNow.Checked = true;
            this.radioButtonApproveNow.Location = new System.Drawing.Point(13, 19);
            this.radioButtonApproveNow.Name = "radioButtonApproveNow";
            this.radioButtonApproveNow.Size = new System.Drawing.Size(98, 19);
            this.radioButtonApproveNow.TabIndex = 0;
            this.radioButtonApproveNow.TabStop = true;
            this.radioButtonApproveNow.Text = "Approve Now";
            this.radioButtonApproveNow.UseVisualStyleBackColor = true;
            // 
            // comboBoxSeedingWindowType
            // 
            this.comboBoxSeedingWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeedingWindowType.FormattingEnabled = true;
            this.comboBoxSeedingWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxSeedingWindowType.Location = new System.Drawing.Point(108, 208);
            this.comboBoxSeedingWindowType.Name = "comboBoxSeedingWindowType";
            this.comboBoxSeedingWindowType.Size = new System.Drawing.Size(200, 23);
            this.comboBoxSeedingWindowType.TabIndex = 23;
            this.comboBoxSeedingWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSeedingWindowType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 240);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 15);
            this.label8.TabIndex = 22;
            this.label8.Text = "Window Details";
            // 
            // labelWindowEnd
            // 
            this.labelWindowEnd.AutoSize = true;
            this.labelWindowEnd.Location = new System.Drawing.Point(316, 240);
            this.labelWindowEnd.Name = "labelWindowEnd";
            this.labelWindowEnd.Size = new System.Drawing.Size(32, 15);
            this.labelWindowEnd.TabIndex = 21;
            this.labelWindowEnd.Text = "Until";
            // 
            // dateTimePickerWindowEnd
            // 
            this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(350, 233);
            this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            this.dateTimePickerWindowEnd.ReadOnly = false;
            this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 23);
            this.dateTimePickerWindowEnd.TabIndex = 20;
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 3, 14, 14, 50, 29, 673);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 3, 14, 14, 50, 29, 673);
            this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
            // 
            // labelWindowStart
            // 
            this.labelWindowStart.AutoSize = true;
            this.labelWindowStart.Location = new System.Drawing.Point(316, 214);
            this.labelWindowStart.Name = "labelWindowStart";
            this.labelWindowStart.Size = new System.Drawing.Size(35, 15);
            this.labelWindowStart.TabIndex = 19;
            this.labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            this.dateTimePickerWindowStart.Location = new System.Drawing.Point(350, 208);
            this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            this.dateTimePickerWindowStart.ReadOnly = false;
            this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 23);
            this.dateTimePickerWindowStart.TabIndex = 18;
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 3, 14, 14, 50, 29, 678);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 3, 14, 14, 50, 29, 678);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 211);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 15);
            this.label4.TabIndex = 17;
            this.label4.Text = "Seeding Window";
            // 
            // comboBoxWindowDetails
            // 
            this.comboBoxWindowDetails.FilterRule = null;
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(108, 237);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.PropertySelector = null;
            this.comboBoxWindowDetails.ReadOnly = false;
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 23);
            this.comboBoxWindowDetails.SuggestBoxHeight = 96;
            this.comboBoxWindowDetails.SuggestListOrderRule = null;
            this.comboBoxWindowDetails.TabIndex = 16;
            this.comboBoxWindowDetails.Validated += new System.EventHandler(this.textBoxWindowDetails_Validated);
            // 
            // textBoxDateCreated
            // 
            this.textBoxDateCreated.Location = new System.Drawing.Point(335, 3);
            this.textBoxDateCreated.Name = "textBoxDateCreated";
            this.textBoxDateCreated.ReadOnly = true;
            this.textBoxDateCreated.Size = new System.Drawing.Size(294, 23);
            this.textBoxDateCreated.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(259, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Date Created";
            // 
            // labelCreatedBy
            // 
            this.labelCreatedBy.AutoSize = true;
            this.labelCreatedBy.Location = new System.Drawing.Point(2, 6);
            this.labelCreatedBy.Name = "labelCreatedBy";
            this.labelCreatedBy.Size = new System.Drawing.Size(64, 15);
            this.labelCreatedBy.TabIndex = 1;
            this.labelCreatedBy.Text = "Created By";
            // 
            // textBoxCreatedBy
            // 
            this.textBoxCreatedBy.Location = new System.Drawing.Point(67, 3);
            this.textBoxCreatedBy.Name = "textBoxCreatedBy";
            this.textBoxCreatedBy.ReadOnly = true;
            this.textBoxCreatedBy.Size = new System.Drawing.Size(186, 23);
            this.textBoxCreatedBy.TabIndex = 3;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(67, 111);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(601, 91);
            this.textBoxNotes.TabIndex = 7;
            // 
            // labelNotes
            // 
            this.labelNotes.AutoSize = true;
            this.labelNotes.Location = new System.Drawing.Point(3, 114);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(38, 15);
            this.labelNotes.TabIndex = 6;
            this.labelNotes.Text = "Notes";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(3, 88);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(67, 15);
            this.labelDescription.TabIndex = 9;
            this.labelDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(67, 85);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(186, 23);
            this.textBoxDescription.TabIndex = 10;
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(335, 85);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(60, 23);
            this.textBoxAcres.TabIndex = 5;
            this.textBoxAcres.TextChanged += new System.EventHandler(this.textBox_AcresChanged);
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(261, 88);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(36, 15);
            this.labelAcres.TabIndex = 4;
            this.labelAcres.Text = "Acres";
            // 
            // labelRates
            // 
            this.labelRates.AutoSize = true;
            this.labelRates.Location = new System.Drawing.Point(3, 322);
            this.labelRates.Name = "labelRates";
            this.labelRates.Size = new System.Drawing.Size(35, 15);
            this.labelRates.TabIndex = 8;
            this.labelRates.Text = "Rates";
            // 
            // listViewFertilizerBlend
            // 
            this.listViewFertilizerBlend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBlend,
            this.columnHeaderBlendRate,
            this.columnHeaderTotalBlendsRequired});
            this.listViewFertilizerBlend.FullRowSelect = true;
            this.listViewFertilizerBlend.Location = new System.Drawing.Point(3, 767);
            this.listViewFertilizerBlend.Name = "listViewFertilizerBlend";
            this.listViewFertilizerBlend.Size = new System.Drawing.Size(668, 81);
            this.listViewFertilizerBlend.TabIndex = 15;
            this.listViewFertilizerBlend.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerBlend.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerBlend.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            this.listViewFertilizerBlend.DoubleClick += new System.EventHandler(this.listViewFertilizerBlend_DoubleClick);
            // 
            // columnHeaderBlend
            // 
            this.columnHeaderBlend.Text = "Blend";
            this.columnHeaderBlend.Width = 180;
            // 
            // columnHeaderBlendRate
            // 
            this.columnHeaderBlendRate.Text = "Rate";
            this.columnHeaderBlendRate.Width = 120;
            // 
            // columnHeaderTotalBlendsRequired
            // 
            this.columnHeaderTotalBlendsRequired.Text = "Total Required";
            this.columnHeaderTotalBlendsRequired.Width = 160;
            // 
            // dataGridViewRates
            // 
            this.dataGridViewRates.AllowUserToAddRows = false;
            this.dataGridViewRates.AllowUserToDeleteRows = false;
            this.dataGridViewRates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRates.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewRates.Location = new System.Drawing.Point(3, 370);
            this.dataGridViewRates.Name = "dataGridViewRates";
            this.dataGridViewRates.Size = new System.Drawing.Size(668, 198);
            this.dataGridViewRates.TabIndex = 0;
            this.dataGridViewRates.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRates_CellContentClick);
            this.dataGridViewRates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRates_SelectionChanged);
            this.dataGridViewRates.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewRates_EditingControlShowing);
            // 
            // labelFertilizerBlend
            // 
            this.labelFertilizerBlend.AutoSize = true;
            this.labelFertilizerBlend.Location = new System.Drawing.Point(3, 719);
            this.labelFertilizerBlend.Name = "labelFertilizerBlend";
            this.labelFertilizerBlend.Size = new System.Drawing.Size(92, 15);
            this.labelFertilizerBlend.TabIndex = 14;
            this.labelFertilizerBlend.Text = "Fertilizer (Blend)";
            this.labelFertilizerBlend.Click += new System.EventHandler(this.labelFertilizerBlend_Click);
            // 
            // labelFertilizerWithSeed
            // 
            this.labelFertilizerWithSeed.AutoSize = true;
            this.labelFertilizerWithSeed.Location = new System.Drawing.Point(3, 571);
            this.labelFertilizerWithSeed.Name = "labelFertilizerWithSeed";
            this.labelFertilizerWithSeed.Size = new System.Drawing.Size(115, 15);
            this.labelFertilizerWithSeed.TabIndex = 13;
            this.labelFertilizerWithSeed.Text = "Fertilizer (With Seed)";
            this.labelFertilizerWithSeed.Click += new System.EventHandler(this.labelFertilizerWithSeed_Click);
            // 
            // listViewFertilizerWithSeed
            // 
            this.listViewFertilizerWithSeed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProduct,
            this.columnHeaderRate,
            this.columnHeaderTotalFertilizerRequired});
            this.listViewFertilizerWithSeed.FullRowSelect = true;
            this.listViewFertilizerWithSeed.Location = new System.Drawing.Point(3, 619);
            this.listViewFertilizerWithSeed.Name = "listViewFertilizerWithSeed";
            this.listViewFertilizerWithSeed.Size = new System.Drawing.Size(668, 97);
            this.listViewFertilizerWithSeed.TabIndex = 12;
            this.listViewFertilizerWithSeed.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerWithSeed.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerWithSeed.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listViewFertilizerWithSeed.DoubleClick += new System.EventHandler(this.listViewFertilizerWithSeed_DoubleClick);
            // 
            // columnHeaderProduct
            // 
            this.columnHeaderProduct.Text = "Fertilizer";
            this.columnHeaderProduct.Width = 180;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Rate";
            this.columnHeaderRate.Width = 120;
            // 
            // columnHeaderTotalFertilizerRequired
            // 
            this.columnHeaderTotalFertilizerRequired.Text = "Total Required";
            this.columnHeaderTotalFertilizerRequired.Width = 160;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Crop";
            this.dataGridViewTextBoxColumn1.HeaderText = "Crop";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Rate";
            this.dataGridViewTextBoxColumn2.HeaderText = "Rate";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.DataPropertyName = "RateUnit";
            this.dataGridViewComboBoxColumn3.HeaderText = "Rate Unit";
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "BushelWeight";
            this.dataGridViewTextBoxColumn4.HeaderText = "Bushel Weight";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "SeedUnits";
            this.dataGridViewTextBoxColumn5.HeaderText = "Seed Units";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Visible = false;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "TotalRequired";
            this.dataGridViewTextBoxColumn6.HeaderText = "Total Required";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.Visible = false;
            // 
            // dataGridViewComboBoxColumn7
            // 
            this.dataGridViewComboBoxColumn7.DataPropertyName = "TotalRequiredUnit";
            this.dataGridViewComboBoxColumn7.HeaderText = "Total Required Unit";
            this.dataGridViewComboBoxColumn7.Name = "dataGridViewComboBoxColumn7";
            this.dataGridViewComboBoxColumn7.Visible = false;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DataPropertyName = "OriginalTotal";
            this.dataGridViewTextBoxColumn8.HeaderText = "Original Total";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn8.Visible = false;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.DataPropertyName = "OriginalTotal";
            this.dataGridViewTextBoxColumn9.HeaderText = "Original Total";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.Visible = false;
            // 
            // CropPlanting_AddFieldWorkOrder_View
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_AddFieldWorkOrder_View";
            this.Size = new System.Drawing.Size(687, 817);
            this.Load += new System.EventHandler(this.CropPlanting_AddFieldWorkOrder_View_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRates)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
