/*
 * Shows a field's maps as a list of item view models and lets the user add, copy, delete, select
 * and print them. FieldMaps_View_ViewModel.Load stores the farm and field, then builds one
 * FieldMaps_View_FieldMap_ViewModel per map returned by FieldManager.GetAllMaps. Each item holds
 * its parent so its commands can change the parent's list and selection. Selection lives in the
 * parent: SelectFieldMapViewModel marks one item Selected and clears the rest. Map records are
 * read and written through FieldMap objects built from the farm's DBInfo, and the print commands
 * pass IFieldMap lists to FieldMapReportXMLLoader and ReportsLauncher.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;

using CropRecordsPCL.Reports;


using CropRecordsWPF;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.FieldView.FieldMaps
{
    public partial class FieldMaps_View : UserControl
    {
        public FieldMaps_View()
        {
            InitializeComponent();
        }
    }

    public partial class FieldMaps_View_FieldMap : UserControl
    {
        public FieldMaps_View_FieldMap()
        {
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// View model for one row of the map list. Its Load must run before Notes is set or the
    /// commands run, because they read _fieldOrWodMap and _farm, which only Load assigns.
    /// </summary>
    public class FieldMaps_View_FieldMap_ViewModel : ViewModelBase, IComparable<FieldMaps_View_FieldMap_ViewModel>
    {
        public override Type WPFViewType()
        {
            return typeof(DalbeZo.Views.FieldView.FieldMaps.FieldMaps_View_FieldMap);
        }
  
        /// <summary>
        /// The map entry this row shows; it is assigned only in Load, and the Notes setter and the
        /// commands read it.
        /// </summary>
        private CropRecordsPCL.Models.FieldOrWODMap _fieldOrWodMap;
        public CropRecordsPCL.Models.FieldOrWODMap FieldOrWODMap { get { return _fieldOrWodMap; } }
        private CropRecordsClientDB.Farm_Desktop _farm;

        /// <summary>
        /// Copy of the entry's FieldMapID, taken in Load.
        /// </summary>
        public Guid FieldMapID = System.Guid.Empty;

        private bool _selected;


        private string _mapDate = "";
        private string _mapSource = "";
        private string _mapPath = "";
        private string _notes = "";

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        public string MapDate
        {
            get => _mapDate;
            set
            {
                _mapDate = value;
                RaisePropertyChanged("MapDate");
            }
        }

        public string MapSource
        {
            get => _mapSource;
            set
            {
                _mapSource = value;
                RaisePropertyChanged("MapSource");
            }
        }

        public string MapPath
        {
            get => _mapPath;
            set
            {
                _mapPath = value;
                RaisePropertyChanged("MapPath");
            }
        }

        public string Notes
        {
            get => _notes;
            set
            {
                _notes = value;
                RaisePropertyChanged("Notes");

                // The note is only written back for "Field Map" entries that have a non-empty
                // FieldMapID; for any other MapType the edit changes only the in-memory value.
                if (_fieldOrWodMap.MapType == "Field Map")
                {
                    //mnote: We need to update the database with this new note.
                    if (_fieldOrWodMap.FieldMapID != System.Guid.Empty)
                    {
                        // The record is reloaded by ID, and Save is called only when the stored
                        // note differs from the new one, so setting the same text again causes no
                        // write.
                        var fmap = new FieldMap(_farm.DBInfo,
                            _fieldOrWodMap.FieldMapID);
                        {
                            if (fmap.Notes != _notes)
                            {
                                fmap.Notes = _notes;
                                fmap.Save();
                            }
                        }
                    }
                }
            }
        }
        private FieldMaps_View_ViewModel _parent;
        public FieldMaps_View_FieldMap_ViewModel(FieldMaps_View_ViewModel parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Fills the row from a map entry. Most values are written to the backing fields with an
        /// explicit RaisePropertyChanged instead of going through the setters, so the initial note
        /// load does not trigger the Notes setter's database write.
        /// </summary>
        public void Load(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            Farm_Desktop farm,
            CropRecordsClientDB.Field field,
            CropRecordsPCL.Models.FieldOrWODMap fieldOrWODMap)
        {
            App = app;
            _farm = farm;

            FieldMapID = fieldOrWODMap.FieldMapID;
            _fieldOrWodMap = fieldOrWODMap;
            RaisePropertyChanged("FieldOrWODMap");

            UpdateHeaderText(field.FieldName);

            // Formats the date as the abbreviated month name, the day without a leading zero and
            // the four-digit year.
            _mapDate = fieldOrWODMap.MapDate.ToString("MMM d, yyyy");
            RaisePropertyChanged("MapDate");

            _mapSource = fieldOrWODMap.MapType;
            RaisePropertyChanged("MapSource");

            // Notes come from the FieldMap record only for "Field Map" entries with an ID; any
            // other entry shows an empty note.
            string notes = "";
            if (fieldOrWODMap.MapType == "Field Map")
            {
                if (fieldOrWODMap.FieldMapID != System.Guid.Empty)
                {
                    var fmap = new FieldMap(farm.DBInfo,
                        fieldOrWODMap.FieldMapID);
                    notes = fmap.Notes;
                }
            }
            _notes = notes;
            RaisePropertyChanged("Notes");

            // The map file is resolved through its FileReference. The local path is filled in only
            // when that reference exists in the database; otherwise MapPath is empty.
            var fr = new FileReference(farm.DBInfo, fieldOrWODMap.MapFileReferenceID);
            if (fr.ExistsInDatabase)
            {
                this.MapPath = FileReference_Manager.GetLocalFilePath(fr);
            }
            else
            {
                this.MapPath = "";
            }
        }

        private void UpdateHeaderText(string fieldName)
        {
            this.HeaderText = "FieldMaps - " + fieldName;
        }

        /// <summary>
        /// Each read of the property returns a new command; running it makes this row the parent's
        /// single selected item.
        /// </summary>
        public System.Windows.Input.ICommand ReportSelectedCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        _parent.SelectFieldMapViewModel(this);
                    }
                );
            }
        }

        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                // Nothing happens unless the entry has a FieldMapID, the record still exists and
                // the user confirms. After the record is deleted, the row leaves the parent's list
                // and the selection is cleared. Passing null to SelectFieldMapViewModel also sets
                // Selected to false on every remaining row.
                return new DelegateCommand(async () =>
                {
                    if (this.FieldOrWODMap.FieldMapID != System.Guid.Empty)
                    {
                        var fmap = new FieldMap(_farm.DBInfo,
                            this.FieldOrWODMap.FieldMapID);
                        {
                            if (fmap.ExistsInDatabase)
                            {
                                if (MessageBox.Show("Are you sure you want to delete this field map?", "Confirm Deletion?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                {
                                    fmap.Delete();

                                    _parent.FieldMaps.Remove(this);
                                    _parent.SelectFieldMapViewModel(null);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Orders rows by MapDate, newest first, because the comparison is made from other to this.
        /// For example, if this row's date is later than the other's, the result is negative and
        /// this row sorts ahead.
        /// </summary>
        public int CompareTo(FieldMaps_View_FieldMap_ViewModel? other)
        {
            return other!.FieldOrWODMap.MapDate.CompareTo(this.FieldOrWODMap.MapDate);
        }
    }

   
    /// <summary>
    /// View model behind the whole maps screen. It holds the farm and field given to Load, the list
    /// of row view models, the current selection and the crop year used by the farm-wide reports.
    /// </summary>
    [SRDITransient]
    public class FieldMaps_View_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private readonly ITempDirectoryPaths _tempDirectoryPaths;
        private readonly FieldMapReportXMLLoader _fieldMapReportXmlLoader;
        private readonly ReportsLauncher _reportsLauncher;
        private Farm_Desktop _farm;
        private CropRecordsClientDB.Field _field;
        private readonly CRGIS_ToJpgConverters _crgisToJpgConverters;

        /// <summary>
        /// Row view models shown by the view. Load rebuilds the list, the add and copy commands
        /// append rows and re-sort, a row's delete command removes itself, and Dispose clears it.
        /// </summary>
        public BindingList<FieldMaps_View_FieldMap_ViewModel> FieldMaps { get; set; } =
            new BindingList<FieldMaps_View_FieldMap_ViewModel>();

        private FieldMaps_View_FieldMap_ViewModel selectedFieldMapViewModel;

        private string _fieldName = "";
        private string _farmName = "";
        private string _cropYear = "";

        /// <summary>
        /// Choices for the crop year, filled by Load.
        /// </summary>
        public List<string> CropYears { get; set; } = new List<string>();
        

        
        public FieldMaps_View_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            FieldMapReportXMLLoader fieldMapReportXMLLoader,
            ReportsLauncher reportsLauncher,
            CRGIS_ToJpgConverters crgisToJpgConverters,
            ITempDirectoryPaths tempDirectoryPaths)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _fieldMapReportXmlLoader = fieldMapReportXMLLoader;
            _reportsLauncher = reportsLauncher;
            _crgisToJpgConverters = crgisToJpgConverters;
            this._tempDirectoryPaths = tempDirectoryPaths;
        }

        public override Type WPFViewType()
        {
            return typeof(DalbeZo.Views.FieldView.FieldMaps.FieldMaps_View);
        }

        /// <summary>
        /// The header text is built from the loaded field's FieldName, not from the assigned value,
        /// so Load must have set _field before this setter runs.
        /// </summary>
        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                UpdateHeaderText(_field.FieldName);
                RaisePropertyChanged("FieldName");
            }
        }

        public string FarmName
        {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        public string CropYear
        {
            get => _cropYear;
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        public FieldMaps_View_FieldMap_ViewModel SelectedFieldMapViewModel
        {
            get => selectedFieldMapViewModel;
            set
            {
                selectedFieldMapViewModel = value;
                RaisePropertyChanged("SelectedFieldMapViewModel");
            }
        }

        /// <summary>
        /// _farm and _field are stored before LoadFieldMaps because that method and each row's Load
        /// use them.
        /// </summary>
        public void Load(
                         Farm_Desktop farm,
                         CropRecordsClientDB.Field field
        )
        {
            _farm = farm;
            _field = field;
            UpdateHeaderText(field.FieldName);
            _fieldName = field.FieldName;
            RaisePropertyChanged("FieldName");
            _farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");

            LoadFieldMaps();


            // The selected crop year starts as the current local year.
            _cropYear = DateTime.Now.Year.ToString();

            CropYears.Clear();
            var currentYear = DateTime.Now.Year;
            // Lists eleven years in descending order: the year after the current one down to nine
            // years before it. If the current year is Y, the list runs Y+1, Y, Y-1, …, Y-9.
            for (int year = currentYear + 1; year > currentYear - 10; year--)
            {
                CropYears.Add(year.ToString());
            }
        }

        /// <summary>
        /// Clears the selection and empties the list before reloading, so a repeated Load does not
        /// duplicate rows. When no field is set, the list stays empty.
        /// </summary>
        private void LoadFieldMaps()
        {
            SelectedFieldMapViewModel = null;
            ViewModelBase_Manager.ClearBindingList(this.FieldMaps);

            if (_field != null)
            {
                var fieldMaps = FieldManager.GetAllMaps(_field);
                foreach (var fieldMap in fieldMaps)
                {
                    var fieldMapViewModel = new FieldMaps_View_FieldMap_ViewModel(this);
                    fieldMapViewModel.Load(App, _clientDeviceUser, _farm, _field, fieldMap);
                    FieldMaps.Add(fieldMapViewModel);
                }
            }
        }

        public System.Windows.Input.ICommand AddFieldMapCommand
        {
            get
            {
                // Lets the user pick an image or a shapefile, creates a FieldMap record for the
                // current field with that image, and adds and selects the new row. If the dialog
                // is cancelled, nothing happens. If the chosen file is missing, a message is
                // shown.
                return new DelegateCommand(async () =>
                {
                    var openFileDialog1 = new OpenFileDialog()
                    {
                        Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png;*.shp|All Files(*.*)|*.*",
                        FileName = "",
                    };
                    bool? result = openFileDialog1.ShowDialog();
                    string filename = openFileDialog1.FileName;
                    if (result ?? false)
                    {
                        var fi = new FileInfo(filename);
                        if (fi.Exists)
                        {
                            var filePathToLoad = "";

                            //Check to see if this is a shape file.
                            if (fi.Extension.ToLower().Replace(".", "") == "shp")
                            {
                                // A shapefile is first rendered to a JPG with a new GUID file name
                                // in the daily temp directory. The directory is created if needed,
                                // so the converter has a place to write.
                                var nFilename = System.Guid.NewGuid().ToString() + ".jpg";
                                var tempDirectory = _tempDirectoryPaths.TempDirectoryDaily.ToString();
                                if (!Directory.Exists(tempDirectory))
                                {
                                    Directory.CreateDirectory(tempDirectory);
                                }

                                var imageToLoadPath = System.IO.Path.Combine(tempDirectory, nFilename);

                                var jpgCreated = _crgisToJpgConverters.SHP_to_JPG(filename,
                                    imageToLoadPath);
                                // filePathToLoad is only pointed at the rendered JPG when the
                                // converter reports success. The File.Exists check below decides
                                // whether any record is created.
                                if (jpgCreated)
                                {
                                    filePathToLoad = imageToLoadPath;
                                }
                            }
                            else
                            {
                                filePathToLoad = filename;
                            }

                            if (File.Exists(filePathToLoad))
                            {
                                Farm_Desktop farm = _farm;
                                // The new FieldMap is saved before SetImage. Its FieldMapID,
                                // DateCreated and FileReferenceID are read afterwards to build the
                                // list entry, so the row reflects the stored record.
                                var fMap = new FieldMap(farm.DBInfo);
                                fMap.FieldID = _field.FieldID;
                                fMap.Save();
                                FieldMap_Manager.SetImage(fMap, filePathToLoad);

                                // The list entry is built by hand as a "Field Map" with no weed
                                // observation, the same MapType that the Notes and print paths
                                // check for.
                                var fieldOrWODMap = new FieldOrWODMap();
                                fieldOrWODMap.FieldMapID = fMap.FieldMapID;
                                fieldOrWODMap.MapDate = fMap.DateCreated;
                                fieldOrWODMap.MapType = "Field Map";
                                fieldOrWODMap.MapFileReferenceID = fMap.FileReferenceID;
                                fieldOrWODMap.WeedObservationID = System.Guid.Empty;
                                var fieldMapViewModel = new FieldMaps_View_FieldMap_ViewModel(this);
                                fieldMapViewModel.Load(App, _clientDeviceUser, farm, _field, fieldOrWODMap);
                                FieldMaps.Add(fieldMapViewModel);
                                // The list is re-sorted after the append, then the new row is
                                // selected, which deselects every other row.
                                BindingListHelper.Sort(FieldMaps);
                                SelectFieldMapViewModel(fieldMapViewModel);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Could Not Find File: " + filename);
                        }
                    }
                });
            }
        }

        public System.Windows.Input.ICommand CopyAsNewCommand
        {
            get
            {
                // Creates a second map record for the current field that reuses the selected map's
                // FileReferenceID, so both records point at the same stored file. Only the file
                // reference and field are set on the copy; the note is not carried over. The
                // command does nothing when nothing is selected or the selection has no file
                // reference.
                return new DelegateCommand(async () =>
                {
                    if (selectedFieldMapViewModel != null)
                    {
                        var fieldOrWODMap = this.selectedFieldMapViewModel.FieldOrWODMap;
                        if (fieldOrWODMap.MapFileReferenceID != System.Guid.Empty)
                        {
                            var fMap = new FieldMap(this._farm.DBInfo);
                            fMap.FileReferenceID = fieldOrWODMap.MapFileReferenceID;
                            fMap.FieldID = this._field.FieldID;
                            fMap.Save();

                            var newFieldMap = new FieldOrWODMap();

                            newFieldMap.FieldMapID = fMap.FieldMapID;
                            newFieldMap.MapDate = fMap.DateCreated;
                            newFieldMap.MapType = "Field Map";
                            newFieldMap.MapFileReferenceID = fMap.FileReferenceID;
                            newFieldMap.WeedObservationID = System.Guid.Empty;

                            var fieldMapViewModel = new FieldMaps_View_FieldMap_ViewModel(this);
                            fieldMapViewModel.Load(this.App, _clientDeviceUser, _farm, _field,
                                newFieldMap
                            );
                            FieldMaps.Add(fieldMapViewModel);
                            BindingListHelper.Sort(FieldMaps);
                            SelectFieldMapViewModel(fieldMapViewModel);
                        }
                    }
                }
                );
            }
        }

        private void UpdateHeaderText(string fieldName)
        {
            this.HeaderText = string.Format("FieldMaps - {0}", fieldName);
        }


        /// <summary>
        /// Keeps exactly one row marked Selected. The chosen row is set first, then every other row
        /// is cleared. Passing null clears all rows and the selection.
        /// </summary>
        public void SelectFieldMapViewModel(FieldMaps_View_FieldMap_ViewModel? fieldMapViewModel)
        {
            if (fieldMapViewModel != null)
            {
                fieldMapViewModel.Selected = true;
            }

            SelectedFieldMapViewModel = fieldMapViewModel;

            foreach (var fMap in FieldMaps)
            {
                if (fMap != fieldMapViewModel)
                {
                    fMap.Selected = false;
                }
            }
        }

        public System.Windows.Input.ICommand PrintSelectedFieldReportCommand
        {
            get
            {
                // Prints a report for the selected map alone. It only runs for a "Field Map" entry
                // with an ID; other map types produce no report.
                return new DelegateCommand(async () =>
                {
                    if (SelectedFieldMapViewModel == null)
                    {
                        return;
                    }

                    var report = SelectedFieldMapViewModel.FieldOrWODMap;
                    if (report.MapType == "Field Map")
                    {
                        if (report.FieldMapID != System.Guid.Empty)
                        {
                            var fMap = new FieldMap(this._farm.DBInfo,
                                report.FieldMapID);
                            
                            var fMaps = new List<IFieldMap>() { fMap };
                            var frOfFieldMapReport =
                                _fieldMapReportXmlLoader.LoadFieldMapReport(this._farm, fMaps);
                            _reportsLauncher.PrintAndLaunchPDF(frOfFieldMapReport);
                        }
                    }
                });
            }
        }

        public System.Windows.Input.ICommand PrintSingleFieldReportCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Prints the field's most recent map. A map is added only if one exists and is
                    // in the database; otherwise an empty list is still passed to the report
                    // loader.
                    if (this._field.ExistsInDatabase)
                    {
                        var fMaps = new List<IFieldMap>();
                        var fMap = FieldManager.GetMostRecentFieldMap(this._field);
                        if (fMap != null)
                        {
                            if (fMap.ExistsInDatabase)
                            {
                                fMaps.Add(fMap);
                            }
                        }

                        var frOfFieldMapReport = _fieldMapReportXmlLoader
                            .LoadFieldMapReport(this._farm, fMaps);
                        _reportsLauncher.PrintAndLaunchPDF(frOfFieldMapReport);
                    }
                });
            }
        }

        public System.Windows.Input.ICommand PrintSingleFarmReportCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        bool askedForOptions = false;
                        bool showFieldsWithNoMap = false;
                        if (this._farm.ExistsInDatabase)
                        {
                            // Crop year comes from the _cropYear text. A failed TryParse sets
                            // cropYear to 0, and the range check below then replaces any value
                            // outside 1950–2099 with the current local year.
                            int cropYear = DateTime.UtcNow.Year;
                            int.TryParse(_cropYear, out cropYear);
                            if (cropYear < 1950 || cropYear > 2099)
                            {
                                cropYear = DateTime.Now.Year;
                            }

                            var fMaps = new List<IFieldMap>();

                            // For every field planted in the crop year, the most recent map that
                            // exists in the database is added.
                            var fieldsPlanted = Farm_Manager.FieldsPlanted(_farm, cropYear, true);

                            foreach (var @field in fieldsPlanted)
                            {
                                var fMap = FieldManager.GetMostRecentFieldMap(@field);
                                if (fMap != null)
                                {
                                    if (fMap.ExistsInDatabase)
                                    {
                                        fMaps.Add(fMap);
                                    }
                                }
                                else
                                {
                                    // The "Show Fields with no map?" prompt appears at most once
                                    // per run, at the first field without a map. The answer
                                    // applies to that field and all later ones.
                                    if (!askedForOptions)
                                    {
                                        askedForOptions = true;

                                        if (MessageBox.Show("Show Fields with no map?", "Options", MessageBoxButton.YesNo) ==
                                            MessageBoxResult.Yes)
                                        {
                                            showFieldsWithNoMap = true;
                                        }
                                    }

                                    if (showFieldsWithNoMap)
                                    {
                                        // With the option on, a map-less field is represented by a
                                        // new FieldMap that is given only the FieldID and is not
                                        // saved here.
                                        fMap = new FieldMap(_farm.DBInfo);
                                        fMap.FieldID = @field.FieldID;
                                        fMaps.Add(fMap);
                                    }
                                }
                            }

                            var frOfFieldMapReport =
                                _fieldMapReportXmlLoader.LoadFieldMapReport(this._farm, fMaps);
                            _reportsLauncher.PrintAndLaunchPDF(frOfFieldMapReport);
                        }
                    }
                );
            }
        }

        public System.Windows.Input.ICommand PrintAllFarmsReportCommand
        {
            get
            {
                // Same collection as the single-farm report, but over every farm returned by
                // Farms(false, false, true). All maps go into one list, and the current _farm is
                // passed to the report loader.
                return new DelegateCommand(
                    async () =>
                    {
                        bool askedForOptions = false;
                        bool showFieldsWithNoMap = false;

                        var fMaps = new List<IFieldMap>();

                        // A failed parse leaves 0, which the range check replaces with the current
                        // year.
                        int cropYear = DateTime.UtcNow.Year;
                        int.TryParse(_cropYear, out cropYear);
                        if (cropYear < 1950 || cropYear > 2099)
                        {
                            cropYear = DateTime.Now.Year;
                        }
                        
                        var allFarms = _clientDeviceUser.Farms(false, false, true);
                        foreach (Farm_Desktop farm in allFarms)
                        {
                            var fieldsPlanted = Farm_Manager.FieldsPlanted(farm, cropYear, true);

                            foreach (var @field in fieldsPlanted)
                            {
                                var fMap = FieldManager.GetMostRecentFieldMap(@field);
                                if (fMap != null)
                                {
                                    if (fMap.ExistsInDatabase)
                                    {
                                        fMaps.Add(fMap);
                                    }
                                }
                                else
                                {
                                    // The prompt is shared across all farms in this run, so it is
                                    // asked at most once for the whole report.
                                    if (!askedForOptions)
                                    {
                                        askedForOptions = true;

                                        if (MessageBox.Show("Show Fields with no map?", "Options", MessageBoxButton.YesNo) ==
                                            MessageBoxResult.Yes)
                                        {
                                            showFieldsWithNoMap = true;
                                        }
                                    }

                                    if (showFieldsWithNoMap)
                                    {
                                        // The placeholder FieldMap uses the DBInfo of the farm
                                        // being iterated, not the current _farm.
                                        fMap = new FieldMap(farm.DBInfo);
                                        fMap.FieldID = @field.FieldID;
                                        fMaps.Add(fMap);
                                    }
                                }
                            }
                        }

                        var frOfFieldMapReport =
                            _fieldMapReportXmlLoader.LoadFieldMapReport(this._farm, fMaps);
                        _reportsLauncher.PrintAndLaunchPDF(frOfFieldMapReport);
                    }
                );
            }
        }

        public override void Dispose()
        {
            // Empties the row list before the base class disposes.
            ViewModelBase_Manager.ClearBindingList(this.FieldMaps);

            base.Dispose();
        }
    }
}
