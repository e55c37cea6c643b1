/*
 * Shows one camera image with its AI analysis results and lets the user layer result masks over
 * it. SetImage fills the header fields and loads the base picture through S3ImageCache. It then
 * fetches the image's processing requests from the server and rebuilds three lists of result view
 * models: crop-and-weeds, narrow-leaf and plant-stand. Each result gets Parent set to this
 * instance and its IsOverlayChanged event wired to AiModel_ViewModel_IsOverlayChanged. That
 * handler calls UpdateImage, which composites every selected mask or box image over baseImage.
 * SaveCommand downloads the original file to a user-chosen path, and Dispose detaches the handler
 * from every listed result.
 */
using DalbeZo.Helper;
using DalbeZo.Views.ElnoRex.ElnoRexImage;
using DalbeZo.Views.ElnoRexImage;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests;
using CropRecordsWPF;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace DalbeZo.Views.ElnoRexImage
{
    /// <summary>
    /// Holds the display state for a single image, so SetImage must run before the lists, overlays
    /// or SaveCommand have anything to work with.
    /// </summary>
    [SRDITransient]
    public class ElnoRexImage_ViewModel : ViewModelBase
    {
        private IElnoRexHelperRepository _elnoRexHelperRepository;
        /// <summary>
        /// Used only by SaveCommand, to get a download URL for the original image file.
        /// </summary>
        private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
        /// <summary>
        /// Used only by SaveCommand, to fetch the bytes behind the download URL.
        /// </summary>
        private readonly CRHttpWrapper _httpWrapper;
        /// <summary>
        /// Copied into every result view model built by the three Get methods.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Cleared and refilled on each SetImage; UpdateImage reads the IsOverlayed flag of each
        /// entry to choose which mask images to layer.
        /// </summary>
        public BindingList<ElnoRexCropAndWeedsAIResult_ViewModel> ElnoRexCropAndWeedsProcessingRequests_ViewModels { get; set; } = [];
        /// <summary>
        /// Entries here contribute up to two layers each in UpdateImage: a mask when IsOverlayed is
        /// true and a box image when ShowBoxes is true.
        /// </summary>
        public BindingList<ElnoRexPlantStandAIResult_ViewModel> ElnoRexPlantStandProcessingRequests_ViewModels { get; set; } = [];
        public BindingList<ElnoRexNarrowLeafAIResult_ViewModel> ElnoRexNarrowLeafProcessingRequests_ViewModels { get; set; } = [];
        public bool IsDebug => GlobalFlags.IsDebug();

        /// <summary>
        /// Only stores the dependencies. The server connection serves both the image cache lookups
        /// and the processing-request fetches, so it must be usable before SetImage is called.
        /// </summary>
        public ElnoRexImage_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            IElnoRexHelperRepository elnoRexHelperRepository,
            IElnoRexServerRequestRepository elnoRexServerRequestRepository,
            CRHttpWrapper httpWrapper
        )
        {
                _clientDeviceUser = clientDeviceUser;
                _serverConnection = serverConnection;
                _elnoRexHelperRepository = elnoRexHelperRepository;
                _elnoRexServerRequestRepository = elnoRexServerRequestRepository;
                _httpWrapper = httpWrapper;
        }

        /// <summary>
        /// Pairs this view model with its WPF view type.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(ElnoRexImage_View);
        }
        /// <summary>
        /// The picture the view binds to, holding either the base image alone or the base image
        /// with overlays. It is replaced as a whole each time, so a single PropertyChanged redraws
        /// it.
        /// </summary>
        private System.Windows.Media.ImageSource image;
        public System.Windows.Media.ImageSource Image
        {
            get { return image; }
            set
            {
                image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }



        private string locationTaken;
        public string LocationTaken
        {
            get { return locationTaken; }
            set
            {
                locationTaken = value;
                RaisePropertyChanged(nameof(LocationTaken));
            }
        }

        private string swatZone;

        public string SWATZone
        {
            set
            { swatZone = value; RaisePropertyChanged(nameof(SWATZone)); }
            get { return swatZone; }
        }

        private string fileSize;

        public string FileSize
        {
            set
            { fileSize = value; RaisePropertyChanged(nameof(FileSize)); }
            get { return fileSize; }
        }

        private string farmName;

        public string FarmName
        {
            set
            { farmName = value; RaisePropertyChanged(nameof(FarmName)); }
            get { return farmName; }
        }
        private string fieldName;

        public string FieldName
        {
            set
            { fieldName = value; RaisePropertyChanged(nameof(FieldName)); }
            get { return fieldName; }
        }
        private string elnoRexName;

        public string ElnoRexName
        {
            set
            { elnoRexName = value; RaisePropertyChanged(nameof(ElnoRexName)); }
            get { return elnoRexName; }
        }


        /// <summary>
        /// The unmodified picture returned by the cache. Every composite starts again from it, so
        /// switching all overlays off restores the plain image. It stays null when the cache
        /// returned nothing.
        /// </summary>
        private BitmapSource baseImage;

        /// <summary>
        /// Starts as true and is passed as the last argument to every CreateOverlayedImage call.
        /// </summary>
        private bool isTransparentOverlay = true;
        public bool IsTransparentOverlay
        {
            get => isTransparentOverlay;
            set
            {
                isTransparentOverlay = value;
                RaisePropertyChanged(nameof(IsTransparentOverlay));
                // UpdateImage contains no await of its own, so its Task completes once
                // RunOnUIThread returns. This blocking wait therefore covers only that hand-off
                // and not the mask downloads queued inside it.
                UpdateImage().GetAwaiter().GetResult();
            }

        }
        /// <summary>
        /// Taken from app.NavigationState in SetImage. Each Get method builds a Farm_Desktop from
        /// it to convert timestamps to farm-local dates, so those methods depend on SetImage having
        /// set it first.
        /// </summary>
        private DBInfo dbinfo;

        /// <summary>
        /// Set in SetImage, copied into every result view model for their mask lookups, and reused
        /// by SaveCommand to request the download URL.
        /// </summary>
        private string bucketName;

        private MELLAREXServerConnection _serverConnection;
        private string elnoRexImagePath;

        /// <summary>
        /// The work is split into two RunOnUIThread blocks: text fields first, then the image and
        /// the results. An empty optimalCropDetectionType, the default, turns off the crop-stage
        /// remapping in GetCropAndWeedsImageProcessingRequests.
        /// </summary>
        public async Task SetImage(CropRecordsApp app, Guid farmID, Guid fieldID, Guid elnoRexImageID, double latitude, double longitude, double gpsAccuracy, string elnoRexName, string bucketName, string elnoReximagePath, string fileSize, string swatZone, string optimalCropDetectionType = "")
        {
            //First call is to set UI information (in most cases) before loading the Image.
            RunOnUIThread(() =>
            {
                App = app;
                dbinfo = app.NavigationState.dbinfo;
                var farm = new Farm_Desktop(dbinfo, farmID);
                FarmName = farm.FarmName;
                var field = new Field(dbinfo, fieldID);
                FieldName = field.FieldName;
                // The size arrives as a string and only gets a unit suffix, so "512" shows as "512
                // KB".
                FileSize = fileSize + " KB";
                SWATZone = swatZone;
                this.bucketName = bucketName;
                HeaderText = "SWAT CAM Image";
                // Both coordinates are formatted with five decimals in the current culture, so
                // 43.1234567 and -80.5 show as "43.12346, -80.50000".
                LocationTaken = latitude.ToString("F5") + ", " + longitude.ToString("F5");
                ElnoRexName = elnoRexName;
                ElnoRexImageID = elnoRexImageID;
                ElnoRexImagePath = elnoReximagePath;
                // Uses the default double formatting, so the value appears with no fixed
                // precision.
                GPSAccuracy = gpsAccuracy.ToString();
            });

            //Second call is to set the Image and AI results asynchronously in the UI.
            RunOnUIThread(async () =>
            {
                // This uses the elnoReximagePath argument rather than the ElnoRexImagePath
                // property set above, so the load does not depend on the first block having run.
                var testImage = await S3ImageCache.TryGetImage(_serverConnection, bucketName, elnoReximagePath);

                if (testImage != null)
                {
                    baseImage = testImage;
                    // An empty overlay list yields the base image alone; the result lists are not
                    // filled yet at this point.
                    Image = OverlayedImageCreator.CreateOverlayedImage(baseImage, [], IsTransparentOverlay);
                }
                else
                {
                    // The lists below are still cleared and refetched even when the image is
                    // missing, so results can appear without a picture.
                    System.Windows.MessageBox.Show("Image currently unavailable. Please re-try later.", "Images", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    baseImage = testImage;
                    Image = null;
                }

                // Clearing the lists and hiding the headers first stops results from the
                // previously shown image from mixing with the new ones. Each header is turned back
                // on only when its list gains an entry.
                ViewModelBase_Manager.ClearBindingList(ElnoRexCropAndWeedsProcessingRequests_ViewModels);
                ViewModelBase_Manager.ClearBindingList(ElnoRexPlantStandProcessingRequests_ViewModels);
                ViewModelBase_Manager.ClearBindingList(ElnoRexNarrowLeafProcessingRequests_ViewModels);

                IsPlantStandHeaderVisible = false;
                IsCropAndWeedsHeaderVisible = false;
                IsNarrowLeafHeaderVisible = false;

                // The result may be null or unsuccessful; GetCropAndWeedsImageProcessingRequests
                // handles both by showing a warning and adding nothing.
                var cropAndWeedsImageProcessingRequests = await ElnoRexImageProcessing.GetElnoRexImageProcessingRequests(_serverConnection, elnoRexImageID);

                // Crop-and-weed results come from the list fetched just above; narrow-leaf and
                // plant-stand each fetch the same list again by ElnoRexImageID, so the server is
                // queried three times per image.
                GetCropAndWeedsImageProcessingRequests(cropAndWeedsImageProcessingRequests, farmID, longitude, latitude, optimalCropDetectionType);

                // The narrow-leaf and plant-stand fetches read the ElnoRexImageID property, which
                // the first RunOnUIThread block sets, rather than the elnoRexImageID argument.
                // Their lists fill in this order, after crop-and-weeds.
                await GetNarrowLeafImageProcessingRequests(farmID, longitude, latitude);

                await GetPlantStandImageProcessingRequestsAsync(farmID, longitude, latitude);

            });
        }

        /// <summary>
        /// Visibility flags for the three result section headers. SetImage resets them to false and
        /// each Get method raises its own flag when it adds an entry.
        /// </summary>
        private bool isCropAndWeedsHeaderVisible = false;
        public bool IsCropAndWeedsHeaderVisible
        {
            get => isCropAndWeedsHeaderVisible;
            set
            {
                isCropAndWeedsHeaderVisible = value;
                RaisePropertyChanged(nameof(IsCropAndWeedsHeaderVisible));
            }
        }
        private bool isPlantStandHeaderVisible = false;
        public bool IsPlantStandHeaderVisible
        {
            get => isPlantStandHeaderVisible;
            set
            {
                isPlantStandHeaderVisible = value;
                RaisePropertyChanged(nameof(IsPlantStandHeaderVisible));
            }
        }

        private bool isNarrowLeafHeaderVisible;

        public bool IsNarrowLeafHeaderVisible
        {
            get => isNarrowLeafHeaderVisible;
            set
            {
                isNarrowLeafHeaderVisible = value;
                RaisePropertyChanged(nameof(IsNarrowLeafHeaderVisible));
            }
        }


        /// <summary>
        /// Unlike the other two fetches, this takes every request whose AiModelType is
        /// "CropAndWeeds", not just the newest, and turns each AI model in each result into one
        /// list entry.
        /// </summary>
        private void GetCropAndWeedsImageProcessingRequests(ElnoRexImageProcessingRequests_ServerResult? cropAndWeedsImageProcessingRequests, Guid farmID, double longitude, double latitude, string optimalCropDetectionType)
        {
            var farm = new Farm_Desktop(dbinfo, farmID);
            if (cropAndWeedsImageProcessingRequests != null && cropAndWeedsImageProcessingRequests.Success)
            {
                foreach (var cropAndWeedsImageProcessingRequest in cropAndWeedsImageProcessingRequests.ProcessingRequests.Where(x => x.AiModelType == "CropAndWeeds"))
                {
                    var cropAndWeedsJalmeDorSSMessage = JsonConvert.DeserializeObject<JalmeDor_ImageProcessingQueue_Message>(cropAndWeedsImageProcessingRequest.RequestJson);

                    // A result JSON that deserialises to null is skipped quietly, with no warning.
                    var cropAndWeedsElnoRexResultMessage = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(cropAndWeedsImageProcessingRequest.ResultJson);

                    if (cropAndWeedsElnoRexResultMessage != null)
                    {
                        foreach (var cropAndWeedsAiModel in cropAndWeedsElnoRexResultMessage.AIModels)
                        {
                            // Normalises the detection type by lowercasing it and removing spaces
                            // and underscores, so "Crop Early_Stage" becomes "cropearlystage".
                            var detectionType = cropAndWeedsAiModel.DetectionType.ToLower().Replace(" ", "").Replace("_", "");
                            // With an optimal type given, the matching detection type is renamed
                            // "crop" and the other crop stage is dropped. For example, with
                            // "cropmidstage": "Crop Mid Stage" becomes "crop", "Crop_Early Stage"
                            // is skipped and "Weed" stays "weed". The optimal value is compared as
                            // given, so it only matches if it is already in the normalised form.
                            if (!string.IsNullOrWhiteSpace(optimalCropDetectionType))
                            {
                                if (detectionType.Equals(optimalCropDetectionType))
                                {
                                    detectionType = "crop";
                                }
                                else if (detectionType.Equals("cropearlystage") || detectionType.Equals("cropmidstage"))
                                {
                                    continue;
                                }
                            }

                            // A missing coverage is treated as "0.0" so the parse below cannot
                            // receive null. The parse uses the invariant culture, so a coverage of
                            // "27.84" becomes 27.8.
                            cropAndWeedsAiModel.PercentCoverage ??= "0.0";

                            // Crop comes from the request JSON, while the model name loses its
                            // folder and extension. ProcessingDate is the request timestamp
                            // converted to farm-local time and printed as a short date in the
                            // current culture.
                            var cropAndWeedsAiModel_ViewModel = new ElnoRexCropAndWeedsAIResult_ViewModel()
                            {
                                ClientDeviceUser = _clientDeviceUser,
                                Model = Path.GetFileNameWithoutExtension(cropAndWeedsAiModel.Model),
                                DetectionType = detectionType,
                                FarmID = farmID,
                                Latitude = latitude,
                                Longitude = longitude,
                                ElnoRexName = ElnoRexName,
                                BucketName = bucketName,
                                MaskImage = cropAndWeedsAiModel.MaskImage,
                                PercentCoverage = Math.Round(double.Parse(cropAndWeedsAiModel.PercentCoverage, CultureInfo.InvariantCulture), 1),
                                Crop = cropAndWeedsJalmeDorSSMessage!.Crop,
                                ProcessingDate = cropAndWeedsImageProcessingRequest.TimeStamp.ToDateTimeUtc().ToFarmLocalTime(farm).ToString("d"),
                                Parent = this
                            };

                            // Subscribing here lets toggling this result's overlay redraw the
                            // composite; Dispose removes the subscription.
                            cropAndWeedsAiModel_ViewModel.IsOverlayChanged += AiModel_ViewModel_IsOverlayChanged;

                            IsCropAndWeedsHeaderVisible = true;
                            ElnoRexCropAndWeedsProcessingRequests_ViewModels.Add(cropAndWeedsAiModel_ViewModel);

                        }
                    }
                }
            }
            else
            {
                // Shown when the fetch returned null or was unsuccessful; the crop-and-weeds list
                // then stays empty and its header hidden.
                System.Windows.MessageBox.Show("Image processing results currently unavailable. Please re-try later.",
                    "Images",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Uses only the newest request whose AiModelType is "PlantStand". MaxBy returns null when
        /// there is none, and the method then adds nothing. Only a null fetch result is checked
        /// here, not Success.
        /// </summary>
        private async Task GetPlantStandImageProcessingRequestsAsync(Guid farmID, double longitude, double latitude)
        {
            var farm = new Farm_Desktop(dbinfo, farmID);
            var plantStandImageProcessingRequests = await ElnoRexImageProcessing.GetElnoRexImageProcessingRequests(_serverConnection, ElnoRexImageID);
            if (plantStandImageProcessingRequests != null)
            {
                var plantStandImageProcess = plantStandImageProcessingRequests
                .ProcessingRequests
                .Where(w => w.AiModelType.Equals("PlantStand"))
                .MaxBy(x => x.TimeStamp);

                if (plantStandImageProcess == null)
                {
                    return;
                }

                var plantStandJalmeDorSSMessage = JsonConvert.DeserializeObject<JalmeDor_ImageProcessingQueue_Message>(plantStandImageProcess.RequestJson);

                var plantStandElnoRexResultMessage = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(plantStandImageProcess.ResultJson);

                if (plantStandElnoRexResultMessage == null)
                {
                    return;
                }

                foreach (var plantStandAiModel in plantStandElnoRexResultMessage.AIModels)
                {
                    var plantStandAiModel_ViewModel = new ElnoRexPlantStandAIResult_ViewModel()
                    {
                        ClientDeviceUser = _clientDeviceUser,
                        Model = Path.GetFileNameWithoutExtension(plantStandAiModel.Model),
                        DetectionType = plantStandAiModel.DetectionType,
                        FarmID = farmID,
                        Latitude = latitude,
                        Longitude = longitude,
                        ElnoRexName = ElnoRexName,
                        BucketName = bucketName,
                        MaskImage = plantStandAiModel.MaskImageLines,
                        MaskImageBox = plantStandAiModel.MaskImageBox,
                        Crop = plantStandJalmeDorSSMessage!.Crop,
                        ProcessingDate = plantStandImageProcess.TimeStamp.ToDateTimeUtc().ToFarmLocalTime(farm!).ToString("d"),
                        Parent = this,
                    };

                    plantStandAiModel_ViewModel.IsOverlayChanged += AiModel_ViewModel_IsOverlayChanged;

                    // Only the first RawData entry is read. A model with no RawData still gets a
                    // list entry, with every figure set to "N/A" and the flag "Unprocessed".
                    if (plantStandAiModel.RawData?.Count > 0)
                    {
                        var plantStandAiModel_data = plantStandAiModel.RawData[0];
                        // Valid data fills the count and the three densities. PlantsPerAcre uses
                        // "N0" grouping, so 34500 shows as "34,500" under en-US. The per-acre
                        // value is then restated per square foot with one decimal.
                        if (ModelOutputRawDataValidator.IsPlantStandImageDataValid(plantStandAiModel_data, plantStandAiModel.BoxData))
                        {
                            var plantsPerAcre = new UnitsPerArea(plantStandAiModel_data.PlantsPerAcre, new AreaUOMAcre());

                            plantStandAiModel_ViewModel.TotalPlants = Convert.ToInt32(plantStandAiModel_data.TotalPlants).ToString();
                            plantStandAiModel_ViewModel.PlantsPerAcre = plantsPerAcre.Value.ToString("N0");
                            plantStandAiModel_ViewModel.PlantsPerSqft = plantsPerAcre.ConvertToUOM(new AreaUOMft2()).Value.ToString("N1");
                            plantStandAiModel_ViewModel.PlantsPerFoot = Math.Round(plantStandAiModel_data.PlantsPerFoot, 1).ToString();
                            plantStandAiModel_ViewModel.Flag = plantStandAiModel_data.Flag;
                        }
                        else
                        {
                            // Invalid data keeps the flag from the model output while the figures
                            // become "N/A". A plant count is still recovered when possible: from
                            // BoxData through GetTotalPlants when BoxData is not blank, otherwise
                            // from a positive TotalPlants.
                            IntitializeToNotApplicable(plantStandAiModel_ViewModel, plantStandAiModel_data.Flag);

                            if (!string.IsNullOrWhiteSpace(plantStandAiModel.BoxData))
                            {
                                plantStandAiModel_ViewModel.TotalPlants = ModelOutputRawDataValidator.GetTotalPlants(plantStandAiModel_data, plantStandAiModel.BoxData).ToString();
                            }
                            else if (plantStandAiModel_data.TotalPlants > 0)
                            {
                                plantStandAiModel_ViewModel.TotalPlants = ((int)plantStandAiModel_data.TotalPlants).ToString();
                            }
                        }
                    }
                    else
                    {
                        IntitializeToNotApplicable(plantStandAiModel_ViewModel, "Unprocessed");
                    }

                    // Every AI model in the newest request is added, whatever state its data is
                    // in.
                    IsPlantStandHeaderVisible = true;
                    ElnoRexPlantStandProcessingRequests_ViewModels.Add(plantStandAiModel_ViewModel);
                }
            }
        }

        /// <summary>
        /// Plant-stand figures are strings, so the not-applicable state is the literal "N/A" in all
        /// four of them.
        /// </summary>
        private static void IntitializeToNotApplicable(ElnoRexPlantStandAIResult_ViewModel plantStandAiModel_ViewModel, string flag)
        {
            plantStandAiModel_ViewModel.TotalPlants = "N/A";
            plantStandAiModel_ViewModel.PlantsPerAcre = "N/A";
            plantStandAiModel_ViewModel.PlantsPerSqft = "N/A";
            plantStandAiModel_ViewModel.PlantsPerFoot = "N/A";
            plantStandAiModel_ViewModel.Flag = flag;
        }

        /// <summary>
        /// Mirrors the plant-stand fetch: OrderByDescending with FirstOrDefault picks the newest
        /// "NarrowLeaf" request, and the method returns early when there is none or when its result
        /// deserialises to null. There is no box image or BoxData path.
        /// </summary>
        private async Task GetNarrowLeafImageProcessingRequests(Guid farmID, double longitude, double latitude)
        {
            var farm = new Farm_Desktop(dbinfo, farmID);
            var narrowLeafImageProcessingRequests = await ElnoRexImageProcessing.GetElnoRexImageProcessingRequests(_serverConnection, ElnoRexImageID);
            if (narrowLeafImageProcessingRequests != null)
            {
                var narrowLeafImageProcess = narrowLeafImageProcessingRequests.ProcessingRequests.Where(w => w.AiModelType.Equals("NarrowLeaf"))
                                                                                              .OrderByDescending(x => x.TimeStamp)
                                                                                              .FirstOrDefault();
                if (narrowLeafImageProcess == null)
                {
                    return;
                }
                var narrowLeafJalmeDorSSMessage = JsonConvert.DeserializeObject<JalmeDor_ImageProcessingQueue_Message>(narrowLeafImageProcess.RequestJson);
                var narrowLeafElnoRexResultMessage = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(narrowLeafImageProcess.ResultJson);

                if (narrowLeafElnoRexResultMessage == null)
                {
                    return;
                }

                foreach (var narrowLeafAiModel in narrowLeafElnoRexResultMessage.AIModels)
                {
                    var narrowLeafAiModel_ViewModel = new ElnoRexNarrowLeafAIResult_ViewModel()
                    {
                        ClientDeviceUser = _clientDeviceUser,
                        Model = Path.GetFileNameWithoutExtension(narrowLeafAiModel.Model),
                        DetectionType = narrowLeafAiModel.DetectionType,
                        FarmID = farmID,
                        Latitude = latitude,
                        Longitude = longitude,
                        ElnoRexName = ElnoRexName,
                        BucketName = bucketName,
                        MaskImage = narrowLeafAiModel.MaskImage,
                        Crop = narrowLeafJalmeDorSSMessage!.Crop,
                        ProcessingDate = narrowLeafImageProcess.TimeStamp.ToDateTimeUtc().ToFarmLocalTime(farm!).ToString("d"),
                        Parent = this,
                    };

                    narrowLeafAiModel_ViewModel.IsOverlayChanged += AiModel_ViewModel_IsOverlayChanged;

                    if (narrowLeafAiModel.RawData?.Count > 0)
                    {
                        var narrowLeafAIModel_data = narrowLeafAiModel.RawData[0];

                        // Narrow-leaf validity depends on the raw data alone, with no box data
                        // passed in.
                        if (ModelOutputRawDataValidator.IsNarrowLeafImageDataValid(narrowLeafAIModel_data))
                        {
                            var plantsPerAcre = new UnitsPerArea(narrowLeafAIModel_data.PlantsPerAcre, new AreaUOMAcre());

                            // TotalPlants and PlantsPerFoot are numeric here, unlike plant stand,
                            // so they are assigned without string conversion.
                            narrowLeafAiModel_ViewModel.TotalPlants = Convert.ToInt32(narrowLeafAIModel_data.TotalPlants);
                            narrowLeafAiModel_ViewModel.PlantsPerAcre = plantsPerAcre.Value.ToString("N0");
                            narrowLeafAiModel_ViewModel.PlantsPerSqft = plantsPerAcre.ConvertToUOM(new AreaUOMft2()).Value.ToString("N1");                                                         // Convert to plants/ft²
                            narrowLeafAiModel_ViewModel.PlantsPerFoot = Math.Round(narrowLeafAIModel_data.PlantsPerFoot, 1);
                            narrowLeafAiModel_ViewModel.Flag = narrowLeafAIModel_data.Flag;

                        }
                        else
                        {
                            IntitializeNarrowleafResultToNotApplicable(narrowLeafAiModel_ViewModel, narrowLeafAIModel_data.Flag);

                            // After an invalid result, a positive TotalPlants still replaces the 0
                            // set by the not-applicable helper.
                            if (narrowLeafAIModel_data.TotalPlants > 0)
                            {
                                narrowLeafAiModel_ViewModel.TotalPlants = (int)narrowLeafAIModel_data.TotalPlants;
                            }

                        }

                    }
                    else
                    {
                        IntitializeNarrowleafResultToNotApplicable(narrowLeafAiModel_ViewModel, "Unprocessed");
                    }

                    IsNarrowLeafHeaderVisible = true;
                    ElnoRexNarrowLeafProcessingRequests_ViewModels.Add(narrowLeafAiModel_ViewModel);

                }
            }

        }
        /// <summary>
        /// TotalPlants and PlantsPerFoot cannot hold "N/A" because they are numeric, so they fall
        /// back to 0; only the two string densities show "N/A".
        /// </summary>
        private static void IntitializeNarrowleafResultToNotApplicable(ElnoRexNarrowLeafAIResult_ViewModel narrowLeafAiModel_ViewModel, string flag)
        {
            narrowLeafAiModel_ViewModel.TotalPlants = 0;
            narrowLeafAiModel_ViewModel.PlantsPerAcre = "N/A";
            narrowLeafAiModel_ViewModel.PlantsPerSqft = "N/A";
            narrowLeafAiModel_ViewModel.PlantsPerFoot = 0;
            narrowLeafAiModel_ViewModel.Flag = flag;
        }

        /// <summary>
        /// One handler is shared by every result in all three lists. Any overlay or box toggle
        /// rebuilds the whole composite rather than adding or removing a single layer.
        /// </summary>
        private async void AiModel_ViewModel_IsOverlayChanged(object sender, EventArgs e)
        {
            await UpdateImage().ConfigureAwait(false);
        }

        /// <summary>
        /// Rebuilds the overlay list from scratch. Crop-and-weeds masks come first, then
        /// plant-stand masks and boxes, then narrow-leaf masks, and they are passed to
        /// CreateOverlayedImage in that order. For example, one overlaid crop-and-weeds result plus
        /// a plant-stand result showing boxes but not overlaid gives [crop mask, plant box].
        /// </summary>
        private async Task UpdateImage()
        {
            RunOnUIThread(async () =>
            {

                var overlayImages = new List<BitmapSource>();

                // Comparing with true treats a null IsOverlayed as switched off.
                foreach (var aiModel_ViewModel in ElnoRexCropAndWeedsProcessingRequests_ViewModels.Where(w => w.IsOverlayed == true))
                {
                    var aiModel = await S3ImageCache.TryGetImage(_serverConnection, aiModel_ViewModel.BucketName, aiModel_ViewModel.MaskImage);

                    // A mask that the cache cannot supply is left out without a warning, so the
                    // composite still draws with the remaining layers.
                    if (aiModel != null)
                    {
                        overlayImages.Add(aiModel);
                    }
                }

                foreach (var plantStandAIResult_ViewModel in ElnoRexPlantStandProcessingRequests_ViewModels)
                {
                    if (plantStandAIResult_ViewModel.IsOverlayed == true)
                    {
                        var overlayImage = await S3ImageCache.TryGetImage(_serverConnection, plantStandAIResult_ViewModel.BucketName, plantStandAIResult_ViewModel.MaskImage);

                        if (overlayImage != null)
                        {
                            overlayImages.Add(overlayImage);
                        }
                    }

                    // The box layer is checked separately from IsOverlayed, so boxes can appear
                    // with or without the line mask.
                    if (plantStandAIResult_ViewModel.ShowBoxes == true)
                    {
                        var boxImage = await S3ImageCache.TryGetImage(_serverConnection, plantStandAIResult_ViewModel.BucketName, plantStandAIResult_ViewModel.MaskImageBox);

                        if (boxImage != null)
                        {
                            overlayImages.Add(boxImage);
                        }
                    }
                }

                foreach (var narrowLeafAIResult_ViewModel in ElnoRexNarrowLeafProcessingRequests_ViewModels)
                {
                    if (narrowLeafAIResult_ViewModel.IsOverlayed == true)
                    {
                        var overlayImage = await S3ImageCache.TryGetImage(_serverConnection, narrowLeafAIResult_ViewModel.BucketName, narrowLeafAIResult_ViewModel.MaskImage);

                        if (overlayImage != null)
                        {
                            overlayImages.Add(overlayImage);
                        }
                    }
                }
                // Always composites onto baseImage, which is null when the initial load failed.
                Image = OverlayedImageCreator.CreateOverlayedImage(baseImage, overlayImages, IsTransparentOverlay);
            });
        }

        private string _gpsAccuracy;
        /// <summary>
        /// Holds the accuracy as already-formatted text from SetImage, not as a number.
        /// </summary>
        public string GPSAccuracy
        {
            get => _gpsAccuracy;
            set
            {
                _gpsAccuracy = value;
                RaisePropertyChanged(nameof(GPSAccuracy));
            }
        }

        /// <summary>
        /// Set in SetImage and read by the narrow-leaf and plant-stand fetches to query the server
        /// again.
        /// </summary>
        public Guid ElnoRexImageID
        {
            get => elnoRexImageID;
            set
            {
                elnoRexImageID = value;
                RaisePropertyChanged(nameof(ElnoRexImageID));
            }
        }

        /// <summary>
        /// Each read builds a new DelegateCommand. Cancelling the dialog does nothing, and any
        /// exception in the flow ends in a warning that carries its message.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                    try
                    {
                        // The extension drives the dialog filter. A path "folder/abc.JPG" gives
                        // the filter "Image File (*.jpg)|*.jpg" and the suggested name "abc.JPG".
                        // A null path makes GetExtension return null, and the ToLowerInvariant
                        // call then throws into the catch below.
                        string imageExtension = Path.GetExtension(ElnoRexImagePath).ToLowerInvariant();
                        var saveFileDialog = new System.Windows.Forms.SaveFileDialog
                        {
                            Filter = $"Image File (*{imageExtension})|*{imageExtension}",
                            FileName = Path.GetFileName(ElnoRexImagePath)
                        };
                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The file is fetched through a download URL requested for the current
                            // bucket and path, not from the cached bitmap, so the saved bytes are
                            // the original file rather than the composite shown.
                            GetFileDownloadUrlResultDTO? fileDownloadUrlResult = await _elnoRexServerRequestRepository.SyncGetFileDownloadUrl(bucketName, ElnoRexImagePath);
                            var imageObject = await _httpWrapper.DownloadFileAsByteArray(fileDownloadUrlResult.Result.FileDownloadURL);

                            // An empty download is reported as unavailable and no file is written.
                            if (imageObject.Length > 0)
                            {
                                await File.WriteAllBytesAsync(saveFileDialog.FileName, imageObject);
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Image currently unavailable. Please re-try later.", "Images", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("An error occured while saving your image. " + ex.Message, "Images", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                    }

                });
            }
        }
        private Guid elnoRexImageID;
        /// <summary>
        /// Key of the original image inside bucketName, used by SaveCommand for the file name, the
        /// extension filter and the download URL request.
        /// </summary>
        public string ElnoRexImagePath
        {
            get => elnoRexImagePath;
            set
            {
                elnoRexImagePath = value;
                RaisePropertyChanged(nameof(ElnoRexImagePath));

            }
        }

        /// <summary>
        /// Detaches the shared redraw handler from every listed result so that their later toggles
        /// no longer call into this instance, then runs the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            foreach (var plantStandAIResult_ViewModel in ElnoRexPlantStandProcessingRequests_ViewModels)
            {
                plantStandAIResult_ViewModel.IsOverlayChanged -= AiModel_ViewModel_IsOverlayChanged;
            }

            foreach (var aiModel_ViewModel in ElnoRexCropAndWeedsProcessingRequests_ViewModels)
            {
                aiModel_ViewModel.IsOverlayChanged -= AiModel_ViewModel_IsOverlayChanged;
            }

            foreach (var narrowLeafAIResult_ViewModel in ElnoRexNarrowLeafProcessingRequests_ViewModels)
            {
                narrowLeafAIResult_ViewModel.IsOverlayChanged -= AiModel_ViewModel_IsOverlayChanged;
            }

            base.Dispose();
        }

    }
}
