/*
 * Backs the dropdown-editing menu: a constructor-injected view model holds the current device user
 * and one tab navigator per editable list. Each command property hands the shared TabbedView to
 * one navigator, except the ElnoRex detection types command, which keys, reuses or creates its own
 * tab. SetApp stores the app, caches the user's dbinfo, sets the header and derives the four
 * permission flags, which stay false until it runs. The file also holds two code-behind
 * UserControls and two small view models: one copies a fertilizer meter's manufacturer and model
 * into bindable strings, the other deletes a fertilizing unit template's meter after a Yes/No
 * prompt.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using System.Xml.Schema;
using Microsoft.Extensions.Logging;
using DalbeZo.Views.EditDropDowns.AirDrillOpenerWidths;
using DalbeZo.Views.EditDropDowns.FertilizerRateUnits;
using DalbeZo.Views.EditDropDowns.ElnoRex.DetectionTypes;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using GeoLibrary.Model;
using JalmeDor.Core;
using System.Net.Http;
using System.Data.Common;

namespace DalbeZo.Views.EditDropDowns
{
    /// <summary>
    /// View model for the dropdown-editing menu. Each command asks one injected tab navigator to
    /// open or show its editor in TabbedView; the exception is ElnoRex detection types, which
    /// builds its tab here.
    /// </summary>
    [SRDITransient]
    public class EditDropDownsMenu_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The signed-in device user. Its ClientDeviceID makes the ElnoRex tab key unique per
        /// device, and its administrator flag and permission strings feed the four permission flags
        /// in SetApp.
        /// </summary>
        CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Each of the navigator fields from here down is assigned once in the constructor and read
        /// by exactly one command property below.
        /// </summary>
        AdminCropsView_TabNavigator adminCropsViewTabNavigator;
        AdminProductsView_TabNavigator adminProductsViewTabNavigator;
        AirCartTemplateList_TabNavigator airCartTemplateListTabNavigator;
        AirDrillFertPlacementEditor_View_TabNavigator airDrillFertPlacementEditorViewTabNavigator;
        AirDrillOpenerTypeEditorView_TabNavigator airDrillOpenerTypeEditorViewTabNavigator;
        AirDrillOpenerWidths_TabNavigator airDrillOpenerWidthsTabNavigator;
        AirDrillPackerType_TabNavigator airDrillPackerTypeTabNavigator;
        AirDrillTemplatesEditor_TabNavigator airDrillTemplatesEditorTabNavigator;
        AirDrillTypeEditor_TabNavigator airDrillTypeEditorTabNavigator;
        CropHealthsView_TabNavigator cropHealthsViewTabNavigator;
        EquipmentManufacturersView_TabNavigator equipmentManufacturersViewTabNavigator;
        EquipmentTypesView_TabNavigator equipmentTypesViewTabNavigator;
        FarmNoteTypesView_TabNavigator farmNoteTypesViewTabNavigator;
        FertilizerApplicatorTypesView_TabNavigator fertilizerApplicatorTypesViewTabNavigator;
        FertilizerMeterTypesView_TabNavigator fertilizerMeterTypesViewTabNavigator;
        FertilizerMetersView_TabNavigator fertilizerMetersViewTabNavigator;
        FertilizerRateUnitsView_TabNavigator fertilizerRateUnitsViewTabNavigator;
        Fertilizers_Editor_TabNavigator fertilizersEditorTabNavigator;
        FertilizingUnitTemplate_Editor_TabNavigator fertilizingUnitTemplateEditorTabNavigator;
        FieldNoteTypesView_TabNavigator fieldNoteTypesViewTabNavigator;
        FieldOperationTypesView_TabNavigator fieldOperationTypesViewTabNavigator;
        HarvestOperationTypesView_TabNavigator harvestOperationTypesViewTabNavigator;
        HerbicideGroupsView_TabNavigator herbicideGroupsViewTabNavigator;
        HerbicideRateUnitsView_TabNavigator herbicideRateUnitsViewTabNavigator;
        InoculantsView_TabNavigator inoculantsViewTabNavigator;
        InsecticideGroupsView_TabNavigator insecticideGroupsViewTabNavigator;
        MachineControllerTypeEditor_TabNavigator machineControllerTypeEditorTabNavigator;
        PartCategoriesView_TabNavigator partCategoriesViewTabNavigator;
        SeedingRateUnitsView_TabNavigator seedingRateUnitsViewTabNavigator;
        SoilTestFieldAreasView_TabNavigator soilTestFieldAreasViewTabNavigator;
        TissueTestFieldAreasView_TabNavigator tissueTestFieldAreasViewTabNavigator;
        WeedSeveritiesView_TabNavigator weedSeveritiesViewTabNavigator;
        WeedTypesView_TabNavigator weedTypesViewTabNavigator;
        WeedsEditorView_TabNavigator weedsEditorViewTabNavigator;
        yWeedDistributionsView_TabNavigator yWeedDistributionsViewTabNavigator;
        /// <summary>
        /// Cached from the user's database in SetApp; it is null until SetApp runs.
        /// </summary>
        DBInfo dbinfo;
        /// <summary>
        /// The four flags are private backing fields for the notifying properties below. They
        /// default to false, so every permission-gated binding starts out off until SetApp sets
        /// them.
        /// </summary>
        private bool isAdmin;
        private bool isCropsAdmin;
        private bool isHerbicideAdmin;
        private bool isWeedsAdmin;

        /// <summary>
        /// Only stores references; it computes no permissions and touches no TabbedView. The
        /// parameter order must match the field list when a navigator is added or removed, since a
        /// caller or container supplies every argument positionally by type.
        /// </summary>
        public EditDropDownsMenu_ViewModel(ClientDeviceUser clientDeviceUser, AdminCropsView_TabNavigator adminCropsViewTabNavigator, AdminProductsView_TabNavigator adminProductsViewTabNavigator, AirCartTemplateList_TabNavigator airCartTemplateListTabNavigator, AirDrillFertPlacementEditor_View_TabNavigator airDrillFertPlacementEditorViewTabNavigator, AirDrillOpenerTypeEditorView_TabNavigator airDrillOpenerTypeEditorViewTabNavigator, AirDrillOpenerWidths_TabNavigator airDrillOpenerWidthsTabNavigator, AirDrillPackerType_TabNavigator airDrillPackerTypeTabNavigator, AirDrillTemplatesEditor_TabNavigator airDrillTemplatesEditorTabNavigator, AirDrillTypeEditor_TabNavigator airDrillTypeEditorTabNavigator, CropHealthsView_TabNavigator cropHealthsViewTabNavigator, EquipmentManufacturersView_TabNavigator equipmentManufacturersViewTabNavigator, EquipmentTypesView_TabNavigator equipmentTypesViewTabNavigator, FarmNoteTypesView_TabNavigator farmNoteTypesViewTabNavigator, FertilizerApplicatorTypesView_TabNavigator fertilizerApplicatorTypesViewTabNavigator, FertilizerMeterTypesView_TabNavigator fertilizerMeterTypesViewTabNavigator, FertilizerMetersView_TabNavigator fertilizerMetersViewTabNavigator, FertilizerRateUnitsView_TabNavigator fertilizerRateUnitsViewTabNavigator, Fertilizers_Editor_TabNavigator fertilizersEditorTabNavigator, FertilizingUnitTemplate_Editor_TabNavigator fertilizingUnitTemplateEditorTabNavigator, FieldNoteTypesView_TabNavigator fieldNoteTypesViewTabNavigator, FieldOperationTypesView_TabNavigator fieldOperationTypesViewTabNavigator, HarvestOperationTypesView_TabNavigator harvestOperationTypesViewTabNavigator, HerbicideGroupsView_TabNavigator herbicideGroupsViewTabNavigator, HerbicideRateUnitsView_TabNavigator herbicideRateUnitsViewTabNavigator, InoculantsView_TabNavigator inoculantsViewTabNavigator, InsecticideGroupsView_TabNavigator insecticideGroupsViewTabNavigator, MachineControllerTypeEditor_TabNavigator machineControllerTypeEditorTabNavigator, PartCategoriesView_TabNavigator partCategoriesViewTabNavigator, SeedingRateUnitsView_TabNavigator seedingRateUnitsViewTabNavigator, SoilTestFieldAreasView_TabNavigator soilTestFieldAreasViewTabNavigator, TissueTestFieldAreasView_TabNavigator tissueTestFieldAreasViewTabNavigator, WeedSeveritiesView_TabNavigator weedSeveritiesViewTabNavigator, WeedTypesView_TabNavigator weedTypesViewTabNavigator, WeedsEditorView_TabNavigator weedsEditorViewTabNavigator, yWeedDistributionsView_TabNavigator yWeedDistributionsViewTabNavigator)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.adminCropsViewTabNavigator = adminCropsViewTabNavigator;
            this.adminProductsViewTabNavigator = adminProductsViewTabNavigator;
            this.airCartTemplateListTabNavigator = airCartTemplateListTabNavigator;
            this.airDrillFertPlacementEditorViewTabNavigator = airDrillFertPlacementEditorViewTabNavigator;
            this.airDrillOpenerTypeEditorViewTabNavigator = airDrillOpenerTypeEditorViewTabNavigator;
            this.airDrillOpenerWidthsTabNavigator = airDrillOpenerWidthsTabNavigator;
            this.airDrillPackerTypeTabNavigator = airDrillPackerTypeTabNavigator;
            this.airDrillTemplatesEditorTabNavigator = airDrillTemplatesEditorTabNavigator;
            this.airDrillTypeEditorTabNavigator = airDrillTypeEditorTabNavigator;
            this.cropHealthsViewTabNavigator = cropHealthsViewTabNavigator;
            this.equipmentManufacturersViewTabNavigator = equipmentManufacturersViewTabNavigator;
            this.equipmentTypesViewTabNavigator = equipmentTypesViewTabNavigator;
            this.farmNoteTypesViewTabNavigator = farmNoteTypesViewTabNavigator;
            this.fertilizerApplicatorTypesViewTabNavigator = fertilizerApplicatorTypesViewTabNavigator;
            this.fertilizerMeterTypesViewTabNavigator = fertilizerMeterTypesViewTabNavigator;
            this.fertilizerMetersViewTabNavigator = fertilizerMetersViewTabNavigator;
            this.fertilizerRateUnitsViewTabNavigator = fertilizerRateUnitsViewTabNavigator;
            this.fertilizersEditorTabNavigator = fertilizersEditorTabNavigator;
            this.fertilizingUnitTemplateEditorTabNavigator = fertilizingUnitTemplateEditorTabNavigator;
            this.fieldNoteTypesViewTabNavigator = fieldNoteTypesViewTabNavigator;
            this.fieldOperationTypesViewTabNavigator = fieldOperationTypesViewTabNavigator;
            this.harvestOperationTypesViewTabNavigator = harvestOperationTypesViewTabNavigator;
            this.herbicideGroupsViewTabNavigator = herbicideGroupsViewTabNavigator;
            this.herbicideRateUnitsViewTabNavigator = herbicideRateUnitsViewTabNavigator;
            this.inoculantsViewTabNavigator = inoculantsViewTabNavigator;
            this.insecticideGroupsViewTabNavigator = insecticideGroupsViewTabNavigator;
            this.machineControllerTypeEditorTabNavigator = machineControllerTypeEditorTabNavigator;
            this.partCategoriesViewTabNavigator = partCategoriesViewTabNavigator;
            this.seedingRateUnitsViewTabNavigator = seedingRateUnitsViewTabNavigator;
            this.soilTestFieldAreasViewTabNavigator = soilTestFieldAreasViewTabNavigator;
            this.tissueTestFieldAreasViewTabNavigator = tissueTestFieldAreasViewTabNavigator;
            this.weedSeveritiesViewTabNavigator = weedSeveritiesViewTabNavigator;
            this.weedTypesViewTabNavigator = weedTypesViewTabNavigator;
            this.weedsEditorViewTabNavigator = weedsEditorViewTabNavigator;
            this.yWeedDistributionsViewTabNavigator = yWeedDistributionsViewTabNavigator;
        }

        /// <summary>
        /// Each of the four flags has a private setter, so only SetApp changes them. The setter
        /// raises PropertyChanged with a literal name, so renaming a property also means editing
        /// its string, or bound controls stop refreshing.
        /// </summary>
        public bool IsAdmin { get => isAdmin; private set { isAdmin = value; RaisePropertyChanged("IsAdmin"); } }

        public bool IsCropsAdmin { get => isCropsAdmin; private set { isCropsAdmin = value; RaisePropertyChanged("IsCropsAdmin"); } }

        public bool IsWeedsAdmin { get => isWeedsAdmin; private set { isWeedsAdmin = value; RaisePropertyChanged("IsWeedsAdmin"); } }

        public bool IsHerbicideAdmin { get => isHerbicideAdmin; private set { isHerbicideAdmin = value; RaisePropertyChanged("IsHerbicideAdmin"); } }

        public System.Windows.Input.ICommand AdminCrops
        {
            get
            {
                // A new DelegateCommand is built each time the getter is read, so bindings get a
                // fresh instance rather than a shared one. The lambda is async but awaits nothing,
                // so the navigator call finishes before the delegate returns.
                return new DelegateCommand(async () =>
                {
                    // Passes the current TabbedView, so the editor tab lands in the same container
                    // that hosts this menu.
                    adminCropsViewTabNavigator.DisplayAdminCropsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminCropHealths
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Same pattern as AdminCrops: a fresh command whose only work is the navigator
                    // call.
                    cropHealthsViewTabNavigator.DisplayCropHealthsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminSeedingRateUnits
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // TabbedView is read when the command executes, not when the getter runs, so a
                    // later change to TabbedView is picked up.
                    seedingRateUnitsViewTabNavigator.DisplaySeedingRateUnitsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand ElnoRexDetectionTypes
        {
            get
            {
                // This command is the only one not marked async and the only one that builds its
                // tab in this class instead of through a navigator.
                return new DelegateCommand(() =>
                {
                    // The key combines a fixed prefix with the user's ClientDeviceID. For a
                    // ClientDeviceID of 7 the key is "ElnoRexDetectionTypes 7", so each device
                    // user gets one such tab.
                    string screenKey = $"ElnoRexDetectionTypes {clientDeviceUser.ClientDeviceID}";
                    // If a tab with that key is already open, it is focused and the method returns
                    // early, which prevents a second copy of the same editor.
                    if (TabbedView.ScreenAlreadyExists(screenKey))
                    {
                        TabbedView.FocusTab(screenKey);
                        return;
                    }
                    // Reached only when no tab with the key exists; the new view model is created
                    // directly here, not resolved through injection.
                    ElnoRexDetectionTypesDropdownViewModel viewModel = new ElnoRexDetectionTypesDropdownViewModel();
                    // The child view model gets the same TabbedView before SetApp is called, so
                    // any tabs it opens go into the same container.
                    viewModel.TabbedView = TabbedView;
                    // The app comes from TabbedView.App rather than from this view model's App
                    // property, so this command reads the container's app whether or not SetApp
                    // has run on the menu.
                    viewModel.SetApp(TabbedView.App, clientDeviceUser);
                    // The same screenKey is used to register the document, which is what lets the
                    // ScreenAlreadyExists check find it next time.
                    TabbedView.AddDocument(viewModel, screenKey);
                });
            }
        }

        public System.Windows.Input.ICommand AdminEquipmentTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Opens the equipment types editor through its navigator; nothing here depends
                    // on the permission flags, so any gating must come from the bound view.
                    equipmentTypesViewTabNavigator.DisplayEquipmentTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminEquipmentManufacturers
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Equipment manufacturers, handled exactly like the other navigator-backed
                    // commands.
                    equipmentManufacturersViewTabNavigator.DisplayEquipmentManufacturersView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminEquipmentPartCategories
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Part categories, reached through the AdminEquipmentPartCategories command
                    // name.
                    partCategoriesViewTabNavigator.DisplayPartCategoriesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminMachineControllers
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The machine controller types editor is opened from the
                    // AdminMachineControllers command; the command name and the navigator method
                    // name differ.
                    machineControllerTypeEditorTabNavigator.DisplayMachineControllerTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAirCarts
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // AdminAirCarts opens the air cart template list, not a single template.
                    airCartTemplateListTabNavigator.DisplayAirCartTemplateListView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAirDrills
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // AdminAirDrills maps to the air drill templates view.
                    airDrillTemplatesEditorTabNavigator.DisplayAirDrillTemplatesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAirDrillTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    airDrillTypeEditorTabNavigator.DisplayAirDrillTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAriDrillOpeners
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // This command's name is bound as written, so the view must refer to
                    // AdminAriDrillOpeners exactly; it opens the opener types view.
                    airDrillOpenerTypeEditorViewTabNavigator.DisplayAirDrillOpenerTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAirDrillOpenerWidths
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Opener widths use a navigator from the AirDrillOpenerWidths namespace
                    // imported above.
                    airDrillOpenerWidthsTabNavigator.DisplayAirDrillOpenerWidthsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAirDrillPackerTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    airDrillPackerTypeTabNavigator.DisplayAirDrillPackerTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminAirDrillFertilizerPlacement
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // AdminAirDrillFertilizerPlacement calls the fert placements view on its
                    // navigator.
                    airDrillFertPlacementEditorViewTabNavigator.DisplayAirDrillFertPlacementsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFertilizerApplicatorTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fertilizerApplicatorTypesViewTabNavigator.DisplayFertilizerApplicatorTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFertilizerMeters
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Fertilizer meters and fertilizer meter types are two separate commands and
                    // navigators.
                    fertilizerMetersViewTabNavigator.DisplayFertilizerMetersView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFertilizerMeterTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fertilizerMeterTypesViewTabNavigator.DisplayFertilizerMeterTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFertilizingUnits
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // AdminFertilizingUnits opens the fertilizing unit template editor.
                    fertilizingUnitTemplateEditorTabNavigator.DisplayFertilizingUnitTemplateView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFertilizers
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fertilizersEditorTabNavigator.DisplayFertilizersView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFertilizerRateUnits
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Fertilizer rate units use a navigator from the FertilizerRateUnits namespace
                    // imported above.
                    fertilizerRateUnitsViewTabNavigator.DisplayFertilizerRateUnitsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminInoculants
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    inoculantsViewTabNavigator.DisplayInoculantsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFarmNoteTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    farmNoteTypesViewTabNavigator.DisplayFarmNoteTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFieldNoteTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fieldNoteTypesViewTabNavigator.DisplayFieldNoteTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminFieldOperationTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fieldOperationTypesViewTabNavigator.DisplayFieldOperationTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminHarvestOperationTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Harvest operation types have their own navigator, separate from field
                    // operation types.
                    harvestOperationTypesViewTabNavigator.DisplayHarvestOperationTypesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminSoilTestFieldAreas
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    soilTestFieldAreasViewTabNavigator.DisplaySoilTestFieldAreasView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminProducts
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // AdminProducts is the counterpart of AdminCrops, each with its own navigator.
                    adminProductsViewTabNavigator.DisplayAdminProductsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminHerbicideGroups
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    herbicideGroupsViewTabNavigator.DisplayHerbicideGroupsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminHerbicideRateUnits
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    herbicideRateUnitsViewTabNavigator.DisplayHerbicideRateUnitsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminInsecticideGroups
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    insecticideGroupsViewTabNavigator.DisplayInsecticideGroupsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminTissueTestFieldAreas
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    tissueTestFieldAreasViewTabNavigator.DisplayTissueTestFieldAreasView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminWeeds
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // AdminWeeds opens the weeds editor; distributions, severities and types
                    // follow as separate commands.
                    weedsEditorViewTabNavigator.DisplayWeedsEditorView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminWeedDistributions
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Uses the yWeedDistributionsView_TabNavigator field, whose method is
                    // DisplayWeedDistributionsView.
                    yWeedDistributionsViewTabNavigator.DisplayWeedDistributionsView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminWeedSeverities
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    weedSeveritiesViewTabNavigator.DisplayWeedSeveritiesView(TabbedView);
                });
            }
        }

        public System.Windows.Input.ICommand AdminWeedTypes
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    weedTypesViewTabNavigator.DisplayWeedTypesView(TabbedView);
                });
            }
        }

        /// <summary>
        /// Returns the UserControl type that displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(EditDropDownsMenu_View);
        }

        public void SetApp(CropRecordsApp app)
        {
            // Stores the app first. The remaining steps read only clientDeviceUser, but later
            // consumers of App see it set.
            App = app;
            // This dereferences clientDeviceUser.UserDB, so a user without a loaded database
            // throws here.
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            HeaderText = "Edit DropDowns Menu";
            // IsAdmin is assigned before the other three flags because each of them reads the new
            // IsAdmin value; swapping the order would compute them from the stale false default.
            IsAdmin = clientDeviceUser.IsAdministrator;
            // A full administrator gets every area flag. Otherwise any permission string other
            // than the empty string turns the flag on, including null, since null != "" is true.
            // For example, IsAdministrator false with AdminCropPermissions "x" gives IsCropsAdmin
            // true.
            IsCropsAdmin = IsAdmin || clientDeviceUser.AdminCropPermissions != "";
            IsWeedsAdmin = IsAdmin || clientDeviceUser.AdminWeedPermissions != "";
            IsHerbicideAdmin = IsAdmin || clientDeviceUser.AdminHerbicidePermissions != "";
        }

        /// <summary>
        /// Only calls the base class; the navigators and the user object are left to their owners.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }

    #region > -----------------------Helpers---------------------
    /// <summary>
    /// Wraps a FertilizerMeter for list binding, copying its manufacturer and model into two
    /// notifying string properties.
    /// </summary>
    public class FertilizertMeterTemplateViewModel : ViewModelBase
    {
        /// <summary>
        /// A public field rather than a property, so changes to it raise no notification.
        /// </summary>
        public FertilizerMeter fertilizermeter;
        private string fertilizertmeterbrand;
        private string fertilizertmetermodel;

        // First drop down
        public string FertilizertMeterBrand { get => fertilizertmeterbrand; set { fertilizertmeterbrand = value; OnPropertyChanged("FertilizertMeterBrand"); } }

        // Second drop down
        public string FertilizertMeterModel { get => fertilizertmetermodel; set { fertilizertmetermodel = value; OnPropertyChanged("FertilizertMeterModel"); } }


        /// <summary>
        /// Leaves the meter and both strings null until SetFertilizertMeterItems is called.
        /// </summary>
        public FertilizertMeterTemplateViewModel()
        {
        }

        /// <summary>
        /// A null argument throws NullReferenceException at the Manufacturer read, after the field
        /// has already been set to null.
        /// </summary>
        public void SetFertilizertMeterItems(FertilizerMeter fertilizermeter)
        {

            // Keeps the source meter so its full record is still reachable from the bound item.
            this.fertilizermeter = fertilizermeter;

            // Copies are taken once; later edits to the meter's Manufacturer or Model are not
            // reflected until this method is called again.
            FertilizertMeterBrand = fertilizermeter.Manufacturer;
            FertilizertMeterModel = fertilizermeter.Model;
        }


    }
    public partial class EditDropDownsMenu_View : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML markup paired with this partial class; the view model
        /// is bound separately.
        /// </summary>
        public EditDropDownsMenu_View()
        {
            InitializeComponent();
        }
    }

    public partial class FertilizingUnitTemplateEditor_Row_Meter_View : UserControl
    {
        /// <summary>
        /// Same code-behind pattern as the menu view: only loads the XAML markup.
        /// </summary>
        public FertilizingUnitTemplateEditor_Row_Meter_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Row view model for one fertilizer meter inside a fertilizing unit template, exposing
    /// manufacturer and model strings and two BindingLists for the dropdowns.
    /// </summary>
    public class FertilizingUnitTemplateEditor_Row_Meter_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The wrapped record; it stays null until SetFertilizingUnitTemplateFertilizerMeter runs,
        /// and ID and the delete command both dereference it.
        /// </summary>
        private FertilizingUnitTemplateFertilizerMeter fertilizingUnitTemplateFertilizerMeter;
        private string manufacturer;
        private string model;

        // First drop down
        public string Manufacturer { get => manufacturer; set { manufacturer = value; OnPropertyChanged("Manufacturer"); } }

        // Second drop down
        public string Model { get => model; set { model = value; OnPropertyChanged("Model"); } }

        // Collection for dropdown1_________________________________________________________________________
        public System.ComponentModel.BindingList<FertilizertMeterTemplateViewModel> FertilizertMeterBrandItemLists { get; set; } = new ();

        // Collection for dropdown2_________________________________________________________________________
        public System.ComponentModel.BindingList<FertilizertMeterTemplateViewModel> FertilizertMeterModelItemLists { get; set; } = new();

        /// <summary>
        /// Creates the row with empty dropdown lists; the two BindingLists are initialized at
        /// declaration so bindings never see null.
        /// </summary>
        public FertilizingUnitTemplateEditor_Row_Meter_ViewModel()
        {

        }

        /// <summary>
        /// Reads the wrapped record's ID, so reading ID before
        /// SetFertilizingUnitTemplateFertilizerMeter throws NullReferenceException.
        /// </summary>
        public override Guid ID { get => fertilizingUnitTemplateFertilizerMeter.FertilizingUnitTemplateFertilizerMeterID; }

        /// <summary>
        /// Stores the app and the record; it does not fill Manufacturer, Model or either dropdown
        /// list.
        /// </summary>
        public void SetFertilizingUnitTemplateFertilizerMeter(CropRecordsApp app, FertilizingUnitTemplateFertilizerMeter fertilizingUnitTemplateFertilizerMeter)
        {
            App = app;
            this.fertilizingUnitTemplateFertilizerMeter = fertilizingUnitTemplateFertilizerMeter;



        }

        public void SaveChanges(FertilizingUnitTemplateEditor_Row_ViewModel fertilizingUnitTemplateEditorLoadData)
        {

        }

        // Delete button
        public System.Windows.Input.ICommand DeleteButtonPressed
        {
            get
            {
                // MessageBox.Show blocks until the user answers, so Delete can only run after an
                // explicit choice.
                return new DelegateCommand(async () =>
                {
                    // Display a warning box asking if they really want to do this
                    var result = MessageBox.Show("Are you sure you want to delete this Fertilizer Meter?", "Confirm Delete", MessageBoxButton.YesNo);
                    // Only Yes deletes. No or closing the box leaves the record untouched.
                    if (result == MessageBoxResult.Yes)
                    {
                        // Delete is called on the wrapped record itself; this row's lists and
                        // properties are left as they are.
                        fertilizingUnitTemplateFertilizerMeter.Delete();
                    }
                });
            }
        }
    }

    #endregion
}
