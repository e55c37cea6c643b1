/*
 * Backs one editable rate cell in a fertility plan row. The cell persists rate edits through a
 * FertilityPlanCropPlantingBlend record, and reports nutrients and solver products for the struct
 * handed to it. SetBlend must run first, because it supplies the database info and struct that
 * SetRate, NPKS, BlendChanged and GetBlendSolverProduct read. Typed edits go through the Rate
 * setter, which saves a parsable value and then fires OnCellChangedCommand so the owning row can
 * recompute. Solver results go through SetRateAndProperty, which saves and refreshes the display
 * without firing that command.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using JalmeDor.Core.Domain.BlendSolver;
using System;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    public class FertilityPlanEditor_BlendCell_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Source of the IDs, rate, blend and fertilizer for this cell. SetRate writes a newly
        /// created record's ID back into it, so later saves update that record instead of creating
        /// another one.
        /// </summary>
        public FertilityPlanCropPlantingBlendStruct fertilityPlanCropPlantingBlendStruct;
        private DBInfo _dbinfo;

        /// <summary>
        /// Guid.Empty until SetBlend has supplied a struct.
        /// </summary>
        public Guid FertilityPlanCropPlantingBlendID
        {
            get
            {
                if (fertilityPlanCropPlantingBlendStruct is null)
                {
                    return Guid.Empty;
                }
                return fertilityPlanCropPlantingBlendStruct.FertilityPlanCropPlantingBlendID;
            }
        }

        private string _rate = "";
        /// <summary>
        /// Keeps the text exactly as typed. Text that fails to parse, such as "abc" or an empty
        /// string, is shown but not saved, and the change command still runs.
        /// </summary>
        public string Rate
        {
            get => _rate;
            set
            {
                _rate = value;
                var doubleRate = 0.0;
                if (double.TryParse(_rate, out doubleRate))
                {
                    SetRate(doubleRate);
                }
                // Fires on every set, parsable or not, so the owning row recomputes its totals
                // from the new text.
                this.OnCellChangedCommand?.Execute(this);
            }
        }

        /// <summary>
        /// An existing record is loaded by ID. Otherwise a new record is built from the struct's
        /// planting, blend, fertilizer and period, and saved first so it gets an ID, which is
        /// copied back into the struct. The rate is then saved only when it differs from the stored
        /// value, and the blend, fertilizer and period are rewritten from the struct at that point.
        /// </summary>
        public void SetRate(double newRate)
        {
            FertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend;
            if (fertilityPlanCropPlantingBlendStruct.FertilityPlanCropPlantingBlendID != Guid.Empty)
            {
                fertilityPlanCropPlantingBlend = new FertilityPlanCropPlantingBlend(_dbinfo, fertilityPlanCropPlantingBlendStruct.FertilityPlanCropPlantingBlendID);
            }
            else
            {
                fertilityPlanCropPlantingBlend = new FertilityPlanCropPlantingBlend(_dbinfo);
                fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingID = fertilityPlanCropPlantingBlendStruct.FertilityPlanCropPlantingID;
                fertilityPlanCropPlantingBlend.BlendID = fertilityPlanCropPlantingBlendStruct.BlendID;
                fertilityPlanCropPlantingBlend.FertilizerID = fertilityPlanCropPlantingBlendStruct.FertilizerID;
                fertilityPlanCropPlantingBlend.ApplicationPeriod = fertilityPlanCropPlantingBlendStruct.ApplicationPeriod;
                fertilityPlanCropPlantingBlend.Save();

                fertilityPlanCropPlantingBlendStruct.FertilityPlanCropPlantingBlendID = fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingBlendID;
            }
            // This is an exact double comparison, so setting 2.5 on a record already holding 2.5
            // writes nothing.
            if (fertilityPlanCropPlantingBlend.Rate != newRate)
            {
                fertilityPlanCropPlantingBlend.Rate = newRate;
                fertilityPlanCropPlantingBlend.BlendID = fertilityPlanCropPlantingBlendStruct.BlendID;
                fertilityPlanCropPlantingBlend.FertilizerID = fertilityPlanCropPlantingBlendStruct.FertilizerID;
                fertilityPlanCropPlantingBlend.ApplicationPeriod = fertilityPlanCropPlantingBlendStruct.ApplicationPeriod;
                fertilityPlanCropPlantingBlend.Save();
            }
        }

        /// <summary>
        /// Saves the rate, then sets the text through the backing field so OnCellChangedCommand is
        /// not run. The display rounds to one decimal (12.345 shows as "12.3", 12.0 as "12"), while
        /// the saved value keeps full precision.
        /// </summary>
        public void SetRateAndProperty(double newRate, string areaUnit)
        {
            SetRate(newRate);

            // Don't let the display update be triggered in SetRate. It can be triggered before the other
            // cells are updated with their rates
            _rate = newRate.ToString("0.#");
            RaisePropertyChanged("Rate");
        }

        private DelegateCommand onCellChangedCommand;
        /// <summary>
        /// The owning row sets this to its shared child-changed command. While it is null, the Rate
        /// setter sends no notification.
        /// </summary>
        public DelegateCommand OnCellChangedCommand
        {
            get => onCellChangedCommand;
            set => onCellChangedCommand = value;
        }

        /// <summary>
        /// Must come before any other use. Shows the stored rate to at most two decimals (33.333 as
        /// "33.33", 50 as "50") and does not fire OnCellChangedCommand.
        /// </summary>
        public void SetBlend(CropRecordsApp app, DBInfo dbinfo, FertilityPlanCropPlantingBlendStruct fertilityPlanCropPlantingBlendStruct)
        {
            App = app;
            _dbinfo = dbinfo;
            this.fertilityPlanCropPlantingBlendStruct = fertilityPlanCropPlantingBlendStruct;
            _rate = fertilityPlanCropPlantingBlendStruct.Rate.ToString("0.##");
            OnPropertyChanged("Rate");
        }

        /// <summary>
        /// Returns nutrients at the cell's current rate text. An unparsable rate, a struct with
        /// neither ID set, or a missing blend or fertilizer object returns a default-constructed
        /// result. A blend takes precedence when both IDs are set. isMetric picks "kg/ha" or
        /// "lbs/ac" on the blend path and is passed straight through on the fertilizer path.
        /// </summary>
        public NPKS_lbsPerAcre NPKS(bool isMetric)
        {
            var nutrientsAtAppliedRate = new NPKS_lbsPerAcre();
            double rate = 0;
            if (!double.TryParse(this.Rate, out rate))
            {
                return nutrientsAtAppliedRate;
            }

            if (fertilityPlanCropPlantingBlendStruct.BlendID != Guid.Empty)
            {
                if (fertilityPlanCropPlantingBlendStruct.Blend is not null)
                {
                    nutrientsAtAppliedRate = IBlend_NPKS_Manager.NPKS_lbsPerAcre_AtRate(fertilityPlanCropPlantingBlendStruct.Blend, rate, isMetric?"kg/ha":"lbs/ac", null);
                }
            }
            else if (fertilityPlanCropPlantingBlendStruct.FertilizerID != Guid.Empty)
            {
                if (fertilityPlanCropPlantingBlendStruct.Fertilizer is not null)
                {
                    nutrientsAtAppliedRate = IFertilizer_Manager.NPKS_lbsPerAcre_AtRate(fertilityPlanCropPlantingBlendStruct.Fertilizer, rate, isMetric);
                }
            }
            return nutrientsAtAppliedRate;
        }

        public void Reload()
        {
        }

        /// <summary>
        /// Returns true only when this cell uses the given blend. In that case it reloads the
        /// struct from the database and re-runs SetBlend, so the rate text and blend data are
        /// refreshed.
        /// </summary>
        internal bool BlendChanged(Guid blendID)
        {
            if (blendID == fertilityPlanCropPlantingBlendStruct.BlendID)
            {
                // Update rate and name, etc
                fertilityPlanCropPlantingBlendStruct.Reload(_dbinfo);
                SetBlend(App, _dbinfo, fertilityPlanCropPlantingBlendStruct);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A blend or fertilizer that does not exist in the database is passed as null. A null
        /// object also becomes null, because the ?? false test fails for it.
        /// </summary>
        public BlendSolverProduct GetBlendSolverProduct(Farm_Desktop farm)
        {
            var blend = fertilityPlanCropPlantingBlendStruct.Blend?.ExistsInDatabase ?? false ? fertilityPlanCropPlantingBlendStruct.Blend : null;
            var fertilizer = fertilityPlanCropPlantingBlendStruct.Fertilizer?.ExistsInDatabase ?? false ? fertilityPlanCropPlantingBlendStruct.Fertilizer : null;
            return (BlendCalculatorSolverProductManager.GetBlendSolverProduct(farm, fertilizer, blend));
        }
    }
}
