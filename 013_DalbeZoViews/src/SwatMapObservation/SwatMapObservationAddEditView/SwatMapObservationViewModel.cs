/*
 * Backs the add/edit screen for one SwatMap observation and writes each user change straight to
 * the stored SwatMap record. SetSwatMap must run first: it loads the date, the three zone images,
 * the notes and the creator from the record, and every persisting setter dereferences _swatMap. A
 * zone image can be attached from a file, pasted from the clipboard as PNG, or cleared after
 * confirmation. Shapefiles and KMZ files are first rendered to JPG in the daily temp folder. Each
 * route that yields a path ends in the zone's path setter, which turns the path into a file
 * reference ID and saves only when the ID changes; notes and the date follow the same
 * compare-then-save rule.
 */
using CropRecordsClientDB;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using CropRecordsWPF;
using Microsoft.Win32;
using CropRecordsClientDB_Standard;
using CsvHelper;
using CsvHelper.Configuration;
using System.Windows.Threading;

using CropRecordsPCL;
using CropRecordsPCL.GIS;

namespace DalbeZo.Views.SwatMapObservation.SwatMapObservationAddEditView
{
    /// <summary>
    /// The constructor receives three dependencies: the converters render shapefiles and KMZ files
    /// to JPG, the data context supplies the user database info and its daily temp folder, and the
    /// file reference manager builds references from bitmaps.
    /// </summary>
    [SRDITransient]
    public class SwatMapObservationViewModel : ViewModelBase
    {
        private CRGIS_ToJpgConverters toJpgConverters;
        private CRDataContext dataContext;
        private FileReference_Manager2 fileReferenceManager2;

        /// <summary>
        /// Backing fields are seeded directly instead of through the setters, because those setters
        /// save to _swatMap, which stays null until SetSwatMap is called. The date starts at the
        /// current local time, and the paths and notes start empty.
        /// </summary>
        public SwatMapObservationViewModel(CRGIS_ToJpgConverters crgisToJpgConverters, CRDataContext dataContext, FileReference_Manager2 fileReferenceManager2)
        {
            toJpgConverters = crgisToJpgConverters;
            this.dataContext = dataContext;
            this.fileReferenceManager2 = fileReferenceManager2;
            _createdBy = "";
            _ObservationDate = DateTime.Now;
            _Zone1ImagePath = "";
            _Zone2ImagePath = "";
            _Zone3ImagePath = "";
            _Notes = "";
        }
        /// <summary>
        /// Names SwatMapObservationView as the WPF view type for this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(DalbeZo.Views.SwatMapObservation.SwatMapObservationAddEditView.SwatMapObservationView);
        }

        // Normal
        public String FieldName { get; set; }
        /// <summary>
        /// Display only: setting the creator notifies the view but, unlike the date, the zone paths
        /// and the notes, is never written back to the SwatMap.
        /// </summary>
        public string CreatedBy { get => _createdBy; set { _createdBy = value; RaisePropertyChanged("CreatedBy"); } }
        public DateTime ObservationDate
        {
            get
            {
                return _ObservationDate;
            }
            set
            {
                _ObservationDate = value;
                OnPropertyChanged("ObservationDate");
                // The date is shown in local time, so it is stored back as UTC ticks.
                long utcTicks = _ObservationDate.ToUniversalTime().Ticks;
                // The save is skipped when the converted ticks already match the record, as when
                // the user leaves the loaded date alone. For example, at UTC+2 a choice of 10:00
                // local stores the ticks for 08:00 UTC.
                if (_swatMap.DateCreatedTicks != utcTicks)
                {
                    _swatMap.DateCreatedTicks = utcTicks;
                    _swatMap.Save();
                }
            }
        }

        /// <summary>
        /// This is the record every persisting setter writes to. It is null until SetSwatMap runs,
        /// so setting ObservationDate, a zone path or Notes before then throws a
        /// NullReferenceException.
        /// </summary>
        public SwatMap _swatMap;
        private string _createdBy;
        private DateTime _ObservationDate;

        //
        // Zone 1 image
        //

        private ICommand _attachZone1ImageCommand;

        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings keep
        /// receiving the same instance; the other zone commands and the notes command follow the
        /// same pattern.
        /// </summary>
        public ICommand AttachZone1ImageCommand => _attachZone1ImageCommand ?? (_attachZone1ImageCommand = new DelegateCommand(AttachZone1ImageAction));

