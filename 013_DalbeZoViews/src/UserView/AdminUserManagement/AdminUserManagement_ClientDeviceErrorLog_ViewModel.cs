/*
 * Holds the date, description and full text of one client device error log for display. Each
 * setter raises a property-change notification, so bound text updates when a value is assigned.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Sync;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminUserManagement;

public class AdminUserManagement_ClientDeviceErrorLog_ViewModel : ViewModelBase
{
    /// <summary>
    /// Starts as an empty string rather than null, so bound text shows blank until a caller fills
    /// it.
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
