/*
 * Holds one editable rate line under a fertility-plan row, filled by one of four Set methods. Two
 * of them copy an existing planting-blend record; the other two build a new line from a plan-level
 * blend, starting at rate "0" with a fresh ID. Each Set method shows either blend wording or
 * fertilizer wording. OriginalRate keeps the loaded text next to the editable Rate. Later edits to
 * Rate are passed up through the weak Parent link to the plan row, which passes them on to its own
 * parent.
 */
using System.Runtime.InteropServices;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using ReactiveUI;

namespace DalbeZo.Views.VariableRate {

    [SRDITransient]
    public class VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel : ViewModelBase {

        /// <summary>
        /// Starts as a weak reference to null, so CheckForUnSavedChanges does nothing until a
        /// target is set. Being weak, it does not keep the plan row alive.
        /// </summary>
        public WeakReference<VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel> Parent { get; set; } = new WeakReference<VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel>(null);

        /// <summary>
        /// For the two CropPlantingBlend setters this is the existing record's ID. For the two
        /// FertilityPlanBlend setters it is a new random Guid, different on every call.
        /// </summary>
        public Guid FertilityPlanCropPlantingBlendID { get; set; } = Guid.Empty;
        public Guid FertilityPlanCropPlantingID { get; set; } = Guid.Empty;
        public Guid FertilizerID { get; set; } = Guid.Empty;
        public Guid BlendID { get; set; } = Guid.Empty;

        private string _fertilityPlanName = "";
        private string _blend = "";
        /// <summary>
        /// Rate is stored as formatted text, not as a number. The Set methods produce it with
        /// "0.###", which keeps at most three decimals: 12.34567 becomes "12.346" and 10 becomes
        /// "10".
        /// </summary>
        private string _rate = "";
        private string _originalRate = "";
        private string _rateUnit = "";
        private string _applicationPeriod = "";

        public string FertilityPlanName
        {
            get
            {
                return _fertilityPlanName;
            }
            set
            {
                _fertilityPlanName = value;
                this.RaisePropertyChanged(nameof(FertilityPlanName));
            }
        }

        public string Blend
        {
            get
            {
                return _blend;
            }
            set
            {
                _blend = value;
                this.RaisePropertyChanged(nameof(Blend));
            }
        }

