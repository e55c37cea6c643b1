/*
 * Drives a diagnostics screen that shows how a farm and its fields appear in the sentinel imagery
 * service. SetApp starts loading the farm list, and picking a farm loads its fields and clears all
 * earlier diagnostics. LoadDataCommand then queries the service for farm status and sentinel
 * fields, plus the selected field's blocks when a field is selected. It fills the lists and writes
 * a one-line status summary. The lists are BindingLists, updated in place on the UI thread.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync.GetFarmsForUser;
using CropRecordsWPF;
using NodaTime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using Application = System.Windows.Application;
using JalmeDor;

namespace DalbeZo.Views.Admin.AdminSentinelImageryService
{
    [SRDITransient]
    public class AdminSentinelImageryService_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to every request, for farms, fields and sentinel imagery alike.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;

        public AdminSentinelImageryService_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
            HeaderText = "Sentinel Imagery Service Diagnostics";
        }

        public override Type WPFViewType() => typeof(AdminSentinelImageryService_View);

        private BindingList<Farm_V2> _farms = new BindingList<Farm_V2>();
        private BindingList<FieldDto> _fields = new BindingList<FieldDto>();
        private BindingList<AdminSentinelImageryFieldDTO> _sentinelFields = new BindingList<AdminSentinelImageryFieldDTO>();
        private BindingList<AdminSentinelImageryBlockDTO> _blocks = new BindingList<AdminSentinelImageryBlockDTO>();
        private Farm_V2 _selectedFarm;
        private FieldDto _selectedField;
        private AdminSentinelImageryFarmDTO _farmInfo;
        private bool _isLoading;
        private string _statusText;

        /// <summary>
        /// Farms start loading as soon as the app is set; LoadFarms is async void, so this returns
        /// before the list fills.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadFarms();
        }

        public BindingList<Farm_V2> Farms
        {
            get => _farms;
            set
            {
                _farms = value;
                OnPropertyChanged(nameof(Farms));
            }
        }

        /// <summary>
        /// Choosing a farm resets the selected field, farm info, sentinel fields and blocks right
        /// away, while the new farm's fields arrive later. Setting null clears the field list
        /// instead of requesting one.
        /// </summary>
        public Farm_V2 SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                _selectedFarm = value;
                OnPropertyChanged(nameof(SelectedFarm));
                if (value != null)
                    LoadFields(value.FarmID);
                else
                    Fields.Clear();
                SelectedField = null;
                FarmInfo = null;
                SentinelFields.Clear();
                Blocks.Clear();
            }
        }

        public BindingList<FieldDto> Fields
        {
            get => _fields;
            set
            {
                _fields = value;
                OnPropertyChanged(nameof(Fields));
            }
        }

        public FieldDto SelectedField
        {
            get => _selectedField;
            set
            {
                _selectedField = value;
                OnPropertyChanged(nameof(SelectedField));
            }
        }

        public AdminSentinelImageryFarmDTO FarmInfo
        {
            get => _farmInfo;
            set
            {
                _farmInfo = value;
                OnPropertyChanged(nameof(FarmInfo));
                OnPropertyChanged(nameof(HasFarmInfo));
            }
        }

        /// <summary>
        /// Computed from FarmInfo, which is why the FarmInfo setter raises this property too.
        /// </summary>
        public bool HasFarmInfo => _farmInfo != null;

        public BindingList<AdminSentinelImageryFieldDTO> SentinelFields
        {
            get => _sentinelFields;
            set
            {
                _sentinelFields = value;
                OnPropertyChanged(nameof(SentinelFields));
            }
        }

        public BindingList<AdminSentinelImageryBlockDTO> Blocks
        {
            get => _blocks;
            set
            {
                _blocks = value;
                OnPropertyChanged(nameof(Blocks));
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public string StatusText
        {
            get => _statusText;
            set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        /// <summary>
        /// Each read creates a new command that runs LoadData.
        /// </summary>
        public ICommand LoadDataCommand => new DelegateCommand(async () => await LoadData());

        /// <summary>
        /// Returns silently when the response or its farm list is null, leaving the current list
        /// unchanged; otherwise it replaces the list, sorted by farm name.
        /// </summary>
        private async void LoadFarms()
        {
            var result = await AdminGetFarmsForUserRequest.AdminGetFarmsForUser(_serverConnection);
            if (result?.Farms == null) return;
            RunOnUIThread(() =>
            {
                Farms.Clear();
                foreach (var farm in result.Farms.OrderBy(f => f.FarmName))
                    Farms.Add(farm);
            });
        }

        /// <summary>
        /// On a null response the field list is left as it is. Otherwise the list is replaced,
        /// sorted by field name, and SelectedField is cleared again, because it may have been set
        /// while the request was pending.
        /// </summary>
        private async void LoadFields(Guid farmId)
        {
            var result = await GetFieldsForFarmRequest.GetFieldsForFarm(_serverConnection, farmId);
            if (result?.Fields == null) return;
            RunOnUIThread(() =>
            {
                Fields.Clear();
                SelectedField = null;
                foreach (var field in result.Fields.OrderBy(f => f.FieldName))
                    Fields.Add(field);
            });
        }

        private async Task LoadData()
        {
            // Nothing happens without a selected farm; IsLoading and StatusText stay untouched.
            if (SelectedFarm == null) return;

            IsLoading = true;
            StatusText = "Loading sentinel imagery data...";

            try
            {
                // All requests are started before any is awaited, so they can overlap. Blocks are
                // requested only when a field is selected; otherwise blocksTask stays null.
                var farmsTask = AdminGetSentinelImageryFarmsRequest.GetAdminSentinelImageryFarms(_serverConnection);
                var fieldsTask = AdminGetSentinelImageryFieldsRequest.GetAdminSentinelImageryFields(_serverConnection, SelectedFarm.FarmID);
                Task<AdminGetSentinelImageryBlocksResultDTO> blocksTask = null;
                if (SelectedField != null)
                    blocksTask = AdminGetSentinelImageryBlocksRequest.GetAdminSentinelImageryBlocks(_serverConnection, SelectedFarm.FarmID, SelectedField.FieldID);

                var farmsResult = await farmsTask;
                var fieldsResult = await fieldsTask;
                var blocksResult = blocksTask != null ? await blocksTask : null;

                RunOnUIThread(() =>
                {
                    // FarmInfo is null when the selected farm is absent from the service's farm
                    // list, and the summary then reports it as not in sentinel imagery.
                    FarmInfo = farmsResult.Farms.FirstOrDefault(f => f.FarmID == SelectedFarm.FarmID);

                    SentinelFields.Clear();
                    foreach (var field in fieldsResult.Fields)
                        SentinelFields.Add(field);

                    // Blocks are cleared even when no field was selected, so blocks from an
                    // earlier run do not remain.
                    Blocks.Clear();
                    if (blocksResult != null)
                    {
                        foreach (var block in blocksResult.Blocks)
                            Blocks.Add(block);
                    }

                    var parts = new List<string>();
                    if (FarmInfo == null)
                        parts.Add("Farm not in sentinel imagery");
                    else
                        parts.Add(FarmInfo.Disabled ? "Farm disabled" : "Farm enabled");
                    parts.Add($"{fieldsResult.Fields.Count} sentinel field(s)");
                    if (blocksResult != null)
                        parts.Add($"{blocksResult.Blocks.Count} block(s)");
                    // Example: an enabled farm with 3 sentinel fields and a selected field with 2
                    // blocks gives "Farm A: Farm enabled, 3 sentinel field(s), 2 block(s)".
                    StatusText = $"{SelectedFarm.FarmName}: " + string.Join(", ", parts);
                });
            }
            catch (Exception ex)
            {
                // When an awaited request fails, control lands here before the lists are touched,
                // so they keep their previous contents and only the status text shows the message.
                RunOnUIThread(() => StatusText = "Error: " + ex.Message);
            }
            finally
            {
                // Runs on both success and failure, so the loading flag is cleared once the awaits
                // finish.
                IsLoading = false;
            }
        }
    }
}
