/*
 * Presents one crop planting as display strings for a history row. SetCropPlanting copies the
 * dates, area, varieties, description and row spacing, and Reload reruns it with the stored app,
 * field and planting. Area also writes back: assigning a value that differs from the planting's
 * Acres saves the planting.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.CropsWPF.FieldCropPlantingsHistory
{
    public class FieldCropPlantingsHistoryRowViewModel : ViewModelBase
    {
        #region Properties

        readonly Guid _cropPlantingId = Guid.Empty;
        private CropPlanting _cropPlanting;
        private IField _field;

        private string _seedingDate;
        private string _harvestDate;
        private double _area;
        private string _cropVariety;
        private string _description;
        private string _rowSpacing;

        /// <summary>
        /// Before a planting is set, this falls back to _cropPlantingId, which stays Guid.Empty.
        /// </summary>
        public Guid CropPlantingID { get { return _cropPlanting?.CropPlantingID ?? _cropPlantingId; } }

        public string SeedingDate
        {
            get => _seedingDate;
            set => SetProperty(ref _seedingDate, value);
        }

        public string HarvestDate
        {
            get => _harvestDate;
            set => SetProperty(ref _harvestDate, value);
        }

        public string CropVariety
        {
            get => _cropVariety;
            set => SetProperty(ref _cropVariety, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string RowSpacing
        {
            get => _rowSpacing;
            set => SetProperty(ref _rowSpacing, value);
        }

        public double Area
        {
            get => _area;
            // Needs _cropPlanting to be set first, because the comparison reads it. A save happens
            // only when the new value differs from the stored Acres.
            set
            {
                SetProperty(ref _area, value);
                if (_cropPlanting.Acres != _area)
                {
                    _cropPlanting.Acres = _area;
                    _cropPlanting.Save();
                }
            }
        }

        #endregion Properties
        public FieldCropPlantingsHistoryRowViewModel() { }

        /// <summary>
        /// Values are set through the properties with change notices, so after a
        /// reload the bound text is refreshed.
        /// </summary>
        public void SetCropPlanting(CropRecordsApp app, IField field, CropPlanting cropPlanting)
        {
            App = app;
            _field = field;
            _cropPlanting = cropPlanting;
            SeedingDate = FormatDate(cropPlanting.StartDate);
            HarvestDate = FormatDate(cropPlanting.EndDate);
            // Because the value comes from cropPlanting.Acres, the setter's comparison finds no
            // change and nothing is saved while loading.
            Area = cropPlanting.Acres;
            CropVariety = cropPlanting.CropsAndVarietiesPlantedString();
            Description = cropPlanting.PlantingDescription!;
            var rowSpacing = RowSpacing_Manager.GetRowSpacing(cropPlanting);
            // Value and unit are joined with a single space, so a value of 30 with unit "in" shows
            // as "30 in".
            RowSpacing = $"{rowSpacing.RowSpacingValue} {rowSpacing.RowSpacingUnit}";
        }

        public void Reload()
        {
            SetCropPlanting(App, _field, _cropPlanting);
        }

        /// <summary>
        /// Uses the current culture's abbreviated month name and a two-digit day, so the fifth of a
        /// month shows as 05.
        /// </summary>
        private static string FormatDate(DateOnly date) => date.ToString("MMM dd, yyyy");
    }
}
