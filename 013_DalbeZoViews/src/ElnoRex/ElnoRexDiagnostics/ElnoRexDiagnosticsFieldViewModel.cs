/*
 * Builds one row of the field diagnostics list by fetching a field's crop and map data for a year
 * and copying it into bindable properties. LoadRow rates the field with the same checks the farm
 * view model uses. It folds that rating into FarmStatus through UpdateFarmStatus, and copies the
 * server values only when data came back. No change notifications are raised in this file.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.IO.Compression;
using System.Threading.Tasks;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
    public class ElnoRexDiagnosticsFieldViewModel : ViewModelBase
    {
        private MELLAREXServerConnection? _srServerConnection;
        public string FarmStatus { get; set; }
        public string FieldName { get; set; } = string.Empty;
        /// <summary>
        /// These defaults stay when the server returns no data, so such a row shows "missing" with
        /// an empty field name.
        /// </summary>
        public string FieldStatus { get; set; } = "missing";
        public string Crop { get; set; } = string.Empty;
        public string SwatMapFileName { get; set; } = string.Empty;
        public string SwatMapStatus { get; set; } = "missing";
        public bool ValidBoundary { get; set; }
        public double RowSpacing { get; set; }

        public async Task LoadRow(FarmGetFieldsResult_Field_DTO field, Guid farmId, int year, MELLAREXServerConnection srServerConnection)
        {
            var fieldStatus = "valid";
            var fieldCropSwatData = await FarmAdminGetFieldCropDetailsRequestDTO_ServerRequest.GetElnorexFieldStatus(srServerConnection, field.FieldID, farmId, year);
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
                // Row spacing 0 marks the field "invalid" only when it is not already "missing". A
                // map status other than "valid" then replaces either "valid" or "invalid".
                if (fieldCropSwatData.RowSpacing is 0 && fieldStatus is not "missing")
                {
                    fieldStatus = "invalid";
                }
                if (fieldCropSwatData.SwatMapStatus is not "valid" && fieldStatus is not "missing")
                {
                    fieldStatus = fieldCropSwatData.SwatMapStatus!;
                }
            }
            UpdateFarmStatus(fieldStatus);

            // Without data the row keeps its defaults, but the computed "missing" has already
            // reached FarmStatus above.
            if (fieldCropSwatData != null)
            {
                RowSpacing = fieldCropSwatData.RowSpacing;
                ValidBoundary = fieldCropSwatData.HasFieldBoundary;
                Crop = fieldCropSwatData.Crop;
                SwatMapFileName = fieldCropSwatData.SwatMapFileName;
                SwatMapStatus = fieldCropSwatData.SwatMapStatus;
                FieldStatus = fieldStatus;
                FieldName = field.FieldName;
            }

        }

        private void UpdateFarmStatus(string fieldStatus)
        {
            // FarmStatus starts null and so falls to the default branch, which means the first
            // call takes the field status. After that, "missing" sticks and "invalid" can only
            // become "missing".
            switch (FarmStatus)
            {
                case "missing":
                    // No-op
                    return;
                case "invalid":
                    if (fieldStatus is "missing")
                    {
                        FarmStatus = fieldStatus;
                        return;
                    }
                    break;
            }
            FarmStatus = fieldStatus;
        }

    }
}