        public string Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                _rate = value;
                this.RaisePropertyChanged(nameof(Rate));
                // Every assignment through this setter triggers the upward unsaved-change check,
                // including assignments made by bindings. The Set methods avoid this by writing
                // _rate directly.
                CheckForUnSavedChanges();
            }
        }

        public string OriginalRate
        {
            get
            {
                return _originalRate;
            }
            set
            {
                _originalRate = value;
                this.RaisePropertyChanged(nameof(OriginalRate));
            }
        }

        public string RateUnit
        {
            get
            {
                return _rateUnit;
            }
            set
            {
                _rateUnit = value;
                this.RaisePropertyChanged(nameof(RateUnit));
            }
        }

        public string ApplicationPeriod
        {
            get
            {
                return _applicationPeriod;
            }
            set
            {
                _applicationPeriod = value;
                this.RaisePropertyChanged(nameof(ApplicationPeriod));
            }
        }

        public override Type? WPFViewType()
        {
            return typeof(VariableRateUpdateFertilityPlanTotals_View);
        }

        /// <summary>
        /// Copies an existing planting-blend record and uses the blend's description and default
        /// units. Blend must be loaded, because the null-forgiving access throws on null.
        /// </summary>
        public void SetFertilityPlanCropPlantingBlend_ForBlend(CropRecordsApp app, FertilityPlan fertilityPlan, FertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend)
        {
            this.App = app;
            this.FertilityPlanName = fertilityPlan.Description;
            this.Blend = fertilityPlanCropPlantingBlend.Blend!.Description;
            // Writing the field and raising the notification by hand skips CheckForUnSavedChanges,
            // so loading a record does not count as an edit.
            _rate = fertilityPlanCropPlantingBlend.Rate.ToString("0.###");
            this.RaisePropertyChanged(nameof(Rate));

            // Copies the formatted text, so Rate and OriginalRate start out identical.
            this.OriginalRate = Rate;
            this.RateUnit = fertilityPlanCropPlantingBlend.Blend!.DefaultUnits;
            this.ApplicationPeriod = fertilityPlanCropPlantingBlend.ApplicationPeriod;

            this.FertilityPlanCropPlantingBlendID = fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingBlendID;
            this.FertilityPlanCropPlantingID = fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingID;
            this.BlendID = fertilityPlanCropPlantingBlend.BlendID;
            this.FertilizerID = fertilityPlanCropPlantingBlend.FertilizerID;
        }
        /// <summary>
        /// Same as the blend version, but the name and units come from the record's Fertilizer.
        /// Both the prescription's Field and the Fertilizer must be loaded.
        /// </summary>
        public void SetFertilityPlanCropPlantingBlend_ForFertilizer(CropRecordsApp app, FertilityPlan fertilityPlan, VariableRatePrescription variableRatePrescription, FertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend)
        {
            this.App = app;
            // Uses the field's area unit to choose between the fertilizer's metric and non-metric
            // default units below.
            bool bIsMetricField = IFertilizer_Manager.IsMetric(variableRatePrescription.Field!.AcresUnit);

            this.FertilityPlanName = fertilityPlan.Description;
            this.Blend = fertilityPlanCropPlantingBlend.Fertilizer!.FertilizerName;
            _rate = fertilityPlanCropPlantingBlend.Rate.ToString("0.###");
            this.RaisePropertyChanged(nameof(Rate));

            this.OriginalRate = Rate;
            this.RateUnit = bIsMetricField ? fertilityPlanCropPlantingBlend.Fertilizer!.DefaultUnitsMetric : fertilityPlanCropPlantingBlend.Fertilizer!.DefaultUnits;

            this.FertilityPlanCropPlantingBlendID = fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingBlendID;
            this.FertilityPlanCropPlantingID = fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingID;
            this.BlendID = fertilityPlanCropPlantingBlend.BlendID;
            this.FertilizerID = fertilityPlanCropPlantingBlend.FertilizerID;
            this.ApplicationPeriod = fertilityPlanCropPlantingBlend.ApplicationPeriod;
        }

        /// <summary>
        /// Builds a line for a plan-level blend that has no planting record yet. The rate is "0",
        /// the planting ID comes from the separate planting argument, and the line gets a newly
        /// generated ID.
        /// </summary>
        public void SetFertilityPlanBlend_ForBlend(CropRecordsApp app, FertilityPlan fertilityPlan, FertilityPlanCropPlanting fertilityplancropplanting, FertilityPlanBlend fertilityPlanBlend)
        {
            this.App = app;
            this.FertilityPlanName = fertilityPlan.Description;
            this.Blend = fertilityPlanBlend.Blend!.Description;
            // Bypasses the Rate setter for the same reason as the loading setters: setting up the
            // line is not an edit.
            _rate = "0";
            this.RaisePropertyChanged(nameof(Rate));

            this.OriginalRate = Rate;
            this.RateUnit = fertilityPlanBlend.Blend!.DefaultUnits;

            this.FertilityPlanCropPlantingBlendID = Guid.NewGuid();
            this.FertilityPlanCropPlantingID = fertilityplancropplanting.FertilityPlanCropPlantingID;
            this.BlendID = fertilityPlanBlend.BlendID;
            this.FertilizerID = fertilityPlanBlend.FertilizerID;
            this.ApplicationPeriod = fertilityPlanBlend.ApplicationPeriod;
        }
        /// <summary>
        /// The fertilizer counterpart of SetFertilityPlanBlend_ForBlend. It takes the name from the
        /// fertilizer and chooses metric or non-metric units from the prescription's field.
        /// </summary>
        public void SetFertilityPlanBlend_ForFertilizer(CropRecordsApp app, FertilityPlan fertilityPlan, VariableRatePrescription variableRatePrescription, FertilityPlanCropPlanting fertilityplancropplanting, FertilityPlanBlend fertilityPlanBlend)
        {
            this.App = app;
            bool bIsMetricField = IFertilizer_Manager.IsMetric(variableRatePrescription.Field!.AcresUnit);

            this.FertilityPlanName = fertilityPlan.Description;
            this.Blend = fertilityPlanBlend.Fertilizer!.FertilizerName;
            _rate = "0";
            this.RaisePropertyChanged(nameof(Rate));

            this.OriginalRate = Rate;
            this.RateUnit = bIsMetricField ? fertilityPlanBlend.Fertilizer!.DefaultUnitsMetric : fertilityPlanBlend.Fertilizer!.DefaultUnits;

            // Calling this setter twice on the same row replaces the ID with a different new Guid.
            this.FertilityPlanCropPlantingBlendID = Guid.NewGuid();
            this.FertilityPlanCropPlantingID = fertilityplancropplanting.FertilityPlanCropPlantingID;
            this.BlendID = fertilityPlanBlend.BlendID;
            this.FertilizerID = fertilityPlanBlend.FertilizerID;
            this.ApplicationPeriod = fertilityPlanBlend.ApplicationPeriod;
        }

        /// <summary>
        /// Returns silently if Parent was never set or its target has been collected. Otherwise it
        /// hands the check to the plan row.
        /// </summary>
        public void CheckForUnSavedChanges()
        {
            if (!this.Parent.TryGetTarget(out VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel? parent))
            {
                return;
            }

            parent.CheckForUnSavedChanges();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
