/*
 * Holds a crop planting's display text for binding. SetCropPlanting stores the app, the user and
 * the planting. It copies the planting's ID into the read-only ID and fills CropYear, Crop and
 * Description through their setters, so each raises a change notice under its own name. Until that
 * call runs, ID is Guid.Empty and the three strings are empty.
 */
using System;
using System.ComponentModel;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views
{
    public class FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel : ViewModelBase
    {

        #region "ID"
        /// <summary>
        /// Stays Guid.Empty until SetCropPlanting copies the planting's ID in; ID has no setter, so
        /// that call is the only place it changes.
        /// </summary>
        private Guid cropPlantingID = Guid.Empty;
        public override Guid ID
        {
            get
            {
                return cropPlantingID;
            }
        }
        #endregion "ID"


        #region "CropYear"
        private string cropYear = "";
        public string CropYear
        {
            get
            {
                return cropYear;
            }
            set
            {
                cropYear = value;
                // The literal passed is the property's own name, so renaming the property means
                // changing this string to match.
                base.RaisePropertyChanged("CropYear");
            }
        }
        #endregion "CropYear"

        #region "Crop"
        private string crop = "";
        public string Crop
        {
            get
            {
                return crop;
            }
            set
            {
                crop = value;
                base.RaisePropertyChanged("Crop");
            }
        }
        #endregion "Crop"

        #region "Description"
        private string description = "";
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                base.RaisePropertyChanged("Description");
            }
        }
        #endregion "Description"


        public FieldVariableRatePrescriptions_AddNew_CropPlanting_View_ViewModel()
        {

        }


        private DBInfo dbinfo;
        public CropPlanting cropPlanting;
        private ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Precondition: cropPlanting must be non-null, since its members are read with no check.
        /// Assigning through the properties rather than the fields is what makes each value raise
        /// its change notice.
        /// </summary>
        public void SetCropPlanting(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropPlanting cropPlanting)
        {

            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.cropPlanting = cropPlanting;

            cropPlantingID = cropPlanting.CropPlantingID;
            dbinfo = cropPlanting.DBInfo;


            // The year is shown as plain text from ToString; Crop comes from the planting's own
            // summary string of crops and varieties.
            CropYear = cropPlanting.CropYear.ToString();
            Crop = cropPlanting.CropsAndVarietiesPlantedString();
            Description = cropPlanting.PlantingDescription;

        }



        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
