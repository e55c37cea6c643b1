/*
 * Shows the variable rate prescriptions of the field behind the current crop planting in a list,
 * and lets the user add, copy, edit and delete them. SetAPP stores the app object and calls
 * RefreshData. RefreshData reads the navigation state, reloads the field and farm contact, and
 * rebuilds the list with one row per prescription, storing each prescription object in its item's
 * Tag. The add and copy handlers show an add-new dialog, create a prescription, optionally link it
 * to the chosen field work order and apply field defaults, then open the prescription screen and
 * reload the list. Selection changes and the VREnabled flag decide which toolbar buttons are
 * enabled.
 */
#region Namespaces

using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace DalbeZo.Views
{
    /// <summary>
    /// Summary description for CropPlanting_VariableRatePrescriptions_Editor.
    /// </summary>
    public class CropPlanting_VariableRatePrescriptions_Editor : CropPlanting_UserControl
    {
        #region Private Variables
        /// <summary>
        /// Field loaded by RefreshData. The add and copy handlers pass it to the dialog and use it
        /// to look up field defaults.
        /// </summary>
        Field _Field;

        /// <summary>
        /// Copied from the navigation state on each refresh. Add New stores it as the FarmContactID
        /// of the new prescription.
        /// </summary>
        private System.Guid _FarmContactID = System.Guid.Empty;
        /// <summary>
        /// Contact built from _FarmContactID. The copy handlers pass it to CopyAsNew.
        /// </summary>
        private FarmContact _FarmContact;

        /// <summary>
        /// Refreshed from the navigation state by RefreshData. It gates Add New and Delete but not
        /// Edit or double-click.
        /// </summary>
        private bool VREnabled;

        #endregion
        /// <summary>
        /// Set by SetAPP. RefreshData and every handler dereference it, so SetAPP must run before
        /// the control is used.
        /// </summary>
        private CropRecordsApp _App;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Label labelFieldWorkOrders;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeletePrescription;
        private System.Windows.Forms.ListView listViewPrescriptions;
        private System.Windows.Forms.ColumnHeader columnHeaderCreatedBy;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderPrescriptionDate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditPrescription;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeaderPrescriptionFileName;
        private System.Windows.Forms.ToolStripDropDownButton toolStripSplitButtonAddNewPrescription;
        private System.Windows.Forms.ToolStripMenuItem addNewPrescriptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyAsNewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMostRecentAsNewToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeaderCropName;
        private System.Windows.Forms.ColumnHeader columnHeaderCropPlantingDescription;
        private System.Windows.Forms.ColumnHeader columnHeaderPrescriptionType;
        #region Constructors

        /// <summary>
        /// Builds only the designer controls. No data is loaded until SetAPP is called.
        /// </summary>
        public CropPlanting_VariableRatePrescriptions_Editor()
        {
            this.InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Storing the app must come first, because RefreshData reads everything through _App.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// Saves the navigation state before switching to the variable rate view, then returns
        /// true.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_VariableRate_View();
            return true;
        }


        /// <summary>
        /// Rebuilds all cached state and the whole list from the navigation state on every call.
        /// The handlers call it after each add or copy.
        /// </summary>
        public override void RefreshData()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            System.Guid fieldid = _App.NavigationState.FieldID;
            VREnabled = _App.NavigationState.VREnabled;
            System.Guid cropplantingid = _App.NavigationState.CropPlantingID;
            CropPlanting cropPlanting = new CropPlanting(dbinfo, cropplantingid);
            // The planting's field wins over the navigated field. For example, if navigation holds
            // field B but the planting record carries field A, field A's prescriptions are listed.
            // An empty planting FieldID keeps B.
            if (cropPlanting.FieldID != Guid.Empty)
                fieldid = cropPlanting.FieldID;
            _Field = new Field(dbinfo, fieldid);
            _FarmContactID = _App.NavigationState.FarmContactID;
            _FarmContact = new FarmContact(dbinfo, _FarmContactID);

            // The list is cleared before the existence check, so a field missing from the database
            // leaves an empty, disabled list instead of stale rows.
            listViewPrescriptions.Items.Clear();

            // This also turns Edit and Delete off, since clearing the items removed any selection.
            EnableDisableControls(_Field.ExistsInDatabase);

            if (_Field.ExistsInDatabase)
            {
                List<VariableRatePrescription> prescriptions = FieldManager.VariableRatePrescriptions(_Field);
                foreach (var prescription in prescriptions)
                {
                    // The stored date is converted to local time and shown as a long date in the
                    // first column.
                    DateTime dt = prescription.PrescriptionDate.ToLocalTime();
                    ListViewItem item = new ListViewItem(dt.ToLongDateString());
                    // The handlers read the selected prescription back from this Tag.
                    item.Tag = prescription;

                    // Any type starting with "VR Fungicide" is shown as Fungicide. Every other
                    // value is shown as Standard.
                    string typeString = prescription.PrescriptionType.StartsWith("VR Fungicide") ? "Fungicide" : "Standard";


                    // Sub-items must follow the column order set in InitializeComponent: Type,
                    // Filename, Created By, Status, Crop, Planting Description. The Status column
                    // is always left blank.
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, typeString));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, prescription.PrescriptionFileName));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, prescription.FarmContact.Contact.FullName));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, ""));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, prescription.CropPlanting.CropsAndVarietiesPlantedString()));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, prescription.CropPlanting.PlantingDescription));

                    listViewPrescriptions.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Add New needs both an existing field and VREnabled. Edit and Delete start disabled until
        /// a selection event turns them on.
        /// </summary>
        private void EnableDisableControls(bool Enable)
        {
            this.toolStripSplitButtonAddNewPrescription.Enabled = Enable && VREnabled;
            this.toolStripButtonEditPrescription.Enabled = false;
            this.toolStripButtonDeletePrescription.Enabled = false;
            this.listViewPrescriptions.Enabled = Enable;
        }

        private void toolStripButtonAddFieldWorkOrder_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the first selected prescription, using the device user and farm from the
        /// navigation state. Nothing happens when nothing is selected. The designer wires this
        /// through an async lambda.
        /// </summary>
        private async System.Threading.Tasks.Task listViewPrescriptions_DoubleClick(object sender, EventArgs e)
        {
            if (listViewPrescriptions.SelectedItems.Count > 0)
            {
                VariableRatePrescription prescription = (VariableRatePrescription)listViewPrescriptions.SelectedItems[0].Tag;

                await _App.DisplayVariableRatePrescriptionScreen(prescription, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
            }
        }

        /// <summary>
        /// Edit follows the same path as double-clicking a row.
        /// </summary>
        private async System.Threading.Tasks.Task toolStripButtonEditPrescription_Click(object sender, EventArgs e)
        {
            await listViewPrescriptions_DoubleClick(sender, e);
        }

        /// <summary>
        /// Any selection enables Edit. Delete also requires VREnabled.
        /// </summary>
        private void listViewPrescriptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableEdit = false;
            bool enableDelete = false;

            if (listViewPrescriptions.SelectedItems.Count > 0)
            {
                enableEdit = true;
                enableDelete = true;
                VariableRatePrescription prescription = (VariableRatePrescription)listViewPrescriptions.SelectedItems[0].Tag;
            }

            this.toolStripButtonEditPrescription.Enabled = enableEdit;
            this.toolStripButtonDeletePrescription.Enabled = enableDelete && VREnabled;
        }

        /// <summary>
        /// Asks for confirmation, then deletes the first selected prescription.
        /// </summary>
        private void toolStripButtonDeletePrescription_Click(object sender, EventArgs e)
        {
            if (listViewPrescriptions.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(_App.MainForm, "Are you sure you want to delete this prescription?", "Confirm Delete?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ListViewItem item = listViewPrescriptions.SelectedItems[0];
                    VariableRatePrescription prescription = (VariableRatePrescription)item.Tag;
                    // The linked work order is read while the prescription still holds its link,
                    // before Delete runs.
                    FieldWorkOrder workorder = null;
                    if (prescription.FieldWorkOrderID != Guid.Empty)
                        workorder = prescription.FieldWorkOrder;

                    prescription.Delete();
                    // The variable rate flag is cleared and saved only when all of these hold: the
                    // deleted prescription was the last one on the order, the order was flagged
                    // variable rate, and it is a fertilizer or seed order. For example, a seed
                    // order that loses its only prescription is reset. An order that keeps one
                    // prescription is left as is.
                    if (workorder != null && FieldWorkOrder_Manager.VariableRatePrescriptions(workorder).Count == 0 && workorder.IsVariableRateWorkOrder)
                    {
                        if (workorder.IsFertilizerWorkOrder || workorder.IsSeedWorkOrder)
                        {
                            workorder.IsVariableRateWorkOrder = false;
                            workorder.Save();
                        }
                    }
                    // Only this row is removed. No full refresh happens here.
                    listViewPrescriptions.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// The dialog chooses a crop planting and, optionally, a field work order. On OK, a new
        /// prescription is built from the field, the planting, the planting's crop year and the
        /// farm contact.
        /// </summary>
        private async System.Threading.Tasks.Task addNewPrescriptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (CropPlanting_VariableRatePrescription_AddNew_Dialog addnew_dialog = new CropPlanting_VariableRatePrescription_AddNew_Dialog())
            {
                addnew_dialog.SetField(_App, _Field);
                if (addnew_dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    VariableRatePrescription newPrescription = new VariableRatePrescription(_App.NavigationState.dbinfo);
                    newPrescription.FieldID = _Field.FieldID;
                    newPrescription.CropPlantingID = addnew_dialog.SelectedCropPlanting.CropPlantingID;
                    newPrescription.NPKSTotalsCropYear = addnew_dialog.SelectedCropPlanting.CropYear;
                    newPrescription.FarmContactID = _FarmContactID;
                    // The prescription is saved before it is linked to a work order or given
                    // defaults.
                    newPrescription.Save();
                    if (addnew_dialog.SelectedFieldWorkOrder != null)
                    {
                        FieldWorkOrder_Manager.AddVariableRatePrescription(addnew_dialog.SelectedFieldWorkOrder, newPrescription);
                    }
                    FieldVRDefault fieldVRDefaults = FieldManager.FieldVRDefault(_Field);
                    // The prompt appears only when the field has a defaults record. Answering No
                    // keeps the prescription without default area and map.
                    if (fieldVRDefaults.ExistsInDatabase && System.Windows.Forms.MessageBox.Show("Use default area and map? ", "Use defaults?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        VariableRatePrescription_Manager.ApplyFieldDefaults(newPrescription, fieldVRDefaults);
                    }
                    await _App.DisplayVariableRatePrescriptionScreen(newPrescription, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
                    RefreshData();
                }
            }
            // This runs on every path, including Cancel. After OK, the list is reloaded twice.
            this.RefreshData();
        }

        /// <summary>
        /// Needs a selected row. With no selection, no dialog is shown and nothing is refreshed.
        /// </summary>
        private async System.Threading.Tasks.Task copyAsNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewPrescriptions.SelectedItems.Count > 0)
            {
                VariableRatePrescription prescription = (VariableRatePrescription)listViewPrescriptions.SelectedItems[0].Tag;
                using (CropPlanting_VariableRatePrescription_AddNew_Dialog addnew_dialog = new CropPlanting_VariableRatePrescription_AddNew_Dialog())
                {
                    addnew_dialog.SetField(_App, _Field);
                    if (addnew_dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                    {
                        FieldVRDefault fieldVRDefaults = FieldManager.FieldVRDefault(_Field);
                        // Copies the selected prescription onto the planting chosen in the dialog,
                        // with _FarmContact as the contact.
                        VariableRatePrescription copyPrescription = VariableRatePrescription_Manager.CopyAsNew(prescription, addnew_dialog.SelectedCropPlanting, _FarmContact);

                        // The comparison against field defaults is made on the source
                        // prescription. The user is asked only when the acres or map differ.
                        if (!VariableRatePrescription_Manager.AcresAndMapSameAsDefaultOrDefaultIsBlank(prescription, fieldVRDefaults))
                        {
                            if (MessageBox.Show("Acres or map do not match defaults for field! Should new prescription use the field default values? ", "Warning!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                VariableRatePrescription_Manager.ApplyFieldDefaults(copyPrescription, fieldVRDefaults);
                            }
                        }

                        if (addnew_dialog.SelectedFieldWorkOrder != null)
                        {
                            FieldWorkOrder_Manager.AddVariableRatePrescription(addnew_dialog.SelectedFieldWorkOrder, copyPrescription);
                        }
                        await _App.DisplayVariableRatePrescriptionScreen(copyPrescription, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
                        RefreshData();
                    }
                }
                RefreshData();
            }
        }

        /// <summary>
        /// The dialog's chosen planting and work order decide the target. The source is taken from
        /// existing prescriptions.
        /// </summary>
        private async System.Threading.Tasks.Task copyMostRecentAsNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (CropPlanting_VariableRatePrescription_AddNew_Dialog addnew_dialog = new CropPlanting_VariableRatePrescription_AddNew_Dialog())
            {
                addnew_dialog.SetField(_App, _Field);
                if (addnew_dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    VariableRatePrescription prescription = null;
                    // The first entry of the planting's own list is preferred. Only when that list
                    // is empty is the first entry of the field's list used.
                    List<VariableRatePrescription> prescriptions = CropPlantingManager.VariableRatePrescriptions(addnew_dialog.SelectedCropPlanting, true); 
                    if (prescriptions.Count > 0)
                    {
                        prescription = prescriptions[0]; 
                    }
                    else
                    {
                        prescriptions = FieldManager.VariableRatePrescriptions(_Field);
                        if (prescriptions.Count > 0)
                        {
                            prescription = prescriptions[0];
                        }
                    }
                    // When both lists are empty, nothing is created even though the dialog
                    // returned OK. The list is only reloaded.
                    if (prescription != null)
                    {
                        VariableRatePrescription copyPrescription = VariableRatePrescription_Manager.CopyAsNew(prescription, addnew_dialog.SelectedCropPlanting, _FarmContact);
                        FieldVRDefault fieldVRDefaults = FieldManager.FieldVRDefault(_Field);
                        // Here the copy, not the source, is compared with the field defaults
                        // before the user is asked.
                        if (!VariableRatePrescription_Manager.AcresAndMapSameAsDefaultOrDefaultIsBlank(copyPrescription, fieldVRDefaults))
                        {
                            if (MessageBox.Show("Area and map do not match defaults for field! Should new prescription use the field default values? ", "Warning!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                VariableRatePrescription_Manager.ApplyFieldDefaults(copyPrescription, fieldVRDefaults);
                            }
                        }

                        if (addnew_dialog.SelectedFieldWorkOrder != null)
                        {
                            FieldWorkOrder_Manager.AddVariableRatePrescription(addnew_dialog.SelectedFieldWorkOrder, copyPrescription);
                        }
                        await _App.DisplayVariableRatePrescriptionScreen(copyPrescription, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
                        RefreshData();
                    }
                }
            }
            this.RefreshData();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose. base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Open Jobs", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Completed", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Cancelled", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_VariableRatePrescriptions_Editor));
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.labelFieldWorkOrders = new System.Windows.Forms.Label();
            this.listViewPrescriptions = new System.Windows.Forms.ListView();
            this.columnHeaderPrescriptionDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrescriptionFileName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCropName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCropPlantingDescription = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonAddNewPrescription = new System.Windows.Forms.ToolStripDropDownButton();
            this.addNewPrescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAsNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMostRecentAsNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonEditPrescription = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeletePrescription = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeaderPrescriptionType = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
            this.splitContainerTopBottom.Panel1.SuspendLayout();
            this.splitContainerTopBottom.Panel2.SuspendLayout();
            this.splitContainerTopBottom.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerTopBottom
            // 
            this.splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTopBottom.IsSplitterFixed = true;
            this.splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopBottom.Name = "splitContainerTopBottom";
            this.splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTopBottom.Panel1
            // 
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelFieldWorkOrders);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listViewPrescriptions);
            this.splitContainerTopBottom.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.SplitterDistance = 25;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // labelFieldWorkOrders
            // 
            this.labelFieldWorkOrders.AutoSize = true;
            this.labelFieldWorkOrders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldWorkOrders.Location = new System.Drawing.Point(5, 5);
            this.labelFieldWorkOrders.Name = "labelFieldWorkOrders";
            this.labelFieldWorkOrders.Size = new System.Drawing.Size(161, 13);
            this.labelFieldWorkOrders.TabIndex = 0;
            this.labelFieldWorkOrders.Text = "Variable Rate Prescriptions";
            // 
            // listViewPrescriptions
            // 
            this.listViewPrescriptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPrescriptionDate,
            this.columnHeaderPrescriptionType,
            this.columnHeaderPrescriptionFileName,
            this.columnHeaderCreatedBy,
            this.columnHeaderStatus,
            this.columnHeaderCropName,
            this.columnHeaderCropPlantingDescription});
            this.listViewPrescriptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPrescriptions.FullRowSelect = true;
            listViewGroup1.Header = "Open Jobs";
            listViewGroup1.Name = "listViewGroupOpen";
            listViewGroup2.Header = "Completed";
            listViewGroup2.Name = "listViewGroupCompleted";
            listViewGroup3.Header = "Cancelled";
            listViewGroup3.Name = "listViewGroupCancelled";
            this.listViewPrescriptions.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            this.listViewPrescriptions.Location = new System.Drawing.Point(0, 25);
            this.listViewPrescriptions.Name = "listViewPrescriptions";
            this.listViewPrescriptions.Size = new System.Drawing.Size(1011, 535);
            this.listViewPrescriptions.TabIndex = 1;
            this.listViewPrescriptions.UseCompatibleStateImageBehavior = false;
            this.listViewPrescriptions.View = System.Windows.Forms.View.Details;
            this.listViewPrescriptions.SelectedIndexChanged += new System.EventHandler(this.listViewPrescriptions_SelectedIndexChanged);
            this.listViewPrescriptions.DoubleClick += async (sender, e) => await this.listViewPrescriptions_DoubleClick(sender, e);
            // 
            // columnHeaderPrescriptionDate
            // 
            this.columnHeaderPrescriptionDate.Text = "Prescription Date";
            this.columnHeaderPrescriptionDate.Width = 160;
            // 
            // columnHeaderPrescriptionFileName
            // 
            this.columnHeaderPrescriptionFileName.Text = "Prescription Filename";
            this.columnHeaderPrescriptionFileName.Width = 220;
            // 
            // columnHeaderCreatedBy
            // 
            this.columnHeaderCreatedBy.Text = "Created By";
            this.columnHeaderCreatedBy.Width = 120;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 200;
            // 
            // columnHeaderCropName
            // 
            this.columnHeaderCropName.Text = "Crop";
            this.columnHeaderCropName.Width = 150;
            // 
            // columnHeaderCropPlantingDescription
            // 
            this.columnHeaderCropPlantingDescription.Text = "Planting Description";
            this.columnHeaderCropPlantingDescription.Width = 120;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonAddNewPrescription,
            this.toolStripButtonEditPrescription,
            this.toolStripButtonDeletePrescription});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1011, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSplitButtonAddNewPrescription
            // 
            this.toolStripSplitButtonAddNewPrescription.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewPrescriptionToolStripMenuItem,
            this.copyAsNewToolStripMenuItem,
            this.copyMostRecentAsNewToolStripMenuItem});
            this.toolStripSplitButtonAddNewPrescription.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripSplitButtonAddNewPrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonAddNewPrescription.Name = "toolStripSplitButtonAddNewPrescription";
            this.toolStripSplitButtonAddNewPrescription.Size = new System.Drawing.Size(85, 22);
            this.toolStripSplitButtonAddNewPrescription.Text = "Add New";
            // 
            // addNewPrescriptionToolStripMenuItem
            // 
            this.addNewPrescriptionToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.plus1;
            this.addNewPrescriptionToolStripMenuItem.Name = "addNewPrescriptionToolStripMenuItem";
            this.addNewPrescriptionToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.addNewPrescriptionToolStripMenuItem.Text = "Add New Prescription";
            this.addNewPrescriptionToolStripMenuItem.Click += async (sender, e) => await this.addNewPrescriptionToolStripMenuItem_Click(sender, e);

            // 
            // copyAsNewToolStripMenuItem
            // 
            this.copyAsNewToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.plus1;
            this.copyAsNewToolStripMenuItem.Name = "copyAsNewToolStripMenuItem";
            this.copyAsNewToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.copyAsNewToolStripMenuItem.Text = "Copy As New";
            this.copyAsNewToolStripMenuItem.Click += async (sender, e) => await this.copyAsNewToolStripMenuItem_Click(sender, e);

            // 
            // copyMostRecentAsNewToolStripMenuItem
            // 
            this.copyMostRecentAsNewToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.plus1;
            this.copyMostRecentAsNewToolStripMenuItem.Name = "copyMostRecentAsNewToolStripMenuItem";
            this.copyMostRecentAsNewToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.copyMostRecentAsNewToolStripMenuItem.Text = "Copy Most Recent As New";
            this.copyMostRecentAsNewToolStripMenuItem.Click += async (sender, e) => await this.copyMostRecentAsNewToolStripMenuItem_Click(sender, e);

            // 
            // toolStripButtonEditPrescription
            // 
            this.toolStripButtonEditPrescription.Image = global::DalbeZo.Properties.Resources.EditText1;
            this.toolStripButtonEditPrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditPrescription.Name = "toolStripButtonEditPrescription";
            this.toolStripButtonEditPrescription.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditPrescription.Text = "Edit";
            this.toolStripButtonEditPrescription.Click += async (sender, e) => await this.toolStripButtonEditPrescription_Click(sender, e);

            // 
            // toolStripButtonDeletePrescription
            // 
            this.toolStripButtonDeletePrescription.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeletePrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeletePrescription.Name = "toolStripButtonDeletePrescription";
            this.toolStripButtonDeletePrescription.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeletePrescription.Text = "Delete";
            this.toolStripButtonDeletePrescription.Click += new System.EventHandler(this.toolStripButtonDeletePrescription_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "EditText1.ico");
            // 
            // columnHeaderPrescriptionType
            // 
            this.columnHeaderPrescriptionType.Text = "Type";
            this.columnHeaderPrescriptionType.Width = 70;
            // 
            // CropPlanting_VariableRatePrescriptions_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_VariableRatePrescriptions_Editor";
            this.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            this.splitContainerTopBottom.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
