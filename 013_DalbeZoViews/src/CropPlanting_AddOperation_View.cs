/*
 * Enters an operation that departed from its work order. RefreshData builds an unsaved
 * FieldOperation from the navigation state's farm contact, crop planting and work order, copies
 * the work order's acres, field and field region into it, and has the subclass list the work order
 * rows the operation will receive. The date buttons change the operation's timestamps directly
 * through a picker dialog, but acres and notes are read from the text boxes only when saving. Save
 * writes the operation, copies the work order's recommended items onto it with the entered acres,
 * optionally marks the work order completed, stores the new operation ID in the navigation state
 * and opens the subclass's operation screen. Until Save or Cancel clears the unsaved flag,
 * OkToLeave prompts on any other exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// A work order done with changes, as the field work's new operation screen records it: the
    /// operation's start and end, acres and notes are entered here, and Save writes the operation
    /// with the work order's own rows (products, fertilizers and blends, or the harvest) copied
    /// onto it, then opens the operation so those rows can be changed. Each job kind names its
    /// screens and copies its rows.
    /// </summary>
    public abstract class CropPlanting_AddOperation_View : CropPlanting_UserControl
    {
        private CropRecordsApp _App;
        /// <summary>
        /// Rebuilt by every RefreshData, so a refresh discards timestamp changes made with the
        /// picker dialogs.
        /// </summary>
        private FieldOperation fieldoperation;

        /// <summary>
        /// Starts true and is only cleared by Save or Cancel, so leaving any other way prompts.
        /// </summary>
        private bool _UnsavedChangesExist = true;

        private Label labelTitle;
        private Label labelCreatedBy;
        private TextBox textBoxCreatedBy;
        private Label labelStart;
        private TextBox textBoxStartTimeStamp;
        private Button buttonEditStartDate;
        private Label labelEnd;
        private TextBox textBoxEndTimeStamp;
        private Button buttonEditEndDate;
        private Label labelAcres;
        private TextBox textBoxAcres;
        private Label labelNotes;
        private TextBox textBoxNotes;
        private Label labelWorkOrderItems;
        private ListView listViewWorkOrderItems;
        private CheckBox checkBoxJobComplete;
        private Button buttonSave;
        private Button buttonCancel;

        protected abstract CropPlanting_View_SubScreenType WorkOrderScreen { get; }

        protected abstract CropPlanting_View_SubScreenType OperationScreen { get; }

        /// <summary>
        /// One list line (and a rate or type beside it) per work order row the operation gets.
        /// </summary>
        protected abstract void ListWorkOrderItems(FieldWorkOrder fieldWorkOrder, ListView listView);

        protected CropPlanting_AddOperation_View(string title)
        {
            InitializeComponent();
            labelTitle.Text = title;
        }

        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
            return true;
        }

        /// <summary>
        /// Returns whether navigation away may go ahead.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            if (_UnsavedChangesExist == false)
            {
                return true;
            }
            // When leaving is optional the user may stay; OK abandons the unsaved operation.
            if (RequireClose == false)
            {
                return MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK;
            }
            // When closing is required, leaving always goes ahead: Yes saves first, and No
            // discards the operation.
            if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Unlike Save, this path neither clears _UnsavedChangesExist nor opens the
                // operation screen.
                CreateNewOperation();
            }
            return true;
        }

        /// <summary>
        /// A new operation is built on each refresh from the selected work order, with its acres.
        /// </summary>
        public override void RefreshData()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            fieldoperation = new FieldOperation(dbinfo);
            fieldoperation.FarmContactID = _App.NavigationState.FarmContactID;
            fieldoperation.CropPlantingID = _App.NavigationState.CropPlantingID;
            fieldoperation.FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

            listViewWorkOrderItems.Items.Clear();
            // With no work order selected, the operation keeps its constructor defaults for acres,
            // field and region, and the list stays empty.
            if (fieldoperation.FieldWorkOrderID != Guid.Empty)
            {
                // Reached through the operation's FieldWorkOrder property after its
                // FieldWorkOrderID has just been set.
                FieldWorkOrder workorder = fieldoperation.FieldWorkOrder;
                fieldoperation.Acres = workorder.Acres;
                fieldoperation.FieldID = workorder.FieldID;
                fieldoperation.FieldRegionID = workorder.FieldRegionID;
                ListWorkOrderItems(workorder, listViewWorkOrderItems);
            }

            // Any change to this box reaches fieldoperation only in CreateNewOperation.
            textBoxAcres.Text = fieldoperation.Acres.ToString();
            // The creator shown is the farm contact assigned above.
            textBoxCreatedBy.Text = fieldoperation.FarmContact.Contact.FullName;
            ShowTimeStamps();
        }

        private void ShowTimeStamps()
        {
            // Each timestamp is converted with ToLocalTime for display only; the pickers receive
            // the stored value together with the local time zone.
            DateTime start = fieldoperation.StartTimeStamp.ToLocalTime();
            textBoxStartTimeStamp.Text = start.ToLongDateString() + " " + start.ToLongTimeString();
            DateTime end = fieldoperation.EndTimeStamp.ToLocalTime();
            textBoxEndTimeStamp.Text = end.ToLongDateString() + " " + end.ToLongTimeString();
        }

        private void CreateNewOperation()
        {
            // A blank or unparsable entry saves as zero acres.
            double.TryParse(textBoxAcres.Text, out double acres);
            fieldoperation.Acres = acres;
            fieldoperation.Notes = textBoxNotes.Text;
            // The operation is saved first so its FieldOperationID exists before its rows.
            fieldoperation.Save();

            // The work order is fetched through the saved operation after Save.
            FieldWorkOrder workorder = fieldoperation.FieldWorkOrder;
            // The entered acres, not the work order's acres, go to the copy, so typing 40 for an
            // 80-acre order copies with 40.
            workorder.CopyRecommendedItems(fieldoperation, acres);

            // An unchecked box leaves the work order's completion unchanged.
            if (checkBoxJobComplete.Checked)
            {
                FieldWorkOrder_Manager.SetCompleted(workorder);
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            CreateNewOperation();
            _UnsavedChangesExist = false;
            // Storing the new ID makes the operation screen open on the operation just saved,
            // where the copied rows can be changed.
            _App.NavigationState.FieldOperationID = fieldoperation.FieldOperationID;
            _App.Display_CropPlanting_View(OperationScreen.ToString());
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cleared before navigating, so any OkToLeave check made while leaving returns true
            // without a prompt.
            _UnsavedChangesExist = false;
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
        }

        private void buttonEditStartDate_Click(object sender, EventArgs e)
        {
            DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();
            dialog.SetDate(fieldoperation.StartTimeStamp, TimeZoneInfo.Local);
            if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                // Stored as the dialog returns it; ShowTimeStamps then shows it again in local
                // time.
                fieldoperation.StartTimeStamp = dialog.SelectedDate;
                ShowTimeStamps();
            }
        }

        private void buttonEditEndDate_Click(object sender, EventArgs e)
        {
            DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();
            dialog.SetDate(fieldoperation.EndTimeStamp, TimeZoneInfo.Local);
            if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                fieldoperation.EndTimeStamp = dialog.SelectedDate;
                ShowTimeStamps();
            }
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            labelCreatedBy = new Label();
            textBoxCreatedBy = new TextBox();
            labelStart = new Label();
            textBoxStartTimeStamp = new TextBox();
            buttonEditStartDate = new Button();
            labelEnd = new Label();
            textBoxEndTimeStamp = new TextBox();
            buttonEditEndDate = new Button();
            labelAcres = new Label();
            textBoxAcres = new TextBox();
            labelNotes = new Label();
            textBoxNotes = new TextBox();
            labelWorkOrderItems = new Label();
            listViewWorkOrderItems = new ListView();
            checkBoxJobComplete = new CheckBox();
            buttonSave = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTitle.Location = new Point(12, 12);
            labelTitle.Name = "labelTitle";
            // 
            // labels and boxes
            // 
            labelCreatedBy.AutoSize = true;
            labelCreatedBy.Location = new Point(12, 45);
            labelCreatedBy.Text = "Created By";
            textBoxCreatedBy.Location = new Point(120, 42);
            textBoxCreatedBy.ReadOnly = true;
            textBoxCreatedBy.Size = new Size(300, 20);
            labelStart.AutoSize = true;
            labelStart.Location = new Point(12, 71);
            labelStart.Text = "Start";
            textBoxStartTimeStamp.Location = new Point(120, 68);
            textBoxStartTimeStamp.ReadOnly = true;
            textBoxStartTimeStamp.Size = new Size(300, 20);
            buttonEditStartDate.Location = new Point(426, 66);
            buttonEditStartDate.Size = new Size(60, 23);
            buttonEditStartDate.Text = "Edit";
            buttonEditStartDate.Click += new EventHandler(buttonEditStartDate_Click);
            labelEnd.AutoSize = true;
            labelEnd.Location = new Point(12, 97);
            labelEnd.Text = "End";
            textBoxEndTimeStamp.Location = new Point(120, 94);
            textBoxEndTimeStamp.ReadOnly = true;
            textBoxEndTimeStamp.Size = new Size(300, 20);
            buttonEditEndDate.Location = new Point(426, 92);
            buttonEditEndDate.Size = new Size(60, 23);
            buttonEditEndDate.Text = "Edit";
            buttonEditEndDate.Click += new EventHandler(buttonEditEndDate_Click);
            labelAcres.AutoSize = true;
            labelAcres.Location = new Point(12, 123);
            labelAcres.Text = "Acres";
            textBoxAcres.Location = new Point(120, 120);
            textBoxAcres.Size = new Size(100, 20);
            labelNotes.AutoSize = true;
            labelNotes.Location = new Point(12, 149);
            labelNotes.Text = "Notes";
            textBoxNotes.Location = new Point(120, 146);
            textBoxNotes.Multiline = true;
            textBoxNotes.Size = new Size(366, 60);
            labelWorkOrderItems.AutoSize = true;
            labelWorkOrderItems.Location = new Point(12, 215);
            labelWorkOrderItems.Text = "From the work order";
            // 
            // listViewWorkOrderItems
            // 
            listViewWorkOrderItems.Columns.Add("Item", 250);
            listViewWorkOrderItems.Columns.Add("Rate", 150);
            listViewWorkOrderItems.FullRowSelect = true;
            listViewWorkOrderItems.Location = new Point(120, 212);
            listViewWorkOrderItems.Name = "listViewWorkOrderItems";
            listViewWorkOrderItems.Size = new Size(366, 120);
            listViewWorkOrderItems.UseCompatibleStateImageBehavior = false;
            listViewWorkOrderItems.View = View.Details;
            // 
            // checkBoxJobComplete
            // 
            checkBoxJobComplete.AutoSize = true;
            checkBoxJobComplete.Location = new Point(120, 340);
            checkBoxJobComplete.Text = "Job Is Complete";
            // 
            // buttonSave, buttonCancel
            // 
            buttonSave.Image = DalbeZo.Properties.Resources.disk;
            buttonSave.Location = new Point(120, 370);
            buttonSave.Size = new Size(82, 37);
            buttonSave.Text = "Save";
            buttonSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            buttonCancel.Image = DalbeZo.Properties.Resources.cross;
            buttonCancel.Location = new Point(210, 370);
            buttonCancel.Size = new Size(82, 37);
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // CropPlanting_AddOperation_View
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.AddRange(new Control[] { labelTitle, labelCreatedBy, textBoxCreatedBy, labelStart, textBoxStartTimeStamp, buttonEditStartDate, labelEnd, textBoxEndTimeStamp, buttonEditEndDate, labelAcres, textBoxAcres, labelNotes, textBoxNotes, labelWorkOrderItems, listViewWorkOrderItems, checkBoxJobComplete, buttonSave, buttonCancel });
            Name = "CropPlanting_AddOperation_View";
            Size = new Size(520, 420);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public class CropPlanting_AddSprayApplication_View : CropPlanting_AddOperation_View
    {
        public CropPlanting_AddSprayApplication_View() : base("Add Spray Application") { }

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditSprayWorkOrder;

        protected override CropPlanting_View_SubScreenType OperationScreen => CropPlanting_View_SubScreenType.EditSprayApplication;

        /// <summary>
        /// Each product gives one line: the herbicide name, then the rate followed by a space and
        /// the rate type, so a rate of 1.5 shows as "1.5 " plus the rate type.
        /// </summary>
        protected override void ListWorkOrderItems(FieldWorkOrder fieldWorkOrder, ListView listView)
        {
            foreach (FieldWorkOrderProduct product in FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldWorkOrder))
            {
                listView.Items.Add(new ListViewItem(new[] { product.HerbicideName, product.Rate + " " + product.RateType }));
            }
        }
    }

    public class CropPlanting_AddFertilizerApplication_View : CropPlanting_AddOperation_View
    {
        public CropPlanting_AddFertilizerApplication_View() : base("Add Fertilizer Application") { }

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditFertilizerWorkOrder;

        protected override CropPlanting_View_SubScreenType OperationScreen => CropPlanting_View_SubScreenType.EditFertilizerApplication;

        /// <summary>
        /// All fertilizers are listed before all blends, one line each, with the rate followed by
        /// its rate unit.
        /// </summary>
        protected override void ListWorkOrderItems(FieldWorkOrder fieldWorkOrder, ListView listView)
        {
            foreach (FieldWorkOrderFertilizer fertilizer in FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldWorkOrder))
            {
                listView.Items.Add(new ListViewItem(new[] { fertilizer.Fertilizer.FertilizerName, fertilizer.Rate + " " + fertilizer.RateUnit }));
            }
            foreach (FieldWorkOrderBlend blend in FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldWorkOrder))
            {
                listView.Items.Add(new ListViewItem(new[] { blend.Blend.Description, blend.Rate + " " + blend.RateUnit }));
            }
        }
    }

    public class CropPlanting_AddHarvestOperation_View : CropPlanting_AddOperation_View
    {
        public CropPlanting_AddHarvestOperation_View() : base("Add Harvest Operation") { }

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditHarvestWorkOrder;

        protected override CropPlanting_View_SubScreenType OperationScreen => CropPlanting_View_SubScreenType.EditHarvestOperation;

        /// <summary>
        /// Harvest rows fill only the Item column and leave Rate blank.
        /// </summary>
        protected override void ListWorkOrderItems(FieldWorkOrder fieldWorkOrder, ListView listView)
        {
            foreach (FieldWorkOrderHarvest harvest in FieldWorkOrder_Manager.FieldWorkOrderHarvests(fieldWorkOrder))
            {
                listView.Items.Add(new ListViewItem(new[] { harvest.HarvestOperationType, "" }));
            }
        }
    }
}
