/*
 * Holds one time-zone choice in the new-farm form: the id sent to the server and the text shown in
 * the list. SetTimeZone fills both at once when the list is built.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.User_AddNewFarm
{
    [SRDITransient]
    public class User_AddNewFarm_TimeZone_ViewModel : ViewModelBase
    {
        public string TimeZoneID
        {
            get
            {
                return _timeZoneId;
            }
            set
            {
                _timeZoneId = value;
                RaisePropertyChanged("TimeZoneID");
            }
        }
        string _timeZoneId = "";

        public string TimeZoneDescription
        {
            get
            {
                return _timeZoneDescription;
            }
            set
            {
                _timeZoneDescription = value;
                RaisePropertyChanged("TimeZoneDescription");
            }
        }
        string _timeZoneDescription = "";

        public void SetTimeZone(string timeZoneID, string timeZoneDescription)
        {
            // Assigns the backing fields directly, so no change events are raised; it is called
            // before the entry is added to the list, while no binding yet reads it.
            _timeZoneId = timeZoneID;
            _timeZoneDescription = timeZoneDescription;
        }
    }
}
