/*
 * Backs an editor tab for one bay map record: a date, three map captions, three zone images and
 * notes, plus a delete command. SetBayMapObservation must run first. It binds the record, farm and
 * planting and fills backing fields directly, so loading raises change notifications without
 * writing anything back. After that, the date, caption, zone image and notes setters each reload
 * the record, compare the new value with what is stored and call Save only when it differs, so
 * each edit persists at once with no separate save step. Attaching an image goes through a file
 * dialog, turns .shp and .kmz files into JPEGs in a daily temp folder, and assigns the resulting
 * path to a zone property whose setter stores the image as a file reference.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using System.Windows;
using System.IO;
using Microsoft.Win32;
using CropRecordsWPF;
using CropRecordsPCL;
using System.Linq.Expressions;

namespace DalbeZo.Views.BayMaps.BayMapObservationEditor
{
    [SRDITransient]
    public class BayMapObservationEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Turns shapefiles and KMZ files into JPEG images for convertSHPTOJPG and convertKMZTOJPG.
        /// </summary>
        CropRecordsPCL.GIS.CRGIS_ToJpgConverters crgisToJpgConverters;

        /// <summary>
        /// Supplies UserDBInfo, which gives both the daily temp directory for converted images and
        /// the database info used when building file references.
        /// </summary>
        CRDataContext dataContext;
        /// <summary>
        /// Creates size-limited file references from image files in GetFileReferenceID.
        /// </summary>
        FileReference_Manager2 FileRef_Manager2;

        /// <summary>
        /// A fresh command is built on each read. It relies on SetBayMapObservation having bound
        /// the record.
        /// </summary>
        public ICommand DeleteCommand {
            get {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                    // Only a Yes answer deletes the record and closes the tab; any other answer
                    // leaves everything unchanged.
                    if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        bayMapObservation.Delete();
                        CloseTab();
                    }
                });
            }
        }
        /// <summary>
        /// Filled from the planting's field in SetBayMapObservation, not from the separate field
        /// argument.
        /// </summary>
        public string FieldName { get; set; }
        private Field _field;
        /// <summary>
        /// Full name of the record's farm contact, or an empty string when the contact or its
        /// person is missing.
        /// </summary>
        public string CreatedBy { get; set; }
        private CropPlanting _cropPlanting;
        /// <summary>
        /// The record being edited. It is null until SetBayMapObservation runs, and each persisting
        /// setter checks it, so edits made before then only update the view.
        /// </summary>
        private BayMap bayMapObservation;
        /// <summary>
        /// Used to convert between the UTC ticks stored on the record and the farm-local date shown
        /// in the editor.
        /// </summary>
        Farm_Desktop farm;

        /// <summary>
        /// Caption for the notes button: "Edit" when notes are non-empty, "Add" otherwise. The
        /// Notes setter and SetBayMapObservation keep it in step.
        /// </summary>
        private string buttonText;
        public string ButtonText
        {
            get { return buttonText; }
            set
            {
                buttonText = value;
                this.OnPropertyChanged("ButtonText");
            }
        }

        /// <summary>
        /// Farm-local date shown in the editor; the record keeps it as UTC ticks in
        /// DateCreatedTicks.
        /// </summary>
        private DateTime _ObservationDate;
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
                if (bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    // The record is reloaded first so the comparison is made against what is
                    // stored, and Save runs only when the value really differs. The displayed
                    // farm-local date is converted back to UTC ticks before it is stored.
                    long utcTicks = CropRecordsPCL.Models.IFarm_Manager.FarmLocalTimeToUtc(this.ObservationDate, farm).Ticks;
                    if (bayMapObservation.DateCreatedTicks != utcTicks)
                    {
                        bayMapObservation.DateCreatedTicks = utcTicks;
                        bayMapObservation.Save();
                    }
                }
            }
        }


        /// <summary>
        /// Backing field for MapCaption1, written directly during loading so that no save is
        /// triggered.
        /// </summary>
        private string mapcaption1;
               
        /// <summary>
        /// Commands are created lazily and cached, so bindings keep getting the same instance.
        /// </summary>
        private ICommand _attachZone1ImageCommand;
        private ICommand _ShowZone1ImagePopupCommand;

        /// <summary>
        /// Starts with the current local date, empty image paths and empty notes, so bindings show
        /// empty text rather than null until a record is loaded.
        /// </summary>
        public BayMapObservationEditorViewModel(CropRecordsPCL.GIS.CRGIS_ToJpgConverters crgisToJpgConverters, CRDataContext dataContext, IServiceProvider serviceProvider, FileReference_Manager2 fileReferenceManager2)
        {
            this.crgisToJpgConverters = crgisToJpgConverters;
            this.dataContext = dataContext;
            this.FileRef_Manager2 = fileReferenceManager2;
            this._ObservationDate = DateTime.Now;
            this._Zone1ImagePath = "";
            this._Zone2ImagePath = "";
            this._Zone3ImagePath = "";
            this._Notes = "";
        }

        /// <summary>
        /// Tells the view model base which WPF view displays this model.
        /// </summary>
        public override System.Type WPFViewType()
        {
            return typeof(BayMapObservationEditorView);
        }

        /// <summary>
        /// Binds the editor to one record and loads its values. Backing fields are assigned
        /// directly and notifications raised by hand, so the persisting setters do not run and
        /// nothing is saved while loading. Each zone path is resolved from its stored file
        /// reference ID. Call this before the delete command or any edit is used, since those need
        /// the record and the farm.
        /// </summary>
        public void SetBayMapObservation(CropRecordsApp app, Farm_Desktop farm, Field field, CropPlanting cropPlanting, BayMap bayMapObservation)
        {
            this.App = app;
            this.bayMapObservation = bayMapObservation;
            this.farm = farm;
            this._field = field;
            this._cropPlanting = cropPlanting;
            this.FieldName = cropPlanting.Field.FieldName;
            this.CreatedBy = bayMapObservation.FarmContact?.Contact?.FullName ?? "";
            // DateTimeKind.Utc marks the stored ticks as UTC before they are shifted to farm-local
            // time; writing the backing field keeps the setter from converting back and saving.
            this._ObservationDate = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(new DateTime(bayMapObservation.DateCreatedTicks, DateTimeKind.Utc), farm);
            this.RaisePropertyChanged("ObservationDate");
            this.mapcaption1 = bayMapObservation.MapCaption1;
            this.RaisePropertyChanged("MapCaption1");
            this.mapcaption2 = bayMapObservation.MapCaption2;
            this.RaisePropertyChanged("MapCaption2");
            this.mapcaption3 = bayMapObservation.MapCaption3;
            this.RaisePropertyChanged("MapCaption3");
            this._Zone1ImagePath = GetFileReferencePath(bayMapObservation.FileReferenceID1);
            this.RaisePropertyChanged("Zone1ImagePath");
            this._Zone2ImagePath = GetFileReferencePath(bayMapObservation.FileReferenceID2);
            this.RaisePropertyChanged("Zone2ImagePath");
            this._Zone3ImagePath = GetFileReferencePath(bayMapObservation.FileReferenceID3);
            this.RaisePropertyChanged("Zone3ImagePath");
            this._Notes = bayMapObservation.Notes;
            this.RaisePropertyChanged("Notes");            
            // Goes through the ButtonText property so its change notification is raised.
            this.ButtonText = this.Notes != "" ? "Edit" : "Add";
            this.HeaderText = "BayMap";
        }

        /// <summary>
        /// Resolves a stored file reference ID to a local path. It builds a FileReference carrying
        /// only the user database info and the ID, then asks FileReference_Manager for that
        /// reference's local file path.
        /// </summary>
        private string GetFileReferencePath(Guid filerefenceID)
        {
            FileReference fileref = new FileReference(this.dataContext.UserDBInfo);
            fileref.FileReferenceID = filerefenceID;
            string path = FileReference_Manager.GetLocalFilePath(fileref);
            return path;
        }

        /// <summary>
        /// Lets the user pick a file and attaches it to one zone. The lowercased extension without
        /// its dot chooses the handling: "shp" and "kmz" are converted to a JPEG named by a new
        /// GUID in the daily temp directory, the four raster types are used as they are, and
        /// anything else gets a warning. Assigning the zone path property is what saves the image
        /// to the record. Any type other than Map1 or Map2 falls to the zone 3 branch.
        /// </summary>
        private void AttachImageAction(SwatmapImageType swatMapImageType)
        {

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png;*.shp;*.kmz|All Files(*.*)|*.*";
            ofd.FileName = "";


            // ShowDialog returns a nullable bool; a cancelled dialog gives false and the method
            // does nothing.
            if (ofd.ShowDialog() == true)
            {

                string path = ofd.FileName;
                FileInfo fi = new FileInfo(path);

                // A chosen file that no longer exists is ignored without a message.
                if (fi.Exists)
                {

                    string graphicsFileName = "";
                    // For example, "Field.SHP" gives ".SHP", then ".shp", then "shp".
                    string filetype = fi.Extension.ToLower().Replace(".", "");

                    if (swatMapImageType == SwatmapImageType.Map1)
                    {

                        // A failed conversion returns an empty path, and the zone path setter
                        // skips saving when it receives an empty path.
                        if (filetype == "shp")
                        {
                            string temp_filename = Guid.NewGuid().ToString() + ".jpg";
                            // A new GUID per conversion keeps repeated attachments from
                            // overwriting each other's JPEG in the shared temp directory.
                            string temp_directory = dataContext.UserDBInfo.TempDirectoryDaily;
                            graphicsFileName = convertSHPTOJPG(path, temp_filename, temp_directory);
                            this.Map1ImageIsAttached = true;
                            this.Zone1ImagePath = graphicsFileName;
                        }
                        else if (filetype == "kmz")
                        {
                            string temp_filename = Guid.NewGuid().ToString() + ".jpg";
                            string temp_directory = dataContext.UserDBInfo.TempDirectoryDaily;
                            graphicsFileName = convertKMZTOJPG(path, temp_filename, temp_directory);
                            this.Map1ImageIsAttached = true;
                            this.Zone1ImagePath = graphicsFileName;
                        }
                        else if (filetype == "jpg" || filetype == "png" || filetype == "bmp" || filetype == "jpeg")
                        {
                            this.Map1ImageIsAttached = true;
                            this.Zone1ImagePath = path;
                        }
                        else
                        {
                            MessageBox.Show("Not a regular file", "File attachment warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else if (swatMapImageType == SwatmapImageType.Map2)
                    {

                        if (filetype == "shp")
                        {
                            string temp_filename = Guid.NewGuid().ToString() + ".jpg";
                            string temp_directory = dataContext.UserDBInfo.TempDirectoryDaily;
                            graphicsFileName = convertSHPTOJPG(path, temp_filename, temp_directory);
                            this.Map2ImageIsAttached = true;
                            this.Zone2ImagePath = graphicsFileName;
                        }
                        else if (filetype == "kmz")
                        {
                            string temp_filename = Guid.NewGuid().ToString() + ".jpg";
                            string temp_directory = dataContext.UserDBInfo.TempDirectoryDaily;
                            graphicsFileName = convertKMZTOJPG(path, temp_filename, temp_directory);
                            this.Map2ImageIsAttached = true;
                            this.Zone2ImagePath = graphicsFileName;
                        }
                        else if (filetype == "jpg" || filetype == "png" || filetype == "bmp" || filetype == "jpeg")
                        {
                            this.Map2ImageIsAttached = true;
                            this.Zone2ImagePath = path;
                        }
                        else
                        {
                            MessageBox.Show("Not a regular file", "File attachment warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {

                        if (filetype == "shp")
                        {
                            string temp_filename = Guid.NewGuid().ToString() + ".jpg";
                            string temp_directory = dataContext.UserDBInfo.TempDirectoryDaily;
                            graphicsFileName = convertSHPTOJPG(path, temp_filename, temp_directory);
                            this.Map3ImageIsAttached = true;
                            this.Zone3ImagePath = graphicsFileName;
                        }
                        else if (filetype == "kmz")
                        {
                            string temp_filename = Guid.NewGuid().ToString() + ".jpg";
                            string temp_directory = dataContext.UserDBInfo.TempDirectoryDaily;
                            graphicsFileName = convertKMZTOJPG(path, temp_filename, temp_directory);
                            this.Map3ImageIsAttached = true;
                            this.Zone3ImagePath = graphicsFileName;
                        }
                        else if (filetype == "jpg" || filetype == "png" || filetype == "bmp" || filetype == "jpeg")
                        {
                            this.Map3ImageIsAttached = true;
                            this.Zone3ImagePath = path;
                        }
                        else
                        {
                            MessageBox.Show("Not a regular file", "File attachment warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the temp directory if needed, writes a JPEG of the shapefile to tempDirectory
        /// combined with tempFileName, and returns that path. It returns an empty string when the
        /// converter reports failure.
        /// </summary>
        private string convertSHPTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            string graphicsFileName = "";
            if (!System.IO.Directory.Exists(tempDirectory))
            {
                System.IO.Directory.CreateDirectory(tempDirectory);
            }
            string temp_path = System.IO.Path.Combine(tempDirectory, tempFileName);
            bool success = crgisToJpgConverters.SHP_to_JPG(filename, temp_path);
            if (success == true)
            {
                graphicsFileName = temp_path;
            }
            return graphicsFileName;
        }

        /// <summary>
        /// Same steps as convertSHPTOJPG, using the KMZ converter.
        /// </summary>
        private string convertKMZTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            string graphicsFileName = "";
            if (!System.IO.Directory.Exists(tempDirectory))
            {
                System.IO.Directory.CreateDirectory(tempDirectory);
            }
            string temp_path = System.IO.Path.Combine(tempDirectory, tempFileName);
            bool success = crgisToJpgConverters.KMZ_to_JPG(filename, temp_path);
            if (success == true)
            {
                graphicsFileName = temp_path;
            }
            return graphicsFileName;
        }

        /// <summary>
        /// Each assignment updates the view first. Once a record is bound, the setter reloads it so
        /// the comparison is made against stored data, and it saves only when the caption has
        /// changed.
        /// </summary>
        public string MapCaption1
        {
            get
            {
                return this.mapcaption1;
            }
            set
            {
                mapcaption1 = value;
                OnPropertyChanged("MapCaption1");

                if (bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    if (bayMapObservation.MapCaption1 != mapcaption1)
                    {
                        bayMapObservation.MapCaption1 = mapcaption1;
                        bayMapObservation.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Runs AttachImageAction for zone 1.
        /// </summary>
        public ICommand AttachZone1ImageCommand
        {
            get
            {
                return _attachZone1ImageCommand ?? (_attachZone1ImageCommand = new CropRecordsWPF.DelegateCommand(AttachZone1ImageAction));
            }
        }

        private void AttachZone1ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map1);
        }

  
        /// <summary>
        /// Flips ShowZone1ImagePopup each time it runs.
        /// </summary>
        public ICommand ShowZone1ImagePopupCommand
        {
            get { return _ShowZone1ImagePopupCommand ?? (_ShowZone1ImagePopupCommand = new CropRecordsWPF.DelegateCommand(ToggleShowZone1ImagePopup)); }
        }

        private void ToggleShowZone1ImagePopup()
        {
            this.ShowZone1ImagePopup = !this.ShowZone1ImagePopup;
        }

        private string _Zone1ImagePath;
        /// <summary>
        /// A non-empty path on a bound record is turned into a file reference, and FileReferenceID1
        /// is saved if the ID differs. A path to a missing file yields Guid.Empty, which then
        /// replaces the stored ID. An empty path changes only the display.
        /// </summary>
        public string Zone1ImagePath
        {
            get { return _Zone1ImagePath; }
            set
            {
                _Zone1ImagePath = value;
                this.RaisePropertyChanged("Zone1ImagePath");
                if (_Zone1ImagePath != "" && bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    Guid fileref = GetFileReferenceID(_Zone1ImagePath);
                    if (bayMapObservation.FileReferenceID1 != fileref)
                    {
                        bayMapObservation.FileReferenceID1 = fileref;
                        bayMapObservation.Save();
                    }
                }
            }
        }

        private bool _Zone1IImageIsAttached;
        public bool Zone1ImageIsAttached
        {
            get { return _Zone1IImageIsAttached; }
            set { SetProperty(ref _Zone1IImageIsAttached, value, () => Zone1ImageIsAttached); }
        }


        private bool _ShowZone1ImagePopup;
        public bool ShowZone1ImagePopup
        {
            get { return _ShowZone1ImagePopup; }
            set { SetProperty(ref _ShowZone1ImagePopup, value, () => ShowZone1ImagePopup); }
        }

        /// <summary>
        /// Set true by AttachImageAction for zone 1 on any accepted file type: shp, kmz or one of
        /// the four raster extensions.
        /// </summary>
        private bool _Map1ImageIsAttached;
        public bool Map1ImageIsAttached
        {
            get { return _Map1ImageIsAttached; }
            set { SetProperty(ref _Map1ImageIsAttached, value, () => Map1ImageIsAttached); }
        }

        private string mapcaption2;
        /// <summary>
        /// Uses the same reload, compare and save steps as MapCaption1, applied to MapCaption2.
        /// </summary>
        public string MapCaption2
        {
            get
            {
                return this.mapcaption2;
            }
            set
            {
                mapcaption2 = value;
                OnPropertyChanged("MapCaption2");

                if (bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    if (bayMapObservation.MapCaption2 != mapcaption2)
                    {
                        bayMapObservation.MapCaption2 = mapcaption2;
                        bayMapObservation.Save();
                    }
                }
            }
        }


        private ICommand _attachZone2ImageCommand;
        /// <summary>
        /// Runs AttachImageAction for zone 2.
        /// </summary>
        public ICommand AttachZone2ImageCommand
        {
            get
            {
                return _attachZone2ImageCommand ?? (_attachZone2ImageCommand = new CropRecordsWPF.DelegateCommand(AttachZone2ImageAction));
            }
        }

        private void AttachZone2ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map2);
        }


        private string _Zone2ImagePath;
        /// <summary>
        /// Zone 2 counterpart of Zone1ImagePath; it saves FileReferenceID2 and has the same
        /// empty-path and missing-file behaviour.
        /// </summary>
        public string Zone2ImagePath
        {
            get { return _Zone2ImagePath; }
            set
            {
                _Zone2ImagePath = value;
                this.RaisePropertyChanged("Zone2ImagePath");
                if (_Zone2ImagePath != "" && bayMapObservation!=null)
                {
                    bayMapObservation.Reload();
                    Guid fileref = GetFileReferenceID(_Zone2ImagePath);
                    if (bayMapObservation.FileReferenceID2 != fileref)
                    {
                        bayMapObservation.FileReferenceID2 = fileref;
                        bayMapObservation.Save();
                    }
                }
            }
        }

        private bool _Map2IImageIsAttached;
        public bool Map2ImageIsAttached
        {
            get { return _Map2IImageIsAttached; }
            set { SetProperty(ref _Map2IImageIsAttached, value, () => Map2ImageIsAttached); }
        }

        private bool _ShowZone2ImagePopup;
        public bool ShowZone2ImagePopup
        {
            get { return _ShowZone2ImagePopup; }
            set { SetProperty(ref _ShowZone2ImagePopup, value, () => ShowZone2ImagePopup); }
        }

        private ICommand _ShowZone2ImagePopupCommand;
        /// <summary>
        /// Flips ShowZone2ImagePopup each time it runs.
        /// </summary>
        public ICommand ShowZone2ImagePopupCommand
        {
            get { return _ShowZone2ImagePopupCommand ?? (_ShowZone2ImagePopupCommand = new CropRecordsWPF.DelegateCommand(ToggleShowZone2ImagePopup)); }
        }

        private void ToggleShowZone2ImagePopup()
        {
            this.ShowZone2ImagePopup = !this.ShowZone2ImagePopup;
        }

        private string mapcaption3;
        /// <summary>
        /// Uses the same reload, compare and save steps as MapCaption1, applied to MapCaption3.
        /// </summary>
        public string MapCaption3
        {
            get
            {
                return this.mapcaption3;
            }
            set
            {

                mapcaption3 = value;
                OnPropertyChanged("MapCaption3");

                if (bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    if (bayMapObservation.MapCaption3 != mapcaption3)
                    {
                        bayMapObservation.MapCaption3 = mapcaption3;
                        bayMapObservation.Save();
                    }
                }
            }
        }

        private ICommand _attachZone3ImageCommand;
        /// <summary>
        /// Runs AttachImageAction for zone 3.
        /// </summary>
        public ICommand AttachZone3ImageCommand
        {
            get
            {
                return _attachZone3ImageCommand ?? (_attachZone3ImageCommand = new CropRecordsWPF.DelegateCommand(AttachZone3ImageAction));
            }
        }

        private void AttachZone3ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map3);
        }


        private string _Zone3ImagePath;
        /// <summary>
        /// Zone 3 counterpart of Zone1ImagePath; it saves FileReferenceID3 and has the same
        /// empty-path and missing-file behaviour.
        /// </summary>
        public string Zone3ImagePath
        {
            get { return _Zone3ImagePath; }
            set
            {
                _Zone3ImagePath = value;
                this.RaisePropertyChanged("Zone3ImagePath");
                if (_Zone3ImagePath != "" && bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    Guid fileref = GetFileReferenceID(_Zone3ImagePath);
                    if (bayMapObservation.FileReferenceID3 != fileref)
                    {
                        bayMapObservation.FileReferenceID3 = fileref;
                        bayMapObservation.Save();
                    }
                }
            }
        }

        private bool _Map3IImageIsAttached;
        public bool Map3ImageIsAttached
        {
            get { return _Map3IImageIsAttached; }
            set { SetProperty(ref _Map3IImageIsAttached, value, () => Map3ImageIsAttached); }
        }

        private bool _ShowZone3ImagePopup;
        public bool ShowZone3ImagePopup
        {
            get { return _ShowZone3ImagePopup; }
            set { SetProperty(ref _ShowZone3ImagePopup, value, () => ShowZone3ImagePopup); }
        }

        private ICommand _ShowZone3ImagePopupCommand;
        /// <summary>
        /// Flips ShowZone3ImagePopup each time it runs.
        /// </summary>
        public ICommand ShowZone3ImagePopupCommand
        {
            get { return _ShowZone3ImagePopupCommand ?? (_ShowZone3ImagePopupCommand = new CropRecordsWPF.DelegateCommand(ToggleShowZone3ImagePopup)); }
        }

        private void ToggleShowZone3ImagePopup()
        {
            this.ShowZone3ImagePopup = !this.ShowZone3ImagePopup;
        }



        private string _Notes;
        /// <summary>
        /// Updates ButtonText before persisting, so the caption follows the text even when no
        /// record is bound. The save needs a bound record and runs only when the reloaded notes
        /// differ from the new value.
        /// </summary>
        public string Notes
        {
            get { return _Notes; }
            set
            {
                _Notes = value;
                OnPropertyChanged("Notes");
                if (this.Notes != "")
                {
                    this.ButtonText = "Edit";
                }
                else
                {
                    this.ButtonText = "Add";
                }

                if (bayMapObservation != null)
                {
                    bayMapObservation.Reload();
                    if (bayMapObservation.Notes != _Notes)
                    {
                        bayMapObservation.Notes = _Notes;
                        bayMapObservation.Save();
                    }
                }
            }
        }


        private bool _ShowNotesPopup;
        public bool ShowNotesPopup
        {
            get { return _ShowNotesPopup; }
            set { SetProperty(ref _ShowNotesPopup, value, () => ShowNotesPopup); }
        }

        private ICommand _ShowNotesPopupCommand;
        /// <summary>
        /// Flips ShowNotesPopup each time it runs.
        /// </summary>
        public ICommand ShowNotesPopupCommand
        {
            get { return _ShowNotesPopupCommand ?? (_ShowNotesPopupCommand = new CropRecordsWPF.DelegateCommand(ToggleShowNotesPopup)); }
        }

        private void ToggleShowNotesPopup()
        {
            this.ShowNotesPopup = !this.ShowNotesPopup;
        }

        /// <summary>
        /// Turns an image path into a file reference ID and is called by all three zone path
        /// setters. An existing file is passed to FileRef_Manager2 with its length, a 500000-byte
        /// size limit and the values 1000 and 2000, and the new reference's ID is returned. A
        /// missing file returns Guid.Empty.
        /// </summary>
        private Guid GetFileReferenceID(string Zone1ImagePath)
        {
            Guid fileref = Guid.Empty;
            FileInfo f = new FileInfo(Zone1ImagePath);
            if (f.Exists == true)
            {
                long maximumSizeInBytes = 500000;
                var fileref_temp = FileRef_Manager2.CreateFromBitmapLimitSizeAndDimensions(dataContext.UserDBInfo, Zone1ImagePath, f.Length, maximumSizeInBytes, 1000, 2000);
                fileref = fileref_temp.FileReferenceID;

            }

            return fileref;
        }

    }
}
