/*
 * Drives the main view-only screen for one field and crop year. SetField stores the farm and
 * field, reads the editing setting and hands field and year to the crop planting picker. When the
 * picker raises OnCropPlantingChanged, SetCropPlanting fills the header strings and passes the
 * planting to each of the eleven section view models. Those sections arrive through the
 * constructor and are kept in ChildViewModels, which RefreshChildTabbedViews uses to give them
 * this view model's TabbedView. Each get of the edit and print commands builds a new command that
 * acts on the planting stored at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by EditCommand to open the editor for the current planting.
        /// </summary>
        private readonly YieldPotentialProgramEditor_TabNavigator _yieldPotentialProgramEditorTabNavigator;
        ICropPlanting _cropPlanting;
        IFarm _farm;
        /// <summary>
        /// Assigned only in SetField, and LoadCropData reads FieldName from it without a null
        /// check.
        /// </summary>
        IField? _field;
        readonly ClientDeviceUser _clientDeviceUser;
        readonly DelegateCommand_Factory _delegateCommandFactory;
        readonly YieldPotentialReportPrinter _yieldPotentialReportPrinter;
        readonly ICurrentUser _currentUser;
        readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Recomputed from the client device user's settings on every SetField call.
        /// </summary>
        bool _yppEditingEnabled;

        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        public CropPlantingPicker_ViewModel CropPlantingPicker { get; private set; }

        string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set { _farmName = value; RaisePropertyChanged(); }
        }

        string _fieldName = "";
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                RaisePropertyChanged();
            }
        }

        string _cropYear = "";
        public string CropYear
        {
            get { return _cropYear; }
            set { _cropYear = value; RaisePropertyChanged(); }
        }

        string _crop = "";
        public string Crop
        {
            get { return _crop; }
            set { _crop = value; RaisePropertyChanged(); }
        }

        public bool YPPEditingEnabled
        {
            get { return _yppEditingEnabled; }
            set
            {
                _yppEditingEnabled = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each section receives the planting in SetCropPlanting and the tabbed view through
        /// ChildViewModels.
        /// </summary>
        public YieldPotentialProgramViewOnly_YieldMap_ViewModel YieldMapSection { get; private set; }
        public YieldPotentialProgramViewOnly_TargetYield_ViewModel TargetYieldSection { get; private set; }
        public YieldPotentialProgramViewOnly_SwatMap_ViewModel SwatMapSection { get; private set; }
        public YieldPotentialProgramViewOnly_MultiYearYieldMaps_ViewModel MultiYearYieldMapsSection { get; private set; }
        public YieldPotentialProgramViewOnly_MultiYearStability_ViewModel MultiYearStabilitySection { get; private set; }
        public YieldPotentialProgramViewOnly_ElnoRexSummary_ViewModel ElnoRexSummarySection { get; private set; }
        public YieldPotentialProgramViewOnly_QualeVex_ViewModel QualeVexSection { get; private set; }
        public YieldPotentialProgramViewOnly_WeatherStationSummary_ViewModel WeatherStationSummarySection { get; private set; }
        public YieldPotentialProgramViewOnly_RootActivitySummary_ViewModel RootActivitySummarySection { get; private set; }
        public YieldPotentialProgramViewOnly_SoilTestSummary_ViewModel SoilTestSummarySection { get; private set; }
        public YieldPotentialProgramViewOnly_ProfitMap_ViewModel ProfitMapSection { get; private set; }

        YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        /// <summary>
        /// Holds the eleven sections so RefreshChildTabbedViews can set their TabbedView in one
        /// loop.
        /// </summary>
        readonly List<ViewModelBase> ChildViewModels = new List<ViewModelBase>();

        public YieldPotentialProgramViewOnly_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory, 
            CropPlantingPicker_ViewModel cropPlantingPicker,
            YieldPotentialProgramViewOnly_YieldMap_ViewModel yieldMapSection, 
            YieldPotentialProgramViewOnly_TargetYield_ViewModel targetYieldSection,
            YieldPotentialProgramViewOnly_SwatMap_ViewModel swatMapSection,
            YieldPotentialProgramViewOnly_MultiYearYieldMaps_ViewModel multiYearYieldMapsSection,
            YieldPotentialProgramViewOnly_MultiYearStability_ViewModel multiYearStabilitySection,
            YieldPotentialProgramViewOnly_ElnoRexSummary_ViewModel elnoRexSummarySection,
            YieldPotentialProgramViewOnly_QualeVex_ViewModel qualeVexSection,
            YieldPotentialProgramViewOnly_WeatherStationSummary_ViewModel weatherStationSummarySection,
            YieldPotentialProgramViewOnly_RootActivitySummary_ViewModel rootActivitySummarySection,
            YieldPotentialProgramViewOnly_SoilTestSummary_ViewModel soilTestSummarySection,
            YieldPotentialProgramViewOnly_ProfitMap_ViewModel profitMapSection, YieldPotentialReportPrinter yieldPotentialReportPrinter,
            YieldPotentialProgramEditor_TabNavigator yieldPotentialProgramEditorTabNavigator)
        {
            _yieldPotentialProgramEditorTabNavigator = yieldPotentialProgramEditorTabNavigator;
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _yieldPotentialReportPrinter = yieldPotentialReportPrinter;
            _currentUser = clientDeviceUser.CurrentUser;
            _serviceProvider = _currentUser.ServiceProvider;

            CropPlantingPicker = cropPlantingPicker;
            // This subscription is the only route by which a planting reaches SetCropPlanting.
            CropPlantingPicker.OnCropPlantingChanged += CropPlantingPickerOnOnCropPlantingChanged;
            HeaderText = "YA Viewer";

            YieldMapSection = yieldMapSection;
            TargetYieldSection = targetYieldSection;
            SwatMapSection = swatMapSection;
            MultiYearYieldMapsSection = multiYearYieldMapsSection;
            MultiYearStabilitySection = multiYearStabilitySection;
            ElnoRexSummarySection = elnoRexSummarySection;
            QualeVexSection = qualeVexSection;
            WeatherStationSummarySection = weatherStationSummarySection;
            RootActivitySummarySection = rootActivitySummarySection;
            SoilTestSummarySection = soilTestSummarySection;
            ProfitMapSection = profitMapSection;

            // Adding a new section needs a line here as well as a SetCropPlanting call below, or
            // the new section will not get the TabbedView.
            ChildViewModels.Add(YieldMapSection);
            ChildViewModels.Add(TargetYieldSection);
            ChildViewModels.Add(SwatMapSection);
            ChildViewModels.Add(MultiYearYieldMapsSection);
            ChildViewModels.Add(MultiYearStabilitySection);
            ChildViewModels.Add(ElnoRexSummarySection);
            ChildViewModels.Add(QualeVexSection);
            ChildViewModels.Add(WeatherStationSummarySection);
            ChildViewModels.Add(RootActivitySummarySection);
            ChildViewModels.Add(SoilTestSummarySection);
            ChildViewModels.Add(ProfitMapSection);
        }

        /// <summary>
        /// Forwards the picker's planting unchanged.
        /// </summary>
        void CropPlantingPickerOnOnCropPlantingChanged(ICropPlanting cropPlanting)
        {
            SetCropPlanting(cropPlanting);
        }

        /// <summary>
        /// Sets the farm and field before calling the picker, so that LoadCropData can read them if
        /// the picker raises its change event.
        /// </summary>
        public void SetField(IFarm farm, IField field, int cropYear)
        {
            _farm = farm;
            _field = field;
            YPPEditingEnabled = ClientDeviceUserSettings_Manager.HasYPPEditingEnabled(_clientDeviceUser);
            CropPlantingPicker.SetFieldAndYear(farm, field, cropYear);
        }

        /// <summary>
        /// The planting must be stored before LoadCropData, which reads _cropPlanting. The sections
        /// are then updated in a fixed order, all with the same planting.
        /// </summary>
        void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;

            LoadCropData();

            YieldMapSection.SetCropPlanting(cropPlanting);
            TargetYieldSection.SetCropPlanting(cropPlanting);
            SwatMapSection.SetCropPlanting(cropPlanting);
            MultiYearYieldMapsSection.SetCropPlanting(cropPlanting);
            MultiYearStabilitySection.SetCropPlanting(cropPlanting);
            ElnoRexSummarySection.SetCropPlanting(cropPlanting);
            QualeVexSection.SetCropPlanting(cropPlanting);
            WeatherStationSummarySection.SetCropPlanting(cropPlanting);
            RootActivitySummarySection.SetCropPlanting(cropPlanting);
            SoilTestSummarySection.SetCropPlanting(cropPlanting);
            ProfitMapSection.SetCropPlanting(cropPlanting);
        }

        /// <summary>
        /// Reads _farm and _field, which only SetField sets. A planting change that arrives before
        /// SetField would dereference null.
        /// </summary>
        void LoadCropData()
        {
            FarmName = _farm.FarmName;
            FieldName = _field.FieldName;
            Crop = _cropPlanting.CropsPlantedString();
            CropYear = _cropPlanting.CropYear.ToString();
        }

        /// <summary>
        /// Each read of the property builds a new command. The third argument to
        /// DisplayYieldPotentialProgramEditor is passed as null.
        /// </summary>
        public ICommand EditCommand =>
            new DelegateCommand(async () =>
            {
                await _yieldPotentialProgramEditorTabNavigator.DisplayYieldPotentialProgramEditor(TabbedView, _cropPlanting, null);
            });

        public ICommand PrintCommand =>
            new DelegateCommand(async () =>
            {
                // Prints the stored planting with 96 as the second argument.
                _yieldPotentialReportPrinter.PrintReport(_cropPlanting, 96);
            });

        public ICommand PrintHighQualityCommand =>
            new DelegateCommand(async () =>
            {
                // Makes the same PrintReport call as PrintCommand, but passes 300 instead of 96.
                _yieldPotentialReportPrinter.PrintReport(_cropPlanting, 300);
            });

        /// <summary>
        /// Sets the TabbedView on the images and on every child section, then calls the base
        /// refresh.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var image in YieldPotentialProgramViewOnlyImages)
            {
                image.TabbedView = TabbedView;
            }

            foreach (var viewModel in ChildViewModels)
            {
                viewModel.TabbedView = TabbedView;
            }

            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
