/*
 * Shows two images for a crop planting, a map and its legend, in a view-only screen, next to a
 * code-behind control that only loads its markup. The view model resolves both image objects from
 * the current user's service provider in its constructor and keeps them in a list. SetCropPlanting
 * fills them through static manager calls with fixed labels. RefreshChildTabbedViews hands this
 * model's TabbedView to both images before the base refresh. Dispose releases them before the base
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
    public partial class YieldPotentialProgramViewOnly_SwatMap_View : UserControl
    {
        /// <summary>
        /// Only InitializeComponent runs; the class has no logic of its own.
        /// </summary>
        public YieldPotentialProgramViewOnly_SwatMap_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Owns two image objects, created in the constructor and released in Dispose.
    /// </summary>
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_SwatMap_ViewModel : ViewModelBase
    {
        private ICropPlanting _cropPlanting;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Returns the shared YieldPotentialProgramViewOnly_View type, the same one the other
        /// view-only view models here return.
        /// </summary>
        public override Type WPFViewType() { return typeof(YieldPotentialProgramViewOnly_View); }

        #region Property for SWAT Map Legend
        private YieldPotentialProgramViewOnlyImage _swatMapLegendViewModel;
        /// <summary>
        /// The setter raises change notification on every assignment. A replacement is not added to
        /// YieldPotentialProgramViewOnlyImages, so RefreshChildTabbedViews skips it, while Dispose
        /// acts on the current field value.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage SwatMapLegendViewModel 
        { 
            get { return _swatMapLegendViewModel; } 
            set
            {
                _swatMapLegendViewModel = value;
                RaisePropertyChanged("SwatMapLegendViewModel");
            }
        }
        #endregion

        #region Property for SWAT Map
        private YieldPotentialProgramViewOnlyImage _swatMapViewModel;
        public YieldPotentialProgramViewOnlyImage SwatMapViewModel 
        {
            get { return _swatMapViewModel; }
            set
            {
                _swatMapViewModel = value;
                RaisePropertyChanged ("SwatMapViewModel");
            }
        }
        #endregion

        #region Image Management
        /// <summary>
        /// Gets a new YieldPotentialProgramViewOnlyImage instance with all required dependencies.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            // GetRequiredService throws InvalidOperationException when the type is not registered,
            // so construction fails instead of leaving a null image.
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();
        #endregion

        public YieldPotentialProgramViewOnly_SwatMap_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory) : base()
        {
            App = app;

            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = _clientDeviceUser.CurrentUser;
            // _serviceProvider must be assigned before the two image calls below, because
            // GetNewYieldPotentialProgramViewOnlyImage reads it.
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Backing fields are set directly, so no change notification fires during
            // construction.
            _swatMapLegendViewModel = GetNewYieldPotentialProgramViewOnlyImage();
            _swatMapViewModel = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_swatMapLegendViewModel);
            YieldPotentialProgramViewOnlyImages.Add(_swatMapViewModel);
        }

        #region Set
        /// <summary>
        /// Each call replaces the planting and reloads both images on the same objects.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadSwatMapsData();
        }
        #endregion

        #region Load methods
        private void LoadSwatMapsData()
        {
            // Each image gets its own static manager call and a fixed label string.
            _swatMapLegendViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSwatMapLegend(_cropPlanting), "SWAT Map Legend");
            _swatMapViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPSwatMap(_cropPlanting), "SWAT Map");
        }
        #endregion

        public override void RefreshChildTabbedViews()
        {
            // Runs before the base call, so both images carry this model's TabbedView by then.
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
                // An exception from either Dispose is discarded so base.Dispose still runs. If the
                // first one throws, the legend image is not disposed.
                _swatMapViewModel?.Dispose();
                _swatMapLegendViewModel?.Dispose();
            }
            catch (Exception)
            {
            }

            base.Dispose();
        }
    }
}
