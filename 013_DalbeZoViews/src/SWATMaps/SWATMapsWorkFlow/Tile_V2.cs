/*
 * Holds one lidar tile returned by a server search, exposes its metadata as change-notifying
 * properties for binding, and downloads it. Load copies a server result plus the field folder,
 * boundary shapefile name, padding and flags into the properties, and must run before a download.
 * DownloadTileCommand then picks one of two paths from DownloadAsCroppedTile__bool. The whole-file
 * path resolves a URL and streams the file into the field folder, with WebClient events updating
 * DownloadStatus and DownloadInProgress. The cropped path pads the shapefile's bounding box, asks
 * the server to crop the tile, and writes the returned Base64 payloads to disk.
 */
using CoordinateSharp;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// The server connection given to the constructor is used by both server requests: the
    /// temporary URL lookup and the crop request.
    /// </summary>
    [SRDITransient]
    public class Tile_V2 : ViewModelBase, IComparable<Tile_V2>
    {
        private bool _visible = false;
        private string _provider__text = string.Empty;
        private string _project__text = string.Empty;
        private string _tilereference__text = string.Empty;
        private string _sourceShapefile__text = string.Empty;
        public bool _downloadAsCroppedTile__bool = false;
        private string _tileName = string.Empty;
        private string _shapewkt__text = string.Empty;
        /// <summary>
        /// Both timestamps stay at DateTime.MinValue until Load copies them from the server result.
        /// </summary>
        private DateTime _lidar_observed_utc = DateTime.MinValue;
        private DateTime _last_modified_utc = DateTime.MinValue;
        private string _server__text = string.Empty;
        private string _filepath__text = string.Empty;
        private string _link__URL = string.Empty;
        private string _fieldRoot__text = string.Empty;
        /// <summary>
        /// The buffered bounds stay at zero until a cropped download computes them from the
        /// boundary shapefile and the padding.
        /// </summary>
        private double _buffered_MaxX__4326 = 0;
        private double _buffered_MaxY__4326 = 0;
        private double _buffered_MinX__4326 = 0;
        private double _buffered_MinY__4326 = 0;
        private double _paddingDistance__m = 0;
        /// <summary>
        /// Extents start at double.MinValue until Load fills them; the __orig set is in the tile's
        /// own projection, which OrigEPSG__int identifies, and the __4326 set is in latitude and
        /// longitude degrees.
        /// </summary>
        private double _maxExtentX__4326 = double.MinValue;
        private double _maxExtentY__4326 = double.MinValue;
        private double _minExtentX__4326 = double.MinValue;
        private double _minExtentY__4326 = double.MinValue;
        private double _maxExtentX__orig = double.MinValue;
        private double _maxExtentY__orig = double.MinValue;
        private double _minExtentX__orig = double.MinValue;
        private double _minExtentY__orig = double.MinValue;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Sent to the server to obtain a temporary download URL when the tile is not an Internet
        /// file; only Load assigns it.
        /// </summary>
        private Guid _lidarIndexID;
        private int _origepsg__int = 0;
        private long filesize__long = 0;
        private long _selectedMaxDownloadFileSize__bytes = 0;
        private bool _downloadInProgress = false;
        private bool _isADMSCompatible = false;
        private string _downloadStatus;
        private string _tileInfo;
        /// <summary>
        /// Starts as UNKNOWN; Load sets it to DSM for every tile.
        /// </summary>
        private Lidar.TileType _tileType  = Lidar.TileType.UNKNOWN;

        public string Provider__text
        {
            get { return _provider__text; }
            set
            {
                _provider__text = value;
                RaisePropertyChanged(nameof(Provider__text));
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                RaisePropertyChanged(nameof(Visible));
            }
        }

        public string Project__text
        {
            get { return _project__text; }
            set
            {
                _project__text = value;
                RaisePropertyChanged(nameof(Project__text));
                // Project is computed from _project__text, so bindings to it are notified here
                // too.
                RaisePropertyChanged(nameof(Project));
            }
        }

        public string Project
        {
            get 
            { 
                // The placeholder value "WillFillInLater" is shown as "?"; any other value,
                // including empty, passes through unchanged.
                return ((_project__text == "WillFillInLater") ? "?" : _project__text); 
            }
        }

        public string Tilereference__text
        {
            get { return _tilereference__text; }
            set
            {
                _tilereference__text = value;
                RaisePropertyChanged(nameof(Tilereference__text));
            }
        }

        public Guid LidarIndexID
        {
            get { return _lidarIndexID; }
            private set
            {
                _lidarIndexID = value;
            }
        }

        public string SourceShapefile__text
        {
            get { return _sourceShapefile__text; }
            set
            {
                _sourceShapefile__text = value;
                RaisePropertyChanged(nameof(SourceShapefile__text));
            }
        }

        public bool DownloadAsCroppedTile__bool
        {
            get { return _downloadAsCroppedTile__bool; }
            set
            {
                _downloadAsCroppedTile__bool = value;
                RaisePropertyChanged(nameof(DownloadAsCroppedTile__bool));
            }
        }

        public double Buffered_MaxX__4326
        {
            get { return _buffered_MaxX__4326; }
            set
            {
                _buffered_MaxX__4326 = value;
                RaisePropertyChanged(nameof(Buffered_MaxX__4326));
            }
        }

        public double Buffered_MaxY__4326
        {
            get { return _buffered_MaxY__4326; }
            set
            {
                _buffered_MaxY__4326 = value;
                RaisePropertyChanged(nameof(Buffered_MaxY__4326));
            }
        }

        public double Buffered_MinX__4326
        {
            get { return _buffered_MinX__4326; }
            set
            {
                _buffered_MinX__4326 = value;
                RaisePropertyChanged(nameof(Buffered_MinX__4326));
            }
        }

        public double Buffered_MinY__4326
        {
            get { return _buffered_MinY__4326; }
            set
            {
                _buffered_MinY__4326 = value;
                RaisePropertyChanged(nameof(Buffered_MinY__4326));
            }
        }

        public double PaddingDistance__m
        {
            get { return _paddingDistance__m; }
            set
            {
                _paddingDistance__m = value;
                RaisePropertyChanged(nameof(PaddingDistance__m));
            }
        }

        public string TileName
        {
            get { return _tileName; }
            set
            {
                // Keeps only the last path segment when it ends in tif, las or laz, in all-lower
                // or all-upper case. For example, "/data/block7/t123.laz" gives "t123.laz" because
                // the greedy ".*" consumes up to the final slash.
                _tileName = SimpleRegex.firstGroupMatchJustLikeInPerl(value, @".*\/(.*\.(tif|TIF|las|LAS|laz|LAZ)$)");
                RaisePropertyChanged(nameof(TileName));
            }
        }

        public string Shapewkt__text
        {
            get { return _shapewkt__text; }
            set
            {
                _shapewkt__text = value;
                RaisePropertyChanged(nameof(Shapewkt__text));
            }
        }

        public DateTime Lidar_observed_utc
        {
            get { return _lidar_observed_utc; }
            set
            {
                _lidar_observed_utc = value;
                RaisePropertyChanged(nameof(Lidar_observed_utc));
            }
        }

        public DateTime Last_modified_utc
        {
            get { return _last_modified_utc; }
            set
            {
                _last_modified_utc = value;
                RaisePropertyChanged(nameof(Last_modified_utc));
            }
        }

        public string Server__text
        {
            get { return _server__text; }
            set
            {
                _server__text = value;
                RaisePropertyChanged(nameof(Server__text));
            }
        }

        public string Filepath__text
        {
            get { return _filepath__text; }
            set
            {
                _filepath__text = value;
                RaisePropertyChanged(nameof(Filepath__text));
            }
        }

        public string Link__URL
        {
            // Built on each read from Server__text and Filepath__text; the setter discards its
            // value. It is only used in the progress log line.
            get { return "https://" + Server__text + Filepath__text; }
            set
            {
            }
        }

        public string FieldRoot__text
        {
            get { return _fieldRoot__text; }
            set
            {
                // Set without a change notification; both download paths read it as the target
                // folder.
                _fieldRoot__text = value;
            }
        }

        public string CroppedFilename__text
        {
            get
            {
                // The greedy match up to the last slash keeps the file name. For example,
                // "/d/t1.tif" gives "t1.tif".
                var filename = SimpleRegex.firstGroupMatchJustLikeInPerl(_filepath__text, @".*\/(.*?)$");
                // The greedy ".*" before "\." reaches the last dot, so "/d/t1.tif" gives "tif".
                var extension = SimpleRegex.firstGroupMatchJustLikeInPerl(_filepath__text, @".*\/.*\.(.*?)$");

                // For example, a padding of 25 gives "t1.tif.Cropped.25.tif". double.ToString uses
                // the current culture, so a padding of 2.5 can appear as "2,5".
                return filename + ".Cropped." + PaddingDistance__m.ToString() + "." + extension;
            }
            set
            {
            }
        }

        public double MaxExtentX__4326
        {
            get { return _maxExtentX__4326; }
            set
            {
                _maxExtentX__4326 = value;
                RaisePropertyChanged(nameof(MaxExtentX__4326));
            }
        }

        public double MaxExtentY__4326
        {
            get { return _maxExtentY__4326; }
            set
            {
                _maxExtentY__4326 = value;
                RaisePropertyChanged(nameof(MaxExtentY__4326));
            }
        }

        public double MinExtentX__4326
        {
            get { return _minExtentX__4326; }
            set
            {
                _minExtentX__4326 = value;
                RaisePropertyChanged(nameof(MinExtentX__4326));
            }
        }

        public double MinExtentY__4326
        {
            get { return _minExtentY__4326; }
            set
            {
                _minExtentY__4326 = value;
                RaisePropertyChanged(nameof(MinExtentY__4326));
            }
        }

        public double MaxExtentX__orig
        {
            get { return _maxExtentX__orig; }
            set
            {
                _maxExtentX__orig = value;
                RaisePropertyChanged(nameof(MaxExtentX__orig));
            }
        }

        public double MaxExtentY__orig
        {
            get { return _maxExtentY__orig; }
            set
            {
                _maxExtentY__orig = value;
                RaisePropertyChanged(nameof(MaxExtentY__orig));
            }
        }

        public double MinExtentX__orig
        {
            get { return _minExtentX__orig; }
            set
            {
                _minExtentX__orig = value;
                RaisePropertyChanged(nameof(MinExtentX__orig));
            }
        }

        public double MinExtentY__orig
        {
            get { return _minExtentY__orig; }
            set
            {
                _minExtentY__orig = value;
                RaisePropertyChanged(nameof(MinExtentY__orig));
            }
        }

        public int OrigEPSG__int
        {
            get { return _origepsg__int; }
            set
            {
                _origepsg__int = value;
                RaisePropertyChanged(nameof(OrigEPSG__int));
            }
        }

        public long Filesize__long
        {
            get { return filesize__long; }
            set
            {
                filesize__long = value;
                RaisePropertyChanged(nameof(Filesize__long));
            }
        }

        public long SelectedMaxDownloadFileSize__bytes
        {
            get { return _selectedMaxDownloadFileSize__bytes; }
            set
            {
                _selectedMaxDownloadFileSize__bytes = value;
                RaisePropertyChanged(nameof(SelectedMaxDownloadFileSize__bytes));
            }
        }

        public bool DownloadInProgress
        {
            get { return _downloadInProgress; }
            set
            {
                _downloadInProgress = value;
                RaisePropertyChanged(nameof(DownloadInProgress));
            }
        }

        public bool IsADMSCompatible
        {
            get { return _isADMSCompatible; }
            set
            {
                _isADMSCompatible = value;
                RaisePropertyChanged(nameof(IsADMSCompatible));
            }
        }

        public string DownloadStatus
        {
            get { return _downloadStatus; }
            set
            {
                _downloadStatus = value;
                RaisePropertyChanged(nameof(DownloadStatus));
            }
        }

        public string TileInfo
        {
            get { return _tileInfo; }
            set
            {
                _tileInfo = value;
                RaisePropertyChanged(nameof(TileInfo));
            }
        }

        public Lidar.TileType TileType
        {
            get { return _tileType; }
            set
            {
                _tileType = value;
                RaisePropertyChanged(nameof(TileType));
            }
        }

        /// <summary>
        /// The client device user is stored here, and the server connection is kept for the
        /// download requests.
        /// </summary>
        public Tile_V2(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// The parameter values are not checked. boundaryShapeFile is joined to gkFieldFolderPath,
        /// and selectedPaddingSizeInMeters must parse as a number.
        /// </summary>
        public void Load(ServerSync_Lidar_GetLidarTilesGivenWKT_Tile_Result_V2 tileResultV2, 
            string gkFieldFolderPath, 
            string boundaryShapeFile, 
            string fileStatus, 
            string selectedPaddingSizeInMeters,
            string tileInfo,
            bool downloadAsCroppedTile__bool,
            bool admsCompatible)
        {
            Filepath__text = tileResultV2.filepath__text;
            Last_modified_utc = tileResultV2.last_modified_utc;
            Lidar_observed_utc = tileResultV2.lidar_observed_utc;
            MaxExtentX__4326 = tileResultV2.maxextentx__4326;
            MaxExtentX__orig = tileResultV2.maxextentx__orig;
            MaxExtentY__4326 = tileResultV2.maxextenty__4326;
            MaxExtentY__orig = tileResultV2.maxextenty__orig;
            MinExtentX__4326 = tileResultV2.minextentx__4326;
            MinExtentX__orig = tileResultV2.minextentx__orig;
            MinExtentY__4326 = tileResultV2.minextenty__4326;
            MinExtentY__orig = tileResultV2.minextenty__orig;
            OrigEPSG__int = tileResultV2.origepsg__int;
            Project__text = tileResultV2.project__text;
            // Takes the same file path as Filepath__text, trimmed by the TileName setter to the
            // file name used for a whole-file download.
            TileName = tileResultV2.filepath__text;
            Provider__text = tileResultV2.provider__text;
            Server__text = tileResultV2.server__text;
            Shapewkt__text = tileResultV2.shapewkt__text;
            Filesize__long = tileResultV2.filesize__bigint;
            Tilereference__text = tileResultV2.tilereference__text;
            LidarIndexID = tileResultV2.lidarIndexID;
            Visible = true;
            DownloadInProgress = false;
            DownloadStatus = fileStatus;
            TileInfo = tileInfo;
            DownloadAsCroppedTile__bool = downloadAsCroppedTile__bool;
            // Joined with a backslash, so gkFieldFolderPath should not already end in one; the
            // cropped path loads this shapefile.
            SourceShapefile__text = gkFieldFolderPath + "\\" + boundaryShapeFile;
            PaddingDistance__m = Convert.ToDouble(selectedPaddingSizeInMeters);
            FieldRoot__text = gkFieldFolderPath;
            IsADMSCompatible = admsCompatible;
            // Set to DSM whatever the server result contains.
            TileType = Lidar.TileType.DSM;
            
        }

        /// <summary>
        /// Downloads the specified tile
        /// </summary>
        public ICommand DownloadTileCommand
        {
            get
            {
                // Each read of the property builds a new command, and the cropped-or-whole choice
                // is made from the flag's value when the command runs, not when it is bound.
                return new DelegateCommand(async () =>
                {
                    if (DownloadAsCroppedTile__bool)
                    {
                        await DownloadTileAsCroppedTile().ConfigureAwait(false);
                    }
                    else
                    {
                        await DownloadFileAsRegularTile();
                    }
                });
            }
        }

        /// <summary>
        /// Returns the address a whole-file download should fetch, or an empty string when none
        /// could be obtained.
        /// </summary>
        private async Task<string> GetURL()
        {
            //if the file is an external file, then use its download link.
            if (this.Server__text == "Internet")
            {
                // For Internet tiles the stored file path is already the full download link.
                return this.Filepath__text;
            }
            else
            {
                //else get a temporary url for the tile's lidarIndexID
                var result = await GetLidarTileTemporaryURL_V1Request.GetLidarTileTemporaryURL_V1(_serverConnection, this.LidarIndexID);  
                // A null response or a null TemporaryUrl becomes "", which
                // DownloadFileAsRegularTile treats as a failed download.
                var url = result?.TemporaryUrl ?? "";
                return url;
            }
        }

        private async Task DownloadFileAsRegularTile()
        {
            // The busy state and status are shown before the URL lookup, so the UI reflects the
            // wait for the server.
            DownloadInProgress = true;
            DownloadStatus = "0% done.";
            WebClient webClient = new WebClient();

            string url = await GetURL();
            // With no URL, both the busy flag and the status are reset here, because no completion
            // event will fire to do it.
            if (string.IsNullOrEmpty(url))
            {
                DownloadStatus = "Download failed.";
                DownloadInProgress = false;
                return;
            }
            // The file is saved under the field folder with the name extracted by the TileName
            // setter.
            var downloadLocation = this.FieldRoot__text + "\\" + this.TileName;

            webClient.BaseAddress = url; //Assigns the URL of the file to be downloaded
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadCompleted);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            // DownloadFileAsync returns at once; ProgressChanged updates the percentage, and
            // DownloadCompleted sets the final status and clears DownloadInProgress.
            webClient.DownloadFileAsync(new Uri(url), downloadLocation);
        }

        private async Task DownloadTileAsCroppedTile()
        {
            DownloadStatus = "Loading Shapefile...";
            // The field boundary shapefile built in Load supplies the GPS bounding box that is
            // padded below.
            ShapeFile LidarField_Boundary_Shapefile = ShapeFile.LoadPointShapefile(this.SourceShapefile__text);

            DownloadStatus = "Calculating Buffered Boundary...";
            // The CoordinateSharp constructor takes latitude first, so the Y bounds come before
            // the X bounds. These are the lower-left and upper-right corners of the boundary.
            Coordinate llCoordinate = new Coordinate(LidarField_Boundary_Shapefile.YminGPS, LidarField_Boundary_Shapefile.XminGPS);
            Coordinate urCoordinate = new Coordinate(LidarField_Boundary_Shapefile.YmaxGPS, LidarField_Boundary_Shapefile.XmaxGPS);

            // leftCoordinate is the same object as llCoordinate. Moving it PaddingDistance__m
            // metres on bearing 270 (west) and then 180 (south) over the ellipsoid pushes the
            // corner outward. For example, a padding of 50 moves it about 50 m west and 50 m
            // south.
            var leftCoordinate = llCoordinate;
            leftCoordinate.Move(PaddingDistance__m, 270, Shape.Ellipsoid);
            leftCoordinate.Move(PaddingDistance__m, 180, Shape.Ellipsoid);

            // rightCoordinate and urCoordinate name the same object, so the move east (90) and the
            // move north (0) both apply to the corner that is later read from urCoordinate.
            var rightCoordinate = urCoordinate;
            urCoordinate.Move(PaddingDistance__m, 90, Shape.Ellipsoid);
            rightCoordinate.Move(PaddingDistance__m, 0, Shape.Ellipsoid);

            //convert to decimal degrees
            Buffered_MinX__4326 = leftCoordinate.Longitude.DecimalDegree;
            // The padded corners become the latitude and longitude bounds that are sent to the
            // crop request.
            Buffered_MinY__4326 = leftCoordinate.Latitude.DecimalDegree;
            Buffered_MaxX__4326 = urCoordinate.Longitude.DecimalDegree;
            Buffered_MaxY__4326 = urCoordinate.Latitude.DecimalDegree;

            DownloadStatus = "Starting Cropping operation...";

            // The busy flag is raised only after the boundary is computed, just before the server
            // call.
            DownloadInProgress = true;

            // The server crops the tile at Filepath__text to the padded box. The box is given in
            // degrees, with the tile's original EPSG and the ADMS flag. ConfigureAwait(false)
            // allows the rest of the method to resume on a thread other than the caller's.
            var resultDTO = await GetLidarCroppedTile_V2Request.GetLidarCroppedTile_V2(_serverConnection, 
                Filepath__text, 
                Buffered_MaxX__4326, 
                Buffered_MinX__4326, 
                Buffered_MaxY__4326, 
                Buffered_MinY__4326, 
                IsADMSCompatible,
                OrigEPSG__int)
                .ConfigureAwait(false);

            // Logs the fully qualified method name once the server call has returned.
            TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": wait.");

            // The four outcomes are checked in order: no response, a response with errors,
            // success, and then any other response, which gets the generic error box.
            if (resultDTO is null)
            {
                // Message boxes are passed to RunOnUIThread because this code may not be on the
                // caller's thread after the await.
                RunOnUIThread(new Action(() => { Helper.Dialog.showMessageBox(ParentWindow, "Error c6RfskMIHW56MPBSuf: Something went wrong with downloading the tile:", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK); }));
                
            }
            else if (resultDTO.Errors)
            {
                // Same error code as the null case, but the server's ErrorMessage is appended to
                // the text.
                RunOnUIThread(new Action(() => { Helper.Dialog.showMessageBox(ParentWindow, "Error c6RfskMIHW56MPBSuf: Something went wrong with downloading the tile: " + resultDTO.ErrorMessage, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK); }));
            }
            else if (resultDTO.Success)
            {
                // CroppedFilename__text depends only on this tile's path and padding, so every
                // returned entry is written to the same file path. The status names the last one
                // written.
                foreach (ServerSync_Lidar_GetCroppedTile_Tile_Result_V2 serverSync_Lidar_GetCroppedTile_Tile_Result in resultDTO.Tiles)
                {
                    var dlFilename = FieldRoot__text + "\\" + CroppedFilename__text;
                    Base64.Base64ToFile(serverSync_Lidar_GetCroppedTile_Tile_Result.cropppedTile__string, dlFilename, true);
                    DownloadStatus = "Downloaded " + CroppedFilename__text;
                }
            }
            else
            {
                RunOnUIThread(new Action(() => { Helper.Dialog.showMessageBox(ParentWindow, "Error LCY3cHyalI5t2vn6cS: Problem downloading tiles.", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK); }));
            }

            // Reached on every outcome that returns normally, so a server error still clears the
            // busy flag.
            DownloadInProgress = false;


        }

        //Event to track the progress
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Called when the download progresses; updates the status text.
            if (sender.GetType() == typeof(WebClient))
            {
                WebClient webClient = (WebClient)sender;
                // For example, ProgressPercentage 42 gives "42% done.", which is also logged with
                // Link__URL.
                DownloadStatus = Convert.ToString(e.ProgressPercentage) + "% done.";
                TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + DownloadStatus + " " + Link__URL);
            }
        }

        //The event that will trigger when the WebClient is completed
        private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Only a WebClient sender clears the in-progress flag; an error or cancellation in
            // the completion arguments is reported as a failed download.
            if (sender.GetType() == typeof(WebClient))
            {
                WebClient webClient = (WebClient)sender;

                DownloadStatus = (e.Error != null || e.Cancelled) ? "Download failed." : "Download completed.";
                DownloadInProgress = false;
            }
        }

        public int CompareTo(Tile_V2 other)
        {
            // Orders tiles by their extracted file name using the culture-sensitive
            // string.CompareTo; other must not be null.
            return _tileName.CompareTo(other.TileName);
        }
    }
}
