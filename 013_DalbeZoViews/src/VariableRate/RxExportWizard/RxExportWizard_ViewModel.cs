/*
 * Runs the prescription export wizard: it loads controllers and operation types, collects the
 * user's choices into a private PrescriptionExportSettingsDto, and passes that object with the
 * selected prescriptions and groups to RxExportWizard_ExportService.RunExport. Init must run
 * before OpenExporter and before any choice is made, because Init creates the settings object that
 * every selection setter writes into. Choosing a controller sets the dependent selections in
 * cascade: export format, shapefile format, interpolation, max polygons, and which short names are
 * required. Validation comes from the IDataErrorInfo indexer combined with per-field touched
 * flags, and the enum-based Page property moves through the form, input, processing and summary
 * pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using DynamicData;

using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using DalbeZo.Views.VariableRate.RxExportWizard.Service;

using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using CropRecordsPCL.Prescriptions;
using CropRecordsPCL.Models.OperationType;
using CropRecordsPCL.Models.MachineControllerType;

using ExportFormat = CropRecordsPCL.SwatConstants.MachineControllers.ExportFormats.ExportFormat;
using ShapefileFormat = CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats.ShapefileFormat;
using InterpolationOption = CropRecordsPCL.SwatConstants.MachineControllers.InterpolationOptions.InterpolationOption;
using InterpolationOptionValue = CropRecordsPCL.SwatConstants.MachineControllers.InterpolationOptions.InterpolationOption;

using NLog;
using CropRecordsWPF;
using RenraTec.Prescriptions;
namespace DalbeZo.Views.VariableRate.RxExportWizard;

/// <summary>
/// The class implements IDataErrorInfo, so bound fields show the messages returned by the indexer;
/// IsNextButtonEnabled reads the same indexer.
/// </summary>
[SRDITransient]
public class RxExportWizard_ViewModel : ViewModelBase, IDataErrorInfo
{
    /// <summary>
    /// Both repositories are read only in Init, to fill the operation type and controller lists.
    /// </summary>
    private readonly IPrescriptionOperationTypeAsyncRepository prescriptionOperationTypeAsyncRepository;
    private readonly IMachineControllerTypeAsyncRepository machineControllerTypeAsyncRepository;
    /// <summary>
    /// The export service receives the farm and user in Init, reports progress through
    /// ExportProgressChanged, and performs the export in RunExport.
    /// </summary>
    private readonly RxExportWizard_ExportService _exportService;

    /// <summary>
    /// Holds operation type names only, in repository SortOrder.
    /// </summary>
    private BindingList<string> _operationTypes;
    private string _operationType;

    private BindingList<IMachineControllerTypeProperties> _controllers;
    /// <summary>
    /// Null means no controller is chosen; a change runs SetMachineController, which resets most of
    /// the other selections.
    /// </summary>
    private MachineControllerType? _controllerOverride;

    private ExportFormat? _selectedExportFormat;
    private ShapefileFormat? _selectedShapefileFormat;
    private bool _shapefileFormatOverrideEnabled;

    private bool _prescriptionControllersOnly;

    private InterpolationOption? _interpolationOption;
    private bool _interpolatedOverrideEnabled;

    /// <summary>
    /// Kept as a string because it is bound to a text box. The setter parses it into the export
    /// settings, and the indexer validates it.
    /// </summary>
    private string _maxPolygonsOverride;

    private bool _farmShortNameRequired;
    private string _farmName;
    private string _farmShortName;

    private bool _fieldShortNameRequired;
    /// <summary>
    /// Filled by SetMachineController with the selected fields whose short name is blank; the input
    /// page edits these field objects directly.
    /// </summary>
    private BindingList<IFieldProperties> _fieldsWithMissingShortNames;

    /// <summary>
    /// A snapshot of each listed field's short name, keyed by FieldID, taken before editing;
    /// GetShortNameUpdates compares against it so only changed names are applied.
    /// </summary>
    private Dictionary<Guid, string> _originalFieldShortNames;
    private string _originalFarmShortName; // Track original farm short name

    /// <summary>
    /// _exported and _totalExports feed ExportProgressMessage. OpenExporter seeds the total, and
    /// progress events overwrite both.
    /// </summary>
    private int _exported;
    private int _totalExports;
    private string _exportCompleteMessage;

    /// <summary>
    /// Keeps the Failed value until an export finishes and sets the real status.
    /// </summary>
    private RxExportStatus _exportStatus;

    // Page navigation fields.
    private RxExportWizardPages _page;

    // Field side validation - Track which fields have been explicitly selected by user
    private bool _operationTypeTouched;
    /// <summary>
    /// A touched flag is set whenever its property's setter records a change, including
    /// programmatic assignments from SetMachineController. The indexer hides errors for untouched
    /// fields, and Next stays disabled until the required fields are touched.
    /// </summary>
    private bool _controllerOverrideTouched;
    private bool _selectedExportFormatTouched;
    private bool _maxPolygonsOverrideTouched;
    private bool _interpolationOptionTouched;

    public RxExportWizard_ViewModel(
        IPrescriptionOperationTypeAsyncRepository prescriptionOperationTypeAsyncRepository,
        IMachineControllerTypeAsyncRepository machineControllerTypeAsyncRepository,
        RxExportWizard_ExportService exportService


    )
    {
        this.prescriptionOperationTypeAsyncRepository = prescriptionOperationTypeAsyncRepository;
        this.machineControllerTypeAsyncRepository = machineControllerTypeAsyncRepository;
        this._exportService = exportService;

        // Empty sequences let SelectedPrescriptionControllers and AllControllers enumerate safely
        // before OpenExporter supplies the real selection.
        this.SelectedPrescriptions = [];
        this.SelectedPrescriptionGroups = [];

        this._operationTypes = [];
        this._operationType = string.Empty;

        this._controllers = [];

        this.ControllerExportFormats = [];

        // The starting value "0" matches what ResetExportWizard and ClearControllerSettings
        // restore.
        this._maxPolygonsOverride = "0";

        this._farmName = string.Empty;
        this._farmShortName = string.Empty;

        this._fieldsWithMissingShortNames = [];
        this._originalFieldShortNames = [];
        this._originalFarmShortName = string.Empty;

        this._exportCompleteMessage = string.Empty;

        this._exportStatus = RxExportStatus.Failed;

        // The wizard always starts on the form page; OnFirstPage and NextPage depend on this.
        this._page = RxExportWizardPages.Form;
    }

    /// <summary>
    /// Loads the lookup lists and creates a fresh settings object; it awaits both repositories in
    /// sequence.
    /// </summary>
    public async Task Init(Farm_Desktop farm, ClientDeviceUser clientDeviceUser)
    {
        this._exportService.Init(farm, clientDeviceUser);

        // Progress events from the service update the counters behind ExportProgressMessage while
        // RunExport is in progress.
        _exportService.ExportProgressChanged += OnExportProgressChanged;

        this.Controllers.Clear();
        // Replaces the controller list with all active controllers sorted by name; AllControllers
        // and SelectedPrescriptionControllers draw from this list.
        this.Controllers.AddRange((await this.machineControllerTypeAsyncRepository.AllActiveAsync()).OrderBy(x => x.MachineControllerName));

        this.OperationTypes.Clear();
        this.OperationTypes.AddRange((await this.prescriptionOperationTypeAsyncRepository.AllEnabled()).OrderBy(x => x.SortOrder).Select(x => x.Name));

        // Every selection setter writes into this object, so it must exist before the user makes
        // choices.
        this.ExportSettings  = new();

        // The computed list properties have no setters, so the view is told explicitly to re-read
        // them now that the data is loaded.
        this.RaisePropertyChanged(nameof(this.Controllers));
        this.RaisePropertyChanged(nameof(this.AllControllers));
        this.RaisePropertyChanged(nameof(this.ShapefileFormats));
        this.RaisePropertyChanged(nameof(this.InterpolationOptions));
    }

    /// <summary>
    /// Takes the prescriptions and groups to export. At least one prescription, or a group
    /// containing a prescription, must be supplied: First throws on an empty sequence, and the
    /// group path dereferences FirstOrDefault.
    /// </summary>
    public void OpenExporter(
        IEnumerable<Prescription_Dto> selectedPrescriptions,
        IEnumerable<PrescriptionGroup_Dto> selectedPrescriptionGroups
    )
    {
        this.SelectedPrescriptions = selectedPrescriptions;
        this.SelectedPrescriptionGroups = selectedPrescriptionGroups;

        // The farm comes from the first loose prescription, or else from the first prescription of
        // the first group; SetMachineController later reads this farm's short name.
        if (this.SelectedPrescriptions.Any())
            this.Farm = this.SelectedPrescriptions.First().Farm;
        else
            this.Farm = this.SelectedPrescriptionGroups.First().Prescriptions.FirstOrDefault()!.Farm;

        this.FarmName = Farm.FarmName;
        this.FarmShortName = Farm.ShortFarmName;

        // Counts each group as one export. For example, 3 prescriptions and 2 groups give "0 / 5"
        // until the service reports its own totals.
        this._totalExports = this.SelectedPrescriptions.Count() + this.SelectedPrescriptionGroups.Count();

        this.RaisePropertyChanged(nameof(this.ExportProgressMessage));
    }

    #region Export Wizard Properties

    public IFarmProperties Farm { get; set; }

    public IEnumerable<Prescription_Dto> SelectedPrescriptions { get; set; }
    public IEnumerable<PrescriptionGroup_Dto> SelectedPrescriptionGroups { get; set; }
    /// <summary>
    /// Private because the view binds to the individual properties; only RunExport receives the
    /// whole object.
    /// </summary>
    private PrescriptionExportSettingsDto ExportSettings { get; set; }

    public BindingList<string> OperationTypes
    {
        get => _operationTypes;
        set => SetProperty(ref _operationTypes, value);
    }

    public string OperationType
    {
        get => _operationType;
        set
        {
            // The touched flag and the settings update run only when SetProperty reports a change,
            // so selecting the same value again does neither.
            if (SetProperty(ref _operationType, value))
            {
                this._operationTypeTouched = true;
                this.ExportSettings.OperationType = this.OperationType;
                RaisePropertyChanged(nameof(this.NextButtonEnabled));
            }
        }
    }

    public BindingList<IMachineControllerTypeProperties> Controllers
    {
        get => _controllers;
        set => SetProperty(ref _controllers, value);
    }

    /// <summary>
    /// Gathers the controller type names of every selected prescription, including those inside
    /// groups. It keeps one name per case-insensitive match and maps each name to loaded
    /// controllers with the same name, also ignoring case. For example, "Alpha" and "alpha"
    /// collapse to one entry, and a name with no loaded controller drops out.
    /// </summary>
    public IEnumerable<IMachineControllerTypeProperties> SelectedPrescriptionControllers =>
        this.SelectedPrescriptions
            .Concat(this.SelectedPrescriptionGroups.SelectMany(group => group.Prescriptions))
            .Select(rx => rx.MachineControllerType)
            .Distinct(StringComparer.InvariantCultureIgnoreCase)
            .SelectMany(controllerType => Controllers.Where(controller => string.Equals(controller.MachineControllerName, controllerType, StringComparison.InvariantCultureIgnoreCase)))
            .ToList();

    public MachineControllerType? ControllerOverride
    {
        get => _controllerOverride;
        set
        {
            // When set to null, SetMachineController calls ClearControllerSettings, which assigns
            // null again. Because SetProperty reports no change for that second assignment, this
            // block does not run a second time.
            if (SetProperty(ref _controllerOverride, value))
            {
                this._controllerOverrideTouched = true;
                // Runs before the controller is stored in the settings, so the format, shapefile
                // and polygon values it assigns are written into the settings first.
                this.SetMachineController();
                this.ExportSettings.Controller = this.ControllerOverride;
                RaisePropertyChanged(nameof(this.NextButtonEnabled));
            }
        }
    }

    /// <summary>
    /// Holds the export formats allowed by the selected controller; SetMachineController refills
    /// it, and ExportTypeOverrideEnabled depends on its count.
    /// </summary>
    public BindingList<ExportFormat> ControllerExportFormats { get; set; }

    public ExportFormat? SelectedExportFormat
    {
        get => _selectedExportFormat;
        set
        {
            if (SetProperty(ref _selectedExportFormat, value))
            {
                this._selectedExportFormatTouched = true;
                this.ExportSettings.ExportFormat = this.SelectedExportFormat;
                // For these four formats, the option is cleared so the user must pick one. The
                // touched flag is then reset, because the InterpolationOption setter has just set
                // it, and Next stays disabled until the user chooses.
                if (SelectedExportFormat == ExportFormat.Csv || SelectedExportFormat == ExportFormat.Sst || SelectedExportFormat == ExportFormat.Pbf || SelectedExportFormat == ExportFormat.Mipf)
                {
                    this.InterpolatedOverrideEnabled = true;
                    // Setting null here still stores Interpolated in the export settings,
                    // through the fallback in the InterpolationOption setter.
                    this.InterpolationOption = null;
                    this._interpolationOptionTouched = false;
                }
                else if (SelectedExportFormat == ExportFormat.Shapefile)
                {
                    // For a shapefile, interpolation comes from the controller's settings unless
                    // the shapefile format is MapShot, which always forces Uninterpolated with the
                    // override locked.
                    if (this.ControllerOverride != null)
                    {
                        MachineControllerTypeSettings controllerSettings = this.ControllerOverride.GetSettings();
                        // For MapShot shapefiles: Force interpolation to false (MapShot export processing data should not be interpolated)
                        if (SelectedShapefileFormat == ShapefileFormat.MapShot)
                        {
                            this.InterpolatedOverrideEnabled = false;
                            this.InterpolationOption = InterpolationOptionValue.Uninterpolated;
                        }
                        else
                        {
                            this.InterpolatedOverrideEnabled = controllerSettings.AllowInterpolationOverride;
                            this.InterpolationOption = controllerSettings.Interpolated ? InterpolationOptionValue.Interpolated : InterpolationOptionValue.Uninterpolated;
                        }
                    }
                    else
                    {
                        this.InterpolatedOverrideEnabled = false;
                        this.InterpolationOption = InterpolationOptionValue.Interpolated; // Default to interpolate when shapefile format is selected
                    }
                    // The assignments above marked interpolation as touched; resetting the flag
                    // hides the indexer error until the user acts.
                    this._interpolationOptionTouched = false;
                }
                // These computed properties all depend on the export format, so the view is told
                // to re-read each one.
                RaisePropertyChanged(nameof(this.NextButtonEnabled));
                RaisePropertyChanged(nameof(this.ShapefileOptionsVisible));
                RaisePropertyChanged(nameof(this.ShapefileOptionsEnabled));
                RaisePropertyChanged(nameof(this.InterpolationOptionsVisible));
                RaisePropertyChanged(nameof(this.InterpolationOptionsEnabled));
                RaisePropertyChanged(nameof(this.MaxPolygonsOverrideEnabled));
                RaisePropertyChanged(nameof(this.InterpolatedOverrideEnabled));
            }
        }
    }
    public bool ExportTypeOverrideEnabled => this.ControllerExportFormats.Count != 0;
    /// <summary>
    /// The polygon limit applies only to a shapefile export with a chosen controller; the indexer
    /// and IsNextButtonEnabled skip it otherwise.
    /// </summary>
    public bool MaxPolygonsOverrideEnabled => this.ControllerOverride is not null && this.SelectedExportFormat == ExportFormat.Shapefile;
    public bool ShapefileOptionsVisible => this.SelectedExportFormat == ExportFormat.Shapefile;
    /// <summary>
    /// Shapefile options are shown for any shapefile export but can be edited only once a
    /// controller is chosen.
    /// </summary>
    public bool ShapefileOptionsEnabled => this.ShapefileOptionsVisible && this.ControllerOverride is not null;

    public bool InterpolationOptionsVisible => this.SelectedExportFormat is ExportFormat.Shapefile or ExportFormat.Csv or ExportFormat.Sst or ExportFormat.Pbf or ExportFormat.Mipf;
    /// <summary>
    /// The first clause is Shapefile with a controller, because &amp;&amp; binds tighter than ||;
    /// the other four formats are enabled with or without a controller.
    /// </summary>
    public bool InterpolationOptionsEnabled =>
        this.SelectedExportFormat == ExportFormat.Shapefile && this.ControllerOverride is not null ||
        this.SelectedExportFormat == ExportFormat.Csv ||
        this.SelectedExportFormat == ExportFormat.Sst ||
        this.SelectedExportFormat == ExportFormat.Pbf ||
        this.SelectedExportFormat == ExportFormat.Mipf;
    /// <summary>
    /// A new list is built on every read from the shared ShapefileFormats.All constant.
    /// </summary>
    public BindingList<ShapefileFormat> ShapefileFormats => new(CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats.All.ToList());
    public ShapefileFormat? SelectedShapefileFormat
    {
        get => _selectedShapefileFormat;
        set
        {
            // Applies the same interpolation rules as the Shapefile branch of
            // SelectedExportFormat. In SetMachineController this setter runs after the export
            // format is set, so when both change, the interpolation values set here are the ones
            // that remain.
            if (SetProperty(ref _selectedShapefileFormat, value))
            {
                this.ExportSettings.ShapefileFormat = this.SelectedShapefileFormat;
                // When shapefile format changes, update interpolation if needed
                if (this.SelectedShapefileFormat == ShapefileFormat.MapShot)
                {
                    this.InterpolatedOverrideEnabled = false;
                    this.InterpolationOption = InterpolationOptionValue.Uninterpolated;
                }
                else if (this.ControllerOverride != null)
                {
                    MachineControllerTypeSettings controllerSettings = this.ControllerOverride.GetSettings();
                    this.InterpolatedOverrideEnabled = controllerSettings.AllowInterpolationOverride;
                    this.InterpolationOption = controllerSettings.Interpolated ? InterpolationOptionValue.Interpolated : InterpolationOptionValue.Uninterpolated;
                }
                else
                {
                    // With no controller, the user may change interpolation. The value resets to
                    // Interpolated.
                    this.InterpolatedOverrideEnabled = true;
                    this.InterpolationOption = InterpolationOptionValue.Interpolated; // Reset to default when shapefile format changes
                }
                RaisePropertyChanged(nameof(this.NextButtonEnabled));
            }
        }
    }
    public bool ShapefileFormatOverrideEnabled
    {
        get => _shapefileFormatOverrideEnabled;
        set => SetProperty(ref _shapefileFormatOverrideEnabled, value);
    }

    public bool PrescriptionControllersOnly
    {
        get => _prescriptionControllersOnly;
        set
        {
            // AllControllers is raised even when the value is unchanged, so the view always
            // refreshes its list.
            SetProperty(ref _prescriptionControllersOnly, value);

            RaisePropertyChanged(nameof(AllControllers));
        }
    }

    /// <summary>
    /// With the filter on, lists only the selected prescriptions' controllers. Otherwise it merges
    /// those controllers with all loaded controllers, keeps the first item per exact,
    /// case-sensitive name, and sorts by name. Because the prescription controllers come first in
    /// the merge, they are the ones kept for shared names.
    /// </summary>
    public IEnumerable<IMachineControllerTypeProperties> AllControllers
    {
        get => PrescriptionControllersOnly
            ? SelectedPrescriptionControllers ?? Enumerable.Empty<MachineControllerType>()
            : (SelectedPrescriptionControllers ?? Enumerable.Empty<IMachineControllerTypeProperties>())
              .Concat(Controllers ?? Enumerable.Empty<IMachineControllerTypeProperties>())
              .GroupBy(c => c.MachineControllerName)
              .Select(g => g.First())
              .OrderBy(c => c.MachineControllerName)
              .ToList();
    }

    public InterpolationOption? InterpolationOption
    {
        get => _interpolationOption;
        set
        {
            // Any change marks the option as touched, including programmatic changes; callers that
            // need the flag clear reset it afterwards.
            if (SetProperty(ref _interpolationOption, value))
            {
                this._interpolationOptionTouched = true;
                // A cleared option is stored in the export settings as Interpolated.
                this.ExportSettings.InterpolationOption = this.InterpolationOption ?? InterpolationOptionValue.Interpolated;
                RaisePropertyChanged(nameof(this.NextButtonEnabled));
            }
        }
    }

    /// <summary>
    /// Like ShapefileFormats, this builds a new list on every read.
    /// </summary>
    public BindingList<InterpolationOption> InterpolationOptions =>
        new(CropRecordsPCL.SwatConstants.MachineControllers.InterpolationOptions.All.ToList());

    public bool InterpolatedOverrideEnabled
    {
        get => _interpolatedOverrideEnabled;
        set => SetProperty(ref _interpolatedOverrideEnabled, value);
    }

    public string MaxPolygonsOverride
    {
        get => _maxPolygonsOverride;
        set
        {
            if (SetProperty(ref _maxPolygonsOverride, value))
            {
                this._maxPolygonsOverrideTouched = true;
                // Only a whole number of 0 or more reaches the settings. For example, "abc" or
                // "-5" leaves the previous MaxPolygons in place, while "0" is stored even though
                // the indexer rejects it.
                if (int.TryParse(value, out int intValue) && intValue >= 0)
                    this.ExportSettings.MaxPolygons = intValue;
                RaisePropertyChanged(nameof(this.NextButtonEnabled));
            }
        }
    }

    /// <summary>
    /// When this is false, NextPage jumps over the short-name input page.
    /// </summary>
    public bool UserInputRequired => FarmShortNameRequired || FieldShortNameRequired;

    public bool FarmShortNameRequired
    {
        get => _farmShortNameRequired;
        set => SetProperty(ref _farmShortNameRequired, value);
    }

    public string FarmName
    {
        get => _farmName;
        set => SetProperty(ref _farmName, value);
    }

    public string FarmShortName
    {
        get => _farmShortName;
        set
        {
            // Next is re-evaluated when the farm short name changes, although the Form-page check
            // does not read this property.
            if (SetProperty(ref _farmShortName, value))
            {
                RaisePropertyChanged(nameof(NextButtonEnabled));
            }
        }
    }

    public bool FieldShortNameRequired
    {
        get => _fieldShortNameRequired;
        set => SetProperty(ref _fieldShortNameRequired, value);
    }

    public BindingList<IFieldProperties> FieldsWithMissingShortNames
    {
        get => _fieldsWithMissingShortNames;
        set => SetProperty(ref _fieldsWithMissingShortNames, value);
    }

    /// <summary>
    /// For example, 2 of 5 exports done reads "Exporting Prescriptions... 2 / 5".
    /// </summary>
    public string ExportProgressMessage => $"Exporting Prescriptions... {this._exported} / {this._totalExports}";

    public string ExportCompleteMessage
    {
        get => _exportCompleteMessage;
        set => SetProperty(ref _exportCompleteMessage, value);
    }

    public RxExportStatus ExportStatus
    {
        get => _exportStatus;
        set => SetProperty(ref _exportStatus, value);
    }

    #endregion

    #region Page Navigation Properties

    public RxExportWizardPages Page
    {
        get => _page;
        private set
        {
            // PageChanged fires only when the page actually changes, with the new page in the
            // event arguments.
            if (SetProperty(ref _page, value))
            {
                // Notify listeners that the page has changed
                PageChanged?.Invoke(this, new PageChangedEventArgs(value));
            }
        }
    }

    // Helper properties to determine page-specific behaviors.
    public bool OnFirstPage => Page == RxExportWizardPages.Form;

    public bool OnLastPage => Page == RxExportWizardPages.ExportSummary;

    /// <summary>
    /// The Next button is hidden on the summary page and while the export is processing.
    /// </summary>
    public bool ShowNextButton => !OnLastPage && Page != RxExportWizardPages.ExportProcessing;

    /// <summary>
    /// Close is hidden only during processing; CloseExportWizardCommand also ignores closes on that
    /// page.
    /// </summary>
    public bool ShowCloseButton => Page != RxExportWizardPages.ExportProcessing;

    /// <summary>
    /// Computed on every read; each setter that affects it raises its change notification.
    /// </summary>
    public bool NextButtonEnabled => IsNextButtonEnabled();

    /// <summary>
    /// Determines whether the Next button should be enabled based on field validity and touch state.
    /// </summary>
    private bool IsNextButtonEnabled()
    {
        if (Page == RxExportWizardPages.Form)
        {
            // Get field errors
            bool hasFieldErrors = !string.IsNullOrEmpty(this["OperationType"]) ||
                                 !string.IsNullOrEmpty(this["ControllerOverride"]) ||
                                 !string.IsNullOrEmpty(this["SelectedExportFormat"]) ||
                                 !string.IsNullOrEmpty(this["InterpolationOption"]);

            // Add MaxPolygonsOverride validation if enabled
            if (MaxPolygonsOverrideEnabled)
            {
                hasFieldErrors = hasFieldErrors || !string.IsNullOrEmpty(this["MaxPolygonsOverride"]);
            }

            // Get touch state
            bool allFieldsTouched = _operationTypeTouched &&
                                   _controllerOverrideTouched &&
                                   _selectedExportFormatTouched;

            // Add MaxPolygonsOverride touch state if enabled
            if (MaxPolygonsOverrideEnabled)
            {
                // Example: a controller whose maximum is 0 or less sets MaxPolygonsOverride to
                // "0". If it was already "0", the flag stays false and the indexer reports "must
                // be greater than 0", so Next stays disabled until the user enters a positive
                // number.
                allFieldsTouched = allFieldsTouched && _maxPolygonsOverrideTouched;
            }

            // Add InterpolationOption touch state if it's visible and required for the current export format
            if (InterpolationOptionsVisible)
            {
                // Interpolation Option is required for Csv, Sst, Pbf and Mipf
                if (this.SelectedExportFormat == ExportFormat.Csv ||
                    this.SelectedExportFormat == ExportFormat.Sst ||
                    this.SelectedExportFormat == ExportFormat.Pbf ||
                    this.SelectedExportFormat == ExportFormat.Mipf)
                {
                    allFieldsTouched = allFieldsTouched && _interpolationOptionTouched;
                }
            }

            // Next button is enabled ONLY if:
            // 1. No validation errors AND
            // 2. All required fields have been touched
            return !hasFieldErrors && allFieldsTouched;
        }
        else
        {
            // Every page other than the form allows Next.
            return Page switch
            {
                _ => true
            };
        }
    }

    public string CloseButtonText => this.OnLastPage ? "Close" : "Cancel";

    /// <summary>
    /// The button reads "Export" on every page where it is shown.
    /// </summary>
    public string NextButtonText => "Export";

    #endregion

    // Page navigation method using enum navigation.
    private async Task NextPage()
    {
        if (OnLastPage)
            return;

        // Advancing two enum steps from Form depends on the declared order of RxExportWizardPages
        // to pass over the page that follows Form.
        if (OnFirstPage && !UserInputRequired)
        {
            this.MoveForwardPages(2);
        }
        else if (Page == RxExportWizardPages.InputRequired)
        {
            // Validate that all required short names have been provided
            if (!AreAllRequiredShortNamesProvided())
                return; // Don't move forward if validation fails

            this.MoveForwardPages();
        }
        else
        {
            this.MoveForwardPages();
        }


        // After updating page navigation, check if we are now at the export processing stage.
        if (Page == RxExportWizardPages.ExportProcessing)
        {
            // Cancelling returns to the form with all selections and touched flags kept, because
            // ResetExportWizard is not called.
            if (!ConfirmIconNH3Multiplier())
            {
                // User cancelled - go back to form page
                Page = RxExportWizardPages.Form;
                RaisePropertyChanged(nameof(ShowNextButton));
                RaisePropertyChanged(nameof(ShowCloseButton));
                RaisePropertyChanged(nameof(NextButtonText));
                RaisePropertyChanged(nameof(CloseButtonText));
                return;
            }

            // Update prescription properties directly before export
            UpdatePrescriptionPropertiesWithShortNames();

            try
            {
                // The code after this await resumes on the calling (UI) context, so ExportStatus,
                // ExportCompleteMessage and the page change raise property notifications there.
                var (exportStatus, exportMessage) = await this._exportService.RunExport(SelectedPrescriptions, SelectedPrescriptionGroups, this.ExportSettings);
                ExportStatus = exportStatus;

                switch (this.ExportStatus)
                {
                    // A polygon limit warning still counts as a completed export, so
                    // OnSuccessfulExport is raised for both statuses.
                    case RxExportStatus.Success:
                    case RxExportStatus.PolygonLimitWarning:
                        this.OnSuccessfulExport?.Invoke();
                        break;
                    default:
                        break;
                }

                ExportCompleteMessage = exportMessage;

            }
            catch (Exception ex)
            {
                // Any exception from the service turns into a Failed status, with the exception
                // message shown on the summary page.
                ExportStatus = RxExportStatus.Failed;
                ExportCompleteMessage = "Export failed due to an error: " + ex.Message;
            }
            // Runs after success or failure, so the wizard always reaches the page after
            // processing.
            this.MoveForwardPages();
        }
    }

    private void MoveForwardPages(int numPages = 1)
    {
        // The page is advanced by adding to the enum value; the Page setter then raises
        // PageChanged.
        Page += numPages;
        RaisePropertyChanged(nameof(ShowNextButton));
        RaisePropertyChanged(nameof(ShowCloseButton));
        RaisePropertyChanged(nameof(NextButtonText));
        RaisePropertyChanged(nameof(CloseButtonText));
    }

    // Centralized controller change handler
    private void SetMachineController()
    {
        // With no controller, every dependent selection is cleared instead of recomputed.
        if (this.ControllerOverride == null)
        {
            this.ClearControllerSettings();
            return;
        }

        MachineControllerTypeSettings controllerSettings = this.ControllerOverride.GetSettings();

        // Controller Export Format
        this.SelectedExportFormat = null;
        this.ControllerExportFormats.Clear();
        this.ControllerExportFormats.AddRange(this.ControllerOverride.GetExportFormats());

        // With an empty format list the format stays null; otherwise the first format the
        // controller returns is preselected, which also marks it as touched.
        if (this.ControllerExportFormats.Count == 0)
            this.SelectedExportFormat = null;
        else
            this.SelectedExportFormat = this.ControllerExportFormats.FirstOrDefault();

        // Controller Shapefile Format
        this.SelectedShapefileFormat = this.ControllerOverride.GetShapefileFormat() ?? ShapefileFormat.ShapefileSprayer;
        this.ShapefileFormatOverrideEnabled = controllerSettings.AllowShapefileFormatOverride;

        // Controller Max Polygons
        int controllerMaxPolygons = MachineControllerType_Manager.GetMachineControllerMaxPolygonsInt(this.ControllerOverride);
        // A controller maximum of 0 or less becomes "0". For example, a maximum of 500 becomes
        // "500" and marks the field as touched.
        this.MaxPolygonsOverride = controllerMaxPolygons <= 0 ? "0" : controllerMaxPolygons.ToString();

        // Farm ShortFarmName
        this.FarmShortNameRequired = (ControllerOverride.ExportDirectoriesRequireShortFarmName() && string.IsNullOrWhiteSpace(Farm.ShortFarmName));
        this._originalFarmShortName = Farm.ShortFarmName ?? string.Empty;

        // Fields ShortFieldName
        if (this.ControllerOverride.ExportDirectoriesRequireShortFieldName())
        {
            // Collects fields from loose and grouped prescriptions that lack a short name,
            // removing duplicates with the fields' default equality.
            IEnumerable<IFieldProperties> fieldsWithMissingNames = this.SelectedPrescriptions
                .Select(rx => rx.Field)
                .Concat(this.SelectedPrescriptionGroups
                    .SelectMany((PrescriptionGroup_Dto group) => group.Prescriptions.Select(rx => rx.Field)))
                .Where(x => string.IsNullOrWhiteSpace(x.ShortFieldName)).Distinct();

            if (fieldsWithMissingNames.Any())
            {
                this.FieldShortNameRequired = true;
                this.FieldsWithMissingShortNames.Clear();
                this.FieldsWithMissingShortNames.AddRange(fieldsWithMissingNames);

                this._originalFieldShortNames.Clear();
                foreach (IFieldProperties field in this.FieldsWithMissingShortNames)
                {
                    // Records the blank starting names, so any name the user types later counts as
                    // an update.
                    this._originalFieldShortNames[field.FieldID] = field.ShortFieldName ?? string.Empty;
                }
            }
        }

        RaisePropertyChanged(nameof(ControllerExportFormats));
        RaisePropertyChanged(nameof(ExportTypeOverrideEnabled));
        RaisePropertyChanged(nameof(MaxPolygonsOverrideEnabled));
        RaisePropertyChanged(nameof(ShapefileOptionsVisible));
        RaisePropertyChanged(nameof(ShapefileOptionsEnabled));
        RaisePropertyChanged(nameof(InterpolationOptionsVisible));
        RaisePropertyChanged(nameof(InterpolationOptionsEnabled));
    }

    /// <summary>
    /// Assigning each property through its setter updates the export settings and the dependent
    /// flags. Setting the controller to null also runs ClearControllerSettings when it changes.
    /// </summary>
    private void ResetExportWizard()
    {
        this.Page = RxExportWizardPages.Form;

        this._totalExports = 0;
        this._exported = 0;
        this.ExportCompleteMessage = string.Empty;

        this.OperationType = string.Empty;
        this.ControllerOverride = null;
        this.SelectedExportFormat = null;
        this.SelectedShapefileFormat = null;
        this.MaxPolygonsOverride = "0";
        this.InterpolationOption = null;

        this.ShapefileFormatOverrideEnabled = false;
        this.InterpolatedOverrideEnabled = false;

        this.PrescriptionControllersOnly = false;

        this.ControllerExportFormats.Clear();

        // A fresh settings object stops the previous run's choices from carrying over.
        this.ExportSettings = new();

        // Resetting the touched flags comes after the setters above, because those setters mark
        // fields as touched.
        this._operationTypeTouched = false;
        this._controllerOverrideTouched = false;
        this._selectedExportFormatTouched = false;
        this._maxPolygonsOverrideTouched = false;
        this._interpolationOptionTouched = false;

        RaisePropertyChanged(nameof(this.ExportProgressMessage));

        RaisePropertyChanged(nameof(OperationType));
        RaisePropertyChanged(nameof(ControllerOverride));
        RaisePropertyChanged(nameof(SelectedExportFormat));
        RaisePropertyChanged(nameof(SelectedShapefileFormat));
        RaisePropertyChanged(nameof(MaxPolygonsOverride));
        RaisePropertyChanged(nameof(InterpolationOption));

        RaisePropertyChanged(nameof(ShapefileFormatOverrideEnabled));
        RaisePropertyChanged(nameof(InterpolatedOverrideEnabled));
        RaisePropertyChanged(nameof(PrescriptionControllersOnly));

        RaisePropertyChanged(nameof(ControllerExportFormats));
        RaisePropertyChanged(nameof(ExportTypeOverrideEnabled));
        RaisePropertyChanged(nameof(MaxPolygonsOverrideEnabled));
        RaisePropertyChanged(nameof(NextButtonEnabled));
        RaisePropertyChanged(nameof(AllControllers));

        RaisePropertyChanged(nameof(ShowNextButton));
        RaisePropertyChanged(nameof(ShowCloseButton));
        RaisePropertyChanged(nameof(NextButtonText));
        RaisePropertyChanged(nameof(CloseButtonText));
    }

    /// <summary>
    /// Returns true without asking unless the controller name equals "iCon" exactly and some
    /// selected product uses the NH3 fertilizer ID. In that case it shows an OK/Cancel box and
    /// returns true only for OK.
    /// </summary>
    private bool ConfirmIconNH3Multiplier()
    {
        bool controllerIsIcon = this.ExportSettings.Controller?.MachineControllerName == "iCon";
        if (!controllerIsIcon)
            return true;

        bool noNH3Present = !SelectedPrescriptions.SelectMany(rx => rx.PrescriptionData.Products)
                                                        .Concat(SelectedPrescriptionGroups.SelectMany(g => g.Prescriptions).SelectMany(rx => rx.PrescriptionData.Products))
                                                        .Any(p => p.FertilizerID == CropRecordsPCL.SwatConstants.MachineControllers.IconNH3.FertilizerID);

        if (noNH3Present)
            return true;

        return System.Windows.Forms.MessageBox.Show(
            "iCon Controller specific - NH3 will automatically be multiplied by 1.22 to have the correct lbs of product",
            "iCon Controller - NH3 Adjustment",
            System.Windows.Forms.MessageBoxButtons.OKCancel,
            System.Windows.Forms.MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK;
    }

    /// <summary>
    /// Also clears the operation type, so choosing no controller empties the whole form; the
    /// cleared fields that changed count as touched.
    /// </summary>
    private void ClearControllerSettings()
    {
        this.OperationType = string.Empty;
        this.ControllerOverride = null;
        this.ControllerExportFormats.Clear();
        this.SelectedExportFormat = null;
        this.SelectedShapefileFormat = null;
        this.ShapefileFormatOverrideEnabled = false;
        this.InterpolationOption = null;
        this.InterpolatedOverrideEnabled = false;
        this.MaxPolygonsOverride = "0";
        this.FarmShortNameRequired = false;
        this.FieldShortNameRequired = false;
        this.FieldsWithMissingShortNames.Clear();
        RaisePropertyChanged(nameof(ControllerExportFormats));
        RaisePropertyChanged(nameof(ExportTypeOverrideEnabled));
        RaisePropertyChanged(nameof(MaxPolygonsOverrideEnabled));
    }

    /// <summary>
    /// Writes the changed short names onto the Farm and Field objects of every selected
    /// prescription, including those in groups.
    /// </summary>
    private void UpdatePrescriptionPropertiesWithShortNames()
    {
        var shortNameUpdates = GetShortNameUpdates();

        // Update Farm ShortFarmName in prescription objects
        if (!string.IsNullOrWhiteSpace(shortNameUpdates.FarmShortName))
        {
            foreach (var prescription in this.SelectedPrescriptions)
            {
                prescription.Farm.ShortFarmName = shortNameUpdates.FarmShortName;
            }
            foreach (var group in this.SelectedPrescriptionGroups)
            {
                foreach (var prescription in group.Prescriptions)
                {
                    prescription.Farm.ShortFarmName = shortNameUpdates.FarmShortName;
                }
            }
        }

        // Update Field ShortFieldName in prescription objects
        if (shortNameUpdates.FieldUpdates.Any())
        {
            // Matching by FieldID updates every prescription whose field has that ID, even when it
            // holds a different field object.
            var fieldUpdateLookup = shortNameUpdates.FieldUpdates.ToDictionary(x => x.Field.FieldID, x => x.ShortFieldName);

            foreach (var prescription in this.SelectedPrescriptions)
            {
                if (fieldUpdateLookup.TryGetValue(prescription.Field.FieldID, out string? shortFieldName))
                {
                    prescription.Field.ShortFieldName = shortFieldName;
                }
            }
            foreach (var group in this.SelectedPrescriptionGroups)
            {
                foreach (var prescription in group.Prescriptions)
                {
                    if (fieldUpdateLookup.TryGetValue(prescription.Field.FieldID, out string? shortFieldName))
                    {
                        prescription.Field.ShortFieldName = shortFieldName;
                    }
                }
            }
        }
    }

    /// <summary>
    /// An empty FarmShortName or an empty FieldUpdates list means there is nothing to apply for
    /// that part.
    /// </summary>
    public class ShortNameUpdates
    {
        public string FarmShortName { get; set; } = string.Empty;
        public List<FieldShortNameUpdate> FieldUpdates { get; set; } = [];
    }

    public class FieldShortNameUpdate
    {
        public IFieldProperties Field { get; set; } = null!;
        public string ShortFieldName { get; set; } = string.Empty;
    }

    // IDataErrorInfo
    public string Error => string.Empty;

    /// <summary>
    /// Works in two stages. The outer switch returns no error for untouched or hidden fields; the
    /// inner switch applies the rules. Examples: "600" with a controller maximum of 500 gives
    /// "cannot exceed 500", and a 21-character operation type gives the 20-character error.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            return columnName switch
            {
                nameof(MaxPolygonsOverride) when !MaxPolygonsOverrideEnabled => string.Empty,
                nameof(OperationType) when !_operationTypeTouched => string.Empty,
                nameof(ControllerOverride) when !_controllerOverrideTouched => string.Empty,
                nameof(SelectedExportFormat) when !_selectedExportFormatTouched => string.Empty,
                nameof(InterpolationOption) when !InterpolationOptionsVisible => string.Empty,
                _ => columnName switch
                {
                    nameof(MaxPolygonsOverride) when !_maxPolygonsOverrideTouched => string.Empty,
                    nameof(MaxPolygonsOverride) =>
                        string.IsNullOrWhiteSpace(MaxPolygonsOverride) ? "Max polygons is required" :
                        !int.TryParse(MaxPolygonsOverride.Trim(), out int parsed) ? "Max polygons must be a valid number" :
                        parsed < 0 ? "Max polygons cannot be negative" :
                        parsed == 0 ? "Max polygons must be greater than 0" :
                        ControllerOverride is not null && MachineControllerType_Manager.GetMachineControllerMaxPolygonsInt(ControllerOverride) is var controllerMax && controllerMax > 0 && parsed > controllerMax ? $"Max polygons cannot exceed {controllerMax} for this controller" :
                        string.Empty,
                    nameof(OperationType) when !_operationTypeTouched => string.Empty,
                    nameof(OperationType) => string.IsNullOrWhiteSpace(OperationType) ? "Operation Type is required" :
                        OperationType.Length > 20 ? "Operation Type cannot exceed 20 characters" :
                        string.Empty,
                    nameof(ControllerOverride) when !_controllerOverrideTouched => string.Empty,
                    nameof(ControllerOverride) =>
                        this.ControllerOverride is null ? "Controller selection is required" :
                        !ControllerOverride.GetExportPathTemplates().Any() ? "Selected controller has no export path templates" :
                        string.Empty,
                    nameof(SelectedExportFormat) when !_selectedExportFormatTouched => string.Empty,
                    nameof(SelectedExportFormat) =>
                        this.SelectedExportFormat is not null ? string.Empty : "Export format selection is required",
                    nameof(InterpolationOption) when !_interpolationOptionTouched => string.Empty,
                    nameof(InterpolationOption) =>
                        this.SelectedExportFormat is (ExportFormat.Csv or ExportFormat.Sst or ExportFormat.Pbf or ExportFormat.Mipf) && InterpolationOption is null
                            ? "Interpolation selection is required"
                            : string.Empty,
                    _ => string.Empty,
                }
            };
        }
    }

    /// <summary>
    /// A new command is built on every read. On the first page it closes without resetting; from
    /// later pages it resets the wizard and then closes.
    /// </summary>
    public ICommand CloseExportWizardCommand => new DelegateCommand(() =>
    {
        if (Page == RxExportWizardPages.ExportProcessing)
            return; // Ignore close if processing.

        if (OnFirstPage)
            CloseWizard();
        else
            CloseAndClearWizard();
    });

    // NextPage command trigger.
    public ICommand NextPageCommand => new DelegateCommand(async () => await NextPage());
    #region Export Wizard events

    /// <summary>
    /// WizardClosed is raised by both close paths; PageChanged by each page change;
    /// OnSuccessfulExport after a Success or PolygonLimitWarning export.
    /// </summary>
    public event Action? WizardClosed;
    public event EventHandler<PageChangedEventArgs>? PageChanged;
    public event Action? OnSuccessfulExport;
    #endregion

    /// <summary>
    /// Replaces both counters with the service's figures, so the service's total can differ from
    /// the count set in OpenExporter.
    /// </summary>
    private void OnExportProgressChanged(object? sender, ExportProgressEventArgs e)
    {
        _exported = e.ExportedCount;
        _totalExports = e.TotalCount;
        RaisePropertyChanged(nameof(ExportProgressMessage));
    }

    #region Helpers
    private void CloseWizard()
        => this.WizardClosed?.Invoke();

    private void CloseAndClearWizard()
    {
        this.ResetExportWizard();

        // ResetExportWizard has already set the form page, so this assignment causes no second
        // PageChanged.
        Page = RxExportWizardPages.Form;

        this.WizardClosed?.Invoke();
    }

    /// <summary>
    /// Retrieves all the short name updates that need to be applied for missing short names.
    /// </summary>
    /// <returns>A ShortNameUpdates object containing all the pending updates.</returns>
    public ShortNameUpdates GetShortNameUpdates()
    {
        // Builds only the changed names: a trimmed, non-blank value that differs from the snapshot
        // taken in SetMachineController.
        var updates = new ShortNameUpdates();

        // Check if farm short name was updated
        if (FarmShortNameRequired && !string.IsNullOrWhiteSpace(FarmShortName))
        {
            var trimmedFarmShortName = FarmShortName.Trim();
            // Because the snapshot is taken before editing, entering the same text as before
            // yields no update.
            if (trimmedFarmShortName != _originalFarmShortName)
            {
                updates.FarmShortName = trimmedFarmShortName;
            }
        }

        // Get all field updates
        if (FieldShortNameRequired)
        {
            foreach (var field in FieldsWithMissingShortNames)
            {
                // The current value is read from the field object itself, which the input page
                // edits directly; it is trimmed before comparison.
                var currentValue = field.ShortFieldName?.Trim() ?? string.Empty;
                var originalValue = _originalFieldShortNames.TryGetValue(field.FieldID, out string? original) ? original : string.Empty;

                if (!string.IsNullOrWhiteSpace(currentValue) && currentValue != originalValue)
                {
                    updates.FieldUpdates.Add(new FieldShortNameUpdate
                    {
                        Field = field,
                        ShortFieldName = currentValue
                    });
                }
            }
        }

        return updates;
    }

    private bool AreAllRequiredShortNamesProvided()
    {
        // Check if farm short name is required but not provided
        if (FarmShortNameRequired && string.IsNullOrWhiteSpace(FarmShortName))
            return false;

        // Check if any field short names are required but not provided
        if (FieldShortNameRequired)
        {
            // All listed fields must have a non-blank short name; an empty list passes.
            return FieldsWithMissingShortNames.All(field => !string.IsNullOrWhiteSpace(field.ShortFieldName));
        }

        return true;
    }
    #endregion

    /// <summary>
    /// Carries the page just entered to PageChanged subscribers.
    /// </summary>
    public class PageChangedEventArgs : EventArgs
    {
        public RxExportWizardPages NewPage { get; }
        public PageChangedEventArgs(RxExportWizardPages newPage)
        {
            NewPage = newPage;
        }
    }
}
