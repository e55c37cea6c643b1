/*
 * Rates one farm's diagnostic status for a year by combining the statuses of its fields.
 * LoadFarmStatus fetches the farm's field list and runs GetStatusFromFields for every field at
 * once. Each call rates one field from the server's crop and map data, then merges that rating
 * into FarmStatus through UpdateFarmStatus, which raises a change notification. The
 * FieldDiagnostics command hands the farm id back to the parent diagnostics view model.
 */
using DalbeZo.Views.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
    public class ElnoRexDiagnosticsFarmViewModel : ViewModelBase
    {
        public ElnoRexDiagnosticsFarmViewModel(Guid farmId, string farmName, Guid companyId, string companyName, ElnoRexDiagnosticsViewModel elnoRexDiagnosticsViewModel)
        {
            FarmName = farmName;
            FarmId = farmId;
            CompanyName = companyName;
            // The year defaults to the current calendar year, and LoadFarmStatus passes it to
            // every field query.
            this.SelectedYear = DateTime.Now.Year;
            CompanyId = companyId;
            this.ElnoRexDiagnosticsViewModel = elnoRexDiagnosticsViewModel;
            // Any value other than "missing" or "invalid" is overwritten by the first field
            // result, so "analyzing" lasts only until a field finishes.
            FarmStatus = "analyzing";
        }

        public string FarmName { get; set; }
        public Guid FarmId { get; set; }
        public string CompanyName { get; set; }
        public int SelectedYear { get; set; }
        public Guid CompanyId { get; set; }
        public ElnoRexDiagnosticsViewModel ElnoRexDiagnosticsViewModel { get; set; }
        public string FarmStatus { get; set; }

        public async Task GetStatusFromFields(MELLAREXServerConnection serverConnection, Guid fieldId, int year)
        {
            var fieldStatus = "valid";
            var fieldCropSwatData = await FarmAdminGetFieldCropDetailsRequestDTO_ServerRequest.GetElnorexFieldStatus(serverConnection, fieldId, FarmId, year);
            if (fieldCropSwatData is null)
            {
                fieldStatus = "missing";
            }
            else
            {
                if (fieldCropSwatData.CropPlantingDetails.Count is 0)
                {
                    fieldStatus = "missing";
                }
                if (string.IsNullOrWhiteSpace(fieldCropSwatData.Crop))
                {
                    fieldStatus = "missing";
                }
                // The checks run in order, and a "missing" result is never replaced. For example,
                // a field with a crop, planting details, row spacing 0 and map status "valid" ends
                // as "invalid", while the same field with no crop stays "missing".
                if (fieldCropSwatData.RowSpacing is 0 && fieldStatus is not "missing")
                {
                    fieldStatus = "invalid";
                }
                if (fieldCropSwatData.SwatMapStatus is not "valid" && fieldStatus is not "missing")
                {
                    // Any other map status string replaces "valid" or "invalid" as this field's
                    // status.
                    fieldStatus = fieldCropSwatData.SwatMapStatus!;
                }
            }
            UpdateFarmStatus(fieldStatus);

        }

        private void UpdateFarmStatus(string fieldStatus)
        {
            // Merge rule: "missing" is final, "invalid" can only become "missing", and any other
            // current value is overwritten by the incoming field status.
            switch (FarmStatus)
            {
                case "missing":
                    // No-op
                    return;
                case "invalid":
                    if (fieldStatus is "missing")
                    {
                        FarmStatus = fieldStatus;
                        OnPropertyChanged(nameof(FarmStatus));
                        return;
                    }
                    return;
            }
            FarmStatus = fieldStatus;
            OnPropertyChanged(nameof(FarmStatus));
        }

        public async Task LoadFarmStatus(MELLAREXServerConnection serverConnection)
        {
            var _fieldsList = await FarmGetFields_ServerRequest.FarmGetFields(serverConnection, FarmId);
            // All field checks run concurrently, so for statuses the merge rule does not pin down,
            // the final FarmStatus depends on the order in which the calls complete.
            await Task.WhenAll(_fieldsList.Fields.Select(async field =>
            {
                await GetStatusFromFields(serverConnection, field.FieldID, SelectedYear);
            }));


        }

        public ICommand FieldDiagnostics => new DelegateCommand(async () =>
        {
            await ElnoRexDiagnosticsViewModel.SetSelectedFarm(FarmId);
        });

    }
}
