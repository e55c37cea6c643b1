/*
 * View model for a tab that lists the SWAT KMZ files in a field's MobileApp folder and saves the
 * user's choice as ground-truthing data. Initialize must run first, because it stores the farm,
 * field and callback that every later step reads. Saving records the selected file and the percent
 * correct on the ground-truthing adapter. It then regenerates the field's variable-rate default
 * acres and map, runs the caller's callback, and closes the tab. Loading and regeneration work
 * only with the concrete Field and Farm_Desktop types; any other implementation quietly skips that
 * work.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using System.Collections.ObjectModel;

namespace DalbeZo.Views.FieldMapsBlazor3D.SetSelectedSwatMap;

[SRDITransient]
public class SetSelectedSwatMap_ViewModel : ViewModelBase
{
    IClientDeviceUser clientDeviceUser;
    IFileSyncTopicRepository fileSyncTopicRepository;
    FieldWorkOrder_GroundTruthingAdapter fieldWorkOrderGroundTruthingAdapter;
    FieldVR_DefaultAcresAndMap_Generator fieldVrDefaultAcresAndMapGenerator;

    public SetSelectedSwatMap_ViewModel(IClientDeviceUser clientDeviceUser,
                                        IFileSyncTopicRepository fileSyncTopicRepository,
                                        FieldWorkOrder_GroundTruthingAdapter fieldWorkOrderGroundTruthingAdapter,
                                        FieldVR_DefaultAcresAndMap_Generator fieldVrDefaultAcresAndMapGenerator)
    {
        this.clientDeviceUser = clientDeviceUser;
        this.fileSyncTopicRepository = fileSyncTopicRepository;
        this.fieldWorkOrderGroundTruthingAdapter = fieldWorkOrderGroundTruthingAdapter;
        this.fieldVrDefaultAcresAndMapGenerator = fieldVrDefaultAcresAndMapGenerator;
        // The collection is created here so that the ClearCollection call at the start of
        // LoadFiles always has a list to act on.
        _kmzFiles = new ObservableCollection<IFileSyncFile>();
    }

    public override Type WPFViewType()
    {
        return typeof(SetSelectedSwatMap_View);
    }

    IFarm _farm;
    IField _field;
    bool _isLoading;
    string _fieldName;
    ObservableCollection<IFileSyncFile> _kmzFiles;
    IFileSyncFile _selectedKmzFile;
    string _percentCorrect;
    ICommand? _callbackCommand;

    ICommand? _cancelCommand;
    ICommand? _saveCommand;

    public string FieldName
    {
        get { return _fieldName; }
        set
        {
            _fieldName = value;
            RaisePropertyChanged(nameof(FieldName));
        }
    }

    public bool IsLoading
    {
        get { return _isLoading; }
        set
        {
            _isLoading = value;
            RaisePropertyChanged(nameof(IsLoading));
        }
    }

    public ObservableCollection<IFileSyncFile> KmzFiles
    {
        get { return _kmzFiles; }
        set
        {
            _kmzFiles = value;
            RaisePropertyChanged(nameof(KmzFiles));
        }
    }

    public IFileSyncFile SelectedKmzFile
    {
        get { return _selectedKmzFile; }
        set
        {
            _selectedKmzFile = value;
            RaisePropertyChanged(nameof(SelectedKmzFile));
        }
    }

    public string PercentCorrect
    {
        get { return _percentCorrect; }
        set
        {
            _percentCorrect = value;
            RaisePropertyChanged(nameof(PercentCorrect));
        }
    }

    public ICommand CancelCommand
    {
        get
        {
            // The command is created on first access and then cached. Its parameter is ignored; it
            // only closes the tab.
            return _cancelCommand = _cancelCommand ?? new RelayCommand<SetSelectedSwatMap_ViewModel>(async (viewModel) =>
            {
                CloseTab();
            });
        }
    }

    public ICommand SaveCommand
    {
        get
        {
            // With nothing selected, saving does nothing. The adapter is updated before the VR
            // default regeneration. AutoUpdateVRDefaultMap catches its own exceptions, so the
            // callback and the tab close still run when regeneration fails or returns early.
            return _saveCommand = _saveCommand ?? new RelayCommand<SetSelectedSwatMap_ViewModel>(async (viewModel) =>
            {
                if (SelectedKmzFile == null) return;
                SaveSelectedSwatMap();
                await AutoUpdateVRDefaultMap();
                _callbackCommand?.Execute(null);
                CloseTab();
            });
        }
    }

    public async Task Initialize(IFarm farm, IField field, ICommand callbackCommand)
    {
        // A null argument throws ArgumentNullException before any state changes or files load.
        _farm = farm ?? throw new ArgumentNullException(nameof(farm));
        _field = field ?? throw new ArgumentNullException(nameof(field));
        _callbackCommand = callbackCommand ?? throw new ArgumentNullException(nameof(callbackCommand));
        FieldName = field.FieldName;

        HeaderText = "Select SWAT MAP " + FieldName;
        await LoadFiles();
    }

    async Task LoadFiles()
    {
        // The list is cleared before the type checks. A farm or field of an unsupported type
        // therefore leaves an empty list, and IsLoading is never set.
        KmzFiles.ClearCollection();
        List<IFileSyncFile> newKmzList = new List<IFileSyncFile>();

        if (_field is not Field field) return;
        if (_farm is not Farm_Desktop farmDesktop) return;

        IsLoading = true;

        FileSyncTopicDesktop topic = await FieldManager.GKFieldTopic(field, farmDesktop, clientDeviceUser as ClientDeviceUser);
        // The folder searched is the topic's folder path plus "MobileApp". If that folder is
        // missing, loading ends with an empty list.
        string mobileAppFolder = System.IO.Path.Combine(topic.FolderPath.ToString(), "MobileApp");

        if (!Directory.Exists(mobileAppFolder))
        {
            IsLoading = false;
            return;
        }

        var files = await fileSyncTopicRepository.GetFileSyncFilesForFolderAsync(topic, new FilePathApp(mobileAppFolder), false);

        foreach (IFileSyncFile file in files)
        {
            // Matching ignores case. For example, "North SWAT Zones.KMZ" lowercases to "north swat
            // zones.kmz", which ends in ".kmz" and contains "swat", so it is kept, while
            // "swat.kml" is dropped.
            string fileName = file.FileName.ToLowerInvariant();

            if (fileName.EndsWith(".kmz") && fileName.Contains("swat"))
            {
                newKmzList.Add(file);
            }
        }

        // Assigning a new collection raises one change notification for the whole sorted list,
        // rather than one per added item.
        KmzFiles = new ObservableCollection<IFileSyncFile>(newKmzList.OrderByAlphaNumeric(static x => x.FileName));

        SelectDefaultKmzFile();

        IsLoading = false;
    }

    void SelectDefaultKmzFile()
    {
        // The preferred default is a file named "swat map.kmz" or "swatmap.kmz", in any case.
        // Without one, the first file in sorted order is chosen, and with an empty list the
        // selection is null.
        var defaultSwatMap = KmzFiles.FirstOrDefault(x =>
            x.FileName.ToLowerInvariant() == "swat map.kmz" ||
            x.FileName.ToLowerInvariant() == "swatmap.kmz");

        SelectedKmzFile = defaultSwatMap ?? KmzFiles.FirstOrDefault();
    }

    void SaveSelectedSwatMap()
    {
        // The season comes from the UTC month. Months 7 through 12 give "Fall" plus the current
        // year, and months 1 through 6 give "Spring" plus the year.
        string season = (DateTime.UtcNow.Month > 6)
                ? $"Fall {DateTime.UtcNow.Year}"
                : $"Spring {DateTime.UtcNow.Year}";

        var contact = clientDeviceUser.IContact();
        var company = contact.ICompany;

        // SetField is called first so that the properties set below apply to this company, farm,
        // field and season.
        fieldWorkOrderGroundTruthingAdapter.SetField(company, _farm, _field, _farm.FarmContact(clientDeviceUser.ContactID), season, Guid.Empty);

        fieldWorkOrderGroundTruthingAdapter.GroundTruthed = true;
        fieldWorkOrderGroundTruthingAdapter.PercentCorrect = PercentCorrect;
        // Both the file name and its topic history ID are stored, tying the selection to one
        // specific synced version of the file.
        fieldWorkOrderGroundTruthingAdapter.SelectedMap = SelectedKmzFile.FileName;
        fieldWorkOrderGroundTruthingAdapter.SelectedMapFileSyncTopicHistoryID = SelectedKmzFile.FileSyncTopicHistoryID;
    }

    async Task AutoUpdateVRDefaultMap()
    {
        if (_field is not Field field) return;
        if (_farm is not Farm_Desktop farmDesktop) return;

        IsLoading = true;

        try
        {
            fieldVrDefaultAcresAndMapGenerator.SetFarmAndField(field, farmDesktop);

            // Each stage gates the next one. When generation or acceptance returns false, or the
            // field has no VR default record, the stored defaults stay as they were.
            bool generated = await fieldVrDefaultAcresAndMapGenerator.GenerateDefaultAcresAndMap();
            if (!generated) return;

            bool accepted = fieldVrDefaultAcresAndMapGenerator.AcceptGeneratedAcresAndMap();
            if (!accepted) return;

            FieldVRDefault? fieldVrDefault = FieldManager.FieldVRDefault(field);
            if (fieldVrDefault == null) return;

            // When the stored prescription data is not version 1 or is missing, a fresh version 1
            // object is filled in instead.
            VariableRatePrescription_Data_V1 prescriptionProperty = fieldVrDefault.GetPrescriptionData()
                as VariableRatePrescription_Data_V1 ?? new VariableRatePrescription_Data_V1();

            List<SwatMapGridZoneAcresStats> zoneStats = fieldVrDefaultAcresAndMapGenerator.ZoneAcres.AcresByZone;
            // Only as many zones as both arrays hold are copied, each rounded to one decimal
            // place. For example, five zone stats against four ZoneAcres slots copy four values,
            // 12.345 acres becomes 12.3, and a null stat becomes 0.
            for (int i = 0; i < Math.Min(zoneStats.Count, prescriptionProperty.ZoneAcres.Length); i++)
                prescriptionProperty.ZoneAcres[i] = Math.Round(zoneStats[i]?.Acres ?? 0, 1);

            // The prescription data is saved before the image is set, so the saved record already
            // holds the new acres when SetImage runs with the generated bitmap path.
            fieldVrDefault.SetPrescriptionData(prescriptionProperty);
            fieldVrDefault.Save();

            FieldVRDefault_Manager.SetImage(fieldVrDefault, fieldVrDefaultAcresAndMapGenerator.GeneratedBitmapPath);
        }
        catch (Exception)
        {
            // Any failure shows this prompt instead of rethrowing, so the save flow continues to
            // the callback and the tab close.
            MessageBox.Show(
                "Please update your Variable Rate Defaults to align with the new selected SWAT MAP.",
                "VR Defaults Update",
                MessageBoxButton.OK,
                MessageBoxImage.Information);
        }
        finally
        {
            // The finally block clears the loading flag on every path, including the early returns
            // inside the try block.
            IsLoading = false;
        }
    }
}
