/*
 * Provides the target yield achieved section of the yield potential program editor, with three
 * image slots: a map legend, a map and an acres chart. The constructor resolves the slots and
 * registers them in the inherited list, so section-wide clear, folder and tab calls reach them.
 * SetCropPlanting then binds each slot to its summary image record for the planting, with a fixed
 * title and no description caption. Dispose releases the three slots before the base class.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramEditor_TargetYieldAchieved_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// All three sections in these files return the same YieldPotentialProgramEditor_View type.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);
        }

        /// <summary>
        /// Taken from the client device user at construction and passed to each slot when it is
        /// bound.
        /// </summary>
        private DBInfo _dbinfo;

        ICropPlanting _cropPlanting;

        ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        readonly RelayCommand_Factory _relayCommandFactory;

        YieldPotentialProgramEditorImage_ViewModel _targetYieldAchievedMapLegend;
        public YieldPotentialProgramEditorImage_ViewModel TargetYieldAchievedMapLegend
        {
            get { return _targetYieldAchievedMapLegend; }
            set
            {
                _targetYieldAchievedMapLegend = value;
                RaisePropertyChanged("TargetYieldAchievedMapLegend");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _targetYieldAchievedMap;
        public YieldPotentialProgramEditorImage_ViewModel TargetYieldAchievedMap
        {
            get { return _targetYieldAchievedMap; }
            set
            {
                _targetYieldAchievedMap = value;
                RaisePropertyChanged("TargetYieldAchievedMap");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _targetYieldAchievedByAcresChart;
        public YieldPotentialProgramEditorImage_ViewModel TargetYieldAchievedByAcresChart
        {
            get { return _targetYieldAchievedByAcresChart; }
            set
            {
                _targetYieldAchievedByAcresChart = value;
                RaisePropertyChanged("TargetYieldAchievedByAcresChart");
            }
        }

        /// <summary>
        /// Called once per slot in the constructor, so each property gets its own resolved view
        /// model.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }

        private readonly IServiceProvider _serviceProvider;

        public YieldPotentialProgramEditor_TargetYieldAchieved_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ILogger<YieldPotentialProgramEditor_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            IServiceProvider serviceProvider
        ) : base()
        {
            // Assigned first, because the slot resolutions below go through
            // GetNewYieldPotentialProgramEditorImage, which reads it.
            _serviceProvider = serviceProvider;
            App = app;
            _dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;
            this._targetYieldAchievedMapLegend = GetNewYieldPotentialProgramEditorImage();
            this._targetYieldAchievedMap = GetNewYieldPotentialProgramEditorImage();
            this._targetYieldAchievedByAcresChart = GetNewYieldPotentialProgramEditorImage();
            // This order (legend, map, chart) is the order in which ClearYPPData, SetPath and
            // RefreshChildTabbedViews visit the slots.
            YieldPotentialProgramEditorImages.Add(_targetYieldAchievedMapLegend);
            YieldPotentialProgramEditorImages.Add(_targetYieldAchievedMap);
            YieldPotentialProgramEditorImages.Add(_targetYieldAchievedByAcresChart);
        }

        /// <summary>
        /// Stores the planting and rebinds all three slots. Calling it again with another planting
        /// switches every slot to that planting's records.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            this._cropPlanting = cropPlanting;
            LoadData();
        }

        private void LoadData()
        {
            LoadTargetYieldAchieved();
        }

        private void LoadTargetYieldAchieved()
        {
            // Each slot gets a "" caption, so ShowDescription ends up false for all three.
            _targetYieldAchievedMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMapLegend(this._cropPlanting), "Target Yield Achieved Legend", "");
            _targetYieldAchievedMap.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedMap(this._cropPlanting), "Target Yield Achieved", "");
            _targetYieldAchievedByAcresChart.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPTargetYieldAchievedByAcresChart(this._cropPlanting), "Target Yield By Acres Chart", "");
        }

        /// <summary>
        /// Gives each slot this section's TabbedView, then calls the section base, which repeats
        /// the same pass before reaching ViewModelBase.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (YieldPotentialProgramEditorImage_ViewModel element in YieldPotentialProgramEditorImages)
            {
                element.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            // Exceptions are swallowed so base.Dispose still runs. If one slot throws, the slots
            // after it in this block are not disposed.
            try
            {
                this._targetYieldAchievedMap?.Dispose();
                this._targetYieldAchievedByAcresChart?.Dispose();
                this._targetYieldAchievedMapLegend?.Dispose();
            }
            catch (Exception)
            {
            }
            base.Dispose();
        }

    }
}
