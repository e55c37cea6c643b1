/*
 * Drives a report screen. Loading lists the user's farms and selects the first one, which then
 * fills the field picker for that farm on a background task. Previewing asks the server repository
 * for maps of the chosen field, or of every real field of the farm, over the date range, and
 * builds one row for each field that returned at least one map. Five select-all flags are kept in
 * step with the per-row checkboxes in both directions, and a shared reentrancy flag stops each
 * side from re-triggering the other. Generating renders a PDF for each eligible row in parallel,
 * merges the PDFs in row order into one temp file and hands that file to the reports launcher.
 * Collection and status updates made off the UI thread are sent back through RunOnUIThread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.FarmAndFieldPicker;
using DalbeZo.Views.ElnoRex.ElnoRexComponents;
using DalbeZo.Views.ElnoRex.ElnoRexDiagnostics;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DalbeZo.Views.ElnoRex;

[CropRecordsPCL.SRDITransient]
public class ElnoRexReportViewModel : ViewModelBase
{
  private readonly ReportsLauncher _reportsLauncher;

  private readonly ClientDeviceUser _clientDeviceUser;

  private readonly DBInfo _dbInfo;

  private readonly IElnoRexServerRequestRepository _elnoRexServerRequestRepository;

  private FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID _selectedFarm;

  private ElnoRexMapViewModel _noSelectionOption;

  private bool _isLoading;

  /// <summary>
  /// Set while a select-all setter pushes its value into every row. While it is set, the row
  /// handlers skip recomputing the header flag and SetSelectAllProperty ignores further select-all
  /// writes.
  /// </summary>
  private bool _updatingSelectAll;

  /// <summary>
  /// Backing fields for the five select-all header flags. The row handlers write these fields
  /// directly instead of going through the setters, so the new value is not pushed back into the
  /// rows.
  /// </summary>
  private bool _allVegetationIsChecked;

  private bool _allCropsIsChecked;

  private bool _allWeedsIsChecked;

  private bool _allPlantsPerSqftIsChecked;

  private bool _allPlantsPerAcreIsChecked;

  /// <summary>
  /// StartDate defaults to CRDateTimeHelper.StartOfYear applied to the current time, and EndDate
  /// defaults to the time of construction.
  /// </summary>
  private DateTime _startDate = CRDateTimeHelper.StartOfYear(DateTime.Now);

  private DateTime _endDate = DateTime.Now;

  /// <summary>
  /// Cleared when report generation starts and set again when it ends, whether it succeeded or
  /// failed.
  /// </summary>
  private bool _isRunnable = true;

  public bool IsLoading
  {
    get
    {
      return _isLoading;
    }
    set
    {
      _isLoading = value;
      RaisePropertyChanged("IsLoading");
    }
  }

  public string RunText
  {
    get
    {
      return _runText;
    }
    set
    {
      _runText = value;
      RaisePropertyChanged("RunText");
    }
  }

  public bool IsRunnable
  {
    get
    {
      return _isRunnable;
    }
    set
    {
      _isRunnable = value;
      RaisePropertyChanged("IsRunnable");
    }
  }

  /// <summary>
  /// Derived from the row collection, so each change to FarmScopeMapList is followed by an explicit
  /// RaisePropertyChanged for this name.
  /// </summary>
  public bool FarmResultsLoaded => FarmScopeMapList.Count > 0;

  public DateTime StartDate
  {
    get
    {
      return _startDate;
    }
    set
    {
      // Both date setters notify only when the value actually changes.
      if (_startDate != value)
      {
        _startDate = value;
        RaisePropertyChanged("StartDate");
      }
    }
  }

  public DateTime EndDate
  {
    get
    {
      return _endDate;
    }
    set
    {
      if (_endDate != value)
      {
        _endDate = value;
        RaisePropertyChanged("EndDate");
      }
    }
  }

  private int _qualitySlider = 96;
  public int QualitySlider
  {
    get
    {
      return _qualitySlider;
    }
    set
    {
      _qualitySlider = value;
      RaisePropertyChanged("QualitySlider");
    }
  }

  public bool AllVegetationIsChecked
  {
    get
    {
      return _allVegetationIsChecked;
    }
    set
    {
      // Pushes the value into each row through the row's own property. Any change event a row
      // raises reaches VegetationCheckBoxValueChanged, which returns early because
      // SetSelectAllProperty has _updatingSelectAll set, so the header is not recomputed partway
      // through the loop.
      SetSelectAllProperty(ref _allVegetationIsChecked, value, delegate
      {
        foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
        {
          item.VegetationIsChecked = value;
        }
      });
    }
  }

  public bool AllCropsIsChecked
  {
    get
    {
      return _allCropsIsChecked;
    }
    set
    {
      SetSelectAllProperty(ref _allCropsIsChecked, value, delegate
      {
        foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
        {
          item.CropIsChecked = value;
        }
      });
    }
  }

  public bool AllWeedsIsChecked
  {
    get
    {
      return _allWeedsIsChecked;
    }
    set
    {
      SetSelectAllProperty(ref _allWeedsIsChecked, value, delegate
      {
        foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
        {
          item.WeedsIsChecked = value;
        }
      });
    }
  }

  public bool AllPlantsPerSqftIsChecked
  {
    get
    {
      return _allPlantsPerSqftIsChecked;
    }
    set
    {
      SetSelectAllProperty(ref _allPlantsPerSqftIsChecked, value, delegate
      {
        foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
        {
          item.PlantsPerSqFtIsChecked = value;
        }
      });
    }
  }

  public bool AllPlantsPerAcreIsChecked
  {
    get
    {
      return _allPlantsPerAcreIsChecked;
    }
    set
    {
      SetSelectAllProperty(ref _allPlantsPerAcreIsChecked, value, delegate
      {
        foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
        {
          item.PlantsPerAcreIsChecked = value;
        }
      });
    }
  }

  /// <summary>
  /// Tells the base class which WPF view pairs with this view model.
  /// </summary>
  public override Type WPFViewType()
  {
    return typeof(ElnoRexReportView);
  }

  /// <summary>
  /// Cleared and rebuilt on each GetListOfFarms call, then copied into FarmList.
  /// </summary>
  public List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> _farmNameAndIDList = new List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID>();

  public FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID SelectedFarm
  {
    get
    {
      return _selectedFarm;
    }
    set
    {
      _selectedFarm = value;
      RaisePropertyChanged("SelectedFarm");
      // A null farm, such as the one selected when no farms exist, starts no load. A non-null farm
      // starts OnFarmSelectionChanged on the thread pool without awaiting it, so the setter
      // returns at once and any exception stays inside the discarded task.
      if (_selectedFarm != null)
      {
        Task.Run(async delegate
        {
          await OnFarmSelectionChanged();
        });
      }
    }
  }

  public ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> FarmList { get; set; } = new ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID>();


  public ObservableCollection<FieldComboBoxItem> FieldList { get; set; } = new ObservableCollection<FieldComboBoxItem>();


  private FieldComboBoxItem _selectedField;

  public FieldComboBoxItem SelectedField
  {
    get
    {
      return _selectedField;
    }
    set
    {
      _selectedField = value;
      RaisePropertyChanged("SelectedField");
    }
  }

  /// <summary>
  /// Holds one row for each field that had maps in the last preview. It is cleared when the farm
  /// changes or a new preview starts.
  /// </summary>
  public ObservableCollection<ElnoRexReportMapRowViewModel> FarmScopeMapList { get; set; } = new ObservableCollection<ElnoRexReportMapRowViewModel>();


  public ElnoRexReportViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IElnoRexServerRequestRepository serverRequestRepository, ReportsLauncher reportsLauncher)
  {
    App = app;
    // Captured once, so later reassignment of the navigation state's dbinfo does not reach this
    // view model.
    _dbInfo = app.NavigationState.dbinfo;
    _clientDeviceUser = clientDeviceUser;
    base.HeaderText = "SWAT CAM Reports";
    _elnoRexServerRequestRepository = serverRequestRepository;
    _reportsLauncher = reportsLauncher;
  }

  /// <summary>
  /// Runs synchronously even though it returns a Task. The farm list and the first selection are
  /// set before it returns, while the field list fills later on the task started by SelectedFarm.
  /// </summary>
  public Task Load()
  {
    GetListOfFarms();
    return Task.CompletedTask;
  }

  private void GetListOfFarms()
  {
    _farmNameAndIDList.Clear();
    if (_clientDeviceUser != null)
    {
      // When there is no client device user, nothing is added and SelectedFarm ends up null.
      foreach (Farm_Desktop farm in ClientDeviceUserManager.Farms(_clientDeviceUser, true, false, true))
      {
        _farmNameAndIDList.Add(new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID(farm.FarmName, farm.FarmID));
      }
    }
    FarmList.AddRange(_farmNameAndIDList);
    // Selecting the first farm, or null when the list is empty, triggers the field load.
    SelectedFarm = FarmList.FirstOrDefault();
  }

  private async Task OnFarmSelectionChanged()
  {
    // Reads the farm's fields on the calling background thread, then replaces the UI collections
    // on the UI thread so that rows from the previous farm do not remain.
    Farm_Desktop farm = new Farm_Desktop(_dbInfo, SelectedFarm.FarmID);
    List<Field> farmFields = farm.Fields();
    RunOnUIThread(delegate
    {
      ViewModelBase_Manager.ClearObservableCollection(FarmScopeMapList);
      RaisePropertyChanged("FarmResultsLoaded");
      ViewModelBase_Manager.ClearObservableCollection(FieldList);
      // An entry with no Field stands for all fields; PreviewSelection treats a null Field as a
      // request to query every field in FieldList.
      FieldList.Add(new FieldComboBoxItem
      {
        DisplayName = "All Fields"
      });
      FieldList.AddRange(farmFields.Select((Field x) => new FieldComboBoxItem
      {
        Field = x,
        DisplayName = x.FieldName
      }));
      // Picks the all-fields entry by default, since it is always added first.
      SelectedField = FieldList.FirstOrDefault();
    });
  }

  public ICommand PreviewSelection => new DelegateCommand(async delegate
  {
    RunOnUIThread(delegate
    {
      IsLoading = true;
      ViewModelBase_Manager.ClearObservableCollection(FarmScopeMapList);
      RaisePropertyChanged("FarmResultsLoaded");
    });
    List<ElnoRexReportMapRowViewModel> tempMapList = new List<ElnoRexReportMapRowViewModel>();
    // A null SelectedField, or the all-fields entry, expands to the IDs of every real field in
    // FieldList. For example, a farm with fields A and B sends [A, B], while choosing B sends [B].
    List<Guid> fieldIds = ((SelectedField?.Field == null) ? FieldList.Where((FieldComboBoxItem x) => x.Field != null).Select((FieldComboBoxItem x) => x.Field.FieldID).ToList() : new List<Guid> { SelectedField.Field.FieldID });
    // Results come back keyed by field ID, each with its list of maps for the date range.
    var results = await _elnoRexServerRequestRepository.GetElnoRexMapsForMultipleFields(StartDate, EndDate, fieldIds, false);
    foreach (KeyValuePair<Guid, List<ServerSync_ElnoRex_MapWithCrop_V1>> fieldMapList in results.Fields)
    {
      // Fields with no maps get no row, so an all-empty result leaves FarmScopeMapList empty and
      // FarmResultsLoaded false.
      if (!fieldMapList.Value.Any())
      {
        continue;
      }
      Field @field = new Field(_dbInfo, fieldMapList.Key);
      // Each row gets its own map view model from the current user's service provider. It is
      // initialized with the field, that field's maps and this view model.
      ElnoRexMapViewModel elnoRexMapViewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<ElnoRexMapViewModel>();
      elnoRexMapViewModel.Initialize(@field, fieldMapList.Value, this);
      ElnoRexReportMapRowViewModel vm = new ElnoRexReportMapRowViewModel
      {
        Data = elnoRexMapViewModel
      };
      // Row checkbox events feed back into the header flags, so a header becomes true only when
      // every row is checked.
      vm.VegetationCheckBoxValueChanged += VegetationCheckBoxValueChanged;
      vm.CropCheckBoxValueChanged += CropCheckBoxValueChanged;
      vm.WeedsCheckBoxValueChanged += WeedsCheckBoxValueChanged;
      vm.PlantsPerSqftCheckBoxValueChanged += PlantsPerSqftCheckBoxValueChanged;
      vm.PlantsPerAcreCheckBoxValueChanged += PlantsPerAcreCheckBoxValueChanged;
      vm.NotesViewModel = new ElnoRexReportEditNotesViewModel();
      vm.NotesViewModel.Initialize(_dbInfo, vm.Data.CropPlantings);
      // Saving hides the editor and copies the selected note's text into the map data; closing
      // only hides the editor.
      vm.NotesViewModel.SaveClicked += delegate
      {
        vm.ShowNotes = false;
        vm.Data.Notes = vm.NotesViewModel.SelectedNote.NoteText;
      };
      vm.NotesViewModel.CloseClicked += delegate
      {
        vm.ShowNotes = false;
      };
      // Seeds the map notes with the note the editor selected during Initialize.
      vm.Data.Notes = vm.NotesViewModel.SelectedNote.NoteText;
      // New rows inherit any header that is already ticked. Only true is copied; otherwise rows
      // keep their own defaults.
      if (AllCropsIsChecked)
      {
        vm.CropIsChecked = true;
      }
      if (AllVegetationIsChecked)
      {
        vm.VegetationIsChecked = true;
      }
      if (AllWeedsIsChecked)
      {
        vm.WeedsIsChecked = true;
      }
      if (AllPlantsPerSqftIsChecked)
      {
        vm.PlantsPerSqFtIsChecked = true;
      }
      if (AllPlantsPerAcreIsChecked)
      {
        vm.PlantsPerAcreIsChecked = true;
      }
      // Rows are collected in a local list and added in a single UI-thread pass at the end.
      tempMapList.Add(vm);
    }
    RunOnUIThread(delegate
    {
      FarmScopeMapList.AddRange(tempMapList);
      RaisePropertyChanged("FarmResultsLoaded");
      IsLoading = false;
    });
  });

  private ICommand _expandAllCommand;

  /// <summary>
  /// Created on first use and reused afterwards; sets IsToggled on every current row.
  /// </summary>
  public ICommand ExpandAllCommand => _expandAllCommand ?? (_expandAllCommand = new DelegateCommand(delegate
  {
    foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
    {
      item.IsToggled = true;
    }
  }));

  private ICommand _collapseAllCommand;

  public ICommand CollapseAllCommand => _collapseAllCommand ?? (_collapseAllCommand = new DelegateCommand(delegate
  {
    foreach (ElnoRexReportMapRowViewModel item in FarmScopeMapList)
    {
      item.IsToggled = false;
    }
  }));

  /// <summary>
  /// Writes the field only when the value differs and no select-all update is already running. It
  /// then runs onChanged with _updatingSelectAll set, so the row handlers do not recompute the
  /// headers. For example, setting AllCropsIsChecked to true with three rows ticks all three rows,
  /// and the header stays true instead of being recomputed after each row.
  /// </summary>
  private void SetSelectAllProperty<T>(ref T field, T value, Action onChanged = null)
  {
    if (!EqualityComparer<T>.Default.Equals(field, value) && !_updatingSelectAll)
    {
      field = value;
      RaisePropertyChanged("SetSelectAllProperty");
      _updatingSelectAll = true;
      onChanged?.Invoke();
      _updatingSelectAll = false;
    }
  }

  /// <summary>
  /// Copies every page of each input PDF, in list order, into a new document saved under a unique
  /// temp file name, and returns that path.
  /// </summary>
  public static string MergePdfs(List<string> pdfs)
  {
    string mergedPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
    // Makes the code-page encodings available to PdfSharp, which .NET Core does not provide by
    // default.
    System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
    PdfDocument document = new PdfDocument();
    try
    {
      // These options favour the smallest output: best Flate compression and compressed content
      // streams.
      document.Options.FlateEncodeMode = PdfFlateEncodeMode.BestCompression;
      document.Options.UseFlateDecoderForJpegImages = PdfUseFlateDecoderForJpegImages.Automatic;
      document.Options.CompressContentStreams = true;
      document.Options.NoCompression = false;
      // Each file is read fully into memory and opened in Import mode, which PdfSharp requires
      // before its pages can be added to another document.
      foreach (string pdf in pdfs)
      {
        using MemoryStream stream = new MemoryStream(File.ReadAllBytes(pdf));
        stream.Position = 0L;
        using PdfDocument input = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
        foreach (PdfPage page in input.Pages)
        {
          document.AddPage(page);
        }
      }
      document.Save(mergedPath);
      return mergedPath;
    }
    finally
    {
      document?.Dispose();
    }
  }

  public ICommand GenerateSelection => new DelegateCommand(async delegate
  {
    RunOnUIThread(delegate
    {
      RunText = "Running...";
      IsLoading = true;
      IsRunnable = false;
    });
    try
    {
      System.Collections.Concurrent.ConcurrentDictionary<int, string> pdfPathsWithOrder = new ConcurrentDictionary<int, string>();
      // Only rows with a selected map whose ActivityDateEnd is set are included. The index is
      // taken after filtering, so for rows [A without a map, B, C], B gets 0 and C gets 1. The
      // PDFs are generated concurrently, and each task records its path under its own index.
      await Task.WhenAll(FarmScopeMapList.Where((ElnoRexReportMapRowViewModel x) => x.Data.SelectedMap != null && x.Data.SelectedMap.Map.ActivityDateEnd != DateTime.MinValue).Select((ElnoRexReportMapRowViewModel x, int index) => new
      {
        Index = index,
        Item = x
      }).Select(async x =>
      {
        // The farm name is passed as the report generator name.
        string reportGeneratorUserName = SelectedFarm.FarmName;
        string result = await x.Item.GeneratePDF(reportGeneratorUserName);
        // Blank results are dropped, leaving a gap in the index order that the merge simply skips.
        if (!string.IsNullOrWhiteSpace(result))
        {
          pdfPathsWithOrder.TryAdd(x.Index, result);
        }
      }));
      // Sorting by index restores the on-screen order no matter which task finished first; for
      // example, keys {1, 0} merge as 0 then 1.
      string result2 = MergePdfs(pdfPathsWithOrder.OrderBy((KeyValuePair<int, string> kvp) => kvp.Key).Select((KeyValuePair<int, string> kvp) => kvp.Value).ToList());
      _reportsLauncher.LaunchPDF(result2);
    }
    catch (Exception)
    {
      // Any exception from generation, merging or launching ends up here. The run text shows
      // "Errored" and running is enabled again.
      RunOnUIThread(delegate
      {
        RunText = "Errored";
        IsLoading = false;
        IsRunnable = true;
      });
      return;
    }
    RunOnUIThread(delegate
    {
      RunText = "Generate Reports";
      IsLoading = false;
      IsRunnable = true;
    });
  });

  /// <summary>
  /// Private backing property for RunText. Its initial text matches the text restored after a
  /// successful run.
  /// </summary>
  private string _runText { get; set; } = "Generate Reports";


  /// <summary>
  /// Recomputes the header from all rows. For example, with three rows where one is unchecked the
  /// header becomes false, and ticking that row makes it true. The other four handlers follow the
  /// same pattern.
  /// </summary>
  private void VegetationCheckBoxValueChanged()
  {
    if (!_updatingSelectAll)
    {
      _allVegetationIsChecked = FarmScopeMapList.All((ElnoRexReportMapRowViewModel x) => x.VegetationIsChecked);
      RaisePropertyChanged("AllVegetationIsChecked");
    }
  }

  private void CropCheckBoxValueChanged()
  {
    if (!_updatingSelectAll)
    {
      _allCropsIsChecked = FarmScopeMapList.All((ElnoRexReportMapRowViewModel x) => x.CropIsChecked);
      RaisePropertyChanged("AllCropsIsChecked");
    }
  }

  private void WeedsCheckBoxValueChanged()
  {
    if (!_updatingSelectAll)
    {
      _allWeedsIsChecked = FarmScopeMapList.All((ElnoRexReportMapRowViewModel x) => x.WeedsIsChecked);
      RaisePropertyChanged("AllWeedsIsChecked");
    }
  }

  private void PlantsPerSqftCheckBoxValueChanged()
  {
    if (!_updatingSelectAll)
    {
      _allPlantsPerSqftIsChecked = FarmScopeMapList.All((ElnoRexReportMapRowViewModel x) => x.PlantsPerSqFtIsChecked);
      RaisePropertyChanged("AllPlantsPerSqftIsChecked");
    }
  }

  private void PlantsPerAcreCheckBoxValueChanged()
  {
    if (!_updatingSelectAll)
    {
      _allPlantsPerAcreIsChecked = FarmScopeMapList.All((ElnoRexReportMapRowViewModel x) => x.PlantsPerAcreIsChecked);
      RaisePropertyChanged("AllPlantsPerAcreIsChecked");
    }
  }

  private void SaveNotesClicked()
  {
  }

  public class SaveNotesClickedEventArgs : EventArgs
  {
    public SaveNotesClickedEventArgs(ElnoRexReportMapRowViewModel mapRow)
    {
      MapRow = mapRow;
    }

    public ElnoRexReportMapRowViewModel MapRow { get; set; }
  }
}

/// <summary>
/// Represents one zone entry for the 3D diagnostics model and reports selection changes back to
/// that model.
/// </summary>
public class ElnoRexSwatzoneViewModel : ViewModelBase
{
  private readonly ElnoRexDiagnostics3dViewModel _mainModel;

  /// <summary>
  /// The constructor writes _swatZone directly, so SimplePath stays null until SwatZone is set.
  /// IsSelected is assigned before _mainModel, so the initial value passes through the setter but
  /// the null-conditional call skips the main model's handler.
  /// </summary>
  public ElnoRexSwatzoneViewModel(string zoneName, bool isSelected, int imageCount, ElnoRexDiagnostics3dViewModel mainModel)
  {
    _swatZone = zoneName;
    IsSelected = isSelected;
    _imageCount = imageCount;
    _mainModel = mainModel;
  }

  private string _swatZone;
  public string SwatZone
  {
    get
    {
      return _swatZone;
    }
    set
    {
      _swatZone = value;
      SimplePath = value;
      RaisePropertyChanged("SwatZone");
    }
  }

  private int _imageCount;
  public int ImageCount
  {
    get
    {
      return _imageCount;
    }
    set
    {
      _imageCount = value;
      RaisePropertyChanged("ImageCount");
    }
  }

  private string _simplePath;
  public string SimplePath
  {
    get
    {
      return _simplePath;
    }
    set
    {
      // Strips one leading "weights/" prefix; for example, "weights/zone1" becomes "zone1", and
      // other values pass through unchanged.
      _simplePath = Regex.Replace(value, "^weights/", "");
      RaisePropertyChanged("SimplePath");
    }
  }

  private string _detectionType;
  public string DetectionType
  {
    get
    {
      return _detectionType;
    }
    set
    {
      _detectionType = value;
      RaisePropertyChanged("DetectionType");
    }
  }

  private string _shapeKey;
  public string ShapeKey
  {
    get
    {
      return _shapeKey;
    }
    set
    {
      _shapeKey = value;
      RaisePropertyChanged("ShapeKey");
    }
  }

  private bool _isCropType;
  public bool IsCropType
  {
    get
    {
      return _isCropType;
    }
    set
    {
      _isCropType = value;
      RaisePropertyChanged("IsCropType");
    }
  }

  /// <summary>
  /// textDetectionType, textShapeKey and checkbxIsCropType share backing fields with DetectionType,
  /// ShapeKey and IsCropType. Each property raises only its own name, so a binding to one name is
  /// not notified when the value changes through the other.
  /// </summary>
  public string textDetectionType
  {
    get
    {
      return _detectionType;
    }
    set
    {
      _detectionType = value;
      RaisePropertyChanged("textDetectionType");
    }
  }

  public string textShapeKey
  {
    get
    {
      return _shapeKey;
    }
    set
    {
      _shapeKey = value;
      RaisePropertyChanged("textShapeKey");
    }
  }

  public bool checkbxIsCropType
  {
    get
    {
      return _isCropType;
    }
    set
    {
      _isCropType = value;
      RaisePropertyChanged("checkbxIsCropType");
    }
  }

  private bool _isSelected;

  public bool IsSelected
  {
    get
    {
      return _isSelected;
    }
    set
    {
      // Notifies and forwards to the main model only on a real change, so setting the same value
      // again calls nothing.
      if (_isSelected != value)
      {
        _isSelected = value;
        OnPropertyChanged("IsSelected");
        OnIsSelectedChanged();
      }
    }
  }

  private void OnIsSelectedChanged()
  {
    // Does nothing when no main model was given.
    _mainModel?.HandleZoneIsSelectedChanged(this, _isSelected);
  }
}
