/*
 * A plain bindable holder for a crop planting summary shown with a weed observation: its ID and
 * display strings for crops and varieties, acres and crop year. Nothing here loads or saves data.
 * Callers fill the properties, and each string setter raises a change notification through
 * SetProperty.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_CropPlanting_ViewModel : ViewModelBase
    {
        public Guid CropPlantingID { get; set; } = Guid.Empty;

        private string _cropsAndVarieties = "";
        public string CropsAndVarieties
        {
            get { return _cropsAndVarieties; }
            set { SetProperty(ref _cropsAndVarieties, value, () => CropsAndVarieties); }
        }

        private string _acres = "";
        public string Acres
        {
            get { return _acres; }
            set { SetProperty(ref _acres, value, () => Acres); }
        }

        private string _cropYear = "";
        public string CropYear
        {
            get { return _cropYear; }
            set { SetProperty(ref _cropYear, value, () => CropYear); }
        }

    }
}
