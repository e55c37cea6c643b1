/*
 * Backs the herbicide total-quantity calculator. SetTotalCalcWindowApp loads a field work order
 * and its product, copies the display values, and builds the candidate totals. DefaultResult
 * computes the starting total from rate, unit and acres through Spraying_Helper, then gathers
 * nearby rounded totals: whole numbers, plus each fractional step whose toggle is set. It sorts
 * them and creates one row view model per candidate in CalculatorResults. Changing a fraction
 * toggle after a product is loaded rebuilds the rows. Rows write the chosen values into the
 * TotalRequired and Rate properties, and AcceptPressed copies those onto the product, saves only
 * on a difference, notifies the parent row view model and closes the window.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models.Spraying;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class RecommendedHerbicidesTotalCalcViewModel : ViewModelBase
    {
        /// <summary>
        /// Numeric per-acre rate parsed from the product; it is 0 when the product's rate string is
        /// empty.
        /// </summary>
        public double rate;
        /// <summary>
        /// Unit text passed with rate to Spraying_Helper; it is empty when the product has no rate.
        /// </summary>
        public string rateunit;
        public double acres;
        /// <summary>
        /// Unit of the computed total as returned by Spraying_Helper.GetTotalProduct; every row
        /// receives it.
        /// </summary>
        private string totalRateUnit;
        /// <summary>
        /// Null until SetTotalCalcWindowApp runs; the toggle setters test it so they skip
        /// rebuilding rows before a product is loaded.
        /// </summary>
        private FieldWorkOrderProduct fieldWorkOrderProduct;
        public AddSprayToMultiple_Results_Row_Product_ViewModel parentTotalRateViewModel;
        /// <summary>
        /// Total derived from rate and acres, rounded to three decimals; each row compares its
        /// candidate against this value to mark the exact match.
        /// </summary>
        public double startingTotalQuantity;
        private string fieldName;
        private string cropName;
        private string sprayName;
        private string acre;
        /// <summary>
        /// Backing string for the Rate property, edited by row commands; it is separate from the
        /// numeric rate field used for calculation.
        /// </summary>
        private string actualrate;
        public string actualRateUnit;
        private string totalRequired;
        private string totalRequiredUnit;
        private bool isSelectedHalf;
        private bool isSelectedOneForth;
        private bool isSelectedOneThird;
        private bool isSelectedOneEight;
        private bool isSelectedOneTenth;
        /// <summary>
        /// Candidate totals gathered by DefaultResult; the list is cleared on each call, and
        /// Contains checks keep duplicates out.
        /// </summary>
        private List<double> Rates = new List<double>();
        public string FieldName 
        {
            get { return fieldName; }
            set
            {

                fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public string CropName
        {
            get { return cropName; }
            set
            {
                cropName = value;
                OnPropertyChanged("CropName");
            }
        }


        public string SprayName
        {
            get { return sprayName; }
            set
            {
                sprayName = value;
                OnPropertyChanged("SprayName");
            }
        }
        public string Acre
        {
            get { return acre; }
            set
            {
                acre = value;
                OnPropertyChanged("Acre");
            }
        }
        public string Rate
        {
            get { return actualrate; }
            set
            {

                actualrate = value;
                OnPropertyChanged("Rate");
            }
        }
        public string RateUnit
        {
            get { return actualRateUnit; }
            set
            {
                actualRateUnit = value;
                OnPropertyChanged("RateUnit");
            }
        }
        public string TotalRequired
        {
            get { return totalRequired; }
            set
            {

                totalRequired = value;
                OnPropertyChanged("TotalRequired");
            }
        }

        public string TotalRequiredUnit
        {
            get { return totalRequiredUnit; }
            set
            {
                totalRequiredUnit = value;
                OnPropertyChanged("TotalRequiredUnit");
            }
        }

        /// <summary>
        /// Rows shown by the view; the BindingList raises list-change notifications as rows are
        /// added or removed.
        /// </summary>
        public BindingList<RecommandedHerbicidesTotalCalcOnlyViewModel> CalculatorResults { get; set; }

        #region Constructors

        public RecommendedHerbicidesTotalCalcViewModel()
        {
            // These setters run here, but fieldWorkOrderProduct is still null, so none of them
            // rebuilds rows.
            IsSelectedHalf = true;
            IsSelectedOneForth = true;
            IsSelectedOneThird = false;
            IsSelectedOneEight = false;
            IsSelectedOneTenth = false;
            CalculatorResults = new BindingList<RecommandedHerbicidesTotalCalcOnlyViewModel>();
            Dispose();

        }
        /// <summary>
        /// Must be called before the window is used: it disposes the rows from any earlier product,
        /// stores the inputs, and builds the first set of candidates. double.Parse throws if the
        /// product's rate is non-empty but not numeric.
        /// </summary>
        public void SetTotalCalcWindowApp(FieldWorkOrderProduct fieldWorkOrderProduct, FieldWorkOrder fieldWorkOrder, AddSprayToMultiple_Results_Row_Product_ViewModel parentTotalRateViewModel)
        {
            // Removes and disposes the old rows one at a time, so a reused window starts with an
            // empty list.
            while (CalculatorResults.Count > 0)
            {
                RecommandedHerbicidesTotalCalcOnlyViewModel viewModel = CalculatorResults[0];
                CalculatorResults.RemoveAt(0);
                viewModel.Dispose();
            }

            this.parentTotalRateViewModel = parentTotalRateViewModel;
            this.fieldWorkOrderProduct = fieldWorkOrderProduct;

            // Only a non-empty rate is parsed; an empty rate leaves rate at 0 and rateunit empty.
            if (fieldWorkOrderProduct.Rate != "")
            {
                this.rate = double.Parse(fieldWorkOrderProduct.Rate);
                this.rateunit = fieldWorkOrderProduct.RateType.ToString();
            }
            else
            {
       
                this.rate = 0;
                this.rateunit = "";
            }

            // Acres reaches a double by a string round trip, which formats and parses with the
            // current culture.
            this.acres = double.Parse(fieldWorkOrder.Acres.ToString());
            FieldName = fieldWorkOrder.CropPlanting.Field.FieldName;
            CropName = fieldWorkOrder.CropPlanting.CropsAndVarietiesPlantedString();
            Acre = fieldWorkOrder.Acres.ToString();
            SprayName = fieldWorkOrderProduct.HerbicideName.ToString();
            Rate = fieldWorkOrderProduct.Rate.ToString();
            RateUnit = fieldWorkOrderProduct.RateType.ToString();
            // The totals start from the parent row's current values, so accepting without picking
            // a row keeps them and triggers no total change.
            TotalRequired = parentTotalRateViewModel.TotalRequired.ToString();
            TotalRequiredUnit = parentTotalRateViewModel.TotalRequiredUnit.ToString();


            DefaultResult();

        }
        #endregion

        #region RadioButton
        /// <summary>
        /// Each fraction toggle ignores a repeated value, raises its change notification, and
        /// rebuilds the candidate rows once a product is loaded.
        /// </summary>
        public bool IsSelectedHalf
        {

            get { return this.isSelectedHalf; }
            set
            {
                if (this.isSelectedHalf == value)
                {
                    return;
                }

                this.isSelectedHalf = value;
                this.OnPropertyChanged("IsSelectedHalf");
                if (fieldWorkOrderProduct != null)
                {
                    NewResultForCalc();
                }
            }

        }

        public bool IsSelectedOneForth
        {

            get { return this.isSelectedOneForth; }
            set
            {
                if (this.isSelectedOneForth == value)
                {
                    return;
                }

                this.isSelectedOneForth = value;
                this.OnPropertyChanged("IsSelectedOneForth");
                if (fieldWorkOrderProduct != null)
                {
                    NewResultForCalc();
                }
            }


        }

        public bool IsSelectedOneThird
        {

            get { return this.isSelectedOneThird; }
            set
            {
                if (this.isSelectedOneThird == value)
                {
                    return;
                }

                this.isSelectedOneThird = value;
                this.OnPropertyChanged("IsSelectedOneThird");
                if (fieldWorkOrderProduct != null)
                {
                    NewResultForCalc();
                }
            }

        }

        public bool IsSelectedOneEight
        {

            get { return this.isSelectedOneEight; }
            set
            {
                if (this.isSelectedOneEight == value)
                {
                    return;
                }

                this.isSelectedOneEight = value;
                this.OnPropertyChanged("IsSelectedOneEight");
                if (fieldWorkOrderProduct != null)
                {
                    NewResultForCalc();
                }
            }
        }

        public bool IsSelectedOneTenth
        {

            get { return this.isSelectedOneTenth; }
            set
            {
                if (this.isSelectedOneTenth == value)
                {
                    return;
                }

                this.isSelectedOneTenth = value;
                this.OnPropertyChanged("IsSelectedOneTenth");
                if (fieldWorkOrderProduct != null)
                {
                    NewResultForCalc();
                }
            }

        }
        #endregion

        #region NewResult
        /// <summary>
        /// Dispose already removes and disposes every row, so the following Clear finds an empty
        /// list, and DefaultResult then refills it.
        /// </summary>
        public void NewResultForCalc()
        {

            Dispose();
            CalculatorResults.Clear();
            DefaultResult();

        }
        #endregion

        #region DefaultResult
        /// <summary>
        /// Worked example with the default half and quarter toggles and a starting total of 7.3:
        /// the whole-number step adds 7 and 8. The half step gives floor(14.6)*0.5 = 7, already
        /// present, and 7.5. The quarter step gives floor(29.2)*0.25 = 7.25 and 7.5, already
        /// present. After sorting, the rows are 7, 7.25, 7.3, 7.5 and 8.
        /// </summary>
        public void DefaultResult()
        {

            RateTotal ratetotal = Spraying_Helper.GetTotalProduct(rate, rateunit, acres);
            totalRateUnit = ratetotal.TotalQuantityUnit;
            startingTotalQuantity = ratetotal.TotalQuantityOfProduct;
            // Rounds to three decimals through a string, for example 7.30004 becomes 7.3; rows
            // compare against this rounded value when they decide whether to show Exact.
            startingTotalQuantity = double.Parse(startingTotalQuantity.ToString("0.###"));
            Rates.Clear();

            if (!Rates.Contains(startingTotalQuantity))
            {
                Rates.Add(startingTotalQuantity);
            }

            // Floor gives the whole number below the total; a zero is not added, so a total under
            // 1 gets no 0 candidate.
            double tWhole = Math.Floor(startingTotalQuantity);
            if (tWhole > 0 && !Rates.Contains(tWhole))
            {
                Rates.Add(tWhole);
            }

            // The next whole number is added only when the total is fractional: 7.3 adds 7 and 8,
            // while 7.0 adds only 7, and 0.4 adds 1.
            if (tWhole != startingTotalQuantity && !Rates.Contains(tWhole + 1))
            {
                Rates.Add(tWhole + 1);
            }

            if (IsSelectedHalf == true)
            {
                double tRemainder = .5;
                // For a step s, floor(total/s)*s is the largest multiple of s at or below the
                // total, and adding s gives the next multiple above it.
                double? t2Whole = Math.Floor(1 / tRemainder * startingTotalQuantity) * tRemainder;
                // Rounding to three decimals through a string trims floating-point noise from the
                // product, so the Contains checks can match values that are equal.
                t2Whole = double.Parse(t2Whole?.ToString("0.###"));
                double t2NextWhole = (double)t2Whole + tRemainder;
                if (t2Whole > 0 && !Rates.Contains((double)t2Whole)) { Rates.Add((double)t2Whole); }
                if (t2NextWhole > 0 && !Rates.Contains(t2NextWhole)) { Rates.Add(t2NextWhole); }
            }

            if (IsSelectedOneForth == true)
            {
                double tRemainder = .25;
                double? t4Whole = Math.Floor(1 / tRemainder * startingTotalQuantity) * tRemainder;
                t4Whole = double.Parse(t4Whole?.ToString("0.###"));
                double t4NextWhole = (double)t4Whole + tRemainder;
                if (t4Whole > 0 && !Rates.Contains((double)t4Whole)) { Rates.Add((double)t4Whole); }
                if (t4NextWhole > 0 && !Rates.Contains(t4NextWhole)) { Rates.Add(t4NextWhole); }

            }

            if (IsSelectedOneThird == true)
            {
                // A third is not exact in binary. The lower multiple is rounded, but the next one
                // up is not, so 7.3 gives 7 and 7.3333…, which the row displays as 7.33.
                double tRemainder = (1.0 / 3);
                double? t3Whole = Math.Floor(1 / tRemainder * startingTotalQuantity) * tRemainder;
                t3Whole = double.Parse(t3Whole?.ToString("0.###"));
                double t3NextWhole = (double)t3Whole + tRemainder;
                if (t3Whole > 0 && !Rates.Contains((double)t3Whole)) { Rates.Add((double)t3Whole); }
                if (t3NextWhole > 0 && !Rates.Contains(t3NextWhole)) { Rates.Add(t3NextWhole); }
            }

            if (IsSelectedOneEight == true)
            {
                double tRemainder = .125;
                double? t8Whole = Math.Floor(1 / tRemainder * startingTotalQuantity) * tRemainder;
                t8Whole = double.Parse(t8Whole?.ToString("0.###"));
                double t8NextWhole = (double)t8Whole + tRemainder;
                if (t8Whole > 0 && !Rates.Contains((double)t8Whole)) { Rates.Add((double)t8Whole); }
                if (t8NextWhole > 0 && !Rates.Contains(t8NextWhole)) { Rates.Add(t8NextWhole); }
            }

            if (IsSelectedOneTenth == true)
            {
                double tRemainder = .1;
                double? t10Whole = Math.Floor(1 / tRemainder * startingTotalQuantity) * tRemainder;
                t10Whole = double.Parse(t10Whole?.ToString("0.###"));
                double t10NextWhole = (double)t10Whole + tRemainder;
                if (t10Whole > 0 && !Rates.Contains((double)t10Whole)) { Rates.Add((double)t10Whole); }
                if (t10NextWhole > 0 && !Rates.Contains(t10NextWhole)) { Rates.Add(t10NextWhole); }
            }
            // Sorts ascending, so the rows run from the smallest total to the largest.
            Rates.Sort();

            // The loop variable shadows the rate field. Each row receives its candidate total, the
            // total unit, and the per-acre rate that Spraying_Helper derives back from that total
            // and the acres.
            foreach (double rate in Rates)
            {
                RecommandedHerbicidesTotalCalcOnlyViewModel viewModel = new RecommandedHerbicidesTotalCalcOnlyViewModel(this);
                StandardRateStub theRate = Spraying_Helper.GetActualRate(rate, totalRateUnit, acres);
                viewModel.RatestoDisplayOnCalc(rate, totalRateUnit, theRate);
                CalculatorResults.Add(viewModel);

            }

        }
        #endregion

        #region DataTransfer
        private ICommand acceptButtonPressed;
        public ICommand AcceptButtonPressed
        {
            get { return this.acceptButtonPressed = this.acceptButtonPressed ?? new DelegateCommand(this.AcceptPressed); }
        }

        /// <summary>
        /// Copies the chosen total, unit, rate and rate unit onto the product, and saves only if at
        /// least one of them differs. An empty TotalRequired skips the total comparison, and a
        /// non-numeric one makes double.Parse throw.
        /// </summary>
        public void AcceptPressed()
        {

            bool Change = false;

            if (TotalRequired != "" && this.fieldWorkOrderProduct.TotalQuantityOfProduct != double.Parse(TotalRequired))
            {
                this.fieldWorkOrderProduct.TotalQuantityOfProduct = double.Parse(TotalRequired);
                Change = true;
            }

            if (this.fieldWorkOrderProduct.TotalQuantityUnit != TotalRequiredUnit)
            {
                this.fieldWorkOrderProduct.TotalQuantityUnit = TotalRequiredUnit;
                Change = true;
            }
            if (this.fieldWorkOrderProduct.Rate != Rate)
            {
                this.fieldWorkOrderProduct.Rate = Rate;
                Change = true;
            }

            if (this.fieldWorkOrderProduct.RateType != RateUnit)
            {
                this.fieldWorkOrderProduct.RateType = RateUnit;
                Change = true;
            }

            if (Change == true)
            {
                this.fieldWorkOrderProduct.Save();
            }
            // The parent row view model is notified whether or not anything was saved.
            this.parentTotalRateViewModel.datafromCalcWindow(this.fieldWorkOrderProduct);

            CloseParentWindow();

        }
        #endregion

        public event ViewModelBackEvent onBackEvent;
        /// <summary>
        /// Invokes the back event only when a handler is attached.
        /// </summary>
        public void RaiseBackEvent()
        {
            if (onBackEvent != null)
            {
                onBackEvent();
            }

        }

        #region CancelButton
        private ICommand cancelButtonPressed;
        public ICommand CancelButtonPressed
        {
            get { return this.cancelButtonPressed = this.cancelButtonPressed ?? new DelegateCommand(this.CancelPressed); }
        }

        /// <summary>
        /// Closes without writing to the product; any values chosen through row commands remain
        /// only in this view model.
        /// </summary>
        public void CancelPressed()
        {
            CloseParentWindow();

        }
        #endregion

        /// <summary>
        /// Removes and disposes every row before the base disposal; NewResultForCalc calls this to
        /// empty the list before rebuilding it.
        /// </summary>
        public override void Dispose()
        {
            while (CalculatorResults.Count > 0)
            {
                RecommandedHerbicidesTotalCalcOnlyViewModel viewModel = CalculatorResults[0];
                CalculatorResults.RemoveAt(0);
                viewModel.Dispose();
            }
            base.Dispose();
        }
    }

}
