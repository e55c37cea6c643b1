/*
 * Shows one camera image fetched through S3ImageCache, together with the AI processing results for
 * that image, and lets the user paint chosen result masks over it or save the original file.
 * SetImage fills the header fields from the local farm and field records and downloads the base
 * image. It then loads three kinds of results into three BindingLists of child view models, and
 * each child reports back through its IsOverlayChanged event. Any overlay toggle, or a change to
 * IsTransparentOverlay, runs UpdateImage, which downloads the selected masks and passes them to
 * CreateOverlayedImage to rebuild Image from the stored baseImage. SetImage has to run first,
 * because it sets the bucket, path, image ID and base image that overlays and saving read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DalbeZo.Helper;
using DalbeZo.Views.ElnoRexImage;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests;
using CropRecordsWPF;
using Newtonsoft.Json;
using SkiaSharp;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Models;
using DalbeZo.Views.ElnoRexImage;


namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
    [CropRecordsPCL.SRDITransient]
    public class ElnoRexDiagnosticsImageViewModel : ViewModelBase
    {
        /// <summary>
        /// Handed on to every result row that SetImage creates, so each row carries the same user.
        /// </summary>
        private IClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Taken from the app's navigation state in the constructor and used to load the farm and
        /// field records by ID.
        /// </summary>
        private readonly DBInfo dbinfo;
        private string locationTaken;
        private string elnoRexName;
        /// <summary>
        /// The downloaded image without any masks. Each overlay pass starts again from this copy,
        /// so masks never pile up on a previous composite.
        /// </summary>
        private BitmapSource baseImage;
        public bool IsDebug => GlobalFlags.IsDebug();
        /// <summary>
        /// Set by SetImage and read both when saving and when building result rows, which fetch
        /// their masks from this bucket.
        /// </summary>
        private string bucketName;
        /// <summary>
        /// The connection used for every download and every processing-request query in this class.
        /// </summary>
        private MELLAREXServerConnection _serverConnection;
        private string swatZone;
        private string fileSize;
        private string farmName;
        private string fieldName;

        /// <summary>
        /// Names the WPF view type that presents this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(ElnoRexDiagnosticsImageView);
        }


        #region Properties

        /// <summary>
        /// The image the view displays: the base image with any selected masks painted on, or null
        /// when the download failed.
        /// </summary>
        private ImageSource image;
        public ImageSource Image
        {
            get { return image; }
            set
            {
                image = value;
                this.RaisePropertyChanged("Image");
            }
        }

        public string LocationTaken
        {
            get { return locationTaken; }
            set
            {
                locationTaken = value;
                this.RaisePropertyChanged("LocationTaken");
            }
        }
        public string SWATZone
        {
            get { return swatZone; }
            set
            {
                swatZone = value;
                this.RaisePropertyChanged("SWATZone");
            }
        }
        public string FileSize
        {
            get { return fileSize; }
            set
            {
                fileSize = value;
                this.RaisePropertyChanged("FileSize");
            }
        }
        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                this.RaisePropertyChanged("FarmName");
            }
        }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                this.RaisePropertyChanged("FieldName");
            }
        }


        public string ElnoRexName
        {
            get { return elnoRexName; }
            set
            {
                elnoRexName = value;
                this.RaisePropertyChanged("ElnoRexName");
            }
        }
        /// <summary>
        /// Starts true, so only strongly red mask pixels are painted; when false, every mask pixel
        /// replaces the base pixel.
        /// </summary>
        private bool isTransparentOverlay = true;
        public bool IsTransparentOverlay
        {
            get { return isTransparentOverlay; }
            set
            {
                isTransparentOverlay = value;
                this.RaisePropertyChanged("IsTransparentOverlay");
                // Blocks until the recomposed image is produced, so the new setting takes effect
                // before the setter returns.
                UpdateImage().GetAwaiter().GetResult();
            }
        }
        private string elnoRexImagePath;
        public string ElnoRexImagePath
        {
            get { return elnoRexImagePath; }
            set
            {
                elnoRexImagePath = value;
                this.RaisePropertyChanged("ElnoRexImagePath");
            }
        }
        private string _gpsAccuracy;
        public string GPSAccuracy
        {
            get { return _gpsAccuracy; }
            set
            {
                _gpsAccuracy = value;
                this.RaisePropertyChanged("GPSAccuracy");
            }
        }
        /// <summary>
        /// Must be set before the plant stand and narrow leaf loaders run, because they query the
        /// server with this field rather than with a parameter.
        /// </summary>
        private Guid elnoRexImageID;
        public Guid ElnoRexImageID
        {
            get { return elnoRexImageID; }
            set
            {
                elnoRexImageID = value;
                this.RaisePropertyChanged("ElnoRexImageID");
            }
        }

        #region Crop And Weeds

        /// <summary>
        /// One row for each AI model in each crop-and-weeds request result; the list is cleared at
        /// the start of every SetImage call.
        /// </summary>
        public BindingList<ElnoRexCropAndWeedsAIResult_ViewModel> ElnoRexCropAndWeedsProcessingRequests_ViewModels { get; set; } = new BindingList<ElnoRexCropAndWeedsAIResult_ViewModel>();
        #endregion
        #region Plant Stand

        /// <summary>
        /// Plant stand rows, built only from the newest plant stand request.
        /// </summary>
        public BindingList<ElnoRexPlantStandAIResult_ViewModel> ElnoRexPlantStandProcessingRequests_ViewModels { get; set; } = new BindingList<ElnoRexPlantStandAIResult_ViewModel>();
        #endregion

        #region Narrow Leaf
        /// <summary>
        /// Narrow leaf rows, built only from the newest narrow leaf request.
        /// </summary>
        public BindingList<ElnoRexNarrowLeafAIResult_ViewModel> ElnoRexNarrowLeafProcessingRequests_ViewModels { get; set; } = new BindingList<ElnoRexNarrowLeafAIResult_ViewModel>();
        #endregion

        /// <summary>
        /// The three header flags start false and are switched on only when at least one row of
        /// their kind is added.
        /// </summary>
        private bool isCropAndWeedsHeaderVisible;
        public bool IsCropAndWeedsHeaderVisible
        {
            get { return isCropAndWeedsHeaderVisible; }
            set
            {
                isCropAndWeedsHeaderVisible = value;
                this.RaisePropertyChanged("IsCropAndWeedsHeaderVisible");
            }
        }

        private bool isPlantStandHeaderVisible;

        public bool IsPlantStandHeaderVisible
        {
            get { return isPlantStandHeaderVisible; }
            set
            {
                isPlantStandHeaderVisible = value;
                this.RaisePropertyChanged("IsPlantStandHeaderVisible");
            }
        }

        private bool isNarrowLeafHeaderVisible;
        public bool IsNarrowLeafHeaderVisible
        {
            get { return isNarrowLeafHeaderVisible; }
            set
            {
                isNarrowLeafHeaderVisible = value;
                this.RaisePropertyChanged("IsNarrowLeafHeaderVisible");
            }
        }
        #endregion

        /// <summary>
        /// Only the app, user and server connection are kept; the two repository parameters are not
        /// stored.
        /// </summary>
        public ElnoRexDiagnosticsImageViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IElnoRexHelperRepository elnoRexHelperRepository, IElnoRexServerRequestRepository elnoRexServerRequestRepository)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            // Reads dbinfo once at construction, so later farm and field lookups use the database
            // from the navigation state at that moment.
            this.dbinfo = app.NavigationState.dbinfo;
            this._serverConnection = serverConnection;
        }

        /// <summary>
        /// Loads everything the view shows for one image and can be called again on the same
        /// instance: the lists are cleared and headers hidden before new results arrive. Steps run
        /// in order, and the three result loaders run one after another.
        /// </summary>
        public async Task SetImage(CropRecordsApp app,IClientDeviceUser clientDeviceUser, Guid farmID, Guid fieldID, Guid elnoRexImageID, double latitude, double longitude, double gpsAccuracy, string elnoRexName, string bucketName, string elnoReximagePath, string fileSize, string swatZone)
        {
            // Reads the farm and field names from the local database using the given IDs.
            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);
            this.FarmName = farm.FarmName;
            Field field = new Field(dbinfo, fieldID);
            this.FieldName = field.FieldName;
            // The size is shown exactly as passed in, with a suffix added: "245" becomes "245 KB".
            this.FileSize = fileSize + " KB";

            this.SWATZone = swatZone;
            this.bucketName = bucketName;
            HeaderText = "SWAT CAM Image";
            // Five decimals in the current culture: latitude 41.123456 and longitude -93.5 give
            // "41.12346, -93.50000".
            LocationTaken = latitude.ToString("F5") + ", " + longitude.ToString("F5");
            ElnoRexName = elnoRexName;
            ElnoRexImageID = elnoRexImageID;
            ElnoRexImagePath = elnoReximagePath;
            GPSAccuracy = gpsAccuracy.ToString();

            // A null return means the download failed. The user is warned and both images are
            // cleared, but the result lists are still loaded.
            baseImage = await S3ImageCache.TryGetImage(_serverConnection, bucketName, elnoReximagePath);
            if (baseImage != null)
            {
                this.baseImage = baseImage;
                Image = CreateOverlayedImage(baseImage, new List<BitmapSource>());
            }
            else
            {
                MessageBox.Show("Image currently unavailable. Please re-try later.", "Images", MessageBoxButton.OK, MessageBoxImage.Warning);
                baseImage = null;
                Image = null;
            }

            // Emptied before loading so that a second SetImage call does not mix in rows from the
            // previous image.
            ViewModelBase_Manager.ClearBindingList<ElnoRexCropAndWeedsAIResult_ViewModel>(ElnoRexCropAndWeedsProcessingRequests_ViewModels);
            ViewModelBase_Manager.ClearBindingList<ElnoRexPlantStandAIResult_ViewModel>(ElnoRexPlantStandProcessingRequests_ViewModels);
            ViewModelBase_Manager.ClearBindingList<ElnoRexNarrowLeafAIResult_ViewModel>(ElnoRexNarrowLeafProcessingRequests_ViewModels);
            // Reset here; the loaders set a flag back to true only if they add a row of that kind.
            IsPlantStandHeaderVisible = false;
            IsCropAndWeedsHeaderVisible = false;
            IsNarrowLeafHeaderVisible = false;

            // The crop-and-weeds request list is fetched here and passed in. The plant stand and
            // narrow leaf loaders each fetch the same list again themselves.
            ElnoRexImageProcessingRequests_ServerResult elnoRexCropAndWeedsImageProcessingRequests = await ElnoRexImageProcessing.GetElnoRexImageProcessingRequests(_serverConnection, elnoRexImageID);
            GetCropAndWeedsImageProcessingRequests(elnoRexCropAndWeedsImageProcessingRequests, farmID, longitude, latitude);
            await GetNarrowLeafImageProcessingRequests(farmID, longitude, latitude);
            await GetPlantStandImageProcessingRequestsAsync(farmID, longitude, latitude);
        }

        /// <summary>
        /// Adds a row for every AI model of every request whose AiModelType equals "CropAndWeeds",
        /// not only the newest. A null server result or one with Success false shows a warning and
        /// adds nothing.
        /// </summary>
        private void GetCropAndWeedsImageProcessingRequests(ElnoRexImageProcessingRequests_ServerResult cropAndWeedsImageProcessingRequests, Guid farmID, double longitude, double latitude)
        {

            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);
            if (cropAndWeedsImageProcessingRequests != null && cropAndWeedsImageProcessingRequests.Success)
            {
                // A request whose ResultJson deserializes to null is skipped, which can happen for
                // a request that has no result yet.
                foreach (var processingRequestsDto in cropAndWeedsImageProcessingRequests.ProcessingRequests.Where(x => x.AiModelType == "CropAndWeeds"))
                {
                    // Crop is read from the request message, so every row of this request shows
                    // the same crop.
                    var message = JsonConvert.DeserializeObject<JalmeDor_ImageProcessingQueue_Message>(processingRequestsDto.RequestJson);
                    var result = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(processingRequestsDto.ResultJson);
                    if (result != null)
                    {
                        foreach (var aiModel in result.AIModels)
                        {
                            ElnoRexCropAndWeedsAIResult_ViewModel elnoRexCropAndWeedsAIResult_ViewModel = new ElnoRexCropAndWeedsAIResult_ViewModel();
                            elnoRexCropAndWeedsAIResult_ViewModel.ClientDeviceUser = this.clientDeviceUser;
                            // Keeps only the file name without folder or extension:
                            // "models/cw_v3.onnx" becomes "cw_v3".
                            elnoRexCropAndWeedsAIResult_ViewModel.Model = Path.GetFileNameWithoutExtension(aiModel.Model);
                            elnoRexCropAndWeedsAIResult_ViewModel.DetectionType = aiModel.DetectionType;
                            elnoRexCropAndWeedsAIResult_ViewModel.FarmID = farmID;
                            elnoRexCropAndWeedsAIResult_ViewModel.Latitude = latitude;
                            elnoRexCropAndWeedsAIResult_ViewModel.Longitude = longitude;
                            elnoRexCropAndWeedsAIResult_ViewModel.ElnoRexName = elnoRexName;
                            elnoRexCropAndWeedsAIResult_ViewModel.BucketName = bucketName;
                            elnoRexCropAndWeedsAIResult_ViewModel.MaskImage = aiModel.MaskImage;
                            // PercentCoverage arrives as text and is parsed with the invariant
                            // culture, then rounded to one decimal place. Example: "12.46" becomes
                            // 12.5. Text that cannot be parsed throws.
                            elnoRexCropAndWeedsAIResult_ViewModel.PercentCoverage = Math.Round(double.Parse(aiModel.PercentCoverage, CultureInfo.InvariantCulture), 1);
                            elnoRexCropAndWeedsAIResult_ViewModel.Crop = message.Crop;
                            // The UTC timestamp is shifted to the farm's local time and shown as a
                            // short date in the current culture.
                            elnoRexCropAndWeedsAIResult_ViewModel.ProcessingDate = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(processingRequestsDto.TimeStamp.ToDateTimeUtc(), farm).ToString("d");
                            elnoRexCropAndWeedsAIResult_ViewModel.Parent = this;
                            // Ties the row to this view model: toggling its overlay recomposes the
                            // shared image.
                            elnoRexCropAndWeedsAIResult_ViewModel.IsOverlayChanged += AiModel_ViewModel_IsOverlayChanged;
                            IsCropAndWeedsHeaderVisible = true;
                            ElnoRexCropAndWeedsProcessingRequests_ViewModels.Add(elnoRexCropAndWeedsAIResult_ViewModel);
                        }
                    }
                }
            }
            else
            {
                // Shown when the server result is null or not successful; in that case no
                // crop-and-weeds rows appear.
                MessageBox.Show("Image processing results currently unavailable. Please re-try later.", "Images", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Unlike the crop-and-weeds loader, this one picks only the newest "PlantStand" request by
        /// TimeStamp and returns quietly when the server result is null, when no such request
        /// exists, or when it has no result.
        /// </summary>
        private async Task GetPlantStandImageProcessingRequestsAsync(Guid farmID, double longitude, double latitude)
        {
            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);
            ElnoRexImageProcessingRequests_ServerResult PlantStandImageProcessingRequests = await ElnoRexImageProcessing.GetElnoRexImageProcessingRequests(_serverConnection, elnoRexImageID);

            if (PlantStandImageProcessingRequests != null)
            {
                // Sorting by TimeStamp descending and taking the first item keeps only the most
                // recent plant stand run.
                var processingRequestsDto = PlantStandImageProcessingRequests.ProcessingRequests
                                                                            .Where(w => w.AiModelType.Equals("PlantStand"))
                                                                            .OrderByDescending(x => x.TimeStamp)
                                                                            .FirstOrDefault();

                if (processingRequestsDto == null)
                {
                    return;
                }

                var message = JsonConvert.DeserializeObject<JalmeDor_ImageProcessingQueue_Message>(processingRequestsDto.RequestJson);

                var result = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(processingRequestsDto.ResultJson);

                if (result == null)
                {
                    return;
                }

                foreach (var aiModel in result.AIModels)
                {
                    ElnoRexPlantStandAIResult_ViewModel elnoRexPlantStandAIResult_ViewModel = new ElnoRexPlantStandAIResult_ViewModel();
                    elnoRexPlantStandAIResult_ViewModel.ClientDeviceUser = clientDeviceUser;
                    elnoRexPlantStandAIResult_ViewModel.Model = Path.GetFileNameWithoutExtension(aiModel.Model);
                    elnoRexPlantStandAIResult_ViewModel.DetectionType = aiModel.DetectionType;
                    elnoRexPlantStandAIResult_ViewModel.FarmID = farmID;
                    elnoRexPlantStandAIResult_ViewModel.Latitude = latitude;
                    elnoRexPlantStandAIResult_ViewModel.Longitude = longitude;
                    elnoRexPlantStandAIResult_ViewModel.ElnoRexName = elnoRexName;
                    elnoRexPlantStandAIResult_ViewModel.BucketName = bucketName;
                    // Plant stand rows carry two masks: the line mask goes in MaskImage and the
                    // box mask in MaskImageBox, and UpdateImage draws each one on its own flag.
                    elnoRexPlantStandAIResult_ViewModel.MaskImage = aiModel.MaskImageLines;
                    elnoRexPlantStandAIResult_ViewModel.MaskImageBox = aiModel.MaskImageBox;
                    elnoRexPlantStandAIResult_ViewModel.Crop = message.Crop;
                    elnoRexPlantStandAIResult_ViewModel.ProcessingDate = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(processingRequestsDto.TimeStamp.ToDateTimeUtc(), farm).ToString("d");
                    elnoRexPlantStandAIResult_ViewModel.Parent = this;
                    elnoRexPlantStandAIResult_ViewModel.IsOverlayChanged += AiModel_ViewModel_IsOverlayChanged;

                    // Only the first RawData entry is used. Without any entry, the count fields
                    // stay unset and the row is still added.
                    if (aiModel.RawData != null && aiModel.RawData.Any())
                    {
                        var modelOutputRawData = aiModel.RawData[0];
                        UnitsPerArea plantsPerAcre = new UnitsPerArea(modelOutputRawData.PlantsPerAcre, new AreaUOMAcre());

                        // Stored as text here, while the narrow leaf row stores the same value as
                        // an int.
                        elnoRexPlantStandAIResult_ViewModel.TotalPlants = Convert.ToInt32(modelOutputRawData.TotalPlants).ToString();
                        // Whole number with group separators in the current culture: 34500.4
                        // becomes "34,500" in a US English culture.
                        elnoRexPlantStandAIResult_ViewModel.PlantsPerAcre = plantsPerAcre.Value.ToString("N0");
                        // The per-acre value is converted to square feet through UnitsPerArea and
                        // shown with one decimal.
                        elnoRexPlantStandAIResult_ViewModel.PlantsPerSqft = plantsPerAcre.ConvertToUOM(new AreaUOMft2()).Value.ToString("N1");
                        // Rounded to one decimal before turning into text: 2.46 becomes "2.5".
                        elnoRexPlantStandAIResult_ViewModel.PlantsPerFoot = Math.Round(modelOutputRawData.PlantsPerFoot, 1).ToString();
                        elnoRexPlantStandAIResult_ViewModel.Flag = modelOutputRawData.Flag;
                    }


                    IsPlantStandHeaderVisible = true;
                    ElnoRexPlantStandProcessingRequests_ViewModels.Add(elnoRexPlantStandAIResult_ViewModel);

                }
            }
        }

        /// <summary>
        /// Follows the same steps as the plant stand loader, but for the newest "NarrowLeaf"
        /// request. TotalPlants and PlantsPerFoot are stored as numbers rather than strings, and
        /// only MaskImage is set.
        /// </summary>
        private async Task GetNarrowLeafImageProcessingRequests(Guid farmID, double longitude, double latitude)
        {
            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);
            ElnoRexImageProcessingRequests_ServerResult PlantStandImageProcessingRequests = await ElnoRexImageProcessing.GetElnoRexImageProcessingRequests(_serverConnection, elnoRexImageID);

            if (PlantStandImageProcessingRequests != null)
            {
                var processingRequestsDto = PlantStandImageProcessingRequests.ProcessingRequests
                                                                            .Where(w => w.AiModelType.Equals("NarrowLeaf"))
                                                                            .OrderByDescending(x => x.TimeStamp)
                                                                            .FirstOrDefault();

                if (processingRequestsDto == null)
                {
                    return;
                }

                var message = JsonConvert.DeserializeObject<JalmeDor_ImageProcessingQueue_Message>(processingRequestsDto.RequestJson);

                var result = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(processingRequestsDto.ResultJson);

                if (result == null)
                {
                    return;
                }

                foreach (var aiModel in result.AIModels)
                {
                    ElnoRexNarrowLeafAIResult_ViewModel elnoRexNarrowLeafAIResult_ViewModel = new ElnoRexNarrowLeafAIResult_ViewModel();
                    elnoRexNarrowLeafAIResult_ViewModel.ClientDeviceUser = clientDeviceUser;
                    elnoRexNarrowLeafAIResult_ViewModel.Model = Path.GetFileNameWithoutExtension(aiModel.Model);
                    elnoRexNarrowLeafAIResult_ViewModel.DetectionType = aiModel.DetectionType;
                    elnoRexNarrowLeafAIResult_ViewModel.FarmID = farmID;
                    elnoRexNarrowLeafAIResult_ViewModel.Latitude = latitude;
                    elnoRexNarrowLeafAIResult_ViewModel.Longitude = longitude;
                    elnoRexNarrowLeafAIResult_ViewModel.ElnoRexName = elnoRexName;
                    elnoRexNarrowLeafAIResult_ViewModel.BucketName = bucketName;
                    elnoRexNarrowLeafAIResult_ViewModel.MaskImage = aiModel.MaskImage;
                    elnoRexNarrowLeafAIResult_ViewModel.Crop = message.Crop;
                    elnoRexNarrowLeafAIResult_ViewModel.ProcessingDate = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(processingRequestsDto.TimeStamp.ToDateTimeUtc(), farm).ToString("d");
                    elnoRexNarrowLeafAIResult_ViewModel.Parent = this;
                    elnoRexNarrowLeafAIResult_ViewModel.IsOverlayChanged += AiModel_ViewModel_IsOverlayChanged;

                    if (aiModel.RawData != null && aiModel.RawData.Any())
                    {
                        var modelOutputRawData = aiModel.RawData[0];
                        UnitsPerArea plantsPerAcre = new UnitsPerArea(modelOutputRawData.PlantsPerAcre, new AreaUOMAcre());

                        // Stored as an int rather than text, unlike the plant stand row.
                        elnoRexNarrowLeafAIResult_ViewModel.TotalPlants = Convert.ToInt32(modelOutputRawData.TotalPlants);
                        elnoRexNarrowLeafAIResult_ViewModel.PlantsPerAcre = plantsPerAcre.Value.ToString("N0");
                        elnoRexNarrowLeafAIResult_ViewModel.PlantsPerSqft = plantsPerAcre.ConvertToUOM(new AreaUOMft2()).Value.ToString("N1");
                        // Rounded to one decimal and kept as a number for the row to format.
                        elnoRexNarrowLeafAIResult_ViewModel.PlantsPerFoot = Math.Round(modelOutputRawData.PlantsPerFoot, 1);
                        elnoRexNarrowLeafAIResult_ViewModel.Flag = modelOutputRawData.Flag;
                    }

                    IsNarrowLeafHeaderVisible = true;
                    ElnoRexNarrowLeafProcessingRequests_ViewModels.Add(elnoRexNarrowLeafAIResult_ViewModel);
                }
            }
        }
        /// <summary>
        /// Handles IsOverlayChanged from any child row; any toggle rebuilds the whole composite
        /// from all three lists.
        /// </summary>
        private async void AiModel_ViewModel_IsOverlayChanged(object sender, EventArgs e)
        {
            await UpdateImage().ConfigureAwait(false);
        }

        /// <summary>
        /// Collects the masks for every row with IsOverlayed set, plus box masks for plant stand
        /// rows with ShowBoxes set. The order is crop-and-weeds, then plant stand, then narrow
        /// leaf. CreateOverlayedImage paints them in that order, so a later mask overwrites an
        /// earlier one where both supply a pixel.
        /// </summary>
        private async Task UpdateImage()
        {
            // The composition runs inside the lambda passed to RunOnUIThread, and it sets Image
            // once all masks have been gathered.
            RunOnUIThread(async () =>
            {
                // Built fresh on every call, so a row that has been switched off simply drops out
                // of the next composite.
                List<BitmapSource> overlayImages = new List<BitmapSource>();

                foreach (var result in ElnoRexCropAndWeedsProcessingRequests_ViewModels)
                {
                    if (result.IsOverlayed)
                    {

                        // A mask that cannot be downloaded is skipped, and the rest of the image
                        // is still drawn.
                        BitmapSource matchingImage = await S3ImageCache.TryGetImage(_serverConnection, result.BucketName, result.MaskImage);

                        if (matchingImage != null)
                        {
                            overlayImages.Add(matchingImage);
                        }
                    }
                }
                // A plant stand row can add two layers: the line mask when overlayed, and then the
                // box mask when ShowBoxes is set.
                foreach (var result in ElnoRexPlantStandProcessingRequests_ViewModels)
                {
                    if (result.IsOverlayed)
                    {
                        BitmapSource matchingImage = await S3ImageCache.TryGetImage(_serverConnection, result.BucketName, result.MaskImage);

                        if (matchingImage != null)
                        {
                            overlayImages.Add(matchingImage);
                        }
                    }

                    // The box mask is independent of IsOverlayed, so boxes can be shown without
                    // the line mask.
                    if (result.ShowBoxes)
                    {
                        BitmapSource matchingImageBox = await S3ImageCache.TryGetImage(_serverConnection, result.BucketName, result.MaskImageBox);
                        if (matchingImageBox != null)
                        {
                            overlayImages.Add(matchingImageBox);
                        }
                    }
                }

                // Narrow leaf masks are added last, so they take priority over overlapping
                // crop-and-weeds and plant stand pixels.
                foreach (var result in ElnoRexNarrowLeafProcessingRequests_ViewModels)
                {
                    if (result.IsOverlayed)
                    {
                        BitmapSource matchingImage = await S3ImageCache.TryGetImage(_serverConnection, result.BucketName, result.MaskImage);

                        if (matchingImage != null)
                        {
                            overlayImages.Add(matchingImage);
                        }
                    }
                }
                // This uses the baseImage field. After a failed load that field is null, and
                // no image is drawn.
                Image = this.baseImage == null ? null : CreateOverlayedImage(this.baseImage, overlayImages);
            });

        }


        /// <summary>
        /// Copies the base pixels into a byte array and paints each usable overlay onto that array
        /// in list order. It then writes the result into a new WriteableBitmap at 96 DPI in the
        /// base image's format. The input bitmaps are left unchanged, and with an empty overlay
        /// list the output is a plain copy of the base.
        /// </summary>
        public BitmapSource CreateOverlayedImage(BitmapSource image, List<BitmapSource> overlayImages)
        {
            // A teal colour; pixels exactly equal to it are never copied from a mask.
            SKColor ElnoRexCropAndWeedsDebugColor = new SKColor(20, 215, 198, 255);

            // Bytes per row, rounded up to whole bytes: a 1000 pixel wide image at 32 bits per
            // pixel gives (32000 + 7) / 8 = 4000.
            int imgStride = (image.PixelWidth * image.Format.BitsPerPixel + 7) / 8;
            var imgRawData = new byte[image.PixelHeight * imgStride];
            image.CopyPixels(imgRawData, imgStride, 0);

            // The target bitmap is created empty and filled from the buffer only after all
            // overlays have been painted.
            WriteableBitmap writeableImage = new WriteableBitmap(image.PixelWidth, image.PixelHeight, 96, 96, image.Format, null);

            //overlays 
            foreach (BitmapSource overlayImage in overlayImages)
            {
                // Derived with the same formula as the base stride, so equal strides at equal
                // width mean the byte offsets of the two images line up.
                int ovStride = (overlayImage.PixelWidth * overlayImage.Format.BitsPerPixel + 7) / 8;
                //how many bytes are there in each pixel - as defined by image format - should be available as "BytesPerPixel" but it is not so we have to calculate it.
                int ovBytesPerPixel = ovStride / overlayImage.PixelWidth;

                // An overlay is used only if it matches the base in width, height and stride and
                // has four bytes per pixel. Any other overlay is skipped without a message.
                if (overlayImage.PixelWidth == image.PixelWidth && overlayImage.PixelHeight == image.PixelHeight && ovStride == imgStride && ovBytesPerPixel == 4)
                {
                    //get the overlay raw image data
                    var ovLength = overlayImage.PixelHeight * ovStride;
                    var ovRawData = new byte[ovLength];

                    // The whole overlay is read at once, so i walks both buffers in step, one
                    // pixel (four bytes) at a time.
                    overlayImage.CopyPixels(ovRawData, ovStride, 0);
                    //overlay it
                    for (int i = 0; i < ovLength; i += ovBytesPerPixel)
                    {
                        // Bytes are read as blue, green, red, alpha. Byte i+2 is therefore the red
                        // channel used in the test below.
                        SKColor test = new SKColor(ovRawData[i + 2], ovRawData[i + 1], ovRawData[i + 0], ovRawData[i + 3]);

                        // In transparent mode a pixel is copied only when its red channel is above
                        // 100 and it is not the teal colour. For example, (R 255, G 0, B 0) is
                        // copied while (R 20, G 215, B 198) is not. With transparency off, every
                        // pixel is copied, so an overlay hides the base entirely.
                        if ((test.Red > 100 && test != ElnoRexCropAndWeedsDebugColor) || !IsTransparentOverlay)
                        {
                            for (int j = 0; j < ovBytesPerPixel; j++)
                            {
                                imgRawData[i + j] = ovRawData[i + j];
                            }
                        }
                    }
                }
            }

            // The buffer uses the base stride, and each overlay painted onto it had that same
            // stride.
            writeableImage.WritePixels(new Int32Rect(0, 0, image.PixelWidth, image.PixelHeight), imgRawData, imgStride, 0);
            return writeableImage;
        }

        /// <summary>
        /// Each read returns a new command. Its action asks for a target path first and downloads
        /// the original file only after the user confirms.
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        // The filter offers only the original extension, for example "Image File
                        // (*.jpg)|*.jpg". A null path makes this call throw, and the catch below
                        // reports it.
                        string extension = Path.GetExtension(ElnoRexImagePath).ToLowerInvariant();

                        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
                        {
                            Filter = "Image File (*" + extension + ")|*" + extension,
                            FileName = Path.GetFileName(ElnoRexImagePath),
                        };

                        // Cancelling the dialog ends the command without downloading anything.
                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {

                            // Saves the unmodified source image as stored in the bucket, not the
                            // displayed image with overlays.
                            System.Drawing.Image sourceImage = await S3ImageCache.TryGetRawImage(_serverConnection, this.bucketName, ElnoRexImagePath);
                            if (sourceImage != null)
                            {
                                // Writes to the path chosen in the dialog; the dialog's suggested
                                // name is the original file name.
                                sourceImage.Save(saveFileDialog.FileName);
                            }
                            else
                            {
                                MessageBox.Show("Image currently unavailable. Please re-try later.", "Images", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, from the dialog, the download or the write, ends up here
                        // and is shown with the exception text.
                        MessageBox.Show("An error occured while saving your image. " + ex.Message, "Images", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                });
            }
        }
        /// <summary>
        /// Detaches this view model's handler from every row in all three lists before base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            foreach (var result in ElnoRexPlantStandProcessingRequests_ViewModels)
                result.IsOverlayChanged -= AiModel_ViewModel_IsOverlayChanged;

            foreach (var result in ElnoRexCropAndWeedsProcessingRequests_ViewModels)
                result.IsOverlayChanged -= AiModel_ViewModel_IsOverlayChanged;

            foreach (var result in ElnoRexNarrowLeafProcessingRequests_ViewModels)
                result.IsOverlayChanged -= AiModel_ViewModel_IsOverlayChanged;

            base.Dispose();
        }

    }
}
