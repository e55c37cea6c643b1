/*
 * Shows one variable rate prescription for a field, or a blank placeholder when the field has
 * none, and offers commands to delete it or open it. The tab navigator comes in through the
 * constructor. One of SetVariableRatePrescription or SetVariableRatePrescriptionEmpty must run
 * before the commands or Refresh are used, since those read the app, user, farm, field and
 * prescription that the setup calls store. Deleting removes the prescription and, if its linked
 * work order is left with no prescriptions, clears that order's variable rate flag. Refresh reruns
 * the full setup from the stored values.
 */
using System;
using CropRecordsClientDB;
using System.Windows.Input;
using CropRecordsWPF;
using System.Windows;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and used only by FieldPressedCommand to open the
        /// prescription.
        /// </summary>
        private readonly VariableRatePrescriptionWPFView_TabNavigator _variableRatePrescriptionWPFViewTabNavigator;

        #region "ID"
        private Guid variableRatePrescriptionID = Guid.Empty;
        public override Guid ID
        {
            get
            {
                return variableRatePrescriptionID;
            }
        }
        #endregion "ID"


        #region "PrescriptionDate"
        private string prescriptionDate = "";
        public string PrescriptionDate
        {
            get
            {
                return prescriptionDate;
            }
            set
            {
                prescriptionDate = value;
                base.RaisePropertyChanged("PrescriptionDate");
            }
        }
        #endregion "PrescriptionDate"

        #region "PrescriptionType"
        private string prescriptionType = "";
        public string PrescriptionType
        {
            get
            {
                return prescriptionType;
            }
            set
            {
                prescriptionType = value;
                base.RaisePropertyChanged("PrescriptionType");
            }
        }
        #endregion "PrescriptionType"

        #region "PrescriptionFileName"
        private string prescriptionFileName = "";
        public string PrescriptionFileName
        {
            get
            {
                return prescriptionFileName;
            }
            set
            {
                prescriptionFileName = value;
                base.RaisePropertyChanged("PrescriptionFileName");
            }
        }
        #endregion "PrescriptionFileName"

        #region "CreatedBy"
        private string createdBy = "";
        public string CreatedBy
        {
            get
            {
                return createdBy;
            }
            set
            {
                createdBy = value;
                base.RaisePropertyChanged("CreatedBy");
            }
        }
        #endregion "CreatedBy"


        #region "Status"
        private string status = "";
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                base.RaisePropertyChanged("Status");
            }
        }
        #endregion "Status"

        #region "Crop"
        private string crop = "";
        public string Crop
        {
            get
            {
                return crop;
            }
            set
            {
                crop = value;
                base.RaisePropertyChanged("Crop");
            }
        }
        #endregion "Crop"

        #region "PlantingDescription"
        private string plantingDescription = "";
        public string PlantingDescription
        {
            get
            {
                return plantingDescription;
            }
            set
            {
                plantingDescription = value;
                base.RaisePropertyChanged("PlantingDescription");
            }
        }
        #endregion "PlantingDescription"








        public FieldVariableRatePrescriptions_AddNew_Prescription_View_ViewModel(VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator)
        {
            _variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
        }


        private DBInfo dbinfo;
        private Farm_Desktop farm;
        private Field _field;
        public VariableRatePrescription variableRatePrescription;
        private ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Precondition: farm, field and variableRatePrescription must be non-null, along with the
        /// prescription's FarmContact.Contact and CropPlanting, since all are read with no checks.
        /// dbinfo here comes from the farm, not from the prescription.
        /// </summary>
        public void SetVariableRatePrescription(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field, VariableRatePrescription variableRatePrescription)
        {

            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            _field = field;
            this.variableRatePrescription = variableRatePrescription;

            variableRatePrescriptionID = variableRatePrescription.VariableRatePrescriptionID;
            dbinfo = farm.DBInfo;


            // For example, a field named North 40 gives the header "Prescription North 40".
            HeaderText = string.Format("Prescription {0}", field.FieldName);
            PrescriptionDate = variableRatePrescription.PrescriptionDate.ToLocalTime().ToLongDateString();
            // StartsWith with no comparison argument is case-sensitive and culture-aware, so "VR
            // Fungicide Late" gives "Fungicide" while "vr fungicide" gives "Standard". A null type
            // would throw.
            PrescriptionType = variableRatePrescription.PrescriptionType.StartsWith("VR Fungicide") ? "Fungicide" : "Standard";
            PrescriptionFileName = variableRatePrescription.PrescriptionFileName;
            CreatedBy = variableRatePrescription.FarmContact.Contact.FullName;

            Status = "";
            Crop = variableRatePrescription.CropPlanting.CropsAndVarietiesPlantedString();
            PlantingDescription = variableRatePrescription.CropPlanting.PlantingDescription;


        }


        /// <summary>
        /// Fills the view for a field with no prescription: the prescription becomes null, ID
        /// becomes Guid.Empty, PrescriptionDate becomes "No" and every other text is blanked.
        /// HeaderText is not set here, so it keeps whatever it held before.
        /// </summary>
        public void SetVariableRatePrescriptionEmpty(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field)
        {

            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            _field = field;
            variableRatePrescription = null;

            variableRatePrescriptionID = Guid.Empty;
            dbinfo = farm.DBInfo;


            PrescriptionDate = "No";
            PrescriptionType = "";
            PrescriptionFileName = "";
            CreatedBy = "";

            Status = "";
            Crop = "";
            PlantingDescription = "";


        }




        #region "Delete"
        /// <summary>
        /// Each read of the property builds a new DelegateCommand. The Yes/No box blocks until
        /// answered, and only Yes goes on to delete.
        /// </summary>
        public ICommand DeletePrescriptionCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (MessageBox.Show("Are you sure you want to delete this prescription?", "Confirm Delete?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // The linked order is read before the prescription is deleted, and only
                        // when FieldWorkOrderID is set. A Guid.Empty ID leaves it null, which
                        // skips the follow-up check.
                        FieldWorkOrder fieldWorkOrder = null;

                        if (variableRatePrescription.FieldWorkOrderID != Guid.Empty)
                        {
                            fieldWorkOrder = variableRatePrescription.FieldWorkOrder;
                        }


                        //delete this one
                        variableRatePrescription.Delete();


                        if (fieldWorkOrder != null)
                        {
                            //if this job doesn't have any variable rate prescriptions left, then it is no longer a variable rate job
                            if (FieldWorkOrder_Manager.VariableRatePrescriptions(fieldWorkOrder).Count == 0)
                            {
                                // Only seed or fertilizer orders still marked as variable rate are
                                // changed, and Save runs only when the flag actually changes. For
                                // example, deleting a seed order's last prescription leaves a
                                // count of 0, so the flag becomes false and the order is saved.
                                // Other order kinds keep their flag.
                                if (fieldWorkOrder.IsVariableRateWorkOrder)
                                {
                                    if (fieldWorkOrder.IsFertilizerWorkOrder || fieldWorkOrder.IsSeedWorkOrder)
                                    {
                                        fieldWorkOrder.IsVariableRateWorkOrder = false;
                                        fieldWorkOrder.Save();
                                    }
                                }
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
                // Opens this prescription through the navigator, using the TabbedView from the
                // base class together with the stored farm and prescription.
                return new DelegateCommand(async () =>
                {
                    await _variableRatePrescriptionWPFViewTabNavigator.DisplayVariableRatePrescriptionWPF(TabbedView, farm, variableRatePrescription);
                });
            }
        }





        #endregion "Delete"


        /// <summary>
        /// Rereads from the same prescription object, so any changes made to that object show up.
        /// It always takes the filled path, not the empty one.
        /// </summary>
        public override void Refresh()
        {
            //reload data
            SetVariableRatePrescription(App, clientDeviceUser, farm, _field, variableRatePrescription);
        }




        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }


        public override void Dispose()
        {
            base.Dispose();
        }








    }
}
