/*
 * Turns one variable rate calculation into display strings for its result view. The first SetApp
 * overload takes the crop planting and calculation out of a generator prescription and passes them
 * to the second. That overload copies the settings as text, builds one line per product and one
 * per error or warning, and then raises a single change notice. All properties have private
 * setters, so only SetApp fills them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;

namespace DalbeZo.Views
{
    /// <summary>
    /// The result of one variable rate calculation for a crop planting: its settings, each
    /// product's average and zone rates, and the errors and warnings it raised.
    /// </summary>
    public class VariableRatePrescriptionCalculationResultView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionCalculationResultView);
        }

        public string FieldName { get; private set; } = "";
        public string Crop { get; private set; } = "";
        public string CropYear { get; private set; } = "";
        public string Season { get; private set; } = "";
        public string SeedRateType { get; private set; } = "";
        public string FertilizerRateType { get; private set; } = "";
        public string YieldGoalType { get; private set; } = "";
        public string MachineController { get; private set; } = "";
        public string ValidationState { get; private set; } = "";
        public List<string> Products { get; private set; } = new();
        public List<string> Errors { get; private set; } = new();

        /// <summary>
        /// Convenience overload for a generator result; it adds nothing beyond unpacking its two
        /// parts.
        /// </summary>
        public void SetApp(CropRecordsApp app, VariableRatePrescriptionGenerator_CropPlanting_Prescription vrpg_CropPlanting_Prescription)
        {
            SetApp(app, vrpg_CropPlanting_Prescription.CropPlanting, vrpg_CropPlanting_Prescription.VariableRateCalculation);
        }

        public void SetApp(CropRecordsApp app, CropPlanting cropPlanting, VR_Calculation vrCalculation)
        {
            App = app;
            HeaderText = "VR Calculation";
            FieldName = vrCalculation.FieldName;
            // A null crop planting leaves the crop text empty instead of failing.
            Crop = cropPlanting?.CropsAndVarietiesPlantedString() ?? "";
            CropYear = vrCalculation.CropYear.ToString();
            Season = vrCalculation.Season;
            SeedRateType = vrCalculation.SeedRateType;
            FertilizerRateType = vrCalculation.FertilizerRateType;
            YieldGoalType = vrCalculation.YieldGoalType;
            MachineController = vrCalculation.MachineController;
            ValidationState = vrCalculation.ValidationState.ToString();
            // "Urea: 80 (70, 80, 90)" - the average first, then the rate of each zone.
            Products = (vrCalculation.VRPrescriptionProducts ?? Array.Empty<VR_Calculation_ProductResult>())
                .Select(p => $"{p.ProductName}: {p.Average:0.#} ({string.Join(", ", (p.ZoneRates ?? Array.Empty<double>()).Select(r => r.ToString("0.#")))})")
                .ToList();
            // A null error list counts as empty; IsError picks the prefix, so a warning titled
            // "Rate" reads "Warning: Rate - " followed by its message.
            Errors = (vrCalculation.vr_Calculation_Errors ?? new List<VR_Calculation_Error>())
                .Select(e => (e.IsError ? "Error: " : "Warning: ") + e.ErrorMessageTitle + " - " + e.ErrorMessage)
                .ToList();
            // An empty property name tells bindings that every property changed, so this one
            // notice refreshes all the private-set values above.
            RaisePropertyChanged("");
        }
    }
}
