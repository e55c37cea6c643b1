/*
 * Shows three images for one crop planting: a target yield map legend, a target yield map and an
 * actual-versus-target chart. The constructor resolves each image from the current user's service
 * provider and keeps it in a field and in a list. SetCropPlanting stores the planting and calls
 * LoadTargetYieldData, which gives each image its source from ICropPlantingSummaryImagesManager
 * and a caption. RefreshChildTabbedViews passes the TabbedView on to the listed images. Dispose
 * disposes the three image fields before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_TargetYield_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        /// <summary>
        /// Null until SetCropPlanting runs. LoadTargetYieldData passes it to the manager calls
        /// unchecked.
        /// </summary>
        ICropPlanting _cropPlanting;
        readonly ClientDeviceUser _clientDeviceUser;
        readonly DelegateCommand_Factory _delegateCommandFactory;
        readonly ICurrentUser _currentUser;
        readonly IServiceProvider _serviceProvider;
        YieldPotentialProgramViewOnlyImage _targetYieldMapLegendViewModel;
        YieldPotentialProgramViewOnlyImage _targetYieldMapViewModel;
        YieldPotentialProgramViewOnlyImage _actualVsTargetYieldChartViewModel;

        /// <summary>
        /// Setters replace the field and notify bindings, but the image list keeps the
        /// constructor's instances. An image set later therefore does not receive the TabbedView.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage TargetYieldMapLegendViewModel
        {
            get { return _targetYieldMapLegendViewModel; }
            set { _targetYieldMapLegendViewModel = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage TargetYieldMapViewModel
        {
            get { return _targetYieldMapViewModel; }
            set { _targetYieldMapViewModel = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage ActualVsTargetYieldChartViewModel
        {
            get { return _actualVsTargetYieldChartViewModel; }
            set { _actualVsTargetYieldChartViewModel = value; RaisePropertyChanged();  }
        }

        YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_TargetYield_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // The service provider must be set before the three image calls below, which read it.
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            _targetYieldMapLegendViewModel = GetNewYieldPotentialProgramViewOnlyImage();
            _targetYieldMapViewModel = GetNewYieldPotentialProgramViewOnlyImage();
            _actualVsTargetYieldChartViewModel = GetNewYieldPotentialProgramViewOnlyImage();

            // The list is filled in the same order as the fields; RefreshChildTabbedViews walks
            // it.
            YieldPotentialProgramViewOnlyImages.Add(_targetYieldMapLegendViewModel);
            YieldPotentialProgramViewOnlyImages.Add(_targetYieldMapViewModel);
            YieldPotentialProgramViewOnlyImages.Add(_actualVsTargetYieldChartViewModel);
        }

        /// <summary>
        /// Every call stores the planting and reloads all three images, replacing any earlier
        /// sources.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadTargetYieldData();
        }

        void LoadTargetYieldData()
        {
            // The second argument is the caption for that image. The manager method chosen decides
            // which picture appears in the slot.
            _targetYieldMapLegendViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPTargetYieldMapLegend(_cropPlanting), "Target Yield Map Legend");
            _targetYieldMapViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPTargetYieldMap(_cropPlanting), "Target Yield Map");
            _actualVsTargetYieldChartViewModel.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPActualVsTargetYieldChart(_cropPlanting), "Actual vs Target Chart");
        }

        public override void RefreshChildTabbedViews()
        {
            foreach (var image in YieldPotentialProgramViewOnlyImages)
            {
                image.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            try
            {
                // If one Dispose throws, the fields after it are skipped, but the catch still lets
                // base.Dispose run.
                _targetYieldMapViewModel?.Dispose();
                _targetYieldMapLegendViewModel?.Dispose();
                _actualVsTargetYieldChartViewModel?.Dispose();
            }
            catch
            {
                // ignored
            }
            base.Dispose();
        }
    }
}
