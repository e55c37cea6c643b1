/*
 * Creates one new work order of a single job kind, harvest or field work, and saves it.
 * RefreshData builds the work order in memory and fills it from the navigation state and the crop
 * planting. The window combo, the pickers and the created-date dialog write straight into that
 * object. The other inputs are copied in only when CreateNewWorkOrder runs. That method saves the
 * work order, then its priority, then the operation type row that the subclass writes. Each
 * subclass also supplies the title, the list and edit screens, the kind flag and the type list.
 * RefreshData and every handler use _App and _WorkOrder, which SetAPP sets, so SetAPP must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// A new work order of one operation type (a harvest or a field work), set up as the scouting
    /// job screen sets up its job: the crop planting's acres and field, a window, window details,
    /// priority, notes and approvals, plus the operation type. Save writes the work order and its
    /// operation type row, then opens the new work order. Each job kind names its screens, lists
    /// its types and writes its row.
    /// </summary>
    public abstract class CropPlanting_AddTypedWorkOrder_View : CropPlanting_UserControl
    {
        /// <summary>
        /// Set by SetAPP; it gives the navigation state, the main form that dialogs are owned by,
        /// and the screen switching.
        /// </summary>
        private CropRecordsApp _App;
        /// <summary>
        /// Replaced by every RefreshData, so a refresh drops any window or created-date edits made
        /// to the previous object.
        /// </summary>
        private FieldWorkOrder _WorkOrder;
        /// <summary>
        /// True while code itself sets controls, so the change handlers skip writing back. Without
        /// it, setting comboBoxWindowType.Text in RefreshFieldWorkOrderWindows would run its
        /// handler and call SetWindowType again.
        /// </summary>
        private bool inhibitevents;

        /// <summary>
        /// Starts true and is only cleared by Save or Cancel, so leaving any other way prompts.
        /// </summary>
        private bool _UnsavedChangesExist = true;

        private Label labelTitle;
        private Label labelCreatedBy;
        private TextBox textBoxCreatedBy;
        private Label labelDateCreated;
        private TextBox textBoxDateCreated;
        private Button buttonEditDateCreated;
        private Label labelOperationType;
        private ComboBox comboBoxOperationType;
        private Label labelWindowType;
        private ComboBox comboBoxWindowType;
        private Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private Label labelWindowEnd;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private Label labelWindowDetails;
        private SuggestComboBox comboBoxWindowDetails;
        private Label labelPriority;
        private ComboBox comboBoxPriority;
        private Label labelAcres;
        private TextBox textBoxAcres;
        private Label labelNotes;
        private TextBox textBoxNotes;
        private RadioButton radioButtonApproveNow;
        private RadioButton radioButtonApproveLater;
        private Button buttonSave;
        private Button buttonCancel;

        /// <summary>
        /// Shown by the up button and by Cancel.
        /// </summary>
        protected abstract CropPlanting_View_SubScreenType ListScreen { get; }

        /// <summary>
        /// Opened after a save, once NavigationState.FieldWorkOrderID points at the new work order.
        /// </summary>
        protected abstract CropPlanting_View_SubScreenType WorkOrderScreen { get; }

        /// <summary>
        /// Marks the new work order as this kind of job.
        /// </summary>
        protected abstract void SetWorkOrderKind(FieldWorkOrder fieldWorkOrder);

        /// <summary>
        /// The descriptions fill the operation type combo. That combo is editable, so at save time
        /// any typed text goes to SaveOperationType as well.
        /// </summary>
        protected abstract List<string> OperationTypes(DBInfo dbinfo);

        /// <summary>
        /// Saves the work order's operation type row.
        /// </summary>
        protected abstract void SaveOperationType(FieldWorkOrder fieldWorkOrder, string operationType);

        protected CropPlanting_AddTypedWorkOrder_View(string title)
        {
            InitializeComponent();
            // Set after InitializeComponent, because labelTitle is created there.
            labelTitle.Text = title;
        }

        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            // RefreshData reads _App.NavigationState, so the assignment must come before it.
            RefreshData();
        }

        public override bool UpButtonPressed()
        {
            // The navigation state is saved before the switch to the list screen.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(ListScreen.ToString());
            return true;
        }

        /// <summary>
        /// Returns whether the screen may be left. If RequireClose is false, answering No returns
        /// false and keeps the screen. If RequireClose is true, the answer only decides whether to
        /// save; leaving always goes ahead.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            if (_UnsavedChangesExist == false)
            {
                return true;
            }
            if (RequireClose == false)
            {
                return MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes;
            }
            if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Runs the same save as the Save button but opens no screen.
                CreateNewWorkOrder();
            }
            return true;
        }

        public override void RefreshData()
        {
            // The flag stays raised until the end, so filling the combos and pickers does not
            // start any edits.
            inhibitevents = true;
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            _WorkOrder = new FieldWorkOrder(dbinfo);
            // The kind is set right after construction, before the priority list is read from this
            // work order.
            SetWorkOrderKind(_WorkOrder);
            _WorkOrder.FarmContactID = _App.NavigationState.FarmContactID;
            _WorkOrder.CropPlantingID = _App.NavigationState.CropPlantingID;
            // An empty ID means no crop planting is selected; acres, field and region then keep
            // the new work order's own values.
            if (_WorkOrder.CropPlantingID != Guid.Empty)
            {
                CropPlanting cropplanting = _WorkOrder.CropPlanting;
                _WorkOrder.Acres = cropplanting.Acres;
                _WorkOrder.FieldID = cropplanting.FieldID;
                _WorkOrder.FieldRegionID = cropplanting.FieldRegionID;
            }

            ShowDateCreated();
            textBoxAcres.Text = _WorkOrder.Acres.ToString();
            textBoxCreatedBy.Text = _WorkOrder.FarmContact.Contact.FullName;

            // Each list is cleared before it is filled, so a repeated refresh does not add
            // duplicates.
            comboBoxOperationType.Items.Clear();
            foreach (string operationType in OperationTypes(dbinfo))
            {
                comboBoxOperationType.Items.Add(operationType);
            }

            comboBoxPriority.Items.Clear();
            foreach (string priority in FieldWorkOrder_Manager.StandardPriorities(_WorkOrder))
            {
                comboBoxPriority.Items.Add(priority);
            }
            // The text is set after the items are added, so the DropDownList can select the
            // matching priority entry.
            comboBoxPriority.Text = _WorkOrder.PriorityString;

            comboBoxWindowDetails.Items.Clear();
            // Earlier window details of this farm contact are offered as suggestions; free text
            // can still be typed and saved.
            foreach (string windowDetails in FieldWorkOrder_Manager.WindowDetailsHistory(dbinfo, _App.NavigationState.FarmContactID))
            {
                comboBoxWindowDetails.Items.Add(windowDetails);
            }

            RefreshFieldWorkOrderWindows();
            inhibitevents = false;
        }

        /// <summary>
        /// Shows the stored creation time in local time. It is also called again after the Edit
        /// dialog changes that time.
        /// </summary>
        private void ShowDateCreated()
        {
            DateTime created = _WorkOrder.WorkOrderDateLocal;
            textBoxDateCreated.Text = created.ToLongDateString() + " " + created.ToLongTimeString();
        }

        /// <summary>
        /// Shows only the pickers the window type uses, as the other work order screens do. Unknown
        /// has no entry of its own and shows as "Date Range".
        /// </summary>
        private void RefreshFieldWorkOrderWindows()
        {
            FieldWorkOrderWindowType windowType = _WorkOrder.FieldWorkOrderWindowType;
            // The pickers are loaded even when hidden, so switching the window type shows the
            // values the work order already holds.
            dateTimePickerWindowStart.Value2 = _WorkOrder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = _WorkOrder.WindowEnd.ToLocalTime();
            // For example, BeforeEndDate gives showStart false and showEnd true, while Ready hides
            // both pickers and both labels.
            bool showStart = windowType == FieldWorkOrderWindowType.AfterStartDate || windowType == FieldWorkOrderWindowType.DateRange || windowType == FieldWorkOrderWindowType.Unknown;
            bool showEnd = windowType == FieldWorkOrderWindowType.BeforeEndDate || windowType == FieldWorkOrderWindowType.DateRange || windowType == FieldWorkOrderWindowType.Unknown;
            dateTimePickerWindowStart.Visible = labelWindowStart.Visible = showStart;
            dateTimePickerWindowEnd.Visible = labelWindowEnd.Visible = showEnd;
            switch (windowType)
            {
                case FieldWorkOrderWindowType.Ready:
                    comboBoxWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    comboBoxWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    comboBoxWindowType.Text = "After Start Date";
                    break;
                default:
                    comboBoxWindowType.Text = "Date Range";
                    break;
            }
        }

        /// <summary>
        /// Maps the chosen text back to a window type. The list is a DropDownList of the same four
        /// strings, so a selection always matches one case.
        /// </summary>
        private void comboBoxWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                FieldWorkOrderWindowType windowType = FieldWorkOrderWindowType.Unknown;
                switch (comboBoxWindowType.Text)
                {
                    case "Ready":
                        windowType = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        windowType = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        windowType = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        windowType = FieldWorkOrderWindowType.DateRange;
                        break;
                }
                _WorkOrder.SetWindowType(windowType);
                // Refreshing inside the flag keeps the text and picker values set here from
                // running this handler and the picker handlers again.
                inhibitevents = true;
                RefreshFieldWorkOrderWindows();
                inhibitevents = false;
            }
        }

        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // Pickers work in local time; the work order stores UTC.
                _WorkOrder.WindowStart = dateTimePickerWindowStart.Value2.ToUniversalTime();
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // Converted to UTC in the same way as the window start.
                _WorkOrder.WindowEnd = dateTimePickerWindowEnd.Value2.ToUniversalTime();
            }
        }

        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();
            // The stored UTC value goes in together with the local zone. SelectedDate returns UTC,
            // and Cancel leaves the date as it was.
            dialog.SetDate(_WorkOrder.WorkOrderDate, TimeZoneInfo.Local);
            if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                _WorkOrder.WorkOrderDate = dialog.SelectedDate;
                ShowDateCreated();
            }
        }

        /// <summary>
        /// Copies the remaining inputs into the work order and saves everything; called from Save
        /// and from OkToLeave.
        /// </summary>
        private void CreateNewWorkOrder()
        {
            // Text that does not parse leaves acres at 0.
            double.TryParse(textBoxAcres.Text, out double acres);
            // For example, "12.5" gives 12.5 acres.
            _WorkOrder.Acres = acres;
            _WorkOrder.Notes = textBoxNotes.Text;
            _WorkOrder.Window = comboBoxWindowDetails.Text;

            // Approving now sets every approval the creating contact qualifies for.
            FarmContact farmContact = _WorkOrder.FarmContact;
            // With Approve Later, both approval flags keep the values the new work order started
            // with.
            if (radioButtonApproveNow.Checked)
            {
                if (farmContact.IsConsultant)
                {
                    _WorkOrder.ApprovedByConsultant = true;
                }
                if (farmContact.IsFarmer)
                {
                    _WorkOrder.ApprovedByFarmer = true;
                }
            }

            // The work order is saved first so its ID exists before its priority and type rows.
            _WorkOrder.Save();
            // An empty priority, meaning nothing was selected, saves no priority row.
            if (comboBoxPriority.Text != "")
            {
                _WorkOrder.PriorityString = comboBoxPriority.Text;
                _WorkOrder.FieldWorkOrderPriority.Save();
            }
            // Called even when the operation type text is empty, so a type row is written on every
            // save.
            SaveOperationType(_WorkOrder, comboBoxOperationType.Text);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            CreateNewWorkOrder();
            // Cleared so that OkToLeave lets the screen go without a prompt once the work order is
            // saved.
            _UnsavedChangesExist = false;
            // The edit screen finds the new work order through this ID, which exists only after
            // the save.
            _App.NavigationState.FieldWorkOrderID = _WorkOrder.FieldWorkOrderID;
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The unsaved work order is discarded without a prompt.
            _UnsavedChangesExist = false;
            _App.Display_CropPlanting_View(ListScreen.ToString());
        }

        private static Label NewLabel(string text, int y)
        {
            // The 3-pixel offset lines the label text up with the box on its row. For example,
            // "Acres" is at y 248, so its label sits at 251.
            return new Label { AutoSize = true, Location = new Point(12, y + 3), Text = text };
        }

        /// <summary>
        /// Rows start at y 40 and are 26 pixels apart. Labels are at x 12 and inputs at x 120.
        /// </summary>
        private void InitializeComponent()
        {
            labelTitle = new Label();
            textBoxCreatedBy = new TextBox();
            textBoxDateCreated = new TextBox();
            buttonEditDateCreated = new Button();
            comboBoxOperationType = new ComboBox();
            comboBoxWindowType = new ComboBox();
            dateTimePickerWindowStart = new CRDateTimePicker();
            dateTimePickerWindowEnd = new CRDateTimePicker();
            comboBoxWindowDetails = new SuggestComboBox();
            comboBoxPriority = new ComboBox();
            textBoxAcres = new TextBox();
            textBoxNotes = new TextBox();
            radioButtonApproveNow = new RadioButton();
            radioButtonApproveLater = new RadioButton();
            buttonSave = new Button();
            buttonCancel = new Button();
            labelCreatedBy = NewLabel("Created By", 40);
            labelDateCreated = NewLabel("Date Created", 66);
            labelOperationType = NewLabel("Operation Type", 92);
            labelWindowType = NewLabel("Window", 118);
            labelWindowStart = NewLabel("Window Start", 144);
            labelWindowEnd = NewLabel("Window End", 170);
            labelWindowDetails = NewLabel("Window Details", 196);
            labelPriority = NewLabel("Priority", 222);
            labelAcres = NewLabel("Acres", 248);
            labelNotes = NewLabel("Notes", 274);
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTitle.Location = new Point(12, 12);
            labelTitle.Name = "labelTitle";
            // 
            // boxes
            // 
            textBoxCreatedBy.Location = new Point(120, 40);
            textBoxCreatedBy.ReadOnly = true;
            textBoxCreatedBy.Size = new Size(300, 20);
            textBoxDateCreated.Location = new Point(120, 66);
            textBoxDateCreated.ReadOnly = true;
            textBoxDateCreated.Size = new Size(300, 20);
            buttonEditDateCreated.Location = new Point(426, 64);
            buttonEditDateCreated.Size = new Size(60, 23);
            buttonEditDateCreated.Text = "Edit";
            buttonEditDateCreated.Click += new EventHandler(buttonEditDateCreated_Click);
            comboBoxOperationType.Location = new Point(120, 92);
            comboBoxOperationType.Size = new Size(300, 21);
            comboBoxWindowType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxWindowType.Items.AddRange(new object[] { "Ready", "Before End Date", "After Start Date", "Date Range" });
            comboBoxWindowType.Location = new Point(120, 118);
            comboBoxWindowType.Size = new Size(200, 21);
            comboBoxWindowType.SelectedIndexChanged += new EventHandler(comboBoxWindowType_SelectedIndexChanged);
            dateTimePickerWindowStart.Location = new Point(120, 144);
            dateTimePickerWindowStart.Size = new Size(200, 20);
            dateTimePickerWindowStart.ValueChanged += new EventHandler(dateTimePickerWindowStart_ValueChanged);
            dateTimePickerWindowEnd.Location = new Point(120, 170);
            dateTimePickerWindowEnd.Size = new Size(200, 20);
            dateTimePickerWindowEnd.ValueChanged += new EventHandler(dateTimePickerWindowEnd_ValueChanged);
            comboBoxWindowDetails.Location = new Point(120, 196);
            comboBoxWindowDetails.Size = new Size(300, 21);
            comboBoxPriority.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPriority.Location = new Point(120, 222);
            comboBoxPriority.Size = new Size(200, 21);
            textBoxAcres.Location = new Point(120, 248);
            textBoxAcres.Size = new Size(100, 20);
            textBoxNotes.Location = new Point(120, 274);
            textBoxNotes.Multiline = true;
            textBoxNotes.Size = new Size(366, 60);
            radioButtonApproveNow.AutoSize = true;
            radioButtonApproveNow.Checked = true;
            radioButtonApproveNow.Location = new Point(120, 342);
            radioButtonApproveNow.Text = "Approve Now";
            radioButtonApproveLater.AutoSize = true;
            radioButtonApproveLater.Location = new Point(240, 342);
            radioButtonApproveLater.Text = "Approve Later";
            // 
            // buttonSave, buttonCancel
            // 
            buttonSave.Image = DalbeZo.Properties.Resources.disk;
            buttonSave.Location = new Point(120, 372);
            buttonSave.Size = new Size(82, 37);
            buttonSave.Text = "Save";
            buttonSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            buttonCancel.Image = DalbeZo.Properties.Resources.cross;
            buttonCancel.Location = new Point(210, 372);
            buttonCancel.Size = new Size(82, 37);
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // CropPlanting_AddTypedWorkOrder_View
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.AddRange(new Control[] { labelTitle, labelCreatedBy, textBoxCreatedBy, labelDateCreated, textBoxDateCreated, buttonEditDateCreated, labelOperationType, comboBoxOperationType, labelWindowType, comboBoxWindowType, labelWindowStart, dateTimePickerWindowStart, labelWindowEnd, dateTimePickerWindowEnd, labelWindowDetails, comboBoxWindowDetails, labelPriority, comboBoxPriority, labelAcres, textBoxAcres, labelNotes, textBoxNotes, radioButtonApproveNow, radioButtonApproveLater, buttonSave, buttonCancel });
            Name = "CropPlanting_AddTypedWorkOrder_View";
            Size = new Size(520, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Harvest job: returns to the Harvesting list and opens the harvest work order editor after a
    /// save.
    /// </summary>
    public class CropPlanting_AddHarvestWorkOrder_View : CropPlanting_AddTypedWorkOrder_View
    {
        public CropPlanting_AddHarvestWorkOrder_View() : base("New Harvest Job") { }

        protected override CropPlanting_View_SubScreenType ListScreen => CropPlanting_View_SubScreenType.Harvesting;

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditHarvestWorkOrder;

        protected override void SetWorkOrderKind(FieldWorkOrder fieldWorkOrder)
        {
            fieldWorkOrder.IsHarvestWorkOrder = true;
        }

        protected override List<string> OperationTypes(DBInfo dbinfo)
        {
            // Only the descriptions are kept; the chosen description is what gets stored as
            // HarvestOperationType.
            return Common.HarvestOperationTypes(dbinfo).ConvertAll(type => type.Description);
        }

        protected override void SaveOperationType(FieldWorkOrder fieldWorkOrder, string operationType)
        {
            // The row is linked by FieldWorkOrderID, so it can be written only after the work
            // order itself is saved.
            new FieldWorkOrderHarvest(fieldWorkOrder.DBInfo)
            {
                FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID,
                HarvestOperationType = operationType
            }.Save();
        }
    }

    /// <summary>
    /// Field work job: returns to the field works list and opens the field work order editor after
    /// a save.
    /// </summary>
    public class CropPlanting_AddFieldWorkOrderFieldWork_View : CropPlanting_AddTypedWorkOrder_View
    {
        public CropPlanting_AddFieldWorkOrderFieldWork_View() : base("New Field Work Job") { }

        protected override CropPlanting_View_SubScreenType ListScreen => CropPlanting_View_SubScreenType.FieldOperationFieldWorks;

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork;

        protected override void SetWorkOrderKind(FieldWorkOrder fieldWorkOrder)
        {
            fieldWorkOrder.IsFieldWorkWorkOrder = true;
        }

        protected override List<string> OperationTypes(DBInfo dbinfo)
        {
            // Only the descriptions are kept; the chosen one is stored as FieldWorkType.
            return Common.FieldWorkTypes(dbinfo).ConvertAll(type => type.Description);
        }

        protected override void SaveOperationType(FieldWorkOrder fieldWorkOrder, string operationType)
        {
            // Linked through the saved work order's ID, just as the harvest row is.
            new FieldWorkOrderFieldWork(fieldWorkOrder.DBInfo)
            {
                FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID,
                FieldWorkType = operationType
            }.Save();
        }
    }
}
