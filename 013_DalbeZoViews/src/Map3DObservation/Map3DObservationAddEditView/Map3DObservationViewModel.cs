/*
 * Backs a view for one Map3D record and writes each edit straight back to that record. SetMap3D
 * must run first. It stores the app and the record, fills the backing fields without saving, and
 * raises change notifications so the view shows the loaded values. After that, the NorthDirection,
 * ObservationDate, Notes and image path setters compare the new value with the record and call
 * map3D.Save only when it differs. Nine image slots share one path: an attach, paste or delete
 * command produces a path, SaveImage routes it to that slot's path setter, and the setter imports
 * the file through GetFileReferenceID and stores the returned ID. Shapefile and KMZ picks are
 * first rendered to a JPG in a temporary directory.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsWPF;
using Microsoft.Win32;
using NetTopologySuite.Geometries;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;



namespace DalbeZo.Views.Map3DObservation.Map3DObservationAddEditView
{
    /// <summary>
    /// Holds one Map3D at a time in the map3D field. Calling SetMap3D again with another record
    /// overwrites every shown value, and later edits then go to the new record.
    /// </summary>
    [SRDITransient]
    public class Map3DObservationViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by convertSHPTOJPG and convertKMZTOJPG to render GIS files into JPG images
        /// before they are attached to a slot.
        /// </summary>
        private readonly CropRecordsPCL.GIS.CRGIS_ToJpgConverters _CRGIS_ToJpgConverters;

        /// <summary>
        /// Read only in PasteImageAction, where its UserDBInfo supplies the temp directory for
        /// pasted images.
        /// </summary>
        private readonly CRDataContext _dataContext;

        /// <summary>
        /// Performs the import in GetFileReferenceID that turns a local image path into a stored
        /// file reference whose ID the slot setters save on map3D.
        /// </summary>
        private readonly CropRecordsClientDB.FileReference_Manager2 _fileReference_Manager2;

        /// <summary>
        /// Null from construction until SetMap3D assigns it. The NorthDirection, ObservationDate,
        /// Notes and slot path setters all dereference it, so setting any of them before SetMap3D
        /// throws a NullReferenceException.
        /// </summary>
        public CropRecordsClientDB.Map3D map3D;

        private string _createdBy;

        /// <summary>
        /// After SetMap3D it holds one of "Top", "Right", "Bottom" or "Left". A binding can write
        /// other strings, which the setter keeps but does not turn into a direction.
        /// </summary>
        private string _northDirection;

        /// <summary>
        /// Starts every string field at "" so the path != "" checks see no image and the text
        /// fields show empty before SetMap3D runs. Only the converters, data context and file
        /// reference manager are kept in fields.
        /// </summary>
        public Map3DObservationViewModel(CropRecordsPCL.GIS.CRGIS_ToJpgConverters crgisToJpgConverters, IServiceProvider serviceProvider, CRDataContext dataContext, CropRecordsClientDB.FileReference_Manager2 fileReferenceManager2) 
        {
            _CRGIS_ToJpgConverters = crgisToJpgConverters;
            _dataContext = dataContext;
            _fileReference_Manager2 = fileReferenceManager2;

            _createdBy = "";
            _northDirection = "";
            // Defaults to the current local time. SetMap3D replaces it with the record's stored
            // date.
            _observationDate = DateTime.Now;
            _Zone1ImagePath = "";
            _Zone2ImagePath = "";
            _Zone2LegendImagePath = "";
            _Zone3ImagePath = "";
            _Zone4ImagePath = "";
            _Zone4LegendImagePath = "";
            _Zone4LegendbImagePath = "";
            _Zone5ImagePath = "";
            _Zone6ImagePath = "";
            _notes = "";

        }
        /// <summary>
        /// Returns the view type that is paired with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(Map3DObservationView);
        }

        /// <summary>
        /// Filled from the crop planting's field in SetMap3D. It is a plain auto-property and
        /// raises no change notification.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Display only: unlike the other text setters it never writes to map3D, so a change here
        /// is not stored.
        /// </summary>
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                _createdBy = value;
                RaisePropertyChanged("CreatedBy"); //trigger INotifyPropertyChanged to update the UI with the new value
            }
        }

        /// <summary>
        /// Maps the chosen side to degrees and saves: "Top" is 0, "Right" is 90, "Bottom" is 180
        /// and "Left" is 270. The setter raises no change notification. Any other string is kept in
        /// the field but leaves the degree value as it was, so nothing is saved.
        /// </summary>
        public string NorthDirection
        {
            get { return _northDirection; }
            set
            {
                _northDirection = value;
                // Starting from the stored value means an unrecognized string ends with
                // newDirection equal to map3D.Direction, which skips the save below.
                int newDirection = map3D.Direction;

                if (_northDirection == "Top")
                {
                    newDirection = 0;
                }
                else if (_northDirection == "Right")
                {
                     newDirection = 90;
                }
                else if (_northDirection == "Bottom")
                {
                    newDirection = 180;
                }
                else if (_northDirection == "Left")
                {
                    newDirection = 270;
                }
                // Example: choosing "Right" when Direction is already 90 skips Save. Choosing it
                // when Direction is 0 stores 90 and saves once.
                if (map3D.Direction != newDirection)
                {
                    map3D.Direction = newDirection;
                    map3D.Save();
                }
            }
        }

        private DateTime _observationDate;
        /// <summary>
        /// The UI sees local time and the record holds UTC ticks. The two conversions, here and in
        /// SetMap3D, must stay opposite to each other or dates drift by the machine's UTC offset on
        /// each round trip.
        /// </summary>
        public DateTime ObservationDate
        {
            get { return _observationDate; }
            set
            {
                _observationDate = value;
                RaisePropertyChanged("ObservationDate"); //trigger INotifyPropertyChanged to update the UI with the new value

                // The ticks are stored as UTC, matching how SetMap3D reads them. Comparing first
                // avoids a save when the binding pushes back the same date.
                long utcTicks = _observationDate.ToUniversalTime().Ticks;
                if (map3D.DateCreatedTicks != utcTicks)
                {
                    map3D.DateCreatedTicks = utcTicks;
                    map3D.Save();
                }
            }
        }

        /// <summary>
        /// Loads a record into the view model and must be called before any bound setter runs. It
        /// writes backing fields directly instead of going through the setters, so loading never
        /// imports a file or saves the record. It then raises the change notifications that the
        /// setters would have raised. cropPlanting is read only for its field name.
        /// </summary>
        public void SetMap3D(CropRecordsApp app, CropRecordsClientDB.CropPlanting cropPlanting, CropRecordsClientDB.Map3D map3D)
        {

            // App must be set before the path lookups below, because GetFileReferencePath reads
            // App.NavigationState.dbinfo.
            this.App = app;        
            // Assigned before the Notes setter runs further down, because that setter reads and
            // compares map3D.Notes.
            this.map3D = map3D;

            // Reads through cropPlanting.Field, so the planting must have its field available.
            this.FieldName = cropPlanting.Field.FieldName;
            // Example: ticks stored for 12:00 UTC become 14:00 on a machine at UTC+2. The
            // ObservationDate setter reverses this with ToUniversalTime before it compares and
            // saves.
            _observationDate = (new DateTime(map3D.DateCreatedTicks, DateTimeKind.Utc)).ToLocalTime();
            RaisePropertyChanged("ObservationDate"); //trigger INotifyPropertyChanged to update the UI with the new value

            // Each stored ID is turned into a local file path. Writing the fields rather than the
            // properties avoids re-importing files that are already stored and avoids a save
            // during loading.
            _Zone1ImagePath = GetFileReferencePath(map3D.FileReferenceID1);            
            _Zone2ImagePath = GetFileReferencePath(map3D.FileReferenceID2);            
            _Zone2LegendImagePath = GetFileReferencePath(map3D.LegendFileReferenceID2);
            _Zone3ImagePath = GetFileReferencePath(map3D.FileReferenceID3);
            _Zone4ImagePath = GetFileReferencePath(map3D.FileReferenceID4);
            _Zone4LegendImagePath = GetFileReferencePath(map3D.LegendFileReferenceID4);
            _Zone4LegendbImagePath = GetFileReferencePath(map3D.LegendFileReferenceIDb4);
            _Zone5ImagePath = GetFileReferencePath(map3D.FileReferenceID5);
            _Zone6ImagePath = GetFileReferencePath(map3D.FileReferenceID6);

            
            // Needed because the fields above were written directly, which skips the notifications
            // that the setters raise.
            RaisePropertyChanged("Zone1ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value
            RaisePropertyChanged("Zone2ImagePath");
            RaisePropertyChanged("Zone2LegendImagePath");
            RaisePropertyChanged("Zone3ImagePath");
            RaisePropertyChanged("Zone4ImagePath");
            RaisePropertyChanged("Zone4LegendImagePath");
            RaisePropertyChanged("Zone4LegendbImagePath");
            RaisePropertyChanged("Zone5ImagePath");
            RaisePropertyChanged("Zone6ImagePath");

            // An empty path is taken to mean no image for the slot, the same rule the path setters
            // apply when they refresh these flags.
            Zone1ImageIsAttached = _Zone1ImagePath != "";              
            Zone2ImageIsAttached = _Zone2ImagePath != "";              
            Zone2LegendImageIsAttached = _Zone2LegendImagePath != "";
            Zone3ImageIsAttached = _Zone3ImagePath != "";
            Zone4ImageIsAttached = _Zone4ImagePath != "";
            Zone4LegendImageIsAttached = _Zone4LegendImagePath != "";
            Zone4LegendbImageIsAttached = _Zone4LegendbImagePath != "";
            Zone5ImageIsAttached = _Zone5ImagePath != "";
            Zone6ImageIsAttached = _Zone6ImagePath != "";

            // Any Direction other than 90, 180 or 270, including 0, shows as "Top". The field is
            // written directly so that loading does not run the NorthDirection setter, which can
            // save.
            _northDirection = "Top";
            if (map3D.Direction == 90)
            {
                _northDirection = "Right";
            }
            else if (map3D.Direction == 180)
            {
                _northDirection = "Bottom";
            }
            else if (map3D.Direction == 270)
            {
                _northDirection = "Left";
            }
            RaisePropertyChanged("NorthDirection");

            // Goes through the setter, but map3D already holds this text, so the comparison there
            // finds no change and Save is skipped. The notification below repeats the one the
            // setter raises.
            this.Notes = map3D.Notes;
            RaisePropertyChanged("Notes");

            // Reads through FarmContact.Contact, so the record must have both available. The
            // CreatedBy setter only raises a notification and never saves.
            CreatedBy = map3D.FarmContact.Contact.FullName;   

            // The header text is set on every load, whatever the record holds.
            this.HeaderText = "3D Map";

        }

        /// <summary>
        /// Resolves an ID to a path by building a FileReference for the current database info and
        /// asking the static FileReference_Manager for its local file path. It depends on App
        /// having been set by SetMap3D. The attached flags in SetMap3D treat an empty result as no
        /// image.
        /// </summary>
        private string GetFileReferencePath(Guid filerefenceID)
        {
            return FileReference_Manager.GetLocalFilePath(new FileReference(App.NavigationState.dbinfo) { FileReferenceID = filerefenceID });
        }

        /// <summary>
        /// Lets the user pick a file for a slot and hands a displayable image path to SaveImage.
        /// Cancelling the dialog, or picking a path that does not exist, does nothing. Shapefiles
        /// and KMZ files are rendered to a new JPG in the daily temp directory, while bmp, jpg,
        /// jpeg and png are used as picked. Anything else shows a warning and leaves the slot
        /// unchanged.
        /// </summary>
        private void AttachImageAction(SwatmapImageType swatMapImageType)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The first filter entry offers the image and GIS types handled below. "All Files" can
            // still return other types, and those reach the warning branch.
            openFileDialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png;*.shp;*.kmz|All Files(*.*)|*.*";
            
            openFileDialog.FileName = "";
            // ShowDialog returns a nullable bool, so comparing with true treats both Cancel and a
            // null result as no selection.
            if (openFileDialog.ShowDialog() == true)
            {
                string localFileFullpath = openFileDialog.FileName;

                FileInfo fileInfo = new FileInfo(localFileFullpath);

                if (fileInfo.Exists)
                {
                    // Example: "Field.SHP" gives "shp", because the extension is lowered and its
                    // dot removed. The branch tests below therefore do not depend on the letter
                    // case of the extension.
                    string FileExt = fileInfo.Extension.ToLower().Replace(".", "");

                    // Stays null for unsupported types, and SaveImage ignores null, so the warning
                    // branch leaves the slot as it was.
                    string jpgpath = null;
                        
                    if (FileExt == "shp")
                    {
                        // A fresh GUID name keeps repeated conversions in the shared daily temp
                        // directory from overwriting one another.
                        string tempFileName = System.Guid.NewGuid().ToString() + ".jpg";

                        // The shapefile and KMZ branches use App's daily temp directory, while
                        // PasteImageAction takes its directory from the data context.
                        string tempRootDirectory = App.NavigationState.dbinfo.TempDirectoryDaily;

                        // A failed conversion returns "" rather than null. SaveImage ignores "",
                        // so the slot keeps its current image.
                        jpgpath = convertSHPTOJPG(localFileFullpath,  tempFileName, tempRootDirectory);

                    }
                    else if (FileExt == "kmz")
                    {

                    // Uses the same naming and directory as the shapefile branch. A failed KMZ
                    // conversion likewise returns "" and leaves the slot as it was.
                    string tempFileName = System.Guid.NewGuid().ToString() + ".jpg";

                    string tempRootDirectory = App.NavigationState.dbinfo.TempDirectoryDaily;

                    jpgpath = convertKMZTOJPG(localFileFullpath, tempFileName, tempRootDirectory);
                    }
                    else if ((FileExt == "jpg") || (FileExt == "png") || (FileExt == "bmp") || (FileExt == "jpeg"))
                    {
                    // Image files are passed on as picked. The slot setter imports them, and the
                    // record stores only the returned file reference ID, not this path.
                    jpgpath = localFileFullpath;
                    }
                    else
                    {
                     

                    // Show error message if regular file is not atteched.
                    MessageBox.Show("Not a regular file", "File attachment warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    
                     
                    
                    // Runs for every existing file, including unsupported ones. For those jpgpath
                    // is null and SaveImage returns without effect.
                    SaveImage(swatMapImageType, jpgpath);
                }



            }
        }

        /// <summary>
        /// Routes a path to the setter for the chosen slot. The setter handles the import, the save
        /// and the attached flag. A null or empty path is ignored, and a type with no matching branch is
        /// ignored as well.
        /// </summary>
        private void  SaveImage(SwatmapImageType swatMapImageType, string newZoneImagepath)

        {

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
                else if (swatMapImageType == SwatmapImageType.Map4)
                {
                    Zone4ImagePath = newZoneImagepath;
                }
                else if (swatMapImageType == SwatmapImageType.Map2Legend)
                {
                    Zone2LegendImagePath = newZoneImagepath;
                }
                else if (swatMapImageType == SwatmapImageType.Map4Legend)
                {
                    Zone4LegendImagePath = newZoneImagepath;
                }
                else if (swatMapImageType == SwatmapImageType.Map4Legendb)
                {
                    Zone4LegendbImagePath = newZoneImagepath;
                }
                else if (swatMapImageType == SwatmapImageType.Map5)
                {
                    Zone5ImagePath = newZoneImagepath;
                }
                else if (swatMapImageType == SwatmapImageType.Map6)
                {
                    Zone6ImagePath = newZoneImagepath;
                }
            }
        }


       



        /// <summary>
        /// Saves the clipboard image as a PNG in the daily temp directory and sends that path to
        /// SaveImage. With no image on the clipboard the method writes no file and leaves the slot
        /// alone. Any exception from these steps, including from the slot setter's import and save,
        /// is caught here and ends the action.
        /// </summary>
        private void PasteImageAction(SwatmapImageType swatMapImageType)
        {
            try
            {
                // Unlike AttachImageAction, the temp directory comes from the injected data
                // context rather than App.NavigationState.dbinfo.
                string Download_folder = _dataContext.UserDBInfo.TempDirectoryDaily;

                // Created on demand because the PNG is written straight into it. This runs before
                // the clipboard check, so an empty clipboard still creates the directory.
                if (!Directory.Exists(Download_folder))
                {
                    Directory.CreateDirectory(Download_folder);
                }
                            

                // A GUID name gives each paste its own file, so a paste never overwrites a file
                // from an earlier paste.
                string imageName = Guid.NewGuid().ToString() + ".png";

                
                string path = System.IO.Path.Combine(Download_folder, imageName);

                if (Clipboard.ContainsImage())
                {
                    BitmapSource image = Clipboard.GetImage();
                    // The using block closes the stream before SaveImage runs, so the slot
                    // setter's import reads a complete file that is no longer held open.
                    using (var fileStream = new FileStream(path, FileMode.Create))
                    {
                        // PNG is one of the types AttachImageAction accepts as is, so pasted
                        // images go to the slot setters in a format that the picker also accepts.
                        var bitmapEncoder = new PngBitmapEncoder();
                        bitmapEncoder.Frames.Add(BitmapFrame.Create(image));
                        bitmapEncoder.Save(fileStream);
                    }

                    SaveImage(swatMapImageType, path);
                }

            }
            catch (Exception e)
            {
                e.ToString();
                
            }
        }



        /// <summary>
        /// Renders a shapefile to a JPG at tempDirectory combined with tempFileName through the GIS
        /// converters. It returns that path, or "" if the converter reports failure. The directory
        /// is created first because the converter writes into it.
        /// </summary>
        private string convertSHPTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            string FileFullPath = "";
            
            if (!Directory.Exists(tempDirectory))
            {
                Directory.CreateDirectory(tempDirectory);
            }

            
            string jpgpath = System.IO.Path.Combine(tempDirectory, tempFileName);

            // The converter's bool result is the only failure signal checked. On false the
            // returned path stays empty, which SaveImage ignores.
            bool bOkay = _CRGIS_ToJpgConverters.SHP_to_JPG(filename, jpgpath);

            if (bOkay)
            {
                FileFullPath = jpgpath;
            }

            return FileFullPath;
        }

        /// <summary>
        /// Follows the same flow as convertSHPTOJPG but calls KMZ_to_JPG: it creates the directory,
        /// combines the path, and returns the path only when the converter reports success,
        /// otherwise "".
        /// </summary>
        private string convertKMZTOJPG(string filename, string tempFileName, string tempDirectory)
        {
            string FileFullPath = "";

            if (!Directory.Exists(tempDirectory))
            {
                Directory.CreateDirectory(tempDirectory);
            }
            string jpgpath = System.IO.Path.Combine(tempDirectory, tempFileName);

            bool bOkay = _CRGIS_ToJpgConverters.KMZ_to_JPG(filename, jpgpath);

            if (bOkay)
            {
                FileFullPath = jpgpath;
            }
            return FileFullPath;
        }







        /// <summary>
        /// Each command below is created on first access and cached in its field, so the view
        /// always gets the same instance. The Zone1 block sets the pattern that every other slot
        /// repeats with its own slot type and properties.
        /// </summary>
        private ICommand _attachZone1ImageCommand;

        public ICommand AttachZone1ImageCommand
        {
            get { return _attachZone1ImageCommand ?? (_attachZone1ImageCommand = new DelegateCommand(this.AttachZone1ImageAction)); }
        }

        /// <summary>
        /// SwatmapImageType.Map1 routes to Zone1ImagePath in SaveImage. The attach, paste and
        /// delete actions of the other slots differ only in the slot type or property they use.
        /// </summary>
        private void AttachZone1ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map1);
        }

        private ICommand _pasteZone1ImageCommand;

        public ICommand PasteZone1ImageCommand
        {
            get { return _pasteZone1ImageCommand ?? (_pasteZone1ImageCommand = new DelegateCommand(this.PasteZone1ImageAction)); }
        }

        /// <summary>
        /// Pasting uses the same SaveImage route as attaching, so the import and save logic lives
        /// in one place, the Zone1ImagePath setter.
        /// </summary>
        private void PasteZone1ImageAction()
        {
            PasteImageAction(SwatmapImageType.Map1);
        }

        private ICommand _deleteZone1ImageCommand;

        public ICommand DeleteZone1ImageCommand
        {
            get { return _deleteZone1ImageCommand ?? (_deleteZone1ImageCommand = new DelegateCommand(this.DeleteZone1ImageAction)); }
        }
        private void DeleteZone1ImageAction()
        {
            // Deleting means setting the path to "", which the setter turns into clearing
            // FileReferenceID1 and saving. Declining the prompt changes nothing.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone1ImagePath = "";
            }
        }

    
        private ICommand _ShowZone1ImagePopupCommand;
        public ICommand ShowZone1ImagePopupCommand
        {
            get { return _ShowZone1ImagePopupCommand ?? (_ShowZone1ImagePopupCommand = new DelegateCommand(this.ToggleShowZone1ImagePopup)); }
        }

        /// <summary>
        /// Each call inverts the flag, so the same command both opens and closes the Zone1 popup.
        /// </summary>
        private void ToggleShowZone1ImagePopup()
        {
            ShowZone1ImagePopup = !ShowZone1ImagePopup;
        }

        private string _Zone1ImagePath;       
        /// <summary>
        /// A non-empty path imports that file and stores its new file reference ID with map type
        /// "Swat". Setting "" clears the ID. Both branches save only when the stored ID actually
        /// changes, and the attached flag is refreshed last in either case.
        /// </summary>
        public string Zone1ImagePath
        {
            get { return _Zone1ImagePath; }
            set
            {
                _Zone1ImagePath = value;
                RaisePropertyChanged("Zone1ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone1ImagePath != "")
                {                    
                    Guid fileRefID = Guid.Empty;                    
                    // The import runs on every non-empty assignment, before the comparison, so the
                    // comparison only decides whether the record is saved.
                    fileRefID = GetFileReferenceID(_Zone1ImagePath);

                    // Example: a newly imported file yields an ID that differs from the stored
                    // one, so MapType1, FileReferenceID1 and Save all run. If the file does not
                    // exist, GetFileReferenceID returns Guid.Empty, and when the slot was already
                    // empty nothing is saved.
                    if (map3D.FileReferenceID1 != fileRefID)
                    {
                        map3D.MapType1 = "Swat";
                        map3D.FileReferenceID1 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    // Clearing an already empty slot skips Save. MapType1 is still written when
                    // clearing, so the map type stays set on an empty slot.
                    if (map3D.FileReferenceID1 != Guid.Empty)
                    {
                        map3D.MapType1 = "Swat";
                        map3D.FileReferenceID1 = Guid.Empty;
                        map3D.Save();
                    }
                }

                



                Zone1ImageIsAttached = (_Zone1ImagePath != ""); //this keeps the View image enable/visible in sync with the Path                
            }
        }

        private bool _Zone1IImageIsAttached;
        /// <summary>
        /// Set by the path setter and by SetMap3D according to whether the path is empty. The view
        /// reads it to enable or show the Zone1 image.
        /// </summary>
        public bool Zone1ImageIsAttached
        {
            get { return _Zone1IImageIsAttached; }
            set { SetProperty(ref _Zone1IImageIsAttached, value, () => Zone1ImageIsAttached); }
        }

        private bool _ShowZone1ImagePopup;
        /// <summary>
        /// Changed only by ToggleShowZone1ImagePopup. No other code resets it, so it keeps its
        /// state across SetMap3D calls.
        /// </summary>
        public bool ShowZone1ImagePopup
        {
            get { return _ShowZone1ImagePopup; }
            set { SetProperty(ref _ShowZone1ImagePopup, value, () => ShowZone1ImagePopup); }
        }





        


        #region Zone2Image Attach, and Delete
        private ICommand _attachZone2ImageCommand;
        public ICommand AttachZone2ImageCommand
        {
            get { return _attachZone2ImageCommand ?? (_attachZone2ImageCommand = new DelegateCommand(this.AttachZone2ImageAction)); }
        }

        /// <summary>
        /// Routes to Zone2ImagePath through SaveImage by way of SwatmapImageType.Map2.
        /// </summary>
        private void AttachZone2ImageAction()
        {
            AttachImageAction(SwatmapImageType.Map2);
        }

        private ICommand _pasteZone2ImageCommand;

        public ICommand PasteZone2ImageCommand
        {
            get { return _pasteZone2ImageCommand ?? (_pasteZone2ImageCommand = new DelegateCommand(this.PasteZone2ImageAction)); }
        }

        /// <summary>
        /// Clipboard images for this slot follow the same PNG-to-temp-file path as the other slots
        /// before reaching Zone2ImagePath.
        /// </summary>
        private void PasteZone2ImageAction()
        {
            PasteImageAction(SwatmapImageType.Map2);
        }


        private ICommand _deleteZone2ImageCommand;
        public ICommand DeleteZone2ImageCommand
        {
            get { return _deleteZone2ImageCommand ?? (_deleteZone2ImageCommand = new DelegateCommand(this.DeleteZone2ImageAction)); }
        }
        private void DeleteZone2ImageAction()
        {
            // Confirming sets the path to "", which clears FileReferenceID2 and saves only if an
            // ID was stored.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone2ImagePath = "";
            }
        }


        private string _Zone2ImagePath;
        /// <summary>
        /// Same flow as Zone1ImagePath but stores FileReferenceID2 with map type "Elevation". The
        /// type is written on both attach and clear, and Save runs only when the ID changes.
        /// </summary>
        public string Zone2ImagePath
        {
            get { return _Zone2ImagePath; }
            set
            {
                _Zone2ImagePath = value;
                RaisePropertyChanged("Zone2ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone2ImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;
                    // Imports the file on every non-empty assignment. A path to a missing file
                    // yields Guid.Empty, which is compared and stored like any other ID.
                    fileRefID = GetFileReferenceID(_Zone2ImagePath);
                    if (map3D.FileReferenceID2 != fileRefID)
                    {
                        map3D.MapType2 = "Elevation";
                        map3D.FileReferenceID2 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.FileReferenceID2 != Guid.Empty)
                    {
                        map3D.MapType2 = "Elevation";
                        map3D.FileReferenceID2 = Guid.Empty;
                        map3D.Save();
                    }
                }
                
                Zone2ImageIsAttached = (_Zone2ImagePath != ""); //this keeps the View image enable/visible in sync with the Path
            }
        }

        private bool _Zone2ImageIsAttached;
        /// <summary>
        /// Tracks whether Zone2ImagePath is non-empty. It is written by the path setter and by
        /// SetMap3D.
        /// </summary>
        public bool Zone2ImageIsAttached
        {
            get { return _Zone2ImageIsAttached; }
            set { SetProperty(ref _Zone2ImageIsAttached, value, () => Zone2ImageIsAttached); }
        }

       


        private bool _ShowZone2ImagePopup;
        public bool ShowZone2ImagePopup
        {
            get { return _ShowZone2ImagePopup; }
            set { SetProperty(ref _ShowZone2ImagePopup, value, () => ShowZone2ImagePopup); }
        }

        /// <summary>
        /// Lazily created like the other commands. It inverts ShowZone2ImagePopup on each run.
        /// </summary>
        private ICommand _ShowZone2ImagePopupCommand;
        public ICommand ShowZone2ImagePopupCommand
        {
            get { return _ShowZone2ImagePopupCommand ?? (_ShowZone2ImagePopupCommand = new DelegateCommand(this.ToggleShowZone2ImagePopup)); }
        }

        private void ToggleShowZone2ImagePopup()
        {
            ShowZone2ImagePopup = !ShowZone2ImagePopup;
        }

        #endregion


        #region Zone2LegendImage Attach, and Delete
        private ICommand _attachZone2LegendImageCommand;
        public ICommand AttachZone2LegendImageCommand
        {
            get { return _attachZone2LegendImageCommand ?? (_attachZone2LegendImageCommand = new DelegateCommand(this.AttachZone2LegendImageAction)); }
        }

        private void AttachZone2LegendImageAction()
        {
            // The Map2Legend type routes to Zone2LegendImagePath in SaveImage.
            AttachImageAction(SwatmapImageType.Map2Legend);
        }

        private ICommand _pasteZone2LegendImageCommand;

        public ICommand PasteZone2LegendImageCommand
        {
            get { return _pasteZone2LegendImageCommand ?? (_pasteZone2LegendImageCommand = new DelegateCommand(this.PasteZone2LegendImageAction)); }
        }

        private void PasteZone2LegendImageAction()
        {
            // The pasted legend goes through the same temp PNG and SaveImage route as the map
            // images.
            PasteImageAction(SwatmapImageType.Map2Legend);
        }

        private ICommand _deleteZone2LegendImageCommand;
        public ICommand DeleteZone2LegendImageCommand
        {
            get { return _deleteZone2LegendImageCommand ?? (_deleteZone2LegendImageCommand = new DelegateCommand(this.DeleteZone2LegendImageAction)); }
        }
        private void DeleteZone2LegendImageAction()
        {
            // Only the prompt text differs from the map deletes. Confirming clears
            // LegendFileReferenceID2 through the setter.
            if (MessageBox.Show("Are you sure you want to Delete this legend?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone2LegendImagePath = "";
            }
        }

        private string _Zone2LegendImagePath;
        /// <summary>
        /// Legend slots store only LegendFileReferenceID2 and set no map type, unlike the map
        /// slots. Otherwise this setter follows the Zone1 rules: it imports on a non-empty path,
        /// clears on "", and saves only when the ID changes.
        /// </summary>
        public string Zone2LegendImagePath
        {
            get { return _Zone2LegendImagePath; }
            set
            {
                _Zone2LegendImagePath = value;
                RaisePropertyChanged("Zone2LegendImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone2LegendImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;
                    fileRefID = GetFileReferenceID(_Zone2LegendImagePath);

                    // Example: attaching a new legend yields an ID that differs from the stored
                    // one, so it is written and saved. Assigning a missing file when the legend
                    // slot is already empty saves nothing.
                    if (map3D.LegendFileReferenceID2 != fileRefID)
                    {
                        map3D.LegendFileReferenceID2 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.LegendFileReferenceID2 != Guid.Empty)
                    {                       
                        map3D.LegendFileReferenceID2 = Guid.Empty;
                        map3D.Save();
                    }
                }                               

                Zone2LegendImageIsAttached = (_Zone2LegendImagePath != ""); //this keeps the View image enable/visible in sync with the Path 
            }
        }

        private bool _Zone2LegendImageIsAttached;
        /// <summary>
        /// Mirrors whether Zone2LegendImagePath is non-empty so the view can enable or show the
        /// legend image.
        /// </summary>
        public bool Zone2LegendImageIsAttached
        {
            get { return _Zone2LegendImageIsAttached; }
            set { SetProperty(ref _Zone2LegendImageIsAttached, value, () => Zone2LegendImageIsAttached); }
        }

       


        private bool _ShowZone2LegendImagePopup;
        public bool ShowZone2LegendImagePopup
        {
            get { return _ShowZone2LegendImagePopup; }
            set { SetProperty(ref _ShowZone2LegendImagePopup, value, () => ShowZone2LegendImagePopup); }
        }

        private ICommand _ShowZone2LegendImagePopupCommand;
        public ICommand ShowZone2LegendImagePopupCommand
        {
            // Inverts ShowZone2LegendImagePopup on each run.
            get { return _ShowZone2LegendImagePopupCommand ?? (_ShowZone2LegendImagePopupCommand = new DelegateCommand(this.ToggleShowZone2LegendImagePopup)); }
        }

        private void ToggleShowZone2LegendImagePopup()
        {
            ShowZone2LegendImagePopup = !ShowZone2LegendImagePopup;
        }

        #endregion


        #region Zone3Image Attach, and Delete
        private ICommand _attachZone3ImageCommand;
        public ICommand AttachZone3ImageCommand
        {
            get { return _attachZone3ImageCommand ?? (_attachZone3ImageCommand = new DelegateCommand(this.AttachZone3ImageAction)); }
        }

        private void AttachZone3ImageAction()
        {
            // The Map3 type routes to Zone3ImagePath through SaveImage.
            AttachImageAction(SwatmapImageType.Map3);
        }
        private ICommand _pasteZone3ImageCommand;

        public ICommand PasteZone3ImageCommand
        {
            get { return _pasteZone3ImageCommand ?? (_pasteZone3ImageCommand = new DelegateCommand(this.PasteZone3ImageAction)); }
        }

        private void PasteZone3ImageAction()
        {
            // Pasted images for slot 3 are written as PNG to the data context's temp directory
            // first.
            PasteImageAction(SwatmapImageType.Map3);
        }
        private ICommand _deleteZone3ImageCommand;
        public ICommand DeleteZone3ImageCommand
        {
            get { return _deleteZone3ImageCommand ?? (_deleteZone3ImageCommand = new DelegateCommand(this.DeleteZone3ImageAction)); }
        }
        private void DeleteZone3ImageAction()
        {
            // Confirming sets the path to "", which clears FileReferenceID3 and saves only when an
            // ID was stored.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone3ImagePath = "";
            }
        }

        private string _Zone3ImagePath;
        /// <summary>
        /// Same flow as Zone1ImagePath with FileReferenceID3 and map type "EC". The type string is
        /// written on both attach and clear whenever the ID changes.
        /// </summary>
        public string Zone3ImagePath
        {
            get { return _Zone3ImagePath; }
            set
            {
                _Zone3ImagePath = value;
                RaisePropertyChanged("Zone3ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone3ImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;

                    fileRefID = GetFileReferenceID(_Zone3ImagePath);

                    // Save runs only if the newly imported ID differs from FileReferenceID3.
                    // Re-importing a file therefore saves whenever the manager returns a different
                    // ID.
                    if (map3D.FileReferenceID3 != fileRefID)
                    {
                        map3D.MapType3 = "EC";
                        map3D.FileReferenceID3 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.FileReferenceID3 != Guid.Empty)
                    {
                        map3D.MapType3 = "EC";
                        map3D.FileReferenceID3 = Guid.Empty;
                        map3D.Save();
                    }
                }

                Zone3ImageIsAttached = (_Zone3ImagePath != ""); //this keeps the View image enable/visible in sync with the Path                                                
            }
        }

        private bool _Zone3ImageIsAttached;
        /// <summary>
        /// Reflects whether Zone3ImagePath is non-empty, as set by the path setter and SetMap3D.
        /// </summary>
        public bool Zone3ImageIsAttached
        {
            get { return _Zone3ImageIsAttached; }
            set { SetProperty(ref _Zone3ImageIsAttached, value, () => Zone3ImageIsAttached); }
        }


        private bool _ShowZone3ImagePopup;
        public bool ShowZone3ImagePopup
        {
            get { return _ShowZone3ImagePopup; }
            set { SetProperty(ref _ShowZone3ImagePopup, value, () => ShowZone3ImagePopup); }
        }


        private ICommand _ShowZone3ImagePopupCommand;
        public ICommand ShowZone3ImagePopupCommand
        {
            // Inverts ShowZone3ImagePopup on each run.
            get { return _ShowZone3ImagePopupCommand ?? (_ShowZone3ImagePopupCommand = new DelegateCommand(this.ToggleShowZone3ImagePopup)); }
        }

        private void ToggleShowZone3ImagePopup()
        {
            ShowZone3ImagePopup = !ShowZone3ImagePopup;
        }
        #endregion


        #region Zone4Image Attach, and Delete
        private ICommand _attachZone4ImageCommand;
        public ICommand AttachZone4ImageCommand
        {
            get { return _attachZone4ImageCommand ?? (_attachZone4ImageCommand = new DelegateCommand(this.AttachZone4ImageAction)); }
        }

        private void AttachZone4ImageAction()
        {
            // The Map4 type routes to Zone4ImagePath through SaveImage.
            AttachImageAction(SwatmapImageType.Map4);
        }
        private ICommand _pasteZone4ImageCommand;

        public ICommand PasteZone4ImageCommand
        {
            get { return _pasteZone4ImageCommand ?? (_pasteZone4ImageCommand = new DelegateCommand(this.PasteZone4ImageAction)); }
        }

        private void PasteZone4ImageAction()
        {
            // Goes through the shared clipboard-to-PNG path, and then through the Zone4 setter.
            PasteImageAction(SwatmapImageType.Map4);
        }
        private ICommand _deleteZone4ImageCommand;
        public ICommand DeleteZone4ImageCommand
        {
            get { return _deleteZone4ImageCommand ?? (_deleteZone4ImageCommand = new DelegateCommand(this.DeleteZone4ImageAction)); }
        }
        private void DeleteZone4ImageAction()
        {
            // Confirming clears FileReferenceID4 through the setter and saves only when an ID was
            // stored.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone4ImagePath = "";
            }
        }

        private string _Zone4ImagePath;
        /// <summary>
        /// Same flow as Zone1ImagePath with FileReferenceID4 and map type "DrainagePlan". Zone 4
        /// also has two legend slots, each with its own ID on the record.
        /// </summary>
        public string Zone4ImagePath
        {
            get { return _Zone4ImagePath; }
            set
            {
                _Zone4ImagePath = value;
                RaisePropertyChanged("Zone4ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone4ImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;

                    fileRefID = GetFileReferenceID(_Zone4ImagePath);

                    // The type and ID are written together and saved once, only when the imported
                    // ID differs from the stored one.
                    if (map3D.FileReferenceID4 != fileRefID)
                    {
                        map3D.MapType4 = "DrainagePlan";
                        map3D.FileReferenceID4 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.FileReferenceID4 != Guid.Empty)
                    {
                        map3D.MapType4 = "DrainagePlan";
                        map3D.FileReferenceID4 = Guid.Empty;
                        map3D.Save();
                    }
                }

                Zone4ImageIsAttached = (_Zone4ImagePath != ""); //this keeps the View image enable/visible in sync with the Path                
            }
        }



        private bool _Zone4ImageIsAttached;
        /// <summary>
        /// Reflects whether Zone4ImagePath is non-empty. It is independent of the flags for the two
        /// zone 4 legend slots.
        /// </summary>
        public bool Zone4ImageIsAttached
        {
            get { return _Zone4ImageIsAttached; }
            set { SetProperty(ref _Zone4ImageIsAttached, value, () => Zone4ImageIsAttached); }
        }


        private bool _ShowZone4ImagePopup;
        public bool ShowZone4ImagePopup
        {
            get { return _ShowZone4ImagePopup; }
            set { SetProperty(ref _ShowZone4ImagePopup, value, () => ShowZone4ImagePopup); }
        }


        private ICommand _ShowZone4ImagePopupCommand;
        public ICommand ShowZone4ImagePopupCommand
        {
            // Inverts ShowZone4ImagePopup on each run.
            get { return _ShowZone4ImagePopupCommand ?? (_ShowZone4ImagePopupCommand = new DelegateCommand(this.ToggleShowZone4ImagePopup)); }
        }

        private void ToggleShowZone4ImagePopup()
        {
            ShowZone4ImagePopup = !ShowZone4ImagePopup;
        }

        #endregion


        #region Zone4LegendImage Attach, and Delete
        private ICommand _attachZone4LegendImageCommand;
        public ICommand AttachZone4LegendImageCommand
        {
            get { return _attachZone4LegendImageCommand ?? (_attachZone4LegendImageCommand = new DelegateCommand(this.AttachZone4LegendImageAction)); }
        }

        private void AttachZone4LegendImageAction()
        {
            // The Map4Legend type routes to Zone4LegendImagePath through SaveImage.
            AttachImageAction(SwatmapImageType.Map4Legend);
        }

        private ICommand _pasteZone4LegendImageCommand;

        public ICommand PasteZone4LegendImageCommand
        {
            get { return _pasteZone4LegendImageCommand ?? (_pasteZone4LegendImageCommand = new DelegateCommand(this.PasteZone4LegendImageAction)); }
        }

        private void PasteZone4LegendImageAction()
        {
            // Pasted legends for this slot go through the same temp PNG route before import.
            PasteImageAction(SwatmapImageType.Map4Legend);
        }

        private ICommand _deleteZone4LegendImageCommand;
        public ICommand DeleteZone4LegendImageCommand
        {
            get { return _deleteZone4LegendImageCommand ?? (_deleteZone4LegendImageCommand = new DelegateCommand(this.DeleteZone4LegendImageAction)); }
        }
        private void DeleteZone4LegendImageAction()
        {
            // Confirming clears LegendFileReferenceID4 through the setter, and saves only if an ID
            // was stored.
            if (MessageBox.Show("Are you sure you want to Delete this legend?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone4LegendImagePath = "";
            }
        }

        private string _Zone4LegendImagePath;
        /// <summary>
        /// Stores LegendFileReferenceID4 and sets no map type. It imports on a non-empty path,
        /// clears on "", and saves only when the ID changes.
        /// </summary>
        public string Zone4LegendImagePath
        {
            get { return _Zone4LegendImagePath; }
            set
            {
                _Zone4LegendImagePath = value;
                RaisePropertyChanged("Zone4LegendImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone4LegendImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;
                    fileRefID = GetFileReferenceID(_Zone4LegendImagePath);

                    // Example: if the stored legend ID is already Guid.Empty and a missing file is
                    // assigned, the import returns Guid.Empty and no save happens.
                    if (map3D.LegendFileReferenceID4 != fileRefID)
                    {
                        map3D.LegendFileReferenceID4 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.LegendFileReferenceID4 != Guid.Empty)
                    {
                        map3D.LegendFileReferenceID4 = Guid.Empty;
                        map3D.Save();
                    }
                }
                
                Zone4LegendImageIsAttached = (_Zone4LegendImagePath != ""); //this keeps the View image enable/visible in sync with the Path                                                
            }
        }

        private bool _Zone4LegendImageIsAttached;
        /// <summary>
        /// Reflects whether Zone4LegendImagePath is non-empty.
        /// </summary>
        public bool Zone4LegendImageIsAttached
        {
            get { return _Zone4LegendImageIsAttached; }
            set { SetProperty(ref _Zone4LegendImageIsAttached, value, () => Zone4LegendImageIsAttached); }
        }


        private bool _ShowZone4LegendImagePopup;
        public bool ShowZone4LegendImagePopup
        {
            get { return _ShowZone4LegendImagePopup; }
            set { SetProperty(ref _ShowZone4LegendImagePopup, value, () => ShowZone4LegendImagePopup); }
        }

        private ICommand _ShowZone4LegendImagePopupCommand;
        public ICommand ShowZone4LegendImagePopupCommand
        {
            // Inverts ShowZone4LegendImagePopup on each run.
            get { return _ShowZone4LegendImagePopupCommand ?? (_ShowZone4LegendImagePopupCommand = new DelegateCommand(this.ToggleShowZone4LegendImagePopup)); }
        }

        private void ToggleShowZone4LegendImagePopup()
        {
            ShowZone4LegendImagePopup = !ShowZone4LegendImagePopup;
        }

        #endregion


        #region Zone4LegendbImage Attach, and Delete
        private ICommand _attachZone4LegendbImageCommand;
        public ICommand AttachZone4LegendbImageCommand
        {
            get { return _attachZone4LegendbImageCommand ?? (_attachZone4LegendbImageCommand = new DelegateCommand(this.AttachZone4LegendbImageAction)); }
        }

        private void AttachZone4LegendbImageAction()
        {
            // The Map4Legendb type routes to Zone4LegendbImagePath, a second legend slot for zone
            // 4 with its own record field.
            AttachImageAction(SwatmapImageType.Map4Legendb);
        }

        private ICommand _pasteZone4LegendbImageCommand;

        public ICommand PasteZone4LegendbImageCommand
        {
            get { return _pasteZone4LegendbImageCommand ?? (_pasteZone4LegendbImageCommand = new DelegateCommand(this.PasteZone4LegendbImageAction)); }
        }

        private void PasteZone4LegendbImageAction()
        {
            // Uses the shared clipboard route with the Map4Legendb slot type.
            PasteImageAction(SwatmapImageType.Map4Legendb);
        }

        private ICommand _deleteZone4LegendbImageCommand;
        public ICommand DeleteZone4LegendbImageCommand
        {
            get { return _deleteZone4LegendbImageCommand ?? (_deleteZone4LegendbImageCommand = new DelegateCommand(this.DeleteZone4LegendbImageAction)); }
        }
        private void DeleteZone4LegendbImageAction()
        {
            // Confirming clears LegendFileReferenceIDb4 through the setter, and saves only if an
            // ID was stored.
            if (MessageBox.Show("Are you sure you want to Delete this legend?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone4LegendbImagePath = "";
            }
        }

        private string _Zone4LegendbImagePath;
        /// <summary>
        /// Writes LegendFileReferenceIDb4, which is separate from LegendFileReferenceID4, so the
        /// two zone 4 legends can be attached and deleted independently. No map type is set.
        /// </summary>
        public string Zone4LegendbImagePath
        {
            get { return _Zone4LegendbImagePath; }
            set
            {
                _Zone4LegendbImagePath = value;
                RaisePropertyChanged("Zone4LegendbImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone4LegendbImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;
                    fileRefID = GetFileReferenceID(_Zone4LegendbImagePath);

                    // The imported ID is compared with LegendFileReferenceIDb4 alone, and a change
                    // here never touches the other zone 4 legend.
                    if (map3D.LegendFileReferenceIDb4 != fileRefID)
                    {
                        map3D.LegendFileReferenceIDb4 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.LegendFileReferenceIDb4 != Guid.Empty)
                    {
                        map3D.LegendFileReferenceIDb4 = Guid.Empty;
                        map3D.Save();
                    }
                }
                

                Zone4LegendbImageIsAttached = (_Zone4LegendbImagePath != ""); //this keeps the View image enable/visible in sync with the Path                
            }
        }

        private bool _Zone4LegendbImageIsAttached;
        /// <summary>
        /// Reflects whether Zone4LegendbImagePath is non-empty.
        /// </summary>
        public bool Zone4LegendbImageIsAttached
        {
            get { return _Zone4LegendbImageIsAttached; }
            set { SetProperty(ref _Zone4LegendbImageIsAttached, value, () => Zone4LegendbImageIsAttached); }
        }


        private bool _ShowZone4LegendbImagePopup;
        public bool ShowZone4LegendbImagePopup
        {
            get { return _ShowZone4LegendbImagePopup; }
            set { SetProperty(ref _ShowZone4LegendbImagePopup, value, () => ShowZone4LegendbImagePopup); }
        }


        private ICommand _ShowZone4LegendbImagePopupCommand;
        public ICommand ShowZone4LegendbImagePopupCommand
        {
            // Inverts ShowZone4LegendbImagePopup on each run.
            get { return _ShowZone4LegendbImagePopupCommand ?? (_ShowZone4LegendbImagePopupCommand = new DelegateCommand(this.ToggleShowZone4LegendbImagePopup)); }
        }

        private void ToggleShowZone4LegendbImagePopup()
        {
            ShowZone4LegendbImagePopup = !ShowZone4LegendbImagePopup;
        }

        #endregion


        #region Zone5Image Attach, and Delete
        private ICommand _attachZone5ImageCommand;
        public ICommand AttachZone5ImageCommand
        {
            get { return _attachZone5ImageCommand ?? (_attachZone5ImageCommand = new DelegateCommand(this.AttachZone5ImageAction)); }
        }

        private void AttachZone5ImageAction()
        {
            // The Map5 type routes to Zone5ImagePath through SaveImage.
            AttachImageAction(SwatmapImageType.Map5);
        }

        private ICommand _pasteZone5ImageCommand;

        public ICommand PasteZone5ImageCommand
        {
            get { return _pasteZone5ImageCommand ?? (_pasteZone5ImageCommand = new DelegateCommand(this.PasteZone5ImageAction)); }
        }

        private void PasteZone5ImageAction()
        {
            // Pasted images for slot 5 follow the shared temp PNG route.
            PasteImageAction(SwatmapImageType.Map5);
        }
        private ICommand _deleteZone5ImageCommand;
        public ICommand DeleteZone5ImageCommand
        {
            get { return _deleteZone5ImageCommand ?? (_deleteZone5ImageCommand = new DelegateCommand(this.DeleteZone5ImageAction)); }
        }
        private void DeleteZone5ImageAction()
        {
            // Confirming clears FileReferenceID5 through the setter, and saves only when an ID was
            // stored.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone5ImagePath = "";
            }
        }

        private string _Zone5ImagePath;
        /// <summary>
        /// Same flow as Zone1ImagePath with FileReferenceID5 and map type "BayMap". The type is
        /// written on both attach and clear whenever the ID changes.
        /// </summary>
        public string Zone5ImagePath
        {
            get { return _Zone5ImagePath; }
            set
            {
                _Zone5ImagePath = value;
                RaisePropertyChanged("Zone5ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone5ImagePath != "")
                {
                    Guid fileRefID = Guid.Empty;

                    fileRefID = GetFileReferenceID(_Zone5ImagePath);

                    // Save runs once, and only when the imported ID differs from FileReferenceID5.
                    if (map3D.FileReferenceID5 != fileRefID)
                    {
                        map3D.MapType5 = "BayMap";
                        map3D.FileReferenceID5 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.FileReferenceID5 != Guid.Empty)
                    {
                        map3D.MapType5 = "BayMap";
                        map3D.FileReferenceID5 = Guid.Empty;
                        map3D.Save();
                    }
                }

                Zone5ImageIsAttached = (_Zone5ImagePath != ""); //this keeps the View image enable/visible in sync with the Path                                                
            }
        }

        private bool _Zone5ImageIsAttached;
        /// <summary>
        /// Reflects whether Zone5ImagePath is non-empty.
        /// </summary>
        public bool Zone5ImageIsAttached
        {
            get { return _Zone5ImageIsAttached; }
            set { SetProperty(ref _Zone5ImageIsAttached, value, () => Zone5ImageIsAttached); }
        }


        private bool _ShowZone5ImagePopup;
        public bool ShowZone5ImagePopup
        {
            get { return _ShowZone5ImagePopup; }
            set { SetProperty(ref _ShowZone5ImagePopup, value, () => ShowZone5ImagePopup); }
        }


        private ICommand _ShowZone5ImagePopupCommand;
        public ICommand ShowZone5ImagePopupCommand
        {
            // Inverts ShowZone5ImagePopup on each run.
            get { return _ShowZone5ImagePopupCommand ?? (_ShowZone5ImagePopupCommand = new DelegateCommand(this.ToggleShowZone5ImagePopup)); }
        }

        private void ToggleShowZone5ImagePopup()
        {
            ShowZone5ImagePopup = !ShowZone5ImagePopup;
        }
        #endregion


        #region Zone6Image Attach, and Delete

        private ICommand _attachZone6ImageCommand;
        public ICommand AttachZone6ImageCommand
        {
            get { return _attachZone6ImageCommand ?? (_attachZone6ImageCommand = new DelegateCommand(this.AttachZone6ImageAction)); }
        }

        private void AttachZone6ImageAction()
        {
            // The Map6 type routes to Zone6ImagePath through SaveImage.
            AttachImageAction(SwatmapImageType.Map6);
        }

        private ICommand _pasteZone6ImageCommand;

        public ICommand PasteZone6ImageCommand
        {
            get { return _pasteZone6ImageCommand ?? (_pasteZone6ImageCommand = new DelegateCommand(this.PasteZone6ImageAction)); }
        }

        private void PasteZone6ImageAction()
        {
            // Pasted images for slot 6 follow the shared temp PNG route.
            PasteImageAction(SwatmapImageType.Map6);
        }
        private ICommand _deleteZone6ImageCommand;
        public ICommand DeleteZone6ImageCommand
        {
            get { return _deleteZone6ImageCommand ?? (_deleteZone6ImageCommand = new DelegateCommand(this.DeleteZone6ImageAction)); }
        }
        private void DeleteZone6ImageAction()
        {
            // Confirming clears FileReferenceID6 through the setter, and saves only when an ID was
            // stored.
            if (MessageBox.Show("Are you sure you want to Delete this map?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Zone6ImagePath = "";
            }
        }

        
        private string _Zone6ImagePath;
        /// <summary>
        /// Same flow as Zone1ImagePath with FileReferenceID6 and map type "CorrelationMatrix". The
        /// type is written on both attach and clear whenever the ID changes.
        /// </summary>
        public string Zone6ImagePath
        {
            get { return _Zone6ImagePath; }
            set
            {
                _Zone6ImagePath = value;
                RaisePropertyChanged("Zone6ImagePath"); //trigger INotifyPropertyChanged to update the UI with the new value

                if (_Zone6ImagePath != "")
                {                    
                    Guid fileRefID = Guid.Empty;                    
                    fileRefID = GetFileReferenceID(_Zone6ImagePath);

                    // Save runs once, and only when the imported ID differs from FileReferenceID6.
                    if (map3D.FileReferenceID6 != fileRefID)
                    {
                        map3D.MapType6 = "CorrelationMatrix";
                        map3D.FileReferenceID6 = fileRefID;
                        map3D.Save();
                    }
                }
                else
                {
                    if (map3D.FileReferenceID6 != Guid.Empty)
                    {
                        map3D.MapType6 = "CorrelationMatrix";
                        map3D.FileReferenceID6 = Guid.Empty;
                        map3D.Save();
                    }
                }





                Zone6ImageIsAttached = (_Zone6ImagePath != ""); //this keeps the View image enable/visible in sync with the Path                
            }
        }

        private bool _Zone6ImageIsAttached;
        /// <summary>
        /// Reflects whether Zone6ImagePath is non-empty.
        /// </summary>
        public bool Zone6ImageIsAttached
        {
            get { return _Zone6ImageIsAttached; }
            set { SetProperty(ref _Zone6ImageIsAttached, value, () => Zone6ImageIsAttached); }
        }

        private bool _ShowZone6ImagePopup;
        public bool ShowZone6ImagePopup
        {
            get { return _ShowZone6ImagePopup; }
            set { SetProperty(ref _ShowZone6ImagePopup, value, () => ShowZone6ImagePopup); }
        }

        private ICommand _ShowZone6ImagePopupCommand;
        public ICommand ShowZone6ImagePopupCommand
        {
            // Inverts ShowZone6ImagePopup on each run.
            get { return _ShowZone6ImagePopupCommand ?? (_ShowZone6ImagePopupCommand = new DelegateCommand(this.ToggleShowZone6ImagePopup)); }
        }

        private void ToggleShowZone6ImagePopup()
        {
            ShowZone6ImagePopup = !ShowZone6ImagePopup;
        }

        #endregion


        #region Notes
        string _notes;

        /// <summary>
        /// Writes through to map3D.Notes and saves only when the text differs. A null from the view
        /// compares as different from stored text, so it is saved as null.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged("Notes"); //trigger INotifyPropertyChanged to update the UI with the new value

                // This comparison is what lets SetMap3D route the loaded notes through this setter
                // without causing a save.
                if (map3D.Notes != _notes)
                {
                    map3D.Notes = _notes;
                    map3D.Save();
                }

            }
        }

        private bool _showNotesPopup;
        /// <summary>
        /// Toggled only by ShowNotesPopupCommand. SetMap3D leaves it unchanged.
        /// </summary>
        public bool ShowNotesPopup
        {
            get { return _showNotesPopup; }
            set { SetProperty(ref _showNotesPopup, value, () => ShowNotesPopup); }
        }

        private ICommand _showNotesPopupCommand;
        public ICommand ShowNotesPopupCommand
        {
            // Created lazily and cached like the slot commands. Each run inverts ShowNotesPopup.
            get { return _showNotesPopupCommand ?? (_showNotesPopupCommand = new DelegateCommand(this.ToggleShowNotesPopup)); }
        }

        private void ToggleShowNotesPopup()
        {
            ShowNotesPopup = !ShowNotesPopup;
        }

        #endregion


        /// <summary>
        /// Imports the file at the given path into a new FileReference for the current database and
        /// returns its ID. It returns Guid.Empty when no file exists at the path. Every slot setter
        /// calls it, whatever the parameter's name, and it reads App, so SetMap3D must have run
        /// first.
        /// </summary>
        private Guid GetFileReferenceID(string Zone1ImagePath)

        {
            Guid fileRefID = Guid.Empty;
            //get Guid from FileReference
            DBInfo info = App.NavigationState.dbinfo;

            FileInfo fileInfo1 = new FileInfo(Zone1ImagePath); //push the data into the database file            
            // The existence check is the only guard here. A missing file skips the import, and the
            // caller then compares Guid.Empty with its stored ID.
            if (fileInfo1.Exists)
            {
                // Passes the file's length and three fixed values to
                // CreateFromBitmapLimitSizeAndDimensions. That manager builds the stored
                // reference, and only its ID is kept here.
                FileReference fileReference1 = _fileReference_Manager2.CreateFromBitmapLimitSizeAndDimensions(info, Zone1ImagePath, fileInfo1.Length, 500000L, 1000L, 2000L);

                fileRefID = fileReference1.FileReferenceID;
            }

            return fileRefID;

        }

    
    }
}
