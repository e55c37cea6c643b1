/*
 * Backs an editing screen for one bay map record: an observation date, notes, a creator name and
 * up to three zone images. SetBayMap must run first, and it loads the record's values into backing
 * fields directly, so loading writes nothing. After that, each editable property setter copies a
 * changed value into the shared bayMap record and calls Save at once, so there is no separate save
 * step. Images come from a file dialog, where shp and kmz files are converted to JPG in a daily
 * temp directory, or from the clipboard as PNG. A zone's path is turned into a file reference ID
 * on the record by GetFileReferenceID.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Win32;
using System.IO;
using System.Windows.Media.Imaging;
using CropRecordsPCL.GIS;

namespace DalbeZo.Views.BayMapObservation
{
    [CropRecordsPCL.BRAMETORTransient()]
    public class BayMapObservationView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The data context's UserDBInfo supplies the daily temp directory for converted and pasted
        /// images, and the database info used to resolve stored file reference IDs to local paths.
        /// </summary>
        CRDataContext dataContext;
       
        /// <summary>
        /// Used by convertSHPTOJPG and convertKMZTOJPG; each conversion call reports success as a
        /// bool.
        /// </summary>
        CRGIS_ToJpgConverters m_crgisToJpgConverters;
        /// <summary>
        /// The record being edited. It is null until SetBayMap runs, and the ObservationDate, Notes
        /// and zone path setters all dereference it, so none of them may be used before then.
        /// </summary>
        public BayMap bayMap;
        /// <summary>
        /// Creates file reference records from image files, in GetFileReferenceID.
        /// </summary>
        FileReference_Manager2 _fileReferenceManager2;

        /// <summary>
        /// The defaults are written to backing fields rather than properties because the property
        /// setters would dereference bayMap, which is still null at this point; they give bindings
        /// non-null values before SetBayMap runs.
        /// </summary>
        public BayMapObservationView_ViewModel(CRDataContext dataContext, CropRecordsPCL.GIS.CRGIS_ToJpgConverters crgisToJpgConverters, FileReference_Manager2 fileReferenceManager2)
        {
            this.dataContext = dataContext;           
            this.m_crgisToJpgConverters = crgisToJpgConverters;
            this._fileReferenceManager2 = fileReferenceManager2;
            _createdBy = "";
            _ObservationDate = DateTime.Now;
            _Zone1ImagePath = "";
            _Zone2ImagePath = "";
            _Zone3ImagePath = "";
            _Notes = "";

        }
        #region Properties
        /// <summary>
        /// Field Name
        /// </summary>
        public string FieldName { get; set; }
        private string _createdBy;
        /// <summary>
        /// User created who submitted the observations
        /// </summary>
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                _createdBy = value;
                base.RaisePropertyChanged("CreatedBy");
            }
        }
        /// <summary>
        /// Holds local time; bayMap stores the same instant as UTC ticks.
        /// </summary>
        private DateTime _ObservationDate;
        /// <summary>
        /// Date of the observations
        /// </summary>
        public DateTime ObservationDate
        {
            get
            {
                return _ObservationDate;
            }
            set
            {
                _ObservationDate = value;
                OnPropertyChanged(nameof(ObservationDate));
                // Comparing ticks first means a date the record already has is not saved again.
                // The record is stored in UTC, so the shown local date is converted back first.
                if (bayMap.DateCreatedTicks != this._ObservationDate.ToUniversalTime().Ticks)
                {
                    bayMap.DateCreatedTicks = this._ObservationDate.ToUniversalTime().Ticks;
                    bayMap.Save();
                }
            }
        }
        #endregion
        /// <summary>
        /// Binds this view model to a record and must be called before any persisting setter. The
        /// date and zone paths are written to backing fields and followed by explicit change
        /// notifications rather than going through their setters. Because of this, loading neither
        /// creates file references nor calls Save. App is set here and is later read by
        /// GetFileReferenceID.
        /// </summary>
        public void SetBayMap(CropRecordsApp app, CropPlanting cropPlanting, BayMap bayMap)
        {
            this.App = app;
            this.bayMap = bayMap;

            FieldName = cropPlanting.Field.FieldName;

            // The stored ticks are read as UTC and shown in local time: with a local offset of +2
            // hours, a stored 08:00 UTC is shown as 10:00.
            _ObservationDate = new DateTime(bayMap.DateCreatedTicks, DateTimeKind.Utc).ToLocalTime();
            this.RaisePropertyChanged(nameof(ObservationDate));

            _Zone1ImagePath = GetFileReferencePath(bayMap.FileReferenceID1);
            _Zone2ImagePath = GetFileReferencePath(bayMap.FileReferenceID2);
            _Zone3ImagePath = GetFileReferencePath(bayMap.FileReferenceID3);
            this.RaisePropertyChanged(nameof(Zone1ImagePath));
            this.RaisePropertyChanged(nameof(Zone2ImagePath));
            this.RaisePropertyChanged(nameof(Zone3ImagePath));
            // The flags are derived from the paths: any non-empty path counts as attached, and ""
            // counts as no image.
            Zone1ImageIsAttached = _Zone1ImagePath != "";
            Zone2ImageIsAttached = _Zone2ImagePath != "";
            Zone3ImageIsAttached = _Zone3ImagePath != "";

            // This goes through the Notes setter, but the value already equals bayMap.Notes, so
            // the setter's comparison skips Save.
            this.Notes = bayMap.Notes;
            this.RaisePropertyChanged(nameof(Notes));

            // FarmContact and its Contact are dereferenced, so the record must have both loaded.
            CreatedBy = bayMap.FarmContact.Contact.FullName;
        }
        /// <summary>
        /// Resolves a stored ID to a local path through the static FileReference_Manager, using the
        /// data context's UserDBInfo rather than App's database info.
        /// </summary>
        string GetFileReferencePath(Guid filerefenceID)
        {
            return FileReference_Manager.GetLocalFilePath( new FileReference(this.dataContext.UserDBInfo) { FileReferenceID = filerefenceID });
        }
        /// <summary>
        /// Lets the user pick a file and sets the chosen zone's path to an image that can be
        /// displayed. Raster images are used where they are; shp and kmz files are converted to a
        /// new JPG in the daily temp directory. Assigning the zone path runs that zone's setter,
        /// which creates the file reference and saves the record. A cancelled dialog or a file that
        /// no longer exists leaves the zone unchanged.
        /// </summary>
        void AttachImageAction(SwatmapImageType swatMapImageType)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            // The shp and kmz entries let GIS files through the dialog; below they are converted,
            // not opened as images.
            openFileDialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png;*.shp;*.kmz|All Files(*.*)|*.*";
            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog() == true)
            {
                string filename = openFileDialog.FileName;
                FileInfo fi = new FileInfo(filename);
                if (fi.Exists)
                {
                    // Example: "Field.SHP" has Extension ".SHP", which lowercases to ".shp" and
                    // becomes "shp" once the dot is removed.
                    string extension = fi.Extension.ToLower().Replace(".", "");
                    string newZoneImagepath = null;

                    if (extension == "shp")
                    {
                        // A new GUID name keeps each conversion's output apart from earlier files
                        // in the same daily directory.
                        var temFileName = System.Guid.NewGuid().ToString() + ".jpg";
                        string tempDirectory = this.dataContext.UserDBInfo.TempDirectoryDaily;
                        newZoneImagepath = convertSHPTOJPG(filename, temFileName, tempDirectory);
                    }
                    else if (extension == "kmz")
                    {
                        var temFileName = System.Guid.NewGuid().ToString() + ".jpg";
                        string tempDirectory = this.dataContext.UserDBInfo.TempDirectoryDaily;
                        newZoneImagepath = convertKMZTOJPG(filename, temFileName, tempDirectory);
                    }
                    else if (extension == "jpg" || extension == "png" || extension == "bmp" || extension == "jpeg")
                    {
                        newZoneImagepath = filename;
                    }
                    else
                    {
                        // Any other extension, including files picked through the All Files
                        // filter, only shows a warning; newZoneImagepath stays null, so nothing is
                        // assigned.
                        System.Windows.MessageBox.Show("Not a regular file", "File attachment warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    // A failed shp or kmz conversion returns "", not null, so "" is skipped too and
                    // the zone keeps its current image.
                    if (!string.IsNullOrEmpty(newZoneImagepath))
                    {
                        if (swatMapImageType == SwatmapImageType.Map1)
                            Zone1ImagePath = newZoneImagepath;
                        else if (swatMapImageType == SwatmapImageType.Map2)
                            Zone2ImagePath = newZoneImagepath;
                        else if (swatMapImageType == SwatmapImageType.Map3)
                            Zone3ImagePath = newZoneImagepath;
                    }

                }
            }
        }
        /// <summary>
        /// Writes the clipboard image to a new PNG in the daily temp directory and passes its path
        /// to SaveImage, which assigns the zone path and so persists it. Nothing happens if the
        /// clipboard holds no image. Any exception while reading, encoding or writing is caught and
        /// discarded, so the zone keeps its previous image.
        /// </summary>
        void PasteImageAction(SwatmapImageType swatMapImageType)
        {
            try
            {
                if (Clipboard.ContainsImage())
                {

                    var imageates = Clipboard.ContainsImage();

                    BitmapSource image = Clipboard.GetImage();
                    string tempDirectory = this.dataContext.UserDBInfo.TempDirectoryDaily;
                    // The directory is created on demand because FileStream cannot create a file
                    // in a directory that does not exist.
                    if (!System.IO.Directory.Exists(tempDirectory))
                    {
                        System.IO.Directory.CreateDirectory(tempDirectory);
                    }
                    var temFileName = System.Guid.NewGuid().ToString() + ".png";
                    var fullFileName = Path.Combine(tempDirectory, temFileName);

                    // The stream is closed before SaveImage runs, so the file length that
                    // GetFileReferenceID reads covers the whole PNG.
                    using (var fileStream = new FileStream(fullFileName, FileMode.Create))
                    {
                        BitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(image));
                        encoder.Save(fileStream);
                    }
                    // Assignment goes through SaveImage, so creating the file reference and
                    // calling Save happen in the zone setter, the same way as for attached files.
                    SaveImage(swatMapImageType, fullFileName);

                }
            }

            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// Assigns a path to the zone that matches swatMapImageType. Only null is skipped, so
        /// passing "" here would clear the zone and reset its stored reference.
        /// </summary>
        void SaveImage(SwatmapImageType swatMapImageType, string newZoneImagepath)
        {
            if (newZoneImagepath != null)
            {
                if (swatMapImageType == SwatmapImageType.Map1)
                    Zone1ImagePath = newZoneImagepath;
                else if (swatMapImageType == SwatmapImageType.Map2)
                    Zone2ImagePath = newZoneImagepath;
                else if (swatMapImageType == SwatmapImageType.Map3)
                    Zone3ImagePath = newZoneImagepath;
            }
        }

        /// <summary>
        /// Converts a shapefile to a JPG at tempDirectory combined with tempFileName and returns
        /// that path. It returns "" if the converter reports failure. The directory is created
        /// first because the converter writes into it.
        /// </summary>
        private string convertSHPTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            string returnFile = "";
            if (!System.IO.Directory.Exists(tempDirectory))
            {
                System.IO.Directory.CreateDirectory(tempDirectory);
            }


            string fullFileName = System.IO.Path.Combine(tempDirectory, tempFileName);
            //convert shp to jpg
            bool convertedOK = this.m_crgisToJpgConverters.SHP_to_JPG(filename, fullFileName);
            if (convertedOK)
            {
                returnFile = fullFileName;
            }
            return returnFile;
        }
        /// <summary>
        /// Works like convertSHPTOJPG but for KMZ input, and also returns "" on failure.
        /// </summary>
        private string convertKMZTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            string returnFile = "";
            if (!System.IO.Directory.Exists(tempDirectory))
            {
                System.IO.Directory.CreateDirectory(tempDirectory);
            }

            string fullFileName = System.IO.Path.Combine(tempDirectory, tempFileName);
            //convert kmz to jpg

            bool convertedOK = this.m_crgisToJpgConverters.KMZ_to_JPG(filename, fullFileName);
            if (convertedOK)
            {
                returnFile = fullFileName;
            }
            return returnFile;
        }
        #region Zone1 Image
        /// <summary>
        /// Attached command for Zone1 Image  
        /// </summary>
        private ICommand _attachZone1ImageCommand;
        /// <summary>
        /// Each command in this class is created on first read and then cached, so every binding
        /// shares one instance.
        /// </summary>
        public ICommand AttachZone1ImageCommand
        {
            get
            {
                return _attachZone1ImageCommand ?? (_attachZone1ImageCommand = new DelegateCommand(AttachZone1ImageAction));
            }
        }
        /// <summary>
        /// Attached command for Zone 1 Image  
        /// </summary>
        void AttachZone1ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map1);
        }
        #endregion

        #region Zone1 Delete Image
        /// <summary>
        /// Delete Image Command
        /// </summary>
        private ICommand _deleteZone1ImageCommand;
        public ICommand DeleteZone1ImageCommand
        {
            get
            {
                return _deleteZone1ImageCommand ?? (_deleteZone1ImageCommand = new DelegateCommand(DeleteZone1ImageAction));
            }
        }
        /// <summary>
        /// Action for removing image zone 1
        /// </summary>
        void DeleteZone1ImageAction()
        {
            // Only a Yes answer clears the zone. Setting "" makes the setter reset
            // FileReferenceID1 to Guid.Empty and save; the image file itself is not removed here.
            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                Zone1ImagePath = "";
            }
        }
        #endregion



        #region Show Image Popup To Zoon 1
        /// <summary>
        /// Command for show map popup
        /// </summary>
        private ICommand _ShowZone1ImagePopupCommand;
        public ICommand ShowZone1ImagePopupCommand
        {
            get
            {
                return _ShowZone1ImagePopupCommand ?? (_ShowZone1ImagePopupCommand = new DelegateCommand(ToggleShowZone1ImagePopup));
            }
        }
        /// <summary>
        /// Toggle to show popup map
        /// </summary>
        void ToggleShowZone1ImagePopup()
        {
            // Flips the flag, so two invocations return it to its starting state.
            ShowZone1ImagePopup = !ShowZone1ImagePopup;
        }
        #endregion

        private string _Zone1ImagePath;
        /// <summary>
        /// Image path for field/plant stand map 
        /// </summary>
        public string Zone1ImagePath
        {
            get
            {
                return _Zone1ImagePath;
            }
            // The change is raised first and then persisted. A non-empty path is turned into a
            // file reference ID, which is saved only if it differs from FileReferenceID1. An empty
            // path resets the ID to Guid.Empty and saves only if an ID was set, so clearing a zone
            // that has no stored image does no Save. Every non-empty assignment calls
            // GetFileReferenceID, which creates a file reference record whenever the file exists.
            set
            {
                _Zone1ImagePath = value;
                RaisePropertyChanged(nameof(Zone1ImagePath));
                if ( _Zone1ImagePath != "")
                {
                    Guid filereferenceID = Guid.Empty;

                    // If no file exists at the path, this yields Guid.Empty, which is then stored.
                    // Zone1ImageIsAttached still becomes true, because the flag follows the path
                    // and not the ID.
                    filereferenceID = GetFileReferenceID(_Zone1ImagePath);

                    if (this.bayMap.FileReferenceID1 != filereferenceID)
                    {
                        this.bayMap.FileReferenceID1 = filereferenceID;
                        this.bayMap.Save();
                    }

                }
                else
                {
                    if (this.bayMap.FileReferenceID1 != Guid.Empty)
                    {
                        this.bayMap.FileReferenceID1 = Guid.Empty;
                        this.bayMap.Save();
                    }

                }
                // This is recomputed after every assignment, including clears, so the flag always
                // matches the current path.
                Zone1ImageIsAttached = _Zone1ImagePath != "";
            }
        }
        private bool _Zone1IImageIsAttached;
        /// <summary>
        /// Return true if Field/Planting stand map is attached.
        /// </summary>
        public bool Zone1ImageIsAttached
        {
            get
            {
                return _Zone1IImageIsAttached;
            }
            set
            {
                SetProperty(ref _Zone1IImageIsAttached, value, () => Zone1ImageIsAttached);
            }
        }
        private bool _ShowZone1ImagePopup;
        /// <summary>
        /// Toggle Show Image in popup window
        /// </summary>
        public bool ShowZone1ImagePopup
        {
            get
            {
                return _ShowZone1ImagePopup;
            }
            set
            {
                SetProperty(ref _ShowZone1ImagePopup, value, () => ShowZone1ImagePopup);
            }
        }
        #region Paste Command
        /// <summary>
        /// Paste Image Command
        /// </summary>
        private ICommand _pasteZone1ImageCommand;
        public ICommand PasteZone1ImageCommand
        {
            get
            {
                return _pasteZone1ImageCommand ?? (_pasteZone1ImageCommand = new DelegateCommand(PasteZone1ImageAction));
            }
        }

        /// <summary>
        /// Paste image action
        /// </summary>
        void PasteZone1ImageAction()
        {
            PasteImageAction(SwatmapImageType.Map1);
        }
        #endregion

        #region Zone2 Image
        /// <summary>
        /// Attached command for Zone2Image  
        /// </summary>
        private ICommand _attachZone2ImageCommand;
        public ICommand AttachZone2ImageCommand
        {
            get
            {
                return _attachZone2ImageCommand ?? (_attachZone2ImageCommand = new DelegateCommand(AttachZone2ImageAction));
            }
        }
        /// <summary>
        /// Attached command for Zone 2 Image  
        /// </summary>
        void AttachZone2ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map2);

        }


        #endregion

        #region Zone 2 Delete Image
        /// <summary>
        /// Delete Image Command
        /// </summary>
        private ICommand _deleteZone2ImageCommand;
        public ICommand DeleteZone2ImageCommand
        {
            get
            {
                return _deleteZone2ImageCommand ?? (_deleteZone2ImageCommand = new DelegateCommand(DeleteZone2ImageAction));
            }
        }
        /// <summary>
        /// Action for removing image
        /// </summary>
        void DeleteZone2ImageAction()
        {
            // Only a Yes answer clears zone 2, which resets FileReferenceID2 through the setter.
            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                Zone2ImagePath = "";
            }

        }


        #endregion

        private string _Zone2ImagePath;
        /// <summary>
        /// Image path for field/plant stand map  
        /// </summary>
        public string Zone2ImagePath
        {
            get
            {
                return _Zone2ImagePath;
            }
            set
            {
                _Zone2ImagePath = value;
                RaisePropertyChanged(nameof(Zone2ImagePath));
                // Follows the same persistence rules as Zone1ImagePath, applied to
                // FileReferenceID2.
                if (_Zone2ImagePath != "")
                {

                    Guid filereferenceID = Guid.Empty;

                    filereferenceID = GetFileReferenceID(_Zone2ImagePath);

                    if (this.bayMap.FileReferenceID2 != filereferenceID)
                    {
                        this.bayMap.FileReferenceID2 = filereferenceID;
                        this.bayMap.Save();
                    }

                }
                else
                {
                    if (this.bayMap.FileReferenceID2 != Guid.Empty)
                    {
                        this.bayMap.FileReferenceID2 = Guid.Empty;
                        this.bayMap.Save();
                    }
                }
                Zone2ImageIsAttached = _Zone2ImagePath != "";
            }
        }
        private bool _Zone2ImageIsAttached;
        /// <summary>
        /// Return true if Field/Planting stand map is attached.
        /// </summary>
        public bool Zone2ImageIsAttached
        {
            get
            {
                return _Zone2ImageIsAttached;
            }
            set
            {
                SetProperty(ref _Zone2ImageIsAttached, value, () => Zone2ImageIsAttached);
            }
        }
        private bool _ShowZone2ImagePopup;
        /// <summary>
        /// Toggle Show Image in popup window
        /// </summary>
        public bool ShowZone2ImagePopup
        {
            get
            {
                return _ShowZone2ImagePopup;
            }
            set
            {
                SetProperty(ref _ShowZone2ImagePopup, value, () => ShowZone2ImagePopup);
            }
        }
        #region Show Image Popup To Zoon 2
        /// <summary>
        /// Command for show map popup
        /// </summary>
        private ICommand _ShowZone2ImagePopupCommand;
        public ICommand ShowZone2ImagePopupCommand
        {
            get
            {
                return _ShowZone2ImagePopupCommand ?? (_ShowZone2ImagePopupCommand = new DelegateCommand(ToggleShowZone2ImagePopup));
            }
        }
        /// <summary>
        /// Toggle to show popup map
        /// </summary>
        void ToggleShowZone2ImagePopup()
        {
            ShowZone2ImagePopup = !ShowZone2ImagePopup;
        }
        #endregion
        #region Paste Command
        /// <summary>
        /// Paste Image Command
        /// </summary>
        private ICommand _pasteZone2ImageCommand;
        public ICommand PasteZone2ImageCommand
        {
            get
            {
                return _pasteZone2ImageCommand ?? (_pasteZone2ImageCommand = new DelegateCommand(PasteZone2ImageAction));
            }
        }

        /// <summary>
        /// Paste image action
        /// </summary>
        void PasteZone2ImageAction()
        {
            PasteImageAction(SwatmapImageType.Map2);
        }
        #endregion

        #region Zone3 Image

        /// <summary>
        /// Attached command for Zone3Image  
        /// </summary>
        private ICommand _attachZone3ImageCommand;
        public ICommand AttachZone3ImageCommand
        {
            get
            {
                return _attachZone3ImageCommand ?? (_attachZone3ImageCommand = new DelegateCommand(AttachZone3ImageAction));
            }
        }
        /// <summary>
        /// Attached command for Zone 3 Image  
        /// </summary>
        void AttachZone3ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map3);
        }
        /// <summary>
        /// Delete Image Command
        /// </summary>
        private ICommand _deleteZone3ImageCommand;
        public ICommand DeleteZone3ImageCommand
        {
            get
            {
                return _deleteZone3ImageCommand ?? (_deleteZone3ImageCommand = new DelegateCommand(DeleteZone3ImageAction));
            }
        }
        /// <summary>
        /// Action for removing image
        /// </summary>
        void DeleteZone3ImageAction()
        {
            // Only a Yes answer clears zone 3, which resets FileReferenceID3 through the setter.
            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                Zone3ImagePath = "";
            }
        }


        #endregion

        private string _Zone3ImagePath;
        /// <summary>
        /// Image path for field/plant stand map 
        /// </summary>
        public string Zone3ImagePath
        {
            get
            {
                return _Zone3ImagePath;
            }
            set
            {
                _Zone3ImagePath = value;
                RaisePropertyChanged(nameof(Zone3ImagePath));
                // Follows the same persistence rules as Zone1ImagePath, applied to
                // FileReferenceID3.
                if ( _Zone3ImagePath != "")
                {
                    Guid filereferenceID = Guid.Empty;

                    filereferenceID = GetFileReferenceID(_Zone3ImagePath);

                    if (this.bayMap.FileReferenceID3 != filereferenceID)
                    {
                        this.bayMap.FileReferenceID3 = filereferenceID;
                        this.bayMap.Save();
                    }

                }
                else
                {
                    if (this.bayMap.FileReferenceID3 != Guid.Empty)
                    {
                        this.bayMap.FileReferenceID3 = Guid.Empty;
                        this.bayMap.Save();
                    }

                }
                Zone3ImageIsAttached = _Zone3ImagePath != "";
            }
        }
        private bool _Zone3ImageIsAttached;
        /// <summary>
        /// Return true if Field/Planting stand map is attached.
        /// </summary>
        public bool Zone3ImageIsAttached
        {
            get
            {
                return _Zone3ImageIsAttached;
            }
            set
            {
                SetProperty(ref _Zone3ImageIsAttached, value, () => Zone3ImageIsAttached);
            }
        }
        private bool _ShowZone3ImagePopup;
        /// <summary>
        /// Toggle Show Image in popup window
        /// </summary>
        public bool ShowZone3ImagePopup
        {
            get
            {
                return _ShowZone3ImagePopup;
            }
            set
            {
                SetProperty(ref _ShowZone3ImagePopup, value, () => ShowZone3ImagePopup);
            }
        }
        #region Show Image Popup To Zoon 3
        /// <summary>
        /// Command for show map popup
        /// </summary>
        private ICommand _ShowZone3ImagePopupCommand;
        public ICommand ShowZone3ImagePopupCommand
        {
            get
            {
                return _ShowZone3ImagePopupCommand ?? (_ShowZone3ImagePopupCommand = new DelegateCommand(ToggleShowZone3ImagePopup));
            }
        }
        /// <summary>
        /// Toggle to show popup map
        /// </summary>
        void ToggleShowZone3ImagePopup()
        {
            ShowZone3ImagePopup = !ShowZone3ImagePopup;
        }
        #endregion
        #region Paste Command
        /// <summary>
        /// Paste Image Command
        /// </summary>
        private ICommand _pasteZone3ImageCommand;
        public ICommand PasteZone3ImageCommand
        {
            get
            {
                return _pasteZone3ImageCommand ?? (_pasteZone3ImageCommand = new DelegateCommand(PasteZone3ImageAction));
            }
        }

        /// <summary>
        /// Paste image action
        /// </summary>
        void PasteZone3ImageAction()
        {
            PasteImageAction(SwatmapImageType.Map3);
        }
        #endregion

        private string _Notes;

        public string Notes
        {
            get { return _Notes; }
            // Every change is persisted, but the record is updated and saved only when the text
            // differs from bayMap.Notes, so assigning the loaded value again does no Save. bayMap
            // must already be set.
            set
            {
                _Notes = value;
                OnPropertyChanged(nameof(Notes));
                if (bayMap.Notes != this._Notes)
                {
                    bayMap.Notes = this._Notes;
                    bayMap.Save();
                }
            }
        }
        private bool _ShowNotesPopup;

        public bool ShowNotesPopup
        {
            get { return _ShowNotesPopup; }
            set { SetProperty(ref  _ShowNotesPopup, value, () => ShowNotesPopup); }
        }
        /// <summary>
        /// Command for show map popup
        /// </summary>
        private ICommand _ShowNotesPopupCommand;
        public ICommand ShowNotesPopupCommand
        {
            get
            {
                return _ShowNotesPopupCommand ?? (_ShowNotesPopupCommand = new DelegateCommand(ToggleShowNotesPopup));
            }
        }
        /// <summary>
        /// Toggle to show popup map
        /// </summary>
        void ToggleShowNotesPopup()
        {
            ShowNotesPopup = !ShowNotesPopup;
        }
        /// <summary>
        /// Creates a file reference record for a file that exists and returns its ID, or returns
        /// Guid.Empty if nothing is found at the path. All three zones use it, whatever the
        /// parameter is called. The database info comes from App.NavigationState, so App must have
        /// been set by SetBayMap.
        /// </summary>
        private Guid GetFileReferenceID(string Zone1ImagePath)
        {
            Guid filereferenceID = Guid.Empty;

            DBInfo dBInfo = App.NavigationState.dbinfo;
            string fullFileName = Zone1ImagePath;

            //make sure file exists
            FileInfo fileInfo = new FileInfo(fullFileName);
            if (fileInfo.Exists)
            {
                //create fileservice file reference record
                FileReference fileReference = _fileReferenceManager2.CreateFromBitmapLimitSizeAndDimensions(dBInfo, fullFileName, fileInfo.Length,
                    500000L,
                    1000L,
                    2000L);
                filereferenceID = fileReference.FileReferenceID;


            }
            return filereferenceID;
        }


    }
}
