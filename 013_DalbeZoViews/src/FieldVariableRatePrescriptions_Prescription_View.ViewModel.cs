/*
 * Backs one row in a field's list of variable-rate prescriptions. SetVariableRatePrescription
 * stores the prescription and its context and turns it into display strings, and Refresh re-runs
 * it with the stored values. The row can open the prescription in an editor tab or delete it after
 * confirmation. When a prescription is deleted, it also turns off the variable-rate flag on a seed
 * or fertilizer job that has just lost its last prescription. CompareTo orders the rows by
 * prescription date, newest first.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class FieldVariableRatePrescriptions_Prescription_View_ViewModel : ViewModelBase, IComparable<FieldVariableRatePrescriptions_Prescription_View_ViewModel>
    {
        readonly DalbeZo.Views.MainWPF.TabbedView.VariableRatePrescriptionWPFView_TabNavigator _variableRatePrescriptionWPFViewTabNavigator;

        public FieldVariableRatePrescriptions_Prescription_View_ViewModel(DalbeZo.Views.MainWPF.TabbedView.VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator)
        {
            _variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
        }

        DBInfo? dbinfo;
        /// <summary>
        /// Stays Guid.Empty, and so ID stays empty, until SetVariableRatePrescription runs.
        /// </summary>
        private Guid variableRatePrescriptionID = Guid.Empty;

        Farm_Desktop farm;
        Field _field;
        /// <summary>
        /// Public so that the list and CompareTo can read the prescription directly. CompareTo
        /// needs it set on both rows.
        /// </summary>
        public VariableRatePrescription variableRatePrescription;

        ClientDeviceUser clientDeviceUser;

        public override Type WPFViewType()
        {
            return typeof(FieldVariableRatePrescriptions_Prescription_View);
        }

        public override Guid ID
        {
            get { return variableRatePrescriptionID; }
        }

        string prescriptionDate = "";
        public string PrescriptionDate
        {
            get { return prescriptionDate; }
            set
            {
                prescriptionDate = value;
                RaisePropertyChanged("PrescriptionDate");
            }
        }

        string prescriptionType = "";
        public string PrescriptionType
        {
            get { return prescriptionType; }
            set
            {
                prescriptionType = value;
                RaisePropertyChanged("PrescriptionType");
            }
        }

        string prescriptionFileName = "";
        public string PrescriptionFileName
        {
            get { return prescriptionFileName; }
            set
            {
                prescriptionFileName = value;
                RaisePropertyChanged("PrescriptionFileName");
            }
        }

        string createdBy = "";
        public string CreatedBy
        {
            get { return createdBy; }
            set
            {
                createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }

        string status = "";
        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                RaisePropertyChanged("Status");
            }
        }

        string crop = "";
        public string Crop
        {
            get { return crop; }
            set
            {
                crop = value;
                RaisePropertyChanged("Crop");
            }
        }

        string plantingDescription = "";
        public string PlantingDescription
        {
            get { return plantingDescription; }
            set
            {
                plantingDescription = value;
                RaisePropertyChanged("PlantingDescription");
            }
        }

        bool vrEnabled;
        public bool VREnabled
        {
            get { return vrEnabled; }
            set
            {
                vrEnabled = value;
                RaisePropertyChanged("VREnabled");
            }
        }

        /// <summary>
        /// Must run before Refresh, CompareTo or any command. Those all use the values stored here,
        /// and Refresh passes them back into this method.
        /// </summary>
        public void SetVariableRatePrescription(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field, VariableRatePrescription variableRatePrescription, bool vrEnabled)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;

            this.farm = farm;
            _field = field;
            this.variableRatePrescription = variableRatePrescription;
            variableRatePrescriptionID = variableRatePrescription.VariableRatePrescriptionID;

            dbinfo = farm.DBInfo;

            VREnabled = vrEnabled;

            this.HeaderText = string.Format("Prescription " + _field.FieldName);
            // The stored date is converted to local time before it is shown as a long date.
            PrescriptionDate = variableRatePrescription.PrescriptionDate.ToLocalTime().ToLongDateString();
            // Any type starting with "VR Fungicide" shows as "Fungicide", and every other type
            // shows as "Standard".
            PrescriptionType = "Standard";
            if (variableRatePrescription.PrescriptionType.StartsWith("VR Fungicide")) PrescriptionType = "Fungicide";
            PrescriptionFileName = variableRatePrescription.PrescriptionFileName;
            CreatedBy = variableRatePrescription.FarmContact.Contact.FullName;
            Status = "";
            Crop = variableRatePrescription.CropPlanting.CropsAndVarietiesPlantedString();
            PlantingDescription = variableRatePrescription.CropPlanting.PlantingDescription;
        }

        public ICommand DeletePrescriptionCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (MessageBox.Show("Are you sure you want to delete this prescription?", "Confirm Delete?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The job is captured before Delete, while it can still be read from the
                        // prescription. An empty FieldWorkOrderID means there is no job to check
                        // afterwards.
                        FieldWorkOrder? fieldWorkOrder = null;
                        if(variableRatePrescription.FieldWorkOrderID != Guid.Empty)
                        {
                            fieldWorkOrder = variableRatePrescription.FieldWorkOrder;
                        }
                            
                        variableRatePrescription.Delete();

                        //If work order was set to variable rate but they just deleted its last prescription, make it not variable rate.
                        if (fieldWorkOrder != null && FieldWorkOrder_Manager.VariableRatePrescriptions(fieldWorkOrder).Count == 0 && fieldWorkOrder.IsVariableRateWorkOrder)
                        {
                            // Only seed and fertilizer jobs lose the variable-rate flag. Other job
                            // kinds keep it even when they have no prescriptions left.
                            if (fieldWorkOrder.IsFertilizerWorkOrder || fieldWorkOrder.IsSeedWorkOrder)
                            {
                                fieldWorkOrder.IsVariableRateWorkOrder = false;
                                fieldWorkOrder.Save();
                            }
                        }
                    }
                });
            }
        }

        public ICommand FieldPressedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _variableRatePrescriptionWPFViewTabNavigator.DisplayVariableRatePrescriptionWPF(TabbedView!, farm, variableRatePrescription);
                });
            }
        }

        public override void Refresh()
        {
            // Rebuilds the display strings from the same prescription object and the stored
            // vrEnabled value.
            SetVariableRatePrescription(App!, clientDeviceUser, farm, _field, variableRatePrescription, vrEnabled);
        }

        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        //Sorting method to show the newest prescriptions first
        public int CompareTo(FieldVariableRatePrescriptions_Prescription_View_ViewModel? other)
        {
            var otherdate = other!.variableRatePrescription.PrescriptionDate;
            var thisdate = variableRatePrescription.PrescriptionDate;

            // Reversed on purpose. If this row is newer, other's date is earlier, the result is
            // negative, and this row sorts first. Equal dates give 0.
            return otherdate.CompareTo(thisdate);
        }
    }
}
