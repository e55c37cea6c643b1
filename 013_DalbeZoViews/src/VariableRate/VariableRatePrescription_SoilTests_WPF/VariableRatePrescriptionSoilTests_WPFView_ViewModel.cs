/*
 * Builds the zone rows of a prescription's soil tests from its V1 data: SetApp empties the list,
 * then adds one row view model per zone, each with its soil-test area name and its share of the
 * total acres. Rows come from the service provider, and Dispose empties the list again.
 */
using System;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.VariableRate.VariableRatePrescription_SoilTests_WPF
{
    /// <summary>
    /// The soil tests of a prescription: one row per zone ("Zone 1" to "Zone N"), each with the
    /// zone's share of the prescription's acres.
    /// </summary>
    [SRDITransient]
    public class VariableRatePrescriptionSoilTests_WPFView_ViewModel : ViewModelBase
    {
        private readonly IServiceProvider _serviceProvider;

        public VariableRatePrescriptionSoilTests_WPFView_ViewModel(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public BindingList<VariableRatePrescriptionSoilTests_WPFView_Row_ViewModel> Rows { get; set; } = new();

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, VariableRatePrescription prescription)
        {
            App = app;
            // Clearing first lets SetApp run again without stacking rows; the old rows are
            // disposed.
            ViewModelBase_Manager.ClearBindingList(Rows);

            // Data that is not V1 leaves Rows empty.
            if (prescription.ToData() is not VariableRatePrescription_Data_V1 data)
                return;

            var field = prescription.Field;
            var totalAcres = data.TotalAcres;
            var vrEnabled = App.NavigationState.VREnabled;
            // ZoneAcres is read at each index below NumberOfZones, so it needs that many entries;
            // for example, 25 of 80 acres gives 31.25, shown as 31.
            for (int i = 0; i < data.NumberOfZones; i++)
            {
                // A zone's share is rounded to a whole percent; with no acres every zone shows 0.
                int percentOfField = totalAcres > 0 ? (int)Math.Round(data.ZoneAcres[i] / totalAcres * 100) : 0;
                var row = _serviceProvider.GetRequiredService<VariableRatePrescriptionSoilTests_WPFView_Row_ViewModel>();
                // The index is 0-based but zone names are 1-based, so i = 0 asks for the name of
                // zone "1".
                row.SetApp(app, clientDeviceUser, farm, field, prescription,
                    CropRecordsPCL.Models.SoilTest.SoilTestFieldArea.SoilTestFieldAreaNames.GetSoilTestFieldAreaNameFromZone((i + 1).ToString()), percentOfField, vrEnabled);
                Rows.Add(row);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Rows);
            base.Dispose();
        }
    }
}
