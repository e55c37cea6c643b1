/*
 * Builds the main window's navigation content: five chained selection groups (group, grower, farm,
 * field, crop planting) and a set of screen groups whose entries open screens through injected tab
 * navigators. The constructor only stores dependencies. SetApp creates the tabbed view and a
 * shared Tab_Navigator, builds the menu, sets permission flags, then starts the selection cascade.
 * Each selection setter rebuilds the next group's options and clicks its first real entry, so a
 * grower choice flows down through farm, field and crop planting. Menu lambdas read the current
 * selection when clicked, and notification-source events keep option names and the current
 * selection in step with data changes.
 */
using DalbeZo.Views;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.MainWPF.MainSelectUsers;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.MainWPF
{
    [SRDITransient]
    public class MainFormView_Content_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Screen navigators supplied by the constructor, one per screen type. They are not called
        /// while the menu is built. They are read inside the click lambdas created in ConfigureMenu
        /// and in the option builders, so a navigator only runs when its menu entry or option is
        /// clicked. The same holds for the second block of navigators below.
        /// </summary>
        readonly AdminCropRecordsPricing_TabNavigator _adminCropRecordsPricingTabNavigator;
        readonly AdminCropsView_TabNavigator _adminCropsViewTabNavigator;
        readonly AdminProductsView_TabNavigator _adminProductsViewTabNavigator;
        readonly AdminSystemFarms_TabNavigator _adminSystemFarmsTabNavigator;
        readonly AirCartTemplateList_TabNavigator _airCartTemplateListTabNavigator;
        readonly AirDrillFertPlacementEditor_View_TabNavigator _airDrillFertPlacementEditorViewTabNavigator;
        readonly AirDrillOpenerTypeEditorView_TabNavigator _airDrillOpenerTypeEditorViewTabNavigator;
        readonly AirDrillOpenerWidths_TabNavigator _airDrillOpenerWidthsTabNavigator;
        readonly AirDrillPackerType_TabNavigator _airDrillPackerTypeTabNavigator;
        readonly AirDrillTemplatesEditor_TabNavigator _airDrillTemplatesEditorTabNavigator;
        readonly AirDrillTypeEditor_TabNavigator _airDrillTypeEditorTabNavigator;
        readonly BayMapsObservationMainView_Tab_Navigator _bayMapsObservationMainViewTabNavigator;
        readonly CompanyAffiliatesView_TabNavigator _companyAffiliatesViewTabNavigator;
        readonly CompanyCropHealthsView_TabNavigator _companyCropHealthsViewTabNavigator;
        readonly CompanyFarmResponsibilitiesView_TabNavigator _companyFarmResponsibilitiesViewTabNavigator;
        readonly CompanyLandFormsView_TabNavigator _companyLandFormsViewTabNavigator;
        readonly CompanyMappingPriceLists_View_TabNavigator _companyMappingPriceListsViewTabNavigator;
        readonly CompanyVRCropTypeView_TabNavigator _companyVRCropTypeViewTabNavigator;
        readonly CropHealthsView_TabNavigator _cropHealthsViewTabNavigator;
        readonly EditFieldViewView_TabNavigator _editFieldViewViewTabNavigator;
        readonly EquipmentManufacturersView_TabNavigator _equipmentManufacturersViewTabNavigator;
        readonly EquipmentTypesView_TabNavigator _equipmentTypesViewTabNavigator;
        readonly FarmBlends_TabNavigator _farmBlendsTabNavigator;
        readonly FarmCropPlantingsOverViewTabNavigator _farmCropPlantingsOverViewTabNavigator;
        readonly FarmFertilizerPrices_TabNavigator _farmFertilizerPricesTabNavigator;
        readonly FarmFieldVRDefaultsView_TabNavigator _farmFieldVRDefaultsViewTabNavigator;
        readonly FarmList_TabNavigator _farmListTabNavigator;
        readonly FarmNoteTypesView_TabNavigator _farmNoteTypesViewTabNavigator;
        readonly FarmNotesViewer_View_Tab_Navigator _farmNotesViewerViewTabNavigator;
        readonly FarmOverviewView_TabNavigator _farmOverviewViewTabNavigator;
        readonly FarmVariableRateSettingsView_TabNavigator _farmVariableRateSettingsViewTabNavigator;
        readonly FertilityPlanList_TabNavigator _fertilityPlanListTabNavigator;
        readonly FertilizerApplicatorTypesView_TabNavigator _fertilizerApplicatorTypesViewTabNavigator;
        readonly FertilizerMeterTypesView_TabNavigator _fertilizerMeterTypesViewTabNavigator;
        readonly FertilizerMetersView_TabNavigator _fertilizerMetersViewTabNavigator;
        readonly FertilizerRateUnitsView_TabNavigator _fertilizerRateUnitsViewTabNavigator;
        readonly Fertilizers_Editor_TabNavigator _fertilizersEditorTabNavigator;
        readonly FertilizingEquipment_View_TabNavigator _fertilizingEquipmentViewTabNavigator;
        readonly FertilizingUnitTemplate_Editor_TabNavigator _fertilizingUnitTemplateEditorTabNavigator;
        readonly FieldCropPlantingsHistoryViewTabNavigator _fieldCropPlantingsHistoryViewTabNavigator;
        readonly FieldNoteTypesView_TabNavigator _fieldNoteTypesViewTabNavigator;
        readonly FieldNotesViewer_View_Tab_Navigator _fieldNotesViewerViewTabNavigator;
        readonly FieldOperationTypesView_TabNavigator _fieldOperationTypesViewTabNavigator;
        readonly FieldOverview_View_Tab_Navigator _fieldOverviewViewTabNavigator;
        readonly FieldOwners_View_Tab_Navigator _fieldOwnersViewTabNavigator;
        readonly FieldVRDefaultsView_TabNavigator _fieldVRDefaultsViewTabNavigator;
        readonly FieldVariableRatePrescriptions_View_Tab_Navigator _fieldVariableRatePrescriptionsViewTabNavigator;
        readonly FieldWeedObservations_View_Tab_Navigator _fieldWeedObservationsViewTabNavigator;
        readonly FileNameExtractorView_TabNavigator _fileNameExtractorViewTabNavigator;
        readonly HarvestOperationTypesView_TabNavigator _harvestOperationTypesViewTabNavigator;
        readonly HerbicideGroupsView_TabNavigator _herbicideGroupsViewTabNavigator;
        readonly HerbicideRateUnitsView_TabNavigator _herbicideRateUnitsViewTabNavigator;
        readonly InoculantsView_TabNavigator _inoculantsViewTabNavigator;
        readonly InsecticideGroupsView_TabNavigator _insecticideGroupsViewTabNavigator;
        readonly MachineControllerTypeEditor_TabNavigator _machineControllerTypeEditorTabNavigator;
        readonly Map3DObservationsMainView_Tab_Navigator _map3DObservationsMainViewTabNavigator;
        readonly Notifications_TabNavigator _notificationsTabNavigator;
        readonly PartCategoriesView_TabNavigator _partCategoriesViewTabNavigator;
        readonly PlantStandObservationList_View_TabNavigator _plantStandObservationListViewTabNavigator;
        readonly PlantStandReportView_TabNavigator _plantStandReportViewTabNavigator;
        readonly RxandReportsLogisticsView_TabNavigator _rxandReportsLogisticsViewTabNavigator;
        readonly ElnoRexImagesBlazor3DMap_TabNavigator _elnoRexImagesBlazor3DMapTabNavigator;
        readonly SalesRegionsView_TabNavigator _salesRegionsViewTabNavigator;
        readonly SeedRateCalculator_TabNavigator _seedRateCalculatorTabNavigator;
        readonly SeedingEquipmentListView_TabNavigator _seedingEquipmentListViewTabNavigator;
        readonly SeedingRateUnitsView_TabNavigator _seedingRateUnitsViewTabNavigator;
        readonly SoilSamplingLogisticsView_TabNavigator _soilSamplingLogisticsViewTabNavigator;
        readonly SoilTestFieldAreasView_TabNavigator _soilTestFieldAreasViewTabNavigator;
        readonly SoilTestPrintReportView_TabNavigator _soilTestPrintReportViewTabNavigator;
        readonly SoilTestSampleIDEditorView_TabNavigator _soilTestSampleIDEditorViewTabNavigator;
        readonly SoilTestSampleIDPrintView_TabNavigator _soilTestSampleIDPrintViewTabNavigator;
        readonly SoilTestSampleIDSearchScreen_TabNavigator _soilTestSampleIDSearchScreenTabNavigator;
        readonly SoilTestsEditorView_TabNavigator _soilTestsEditorViewTabNavigator;
        readonly SprayReportView_TabNavigator _sprayReportViewTabNavigator;
        readonly SwatMap3DMapReportView_TabNavigator _swatMap3DMapReportViewTabNavigator;
        readonly SwatMapsLogisticsView_Field_TabNavigator _swatMapsLogisticsViewFieldTabNavigator;
        readonly SwatMapsLogisticsView_TabNavigator _swatMapsLogisticsViewTabNavigator;
        readonly TissueTestFieldAreasView_TabNavigator _tissueTestFieldAreasViewTabNavigator;
        readonly TissueTestPrintReportView_TabNavigator _tissueTestPrintReportViewTabNavigator;
        readonly TissueTestsEditorView_TabNavigator _tissueTestsEditorViewTabNavigator;
        readonly VRZoneReportsWPF_TabNavigator _vrZoneReportsWPFTabNavigator;
        readonly VRZone_MainView_Tab_Navigator _vrZoneMainViewTabNavigator;
        readonly VariableRateExportReportView_TabNavigator _variableRateExportReportViewTabNavigator;
        readonly VariableRateMapReportView_TabNavigator _variableRateMapReportViewTabNavigator;
        readonly VariableRateOverview_View_TabNavigator _variableRateOverviewViewTabNavigator;
        readonly VariableRatePrescriptionGeneration_Batches_View_TabNavigator _variableRatePrescriptionGenerationBatchesViewTabNavigator;
        readonly VariableRateSummaryReportView_TabNavigator _variableRateSummaryReportViewTabNavigator;
        readonly WeedSeveritiesView_TabNavigator _weedSeveritiesViewTabNavigator;
        readonly WeedTypesView_TabNavigator _weedTypesViewTabNavigator;
        readonly WeedsEditorView_TabNavigator _weedsEditorViewTabNavigator;
        readonly yWeedDistributionsView_TabNavigator _yWeedDistributionsViewTabNavigator;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Second block of injected navigators, assigned at the end of the constructor after App,
        /// the user and the service provider. Several click lambdas call these through ?., so if
        /// one of them is null a non-async click does nothing instead of throwing.
        /// </summary>
        private readonly AdminConsultantGroupManagement_TabNavigator _adminConsultantGroupManagementTabNavigator;
        private readonly AdminSystemStats_TabNavigator _adminSystemStatsTabNavigator;
        private readonly AdminUserManagement_TabNavigator _adminUserManagementTabNavigator;
        private readonly UserSettingsView_TabNavigator _userSettingsViewTabNavigator;
        private readonly MappingLogisticsView_TabNavigator _mappingLogisticsViewTabNavigator;
        private readonly MappingLogisticsView_Field_TabNavigator _mappingLogisticsViewFieldTabNavigator;
        private readonly FieldScoutingReportView_TabNavigator _fieldScoutingReportViewTabNavigator;
        private readonly CompanySettingsView_TabNavigator _companySettingsViewTabNavigator;
        private readonly SwatMapReportView_Tab_Navigator _swatMapReportViewTabNavigator;
        private readonly FieldSentinelImagery_TabNavigator _fieldSentinelImageryTabNavigator;
        private readonly AdjacentCropReportView_TabNavigator _adjacentCropReportViewTabNavigator;
        private readonly FarmCropPlantingsReport_TabNavigator _farmCropPlantingsReportTabNavigator;
        private readonly FarmCrops_TabNavigator _farmCropsTabNavigator;
        private readonly FarmEquipmentWPFView_TabNavigator _farmEquipmentWPFViewTabNavigator;
        private readonly FarmMapsView_TabNavigator _farmMapsViewTabNavigator;
        private readonly FieldHistoryReportView_TabNavigator _fieldHistoryReportViewTabNavigator;
        private readonly FieldMapsBlazor3D_TabNavigator _fieldMapsBlazor3DTabNavigator;
        private readonly FieldMapsView_TabNavigator _fieldMapsViewTabNavigator;
        private readonly MultiKMZExport_View_TabNavigator _multiKMZExportViewTabNavigator;
        private readonly SWATMapsWorkFlow_TabNavigator _swatMapsWorkFlowTabNavigator;
        private readonly BayMapReportView_TabNavigator _bayMapReportViewTabNavigator;
        private readonly CropReportView_TabNavigator _cropReportViewTabNavigator;
        private readonly GeneralFarmReportView_TabNavigator _generalFarmReportViewTabNavigator;
        private readonly FarmField_View_WPF_TabNavigator _farmFieldViewWPFTabNavigator;
        private readonly FieldFilesView_TabNavigator _fieldFilesViewTabNavigator;

        /// <summary>
        /// Shared tab navigator created in SetApp. AddScreenGroup hands it to every screen group,
        /// and it is also set as the TabbedView's Tab_Navigator. It stays null until SetApp runs,
        /// so ConfigureMenu must not run before it exists.
        /// </summary>
        private Tab_Navigator navigator;
        /// <summary>
        /// The five selection groups are created by ConfigureMenu and are null until then. The
        /// option builders below use ?. on them, so calling a builder earlier adds nothing instead
        /// of throwing.
        /// </summary>
        private MainFormView_SelectionGroup_ViewModel growerGroupSelectionGroup;
        private MainFormView_SelectionGroup_ViewModel growerSelectionGroup;
        private MainFormView_SelectionGroup_ViewModel farmSelectionGroup;
        private MainFormView_SelectionGroup_ViewModel fieldSelectionGroup;
        private MainFormView_SelectionGroup_ViewModel cropPlantingSelectionGroup;
        /// <summary>
        /// Kept in fields, unlike most groups and screens, because
        /// ShowOrHideMenuItemsBasedOnUserPermissions sets UserHasPermission on them after
        /// ConfigureMenu has built them.
        /// </summary>
        private MainFormView_ScreenGroup_ViewModel administratorSettingsEditDropDownsGroup;
        private MainFormView_ScreenGroup_ViewModel administratorSettingsGroup;
        /// <summary>
        /// These three screens get permission flags that depend on a single setting or on the
        /// company, not on a shared list, so each one is held in its own field for the permission
        /// step and for Dispose.
        /// </summary>
        private MainFormView_Screen_ViewModel swatMapsGenerationScreen;
        private MainFormView_Screen_ViewModel multiKMZExportScreen;
        private MainFormView_Screen_ViewModel goProFilePropertiesScreen;
        /// <summary>
        /// Source of the current user, the user's contact and company, and every permission flag
        /// read by this class. Most menu lambdas read Contact.Company from it at click time.
        /// </summary>
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Stores the injected app, user, service provider and navigators, and builds no UI.
        /// Nothing here touches TabbedView or the selection groups. Callers must call SetApp
        /// afterwards before the menu or selection lists hold anything.
        /// </summary>
        public MainFormView_Content_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser,
            IServiceProvider serviceProvider,
            AdminConsultantGroupManagement_TabNavigator adminConsultantGroupManagementTabNavigator,
            AdminSystemStats_TabNavigator adminSystemStatsTabNavigator,
            AdminUserManagement_TabNavigator adminUserManagementTabNavigator,
            UserSettingsView_TabNavigator userSettingsViewTabNavigator,
            MappingLogisticsView_TabNavigator mappingLogisticsViewTabNavigator,
            MappingLogisticsView_Field_TabNavigator mappingLogisticsViewFieldTabNavigator,
            FieldScoutingReportView_TabNavigator fieldScoutingReportViewTabNavigator,
            CompanySettingsView_TabNavigator companySettingsViewTabNavigator,
            SwatMapReportView_Tab_Navigator swatMapReportViewTabNavigator,
            FieldSentinelImagery_TabNavigator fieldSentinelImageryTabNavigator,
            AdjacentCropReportView_TabNavigator adjacentCropReportViewTabNavigator,
            FarmCropPlantingsReport_TabNavigator farmCropPlantingsReportTabNavigator,
            FarmCrops_TabNavigator farmCropsTabNavigator,
            FarmEquipmentWPFView_TabNavigator farmEquipmentWPFViewTabNavigator,
            FarmMapsView_TabNavigator farmMapsViewTabNavigator,
            FieldHistoryReportView_TabNavigator fieldHistoryReportViewTabNavigator,
            FieldMapsBlazor3D_TabNavigator fieldMapsBlazor3DTabNavigator,
            FieldMapsView_TabNavigator fieldMapsViewTabNavigator,
            MultiKMZExport_View_TabNavigator multiKMZExportViewTabNavigator,
            SWATMapsWorkFlow_TabNavigator swatMapsWorkFlowTabNavigator,
            BayMapReportView_TabNavigator bayMapReportViewTabNavigator,
            CropReportView_TabNavigator cropReportViewTabNavigator,
            GeneralFarmReportView_TabNavigator generalFarmReportViewTabNavigator,
            FarmField_View_WPF_TabNavigator farmFieldViewWPFTabNavigator,
            FieldFilesView_TabNavigator fieldFilesViewTabNavigator,
            AdminCropRecordsPricing_TabNavigator adminCropRecordsPricingTabNavigator,
            AdminCropsView_TabNavigator adminCropsViewTabNavigator,
            AdminProductsView_TabNavigator adminProductsViewTabNavigator,
            AdminSystemFarms_TabNavigator adminSystemFarmsTabNavigator,
            AirCartTemplateList_TabNavigator airCartTemplateListTabNavigator,
            AirDrillFertPlacementEditor_View_TabNavigator airDrillFertPlacementEditorViewTabNavigator,
            AirDrillOpenerTypeEditorView_TabNavigator airDrillOpenerTypeEditorViewTabNavigator,
            AirDrillOpenerWidths_TabNavigator airDrillOpenerWidthsTabNavigator,
            AirDrillPackerType_TabNavigator airDrillPackerTypeTabNavigator,
            AirDrillTemplatesEditor_TabNavigator airDrillTemplatesEditorTabNavigator,
            AirDrillTypeEditor_TabNavigator airDrillTypeEditorTabNavigator,
            BayMapsObservationMainView_Tab_Navigator bayMapsObservationMainViewTabNavigator,
            CompanyAffiliatesView_TabNavigator companyAffiliatesViewTabNavigator,
            CompanyCropHealthsView_TabNavigator companyCropHealthsViewTabNavigator,
            CompanyFarmResponsibilitiesView_TabNavigator companyFarmResponsibilitiesViewTabNavigator,
            CompanyLandFormsView_TabNavigator companyLandFormsViewTabNavigator,
            CompanyMappingPriceLists_View_TabNavigator companyMappingPriceListsViewTabNavigator,
            CompanyVRCropTypeView_TabNavigator companyVRCropTypeViewTabNavigator,
            CropHealthsView_TabNavigator cropHealthsViewTabNavigator,
            EditFieldViewView_TabNavigator editFieldViewViewTabNavigator,
            EquipmentManufacturersView_TabNavigator equipmentManufacturersViewTabNavigator,
            EquipmentTypesView_TabNavigator equipmentTypesViewTabNavigator,
            FarmBlends_TabNavigator farmBlendsTabNavigator,
            FarmCropPlantingsOverViewTabNavigator farmCropPlantingsOverViewTabNavigator,
            FarmFertilizerPrices_TabNavigator farmFertilizerPricesTabNavigator,
            FarmFieldVRDefaultsView_TabNavigator farmFieldVRDefaultsViewTabNavigator,
            FarmList_TabNavigator farmListTabNavigator,
            FarmNoteTypesView_TabNavigator farmNoteTypesViewTabNavigator,
            FarmNotesViewer_View_Tab_Navigator farmNotesViewerViewTabNavigator,
            FarmOverviewView_TabNavigator farmOverviewViewTabNavigator,
            FarmVariableRateSettingsView_TabNavigator farmVariableRateSettingsViewTabNavigator,
            FertilityPlanList_TabNavigator fertilityPlanListTabNavigator,
            FertilizerApplicatorTypesView_TabNavigator fertilizerApplicatorTypesViewTabNavigator,
            FertilizerMeterTypesView_TabNavigator fertilizerMeterTypesViewTabNavigator,
            FertilizerMetersView_TabNavigator fertilizerMetersViewTabNavigator,
            FertilizerRateUnitsView_TabNavigator fertilizerRateUnitsViewTabNavigator,
            Fertilizers_Editor_TabNavigator fertilizersEditorTabNavigator,
            FertilizingEquipment_View_TabNavigator fertilizingEquipmentViewTabNavigator,
            FertilizingUnitTemplate_Editor_TabNavigator fertilizingUnitTemplateEditorTabNavigator,
            FieldCropPlantingsHistoryViewTabNavigator fieldCropPlantingsHistoryViewTabNavigator,
            FieldNoteTypesView_TabNavigator fieldNoteTypesViewTabNavigator,
            FieldNotesViewer_View_Tab_Navigator fieldNotesViewerViewTabNavigator,
            FieldOperationTypesView_TabNavigator fieldOperationTypesViewTabNavigator,
            FieldOverview_View_Tab_Navigator fieldOverviewViewTabNavigator,
            FieldOwners_View_Tab_Navigator fieldOwnersViewTabNavigator,
            FieldVRDefaultsView_TabNavigator fieldVRDefaultsViewTabNavigator,
            FieldVariableRatePrescriptions_View_Tab_Navigator fieldVariableRatePrescriptionsViewTabNavigator,
            FieldWeedObservations_View_Tab_Navigator fieldWeedObservationsViewTabNavigator,
            FileNameExtractorView_TabNavigator fileNameExtractorViewTabNavigator,
            HarvestOperationTypesView_TabNavigator harvestOperationTypesViewTabNavigator,
            HerbicideGroupsView_TabNavigator herbicideGroupsViewTabNavigator,
            HerbicideRateUnitsView_TabNavigator herbicideRateUnitsViewTabNavigator,
            InoculantsView_TabNavigator inoculantsViewTabNavigator,
            InsecticideGroupsView_TabNavigator insecticideGroupsViewTabNavigator,
            MachineControllerTypeEditor_TabNavigator machineControllerTypeEditorTabNavigator,
            Map3DObservationsMainView_Tab_Navigator map3DObservationsMainViewTabNavigator,
            Notifications_TabNavigator notificationsTabNavigator,
            PartCategoriesView_TabNavigator partCategoriesViewTabNavigator,
            PlantStandObservationList_View_TabNavigator plantStandObservationListViewTabNavigator,
            PlantStandReportView_TabNavigator plantStandReportViewTabNavigator,
            RxandReportsLogisticsView_TabNavigator rxandReportsLogisticsViewTabNavigator,
            ElnoRexImagesBlazor3DMap_TabNavigator elnoRexImagesBlazor3DMapTabNavigator,
            SalesRegionsView_TabNavigator salesRegionsViewTabNavigator,
            SeedRateCalculator_TabNavigator seedRateCalculatorTabNavigator,
            SeedingEquipmentListView_TabNavigator seedingEquipmentListViewTabNavigator,
            SeedingRateUnitsView_TabNavigator seedingRateUnitsViewTabNavigator,
            SoilSamplingLogisticsView_TabNavigator soilSamplingLogisticsViewTabNavigator,
            SoilTestFieldAreasView_TabNavigator soilTestFieldAreasViewTabNavigator,
            SoilTestPrintReportView_TabNavigator soilTestPrintReportViewTabNavigator,
            SoilTestSampleIDEditorView_TabNavigator soilTestSampleIDEditorViewTabNavigator,
            SoilTestSampleIDPrintView_TabNavigator soilTestSampleIDPrintViewTabNavigator,
            SoilTestSampleIDSearchScreen_TabNavigator soilTestSampleIDSearchScreenTabNavigator,
            SoilTestsEditorView_TabNavigator soilTestsEditorViewTabNavigator,
            SprayReportView_TabNavigator sprayReportViewTabNavigator,
            SwatMap3DMapReportView_TabNavigator swatMap3DMapReportViewTabNavigator,
            SwatMapsLogisticsView_Field_TabNavigator swatMapsLogisticsViewFieldTabNavigator,
            SwatMapsLogisticsView_TabNavigator swatMapsLogisticsViewTabNavigator,
            TissueTestFieldAreasView_TabNavigator tissueTestFieldAreasViewTabNavigator,
            TissueTestPrintReportView_TabNavigator tissueTestPrintReportViewTabNavigator,
            TissueTestsEditorView_TabNavigator tissueTestsEditorViewTabNavigator,
            VRZoneReportsWPF_TabNavigator vrZoneReportsWPFTabNavigator,
            VRZone_MainView_Tab_Navigator vrZoneMainViewTabNavigator,
            VariableRateExportReportView_TabNavigator variableRateExportReportViewTabNavigator,
            VariableRateMapReportView_TabNavigator variableRateMapReportViewTabNavigator,
            VariableRateOverview_View_TabNavigator variableRateOverviewViewTabNavigator,
            VariableRatePrescriptionGeneration_Batches_View_TabNavigator variableRatePrescriptionGenerationBatchesViewTabNavigator,
            VariableRateSummaryReportView_TabNavigator variableRateSummaryReportViewTabNavigator,
            WeedSeveritiesView_TabNavigator weedSeveritiesViewTabNavigator,
            WeedTypesView_TabNavigator weedTypesViewTabNavigator,
            WeedsEditorView_TabNavigator weedsEditorViewTabNavigator,
            yWeedDistributionsView_TabNavigator yWeedDistributionsViewTabNavigator
            )
        {
            _adminCropRecordsPricingTabNavigator = adminCropRecordsPricingTabNavigator;
            _adminCropsViewTabNavigator = adminCropsViewTabNavigator;
            _adminProductsViewTabNavigator = adminProductsViewTabNavigator;
            _adminSystemFarmsTabNavigator = adminSystemFarmsTabNavigator;
            _airCartTemplateListTabNavigator = airCartTemplateListTabNavigator;
            _airDrillFertPlacementEditorViewTabNavigator = airDrillFertPlacementEditorViewTabNavigator;
            _airDrillOpenerTypeEditorViewTabNavigator = airDrillOpenerTypeEditorViewTabNavigator;
            _airDrillOpenerWidthsTabNavigator = airDrillOpenerWidthsTabNavigator;
            _airDrillPackerTypeTabNavigator = airDrillPackerTypeTabNavigator;
            _airDrillTemplatesEditorTabNavigator = airDrillTemplatesEditorTabNavigator;
            _airDrillTypeEditorTabNavigator = airDrillTypeEditorTabNavigator;
            _bayMapsObservationMainViewTabNavigator = bayMapsObservationMainViewTabNavigator;
            _companyAffiliatesViewTabNavigator = companyAffiliatesViewTabNavigator;
            _companyCropHealthsViewTabNavigator = companyCropHealthsViewTabNavigator;
            _companyFarmResponsibilitiesViewTabNavigator = companyFarmResponsibilitiesViewTabNavigator;
            _companyLandFormsViewTabNavigator = companyLandFormsViewTabNavigator;
            _companyMappingPriceListsViewTabNavigator = companyMappingPriceListsViewTabNavigator;
            _companyVRCropTypeViewTabNavigator = companyVRCropTypeViewTabNavigator;
            _cropHealthsViewTabNavigator = cropHealthsViewTabNavigator;
            _editFieldViewViewTabNavigator = editFieldViewViewTabNavigator;
            _equipmentManufacturersViewTabNavigator = equipmentManufacturersViewTabNavigator;
            _equipmentTypesViewTabNavigator = equipmentTypesViewTabNavigator;
            _farmBlendsTabNavigator = farmBlendsTabNavigator;
            _farmCropPlantingsOverViewTabNavigator = farmCropPlantingsOverViewTabNavigator;
            _farmFertilizerPricesTabNavigator = farmFertilizerPricesTabNavigator;
            _farmFieldVRDefaultsViewTabNavigator = farmFieldVRDefaultsViewTabNavigator;
            _farmListTabNavigator = farmListTabNavigator;
            _farmNoteTypesViewTabNavigator = farmNoteTypesViewTabNavigator;
            _farmNotesViewerViewTabNavigator = farmNotesViewerViewTabNavigator;
            _farmOverviewViewTabNavigator = farmOverviewViewTabNavigator;
            _farmVariableRateSettingsViewTabNavigator = farmVariableRateSettingsViewTabNavigator;
            _fertilityPlanListTabNavigator = fertilityPlanListTabNavigator;
            _fertilizerApplicatorTypesViewTabNavigator = fertilizerApplicatorTypesViewTabNavigator;
            _fertilizerMeterTypesViewTabNavigator = fertilizerMeterTypesViewTabNavigator;
            _fertilizerMetersViewTabNavigator = fertilizerMetersViewTabNavigator;
            _fertilizerRateUnitsViewTabNavigator = fertilizerRateUnitsViewTabNavigator;
            _fertilizersEditorTabNavigator = fertilizersEditorTabNavigator;
            _fertilizingEquipmentViewTabNavigator = fertilizingEquipmentViewTabNavigator;
            _fertilizingUnitTemplateEditorTabNavigator = fertilizingUnitTemplateEditorTabNavigator;
            _fieldCropPlantingsHistoryViewTabNavigator = fieldCropPlantingsHistoryViewTabNavigator;
            _fieldNoteTypesViewTabNavigator = fieldNoteTypesViewTabNavigator;
            _fieldNotesViewerViewTabNavigator = fieldNotesViewerViewTabNavigator;
            _fieldOperationTypesViewTabNavigator = fieldOperationTypesViewTabNavigator;
            _fieldOverviewViewTabNavigator = fieldOverviewViewTabNavigator;
            _fieldOwnersViewTabNavigator = fieldOwnersViewTabNavigator;
            _fieldVRDefaultsViewTabNavigator = fieldVRDefaultsViewTabNavigator;
            _fieldVariableRatePrescriptionsViewTabNavigator = fieldVariableRatePrescriptionsViewTabNavigator;
            _fieldWeedObservationsViewTabNavigator = fieldWeedObservationsViewTabNavigator;
            _fileNameExtractorViewTabNavigator = fileNameExtractorViewTabNavigator;
            _harvestOperationTypesViewTabNavigator = harvestOperationTypesViewTabNavigator;
            _herbicideGroupsViewTabNavigator = herbicideGroupsViewTabNavigator;
            _herbicideRateUnitsViewTabNavigator = herbicideRateUnitsViewTabNavigator;
            _inoculantsViewTabNavigator = inoculantsViewTabNavigator;
            _insecticideGroupsViewTabNavigator = insecticideGroupsViewTabNavigator;
            _machineControllerTypeEditorTabNavigator = machineControllerTypeEditorTabNavigator;
            _map3DObservationsMainViewTabNavigator = map3DObservationsMainViewTabNavigator;
            _notificationsTabNavigator = notificationsTabNavigator;
            _partCategoriesViewTabNavigator = partCategoriesViewTabNavigator;
            _plantStandObservationListViewTabNavigator = plantStandObservationListViewTabNavigator;
            _plantStandReportViewTabNavigator = plantStandReportViewTabNavigator;
            _rxandReportsLogisticsViewTabNavigator = rxandReportsLogisticsViewTabNavigator;
            _elnoRexImagesBlazor3DMapTabNavigator = elnoRexImagesBlazor3DMapTabNavigator;
            _salesRegionsViewTabNavigator = salesRegionsViewTabNavigator;
            _seedRateCalculatorTabNavigator = seedRateCalculatorTabNavigator;
            _seedingEquipmentListViewTabNavigator = seedingEquipmentListViewTabNavigator;
            _seedingRateUnitsViewTabNavigator = seedingRateUnitsViewTabNavigator;
            _soilSamplingLogisticsViewTabNavigator = soilSamplingLogisticsViewTabNavigator;
            _soilTestFieldAreasViewTabNavigator = soilTestFieldAreasViewTabNavigator;
            _soilTestPrintReportViewTabNavigator = soilTestPrintReportViewTabNavigator;
            _soilTestSampleIDEditorViewTabNavigator = soilTestSampleIDEditorViewTabNavigator;
            _soilTestSampleIDPrintViewTabNavigator = soilTestSampleIDPrintViewTabNavigator;
            _soilTestSampleIDSearchScreenTabNavigator = soilTestSampleIDSearchScreenTabNavigator;
            _soilTestsEditorViewTabNavigator = soilTestsEditorViewTabNavigator;
            _sprayReportViewTabNavigator = sprayReportViewTabNavigator;
            _swatMap3DMapReportViewTabNavigator = swatMap3DMapReportViewTabNavigator;
            _swatMapsLogisticsViewFieldTabNavigator = swatMapsLogisticsViewFieldTabNavigator;
            _swatMapsLogisticsViewTabNavigator = swatMapsLogisticsViewTabNavigator;
            _tissueTestFieldAreasViewTabNavigator = tissueTestFieldAreasViewTabNavigator;
            _tissueTestPrintReportViewTabNavigator = tissueTestPrintReportViewTabNavigator;
            _tissueTestsEditorViewTabNavigator = tissueTestsEditorViewTabNavigator;
            _vrZoneReportsWPFTabNavigator = vrZoneReportsWPFTabNavigator;
            _vrZoneMainViewTabNavigator = vrZoneMainViewTabNavigator;
            _variableRateExportReportViewTabNavigator = variableRateExportReportViewTabNavigator;
            _variableRateMapReportViewTabNavigator = variableRateMapReportViewTabNavigator;
            _variableRateOverviewViewTabNavigator = variableRateOverviewViewTabNavigator;
            _variableRatePrescriptionGenerationBatchesViewTabNavigator = variableRatePrescriptionGenerationBatchesViewTabNavigator;
            _variableRateSummaryReportViewTabNavigator = variableRateSummaryReportViewTabNavigator;
            _weedSeveritiesViewTabNavigator = weedSeveritiesViewTabNavigator;
            _weedTypesViewTabNavigator = weedTypesViewTabNavigator;
            _weedsEditorViewTabNavigator = weedsEditorViewTabNavigator;
            _yWeedDistributionsViewTabNavigator = yWeedDistributionsViewTabNavigator;

            // App is read later by SetApp to create the TabbedView and navigator, by
            // AddSelectionGroup and AddScreenGroup, and by the event subscription methods for
            // crNotificationSource.
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
            _adminConsultantGroupManagementTabNavigator = adminConsultantGroupManagementTabNavigator;
            _adminSystemStatsTabNavigator = adminSystemStatsTabNavigator;
            _adminUserManagementTabNavigator = adminUserManagementTabNavigator;
            _userSettingsViewTabNavigator = userSettingsViewTabNavigator;
            _mappingLogisticsViewTabNavigator = mappingLogisticsViewTabNavigator;
            _mappingLogisticsViewFieldTabNavigator = mappingLogisticsViewFieldTabNavigator;
            _fieldScoutingReportViewTabNavigator = fieldScoutingReportViewTabNavigator;
            _companySettingsViewTabNavigator = companySettingsViewTabNavigator;
            _swatMapReportViewTabNavigator = swatMapReportViewTabNavigator;
            _fieldSentinelImageryTabNavigator = fieldSentinelImageryTabNavigator;
            _adjacentCropReportViewTabNavigator = adjacentCropReportViewTabNavigator;
            _farmCropPlantingsReportTabNavigator = farmCropPlantingsReportTabNavigator;
            _farmCropsTabNavigator = farmCropsTabNavigator;
            _farmEquipmentWPFViewTabNavigator = farmEquipmentWPFViewTabNavigator;
            _farmMapsViewTabNavigator = farmMapsViewTabNavigator;
            _fieldHistoryReportViewTabNavigator = fieldHistoryReportViewTabNavigator;
            _fieldMapsBlazor3DTabNavigator = fieldMapsBlazor3DTabNavigator;
            _fieldMapsViewTabNavigator = fieldMapsViewTabNavigator;
            _multiKMZExportViewTabNavigator = multiKMZExportViewTabNavigator;
            _swatMapsWorkFlowTabNavigator = swatMapsWorkFlowTabNavigator;
            _bayMapReportViewTabNavigator = bayMapReportViewTabNavigator;
            _cropReportViewTabNavigator = cropReportViewTabNavigator;
            _generalFarmReportViewTabNavigator = generalFarmReportViewTabNavigator;
            _farmFieldViewWPFTabNavigator = farmFieldViewWPFTabNavigator;
            _fieldFilesViewTabNavigator = fieldFilesViewTabNavigator;
        }
        /// <summary>
        /// Second-stage setup that must follow the constructor. The order matters: TabbedView is
        /// created first because the navigator and every selection group get a reference to it; the
        /// navigator comes next because AddScreenGroup passes it to each screen group; the menu
        /// must exist before permissions are applied; selections come last so the cascade has
        /// groups to fill.
        /// </summary>
        public void SetApp(Window parentWindow, TabbedView.TabbedView_View tabbedView_View)
        {
            ParentWindow = parentWindow;

            // A new view model is built on each call. When the caller passes no view, a fresh
            // TabbedView_View is created, so TabbedView.TabbedView_View is never left null here.
            TabbedView = new TabbedView.TabbedView_ViewModel(App);
            TabbedView.TabbedView_View = tabbedView_View ?? new TabbedView.TabbedView_View();
            TabbedView.ParentWindow = parentWindow;
            // The tabbed view gets the user taken from the injected ClientDeviceUser, not from
            // App.
            TabbedView.CurrentUser = _clientDeviceUser.CurrentUser;

            // The navigator starts with this one tabbed view in its TabbedViews. The TabbedView is
            // then linked back to it, so tabs opened through either side reach the same navigator.
            navigator = new Tab_Navigator(App);
            navigator.TabbedViews.Add(TabbedView);
            navigator.ParentWindow = this.ParentWindow;
            TabbedView.Tab_Navigator = navigator;

            // ConfigureMenu assigns administratorSettingsGroup, swatMapsGenerationScreen and the
            // other fields that the permission method writes to. Swapping these two calls would
            // dereference null fields.
            ConfigureMenu();
            ShowOrHideMenuItemsBasedOnUserPermissions();

            // Starts the selection cascade. Building the grower-group options and clicking the
            // "Default" entry sets GrowerGroup, which fills growers and clicks the first one,
            // which fills farms, and so on down to the crop planting.
            GetGrowerGroupsForUser();
            SelectFirstGrowerGroup();
        }

        #region Selection options
        /// <summary>
        /// Rebuilds the grower-group options from scratch: the Add/Edit entry, then "Default", then
        /// one entry per grower group of the user's company. Clearing first stops repeated calls
        /// from stacking duplicate entries. If ConfigureMenu has not run, the ?. calls add nothing,
        /// but the company's groups are still enumerated.
        /// </summary>
        private void GetGrowerGroupsForUser()
        {
            if (growerGroupSelectionGroup != null)
            {
                ViewModelBase_Manager.ClearBindingList<MainFormView_SelectionGroup_Option_ViewModel>(growerGroupSelectionGroup.Options);
            }

            // This Add/Edit entry has an empty click action. It is added first, which is why the
            // select-first helpers start at index 1.
            growerGroupSelectionGroup?.AddOption("Add/Edit Grower Groups", Guid.Empty, "Pencil.png", () => { }, null);
            // "Default" clears the group by setting GrowerGroup to null. The setter then titles
            // the section "Group - Default" and rebuilds and reselects growers, all before the
            // section closes.
            growerGroupSelectionGroup?.AddOption("Default", Guid.Empty, "diamond_blue.ico", () =>
            {
                GrowerGroup = null;
                growerGroupSelectionGroup.CloseSectionAction();
            }, null);

            // Under C# foreach rules each iteration has its own growerGroup variable, so every
            // lambda captures its own group. Clicking an entry assigns that group and triggers the
            // grower cascade.
            foreach (CropRecordsClientDB.CompanyGrowerGroup growerGroup in Company_Manager.CompanyGrowerGroups(_clientDeviceUser.Contact.Company))
            {
                growerGroupSelectionGroup?.AddOption(growerGroup.GrowerGroupName, growerGroup.CompanyGrowerGroupID, "diamond_blue.ico", () =>
                {
                    GrowerGroup = growerGroup;
                    growerGroupSelectionGroup.CloseSectionAction();
                }, null);
            }
        }

        /// <summary>
        /// Clicks the second option. The Add/Edit entry is added first and "Default" second, so
        /// once options are built the count is at least two and "Default" is the entry clicked,
        /// setting GrowerGroup to null.
        /// </summary>
        private void SelectFirstGrowerGroup()
        {
            if (growerGroupSelectionGroup != null && growerGroupSelectionGroup.Options.Count > 1)
            {
                growerGroupSelectionGroup.Options[1].ScreenClickedAction();
            }
        }

        /// <summary>
        /// Rebuilds the grower list for the user from ClientDeviceUserManager.Growers, with the
        /// Add/Edit entry first. This method does not read GrowerGroup, so the grower list is the
        /// same whichever group is selected.
        /// </summary>
        private void GetGrowersForUser()
        {
            if (growerSelectionGroup != null)
            {
                ViewModelBase_Manager.ClearBindingList<MainFormView_SelectionGroup_Option_ViewModel>(growerSelectionGroup.Options);
            }

            growerSelectionGroup?.AddOption("Add/Edit Growers", Guid.Empty, "Pencil.png", () => { }, null);

            foreach (CropRecordsClientDB.Company grower in ClientDeviceUserManager.Growers(_clientDeviceUser, true, false))
            {
                // The click action sets Grower, which starts the farm cascade, and then closes the
                // section. The second lambda is the option's refresh callback.
                growerSelectionGroup?.AddOption(grower.CompanyName, grower.CompanyID, "diamond_blue.ico", () =>
                {
                    Grower = grower;
                    growerSelectionGroup.CloseSectionAction();
                }, (MainFormView_SelectionGroup_Option_ViewModel optionGroup) =>
                {
                    // Refresh callback: reloads this grower entity and copies its current name
                    // onto the option label, so a renamed grower shows the new name without the
                    // list being rebuilt.
                    grower.Reload();
                    optionGroup.OptionName = grower.CompanyName;
                });
            }
        }

        /// <summary>
        /// Clicks the first real grower at index 1. With no growers the count is 1 and nothing
        /// happens. Grower then keeps its previous value, and the farm, field and crop lists are
        /// not rebuilt.
        /// </summary>
        private void SelectFirstGrower()
        {
            if (growerSelectionGroup != null && growerSelectionGroup.Options.Count > 1)
            {
                growerSelectionGroup.Options[1].ScreenClickedAction();
            }
        }

        /// <summary>
        /// Rebuilds two parallel collections: the farm selection options and FarmVMs for the farm
        /// popup. Both are filled from the same loop, in the same order. FarmVMs is cleared outside
        /// the null check, so it resets even before the selection group exists.
        /// </summary>
        private void GetFarmsForGrower()
        {
            if (farmSelectionGroup != null)
            {
                ViewModelBase_Manager.ClearBindingList<MainFormView_SelectionGroup_Option_ViewModel>(farmSelectionGroup.Options);
            }
            ViewModelBase_Manager.ClearBindingList<Main_Farm_ViewModel>(FarmVMs);

            farmSelectionGroup?.AddOption("Add/Edit Farms", Guid.Empty, "Pencil.png", () => { }, null);

            // The farm list depends on both the user and the selected grower, so the options
            // change whenever the grower changes. A null grower leaves only "Add/Edit Farms".
            foreach (CropRecordsClientDB.Farm_Desktop farm in Grower == null ? new List<CropRecordsClientDB.Farm_Desktop>() : ClientDeviceUserManager.GrowerFarms(_clientDeviceUser, Grower, true, false))
            {
                // One Main_Farm_ViewModel per farm option. FarmSelectedAction later reads its Farm
                // property.
                FarmVMs.Add(new Main_Farm_ViewModel(farm));
                // Clicking a farm sets Farm, which rebuilds and reselects fields, then closes the
                // section. The refresh callback reloads the farm and updates the label, as for
                // growers.
                farmSelectionGroup?.AddOption(farm.FarmName, farm.FarmID, "diamond_blue.ico", () =>
                {
                    Farm = farm;
                    farmSelectionGroup.CloseSectionAction();
                }, (MainFormView_SelectionGroup_Option_ViewModel optionGroup) =>
                {
                    farm.Reload();
                    optionGroup.OptionName = farm.FarmName;
                });
            }
        }

        /// <summary>
        /// Clicks the first farm after the Add/Edit entry. For a null grower only the Add/Edit
        /// entry exists, so nothing is clicked and Farm keeps its earlier value.
        /// </summary>
        private void SelectFirstFarm()
        {
            if (farmSelectionGroup != null && farmSelectionGroup.Options.Count > 1)
            {
                farmSelectionGroup.Options[1].ScreenClickedAction();
            }
        }

        /// <summary>
        /// Lists the fields of the current farm with _farm.Fields(), with no null guard on _farm.
        /// In this class it runs only from the Farm setter, after _farm has been assigned.
        /// </summary>
        private void GetFieldsForFarm()
        {
            if (fieldSelectionGroup != null)
            {
                ViewModelBase_Manager.ClearBindingList<MainFormView_SelectionGroup_Option_ViewModel>(fieldSelectionGroup.Options);
            }

            // Add/Edit Fields opens the farm field editor for whatever _farm holds when clicked,
            // not the farm current when the list was built.
            fieldSelectionGroup?.AddOption("Add/Edit Fields", Guid.Empty, "Pencil.png", async () => await _farmFieldViewWPFTabNavigator.ShowEditFarmFieldsDocument(TabbedView, _farm), null);

            foreach (CropRecordsClientDB.Field field in _farm.Fields())
            {
                // Clicking a field sets Field, which rebuilds and reselects crop plantings. The
                // refresh callback reloads the field and updates the label.
                fieldSelectionGroup?.AddOption(field.FieldName, field.FieldID, "diamond_blue.ico", () =>
                {
                    Field = field;
                    fieldSelectionGroup.CloseSectionAction();
                }, (MainFormView_SelectionGroup_Option_ViewModel optionGroup) =>
                {
                    field.Reload();
                    optionGroup.OptionName = field.FieldName;
                });
            }
        }

        /// <summary>
        /// Clicks the first field after the Add/Edit entry. A farm with no fields leaves Field, and
        /// so the crop list, unchanged from the previous farm.
        /// </summary>
        private void SelectFirstField()
        {
            if (fieldSelectionGroup != null && fieldSelectionGroup.Options.Count > 1)
            {
                fieldSelectionGroup.Options[1].ScreenClickedAction();
            }
        }

        /// <summary>
        /// Rebuilds crop-planting options for the current field, each labelled "&lt;crop year&gt;
        /// &lt;crops and varieties&gt;". These options pass no refresh callback, unlike grower,
        /// farm and field options.
        /// </summary>
        private void GetCropPlantingsForField()
        {
            if (cropPlantingSelectionGroup != null)
            {
                ViewModelBase_Manager.ClearBindingList<MainFormView_SelectionGroup_Option_ViewModel>(cropPlantingSelectionGroup.Options);
            }

            // Add/Edit Crops opens the farm crop plantings editor for the farm and crop year read
            // at click time.
            cropPlantingSelectionGroup?.AddOption("Add/Edit Crops", Guid.Empty, "Pencil.png", () => _farmCropPlantingsOverViewTabNavigator.DisplayEditFarmCropPlantings(TabbedView, _farm, _cropYear), null);

            // A null field leaves only "Add/Edit Crops".
            foreach (CropRecordsClientDB.CropPlanting cropPlanting in _field == null ? new List<CropRecordsClientDB.CropPlanting>() : FieldManager.CropPlantings(_field))
            {
                // The option text is the planting's CropYear, a space, then
                // CropsAndVarietiesPlantedString(). The planting's ID is the option ID that the
                // event handlers' matching would use.
                cropPlantingSelectionGroup?.AddOption($"{cropPlanting.CropYear} {cropPlanting.CropsAndVarietiesPlantedString()}", cropPlanting.CropPlantingID, "diamond_blue.ico", () =>
                {
                    CropPlanting = cropPlanting;
                    cropPlantingSelectionGroup.CloseSectionAction();
                }, null);
            }
        }

        /// <summary>
        /// Clicks the first planting after the Add/Edit entry. This only sets CropPlanting, which
        /// ends the cascade.
        /// </summary>
        private void SelectFirstCropPlanting()
        {
            if (cropPlantingSelectionGroup != null && cropPlantingSelectionGroup.Options.Count > 1)
            {
                cropPlantingSelectionGroup.Options[1].ScreenClickedAction();
            }
        }
        #endregion

        #region SelectionGroups
        /// <summary>
        /// Five entries in the order Group, Grower, Farm, Field, Crop, rebuilt by ConfigureMenu.
        /// SelectionGroup_OnExpandedChanged scans this list to decide whether the navigation pane
        /// is expanded.
        /// </summary>
        public BindingList<MainFormView_SelectionGroup_ViewModel> SelectionGroups { get; set; } = new BindingList<MainFormView_SelectionGroup_ViewModel>();

        /// <summary>
        /// Screen groups in the order ConfigureMenu adds them. The search filter and the
        /// expand/collapse commands iterate this list.
        /// </summary>
        public BindingList<MainFormView_ScreenGroup_ViewModel> ScreenGroups { get; set; } = new BindingList<MainFormView_ScreenGroup_ViewModel>();
        bool _expandNavigationPane;
        /// <summary>
        /// True while any selection group is expanded. It is kept in step by
        /// SelectionGroup_OnExpandedChanged, which only assigns when the value changes.
        /// </summary>
        public bool ExpandNavigationPane
        {
            get { return _expandNavigationPane; }
            set { _expandNavigationPane = value; OnPropertyChanged("ExpandNavigationPane"); }
        }

        /// <summary>
        /// Initialised from the local clock's current year. The menu lambdas pass the backing field
        /// _cropYear to the crop screens; the private property is the only path that raises
        /// CropYear change notifications.
        /// </summary>
        int _cropYear = DateTime.Now.Year;
        int CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        CropRecordsClientDB.CompanyGrowerGroup _growerGroup = null;
        /// <summary>
        /// Setting the group retitles the Group section, using "Default" for null, and then
        /// rebuilds the grower options and clicks the first grower. Every assignment reruns this
        /// cascade, even when the value does not change.
        /// </summary>
        CropRecordsClientDB.CompanyGrowerGroup GrowerGroup
        {
            get { return _growerGroup; }
            set
            {
                _growerGroup = value;
                if (_growerGroup != null)
                {
                    growerGroupSelectionGroup?.SetSelectionGroupName($"Group - {_growerGroup.GrowerGroupName}");
                }
                else
                {
                    growerGroupSelectionGroup?.SetSelectionGroupName($"Group - Default");
                }

                GetGrowersForUser();
                SelectFirstGrower();
            }
        }

        CropRecordsClientDB.Company _grower = null;
        /// <summary>
        /// Sets the grower and its display name, retitles the section, then rebuilds farms and
        /// selects the first. Example: a grower named "Acme Farms" gives GrowerName "Acme Farms"
        /// and the title "Grower - Acme Farms". Null gives an empty GrowerName, the title "Grower -
        /// ", and a farm list holding only Add/Edit Farms.
        /// </summary>
        CropRecordsClientDB.Company Grower
        {
            get { return _grower; }
            set
            {
                _grower = value;
                GrowerName = _grower?.CompanyName ?? "";

                growerSelectionGroup?.SetSelectionGroupName($"Grower - {_grower?.CompanyName}");
                GetFarmsForGrower();
                SelectFirstFarm();
            }
        }
        string _growerName = "";
        /// <summary>
        /// Bindable copy of the selected grower's name. It is set by the Grower setter and by the
        /// company update handler, and is empty when no grower is selected.
        /// </summary>
        public string GrowerName
        {
            get { return _growerName; }
            set
            {
                _growerName = value;
                RaisePropertyChanged("GrowerName");
            }
        }

        /// <summary>
        /// Farm view models for the farm popup, rebuilt by GetFarmsForGrower alongside the farm
        /// selection options.
        /// </summary>
        public BindingList<Main_Farm_ViewModel> FarmVMs { get; set; } = new BindingList<Main_Farm_ViewModel>();

        CropRecordsClientDB.Farm_Desktop _farm = null;
        /// <summary>
        /// FarmName is assigned before the title because the title reads the backing field
        /// _farmName. Example: farm "North Quarter" gives "Farm - North Quarter". Then the field
        /// list is rebuilt for the new farm and its first field selected.
        /// </summary>
        CropRecordsClientDB.Farm_Desktop Farm
        {
            get { return _farm; }
            set
            {
                _farm = value;
                FarmName = _farm?.FarmName ?? "";
                farmSelectionGroup?.SetSelectionGroupName($"Farm - {_farmName}");

                GetFieldsForFarm();
                SelectFirstField();
            }
        }
        string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        CropRecordsClientDB.Field _field = null;
        /// <summary>
        /// Same order as Farm: name first, since the title interpolates _fieldName, then the crop
        /// plantings of the new field are rebuilt and the first one is selected. A null field gives
        /// "Field - " and a crop list holding only the Add/Edit entry.
        /// </summary>
        CropRecordsClientDB.Field Field
        {
            get { return _field; }
            set
            {
                _field = value;
                if (_field != null)
                {
                    FieldName = _field.FieldName;
                }
                else
                {
                    FieldName = "";
                }

                fieldSelectionGroup?.SetSelectionGroupName($"Field - {_fieldName}");
                GetCropPlantingsForField();
                SelectFirstCropPlanting();
            }
        }
        string _fieldName = "";
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        CropRecordsClientDB.CropPlanting _cropPlanting = null;
        /// <summary>
        /// End of the selection chain: it only retitles the Crop section, as "Crop - &lt;year&gt; -
        /// &lt;crops&gt; " with a trailing space, or "Crop - " for null. Nothing below it is
        /// rebuilt.
        /// </summary>
        CropRecordsClientDB.CropPlanting CropPlanting
        {
            get { return _cropPlanting; }
            set
            {
                _cropPlanting = value;
                if (_cropPlanting != null)
                {
                    cropPlantingSelectionGroup?.SetSelectionGroupName($"Crop - {_cropPlanting.CropYear} - {_cropPlanting.CropsAndVarietiesPlantedString()} ");
                }
                else
                {
                    cropPlantingSelectionGroup?.SetSelectionGroupName("Crop - ");
                }
            }
        }

        public string TestButtonText
        {
            get { return _testButtonText; }
            set
            {
                _testButtonText = value;
                RaisePropertyChanged("TestButtonText");
            }
        }
        string _testButtonText = "a";


        #region pick user popup
        bool _pickUserPopupExpanded = false;
        /// <summary>
        /// The setter stores the value without raising a notification.
        /// TogglePickUserPopupExpandedAction raises PickUserPopupExpanded itself, so an assignment
        /// made any other way does not update bindings.
        /// </summary>
        public bool PickUserPopupExpanded
        {
            get { return _pickUserPopupExpanded; }
            set
            {
                _pickUserPopupExpanded = value;
            }
        }

        ICommand _togglePickUserPopupExpandedCommand;
        /// <summary>
        /// Created once on first read and cached, so every binding that reads the property gets the
        /// same command instance.
        /// </summary>
        public ICommand TogglePickUserPopupExpandedCommand
        {
            get
            {
                if (this._togglePickUserPopupExpandedCommand == null)
                {
                    this._togglePickUserPopupExpandedCommand = new DelegateCommand(TogglePickUserPopupExpandedAction);
                }
                return _togglePickUserPopupExpandedCommand;
            }
        }

        /// <summary>
        /// Flips the popup state, then raises the notification that the setter leaves out.
        /// </summary>
        private void TogglePickUserPopupExpandedAction()
        {
            PickUserPopupExpanded = !PickUserPopupExpanded;
            OnPropertyChanged("PickUserPopupExpanded");
        }

        public BindingList<Main_ClientDeviceUser_ViewModel> ClientDeviceUsersVMs { get; set; } = new BindingList<Main_ClientDeviceUser_ViewModel>();
        #endregion

        #region pick farms popup
        bool _pickFarmPopupExpanded = false;
        /// <summary>
        /// Unlike the user popup, this setter raises its own notification, so the toggle and
        /// FarmSelectedAction only need to assign it.
        /// </summary>
        public bool PickFarmPopupExpanded
        {
            get { return _pickFarmPopupExpanded; }
            set
            {
                _pickFarmPopupExpanded = value;
                OnPropertyChanged("PickFarmPopupExpanded");
            }
        }

        private ICommand _togglePickFarmPopupExpandedCommand;
        public ICommand TogglePickFarmPopupExpandedCommand
        {
            get
            {
                if (this._togglePickFarmPopupExpandedCommand == null)
                {
                    this._togglePickFarmPopupExpandedCommand = new DelegateCommand(TogglePickFarmPopupExpandedAction);
                }
                return _togglePickFarmPopupExpandedCommand;
            }
        }

        private void TogglePickFarmPopupExpandedAction()
        {
            PickFarmPopupExpanded = !PickFarmPopupExpanded;
        }

        private RelayCommand<Main_Farm_ViewModel> _farmSelectedCommand;
        /// <summary>
        /// Lazily created with ??= style caching, so the same RelayCommand is handed out on each
        /// read.
        /// </summary>
        public RelayCommand<Main_Farm_ViewModel> FarmSelectedCommand
        {
            get
            {
                return this._farmSelectedCommand ?? (_farmSelectedCommand = new RelayCommand<Main_Farm_ViewModel>(FarmSelectedAction));
            }
        }
        /// <summary>
        /// A null view model leaves the current farm as it is. A non-null one sets Farm, which
        /// retitles the Farm section and reselects field and crop planting. The popup is closed in
        /// both cases.
        /// </summary>
        private async Task FarmSelectedAction(Main_Farm_ViewModel farmViewModel)
        {
            if (farmViewModel != null)
            {
                this.Farm = farmViewModel.Farm;
            }

            PickFarmPopupExpanded = false;
        }
        #endregion

        #region SearchTextBox

        string _searchText = "";
        /// <summary>
        /// Each change raises SearchText and immediately reapplies the filter to every screen group
        /// with the new text.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                ApplySearchTextFilters();
            }
        }
        /// <summary>
        /// Builds a new command on each read. Clearing goes through the SearchText setter, so the
        /// filters rerun with the empty text rather than keeping the old filter.
        /// </summary>
        public ICommand ClearSearchCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    this.SearchText = "";
                });
            }
        }

        #endregion

        /// <summary>
        /// Assigns only the groups that are collapsed, so groups already expanded are not written
        /// again. A new command instance is returned on each read.
        /// </summary>
        public ICommand ExpandAllCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    foreach (MainFormView_ScreenGroup_ViewModel sg in ScreenGroups)
                    {
                        if (!sg.IsExpanded)
                        {
                            sg.IsExpanded = true;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Mirror of ExpandAllCommand: only groups currently expanded are set to collapsed.
        /// </summary>
        public ICommand CollapseAllCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    foreach (MainFormView_ScreenGroup_ViewModel sg in ScreenGroups)
                    {
                        if (sg.IsExpanded)
                        {
                            sg.IsExpanded = false;
                        }
                    }
                });
            }
        }
        #endregion

        #region Add Selection and ScreenGroups
        /// <summary>
        /// Screens granted only to users whose company type is "Consultant Group". Filled by
        /// ConfigureMenu and read by the permission method.
        /// </summary>
        readonly List<MainFormView_Screen_ViewModel> consultantGroupScreens = new List<MainFormView_Screen_ViewModel>();

        /// <summary>
        /// Screen lists keyed by the permission rule that decides their UserHasPermission flag.
        /// ConfigureMenu clears and refills them, and ShowOrHideMenuItemsBasedOnUserPermissions
        /// applies one rule per list.
        /// </summary>
        readonly List<MainFormView_Screen_ViewModel> adminOnlyScreens = new List<MainFormView_Screen_ViewModel>();
        readonly List<MainFormView_Screen_ViewModel> adminOrCropsAdminScreens = new List<MainFormView_Screen_ViewModel>();
        readonly List<MainFormView_Screen_ViewModel> adminOrWeedsAdminScreens = new List<MainFormView_Screen_ViewModel>();
        readonly List<MainFormView_Screen_ViewModel> adminOrHerbicideAdminScreens = new List<MainFormView_Screen_ViewModel>();

        /// <summary>
        /// Builds the whole menu: the five selection groups, then the screen groups with their
        /// entries. Each entry's lambda reads _farm, _field, _grower, _cropPlanting, _cropYear and
        /// TabbedView when clicked, so entries always act on the current selection. Screens whose
        /// visibility depends on permissions are put into the lists or fields that the permission
        /// method reads. The collections are cleared first, so a repeated call does not duplicate
        /// groups.
        /// </summary>
        private void ConfigureMenu()
        {

            // Clearing before re-adding stops a second SetApp from leaving two sets of selection
            // groups in SelectionGroups.
            ViewModelBase_Manager.ClearBindingList<MainFormView_SelectionGroup_ViewModel>(SelectionGroups);

            // The order here is the order of SelectionGroups and matches the cascade: group,
            // grower, farm, field, crop.
            growerGroupSelectionGroup = AddSelectionGroup("Group");
            growerSelectionGroup = AddSelectionGroup("Grower");
            farmSelectionGroup = AddSelectionGroup("Farm");
            fieldSelectionGroup = AddSelectionGroup("Field");
            cropPlantingSelectionGroup = AddSelectionGroup("Crop");

            // The consultant list is cleared together with ScreenGroups, because both are refilled
            // below. The admin lists are cleared further down, just before they are filled.
            consultantGroupScreens.Clear();
            ViewModelBase_Manager.ClearBindingList<MainFormView_ScreenGroup_ViewModel>(ScreenGroups);

            #region GeneralScreenGroup
            // Screen group order follows the AddScreenGroup calls in this method. Entries whose
            // result is discarded with _ need no later permission change.
            MainFormView_ScreenGroup_ViewModel generalScreenGroup = AddScreenGroup("General");
            _ = generalScreenGroup.AddScreen("Find Soil Test Sample IDs", "MagnifyingGlass_64x64.ico", () => _soilTestSampleIDSearchScreenTabNavigator.DisplaySoilTestSampleIDSearchScreen(TabbedView));
            // Kept in a field because its permission is set from SwatMapGenerationEnabled after
            // the menu is built.
            swatMapsGenerationScreen = generalScreenGroup.AddScreen("Swat Maps Generation", "swat_maps_icon.ico", () => _swatMapsWorkFlowTabNavigator.DisplaySwatMapsWorkFlow(TabbedView));
            // Exports for the signed-in user's own company, read from _clientDeviceUser at click
            // time.
            multiKMZExportScreen = generalScreenGroup.AddScreen("Multi KMZ Export", "swat_maps_icon.ico", () => _multiKMZExportViewTabNavigator.Display_MultiKMZExport_View(TabbedView, _clientDeviceUser.Contact.Company));
            _ = generalScreenGroup.AddScreen("Notifications", "Bubble6.ico", () => _notificationsTabNavigator.DisplayNotificationsView(TabbedView));
            #endregion

            #region GrowerScreenGroup
            MainFormView_ScreenGroup_ViewModel GrowerScreenGroup = AddScreenGroup("Grower Management");
            _ = GrowerScreenGroup.AddScreen("Grower Details", "diamond_blue.ico", () => { });
            // The grower screens take _grower, the grower selected at click time, not the user's
            // company.
            _ = GrowerScreenGroup.AddScreen("Grower LandForms", "diamond_blue.ico", () => _companyLandFormsViewTabNavigator.DisplayCompanyLandForms(TabbedView, _grower));
            _ = GrowerScreenGroup.AddScreen("Default Seed Rates", "gear1.ico", () => _companyVRCropTypeViewTabNavigator.DisplayCompanyCropTypesView(TabbedView, _grower));
            #endregion

            #region FarmScreenGroup
            MainFormView_ScreenGroup_ViewModel FarmScreenGroup = AddScreenGroup("Farm Management");
            _ = FarmScreenGroup.AddScreen("Farm List", "diamond_blue.ico", () => _farmListTabNavigator.DisplayFarmListView(TabbedView));
            // Every farm screen receives _farm as it is at click time. When the selected farm
            // changes, these entries follow it without the menu being rebuilt.
            _ = FarmScreenGroup.AddScreen("Farm Overview", "diamond_blue.ico", () => _farmOverviewViewTabNavigator.DisplayFarmOverviewView(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Farm Notes", "diamond_blue.ico", () => _farmNotesViewerViewTabNavigator.ShowFarmNotesViewer_Screen(TabbedView, _farm));
            // Async lambda that awaits the editor's display task. The same editor is opened by the
            // Add/Edit Fields option in GetFieldsForFarm.
            _ = FarmScreenGroup.AddScreen("Edit Fields", "diamond_orange.ico", async () => await _farmFieldViewWPFTabNavigator.ShowEditFarmFieldsDocument(TabbedView, _farm));
            // The crop screens also receive _cropYear, the current-year value set at construction.
            _ = FarmScreenGroup.AddScreen("Crops Overview", "plant-leaf.ico", () => _farmCropsTabNavigator.DisplayFarmCrops(TabbedView, _farm, _cropYear));
            _ = FarmScreenGroup.AddScreen("Edit Crops", "plant-leaf.ico", () => _farmCropPlantingsOverViewTabNavigator.DisplayEditFarmCropPlantings(TabbedView, _farm, _cropYear));
            _ = FarmScreenGroup.AddScreen("Seed Rate Calculator", "Calculator1_24x24.ico", () => _seedRateCalculatorTabNavigator.ShowSeedRateCalculatorDocument(TabbedView, _farm, 0));
            _ = FarmScreenGroup.AddScreen("Variable Rate Prescription Generation", "TestTube1.ico", () => _variableRateOverviewViewTabNavigator.DisplayVariableRateOverview(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Farm Equipment", "gear1.ico", () => _farmEquipmentWPFViewTabNavigator.DisplayFarmEquipmentView(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Seeding Equipment", "gear1.ico", () => _seedingEquipmentListViewTabNavigator.DisplayFarmSeedingEquipment(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Fertilizing Equipment", "gear1.ico", () => _fertilizingEquipmentViewTabNavigator.DisplayFarmFertilizingEquipment(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Seed/Fertilizer Settings", "gear1.ico", () => _farmVariableRateSettingsViewTabNavigator.DisplayFarmVariableRateSettingsView(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Fertility Plans", "gear1.ico", () => _fertilityPlanListTabNavigator.DisplayFertilityPlanListView(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Fertilizer Prices", "gear1.ico", () => _farmFertilizerPricesTabNavigator.DisplayFarmFertilizerPrices(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Blends", "gear1.ico", () => _farmBlendsTabNavigator.DisplayBlends(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Farm Field VR Defaults", "gear1.ico", () => _farmFieldVRDefaultsViewTabNavigator.DisplayFarmFieldVRDefaults(TabbedView, _farm));
            _ = FarmScreenGroup.AddScreen("Auto VR History", "gear1.ico", () => _variableRatePrescriptionGenerationBatchesViewTabNavigator.DisplayVariableRatePrescriptionGenerationBatchesView(TabbedView, _farm));
            // This entry checks TabbedView for null before opening and calls the delete view
            // through its type name rather than an injected instance. It passes the device user
            // along with the farm.
            _ = FarmScreenGroup.AddScreen("Delete Prescriptions", "gear1.ico", () =>
            {
                if (TabbedView != null)
                {
                    VariableRatePrescriptionsBatchDeleteView_TabTavigator.DisplayVariableRatePrescriptionsBatchDeleteView(TabbedView, _clientDeviceUser, _farm);
                }
            });
            #endregion

            #region FarmReportsScreenGroup
            MainFormView_ScreenGroup_ViewModel FarmReportsScreenGroup = AddScreenGroup("Farm Reports");
            _ = FarmReportsScreenGroup.AddScreen("Adjacent Crop Report", "ReportIcon1.ico", async () => await _adjacentCropReportViewTabNavigator.DisplayAdjacentCropReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Bay Map Report", "ReportIcon1.ico", () => _bayMapReportViewTabNavigator.DisplayBayMapReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("*ReadyForTesting*Crop Report", "ReportIcon1.ico", () => _cropReportViewTabNavigator.DisplayCropReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("CropPlantings Report", "ReportIcon1.ico", () => _farmCropPlantingsReportTabNavigator.DisplayFarmCropPlantingsReport(TabbedView, _farm, _cropYear));
            _ = FarmReportsScreenGroup.AddScreen("Farm Map Report", "ReportIcon1.ico", () => _farmMapsViewTabNavigator.DisplayFarmMapsView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Field History", "ReportIcon1.ico", () => _fieldHistoryReportViewTabNavigator.DisplayFieldHistoryReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Field Scouting Report", "ReportIcon1.ico", () => _fieldScoutingReportViewTabNavigator?.DisplayFieldScoutingReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("*ReadyForTesting*General Farm Report", "ReportIcon1.ico", () => _generalFarmReportViewTabNavigator.DisplayGeneralFarmReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("*ReadyForTesting*SWAT Assessment Report", "ReportIcon1.ico", () => _plantStandReportViewTabNavigator.DisplayPlantStandReportView(TabbedView, _farm));
            // The farm-level soil test report passes null for the field. The field-level entry
            // under Field Reports passes _field to the same navigator method.
            _ = FarmReportsScreenGroup.AddScreen("Soil Test Report", "ReportIcon1.ico", () => _soilTestPrintReportViewTabNavigator.DisplaySoilTestPrintReportView(TabbedView, _farm, null));
            _ = FarmReportsScreenGroup.AddScreen("*ReadyForTesting*Spray Report", "ReportIcon1.ico", () => _sprayReportViewTabNavigator.DisplaySprayReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Swat Map Report", "ReportIcon1.ico", () => _swatMapReportViewTabNavigator?.DisplaySwatMapReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Tissue Test Report", "ReportIcon1.ico", () => _tissueTestPrintReportViewTabNavigator.DisplayTissueTestPrintReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Variable Rate Map Report", "ReportIcon1.ico", () => _variableRateMapReportViewTabNavigator.DisplayVariableRateMapReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Variable Rate Summary Report", "ReportIcon1.ico", () => _variableRateSummaryReportViewTabNavigator.DisplayVariableRateSummaryReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Variable Rate Zone Report", "ReportIcon1.ico", () => _vrZoneReportsWPFTabNavigator.DisplayVRZoneReportsView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Variable Rate Export Report", "ReportIcon1.ico", () => _variableRateExportReportViewTabNavigator.DisplayVariableRateExportReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("3D Map Report", "ReportIcon1.ico", () => _swatMap3DMapReportViewTabNavigator.Display3DMapReportView(TabbedView, _farm));
            _ = FarmReportsScreenGroup.AddScreen("Soil Test Sample ID Report", "ReportIcon1.ico", () => _soilTestSampleIDPrintViewTabNavigator.DisplaySoilTestSampleIDPrintView(TabbedView));
            #endregion

            #region FieldOperationsScreenGroup
            MainFormView_ScreenGroup_ViewModel FieldOperationsScreenGroup = AddScreenGroup("Field Operations");
            _ = FieldOperationsScreenGroup.AddScreen("Seed/Fertilize", "ReportIcon1.ico", () => { });
            _ = FieldOperationsScreenGroup.AddScreen("Spray", "ReportIcon1.ico", () => { });
            _ = FieldOperationsScreenGroup.AddScreen("Fertilize", "ReportIcon1.ico", () => { });
            _ = FieldOperationsScreenGroup.AddScreen("Harvest", "ReportIcon1.ico", () => { });
            // Observation screens get the full current context of farm, field and crop planting,
            // so they depend on the whole cascade having run.
            _ = FieldOperationsScreenGroup.AddScreen("Bay Map Observations", "ReportIcon1.ico", () => _bayMapsObservationMainViewTabNavigator.ShowBayMapsObservationMainView_Screen(TabbedView, _farm, _field, _cropPlanting));
            _ = FieldOperationsScreenGroup.AddScreen("Field 3D Map Observations", "ReportIcon1.ico", () => _map3DObservationsMainViewTabNavigator.ShowMap3DObservationsMainView_Screen(TabbedView, _farm, _field, _cropPlanting));
            _ = FieldOperationsScreenGroup.AddScreen("Field Work", "ReportIcon1.ico", () => { });
            _ = FieldOperationsScreenGroup.AddScreen("Field Scouting", "ReportIcon1.ico", () => _fieldWeedObservationsViewTabNavigator.ShowFieldWeedObservations_Screen(TabbedView, _farm, _field));
            _ = FieldOperationsScreenGroup.AddScreen("Plant Stands", "ReportIcon1.ico", () => _plantStandObservationListViewTabNavigator.DisplayPlantStandObservationList_View(TabbedView, _farm, _field, _cropPlanting));
            _ = FieldOperationsScreenGroup.AddScreen("Soil Tests", "ReportIcon1.ico", () => _soilTestsEditorViewTabNavigator.DisplaySoilTestsEditorView(TabbedView, _farm, _field));
            // Unlike most entries, this one dereferences _farm.FarmID and _field.FieldID inside
            // the lambda at click time, and passes IDs rather than entities.
            _ = FieldOperationsScreenGroup.AddScreen("Tissue Tests", "ReportIcon1.ico", () => _tissueTestsEditorViewTabNavigator.DisplayTissueTestsEditorView(TabbedView, _farm.FarmID, _field.FieldID));
            _ = FieldOperationsScreenGroup.AddScreen("* Variable Rate Zone Observations (Not Finished)", "ReportIcon1.ico", () => _vrZoneMainViewTabNavigator.ShowVRZonesMainView_Screen(TabbedView, _farm, _field, _cropPlanting));
            #endregion

            #region FieldManagementScreenGroup
            MainFormView_ScreenGroup_ViewModel FieldManagementScreenGroup = AddScreenGroup("Field Management");
            _ = FieldManagementScreenGroup.AddScreen("Field Overview", "diamond_orange.ico", () => _fieldOverviewViewTabNavigator.ShowFieldOverview_Screen(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("Edit Field", "diamond_orange.ico", async () => await _editFieldViewViewTabNavigator.DisplayEditFieldViewView(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("Field Owners", "diamond_orange.ico", () => _fieldOwnersViewTabNavigator.ShowFieldOwnersScreen(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("Crops", "diamond_orange.ico", () => { });
            _ = FieldManagementScreenGroup.AddScreen("Crop History", "diamond_orange.ico", () => _fieldCropPlantingsHistoryViewTabNavigator.DisplayFieldCropPlantingsHistoryView(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("Field Maps", "diamond_orange.ico", () => _fieldMapsViewTabNavigator.DisplayFieldMapsView(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("3D Field Maps", "diamond_orange.ico", () => _fieldMapsBlazor3DTabNavigator.DisplayFieldMapsBlazor3D(TabbedView, _farm, _field, true, false));
            // Passes string.Empty as the first argument, with the farm and field IDs read at click
            // time. The call is awaited inside the async lambda.
            _ = FieldManagementScreenGroup.AddScreen("SWAT Cam Images", "diamond_orange.ico", async () => await _elnoRexImagesBlazor3DMapTabNavigator.DisplayElnoRexImagesBlazor3DMap(TabbedView, string.Empty, _farm.FarmID, _field.FieldID, null, true));
            _ = FieldManagementScreenGroup.AddScreen("Field Notes", "diamond_orange.ico", () => _fieldNotesViewerViewTabNavigator.ShowFieldNotesViewer_Screen(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("Field Variable Rate Defaults", "ReportIcon1.ico", () => _fieldVRDefaultsViewTabNavigator.DisplayFieldVRDefaultsView(TabbedView, _farm, _field, false, null));
            _ = FieldManagementScreenGroup.AddScreen("Field Variable Rate Prescriptions", "ReportIcon1.ico", () => _fieldVariableRatePrescriptionsViewTabNavigator.ShowFieldVariableRatePrescriptions(TabbedView, _farm, _field));
            // The only entry added with an empty icon name.
            _ = FieldManagementScreenGroup.AddScreen("Files", "", () => _fieldFilesViewTabNavigator.DisplayFieldFilesView(TabbedView, _farm, _field));
            _ = FieldManagementScreenGroup.AddScreen("Field Soil Test Sample IDs", "TestTube1.ico", () => _soilTestSampleIDEditorViewTabNavigator.DisplaySoilTestSampleIDEditorView(TabbedView, _field));
            _ = FieldManagementScreenGroup.AddScreen("Sentinel Imagery", "diamond_orange.ico", async () => await _fieldSentinelImageryTabNavigator?.DisplayFieldSentinelImageryView(this.TabbedView, _farm.FarmID, _farm.FarmName, _field.FieldID, _field.FieldName));
            #endregion

            #region FieldReportsScreenGroup
            MainFormView_ScreenGroup_ViewModel FieldReportsScreenGroup = AddScreenGroup("Field Reports");
            _ = FieldReportsScreenGroup.AddScreen("Field History Report", "ReportIcon1.ico", () => _fieldHistoryReportViewTabNavigator.DisplayFieldHistoryReportView(TabbedView, _farm));
            _ = FieldReportsScreenGroup.AddScreen("Field Map Report", "ReportIcon1.ico", () => _fieldMapsViewTabNavigator.DisplayFieldMapsView(TabbedView, _farm, _field));
            _ = FieldReportsScreenGroup.AddScreen("Field Scouting Report", "ReportIcon1.ico", () => _fieldScoutingReportViewTabNavigator?.DisplayFieldScoutingReportView(TabbedView, _farm));
            // Same navigator as the farm-level Soil Test Report, but with _field supplied, giving
            // the field-specific variant.
            _ = FieldReportsScreenGroup.AddScreen("Soil Test Report", "ReportIcon1.ico", () => _soilTestPrintReportViewTabNavigator.DisplaySoilTestPrintReportView(TabbedView, _farm, _field));
            _ = FieldReportsScreenGroup.AddScreen("Variable Rate Map Report", "ReportIcon1.ico", () => _variableRateMapReportViewTabNavigator.DisplayVariableRateMapReportView(TabbedView, _farm));
            #endregion

            #region LogisticsScreenGroup
            MainFormView_ScreenGroup_ViewModel LogisticsScreenGroup = AddScreenGroup("Logistics");
            // Logistics screens receive the signed-in user's company, the current farm's
            // OwnedByCompany, and the farm itself, all read at click time.
            _ = LogisticsScreenGroup.AddScreen("Soil Sampling Logistics", "gear1.ico", () => _soilSamplingLogisticsViewTabNavigator.DisplaySoilSamplingLogisticsView(TabbedView, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm));
            _ = LogisticsScreenGroup.AddScreen("Rx and Reports Logistics", "gear1.ico", () => _rxandReportsLogisticsViewTabNavigator.DisplayRxandReportsLogisticsView(TabbedView, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm));
            _ = LogisticsScreenGroup.AddScreen("Mapping Logistics", "gear1.ico", () => _mappingLogisticsViewTabNavigator?.DisplayMappingLogisticsView(TabbedView, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm));
            _ = LogisticsScreenGroup.AddScreen("SwatMaps Logistics", "gear1.ico", () => _swatMapsLogisticsViewTabNavigator.DisplaySwatMapsLogisticsView(TabbedView, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm));
            _ = LogisticsScreenGroup.AddScreen("Farm Responsibilities", "gear1.ico", () => _companyFarmResponsibilitiesViewTabNavigator.DisplayCompanyFarmResponsibilitiesView(TabbedView, _clientDeviceUser.Contact.Company));
            #endregion

            #region FieldLogisticsScreenGroup
            MainFormView_ScreenGroup_ViewModel FieldLogisticsScreenGroup = AddScreenGroup("Field Logistics");
            // Field-level logistics pass the same company pair as the farm-level ones, plus the
            // current field.
            _ = FieldLogisticsScreenGroup.AddScreen("Mapping Logistics", "gear1.ico", () => _mappingLogisticsViewFieldTabNavigator?.DisplayMappingLogisticsViewField(TabbedView, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm, _field));
            _ = FieldLogisticsScreenGroup.AddScreen("SwatMaps Logistics", "gear1.ico", () => _swatMapsLogisticsViewFieldTabNavigator.DisplaySwatMapsLogisticsViewField(TabbedView, _clientDeviceUser.Contact.Company, _farm.OwnedByCompany, _farm, _field));
            #endregion

            #region ToolsScreenGroup
            MainFormView_ScreenGroup_ViewModel ToolsScreenGroup = AddScreenGroup("Tools");
            // Kept in a field because its permission depends on the company ID test in the
            // permission method.
            goProFilePropertiesScreen = ToolsScreenGroup.AddScreen("GoPro File Properties", "Tools.ico", () => _fileNameExtractorViewTabNavigator.DisplayFileNameExtractorView(TabbedView));
            #endregion

            #region SettingsScreenGroup
            MainFormView_ScreenGroup_ViewModel SettingsScreenGroup = AddScreenGroup("Settings");
            // Called with ?., so a missing user settings navigator makes the click a no-op.
            _ = SettingsScreenGroup.AddScreen("User Profile", "gear1.ico", () => _userSettingsViewTabNavigator?.DisplayUserSettingsView(TabbedView));
            _ = SettingsScreenGroup.AddScreen("Company Settings", "gear1.ico", async () => await _companySettingsViewTabNavigator?.DisplayCompanySettingsView(TabbedView, _clientDeviceUser.Contact.Company));
            _ = SettingsScreenGroup.AddScreen("Company Crop Healths", "gear1.ico", () => _companyCropHealthsViewTabNavigator.DisplayCompanyCropHealthsView(TabbedView, _clientDeviceUser.Contact.Company));
            _ = SettingsScreenGroup.AddScreen("Company Affiliates", "gear1.ico", () => _companyAffiliatesViewTabNavigator.DisplayCompanyAffiliatesView(TabbedView, _clientDeviceUser.Contact.Company));

            // AddScreen returns the screen view model. It is added both to the Settings group and
            // to consultantGroupScreens, so the permission step can restrict these two entries to
            // consultant-group companies.
            consultantGroupScreens.Add(SettingsScreenGroup.AddScreen("Business Regions", "gear1.ico", () => _salesRegionsViewTabNavigator.DisplaySalesRegionsView(TabbedView, _clientDeviceUser.Contact.Company)));
            consultantGroupScreens.Add(SettingsScreenGroup.AddScreen("Price Lists", "gear1.ico", () => _companyMappingPriceListsViewTabNavigator.DisplayCompanyMappingPriceLists(TabbedView, _clientDeviceUser.Contact.Company)));
            #endregion

            #region AdminEditDropDownsScreenGroup
            // Cleared just before being refilled, so a second ConfigureMenu call replaces the
            // admin lists rather than appending to them.
            adminOnlyScreens.Clear();
            adminOrCropsAdminScreens.Clear();
            adminOrHerbicideAdminScreens.Clear();
            adminOrWeedsAdminScreens.Clear();

            // Held in a field so the whole group gets a permission flag, on top of the per-screen
            // flags in the lists below.
            administratorSettingsEditDropDownsGroup = AddScreenGroup("Administrator Settings - Edit DropDowns");
            // The crops screen goes in its own list, so a crops admin who is not a full
            // administrator can still be granted it.
            adminOrCropsAdminScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Crops", "gear1.ico", () => _adminCropsViewTabNavigator.DisplayAdminCropsView(TabbedView)));


            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Crop Healths", "gear1.ico", () => _cropHealthsViewTabNavigator.DisplayCropHealthsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Seeding Rate Units", "gear1.ico", () => _seedingRateUnitsViewTabNavigator.DisplaySeedingRateUnitsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Equipment Types", "gear1.ico", () => _equipmentTypesViewTabNavigator.DisplayEquipmentTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Equipment Manufacturers", "gear1.ico", () => _equipmentManufacturersViewTabNavigator.DisplayEquipmentManufacturersView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Equipment Part Categories", "gear1.ico", () => _partCategoriesViewTabNavigator.DisplayPartCategoriesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Machine Controllers", "gear1.ico", () => _machineControllerTypeEditorTabNavigator.DisplayMachineControllerTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Carts", "gear1.ico", () => _airCartTemplateListTabNavigator.DisplayAirCartTemplateListView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Drills", "gear1.ico", () => _airDrillTemplatesEditorTabNavigator.DisplayAirDrillTemplatesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Drill Types", "gear1.ico", () => _airDrillTypeEditorTabNavigator.DisplayAirDrillTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Drill Openers", "gear1.ico", () => _airDrillOpenerTypeEditorViewTabNavigator.DisplayAirDrillOpenerTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Drill Opener Widths", "gear1.ico", () => _airDrillOpenerWidthsTabNavigator.DisplayAirDrillOpenerWidthsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Drill Packer Types", "gear1.ico", () => _airDrillPackerTypeTabNavigator.DisplayAirDrillPackerTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Air Drill Fertilizer Placement", "gear1.ico", () => _airDrillFertPlacementEditorViewTabNavigator.DisplayAirDrillFertPlacementsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Fertilizer Applicator Types", "gear1.ico", () => _fertilizerApplicatorTypesViewTabNavigator.DisplayFertilizerApplicatorTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Fertilizer Meters", "gear1.ico", () => _fertilizerMetersViewTabNavigator.DisplayFertilizerMetersView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - FertilizerMeterTypes", "gear1.ico", () => _fertilizerMeterTypesViewTabNavigator.DisplayFertilizerMeterTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Fertilizing Units", "gear1.ico", () => _fertilizingUnitTemplateEditorTabNavigator.DisplayFertilizingUnitTemplateView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Fertilizers", "gear1.ico", () => _fertilizersEditorTabNavigator.DisplayFertilizersView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Fertilizer Rate Units", "gear1.ico", () => _fertilizerRateUnitsViewTabNavigator.DisplayFertilizerRateUnitsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Inoculants", "gear1.ico", () => _inoculantsViewTabNavigator.DisplayInoculantsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Farm Note Types", "gear1.ico", () => _farmNoteTypesViewTabNavigator.DisplayFarmNoteTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Field Note Types", "gear1.ico", () => _fieldNoteTypesViewTabNavigator.DisplayFieldNoteTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Field Operation Types", "gear1.ico", () => _fieldOperationTypesViewTabNavigator.DisplayFieldOperationTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Harvest Operation Types", "gear1.ico", () => _harvestOperationTypesViewTabNavigator.DisplayHarvestOperationTypesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Soil Test Field Areas", "gear1.ico", () => _soilTestFieldAreasViewTabNavigator.DisplaySoilTestFieldAreasView(TabbedView)));

            // The products (sprays) screen has its own list, granted to administrators or holders
            // of herbicide admin permissions.
            adminOrHerbicideAdminScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Products (Sprays)", "gear1.ico", () => _adminProductsViewTabNavigator.DisplayAdminProductsView(TabbedView)));

            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Herbicide Groups", "gear1.ico", () => _herbicideGroupsViewTabNavigator.DisplayHerbicideGroupsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Herbicide Rate Units", "gear1.ico", () => _herbicideRateUnitsViewTabNavigator.DisplayHerbicideRateUnitsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Insecticide Groups", "gear1.ico", () => _insecticideGroupsViewTabNavigator.DisplayInsecticideGroupsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Tissue Test Field Areas", "gear1.ico", () => _tissueTestFieldAreasViewTabNavigator.DisplayTissueTestFieldAreasView(TabbedView)));

            // The weeds editor is in the weeds list. The other weed lookups below stay
            // administrator-only.
            adminOrWeedsAdminScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Weeds", "gear1.ico", () => _weedsEditorViewTabNavigator.DisplayWeedsEditorView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Weed Distributions", "gear1.ico", () => _yWeedDistributionsViewTabNavigator.DisplayWeedDistributionsView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Weed Severities", "gear1.ico", () => _weedSeveritiesViewTabNavigator.DisplayWeedSeveritiesView(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsEditDropDownsGroup.AddScreen("Admin - Weed Types", "gear1.ico", () => _weedTypesViewTabNavigator.DisplayWeedTypesView(TabbedView)));
            #endregion

            #region AdministratorSettingsScreenGroup
            // Server settings group. Both the group flag and every entry in it depend on
            // IsAdministrator.
            administratorSettingsGroup = AddScreenGroup("Administrator Settings - Server");
            // This call and the System Stats call use ?., so a null navigator makes the click do
            // nothing.
            adminOnlyScreens.Add(administratorSettingsGroup.AddScreen("User Management", "gear1.ico", () => _adminUserManagementTabNavigator?.DisplayAdminUserManagement(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsGroup.AddScreen("Consultant Group Management", "gear1.ico", () => _adminConsultantGroupManagementTabNavigator.DisplayAdminConsultantGroupManagement(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsGroup.AddScreen("System Farms", "gear1.ico", () => _adminSystemFarmsTabNavigator.DisplayAdminSystemFarms(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsGroup.AddScreen("System Stats", "gear1.ico", () => _adminSystemStatsTabNavigator?.DisplayAdminSystemStats(TabbedView)));
            adminOnlyScreens.Add(administratorSettingsGroup.AddScreen("CropRecords Pricing", "gear1.ico", () => _adminCropRecordsPricingTabNavigator.DisplayAdminCropRecordsPricing(TabbedView)));
            #endregion
        }

        /// <summary>
        /// Creates a selection group bound to App and the current TabbedView, appends it to
        /// SelectionGroups, and subscribes the navigation-pane handler to its expanded changes.
        /// TabbedView must already be set, as SetApp arranges.
        /// </summary>
        private MainFormView_SelectionGroup_ViewModel AddSelectionGroup(string selectionGroupName)
        {
            MainFormView_SelectionGroup_ViewModel selectionGroup = new MainFormView_SelectionGroup_ViewModel(App, TabbedView, selectionGroupName);
            SelectionGroups.Add(selectionGroup);

            selectionGroup.OnExpandedChanged += SelectionGroup_OnExpandedChanged;

            return selectionGroup;
        }

        /// <summary>
        /// The pane is expanded if any selection group is expanded. Example: expanding Farm sets it
        /// to true; collapsing Farm while all others are collapsed sets it back to false. The
        /// comparison skips redundant assignments and their notifications.
        /// </summary>
        private void SelectionGroup_OnExpandedChanged()
        {
            bool expanded = SelectionGroups.Any(t => t.IsExpanded);
            if (ExpandNavigationPane != expanded)
            {
                ExpandNavigationPane = expanded;
            }
        }

        /// <summary>
        /// Every screen group gets the same App and the shared navigator, which is why the
        /// navigator is created before ConfigureMenu.
        /// </summary>
        private MainFormView_ScreenGroup_ViewModel AddScreenGroup(string screenGroupName)
        {
            MainFormView_ScreenGroup_ViewModel screenGroup = new MainFormView_ScreenGroup_ViewModel(App, navigator, screenGroupName);
            ScreenGroups.Add(screenGroup);

            return screenGroup;
        }

        /// <summary>
        /// Sets UserHasPermission on the screens and groups collected by ConfigureMenu, so it must
        /// run after it. Example: a non-administrator with a non-empty AdminWeedPermissions gets
        /// true on the Weeds screen and false on the other admin-only weed screens. The drop-downs
        /// group itself takes HasSomeEditDropDownsPermission or IsAdministrator.
        /// </summary>
        private void ShowOrHideMenuItemsBasedOnUserPermissions()
        {
            // Exact, case-sensitive string comparison against the company type.
            bool isConsultantGroup = _clientDeviceUser.Contact.Company.CompanyType == "Consultant Group";
            foreach (MainFormView_Screen_ViewModel screenVM in consultantGroupScreens)
            {
                screenVM.UserHasPermission = isConsultantGroup;
            }

            // The group flag and the screen flags are set separately. A user can be granted the
            // group while individual screens inside it stay false.
            this.administratorSettingsEditDropDownsGroup.UserHasPermission = _clientDeviceUser.HasSomeEditDropDownsPermission || _clientDeviceUser.IsAdministrator;
            foreach (MainFormView_Screen_ViewModel screenVM in adminOnlyScreens)
            {
                screenVM.UserHasPermission = _clientDeviceUser.IsAdministrator;
            }
            foreach (MainFormView_Screen_ViewModel screenVM in adminOrCropsAdminScreens)
            {
                // Granted to administrators and to any user whose AdminCropPermissions string is
                // not empty.
                screenVM.UserHasPermission = _clientDeviceUser.IsAdministrator || _clientDeviceUser.AdminCropPermissions != "";
            }
            foreach (MainFormView_Screen_ViewModel screenVM in adminOrHerbicideAdminScreens)
            {
                screenVM.UserHasPermission = _clientDeviceUser.IsAdministrator || _clientDeviceUser.AdminHerbicidePermissions != "";
            }
            foreach (MainFormView_Screen_ViewModel screenVM in adminOrWeedsAdminScreens)
            {
                screenVM.UserHasPermission = _clientDeviceUser.IsAdministrator || _clientDeviceUser.AdminWeedPermissions != "";
            }

            this.administratorSettingsGroup.UserHasPermission = _clientDeviceUser.IsAdministrator;

            // Mirrors the user's SwatMapGenerationEnabled setting directly.
            this.swatMapsGenerationScreen.UserHasPermission = _clientDeviceUser.SwatMapGenerationEnabled;

            // Both flags start false and become true only if the nested checks below reach a
            // matching company ID.
            bool multiKMZPermission = false;
            bool goProFilePropertiesPermission = false;
            if (_clientDeviceUser != null)
            {
                if (_clientDeviceUser.Contact != null)
                {
                    if (_clientDeviceUser.Contact.Company != null)
                    {
                        // Compares the company's Guid, formatted by ToString in its default
                        // lowercase hyphenated form, against two fixed ID strings. Either one
                        // grants Multi KMZ Export, and only the first also grants GoPro File
                        // Properties below.
                        if (_clientDeviceUser.Contact.Company.CompanyID.ToString() == "48e00a9a-1dd5-4059-bfd7-07b1dd54a03e"
                            || _clientDeviceUser.Contact.Company.CompanyID.ToString() == "a0e7ca24-5275-44a5-acf0-799b62c7a0d4")
                        {
                            multiKMZPermission = true;
                        }

                        if (_clientDeviceUser.Contact.Company.CompanyID.ToString() == "48e00a9a-1dd5-4059-bfd7-07b1dd54a03e")
                        {
                            goProFilePropertiesPermission = true;
                        }
                    }
                }
            }
            // The flags are applied after the checks, so a null user, contact or company leaves
            // both screens set to false.
            this.multiKMZExportScreen.UserHasPermission = multiKMZPermission;
            this.goProFilePropertiesScreen.UserHasPermission = goProFilePropertiesPermission;
        }
        #endregion


        /// <summary>
        /// A new command is built on each read. It asks the TabbedView to close all of its tabs, so
        /// SetApp must have run.
        /// </summary>
        public ICommand CloseAllDocumentsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    TabbedView.CloseAllTabsAction();
                });
            }
        }


        #region search text logic

        /// <summary>
        /// Passes the same text to every screen group. How each group filters its screens is
        /// decided inside ApplySearchTextFilter.
        /// </summary>
        private void ApplySearchTextFilters()
        {
            foreach (MainFormView_ScreenGroup_ViewModel screenGroup in this.ScreenGroups)
            {
                screenGroup.ApplySearchTextFilter(_searchText);
            }
        }

        #endregion

        #region SubscribedEvents
        /// <summary>
        /// Registration happens only while SubscribedToEvents is false, so repeated calls do not
        /// register the handlers twice. The base call runs in both cases.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // WeakEventManager holds the handlers weakly, so crNotificationSource does not
                // keep this view model alive through these subscriptions.
                WeakEventManager<CREventSource, CompanyGrowerGroup_EventArgs>.AddHandler(App.crNotificationSource, "CompanyGrowerGroup_Event", On_CompanyGrowerGroup_Event);
                WeakEventManager<CREventSource, Company_EventArgs>.AddHandler(App.crNotificationSource, "Company_Event", On_Company_Event);
                WeakEventManager<CREventSource, Field_EventArgs>.AddHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
                WeakEventManager<CREventSource, FarmSubscriber_EventArgs>.AddHandler(App.crNotificationSource, "FarmSubscriber_Event", On_FarmSubscriber_Event);
                WeakEventManager<CREventSource, FarmFieldSetting_EventArgs>.AddHandler(App.crNotificationSource, "FarmFieldSetting_Event", On_FarmFieldSetting_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same six handlers with the same event names that SubscribeEvents registered,
        /// only while the flag says they are registered.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyGrowerGroup_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyGrowerGroup_Event", On_CompanyGrowerGroup_Event);
                WeakEventManager<CREventSource, Company_EventArgs>.RemoveHandler(App.crNotificationSource, "Company_Event", On_Company_Event);
                WeakEventManager<CREventSource, Field_EventArgs>.RemoveHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
                WeakEventManager<CREventSource, FarmSubscriber_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmSubscriber_Event", On_FarmSubscriber_Event);
                WeakEventManager<CREventSource, FarmFieldSetting_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmFieldSetting_Event", On_FarmFieldSetting_Event);
            }
            base.UnsubscribeEvents();
        }
        #region events
        public void On_CompanyGrowerGroup_Event(object Source, CompanyGrowerGroup_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    {
                    }
                    break;
                case CREventTypeVerb.Update:
                    {
                    }
                    break;
                case CREventTypeVerb.Destroy:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the grower list in step with company changes. An update refreshes matching options
        /// by company ID and reloads the current grower if it matches. A destroy removes matching
        /// options and clears the grower if it was the one deleted.
        /// </summary>
        public void On_Company_Event(object Source, Company_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    {
                    }
                    break;
                case CREventTypeVerb.Update:
                    {
                        // The growerSelectionGroup options are matched against args.CompanyID, so
                        // only options whose ID equals that company are refreshed.
                        ViewModelBase_Manager.RefreshMatchingItems<MainFormView_SelectionGroup_Option_ViewModel>(this.growerSelectionGroup.Options, args.CompanyID);
                        if (this.Grower != null && this.Grower.CompanyID == args.CompanyID)
                        {
                            // The current grower is reloaded, and both GrowerName and the section
                            // title are set again from its new name. This is done directly rather
                            // than through the Grower setter, so the farm list is not rebuilt.
                            this.Grower.Reload();
                            this.GrowerName = this.Grower.CompanyName;
                            growerSelectionGroup?.SetSelectionGroupName($"Grower - {_growerName}");
                        }
                    }
                    break;
                case CREventTypeVerb.Destroy:
                    {
                        // Removes the deleted company's option.
                        ViewModelBase_Manager.RemoveMatchingItems<MainFormView_SelectionGroup_Option_ViewModel>(this.growerSelectionGroup.Options, args.CompanyID);
                        if (this.Grower != null && this.Grower.CompanyID == args.CompanyID)
                        {
                            // Assigning null runs the Grower setter: the name becomes empty, the
                            // title "Grower - ", and the farm list shrinks to the Add/Edit entry.
                            // With nothing to click, Farm keeps its previous value.
                            this.Grower = null;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Update refreshes farm options matching args.FarmID. If that is the selected farm, it
        /// reloads the farm and resets FarmName and the Farm title without rebuilding the field
        /// list.
        /// </summary>
        public void On_Farm_Event(object Source, Farm_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    {
                    }
                    break;
                case CREventTypeVerb.Update:
                    {
                        ViewModelBase_Manager.RefreshMatchingItems<MainFormView_SelectionGroup_Option_ViewModel>(this.farmSelectionGroup.Options, args.FarmID);
                        if (this.Farm != null && this.Farm.FarmID == args.FarmID)
                        {
                            this.Farm.Reload();
                            this.FarmName = this.Farm.FarmName;
                            farmSelectionGroup?.SetSelectionGroupName($"Farm - {_farmName}");
                        }
                    }
                    break;
                case CREventTypeVerb.Destroy:
                    {
                        // Removes every farm option whose ID matches the destroyed farm.
                        ViewModelBase_Manager.RemoveMatchingItems<MainFormView_SelectionGroup_Option_ViewModel>(this.farmSelectionGroup.Options, args.FarmID);

                        if (this.Farm != null && this.Farm.FarmID == args.FarmID)
                        {
                            this.Field = null;
                        }
                    }
                    break;
            }
        }

        public void On_FarmFieldSetting_Event(object Source, FarmFieldSetting_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    {
                    }
                    break;
                case CREventTypeVerb.Update:
                    {
                    }
                    break;
                case CREventTypeVerb.Destroy:
                    {
                    }
                    break;
            }
        }

        public void On_FarmSubscriber_Event(object Source, FarmSubscriber_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    {
                    }
                    break;
                case CREventTypeVerb.Update:
                    {
                    }
                    break;
                case CREventTypeVerb.Destroy:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Create is ignored. Update refreshes matching field options and reloads the selected
        /// field's name and title. Destroy removes the option and clears the selection if the
        /// deleted field was selected.
        /// </summary>
        public void On_Field_Event(object Source, Field_EventArgs args)
        {
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    {
                        break;
                    }
                case CREventTypeVerb.Update:
                    {
                        ViewModelBase_Manager.RefreshMatchingItems<MainFormView_SelectionGroup_Option_ViewModel>(this.fieldSelectionGroup.Options, args.FieldID);
                        if (this.Field != null && this.Field.FieldID == args.FieldID)
                        {
                            // Reload plus name reset, done directly rather than through the Field
                            // setter, so the crop-planting list is not rebuilt for a rename.
                            this.Field.Reload();
                            this.FieldName = this.Field.FieldName;
                            fieldSelectionGroup?.SetSelectionGroupName($"Field - {_fieldName}");
                        }
                    }
                    break;
                case CREventTypeVerb.Destroy:
                    {
                        ViewModelBase_Manager.RemoveMatchingItems<MainFormView_SelectionGroup_Option_ViewModel>(this.fieldSelectionGroup.Options, args.FieldID);

                        if (this.Field != null && this.Field.FieldID == args.FieldID)
                        {
                            // Runs the Field setter with null: title "Field - ", and the crop list
                            // reduced to Add/Edit Crops. SelectFirstCropPlanting then finds only
                            // one option, so CropPlanting keeps its earlier value.
                            this.Field = null;
                        }
                    }
                    break;
            }
        }
        #endregion
        #endregion

        #region dispose functions
        /// <summary>
        /// Disposes the selection groups, the two admin screen groups and the three screens held in
        /// fields, each guarded with ?. in case SetApp never ran, and then calls the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            multiKMZExportScreen?.Dispose();
            growerSelectionGroup?.Dispose();
            farmSelectionGroup?.Dispose();
            administratorSettingsEditDropDownsGroup?.Dispose();
            growerGroupSelectionGroup?.Dispose();
            goProFilePropertiesScreen?.Dispose();
            administratorSettingsGroup?.Dispose();
            cropPlantingSelectionGroup?.Dispose();
            fieldSelectionGroup?.Dispose();
            swatMapsGenerationScreen?.Dispose();
            base.Dispose();
        }
        #endregion
    }
}
