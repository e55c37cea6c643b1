/*
 * Builds a per-device desktop usage report for one company. SetApp sets the header and starts a
 * server request, and the result is flattened into one display row per contact device, with a
 * placeholder row for each contact that has none. Timestamps are converted from UTC ticks to local
 * time for display. A status line reports loading, failure or the row count, and RefreshCommand
 * repeats the load for the same company.
 */
using System;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminSystemFarms;

[SRDITransient]
public class FarmerDesktopUsageReport_ViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection mServerConnection;
    private Guid _companyID;
    private string _statusText;

    public FarmerDesktopUsageReport_ViewModel(MELLAREXServerConnection serverConnection)
    {
        mServerConnection = serverConnection;
        _companyID = Guid.Empty;
        DeviceRows = [];
        // Shown until the first load finishes; later refreshes do not reset it.
        _statusText = "Loading...";
    }

    public override Type WPFViewType() => typeof(FarmerDesktopUsageReport_View);

    public System.ComponentModel.BindingList<FarmerDesktopUsageReport_DeviceRow_ViewModel> DeviceRows { get; set; }

    public string StatusText { get => _statusText; set { _statusText = value; RaisePropertyChanged(nameof(StatusText)); } }

    public void SetApp(CropRecordsApp app, Guid companyID, string companyName)
    {
        App = app;
        _companyID = companyID;
        HeaderText = $"Desktop Usage - {companyName}";
        LoadData();
    }

    /// <summary>
    /// The request runs on the thread pool, and the continuation runs on the synchronization
    /// context captured here, so the caller must be on the UI thread. If the result is null, or the
    /// request throws, only the status text changes and the existing rows stay.
    /// </summary>
    private void LoadData()
    {
        AdminGetDesktopUsageReportResultDTO? result = null;
        Task.Run(async () =>
        {
            result = await AdminGetDesktopUsageReportRequest.GetAdminDesktopUsageReport(mServerConnection, _companyID);
        }).ContinueWith(t =>
        {
            if (result == null)
            {
                StatusText = "Failed to load data.";
                return;
            }

            DeviceRows.Clear();

            foreach (AdminDesktopUsageReportContactDTO contact in result.Contacts)
            {
                // A contact without devices still gets one row so that it appears in the report.
                if (contact.Devices.Count == 0)
                {
                    DeviceRows.Add(new FarmerDesktopUsageReport_DeviceRow_ViewModel
                    {
                        ContactName = $"{contact.FirstName} {contact.LastName}",
                        DeviceDescription = "(No devices)",
                        LastSynced = "",
                        Platform = "",
                        Version = "",
                        Decommissioned = false,
                        DecommissionedText = "",
                        HasFileSynced = false,
                        FileSyncText = "N/A"
                    });
                }
                else
                {
                    foreach (AdminDesktopUsageReportDeviceDTO device in contact.Devices)
                    {
                        string lastSyncedText;

                        // Zero or negative ticks mean there is no recorded access. Otherwise the
                        // value is read as UTC and shown in local time with an abbreviated month,
                        // unpadded day, 12-hour clock and AM or PM.
                        if (device.LastAccessTimeStamp <= 0)
                        {
                            lastSyncedText = "Never";
                        }
                        else
                        {
                            DateTime dt = new(device.LastAccessTimeStamp, DateTimeKind.Utc);
                            dt = dt.ToLocalTime();
                            lastSyncedText = dt.ToString("MMM d, yyyy h:mm tt");
                        }

                        // There are three outcomes: never synced gives No, synced with a positive
                        // upload tick count gives Yes plus the local time, and synced without one
                        // gives plain Yes.
                        string fileSyncText = "No";
                        if (device.HasFileSynced)
                        {
                            if (device.LastFileSyncUploadDateTicks > 0)
                            {
                                DateTime syncDt = new(device.LastFileSyncUploadDateTicks, DateTimeKind.Utc);
                                syncDt = syncDt.ToLocalTime();
                                fileSyncText = "Yes - " + syncDt.ToString("MMM d, yyyy h:mm tt");
                            }
                            else
                            {
                                fileSyncText = "Yes";
                            }
                        }

                        DeviceRows.Add(new FarmerDesktopUsageReport_DeviceRow_ViewModel
                        {
                            ContactName = $"{contact.FirstName} {contact.LastName}",
                            DeviceDescription = device.Description,
                            LastSynced = lastSyncedText,
                            Platform = device.LastAccessPlatform,
                            Version = device.LastAccessVersion,
                            Decommissioned = device.Decommissioned,
                            DecommissionedText = device.Decommissioned ? "Yes" : "No",
                            HasFileSynced = device.HasFileSynced,
                            FileSyncText = fileSyncText
                        });
                    }
                }
            }

            // The count includes placeholder rows. For example, two contacts, one with no devices
            // and one with two, give three rows and the text 3 device(s) found.
            StatusText = result.Contacts.Count == 0
                ? "No contacts found."
                : $"{DeviceRows.Count} device(s) found.";
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Builds a fresh command on each read. Each run clears and rebuilds DeviceRows when the
    /// request succeeds.
    /// </summary>
    public System.Windows.Input.ICommand RefreshCommand => new DelegateCommand(() => LoadData());
}

/// <summary>
/// Plain display record with no change notification; rows are rebuilt rather than updated.
/// </summary>
public class FarmerDesktopUsageReport_DeviceRow_ViewModel
{
    public string ContactName { get; set; } = "";
    public string DeviceDescription { get; set; } = "";
    public string LastSynced { get; set; } = "";
    public string Platform { get; set; } = "";
    public string Version { get; set; } = "";
    public bool Decommissioned { get; set; }
    public string DecommissionedText { get; set; } = "";
    public bool HasFileSynced { get; set; }
    public string FileSyncText { get; set; } = "";
}
