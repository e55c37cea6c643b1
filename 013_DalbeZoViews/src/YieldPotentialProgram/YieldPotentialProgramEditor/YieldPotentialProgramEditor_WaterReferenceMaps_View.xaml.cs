/*
 * Provides the water reference maps section of the yield potential program editor, together with a
 * code-behind class that only loads its XAML. The view model holds four image slots: a legend and
 * the wilting point, field capacity and saturation point maps. The constructor resolves the slots
 * and adds them to the inherited list, so clear, folder and tab calls from the base section reach
 * each one. SetCropPlanting binds every slot to its matching summary image record for the
 * planting, with a fixed title and no description caption. Dispose releases the slots, ignoring
 * any errors, before the base runs.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_WaterReferenceMaps_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_WaterReferenceMaps_View : UserControl
    {
        public YieldPotentialProgramEditor_WaterReferenceMaps_View()
        {
            InitializeComponent();
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramEditor_WaterReferenceMaps_ViewModel : YieldPotentialProgramEditorSection
    {
        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramEditor_View);
        }

        /// <summary>
        /// Read from the client device user in the constructor and passed to every slot when it is
        /// bound.
        /// </summary>
        private DBInfo _dbinfo;

        /// <summary>
        /// The planting whose records the slots show. It is null until SetCropPlanting runs.
        /// </summary>
        ICropPlanting _cropPlanting;

        ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        readonly RelayCommand_Factory _relayCommandFactory;

        /// <summary>
        /// Clear, folder and tab updates go through the list filled in the constructor, not through
        /// these properties. A slot assigned through a setter is bound to the view but is not in
        /// that list.
        /// </summary>
        YieldPotentialProgramEditorImage_ViewModel _qualeVexReferenceMapLegend;
        public YieldPotentialProgramEditorImage_ViewModel QualeVexReferenceMapLegend
        {
            get { return _qualeVexReferenceMapLegend; }
            set
            {
                _qualeVexReferenceMapLegend = value;
                RaisePropertyChanged("QualeVexReferenceMapLegend");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _qualeVexReferenceMapWiltingPoint;
        public YieldPotentialProgramEditorImage_ViewModel QualeVexReferenceMapWiltingPoint
        {
            get { return _qualeVexReferenceMapWiltingPoint; }
            set
            {
                _qualeVexReferenceMapWiltingPoint = value;
                RaisePropertyChanged("QualeVexReferenceMapWiltingPoint");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _qualeVexReferenceMapFieldCapacity;
        public YieldPotentialProgramEditorImage_ViewModel QualeVexReferenceMapFieldCapacity
        {
            get { return _qualeVexReferenceMapFieldCapacity; }
            set
            {
                _qualeVexReferenceMapFieldCapacity = value;
                RaisePropertyChanged("QualeVexReferenceMapFieldCapacity");
            }
        }

        YieldPotentialProgramEditorImage_ViewModel _qualeVexReferenceMapSaturationPoint;
        public YieldPotentialProgramEditorImage_ViewModel QualeVexReferenceMapSaturationPoint
        {
            get { return _qualeVexReferenceMapSaturationPoint; }
            set
            {
                _qualeVexReferenceMapSaturationPoint = value;
                RaisePropertyChanged("QualeVexReferenceMapSaturationPoint");
            }
        }


        /// <summary>
        /// Called once per slot in the constructor, so each of the four properties holds its own
        /// resolved view model.
        /// </summary>
        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }

        private readonly IServiceProvider _serviceProvider;

        public YieldPotentialProgramEditor_WaterReferenceMaps_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ILogger<YieldPotentialProgramEditor_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            IServiceProvider serviceProvider
        ) : base()
        {
            // Set before the slots are resolved, because GetNewYieldPotentialProgramEditorImage
            // depends on it.
            _serviceProvider = serviceProvider;
            App = app;
            _dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;
            this._qualeVexReferenceMapLegend = GetNewYieldPotentialProgramEditorImage();
            this._qualeVexReferenceMapWiltingPoint = GetNewYieldPotentialProgramEditorImage();
            this._qualeVexReferenceMapFieldCapacity = GetNewYieldPotentialProgramEditorImage();
            this._qualeVexReferenceMapSaturationPoint = GetNewYieldPotentialProgramEditorImage();
            // List order is legend, wilting point, field capacity, saturation point. The base
            // section's loops follow this order.
            YieldPotentialProgramEditorImages.Add(_qualeVexReferenceMapLegend);
            YieldPotentialProgramEditorImages.Add(_qualeVexReferenceMapWiltingPoint);
            YieldPotentialProgramEditorImages.Add(_qualeVexReferenceMapFieldCapacity);
            YieldPotentialProgramEditorImages.Add(_qualeVexReferenceMapSaturationPoint);
        }

        /// <summary>
        /// Stores the planting and rebinds all four slots at once. Each slot's commands act on the
        /// record bound here.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            this._cropPlanting = cropPlanting;
            LoadData();
        }

        private void LoadData()
        {
            LoadWaterReferenceMaps();


        }

        private void LoadWaterReferenceMaps()
        {
            // The manager picks each slot's record from the planting. Every caption is "", so all
            // four slots hide the description area.
            _qualeVexReferenceMapLegend.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapsLegend(this._cropPlanting), "Water Reference Maps Legend", "");
            _qualeVexReferenceMapWiltingPoint.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapWiltingPoint(this._cropPlanting), "Wilting Point","");
            _qualeVexReferenceMapFieldCapacity.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapFieldCapacity(this._cropPlanting), "Field Capacity","");
            _qualeVexReferenceMapSaturationPoint.SetCropPlantingSummaryImage(_dbinfo, ICropPlantingSummaryImagesManager.YPPQualeVexReferenceMapSaturationPoint(this._cropPlanting), "Saturation Point", "");
        }

        /// <summary>
        /// Pushes this section's TabbedView into each slot, so viewing an image opens it in the
        /// same tabbed view, then calls the section base, which does the same pass.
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
            // Errors from any slot's Dispose are swallowed so base.Dispose always runs. A throw
            // skips the remaining slots in this block.
            try
            {
                this._qualeVexReferenceMapFieldCapacity?.Dispose();
                this._qualeVexReferenceMapWiltingPoint?.Dispose();
                this._qualeVexReferenceMapLegend?.Dispose();
                this._qualeVexReferenceMapSaturationPoint?.Dispose();
            }
            catch (Exception)
            {
            }
            base.Dispose();
        }
    }
}
