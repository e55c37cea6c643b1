/*
 * Loads ten soil-test summary images for a crop planting: a legend plus nine nutrient maps. The
 * view model resolves all ten image objects from the current user's service provider when it is
 * built and adds them to a list. It fills them only when SetCropPlanting is called, which sends
 * the planting through a static manager call per image, each with a fixed label.
 * RefreshChildTabbedViews copies this model's TabbedView into every listed image before the base
 * refresh. Dispose releases each image field and swallows any exception so the base class still
 * disposes.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using CropRecordsPCL;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Each instance owns its ten image objects, created in the constructor and released in
    /// Dispose.
    /// </summary>
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_SoilTestSummary_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetCropPlanting runs; LoadSoilTestSummary reads it and is called only from
        /// there.
        /// </summary>
        private ICropPlanting _cropPlanting;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        /// <summary>
        /// Every image object comes from this provider, so it must be assigned before any image is
        /// created.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Returns the shared YieldPotentialProgramViewOnly_View type, the same one the other
        /// view-only view models here return.
        /// </summary>
        public override Type WPFViewType() { return typeof(YieldPotentialProgramViewOnly_View); }


        #region Soil Test Summary properties
        private YieldPotentialProgramViewOnlyImage _soilTestSummaryLegend;
        /// <summary>
        /// The setter replaces the field and raises change notification on every assignment, with
        /// no equality check. A replacement is not added to YieldPotentialProgramViewOnlyImages, so
        /// RefreshChildTabbedViews skips it, while Dispose acts on whatever the field holds.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryLegend
        {
            get { return _soilTestSummaryLegend; }
            set
            {
                _soilTestSummaryLegend = value;
                RaisePropertyChanged("SoilTestSummaryLegend");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapN;
        /// <summary>
        /// Same setter behaviour as SoilTestSummaryLegend, so the same list and Dispose rules
        /// apply.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapN
        {
            get { return _soilTestSummaryNutrientMapN; }
            set
            {
                _soilTestSummaryNutrientMapN = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapN");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapP;
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapP
        {
            get { return _soilTestSummaryNutrientMapP; }
            set
            {
                _soilTestSummaryNutrientMapP = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapP");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapK;
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapK
        {
            get { return _soilTestSummaryNutrientMapK; }
            set
            {
                _soilTestSummaryNutrientMapK = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapK");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapS;
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapS
        {
            get { return _soilTestSummaryNutrientMapS; }
            set
            {
                _soilTestSummaryNutrientMapS = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapS");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapOm;
        /// <summary>
        /// The property name ends in OM while its field ends in Om. Bindings and the notification
        /// string use the property spelling, so both must change together.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapOM
        {
            get { return _soilTestSummaryNutrientMapOm; }
            set
            {
                _soilTestSummaryNutrientMapOm = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapOM");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapPh;
        /// <summary>
        /// The property ends in PH while its field ends in Ph. The notification string must match
        /// the property spelling for bindings to update.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapPH
        {
            get { return _soilTestSummaryNutrientMapPh; }
            set
            {
                _soilTestSummaryNutrientMapPh = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapPH");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapSalinity;
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapSalinity
        {
            get { return _soilTestSummaryNutrientMapSalinity; }
            set
            {
                _soilTestSummaryNutrientMapSalinity = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapSalinity");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapCu;
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapCu
        {
            get { return _soilTestSummaryNutrientMapCu; }
            set
            {
                _soilTestSummaryNutrientMapCu = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapCu");
            }
        }

        private YieldPotentialProgramViewOnlyImage _soilTestSummaryNutrientMapZn;
        public YieldPotentialProgramViewOnlyImage SoilTestSummaryNutrientMapZn
        {
            get { return _soilTestSummaryNutrientMapZn; }
            set
            {
                _soilTestSummaryNutrientMapZn = value;
                RaisePropertyChanged("SoilTestSummaryNutrientMapZn");
            }
        }
        #endregion

        #region Image Management
        /// <summary>
        /// Gets a new YieldPotentialProgramViewOnlyImage instance with all required dependencies.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            // GetRequiredService throws InvalidOperationException if the type is not registered,
            // so a missing registration stops construction.
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Filled once in the constructor. Its order follows the Add calls, where Zn comes before
        /// Cu. It is only used to hand TabbedView to the images.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();
        #endregion

        public YieldPotentialProgramViewOnly_SoilTestSummary_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory) : base()
        {
            App = app;

            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            // _currentUser must be read before _serviceProvider, and both before the image calls
            // below, because GetNewYieldPotentialProgramViewOnlyImage reads _serviceProvider.
            _currentUser = _clientDeviceUser.CurrentUser;
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Backing fields are set directly, so no change notification is raised while
            // constructing.
            _soilTestSummaryLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapN = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapP = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapK = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapS = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapOm = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapPh = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapSalinity = GetNewYieldPotentialProgramViewOnlyImage();
            // Zn is created before Cu here, but the properties and LoadSoilTestSummary list Cu
            // first. The order has no effect beyond the list order.
            _soilTestSummaryNutrientMapZn = GetNewYieldPotentialProgramViewOnlyImage();
            _soilTestSummaryNutrientMapCu = GetNewYieldPotentialProgramViewOnlyImage();

            // Ten Add calls, one per field, so the list holds exactly the constructor's ten
            // instances.
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryLegend);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapN);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapP);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapK);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapS);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapOm);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapPh);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapSalinity);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapZn);
            YieldPotentialProgramViewOnlyImages.Add(_soilTestSummaryNutrientMapCu);
        }

        #region Set
        /// <summary>
        /// Each call replaces the planting and reloads all ten images immediately on the same image
        /// objects.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadSoilTestSummary();
        }
        #endregion

        #region Load methods
        /// <summary>
        /// Every image is loaded in one pass. The order of calls is independent, since each image
        /// gets its own manager call.
        /// </summary>
        private void LoadSoilTestSummary()
        {
            // Each line pairs a static manager call for one image with a fixed label string. The
            // label is passed as is and is not derived from the property name.
            _soilTestSummaryLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryLegend(_cropPlanting), "Soil Test Summary Legend");
            _soilTestSummaryNutrientMapN.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapN(_cropPlanting), "Soil Test Summary Map N");
            _soilTestSummaryNutrientMapP.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapP(_cropPlanting), "Soil Test Summary Map P");
            _soilTestSummaryNutrientMapK.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapK(_cropPlanting), "Soil Test Summary Map K");
            _soilTestSummaryNutrientMapS.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapS(_cropPlanting), "Soil Test Summary Map S");
            _soilTestSummaryNutrientMapOm.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapOM(_cropPlanting), "Soil Test Summary Map OM");
            _soilTestSummaryNutrientMapPh.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapPH(_cropPlanting), "Soil Test Summary Map PH");
            _soilTestSummaryNutrientMapSalinity.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapSalinity(_cropPlanting), "Soil Test Summary Map Salinity");
            // Cu is loaded before Zn here, the reverse of the constructor order.
            _soilTestSummaryNutrientMapCu.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapCu(_cropPlanting), "Soil Test Summary Map Cu");
            _soilTestSummaryNutrientMapZn.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapZn(_cropPlanting), "Soil Test Summary Map Zn");
        }
        #endregion

        public override void RefreshChildTabbedViews()
        {
            // Runs before the base call, so each listed image already carries this model's
            // TabbedView when the base implementation executes.
            foreach (var driveMapViewOnlyImageViewModel in YieldPotentialProgramViewOnlyImages)
            {
                driveMapViewOnlyImageViewModel.TabbedView = TabbedView;
            }

            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            try
            {
                // The order differs from the constructor's. If any Dispose throws, the exception
                // is discarded, the remaining calls in this block are skipped, and base.Dispose
                // still runs.
                _soilTestSummaryNutrientMapSalinity?.Dispose();
                _soilTestSummaryNutrientMapK?.Dispose();
                _soilTestSummaryNutrientMapS?.Dispose();
                _soilTestSummaryNutrientMapZn?.Dispose();
                _soilTestSummaryNutrientMapN?.Dispose();
                _soilTestSummaryNutrientMapCu?.Dispose();
                _soilTestSummaryNutrientMapPh?.Dispose();
                _soilTestSummaryLegend?.Dispose();
                _soilTestSummaryNutrientMapOm?.Dispose();
                _soilTestSummaryNutrientMapP?.Dispose();
            }
            catch (Exception)
            {
            }

            base.Dispose();
        }
    }
}
