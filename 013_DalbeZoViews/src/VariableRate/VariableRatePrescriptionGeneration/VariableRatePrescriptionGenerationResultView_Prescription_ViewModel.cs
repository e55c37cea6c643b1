/*
 * Represents one generated prescription inside a crop-planting row: the equipment used, whether
 * its variable-rate calculation validated, and a list of error or warning rows. setPrescription
 * fills it from the generator's prescription and creates one error view model per calculation
 * error through the injected service provider. Each error row receives the calculation and the
 * farm. ViewPrescriptionCommand opens the detailed calculation result for the stored prescription
 * in the tabbed view, and Dispose releases the error rows before the base class.
 */
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    [SRDITransient]
    public class VariableRatePrescriptionGenerationResultView_Prescription_ViewModel : ViewModelBase
    {
        private Farm_Desktop? farm;
        private string _equipmentName = string.Empty;
        private bool _isValidPrescription;
        private IServiceProvider _serviceProvider;
        private VariableRatePrescriptionCalculationResultView_TabNavigator _variableRatePrescriptionCalculationResultViewTabNavigator;

        #region Constructors
        /// <summary>
        /// Both parameters come from the container: the navigator opens the result tab, and the
        /// provider builds the error rows.
        /// </summary>
        public VariableRatePrescriptionGenerationResultView_Prescription_ViewModel(VariableRatePrescriptionCalculationResultView_TabNavigator variableRatePrescriptionCalculationResultViewTabNavigator, IServiceProvider serviceProvider)
        {
            _variableRatePrescriptionCalculationResultViewTabNavigator = variableRatePrescriptionCalculationResultViewTabNavigator;
            _serviceProvider = serviceProvider;
            _equipmentName = string.Empty;
            CalculationErrors = new BindingList<VariableRatePrescriptionGenerationResultView_VRCalculationError_ViewModel>();
        }
        #endregion

        #region Public Variables
        public string EquipmentName
        {
            get => _equipmentName;
            set
            {
                _equipmentName = value;
                OnPropertyChanged("EquipmentName");
            }
        }
        public bool IsValidPrescription
        {
            get => _isValidPrescription;
            set
            {
                _isValidPrescription = value;
                OnPropertyChanged("IsValidPrescription");
                // IsInvalidPrescription is derived from the same field, so both names are raised
                // together.
                OnPropertyChanged("IsInvalidPrescription");
            }
        }

        public bool IsInvalidPrescription
        {
            get => !_isValidPrescription;
        }

        public bool HasErrorsOrWarnings
        {
            // This counts warnings as well as errors, because every calculation error entry is
            // added regardless of its IsError flag. An empty list gives false.
            get => CalculationErrors.Count() > 0;
        }
        #endregion

        #region Public Children
        public BindingList<VariableRatePrescriptionGenerationResultView_VRCalculationError_ViewModel> CalculationErrors { get; set; }
        #endregion

        #region Functions
        public void setPrescription(CropRecordsApp app, ClientDeviceUser clientDeviceUser, TabbedView_ViewModel tabbedView, VariableRatePrescriptionGenerator_CropPlanting_Prescription vrpg_CropPlanting_Prescription, Farm_Desktop farm)
        {
            App = app;
            TabbedView = tabbedView;
            this.farm = farm;

            _vrpg_CropPlanting_Prescription = vrpg_CropPlanting_Prescription;

            var equipment = vrpg_CropPlanting_Prescription.Equipment;

            EquipmentName = equipment.EquipmentName;

            var vrCalculation = vrpg_CropPlanting_Prescription.VariableRateCalculation;

            // Only the Validated state counts as valid, and every other ValidationState gives
            // false. The field is written directly, so no IsValidPrescription or
            // IsInvalidPrescription change event fires here.
            _isValidPrescription = vrCalculation.ValidationState == CropRecordsClientDB.Models.VariableRate.VR_Calculation_ValidationState.Validated;

            // Each entry in the calculation's error list becomes its own row, so a warning with
            // IsError false still appears here.
            foreach (var calculationError in vrCalculation.vr_Calculation_Errors)
            {                
                var item = _serviceProvider.GetRequiredService<VariableRatePrescriptionGenerationResultView_VRCalculationError_ViewModel>();
                item.setVRCalculationError(App, clientDeviceUser, TabbedView, vrCalculation, calculationError, farm);
                CalculationErrors.Add(item);
            }

            // Adding to CalculationErrors does not raise a change for this computed property, so
            // it is raised once after the loop.
            RaisePropertyChanged(nameof(HasErrorsOrWarnings));
        }

        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(CalculationErrors);

            base.Dispose();
        }
        #endregion

        #region Commands
        private ICommand? viewPrescriptionCommand;
        public ICommand ViewPrescriptionCommand => viewPrescriptionCommand ??= new DelegateCommand(ViewPrescriptionAction);
        public void ViewPrescriptionAction()
        {
            // Without a tabbed view there is nowhere to open the result tab, so the command does
            // nothing.
            if (TabbedView  is not null)
            {
                _variableRatePrescriptionCalculationResultViewTabNavigator.DisplayVariableRatePrescriptionCalculationResultView(TabbedView, _vrpg_CropPlanting_Prescription);
            }
        }
        #endregion

        #region Children
        /// <summary>
        /// Set by setPrescription and read by ViewPrescriptionAction. The public property below can
        /// replace it and raises a notification when it does.
        /// </summary>
        private VariableRatePrescriptionGenerator_CropPlanting_Prescription _vrpg_CropPlanting_Prescription;
        public VariableRatePrescriptionGenerator_CropPlanting_Prescription VRPG_CropPlanting_Prescription
        {
            get => _vrpg_CropPlanting_Prescription;
            set
            {
                _vrpg_CropPlanting_Prescription = value;
                RaisePropertyChanged(nameof(VRPG_CropPlanting_Prescription));
            }
        }
        #endregion
    }
}
