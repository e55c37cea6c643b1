/*
 * Holds the date, description and full text of one file sync error log for display. The row view
 * model fills all three before it opens the window, and each setter raises a change notification
 * so bound text updates.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using GeoLibrary.Model;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    public class AdminUserManagement_ClientDeviceFileSyncErrorLog_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Receives an already formatted local date-and-time string, so this view model does no
        /// date handling of its own.
        /// </summary>
        private string _errorLogDate = "";
        public string ErrorLogDate
        {
            get { return _errorLogDate; }
            set { _errorLogDate = value; RaisePropertyChanged("ErrorLogDate"); }
        }

        private string _description = "";
        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged("Description"); }
        }

        private string _errorLogText = "";
        public string ErrorLogText
        {
            get { return _errorLogText; }
            set { _errorLogText = value; RaisePropertyChanged("ErrorLogText"); }
        }
   }
}
