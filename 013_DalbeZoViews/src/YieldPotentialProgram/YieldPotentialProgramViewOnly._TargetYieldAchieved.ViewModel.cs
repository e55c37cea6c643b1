/*
 * Manages a target-yield-achieved panel of three summary images: a map legend, a map and a
 * by-acres chart. It resolves the images from the current user's service provider when constructed
 * and keeps them in fields and in a list. SetCropPlanting records the planting and loads each
 * image from ICropPlantingSummaryImagesManager with a caption. RefreshChildTabbedViews and Dispose
 * both act on the images, the first sharing the TabbedView and the second releasing them before
 * the base cleanup.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_TargetYieldAchieved_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetCropPlanting sets it; LoadTargetYieldAchieved reads it for every query.
        /// </summary>
        private ICropPlanting _cropPlanting;

        private readonly ClientDeviceUser _clientDeviceUser;

        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        /// <summary>
        /// Obtained from the current user, so the images come from that user's provider.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType() => typeof(YieldPotentialProgramViewOnly_View);

        private YieldPotentialProgramViewOnlyImage _targetYieldAchievedMapLegend;
        /// <summary>
        /// Each setter raises a change notice and affects later loads and Dispose, but the refresh
        /// list keeps the instance created in the constructor.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage TargetYieldAchievedMapLegend
        {
            get => _targetYieldAchievedMapLegend;
            set
            {
                _targetYieldAchievedMapLegend = value;
                RaisePropertyChanged(nameof(TargetYieldAchievedMapLegend));
            }
        }

        private YieldPotentialProgramViewOnlyImage _targetYieldAchievedMap;
        public YieldPotentialProgramViewOnlyImage TargetYieldAchievedMap
        {
            get => _targetYieldAchievedMap;
            set
            {
                _targetYieldAchievedMap = value;
                RaisePropertyChanged(nameof(TargetYieldAchievedMap));
            }
        }

        private YieldPotentialProgramViewOnlyImage _targetYieldAchievedByAcresChart;
        public YieldPotentialProgramViewOnlyImage TargetYieldAchievedByAcresChart
        {
            get => _targetYieldAchievedByAcresChart;
            set
            {
                _targetYieldAchievedByAcresChart = value;
                RaisePropertyChanged(nameof(TargetYieldAchievedByAcresChart));
            }
        }

        /// <summary>
        /// GetRequiredService throws when the image type has no registration, so a missing
        /// registration stops construction.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            var newYieldPotentialProgramViewOnlyImage = _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
            return newYieldPotentialProgramViewOnlyImage;
        }

        /// <summary>
        /// Holds the three constructor-created images in order and is not modified after
        /// construction.
        /// </summary>
        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_TargetYieldAchieved_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // Set ahead of the image fields, because their resolver depends on this value.
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Direct field writes, so bindings receive no notices while the object is being built.
            _targetYieldAchievedMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _targetYieldAchievedMap = GetNewYieldPotentialProgramViewOnlyImage();
            _targetYieldAchievedByAcresChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_targetYieldAchievedMapLegend);
            YieldPotentialProgramViewOnlyImages.Add(_targetYieldAchievedMap);
            YieldPotentialProgramViewOnlyImages.Add(_targetYieldAchievedByAcresChart);
        }

        /// <summary>
        /// Replaces the planting and refills all three existing images every time it is called.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadTargetYieldAchieved();
        }

        private void LoadTargetYieldAchieved()
        {
            // Each image takes its own manager result for the planting along with a fixed caption.
            _targetYieldAchievedMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMapLegend(_cropPlanting), "Target Yield Achieved Legend");
            _targetYieldAchievedMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMap(_cropPlanting), "Target Yield Achieved");
            _targetYieldAchievedByAcresChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedByAcresChart(_cropPlanting), "Target Yield By Acres Chart");
        }

        public override void RefreshChildTabbedViews()
        {
            // Assigns this view model's TabbedView to each child image, then runs the base
            // refresh.
            foreach (var yppvoi in YieldPotentialProgramViewOnlyImages)
            {
                yppvoi.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            try
            {
                // If one Dispose throws, the rest in this block are skipped and the exception is
                // swallowed, while base.Dispose still executes.
                _targetYieldAchievedMapLegend?.Dispose();
                _targetYieldAchievedMap?.Dispose();
                _targetYieldAchievedByAcresChart?.Dispose();
            }
            catch (Exception ex)
            {
                // not needed but adding in place to trap stop on exceptions
            }

            base.Dispose();
        }
    }
}
