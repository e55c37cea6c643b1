/*
 * Shows one variable-rate calculation error or warning and lets the user jump to the configuration
 * screen that can resolve it. The constructor receives one tab navigator for each possible target
 * screen. setVRCalculationError then stores the calculation, the error, the user, the tabbed view
 * and the farm. EditCommandAction reads the error's TargetConfigScreen string and routes to the
 * matching navigator. It pulls extra arguments, such as the fertility plan, field, landform
 * modifier, crop year or company, from the stored calculation and user. The error or warning label
 * is derived from the IsError flag.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    [SRDITransient]
    public class VariableRatePrescriptionGenerationResultView_VRCalculationError_ViewModel : ViewModelBase
    {
        private Farm_Desktop? farm;
        /// <summary>
        /// Each readonly navigator below opens one settings screen for a branch of
        /// EditCommandAction.
        /// </summary>
        private readonly CompanyCropSettingsView_TabNavigator _companyCropSettingsViewTabNavigator;
        private readonly CompanyFertilizerLimitView_TabNavigator _companyFertilizerLimitViewTabNavigator;
        private readonly CompanyLandFormsView_TabNavigator _companyLandFormsViewTabNavigator;
        private readonly CropSettingsView_TabNavigator _cropSettingsViewTabNavigator;
        private readonly FarmBlends_TabNavigator _farmBlendsTabNavigator;
        private readonly FarmVariableRateSettingsView_TabNavigator _farmVariableRateSettingsViewTabNavigator;
        private readonly FertilityPlanEditor_TabNavigator _fertilityPlanEditorTabNavigator;
        private readonly FertilizingEquipment_View_TabNavigator _fertilizingEquipmentViewTabNavigator;
        private readonly FieldVRDefaultsView_TabNavigator _fieldVRDefaultsViewTabNavigator;
        private readonly SeedRateCalculator_TabNavigator _seedRateCalculatorTabNavigator;
        private readonly SeedingEquipmentListView_TabNavigator _seedingEquipmentListViewTabNavigator;
        /// <summary>
        /// The user is kept because the company-level screens take their company from the user's
        /// contact.
        /// </summary>
        private ClientDeviceUser? clientDeviceUser;
        private VR_Calculation? vrCalculation;
        private string errorMessage = string.Empty;
        private string errorMessageTitle = string.Empty;
        private bool isError = false;

        #region Constructors
        /// <summary>
        /// All eleven navigators are injected. Ten target names are handled, and
        /// GrowerCompanyCropSettings chooses between two of the navigators.
        /// </summary>
        public VariableRatePrescriptionGenerationResultView_VRCalculationError_ViewModel(CompanyCropSettingsView_TabNavigator companyCropSettingsViewTabNavigator,
            CompanyFertilizerLimitView_TabNavigator companyFertilizerLimitViewTabNavigator, CompanyLandFormsView_TabNavigator companyLandFormsViewTabNavigator,
            CropSettingsView_TabNavigator cropSettingsViewTabNavigator, FarmBlends_TabNavigator farmBlendsTabNavigator,
            FarmVariableRateSettingsView_TabNavigator farmVariableRateSettingsViewTabNavigator, FertilityPlanEditor_TabNavigator fertilityPlanEditorTabNavigator,
            FertilizingEquipment_View_TabNavigator fertilizingEquipmentViewTabNavigator, FieldVRDefaultsView_TabNavigator fieldVRDefaultsViewTabNavigator,
            SeedRateCalculator_TabNavigator seedRateCalculatorTabNavigator, SeedingEquipmentListView_TabNavigator seedingEquipmentListViewTabNavigator)
        {
            _companyCropSettingsViewTabNavigator = companyCropSettingsViewTabNavigator;
            _companyFertilizerLimitViewTabNavigator = companyFertilizerLimitViewTabNavigator;
            _companyLandFormsViewTabNavigator = companyLandFormsViewTabNavigator;
            _cropSettingsViewTabNavigator = cropSettingsViewTabNavigator;
            _farmBlendsTabNavigator = farmBlendsTabNavigator;
            _farmVariableRateSettingsViewTabNavigator = farmVariableRateSettingsViewTabNavigator;
            _fertilityPlanEditorTabNavigator = fertilityPlanEditorTabNavigator;
            _fertilizingEquipmentViewTabNavigator = fertilizingEquipmentViewTabNavigator;
            _fieldVRDefaultsViewTabNavigator = fieldVRDefaultsViewTabNavigator;
            _seedRateCalculatorTabNavigator = seedRateCalculatorTabNavigator;
            _seedingEquipmentListViewTabNavigator = seedingEquipmentListViewTabNavigator;
        }

        /// <summary>
        /// This must run before EditCommand is used, since every branch reads the farm,
        /// calculation, user or error stored here.
        /// </summary>
        public void setVRCalculationError(CropRecordsApp app, ClientDeviceUser clientDeviceUser, TabbedView_ViewModel tabbedView, VR_Calculation vrcalculation, VR_Calculation_Error vr_calculationError, Farm_Desktop farm)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            TabbedView = tabbedView;
            _vr_Calculation_Error = vr_calculationError;
            vrCalculation = vrcalculation;
            ErrorMessageTitle = vr_calculationError.ErrorMessageTitle;
            ErrorMessage = vr_calculationError.ErrorMessage;
            // Written to the field rather than the IsError property, so no IsError or
            // ErrorWarningString change event fires here.
            isError = vr_calculationError.IsError;
            this.farm = farm;
        }
        #endregion

        #region Public Variables
        public string ErrorMessage
        {
            get => errorMessage;
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }
        public string ErrorMessageTitle
        {
            get => errorMessageTitle;
            set
            {
                errorMessageTitle = value;
                OnPropertyChanged("ErrorMessageTitle");
            }
        }
        public bool IsError
        {
            get => isError;
            set
            {
                isError = value;
                OnPropertyChanged("IsError");
                // ErrorWarningString is derived from isError, so it is raised alongside it.
                OnPropertyChanged("ErrorWarningString");
            }
        }

        public string ErrorWarningString
        {
            get
            {
                // A false flag gives "Warning" and a true flag gives "Error".
                if (!isError)
                    return "Warning";
                else
                    return "Error";
            }
        }
        #endregion

        #region Commands
        private ICommand? editCommand;
        public ICommand EditCommand => editCommand ??= new DelegateCommand(EditCommandAction);
        /// <summary>
        /// Dispatches on an exact, case-sensitive match of TargetConfigScreen. A value that matches
        /// no branch, or a missing tabbed view, leaves the command doing nothing.
        /// </summary>
        public void EditCommandAction()
        {
            if (TabbedView is not null)
            {
                if (_vr_Calculation_Error.TargetConfigScreen == "SeedingEquipment")
                {
                    // The equipment screens and the farm settings, blends and seed-rate screens
                    // are opened for the farm passed in through setVRCalculationError.
                    _seedingEquipmentListViewTabNavigator.DisplayFarmSeedingEquipment(TabbedView, farm);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "FertilizingEquipment")
                {
                    _fertilizingEquipmentViewTabNavigator.DisplayFarmFertilizingEquipment(TabbedView, farm);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "FertilityPlan")
                {
                    // Opens the editor on the fertility plan attached to the calculation that
                    // produced this error.
                    _fertilityPlanEditorTabNavigator.DisplayFertilityPlanEditor(TabbedView, farm, vrCalculation.FertilityPlan);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "FieldVRDefaults")
                {
                    // Only a calculation tied to a crop planting has a field to open; otherwise
                    // the command does nothing.
                    if (vrCalculation.CropPlanting is not null)
                    {
                        var field = vrCalculation.CropPlanting.Field;
                        _fieldVRDefaultsViewTabNavigator.DisplayFieldVRDefaultsView(TabbedView, farm, field, false);
                    }
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "Landforms")
                {
                    // Uses the company from the user's own contact rather than the farm's owner,
                    // together with the calculation's LandFormMod.
                    var company = clientDeviceUser.Contact.Company;
                    _companyLandFormsViewTabNavigator.DisplayCompanyLandForms(TabbedView, company, vrCalculation.LandFormMod);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "FarmSeedFertilizerSettings")
                {
                    _farmVariableRateSettingsViewTabNavigator.DisplayFarmVariableRateSettingsView(TabbedView, farm);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "SeedRateCalculator")
                {
                    // The calculator is opened for the calculation's crop year.
                    _seedRateCalculatorTabNavigator.ShowSeedRateCalculatorDocument(TabbedView, farm, vrCalculation.CropYear);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "Blends")
                {
                    _farmBlendsTabNavigator.DisplayBlends(TabbedView, farm);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "CompanyFertilizerLimits")
                {
                    // Fertilizer limits are opened for the user's own company.
                    _companyFertilizerLimitViewTabNavigator.DisplayCompanyFertilizerLimitsView(TabbedView, clientDeviceUser.Contact.Company);
                }
                else if (_vr_Calculation_Error.TargetConfigScreen == "GrowerCompanyCropSettings")
                {
                    // Stays empty unless the error carries a crop id in its Tag.
                    var cropId = Guid.Empty;
                    if (_vr_Calculation_Error.Tag is not null)
                    {
                        // When Tag is present it must hold a boxed Guid; any other type makes this
                        // cast throw.
                        cropId = (Guid)_vr_Calculation_Error.Tag;
                    }
                    // A specific crop id opens that crop's settings screen, and an empty id falls
                    // back to the company crop settings view for the user's company and the farm's
                    // owner.
                    if (cropId != Guid.Empty)
                    {
                        // The crop is loaded through the farm's database info.
                        Crop crop = new Crop(farm.DBInfo, cropId);
                        var userCompany = clientDeviceUser.Contact.Company;
                        var cropCompany = farm.OwnedByCompany;
                        // True when the farm belongs to a different company from the user's. For
                        // example, a user of company A viewing a farm owned by company B gives
                        // true.
                        var isCompanySettings = userCompany.CompanyID != cropCompany.CompanyID;
                        _cropSettingsViewTabNavigator.DisplayCropSettingsView(TabbedView, userCompany, crop, cropCompany, isCompanySettings);
                    }
                    else
                    {
                        _companyCropSettingsViewTabNavigator.DisplayCompanyCropSettingsView(TabbedView, clientDeviceUser.Contact.Company, farm.OwnedByCompany);
                    }
                }
            }
        }
        #endregion

        #region Children
        /// <summary>
        /// Set by setVRCalculationError. EditCommandAction reads TargetConfigScreen and Tag from
        /// it.
        /// </summary>
        private VR_Calculation_Error? _vr_Calculation_Error;
        public VR_Calculation_Error? VR_Calculation_Error
        {
            get => _vr_Calculation_Error;
            set 
            { 
                _vr_Calculation_Error = value;
                RaisePropertyChanged(nameof(VR_Calculation_Error));
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// There is no child list to clear, so only the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
