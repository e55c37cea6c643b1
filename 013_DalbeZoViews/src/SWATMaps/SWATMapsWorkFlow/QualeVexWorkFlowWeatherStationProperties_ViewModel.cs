/*
 * Backs a form for a field's weather station settings. It edits the field's primary weather data
 * source and the station position, validates and holds the Pessl station ID, name and key, and
 * uploads them to the server to start logging. SetField must run before any source or coordinate
 * setter, because those setters reload and save the IFieldHydrology record it supplies. The
 * position exists in two linked forms, decimal degrees and degrees-minutes-seconds. The
 * GPSDecimalEnabled and GPSDMSEnabled flags choose which form is being edited, so each form
 * refreshes the other without looping back. A single .shp file dropped on an enabled text box is
 * signalled through the overridable DragDropOccurred, which receives no arguments.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.WaterModel.CurveNumber;
using CropRecordsWPF;
using CoordinateSharp;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using GongSolutions.Wpf.DragDrop;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class QualeVexWorkFlowWeatherStationProperties_ViewModel : SWATMapsWorkFlowBase, IDropTarget
    {
        /// <summary>
        /// Server connection used only by the start-logging command to upload the station
        /// configuration.
        /// </summary>
        MELLAREXServerConnection _connection;

        SWATMapsWorkFlowState _state;

        /// <summary>
        /// Persisted hydrology record for the field. The source and coordinate setters reload it
        /// before comparing and save only when the value differs, so it must be assigned before any
        /// of those setters runs.
        /// </summary>
        IFieldHydrology _fieldHydrology;
        private IQualeVexStatusUpdater _statusUpdater;

        Farm_Desktop _farm;
        IField _field;
        ICropPlanting _cropPlanting;
        ICropPlantingHydrology _cropPlantingHydrology;

        bool _warnMe;
        int _progressBarProgress;
        int _progressBarMaximum;

        /// <summary>
        /// Chosen data source; only the exact string "Pessl" makes PesslStationSelected true.
        /// </summary>
        string _primaryWeatherDataSource;
        /// <summary>
        /// Its setter only ever stores exactly eight hexadecimal characters, in upper case. It
        /// stays empty until a valid ID is entered.
        /// </summary>
        string _pesslStationID;
        string _pesslStationName;
        /// <summary>
        /// Its setter only ever stores exactly five ASCII letters or digits, with case kept. It
        /// stays empty until a valid key is entered.
        /// </summary>
        string _pesslStationKey;

        /// <summary>
        /// Decimal degrees. SetField copies these from the hydrology record directly, without going
        /// through the setters.
        /// </summary>
        double _latitude;
        double _longitude;
        private string _googleMapsLink;
        private string _googleEarthLink;

        /// <summary>
        /// Degrees-minutes-seconds mirror of the decimal position. UpdateDMSGPSCoordinates writes
        /// these fields and UpdateDecimalGPSCoordinates reads them.
        /// </summary>
        int _latitudeDegrees;
        int _latitudeMinutes;
        double _latitudeSeconds;
        /// <summary>
        /// Expected to be "N" or "S". UpdateDecimalGPSCoordinates treats any value other than "N",
        /// null included, as south, and any longitude letter other than "W" as east.
        /// </summary>
        string _latitudeNorthOrSouth;
        string _longitudeEastOrWest;

        int _longitudeDegrees;
        int _longitudeMinutes;
        double _longitudeSeconds;

        /// <summary>
        /// Decimal editing is the default. DMS part edits therefore do not write back to the
        /// decimal position until GPSDMSEnabled is switched on.
        /// </summary>
        private bool _gpsDecimalEnabled;
        private bool _gpsDMSEnabled;

        private bool _isDebugMode;
        
        /// <summary>
        /// Sets the defaults: warnings on, Pessl as the data source, station name "UNKNOWN" and
        /// decimal coordinate entry.
        /// </summary>
        public QualeVexWorkFlowWeatherStationProperties_ViewModel(MELLAREXServerConnection serverConnection, ILogger<QualeVexWorkFlowWeatherStationProperties_ViewModel> logger, CurveNumberModel curveNumberModel)
        {
            _connection = serverConnection;

            _warnMe = true;
            _primaryWeatherDataSource = "Pessl";
            _pesslStationID = string.Empty;
            _pesslStationName = "UNKNOWN";
            _pesslStationKey = string.Empty;
            _gpsDecimalEnabled = true;
        }
        /// <summary>
        /// Stores the workflow state and status updater it is given; no field data is read or
        /// changed here.
        /// </summary>
        public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
        {
            _state = state;
            _statusUpdater = statusUpdater;
        }
        public void SetField(Farm_Desktop farm, Field field, ICropPlanting cropPlanting, ICropPlantingHydrology cropPlantingHydrology, IFieldHydrology fieldHydrology, IFileSyncTopic gkFieldTopic, string gkFieldFolderPath)
        {
            // The whole swap runs on the UI thread, so the change notifications raised inside
            // reach bound controls on that thread.
            RunOnUIThread(() =>
            {
                _farm = farm;
                _field = field;
                _fieldHydrology = fieldHydrology;
                _cropPlanting = cropPlanting;
                _cropPlantingHydrology = cropPlantingHydrology;

                // A blank source is replaced with "Pessl" on the hydrology object itself, but it
                // is not saved at this point.
                if (string.IsNullOrWhiteSpace(_fieldHydrology.PrimaryWeatherDataSource))
                {
                    _fieldHydrology.PrimaryWeatherDataSource = "Pessl";
                }
                _primaryWeatherDataSource = _fieldHydrology.PrimaryWeatherDataSource;
                RaisePropertyChanged("PrimaryWeatherDataSource");
                RaisePropertyChanged("PesslStationSelected");

                // The backing fields are set directly, skipping the Latitude and Longitude
                // setters. Nothing is saved, and the map links and DMS fields are not refreshed
                // here.
                _latitude = _fieldHydrology.Lat;
                RaisePropertyChanged("Latitude");

                _longitude = _fieldHydrology.Lon;
                RaisePropertyChanged("Longitude");
            });
        }
        /// <summary>
        /// Allows a move only onto an enabled, visible TextBox, and only for one .shp file. The
        /// file may come as a non-directory FileSystemNode or as a Windows file drop list holding
        /// exactly one path. Every other case sets Effects to None.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            var vt = dropInfo.VisualTarget as System.Windows.Controls.TextBox;
            if (vt != null && vt.IsEnabled && vt.IsVisible)
            {
                if (dropInfo.Data is FileSystemNode gkFileSystemNode)
                {
                    if (!gkFileSystemNode.IsDirectory)
                    {
                        // Extensions are lower-cased first, so "Map.SHP" is accepted; a null path
                        // yields a null extension, which falls to the default branch.
                        switch (System.IO.Path.GetExtension(gkFileSystemNode.FilePath)?.ToLower())
                        {
                            case ".shp":
                                dropInfo.Effects = DragDropEffects.Move;
                                break;
                            default:
                                dropInfo.Effects = DragDropEffects.None;
                                break;
                        }
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                }
                else
                {
                    if (dropInfo.Data is DataObject dataObject)
                    {
                        if (dataObject.ContainsFileDropList())
                        {
                            var ds = dataObject
                                .GetFileDropList()
                                .Cast<string>();
                            // Any finds a .shp entry and Count requires the list to hold only that
                            // one path, so two shapefiles dropped together are refused.
                            if (ds.Any(item =>
                            {
                                string extension = Path.GetExtension(item)?.ToLower();
                                return extension != null && extension.Equals(".shp");
                            }) && ds.Count() == 1)
                            {
                                dropInfo.Effects = DragDropEffects.Move;
                            }
                            else
                            {
                                dropInfo.Effects = DragDropEffects.None;
                            }
                        }
                        else
                        {
                            dropInfo.Effects = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                }
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }
        /// <summary>
        /// Repeats the target check from DragOver, then calls DragDropOccurred for a FileSystemNode
        /// or for any data object that carries a file drop list. The .shp and single-file filtering
        /// lives in DragOver, whose Effects value decides whether the drop is offered.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            var vt = dropInfo.VisualTarget as System.Windows.Controls.TextBox;
            if (vt != null && vt.IsEnabled && vt.IsVisible)
            {
                if (dropInfo.Data is FileSystemNode gkFileSystemNode)
                {
                    DragDropOccurred();
                }
                else
                {
                    if (dropInfo.Data is DataObject dataObject)
                    {
                        if (dataObject.ContainsFileDropList())
                        {
                            DragDropOccurred();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hook for derived classes; it is empty here and receives no arguments.
        /// </summary>
        public virtual void DragDropOccurred()
        {

        }


        public bool WarnMe
        {
            get
            {
                return _warnMe;
            }
            set
            {
                _warnMe = value;
                RaisePropertyChanged("WarnMe");
            }
        }
        public int ProgressBarProgress
        {
            get
            {
                return _progressBarProgress;
            }
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged("ProgressBarProgress");
            }
        }
        public int ProgressBarMaximum
        {
            get
            {
                return _progressBarMaximum;
            }
            set
            {
                _progressBarMaximum = value;
                RaisePropertyChanged("ProgressBarMaximum");
            }
        }

        /// <summary>
        /// Derived from the source string, so every change to the source also raises this
        /// property's name.
        /// </summary>
        public bool PesslStationSelected
        {
            get
            {
                return _primaryWeatherDataSource == "Pessl";
            }
        }
        public string PrimaryWeatherDataSource
        {
            get
            {
                return _primaryWeatherDataSource;
            }
            set
            {
                // Reload comes first, so the comparison is against the stored value. Save runs
                // only when the stored source differs, so setting the same value again writes
                // nothing.
                _primaryWeatherDataSource = value;
                _fieldHydrology.Reload();
                if (_fieldHydrology.PrimaryWeatherDataSource != _primaryWeatherDataSource)
                {
                    _fieldHydrology.PrimaryWeatherDataSource = _primaryWeatherDataSource;
                    _fieldHydrology.Save();
                }
                RaisePropertyChanged("PrimaryWeatherDataSource");
                RaisePropertyChanged("PesslStationSelected");
            }
        }
        public string PesslStationID
        {
            get
            {
                return _pesslStationID;
            }
            set
            {
                // check if the value is valid
                Regex regex = new Regex(@"^[A-Fa-f0-9]+$");
                // Accepts exactly eight hex digits: "00a1b2c3" is stored as "00A1B2C3", while the
                // six-digit "A1B2C3" is refused with a dialog. On refusal the old value stays, and
                // the notification below still fires so the bound box shows the old value again.
                bool result = regex.IsMatch(value);
                if (value.Length == 8 & result)
                {
                    _pesslStationID = value.ToUpper();
                }
                else
                {
                    RunOnUIThread(() =>
                    {
                        Dialog.showMessageBox(ParentWindow, "I don't think that this StationID " + 
                            "is correct. It should be 8 characters/digits long, and contain " + 
                            "0-9A-F. If it's not long enough, put some zeros in front of it " + 
                            "to make it 8 long.", "Error", MessageBoxButton.OK, 
                            MessageBoxImage.Hand, MessageBoxResult.OK);
                    });
                }
                RaisePropertyChanged("PesslStationID");
            }
        }
        public string PesslStationName
        {
            get
            {
                return _pesslStationName;
            }
            set
            {
                _pesslStationName = value;
                RaisePropertyChanged("PesslStationName");
            }
        }
        public string PesslStationKey
        {
            get
            {
                return _pesslStationKey;
            }
            set
            {
                // check if the value is valid
                Regex regex = new Regex(@"^[A-Za-z0-9]+$");
                bool result = regex.IsMatch(value);
                // The key must be exactly five ASCII letters or digits and keeps its case, e.g.
                // "aB3x9". A rejected value leaves the old key in place and shows a dialog.
                if (value.Length == 5 & result)
                {
                    _pesslStationKey = value;
                }
                else
                {
                    RunOnUIThread(() =>
                    {
                        Dialog.showMessageBox(ParentWindow, "I don't think that this StationKey " + 
                        "is correct. It should be 5 characters/digits long, and contain " + 
                        "0-9A-Z or lowercase a-z.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand, 
                        MessageBoxResult.OK);
                    });
                }
                RaisePropertyChanged("PesslStationKey");
            }
        }

        public double Latitude
        {
            get
            {
                return _latitude;
            }
            set
            {
                // Out-of-range input shows a dialog and leaves _latitude unchanged. The
                // notification at the end still fires, so the view re-reads the old value.
                if (value >= -90 && value <= 90)
                {
                    _latitude = value;
                    updateGoogleMapsEarthLinks();
                    _fieldHydrology.Reload();
                    if (_fieldHydrology.Lat != _latitude)
                    {
                        if (_latitude >= -90 && _latitude <= 90)
                        {
                            _fieldHydrology.Lat = _latitude;
                            _fieldHydrology.Save();
                        }
                    }
                    // In decimal mode the DMS fields are recomputed from the new value. With DMS
                    // mode on, those fields are the source and are left as typed.
                    if (GPSDecimalEnabled)
                    {
                        UpdateDMSGPSCoordinates();
                    }
                }
                else
                {
                    RunOnUIThread(() =>
                    {
                        Dialog.showMessageBox(ParentWindow, 
                                        "Latitude must be -90 > value > 90. " + 
                                        "Did you switch with Longitude?", "Error", 
                                        MessageBoxButton.OK, MessageBoxImage.Hand, 
                                        MessageBoxResult.OK);
                    });
                }
                    
                RaisePropertyChanged("Latitude");
            }
        }

        public double Longitude
        {
            get
            {
                return _longitude;
            }
            set
            {
                // Follows the same flow as Latitude, with the range -180 to 180: reload, save only
                // on a difference, then refresh the DMS fields in decimal mode.
                if (value >= -180 && value <= 180)
                {
                    _longitude = value;
                    _fieldHydrology.Reload();
                    updateGoogleMapsEarthLinks();
                    if (_fieldHydrology.Lon != _longitude)
                    {
                        _fieldHydrology.Lon = _longitude;
                        _fieldHydrology.Save();
                    }
                    if (GPSDecimalEnabled)
                    {
                        UpdateDMSGPSCoordinates();
                    }
                }
                else
                {
                    RunOnUIThread(() =>
                    {
                        Dialog.showMessageBox(ParentWindow, 
                                                    "Longitude must be -180 > value > 180.", "Error", 
                                                    MessageBoxButton.OK, MessageBoxImage.Hand, 
                                                    MessageBoxResult.OK);
                    });
                }
                RaisePropertyChanged("Longitude");
            }
        }

        /// <summary>
        /// Called from both coordinate setters after a value is accepted, so the links follow the
        /// current position.
        /// </summary>
        void updateGoogleMapsEarthLinks()
        {
            // The links use the invariant number format, so the decimal separator is always a dot
            // whatever the current culture. The Maps link keeps a comma between the coordinates,
            // where GPS.GoogleMapsLink puts a '+', so only the Earth link comes from GPS.
            GoogleMapsLink = FormattableString.Invariant($"https://maps.google.com/maps?t=k&q=loc:{Latitude},{Longitude}");
            GoogleEarthLink = CropRecordsPCL.Helper.GPS.GoogleEarthLink(Latitude, Longitude);
        }

        public string GoogleMapsLink
        {
            get
            {
                return _googleMapsLink;
            }
            set
            {
                _googleMapsLink = value;
                RaisePropertyChanged("GoogleMapsLink");
            }
        }
        public string GoogleEarthLink
        {
            get
            {
                return _googleEarthLink;
            }
            set
            {
                _googleEarthLink = value;
                RaisePropertyChanged("GoogleEarthLink");
            }
        }
        /// <summary>
        /// Builds decimal degrees from the DMS fields and assigns them through the Latitude and
        /// Longitude setters, so range checks, saving and link updates all apply. Example: 45, 30,
        /// 0 with "S" gives -45.5. Each DMS setter calls this while DMS mode is on.
        /// </summary>
        public void UpdateDecimalGPSCoordinates()
        {
            CoordinateSharp.Coordinate c = new CoordinateSharp.Coordinate();
            if (_latitudeNorthOrSouth == "N")
            {
                c.Latitude = new CoordinatePart(_latitudeDegrees, _latitudeMinutes, _latitudeSeconds, CoordinateSharp.CoordinatesPosition.N);
            }
            else
            {
                c.Latitude = new CoordinatePart(_latitudeDegrees, _latitudeMinutes, _latitudeSeconds, CoordinateSharp.CoordinatesPosition.S);
            }
            if (_longitudeEastOrWest == "W")
            {
                c.Longitude = new CoordinatePart(_longitudeDegrees, _longitudeMinutes, _longitudeSeconds, CoordinateSharp.CoordinatesPosition.W);
            }
            else
            {
                c.Longitude = new CoordinatePart(_longitudeDegrees, _longitudeMinutes, _longitudeSeconds, CoordinateSharp.CoordinatesPosition.E);
            }
            Latitude = c.Latitude.ToDouble();
            Longitude = c.Longitude.ToDouble();
        }

        /// <summary>
        /// Splits the current decimal position into DMS parts with CoordinateSharp and writes them
        /// through the public setters, so each part raises its own notification. Example: latitude
        /// -45.5 becomes 45, 30, 0 and "S". Those setters call back into
        /// UpdateDecimalGPSCoordinates only while _gpsDMSEnabled is true.
        /// </summary>
        public void UpdateDMSGPSCoordinates()
        {
            CoordinateSharp.Coordinate c = new CoordinateSharp.Coordinate(_latitude, _longitude);
            LatitudeDegrees = c.Latitude.Degrees;
            LatitudeMinutes = c.Latitude.Minutes;
            LatitudeSeconds = c.Latitude.Seconds;
            if (c.Latitude.Position == CoordinateSharp.CoordinatesPosition.N)
            {
                LatitudeNorthOrSouth = "N";
            }
            else
            {
                LatitudeNorthOrSouth = "S";
            }
            LongitudeDegrees = c.Longitude.Degrees;
            LongitudeMinutes = c.Longitude.Minutes;
            LongitudeSeconds = c.Longitude.Seconds;
            if (c.Longitude.Position == CoordinateSharp.CoordinatesPosition.E)
            {
                LongitudeEastOrWest = "E";
            }
            else
            {
                LongitudeEastOrWest = "W";
            }
        }

        public int LatitudeDegrees
        {
            get
            {
                return _latitudeDegrees;
            }
            set
            {
                _latitudeDegrees = value;
                // A part change recomputes the decimal position only in DMS mode. Otherwise the
                // value is just stored, which is what happens while UpdateDMSGPSCoordinates fills
                // the parts. Every DMS setter below follows this pattern.
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LatitudeDegrees");
            }
        }

        public int LatitudeMinutes
        {
            get
            {
                return _latitudeMinutes;
            }
            set
            {
                _latitudeMinutes = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LatitudeMinutes");
            }
        }

        public double LatitudeSeconds
        {
            get
            {
                return _latitudeSeconds;
            }
            set
            {
                _latitudeSeconds = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LatitudeSeconds");
            }
        }
        public string LatitudeNorthOrSouth
        {
            get
            {
                return _latitudeNorthOrSouth;
            }
            set
            {
                _latitudeNorthOrSouth = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LatitudeNorthOrSouth");
            }
        }
        public string LongitudeEastOrWest
        {
            get
            {
                return _longitudeEastOrWest;
            }
            set
            {
                _longitudeEastOrWest = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LongitudeEastOrWest");
            }
        }
        public int LongitudeDegrees
        {
            get
            {
                return _longitudeDegrees;
            }
            set
            {
                _longitudeDegrees = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LongitudeDegrees");
            }
        }
        public int LongitudeMinutes
        {
            get
            {
                return _longitudeMinutes;
            }
            set
            {
                _longitudeMinutes = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LongitudeMinutes");
            }
        }
        public double LongitudeSeconds
        {
            get
            {
                return _longitudeSeconds;
            }
            set
            {
                _longitudeSeconds = value;
                if (_gpsDMSEnabled)
                {
                    UpdateDecimalGPSCoordinates();
                }
                RaisePropertyChanged("LongitudeSeconds");
            }
        }

        /// <summary>
        /// Setting this alone does not change GPSDMSEnabled; only the GPSDMSEnabled setter keeps
        /// the two flags opposite.
        /// </summary>
        public bool GPSDecimalEnabled
        {
            get
            {
                return _gpsDecimalEnabled;
            }
            set
            {
                _gpsDecimalEnabled = value;
                RaisePropertyChanged("GPSDecimalEnabled");
            }
        }

        public bool GPSDMSEnabled
        {
            get
            {
                return _gpsDMSEnabled;
            }
            set
            {
                // Turning DMS on switches decimal off and vice versa, so the two coordinate forms
                // never both push changes into each other.
                _gpsDMSEnabled = value;
                if (GPSDMSEnabled)
                {
                    GPSDecimalEnabled = false;
                }
                else
                {
                    GPSDecimalEnabled = true;
                }
                RaisePropertyChanged("GPSDMSEnabled");
            }
        }

        public bool IsDebugMode
        {
            get
            {
                return _isDebugMode;
            }
            set
            {
                _isDebugMode = value;
                RaisePropertyChanged("IsDebugMode");
            }
        }

        /// <summary>
        /// Each read of this property returns a new DelegateCommand that wraps the upload method.
        /// </summary>
        public ICommand StartPollingThisPesslWeatherStationCommand
        {
            get
            {
                return new DelegateCommand(() => StartPollingThisPesslWeatherStationCommand2());
            }
        }
        /// <summary>
        /// Checks the inputs in order and stops at the first failure with a dialog: ID present and
        /// 8 long, key present and 5 long, latitude within -90 to 90, longitude within -180 to 180.
        /// A coordinate of exactly 0 is treated as not filled in.
        /// </summary>
        async void StartPollingThisPesslWeatherStationCommand2()
        {
            // Lets do some checks:
            string basicInfo = " To start logging, the system needs the GPS coordinates of the " + 
                "weather station, the Station ID (length of 8 alphanumeric) and the Station Key(5).";

            if (string.IsNullOrWhiteSpace(PesslStationID))
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "You need to fill in the Station ID to submit this to the database to start logging." + basicInfo, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
                return;
            }
            if (PesslStationID.Length != 8)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "The station ID must be 8 digits/characters long." + basicInfo, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
                return;
            }
            if (string.IsNullOrWhiteSpace(PesslStationKey))
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "You need to fill in the Station Key to submit this to the database to start logging." + basicInfo, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
                return;
            }
            if (PesslStationKey.Length != 5)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "The station key must be 5 digits/characters long." + basicInfo, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
                return;
            }
            if (Latitude < -90 || Latitude > 90 || Latitude == 0)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "You need to fill in the Latitude to submit this to the database to start logging, it doesn't look right." + basicInfo, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
                return;
            }
            if (Longitude < -180 || Longitude > 180 || Longitude == 0)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "You need to fill in the Longitude to submit this to the database to start logging, it doesn't look right." + basicInfo, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
                return;
            }
            // The upload reads Lat and Lon from the freshly reloaded hydrology record, not from
            // this view model's fields. Accepted setter values are saved to that record, so the
            // two agree after any edit made here.
            _fieldHydrology.Reload();
            UploadWeatherStationConfigurationDetailsResultDTO result = await UploadWeatherStationConfigurationDetailsRequest.UploadWeatherStationConfigurationDetails(_connection, _fieldHydrology.AutoGenerateWaterMapsCompanyID, _pesslStationName, _pesslStationID, _pesslStationKey, _fieldHydrology.Lat, _fieldHydrology.Lon, 1);
            // A null result and a result flagged with Errors both lead to the error dialog. The
            // null-conditional result?.ErrorMessage keeps the null case from throwing.
            if (result != null && !result.Errors)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "Pessl Weather station set up OK: " + result?.Message, "Info",
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                });
            }
            else
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "Something went wrong with the upload: " + result?.ErrorMessage, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                });
            }
        }

        /// <summary>
        /// Overrides the base hook with no action.
        /// </summary>
        protected override void ClearGrids()
        {
        }
    }
}
