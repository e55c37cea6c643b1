/*
 * Backs an in-season imagery panel with five summary images: a legend, three maps and a
 * biomass-versus-yield chart. The constructor resolves each image from the current user's service
 * provider and records it in a list. SetCropPlanting stores the planting and fills every image
 * from the matching ICropPlantingSummaryImagesManager call, each with a caption.
 * RefreshChildTabbedViews copies this view model's TabbedView onto each listed image before the
 * base refresh runs. Dispose releases the five images before the base cleanup, and the images
 * carry no content until SetCropPlanting has run.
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
    public class YieldPotentialProgramViewOnly_InSeasonImagery_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by SetCropPlanting, so it stays null until then; LoadInSeasonImagery passes
        /// whatever it holds to every image query.
        /// </summary>
        private ICropPlanting _cropPlanting;

        private readonly ClientDeviceUser _clientDeviceUser;

        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        /// <summary>
        /// Taken from the current user rather than injected, so every image below is resolved from
        /// that user's provider.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Overrides the base hook that reports the WPF view type, returning
        /// YieldPotentialProgramViewOnly_View.
        /// </summary>
        public override Type WPFViewType() => typeof(YieldPotentialProgramViewOnly_View);

        private YieldPotentialProgramViewOnlyImage _inSeasonSatelliteImageryLegend;
        /// <summary>
        /// Each image property raises a change notice for bindings. A value set here is used by
        /// later loads and by Dispose, but the list walked by RefreshChildTabbedViews still holds
        /// the instance made in the constructor.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage InSeasonSatelliteImageryLegend
        {
            get => _inSeasonSatelliteImageryLegend;
            set
            {
                _inSeasonSatelliteImageryLegend = value;
                RaisePropertyChanged(nameof(InSeasonSatelliteImageryLegend));
            }
        }

        private YieldPotentialProgramViewOnlyImage _inSeasonSatelliteImageryMap1;
        public YieldPotentialProgramViewOnlyImage InSeasonSatelliteImageryMap1
        {
            get => _inSeasonSatelliteImageryMap1;
            set
            {
                _inSeasonSatelliteImageryMap1 = value;
                RaisePropertyChanged(nameof(InSeasonSatelliteImageryMap1));
            }
        }

        private YieldPotentialProgramViewOnlyImage _inSeasonSatelliteImageryMap2;
        public YieldPotentialProgramViewOnlyImage InSeasonSatelliteImageryMap2
        {
            get => _inSeasonSatelliteImageryMap2;
            set
            {
                _inSeasonSatelliteImageryMap2 = value;
                RaisePropertyChanged(nameof(InSeasonSatelliteImageryMap2));
            }
        }

        private YieldPotentialProgramViewOnlyImage _inSeasonSatelliteImageryMap3;
        public YieldPotentialProgramViewOnlyImage InSeasonSatelliteImageryMap3
        {
            get => _inSeasonSatelliteImageryMap3;
            set
            {
                _inSeasonSatelliteImageryMap3 = value;
                RaisePropertyChanged(nameof(InSeasonSatelliteImageryMap3));
            }
        }

        private YieldPotentialProgramViewOnlyImage _fieldBiomassVsYieldByZone;
        public YieldPotentialProgramViewOnlyImage FieldBiomassVsYieldByZone
        {
            get => _fieldBiomassVsYieldByZone;
            set
            {
                _fieldBiomassVsYieldByZone = value;
                RaisePropertyChanged(nameof(FieldBiomassVsYieldByZone));
            }
        }

        /// <summary>
        /// Resolves an image through the current user's provider. GetRequiredService throws instead
        /// of returning null when nothing is registered, so the constructor fails early in that
        /// case.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            var newYieldPotentialProgramViewOnlyImage = _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
            return newYieldPotentialProgramViewOnlyImage;
        }

        /// <summary>
        /// Filled only in the constructor, with the same five instances as the backing fields, so
        /// the tabbed-view refresh can loop over them.
        /// </summary>
        readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_InSeasonImagery_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // Must be assigned before the image fields below, because
            // GetNewYieldPotentialProgramViewOnlyImage reads it.
            _serviceProvider = _currentUser.ServiceProvider;

            HeaderText = "";

            // Backing fields are set directly, so no change notices go out during construction.
            _inSeasonSatelliteImageryLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _inSeasonSatelliteImageryMap1 = GetNewYieldPotentialProgramViewOnlyImage();
            _inSeasonSatelliteImageryMap2 = GetNewYieldPotentialProgramViewOnlyImage();
            _inSeasonSatelliteImageryMap3 = GetNewYieldPotentialProgramViewOnlyImage();
            _fieldBiomassVsYieldByZone = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_inSeasonSatelliteImageryLegend);
            YieldPotentialProgramViewOnlyImages.Add(_inSeasonSatelliteImageryMap1);
            YieldPotentialProgramViewOnlyImages.Add(_inSeasonSatelliteImageryMap2);
            YieldPotentialProgramViewOnlyImages.Add(_inSeasonSatelliteImageryMap3);
            YieldPotentialProgramViewOnlyImages.Add(_fieldBiomassVsYieldByZone);
        }

        /// <summary>
        /// Stores the planting and reloads all five images at once. Calling it again refills the
        /// same image objects rather than creating new ones.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadInSeasonImagery();
        }

        private void LoadInSeasonImagery()
        {
            // Each image gets the result of its own manager query for the stored planting, plus a
            // fixed caption as the second argument.
            _inSeasonSatelliteImageryLegend.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryLegend(_cropPlanting), "In Season Imagery Legend");
            _inSeasonSatelliteImageryMap1.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryMap1(_cropPlanting), "In Season Imagery Map 1");
            _inSeasonSatelliteImageryMap2.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryMap2(_cropPlanting), "In Season Imagery Map 2");
            _inSeasonSatelliteImageryMap3.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPInSeasonSatelliteImageryMap3(_cropPlanting), "In Season Imagery Map 3");
            _fieldBiomassVsYieldByZone.SetCropPlantingSummaryImage(ICropPlantingSummaryImagesManager.YPPFieldBiomassVsYieldByZone(_cropPlanting), "Field Biomass Vs Yield Chart");
        }

        public override void RefreshChildTabbedViews()
        {
            // Pushes this view model's TabbedView down to every child image before the base
            // refresh runs.
            foreach (var yppvoi in YieldPotentialProgramViewOnlyImages)
            {
                yppvoi.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            // If one Dispose throws, the remaining calls in this block are skipped and the
            // exception is swallowed, while base.Dispose below still runs.
            try
            {
                _fieldBiomassVsYieldByZone?.Dispose();
                _inSeasonSatelliteImageryLegend?.Dispose();
                _inSeasonSatelliteImageryMap1?.Dispose();
                _inSeasonSatelliteImageryMap3?.Dispose();
                _inSeasonSatelliteImageryMap2?.Dispose();
            }
            catch (Exception ex)
            {
                // not needed but adding in place to trap stop on exceptions
            }

            base.Dispose();
        }
    }
}
