/*
 * Holds the display state for one crop planting row: field name, crop text and a selection flag,
 * each of which raises a change notification. setCropPlanting fills them from a CropPlanting and
 * keeps the planting in a public field.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    public class FertilityPlanEditor_CropPlanting_ViewModel : ViewModelBase
    {
        public CropPlanting cropPlanting;

        private bool _rowSelected;
        public bool RowSelected
        {
            get => _rowSelected;
            set
            {
                _rowSelected = value;
                OnPropertyChanged("RowSelected");
            }
        }
        private string _fieldName = "";
        private string _crop = "crop 1";

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public string Crop
        {
            get => _crop;
            set
            {
                _crop = value;
                OnPropertyChanged("Crop");
            }
        }

        public void setCropPlanting(CropRecordsApp app, CropPlanting cropPlanting)
        {
            App = app;
            this.cropPlanting = cropPlanting;

            var field = cropPlanting.Field;
            this.FieldName = field.FieldName;
            // The crop text is the planted crops and varieties, with " - " and the planting
            // description appended when a description exists, e.g. "Corn - early".
            this.Crop = string.IsNullOrEmpty(cropPlanting.PlantingDescription) ? cropPlanting.CropsAndVarietiesPlantedString() : cropPlanting.CropsAndVarietiesPlantedString() + " - " + cropPlanting.PlantingDescription;
        }
    }
}
