/*
 * Part of the variable-rate prescription view model that binds the prescription editor's buttons,
 * popups and warnings to actions. Most commands are created on first read, kept in a backing
 * field, and forward to an action method. Others are rebuilt on every read as inline delegates
 * that open dialogs, tab navigators or popups and then change the shared `prescription`. After a
 * change they reload data or zones, refresh job status, or re-run `_wpfViewValidator`, so the
 * screen reflects what was stored. The bindable flags raise PropertyChanged by name. The private
 * helpers at the end decide whether an export may go ahead and write a layer's tank operation back
 * to the prescription data.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsCore;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Reports;
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using DalbeZo.Views.VariableRate;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionExportTypeView;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF.VariableRatePrescriptionValidator;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.CropPlanting;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsPCL.Models.VariableRate;
using CropRecordsWPF;
using FontAwesome.WPF;
using GongSolutions.Wpf.DragDrop;
using NLog;
using NodaTime;
using ReactiveUI;
using JalmeDor.Core.Blazor.Services;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    public partial class VariableRatePrescriptionWPFView_ViewModel
        : ViewModelBase
        , IValidationDataProvider
    {
        #region Commands
        /// <summary>
        /// Built anew on every read. Running it toggles the product popup and records layer 4 as
        /// the target that SelectOperationProductCommand fills in. If the popup is already open,
        /// this closes it but still sets the layer number to 4.
        /// </summary>
        public ICommand OperationProduct4Command
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    ShowOperationProductPopup = !ShowOperationProductPopup;
                    OperationProductPopupLayerNumber = 4;
                });
            }
        }
        /// <summary>
        /// Same toggle as the layer 4 command, but it marks layer 5 as the target for the product
        /// picked in the popup.
        /// </summary>
        public ICommand OperationProduct5Command
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    ShowOperationProductPopup = !ShowOperationProductPopup;
                    OperationProductPopupLayerNumber = 5;
                });
            }
        }
        #endregion

        /// <summary>
        /// Opens the field's variable-rate defaults view in the tabbed view for the current farm
        /// and field, and passes CheckIfDefaultMapIsValid along as a delegate argument.
        /// </summary>
        public ICommand OpenEditDefaultAcresAndMap
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _fieldVRDefaultsViewTabNavigator.DisplayFieldVRDefaultsView(TabbedView, _farm, _field, true, CheckIfDefaultMapIsValid);
                });
            }
        }
        /// <summary>
        /// Asks for confirmation first; choosing No leaves everything unchanged. On Yes, it copies
        /// the default zone acres and the default map image into this prescription, stores the map
        /// checksum when possible, and then re-checks the default and revalidates the whole view.
        /// </summary>
        public ICommand UpdateRxWithDefaults
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var dialogResult = MessageBox.Show("Are you sure you want to update the prescription with the default area and map?", "Update Prescription",
                        MessageBoxButton.YesNo);

                    if (dialogResult == MessageBoxResult.Yes)
                    {
                        var fieldVrDefault = FieldManager.FieldVRDefault(_field);

                        // The `as` cast gives null for any prescription data type other than
                        // VariableRatePrescription_Data_V1, so the zone acres are then left
                        // untouched and the map step still runs.
                        var defaultPresData = fieldVrDefault.GetPrescriptionData() as VariableRatePrescription_Data_V1;
                        if (defaultPresData != null)
                            PasteZoneAcresFromDefaults(defaultPresData);

                        // A blank or whitespace path means there is no local file for the default
                        // map, so both the image copy and the checksum update are skipped.
                        var path = FileReference_Manager.GetLocalFilePath(fieldVrDefault.MapFileReference);
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            // The default map goes into the "MapFileReference2" image slot, the
                            // one ChooseImage2, RemoveImage2 and PasteImage2 also work on.
                            SaveImage("MapFileReference2", path);
                            // The checksum needs the field topic's folder path, so it is written
                            // only when _gkFieldTopic is set. Otherwise the image is replaced but
                            // the stored checksum is left as it was.
                            if (_gkFieldTopic != null)
                            {
                                //Setting checksum
                                var selectedMapSha = _field.GetSelectedSwatMapSHA(_clientDeviceUser,
                                    _gkFieldTopic.FolderPath.ToString());
                                // The checksum is set on the in-memory prescription, and the Save
                                // on the next line persists it.
                                prescription.SetMapSHA1Checksum(selectedMapSha);
                                prescription.Save();
                            }
                        }

                        // Re-check validity of the default map and acres since they may have changed.
                        await CheckIfDefaultMapIsValid();
                        // Runs only after the awaited default-map check finishes, so the full
                        // validation sees any error state that check sets.
                        _wpfViewValidator.ValidateAll();
                    }
                });
            }
        }

        /// <summary>
        /// The setter always raises two notifications, even when the value is unchanged.
        /// ShowLoadDefaultMapAndAcres is computed from this flag and has no setter, so this is the
        /// only place its binding gets refreshed.
        /// </summary>
        public bool DefaultAcresAndMapError
        {
            get { return defaultAcresAndMapError; }
            set
            {
                defaultAcresAndMapError = value;
                RaisePropertyChanged("DefaultAcresAndMapError");
                RaisePropertyChanged("ShowLoadDefaultMapAndAcres");
            }
        }

        /// <summary>
        /// Text shown alongside DefaultAcresAndMapError. It has its own notification and is not
        /// cleared when the flag is cleared.
        /// </summary>
        public string DefaultAcresAndMapErrorMessage
        {
            get { return defaultAcresAndMapErrorMessage; }
            set
            {
                defaultAcresAndMapErrorMessage = value;
                RaisePropertyChanged("DefaultAcresAndMapErrorMessage");
            }
        }

        /// <summary>
        /// Bindable export flags. Setting either one raises only its own notification and does not
        /// affect the other.
        /// </summary>
        public bool ExportCaution
        {
            get { return _exportCaution; }
            set
            {
                _exportCaution = value;
                RaisePropertyChanged("ExportCaution");
            }
        }

        public bool ExportLockout
        {
            get { return _exportLockout; }
            set
            {
                _exportLockout = value;
                RaisePropertyChanged("ExportLockout");
            }
        }


        /// <summary>
        /// Always the opposite of DefaultAcresAndMapError: the load-defaults option is offered only
        /// while the defaults have no error.
        /// </summary>
        public bool ShowLoadDefaultMapAndAcres
        {
            get
            {
                return !DefaultAcresAndMapError;
            }
        }

        /// <summary>
        /// Warning flag for the source map image. Each assignment raises a notification, whether or
        /// not the value changed.
        /// </summary>
        public bool ShowSourceMapImageWarning
        {
            get { return _showSourceMapImageWarning; }
            set
            {
                _showSourceMapImageWarning = value;
                RaisePropertyChanged("ShowSourceMapImageWarning");
            }
        }

        /// <summary>
        /// Returns the backing array itself, not a copy, so writing to its elements changes the
        /// view model's data without any change notification.
        /// </summary>
        public double[] ExpectedZoneAcres
        {
            get { return _expectedZoneAcres; }
        }


        /// <summary>
        /// Passes through the field's acre unit. It is null when _field is null and raises no
        /// notification of its own.
        /// </summary>
        public string AreaUnit
        {
            get
            {
                return _field?.AcresUnit;
            }
        }

        /// <summary>
        /// Popup visibility flags. Setting one does not close the other popups.
        /// </summary>
        public bool ShowYearlyNPKSPopup
        {
            get { return showYearlyNPKSPopup; }
            set
            {
                showYearlyNPKSPopup = value;
                RaisePropertyChanged("ShowYearlyNPKSPopup");
            }
        }

        public bool ShowYieldGoalsPopup
        {
            get { return showYieldGoalsPopup; }
            set
            {
                showYieldGoalsPopup = value;
                RaisePropertyChanged("ShowYieldGoalsPopup");
            }
        }

        /// <summary>
        /// Created on first read and kept in the backing field, so every later read returns the
        /// same instance. The other `?? (field = ...)` commands below work the same way.
        /// </summary>
        public ICommand InsertYieldGoalCommand
        {
            get { return insertYieldGoalCommand ?? (insertYieldGoalCommand = new DelegateCommand(InsertYieldGoalAction)); }
        }

        public ICommand CloseYieldGoalsPopupCommand
        {
            get { return closeYieldGoalsPopupCommand ?? (closeYieldGoalsPopupCommand = new DelegateCommand(CloseYieldGoalsPopupAction)); }
        }

        /// <summary>
        /// Unlike the layer toggle commands, this always sets the flag to false, so running it
        /// again keeps the popup closed.
        /// </summary>
        public ICommand CloseOperationProductPopupCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    ShowOperationProductPopup = false;
                });
            }
        }

        public RelayCommand<VariableRateYieldDefault> SelectYieldDefaultCommand
        {
            get { return selectYieldDefaultCommand ?? (selectYieldDefaultCommand = new RelayCommand<VariableRateYieldDefault>(SelectYieldDefaultAction)); }
        }

        public ICommand EditStandardYieldGoalsCommand
        {
            get { return editStandardYieldGoalsCommand ?? (editStandardYieldGoalsCommand = new DelegateCommand(EditStandardYieldGoalsAction)); }
        }

        public ICommand AutoGenerateTargetYieldsCommand
        {
            // The async Task action is wrapped in an async lambda so the command awaits it.
            get { return autoGenerateTargetYieldsCommand ?? (autoGenerateTargetYieldsCommand = new DelegateCommand(async () => await AutoGenerateTargetYieldsAction())); }
        }

        /// <summary>
        /// Opens the layer-default picker with the app and user set, then reads the choice once
        /// DisplayWPFWindow returns. A null selection leaves the prescription untouched.
        /// </summary>
        public ICommand InsertLayerDefaultCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    var vm = new VariableRateLayerDefaultPicker_ViewModel();
                    vm.SetApp(App, _clientDeviceUser);

                    App.DisplayWPFWindow(null, true, "Select Layer Default", ResizeMode.NoResize,
                        new VariableRateLayerDefaultPickerView.VariableRateLayerDefaultPicker_View(), vm, 320, 600);

                    if (vm.SelectedVariableRateLayerDefault != null)
                    {
                        var def = vm.SelectedVariableRateLayerDefault;

                        // The default is applied to the prescription first, and then the view's
                        // prescription data and zones are reloaded from it. Reversing these steps
                        // would show the old layers.
                        VariableRatePrescription_Manager.ApplyVariableRateLayerDefault(prescription, def);
                        GetPrescriptionData(null);
                        LoadZones(null);
                    }
                });
            }
        }

        public ICommand SaveLayerDefaultCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // The prescription is reloaded before the layer default is built from it, so
                    // the save-template view gets the refreshed state rather than earlier
                    // in-memory values.
                    prescription.Reload();
                    IVariableRateLayerDefault_Data vrlayerInfo = VariableRatePrescription_Manager.GetLayerDefault(prescription);
                    _variableRateLayerDefaultSaveTemplateTabNavigator.DisplayVariableRateLayerDefaultSaveTemplate_View(vrlayerInfo);
                });
            }
        }

        public ICommand EditLayerDefaultsCommand
        {
            get
            {
                return editLayerDefaultsCommand ?? (editLayerDefaultsCommand = new DelegateCommand(EditLayerDefaultsAction));
            }
        }

        public ICommand ExportCSVCommand
        {
            get { return exportCSVCommand ?? (exportCSVCommand = new DelegateCommand(ExportCSVAction)); }
        }

        /// <summary>
        /// Export is stopped before any file dialog appears when ShowExportValidationDialogs
        /// returns true. The suggested name follows the pattern
        /// `{FieldName}_Yield_CSV_Export_{cropYear}.csv`.
        /// </summary>
        public ICommand ExportYieldCSVCommand
        {
            get
            {
                return new DelegateCommand(delegate
                {
                    if (ShowExportValidationDialogs())
                        return;

                    var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                    saveFileDialog.FileName = $"{FieldName}_Yield_CSV_Export_{cropYear}.csv";
                    // ShowDialog returns a nullable bool, and comparing it with true treats both
                    // false and null as a cancel, so nothing is written in either case.
                    if (saveFileDialog.ShowDialog() == true)
                    {
                        ExportYieldCSVAction(saveFileDialog.FileName);
                    }
                });
            }
        }

        public ICommand UpdateFertilityPlanCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // Hands the current prescription to the dialog that updates fertility plan
                    // totals from it, shown inside the tabbed view.
                    _variableRateUpdateFertilityPlanTotalsTabNavigator.DisplayVariableUpdateRateFertilityPlanTotalsDialog(TabbedView, prescription);
                });
            }
        }

        public ICommand FertilityPlanCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    // The direct cast fails at runtime if the crop planting returns some other
                    // type. A null result passes the cast, and the editor is then not opened.
                    var fp = (FertilityPlanCropPlanting)cropPlanting.GetFertilityPlanCropPlanting();
                    _farm.FertilityPlans();
                    if (fp != null)
                    {
                        _fertilityPlanEditorTabNavigator.DisplayFertilityPlanEditor(TabbedView, _farm, fp.FertilityPlan);
                    }
                });
            }
        }

        public ICommand AutoVRTraceCommand
        {
            get { return autoVRTraceCommand ?? (autoVRTraceCommand = new DelegateCommand(AutoVRTraceAction)); }
        }


        public ICommand ViewCSVExportHistoryCommand
        {
            get { return viewCSVExportHistoryCommand ?? (viewCSVExportHistoryCommand = new DelegateCommand(ViewCSVExportHistoryAction)); }
        }

        public ICommand EditVRLegendsCommand
        {
            get { return editVRLegendsCommand ?? (editVRLegendsCommand = new DelegateCommand(EditVRLegendsAction)); }
        }

        /// <summary>
        /// Parameterized commands whose argument is the ViewModelBaseWPF item that triggered them.
        /// They are cached in the same way.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseLegendCommand
        {
            get { return chooseLegendCommand ?? (chooseLegendCommand = new RelayCommand<ViewModelBaseWPF>(ChooseLegendAction)); }
        }

        public RelayCommand<ViewModelBaseWPF> ChoosePrescriptionTypeCommand
        {
            get { return choosePrescriptionTypeCommand ?? (choosePrescriptionTypeCommand = new RelayCommand<ViewModelBaseWPF>(ChoosePrescriptionTypeAction)); }
        }


        public ICommand ShowEditLegendAndZonesPopupCommand
        {
            get { return showEditLegendAndZonesPopupCommand ?? (showEditLegendAndZonesPopupCommand = new DelegateCommand(ShowEditLegendAndZonesPopupAction)); }
        }

        /// <summary>
        /// Bound visibility of the legends-and-zones popup. It is opened and closed through the two
        /// commands around it.
        /// </summary>
        public bool ShowEditLegendsAndZonesPopup
        {
            get { return showEditLegendsAndZonesPopup; }
            set
            {
                showEditLegendsAndZonesPopup = value;
                RaisePropertyChanged("ShowEditLegendsAndZonesPopup");
            }
        }

        public ICommand CloseLegendsAndZonesPopupCommand
        {
            get { return closeLegendsAndZonesPopupCommand ?? (closeLegendsAndZonesPopupCommand = new DelegateCommand(CloseLegendsAndZonesPopupAction)); }
        }
        public ICommand ChangeCropCommand
        {
            get { return changeCropCommand ?? (changeCropCommand = new DelegateCommand(ChangeCropAction)); }
        }
        public ICommand CloseChangeCropPopupCommand
        {
            get { return closeChangeCropPopupCommand ?? (closeChangeCropPopupCommand = new DelegateCommand(CloseChangeCropPopupAction)); }
        }
        public bool ShowChangeCropPopup
        {
            get { return showChangeCropPopup; }
            set
            {
                showChangeCropPopup = value;
                RaisePropertyChanged("ShowChangeCropPopup");
            }
        }
        /// <summary>
        /// Receives the crop planting row chosen in the change-crop popup as a ViewModelBaseWPF
        /// argument.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> SelectedCropPlantingCommand
        {
            get { return selectedCropPlantingCommand ?? (selectedCropPlantingCommand = new RelayCommand<ViewModelBaseWPF>(SelectedCropPlantingAction)); }
        }

        /// <summary>
        /// The image and legend slot commands come in choose, remove and paste groups, each cached
        /// and forwarding to its own action.
        /// </summary>
        public ICommand ChooseImage1Command
        {
            get { return chooseImage1Command ?? (chooseImage1Command = new DelegateCommand(ChooseImage1Action)); }
        }

        public ICommand ChooseImage2Command
        {
            get { return chooseImage2Command ?? (chooseImage2Command = new DelegateCommand(ChooseImage2Action)); }
        }

        public ICommand ChooseLegend1Command
        {
            get { return chooseLegend1Command ?? (chooseLegend1Command = new DelegateCommand(ChooseLegend1Action)); }
        }

        public ICommand RemoveImage1Command
        {
            get { return removeImage1Command ?? (removeImage1Command = new DelegateCommand(RemoveImage1Action)); }
        }

        public ICommand RemoveImage2Command
        {
            get { return removeImage2Command ?? (removeImage2Command = new DelegateCommand(RemoveImage2Action)); }
        }

        public ICommand RemoveLegend1Command
        {
            get { return removeLegend1Command ?? (removeLegend1Command = new DelegateCommand(RemoveLegend1Action)); }
        }

        public ICommand PasteImage1Command
        {
            get { return pasteImage1Command ?? (pasteImage1Command = new DelegateCommand(PasteImage1Action)); }
        }

        public ICommand PasteImage2Command
        {
            get { return pasteImage2Command ?? (pasteImage2Command = new DelegateCommand(PasteImage2Action)); }
        }

        public ICommand PasteLegend1Command
        {
            get { return pasteLegend1Command ?? (pasteLegend1Command = new DelegateCommand(PasteLegend1Action)); }
        }

        public ICommand AddToNewReportCommand
        {
            get { return addToNewReportCommand ?? (addToNewReportCommand = new DelegateCommand(AddToNewReportAction)); }
        }

        public ICommand AttachtoExisitingJobCommand
        {
            get
            {
                // Opens the assign-to-job window for this prescription's crop planting. Only when
                // a work order is selected is the prescription added to it and the job status
                // refreshed.
                return new DelegateCommand(async delegate
                {
                    // Modal for attach to Job
                    var viewmodel = new VariableRatePrescriptionControlAssignToJob_ViewModel();
                    viewmodel.SetApp(App, _clientDeviceUser, _farm, prescription.CropPlanting);
                    App.DisplayWPFWindow(null, true, "AssignToJob", ResizeMode.CanResizeWithGrip, new VariableRatePrescriptionControlAssignToJob_View(), viewmodel, 600, 400);

                    if (viewmodel.SelectedFieldWorkOrder != null)
                    {
                        viewmodel.SelectedFieldWorkOrder.AddVariableRatePrescription(prescription);
                        GetJobStatus();
                    }
                });
            }
        }

        /// <summary>
        /// Opens the WinForms seed work order dialog owned by the main form. On OK, the new work
        /// order ID is stored on the prescription and saved before the job status is reloaded. Any
        /// other result changes nothing.
        /// </summary>
        public ICommand CreateSeedJobCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    var form = new AddEdit_VRSeedWorkOrder_Dialog();
                    form.SetData(App, prescription.VariableRatePrescriptionID);
                    if (form.ShowDialog(App.MainForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        prescription.FieldWorkOrderID = form.FieldWorkOrderID;
                        prescription.Save();
                        GetJobStatus();
                    }
                });
            }
        }


        /// <summary>
        /// Works like CreateSeedJobCommand but uses the fertilizer work order dialog. It also
        /// overwrites FieldWorkOrderID with the dialog's ID.
        /// </summary>
        public ICommand CreateFertilizerJobCommand
        {
            get
            {
                return new DelegateCommand(async delegate
                {
                    var form = new AddEdit_VRFertilizerWorkOrder_Dialog();
                    form.SetData(App, prescription.VariableRatePrescriptionID);
                    if (form.ShowDialog(App.MainForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        prescription.FieldWorkOrderID = form.FieldWorkOrderID;
                        prescription.Save();
                        GetJobStatus();
                    }
                });
            }
        }

        

        /// <summary>
        /// Tab commands, one per tab (acres, yield goal and layers 1 to 5). Each is cached and
        /// takes the tab's ViewModelBaseWPF as its argument.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> AcresTabCommand
        {
            get
            {
                return acresTabCommand ?? (acresTabCommand = new RelayCommand<ViewModelBaseWPF>(AcresTabAction));
            }
        }

        public RelayCommand<ViewModelBaseWPF> YieldGoalTabCommand
        {
            get { return yieldGoalTabCommand ?? (yieldGoalTabCommand = new RelayCommand<ViewModelBaseWPF>(YieldGoalTabAction)); }
        }

        public RelayCommand<ViewModelBaseWPF> Layer1TabCommand
        {
            get { return layer1TabCommand ?? (layer1TabCommand = new RelayCommand<ViewModelBaseWPF>(Layer1TabAction)); }
        }

        public RelayCommand<ViewModelBaseWPF> Layer2TabCommand
        {
            get { return layer2TabCommand ?? (layer2TabCommand = new RelayCommand<ViewModelBaseWPF>(Layer2TabAction)); }
        }

        public RelayCommand<ViewModelBaseWPF> Layer3TabCommand
        {
            get { return layer3TabCommand ?? (layer3TabCommand = new RelayCommand<ViewModelBaseWPF>(Layer3TabAction)); }
        }

        public RelayCommand<ViewModelBaseWPF> Layer4TabCommand
        {
            get { return layer4TabCommand ?? (layer4TabCommand = new RelayCommand<ViewModelBaseWPF>(Layer4TabAction)); }
        }

        public RelayCommand<ViewModelBaseWPF> Layer5TabCommand
        {
            get { return layer5TabCommand ?? (layer5TabCommand = new RelayCommand<ViewModelBaseWPF>(Layer5TabAction)); }
        }

        public ICommand ShowVRMapPopupCommand
        {
            get { return showVRMapPopupCommand ?? (showVRMapPopupCommand = new DelegateCommand(ShowVRMapPopupAction)); }
        }

        /// <summary>
        /// Cached command that copies the area from the variable-rate defaults through
        /// PasteAreaFromVrDefaultsAction.
        /// </summary>
        public ICommand PasteAreaFromVrDefaultsCommand
        {
            get { return pasteAreaFromVrDefaultsCommand ?? (pasteAreaFromVrDefaultsCommand = new DelegateCommand(PasteAreaFromVrDefaultsAction)); }
        }

        /// <summary>
        /// Built anew on every read. It applies the product chosen in the popup to the layer
        /// recorded in OperationProductPopupLayerNumber. A row with an empty productID changes
        /// nothing and only closes the popup.
        /// </summary>
        public RelayCommand<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel> SelectOperationProductCommand
        {
            get
            {
                return new RelayCommand<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel>(async viewModel =>
                {
                    string operationProductName = "";
                    Guid fertilizerID = Guid.Empty;
                    Guid blendID = Guid.Empty;
                    string shortName = "";

                    // A "Fertilizer" row loads the fertilizer record and sets only fertilizerID. A
                    // "Blend" row loads the blend and sets only blendID. Any other ProductType
                    // keeps empty names and both IDs as Guid.Empty, which are then written to the
                    // layer.
                    if (viewModel.productID != Guid.Empty)
                    {
                        if (viewModel.ProductType == "Fertilizer")
                        {
                            var fertilizer = new Fertilizer(dbinfo, viewModel.productID);
                            operationProductName = fertilizer.FertilizerName;
                            fertilizerID = fertilizer.FertilizerID;
                            shortName = fertilizer.VRShortName;
                        }
                        else if (viewModel.ProductType == "Blend")
                        {
                            var blend = new Blend(dbinfo, viewModel.productID);
                            operationProductName = blend.Description;
                            blendID = blend.BlendID;
                            shortName = blend.VRShortName;
                        }

                        // Layer numbers 1 to 5 each map to their own set of name, short-name and
                        // close-flag properties. The close flag is flipped rather than set, so it
                        // changes on every selection.
                        if (OperationProductPopupLayerNumber == 1)
                        {
                            OperationProduct1 = operationProductName;
                            Product1 = shortName;
                            OperationProduct1Close = !OperationProduct1Close;
                        }
                        if (OperationProductPopupLayerNumber == 2)
                        {
                            OperationProduct2 = operationProductName;
                            Product2 = shortName;
                            OperationProduct2Close = !OperationProduct2Close;
                        }
                        if (OperationProductPopupLayerNumber == 3)
                        {
                            OperationProduct3 = operationProductName;
                            Product3 = shortName;
                            OperationProduct3Close = !OperationProduct3Close;
                        }
                        if (OperationProductPopupLayerNumber == 4)
                        {
                            OperationProduct4 = operationProductName;
                            Product4 = shortName;
                            OperationProduct4Close = !OperationProduct4Close;
                        }
                        if (OperationProductPopupLayerNumber == 5)
                        {
                            OperationProduct5 = operationProductName;
                            Product5 = shortName;
                            OperationProduct5Close = !OperationProduct5Close;
                        }

                        // Converts the 1-based layer number to the 0-based product index. For
                        // example, layer 3 passes index 2 with whichever one of blendID or
                        // fertilizerID was filled.
                        SetOperationProductIfChanged(OperationProductPopupLayerNumber - 1, blendID, fertilizerID);

                        ReloadZones();
                    }

                    // Closing the popup happens in every case, including when no product ID was
                    // given.
                    ShowOperationProductPopup = false;
                });
            }
        }

        /// <summary>
        /// Because a selection inverts it each time, its value alternates and a binding sees a
        /// change on every pick. The same is true for the four flags below.
        /// </summary>
        public bool OperationProduct1Close
        {
            get { return operationProduct1Close; }
            set
            {
                operationProduct1Close = value;
                RaisePropertyChanged("OperationProduct1Close");
            }
        }

        public bool OperationProduct2Close
        {
            get { return operationProduct2Close; }
            set
            {
                operationProduct2Close = value;
                RaisePropertyChanged("OperationProduct2Close");
            }
        }

        public bool OperationProduct3Close
        {
            get { return operationProduct3Close; }
            set
            {
                operationProduct3Close = value;
                RaisePropertyChanged("OperationProduct3Close");
            }
        }

        public bool OperationProduct4Close
        {
            get { return operationProduct4Close; }
            set
            {
                operationProduct4Close = value;
                RaisePropertyChanged("OperationProduct4Close");
            }
        }

        public bool OperationProduct5Close
        {
            get { return operationProduct5Close; }
            set
            {
                operationProduct5Close = value;
                RaisePropertyChanged("OperationProduct5Close");
            }
        }

        /// <summary>
        /// Supplies the view type this view model is paired with to the base class.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionWPFView);
        }
        /// <summary>
        /// Bindable flag for consultant mode. Each assignment raises a notification.
        /// </summary>
        public bool IsConsultant
        {
            get => _isConsultant;
            set
            {
                _isConsultant = value;
                RaisePropertyChanged(nameof(IsConsultant));
            }
        }
        #region "FilterOperationProducts"
        /// <summary>
        /// Applies the current searchText to every item in the fertility-plan products, blends and
        /// fertilizers, with each item filtering itself.
        /// </summary>
        private void FilterOperationProducts()
        {
            foreach (var p in ProductsOnFertilityPlan)
                p.Filter(searchText);
            foreach (var p in AllBlends)
                p.Filter(searchText);
            foreach (var p in AllFertilizers)
                p.Filter(searchText);
        }
        #endregion


        /// <summary>
        /// Looks up the polygon count for the current machineControllerType through the
        /// prescription's DBInfo and stores it in MaxPolygons.
        /// </summary>
        private void GetMaxPolygons()
        {
            var className = CropRecordsClientDB.Models.MachineControllerType_Manager.GetNumberOfPolygonsFromControllerDescription(prescription.DBInfo, machineControllerType);

            MaxPolygons = className;
        }

        /// <summary>
        /// Forwards the field ID, owning company ID and farm ID to the checker. This needs _field,
        /// _farm and its OwnedByCompany to be non-null.
        /// </summary>
        private async Task<bool> HasFieldBeenSwatMapped()
        {
            return await _swatMapStatusChecker.HasFieldBeenSwatMapped(_field.FieldID, _farm.OwnedByCompany.CompanyID, _farm.FarmID);
        }

        /// <summary>
        /// Returns true when the export must stop. Errors are checked before cautions, so when both
        /// are present the error message is shown and the export is blocked.
        /// </summary>
        private bool ShowExportValidationDialogs()
        {
            var exportValidationResult = _wpfViewValidator.GetExportValidationResult();

            if (exportValidationResult.HasErrors)
            {
                // Whichever button the user presses, errors always lead to a true result, so the
                // export is always blocked.
                System.Windows.MessageBox.Show(
                    $"You have missing data or errors.\n {exportValidationResult.WarningMessage}",
                    "WARNING - An issue was detected in the Rx Report", MessageBoxButton.OKCancel);

                return true;
            }

            if (exportValidationResult.HasCaution)
            {
                // This 80% figure only appears in the message text. The caution itself comes from
                // the validator's HasCaution.
                var rateDefageVariability = 80d;
                var messageResult = System.Windows.MessageBox.Show(
                    $"Caution! You have a rate with 0 when a Product or Operation exists " +
                    $"or you have a rate deviation greater than {rateDefageVariability}% in a layer.\n\n" +
                    $"Cautioned values are highlighted in orange.\n\n" +
                    $"You can select 'Proceed Anyway' to continue with the export if this is intended.\n",
                    "Cautions can be found in the Prescription", MessageBoxButton.YesNo);

                // Only "Yes" (shown as proceed) lets the export continue. "No" or closing the box
                // blocks it.
                return messageResult != MessageBoxResult.Yes;
            }
            return false;
        }

        /// <summary>
        /// Writes a tank operation name to one product slot (index 0 to 4 for layers 1 to 5) when
        /// it differs from the stored one. Only VariableRatePrescription_Data_V1 data is handled.
        /// </summary>
        private void SetOperationIfChanged(int productindex, string operationName)
        {
            prescription.Reload();
            var data = prescription.ToData();

            if (data is VariableRatePrescription_Data_V1)
            {
                var d = (VariableRatePrescription_Data_V1)data;
                // If the name already matches, nothing is saved and the zones are not reloaded,
                // but both validations below still run.
                if (d.Products[productindex].TankOperation != operationName)
                {
                    d.Products[productindex].TankOperation = operationName;
                    // The edited copy `d` was taken before this second reload, so it is written
                    // onto the freshly reloaded prescription and then saved.
                    prescription.Reload();
                    VariableRatePrescription_Manager.SetPrescriptionData(prescription, d);
                    prescription.Save();
                    // A "Seed" or None operation clears the layer's product IDs and resets that
                    // layer's product label to "<select>".
                    if (operationName == "Seed" || operationName == None)
                    {
                        SetOperationProductIfChanged(productindex, Guid.Empty, Guid.Empty);
                        if (productindex == 0)
                            OperationProduct1 = "<select>";
                        else if (productindex == 1)
                            OperationProduct2 = "<select>";
                        else if (productindex == 2)
                            OperationProduct3 = "<select>";
                        else if (productindex == 3)
                            OperationProduct4 = "<select>";
                        else if (productindex == 4)
                            OperationProduct5 = "<select>";
                    }
                    // Runs only after a change, so the zones show the new operation.
                    ReloadZones();
                }
            }
            // Runs on every call, whether or not anything changed and whatever the data type, so
            // the operation and product warnings stay current.
            _wpfViewValidator.ValidateOperations();
            _wpfViewValidator.ValidateProducts();
        }
    }
}
