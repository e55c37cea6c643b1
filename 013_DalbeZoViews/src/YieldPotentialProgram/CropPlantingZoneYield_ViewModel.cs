/*
 * Builds the zone-yield table for one crop planting. SetCropPlanting records the crop year and
 * empties the row list. It then creates and binds one row view model for each zone-yield record
 * the planting returns, adding each to a BindingList the view can bind to. Dispose empties that
 * list before the base cleanup.
 */
using System;
using System.ComponentModel;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsWPF;
using System.Collections.Immutable;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public class CropPlantingZoneYield_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CropPlantingZoneYield_View);
        }

        public string CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        private string _cropYear = "";

        /// <summary>
        /// Getter-only, so the same list instance stays bound for the object's lifetime; it is
        /// cleared and refilled in place rather than replaced.
        /// </summary>
        public BindingList<CropPlantingZoneYield_Row_ViewModel> CropPlantingZoneYieldRowViewModels { get; } = new BindingList<CropPlantingZoneYield_Row_ViewModel>();

        public CropPlantingZoneYield_ViewModel()
        {
            HeaderText = "Zone Yield";
        }

        /// <summary>
        /// Calling it again discards the previous rows and builds new ones for the given planting.
        /// Rows are added in the order ICropPlantingZoneYieldsForTenZones yields them.
        /// </summary>
        public void SetCropPlanting(CropRecordsApp app, IClientDeviceUser clientDeviceUser, ICropPlanting cropPlanting)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _cropPlanting = cropPlanting;

            CropYear = cropPlanting.CropYear.ToString();

            ViewModelBase_Manager.ClearBindingList(CropPlantingZoneYieldRowViewModels);

            var czys = cropPlanting.ICropPlantingZoneYieldsForTenZones();
            foreach (var czy in czys)
            {
                var row = new CropPlantingZoneYield_Row_ViewModel();
                row.SetCropPlantingZoneYield(App, czy);
                CropPlantingZoneYieldRowViewModels.Add(row);
            }
        }

        /// <summary>
        /// A failure while clearing the rows is swallowed so base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ViewModelBase_Manager.ClearBindingList(CropPlantingZoneYieldRowViewModels);
            }
            catch (Exception)
            {
                // do nothing! 
            }
            base.Dispose();
        }

        private ICropPlanting _cropPlanting;
        private IClientDeviceUser _clientDeviceUser;
    }
}
