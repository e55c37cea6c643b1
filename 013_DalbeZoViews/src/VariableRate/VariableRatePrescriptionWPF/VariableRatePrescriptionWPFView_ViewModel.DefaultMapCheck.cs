/*
 * Asks the desktop prescription validator whether the field's default variable-rate map and
 * acreage still match the current prescription, and copies the outcome onto view-model properties.
 * It first checks that the field topic's folder is synced. If it is not, it stops after setting
 * IsFileSynced and leaves the earlier error flags and expected acres untouched. Otherwise it
 * bundles the prescription, field warnings, default and source map references, the selected map
 * hash and the field and farm IDs into one request. It then awaits validation and stores the
 * results.
 */
using CoordinateSharp;
using DalbeZo.Helper.VariableRate;
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using CropRecordsCore;
using GongSolutions.Wpf.DragDrop;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using NLog;
using ReactiveUI;
using Sentry;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.TextFormatting;
using System.Xml.XPath;
using static System.Net.Mime.MediaTypeNames;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using DesignerProperties = System.ComponentModel.DesignerProperties;
using FileInfo = System.IO.FileInfo;
using MessageBoxButton = System.Windows.MessageBoxButton;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Path = System.IO.Path;
using PrintDocument = System.Drawing.Printing.PrintDocument;
using UserControl = System.Windows.Controls.UserControl;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    public partial class VariableRatePrescriptionWPFView_ViewModel : ViewModelBase, IValidationDataProvider
    {
        private async Task CheckIfDefaultMapIsValid()
        {
            // A missing topic yields an empty path, which is still passed to the sync check.
            var vrDefault = _gkFieldTopic?.FolderPath.ToString() ?? string.Empty;
            IsFileSynced = VariableRateFileHelper.IsFieldFileSynced(vrDefault);
            if (!IsFileSynced) return;

            // With no topic, no map hash is looked up and the request carries an empty SwatMapSHA.
            var selectedMapSha = (_gkFieldTopic != null)
                ? _field.GetSelectedSwatMapSHA(_clientDeviceUser, vrDefault)
                : string.Empty;

            var validationService = _serviceProvider.GetRequiredService<PrescriptionValidatorService_Desktop>();
            var validationRequest = new PrescriptionValidationRequestDesktopDto
            {
                Prescription = this.prescription.ToDto(),
                VrWarningsText = _field.VRWarnings ?? string.Empty,
                VrDefaultMapFileReference = CropRecordsClientDB.FieldManager.FieldVRDefault(_field).MapFileReference,
                RxSourceMapFileReference = this.prescription.MapFileReference2,
                SwatMapSHA = selectedMapSha,
                FieldId = _field.FieldID,
                FarmId = _farm.FarmID
            };

            var validationResult = await validationService.ValidateAsync(validationRequest);

            // One flag covers both map and acreage errors, but only the map message is copied, so
            // an acreage-only error raises the flag alongside whatever DefaultMapErrorMessage
            // holds.
            this.DefaultAcresAndMapError = validationResult.HasDefaultMapErrors || validationResult.HasDefaultAcresErrors;
            this.DefaultAcresAndMapErrorMessage = validationResult.DefaultMapErrorMessage;
            this.ShowSourceMapImageWarning = validationResult.HasSourceMapWarning;
            // Null zone entries become 0.0, which keeps array positions aligned with zones. For
            // example, zones 12.5, null and 8 give 12.5, 0.0 and 8.0. If the result has no
            // generated acres, the array itself becomes null.
            this._expectedZoneAcres = validationResult.GeneratedZoneAcres?.AcresByZone?.Select(z => z?.Acres ?? 0.0).ToArray();
        }
    }
}
