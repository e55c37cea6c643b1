/*
 * Holds one crop's name and ID for a selection list, copied once from the Crop given to the
 * constructor. CropID is read-only, and CropName raises a change notification when set.
 */
using CropRecordsClientDB;
using System;


namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public class CompanyProductMixes_View_CropToSelect_ViewModel : ViewModelBase
    {
        private Guid cropID = Guid.Empty;

        public Guid CropID
        {
            get { return cropID; }
        }

        private string cropName = "";
        public string CropName
        {
            get { return cropName; }
            set { cropName = value; OnPropertyChanged("CropName"); }
        }

        public CompanyProductMixes_View_CropToSelect_ViewModel(Crop crop)
        {

            this.CropName = crop.CropName;
            this.cropID = crop.CropID;
        }


    }

}
