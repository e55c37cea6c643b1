/*
 * Loads six summary images for a crop planting into a view-only screen, alongside a code-behind
 * control that only loads its markup. The view model takes the current user's service provider in
 * its constructor and resolves six image objects from it. It keeps those objects in both its
 * fields and a list, and fills them only when SetCropPlanting is called. Each image is fetched
 * through a static manager call and given a fixed label. RefreshChildTabbedViews pushes this
 * model's TabbedView into every listed image. Dispose releases each image field before the base
 * class disposes.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows.Controls;
using CropRecordsPCL;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public partial class YieldPotentialProgramViewOnly_ElnoRexSummary_View : UserControl
    {
        /// <summary>
        /// Only InitializeComponent runs here; the class holds no logic of its own.
        /// </summary>
        public YieldPotentialProgramViewOnly_ElnoRexSummary_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Each instance creates its own six image objects in the constructor and releases them in
    /// Dispose.
    /// </summary>
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_ElnoRexSummary_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetCropPlanting runs; LoadElnoRexSummary reads it and is called only from
        /// there.
        /// </summary>
        private ICropPlanting _cropPlanting;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        /// <summary>
        /// Every image object is resolved from this provider, so it must be assigned before any
        /// image is created.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Returns the shared view-only view type, not
        /// YieldPotentialProgramViewOnly_ElnoRexSummary_View.
        /// </summary>
        public override Type WPFViewType() { return typeof(YieldPotentialProgramViewOnly_View); }


        #region Properties for ElnoRex summary images
        private YieldPotentialProgramViewOnlyImage _elnoRexSummaryLegend;
        /// <summary>
        /// The setter replaces the field and raises change notification on every assignment, with
        /// no equality check. A replacement is not added to YieldPotentialProgramViewOnlyImages, so
        /// RefreshChildTabbedViews will not reach it. Dispose acts on whatever the field holds at
        /// that time.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage ElnoRexSummaryLegend
        {
            get { return _elnoRexSummaryLegend; }
            set
            {
                _elnoRexSummaryLegend = value;
                RaisePropertyChanged("ElnoRexSummaryLegend");
            }
        }

        private YieldPotentialProgramViewOnlyImage _elnoRexSummaryMap1;
        /// <summary>
        /// Same setter behaviour as ElnoRexSummaryLegend, so the same list and Dispose rules apply.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage ElnoRexSummaryMap1
        {
            get { return _elnoRexSummaryMap1; }
            set
            {
                _elnoRexSummaryMap1 = value;
                RaisePropertyChanged("ElnoRexSummaryMap1");
            }
        }

        private YieldPotentialProgramViewOnlyImage _elnoRexSummaryMap2;
        public YieldPotentialProgramViewOnlyImage ElnoRexSummaryMap2
        {
            get { return _elnoRexSummaryMap2; }
            set
            {
                _elnoRexSummaryMap2 = value;
                RaisePropertyChanged("ElnoRexSummaryMap2");
            }
        }

        private YieldPotentialProgramViewOnlyImage _elnoRexSummaryMap3;
        public YieldPotentialProgramViewOnlyImage ElnoRexSummaryMap3
        {
            get { return _elnoRexSummaryMap3; }
            set
            {
                _elnoRexSummaryMap3 = value;
                RaisePropertyChanged("ElnoRexSummaryMap3");
            }
        }

        private YieldPotentialProgramViewOnlyImage _elnoRexSummaryElnoRexMapVsYield;
        public YieldPotentialProgramViewOnlyImage ElnoRexSummaryElnoRexMapVsYield
        {
            get { return _elnoRexSummaryElnoRexMapVsYield; }
            set
            {
                _elnoRexSummaryElnoRexMapVsYield = value;
                RaisePropertyChanged("ElnoRexSummaryElnoRexMapVsYield");
            }
        }

        private YieldPotentialProgramViewOnlyImage _elnoRexSummaryCorrelationReport;
        /// <summary>
        /// The property name and its notification use different casing from the other ElnoRex
        /// properties; bindings must use this exact spelling.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage ElnoRexSummaryCorrelationReport
        {
            get { return _elnoRexSummaryCorrelationReport; }
            set
            {
                _elnoRexSummaryCorrelationReport = value;
                RaisePropertyChanged("ElnoRexSummaryCorrelationReport");
            }
        }
        #endregion

        #region Image Management
        /// <summary>
        /// Gets a new YieldPotentialProgramViewOnlyImage instance with all required dependencies.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            // GetRequiredService throws InvalidOperationException when no such service is
            // registered, so construction fails rather than leaving a null image.
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Filled once in the constructor, in field order. It is used only to hand TabbedView to
        /// the images, not to dispose them.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();
        #endregion

        public YieldPotentialProgramViewOnly_ElnoRexSummary_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory) : base()
        {
            App = app;

            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            // _currentUser must be read before _serviceProvider, and both before the image calls
            // below, because GetNewYieldPotentialProgramViewOnlyImage reads _serviceProvider.
            _currentUser = _clientDeviceUser.CurrentUser;
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Backing fields are assigned directly, so no change notification is raised during
            // construction.
            _elnoRexSummaryLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _elnoRexSummaryMap1 = GetNewYieldPotentialProgramViewOnlyImage();
            _elnoRexSummaryMap2 = GetNewYieldPotentialProgramViewOnlyImage();
            _elnoRexSummaryMap3 = GetNewYieldPotentialProgramViewOnlyImage();
            _elnoRexSummaryElnoRexMapVsYield = GetNewYieldPotentialProgramViewOnlyImage();
            _elnoRexSummaryCorrelationReport = GetNewYieldPotentialProgramViewOnlyImage();

            // Holds the constructor's instances even if a property is reassigned later.
            YieldPotentialProgramViewOnlyImages.Add(_elnoRexSummaryLegend);
            YieldPotentialProgramViewOnlyImages.Add(_elnoRexSummaryMap1);
            YieldPotentialProgramViewOnlyImages.Add(_elnoRexSummaryMap2);
            YieldPotentialProgramViewOnlyImages.Add(_elnoRexSummaryMap3);
            YieldPotentialProgramViewOnlyImages.Add(_elnoRexSummaryElnoRexMapVsYield);
            YieldPotentialProgramViewOnlyImages.Add(_elnoRexSummaryCorrelationReport);
        }

        #region Set
        /// <summary>
        /// Each call replaces the planting and reloads all six images at once, reusing the same
        /// image objects created in the constructor.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadElnoRexSummary();
        }
        #endregion

        #region Load methods
        private void LoadElnoRexSummary()
        {
            // Each line passes the planting to a static manager call and a fixed label string to
            // the matching image. The labels are not tied to the property names.
            _elnoRexSummaryLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPElnoRexSummaryLegend(_cropPlanting), "SWAT Cam Summary Legend");
            _elnoRexSummaryMap1.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap1(_cropPlanting), "SWAT Cam Summary Map 1");
            _elnoRexSummaryMap2.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap2(_cropPlanting), "SWAT Cam Summary Map 2");
            _elnoRexSummaryMap3.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPElnoRexSummaryMap3(_cropPlanting), "SWAT Cam Summary Map 3");
            _elnoRexSummaryElnoRexMapVsYield.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPElnoRexSummaryElnoRexMapVsYield(_cropPlanting), "SWAT Cam Summary Map Vs Yield");
            _elnoRexSummaryCorrelationReport.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPElnoRexSummaryCorrelationReport(_cropPlanting), "Correlation Report");
        }
        #endregion

        public override void RefreshChildTabbedViews()
        {
            // Runs before the base call, so every listed image already carries this model's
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
                // Exceptions from any image's Dispose are caught and discarded, so base.Dispose
                // still runs. If one throws, the images after it in this block are not disposed.
                _elnoRexSummaryCorrelationReport?.Dispose();
                _elnoRexSummaryElnoRexMapVsYield?.Dispose();
                _elnoRexSummaryMap2?.Dispose();
                _elnoRexSummaryMap1?.Dispose();
                _elnoRexSummaryMap3?.Dispose();
                _elnoRexSummaryLegend?.Dispose();
            }
            catch (Exception)
            {
            }

            base.Dispose();
        }
    }
}
