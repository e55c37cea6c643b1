/*
 * Holds one candidate row for the herbicide total calculator. The parent view model creates one
 * row for each candidate total, calls RatestoDisplayOnCalc to fill the display strings, and adds
 * the row to its CalculatorResults list. The two commands write this row's values back into the
 * parent's bound properties. One copies only the total and its unit, and the other also copies the
 * per-acre rate and unit from the StandardRateStub. RatestoDisplayOnCalc must run before either
 * command, because both commands read rate, totalrateunit and sr1, which are set there.
 */
using CropRecordsPCL.Models.Spraying;
using CropRecordsWPF;
using System.Collections.Generic;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class RecommandedHerbicidesTotalCalcOnlyViewModel: ViewModelBase
    {
        private RecommendedHerbicidesTotalCalcViewModel parentViewModel;
        private List<string> ListofData = new List<string>();
        public string TotalRequiredCalc { get; set; }
        public string ExactRate { get; set; }
        public string EffectiveRate { get; set; }
        public double rate;
        public string totalrateunit;
        public StandardRateStub sr1;

        public RecommandedHerbicidesTotalCalcOnlyViewModel(RecommendedHerbicidesTotalCalcViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
        }

        public void RatestoDisplayOnCalc(double rate, string totalRateUnit, StandardRateStub sr1)
        {
            this.rate = rate;
            this.totalrateunit = totalRateUnit;
            this.sr1 = sr1;
            // Formats to at most two decimals, so 12.5 with unit X gives "12.5 X" and 3.0 gives "3
            // X".
            TotalRequiredCalc = rate.ToString("0.##") + " " + totalRateUnit;
            // ExactRate is set only when this candidate equals the parent's rounded starting
            // total; otherwise it stays null, because no branch clears it and each row is a new
            // instance.
            if(rate == parentViewModel.startingTotalQuantity)
            { 
              ExactRate = "Exact";
            }
            EffectiveRate = sr1.Rate.ToString("0.##") + " " + sr1.RateUnit;
        }

        #region CalcRateSelectPresssed
        private ICommand calcRateSelectPressed;
        public ICommand CalcRateSelectPressed
        {
            get { return calcRateSelectPressed = calcRateSelectPressed ?? new DelegateCommand(CalcRatePressed); }
        }

        public void CalcRatePressed()
        {
            // These setters raise change notifications on the parent so its bound fields update;
            // nothing reaches the product until the parent's accept command runs.
            parentViewModel.TotalRequired = rate.ToString("0.##");
            parentViewModel.TotalRequiredUnit = totalrateunit;
        }
        #endregion

        #region CalcRateTotalSelectPresssed
        private ICommand calcRateTotalSelectPressed;
        public ICommand CalcRateTotalSelectPressed
        {
            get { return calcRateTotalSelectPressed = calcRateTotalSelectPressed ?? new DelegateCommand(CalcRateTotalPressed); }
        }

        public void CalcRateTotalPressed()
        {
            parentViewModel.TotalRequired = rate.ToString("0.##");
            parentViewModel.TotalRequiredUnit = totalrateunit;
            parentViewModel.Rate = sr1.Rate.ToString("0.##");
            parentViewModel.RateUnit = sr1.RateUnit;
        }
        #endregion
    }
}
