/*
 * Backs one row of a notification list. Load copies the display fields from a notification stub
 * into the backing fields. Setting Viewed writes that flag straight back to the database row. The
 * UserControl is the WPF view that WPFViewType hands back for this view model. Load has to run
 * before Viewed is ever set, because the setter reads dbinfo and FarmContactNotification, and only
 * Load assigns them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.Notifications
{
    public partial class Notifications_Row_View : UserControl
    {
        public Notifications_Row_View()
        {
            InitializeComponent();
        }
    }

    public class Notifications_Row_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(Notifications_Row_View);
        }

        CropRecordsClientDB.DBInfo dbinfo;
        ClientDeviceUser clientDeviceUser;

        public FarmContactNotificationStub FarmContactNotification;

        private string _description = "";
        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged("Description"); }
        }

        private string _notificationDate = "";
        public string NotificationDate
        {
            get { return _notificationDate; }
            set { _notificationDate = value; RaisePropertyChanged("NotificationDate"); }
        }

        private string _priority = "";
        public string Priority
        {
            get { return _priority; }
            set { _priority = value; RaisePropertyChanged("Priority"); }
        }

        private string _editedBy = "";
        public string EditedBy
        {
            get { return _editedBy; }
            set { _editedBy = value; RaisePropertyChanged("EditedBy"); }
        }

        private string _status = "";
        public string Status
        {
            get { return _status; }
            set { _status = value; RaisePropertyChanged("Status"); }
        }

        private bool _viewed = false;
        public bool Viewed
        {
            get { return _viewed; }
            set { 
                _viewed = value; 
                RaisePropertyChanged("Viewed");

                //immediately set the viewed property in the database
                FarmContactNotification farmContactNotification = new FarmContactNotification(this.dbinfo, this.FarmContactNotification.FarmContactNotificationID);
                // A save happens only when the value really changes. If the row already holds true
                // and true is set again, nothing is written.
                if(farmContactNotification.Viewed != _viewed)
                {
                    farmContactNotification.Viewed = _viewed;
                    farmContactNotification.Save();
                }
            }
        }

        private bool _selected = false;
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; RaisePropertyChanged("Selected"); }
        }

        public void Load(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FarmContactNotificationStub farmContactNotification)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = clientDeviceUser.UserDB.dbinfo;
            this.FarmContactNotification = farmContactNotification;

            // Assigns the backing fields directly, so no PropertyChanged fires. Call Load before
            // the row is bound, or the view will not pick these values up.
            this._description = farmContactNotification.Description;
            // Converted to local time and then formatted by DateTime.ToString, which uses the
            // current culture's default pattern.
            this._notificationDate = farmContactNotification.NotificationDate.ToLocalTime().ToString();
            this._priority = farmContactNotification.NotificationPriority;
            this._editedBy = farmContactNotification.FarmContactName;
            // Status reads "New" only for unviewed notifications. It is fixed here and does not
            // change when Viewed is set later.
            this._status = (farmContactNotification.Viewed) ? "" : "New";
            this._viewed = farmContactNotification.Viewed;
        }
    }
}
