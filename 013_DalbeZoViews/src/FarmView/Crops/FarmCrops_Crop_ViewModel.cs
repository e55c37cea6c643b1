/*
 * Represents one crop planting row in a farm's crop list: display strings for year, field, land
 * location, acres and crop, plus the IDs that tie the row to its field and planting.
 * SetCropPlantingSummary fills a row from a summary record and stores the DBInfo and IDs. Refresh
 * later rebuilds the same values by constructing Field and CropPlanting from those stored IDs, so
 * it relies on SetCropPlantingSummary having run first. The acreage numbers are public so the
 * owning list can total them, while Acres and AcresGPS expose them as text. Rows order by field
 * name.
 */
using System;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Win32;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views.FarmView.Crops
{
    public class FarmCrops_Crop_ViewModel : ViewModelBase, IComparable<FarmCrops_Crop_ViewModel>
    {
        private string cropYear = "";
        private string fieldName = "";
        private string landLocation = "";
        private string currentCrop = "";
        /// <summary>
        /// Public raw numbers so the owning list can sum them without parsing; the Acres and
        /// AcresGPS properties only format them, so whoever assigns these must raise the matching
        /// change notification.
        /// </summary>
        public double acres = 0;
        public double acresGPS = 0;
        private bool isSelected = false;

        public DBInfo dbinfo { get; private set; } = null;
        public Guid FieldID { get; private set; } = Guid.Empty;
        public Guid CropPlantingID { get; private set; } = Guid.Empty;

        /// <summary>
        /// The row's identity is its planting, not its field, because several rows can share one
        /// FieldID.
        /// </summary>
        public override Guid ID { get { return this.CropPlantingID; } }

        public string CropYear
        {
            get
            {
                return cropYear;
            }
            set
            {
                cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        public string LandLocation
        {
            get
            {
                return landLocation;
            }
            set
            {
                landLocation = value;
                RaisePropertyChanged("LandLocation");
            }
        }
        public string Acres
        {
            // Default formatting keeps every decimal digit, so 12.5 shows as "12.5" and 40 as
            // "40".
            get { return this.acres.ToString(); }
        }

        public string AcresGPS
        {
            // "0.##" keeps at most two decimals and drops trailing zeros: 80.456 shows as "80.46"
            // and 80.0 as "80".
            get { return this.acresGPS.ToString("0.##"); }
        }

        public string CurrentCrop
        {
            get
            {
                return currentCrop;
            }
            set
            {
                currentCrop = value;
                RaisePropertyChanged("CurrentCrop");
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public FarmCrops_Crop_ViewModel()
        {

        }

        /// <summary>
        /// Initial fill from a summary record. It stores the App, DBInfo and IDs that Refresh later
        /// needs to reload the row from the database.
        /// </summary>
        public void SetCropPlantingSummary(CropRecordsApp app, DBInfo dbinfo, CropPlanting_Summary cropPlantingSummary, int cropYear)
        {
            this.App = app;
            this.dbinfo = dbinfo;
            this.CropPlantingID = cropPlantingSummary.CropPlantingID;
            this.FieldID = cropPlantingSummary.FieldID;
            this.CropYear = cropYear.ToString();
            this.FieldName = cropPlantingSummary.FieldName;
            this.LandLocation = cropPlantingSummary.LandLocation;

            double double0 = 0;
            // A failed parse leaves 0, so a null or non-numeric Acres string shows as 0 acres
            // instead of throwing; the notification is raised by hand because the backing field is
            // set directly.
            double.TryParse(cropPlantingSummary.Acres, out double0);
            acres = double0;
            RaisePropertyChanged("Acres");

            double double1 = 0;
            double.TryParse(cropPlantingSummary.AcresGPS, out double1);
            acresGPS = double1;
            RaisePropertyChanged("AcresGPS");

            // The crop text gains a " - description" suffix only when a planting description
            // exists, e.g. "Wheat - North strip", otherwise just "Wheat".
            if (string.IsNullOrEmpty(cropPlantingSummary.PlantingDescription))
            {
                this.CurrentCrop = cropPlantingSummary.CurrentCrop;
            }
            else
            {
                this.CurrentCrop = cropPlantingSummary.CurrentCrop + " - " + cropPlantingSummary.PlantingDescription;
            }

        }

        public int CompareTo(FarmCrops_Crop_ViewModel other)
        {
            // Uses culture-sensitive string comparison of field names; other must not be null, or
            // the field access throws.
            return (this.fieldName.CompareTo(other.fieldName));
        }

        /// <summary>
        /// Reloads the row from the database using the IDs kept by SetCropPlantingSummary; it is
        /// called on rows matched by the owning list's event handlers.
        /// </summary>
        public override void Refresh()
        {
            Field field = new Field(dbinfo, this.FieldID);
            var cropPlanting = new CropPlanting(dbinfo, this.CropPlantingID);

            // Reassigns the year from its own backing field, so the value stays the same and only
            // a change notification is raised.
            this.CropYear = cropYear.ToString();
            this.FieldName = field.FieldName;
            this.LandLocation = field.LandLocation;
            double double0 = 0;
            double0 = cropPlanting.Acres;
            acres = double0;
            RaisePropertyChanged("Acres");

            double double1 = 0;
            // Acres come from the planting but GPS acres come from the field, so a field edit
            // changes GPS acres on every row of that field.
            double1 = field.AcresGPS;
            acresGPS = double1;
            RaisePropertyChanged("AcresGPS");

            // Unlike the initial fill, the crop text is rebuilt from the planting's crops and
            // varieties, so variety changes show up after a refresh.
            string cropsSting = cropPlanting.CropsAndVarietiesPlantedString();
            string description = cropPlanting.PlantingDescription;
            if (string.IsNullOrEmpty(description))
            {
                this.CurrentCrop = cropsSting;
            }
            else
            {
                this.CurrentCrop = cropsSting + " - " + description;
            }

        }

        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