        private void AttachZone1ImageAction()
        {
            // All three zones share one attach routine; the enum value only chooses which zone
            // path receives the result.
            AttachImageAction(SwatmapImageType.Map1);
        }

        //
        // Zone 1 image clear
        //

        private ICommand _deleteZone1ImageCommand;

        public ICommand DeleteZone1ImageCommand => _deleteZone1ImageCommand ?? (_deleteZone1ImageCommand = new DelegateCommand(DeleteZone1ImageAction));

        private void DeleteZone1ImageAction()
        {
            // On Yes the path is cleared; its setter then resets FileReferenceID1 to Guid.Empty,
            // saves if an ID was set, and turns Zone1ImageIsAttached off. On No nothing changes.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone1ImagePath = "";
            }
        }

         //
        // Zone 1 image - show image popup
        //

        private ICommand _ShowZone1ImagePopupCommand;

        public ICommand ShowZone1ImagePopupCommand => _ShowZone1ImagePopupCommand ?? (_ShowZone1ImagePopupCommand = new DelegateCommand(ToggleShowZone1ImagePopup));

        private void ToggleShowZone1ImagePopup()
        {
            // Each invocation flips the popup flag, so the same command both opens and closes the
            // popup.
            ShowZone1ImagePopup = !ShowZone1ImagePopup;
        }

        

        private string _Zone1ImagePath;

        public string Zone1ImagePath
        {
            get { return _Zone1ImagePath; }
            set
            {
                _Zone1ImagePath = value;
                RaisePropertyChanged("Zone1ImagePath");
                // A non-empty path goes through GetFileReferenceID, and the record is saved only
                // when the resulting ID differs from FileReferenceID1. A path whose file does not
                // exist yields Guid.Empty, which is stored like any other changed ID.
                if (_Zone1ImagePath != "")
                {
                    var fileReferenceID = Guid.Empty;
                    fileReferenceID = GetFileReferenceID(_Zone1ImagePath);
                    if (_swatMap.FileReferenceID1 != fileReferenceID)
                    {
                        _swatMap.FileReferenceID1 = fileReferenceID;
                        _swatMap.Save();
                    }
                }
                else
                {
                    // Clearing writes only when the record still holds an ID, so clearing a zone
                    // that is already empty causes no save.
                    if (_swatMap.FileReferenceID1 != Guid.Empty)
                    {
                        _swatMap.FileReferenceID1 = Guid.Empty;
                        _swatMap.Save();
                    }
                }
                // The flag is set last from the path alone, so it follows every assignment even
                // when no save was needed.
                Zone1ImageIsAttached = _Zone1ImagePath != "";
            }
        }

        private bool _Zone1IImageIsAttached;

        public bool Zone1ImageIsAttached
        {
            get { return _Zone1IImageIsAttached; }
            set
            {
                SetProperty(ref _Zone1IImageIsAttached, value, () => Zone1ImageIsAttached);
            }
        }

        private bool _ShowZone1ImagePopup;

        public bool ShowZone1ImagePopup
        {
            get { return _ShowZone1ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone1ImagePopup, value, () => ShowZone1ImagePopup);
            }
        }



        //
        // Zone 1 - paste image
        //

        private ICommand _pasteZone1ImageCommand;

        public ICommand PasteZone1ImageCommand => _pasteZone1ImageCommand ?? (_pasteZone1ImageCommand = new DelegateCommand(PasteZone1ImageAction));

        private void PasteZone1ImageAction()
        {
            // Pasting shares one routine for all zones; the enum value picks the target zone path.
            PasteImageAction(SwatmapImageType.Map1);
        }

        private ICommand _attachZone2ImageCommand;


        public ICommand AttachZone2ImageCommand => _attachZone2ImageCommand ?? (_attachZone2ImageCommand = new DelegateCommand(AttachZone2ImageAction));

        private void AttachZone2ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map2);
        }


        //
        // Zone 2 image clear
        //

        private ICommand _deleteZone2ImageCommand;

        public ICommand DeleteZone2ImageCommand => _deleteZone2ImageCommand ?? (_deleteZone2ImageCommand = new DelegateCommand(DeleteZone2ImageAction));

        private void DeleteZone2ImageAction()
        {
            // On Yes the path is cleared, and the Zone2ImagePath setter resets FileReferenceID2
            // and the attached flag.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone2ImagePath = "";
            }
        }

        //
        // Zone 2 image - on changed
        //

        private string _Zone2ImagePath;

        public string Zone2ImagePath
        {
            get { return _Zone2ImagePath; }
            set
            {
                _Zone2ImagePath = value;
                RaisePropertyChanged("Zone2ImagePath");
                // Same compare-then-save flow as Zone1ImagePath, applied to FileReferenceID2: a
                // non-empty path becomes a file reference ID, and an empty path resets the ID to
                // Guid.Empty.
                if (_Zone2ImagePath != "")
                {
                    var fileReferenceID = Guid.Empty;
                    fileReferenceID = GetFileReferenceID(_Zone2ImagePath);
                    if (_swatMap.FileReferenceID2 != fileReferenceID)
                    {
                        _swatMap.FileReferenceID2 = fileReferenceID;
                        _swatMap.Save();
                    }
                }
                else
                {
                    if (_swatMap.FileReferenceID2 != Guid.Empty)
                    {
                        _swatMap.FileReferenceID2 = Guid.Empty;
                        _swatMap.Save();
                    }
                }
                // The flag is updated after any save and depends only on whether the path is
                // empty.
                Zone2ImageIsAttached = _Zone2ImagePath != "";
            }
        }

        private bool _Zone2ImageIsAttached;

        public bool Zone2ImageIsAttached
        {
            get { return _Zone2ImageIsAttached; }
            set
            {
                SetProperty(ref _Zone2ImageIsAttached, value, () => Zone2ImageIsAttached);
            }
        }

        private bool _ShowZone2ImagePopup;

        public bool ShowZone2ImagePopup
        {
            get { return _ShowZone2ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone2ImagePopup, value, () => ShowZone2ImagePopup);
            }
        }

        //
        // Zone 2 image - show image popup
        //

        private ICommand _ShowZone2ImagePopupCommand;

        public ICommand ShowZone2ImagePopupCommand => _ShowZone2ImagePopupCommand ?? (_ShowZone2ImagePopupCommand = new DelegateCommand(ToggleShowZone2ImagePopup));

        private void ToggleShowZone2ImagePopup()
        {
            // Flips the popup flag, so one command both shows and hides the zone 2 image.
            ShowZone2ImagePopup = !ShowZone2ImagePopup;
        }

        //
        // Zone 2 - paste image
        //

        private ICommand _pasteZone2ImageCommand;

        public ICommand PasteZone2ImageCommand => _pasteZone2ImageCommand ?? (_pasteZone2ImageCommand = new DelegateCommand(PasteZone2ImageAction));

        private void PasteZone2ImageAction()
        {
            // Pastes the clipboard image into zone 2 through the shared paste routine.
            PasteImageAction(SwatmapImageType.Map2);
        }

        private ICommand _attachZone3ImageCommand;


        public ICommand AttachZone3ImageCommand => _attachZone3ImageCommand ?? (_attachZone3ImageCommand = new DelegateCommand(AttachZone3ImageAction));

        private void AttachZone3ImageAction()
        {
            // Attaches a file to zone 3 through the shared attach routine.
            AttachImageAction(SwatmapImageType.Map3);
        }

        //
        // Zone 3 image clear
        //

        private ICommand _deleteZone3ImageCommand;

        public ICommand DeleteZone3ImageCommand => _deleteZone3ImageCommand ?? (_deleteZone3ImageCommand = new DelegateCommand(DeleteZone3ImageAction));

        private void DeleteZone3ImageAction()
        {
            // On Yes the path is cleared, and the Zone3ImagePath setter resets FileReferenceID3
            // and the attached flag.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone3ImagePath = "";
            }
        }

        //
        // Zone 3 image - on changed
        //

        private string _Zone3ImagePath;

        public string Zone3ImagePath
        {
            get { return _Zone3ImagePath; }
            set
            {
                _Zone3ImagePath = value;
                RaisePropertyChanged("Zone3ImagePath");
                // Same compare-then-save flow as the other zones, applied to FileReferenceID3.
                if (_Zone3ImagePath != "")
                {
                    var fileReferenceID = Guid.Empty;
                    fileReferenceID = GetFileReferenceID(_Zone3ImagePath);
                    if (_swatMap.FileReferenceID3 != fileReferenceID)
                    {
                        _swatMap.FileReferenceID3 = fileReferenceID;
                        _swatMap.Save();
                    }
                }
                else
                {
                    if (_swatMap.FileReferenceID3 != Guid.Empty)
                    {
                        _swatMap.FileReferenceID3 = Guid.Empty;
                        _swatMap.Save();
                    }
                }

                // The flag is recomputed from the path after any save.
                Zone3ImageIsAttached = _Zone3ImagePath != "";
            }
        }

        private bool _Zone3ImageIsAttached;

        public bool Zone3ImageIsAttached
        {
            get { return _Zone3ImageIsAttached; }
            set
            {
                SetProperty(ref _Zone3ImageIsAttached, value, () => Zone3ImageIsAttached);
            }
        }

        private bool _ShowZone3ImagePopup;

        public bool ShowZone3ImagePopup
        {
            get { return _ShowZone3ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone3ImagePopup, value, () => ShowZone3ImagePopup);
            }
        }

        //
        // Zone 3 image - show image popup
        //

        private ICommand _ShowZone3ImagePopupCommand;

        public ICommand ShowZone3ImagePopupCommand => _ShowZone3ImagePopupCommand ?? (_ShowZone3ImagePopupCommand = new DelegateCommand(ToggleShowZone3ImagePopup));

        private void ToggleShowZone3ImagePopup()
        {
            // Flips the zone 3 popup flag on each invocation.
            ShowZone3ImagePopup = !ShowZone3ImagePopup;
        }

        //
        // Zone 3 - paste image
        //

        private ICommand _pasteZone3ImageCommand;

        public ICommand PasteZone3ImageCommand => _pasteZone3ImageCommand ?? (_pasteZone3ImageCommand = new DelegateCommand(PasteZone3ImageAction));

        private void PasteZone3ImageAction()
        {
            PasteImageAction(SwatmapImageType.Map3);
        }











        #region Notes controls


        //
        // Notes - change
        //
        private string _Notes;

        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                _Notes = value;
                OnPropertyChanged("Notes");
                // The new text is compared with the stored notes, so an unchanged value, such as
                // the one SetSwatMap loads, causes no save. Any real difference is written at
                // once.
                if (_swatMap.Notes != _Notes)
                {
                    _swatMap.Notes = _Notes;
                    _swatMap.Save();
                }

            }
        }


        private bool _ShowNotesPopup;

        public bool ShowNotesPopup
        {
            get { return _ShowNotesPopup; }
            set
            {
                SetProperty(ref _ShowNotesPopup, value, () => ShowNotesPopup);
            }
        }

        //
        // Notes - show notes popup
        //

        private ICommand _ShowNotesPopupCommand;

        public ICommand ShowNotesPopupCommand => _ShowNotesPopupCommand ?? (_ShowNotesPopupCommand = new DelegateCommand(ToggleShowNotesPopup));

        private void ToggleShowNotesPopup()
        {
            // Flips the notes popup flag, so one command both opens and closes it.
            ShowNotesPopup = !ShowNotesPopup;
        }



        #endregion

        /// <summary>
        /// Builds a lookup FileReference that carries only the given ID and the user database info,
        /// and returns the local path that FileReference_Manager resolves for it.
        /// </summary>
        private string GetFileReferencePath(Guid filerefenceID)
        {
            var fileReference = new FileReference(dataContext.UserDBInfo) { FileReferenceID = filerefenceID };
            var fileReferencePath = FileReference_Manager.GetLocalFilePath(fileReference);
            return fileReferencePath;
        }

        /// <summary>
        /// Loads an existing record into the editor and must be called before any persisting setter
        /// is used. The app, record and field name are stored first, because the setters that run
        /// later in this method already read _swatMap.
        /// </summary>
        public void SetSwatMap(CropRecordsApp app, CropPlanting cropPlanting, SwatMap swatMap)
        {
            App = app;
            _swatMap = swatMap;
            FieldName = cropPlanting.Field.FieldName;
            // The stored ticks are UTC, so they are tagged as UTC before conversion; the editor
            // therefore shows local time, the reverse of the ObservationDate setter.
            _ObservationDate = new DateTime(swatMap.DateCreatedTicks, DateTimeKind.Utc).ToLocalTime();
            RaisePropertyChanged("ObservationDate");
            // Resolved paths go into the backing fields rather than the setters, so loading does
            // not rebuild each image's file reference and save the record again.
            _Zone1ImagePath = GetFileReferencePath(swatMap.FileReferenceID1);
            _Zone2ImagePath = GetFileReferencePath(swatMap.FileReferenceID2);
            _Zone3ImagePath = GetFileReferencePath(swatMap.FileReferenceID3);
            RaisePropertyChanged("Zone1ImagePath");
            RaisePropertyChanged("Zone2ImagePath");
            RaisePropertyChanged("Zone3ImagePath");
            // The attached flags go through their properties so each one raises its own change
            // notification.
            Zone1ImageIsAttached = _Zone1ImagePath != "";
            Zone2ImageIsAttached = _Zone2ImagePath != "";
            Zone3ImageIsAttached = _Zone3ImagePath != "";
            // Notes goes through its setter, but the value equals swatMap.Notes, so the comparison
            // there prevents a save.
            Notes = swatMap.Notes;
            RaisePropertyChanged("Notes");
            // The creator's name is read through FarmContact.Contact, so the record must have both
            // loaded.
            CreatedBy = swatMap.FarmContact.Contact.FullName; ;
        }

        private void AttachImageAction(SwatmapImageType swatMapImageType)
        {
            var fd = new OpenFileDialog();
            // The filter offers shapefiles and KMZ alongside raster images. Because All Files is
            // also offered, any other file type can still be chosen, and the final else branch
            // rejects it.
            fd.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png;*.shp;*.kmz|All Files(*.*)|*.*";
            fd.FileName = "";
            if (fd.ShowDialog() == true)
            {
                var filename = fd.FileName;
                var fi = new FileInfo(filename);
                if (fi.Exists)
                {
                    // The extension is lowercased and its dot removed, so "Map.PNG" yields "png"
                    // and "area.KMZ" yields "kmz".
                    var extension = fi.Extension.ToLower().Replace(".", "");

                    string newZoneImagepath = null;
                    // Shapefiles and KMZ files are rendered to a new GUID-named .jpg in the daily
                    // temp folder, so repeated attachments never share an output name.
                    if (extension == "shp")
                    {
                        var outputfileName = Guid.NewGuid().ToString() + ".jpg";
                        var tempDirectory = dataContext.UserDBInfo.TempDirectoryDaily;

                        newZoneImagepath = convertSHPTOJPG(filename, outputfileName, tempDirectory);
                    }
                    else if (extension == "kmz")
                    {
                        var outputfileName = Guid.NewGuid().ToString() + ".jpg";
                        var tempDirectory = dataContext.UserDBInfo.TempDirectoryDaily;

                        newZoneImagepath = convertKMZTOJPG(filename, outputfileName, tempDirectory);
                    }
                    else if (extension == "jpg" || extension == "png" || extension == "bmp" || extension == "jpeg")
                    {
                        // Raster images are referenced where they are, without copying; the zone
                        // path setter builds the file reference from that location.
                        newZoneImagepath = filename;
                    }
                    else
                    {
                        MessageBox.Show("Not a regular file", "File attachment warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    // A failed conversion returns an empty string and a rejected type leaves null,
                    // so in both cases the zone keeps its current image.
                    if (!string.IsNullOrEmpty(newZoneImagepath))
                    {
                        if (swatMapImageType == SwatmapImageType.Map1)
                        {
                            Zone1ImagePath = newZoneImagepath;
                        }
                        else if (swatMapImageType == SwatmapImageType.Map2)
                        {
                            Zone2ImagePath = newZoneImagepath;
                        }
                        else if (swatMapImageType == SwatmapImageType.Map3)
                        {
                            Zone3ImagePath = newZoneImagepath;
                        }


                    }

                }
            }
        }



        private void PasteImageAction(SwatmapImageType swatMapImageType)
        {
            try
            {
                // Nothing happens when the clipboard holds no image.
                if (Clipboard.ContainsImage())
                {
                    var img = Clipboard.GetImage();
                    var tempDirectory = dataContext.UserDBInfo.TempDirectoryDaily;
                    // The daily temp folder is created if needed before the file is written.
                    if (!System.IO.Directory.Exists(tempDirectory))
                        System.IO.Directory.CreateDirectory(tempDirectory);
                    var tempFileName = Guid.NewGuid().ToString() + ".png";
                    var tempfilePath = Path.Combine(tempDirectory, tempFileName);
                    // The clipboard bitmap is encoded as PNG into a new GUID-named file. The using
                    // block closes that file before SaveImage hands the path to the setter, which
                    // reads the file's size and contents.
                    using (var fileStream = new FileStream(tempfilePath, FileMode.Create))
                    {
                        var encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(img));
                        encoder.Save(fileStream);
                    }
                    SaveImage(swatMapImageType, tempfilePath);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the clipboard, the file write or SaveImage are caught and not
                // rethrown, so a failed paste shows no message.
                ex.ToString();

            }
        }

        /// <summary>
        /// Sends a finished image path to the chosen zone's setter. PasteImageAction is its only
        /// caller. A null path is ignored, but an empty string would reach the setter and clear the
        /// zone.
        /// </summary>
        private void SaveImage(SwatmapImageType swatMapImageType, string newZoneImagepath)
        {
            if (newZoneImagepath == null)
                return;
            if (swatMapImageType == SwatmapImageType.Map1)
            {
                Zone1ImagePath = newZoneImagepath;
            }
            else if (swatMapImageType == SwatmapImageType.Map2)
            {
                Zone2ImagePath = newZoneImagepath;
            }
            else if (swatMapImageType == SwatmapImageType.Map3)
            {
                Zone3ImagePath = newZoneImagepath;
            }
        }

        /// <summary>
        /// The temp folder is created if needed, then the converter renders the shapefile to
        /// tempDirectory/tempFileName. Returns that path when the converter reports success, or an
        /// empty string when it fails.
        /// </summary>
        private string convertSHPTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            var outputFile = "";
            if (!System.IO.Directory.Exists(tempDirectory))
                System.IO.Directory.CreateDirectory(tempDirectory);

            var tempFilepath = Path.Combine(tempDirectory, tempFileName);
            if (toJpgConverters.SHP_to_JPG(filename, tempFilepath))
            {
                outputFile = tempFilepath;
            }

            return outputFile;
        }
        /// <summary>
        /// This method takes an KMZ File and converts it to an jpg that will be saved in the temporary folder.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="tempFileName"></param>
        /// <param name="tempDirectory"></param>
        /// <returns></returns>
        private string convertKMZTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            var outputFile = "";
            if (!System.IO.Directory.Exists(tempDirectory))
                System.IO.Directory.CreateDirectory(tempDirectory);

            var tempFilepath = Path.Combine(tempDirectory, tempFileName);
            // Same contract as convertSHPTOJPG: a path is returned only when the converter returns
            // true; otherwise the result is an empty string.
            if (toJpgConverters.KMZ_to_JPG(filename, tempFilepath))
            {
                outputFile = tempFilepath;
            }

            return outputFile;
        }

        /// <summary>
        /// This method returns a fileReferenceID for the image at the given path, creating a size limited file reference from it.
        /// If the file does not exist, Guid.Empty is returned.
        /// </summary>
        /// <param name="Zone1ImagePath">The full path of the image being attached.</param>
        /// <returns></returns>
        private Guid GetFileReferenceID(string Zone1ImagePath)
        {
            Guid fileReferenceID = Guid.Empty;

            var fi = new FileInfo(Zone1ImagePath);
            if (fi.Exists)
            {
                // The file's byte length and fixed limits are passed to the manager, and the ID of
                // the reference it returns is what the zone setters compare and store.
                var fileReference = fileReferenceManager2.CreateFromBitmapLimitSizeAndDimensions(dataContext.UserDBInfo, Zone1ImagePath, fi.Length, 500000L, 1000L, 2000L);
                fileReferenceID = fileReference.FileReferenceID;
            }

            return fileReferenceID;
        }
    }
}
