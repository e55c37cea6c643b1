/*
 * Records how the currently selected work order was carried out, for spray, fertilizer and harvest
 * jobs. The abstract base builds the four buttons, joining each subclass's verb into three of the
 * captions. Each subclass supplies the work order screen to return to and the new operation screen
 * to open. SetAPP must run before anything else, because it stores the App and then calls
 * RefreshData, which reads the work order ID from the navigation state to decide which of the
 * first two buttons is enabled. The two "as recommended" buttons write through the database layer
 * and return to the work order screen, while "with changes" only navigates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Records how a work order was done, as the seed and field work menus do: the whole job as
    /// recommended, the remaining acres as recommended (once some operation is recorded), or with
    /// changes on the new operation screen. Each job kind names its work order screen, its new
    /// operation screen and its verb.
    /// </summary>
    public abstract class CropPlanting_AddOperationMenu_View : CropPlanting_UserControl
    {
        /// <summary>
        /// Set only by SetAPP; RefreshData and every click handler read the navigation state
        /// through it, so none of them can run before SetAPP.
        /// </summary>
        private CropRecordsApp _App;
        private Label labelAddOperation;
        private Button buttonAsRecommended;
        private Button buttonRemainingAcres;
        private Button buttonWithChanges;
        private Button buttonCancel;

        /// <summary>
        /// The screen shown after recording, on Cancel and on Up; its enum name is passed as the
        /// screen key.
        /// </summary>
        protected abstract CropPlanting_View_SubScreenType WorkOrderScreen { get; }

        protected abstract CropPlanting_View_SubScreenType NewOperationScreen { get; }

        /// <summary>
        /// The title goes to the heading label, and the verb starts three captions: "Sprayed" gives
        /// "Sprayed Job As Recommended", "Sprayed Remaining Acres" and "Sprayed With Changes".
        /// Cancel keeps its fixed caption.
        /// </summary>
        protected CropPlanting_AddOperationMenu_View(string title, string verb)
        {
            InitializeComponent();
            labelAddOperation.Text = title;
            buttonAsRecommended.Text = verb + " Job As Recommended";
            buttonRemainingAcres.Text = verb + " Remaining Acres";
            buttonWithChanges.Text = verb + " With Changes";
        }

        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        public override bool UpButtonPressed()
        {
            // The navigation state is saved only on this upward exit; the button handlers below
            // navigate without saving it.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
            return true;
        }

        /// <summary>
        /// With no operation recorded yet only "as recommended" is offered; once one exists only
        /// "remaining acres" is, so the whole job is never recorded twice.
        /// </summary>
        public override void RefreshData()
        {
            FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
            // With 0 operations only the as-recommended button is enabled; with 2 operations only
            // the remaining-acres button is.
            bool noOperations = FieldWorkOrder_Manager.FieldOperations(fieldWorkOrder).Count <= 0;
            buttonAsRecommended.Enabled = noOperations;
            buttonRemainingAcres.Enabled = !noOperations;
        }

        private void buttonAsRecommended_Click(object sender, EventArgs e)
        {
            // The work order is loaded again on each click rather than kept from RefreshData, so
            // it follows the ID currently in the navigation state.
            FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
            // The whole job is recorded under the navigation state's farm contact.
            fieldWorkOrder.CompletedWorkOrderAsRecommended(_App.NavigationState.FarmContactID, Guid.Empty);
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
        }

        private void buttonRemainingAcres_Click(object sender, EventArgs e)
        {
            FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
            // This is reachable only once an operation exists, because RefreshData disables the
            // button otherwise.
            FieldWorkOrder_Manager.CompletedWorkOrderRemainingAcresAsRecommended(fieldWorkOrder, _App.NavigationState.FarmContactID);
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
        }

        private void buttonWithChanges_Click(object sender, EventArgs e)
        {
            // Nothing is saved here; the changed work is entered on the new operation screen.
            _App.Display_CropPlanting_View(NewOperationScreen.ToString());
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Returns without writing anything.
            _App.Display_CropPlanting_View(WorkOrderScreen.ToString());
        }

        private void InitializeComponent()
        {
            labelAddOperation = new Label();
            buttonAsRecommended = new Button();
            buttonRemainingAcres = new Button();
            buttonWithChanges = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelAddOperation
            // 
            labelAddOperation.AutoSize = true;
            labelAddOperation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelAddOperation.Location = new Point(83, 19);
            labelAddOperation.Name = "labelAddOperation";
            // 
            // buttonAsRecommended
            // 
            buttonAsRecommended.Location = new Point(31, 54);
            buttonAsRecommended.Name = "buttonAsRecommended";
            buttonAsRecommended.Size = new Size(218, 62);
            buttonAsRecommended.TabIndex = 0;
            buttonAsRecommended.Click += new EventHandler(buttonAsRecommended_Click);
            // 
            // buttonRemainingAcres
            // 
            buttonRemainingAcres.Location = new Point(31, 122);
            buttonRemainingAcres.Name = "buttonRemainingAcres";
            buttonRemainingAcres.Size = new Size(218, 62);
            buttonRemainingAcres.TabIndex = 1;
            buttonRemainingAcres.Click += new EventHandler(buttonRemainingAcres_Click);
            // 
            // buttonWithChanges
            // 
            buttonWithChanges.Location = new Point(31, 190);
            buttonWithChanges.Name = "buttonWithChanges";
            buttonWithChanges.Size = new Size(218, 62);
            buttonWithChanges.TabIndex = 2;
            buttonWithChanges.Click += new EventHandler(buttonWithChanges_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(31, 258);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(218, 62);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // CropPlanting_AddOperationMenu_View
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(labelAddOperation);
            Controls.Add(buttonAsRecommended);
            Controls.Add(buttonRemainingAcres);
            Controls.Add(buttonWithChanges);
            Controls.Add(buttonCancel);
            Name = "CropPlanting_AddOperationMenu_View";
            Size = new Size(357, 386);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// For spray jobs, the menu returns to the spray work order editor and opens the new spray
    /// application screen for changed work.
    /// </summary>
    public class CropPlanting_AddSprayApplicationMenu_View : CropPlanting_AddOperationMenu_View
    {
        public CropPlanting_AddSprayApplicationMenu_View() : base("Add Spray Application", "Sprayed") { }

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditSprayWorkOrder;

        protected override CropPlanting_View_SubScreenType NewOperationScreen => CropPlanting_View_SubScreenType.NewSprayApplication;
    }

    /// <summary>
    /// For fertilizer jobs, the same menu uses the fertilizer work order and application screens.
    /// </summary>
    public class CropPlanting_AddFertilizerApplicationMenu_View : CropPlanting_AddOperationMenu_View
    {
        public CropPlanting_AddFertilizerApplicationMenu_View() : base("Add Fertilizer Application", "Fertilized") { }

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditFertilizerWorkOrder;

        protected override CropPlanting_View_SubScreenType NewOperationScreen => CropPlanting_View_SubScreenType.NewFertilizerApplication;
    }

    /// <summary>
    /// For harvest jobs, the same menu uses the harvest work order and operation screens.
    /// </summary>
    public class CropPlanting_AddHarvestOperationMenu_View : CropPlanting_AddOperationMenu_View
    {
        public CropPlanting_AddHarvestOperationMenu_View() : base("Add Harvest Operation", "Harvested") { }

        protected override CropPlanting_View_SubScreenType WorkOrderScreen => CropPlanting_View_SubScreenType.EditHarvestWorkOrder;

        protected override CropPlanting_View_SubScreenType NewOperationScreen => CropPlanting_View_SubScreenType.NewHarvestOperation;
    }
}
