/*
 * Shows seven summary images for one crop planting: a summary legend, three summary maps, a
 * storage deficit legend and map, and a moisture chart. The constructor resolves every image
 * object from the current user's service provider and keeps it in a field and in a list.
 * SetCropPlanting stores the planting and calls LoadQualeVex, which gives each image its source
 * from ICropPlantingSummaryImagesManager together with a caption. RefreshChildTabbedViews passes
 * this view model's TabbedView to each image in the list. Dispose disposes the image fields before
 * the base class cleans up.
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
    /// <summary>
    /// Each image property setter replaces its field and raises change notification.
    /// YieldPotentialProgramViewOnlyImages, however, keeps only the instances made in the
    /// constructor. An image assigned later through a setter is loaded by LoadQualeVex and disposed
    /// by Dispose, but RefreshChildTabbedViews does not give it the TabbedView.
    /// </summary>
    [SRDITransient]
    public class YieldPotentialProgramViewOnly_QualeVex_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns the shared view-only view type, the same type the TargetYield view model and the
        /// parent view model return.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        /// <summary>
        /// Null until SetCropPlanting runs. LoadQualeVex passes it to every manager call without
        /// checking it.
        /// </summary>
        ICropPlanting _cropPlanting;
        readonly ClientDeviceUser _clientDeviceUser;
        readonly DelegateCommand_Factory _delegateCommandFactory;
        readonly ICurrentUser _currentUser;
        /// <summary>
        /// Taken from the current user in the constructor and used only to resolve the image
        /// objects.
        /// </summary>
        readonly IServiceProvider _serviceProvider;
        YieldPotentialProgramViewOnlyImage _qualeVexSummaryLegend;
        YieldPotentialProgramViewOnlyImage _qualeVexSummarySpringMap;
        YieldPotentialProgramViewOnlyImage _qualeVexSummaryHarvestMap;
        YieldPotentialProgramViewOnlyImage _qualeVexSummaryEndOfSeasonMap;
        YieldPotentialProgramViewOnlyImage _qualeVexStorageDeficitMapLegend;
        YieldPotentialProgramViewOnlyImage _qualeVexStorageDeficitMap;
        YieldPotentialProgramViewOnlyImage _qualeVexMoistureNeededToReachFieldCapacityChart;
        public YieldPotentialProgramViewOnlyImage QualeVexSummaryLegend
        {
            get { return _qualeVexSummaryLegend; }
            set { _qualeVexSummaryLegend = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage QualeVexSummarySpringMap
        {
            get { return _qualeVexSummarySpringMap; }
            set { _qualeVexSummarySpringMap = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage QualeVexSummaryHarvestMap
        {
            get { return _qualeVexSummaryHarvestMap; }
            set { _qualeVexSummaryHarvestMap = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage QualeVexSummaryEndOfSeasonMap
        {
            get { return _qualeVexSummaryEndOfSeasonMap; }
            set { _qualeVexSummaryEndOfSeasonMap = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage QualeVexStorageDeficitMapLegend
        {
            get { return _qualeVexStorageDeficitMapLegend; }
            set { _qualeVexStorageDeficitMapLegend = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage QualeVexStorageDeficitMap
        {
            get { return _qualeVexStorageDeficitMap; }
            set { _qualeVexStorageDeficitMap = value; RaisePropertyChanged();  }
        }
        public YieldPotentialProgramViewOnlyImage QualeVexMoistureNeededToReachFieldCapacityChart
        {
            get { return _qualeVexMoistureNeededToReachFieldCapacityChart; }
            set { _qualeVexMoistureNeededToReachFieldCapacityChart = value; RaisePropertyChanged();  }
        }
        /// <summary>
        /// GetRequiredService throws if no YieldPotentialProgramViewOnlyImage is registered, so
        /// construction fails instead of leaving an image slot null.
        /// </summary>
        YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Holds the seven images made in the constructor, in field order, so
        /// RefreshChildTabbedViews can reach them all in one loop.
        /// </summary>
        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_QualeVex_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // _serviceProvider must be assigned here, before the image calls below, because
            // GetNewYieldPotentialProgramViewOnlyImage reads it.
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Every slot is filled here, before any planting is set, so bindings and LoadQualeVex
            // never meet a null image.
            _qualeVexSummaryLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _qualeVexSummarySpringMap = GetNewYieldPotentialProgramViewOnlyImage();
            _qualeVexSummaryHarvestMap = GetNewYieldPotentialProgramViewOnlyImage();
            _qualeVexSummaryEndOfSeasonMap = GetNewYieldPotentialProgramViewOnlyImage();
            _qualeVexStorageDeficitMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _qualeVexStorageDeficitMap = GetNewYieldPotentialProgramViewOnlyImage();
            _qualeVexMoistureNeededToReachFieldCapacityChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_qualeVexSummaryLegend);
            YieldPotentialProgramViewOnlyImages.Add(_qualeVexSummarySpringMap);
            YieldPotentialProgramViewOnlyImages.Add(_qualeVexSummaryHarvestMap);
            YieldPotentialProgramViewOnlyImages.Add(_qualeVexSummaryEndOfSeasonMap);
            YieldPotentialProgramViewOnlyImages.Add(_qualeVexStorageDeficitMapLegend);
            YieldPotentialProgramViewOnlyImages.Add(_qualeVexStorageDeficitMap);
            YieldPotentialProgramViewOnlyImages.Add(_qualeVexMoistureNeededToReachFieldCapacityChart);
        }

        /// <summary>
        /// Each call replaces the stored planting and reloads all seven images. Calling it again
        /// with another planting overwrites the source of every image.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadQualeVex();
        }

        void LoadQualeVex()
        {
            // Each line pairs one image slot with the manager method that picks that slot's source
            // for the planting, plus the caption string. Swapping a method name here changes which
            // picture appears in that slot.
            _qualeVexSummaryLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexSummaryLegend(_cropPlanting), "QualeVex Summary Legend");
            _qualeVexSummarySpringMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexSummarySpringMap(_cropPlanting), "Jan-Jun Map");
            _qualeVexSummaryHarvestMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexSummaryHarvestMap(_cropPlanting), "Harvest Map");
            _qualeVexSummaryEndOfSeasonMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexSummaryEndOfSeasonMap(_cropPlanting), "End Of Season Map");
            _qualeVexStorageDeficitMapLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexStorageDeficitMapLegend(_cropPlanting), "Water Storage Deficit Legend");
            _qualeVexStorageDeficitMap.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexStorageDeficitMap(_cropPlanting), "Water Storage Deficit Map");
            _qualeVexMoistureNeededToReachFieldCapacityChart.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPQualeVexMoistureNeededToReachFieldCapacity(_cropPlanting), "Moisture Needed Chart");
        }

        /// <summary>
        /// The images get the tabbed view before the base method runs, so they already hold it when
        /// the base refresh happens.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var image in YieldPotentialProgramViewOnlyImages)
            {
                image.TabbedView = TabbedView;
            }

            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// All seven fields are disposed inside one try. If one Dispose throws, the fields after it
        /// are skipped, and the empty catch still lets base.Dispose run. The null checks cover
        /// fields set to null through the setters.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _qualeVexSummaryLegend?.Dispose();
                _qualeVexStorageDeficitMapLegend?.Dispose();
                _qualeVexMoistureNeededToReachFieldCapacityChart?.Dispose();
                _qualeVexSummaryHarvestMap?.Dispose();
                _qualeVexSummaryEndOfSeasonMap?.Dispose();
                _qualeVexSummarySpringMap?.Dispose();
                _qualeVexStorageDeficitMap?.Dispose();
            }
            catch
            {
                // ignored
            }
            base.Dispose();
        }
    }
}
