/*
 * Shows one variable rate prescription attached to a field work order, as its date and the name of
 * its creator. The view model receives a VariableRatePrescriptionWPFView_TabNavigator through its
 * constructor, which the edit command uses to open the prescription inside the current TabbedView.
 * The delete command shows a modal CropPlanting_Remove_Delete_Dialog. Depending on the option
 * chosen, it then calls FieldWorkOrder_Manager either to delete the prescription or to remove it
 * from the work order, and only when that work order exists in the database. Refresh reloads the
 * prescription and re-runs SetFieldWorkOrderVariableRatePrescription, so that method must have run
 * first.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CropRecordsPCL;
using CropRecordsWPF;
using DalbeZo;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderVariableRatePrescription_View.xaml
    /// </summary>
    public partial class FieldWorkOrderVariableRatePrescription_View : UserControl
    {
        public FieldWorkOrderVariableRatePrescription_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FieldWorkOrderVariableRatePrescription_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplied by the constructor and used only by EditVariableRatePrescriptionAction.
        /// </summary>
        private readonly VariableRatePrescriptionWPFView_TabNavigator _variableRatePrescriptionWPFViewTabNavigator;

        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;

        public VariableRatePrescription VariableRatePrescription { get; set; }
        /// <summary>
        /// ID returns this field, so it is Guid.Empty until the prescription is set.
        /// </summary>
        public Guid VariableRatePrescriptionID = Guid.Empty;
        public override Guid ID
        {
            get { return this.VariableRatePrescriptionID; }
        }

        private bool isSelected = false;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                this.isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private string prescriptionDate = "";
        public string PrescriptionDate
        {
            get { return prescriptionDate; }
            set
            {
                this.prescriptionDate = value;
                RaisePropertyChanged("PrescriptionDate");
            }
        }

        private string createdBy = "";
        public string CreatedBy
        {
            get { return createdBy; }
            set
            {
                this.createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }

        public FieldWorkOrderVariableRatePrescription_View_ViewModel(VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator)
        {
            _variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
            SourceScreen = Guid.NewGuid();
        }

        public void SetFieldWorkOrderVariableRatePrescription(CropRecordsApp app, ClientDeviceUser clientDeviceUser, VariableRatePrescription variableRatePrescription)
        {
            this.App = app;
            // dbinfo comes from the prescription. App and clientDeviceUser are kept so Refresh can
            // call this method again.
            this.dbinfo = variableRatePrescription.DBInfo;
            this.clientDeviceUser = clientDeviceUser;

            this.VariableRatePrescription = variableRatePrescription;
            this.VariableRatePrescriptionID = variableRatePrescription.VariableRatePrescriptionID;
            // ToLocalTime converts a UTC or unspecified-kind value to local time and leaves a
            // local value as it is. The date is then formatted in the current culture's short date
            // pattern.
            this.PrescriptionDate = variableRatePrescription.PrescriptionDate.ToLocalTime().ToShortDateString();
            // There are no null checks on this chain, so the prescription needs a FarmContact that
            // has a Contact.
            this.CreatedBy = variableRatePrescription.FarmContact.Contact.FullName;
        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        private ICommand? editVariableRatePrescriptionCommand;
        public ICommand? EditVariableRatePrescriptionCommand
        {
            // Created on the first read and cached.
            get { return editVariableRatePrescriptionCommand ?? (editVariableRatePrescriptionCommand = new DelegateCommand(EditVariableRatePrescriptionAction)); }
        }
        private void EditVariableRatePrescriptionAction()
        {
            // Launch the Variable Rate Prescription Window
            if (this.TabbedView != null)
            {
                // The farm passed to the navigator is taken from the prescription's crop planting.
                Farm_Desktop? farm = this.VariableRatePrescription.CropPlanting.Farm;
                _variableRatePrescriptionWPFViewTabNavigator!.DisplayVariableRatePrescriptionWPF(this.TabbedView, farm, this.VariableRatePrescription);
            }
        }

        private ICommand? deleteVariableRatePrescriptionCommand;
        public ICommand? DeleteVariableRatePrescriptionCommand
        {
            get { return deleteVariableRatePrescriptionCommand ?? (deleteVariableRatePrescriptionCommand = new DelegateCommand(DeleteVariableRatePrescriptionAction)); }
        }
        private void DeleteVariableRatePrescriptionAction()
        {
            CropPlanting_Remove_Delete_Dialog dialog = new CropPlanting_Remove_Delete_Dialog();
            // A modal Windows Forms dialog owned by App.MainForm. Execution waits here until the
            // user closes it.
            System.Windows.Forms.DialogResult result = dialog.ShowDialog(this.App.MainForm);
            // Any result other than OK, such as cancel, leaves everything unchanged.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog's DeletionResult chooses which manager call runs. Delete and Remove
                // each lead to a different FieldWorkOrder_Manager method.
                if (dialog.DeletionResult == RemoveDeleteOptions.Delete)
                {
                    FieldWorkOrder? fieldWorkOrder = this.VariableRatePrescription.FieldWorkOrder;
                    // If the prescription's work order is not in the database, the Delete choice
                    // does nothing.
                    if (fieldWorkOrder.ExistsInDatabase == true)
                    {
                        FieldWorkOrder_Manager.DeleteVariableRatePrescription(fieldWorkOrder, this.VariableRatePrescription);
                    }
                }
                else if (dialog.DeletionResult == RemoveDeleteOptions.Remove)
                {
                    FieldWorkOrder? fieldWorkOrder = this.VariableRatePrescription.FieldWorkOrder;
                    // The same check applies to Remove: nothing happens unless the work order
                    // exists in the database.
                    if (fieldWorkOrder.ExistsInDatabase == true)
                    {
                        FieldWorkOrder_Manager.RemoveVariableRatePrescription(fieldWorkOrder, this.VariableRatePrescription);
                    }
                }
            }
        }

        public override void Refresh()
        {
            // Reloading first makes the date and creator strings reflect the stored prescription.
            this.VariableRatePrescription.Reload();
            SetFieldWorkOrderVariableRatePrescription(this.App, this.clientDeviceUser, this.VariableRatePrescription);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {

        }
    }
}
