/*
 * One row in a batch's result list, showing a prescription's field name and its planted crops. Its
 * constructor gets a tab navigator from dependency injection. The parent view model sets
 * TabbedView and then calls SetApp with the farm and prescription. ViewPrescriptionCommand uses
 * that navigator to open the prescription in the tabbed view, but only when TabbedView has been
 * set.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGenerationResult_VRCalcBatches
{
    [SRDITransient]
    public class VariableRatePrescriptionGenerationResult_VRCalcBatch_View_Row_ViewModel: ViewModelBase
    {
        private String fieldName = "";
        public String FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        private String crop = "";
        public String Crop
        {
            get { return crop; }
            set
            {
                crop = value;
                OnPropertyChanged("Crop");
            }
        }

        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionGenerationResult_VRCalcBatch_View);
        }

        private ClientDeviceUser clientDeviceUser;
        private Farm_Desktop farm;
        private VariableRatePrescription prescription;

        /// <summary>
        /// The navigator comes from the service provider that the parent resolves this row through.
        /// </summary>
        public VariableRatePrescriptionGenerationResult_VRCalcBatch_View_Row_ViewModel(VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator)
        {
            this._variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
        }

        /// <summary>
        /// Reads prescription.Field.FieldName without a null check, so the prescription must have a
        /// Field. clientDeviceUser is stored but not read again in this class.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, VariableRatePrescription prescription)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;

            FieldName = prescription.Field.FieldName;
            this.prescription = prescription;

            // With no crop planting, Crop is set to an empty string rather than left at its
            // earlier value.
            CropPlanting cp = prescription.CropPlanting;
            if (cp != null)
            {
                Crop = cp.CropsAndVarietiesPlantedString();
            }
            else
            {
                Crop = "";
            }
        }

        private ICommand viewPrescriptionCommand;
        public ICommand ViewPrescriptionCommand
        {
            get
            {
                return viewPrescriptionCommand ?? (viewPrescriptionCommand = new DelegateCommand(ViewPrescriptionAction));
            }
        }

        /// <summary>
        /// Does nothing if no TabbedView was assigned. Otherwise it waits while the navigator opens
        /// the stored prescription for the stored farm.
        /// </summary>
        private async Task ViewPrescriptionAction()
        {
            if (TabbedView != null)
            {
               await _variableRatePrescriptionWPFViewTabNavigator.DisplayVariableRatePrescriptionWPF(TabbedView, farm, prescription);
            }
        }

        private readonly VariableRatePrescriptionWPFView_TabNavigator _variableRatePrescriptionWPFViewTabNavigator;

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
