/*
 * Backs the consultant group settings screen, whose two commands switch Rx export on or off for
 * all consultant groups in a single server request. While the request runs, IsLoading is true and
 * StatusMessage reports progress. Afterwards the message reports the number of groups updated, a
 * failure, or the exception text.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminConsultantGroups.ConsultantGroupSettings
{
    [SRDITransient]
    public class ConsultantGroupSettings_ViewModel : ViewModelBase
    {
        private MELLAREXServerConnection _serverConnection;
        private bool _isLoading;
        private string _statusMessage;

        public ConsultantGroupSettings_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;

            // Starts as an empty string rather than null, before any action runs.
            _statusMessage = "";
        }


        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public string StatusMessage
        {
            get => _statusMessage;
            set
            {
                _statusMessage = value;
                RaisePropertyChanged(nameof(StatusMessage));
            }
        }

        public override Type WPFViewType() => typeof(ConsultantGroupSettings_View);

        /// <summary>
        /// Only sets the header. It returns a completed task so it can be awaited even though it
        /// does no asynchronous work.
        /// </summary>
        public Task SetApp()
        {
            HeaderText = "Consultant Group Settings";

            return Task.CompletedTask;
        }


        /// <summary>
        /// A new DelegateCommand is built on every read of this property. Both commands call the
        /// same method and differ only in the flag they pass.
        /// </summary>
        public ICommand EnableRxExportForAllCommand => new DelegateCommand(async () =>
        {
            await SetRxExportForAllConsultantGroups(enabled: true);
        });

        public ICommand DisableRxExportForAllCommand => new DelegateCommand(async () =>
        {
            await SetRxExportForAllConsultantGroups(enabled: false);
        });

        private async Task SetRxExportForAllConsultantGroups(bool enabled)
        {
            IsLoading = true;
            StatusMessage = enabled 
                ? "Enabling Rx Export for all consultant groups..." 
                : "Disabling Rx Export for all consultant groups...";
            
            try
            {
                var result = await CompanyPermissionsSetRxExportEnabledForAllConsultantGroups.AdminSetRxExportEnabledForAllConsultantGroups(_serverConnection, enabled);
                
                // A null result and a result without Success are treated alike, and no count is
                // shown in either case.
                if (result == null || !result.Success)
                {
                    StatusMessage = "Failed to update consultant groups. Please try again.";
                    return;
                }

                StatusMessage = enabled 
                    ? $"Rx Export enabled for {result.UpdatedCount} consultant group(s)." 
                    : $"Rx Export disabled for {result.UpdatedCount} consultant group(s).";
            }
            catch (Exception ex)
            {
                StatusMessage = "Error: " + ex.Message;
            }
            finally
            {
                // Runs on success, failure and exception alike, so the loading state is cleared
                // whenever this method ends.
                IsLoading = false;
            }
        }
    }
}
