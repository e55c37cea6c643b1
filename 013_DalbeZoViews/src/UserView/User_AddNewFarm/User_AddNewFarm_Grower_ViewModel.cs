/*
 * Holds one grower choice in the new-farm form: a company id, where Guid.Empty marks the "Add New
 * Grower" entry, and a name to show.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.UserView.User_AddNewFarm
{
    public class User_AddNewFarm_Grower_ViewModel : ViewModelBase
    {
        public Guid CompanyID = Guid.Empty;

        public string GrowerName
        {
            get
            {
                return _growerName;
            }
            set
            {
                _growerName = value;
                RaisePropertyChanged("GrowerName");
            }
        }
        string _growerName = "";

        public void SetGrower(Guid companyID, string growerName)
        {
            CompanyID = companyID;
            // Writes the backing field directly, so no change event is raised; it runs before the
            // entry is added to the list.
            _growerName = growerName;
        }
    }
}
